/*
 * Turns a NumericUpDown into a plain numeric field: it hides one child, widens the text part,
 * selects all text on focus and adds a setter that clamps instead of throwing.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Numeric input box without the up/down buttons.
    /// </summary>
    public class NumericEditBox : NumericUpDown
    {



        public NumericEditBox()
        {
            // Hides the first child, the up/down buttons per the class summary.
            base.Controls[0].Visible = false;

        }



        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

        }



        protected override void OnTextBoxResize(object source, System.EventArgs e)
        {
            // Text part fills the client width less 4; e.g. 100 gives 96.
            base.Controls[1].Width = ClientSize.Width - 4;
        }


        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            base.Select(0, base.Controls[1].Text.Length);
        }

        public decimal SafeValue
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Out-of-range values are pulled to the nearest bound; e.g. range 0 to 100 with
                // value 150 stores 100.
                if (value < base.Minimum)
                    base.Value = base.Minimum;
                else if (value > base.Maximum)
                    base.Value = base.Maximum;
                else
                    base.Value = value;
            }
        }
    }

}
