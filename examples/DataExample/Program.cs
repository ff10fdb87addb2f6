/*
 * Runs one pass through the DorsaRio.Data layer against a MySQL server. It checks the connection,
 * then adds a province, a unit and a course, each referring to the one before. It adds an account
 * and logs in with it, then an exam setup, a question, and a candidate whose exam number and
 * result it records before listing the course. Province, unit, course, account and candidate are
 * guarded by Exists, so running again does not insert them twice. DeThi and CauHoi are added on
 * every run.
 */
using System;
using DorsaRio.Data;
using MySql.Data.MySqlClient;

namespace DataExample
{
    /// <summary>
    /// Walks DorsaRio.Data as a program would: a province, a unit and a course, an account and its
    /// login, an exam setup and a question, a candidate with an exam number and a result.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // The connection string comes from the first argument, then the DORSARIO_DB variable,
            // then a local default.
            ConnectMySQL.ConnectionString = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("DORSARIO_DB")
                ?? "Server=localhost;Database=dorsario;Uid=dorsario;Pwd=dorsario;SslMode=None;CharSet=utf8mb4";
            // Exits with code 1 when no server answers, before anything is written.
            if (!ConnectMySQL.CheckNetwork(ConnectMySQL.ConnectionString))
            {
                Console.WriteLine("No database server answers at: " + ConnectMySQL.ConnectionString);
                return 1;
            }

            Tinh tinh = new Tinh { IDTinh = "43", TenTinh = "Đà Nẵng" };
            if (!Tinh.Exists(tinh.IDTinh)) Console.WriteLine("Tinh.Add: " + Tinh.Add(tinh));
            Console.WriteLine("Tinh.GetList: " + string.Join(", ", Tinh.GetList()));

            DonVi donvi = new DonVi { IDDonVi = "DV43", Tinh = tinh, TenDonVi = "Trung tâm sát hạch Đà Nẵng" };
            if (!DonVi.Exists(donvi.IDDonVi)) Console.WriteLine("DonVi.Add: " + DonVi.Add(donvi));
            Console.WriteLine("DonVi.GetList: " + string.Join(", ", DonVi.GetList()));

            KhoaHoc kh = new KhoaHoc { IDKhoaHoc = "K43-B2", TenKhoaHoc = "Khóa B2 tháng 12", DonVi = donvi, HoiDong = "Hội đồng 1" };
            if (!KhoaHoc.Exists(kh.IDKhoaHoc)) Console.WriteLine("KhoaHoc.Add: " + KhoaHoc.Add(kh));
            Console.WriteLine("KhoaHoc.GetList: " + string.Join(", ", KhoaHoc.GetList()));

            TaiKhoan tk = new TaiKhoan { IDTaiKhoan = "quanly", TenTaiKhoan = "Quản lý", Role = ERole.Manager };
            // The stored value comes from GetEncryptPassword applied to the id and the plain
            // password.
            tk.EncryptPassword = TaiKhoan.GetEncryptPassword(tk.IDTaiKhoan, "matkhau");
            if (!TaiKhoan.Exists(tk.IDTaiKhoan)) Console.WriteLine("TaiKhoan.Add: " + TaiKhoan.Add(tk));
            // Exists with a password returns an int that is read as the account's role. The next
            // lines treat 0 as a failed login.
            TaiKhoan login = new TaiKhoan { IDTaiKhoan = tk.IDTaiKhoan, Role = (ERole)TaiKhoan.Exists(tk.IDTaiKhoan, "matkhau") };
            Console.WriteLine("Login quanly/matkhau: role " + login.Role + ", may add candidates: " + login.HasPermisson(EPermission.ThemThiSinh));
            Console.WriteLine("Login quanly/sai: " + (TaiKhoan.Exists(tk.IDTaiKhoan, "sai") == 0 ? "refused" : "accepted"));

            DeThi dethi = new DeThi { LoaiDeThi = ELoaiDeThi.B2, SLCauHoi = 35, CauHoiMin = 1, CauHoiMax = 450 };
            // Concatenation runs left to right, so Add has run before dethi.ID is read.
            Console.WriteLine("DeThi.Add: " + DeThi.Add(dethi) + ", ID " + dethi.ID + "; B2 setups: " + DeThi.GetList(ELoaiDeThi.B2).Count);
            // STT continues after the highest number stored for B2. CauDung is the bit mask 1 | 4
            // = 5, for answers one and three.
            CauHoi cauhoi = new CauHoi { LoaiDeThi = ELoaiDeThi.B2, STT = CauHoi.GetMaxSTT(ELoaiDeThi.B2) + 1, Anh = new byte[] { 1 },
                SoCauHoi = 4, CauDung = (int)(ECauDung.Cau1 | ECauDung.Cau3) };
            Console.WriteLine("CauHoi.Add: " + CauHoi.Add(cauhoi) + ", ID " + cauhoi.ID + ", STT " + cauhoi.STT);

            ThiSinh ts = new ThiSinh { HoTen = "Nguyễn Văn An", GioiTinh = "Nam", SoCMT = "201234567", MaDangKy = "DK001",
                NgaySinh = new DateTime(1995, 4, 30), DiaChi = "Hải Châu, Đà Nẵng" };
            // The check is per course and SoCMT.
            if (!KhoaHocThiSinh.Exists(kh.IDKhoaHoc, ts.SoCMT)) Console.WriteLine("ThiSinh.Add: " + ThiSinh.Add(ts, kh));
            // Read back by id, so ts carries the stored IDThiSinh and the HoDem and Ten parts.
            ts = ThiSinh.Get(ThiSinh.GetID(ts.SoCMT, kh.IDKhoaHoc));
            Console.WriteLine("ThiSinh.Get: " + ts.IDThiSinh + " " + ts.HoDem + " / " + ts.Ten);

            KhoaHocThiSinh khts = KhoaHocThiSinh.Get(kh, ts);
            khts.SoBaoDanh = "001";
            khts.LoaiBang = "B2";
            // SoBaoDanh and LoaiBang are saved first, and the results by a separate call.
            Console.WriteLine("KhoaHocThiSinh.Update (exam number " + khts.SoBaoDanh + "): " + KhoaHocThiSinh.Update(khts));
            khts.TraLoiDung = 32; khts.TraLoiSai = 3; khts.KetQua = "Đạt"; khts.Thi = (int)ETrangThaiThi.DaThi;
            Console.WriteLine("KhoaHocThiSinh.UpdateKetQua: " + KhoaHocThiSinh.UpdateKetQua(khts));

            Console.WriteLine("Candidates of " + kh.IDKhoaHoc + ":");
            // The total is right + wrong + unanswered, for example 32/35 for the values set above
            // when KhongTraLoi is 0.
            foreach (KhoaHocThiSinh k in KhoaHocThiSinh.GetList(kh))
                Console.WriteLine("  SBD " + k.SoBaoDanh + "  " + k.ThiSinh.HoTen + "  " + k.TraLoiDung + "/" + (k.TraLoiDung + k.TraLoiSai + k.KhongTraLoi) + "  " + k.KetQua);
            Console.WriteLine("Report (all):");
            // -1 is passed for the report headed "all".
            foreach (KhoaHocThiSinh k in KhoaHocThiSinh.GetReport(kh, -1))
                Console.WriteLine("  " + k.SoBaoDanh + "  " + k.ThiSinh.HoTen + "  " + k.LoaiBang + "  " + (ETrangThaiThi)k.Thi + "  " + k.KetQua);
            return 0;
        }
    }
}
