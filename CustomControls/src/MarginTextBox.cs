using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Text box that keeps blank space inside its near (left) and far (right) edges, so the text
    /// does not run under an icon placed there.
    /// </summary>
    public class MarginTextBox : TextBox
    {
        private const int EM_SETMARGINS = 0xD3;
        private const int EC_LEFTMARGIN = 0x1;
        private const int EC_RIGHTMARGIN = 0x2;

        private int nearMargin;
        private int farMargin;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public int NearMargin
        {
            get { return nearMargin; }
            set { nearMargin = value; SetMargins(); }
        }

        public int FarMargin
        {
            get { return farMargin; }
            set { farMargin = value; SetMargins(); }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetMargins();
        }

        private void SetMargins()
        {
            if (this.IsHandleCreated)
            {
                SendMessage(this.Handle, EM_SETMARGINS, (IntPtr)(EC_LEFTMARGIN | EC_RIGHTMARGIN), (IntPtr)((farMargin << 16) | (nearMargin & 0xFFFF)));
            }
        }
    }
}
