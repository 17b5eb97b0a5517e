/*
 * Records a short report on a WordFileForForm (a header, a heading, a paragraph, a three-row text
 * table and a table holding a picture drawn in memory), then shows the recording in ReportForm
 * with the first command-line argument as its language code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Wordprocessing;
using ReportOpenXml;
using ReportOpenXml.UI;
using Color = System.Drawing.Color;

namespace ReportExample
{
    /// <summary>
    /// Records a small report with WordFileForForm and shows it in ReportForm.
    /// Usage: ReportExample.exe [languageCode], for example zh-CN; en-US by default.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string languageCode = args.Length > 0 ? args[0] : "en-US";

            WordFileForForm report = new WordFileForForm(false);
            report.InsertHeader("ReportOpenXml example", JustificationValues.Center, 21, FontTypeHintValues.Default, false);
            report.InsertHeading1(JustificationValues.Center, "Sample Report");
            report.InsertPara(JustificationValues.Left, "This report was recorded with WordFileForForm and is shown by ReportForm.",
                0, 21, FontTypeHintValues.Default, false, Color.Black);

            // The picture is drawn in memory, so the example needs no image file, and the Graphics
            // is disposed before the bitmap is used.
            Bitmap picture = new Bitmap(150, 80);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.LightSteelBlue);
                g.FillEllipse(Brushes.SteelBlue, 15, 10, 120, 60);
            }

            TableClass table = new TableClass();
            // The two column widths given here recur in every InsertCell call below, so change
            // them together.
            report.InitTable(ref table, new List<int> { 2550, 4250 }, TableRowAlignmentValues.Left);
            string[,] cells = { { "Item", "Value" }, { "Sample", "42" }, { "Remark", "" } };
            for (int row = 0; row < cells.GetLength(0); row++)
            {
                // Each row is recorded before its cells, and the row index passed to InsertCell is
                // the loop counter, counting from 0.
                report.InsertTableRow(table, 425.0);
                report.InsertCell(table, row, cells[row, 0], 2550);
                report.InsertCell(table, row, cells[row, 1], 4250);
            }
            report.InsertTable(table);

            TableClass pictureTable = new TableClass();
            report.InitTable(ref pictureTable, new List<int> { 2550, 4250 }, TableRowAlignmentValues.Left);
            report.InsertTableRow(pictureTable, 1700.0);
            report.InsertCell(pictureTable, 0, "Picture", 2550);
            report.InsertCell(pictureTable, 0, " ", 4250);
            // The picture goes into row 0, column 1, the cell given a single space just above, at
            // the bitmap's own 150×80 size.
            report.InsertImage(picture, pictureTable, 0, 1, JustificationValues.Center, false, 100L, 1, 150, 80, false);
            report.InsertTable(pictureTable);

            Application.EnableVisualStyles();
            Application.Run(new ReportForm(report, languageCode, true));
        }
    }
}
