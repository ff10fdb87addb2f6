/*
 * Four values, each a distinct bit, combinable with bitwise OR.
 */
namespace DorsaRio.QData
{
    public enum ECauDung
    {
        Cau1 = 1,
        Cau2 = 2,
        Cau3 = 4,
        Cau4 = 8
    }
}
