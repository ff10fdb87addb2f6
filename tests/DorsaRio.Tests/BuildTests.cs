/*
 * Checks the password hash format, the QData enum values and the assembly they are in, and
 * PasswordBox's reveal while its icon is held.
 */
using System.Windows.Forms;
using CustomControls;
using DorsaRio.Data;
using Xunit;

namespace DorsaRio.Tests
{
    public class BuildTests
    {
        [Fact]
        public void EncryptPasswordIgnoresCaseAndDependsOnPassword()
        {
            string hash = TaiKhoan.GetEncryptPassword("admin", "secret");
            // Case is ignored in both the id and the password.
            Assert.Equal(hash, TaiKhoan.GetEncryptPassword("ADMIN", "Secret"));
            Assert.NotEqual(hash, TaiKhoan.GetEncryptPassword("admin", "secret2"));
            // The hash is uppercase hex with no leading zero.
            Assert.Matches("^[0-9A-F]+$", hash);
            Assert.False(hash.StartsWith("0"));
        }

        [Fact]
        public void QDataEnumsBuildIntoTheirOwnAssembly()
        {
            Assert.Equal("DorsaRio.QData", typeof(QData.ENhomCauHoi).Assembly.GetName().Name);
            // Cau1 | Cau3 = 5 shows that the answers are bit flags 1 and 4.
            Assert.Equal(5, (int)(QData.ECauDung.Cau1 | QData.ECauDung.Cau3));
            Assert.Equal(6, (int)QData.ENhomCauHoi.SaHinh);
        }

        [Fact]
        public void PasswordBoxShowsTextWhileIconHeld()
        {
            PasswordBox box = new PasswordBox { Text = "bí mật" };
            using (UI.Show(box))
            {
                Control icon = box.Controls[0];
                // The icon is read by reflection, so only its Image property is relied on.
                Assert.NotNull(icon.GetType().GetProperty("Image").GetValue(icon));
                Assert.True(box.UseSystemPasswordChar);
                UI.Mouse(icon, "OnMouseDown");
                Assert.False(box.UseSystemPasswordChar);
                UI.Mouse(icon, "OnMouseUp");
                Assert.True(box.UseSystemPasswordChar);
                UI.Mouse(icon, "OnMouseDown");
                // Leaving the icon while it is pressed hides the text again, just as a release
                // does.
                UI.Raise(icon, "OnMouseLeave", System.EventArgs.Empty);
                Assert.True(box.UseSystemPasswordChar);
            }
        }
    }
}
