/*
 * Builds Word tables with the Open XML SDK and writes everything into the element held by
 * tableClass.Table. InitTable writes the table properties: auto width, the caller's alignment, a
 * negative left indent, single borders on every edge and inside line, fixed layout and 30-twip
 * cell margins. It then writes one grid column per requested width. InsertTableRow adds a row
 * carrying only its height and centre justification, and the InsertCell overloads fill in defaults
 * and pass everything on to the fullest overload. Calls must run in order: InitTable first, then
 * rows, then cells addressed by row index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

using Color = System.Drawing.Color;

namespace ReportOpenXml {
    public partial class WordFile {
        /// <summary>
        /// 初始化表格
        /// </summary>
        /// <param name="tableClass"></param>
        /// <param name="colWidth"></param>
        /// <param name="align"></param>
        public void InitTable(ref TableClass tableClass, List<int> colWidth, DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues align) {
            // 初始化类，并设置属性
            TableProperties tblProperties = new TableProperties(
                new TableWidth() { Width = "0", Type = TableWidthUnitValues.Auto },
                new TableJustification() { Val = align },
                new TableIndentation() { Width = -1275, Type = TableWidthUnitValues.Dxa },
                new TableBorders(
                    new TopBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 },
                    new LeftBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 },
                    new BottomBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 },
                    new RightBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 },
                    new InsideHorizontalBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 },
                    new InsideVerticalBorder { Val = BorderValues.Single, Color = "auto", Size = (UInt32)4, Space = (UInt32)0 }
                ),
                new TableLayout() { Type = TableLayoutValues.Fixed },
                new TableCellMarginDefault(
                    new TopMargin { Width = "30", Type = TableWidthUnitValues.Dxa },
                    new TableCellLeftMargin { Width = (Int16)30, Type = TableWidthValues.Dxa },
                    new BottomMargin { Width = "30", Type = TableWidthUnitValues.Dxa },
                    new TableCellRightMargin { Width = (Int16)30, Type = TableWidthValues.Dxa }
                ),
                new TableLook() { Val = "0000" });

            // 初始化列宽类
            TableGrid tableGrid = new TableGrid();
            // Each entry of colWidth becomes one grid column, in the same order, with the width
            // written as twips. An empty list produces an empty grid, so the table has no declared
            // columns.
            for (int i = 0; i < colWidth.Count; i++) {
                // The integer is written unchanged as text, so 2000 becomes the string "2000",
                // which is 2000 twips or about 1.39 inches.
                GridColumn gridColumn = new GridColumn() { Width = colWidth[i].ToString() };

                tableGrid.Append(gridColumn);
            }

            // 添加节点
            tableClass.Table.Append(tblProperties);
            // The properties must be appended before the grid, because the schema expects table
            // properties, then the grid, then rows. This is why InitTable has to run before any
            // InsertTableRow call on the same table.
            tableClass.Table.Append(tableGrid);
        }

        /// <summary>
        /// 插入一行
        /// </summary>
        /// <param name="tableClass"></param>
        /// <param name="rowHeight"></param>
        public void InsertTableRow(TableClass tableClass, double rowHeight) {
            // 新建一行
            TableRow tableRow = new TableRow();

            // 设置行高度
            UInt32Value defaultRowHeight = (UInt32Value)300U;
            // Converting the double to an unsigned value drops the fraction, so 450.7 becomes 450
            // twips. This conversion happens before the sign check, so a zero or negative input is
            // replaced on the next lines.
            UInt32Value rowHeightValue = (UInt32Value)rowHeight;
            // A zero or negative height falls back to 300 twips, which is 15 points. For example,
            // -5 and 0 both give a row 300 twips high.
            if (rowHeight <= 0) {
                rowHeightValue = defaultRowHeight;
            }

            // 设置行高和左右对齐方式
            TableRowProperties tableRowProperties = new TableRowProperties(
                new TableRowHeight() { Val = rowHeightValue },
                new TableJustification() { Val = TableRowAlignmentValues.Center }//行对齐方式
            );

            // Row properties must be the row's first child. The row is therefore added holding no
            // cells, and InsertCell later fills it by row index.
            tableRow.Append(tableRowProperties);

            // 添加到table中
            tableClass.AppendRow(tableRow);
        }

        /// <summary>
        /// 插入单元格
        /// </summary>
        /// <param name="tableClass"></param>
        /// <param name="rowIndex"></param>
        /// <param name="txtCell"></param>
        /// <param name="width"></param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width) {
            // This is the shortest form. It gives left-aligned text with no vertical centring,
            // font size 18, the default font hint, no bold, a span of one column, no row merge, a
            // white background, black text and style id -1.
            InsertCell(tableClass, rowIndex, txtCell, width, JustificationValues.Left, false, 18, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload is the same as the shortest form, except that the caller chooses the
        /// horizontal justification.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, false, 18, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload keeps left justification and lets the caller choose only vertical
        /// centring.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, bool isVerticalCenter) {
            InsertCell(tableClass, rowIndex, txtCell, width, JustificationValues.Left, isVerticalCenter, 18, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload is the same as the shortest form, except that the caller chooses both the
        /// justification and the vertical centring.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, 18, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload also takes the font size, in place of the default of 18.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, false, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload also takes bold, while the column span stays at one and there is no row
        /// merge.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize, bool isBold) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, isBold, 1, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload also takes colSpan, the number of grid columns the cell covers.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize, bool isBold, int colSpan) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, isBold, colSpan, false, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload also takes isRowSpan, while the colours stay white on black and the style
        /// id stays -1.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize, bool isBold, int colSpan, bool isRowSpan) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, isBold, colSpan, isRowSpan, Color.White, Color.Black, -1);
        }
        /// <summary>
        /// This overload also takes the background and text colours, while the style id stays -1.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize, bool isBold, int colSpan, bool isRowSpan, Color backColor, Color foreColor) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, isBold, colSpan, isRowSpan, backColor, foreColor, -1);
        }
        /// <summary>
        /// This overload takes every setting except the font hint, which it always passes as
        /// Default.
        /// </summary>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int fontSize, bool isBold, int colSpan, bool isRowSpan, Color backColor, Color foreColor, int styleId) {
            InsertCell(tableClass, rowIndex, txtCell, width, justificationValues, isVerticalCenter, fontSize, FontTypeHintValues.Default, isBold, colSpan, isRowSpan, backColor, foreColor, styleId);
        }
    }
}
