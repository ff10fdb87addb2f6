/*
 * Each member is a single distinct bit, so any set of them packs into one integer mask, where a
 * member's presence is tested with bitwise AND.
 */
namespace DorsaRio.Data
{
    public enum EPermission
    {
        CauHinh = 0x1,

        XemTinh = 0x2,
        ThemTinh = 0x4,
        XoaTinh = 0x8,

        XemDonVi = 0x10,
        ThemDonVi = 0x20,
        XoaDonVi = 0x40,

        XemKhoaHoc = 0x80,
        ThemKhoaHoc = 0x100,
        XoaKhoaHoc = 0x200,


        XemThiSinh = 0x400,
        ThemThiSinh = 0x800,
        XoaThiSinh = 0x1000,

        XemKhoaHocThiSinh = 0x2000,
        ThemKhoaHocThiSinh = 0x4000,
        XoaKhoaHocThiSinh = 0x8000,

        XemDeThi = 0x10000,
        ThemDeThi = 0x20000,
        XoaDeThi = 0x40000,


        XemTaiKhoan = 0x80000,
        ThemTaiKhoan = 0x100000,
        XoaTaiKhoan = 0x200000,

        XemBaoCao = 0x400000,

        DoiTrangThaiThi = 0x800000,
        /// <summary>
        /// Highest value is bit 24, so all 25 members fit well below an int's sign bit.
        /// </summary>
        DatSoBaoDanh = 0x1000000
    }
}
