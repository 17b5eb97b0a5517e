/*
 * Builds Word body content with the Open XML SDK: plain paragraphs, headings, blank lines, page
 * breaks, extra runs added to an existing paragraph, and a header reference. Each insert appends
 * to the shared body element, so content appears in call order. AddParaContent relies on that
 * order, because it adds its run to the last paragraph already in the body. Headings and plain
 * paragraphs share the private InsertPara, and a non-empty style id switches it to heading mode.
 * In heading mode the paragraph skips indentation and font settings and wraps its text in a
 * bookmark numbered from the shared titleNum counter.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Office2010.ExcelAc;
using DocumentFormat.OpenXml;
using System.Windows.Forms;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// Builds one paragraph and appends it to body. An empty styleId gives body text with style
        /// "a4", an indent, a font hint, a size and optional bold. Any other styleId gives a
        /// heading with that style, no run font settings and a bookmark around the text. styleId
        /// must not be null, because Equals is called on it.
        /// </summary>
        private void InsertPara(JustificationValues justificationValue, String text, int firstLineChars, int intFontSize, FontTypeHintValues fontType, bool isBold, System.Drawing.Color foreColor,String styleId)
        {
            Paragraph paragraph = new Paragraph();

            ParagraphProperties paragraphProperties = new ParagraphProperties();
            ParagraphStyleId paragraphStyle;
            ParagraphMarkRunProperties paragraphMarkRunProperties = new ParagraphMarkRunProperties();
            
            if (styleId.Equals(string.Empty))
            {
                
                paragraphStyle = new ParagraphStyleId() { Val = "a4" };
               
            }
            else
            {
                paragraphStyle = new ParagraphStyleId() { Val = styleId };
            }
            Justification justification = new Justification() { Val = justificationValue };
            // In the paragraph properties schema, the style id must come before justification, so
            // the append order matters.
            paragraphProperties.Append(paragraphStyle);

            paragraphProperties.Append(justification);

            Run run;

                RunProperties runProperties1;
            if (styleId == string.Empty)
            {
                 // FirstLineChars is in hundredths of a character, so 200 indents the first line
                 // by two characters, and the default 0 means no indent.
                 Indentation indentation = new Indentation() { FirstLineChars = firstLineChars };
                 paragraphProperties.Indentation = indentation;
            }
            else
            {
                paragraphProperties.Append(paragraphMarkRunProperties);
                
                // The counter is incremented before use, so the first heading gets bookmark
                // "_Toc1" with id "1". The BookmarkEnd below reuses the same value, which pairs
                // the start and the end.
                titleNum++;
                BookmarkStart bookmarkStart = new BookmarkStart() { Name = "_Toc" + titleNum, Id = titleNum.ToString() };
                paragraph.Append(bookmarkStart);
            }

            run = new Run();

            if (styleId == string.Empty)
            {
               

                RunProperties runProperties = new RunProperties();
                RunFonts runFonts1 = new RunFonts() { Hint = fontType };
                // Font size values are half-points, so the default 18 gives 9 pt text. The
                // complex-script size is set to the same value.
                FontSize fontSize1 = new FontSize() { Val = intFontSize.ToString() };
                FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

               

                runProperties.Append(runFonts1);
                runProperties.Append(fontSize1);
                runProperties.Append(fontSizeComplexScript1);
                if (isBold)
                {
                    Bold bold = new Bold();
                    runProperties.Bold = bold;
                }

                run.Append(runProperties);
            }

             // Colour goes into the run's properties, made here for headings, which skip the font
             // block, so they still carry an explicit colour.
             runProperties1 = run.RunProperties ?? run.AppendChild(new RunProperties());
            // Headings reach this line with no run properties yet, so the ?? on the line above
            // creates them. Both modes then get the colour through ToHexColor.
            runProperties1.Color = new Color() { Val = ToHexColor(foreColor) };


            // Preserve keeps leading and trailing spaces in the text, which would otherwise be
            // dropped.
            Text text1 = new Text() { Space = SpaceProcessingModeValues.Preserve };
            text1.Text = text;
            run.Append(text1);

            // The properties go first, before the heading's bookmark start.
            paragraph.PrependChild(paragraphProperties);

            // For headings, the run goes after the bookmark start, so the heading text sits inside
            // the bookmark.
            paragraph.Append(run);



            if (styleId != string.Empty)
            {
                // Only headings get a LastRenderedPageBreak after their text, and then the
                // matching bookmark end.
                LastRenderedPageBreak lastRenderedPageBreak = new LastRenderedPageBreak();
                run.Append(lastRenderedPageBreak);
                BookmarkEnd bookmarkEnd = new BookmarkEnd() { Id = titleNum.ToString() };
                paragraph.Append(bookmarkEnd);
                
            }
            // The paragraph goes at the end of body, so it follows everything inserted before it.
            body.Append(paragraph);
        }

        /// <summary>
        /// 插入段落：首行不缩进，字号18，默认字体，不加粗，黑色
        /// </summary>
        public void InsertPara(JustificationValues justificationValue, String text)
        {
            // Each public overload passes defaults for the arguments it lacks: no indent, size 18,
            // the default hint, not bold, black and an empty style id. So these overloads always
            // produce body text and never headings.
            InsertPara(justificationValue, text, 0, 18, FontTypeHintValues.Default, false, System.Drawing.Color.Black, string.Empty);
        }

        public void InsertPara(JustificationValues justificationValue, String text, int firstLineChars)
        {
            InsertPara(justificationValue, text, firstLineChars, 18, FontTypeHintValues.Default, false, System.Drawing.Color.Black, string.Empty);
        }

        public void InsertPara(JustificationValues justificationValue, String text, int firstLineChars, int intFontSize)
        {
            InsertPara(justificationValue, text, firstLineChars, intFontSize, FontTypeHintValues.Default, false, System.Drawing.Color.Black, string.Empty);
        }

        public void InsertPara(JustificationValues justificationValue, String text, int firstLineChars, int intFontSize, FontTypeHintValues fontType)
        {
            InsertPara(justificationValue, text, firstLineChars, intFontSize, fontType, false, System.Drawing.Color.Black, string.Empty);
        }

        public void InsertPara(JustificationValues justificationValue, String text, int firstLineChars, int intFontSize, FontTypeHintValues fontType, bool isBold)
        {
            InsertPara(justificationValue, text, firstLineChars, intFontSize, fontType, isBold, System.Drawing.Color.Black, string.Empty);
        }

        public void InsertPara(JustificationValues justificationValue, String text, int firstLineChars, int intFontSize, FontTypeHintValues fontType, bool isBold, System.Drawing.Color foreColor)
        {
            InsertPara(justificationValue, text, firstLineChars, intFontSize, fontType, isBold, foreColor, string.Empty);
        }

        public void AddParaContent(String text, int intFontSize, FontTypeHintValues fontType, bool isBold, System.Drawing.Color foreColor)
        {
            AddParaContent(text, intFontSize, fontType, isBold, foreColor, false);
        }

        /// <summary>
        /// Adds a formatted run to the end of the last paragraph in body, so it continues the text
        /// of the most recent InsertPara call.
        /// </summary>
        public void AddParaContent(String text, int intFontSize, FontTypeHintValues fontType, bool isBold, System.Drawing.Color foreColor,bool hasUnderLine)
        {
            int count = this.body.ChildElements.Count;
            int paragraphIndex = -1;

            // The scan runs backwards from the end, so it stops at the nearest paragraph. A table
            // appended after that paragraph is passed over, and the run lands in the paragraph
            // before it.
            for (int i = count - 1; i >= 0; i--)
            {
                // The match is on the element type's full name ending in ".Paragraph", which
                // covers the Wordprocessing Paragraph class.
                if (this.body.ChildElements[i].GetType().ToString().EndsWith(".Paragraph"))
                {
                    paragraphIndex = i;
                    break;
                }
            }

            // If the body has no paragraph yet, the call does nothing.
            if (paragraphIndex < 0) { return; }

            Paragraph targetParagraph = (Paragraph)this.body.ChildElements[paragraphIndex];
            
                Run run = new Run();

                RunProperties runProperties = new RunProperties();
                RunFonts runFontsChars = new RunFonts() { Hint = fontType};
                FontSize fontSizeChars = new FontSize() { Val = intFontSize.ToString() };
                FontSizeComplexScript fontSizeComplexScriptChars = new FontSizeComplexScript() { Val = intFontSize.ToString() };
                runProperties.Append(runFontsChars);
                runProperties.Append(fontSizeChars);
                runProperties.Append(fontSizeComplexScriptChars);

                if (isBold)
                {
                    Bold bold = new Bold();
                    runProperties.Bold = bold;
                }

                if (hasUnderLine)
                {
                    // A single underline is added after the font, size and bold settings already
                    // in the run properties.
                    Underline underlineChars = new Underline() {Val=UnderlineValues.Single };
                    runProperties.Append(underlineChars);
                }
                run.Append(runProperties);

                // runProperties is the same object already added to the run, so setting Color
                // after the append still takes effect.
                runProperties.Color = new Color() { Val = ToHexColor(foreColor) };

                Text text1 = new Text() { Space = SpaceProcessingModeValues.Preserve };
                 
                text1.Text = text;
                run.Append(text1);

                targetParagraph.Append(run);
            
        }

        public void InsertHeading1(JustificationValues justificationValue, String text)
        {
            // Headings pass size 0 and style ids "1" to "6". The size, font hint and bold
            // arguments go unused in heading mode, so the look comes from the named style.
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black,"1");
        }

        public void InsertHeading2(JustificationValues justificationValue, String text)
        {
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black,"2");
        }

        public void InsertHeading3(JustificationValues justificationValue, String text)
        {
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black, "3");
        }

        public void InsertHeading4(JustificationValues justificationValue, String text)
        {
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black, "4");
        }

        public void InsertHeading5(JustificationValues justificationValue, String text)
        {
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black, "5");
        }

        public void InsertHeading6(JustificationValues justificationValue, String text)
        {
            InsertPara(justificationValue, text, 0, 0, FontTypeHintValues.Default, false, System.Drawing.Color.Black,"6");
        }

        public void InsertNewRow()
        {
            // An empty paragraph with no properties or runs shows as one blank line at the default
            // formatting.
            Paragraph paragraph = new Paragraph();
            body.Append(paragraph);
        }

        public void InsertBreak()
        {
            Paragraph paragraph = new Paragraph();

            ParagraphProperties paragraphProperties = new ParagraphProperties();
            Justification justification = new Justification() { Val = JustificationValues.Left };
            paragraphProperties.Append(justification);

            Run run = new Run();

            // A page-type break makes the content after this paragraph start on a new page.
            Break pageBreak = new Break() { Type = BreakValues.Page };
            run.Append(pageBreak);

            paragraph.Append(paragraphProperties);

            paragraph.Append(run);
            body.Append(paragraph);
        }
        
        public HeaderPart InsertHeader(string text, JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold)
        {
            // The new relationship id links the header reference here to the header part made
            // below.
            string headerRid = CreateRid();

            HeaderReference headerReference = new HeaderReference() { Type = HeaderFooterValues.Default, Id = headerRid };

            // The reference goes after the other header and footer references, which come first
            // in the section properties.
            sectionProperties.InsertAt(headerReference, sectionProperties.Elements<HeaderFooterReferenceType>().Count());

            // The same id is passed on so the created header part uses the id that the reference
            // points to. The part is returned to the caller.
            return GenerateHeaderPart1Content(text, justificationValue, fontSize, fontType, isBold, headerRid);
        }

    
     }

    
}
