/*
 * Shows bound rows in a DataGridView and, after a sort, inserts a blank header row before each run
 * of equal values in the sorted column. BindData wraps the source in a DataSourceManager, builds
 * one text column per source column and fills the grid without groups. A header click calls Sort,
 * which orders the source with BoundItemComparer and refills the grid with groups. Each header row
 * carries a group object in its Tag and each data row its DataSourceRow. OnCellClick uses these
 * tags to hide or show a group's rows, and OnRowPrePaint uses them to draw the headers itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Grid that groups its rows under header rows. Sorting by a column starts a new group, a clone
    /// of GroupTemplate, wherever the value changes; a click on a header row collapses its group.
    /// </summary>
    public class OutlookGrid : DataGridView
    {
        /// <summary>
        /// Set only by BindData, and read by Sort and FillGrid, so BindData must run before either
        /// of them.
        /// </summary>
        private DataSourceManager dataSource;
        /// <summary>
        /// Never placed in the grid itself. FillGrid clones it once per group, so each header keeps
        /// its own count and collapsed state.
        /// </summary>
        private OutlookgGridDefaultGroup groupTemplate = new OutlookgGridDefaultGroup();

        public OutlookGrid()
        {
            // Rows come from the bound source only.
            AllowUserToAddRows = false;
        }

        public OutlookgGridDefaultGroup GroupTemplate
        {
            get { return groupTemplate; }
            set { groupTemplate = value; }
        }

        public void BindData(object dataSource, string dataMember)
        {
            this.dataSource = new DataSourceManager(dataSource, dataMember);
            Rows.Clear();
            Columns.Clear();
            foreach (string name in this.dataSource.Columns)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = name;
                column.HeaderText = name;
                // Programmatic mode keeps the grid from reordering its own rows on a header click.
                // OnColumnHeaderMouseClick calls Sort instead, which reorders the source.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
                Columns.Add(column);
            }
            FillGrid(null);
        }

        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            // The source is reordered rather than the grid rows, because FillGrid rebuilds every
            // row from the source afterwards.
            dataSource.Sort(new BoundItemComparer(dataGridViewColumn.Name, direction));
            foreach (DataGridViewColumn column in Columns)
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
            dataGridViewColumn.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            FillGrid(dataGridViewColumn);
        }

        private void FillGrid(DataGridViewColumn groupColumn)
        {
            Rows.Clear();
            OutlookgGridDefaultGroup group = null;
            foreach (DataSourceRow row in dataSource.Rows)
            {
                // Values are copied by position, so grid column i takes source value i. This
                // matches because BindData added the columns in the source's own order.
                object[] values = new object[row.Count];
                for (int i = 0; i < row.Count; i++)
                    values[i] = row[i];
                if (groupColumn != null)
                {
                    object value = values[groupColumn.Index];
                    // The source is sorted, so equal values sit next to each other and each run
                    // gets one header. For sorted values A, A, B the rows come out as header A, A,
                    // A, header B, B, with ItemCount 2 and 1.
                    if (group == null || group.CompareTo(value) != 0)
                    {
                        group = (OutlookgGridDefaultGroup)groupTemplate.Clone();
                        group.Column = groupColumn;
                        group.Value = value;
                        // Clone copies the template's count, so it is reset before this run's rows
                        // are counted.
                        group.ItemCount = 0;
                        // Rows.Add() with no values adds a blank row. Only its Tag marks it as a
                        // header.
                        DataGridViewRow header = Rows[Rows.Add()];
                        header.Tag = group;
                        header.Height = group.Height;
                        header.ReadOnly = true;
                    }
                    group.ItemCount++;
                }
                // Data rows keep their source row in Tag, which tells them apart from headers in
                // the click and paint handlers.
                Rows[Rows.Add(values)].Tag = row;
            }
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            DataGridViewColumn column = Columns[e.ColumnIndex];
            // A column sorts ascending first, from None or from Descending. It flips to descending
            // only when it already shows the ascending glyph.
            Sort(column, column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            // Row index -1 is the column header row.
            if (e.RowIndex < 0) return;
            OutlookgGridDefaultGroup group = Rows[e.RowIndex].Tag as OutlookgGridDefaultGroup;
            if (group == null) return;
            group.Collapsed = !group.Collapsed;
            // Clearing the current cell first keeps it out of the rows that are about to be
            // hidden.
            CurrentCell = null;
            // Walks down from the clicked header and stops at the next header or the last row, so
            // only this group's rows change.
            for (int i = e.RowIndex + 1; i < Rows.Count && !(Rows[i].Tag is OutlookgGridDefaultGroup); i++)
                Rows[i].Visible = !group.Collapsed;
        }

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            OutlookgGridDefaultGroup group = Rows[e.RowIndex].Tag as OutlookgGridDefaultGroup;
            if (group == null)
            {
                base.OnRowPrePaint(e);
                return;
            }
            // The header is painted in place of the default cells: a window-colored fill, a dark
            // line two pixels above the bottom edge, and the group text with its top Font.Height +
            // 6 pixels above the bottom. At the default height of 34 and a 13-pixel font, the text
            // starts 15 pixels below the row top.
            Rectangle bounds = e.RowBounds;
            e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 2, bounds.Right, bounds.Bottom - 2);
            e.Graphics.DrawString(group.Text, Font, SystemBrushes.ControlText, bounds.Left + 4, bounds.Bottom - Font.Height - 6);
            // Handled stops the grid from painting the blank cells over the header.
            e.Handled = true;
        }

        /// <summary>
        /// Compares bound items, DataRows or objects, by their value in one column.
        /// </summary>
        private class BoundItemComparer : IComparer
        {
            private string name;
            private ListSortDirection direction;

            public BoundItemComparer(string name, ListSortDirection direction)
            {
                this.name = name;
                this.direction = direction;
            }

            public int Compare(object x, object y)
            {
                // Comparer.Default compares two values of the same comparable type, and compares
                // strings by the current culture.
                int result = Comparer.Default.Compare(GetValue(x), GetValue(y));
                // Descending negates the result. For values 1 and 2 it then returns a positive
                // number, so 2 sorts first.
                return direction == ListSortDirection.Ascending ? result : -result;
            }

            private object GetValue(object item)
            {
                // DataRow values are read by column name. Any other item is read through
                // TypeDescriptor by a property of that name.
                if (item is DataRow) return ((DataRow)item)[name];
                return TypeDescriptor.GetProperties(item)[name].GetValue(item);
            }
        }
    }
}
