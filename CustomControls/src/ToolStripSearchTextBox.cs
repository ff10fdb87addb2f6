/*
 * Turns a tool strip text box into a search box that shows a prompt in its own color when it is
 * empty. The inner TextBox's ForeColor serves as the state: when it equals SearchColor the prompt
 * is showing, and Text reports an empty string. Focus events and the Text setter swap the text and
 * the color together, so the two always change as a pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class ToolStripSearchTextBox : ToolStripTextBox
    {
        #region Memebrs for this class

        private Color searchColor;
        private Color textColor;
        private string searchText;

        #endregion

        #region Properties for this class

        /// <summary>
        /// To set or return font color when user is not typing anything
        /// </summary>
        public Color SearchColor
        {
            get { return searchColor; }
            set
            {
                // The two colors must differ because the fore color alone tells the prompt from
                // user text, so a matching value throws.
                if (value == textColor)
                    throw new Exception("Invalid color.");
                // A prompt already showing is recolored at once.
                if (TextBox.ForeColor == searchColor)
                    TextBox.ForeColor = value;
                searchColor = value;
            }
        }


        /// <summary>
        /// To set or return font color when user is typing into the box
        /// </summary>
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                if (value == searchColor)
                    throw new Exception("Invalid color.");
                if (TextBox.ForeColor == textColor)
                    TextBox.ForeColor = value;
                textColor = value;
            }
        }


        /// <summary>
        /// To set or return search text
        /// </summary>
        /// <returns>string</returns>
        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                // A showing prompt is updated at once; otherwise the new prompt appears the next
                // time the box is emptied.
                if (TextBox.ForeColor == searchColor)
                    TextBox.Text = value;
            }
        }

        public override string Text
        {
            get
            {
                // Callers never see the prompt: a box showing the prompt reads as empty.
                if (TextBox.ForeColor == searchColor)
                {
                    return string.Empty;
                }
                else
                    return TextBox.Text;
            }
            set
            {
                // Assigning an empty string shows the prompt instead of clearing the box.
                if (value == string.Empty)
                {
                    TextBox.Text = searchText;
                    TextBox.ForeColor = searchColor;
                }
                else
                {
                    TextBox.Text = value;
                    TextBox.ForeColor = textColor;
                }
            }
        }

        #endregion

        #region Constructors

        public ToolStripSearchTextBox()
        {
            searchColor = System.Drawing.SystemColors.GrayText;

            searchText = "Search";

            // The prompt is not shown until the box loses focus while empty or Text is set to
            // empty.
            textColor = ForeColor;
        }

        #endregion

        #region Events

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (TextBox.Text == string.Empty)
            {
                TextBox.Text = searchText;
                TextBox.ForeColor = searchColor;
            }

        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Entering a box that shows the prompt clears it and switches to the typing color;
            // user text is left as it is.
            if (TextBox.ForeColor == searchColor)
            {
                TextBox.Text = string.Empty;
                TextBox.ForeColor = textColor;
            }

        }

        #endregion

    }
}
