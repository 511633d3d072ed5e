/*
 * Exercises the grid wrapper and two small controls on real WinForms objects without showing a
 * window. Bound hosts a wrapper on a form and binds its inner grid to a four-row list. ClickHeader
 * pushes a header click through the grid's protected handler, and VisibleNames reads back what the
 * grid shows. Together they drive sorting and filtering as a user would, then check both the grid
 * and the bound list. The last two tests read a timed text box's delay and sample pixels of a
 * dotted splitter drawn to a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALBEVIA.Common.Controls;
using GALBEVIA.Common.Controls.DataGridViewExtensions.ColumnHeader;
using GALBEVIA.Common.Controls.SortingAndFiltering;
using Xunit;

namespace GALBEVIA.Tests.CommonControls
{
    public class MeldanoDataGridViewTests
    {
        public class Row
        {
            public string Name { get; set; }
            public int Number { get; set; }
        }

        /// <summary>The wrapped grid on a form (which gives it a binding context), bound to rows.</summary>
        static (Form Form, MeldanoDataGridViewExtended Grid, List<Row> Rows) Bound()
        {
            // Name "a" appears twice (with Numbers 3 and 5), so one filter can match two rows,
            // while all Numbers differ, so a sort by Number has exactly one result.
            var rows = new List<Row> { new Row { Name = "b", Number = 2 }, new Row { Name = "a", Number = 3 }, new Row { Name = "c", Number = 1 }, new Row { Name = "a", Number = 5 } };
            var grid = new MeldanoDataGridViewExtended { AutoGenerateColumns = true };
            var form = new Form();
            form.Controls.Add(grid);
            form.CreateControl();
            // The caller gets the list itself back, so the sort test can see the list reordered
            // and not only the view.
            grid.DataGrid.DataSource = rows;
            return (form, grid, rows);
        }

        /// <summary>
        /// Invokes the protected virtual OnColumnHeaderMouseClick by reflection, which dispatches
        /// to any override in the grid's type; row index -1 marks the header row, and the mouse
        /// position is arbitrary.
        /// </summary>
        static void ClickHeader(MeldanoDataGridView grid, int column, MouseButtons button) =>
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(button, 1, 5, 5, 0)) });

        /// <summary>
        /// Rows in display order, skipping rows hidden by a filter and the new-row placeholder,
        /// which has no bound item to cast.
        /// </summary>
        static string[] VisibleNames(MeldanoDataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && !r.IsNewRow).Select(r => ((Row)r.DataBoundItem).Name).ToArray();

        [Fact]
        public void HeaderClickSortsBoundRowsAndTogglesDirection()
        {
            var (form, ext, rows) = Bound();
            var grid = ext.DataGrid;
            Assert.All(grid.Columns.Cast<DataGridViewColumn>(), c => Assert.IsType<MeldanoColumnHeaderCell>(c.HeaderCell));
            var changes = new List<SortEventArgs>();
            ext.SortingChanged += (s, e) => changes.Add(e);
            var number = grid.Columns["Number"].Index;

            // The first click sorts ascending: Numbers 1, 2, 3, 5 give names c, b, a, a, and the
            // bound list is reordered in place.
            ClickHeader(grid, number, MouseButtons.Left);
            Assert.Equal(new[] { 1, 2, 3, 5 }, rows.Select(r => r.Number));
            Assert.Equal(new[] { "c", "b", "a", "a" }, VisibleNames(grid));
            ClickHeader(grid, number, MouseButtons.Left);
            Assert.Equal(new[] { 5, 3, 2, 1 }, rows.Select(r => r.Number));
            Assert.Equal(SortOrder.Descending, grid.Columns[number].HeaderCell.SortGlyphDirection);
            Assert.Equal(new[] { "[Number] ASC", "[Number] DESC" }, changes.Select(c => c.SortString));

            // Switched off on the wrapper, a header click leaves the rows alone.
            ext.EnableFilteringAndSorting = false;
            // A click on another column after switching off: the rows keep the descending order
            // and no third SortingChanged event is raised.
            ClickHeader(grid, grid.Columns["Name"].Index, MouseButtons.Left);
            Assert.Equal(new[] { 5, 3, 2, 1 }, rows.Select(r => r.Number));
            Assert.Equal(2, changes.Count);
            form.Dispose();
        }

        [Fact]
        public void ValueFiltersCombineOfferOnlyShownValuesAndEndOnRebinding()
        {
            var (form, ext, rows) = Bound();
            var grid = ext.DataGrid;
            var filters = new List<string>();
            ext.FilterStringChanged += (s, e) => filters.Add(e.FilterString);

            // Filters on different columns combine: Name a keeps the rows with Numbers 3 and 5,
            // and adding Number 5 leaves one row.
            grid.SetFilter(grid.Columns["Name"], "a");
            Assert.Equal(new[] { "a", "a" }, VisibleNames(grid));
            grid.SetFilter(grid.Columns["Number"], "5");
            Assert.Single(VisibleNames(grid));
            Assert.Equal("[Name] = 'a' AND [Number] = '5'", filters.Last());

            // Only values that rows still show are offered and taken.
            Assert.Equal(new[] { "3", "5" }, grid.FilterValues(grid.Columns["Number"]));
            Assert.Equal(new[] { "a" }, grid.FilterValues(grid.Columns["Name"]));
            grid.SetFilter(grid.Columns["Name"], "b");
            Assert.Equal("[Name] = 'a' AND [Number] = '5'", grid.FilterString);

            // Null removes only the Number filter; Name a still holds.
            grid.SetFilter(grid.Columns["Number"], null);
            Assert.Equal(new[] { "a", "a" }, VisibleNames(grid));
            Assert.Equal("[Name] = 'a'", filters.Last());
            // Rebinding to a new five-row list drops every filter.
            grid.DataSource = rows.Concat(new[] { new Row { Name = "d", Number = 5 } }).ToList();
            Assert.Equal(5, VisibleNames(grid).Length);
            Assert.Equal(string.Empty, grid.FilterString);
            form.Dispose();
        }

        [Fact]
        public void FilterBoxWaitsTheDelayItIsGiven()
        {
            // The integer Delay is read back as milliseconds.
            using (var box = new MeldanoTimedTextBox { Delay = 300 })
                Assert.Equal(TimeSpan.FromMilliseconds(300), box.TextChangedCompleteDelay);
        }

        [Fact]
        public void DottedSplitterDrawsItsThreeDotsDownAVerticalBar()
        {
            using (var split = new MeldanoSplitContainerDotted { Orientation = Orientation.Vertical, Size = new Size(400, 200) })
            using (var bitmap = new Bitmap(400, 200))
            {
                split.SplitterDistance = 200;
                // The pixel positions checked below depend on this diameter and spacing.
                Assert.Equal((7, 14), (split.DotDiameter, split.DotsDistance));
                split.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 200));
                // The middle dot and one 14 pixels above and below it, all on the 10-pixel bar.
                int x = split.SplitterRectangle.Left - 1 + split.SplitterRectangle.Width / 2, y = split.SplitterRectangle.Top - 1 + split.SplitterRectangle.Height / 2 + 3;
                // With the bar at Left 200, width 10, Top 0 and Height 200, x = 200 - 1 + 5 = 204
                // and y = -1 + 100 + 3 = 102, so rows 88, 102 and 116 are checked. Colors are
                // compared as ARGB integers because Color equality also compares names, and a
                // pixel read from a bitmap carries no system-color name.
                Assert.All(new[] { y - 14, y, y + 14 }, dotY => Assert.Equal(SystemColors.ControlDarkDark.ToArgb(), bitmap.GetPixel(x, dotY).ToArgb()));
            }
        }
    }
}
