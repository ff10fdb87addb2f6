/*
 * Turns a text box into a search field with a placeholder and an icon label on its right edge, and
 * filters a bound DataGridView by its text. The box is in placeholder mode whenever ForeColor
 * equals the search color. TextValue then reads as empty, and the focus, text-change and
 * icon-click handlers switch text, color, icon image and icon width between that mode and typed
 * text. Search binds a new table holding the matching DataTable rows to DataGridView, and BindData
 * rebinds every row. Both then reapply column settings captured by CopyColumns and row tags from
 * Tags before raising their event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Globalization;

namespace CustomControls
{
    public class SearchTextBox : MarginTextBox
    {
        #region Private, Protected Field And Method
        //Constant for arrow space width
        private const int ARROWSIZE = 15;

        /// <summary>
        /// Child label anchored to the right edge; it shows the search or clear image and receives
        /// the icon clicks.
        /// </summary>
        private Label lblIcon;
        /// <summary>
        /// Placeholder color. TextValue treats text drawn in this color as no text, so it must stay
        /// different from textColor, which both color setters enforce.
        /// </summary>
        private Color searchColor;
        private Color textColor;
        /// <summary>
        /// Placeholder text shown while the box is empty and unfocused.
        /// </summary>
        private string searchText;
        private Image searchIcon;
        private Image clearIcon;
        private ContextMenuStrip searchContextMenu;

        //Defining event handler
        public event EventHandler SearchIconClicked;
        public event EventHandler ClearIconClicked;
        public event EventHandler BindedData;
        public event EventHandler Searched;

        //Defining event invoker
        private void OnSearched(EventArgs e)
        {
            // Raised only after Search has rebound the grid to filtered rows; an empty search
            // raises BindedData instead, through BindData.
            if (this.Searched != null)
            {
                this.Searched(this, e);
            }
        }

        //Defining event invoker
        private void OnBindedData(EventArgs e)
        {
            if (this.BindedData != null)
                this.BindedData(this, e);
        }

        private void OnSearchIconClicked(EventArgs e)
        {
            if (this.SearchIconClicked != null)
                this.SearchIconClicked(this, e);
        }

        private void OnClearIconClicked(EventArgs e)
        {
            if (this.ClearIconClicked != null)
                this.ClearIconClicked(this, e);
        }

        #region Method

        /// <summary>
        /// Strips accents for accent-insensitive matching. FormD splits a letter such as é into e
        /// plus a combining mark, NonSpacingMark characters are dropped, and FormC recomposes what
        /// remains, so "é" becomes "e".
        /// </summary>
        private string RemoveDiacritics(string stIn)
        {
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    // These two characters keep no separate mark after FormD, so they are mapped
                    // to d and D by hand.
                    if (stFormD[ich] == '\u0111') sb.Append('d');
                    else if (stFormD[ich] == '\u0110') sb.Append('D');
                    else sb.Append(stFormD[ich]);
                }
            }
            return (sb.ToString().Normalize(NormalizationForm.FormC));
        }

        #endregion
        #endregion

        #region Public Field and && Properties
        /// <summary>
        /// When true, Search strips diacritics from both the typed text and each cell before
        /// comparing.
        /// </summary>
        public bool SearchWithRemoveDiacritics { get; set; }

        /// <summary>
        /// Row tags indexed by position in DataTable; they are copied to grid rows only when their
        /// count equals DataTable's row count.
        /// </summary>
        public object[] Tags { get; set; }
        /// <summary>
        /// Column settings captured by CopyColumns and applied by position in FormatColumns.
        /// </summary>
        public DataGridViewColumn[] Columns { get; set; }
        public DataGridView DataGridView { get; set; }
        /// <summary>
        /// Source rows for Search and BindData; it is only read and copied, never bound to the grid
        /// itself.
        /// </summary>
        public DataTable DataTable { get; set; }

   
        
        public Cursor CursorOnIcon { get { return lblIcon.Cursor; } set { lblIcon.Cursor = value; } }

        public ContextMenuStrip SearchContextMenuStrip
        {
            get
            {
                return this.searchContextMenu;
            }
            set
            {
                // A menu widens the icon label to make room for the arrow space. The width changes
                // even while text is shown, until the next text or focus change recomputes it.
                if (value != null)
                    this.ResizeSearchIcon(true);
                else
                    this.ResizeSearchIcon(false);
                this.searchContextMenu = value;
            }
        }

        /// <summary>
        /// Gets or sets search icon of lblIcon custom control
        /// </summary>
        public Image SearchIcon
        {
            get
            {
                return searchIcon;
            }
            set
            {
                searchIcon = value;
                // The new image is shown at once only in placeholder mode; otherwise it appears
                // when the text is next cleared.
                if (this.TextValue == "")
                {
                    this.lblIcon.Image = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets clear icon of lblIcon custom control
        /// </summary>
        public Image ClearIcon
        {
            get
            {
                return clearIcon;
            }
            set
            {
                clearIcon = value;
                // Shown at once only while real text is present.
                if (this.TextValue != "")
                {
                    this.lblIcon.Image = value;
                }
            }
        }

        


        /// <summary>
        /// Gets or sets color of search text
        /// </summary>
        public Color SearchColor
        {
            get
            {
                return searchColor;
            }
            set
            {
                // A value equal to TextColor is ignored, since the two colors must differ for
                // placeholder detection to work.
                if (value != TextColor)
                {
                    // If the placeholder is showing, it is recolored so ForeColor keeps matching
                    // the new search color.
                    if (this.ForeColor == searchColor)
                    {
                        this.ForeColor = value;
                    }
                    searchColor = value;
                }
            }
        }

        public Color MouseDownIconColor { get; set; }

        public Color MouseOverIconColor { get; set; }

        /// <summary>
        /// Gets or sets search text
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                // In placeholder mode the displayed text is replaced as well; otherwise the new
                // text waits until the box is next emptied.
                if (this.TextValue == "")
                {
                    this.ForeColor = this.searchColor;
                    this.Text = value;
                }
                this.searchText = value;
            }
        }

        /// <summary>
        /// Gets or sets text
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets text value
        /// </summary>
        public string TextValue
        {
            get
            {
                // Placeholder mode is detected by color alone: any text shown in searchColor,
                // including the placeholder, reads as empty.
                if (this.ForeColor == this.searchColor) return string.Empty;
                else return this.Text;
            }
            set
            {
                // Text is assigned before ForeColor, so TextChanged still sees the old color and
                // may pick the wrong icon and width; the lines after it set the final image and
                // width.
                if (value == string.Empty)
                {
                    this.Text = this.searchText;
                    this.ForeColor = searchColor;
                    this.lblIcon.Image = this.searchIcon;
                    if (this.SearchContextMenuStrip != null)
                        this.ResizeSearchIcon(true);
                }
                else
                {
                    this.Text = value;
                    this.ForeColor = this.TextColor;
                    this.lblIcon.Image = clearIcon;
                    if (this.SearchContextMenuStrip != null)
                        this.ResizeSearchIcon(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets foreground color
        /// </summary>
        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets text color
        /// </summary>
        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                // Ignored when equal to the search color; ForeColor follows only if it currently
                // shows the text color.
                if (value != this.searchColor)
                {
                    if (this.ForeColor == TextColor)
                        this.ForeColor = value;
                    textColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the control displays multiple lines of text
        /// </summary>
        public override bool Multiline
        {
            get
            {
                return base.Multiline;
            }
            set
            {
                // Any value is discarded, so the box always stays single-line.
                base.Multiline = false;
            }
        }
        #endregion

        #region Private Method
        //Resizing method, hasArrow: to define if text box has a arrow as borderline
        private void ResizeSearchIcon(bool hasArrow)
        {
            // With a menu, the label grows ARROWSIZE wider than square, sits flush with the right
            // edge and left-aligns its image so its right-aligned text fits beside it. Without one
            // it is square and inset 4 px. Example: a label height of 16 gives width 31 with the
            // arrow and 16 without. FarMargin is set to 35 or 20 to match.
            if (hasArrow)
            {
                this.lblIcon.Width = this.lblIcon.Height + SearchTextBox.ARROWSIZE;

                this.FarMargin = 35;

                this.lblIcon.Text = "6";
                this.lblIcon.Left = this.Width - lblIcon.Width;

                this.lblIcon.ImageAlign = ContentAlignment.MiddleLeft;
            }
            else
            {
                this.lblIcon.Width = this.lblIcon.Height;

                this.FarMargin = 20;

                this.lblIcon.Text = "";
                this.lblIcon.Left = this.Width - this.lblIcon.Width - 4;

                this.lblIcon.ImageAlign = ContentAlignment.MiddleCenter;
            }
        }
        #endregion
        #region Constructors

        public SearchTextBox()
        {
            // An empty array keeps Tags.Length valid in BindData and Search before any tags are
            // assigned.
            this.Tags = new object[0];

            FarMargin = 20;
            MouseOverIconColor = Color.FromArgb(245, 245, 245);
            MouseDownIconColor = Color.FromArgb(235, 235, 235);

            // Assigned to the field, not the property, so the setter's comparison with TextColor
            // and ForeColor is skipped during setup.
            searchColor = SystemColors.GrayText;
            searchText = "Search";
            this.Text = SearchText;
            TextColor = SystemColors.ControlText;
            // Start in placeholder mode, with the placeholder text already in place.
            this.ForeColor = searchColor;

            lblIcon = new Label();
            // The label is square, 4 px shorter than the box and placed 4 px in from the right
            // edge; the right anchor keeps it there when the box is resized.
            lblIcon.Height = this.Height - 4;
            lblIcon.Width = lblIcon.Height;
            lblIcon.Cursor = Cursors.Default;
            lblIcon.Left = this.Width - lblIcon.Width - 4;
            lblIcon.Top = this.Top;
            lblIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblIcon.Font = new Font("Webdings", 6.25F);
            lblIcon.AutoSize = false;
            lblIcon.TextAlign = ContentAlignment.MiddleRight;
            lblIcon.ImageAlign = ContentAlignment.MiddleCenter;
            lblIcon.ForeColor = SystemColors.ControlText;

            this.Controls.Add(lblIcon);

            lblIcon.MouseClick += new MouseEventHandler(lblIcon_MouseClick);
            lblIcon.MouseEnter += new EventHandler(lblIcon_MouseEnter);
            lblIcon.MouseLeave += new EventHandler(lblIcon_MouseLeave);
            lblIcon.MouseDown += new MouseEventHandler(lblIcon_MouseDown);
            lblIcon.MouseUp += new MouseEventHandler(lblIcon_MouseUp);

            // These handlers are attached last: the Text and ForeColor changes above run before
            // lblIcon exists, and TextChanged uses lblIcon.
            this.TextChanged += new EventHandler(SearchTextBox_TextChanged);
            this.LostFocus += new EventHandler(this.SearchTextBox_LostFocus);
            this.GotFocus += new EventHandler(this.SearchTextBox_GotFocus);
        }

      

        #endregion
        #region UI Activities

       

        //Mouse Up activity
        private void lblIcon_MouseUp(object sender, MouseEventArgs e)
        {
            // Release returns to the hover color, since the pointer is still over the label.
            lblIcon.BackColor = this.MouseOverIconColor;
        }

        //Mouse Down activitiy
        private void lblIcon_MouseDown(object sender, MouseEventArgs e)
        {
            lblIcon.BackColor = this.MouseDownIconColor;
        }

        //Mouse leave behavior
        private void lblIcon_MouseLeave(object sender, EventArgs e)
        {
            // Restores the control's background so the label blends back in.
            lblIcon.BackColor = this.BackColor;
        }

        //Mouse over behavior
        private void lblIcon_MouseEnter(object sender, EventArgs e)
        {
            lblIcon.BackColor = this.MouseOverIconColor;
        }

        //Clear text behavior
        private void lblIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button acts. In placeholder mode the click opens the menu at the
            // pointer, or focuses the box when there is no menu, and raises SearchIconClicked;
            // with text present it clears the text instead.
            if (e.Button == MouseButtons.Left)
            {
                if (TextValue == "")
                {
                    if (this.SearchContextMenuStrip != null)
                    {
                        this.SearchContextMenuStrip.Show(sender as Control, e.X, e.Y);
                    }
                    else this.Focus();
                    this.OnSearchIconClicked(EventArgs.Empty);
                }
                else
                {
                    // Emptying Text while ForeColor is the text color leaves the box in typing
                    // mode, not placeholder mode.
                    this.Text = "";
                    this.Focus();
                    // Focus can raise GotFocus, whose else branch sets the clear icon because
                    // ForeColor is not the search color; assigning the search icon after Focus
                    // keeps the right image.
                    lblIcon.Image = searchIcon;
                    this.OnClearIconClicked(EventArgs.Empty);
                    if (this.SearchContextMenuStrip != null)
                        this.ResizeSearchIcon(true);
                }
            }
        }
        #endregion
        #region Control activities

        //Control base events
        private void SearchTextBox_GotFocus(object sender, EventArgs e)
        {
            // Entering a box in placeholder mode empties it and switches to the text color.
            // Clearing Text first raises TextChanged while the color is still searchColor, so the
            // search icon stays.
            if (this.ForeColor == searchColor)
            {
                this.Text = string.Empty;
                this.ForeColor = TextColor;
                lblIcon.Image = searchIcon;
            }
            else
            {
                lblIcon.Image = clearIcon;
            }
        }

        //Control base events
        private void SearchTextBox_LostFocus(object sender, EventArgs e)
        {
            // Leaving an empty box restores the placeholder. Text is set before ForeColor, so
            // TextChanged briefly treats the placeholder as typed text and shows the clear icon;
            // the lines after it put back the search icon and width.
            if (this.Text == string.Empty)
            {
                this.Text = this.searchText;
                this.ForeColor = searchColor;
                lblIcon.Image = searchIcon;
                if (this.SearchContextMenuStrip != null)
                    this.ResizeSearchIcon(true);
            }
            else
            {
                lblIcon.Image = clearIcon;
                if (this.SearchContextMenuStrip != null)
                    this.ResizeSearchIcon(false);
            }
        }

        //Control base events
        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Keeps the icon in step with the content as the user types: clear icon and narrow
            // label for text, search icon and, with a menu, the wide label for none.
            if (TextValue != "")
            {
                lblIcon.Image = clearIcon;
                if (this.SearchContextMenuStrip != null)
                    this.ResizeSearchIcon(false);
            }
            else
            {
                lblIcon.Image = searchIcon;
                if (this.SearchContextMenuStrip != null)
                    this.ResizeSearchIcon(true);
            }
        }
        #endregion

        public void BindData()
        {
            // Both must be set first, and the grid's current DataSource must be null or a
            // DataTable, or the cast below throws.
            if (DataGridView == null || DataTable == null)
                throw new Exception("DataGridView or DataTable is null.");
            // The grid gets a copy, so the source DataTable is never bound or disposed here; only
            // the previously bound table is disposed once replaced.
            DataTable table = DataTable.Copy();
            DataTable oldTable = (DataTable)DataGridView.DataSource;
            DataGridView.DataSource = table;
            if (oldTable != null)
            {
                oldTable.Dispose();
            }
            // Saved widths, styles, names and headers are applied after binding, to the columns of
            // the newly bound table.
            FormatColumns();

            // Tags map to rows by position only when the counts match; otherwise rows get no tags.
            if (Tags.Length == table.Rows.Count)
            {
                foreach (DataGridViewRow dr in DataGridView.Rows)
                {
                    // The grid's new-row placeholder has no tag.
                    if (!dr.IsNewRow) dr.Tag = Tags[dr.Index];
                }
            }
            OnBindedData(EventArgs.Empty);
        }

        /// <summary>
        /// Captures references to the grid's visible columns, in order, for FormatColumns to copy
        /// from after later rebinds. Hidden columns are skipped, so positions shift: columns A,
        /// hidden B and C give [A, C].
        /// </summary>
        public void CopyColumns()
        {
            if (DataGridView == null)
                throw new Exception("DataGridView is null.");
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in DataGridView.Columns)
            {
                if (column.Visible)
                    columns.Add(column);
            }
            this.Columns = columns.ToArray();
        }
        /// <summary>
        /// Same as CopyColumns() but reads from another grid, so one grid's layout can be applied
        /// to this control's grid.
        /// </summary>
        public void CopyColumns(DataGridView grid)
        {
            if (grid == null)
                throw new Exception("DataGridView is null.");
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                    columns.Add(column);
            }
            this.Columns = columns.ToArray();
        }

        //Format Columns
        private void FormatColumns()
        {
            // Applies only when there are at least as many saved columns as grid columns, matching
            // by position. With 3 grid columns and 4 saved, the first 3 are used; with 2 saved,
            // nothing changes.
            if (this.Columns != null && this.Columns.Length >= DataGridView.Columns.Count)
            {
                for (int i = 0; i < DataGridView.Columns.Count; i++)
                {
                    DataGridView.Columns[i].Width = Columns[i].Width;
                    DataGridView.Columns[i].DefaultCellStyle = Columns[i].DefaultCellStyle;
                    DataGridView.Columns[i].Name = Columns[i].Name;
                    DataGridView.Columns[i].HeaderText = Columns[i].HeaderText;
                }
            }
        }

        public void Search(params int[] columnsId)
        {
            if (DataGridView == null || DataTable == null)
                throw new Exception("DataGridView or DataTable is null.");
            // Indexes are checked against DataTable before any work, so a bad index throws even
            // when the text is empty.
            foreach (int i in columnsId)
            {
                if (i < 0 || i >= DataTable.Columns.Count) throw new Exception("Invalid column index.");
            }
            // Empty text or placeholder mode shows every row again through BindData, which raises
            // BindedData rather than Searched.
            if (TextValue == "")
            {
                this.BindData();
            }
            else
            {
                // Lower-casing uses the current culture and is applied to cells too, so the match
                // ignores case.
                string searchingText = this.TextValue.ToLower();
                if (SearchWithRemoveDiacritics)
                    searchingText = this.RemoveDiacritics(searchingText);
                DataTable table = DataTable.Clone();
                List<int> listIndexes = new List<int>();
                // Position of the current row in DataTable, recorded for each match so tags can
                // follow their rows.
                int index = 0;//for tag
                // Whitespace-only text skips the loop, so the grid is bound to an empty table with
                // the source's columns.
                if (searchingText.Trim() != string.Empty)
                {
                    foreach (DataRow row in DataTable.Rows)
                    {
                        // The given columns are searched only when there are some and no more than
                        // DataTable has; otherwise every column is searched.
                        if (columnsId.Length > 0 && columnsId.Length <= DataTable.Columns.Count)
                        {
                            foreach (int i in columnsId)
                            {
                                if (this.SearchWithRemoveDiacritics)
                                {
                                    if (this.RemoveDiacritics(row[i].ToString().ToLower()).Contains(searchingText))
                                    {
                                        table.Rows.Add(row.ItemArray);
                                        listIndexes.Add(index);
                                        // Stop at the first matching column so each row is added
                                        // once.
                                        break;
                                    }
                                }
                                else
                                {
                                    if (row[i].ToString().ToLower().Contains(searchingText))
                                    {
                                        table.Rows.Add(row.ItemArray);
                                        listIndexes.Add(index);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < DataTable.Columns.Count; i++)
                            {
                                if (this.SearchWithRemoveDiacritics)
                                {
                                    if (this.RemoveDiacritics(row[i].ToString().ToLower()).Contains(searchingText))
                                    {
                                        table.Rows.Add(row.ItemArray);
                                        listIndexes.Add(index);
                                        break;
                                    }
                                }
                                else
                                {
                                    if (row[i].ToString().ToLower().Contains(searchingText))
                                    {
                                        table.Rows.Add(row.ItemArray);
                                        listIndexes.Add(index);
                                        break;
                                    }
                                }
                            }
                        }
                        index++;
                    }
                }
                // Same rebinding as in BindData: the previously bound table is disposed once
                // replaced.
                DataTable oldTable = (DataTable)DataGridView.DataSource;
                DataGridView.DataSource = table;
                if (oldTable != null)
                {
                    oldTable.Dispose();
                }
                FormatColumns();

                // Tag copying compares with the source row count, not the filtered one, and
                // listIndexes maps each filtered row to its source position. Example: matches at
                // source rows 1 and 3 give [1, 3], so grid row 0 gets Tags[1] and row 1 gets
                // Tags[3].
                if (Tags.Length == DataTable.Rows.Count)
                {
                    for (int i = 0; i < listIndexes.Count; i++)
                    {
                        DataGridView.Rows[i].Tag = Tags[listIndexes[i]];
                    }
                }
                this.OnSearched(EventArgs.Empty);
            }
        }
    }
}
