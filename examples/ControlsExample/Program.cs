/*
 * Builds a demo form holding one instance of each CustomControls control, fills each with sample
 * data and hooks its events to console output. It then runs the form's message loop. Place sets a
 * control's bounds, adds it to the form and returns it with its own type, so its setup can
 * continue on the same line.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;

namespace ControlsExample
{
    /// <summary>
    /// One window with every control of CustomControls, each filled with a little sample data.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Two text columns and four rows. GridTextBox and OutlookGrid each get their own copy.
        /// </summary>
        static DataTable Table()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Ten");
            table.Columns.Add("Tinh");
            table.Rows.Add("An", "Đà Nẵng");
            table.Rows.Add("Anh", "Huế");
            table.Rows.Add("Bình", "Hà Nội");
            table.Rows.Add("Chi", "Đà Nẵng");
            return table;
        }

        static T Place<T>(Form form, T control, int x, int y, int w, int h) where T : Control
        {
            control.SetBounds(x, y, w, h);
            form.Controls.Add(control);
            return control;
        }

        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "CustomControls", Size = new Size(1100, 720) };

            ToolStrip strip = new ToolStrip();
            // Text is set to empty after SearchText, so the box shows the hint.
            strip.Items.Add(new ToolStripSearchTextBox { SearchText = "Tìm trong thanh công cụ", Text = "" });
            form.Controls.Add(strip);

            GridTextBox gridText = Place(form, new GridTextBox { DataTable = Table(), SearchWithRemoveDiacritics = true }, 10, 40, 250, 150);
            // An empty search lists every row of the table.
            gridText.Search("");
            gridText.SelectedRow += (s, e) => Console.WriteLine("GridTextBox.SelectedRow: " + e.SelectedRow["Ten"]);
            gridText.Escaped += (s, e) => Console.WriteLine("GridTextBox.Escaped");

            SearchTextBox search = Place(form, new SearchTextBox { SearchText = "Tìm thí sinh" }, 10, 200, 250, 20);
            search.SearchIconClicked += (s, e) => Console.WriteLine("SearchTextBox.SearchIconClicked");
            Place(form, new PasswordBox { Text = "matkhau" }, 10, 230, 250, 20);
            // 150 is over Maximum, so SafeValue clamps it to 100.
            Place(form, new NumericEditBox { Minimum = 0, Maximum = 100 }, 10, 260, 120, 20).SafeValue = 150;
            // Value is a bit mask with 1, 2, 4 and 8 for boxes one to four. 5 checks boxes one and
            // three and equals CauDung, so the answer reads as right.
            Place(form, new ChkRadioButton { Text = "Câu 1", CauDung = 5, Value = 5 }, 140, 258, 148, 24);

            GroupDataGridView group = Place(form, new GroupDataGridView { AllowUserToAddRows = false, SumRowBackColor = Color.LightYellow }, 10, 290, 250, 150);
            group.Columns.Add("Nhom", "Nhóm");
            group.Columns.Add("So", "Số");
            group.Rows.Add("A1", 3);
            group.Rows.Add("A1", 4);
            group.Rows.Add("B2", 5);
            // The row tagged "SUM" is drawn as a sum row in SumRowBackColor. The repeated A1 shows
            // blank on its second row.
            group.Rows[group.Rows.Add("Tổng", 12)].Tag = "SUM";

            OutlookGrid outlook = Place(form, new OutlookGrid { GroupTemplate = new OutlookGridAlphabeticGroup() }, 10, 450, 250, 220);
            outlook.BindData(Table(), null);
            // Sorting by Ten splits the four rows into groups, each cloned from the alphabetic
            // template.
            outlook.Sort(outlook.Columns["Ten"], ListSortDirection.Ascending);

            LineChart line = Place(form, new LineChart { TicksX = new[] { "0", "50", "100" }, TicksY = new[] { "0", "50", "100" },
                AxisName = "Điểm", LineColors = new[] { Color.Orange, Color.DeepSkyBlue } }, 280, 40, 430, 189);
            // Each inner array is one series, drawn in the LineColors entry at the same position.
            line.LinePoints = new[] { new[] { new PointF(0, 10), new PointF(30, 60), new PointF(60, 90), new PointF(100, 40) },
                                      new[] { new PointF(0, 30), new PointF(50, 50), new PointF(100, 70) } };

            SpeedChart speed = Place(form, new SpeedChart { MaxX = 60, TicksY = new[] { "0", "50", "100" } }, 280, 240, 430, 150);
            // Adds 13 readings, one every 5 seconds from 60 seconds ago up to now. The speed
            // cycles with (i * 7) % 50: i = 60 gives 40 + 20 = 60 and i = 5 gives 75.
            for (int i = 60; i >= 0; i -= 5) speed.AddSpeedPoint(DateTime.Now.AddSeconds(-i), 40 + (i * 7) % 50);

            ListViewOD od = Place(form, new ListViewOD { View = View.Details, CheckBoxes = true }, 280, 400, 210, 130);
            od.Columns.Add("Thí sinh", 120);
            od.Columns.Add("Điểm", 80);
            od.Items.Add("Nguyễn An").SubItems.Add("32");
            od.Items.Add("Trần Bình").SubItems.Add("28");
            // The second item is checked, so it draws in the list's CheckedForeColor.
            od.Items[1].Checked = true;

            ShadeListView shade = Place(form, new ShadeListView { View = View.Details }, 500, 400, 210, 130);
            shade.Columns.Add("Khóa học", 200);
            shade.ItemAdded += i => Console.WriteLine("ShadeListView.ItemAdded: " + i.Text);
            foreach (string s in new[] { "Khóa A1", "Khóa A2", "Khóa B1", "Khóa B2", "Khóa C" }) shade.Items.Add(new ListViewItem(s));
            // Shading runs once after all items are in and tints every second row. Rows added
            // later need another call.
            shade.PaintShade();

            // Weekly on Monday and Friday at 7:30. ValueChanged prints the summary sentence the
            // control builds in Text.
            RecurrenceAction recurrence = Place(form, new RecurrenceAction { Recurrence = RecurrenceAction.RecurrenceEnum.Weekly,
                Weekday = new[] { DayOfWeek.Monday, DayOfWeek.Friday }, Time = new TimeSpan(7, 30, 0) }, 720, 40, 361, 128);
            recurrence.ValueChanged += (s, e) => Console.WriteLine("RecurrenceAction.ValueChanged: " + recurrence.Text);

            SmoothMarqueePanel marquee = Place(form, new SmoothMarqueePanel(), 720, 180, 360, 20);
            marquee.MarqueeText = "Kỳ sát hạch lái xe bắt đầu lúc 7 giờ 30, thí sinh có mặt trước 30 phút để điểm danh.";
            // The text is wider than the panel, so it scrolls. Text that fits stays still.
            marquee.Start();

            Application.Run(form);
        }
    }
}
