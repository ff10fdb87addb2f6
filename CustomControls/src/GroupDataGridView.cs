/*
 * Makes rows that share a first-column value read as one group. Sorting orders rows by the first
 * column's text and breaks ties with the sorted column. Formatting blanks a first-column value
 * that repeats the row above. Painting drops borders and applies group colors, so each run of
 * equal keys looks like one merged cell. Rows whose Tag text is "SUM" are drawn as sum rows with
 * their own colors and, unless ShowSumRowCellBorder is set, without inner vertical borders.
 * Formatting and painting both use IsRepeatedCellValue, so equal keys merge only where they sit in
 * adjacent rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class GroupDataGridView : DataGridView
    {

        /// <summary>
        /// Gets or sets the color of group header
        /// </summary>        
        public Color GroupBackColor
        {
            get { return this.groupBackColor; }
            set { this.groupBackColor = value; }

        }

        /// <summary>
        /// Specifies whether to allow or not allow the user 
        /// to sort the first column of DataGridView
        /// </summary>
        public bool AllowUserToSortFirstColumn
        {
            get { return this.sortFirstColumn; }
            set { this.sortFirstColumn = value; }
        }

        /// <summary>
        /// To show or hide the border between the cells of sum row
        /// </summary>
        public bool ShowSumRowCellBorder
        {
            get { return this.showSumRowCellBorder; }
            set { this.showSumRowCellBorder = value; }
        }

        /// <summary>
        /// The fore color of sum row of group indicating BackGround color of the text typed inside a sum cell
        /// </summary>
        public Color SumRowBackColor
        {
            // Color.Empty, the default, leaves the cell style's back color in place;
            // OnCellPainting applies this color only when it is set.
            get { return this.sumRowBackColor; }
            set { this.sumRowBackColor = value; }
        }

        /// <summary>
        /// To set BackGround color of the sum row (FixSumRow only) of group
        /// </summary>
        public Color SumRowForeColor
        {
            // Applied to sum cells whatever its value, so the default Black replaces any fore
            // color from the cell style.
            get { return this.sumRowForeColor; }
            set { this.sumRowForeColor = value; }
        }

        /// <summary>
        /// Orders two rows first by the text of their first cells, then, within the same group, by
        /// the values in the sorted column.
        /// </summary>
        protected override void OnSortCompare(DataGridViewSortCompareEventArgs e)
        {
            // The base call raises SortCompare to any handlers, but the SortResult they set is
            // overwritten below.
            base.OnSortCompare(e);

            // The group order is an ascending string comparison, negated only when the glyph shows
            // Descending and AllowUserToSortFirstColumn is false; e.g. keys "B" and "A" give 1, or
            // -1 in that descending case.
            if (e.Column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ||
                e.Column.HeaderCell.SortGlyphDirection == SortOrder.None ||
                this.sortFirstColumn == true)
            {
                // The first cells of both rows need a value, since ToString is called on them
                // directly.
                e.SortResult = String.Compare(Rows[e.RowIndex1].Cells[0].Value.ToString(), Rows[e.RowIndex2].Cells[0].Value.ToString());
            }
            else
            {
                e.SortResult = -String.Compare(Rows[e.RowIndex1].Cells[0].Value.ToString(), Rows[e.RowIndex2].Cells[0].Value.ToString());

            }


            // Only rows in the same group reach this tie-break, which uses the sorted column's own
            // values.
            if (e.SortResult == 0)
            {
                // A non-null value sorts after a null one, and two nulls stay equal.
                if (e.CellValue1 != null && e.CellValue2 == null)
                {
                    e.SortResult = 1;
                }
                else if (e.CellValue1 == null && e.CellValue2 != null)
                {
                    e.SortResult = -1;
                }
                else if (e.CellValue1 == null && e.CellValue2 == null)
                {
                    e.SortResult = 0;
                }
                else if (e.Column.Index != 0)
                {
                    // When the sorted column is the first column, the tie stays 0. Otherwise the
                    // type of CellValue1 picks a numeric or date comparison, and CellValue2 is
                    // converted to that type. For example, int 10 and 9 give 1, whereas comparing
                    // their text would put "10" first. Any other type falls back to comparing
                    // ToString text.
                    if (e.CellValue1 is DateTime)
                        e.SortResult = System.DateTime.Compare(Convert.ToDateTime(e.CellValue1), Convert.ToDateTime(e.CellValue2));

                    else if (e.CellValue1 is byte)
                        e.SortResult = Convert.ToByte(e.CellValue1) > Convert.ToByte(e.CellValue2) ? 1 :
                                Convert.ToByte(e.CellValue1) == Convert.ToByte(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is sbyte)
                        e.SortResult = Convert.ToSByte(e.CellValue1) > Convert.ToSByte(e.CellValue2) ? 1 :
                                Convert.ToSByte(e.CellValue1) == Convert.ToSByte(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is short)
                        e.SortResult = Convert.ToInt16(e.CellValue1) > Convert.ToInt16(e.CellValue2) ? 1 :
                                Convert.ToInt16(e.CellValue1) == Convert.ToInt16(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is ushort)
                        e.SortResult = Convert.ToUInt16(e.CellValue1) > Convert.ToUInt16(e.CellValue2) ? 1 :
                                Convert.ToUInt16(e.CellValue1) == Convert.ToUInt16(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is int)
                        e.SortResult = Convert.ToInt32(e.CellValue1) > Convert.ToInt32(e.CellValue2) ? 1 :
                                Convert.ToInt32(e.CellValue1) == Convert.ToInt32(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is uint)
                        e.SortResult = Convert.ToUInt32(e.CellValue1) > Convert.ToUInt32(e.CellValue2) ? 1 :
                                Convert.ToUInt32(e.CellValue1) == Convert.ToUInt32(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is long)
                        e.SortResult = Convert.ToInt64(e.CellValue1) > Convert.ToInt64(e.CellValue2) ? 1 :
                                Convert.ToInt64(e.CellValue1) == Convert.ToInt64(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is ulong)
                        e.SortResult = Convert.ToUInt64(e.CellValue1) > Convert.ToUInt64(e.CellValue2) ? 1 :
                                Convert.ToUInt64(e.CellValue1) == Convert.ToUInt64(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is float)
                        e.SortResult = Convert.ToSingle(e.CellValue1) > Convert.ToSingle(e.CellValue2) ? 1 :
                                Convert.ToSingle(e.CellValue1) == Convert.ToSingle(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is double)
                        e.SortResult = Convert.ToDouble(e.CellValue1) > Convert.ToDouble(e.CellValue2) ? 1 :
                                Convert.ToDouble(e.CellValue1) == Convert.ToDouble(e.CellValue2) ? 0 : -1;

                    else if (e.CellValue1 is decimal)
                        e.SortResult = Convert.ToDecimal(e.CellValue1) > Convert.ToDecimal(e.CellValue2) ? 1 :
                                Convert.ToDecimal(e.CellValue1) == Convert.ToDecimal(e.CellValue2) ? 0 : -1;

                    else
                        e.SortResult = String.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                }
            }

            // Set even when the result stays 0, so the grid takes SortResult as the outcome of
            // every comparison.
            e.Handled = true; //base sortation is not needed
        }

        /// <summary>
        /// Blanks a first-column cell that repeats the row above, so each group's key shows only on
        /// its first row; only the displayed value changes.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs args)
        {
            base.OnCellFormatting(args);

            // Row 0 has no row above, and IsRepeatedCellValue reads the previous row.
            if (args.RowIndex == 0)
                return;
            if (args.ColumnIndex == 0 && IsRepeatedCellValue(args.RowIndex, args.ColumnIndex))
            {
                args.Value = string.Empty;
                args.FormattingApplied = true;
            }

        }

        /// <summary>
        /// Requires rowIndex of at least 1. Values match when both refer to the same object,
        /// including both null, or when their ToString texts are equal. Boxed equal numbers are
        /// different objects, so the text check is what matches them; int 5 and string "5" also
        /// count as repeated.
        /// </summary>
        private bool IsRepeatedCellValue(int rowIndex, int colIndex)
        {
            DataGridViewCell cell = Rows[rowIndex].Cells[colIndex];
            DataGridViewCell prevCell = Rows[rowIndex - 1].Cells[colIndex];

            if (cell.Value == prevCell.Value ||
                (cell.Value != null && prevCell.Value != null && cell.Value.ToString() == prevCell.Value.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adjusts borders and colors before a cell is drawn. Every row above the last loses its
        /// bottom border, leaving the next row's top border as the only separator; column 0 then
        /// removes that top border inside a run of equal keys.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs args)
        {
            base.OnCellPainting(args);

            if (args.RowIndex < Rows.Count - 1)//before last row
            {
                args.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            }

            //group by cell 
            if (args.ColumnIndex == 0)
            {
                if (args.RowIndex > 0 &&
                    IsRepeatedCellValue(args.RowIndex, args.ColumnIndex))
                {
                    args.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                }
                else
                {
                    // The first row of a group keeps the grid's normal top border, marking where a
                    // new group starts.
                    args.AdvancedBorderStyle.Top = AdvancedCellBorderStyle.Top;
                }
                if (args.RowIndex >= 0 && Rows[args.RowIndex].Tag != null &&
                    Rows[args.RowIndex].Tag.ToString() == "SUM")
                {
                    // Unless borders are requested, the right border is removed only when a
                    // visible column follows, so the key cell runs into the rest of the sum row
                    // while the row's outer edge stays drawn.
                    if (!this.showSumRowCellBorder && Columns.Count > 0)
                    {
                        bool visibleCellRight = false;
                        for (int i = args.ColumnIndex + 1; i < Columns.Count; i++)
                        {
                            if (Columns[i].Visible)
                            {
                                visibleCellRight = true;
                                break;
                            }
                        }
                        if (visibleCellRight)
                            args.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    // Color.Empty means no sum back color was chosen, so the style's own back
                    // color is kept.
                    if (sumRowBackColor != Color.Empty)
                    {
                        args.CellStyle.BackColor = sumRowBackColor;
                    }
                    args.CellStyle.ForeColor = this.sumRowForeColor;
                }
                else
                {
                    // Selection colors are set to the normal colors, so selecting a row does not
                    // highlight the group cell.
                    args.CellStyle.BackColor = this.groupBackColor;
                    args.CellStyle.SelectionBackColor = args.CellStyle.BackColor;
                    args.CellStyle.SelectionForeColor = args.CellStyle.ForeColor;
                }
                // Keeps the sum-cell block below from running again for column 0.
                return;
            }
            else
            {
                // Every other column keeps a top border between rows, so only the group column
                // appears merged.
                args.AdvancedBorderStyle.Top = AdvancedCellBorderStyle.Top;
            }

            //sum cell
            if (args.RowIndex >= 0 && Rows[args.RowIndex].Tag != null &&
                Rows[args.RowIndex].Tag.ToString() == "SUM")
            {
                // Left and right borders are dropped only where a visible column lies on that
                // side, so inner dividers vanish while the row's outer edges remain.
                if (!this.showSumRowCellBorder)
                {
                    bool visibleCellLeft = false;
                    for (int i = 0; i < args.ColumnIndex; i++)
                    {
                        if (Columns[i].Visible)
                        {
                            visibleCellLeft = true;
                            break;
                        }
                    }
                    if (visibleCellLeft)
                        args.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    bool visibleCellRight = false;
                    for (int i = args.ColumnIndex + 1; i < Columns.Count; i++)
                    {
                        if (Columns[i].Visible)
                        {
                            visibleCellRight = true;
                            break;
                        }
                    }
                    if (visibleCellRight)
                        args.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;

                }
                if (sumRowBackColor != Color.Empty)
                {
                    args.CellStyle.BackColor = sumRowBackColor;
                }
                args.CellStyle.ForeColor = this.sumRowForeColor;
            }
        }
        #region Private members
        /// <summary>
        /// Defaults: group cells use the window color, and sum rows get no back color override,
        /// black text and hidden inner borders.
        /// </summary>
        private Color groupBackColor = SystemColors.Window;
        private bool sortFirstColumn = false;
        private bool showSumRowCellBorder = false;
        private Color sumRowBackColor = Color.Empty;
        private Color sumRowForeColor = Color.Black;
        #endregion Private members

    }
}
