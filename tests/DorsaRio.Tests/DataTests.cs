/*
 * Integration tests that run the data classes against a live MySQL database, named by DORSARIO_DB
 * or else a localhost default. They exercise add, read, update, delete and lookup calls on
 * provinces, units, courses, accounts, exam sets, questions, candidates and enrolments. Each
 * record gets a fresh ID from Id, so tests need no cleanup and don't collide within a run.
 * NewKhoaHoc, NewThiSinh and Enrolment build the parent chain a candidate needs. Enrolment relies
 * on ThiSinh.Add having already created the enrolment row it fetches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorsaRio.Data;
using MySql.Data.MySqlClient;
using Xunit;

namespace DorsaRio.Tests
{
    /// <summary>
    /// The data classes against the README's database (DORSARIO_DB); every test makes its own IDs.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Time of day when the class is first used, e.g. 14:03:07.250 gives "140307250", so IDs
        /// from runs started at different times differ.
        /// </summary>
        static readonly string Run = DateTime.Now.ToString("HHmmssfff");
        /// <summary>
        /// Shared by every test in the class; each Id call increments it, so two IDs made in one
        /// run never repeat.
        /// </summary>
        static int counter;
        /// <summary>
        /// Fixed bytes stored as a photo; tests compare the read-back array with it by value.
        /// </summary>
        static readonly byte[] Photo = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };

        /// <summary>
        /// xUnit builds a new instance for each test, so the static connection string is set again
        /// before every test, including after the test that changes it.
        /// </summary>
        public DataTests()
        {
            ConnectMySQL.ConnectionString = Environment.GetEnvironmentVariable("DORSARIO_DB")
                ?? "Server=localhost;Database=dorsario;Uid=dorsario;Pwd=dorsario;SslMode=None;CharSet=utf8mb4";
        }

        /// <summary>
        /// Prefix, run stamp and counter, e.g. Id("T") on the first call gives "T140307250_1".
        /// </summary>
        static string Id(string prefix) { return prefix + Run + "_" + (++counter); }

        /// <summary>
        /// Builds and stores a province, a unit in it and a course in that unit. They are added
        /// parent first because each child refers to the one before. The &amp;&amp; stops at the
        /// first failed Add and fails the assertion. The unit name here is what
        /// KhoaHocAddUpdateDeleteReset reads back through the course.
        /// </summary>
        static KhoaHoc NewKhoaHoc()
        {
            Tinh tinh = new Tinh { IDTinh = Id("T"), TenTinh = "Đà Nẵng" };
            DonVi donvi = new DonVi { IDDonVi = Id("DV"), Tinh = tinh, TenDonVi = "Trung tâm sát hạch" };
            KhoaHoc kh = new KhoaHoc { IDKhoaHoc = Id("KH"), TenKhoaHoc = "Khóa B2", DonVi = donvi };
            Assert.True(Tinh.Add(tinh) && DonVi.Add(donvi) && KhoaHoc.Add(kh));
            return kh;
        }

        /// <summary>
        /// Adds a candidate to the given course; noidungSH = 2 and the birth date are checked later
        /// when the record is read back.
        /// </summary>
        static ThiSinh NewThiSinh(KhoaHoc kh, string hoten)
        {
            ThiSinh ts = new ThiSinh { HoTen = hoten, GioiTinh = "Nam", SucKhoe = "True", SoCMT = Id("C"),
                MaDangKy = Id("M"), NgaySinh = new DateTime(1990, 5, 17), DiaChi = "Huế", noidungSH = 2, Anh = Photo };
            // Add returns a count that must be positive; on failure the class's ErrorMsg becomes
            // the assertion message.
            Assert.True(ThiSinh.Add(ts, kh) > 0, ThiSinh.ErrorMsg);
            return ts;
        }

        /// <summary>
        /// Looks up the enrolment row that NewThiSinh or ThiSinh.Add created for this course and
        /// candidate, sets its candidate number and saves it. The setter strips leading zeros, so
        /// "0007" is stored as "7".
        /// </summary>
        static KhoaHocThiSinh Enrolment(KhoaHoc kh, ThiSinh ts, string sobaodanh)
        {
            KhoaHocThiSinh khts = KhoaHocThiSinh.Get(kh, ts);
            khts.SoBaoDanh = sobaodanh;
            Assert.True(KhoaHocThiSinh.Update(khts));
            return khts;
        }

        [Fact]
        public void ConnectionRunsCalls()
        {
            Assert.True(ConnectMySQL.CheckNetwork(ConnectMySQL.ConnectionString));
            using (ConnectMySQL c = new ConnectMySQL())
            {
                // Convert.ToInt64 keeps the check independent of which numeric type the scalar
                // comes back as.
                Assert.Equal(2L, Convert.ToInt64(c.ExecuteScalar("SELECT 1 + 1")));
                // The stored procedure's first column is expected to be IDTinh.
                DataTable dt = c.GetDataTable("tinh_getlist", CommandType.StoredProcedure);
                Assert.Equal("IDTinh", dt.Columns[0].ColumnName);
            }
        }

        [Fact]
        public void TinhAddUpdateDeleteExists()
        {
            Tinh a = new Tinh { IDTinh = Id("T"), TenTinh = "Hà Nội" };
            Tinh b = new Tinh { IDTinh = Id("T"), TenTinh = "Huế" };
            Assert.True(Tinh.Add(a));
            Assert.True(Tinh.Add(b));
            b.TenTinh = "Thừa Thiên Huế";
            Assert.True(Tinh.Update(b));
            List<Tinh> list = Tinh.GetList();
            Assert.Equal("Hà Nội", list.Single(t => t.IDTinh == a.IDTinh).TenTinh);
            Assert.Equal("Thừa Thiên Huế", list.Single(t => t.IDTinh == b.IDTinh).TenTinh);
            Assert.True(Tinh.Exists(a.IDTinh));
            // Only a is deleted; b must still exist afterwards, so Delete acts on the given ID
            // alone.
            Assert.True(Tinh.Delete(a.IDTinh));
            Assert.False(Tinh.Exists(a.IDTinh));
            Assert.True(Tinh.Exists(b.IDTinh));
        }

        [Fact]
        public void DonViAddUpdateDeleteExists()
        {
            Tinh tinh = new Tinh { IDTinh = Id("T"), TenTinh = "Quảng Nam" };
            Assert.True(Tinh.Add(tinh));
            DonVi a = new DonVi { IDDonVi = Id("DV"), Tinh = tinh, TenDonVi = "Đơn vị 1" };
            DonVi b = new DonVi { IDDonVi = Id("DV"), Tinh = tinh, TenDonVi = "Đơn vị 2" };
            Assert.True(DonVi.Add(a) && DonVi.Add(b));
            b.TenDonVi = "Đơn vị hai";
            Assert.True(DonVi.Update(b));
            List<DonVi> list = DonVi.GetList();
            // GetList is expected to fill each unit's Tinh including its name, not just the ID.
            Assert.Equal("Quảng Nam", list.Single(d => d.IDDonVi == a.IDDonVi).Tinh.TenTinh);
            Assert.Equal("Đơn vị hai", list.Single(d => d.IDDonVi == b.IDDonVi).TenDonVi);
            Assert.True(DonVi.Exists(b.IDDonVi));
            Assert.True(DonVi.Delete(b.IDDonVi));
            Assert.False(DonVi.Exists(b.IDDonVi));
        }

        [Fact]
        public void KhoaHocAddUpdateDeleteReset()
        {
            KhoaHoc a = NewKhoaHoc();
            KhoaHoc b = new KhoaHoc { IDKhoaHoc = Id("KH"), TenKhoaHoc = "Khóa C", DonVi = a.DonVi,
                NgayThi = new DateTime(2026, 3, 4), NamHoc = 2026, Thi = true, HoiDong = "HĐ 1", TrungTam = "TT 2" };
            Assert.True(KhoaHoc.Add(b));
            b.TrangThai = ETrangThaiThi.DaThi;
            Assert.True(KhoaHoc.Update(b));
            KhoaHoc read = KhoaHoc.GetList().Single(k => k.IDKhoaHoc == b.IDKhoaHoc);
            Assert.Equal("Trung tâm sát hạch", read.DonVi.TenDonVi);
            Assert.Equal(new DateTime(2026, 3, 4), read.NgayThi);
            Assert.True(read.Thi);
            Assert.Equal(ETrangThaiThi.DaThi, read.TrangThai);
            Assert.Equal("TT 2", read.TrungTam);
            Assert.True(KhoaHoc.Exists(a.IDKhoaHoc));
            Assert.True(KhoaHoc.Delete(b.IDKhoaHoc));
            Assert.False(KhoaHoc.Exists(b.IDKhoaHoc));

            ThiSinh ts = NewThiSinh(a, "Lê Văn Tám");
            // ResetDataBase must report affected rows and remove courses and candidates. The unit
            // asserted after it must survive the reset.
            Assert.True(KhoaHoc.ResetDataBase() > 0);
            Assert.False(KhoaHoc.Exists(a.IDKhoaHoc));
            Assert.Null(ThiSinh.Get(ts.IDThiSinh));
            Assert.True(DonVi.Exists(a.DonVi.IDDonVi));
        }

        [Fact]
        public void TaiKhoanAddGetUpdateDelete()
        {
            TaiKhoan a = new TaiKhoan { IDTaiKhoan = Id("U"), TenTaiKhoan = "Nguyễn An", Role = ERole.Manager };
            // The stored hash is made from the account ID and the plain password; Exists(id,
            // password) later checks against it.
            a.EncryptPassword = TaiKhoan.GetEncryptPassword(a.IDTaiKhoan, "matkhau");
            TaiKhoan b = new TaiKhoan { IDTaiKhoan = Id("U"), TenTaiKhoan = "Trần Bình", Role = ERole.Guest };
            b.EncryptPassword = TaiKhoan.GetEncryptPassword(b.IDTaiKhoan, "khac");
            Assert.True(TaiKhoan.Add(a) && TaiKhoan.Add(b));
            // Adding an ID that already exists returns false instead of throwing.
            Assert.False(TaiKhoan.Add(a));
            b.Role = ERole.Admin;
            Assert.True(TaiKhoan.Update(b));
            TaiKhoan read = TaiKhoan.Get(b.IDTaiKhoan);
            Assert.Equal(ERole.Admin, read.Role);
            Assert.Equal("Trần Bình", read.TenTaiKhoan);
            Assert.Equal(b.EncryptPassword, read.EncryptPassword);
            Assert.Equal(2, TaiKhoan.GetList().Count(t => t.IDTaiKhoan == a.IDTaiKhoan || t.IDTaiKhoan == b.IDTaiKhoan));
            // The two-argument Exists returns the account's role as an int on a match.
            Assert.Equal((int)ERole.Manager, TaiKhoan.Exists(a.IDTaiKhoan, "matkhau"));
            Assert.True(TaiKhoan.Exists(a.IDTaiKhoan));
            Assert.True(TaiKhoan.Delete(a.IDTaiKhoan));
            Assert.False(TaiKhoan.Exists(a.IDTaiKhoan));
            Assert.Null(TaiKhoan.Get(a.IDTaiKhoan));
        }

        [Fact]
        public void DeThiAddUpdateDeletePerClass()
        {
            DeThi a = new DeThi { LoaiDeThi = ELoaiDeThi.B2, SLCauHoi = 30, CauHoiMin = 1, CauHoiMax = 450 };
            DeThi b = new DeThi { LoaiDeThi = ELoaiDeThi.B2, SLCauHoi = 35, CauHoiMin = 1, CauHoiMax = 600 };
            Assert.True(DeThi.Add(a) && DeThi.Add(b));
            // Add writes the generated ID back into the object; IDs rise in insertion order.
            Assert.True(a.ID > 0 && b.ID > a.ID);
            b.SLCauHoi = 40;
            Assert.True(DeThi.Update(b));
            List<DeThi> list = DeThi.GetList(ELoaiDeThi.B2);
            Assert.Equal(30, list.Single(d => d.ID == a.ID).SLCauHoi);
            Assert.Equal(40, list.Single(d => d.ID == b.ID).SLCauHoi);
            // GetList filters by exam class, so a B2 set never appears in the A1 list.
            Assert.DoesNotContain(DeThi.GetList(ELoaiDeThi.A1), d => d.ID == a.ID);
            Assert.True(DeThi.Delete(a.ID));
            Assert.DoesNotContain(DeThi.GetList(ELoaiDeThi.B2), d => d.ID == a.ID);
        }

        [Fact]
        public void CauHoiAddGetUpdateDelete()
        {
            // New questions take numbers above the current maximum for class C so they don't clash
            // with rows already there.
            int max = CauHoi.GetMaxSTT(ELoaiDeThi.C);
            CauHoi a = new CauHoi { LoaiDeThi = ELoaiDeThi.C, STT = max + 1, Anh = Photo, SoCauHoi = 4, CauDung = 5, GhiChu = "Biển báo" };
            CauHoi b = new CauHoi { LoaiDeThi = ELoaiDeThi.C, STT = max + 2, Anh = Photo, SoCauHoi = 2, CauDung = 2 };
            Assert.True(CauHoi.Add(a) && CauHoi.Add(b));
            Assert.True(a.ID > 0 && b.ID > a.ID);
            Assert.Equal(max + 2, CauHoi.GetMaxSTT(ELoaiDeThi.C));
            CauHoi read = CauHoi.Get(ELoaiDeThi.C, max + 1);
            Assert.Equal(a.ID, read.ID);
            Assert.Equal(Photo, read.Anh);
            Assert.Equal(5, read.CauDung);
            Assert.Equal("Biển báo", read.GhiChu);
            b.CauDung = 8;
            Assert.True(CauHoi.Update(b));
            List<CauHoi> list = CauHoi.GetList(ELoaiDeThi.C);
            Assert.Equal(8, list.Single(c => c.ID == b.ID).CauDung);
            // GetList is expected to return questions ordered so that STT max + 1 comes before max
            // + 2.
            Assert.True(list.FindIndex(c => c.ID == a.ID) < list.FindIndex(c => c.ID == b.ID));
            // Delete needs both the class and the ID; afterwards a lookup by class and STT returns
            // null.
            Assert.True(CauHoi.Delete(ELoaiDeThi.C, a.ID));
            Assert.Null(CauHoi.Get(ELoaiDeThi.C, max + 1));
        }

        [Fact]
        public void ThiSinhAddGetUpdateDelete()
        {
            KhoaHoc kh = NewKhoaHoc();
            ThiSinh a = NewThiSinh(kh, "Nguyễn Văn An");
            // A candidate can also be added with no course argument, the course coming from KHTS.
            ThiSinh b = new ThiSinh { HoTen = "Trần Thị Bình", GioiTinh = "Nữ", SoCMT = Id("C"), MaDangKy = Id("M"),
                KHTS = new KhoaHocThiSinh { KhoaHoc = kh } };
            Assert.True(ThiSinh.Add(b) > 0);
            Assert.True(a.IDThiSinh > 0 && b.IDThiSinh > a.IDThiSinh);

            ThiSinh read = ThiSinh.Get(a.IDThiSinh);
            Assert.Equal("Nguyễn Văn An", read.HoTen);
            // Get returns gender as a code: "Nam" reads back as "M" and, for b, "Nữ" as "F".
            Assert.Equal("M", read.GioiTinh);
            Assert.Equal(a.MaDangKy, read.MaDangKy);
            Assert.Equal(new DateTime(1990, 5, 17), read.NgaySinh);
            Assert.Equal(Photo, read.Anh);
            Assert.Equal("F", ThiSinh.Get(b.IDThiSinh).GioiTinh);

            Enrolment(kh, a, "0007");
            // Looking up "7" finds the enrolment saved as "0007" because the stored number has no
            // leading zeros. "8" matches nobody and gives null.
            ThiSinh bySbd = ThiSinh.Get(kh.IDKhoaHoc, "7");
            Assert.Equal(a.IDThiSinh, bySbd.IDThiSinh);
            Assert.Equal(kh.IDKhoaHoc, bySbd.KHTS.KhoaHoc.IDKhoaHoc);
            Assert.Equal("7", bySbd.KHTS.SoBaoDanh);
            Assert.Null(ThiSinh.Get(kh.IDKhoaHoc, "8"));

            Assert.Equal(2, ThiSinh.GetList().Where(t => t.IDThiSinh == a.IDThiSinh || t.IDThiSinh == b.IDThiSinh).Count());
            Assert.Equal(2, ThiSinh.GetList().Single(t => t.IDThiSinh == a.IDThiSinh).noidungSH);

            read.DiaChi = "Đà Lạt";
            // Update returns the number of rows changed, here 1.
            Assert.Equal(1, ThiSinh.Update(read));
            Assert.Equal("Đà Lạt", ThiSinh.Get(a.IDThiSinh).DiaChi);

            byte[] photo = { 9, 8, 7 };
            Assert.True(ThiSinh.InsertImage(new ThiSinh { IDThiSinh = b.IDThiSinh, Anh = photo }));
            Assert.Equal(photo, ThiSinh.GetAnh(b.IDThiSinh, kh.IDKhoaHoc));

            Assert.Equal(a.IDThiSinh, ThiSinh.GetMaDK(a.MaDangKy, kh.IDKhoaHoc));
            // GetMaDK gives the candidate ID only when the registration code belongs to the named
            // course, otherwise -1.
            Assert.Equal(-1, ThiSinh.GetMaDK(a.MaDangKy, "none"));
            Assert.Equal(b.IDThiSinh, ThiSinh.GetSoCMT(b.SoCMT));
            Assert.Equal(b.IDThiSinh, ThiSinh.GetID(b.SoCMT, kh.IDKhoaHoc));
            // Exists(id, SoCMT) asks whether a candidate other than id holds that ID-card number.
            // It is true for a's ID, false for b's own.
            Assert.True(ThiSinh.Exists(a.IDThiSinh, b.SoCMT));
            Assert.False(ThiSinh.Exists(b.IDThiSinh, b.SoCMT));

            Assert.True(ThiSinh.Delete(b.IDThiSinh));
            Assert.Null(ThiSinh.Get(b.IDThiSinh));
            // After Delete the ID-card lookup returns -1, the not-found value.
            Assert.Equal(-1, ThiSinh.GetSoCMT(b.SoCMT));
        }

        [Fact]
        public void KhoaHocThiSinhEnrolmentsAndResults()
        {
            KhoaHoc kh = NewKhoaHoc();
            KhoaHoc other = NewKhoaHoc();
            ThiSinh a = NewThiSinh(kh, "Phạm Văn Chí");
            ThiSinh b = NewThiSinh(kh, "Hoàng Thị Dung");

            KhoaHocThiSinh added = new KhoaHocThiSinh { KhoaHoc = other, ThiSinh = a, SoBaoDanh = "12", LoaiBang = "C" };
            // Adding an enrolment directly returns 1 and writes the new ID back.
            Assert.Equal(1, KhoaHocThiSinh.Add(added));
            Assert.True(added.ID > 0);
            Assert.Equal("C", KhoaHocThiSinh.Get(other, a).LoaiBang);

            KhoaHocThiSinh ea = Enrolment(kh, a, "1");
            KhoaHocThiSinh eb = Enrolment(kh, b, "2");
            // GetSDBMax returns the highest candidate number in the course, 2 after numbers "1"
            // and "2".
            Assert.Equal(2, KhoaHocThiSinh.GetSDBMax(kh.IDKhoaHoc));

            ea.TraLoiDung = 28; ea.TraLoiSai = 2; ea.KetQua = "Đạt"; ea.Thi = (int)ETrangThaiThi.DaThi; ea.TraLoi = "1,2,4";
            Assert.Equal(1, KhoaHocThiSinh.UpdateKetQua(ea));
            eb.Thi = (int)ETrangThaiThi.DangThi;
            Assert.Equal(1, KhoaHocThiSinh.SetTrangThaiThi(eb));

            KhoaHocThiSinh read = KhoaHocThiSinh.Get(kh, a);
            Assert.Equal(28, read.TraLoiDung);
            Assert.Equal("Đạt", read.KetQua);
            Assert.Equal("1,2,4", read.TraLoi);

            List<KhoaHocThiSinh> list = KhoaHocThiSinh.GetList(kh);
            Assert.Equal(new[] { "Phạm Văn Chí", "Hoàng Thị Dung" }, list.Select(k => k.ThiSinh.HoTen));
            // ea and eb were set to DaThi and DangThi, read back as 3 and 2, so those states are 3
            // and 2.
            Assert.Equal(new[] { 3, 2 }, list.Select(k => k.Thi));
            // The second argument limits the list to enrolments updated within a recent window;
            // both were just updated, so both appear.
            Assert.Equal(2, KhoaHocThiSinh.GetList(kh, 5).Count);
            // With 0 every enrolment of the course comes back in ID order. With eb.ID only eb's
            // row comes back, carrying the candidate photo.
            Assert.Equal(new[] { ea.ID, eb.ID }, KhoaHocThiSinh.GetListImage(kh, 0).Select(k => k.ID));
            Assert.Equal(Photo, KhoaHocThiSinh.GetListImage(kh, eb.ID).Single().ThiSinh.Anh);
            // GetReport's second argument filters by exam state; only a is in state 3.
            Assert.Equal("Đạt", KhoaHocThiSinh.GetReport(kh, 3).Single().KetQua);

            Assert.True(KhoaHocThiSinh.Exists(kh.IDKhoaHoc, b.SoCMT));
            Assert.False(KhoaHocThiSinh.Exists(other.IDKhoaHoc, b.SoCMT));
            // Delete takes a candidate ID and removes that candidate's enrolments, leaving one in
            // the course.
            Assert.True(KhoaHocThiSinh.Delete(b.IDThiSinh));
            Assert.False(KhoaHocThiSinh.Exists(kh.IDKhoaHoc, b.SoCMT));
            Assert.Single(KhoaHocThiSinh.GetList(kh));
        }

        [Fact]
        public void UnreachableServerFailsSafe()
        {
            string cs = ConnectMySQL.ConnectionString;
            // Port 1 with a 2 second timeout makes each call fail quickly. The old string is kept
            // in cs because ConnectionString is static and other tests use it.
            ConnectMySQL.ConnectionString = "Server=localhost;Port=1;Database=dorsario;Uid=dorsario;Pwd=dorsario;Connection Timeout=2";
            try
            {
                Assert.False(ConnectMySQL.CheckNetwork(ConnectMySQL.ConnectionString));
                // With the server unreachable, Exists is expected to answer true and GetList to
                // answer an empty list rather than throw.
                Assert.True(Tinh.Exists("any"));
                Assert.Empty(Tinh.GetList());
                // ErrorMsg is cleared before each call so the following check proves that this
                // call set it.
                DonVi.ErrorMsg = null;
                Assert.Empty(DonVi.GetList());
                Assert.False(string.IsNullOrEmpty(DonVi.ErrorMsg));
                ThiSinh.ErrorMsg = null;
                Assert.Null(ThiSinh.Get(1));
                Assert.False(string.IsNullOrWhiteSpace(ThiSinh.ErrorMsg));
                KhoaHocThiSinh.ErrorMsg = null;
                Assert.Empty(KhoaHocThiSinh.GetListImage(new KhoaHoc(), 0));
                Assert.False(string.IsNullOrEmpty(KhoaHocThiSinh.ErrorMsg));
            }
            finally
            {
                // Restored even when an assertion fails, so later tests in the same run reach the
                // real server.
                ConnectMySQL.ConnectionString = cs;
            }
        }

        [Fact]
        public void LoginAndPermissions()
        {
            TaiKhoan tk = new TaiKhoan { IDTaiKhoan = Id("U"), TenTaiKhoan = "Admin", Role = ERole.SuperAdmin };
            tk.EncryptPassword = TaiKhoan.GetEncryptPassword(tk.IDTaiKhoan, "pass");
            Assert.True(TaiKhoan.Add(tk));
            // Expects a match with the ID lowercased and the password uppercased, so both
            // comparisons must ignore case. A wrong password or unknown account gives 0.
            Assert.Equal(3, TaiKhoan.Exists(tk.IDTaiKhoan.ToLower(), "PASS"));
            Assert.Equal(0, TaiKhoan.Exists(tk.IDTaiKhoan, "wrong"));
            Assert.Equal(0, TaiKhoan.Exists(Id("nobody"), "pass"));

            // Each role is checked against one permission it has and one it lacks.
            Assert.True(new TaiKhoan { Role = ERole.Guest }.HasPermisson(EPermission.XemTinh));
            Assert.False(new TaiKhoan { Role = ERole.Guest }.HasPermisson(EPermission.ThemTinh));
            Assert.True(new TaiKhoan { Role = ERole.Manager }.HasPermisson(EPermission.ThemThiSinh));
            Assert.False(new TaiKhoan { Role = ERole.Manager }.HasPermisson(EPermission.XoaThiSinh));
            Assert.True(new TaiKhoan { Role = ERole.Admin }.HasPermisson(EPermission.XoaDeThi));
            Assert.False(new TaiKhoan { Role = ERole.Admin }.HasPermisson(EPermission.XoaTaiKhoan));
            Assert.True(new TaiKhoan { Role = ERole.SuperAdmin }.HasPermisson(EPermission.DatSoBaoDanh));
            // A SuperAdmin's PValue is expected to equal this fixed mask.
            Assert.Equal(0x1FFFFFF, new TaiKhoan { Role = ERole.SuperAdmin }.PValue);
        }

        [Fact]
        public void DuplicatesAreRefused()
        {
            Tinh tinh = new Tinh { IDTinh = Id("T"), TenTinh = "Cần Thơ" };
            Assert.True(Tinh.Add(tinh));
            Assert.False(Tinh.Add(tinh));

            KhoaHoc kh = NewKhoaHoc();
            ThiSinh a = NewThiSinh(kh, "Võ Thị Em");
            ThiSinh.ErrorMsg = "";
            ThiSinh again = new ThiSinh { HoTen = "Võ Thị Em", SoCMT = a.SoCMT };
            // A second candidate with an existing ID-card number is refused: Add returns 0 and
            // ErrorMsg is set, cleared just before to prove it.
            Assert.Equal(0, ThiSinh.Add(again, kh));
            Assert.False(string.IsNullOrEmpty(ThiSinh.ErrorMsg));

            int stt = CauHoi.GetMaxSTT(ELoaiDeThi.D) + 1;
            CauHoi q = new CauHoi { LoaiDeThi = ELoaiDeThi.D, STT = stt, Anh = Photo, SoCauHoi = 2, CauDung = 1 };
            Assert.True(CauHoi.Add(q));
            // Exists(class, id, STT) asks whether another question of that class uses the STT.
            // Excluding q itself gives false, -1 excludes nothing, and class E doesn't share class
            // D's numbers.
            Assert.False(CauHoi.Exists(ELoaiDeThi.D, q.ID, stt));
            Assert.True(CauHoi.Exists(ELoaiDeThi.D, -1, stt));
            Assert.False(CauHoi.Exists(ELoaiDeThi.E, -1, stt));

            ThiSinh b = NewThiSinh(kh, "Đỗ Văn Phúc");
            KhoaHocThiSinh ea = Enrolment(kh, a, "5");
            KhoaHocThiSinh eb = KhoaHocThiSinh.Get(kh, b);
            // Same pattern for candidate numbers: "5" belongs to ea, so it counts as taken only
            // when checked for eb.
            Assert.False(KhoaHocThiSinh.Exists(ea.ID, kh.IDKhoaHoc, "5"));
            Assert.True(KhoaHocThiSinh.Exists(eb.ID, kh.IDKhoaHoc, "5"));
        }

        [Fact]
        public void EnrolmentRules()
        {
            KhoaHocThiSinh khts = new KhoaHocThiSinh { SoBaoDanh = "0042" };
            // The setter strips leading zeros but keeps one digit, so "000" becomes "0".
            Assert.Equal("42", khts.SoBaoDanh);
            khts.SoBaoDanh = "000";
            Assert.Equal("0", khts.SoBaoDanh);

            KhoaHoc kh = NewKhoaHoc();
            ThiSinh a = NewThiSinh(kh, "Mai Anh");
            ThiSinh b = NewThiSinh(kh, "Lý Bảo");
            KhoaHocThiSinh old = KhoaHocThiSinh.Get(kh, a);
            // Backdating a's update time by two hours leaves only b inside the 60 window.
            old.UpdateTime = DateTime.Now.AddHours(-2);
            Assert.True(KhoaHocThiSinh.Update(old));
            Assert.Equal(b.IDThiSinh, KhoaHocThiSinh.GetList(kh, 60).Single().ThiSinh.IDThiSinh);

            KhoaHocThiSinh eb = KhoaHocThiSinh.Get(kh, b);
            eb.Thi = (int)ETrangThaiThi.DaThi;
            Assert.Equal(1, KhoaHocThiSinh.SetTrangThaiThi(eb));
            // -1 returns every enrolment, 3 only b, who was set to DaThi, and 0 only a, never
            // examined.
            Assert.Equal(2, KhoaHocThiSinh.GetReport(kh, -1).Count);
            Assert.Equal("Lý Bảo", KhoaHocThiSinh.GetReport(kh, 3).Single().ThiSinh.HoTen);
            Assert.Equal("Mai Anh", KhoaHocThiSinh.GetReport(kh, 0).Single().ThiSinh.HoTen);
        }

        [Fact]
        public void CandidateRules()
        {
            // HoDem is every word but the last, with repeated spaces collapsed. Ten is the last
            // word, and an empty name gives two empty strings.
            Assert.Equal("Nguyễn Văn", new ThiSinh { HoTen = "Nguyễn  Văn An" }.HoDem);
            Assert.Equal("An", new ThiSinh { HoTen = "Nguyễn Văn An" }.Ten);
            Assert.Equal("", new ThiSinh { HoTen = "An" }.HoDem);
            Assert.Equal("An", new ThiSinh { HoTen = "An" }.Ten);
            Assert.Equal("", new ThiSinh { HoTen = "" }.HoDem);
            Assert.Equal("", new ThiSinh { HoTen = "" }.Ten);

            KhoaHoc kh = NewKhoaHoc();
            KhoaHoc other = NewKhoaHoc();
            ThiSinh a = NewThiSinh(kh, "Tạ Quang Huy");
            ThiSinh read = ThiSinh.Get(a.IDThiSinh);
            // Saving a freshly read candidate must not change it. The gender code and the "True"
            // health value written back read the same.
            Assert.Equal(1, ThiSinh.Update(read));
            ThiSinh again = ThiSinh.Get(a.IDThiSinh);
            Assert.Equal(read.GioiTinh, again.GioiTinh);
            Assert.Equal(read.SucKhoe, again.SucKhoe);
            Assert.Equal("True", again.SucKhoe);

            // Updating with another course moves the enrolment, leaving none in the first course.
            Assert.True(ThiSinh.Update(again, other) > 0);
            Assert.Null(KhoaHocThiSinh.Get(kh, a));
            Assert.NotNull(KhoaHocThiSinh.Get(other, a));
        }
    }
}
