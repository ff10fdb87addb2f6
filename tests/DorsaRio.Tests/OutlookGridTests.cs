/*
 * UI tests for OutlookGrid that bind a DataTable or a list of objects, sort it, and read back the
 * visible rows. They check group header text, the order of groups and rows after ascending and
 * descending sorts, and collapsing and expanding a group by clicking its header row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace DorsaRio.Tests
{
    /// <summary>
    /// Each test creates a grid, shows it for the duration of a using block, and drives it by calls
    /// and raised events.
    /// </summary>
    public class OutlookGridTests
    {
        /// <summary>
        /// Table with a text Name column and an int Tuoi column, ages counting up from 20 in
        /// argument order.
        /// </summary>
        static DataTable Names(params string[] names)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Tuoi", typeof(int));
            int i = 20;
            foreach (string n in names) table.Rows.Add(n, i++);
            return table;
        }

        /// <summary>
        /// A header row reads as its group's text, a data row as its first cell.
        /// </summary>
        static string[] Shown(OutlookGrid grid)
        {
            // Hidden rows are skipped, so a collapsed group shows only its header.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r =>
                r.Tag is OutlookgGridDefaultGroup ? ((OutlookgGridDefaultGroup)r.Tag).Text : (string)r.Cells[0].Value).ToArray();
        }

        [Fact]
        public void GroupsByFirstLetterAndCollapses()
        {
            OutlookGrid grid = new OutlookGrid { GroupTemplate = new OutlookGridAlphabeticGroup() };
            using (UI.Show(grid))
            {
                grid.BindData(Names("bob", "Anna", "alex"), null);
                Assert.Equal(new[] { "Name", "Tuoi" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                grid.Sort(grid.Columns["Name"], ListSortDirection.Ascending);
                // Grouping ignores case, so "alex", "Anna" share group A. Headers say "item" for
                // one and "items" for more.
                Assert.Equal(new[] { "Alphabetic: A (2 items)", "alex", "Anna", "Alphabetic: B (1 item)", "bob" }, Shown(grid));
                Assert.Equal(SortOrder.Ascending, grid.Columns["Name"].HeaderCell.SortGlyphDirection);

                // Row 0 is the A header; one click hides its two rows and a second click brings
                // all five back.
                UI.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(new[] { "Alphabetic: A (2 items)", "Alphabetic: B (1 item)", "bob" }, Shown(grid));
                UI.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(5, Shown(grid).Length);

                grid.Sort(grid.Columns["Name"], ListSortDirection.Descending);
                // Descending reverses both group order and the order inside each group.
                Assert.Equal(new[] { "Alphabetic: B (1 item)", "bob", "Alphabetic: A (2 items)", "Anna", "alex" }, Shown(grid));
            }
        }

        [Fact]
        public void HeaderClickSortsWithDefaultGroups()
        {
            // Without a template the grid groups by the sorted column's value, labelled "column:
            // value".
            OutlookGrid grid = new OutlookGrid();
            using (UI.Show(grid))
            {
                grid.BindData(Names("Minh", "Lan", "Minh"), null);
                // Row index -1 is the column header, so this clicks the Name header; the first
                // click sorts ascending and the second flips to descending.
                UI.Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                Assert.Equal(new[] { "Name: Lan (1 item)", "Lan", "Name: Minh (2 items)", "Minh", "Minh" }, Shown(grid));
                UI.Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                Assert.Equal("Name: Minh (2 items)", Shown(grid)[0]);
            }
        }

        /// <summary>
        /// Plain class whose public properties become the grid's columns when a list of it is
        /// bound.
        /// </summary>
        public class Person
        {
            public string HoTen { get; set; }
            public int Tuoi { get; set; }
        }

        [Fact]
        public void BindsListOfObjectsByProperties()
        {
            OutlookGrid grid = new OutlookGrid();
            using (UI.Show(grid))
            {
                grid.BindData(new List<Person> { new Person { HoTen = "Hoa", Tuoi = 30 }, new Person { HoTen = "Hà", Tuoi = 25 } }, null);
                // Columns take the property names in declaration order.
                Assert.Equal(new[] { "HoTen", "Tuoi" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                grid.Sort(grid.Columns["Tuoi"], ListSortDirection.Ascending);
                Assert.Equal(new[] { "Tuoi: 25 (1 item)", "Hà", "Tuoi: 30 (1 item)", "Hoa" }, Shown(grid));
            }
        }
    }
}
