-- The database that DorsaRio.Data calls: the tables, then every stored procedure the classes use.
-- Load into an empty database: mariadb dorsario < DorsaRio.Data/sql/dorsario.sql

CREATE TABLE tinh (
    IDTinh      VARCHAR(50) NOT NULL PRIMARY KEY,
    TenTinh     VARCHAR(255) NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE donvi (
    IDDonVi     VARCHAR(50) NOT NULL PRIMARY KEY,
    IDTinh      VARCHAR(50) NOT NULL,
    TenDonVi    VARCHAR(255) NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE khoahoc (
    IDKhoaHoc   VARCHAR(50) NOT NULL PRIMARY KEY,
    IDDonVi     VARCHAR(50) NOT NULL,
    TenKhoaHoc  VARCHAR(255) NULL,
    NgayThi     DATETIME NOT NULL,
    NamHoc      INT NOT NULL DEFAULT 0,
    Thi         BOOL NOT NULL DEFAULT 0,
    HoiDong     VARCHAR(255) NULL,
    TrungTam    VARCHAR(255) NULL,
    TrangThai   INT NOT NULL DEFAULT 0
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE taikhoan (
    IDTaiKhoan  VARCHAR(50) NOT NULL PRIMARY KEY,
    TenTaiKhoan VARCHAR(255) NULL,
    Role        INT NOT NULL DEFAULT 0,
    Password    VARCHAR(255) NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE dethi (
    ID          INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LoaiDeThi   INT NOT NULL,
    SLCauHoi    INT NOT NULL DEFAULT 0,
    CauHoiMin   INT NOT NULL DEFAULT 0,
    CauHoiMax   INT NOT NULL DEFAULT 0
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE cauhoi (
    ID          INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LoaiDeThi   INT NOT NULL,
    STT         INT NOT NULL,
    Anh         LONGBLOB NULL,
    SoCauHoi    INT NOT NULL DEFAULT 0,
    CauDung     INT NOT NULL DEFAULT 0,
    GhiChu      VARCHAR(1000) NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE thisinh (
    IDThiSinh   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Ma_Dang_Ky  VARCHAR(50) NULL,
    Ma_Ky_SH    VARCHAR(50) NULL,
    HoTen       VARCHAR(255) NULL,
    GioiTinh    VARCHAR(10) NULL,
    NgaySinh    DATETIME NOT NULL,
    SoCMT       VARCHAR(50) NULL,
    DiaChi      VARCHAR(500) NULL,
    QuocTich    VARCHAR(100) NULL,
    VanHoa      VARCHAR(100) NULL,
    SucKhoe     BOOL NOT NULL DEFAULT 0,
    GplxDaCo    VARCHAR(100) NULL,
    noidungSH   INT NOT NULL DEFAULT 0,
    ThamNien    INT NOT NULL DEFAULT 0,
    SoKm        INT NOT NULL DEFAULT 0,
    GhiChu      VARCHAR(1000) NULL,
    Anh         LONGBLOB NULL,
    DuongDanAnh VARCHAR(500) NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE khoahoc_thisinh (
    ID          INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IDKhoaHoc   VARCHAR(50) NOT NULL,
    IDThiSinh   INT NOT NULL,
    SoBaoDanh   VARCHAR(20) NULL,
    DiemDat     INT NOT NULL DEFAULT 0,
    TraLoiDung  INT NOT NULL DEFAULT 0,
    TraLoiSai   INT NOT NULL DEFAULT 0,
    KhongTraLoi INT NOT NULL DEFAULT 0,
    KetQua      VARCHAR(100) NULL,
    SoChungChiTotNghiep VARCHAR(100) NULL,
    Thi         INT NOT NULL DEFAULT 0,
    LoaiBang    VARCHAR(20) NULL,
    TraLoi      TEXT NULL,
    UpdateTime  DATETIME NOT NULL,
    GhiChu      VARCHAR(1000) NULL
) DEFAULT CHARSET = utf8mb4;

DELIMITER //

-- Provinces

CREATE PROCEDURE tinh_getlist()
BEGIN
    SELECT IDTinh, TenTinh FROM tinh ORDER BY IDTinh;
END //

CREATE PROCEDURE tinh_add(p_IDTinh VARCHAR(50), p_TenTinh VARCHAR(255))
BEGIN
    INSERT INTO tinh (IDTinh, TenTinh) VALUES (p_IDTinh, p_TenTinh);
END //

CREATE PROCEDURE tinh_update(p_IDTinh VARCHAR(50), p_TenTinh VARCHAR(255))
BEGIN
    UPDATE tinh SET TenTinh = p_TenTinh WHERE IDTinh = p_IDTinh;
END //

CREATE PROCEDURE tinh_delete(p_IDTinh VARCHAR(50))
BEGIN
    DELETE FROM tinh WHERE IDTinh = p_IDTinh;
END //

CREATE PROCEDURE tinh_exists(p_IDTinh VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM tinh WHERE IDTinh = p_IDTinh);
END //

-- Units

CREATE PROCEDURE donvi_getlist()
BEGIN
    SELECT d.IDDonVi, d.TenDonVi, d.IDTinh, t.TenTinh
    FROM donvi d LEFT JOIN tinh t ON t.IDTinh = d.IDTinh
    ORDER BY d.IDDonVi;
END //

CREATE PROCEDURE donvi_add(p_IDDonVi VARCHAR(50), p_IDTinh VARCHAR(50), p_TenDonVi VARCHAR(255))
BEGIN
    INSERT INTO donvi (IDDonVi, IDTinh, TenDonVi) VALUES (p_IDDonVi, p_IDTinh, p_TenDonVi);
END //

CREATE PROCEDURE donvi_update(p_IDDonVi VARCHAR(50), p_IDTinh VARCHAR(50), p_TenDonVi VARCHAR(255))
BEGIN
    UPDATE donvi SET IDTinh = p_IDTinh, TenDonVi = p_TenDonVi WHERE IDDonVi = p_IDDonVi;
END //

CREATE PROCEDURE donvi_delete(p_IDDonVi VARCHAR(50))
BEGIN
    DELETE FROM donvi WHERE IDDonVi = p_IDDonVi;
END //

CREATE PROCEDURE donvi_exists(p_IDDonVi VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM donvi WHERE IDDonVi = p_IDDonVi);
END //

-- Courses

CREATE PROCEDURE khoahoc_getlist()
BEGIN
    SELECT k.IDKhoaHoc, k.TenKhoaHoc, k.IDDonVi, d.TenDonVi, k.NgayThi, k.NamHoc, k.Thi, k.HoiDong,
           k.TrungTam, k.TrangThai
    FROM khoahoc k LEFT JOIN donvi d ON d.IDDonVi = k.IDDonVi
    ORDER BY k.IDKhoaHoc;
END //

CREATE PROCEDURE khoahoc_add(p_IDKhoaHoc VARCHAR(50), p_IDDonVi VARCHAR(50), p_TenKhoaHoc VARCHAR(255),
    p_NgayThi DATETIME, p_NamHoc INT, p_Thi BOOL, p_HoiDong VARCHAR(255), p_TrungTam VARCHAR(255), p_TrangThai INT)
BEGIN
    INSERT INTO khoahoc (IDKhoaHoc, IDDonVi, TenKhoaHoc, NgayThi, NamHoc, Thi, HoiDong, TrungTam, TrangThai)
    VALUES (p_IDKhoaHoc, p_IDDonVi, p_TenKhoaHoc, p_NgayThi, p_NamHoc, p_Thi, p_HoiDong, p_TrungTam, p_TrangThai);
END //

CREATE PROCEDURE khoahoc_update(p_IDKhoaHoc VARCHAR(50), p_IDDonVi VARCHAR(50), p_TenKhoaHoc VARCHAR(255),
    p_NgayThi DATETIME, p_NamHoc INT, p_Thi BOOL, p_HoiDong VARCHAR(255), p_TrungTam VARCHAR(255), p_TrangThai INT)
BEGIN
    UPDATE khoahoc SET IDDonVi = p_IDDonVi, TenKhoaHoc = p_TenKhoaHoc, NgayThi = p_NgayThi, NamHoc = p_NamHoc,
        Thi = p_Thi, HoiDong = p_HoiDong, TrungTam = p_TrungTam, TrangThai = p_TrangThai
    WHERE IDKhoaHoc = p_IDKhoaHoc;
END //

CREATE PROCEDURE khoahoc_delete(p_IDKhoaHoc VARCHAR(50))
BEGIN
    DELETE FROM khoahoc WHERE IDKhoaHoc = p_IDKhoaHoc;
END //

CREATE PROCEDURE khoahoc_exists(p_IDKhoaHoc VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM khoahoc WHERE IDKhoaHoc = p_IDKhoaHoc);
END //

CREATE PROCEDURE ResetDataBase()
BEGIN
    DELETE FROM khoahoc_thisinh;
    DELETE FROM thisinh;
    DELETE FROM khoahoc;
END //

-- Accounts

CREATE PROCEDURE taikhoan_get(p_IDTaiKhoan VARCHAR(50))
BEGIN
    SELECT IDTaiKhoan, TenTaiKhoan, Role, Password FROM taikhoan WHERE IDTaiKhoan = p_IDTaiKhoan;
END //

CREATE PROCEDURE taikhoan_getlist()
BEGIN
    SELECT IDTaiKhoan, TenTaiKhoan, Role, Password FROM taikhoan ORDER BY IDTaiKhoan;
END //

CREATE PROCEDURE taikhoan_add(p_IDTaiKhoan VARCHAR(50), p_TenTaiKhoan VARCHAR(255), p_Role INT, p_Password VARCHAR(255))
BEGIN
    INSERT INTO taikhoan (IDTaiKhoan, TenTaiKhoan, Role, Password)
    VALUES (p_IDTaiKhoan, p_TenTaiKhoan, p_Role, p_Password);
END //

CREATE PROCEDURE taikhoan_update(p_IDTaiKhoan VARCHAR(50), p_TenTaiKhoan VARCHAR(255), p_Role INT, p_Password VARCHAR(255))
BEGIN
    UPDATE taikhoan SET TenTaiKhoan = p_TenTaiKhoan, Role = p_Role, Password = p_Password
    WHERE IDTaiKhoan = p_IDTaiKhoan;
END //

CREATE PROCEDURE taikhoan_delete(p_IDTaiKhoan VARCHAR(50))
BEGIN
    DELETE FROM taikhoan WHERE IDTaiKhoan = p_IDTaiKhoan;
END //

CREATE PROCEDURE taikhoan_exists(p_IDTaiKhoan VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM taikhoan WHERE IDTaiKhoan = p_IDTaiKhoan);
END //

CREATE PROCEDURE taikhoan_valid(p_IDTaiKhoan VARCHAR(50), p_Password VARCHAR(255), OUT p_Exists INT)
BEGIN
    SET p_Exists = COALESCE((SELECT Role FROM taikhoan
                             WHERE IDTaiKhoan = p_IDTaiKhoan AND Password = p_Password), 0);
END //

-- Exam setups

CREATE PROCEDURE dethi_getlist(p_LoaiDeThi INT)
BEGIN
    SELECT ID, SLCauHoi, CauHoiMin, CauHoiMax FROM dethi WHERE LoaiDeThi = p_LoaiDeThi ORDER BY ID;
END //

CREATE PROCEDURE dethi_add(p_LoaiDeThi INT, OUT p_ID INT, p_SLCauHoi INT, p_CauHoiMin INT, p_CauHoiMax INT)
BEGIN
    INSERT INTO dethi (LoaiDeThi, SLCauHoi, CauHoiMin, CauHoiMax)
    VALUES (p_LoaiDeThi, p_SLCauHoi, p_CauHoiMin, p_CauHoiMax);
    SET p_ID = LAST_INSERT_ID();
END //

CREATE PROCEDURE dethi_update(p_ID INT, p_SLCauHoi INT, p_CauHoiMin INT, p_CauHoiMax INT)
BEGIN
    UPDATE dethi SET SLCauHoi = p_SLCauHoi, CauHoiMin = p_CauHoiMin, CauHoiMax = p_CauHoiMax WHERE ID = p_ID;
END //

CREATE PROCEDURE dethi_delete(p_ID INT)
BEGIN
    DELETE FROM dethi WHERE ID = p_ID;
END //

-- Questions

CREATE PROCEDURE cauhoi_sttmax(p_LoaiDeThi INT)
BEGIN
    SELECT COALESCE(MAX(STT), 0) AS STT FROM cauhoi WHERE LoaiDeThi = p_LoaiDeThi;
END //

CREATE PROCEDURE cauhoi_get(p_LoaiDeThi INT, p_STT INT)
BEGIN
    SELECT ID, STT, Anh, SoCauHoi, CauDung, GhiChu FROM cauhoi WHERE LoaiDeThi = p_LoaiDeThi AND STT = p_STT;
END //

CREATE PROCEDURE cauhoi_getlist(p_LoaiDeThi INT)
BEGIN
    SELECT ID, STT, Anh, SoCauHoi, CauDung, GhiChu FROM cauhoi WHERE LoaiDeThi = p_LoaiDeThi ORDER BY STT;
END //

CREATE PROCEDURE cauhoi_add(p_LoaiDeThi INT, OUT p_ID INT, p_STT INT, p_Anh LONGBLOB, p_SoCauHoi INT,
    p_CauDung INT, p_GhiChu VARCHAR(1000))
BEGIN
    INSERT INTO cauhoi (LoaiDeThi, STT, Anh, SoCauHoi, CauDung, GhiChu)
    VALUES (p_LoaiDeThi, p_STT, p_Anh, p_SoCauHoi, p_CauDung, p_GhiChu);
    SET p_ID = LAST_INSERT_ID();
END //

CREATE PROCEDURE cauhoi_update(p_LoaiDeThi INT, p_ID INT, p_STT INT, p_Anh LONGBLOB, p_SoCauHoi INT,
    p_CauDung INT, p_GhiChu VARCHAR(1000))
BEGIN
    UPDATE cauhoi SET STT = p_STT, Anh = p_Anh, SoCauHoi = p_SoCauHoi, CauDung = p_CauDung, GhiChu = p_GhiChu
    WHERE LoaiDeThi = p_LoaiDeThi AND ID = p_ID;
END //

CREATE PROCEDURE cauhoi_delete(p_LoaiDeThi INT, p_ID INT)
BEGIN
    DELETE FROM cauhoi WHERE LoaiDeThi = p_LoaiDeThi AND ID = p_ID;
END //

CREATE PROCEDURE sttcauhoi_exists(p_LoaiDeThi INT, p_ID INT, p_STT INT, OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM cauhoi WHERE LoaiDeThi = p_LoaiDeThi AND STT = p_STT AND ID <> p_ID);
END //

-- Candidates

CREATE PROCEDURE thisinh_add(OUT p_ID INT, p_IDKhoaHoc VARCHAR(50), p_MaDK VARCHAR(50), p_MaKySH VARCHAR(50),
    p_HoTen VARCHAR(255), p_GioiTinh VARCHAR(10), p_NgaySinh DATETIME, p_SoCMT VARCHAR(50), p_DiaChi VARCHAR(500),
    p_QuocTich VARCHAR(100), p_VanHoa VARCHAR(100), p_SucKhoe BOOL, p_GplxDaCo VARCHAR(100), p_ThamNien INT,
    p_SoKm INT, p_GhiChu VARCHAR(1000), p_Anh LONGBLOB, p_PathAnh VARCHAR(500), p_noidungSH INT)
BEGIN
    IF EXISTS (SELECT 1 FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
               WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND t.SoCMT = p_SoCMT) THEN
        SET p_ID = 0;
    ELSE
        INSERT INTO thisinh (Ma_Dang_Ky, Ma_Ky_SH, HoTen, GioiTinh, NgaySinh, SoCMT, DiaChi, QuocTich, VanHoa,
            SucKhoe, GplxDaCo, noidungSH, ThamNien, SoKm, GhiChu, Anh, DuongDanAnh)
        VALUES (p_MaDK, p_MaKySH, p_HoTen, p_GioiTinh, p_NgaySinh, p_SoCMT, p_DiaChi, p_QuocTich, p_VanHoa,
            p_SucKhoe, p_GplxDaCo, p_noidungSH, p_ThamNien, p_SoKm, p_GhiChu, p_Anh, p_PathAnh);
        SET p_ID = LAST_INSERT_ID();
        INSERT INTO khoahoc_thisinh (IDKhoaHoc, IDThiSinh, SoBaoDanh, UpdateTime)
        VALUES (p_IDKhoaHoc, p_ID, '', NOW());
    END IF;
END //

CREATE PROCEDURE thisinh_get(p_ID INT)
BEGIN
    SELECT IDThiSinh, Ma_Dang_Ky, Ma_Ky_SH, HoTen, GioiTinh, NgaySinh, SoCMT, DiaChi, QuocTich, VanHoa, SucKhoe,
           GplxDaCo, ThamNien, SoKm, GhiChu, DuongDanAnh, Anh
    FROM thisinh WHERE IDThiSinh = p_ID;
END //

CREATE PROCEDURE thisinh_getlist()
BEGIN
    SELECT IDThiSinh, Ma_Dang_Ky, Ma_Ky_SH, HoTen, GioiTinh, NgaySinh, SoCMT, DiaChi, QuocTich, VanHoa, SucKhoe,
           GplxDaCo, ThamNien, SoKm, GhiChu, noidungSH
    FROM thisinh ORDER BY IDThiSinh;
END //

CREATE PROCEDURE thisinh_get_sbd(p_IDKhoaHoc VARCHAR(50), p_SoBaoDanh VARCHAR(20))
BEGIN
    SELECT t.IDThiSinh, t.Ma_Dang_Ky, t.Ma_Ky_SH, t.HoTen, t.GioiTinh, t.NgaySinh, t.SoCMT, t.DiaChi, t.QuocTich,
           t.VanHoa, t.SucKhoe, t.GplxDaCo, t.ThamNien, t.SoKm, t.GhiChu, t.DuongDanAnh, t.Anh,
           kt.ID, kt.IDKhoaHoc, kt.SoBaoDanh, kt.LoaiBang, kt.TraLoiDung, kt.TraLoiSai, kt.KhongTraLoi, kt.Thi,
           kt.KetQua
    FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
    WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND kt.SoBaoDanh = p_SoBaoDanh;
END //

CREATE PROCEDURE thisinh_get_anh(p_ID INT)
BEGIN
    SELECT Anh FROM thisinh WHERE IDThiSinh = p_ID;
END //

CREATE PROCEDURE thisinh_update(p_IDThiSinh INT, p_MaDK VARCHAR(50), p_MaKySH VARCHAR(50), p_HoTen VARCHAR(255),
    p_GioiTinh VARCHAR(10), p_NgaySinh DATETIME, p_SoCMT VARCHAR(50), p_DiaChi VARCHAR(500),
    p_QuocTich VARCHAR(100), p_VanHoa VARCHAR(100), p_SucKhoe VARCHAR(10), p_GplxDaCo VARCHAR(100),
    p_ThamNien INT, p_SoKm INT, p_GhiChu VARCHAR(1000), p_Anh LONGBLOB)
BEGIN
    UPDATE thisinh SET Ma_Dang_Ky = p_MaDK, Ma_Ky_SH = p_MaKySH, HoTen = p_HoTen, GioiTinh = p_GioiTinh,
        NgaySinh = p_NgaySinh, SoCMT = p_SoCMT, DiaChi = p_DiaChi, QuocTich = p_QuocTich, VanHoa = p_VanHoa,
        SucKhoe = (p_SucKhoe IN ('True', '1')), GplxDaCo = p_GplxDaCo, ThamNien = p_ThamNien, SoKm = p_SoKm,
        GhiChu = p_GhiChu, Anh = p_Anh
    WHERE IDThiSinh = p_IDThiSinh;
END //

CREATE PROCEDURE thisinh_update_KhoaHoc(p_IDThiSinh INT, p_MaDK VARCHAR(50), p_MaKySH VARCHAR(50),
    p_HoTen VARCHAR(255), p_GioiTinh VARCHAR(10), p_NgaySinh DATETIME, p_SoCMT VARCHAR(50), p_DiaChi VARCHAR(500),
    p_QuocTich VARCHAR(100), p_VanHoa VARCHAR(100), p_SucKhoe VARCHAR(10), p_GplxDaCo VARCHAR(100),
    p_ThamNien INT, p_SoKm INT, p_GhiChu VARCHAR(1000), p_Anh LONGBLOB, p_IDKhoaHoc VARCHAR(50))
BEGIN
    UPDATE khoahoc_thisinh SET IDKhoaHoc = p_IDKhoaHoc WHERE IDThiSinh = p_IDThiSinh;
    CALL thisinh_update(p_IDThiSinh, p_MaDK, p_MaKySH, p_HoTen, p_GioiTinh, p_NgaySinh, p_SoCMT, p_DiaChi,
        p_QuocTich, p_VanHoa, p_SucKhoe, p_GplxDaCo, p_ThamNien, p_SoKm, p_GhiChu, p_Anh);
END //

CREATE PROCEDURE thisinh_InsertImage(p_IDThiSinh INT, p_Anh LONGBLOB)
BEGIN
    UPDATE thisinh SET Anh = p_Anh WHERE IDThiSinh = p_IDThiSinh;
END //

CREATE PROCEDURE thisinh_delete(p_IDThiSinh INT)
BEGIN
    DELETE FROM khoahoc_thisinh WHERE IDThiSinh = p_IDThiSinh;
    DELETE FROM thisinh WHERE IDThiSinh = p_IDThiSinh;
END //

CREATE PROCEDURE MaDK_get_thisinhid(p_MaDK VARCHAR(50), p_IDKhoaThi VARCHAR(50))
BEGIN
    SELECT t.IDThiSinh FROM thisinh t JOIN khoahoc_thisinh kt ON kt.IDThiSinh = t.IDThiSinh
    WHERE t.Ma_Dang_Ky = p_MaDK AND kt.IDKhoaHoc = p_IDKhoaThi;
END //

CREATE PROCEDURE socmt_get_thisinhid(p_SoCMT VARCHAR(50))
BEGIN
    SELECT IDThiSinh FROM thisinh WHERE SoCMT = p_SoCMT ORDER BY IDThiSinh;
END //

CREATE PROCEDURE socmt_exists(p_IDThiSinh INT, p_SoCMT VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM thisinh WHERE SoCMT = p_SoCMT AND IDThiSinh <> p_IDThiSinh);
END //

-- Enrolments and results

CREATE PROCEDURE khoahoc_thisinh_get(p_IDKhoaHoc VARCHAR(50), p_IDThiSinh INT)
BEGIN
    SELECT ID, SoBaoDanh, TraLoiDung, TraLoiSai, KhongTraLoi, KetQua, SoChungChiTotNghiep, Thi, LoaiBang, TraLoi,
           UpdateTime, GhiChu
    FROM khoahoc_thisinh WHERE IDKhoaHoc = p_IDKhoaHoc AND IDThiSinh = p_IDThiSinh;
END //

CREATE PROCEDURE khoahoc_thisinh_getlist(p_IDKhoaHoc VARCHAR(50))
BEGIN
    SELECT kt.ID, t.IDThiSinh, t.Ma_Dang_Ky, t.Ma_Ky_SH, t.HoTen, t.NgaySinh, t.DiaChi, t.SoCMT, t.noidungSH,
           kt.SoBaoDanh, kt.TraLoiDung, kt.TraLoiSai, kt.KhongTraLoi, kt.KetQua, kt.SoChungChiTotNghiep, kt.Thi,
           kt.LoaiBang, kt.TraLoi, kt.UpdateTime
    FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
    WHERE kt.IDKhoaHoc = p_IDKhoaHoc ORDER BY kt.ID;
END //

CREATE PROCEDURE khoahoc_thisinh_getlist_time(p_IDKhoaHoc VARCHAR(50), p_FromTime DATETIME)
BEGIN
    SELECT kt.ID, t.IDThiSinh, t.HoTen, t.NgaySinh, t.SoCMT,
           kt.SoBaoDanh, kt.TraLoiDung, kt.TraLoiSai, kt.KhongTraLoi, kt.KetQua, kt.SoChungChiTotNghiep, kt.Thi,
           kt.LoaiBang, kt.TraLoi, kt.UpdateTime
    FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
    WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND kt.UpdateTime >= p_FromTime ORDER BY kt.ID;
END //

CREATE PROCEDURE khoahoc_thisinh_getlistimage(p_IDKhoaHoc VARCHAR(50), p_StartFrom INT)
BEGIN
    SELECT kt.ID, t.Anh
    FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
    WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND t.Anh IS NOT NULL AND kt.ID >= p_StartFrom ORDER BY kt.ID;
END //

CREATE PROCEDURE report(p_IDKhoaHoc VARCHAR(50), p_PhanLoai INT)
BEGIN
    SELECT kt.ID, t.IDThiSinh, t.HoTen, t.NgaySinh, t.SoCMT, t.DiaChi, t.GhiChu, kt.SoBaoDanh, kt.KetQua,
           kt.LoaiBang, kt.Thi
    FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
    WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND (p_PhanLoai = -1 OR kt.Thi = p_PhanLoai) ORDER BY kt.ID;
END //

CREATE PROCEDURE khoahoc_thisinh_add(OUT p_ID INT, p_IDKhoaHoc VARCHAR(50), p_IDThiSinh INT,
    p_SoBaoDanh VARCHAR(20), p_TraLoiDung INT, p_TraLoiSai INT, p_KhongTraLoi INT, p_KetQua VARCHAR(100),
    p_SoChungChiTotNghiep VARCHAR(100), p_Thi INT, p_LoaiBang VARCHAR(20), p_TraLoi TEXT, p_UpdateTime DATETIME,
    p_GhiChu VARCHAR(1000))
BEGIN
    INSERT INTO khoahoc_thisinh (IDKhoaHoc, IDThiSinh, SoBaoDanh, TraLoiDung, TraLoiSai, KhongTraLoi, KetQua,
        SoChungChiTotNghiep, Thi, LoaiBang, TraLoi, UpdateTime, GhiChu)
    VALUES (p_IDKhoaHoc, p_IDThiSinh, p_SoBaoDanh, p_TraLoiDung, p_TraLoiSai, p_KhongTraLoi, p_KetQua,
        p_SoChungChiTotNghiep, p_Thi, p_LoaiBang, p_TraLoi, p_UpdateTime, p_GhiChu);
    SET p_ID = LAST_INSERT_ID();
END //

CREATE PROCEDURE khoahoc_thisinh_update(p_ID INT, p_IDKhoaHoc VARCHAR(50), p_IDThiSinh INT,
    p_SoBaoDanh VARCHAR(20), p_TraLoiDung INT, p_TraLoiSai INT, p_KhongTraLoi INT, p_KetQua VARCHAR(100),
    p_SoChungChiTotNghiep VARCHAR(100), p_Thi INT, p_LoaiBang VARCHAR(20), p_TraLoi TEXT, p_UpdateTime DATETIME,
    p_GhiChu VARCHAR(1000))
BEGIN
    UPDATE khoahoc_thisinh SET IDKhoaHoc = p_IDKhoaHoc, IDThiSinh = p_IDThiSinh, SoBaoDanh = p_SoBaoDanh,
        TraLoiDung = p_TraLoiDung, TraLoiSai = p_TraLoiSai, KhongTraLoi = p_KhongTraLoi, KetQua = p_KetQua,
        SoChungChiTotNghiep = p_SoChungChiTotNghiep, Thi = p_Thi, LoaiBang = p_LoaiBang, TraLoi = p_TraLoi,
        UpdateTime = p_UpdateTime, GhiChu = p_GhiChu
    WHERE ID = p_ID;
END //

CREATE PROCEDURE khoahoc_thisinh_update_ketqua(p_ID INT, p_DiemDat INT, p_TraLoiDung INT, p_TraLoiSai INT,
    p_KhongTraLoi INT, p_KetQua VARCHAR(100), p_Thi INT, p_TraLoi TEXT, p_UpdateTime DATETIME, p_GhiChu VARCHAR(1000))
BEGIN
    UPDATE khoahoc_thisinh SET DiemDat = p_DiemDat, TraLoiDung = p_TraLoiDung, TraLoiSai = p_TraLoiSai,
        KhongTraLoi = p_KhongTraLoi, KetQua = p_KetQua, Thi = p_Thi, TraLoi = p_TraLoi, UpdateTime = p_UpdateTime,
        GhiChu = p_GhiChu
    WHERE ID = p_ID;
END //

CREATE PROCEDURE khoahoc_thisinh_SetTTThi(p_ID INT, p_Thi INT)
BEGIN
    UPDATE khoahoc_thisinh SET Thi = p_Thi WHERE ID = p_ID;
END //

CREATE PROCEDURE sobaodanh_max(p_IDKhoaHoc VARCHAR(50))
BEGIN
    SELECT SoBaoDanh FROM khoahoc_thisinh WHERE IDKhoaHoc = p_IDKhoaHoc AND SoBaoDanh <> '';
END //

CREATE PROCEDURE khoahoc_thisinh_delete(p_IDThiSinh INT)
BEGIN
    DELETE FROM khoahoc_thisinh WHERE IDThiSinh = p_IDThiSinh;
END //

CREATE PROCEDURE khoahoc_thisinh_socmt_exists(p_IDKhoaHoc VARCHAR(50), p_SoCMT VARCHAR(50), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM khoahoc_thisinh kt JOIN thisinh t ON t.IDThiSinh = kt.IDThiSinh
                           WHERE kt.IDKhoaHoc = p_IDKhoaHoc AND t.SoCMT = p_SoCMT);
END //

CREATE PROCEDURE sobaodanh_exists(p_ID INT, p_IDKhoaHoc VARCHAR(50), p_SoBaoDanh VARCHAR(20), OUT p_Exists INT)
BEGIN
    SET p_Exists = EXISTS (SELECT 1 FROM khoahoc_thisinh
                           WHERE IDKhoaHoc = p_IDKhoaHoc AND SoBaoDanh = p_SoBaoDanh AND ID <> p_ID);
END //

DELIMITER ;
