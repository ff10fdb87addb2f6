using System;
using System.Windows.Forms;

namespace CustomControls
{    
    /// <summary>
    /// Groups rows by the upper-cased first character of their value, so "apple" and "Avocado" both
    /// fall in group "A".
    /// </summary>
    public class OutlookGridAlphabeticGroup : OutlookgGridDefaultGroup
    {
        public OutlookGridAlphabeticGroup()
            : base()
        {
        }

        /// <summary>
        /// Gets or set the text for the current group
        /// </summary>
        public override string Text
        {
            get
            {
                // Reads, for example, "Alphabetic: A (3 items)", or "(1 item)" for a single row.
                return string.Format("Alphabetic: {1} ({2})",
                        column.HeaderText, Value.ToString(),
                        (itemCount == 1 ? "1 item" : itemCount.ToString() + " items"));
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// Gets or sets the value which is used to 
        /// group the datagridview entries
        /// </summary>
        public override object Value
        {
            get
            {
                return val;
            }
            set
            {
                // Keeps only the first character, so an empty string or null throws here.
                val = value.ToString().Substring(0, 1).ToUpper();//re-composed the value

            }
        }

        /// <summary>
        /// Clones the current alphabetic group
        /// </summary>
        /// <returns>OutlookGridAlphabeticGroup - returns clone of the current group</returns>
        public override object Clone()
        {
            OutlookGridAlphabeticGroup grp = new OutlookGridAlphabeticGroup();
            grp.column = this.column;
            grp.val = this.val;
            grp.collapsed = this.collapsed;
            grp.text = this.text;
            grp.height = this.height;

            return grp;
        }


        public override int CompareTo(object obj)
        {
            // Compares this group's letter with the first letter of the given value, so "banana"
            // against group "B" gives 0.
            return string.Compare(this.val.ToString(),
                                  obj.ToString().Substring(0, 1).ToUpper());
        }

    }
}
