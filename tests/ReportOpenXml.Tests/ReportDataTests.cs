/*
 * Checks ReportData and DataUnit from the outside: the key, row and length rules of SetValue, the
 * picture grid that SetImage, AddImageRow and the two merges build, the widths and heights
 * CombinAllData derives from it, and control capture. Grid and Layout build and print small grids,
 * so a merge result can be compared as one string. WithLimits guards the static length limits,
 * which every ReportData shares, so that no test leaves them changed for the next.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ReportOpenXml.Data;
using Xunit;

namespace ReportOpenXml.Tests
{
    public class ReportDataTests
    {
        /// <summary>Pictures of the given width and height, row by row; the last row stays open.</summary>
        private static ReportData Grid(params int[][] rows)
        {
            ReportData data = new ReportData();
            for (int r = 0; r < rows.Length; r++)
            {
                // AddImageRow is called only between rows, so the last row stays open and accepts
                // further SetImage calls.
                if (r > 0) data.AddImageRow();
                // Each pair of numbers is one picture's width and height.
                for (int i = 0; i < rows[r].Length; i += 2) data.SetImage(new Bitmap(rows[r][i], rows[r][i + 1]));
            }
            return data;
        }

        /// <summary>Each slot as "start row,start column-end row,end column", or "-" for a covered slot.</summary>
        private static string Layout(ReportData data)
        {
            return string.Join("|", data.ImgCollection.Select(row => string.Join(" ", row.Select(u =>
                u == null ? "-" : u.StartRowNum + "," + u.StartColNum + "-" + u.EndRowNum + "," + u.EndColNum))));
        }

        /// <summary>Runs the action with the given name and value limits, then puts the limits back.</summary>
        private static void WithLimits(int nameLength, int valueLength, Action action)
        {
            int name = ReportData.DataNameLength, value = ReportData.DataValueLength;
            try
            {
                ReportData.DataNameLength = nameLength;
                ReportData.DataValueLength = valueLength;
                action();
            }
            finally
            {
                // The limits are restored in finally, so a failing assertion still leaves the
                // shared limits as they were.
                ReportData.DataNameLength = name;
                ReportData.DataValueLength = value;
            }
        }

        [Fact]
        public void SetValueKeepsTheItemsInOrderWithinTheLimitsAndClearValueStartsAgain()
        {
            // The current limits are passed only so that the MaxValueLength change made below is
            // undone afterwards.
            WithLimits(ReportData.DataNameLength, ReportData.DataValueLength, () =>
            {
                ReportData data = new ReportData();
                data.SetValue("Name", "Ann");
                // An empty name adds nothing and uses no key, so the keys stay 0 to 4.
                data.SetValue("", "ignored");
                data.SetValue("Age", "30", 2);
                // False marks the value as not changeable; without a row argument the row stays at
                // its default of 1.
                data.SetValue("City", "Oslo", false);
                data.SetValue("Note", "n", 3, false);
                // From here on, values are cut to 3 characters, so "abcdef" is stored as "abc".
                data.MaxValueLength = 3;
                data.SetValue("Long", "abcdef");

                Assert.Equal(new[] { "0", "1", "2", "3", "4" }, data.DataInfo.Select(u => u.DataKey));
                Assert.Equal(new[] { "Name", "Age", "City", "Note", "Long" }, data.DataInfo.Select(u => u.DataName));
                Assert.Equal(new[] { "Ann", "30", "Oslo", "n", "abc" }, data.DataInfo.Select(u => u.DataValue));
                Assert.Equal(new[] { 1, 2, 1, 3, 1 }, data.DataInfo.Select(u => u.RowNum));
                Assert.Equal(new[] { true, true, false, false, true }, data.DataInfo.Select(u => u.DataValueChangeable));

                // ClearValue also restarts the key count at 0.
                data.ClearValue();
                Assert.Empty(data.DataInfo);
                data.SetValue("Again", "1");
                Assert.Equal("0", data.DataInfo.Single().DataKey);
            });
        }

        [Fact]
        public void PicturesWithTitlesAndMergesGiveTheGridItsSizes()
        {
            ReportData data = new ReportData();
            data.SetImage(new Bitmap(120, 50));
            data.SetImage(new Bitmap(80, 60), "Chart");
            data.AddImageRow();
            data.SetImage(new Bitmap(300, 40));
            data.AddImageRow();
            // The 300×40 picture now covers columns 0 and 1 of row 1. The titled 80×60 picture is
            // 76 high because a title adds a 16-pixel strip, as the capture test below also shows.
            Assert.True(data.MergeFollowingCols(1, 0, 1));
            data.CombinAllData();

            Assert.Equal("0,0-0,0 0,1-0,1|1,0-1,1 -", Layout(data));
            // Columns 0 and 1 get 120 and 80 from row 0, which is 100 short of the 300-wide
            // picture spanning both, so column 1, the last one it covers, grows to 180. Row 0
            // takes its taller picture, 76, and the open row after row 1 gets no height.
            Assert.Equal(new[] { 120, 180 }, data.ListColWidth);
            Assert.Equal(new[] { 76, 40 }, data.ListRowHeight);
        }

        [Theory]
        [InlineData("abc", "abc", "abc")]
        [InlineData("abcdefg", "abc", "abcd")]
        [InlineData(null, null, null)]
        public void DataUnitCutsTheNameAndValueToTheirOwnLimits(string text, string name, string value)
        {
            // With a name limit of 3 and a value limit of 4, "abcdefg" becomes "abc" as a name and
            // "abcd" as a value, while null passes through unchanged.
            WithLimits(3, 4, () =>
            {
                DataUnit unit = new DataUnit { DataName = text, DataValue = text };
                Assert.Equal(name, unit.DataName);
                Assert.Equal(value, unit.DataValue);
            });
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(10, 10)]
        [InlineData(11, 10)]
        public void DataUnitClampsRowNumToOneToTen(int rowNum, int expected)
        {
            // Row numbers outside 1 to 10 are clamped to the nearer end.
            Assert.Equal(expected, new DataUnit { RowNum = rowNum }.RowNum);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(10000, 10000)]
        [InlineData(10001, 10000)]
        public void MaxValueLengthIsClampedToOneToTenThousand(int length, int expected)
        {
            WithLimits(ReportData.DataNameLength, ReportData.DataValueLength, () =>
            {
                // Setting MaxValueLength on one instance writes the static DataValueLength, which
                // a fresh instance then reports, so the 1 to 10000 clamp holds for all instances.
                new ReportData().MaxValueLength = length;
                Assert.Equal(expected, ReportData.DataValueLength);
                Assert.Equal(expected, new ReportData().MaxValueLength);
            });
        }

        /// <summary>Both merges refuse a count below 1, a row or column out of range and a merge past the grid.</summary>
        [Theory]
        [InlineData(true, 0, 0, 0)]
        [InlineData(true, 2, 0, 1)]
        [InlineData(true, 0, 2, 1)]
        [InlineData(true, 0, 0, 2)]
        [InlineData(false, 0, 0, 0)]
        [InlineData(false, 2, 0, 1)]
        [InlineData(false, 1, 1, 1)]
        [InlineData(false, 0, 1, 1)]
        public void MergesRefuseABadCountPlaceOrAMergePastTheGrid(bool rows, int rowNo, int colNo, int count)
        {
            // Row 0 holds two pictures and row 1 holds one. Each case fails exactly one check: a
            // count of 0, the absent row 2, column 2 absent in row 0 or column 1 absent in row 1,
            // or a merge from the last row or the last column that would run past the grid.
            ReportData data = Grid(new[] { 10, 10, 10, 10 }, new[] { 10, 10 });
            string before = Layout(data);
            Assert.False(rows ? data.MergeFollowingRows(rowNo, colNo, count) : data.MergeFollowingCols(rowNo, colNo, count));
            // A refused merge must leave the layout exactly as it was.
            Assert.Equal(before, Layout(data));
        }

        [Fact]
        public void MergeFollowingRowsShiftsThePicturesOfTheRowsBelow()
        {
            ReportData data = Grid(new[] { 10, 10, 10, 10 }, new[] { 10, 10, 10, 10 }, new[] { 10, 10 });
            // The picture at row 0, column 1 spans rows 0 to 2. Rows 1 and 2 get a covered slot at
            // column 1, which pushes their later pictures right, so row 1 grows to three slots.
            Assert.True(data.MergeFollowingRows(0, 1, 2));
            Assert.Equal("0,0-0,0 0,1-2,1|1,0-1,0 - 1,2-1,2|2,0-2,0 -", Layout(data));
            Assert.Equal(3, data.MaxColNum);
            ReportData twice = Grid(new[] { 10, 10, 10, 10 }, new[] { 10, 10, 10, 10 }, new[] { 10, 10 });
            // Two one-row merges of the same cell must give the same layout as one two-row merge.
            Assert.True(twice.MergeFollowingRows(0, 1, 1) && twice.MergeFollowingRows(0, 1, 1));
            Assert.Equal(Layout(data), Layout(twice));

            // Through a row whose last slot is covered, and not into the empty open row.
            Assert.True(data.MergeFollowingRows(1, 2, 1));
            data.AddImageRow();
            // Row 3 is the empty row just added, so a merge from row 2 into it is refused, and the
            // layout keeps the open row.
            Assert.False(data.MergeFollowingRows(2, 0, 1));
            Assert.Equal("0,0-0,0 0,1-2,1|1,0-1,0 - 1,2-2,2|2,0-2,0 - -|", Layout(data));
        }

        [Fact]
        public void MergeFollowingColsShiftsTheFollowingPicturesOfEveryRowTheCellCovers()
        {
            ReportData data = Grid(new[] { 10, 10, 10, 10, 10, 10 }, new[] { 10, 10, 10, 10 });
            // Merging rows first makes the cell cover rows 0 and 1, so the column merge puts a
            // covered slot into both rows, and each row's later pictures move one column right.
            Assert.True(data.MergeFollowingRows(0, 0, 1));
            Assert.True(data.MergeFollowingCols(0, 0, 1));
            Assert.Equal("0,0-1,1 - 0,2-0,2 0,3-0,3|- - 1,2-1,2 1,3-1,3", Layout(data));
            Assert.Equal(4, data.MaxColNum);

            // Down into a shorter row, then right through it.
            data.AddImageRow();
            data.SetImage(new Bitmap(10, 10));
            // Row 2 holds only one picture, so merging down from row 1, column 2 pads row 2 with
            // covered slots up to that column. The column merge then covers column 3 in both rows.
            Assert.True(data.MergeFollowingRows(1, 2, 1));
            Assert.True(data.MergeFollowingCols(1, 2, 1));
            Assert.Equal("0,0-1,1 - 0,2-0,2 0,3-0,3|- - 1,2-2,3 - 1,4-1,4|2,0-2,0 - - -", Layout(data));
        }

        [Fact]
        public void CombinAllDataGivesEachSpanningPictureItsShortfallInTheLastColumnAndRow()
        {
            ReportData data = Grid(new[] { 500, 40, 50, 100 }, new[] { 200, 30, 150, 20 }, new[] { 60, 25 });
            data.AddImageRow();
            Assert.True(data.MergeFollowingRows(0, 1, 1));
            Assert.True(data.MergeFollowingCols(0, 0, 1));
            data.CombinAllData();

            // Column 0 is 200 wide, the larger of 200 and 60, and the 500-wide picture across
            // columns 0 and 1 leaves 300 for column 1. Rows 0 and 1 are 40 and 30 high, which is
            // 30 short of the 100-high picture spanning them, so row 1 grows to 60.
            Assert.Equal(new[] { 200, 300, 150 }, data.ListColWidth);
            Assert.Equal(new[] { 40, 60, 25 }, data.ListRowHeight);
        }

        [Theory]
        [InlineData(0, 0, null, 500, 300)]
        [InlineData(0, 0, "Title", 500, 316)]
        [InlineData(120, 80, null, 120, 80)]
        [InlineData(120, 80, "Title", 120, 96)]
        public void SetImageCapturesAControlAtItsSizeUnderAnyTitleStrip(int width, int height, string title, int imageWidth, int imageHeight)
        {
            // Control capture runs on the STA thread that runs all WinForms work.
            UiThread.Run(() =>
            {
                using (Form form = new Form { ClientSize = new Size(600, 400) })
                using (Panel panel = new Panel { Size = new Size(200, 100), BackColor = Color.Blue })
                {
                    form.Controls.Add(panel);
                    ReportData data = new ReportData();
                    // Width 0 selects the overloads without a size, which capture at 500×300
                    // whatever the panel's own 200×100.
                    if (width == 0 && title == null) data.SetImage(panel);
                    else if (width == 0) data.SetImage(panel, title);
                    else if (title == null) data.SetImage(panel, width, height);
                    else data.SetImage(panel, width, height, title);

                    Bitmap image = (Bitmap)data.ImgCollection.Single().Single().DataImage;
                    Assert.Equal(new Size(imageWidth, imageHeight), image.Size);
                    // The bottom-left pixel is always the blue panel. The top-left pixel is blue
                    // only without a title, since a title adds a 16-pixel strip above the picture.
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, imageHeight - 2).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb() == image.GetPixel(1, 2).ToArgb(), title == null);
                    // Capturing at another size must leave the panel at its own size afterwards.
                    Assert.Equal(new Size(200, 100), panel.Size);
                }
            });
        }
    }
}
