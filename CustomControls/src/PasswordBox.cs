/*
 * A MarginTextBox that masks its text and shows an eye icon at its right end. Holding the mouse
 * button down on the icon reveals the text. Releasing the button or moving off the icon masks it
 * again. The icon's image follows the hover and press states.
 */
using System;

namespace CustomControls
{
    public class PasswordBox : MarginTextBox
    {
        private System.Windows.Forms.Label lblIcon;

        public PasswordBox() {
            this.FarMargin = 20;
            this.UseSystemPasswordChar = true;

            lblIcon = new System.Windows.Forms.Label();
            // The icon is square, sized from the box's height at construction, and set 4 pixels in
            // from the right. Its anchor keeps it at the right edge when the box is resized.
            lblIcon.Height = this.Height - 4;
            lblIcon.Width = lblIcon.Height;
            lblIcon.Cursor = System.Windows.Forms.Cursors.Default;
            lblIcon.Left = this.Width - lblIcon.Width - 4;
            lblIcon.Top = this.Top;
            lblIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;

            lblIcon.Font = new System.Drawing.Font("Webdings", 6.25f);
            lblIcon.AutoSize = false;
            lblIcon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lblIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblIcon.ForeColor = System.Drawing.SystemColors.ControlText;
            lblIcon.Image = Properties.Resources.eye1;
            
            lblIcon.MouseEnter += new EventHandler(lblIcon_MouseEnter);
            lblIcon.MouseLeave += new EventHandler(lblIcon_MouseLeave);
            lblIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(lblIcon_MouseDown);
            lblIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(lblIcon_MouseUp);
            this.Controls.Add(lblIcon);
        }

        /// <summary>
        /// Shows the hover image because the pointer is still over the icon.
        /// </summary>
        void lblIcon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            lblIcon.Image = Properties.Resources.eye2;
            this.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Text is shown only while the button is held down on the icon.
        /// </summary>
        void lblIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            lblIcon.Image = Properties.Resources.eye3;
            this.UseSystemPasswordChar = false;
        }

        /// <summary>
        /// Leaving the icon re-masks the text even if the button is still held, so dragging off
        /// hides it.
        /// </summary>
        void lblIcon_MouseLeave(object sender, EventArgs e) {
            lblIcon.Image = Properties.Resources.eye1;
            this.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Hovering changes only the image; masking stays as it is.
        /// </summary>
        void lblIcon_MouseEnter(object sender, EventArgs e) {
            lblIcon.Image = Properties.Resources.eye2;
        }
    }
}
