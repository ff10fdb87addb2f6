/*
 * Four sequential states from 0 to 3; ChuaThi, being zero, is the default.
 */
namespace DorsaRio.Data
{
    public enum ETrangThaiThi
    {
        ChuaThi = 0,
        ChoThi = 1,
        DangThi = 2,
        DaThi = 3
    }
}
