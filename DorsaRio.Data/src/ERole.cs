/*
 * Four roles numbered 0 to 3; Guest, being zero, is the default.
 */
namespace DorsaRio.Data
{
    public enum ERole
    {
        Guest = 0,
        Manager = 1,
        Admin = 2,
        SuperAdmin = 3
    }
}
