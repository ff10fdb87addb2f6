/*
 * Four members, each a distinct bit, so several combine into one integer mask.
 */
namespace DorsaRio.Data
{
    public enum ECauDung
    {
        Cau1 = 1,
        Cau2 = 2,
        Cau3 = 4,
        Cau4 = 8,
    }
}
