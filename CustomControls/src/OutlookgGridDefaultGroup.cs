/*
 * Holds one group's column, value, row count, collapsed flag and header height, and builds the
 * header text from them. OutlookGrid clones a template of this type for each group and uses
 * CompareTo to decide whether a row's value starts a new group.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Group of the OutlookGrid: rows whose value in the grouped column reads the same fall in one
    /// group, shown under one header row.
    /// </summary>
    public class OutlookgGridDefaultGroup : ICloneable, IComparable
    {
        protected DataGridViewColumn column;
        protected object val;
        protected string text;
        protected bool collapsed;
        protected int itemCount;
        protected int height;

        public OutlookgGridDefaultGroup()
        {
            val = null;
            column = null;
            // 34 becomes the header row height in OutlookGrid.FillGrid.
            height = 34;
        }

        /// <summary>
        /// Reads, for example, "Name: Anna (2 items)", or "(1 item)" for a single row.
        /// </summary>
        public virtual string Text
        {
            get
            {
                // Built from Column and Value on each read, so both must be set before Text is
                // read.
                return string.Format("{0}: {1} ({2})",
                        column.HeaderText, Value.ToString(),
                        (itemCount == 1 ? "1 item" : itemCount.ToString() + " items"));
            }
            set
            {
                text = value;
            }
        }

        public virtual object Value
        {
            get { return val; }
            set { val = value; }
        }

        public DataGridViewColumn Column
        {
            get { return column; }
            set { column = value; }
        }

        public int ItemCount
        {
            get { return itemCount; }
            set { itemCount = value; }
        }

        public bool Collapsed
        {
            get { return collapsed; }
            set { collapsed = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public virtual object Clone()
        {
            // The column and the value object are copied as references, so every clone shares them
            // with the template.
            OutlookgGridDefaultGroup grp = new OutlookgGridDefaultGroup();
            grp.column = this.column;
            grp.val = this.val;
            grp.collapsed = this.collapsed;
            grp.text = this.text;
            grp.itemCount = this.itemCount;
            grp.height = this.height;
            return grp;
        }

        public virtual int CompareTo(object obj)
        {
            // Compares string forms with string.Compare. An int 5 and the string "5" therefore
            // count as equal and start no new group.
            return string.Compare(this.val.ToString(), obj.ToString());
        }
    }
}
