/*
 * Drives ReportForm and ExportReport on the shared UI thread against one fixed recording. The
 * tests cover the preview layout, export to .docx through the Save As dialog, print preview,
 * printing, colour reversal, language packs, toolbar options and broken recordings. Dialogs
 * answers each modal dialog an action opens and Files supplies pictures and paths. Private fields
 * are read by reflection where the form offers no other view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using ReportOpenXml.Methods;
using ReportOpenXml.UI;
using Xunit;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;

namespace ReportOpenXml.Tests
{
    public class ReportFormTests
    {
        /// <summary>
        /// A header, a heading, a paragraph, a table with an empty cell and a picture, and a
        /// picture for the header (the preview does not draw that last step).
        /// </summary>
        private static WordFileForForm Recording(Bitmap picture, TableRowAlignmentValues alignment = TableRowAlignmentValues.Center)
        {
            WordFileForForm report = new WordFileForForm(false);
            report.InsertHeader("Header text", JustificationValues.Center, 21, FontTypeHintValues.Default, false);
            report.InsertHeading1(JustificationValues.Center, "Heading one");
            report.InsertPara(JustificationValues.Left, "Paragraph text", 0, 21, FontTypeHintValues.Default, false, Color.Black);
            TableClass table = new TableClass();
            report.InitTable(ref table, new List<int> { 1700, 3400 }, alignment);
            report.InsertTableRow(table, 425.0);
            report.InsertCell(table, 0, "Name", 1700);
            report.InsertCell(table, 0, "", 3400);
            report.InsertTableRow(table, 1700.0);
            // Only this cell is given its own font size, 9, which the layout test reads back.
            report.InsertCell(table, 1, "Picture", 1700, JustificationValues.Left, false, 9, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
            report.InsertCell(table, 1, " ", 3400);
            // The picture goes into row 1, column 1, the cell holding a single space, at 80×40.
            report.InsertImage(picture, table, 1, 1, JustificationValues.Center, false, 100L, 1, 80, 40, false);
            report.InsertTable(table);
            // A null HeaderPart is passed here, yet the export test finds exactly one image part
            // in the header part of the saved document.
            report.InsertImage(picture, (HeaderPart)null, JustificationValues.Right, false, 100L, 1, 40, 20);
            return report;
        }

        private static Panel Content(ReportForm form)
        {
            // The search runs through all nested controls, so the panel may sit at any depth.
            return (Panel)Dialogs.All(form).First(control => control.Name == "pnlContent");
        }

        private static ToolStripItem Tool(ReportForm form, string name)
        {
            // Items are looked up by name in the form's first tool strip.
            return form.Controls.OfType<ToolStrip>().First().Items[name];
        }

        /// <summary>The picture lies in its cell; empty cells have a border unless isShowEmptyTxt is false.</summary>
        [Theory]
        [InlineData(TableRowAlignmentValues.Center, false)]
        [InlineData(TableRowAlignmentValues.Left, true)]
        public void ShowsTheRecordedHeadingParagraphTableAndPictureInOrder(TableRowAlignmentValues alignment, bool emptyTextBorder)
        {
            UiThread.Run(() =>
            {
                // The four-argument constructor with false turns off the border of empty text
                // cells, while the three-argument one keeps it.
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = emptyTextBorder ? new ReportForm(Recording(picture, alignment), "en-US", true)
                    : new ReportForm(Recording(picture, alignment), "en-US", true, false))
                {
                    List<Control> controls = Content(form).Controls.Cast<Control>().ToList();
                    Label heading = controls.OfType<Label>().Single(label => label.Text == "Heading one");
                    Label paragraph = controls.OfType<Label>().Single(label => label.Text == "Paragraph text");
                    Label cell = controls.OfType<Label>().Single(label => label.Text == "Picture");
                    // Heading, paragraph and table appear top to bottom in recorded order, and the
                    // table starts within 10 pixels below the paragraph.
                    Assert.True(heading.Top < paragraph.Top && paragraph.Top < cell.Top);
                    Assert.InRange(controls.OfType<Label>().Single(label => label.Text == "Name").Top - paragraph.Bottom, 0, 10);
                    // The content panel ends exactly at the bottom of the last table row.
                    Assert.Equal(cell.Bottom, Content(form).Height);
                    Assert.True(paragraph.Height > 0);
                    Assert.Equal(9, (int)cell.Font.Size);
                    TextBox box = controls.OfType<TextBox>().Single(textBox => textBox.Width == 200);
                    Assert.Equal(emptyTextBorder ? BorderStyle.Fixed3D : BorderStyle.None, box.BorderStyle);
                    PictureBox shown = controls.OfType<PictureBox>().Single();
                    // The preview shows the recorded Bitmap object itself.
                    Assert.Same(picture, shown.Image);
                    Rectangle pictureCell = new Rectangle(box.Left, cell.Top, box.Width, cell.Height);
                    // The cell rectangle is shrunk by 5 pixels at top and bottom, so the picture
                    // must lie inside the cell with that margin.
                    pictureCell.Inflate(0, -5);
                    Assert.True(pictureCell.Contains(shown.Bounds), pictureCell + " does not hold " + shown.Bounds);
                }
            });
        }

        [Fact]
        public void ExportWritesTheRecordingTwiceFromTheSameForm()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    // Two fresh paths, so each pass writes a new file from the same form, and the
                    // second pass shows that one export leaves the form able to export again.
                    foreach (string path in new[] { Files.NewPath(".docx"), Files.NewPath(".docx") })
                    {
                        // The click opens the save dialog, and SaveAs types the path and presses
                        // Save.
                        Dialogs dialogs = Dialogs.While(() => Tool(form, "toolStripExport").PerformClick(), Dialogs.SaveAs(path));
                        Assert.Equal(new[] { "Save As" }, dialogs.Titles);
                        using (var doc = Files.Open(path))
                        {
                            // Validation errors are turned into strings, so a failure shows the
                            // XPath and description of each.
                            Assert.Empty(new OpenXmlValidator().Validate(doc).Select(error => error.Path.XPath + " " + error.Description));
                            Body body = doc.MainDocumentPart.Document.Body;
                            // The grid column widths are the ones given to InitTable, written as
                            // text.
                            Assert.Equal(new[] { "1700", "3400" }, body.Descendants<GridColumn>().Select(column => column.Width.Value));
                            Assert.Equal(2, body.Descendants<TableRow>().Count());
                            Assert.Contains(body.Descendants<Text>(), text => text.Text == "Paragraph text");
                            HeaderPart header = doc.MainDocumentPart.HeaderParts.Single();
                            Assert.Equal("Header text", header.Header.InnerText);
                            Assert.Single(header.ImageParts);
                            // The picture is stored once in the header part and once in the main
                            // part.
                            Assert.Single(doc.MainDocumentPart.ImageParts);
                        }
                    }
                    // The preview picture keeps its 80-pixel width after both exports.
                    Assert.Equal(80, Content(form).Controls.OfType<PictureBox>().Single().Image.Width);
                }
            });
        }

        [Fact]
        public void PreviewOpensThePreviewDialog()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    Dialogs dialogs = Dialogs.While(() => Tool(form, "toolStripPreview").PerformClick());
                    Assert.IsType<PrintPreviewDialog>(dialogs.Seen.Single());
                    Assert.Equal("Print Preview", dialogs.Titles.Single());
                }
            });
        }

        [Fact]
        public void PrintDocumentDrawsTheHeaderAndThePageCount()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                {
                    ExportReport report = new ExportReport(Recording(picture));
                    // ExportReport keeps its PrintDocument in a private field, so the test reads
                    // it by reflection.
                    var document = (System.Drawing.Printing.PrintDocument)typeof(ExportReport)
                        .GetField("pdDocument", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report);
                    List<string> drawn = new List<string>();
                    // This handler runs after those already attached, so each entry stands for one
                    // page drawn.
                    document.PrintPage += (sender, e) => drawn.Add(e.HasMorePages.ToString());
                    // A PreviewPrintController renders pages to images in memory, so no printer is
                    // involved.
                    var controller = new System.Drawing.Printing.PreviewPrintController();
                    document.PrintController = controller;
                    document.Print();
                    var pages = controller.GetPreviewPageInfo();
                    Assert.Single(pages);
                    Assert.Single(drawn);
                    using (Bitmap page = new Bitmap(pages[0].Image))
                    {
                        // At least one pixel has a red value under 128, so something dark was
                        // drawn on the page.
                        Assert.True(Enumerable.Range(0, page.Height).Any(y => Enumerable.Range(0, page.Width).Any(x => page.GetPixel(x, y).R < 128)));
                    }
                    // The private page counter must agree that the report has one page.
                    Assert.Equal(1, (int)typeof(ExportReport).GetField("totalPageNo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report));
                }
            });
        }

        [Fact]
        public void PrintSendsTheReportToThePrinter()
        {
            // Two folders where a PDF printer may write its output, one in the user profile and
            // one in a CUPS-PDF spool. The test passes if either one receives a new file.
            string[] folders = { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), "/var/spool/cups-pdf/ANONYMOUS" };
            // The start time is set one second back, so a file stamped in the same second still
            // counts despite coarse timestamps.
            DateTime start = DateTime.Now.AddSeconds(-1);
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    Dialogs dialogs = Dialogs.While(() => Tool(form, "toolStripPrint").PerformClick(), dialog =>
                    {
                        // Only the Print dialog is answered, by pressing OK, and Dialogs closes
                        // any other.
                        if (dialog.Text == "Print") Dialogs.All(dialog).OfType<Button>().First(button => button.Text == "OK").PerformClick();
                    });
                    Assert.Equal("Print", dialogs.Titles.First());
                }
            });
            Func<bool> printed = () => folders.Where(Directory.Exists).SelectMany(Directory.GetFiles).Any(file => File.GetLastWriteTime(file) >= start);
            // Polls every 500 ms, at most 60 times, giving the printer queue up to 30 seconds.
            for (int i = 0; i < 60 && !printed(); i++) System.Threading.Thread.Sleep(500);
            Assert.True(printed(), "no PDF from the printer queue");
        }

        [Fact]
        public void ReverseColorTwiceGivesTheOriginalPicture()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.White))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    // The pixel is changed after the form is built. Because the form shows this
                    // same Bitmap, the black pixel is part of what gets reversed.
                    picture.SetPixel(0, 0, Color.Black);
                    ToolStripItem reverse = Tool(form, "toolStripReverseColor");
                    reverse.PerformClick();
                    Bitmap shown = (Bitmap)Content(form).Controls.OfType<PictureBox>().Single().Image;
                    // After one reversal the black pixel is white and its white neighbour is
                    // black.
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(1, 0).ToArgb());
                    // The icon is kept so the test can check that the second click changes it
                    // again.
                    Image reversedIcon = reverse.Image;
                    reverse.PerformClick();
                    shown = (Bitmap)Content(form).Controls.OfType<PictureBox>().Single().Image;
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(1, 0).ToArgb());
                    Assert.NotSame(reversedIcon, reverse.Image);
                }
            });
        }

        /// <summary>Two white panels between grey bars, the second running to the right edge.</summary>
        [Fact]
        public void ReverseColorForMultiChartReversesAPanelThatRunsToTheEdge()
        {
            // Grey bars at x 0 to 4 and 10 to 14 leave white panels at 5 to 9 and 15 to 19. The
            // second panel has no bar at its right edge, yet both panels must turn black.
            using (Bitmap chart = Files.NewBitmap(20, 10, Color.White))
            {
                using (Graphics g = Graphics.FromImage(chart))
                {
                    g.FillRectangle(Brushes.Gray, 0, 0, 5, 10);
                    g.FillRectangle(Brushes.Gray, 10, 0, 5, 10);
                }
                ImageProcess.ReverseColorForMultiChart(chart);
                Assert.Equal(Color.Black.ToArgb(), chart.GetPixel(7, 5).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), chart.GetPixel(19, 5).ToArgb());
            }
        }

        [Theory]
        [InlineData("zh-CN", "预览", "导出", "提示", "导出Word文档失败！")]
        [InlineData("en-US", "Preview", "Export", "Message", "Export word document failed!")]
        [InlineData("xx-XX", "Preview", "Export", "Message", "Export word document failed!")]
        public void LanguagePackSetsTooltipsAndMessages(string code, string preview, string export, string title, string message)
        {
            UiThread.Run(() =>
            {
                WordFileForForm broken = new WordFileForForm();
                broken.InsertPara(JustificationValues.Left, "text");
                // Removing the second parameter list leaves the paragraph step without its
                // parameters, so export fails and the form shows its failure message in the chosen
                // language; an unknown code such as xx-XX gets the English texts.
                broken.listParams.RemoveAt(1);
                using (ReportForm form = new ReportForm(broken, code, true))
                {
                    Assert.Equal(preview, Tool(form, "toolStripPreview").ToolTipText);
                    Assert.Equal(export, Tool(form, "toolStripExport").ToolTipText);
                    Dialogs dialogs = Dialogs.While(() => Tool(form, "toolStripExport").PerformClick(), Dialogs.SaveAs(Files.NewPath(".docx")));
                    Assert.Equal(new[] { "Save As", title }, dialogs.Titles);
                    Assert.Equal(message, dialogs.Messages.Single());
                }
                using (ReportForm form = new ReportForm(broken, code, true, true))
                {
                    var rpt = (ExportReport)typeof(ReportForm).GetField("rpt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                    // With the fourth constructor argument true, the test expects 51 for both
                    // language packs and 43 for the unknown code.
                    Assert.Equal(code == "xx-XX" ? 43 : 51, rpt.layoutRowInfoLength);
                }
            });
        }

        [Fact]
        public void FormOptionsHideButtonsAndNameTheExport()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    // SetWordBtnVisible(false) hides Export and SetReportBtnVisible(false, true)
                    // hides Preview, while Print stays available.
                    form.SetWordBtnVisible(false);
                    form.SetReportBtnVisible(false, true);
                    Assert.False(Tool(form, "toolStripExport").Available);
                    Assert.False(Tool(form, "toolStripPreview").Available);
                    Assert.True(Tool(form, "toolStripPrint").Available);
                    // StrFormTitle names the export: the file name the Save dialog suggests ends
                    // with a space and the title.
                    form.StrFormTitle = "Monthly";
                    string suggested = null;
                    Dialogs.While(() => Tool(form, "toolStripExport").PerformClick(), dialog =>
                        suggested = Dialogs.FileNameBox(dialog).Text);
                    Assert.EndsWith(" Monthly", suggested);
                    form.Show();
                    // The title also becomes the window caption once the form is shown.
                    Assert.Equal("Monthly", form.Text);
                }
            });
        }

        /// <summary>Broken recordings open with an empty panel and no exception.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BrokenRecordingOpensWithAnEmptyPanel(bool withoutWordFileStep)
        {
            UiThread.Run(() =>
            {
                WordFileForForm report = new WordFileForForm();
                report.InsertPara(JustificationValues.Left, "text", 0, 21, FontTypeHintValues.Default, false, Color.Black);
                if (withoutWordFileStep)
                {
                    // Drops the first step together with its parameter list, so the two lists keep
                    // equal length but lack that step.
                    report.listMethod.RemoveAt(0);
                    report.listParams.RemoveAt(0);
                }
                else
                {
                    // Adds a parameter list with no step, so the two lists differ in length.
                    report.listParams.Add(new List<object>());
                }
                ReportForm opened = null;
                // The form is built inside While, so any dialog the constructor opened would be
                // caught; the test requires that none appears.
                Dialogs dialogs = Dialogs.While(() => opened = new ReportForm(report, "en-US", true));
                using (opened)
                {
                    Assert.Empty(dialogs.Seen);
                    Assert.Empty(Content(opened).Controls);
                }
            });
        }
    }
}
