/*
 * A WinForms radio button, drawn as a flat button, holds a row of numbered checkboxes; each box
 * stands for one bit, so the ticked boxes combine into an integer answer. SetupCheckbox builds the
 * boxes from NumberOfCheckboxes, Value reads and writes them as a bit mask, and Dung compares that
 * mask with CauDung. Ticking or unticking any box checks and focuses the radio button. Focus
 * events recolour it, and it turns light green on losing focus when any box is ticked. Digit keys
 * toggle boxes and Delete clears them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace CustomControls
{
    public class ChkRadioButton : RadioButton
    {
        /// <summary>
        /// Captured in the constructor after the boxes are built, and restored on losing focus when
        /// no box is ticked.
        /// </summary>
        public Color defaultColor;
        /// <summary>
        /// The constructor writes this field directly and then calls SetupCheckbox itself,
        /// bypassing the property setter.
        /// </summary>
        int numberofcheckboxes;
        public int STTCauHoi
        {
            get;
            set;
        }
        public int CauDung
        {
            get;
            set;
        }
        public bool enableCheckBox
        {
            get;
            set;
        }
        public bool viewMode
        {
            get;
            set;
        }
        public int NumberOfCheckboxes
        {
            get
            {
                return numberofcheckboxes;
            }
            set
            {
                numberofcheckboxes = value;
                SetupCheckbox();
            }
        }
        public bool Dung
        {
            get
            {
                // An exact match is needed: with CauDung 5 (boxes 1 and 3), ticking boxes 1, 3 and
                // 4 gives 13, so Dung is false.
                return Value == CauDung;
            }
        }
        public int Value
        {
            get
            {
                // ORs the Tag bits of the ticked boxes, e.g. boxes 1 and 3 ticked gives 1 | 4 = 5.
                int val = 0;
                foreach (CheckBox chk in Controls)
                {
                    int j = Convert.ToInt32(chk.Tag);
                    if (chk.Checked)
                    {
                        val |= j;
                    }
                }
                
                return val;
            }
            set
            {
                foreach (CheckBox chk in Controls)
                {
                    int j = Convert.ToInt32(chk.Tag);
                    // Each box is ticked only if its bit is in value, e.g. 6 ticks boxes 2 and 3;
                    // bits with no matching box are dropped.
                    if ((value & j) == j)
                    {
                        // Any box whose state actually changes raises CheckedChanged, which checks
                        // and focuses this button.
                        chk.Checked = true;
                    }
                    else
                    {
                        chk.Checked = false;
                    }
                    // Undoes the red that GotFocus gives the boxes.
                    chk.ForeColor = Color.Black;
                }
            }
        }

        public void EnableCheckBox(bool enable)
        {
            foreach (CheckBox chk in Controls)
            {
                chk.Enabled = enable;
            }
            this.enableCheckBox = enable;
        }
        public void EnableViewMode(bool enable)
        {
            this.viewMode = enable;
        }
        public void SetColor(Color btnColor)
        {
            this.BackColor = btnColor;
        }
        public ChkRadioButton()
        {
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 1;
            this.AutoSize = false;
            this.numberofcheckboxes = 4;
            this.STTCauHoi = -1;
            this.CauDung = -1;
            this.enableCheckBox = true;
            SetupCheckbox();
            // The fresh boxes are already unticked, so no CheckedChanged fires here.
            this.Value = 0;
            defaultColor = this.BackColor;
            this.LostFocus += CheckRadioButton_LostFocus;
            this.GotFocus += CheckRadioButton_GotFocus;
        }

        void CheckRadioButton_GotFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.FromArgb(242, 71, 67);
            this.FlatAppearance.BorderColor = Color.FromArgb(242, 71, 67);
            foreach (CheckBox chk in Controls)
            {
                chk.ForeColor = Color.FromArgb(242, 71, 67);
            }
        }

        void CheckRadioButton_LostFocus(object sender, EventArgs e)
        {
            // Any ticked box makes Value positive.
            if (this.Value > 0)
            {
                this.BackColor = Color.LightGreen;
            }
            else
            {
                this.BackColor = defaultColor;
            }
            this.ForeColor = Color.Black;
            this.FlatAppearance.BorderColor = Color.Black;
            foreach (CheckBox chk in Controls)
            {
                chk.ForeColor = Color.Black;
            }
        }
        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            base.OnKeyUp(kevent);
            // Digits pick a box by position, but the box is found by its bit, so key 3 matches
            // Tag 4 and key 4 matches Tag 8.
            if (kevent.KeyCode == Keys.NumPad1 || kevent.KeyCode == Keys.D1)
            {
                foreach (CheckBox chk in Controls)
                {
                    // Tag holds a boxed int set in SetupCheckbox, so the cast unboxes it directly.
                    if ((int)chk.Tag == 1)
                    {
                        chk.Checked = !chk.Checked;
                        break;
                    }
                }
            }
            else if ((kevent.KeyCode == Keys.NumPad2 || kevent.KeyCode == Keys.D2) && numberofcheckboxes >= 2)
            {
                foreach (CheckBox chk in Controls)
                {
                    if ((int)chk.Tag == 2)
                    {
                        chk.Checked = !chk.Checked;
                        break;
                    }
                }
            }
            else if ((kevent.KeyCode == Keys.NumPad3 || kevent.KeyCode == Keys.D3) && numberofcheckboxes >= 3)
            {
                foreach (CheckBox chk in Controls)
                {
                    if ((int)chk.Tag == 4)
                    {
                        chk.Checked = !chk.Checked;
                        break;
                    }
                }
            }
            else if ((kevent.KeyCode == Keys.NumPad4 || kevent.KeyCode == Keys.D4) && numberofcheckboxes == 4)
            {
                // Key 4 acts only when there are exactly four boxes; with more than four boxes it
                // does nothing.
                foreach (CheckBox chk in Controls)
                {                    
                    if ((int)chk.Tag == 8)
                    {
                        chk.Checked = !chk.Checked;
                        break;
                    }
                }
            }
            else if (kevent.KeyCode == Keys.Delete)
            {
                foreach (CheckBox chk in Controls)
                {
                    // Each ticked box that is cleared raises CheckedChanged, which checks and
                    // focuses this button.
                    chk.Checked = false;
                }
            }
        }
        
        void SetupCheckbox()
        {
            // Rebuilding replaces every box with an unticked one, so changing NumberOfCheckboxes
            // resets Value to 0.
            // Disposing a box also takes it out of Controls.
            while (Controls.Count > 0) Controls[0].Dispose();
            CheckBox chk;
            for (int i = 0; i < numberofcheckboxes; i++)
            {
                chk = new CheckBox();
                chk.Text = (i + 1).ToString();
                chk.CheckAlign = ContentAlignment.BottomCenter;
                chk.Name = "chk" + i.ToString();
                // Box i+1 gets bit i, e.g. the third box gets Tag 4.
                chk.Tag = (int)Math.Pow(2, i);
                chk.Checked = false;
                chk.ForeColor = Color.Blue;
                chk.Font = new Font(this.Font.Name, 8, FontStyle.Regular);
                chk.BackColor = Color.Transparent;
                // Boxes sit 16 px apart from x = 46, so the fourth box is at x = 94.
                chk.Location = new Point(46 + i * 16, 1);
                chk.CheckedChanged += chk_CheckedChanged;
                chk.AutoSize = true;
                Controls.Add(chk);
            }
        }

        void chk_CheckedChanged(object sender, EventArgs e)
        {
            // With AutoCheck on, this unchecks sibling radio buttons in the same container, so
            // touching a box selects this row.
            this.Checked = true;
            this.Focus();
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(148, 24);
            this.ResumeLayout(false);
        }
    }
}
