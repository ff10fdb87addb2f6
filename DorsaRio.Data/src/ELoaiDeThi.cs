/*
 * Fifteen members numbered 1 to 15 in sequence; zero, the enum's default, matches none.
 */
namespace DorsaRio.Data
{
    public enum ELoaiDeThi
    {
        A1 = 1,
        A2 = 2,
        A3 = 3,
        A4 = 4,
        B1 = 5,
        B11 = 6,
        B2 = 7,
        C = 8,
        D = 9,
        E = 10,
        F = 11,
        FB2 = 12,
        FC = 13,
        FD = 14,
        FE = 15
    }
}
