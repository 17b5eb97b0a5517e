/*
 * Builds Word table cells with the Open XML SDK and fills them with text for the partial WordFile
 * class, handing them to a TableClass that holds rows, cells and cell properties. InsertCell
 * creates a formatted cell with one paragraph, while InsertVerticalMergeCell adds an empty cell
 * that continues a vertical merge. MergeCellsHorizontal edits the properties of a cell already
 * stored in the table. The AddCellContent overloads fill in defaults and end in one method that
 * adds a run to a stored cell, either in its last paragraph or in a new one. Heading levels 1 to 6
 * add a "_Toc" bookmark numbered by the shared titleNum counter, and colors pass through
 * ToHexColor.
 */
using System;
using DocumentFormat.OpenXml.Wordprocessing;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        #region 插入表格
        /// <summary>
        /// 插入表格
        /// </summary>
        /// <param name="tableClass">Word表格</param>
        /// <param name="rowIndex">行</param>
        /// <param name="txtCell">文本</param>
        /// <param name="width">宽度</param>
        /// <param name="justificationValues">段落对齐</param>
        /// <param name="isVerticalCenter">垂直居中</param>
        /// <param name="intFontSize">字号</param>
        /// <param name="fontType">字体类型</param>
        /// <param name="isBold">是否加粗</param>
        /// <param name="colSpan">所占列数</param>
        /// <param name="isRowSpan">是否与上行合并</param>
        /// <param name="backColor">背景色</param>
        /// <param name="foreColor">字体</param>
        /// <param name="intStyleId">标题级数</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter, int intFontSize, FontTypeHintValues fontType, bool isBold, int colSpan, bool isRowSpan, System.Drawing.Color backColor, System.Drawing.Color foreColor, int intStyleId)
        {
            // An empty styleId marks a plain cell; only levels 1 to 6 become a style id, so 0, 7
            // or a negative level all give a plain cell.
            string styleId = string.Empty;
            if (intStyleId > 0 && intStyleId <= 6)
            {
                styleId = intStyleId.ToString();
            }
            // A rowIndex at or past the row count makes the call a silent no-op, so the cell is
            // dropped without an error; the row must exist in tableClass before its cells are
            // inserted.
            if (!(tableClass.Rows.Count > rowIndex))
            {
                return;
            }

            TableCell tableCell = new TableCell();

            #region table cell properties
            TableCellProperties tableCellProperties = new TableCellProperties();
            // Width is in dxa, twentieths of a point, so 1440 gives a one-inch cell.
            TableCellWidth tableCellWidth = new TableCellWidth() { Width = width.ToString(), Type = TableWidthUnitValues.Dxa };
            // The clear pattern leaves only the fill, so the background is just backColor; for
            // example Color.White gives fill "ffffff".
            Shading shading = new Shading() { Val = ShadingPatternValues.Clear, Color = "auto", Fill = ToHexColor(backColor) };

            tableCellProperties.Append(tableCellWidth);

            if (isVerticalCenter)
            {
                TableCellVerticalAlignment tableCellVerticalAlignment = new TableCellVerticalAlignment() { Val = TableVerticalAlignmentValues.Center };
                tableCellProperties.Append(tableCellVerticalAlignment);
            }

            // The setters below keep the schema order, in which the vertical alignment comes last.
            if (colSpan > 1)
            {
                // GridSpan 3 makes this one cell cover three grid columns of the table.
                GridSpan gridSpan = new GridSpan() { Val = colSpan };
                tableCellProperties.GridSpan = gridSpan;

                //此行代表此单元格和后面几列合并
                HorizontalMerge horizontalMerge = new HorizontalMerge();
                horizontalMerge.Val = MergedCellValues.Restart;
                tableCellProperties.HorizontalMerge = horizontalMerge;
            }

            if (isRowSpan)
            {
                // A cell that spans rows starts the merge; the placeholder cells below continue it.
                VerticalMerge verticalMerge = new VerticalMerge() { Val = MergedCellValues.Restart };
                tableCellProperties.VerticalMerge = verticalMerge;
            }

            tableCellProperties.Shading = shading;
            #endregion

            #region cell content

            Paragraph p = new Paragraph();

            //清空段落属性
            ParagraphProperties paragraphProperties = new ParagraphProperties();
            ParagraphStyleId paragraphStyleId;
            if (styleId == string.Empty)
            {
                // Plain cells get the fixed paragraph style "a4"; heading cells take the level
                // digit as their style id, so level 2 gives style "2".
                paragraphStyleId = new ParagraphStyleId() { Val = "a4" };
            }
            else
            {
                paragraphStyleId = new ParagraphStyleId() { Val = styleId };
            }
            Justification justification = new Justification() { Val = justificationValues };
            paragraphProperties.Append(paragraphStyleId);
            paragraphProperties.Append(justification);
            if (styleId != string.Empty)
            {
                ParagraphMarkRunProperties paragraphMarkRunProperties = new ParagraphMarkRunProperties();
                paragraphProperties.Append(paragraphMarkRunProperties);

                // titleNum is a shared field that grows by one per heading cell, so each bookmark
                // gets a new name and id; the third heading gets "_Toc3" with id "3", and the
                // BookmarkEnd below reuses this value, so titleNum must not change in between.
                titleNum = titleNum + 1;
                BookmarkStart bookmarkStart = new BookmarkStart() { Name = "_Toc" + titleNum, Id = "" + titleNum + "" };
                p.Append(bookmarkStart);
            }
            // The properties come first in the paragraph, before a heading cell's bookmark start.
            p.PrependChild(paragraphProperties);

            Run r = new Run();
            RunProperties rp = new RunProperties();

            RunFonts runFonts = new RunFonts() { Hint = fontType };
            // Font size is in half-points, so the value 18 gives 9-point text; the complex-script
            // size is set to the same value.
            FontSize fontSize = new FontSize() { Val = intFontSize.ToString() };
            FontSizeComplexScript fontSizeComplexScript = new FontSizeComplexScript() { Val = intFontSize.ToString() };
            Color color = new Color() { Val = ToHexColor(foreColor) };

            // Color is appended first, but the RunFonts and Bold setters insert their elements
            // ahead of it as the schema requires, while the sizes appended next land after it,
            // which is also schema order.
            rp.Append(color);

            rp.RunFonts = runFonts;
            rp.Append(fontSize);
            rp.Append(fontSizeComplexScript);
            if (isBold)
            {
                Bold bold = new Bold();
                rp.Bold = bold;
            }

            r.Append(rp);

            // Null or empty text adds no Text element, leaving a run that carries only its
            // formatting.
            if (txtCell != null && txtCell != string.Empty)
            {
                Text t = new Text(txtCell);
                // Preserve keeps leading and trailing spaces in the text, which Word would
                // otherwise drop.
                t.Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve;
                r.Append(t);
            }

            p.Append(r);

            tableCell.Append(tableCellProperties);
            tableCell.Append(p);

            if (styleId != string.Empty)
            {
                // For heading cells the run ends with a rendered page-break marker, and the
                // bookmark end follows the run, so the bookmark encloses the heading text.
                LastRenderedPageBreak lastRenderedPageBreak = new LastRenderedPageBreak();
                r.Append(lastRenderedPageBreak);

                BookmarkEnd bookmarkEnd = new BookmarkEnd() { Id = "" + titleNum + "" };
                p.Append(bookmarkEnd);
            }
            #endregion

            // Only this call attaches the finished cell to tableClass; the paragraph and
            // properties object are passed along with it.
            tableClass.AppendCell(rowIndex, tableCell, p, tableCellProperties);
        }
        #endregion

        #region RGB颜色转换为十六进制颜色值格式如：FFFFFF
        /// <summary>
        /// Each channel becomes two lowercase hex digits and alpha is dropped. For example,
        /// Color.FromArgb(10, 255, 0) becomes "0aff00", the form w:color and w:shd take.
        /// </summary>
        private string ToHexColor(System.Drawing.Color color)
        {
            string R = Convert.ToString(color.R, 16);
            // Single-digit channels are padded with a zero so the result is always six
            // characters long.
            if (R.Length == 1)
                R = "0" + R;
            string G = Convert.ToString(color.G, 16);
            if (G.Length == 1)
                G = "0" + G;
            string B = Convert.ToString(color.B, 16);
            if (B.Length == 1)
                B = "0" + B;
            // Channels are joined in red, green, blue order, so Color.Black gives "000000".
            return R + G + B;
        }
        #endregion

        #region 插垂直合并
        /// <summary>
        /// Adds an empty cell that continues a vertical merge, with the same row bounds check as
        /// InsertCell.
        /// </summary>
        public void InsertVerticalMergeCell(TableClass tableClass, int rowIndex, int width, int colSpan)
        {
            if (!(tableClass.Rows.Count > rowIndex))
            {
                return;
            }

            TableCell tableCell = new TableCell();

            #region table cell properties
            TableCellProperties tableCellProperties = new TableCellProperties();
            TableCellWidth tableCellWidth = new TableCellWidth() { Width = width.ToString(), Type = TableWidthUnitValues.Dxa };
            // A VerticalMerge without Val means continue in the WordprocessingML format, so this
            // cell joins the Restart cell above it instead of starting a new merge.
            VerticalMerge verticalMerge = new VerticalMerge();
            // Fill "auto" gives this placeholder no background color of its own.
            Shading shading = new Shading() { Val = ShadingPatternValues.Clear, Color = "auto", Fill = "auto" };

            if (colSpan > 1)
            {
                GridSpan gridSpan = new GridSpan() { Val = colSpan };
                tableCellProperties.Append(gridSpan);

                //此行代表此单元格和后面几列合并
                HorizontalMerge horizontalMerge = new HorizontalMerge();
                horizontalMerge.Val = MergedCellValues.Restart;
                tableCellProperties.Append(horizontalMerge);
            }

            // Width is prepended after the span elements are appended, so the final order is
            // width, gridSpan, hMerge, vMerge, shading, which matches the schema order for cell
            // properties.
            tableCellProperties.PrependChild(tableCellWidth);
            tableCellProperties.Append(verticalMerge);
            tableCellProperties.Append(shading);
            #endregion

            #region cell content

            // A table cell must contain at least one paragraph, so even the placeholder gets an
            // empty one.
            Paragraph p = new Paragraph();

            tableCell.Append(tableCellProperties);
            tableCell.Append(p);

            #endregion

            // Unlike InsertCell, no paragraph is handed over with this cell.
            tableClass.AppendCell(rowIndex, tableCell, null, tableCellProperties);
        }
        #endregion

        #region 合并列
        /// <summary>
        /// Makes an already stored cell span several grid columns; a span of 1 or less does
        /// nothing. The indexes are not checked, so an unknown row or column throws, and the
        /// setters replace any earlier span or merge on that cell.
        /// </summary>
        public void MergeCellsHorizontal(TableClass tableClass, int rowIndex, int colIndex, int span)
        {
            if (span > 1)
            {
                GridSpan gridSpan = new GridSpan() { Val = span };
                tableClass.CellPropertiesList[rowIndex][colIndex].GridSpan = gridSpan;

                HorizontalMerge horizontalMerge = new HorizontalMerge();
                horizontalMerge.Val = MergedCellValues.Restart;
                tableClass.CellPropertiesList[rowIndex][colIndex].HorizontalMerge = horizontalMerge;
            }
        }
        #endregion

        #region 添加单元格
        /// <summary>
        /// The short overloads fill in defaults: left alignment, size 18 (9 point), default font
        /// hint, not bold, a new paragraph, black text and no heading style.
        /// </summary>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, JustificationValues.Left, 18, FontTypeHintValues.Default, false, true, System.Drawing.Color.Black, string.Empty);
        }
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, 18, FontTypeHintValues.Default, false, true, System.Drawing.Color.Black, string.Empty);
        }
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, int fontSize)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, fontSize, FontTypeHintValues.Default, false, true, System.Drawing.Color.Black, string.Empty);
        }
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, int fontSize, bool isBold)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, fontSize, FontTypeHintValues.Default, isBold, true, System.Drawing.Color.Black, string.Empty);
        }
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, int fontSize, bool isBold, bool hasNewLine)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, fontSize, FontTypeHintValues.Default, isBold, hasNewLine, System.Drawing.Color.Black, string.Empty);
        }
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, int fontSize, bool isBold, bool hasNewLine, System.Drawing.Color foreColor)
        {
            AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, fontSize, FontTypeHintValues.Default, isBold, hasNewLine, foreColor, string.Empty);
        }
        #region 150910
        /// <summary>
        /// Levels 1 to 6 become the heading style id and any other level adds plain text; the size
        /// 18 passed on is ignored when a heading style applies, since that path sets no font size.
        /// </summary>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, bool isBold, bool hasNewLine, System.Drawing.Color foreColor, int styleId)
        {
            if (styleId > 0 && styleId <= 6)
            {
                AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, 18, FontTypeHintValues.Default, isBold, hasNewLine, foreColor, styleId.ToString());
            }
            else
            {
                AddCellContent(tableClass, rowIndex, colIndex, cellText, justificationValue, 18, FontTypeHintValues.Default, isBold, hasNewLine, foreColor, string.Empty);
            }
        }
        /// <summary>
        /// Adds text as a new run to a cell already in tableClass.CellList. With hasNewLine false
        /// and no heading style the run joins the cell's last paragraph, so adding "A" and then "B"
        /// gives one line "AB"; otherwise it goes into a new paragraph appended to the cell.
        /// </summary>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText, JustificationValues justificationValue, int intFontSize, FontTypeHintValues fontType, bool isBold, bool hasNewLine, System.Drawing.Color foreColor, string styleId)
        {
            try
            {
                int paragraphIndex = -1;
                // The scan runs from the last child backward, so the newest paragraph is found and
                // the cell properties and other element types are skipped.
                int childNum = tableClass.CellList[rowIndex][colIndex].ChildElements.Count;
                for (int i = childNum - 1; i >= 0; i--)
                {
                    if (tableClass.CellList[rowIndex][colIndex].ChildElements[i].GetType().ToString().EndsWith(".Paragraph"))
                    {
                        paragraphIndex = i;
                        break;
                    }
                }

                #region paragraph properties
                Paragraph p;
                ParagraphProperties paragraphProperties = new ParagraphProperties();
                // Reuse needs an existing paragraph, and heading text always starts a new
                // paragraph so its bookmark wraps only that text.
                if (!hasNewLine && paragraphIndex >= 0 && styleId == string.Empty)
                {
                    p = (Paragraph)tableClass.CellList[rowIndex][colIndex].ChildElements[paragraphIndex];
                    // The paragraph's own properties take the new alignment.
                    paragraphProperties = p.ParagraphProperties ?? paragraphProperties;
                    Justification justification = new Justification() { Val = justificationValue };
                    paragraphProperties.Justification = justification;
                }
                else
                {
                    // A new paragraph here gets only alignment and no paragraph style id, unlike
                    // the "a4" style InsertCell sets.
                    p = new Paragraph();
                    Justification justification = new Justification() { Val = justificationValue };
                    paragraphProperties.Append(justification);
                    if (styleId != string.Empty)
                    {
                        ParagraphMarkRunProperties paragraphMarkRunProperties = new ParagraphMarkRunProperties();
                        paragraphProperties.Append(paragraphMarkRunProperties);

                        // Heading bookmarks share titleNum with InsertCell, so ids keep counting
                        // across both methods.
                        titleNum = titleNum + 1;
                        BookmarkStart bookmarkStart = new BookmarkStart() { Name = "_Toc" + titleNum, Id = "" + titleNum + "" };
                        p.Append(bookmarkStart);
                    }
                }
                #endregion

                #region run properties
                Run r = new Run();
                RunProperties rp = new RunProperties();
                if (styleId == string.Empty)
                {
                    RunFonts runFonts = new RunFonts() { Hint = fontType };
                    FontSize fontSize = new FontSize() { Val = intFontSize.ToString() };
                    FontSizeComplexScript fontSizeComplexScript = new FontSizeComplexScript() { Val = intFontSize.ToString() };
                    rp.Append(runFonts);
                    rp.Append(fontSize);
                    rp.Append(fontSizeComplexScript);
                    if (isBold)
                    {
                        Bold bold = new Bold();
                        rp.Bold = bold;
                    }
                }
                else
                {
                    //直接给字体带出格式：换行后仍然保持上行格式
                    RunStyle runStyle = new RunStyle() { Val = styleId + "Char" };
                    // For example level 1 links the run to character style "1Char"; the font size,
                    // hint and bold arguments are not used on this path.
                    rp.Append(runStyle);
                    // The style id is added to listStyleId on every heading call.
                    listStyleId.Add(styleId);
                }
                Text textCell = new Text();
                textCell.Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve;
                // Unlike InsertCell, a Text element is added even when cellText is empty.
                textCell.Text = cellText;

                Color color = new Color() { Val = ToHexColor(foreColor) };
                // Color is set on both paths, so a heading run still carries foreColor as direct
                // formatting over its style.
                rp.Color = color;
                r.Append(rp);
                r.Append(textCell);
                #endregion

                // The properties come first, before a heading's bookmark start.
                if (paragraphProperties.Parent == null)
                    p.PrependChild(paragraphProperties);
                // On the reuse path the new run lands after the paragraph's existing runs.
                p.Append(r);

                if (styleId != string.Empty)
                {
                    LastRenderedPageBreak lastRenderedPageBreak = new LastRenderedPageBreak();
                    r.Append(lastRenderedPageBreak);

                    BookmarkEnd bookmarkEnd = new BookmarkEnd() { Id = "" + titleNum + "" };
                    p.Append(bookmarkEnd);
                }

                // This test is the exact negation of the reuse test above, so a reused paragraph,
                // already in the cell, is never appended a second time.
                if ((hasNewLine || paragraphIndex < 0) || styleId != string.Empty)
                {
                    tableClass.CellList[rowIndex][colIndex].Append(p);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
