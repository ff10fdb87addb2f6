/*
 * Combines a search box stacked above a read-only, single-row-select grid into one lookup control.
 * Keys released in the box run the box's own search against the grid it is handed in the
 * constructor. Return or Down moves focus into the grid, where Return or a left double-click on a
 * cell raises SelectedRow with the current row's DataRow, and Escape in either part raises
 * Escaped. Letters and digits typed in the grid are appended to the box, so typing keeps
 * searching. Focus events of both children are folded into the control's own focus events, and
 * most public properties pass straight through to one child.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class GridTextBox : UserControl
    {
        public GridTextBox()
        {
            InitializeComponent();

            // Replaces the "Search" value that InitializeComponent gives the box, so it starts
            // empty until a host sets SearchText.
            this.SearchText = "";

            txtSearch.KeyPress += new KeyPressEventHandler(txtSearch_KeyPress);
            txtSearch.KeyUp += new KeyEventHandler(txtSearch_KeyUp);
            txtSearch.GotFocus += new EventHandler(txtSearch_GotFocus);

            // Hands the grid to the search box; the box's Searched and BindedData events, wired
            // below, are answered by clearing the grid's current cell.
            txtSearch.DataGridView = grdText;

            txtSearch.ClearIconClicked += new EventHandler(txtSearch_ClearIconClicked);
            txtSearch.SearchIconClicked += new EventHandler(txtSearch_SearchIconClicked);
            txtSearch.Searched += new EventHandler(txtSearch_Searched);
            txtSearch.BindedData += new EventHandler(txtSearch_BindedData);
            // Both children route LostFocus to ChildLostFocus, so moving focus between the box and
            // the grid does not count as the whole control losing focus.
            txtSearch.LostFocus += new EventHandler(ChildLostFocus);

            grdText.KeyDown += new KeyEventHandler(grdText_KeyDown);
            grdText.MouseDoubleClick += new MouseEventHandler(grdText_MouseDoubleClick);
            grdText.KeyPress += new KeyPressEventHandler(grdText_KeyPress);
            grdText.LostFocus += new EventHandler(ChildLostFocus);
            grdText.GotFocus += new EventHandler(grdText_GotFocus);
        }
        public event SelectRowDelegate SelectedRow;
        public event EventHandler Escaped;
        public event EventHandler ClearIconClicked;
        public event EventHandler SearchIconClicked;
        /// <summary>
        /// Counts only focus held by a direct child (the box or the grid), not by the UserControl
        /// itself.
        /// </summary>
        public override bool Focused
        {
            get
            {
                foreach (Control cont in this.Controls)
                {
                    if (cont.Focused) return true;
                }
                return false;
            }
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            txtSearch.BackColor = this.BackColor;
            grdText.BackgroundColor = this.BackColor;
        }

        /// <summary>
        /// A new font can change the box's height, so the grid is moved to sit just under it and
        /// fill the rest; e.g. control height 145 and box height 20 give grid Top 20 and Height
        /// 125.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            txtSearch.Font = this.Font;
            grdText.Top = txtSearch.Height;
            grdText.Height = this.Height - txtSearch.Height;
        }
        /// <summary>
        /// Holds back LostFocus while either child still has focus, so hosts see focus leave only
        /// when it leaves both.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            foreach (Control cont in this.Controls)
            {
                if (cont.Focused) return;
            }
            base.OnLostFocus(e);
        }
        private void grdText_GotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }
        /// <summary>
        /// Raises the control's LostFocus only if no child reports focus when this event fires.
        /// </summary>
        private void ChildLostFocus(object sender, EventArgs e)
        {
            foreach (Control cont in this.Controls)
            {
                if (cont.Focused) return;
            }
            OnLostFocus(EventArgs.Empty);
        }
        void grdText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only ASCII letters and digits are taken; spaces, punctuation and accented letters
            // are left to the grid.
            if ((e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                // reserve into search box
                txtSearch.TextValue += e.KeyChar.ToString();
                txtSearch.Focus();
                // Starting the selection at the text length puts the caret after the last
                // character, so further typing appends.
                txtSearch.Select(txtSearch.Text.Length, 1);
            }
        }
        #region txtSearch events
        void txtSearch_BindedData(object sender, EventArgs e)
        {
            // With no current cell, no row is current, so SelectingRow does nothing until the user
            // picks a row again.
            grdText.CurrentCell = null;
        }
        void txtSearch_Searched(object sender, EventArgs e)
        {
            grdText.CurrentCell = null;
        }
        void txtSearch_SearchIconClicked(object sender, EventArgs e)
        {
            OnSearchIconClicked(EventArgs.Empty);
        }
        void txtSearch_ClearIconClicked(object sender, EventArgs e)
        {
            // Rebinds the box's data before telling hosts, so ClearIconClicked handlers see the
            // grid after the rebind.
            txtSearch.BindData();
            OnClearIconClicked(EventArgs.Empty);
        }
        void txtSearch_GotFocus(object sender, EventArgs e)
        {
            // Clears the grid's current row whenever the box takes focus, then reports the focus
            // as the control's own.
            grdText.CurrentCell = null;
            this.OnGotFocus(e);
        }      
        #endregion

        #region grdText events
        void grdText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The hit test ignores double-clicks on headers or empty grid background; only
                // cell hits select.
                DataGridView.HitTestInfo hitTest = grdText.HitTest(e.X, e.Y);
                if (hitTest.Type == DataGridViewHitTestType.Cell)
                {
                    SelectingRow();
                }
            }
        }
        void grdText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                // Up on the first row hands focus back to the search box; on other rows the grid
                // moves up as usual.
                if (grdText.CurrentRow != null && grdText.CurrentRow.Index == 0)
                {
                    txtSearch.Focus();
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Marks Return as handled, then reports the current row as the chosen one.
                e.Handled = true;
                SelectingRow();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Escaping();
            }
        }
        private void Escaping()
        {
            OnEscaped(EventArgs.Empty);
        }
        private void SelectingRow()
        {
            //get selected row
            if (grdText.CurrentRow != null)
            {
                // Sends the DataRow behind the current row's DataRowView; when no row is current,
                // no event is raised.
                OnSelectedRow(new SelectRowEventArgs((grdText.CurrentRow.DataBoundItem as DataRowView).Row));
            }
        }
        #endregion

        void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Return or Down moves into the grid only when it has rows; Escape is reported; every
            // other released key, including arrows and modifier keys, runs a new search.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                if (grdText.Rows.Count > 0)
                {
                    grdText.Focus();
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Escaping();
            }
            else
            {
                txtSearch.Search();
            }
        }
        void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                //avoid Textchange event by Enter key
                e.Handled = true;
            }
        }
        /// <summary>
        /// These ten properties keep no state here: the first four and last three forward to the
        /// search box, the middle three to the grid, and BackgroundColor is also reset when
        /// BackColor changes.
        /// </summary>
        public Image ClearIcon { get { return txtSearch.ClearIcon; } set { txtSearch.ClearIcon = value; } }
        public Image SearchIcon { get { return txtSearch.SearchIcon; } set { txtSearch.SearchIcon = value; } }
        public DataGridViewColumn[] Columns { get { return txtSearch.Columns; } set { txtSearch.Columns = value; } }
        public DataTable DataTable { get { return txtSearch.DataTable; } set { txtSearch.DataTable = value; } }
        public Color BackgroundColor { get { return grdText.BackgroundColor; } set { grdText.BackgroundColor = value; } }
        public Color GridColor { get { return grdText.GridColor; } set { grdText.GridColor = value; } }
        public DataGridViewCellBorderStyle CellBorderStyle { get { return grdText.CellBorderStyle; } set { grdText.CellBorderStyle = value; } }
        public bool SearchWithRemoveDiacritics { get { return txtSearch.SearchWithRemoveDiacritics; } set { txtSearch.SearchWithRemoveDiacritics = value; } }
        public string SearchText { get { return txtSearch.SearchText; } set { txtSearch.SearchText = value; } }
        public Color SearchColor { get { return txtSearch.SearchColor; } set { txtSearch.SearchColor = value; } }
        /// <summary>
        /// Unbinds the grid and empties the box's text without running a search.
        /// </summary>
        public void Clear()
        {
            grdText.DataSource = null;
            txtSearch.TextValue = string.Empty;
        }
        /// <summary>
        /// Offsets the cell's display rectangle by the host grid's own position, so this control
        /// must share the grid's parent; e.g. grid Top 50 and row rectangle Top 22 give Top 72. A
        /// null cell throws before anything moves.
        /// </summary>
        public void AttachToCell(DataGridViewCell cell, bool fixWidth)
        {
            if (cell == null) throw new Exception("Not accept null value.");
            this.BringToFront();
            this.Focus();
            this.Top = cell.DataGridView.Top + cell.DataGridView.GetRowDisplayRectangle(cell.RowIndex, true).Top;
            this.Left = cell.DataGridView.Left + cell.DataGridView.GetColumnDisplayRectangle(cell.ColumnIndex, true).Left;

            if (fixWidth)
            {
                this.Width = cell.DataGridView.Columns[cell.ColumnIndex].Width;
            }
        }
        public void Search(string searchtext)
        {
            // Sets the text and searches at once, the same search that typing in the box runs.
            txtSearch.TextValue = searchtext;
            txtSearch.Search();
        }


        /// <summary>
        /// These raisers skip the call when no handler is attached and pass this control, not the
        /// child, as sender.
        /// </summary>
        private void OnClearIconClicked(EventArgs e)
        {
            if (ClearIconClicked != null) ClearIconClicked(this, e);
        }
        private void OnSearchIconClicked(EventArgs e)
        {
            if (SearchIconClicked != null) SearchIconClicked(this, e);
        }
        private void OnEscaped(EventArgs e)
        {
            if (Escaped != null) Escaped(this, e);
        }
        private void OnSelectedRow(SelectRowEventArgs e)
        {
            if (SelectedRow != null) SelectedRow(this, e);
        }

        /// <summary>
        /// Carries the chosen DataRow to SelectedRow handlers in a public field.
        /// </summary>
        public class SelectRowEventArgs : EventArgs
        {
            public DataRow SelectedRow;
            public SelectRowEventArgs(DataRow row)
            {
                SelectedRow = row;
            }
        }
        public delegate void SelectRowDelegate(object sender, SelectRowEventArgs e);
    }
}
