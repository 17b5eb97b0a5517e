using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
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
        /// <summary>A header, a heading, a paragraph and a table with an empty cell and a picture.</summary>
        private static WordFileForForm Recording(Bitmap picture)
        {
            WordFileForForm report = new WordFileForForm(false);
            report.InsertHeader("Header text", JustificationValues.Center, 21, FontTypeHintValues.Default, false);
            report.InsertHeading1(JustificationValues.Center, "Heading one");
            report.InsertPara(JustificationValues.Left, "Paragraph text", 0, 21, FontTypeHintValues.Default, false, Color.Black);
            TableClass table = new TableClass();
            report.InitTable(ref table, new List<int> { 1700, 3400 }, TableRowAlignmentValues.Center);
            report.InsertTableRow(table, 425.0);
            report.InsertCell(table, 0, "Name", 1700);
            report.InsertCell(table, 0, "", 3400);
            report.InsertTableRow(table, 1700.0);
            report.InsertCell(table, 1, "Picture", 1700, JustificationValues.Left, false, 9, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
            report.InsertCell(table, 1, " ", 3400);
            report.InsertImage(picture, table, 1, 1, JustificationValues.Center, false, 100L, 1, 80, 40, false);
            report.InsertTable(table);
            return report;
        }

        private static Panel Content(ReportForm form)
        {
            return (Panel)Dialogs.All(form).First(control => control.Name == "pnlContent");
        }

        private static ToolStripItem Tool(ReportForm form, string name)
        {
            return form.Controls.OfType<ToolStrip>().First().Items[name];
        }

        [Fact]
        public void F1_ShowsTheRecordedHeadingParagraphTableAndPictureInOrder()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    List<Control> controls = Content(form).Controls.Cast<Control>().ToList();
                    Label heading = controls.OfType<Label>().Single(label => label.Text == "Heading one");
                    Label paragraph = controls.OfType<Label>().Single(label => label.Text == "Paragraph text");
                    Label cell = controls.OfType<Label>().Single(label => label.Text == "Picture");
                    Assert.True(heading.Top < paragraph.Top && paragraph.Top < cell.Top);
                    Assert.True(paragraph.Height > 0);
                    Assert.Equal(9, (int)cell.Font.Size);
                    Assert.Single(controls.OfType<TextBox>(), box => box.Width == 200);
                    Assert.Same(picture, controls.OfType<PictureBox>().Single().Image);
                }
            });
        }

        [Fact]
        public void F2_ExportWritesTheRecordingTwiceFromTheSameForm()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                using (ReportForm form = new ReportForm(Recording(picture), "en-US", true))
                {
                    foreach (string path in new[] { Files.NewPath(".docx"), Files.NewPath(".docx") })
                    {
                        Dialogs dialogs = Dialogs.While(() => Tool(form, "toolStripExport").PerformClick(), Dialogs.SaveAs(path));
                        Assert.Equal(new[] { "Save As" }, dialogs.Titles);
                        using (var doc = Files.Open(path))
                        {
                            Body body = doc.MainDocumentPart.Document.Body;
                            Assert.Equal(new[] { "1700", "3400" }, body.Descendants<GridColumn>().Select(column => column.Width.Value));
                            Assert.Equal(2, body.Descendants<TableRow>().Count());
                            Assert.Contains(body.Descendants<Text>(), text => text.Text == "Paragraph text");
                            Assert.Equal("Header text", doc.MainDocumentPart.HeaderParts.Single().Header.InnerText);
                            Assert.Single(doc.MainDocumentPart.ImageParts);
                        }
                    }
                    Assert.Equal(80, Content(form).Controls.OfType<PictureBox>().Single().Image.Width);
                }
            });
        }

        [Fact]
        public void F3_PreviewOpensThePreviewDialog()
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
        public void F3_PrintDocumentDrawsTheHeaderAndThePageCount()
        {
            UiThread.Run(() =>
            {
                using (Bitmap picture = Files.NewBitmap(80, 40, Color.Red))
                {
                    ExportReport report = new ExportReport(Recording(picture));
                    var document = (System.Drawing.Printing.PrintDocument)typeof(ExportReport)
                        .GetField("pdDocument", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report);
                    List<string> drawn = new List<string>();
                    document.PrintPage += (sender, e) => drawn.Add(e.HasMorePages.ToString());
                    var controller = new System.Drawing.Printing.PreviewPrintController();
                    document.PrintController = controller;
                    document.Print();
                    var pages = controller.GetPreviewPageInfo();
                    Assert.Single(pages);
                    Assert.Single(drawn);
                    using (Bitmap page = new Bitmap(pages[0].Image))
                    {
                        Assert.True(Enumerable.Range(0, page.Height).Any(y => Enumerable.Range(0, page.Width).Any(x => page.GetPixel(x, y).R < 128)));
                    }
                    Assert.Equal(1, (int)typeof(ExportReport).GetField("totalPageNo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report));
                }
            });
        }
    }
}
