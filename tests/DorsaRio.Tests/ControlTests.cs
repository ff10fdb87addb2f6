/*
 * Checks the CustomControls controls on a shown form. UI.Raise and UI.Mouse drive them through
 * their protected handlers, and results are read from properties or from pixels rendered with
 * DrawToBitmap. The helpers render a control, count pixels of one exact color, compare two
 * bitmaps, and run the message loop for a while so timers and deferred work can fire. Several
 * facts pin worked numbers: key presses to answer bit masks, data values to pixel rows, and
 * recurrence settings to the next run time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace DorsaRio.Tests
{
    /// <summary>
    /// Each control built as a form would, on a real Form under Xvfb.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Three rows where only the Ten column has diacritics, so searches can tell diacritic
        /// removal from plain matching.
        /// </summary>
        static DataTable Cities()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Ma");
            table.Columns.Add("Ten");
            table.Rows.Add("DN", "Đà Nẵng");
            table.Rows.Add("HN", "Hà Nội");
            table.Rows.Add("HUE", "Huế");
            return table;
        }

        static Bitmap Draw(Control control)
        {
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            // Renders the control into a bitmap of its own size, without needing it on screen.
            control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp;
        }

        static int Count(Bitmap bmp, Color color)
        {
            int n = 0;
            // Compares ARGB, so only exactly equal colors count. Antialiased edges in other shades
            // are not counted.
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            return n;
        }

        static bool Same(Bitmap a, Bitmap b)
        {
            // Both bitmaps must be the same size, since only a's size bounds the loop.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // DoEvents runs pending messages, including timer ticks. The 5 ms sleep keeps the loop
            // from spinning.
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        [Fact]
        public void ChkRadioButtonAnswers()
        {
            ChkRadioButton btn = new ChkRadioButton { CauDung = 5 };
            using (UI.Show(btn))
            {
                // D1 and NumPad3 set bits 1 and 4, so both keyboard rows count. The result is 5,
                // which equals CauDung.
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.D1));
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.NumPad3));
                Assert.Equal(5, btn.Value);
                Assert.True(btn.Dung);
                // D4 adds bit 8: 5 + 8 = 13, which is no longer the right answer.
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.D4));
                Assert.Equal(13, btn.Value);
                Assert.False(btn.Dung);
                // Pressing 1 again clears bit 1: 13 - 1 = 12.
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.D1));
                Assert.Equal(12, btn.Value);
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Assert.Equal(0, btn.Value);

                // 6 = 2 + 4, so the second and third boxes are checked.
                btn.Value = 6;
                Assert.Equal(new[] { false, true, true, false }, btn.Controls.Cast<CheckBox>().Select(c => c.Checked));
                UI.Raise(btn, "OnGotFocus", EventArgs.Empty);
                Assert.Equal(Color.FromArgb(242, 71, 67), btn.ForeColor);
                UI.Raise(btn, "OnLostFocus", EventArgs.Empty);
                Assert.Equal(Color.LightGreen, btn.BackColor);

                // Setting fewer boxes rebuilds the controls and resets Value. Key 3 then has no
                // box and changes nothing.
                btn.NumberOfCheckboxes = 2;
                Assert.Equal(2, btn.Controls.Count);
                Assert.Equal(0, btn.Value);
                UI.Raise(btn, "OnKeyUp", new KeyEventArgs(Keys.D3));
                Assert.Equal(0, btn.Value);
            }
        }

        [Fact]
        public void GridTextBoxPicksRow()
        {
            GridTextBox box = new GridTextBox { DataTable = Cities(), SearchWithRemoveDiacritics = true };
            using (UI.Show(box))
            {
                DataGridView grid = box.Controls.OfType<DataGridView>().Single();
                SearchTextBox search = box.Controls.OfType<SearchTextBox>().Single();
                DataRow picked = null;
                bool escaped = false;
                box.SelectedRow += (s, e) => picked = e.SelectedRow;
                box.Escaped += (s, e) => escaped = true;

                // 'ha noi' matches 'Hà Nội' because SearchWithRemoveDiacritics is on. The key-up
                // triggers the search.
                search.TextValue = "ha noi";
                UI.Raise(search, "OnKeyUp", new KeyEventArgs(Keys.I));
                Assert.Equal(1, grid.Rows.Count);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // Enter on the grid hands back the source DataRow, not the grid row.
                UI.Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("HN", picked["Ma"]);

                // An empty search restores all three rows. Escape in the search box raises
                // Escaped.
                box.Search("");
                Assert.Equal(3, grid.Rows.Count);
                UI.Raise(search, "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Assert.True(escaped);
            }
        }

        [Fact]
        public void SearchTextBoxSearchesAndTags()
        {
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            SearchTextBox box = new SearchTextBox { DataGridView = grid, DataTable = Cities(), Tags = new object[] { "t0", "t1", "t2" } };
            // While empty, the box shows the default hint 'Search' in gray, and TextValue reads
            // empty.
            Assert.Equal("Search", box.Text);
            Assert.Equal("", box.TextValue);
            Assert.Equal(SystemColors.GrayText, box.ForeColor);
            using (UI.Show(box, grid))
            {
                box.BindData();
                Assert.Equal(3, grid.Rows.Count);
                // Tags go to rows by source position, so row 2 gets t2.
                Assert.Equal("t2", grid.Rows[2].Tag);

                box.TextValue = "h";
                Assert.Equal(SystemColors.ControlText, box.ForeColor);
                // Search() looks in every column, ignoring case. 'h' matches HN and HUE but not
                // the DN row, and the tags follow the matched source rows.
                box.Search();
                Assert.Equal(new object[] { "t1", "t2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
                // Search(0) limits the match to the first column, which gives the same rows here.
                box.Search(0);
                Assert.Equal(new object[] { "HN", "HUE" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                box.TextValue = "da nang";
                // With diacritic removal off, 'da nang' does not match 'Đà Nẵng'.
                box.Search();
                Assert.Equal(0, grid.Rows.Count);
                box.SearchWithRemoveDiacritics = true;
                // With removal on, searching column 1 finds the first row.
                box.Search(1);
                Assert.Equal("t0", grid.Rows.Cast<DataGridViewRow>().Single().Tag);

                // A column index outside 0..1 throws; one past the end gives this message.
                Assert.Equal("Invalid column index.", Assert.Throws<Exception>(() => box.Search(2)).Message);
                Assert.Throws<Exception>(() => box.Search(-1));

                grid.Columns[1].HeaderText = "Tên";
                // The header text edited in the grid is still there after a later search rebuilds
                // the rows.
                box.CopyColumns();
                box.TextValue = "";
                box.Search();
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("Tên", grid.Columns[1].HeaderText);

                // The grid's new-row placeholder gets no tag.
                grid.AllowUserToAddRows = true;
                box.BindData();
                Assert.Equal("t2", grid.Rows[2].Tag);
                box.TextValue = "h";
                // After filtering to HN and HUE, HUE sits at grid row 1 yet keeps t2.
                box.Search();
                Assert.Equal("t2", grid.Rows[1].Tag);
            }
        }

        [Fact]
        public void SearchTextBoxIconsRaiseEvents()
        {
            Bitmap searchIcon = new Bitmap(8, 8), clearIcon = new Bitmap(8, 8);
            SearchTextBox box = new SearchTextBox { SearchIcon = searchIcon, ClearIcon = clearIcon, SearchText = "Tìm" };
            Label icon = box.Controls.OfType<Label>().Single();
            Assert.Equal("Tìm", box.Text);
            // The icon label starts with the search icon, and the hint is the given SearchText.
            Assert.Same(searchIcon, icon.Image);
            using (UI.Show(box))
            {
                int searched = 0, cleared = 0;
                box.SearchIconClicked += (s, e) => searched++;
                box.ClearIconClicked += (s, e) => cleared++;

                // With empty text, an icon click counts as a search.
                UI.Mouse(icon, "OnMouseClick");
                Assert.Equal(1, searched);
                box.TextValue = "abc";
                // Any text switches the icon to the clear icon. Clicking it empties the text and
                // brings the search icon back.
                Assert.Same(clearIcon, icon.Image);
                UI.Mouse(icon, "OnMouseClick");
                Assert.Equal(1, cleared);
                Assert.Equal("", box.TextValue);
                Assert.Same(searchIcon, icon.Image);
            }
        }

        [Fact]
        public void ToolStripSearchTextBoxHint()
        {
            ToolStripSearchTextBox box = new ToolStripSearchTextBox { SearchText = "Tìm kiếm" };
            ToolStrip strip = new ToolStrip();
            strip.Items.Add(box);
            using (UI.Show(strip))
            {
                box.Text = "";
                // The inner TextBox shows the hint in gray, while the item's Text reports empty.
                Assert.Equal("Tìm kiếm", box.TextBox.Text);
                Assert.Equal("", box.Text);
                Assert.Equal(SystemColors.GrayText, box.TextBox.ForeColor);
                box.Text = "xe máy";
                Assert.Equal("xe máy", box.Text);
                // The hint color may not equal the text color; setting it so throws.
                Assert.Throws<Exception>(() => box.SearchColor = box.TextColor);
            }
        }

        /// <summary>
        /// Exposes the protected sort and paint hooks, so a fact can call them for chosen rows and
        /// cells.
        /// </summary>
        class GroupGrid : GroupDataGridView
        {
            public int Compare(int column, int row1, int row2)
            {
                DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(Columns[column],
                    Rows[row1].Cells[column].Value, Rows[row2].Cells[column].Value, row1, row2);
                OnSortCompare(e);
                // Only the sign is returned, so facts compare against -1, 0 and 1.
                return Math.Sign(e.SortResult);
            }

            public DataGridViewCellPaintingEventArgs Paint(Graphics g, int row, int column)
            {
                // All borders start as Single, so a fact can see which ones the grid turns off.
                DataGridViewAdvancedBorderStyle border = new DataGridViewAdvancedBorderStyle();
                border.All = DataGridViewAdvancedCellBorderStyle.Single;
                // Empty bounds are enough, since only the changes to border and style are read.
                DataGridViewCellPaintingEventArgs e = new DataGridViewCellPaintingEventArgs(this, g, Rectangle.Empty, Rectangle.Empty,
                    row, column, DataGridViewElementStates.None, null, null, "", new DataGridViewCellStyle(), border, DataGridViewPaintParts.All);
                OnCellPainting(e);
                return e;
            }
        }

        [Fact]
        public void GroupDataGridViewGroupsAndSums()
        {
            GroupGrid grid = new GroupGrid { AllowUserToAddRows = false, SumRowForeColor = Color.Red, SumRowBackColor = Color.Yellow };
            grid.Columns.Add("Nhom", "Nhóm");
            grid.Columns.Add("So", "Số");
            grid.Rows.Add("A", 2);
            grid.Rows.Add("A", 1);
            grid.Rows.Add("B", 3);
            grid.Rows.Add("Tổng", 6);
            grid.Rows[3].Tag = "SUM";
            using (UI.Show(grid))
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Assert.Equal("A", grid.Rows[0].Cells[0].FormattedValue);
                // A first-column value that repeats the row above formats as empty, so each group
                // key shows once.
                Assert.Equal("", grid.Rows[1].Cells[0].FormattedValue);
                Assert.Equal("B", grid.Rows[2].Cells[0].FormattedValue);

                // Row 1 continues group A, so its top border is removed. Row 2 starts group B and
                // keeps its border.
                Assert.Equal(DataGridViewAdvancedCellBorderStyle.None, grid.Paint(g, 1, 0).AdvancedBorderStyle.Top);
                Assert.NotEqual(DataGridViewAdvancedCellBorderStyle.None, grid.Paint(g, 2, 0).AdvancedBorderStyle.Top);
                // The SUM-tagged row takes the sum colors in every column, the key column
                // included.
                DataGridViewCellPaintingEventArgs sum = grid.Paint(g, 3, 1);
                Assert.Equal(Color.Red, sum.CellStyle.ForeColor);
                Assert.Equal(Color.Yellow, sum.CellStyle.BackColor);
                Assert.Equal(Color.Red, grid.Paint(g, 3, 0).CellStyle.ForeColor);
            }
        }

        [Fact]
        public void GroupDataGridViewSortRule()
        {
            GroupGrid grid = new GroupGrid { AllowUserToAddRows = false };
            grid.Columns.Add("Nhom", "Nhóm");
            grid.Columns.Add("So", "Số");
            grid.Rows.Add("B", 1);
            grid.Rows.Add("A", 5);
            grid.Rows.Add("A", 10);
            // The null cell in row 3 lets the empty-cell rule be checked against 5.
            grid.Rows.Add("A", null);
            // The key decides first, whatever the sorted column.
            Assert.Equal(1, grid.Compare(1, 0, 1));
            // Equal keys: the sorted column's values, as numbers, and an empty cell first.
            Assert.Equal(-1, grid.Compare(1, 1, 2));
            Assert.Equal(-1, grid.Compare(1, 3, 1));
            // When the key column itself is sorted, the equal keys A and A compare as equal.
            Assert.Equal(0, grid.Compare(0, 1, 2));
            // A descending glyph reverses the key, unless the first column may be sorted.
            grid.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            Assert.Equal(-1, grid.Compare(1, 0, 1));
            grid.AllowUserToSortFirstColumn = true;
            Assert.Equal(1, grid.Compare(1, 0, 1));
        }

        [Fact]
        public void LineChartDrawsAxesGridAndPeak()
        {
            LineChart chart = new LineChart { Size = new Size(430, 189), TicksY = new[] { "0", "50", "100" }, TicksX = new[] { "0", "50", "100" },
                LineColors = new[] { Color.Red, Color.Lime }, MarkMaxValue = true };
            chart.LinePoints = new[] { new[] { new PointF(0, 0), new PointF(50, 100), new PointF(100, 0) },
                                       new[] { new PointF(0, 20), new PointF(100, 20) } };
            using (UI.Show(chart))
            using (Bitmap bmp = Draw(chart.Controls[0]))
            {
                // The thresholds check that lines of some length were drawn, not exact pixels. The
                // flat lime series at value 20 spans at least 380 pixels.
                Assert.True(Count(bmp, Color.Red) > 150);
                Assert.True(Count(bmp, Color.Lime) >= 380);
                // Axis gray (128) and grid gray (64) are told apart by exact color.
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), bmp.GetPixel(25, 100).ToArgb());
                Assert.True(Count(bmp, Color.FromArgb(64, 64, 64)) > 100);
                // The peak (50, 100) maps to (215, 25); its mark sits just above it.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(215, 21).ToArgb());
                // Value 20 lands on row 140. With 100 on row 25, 80 units cover 115 rows, about
                // 1.44 rows per unit.
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(100, 140).ToArgb());
            }
        }

        [Fact]
        public void SpeedChartDrawsLastSeconds()
        {
            SpeedChart chart = new SpeedChart { Size = new Size(200, 110), MaxX = 60, MaxY = 100 };
            DateTime now = DateTime.Now;
            chart.AddSpeedPoint(now.AddSeconds(-100), 100);
            chart.AddSpeedPoint(now.AddSeconds(-30), 50);
            chart.AddSpeedPoint(now, 50);
            using (UI.Show(chart))
            {
                using (Bitmap bmp = Draw(chart))
                {
                    // Speed 50 maps to y = 55; the reading of 100 s ago is left out.
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(150, 55).ToArgb());
                    // Speed 100 would reach the top rows. Column 100 shows no white in rows 0..39,
                    // so no segment from the old reading is drawn.
                    Assert.Equal(0, Enumerable.Range(0, 40).Count(y => bmp.GetPixel(100, y).ToArgb() == Color.White.ToArgb()));
                }
                // After clearing, nothing white is drawn at all.
                chart.ClearSpeedPoints();
                using (Bitmap bmp = Draw(chart))
                    Assert.Equal(0, Count(bmp, Color.White));
            }
        }

        [Fact]
        public void ListViewODDrawsItsParts()
        {
            ListViewOD list = new ListViewOD { View = View.Details, CheckBoxes = true };
            list.Columns.Add("Tên", 100);
            ColumnHeader digits = list.Columns.Add("Điểm", 60);
            Bitmap one = new Bitmap(16, 16), two = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(one)) g.Clear(Color.Blue);
            using (Graphics g = Graphics.FromImage(two)) g.Clear(Color.Orange);
            // The column's Tag images are indexed by digit: the digit 1 draws the blue image and 2
            // the orange one.
            digits.Tag = new Image[] { new Bitmap(16, 16), one, two };
            ListViewItem item = list.Items.Add("Anh");
            item.SubItems.Add("12");
            ListViewItem other = list.Items.Add("Bình");
            other.SubItems.Add("7");
            using (UI.Show(list))
            using (Bitmap bmp = new Bitmap(200, 40))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                UI.Raise(list, "OnDrawColumnHeader", new DrawListViewColumnHeaderEventArgs(g, new Rectangle(0, 0, 100, 22), 0,
                    list.Columns[0], ListViewItemStates.Default, Color.Black, Color.White, list.Font));
                // Checks for a mid-gray pixel near the header's right edge, at x 90 of 100.
                Assert.Equal(Color.FromArgb(120, 120, 120).ToArgb(), bmp.GetPixel(90, 1).ToArgb());

                g.Clear(Color.Black);
                UI.Raise(list, "OnDrawSubItem", new DrawListViewSubItemEventArgs(g, new Rectangle(100, 0, 60, 16), item,
                    item.SubItems[1], 0, 1, digits, ListViewItemStates.Default));
                // Each digit image is 16 pixels wide, starting at the cell's left edge of 100. '1'
                // covers x 100..115 and '2' covers x 116..131, hence the probes at 108 and 124.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(108, 8).ToArgb());
                Assert.Equal(Color.Orange.ToArgb(), bmp.GetPixel(124, 8).ToArgb());

                g.Clear(Color.Black);
                other.Checked = true;
                UI.Raise(list, "OnDrawSubItem", new DrawListViewSubItemEventArgs(g, new Rectangle(0, 0, 100, 20), other,
                    other.SubItems[0], 1, 0, list.Columns[0], ListViewItemStates.Default));
                // A checked item draws its text in CheckedForeColor.
                Assert.True(Count(bmp, list.CheckedForeColor) > 0);

                g.Clear(Color.Black);
                item.Selected = true;
                UI.Raise(list, "OnDrawItem", new DrawListViewItemEventArgs(g, item, new Rectangle(0, 0, 160, 20), 0, ListViewItemStates.Selected));
                // Drawing the selected item leaves x 10 black and puts a bluish highlight at x 50.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(10, 10).ToArgb());
                Color shade = bmp.GetPixel(50, 10);
                Assert.True(shade.B > 150 && shade.R > 100 && shade.R < shade.B);
            }
        }

        [Fact]
        public void ShadeListViewEventsAndShade()
        {
            ShadeListView list = new ShadeListView { View = View.Details };
            List<string> seen = new List<string>();
            list.ItemAdded += i => seen.Add("add " + i.Text);
            list.ItemRangeAdded += r => seen.Add("range " + r.Length);
            list.ItemRemoved += i => seen.Add("remove " + i.Text);
            list.ItemRemovedAt += (n, i) => seen.Add("removeAt " + n + " " + i.Text);
            using (UI.Show(list))
            {
                list.Items.Add(new ListViewItem("a"));
                list.Items.AddRange(new[] { new ListViewItem("b"), new ListViewItem("c"), new ListViewItem("d"), new ListViewItem("e") });
                // Lets queued messages run before shading reads the items.
                Application.DoEvents();
                list.PaintShade();
                Assert.Equal(5, list.Items.Count);
                // Shading tints every second row, starting with index 1.
                Assert.Equal(new[] { false, true, false, true, false }, list.Items.Cast<ListViewItem>().Select(i => i.BackColor == list.ShadeColor));
                list.Items.Remove(list.Items[4]);
                list.Items.RemoveAt(1);
                // Each change raises its own event: Remove passes the item, RemoveAt the index and
                // the item, and AddRange the array.
                Assert.Equal(new[] { "add a", "range 4", "remove e", "removeAt 1 b" }, seen);
            }
        }

        [Fact]
        public void NumericEditBoxClamps()
        {
            NumericEditBox box = new NumericEditBox { Minimum = 0, Maximum = 100 };
            using (UI.Show(box))
            {
                // The box's first child control starts hidden.
                Assert.False(box.Controls[0].Visible);
                // SafeValue clamps to Minimum..Maximum: 150 gives 100 and -5 gives 0.
                box.SafeValue = 150;
                Assert.Equal(100, box.Value);
                box.SafeValue = -5;
                Assert.Equal(0, box.Value);
                box.SafeValue = 42;
                Assert.Equal(42, box.SafeValue);
            }
        }

        [Fact]
        public void RecurrenceActionSummaryAfterLoad()
        {
            RecurrenceAction ra = new RecurrenceAction { Recurrence = RecurrenceAction.RecurrenceEnum.Weekly, Every = 2,
                Weekday = new[] { DayOfWeek.Monday, DayOfWeek.Wednesday }, Time = new TimeSpan(8, 30, 0) };
            int changed = 0;
            bool loaded = false;
            ra.ValueChanged += (s, e) => changed++;
            ra.LoadCompleted += (s, e) => loaded = true;
            using (UI.Show(ra))
            {
                // LoadCompleted and the summary are only seen after the message loop has run.
                Pump(200);
                Assert.True(loaded);
                // T2 and T4 are Monday and Wednesday, and Every 2 reads as every 2 weeks.
                Assert.Equal("Thực hiện mỗi 2 tuần vào lúc 08:30 các ngày T2, T4", ra.Text);
                Assert.True(changed > 0);
                ra.Recurrence = RecurrenceAction.RecurrenceEnum.Daily;
                ra.Every = 1;
                Pump(100);
                // Daily with Every 1 drops both the count and the weekdays from the summary.
                Assert.Equal("Thực hiện mỗi ngày vào lúc 08:30", ra.Text);
            }
        }

        [Fact]
        public void RecurrenceActionNextTime()
        {
            RecurrenceAction ra = new RecurrenceAction { Time = new TimeSpan(8, 15, 0), Every = 3 };
            DateTime monday = new DateTime(2025, 1, 6, 10, 0, 0);
            ra.Recurrence = RecurrenceAction.RecurrenceEnum.Hourly;
            // Hourly every 3 hours counts from 8:15, giving 8:15, 11:15 and 14:15. From 10:00 the
            // next run is 11:15, and from 14:00 it is 14:15.
            Assert.Equal(new DateTime(2025, 1, 6, 11, 15, 0), ra.NextActionTime(monday));
            Assert.Equal(new DateTime(2025, 1, 6, 14, 15, 0), ra.NextActionTime(new DateTime(2025, 1, 6, 14, 0, 0)));
            ra.Recurrence = RecurrenceAction.RecurrenceEnum.Daily;
            // Daily every 3 days: 8:15 has already passed on the start day, so the next run is
            // three days later at 8:15.
            Assert.Equal(new DateTime(2025, 1, 9, 8, 15, 0), ra.NextActionTime(monday));
            ra.Recurrence = RecurrenceAction.RecurrenceEnum.Monthly;
            // Monthly every 3 months runs on the 1st. From the 20th of month 11 the next run is in
            // month 2 of the next year; from month 9 it is in month 12.
            Assert.Equal(new DateTime(2026, 2, 1, 8, 15, 0), ra.NextActionTime(new DateTime(2025, 11, 20)));
            Assert.Equal(new DateTime(2025, 12, 1, 8, 15, 0), ra.NextActionTime(new DateTime(2025, 9, 20)));

            ra.Recurrence = RecurrenceAction.RecurrenceEnum.Weekly;
            ra.Every = 1;
            ra.Weekday = new[] { DayOfWeek.Monday, DayOfWeek.Wednesday };
            // Weekly: from Monday after 8:15, the next listed day is Wednesday. From Friday it
            // wraps to the next Monday.
            Assert.Equal(new DateTime(2025, 1, 8, 8, 15, 0), ra.NextActionTime(monday));
            Assert.Equal(new DateTime(2025, 1, 13, 8, 15, 0), ra.NextActionTime(new DateTime(2025, 1, 10, 9, 0, 0)));
            ra.Weekday = new[] { DayOfWeek.Sunday };
            Assert.Equal(new DateTime(2025, 1, 12, 8, 15, 0), ra.NextActionTime(monday));
            // With Sunday only, a Sunday start after 8:15 moves a full week ahead.
            Assert.Equal(new DateTime(2025, 1, 19, 8, 15, 0), ra.NextActionTime(new DateTime(2025, 1, 12, 9, 0, 0)));

            DateTime future = DateTime.Now.AddDays(1);
            // A time still in the future comes back unchanged. IsActionHappend is true for the
            // past Monday and false for the future time.
            Assert.Equal(future, ra.NextActionTime(future));
            Assert.True(ra.IsActionHappend(monday));
            Assert.False(ra.IsActionHappend(future));
            // The string is read day first, then month, year and 24-hour time.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), ra.ConvertToDateTime("05/03/2024 14:07"));
        }

        [Fact]
        public void SmoothMarqueePanelScrollsWideText()
        {
            SmoothMarqueePanel panel = new SmoothMarqueePanel { Size = new Size(80, 20), ForeColor = Color.Black, BackColor = Color.White };
            using (UI.Show(panel))
            {
                panel.MarqueeText = "Thông báo: kỳ thi sát hạch bắt đầu lúc 8 giờ sáng";
                Bitmap start = Draw(panel);
                panel.Start();
                Pump(300);
                // Wide text moves within 300 ms, and Stop puts it back to the starting frame.
                Assert.False(Same(start, Draw(panel)));
                panel.Stop();
                Assert.True(Same(start, Draw(panel)));

                // Text that fits in the 80-pixel panel does not scroll.
                panel.MarqueeText = "Ngắn";
                Bitmap shortText = Draw(panel);
                panel.Start();
                Pump(200);
                Assert.True(Same(shortText, Draw(panel)));
                panel.Stop();
            }
        }

        [Fact]
        public void LBMathGetRadian()
        {
            // Converts degrees to radians, compared to five decimal places.
            Assert.Equal(Math.PI / 2, LBMath.GetRadian(90), 5);
            Assert.Equal(Math.PI, LBMath.GetRadian(180), 5);
        }
    }
}
