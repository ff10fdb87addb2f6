/*
 * Seven values numbered consecutively from zero, so unlike ECauDung they cannot be combined as
 * bits.
 */
namespace DorsaRio.QData
{
    public enum ENhomCauHoi
    {
        KhaiNiemQuyTac = 0,

        NghiepVuVanTai = 1,

        VanHoaDaoDuc = 2,

        KyThuatLaiXe = 3,

        CauTaoSuaChua = 4,
        
        BienBao = 5,

        SaHinh = 6,

    }
}
