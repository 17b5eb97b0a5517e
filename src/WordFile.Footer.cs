/*
 * Builds the page footers of a Word document through the Open XML SDK and defines the styles part
 * they use. Each footer entry point takes one id from CreateRid and uses it twice, on a
 * FooterReference in a section's properties and on the FooterPart added to the main part, so that
 * the reference resolves to that part. The part is then filled either with styled text by
 * SetFooter or with a PAGE field by GenerateFooterPartContentStop. InsertFooter and
 * InsertFooterPageNumber attach their reference to the shared sectionProperties field.
 * StartOrStopPageNum and EndPageNum instead build a fresh SectionProperties that closes a section,
 * with its own page size, margins and numbering that restarts at 1, and they record hasPageNum and
 * currentFooterPart.
 */
namespace ReportOpenXml {
    using System;
    using System.Text;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;

    public partial class WordFile {

        //存在页码的情况，需要结合SetFooterPageNumber（）和InsertFooterPageNumber（）
        #region SetFooter

        // Set footer with rid.
        private void SetFooter(string text, JustificationValues justificationValue, int intFontSize, FontTypeHintValues fontType, bool isBold, string strRId) {
            // The part is registered under the caller's id, which must be the same id its
            // FooterReference carries, or Word cannot link the section to this footer.
            FooterPart footerPart = this.mainPart.AddNewPart<FooterPart>(strRId);

            Footer footer = new Footer();

            // The footer holds exactly one paragraph with one run, so the whole text shares a
            // single set of formatting.
            Paragraph footerParagraph = new Paragraph();

            ParagraphProperties footerParagraphProperties = new ParagraphProperties();
            // "a4" is the paragraph style id that SetStyle defines in the styles part.
            ParagraphStyleId footerParagraphStyleId = new ParagraphStyleId() { Val = "a4" };
            // Only this paragraph's alignment comes from the caller; the rest of its look comes
            // from the "a4" style.
            Justification footerJustification = new Justification() { Val = justificationValue };

            // Set footer parameters.
            footerParagraphProperties.Append(footerParagraphStyleId);
            footerParagraphProperties.Append(footerJustification);

            Run footerRun = new Run();

            RunProperties footerRunProperties = new RunProperties();
            RunFonts footerRunFonts = new RunFonts() { Hint = fontType };  //CS_Microsoft正文字体，TwoByte_日文字体
            // Word reads sz in half-points, so intFontSize 21 gives 10.5 pt; szCs is set to the
            // same value so complex-script text gets the same size.
            FontSize footerFontSize = new FontSize() { Val = intFontSize.ToString() };
            FontSizeComplexScript footerFontSizeComplexScript = new FontSizeComplexScript() { Val = intFontSize.ToString() };
            footerRunProperties.Append(footerRunFonts);
            footerRunProperties.Append(footerFontSize);
            footerRunProperties.Append(footerFontSizeComplexScript);
            // Bold is added only when asked for; without it the run takes its weight from the
            // paragraph style.
            if (isBold) {
                Bold bold = new Bold();
                footerRunProperties.Append(bold);
            }

            Text footerText = new Text { Space = SpaceProcessingModeValues.Preserve };  //PreserveSpace在标签中间的内容的空格保留下来
            footerText.Text = text;

            // Run properties must come before the run's text, so they are appended first.
            footerRun.Append(footerRunProperties);
            footerRun.Append(footerText);

            // Paragraph properties must likewise be the paragraph's first child.
            footerParagraph.Append(footerParagraphProperties);
            footerParagraph.Append(footerRun);

            footer.Append(footerParagraph);

            // Setting Footer makes this tree the root of the part, which is written out with the
            // package.
            footerPart.Footer = footer;
        }

        #endregion

        /// <summary>
        /// 插入页脚文字，在SectionProperties中添加页脚（FooterReference元素）
        /// </summary>
        /// <param name="text">页脚文字</param>
        /// <param name="justificationValue">页脚中文字对齐方式</param>
        /// <param name="fontSize">文字字体大小</param>
        /// <param name="fontType">文字字体类型</param>
        /// <param name="isBold">是否加粗</param>
        public void InsertFooter(string text, JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold) {
            // The id is made before anything else because both the reference and the footer part
            // need it.
            string strRId = CreateRid();

            FooterReference footerReference1 = new FooterReference() { Type = HeaderFooterValues.Default, Id = strRId };
            // Inserting at the count of existing header and footer references places the new one
            // right after them, since they open the section properties; with one HeaderReference
            // already present the count is 1, so the footer reference lands at index 1.
            sectionProperties.InsertAt(footerReference1, sectionProperties.Elements<HeaderFooterReferenceType>().Count());

            // The footer part is created under the same id, holding the caller's text and
            // formatting.
            SetFooter(text, justificationValue, fontSize, fontType, isBold, strRId);
        }

        /// <summary>
        /// 主文档包含一个SectionProperties元素，需要在这个元素中添加页脚（FooterReference元素）
        /// 存在页码的情况，需要结合SetFooterPageNumber（）和InsertFooterPageNumber（）
        /// </summary>
        /// <param name="justificationValue">页脚中文字对齐方式</param>
        /// <param name="fontSize">文字字体大小</param>
        /// <param name="fontType">文字字体类型</param>
        public void InsertFooterPageNumber(JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold) {
            // Shares the id between the footer reference and the page-number footer part in the
            // same way as InsertFooter.
            string strRId = CreateRid();

            // Insert footer.
            Paragraph footerParagraph = new Paragraph();
            FooterReference footerReference1 = new FooterReference() { Type = HeaderFooterValues.Default, Id = strRId };
            // The reference joins the others at the start of the document's shared
            // sectionProperties, so it sets the default footer of the section they describe.
            sectionProperties.InsertAt(footerReference1, sectionProperties.Elements<HeaderFooterReferenceType>().Count());

            // The paragraph appended here has no properties and no runs, so it adds an empty line
            // at the end of the body.
            body.Append(footerParagraph);

            // Set footer with rid, parameters.
            SetFooterPageNumber(justificationValue, fontSize, fontType, isBold, strRId);
        }

        /// <summary>
        /// 主文档包含一个SectionProperties元素，需要在这个元素中添加页脚（FooterReference元素）
        /// </summary>
        /// <param name="justificationValue">页脚中文字对齐方式</param>
        /// <param name="fontSize">文字字体大小</param>
        /// <param name="fontType">文字字体类型</param>
        /// <param name="startPageNum">页脚起始页数</param>
        public void InsertFooterPageNumber(JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold, int startPageNum) {
            // Unlike the other overload, this one also sets up the page layout, and the page
            // numbers start from startPageNum.
            string strRId = CreateRid();

            // Insert footer.
            FooterReference footerReference1 = new FooterReference() { Type = HeaderFooterValues.Default, Id = strRId };

            PageMargin pageMargin = null;
            // Custom margins are used only when all four are positive; if any one is 0, for
            // example marginLeft, the whole default set is used instead: 1440 twips (1 inch) top
            // and bottom and 1800 twips (1.25 inch) left and right.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight > 0) {
                pageMargin = new PageMargin() { Top = this.marginTop, Right = this.marginRight, Bottom = this.marginBottom, Left = this.marginLeft, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            } else {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            }

            // Numbering in this section begins at startPageNum, so passing 3 makes the first page
            // show 3.
            PageNumberType pageNumberType1 = new PageNumberType() { Start = startPageNum };
            Columns columns = new Columns() { Space = "425" };
            DocGrid docGrid = new DocGrid() { Type = DocGridValues.Lines, LinePitch = 312 };

            // AddChild puts each element in its schema place and adds none that the section
            // already holds, such as the page margin, columns and grid of the page setup.
            sectionProperties.AddChild(footerReference1, false);
            sectionProperties.AddChild(pageMargin, false);
            sectionProperties.AddChild(pageNumberType1, false);
            sectionProperties.AddChild(columns, false);
            sectionProperties.AddChild(docGrid, false);

            // 插入页码
            SetFooterPageNumber(justificationValue, fontSize, fontType, isBold, strRId);
        }

        // Set footer page number.
        private void SetFooterPageNumber(JustificationValues justificationValue, int intFontSize, FontTypeHintValues fontType, bool isBold, string strFooterRId) {
            // The part takes the same id that the caller put on its FooterReference.
            FooterPart footerPart = this.mainPart.AddNewPart<FooterPart>(strFooterRId);

            // The same page-number footer as the one StartOrStopPageNum stops with: a PAGE field in
            // a page-number building block, so the field is read as a field and not as plain text.
            GenerateFooterPartContentStop(footerPart, justificationValue);
        }

        //页码开、停命令
        //在一个子部分首页需要不同的页头而且需要与前面的子部分相连时，和页码连续，需要放在段落里
        //而前面的部分有endPageNum将自动和后面的部分关联

        /// <summary>
        /// 页码开、停命令 ,连续多次使用代码断一致：建议 HorizontalOrVertical 保持一致 ，需要变换前再使用 endPageNum结尾
        /// </summary>
        /// <param name="pageHorizontal">true 横向</param>
        /// <param name="isStartPage">true 开启页码 ，false 停止页码</param>
        public void StartOrStopPageNum(bool pageHorizontal, bool isStartPage, JustificationValues justificationValue) {
            // This id links the reference built below with the FooterPart created after the body
            // is changed.
            string strRId = CreateRid();  //一定要先创建FooterPart的Rid，保证唯一性，FooterReference和FooterPart使用同一个Id
                                          // Insert footer.
            Paragraph footerParagraph = new Paragraph();
            // This local section properties object hides the shared sectionProperties field, so
            // the document's final section is left unchanged.
            SectionProperties sectionProperties = new SectionProperties();

            ParagraphProperties footerParagraphProperties = new ParagraphProperties();
            // Only the marker paragraph is left-aligned; justificationValue is passed on to the
            // footer's own paragraph.
            Justification footerJustification = new Justification() { Val = JustificationValues.Left };
            footerParagraphProperties.Append(footerJustification);

            FooterReference footerReference3 = new FooterReference() { Type = HeaderFooterValues.Default, Id = strRId };
            // Each section closed here restarts its page count at 1.
            PageNumberType pageNumberType = new PageNumberType() { Start = 1 };

            sectionProperties.Append(footerReference3);


            PageSize pageSize;
            if (pageHorizontal) {
                // Landscape swaps the portrait width and height and marks the orientation.
                pageSize = new PageSize() { Width = (UInt32Value)16838U, Height = (UInt32Value)11906U, Orient = PageOrientationValues.Landscape };
            } else {
                pageSize = new PageSize() { Width = (UInt32Value)11906U, Height = (UInt32Value)16838U };
            }
            sectionProperties.Append(pageSize);
            PageMargin pageMargin;
            // The margins follow the same all-four-positive rule as InsertFooterPageNumber.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight > 0) {
                pageMargin = new PageMargin() { Top = this.marginTop, Right = this.marginRight, Bottom = this.marginBottom, Left = this.marginLeft, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            } else {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            }
            sectionProperties.Append(pageMargin);
            sectionProperties.Append(pageNumberType);

            // Section properties placed in a paragraph's properties end a section at that
            // paragraph, so the footer, size and margins apply to the content since the previous
            // section break.
            footerParagraphProperties.Append(sectionProperties);
            footerParagraph.Append(footerParagraphProperties);
            body.Append(footerParagraph);

            //创建FooterPart对象
            FooterPart footerPart = this.mainPart.AddNewPart<FooterPart>(strRId);
            // When isStartPage is true the closed section gets an empty footer; otherwise it gets
            // the PAGE-field footer, aligned by justificationValue.
            if (isStartPage) {  //开启页码
                GenerateFooterPartContentStart(footerPart);
            } else {
                GenerateFooterPartContentStop(footerPart, justificationValue);

            }
            // The new page-number state and the newest footer part are kept on the instance.
            hasPageNum = isStartPage;

            currentFooterPart = footerPart;
        }

        /// <summary>
        /// Closes the last section of the document with a page-number footer, a page size, margins
        /// and numbering that restarts at 1.
        /// </summary>
        public void EndPageNum(bool pageHorizontal, JustificationValues justificationValue) {
            string strRId = CreateRid();  //一定要先创建FooterPart的Rid，保证唯一性，FooterReference和FooterPart使用同一个Id
                                          // Insert footer.

            SectionProperties sectionProperties = new SectionProperties();
            FooterReference footerReference3 = new FooterReference() { Type = HeaderFooterValues.Default, Id = strRId };
            PageNumberType pageNumberType = new PageNumberType() { Start = 1 };

            PageSize pageSize;
            if (pageHorizontal) {
                pageSize = new PageSize() { Width = (UInt32Value)16838U, Height = (UInt32Value)11906U, Orient = PageOrientationValues.Landscape };
            } else {
                pageSize = new PageSize() { Width = (UInt32Value)11906U, Height = (UInt32Value)16838U };
            }

            PageMargin pageMargin;
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight > 0) {
                pageMargin = new PageMargin() { Top = this.marginTop, Right = this.marginRight, Bottom = this.marginBottom, Left = this.marginLeft, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            } else {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)0851U, Footer = (UInt32Value)0992U, Gutter = (UInt32Value)0U };
            }

            // Children are appended in the order the schema requires: footer reference, page size,
            // page margin, page numbering.
            sectionProperties.Append(footerReference3);
            sectionProperties.Append(pageSize);
            sectionProperties.Append(pageMargin);

            sectionProperties.Append(pageNumberType);

            // Section properties placed directly in the body, and not in a paragraph, describe the
            // document's final section.
            body.Append(sectionProperties);

            //创建FooterPart对象
            FooterPart footerPart = this.mainPart.AddNewPart<FooterPart>(strRId);
            // The final section always gets the PAGE-field footer, and the page-number flag is
            // cleared.
            GenerateFooterPartContentStop(footerPart, justificationValue);
            hasPageNum = false;
            currentFooterPart = footerPart;
        }

        // Generate FooterPart1 content.
        private void GenerateFooterPartContentStop(FooterPart footerPart3, JustificationValues justificationValue) {
            // Builds footer, then a content control marked as a page-number building block, then a
            // paragraph with the caller's alignment holding a PAGE field.
            Footer footer1 = new Footer();

            SdtBlock sdtBlock1 = new SdtBlock();

            SdtProperties sdtProperties3 = new SdtProperties();

            SdtContentDocPartObject sdtContentDocPartObject1 = new SdtContentDocPartObject();
            DocPartGallery docPartGallery1 = new DocPartGallery() { Val = "Page Numbers (Bottom of Page)" };

            sdtContentDocPartObject1.Append(docPartGallery1);

            sdtProperties3.Append(sdtContentDocPartObject1);

            SdtContentBlock sdtContentBlock1 = new SdtContentBlock();

            Paragraph paragraph1 = new Paragraph();

            ParagraphProperties paragraphProperties1 = new ParagraphProperties();
            Justification justification1 = new Justification() { Val = justificationValue };

            paragraphProperties1.Append(justification1);

            // PAGE shows the current page number, and the MERGEFORMAT switch keeps the field's
            // formatting when Word updates it.
            SimpleField simpleField1 = new SimpleField() { Instruction = " PAGE   \\* MERGEFORMAT " };

            paragraph1.Append(paragraphProperties1);
            // The paragraph properties go in first, ahead of the field, as the schema requires.
            paragraph1.Append(simpleField1);

            sdtContentBlock1.Append(paragraph1);

            sdtBlock1.Append(sdtProperties3);
            sdtBlock1.Append(sdtContentBlock1);

            footer1.Append(sdtBlock1);

            footerPart3.Footer = footer1;
        }

        /// <summary>
        /// Gives the section a footer with no content, so it shows no footer at all instead of
        /// inheriting the default footer of the section before it.
        /// </summary>
        private void GenerateFooterPartContentStart(FooterPart footerPart4) {
            Footer footer1 = new Footer();

            footerPart4.Footer = footer1;
        }

        // Set styles.
        private void SetStyle() {
            // The styles part needs its own relationship id from the same source as the footer
            // parts.
            string strRId = CreateRid();

            this.styleDefinitionsPart1 = this.mainPart.AddNewPart<StyleDefinitionsPart>(strRId);
            Styles styles1 = new Styles();
            DefineHeading1(styles1);
            DefineHeading2(styles1);
            DefineHeading3(styles1);
            DefineHeading4(styles1);
            DefineHeading5(styles1);
            DefineHeading6(styles1);
            // Heading and table-of-contents styles are added to the same Styles element before it
            // is attached to the part.
            SetContentsStyle(styles1);
            // The "Report Text" paragraph style gets the id "a4", which SetFooter names for its
            // text paragraphs.
            styles1.Append(new Style(new StyleName() { Val = "Report Text" }) { Type = StyleValues.Paragraph, StyleId = "a4" });
            // Assigning Styles once, after all definitions are appended, writes the complete set
            // to the part.
            this.styleDefinitionsPart1.Styles = styles1;
        }

        // Define heading 1.
        private void DefineHeading1(Styles styles1) {
            // Heading 1 is a linked pair: paragraph style "1" points to character style "1Char",
            // and that style points back to "1".
            Style style48 = new Style() { Type = StyleValues.Paragraph, StyleId = "1" };
            StyleName styleName48 = new StyleName() { Val = "heading 1" };
            LinkedStyle linkedStyle1 = new LinkedStyle() { Val = "1Char" };
            UIPriority uIPriority35 = new UIPriority() { Val = 9 };
            PrimaryStyle primaryStyle35 = new PrimaryStyle();

            StyleRunProperties styleRunProperties46 = new StyleRunProperties();
            Bold bold53 = new Bold();
            // Sizes are in half-points: 44 gives 22 pt for regular text and the complex-script
            // value 32 gives 16 pt.
            FontSize fontSize1 = new FontSize() { Val = "44" };
            FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = "32" };


            styleRunProperties46.Append(bold53);
            styleRunProperties46.Append(fontSize1);
            styleRunProperties46.Append(fontSizeComplexScript1);

            style48.Append(styleName48);
            style48.Append(linkedStyle1);
            style48.Append(uIPriority35);
            style48.Append(primaryStyle35);
            style48.Append(styleRunProperties46);

            styles1.Append(style48);

            // The character half carries the fonts, kerning and East Asian language, so text
            // tagged with "1Char" alone still looks like the heading.
            Style style49 = new Style() { Type = StyleValues.Character, StyleId = "1Char", CustomStyle = true };
            StyleName styleName49 = new StyleName() { Val = "Heading 1 Char" };
            BasedOn basedOn27 = new BasedOn() { Val = "a0" };
            LinkedStyle linkedStyle2 = new LinkedStyle() { Val = "1" };
            UIPriority uIPriority36 = new UIPriority() { Val = 9 };
            Rsid rsid3 = new Rsid() { Val = "00860790" };

            StyleRunProperties styleRunProperties47 = new StyleRunProperties();
            RunFonts runFonts62 = new RunFonts() { Ascii = "Calibri Light", HighAnsi = "Calibri Light", EastAsia = "黑体", ComplexScript = "黑体" };
            Bold bold54 = new Bold();
            // Kern is also in half-points, so kerning applies to text of 22 pt and larger.
            Kern kern15 = new Kern() { Val = (UInt32Value)44U };
            FontSize fontSize2 = new FontSize() { Val = "44" };
            FontSizeComplexScript fontSizeComplexScript2 = new FontSizeComplexScript() { Val = "32" };
            Languages languages47 = new Languages() { EastAsia = "zh-CN" };

            styleRunProperties47.Append(runFonts62);
            styleRunProperties47.Append(bold54);
            styleRunProperties47.Append(kern15);
            styleRunProperties47.Append(fontSize2);
            styleRunProperties47.Append(fontSizeComplexScript2);
            styleRunProperties47.Append(languages47);

            style49.Append(styleName49);
            style49.Append(basedOn27);
            style49.Append(linkedStyle2);
            style49.Append(uIPriority36);
            style49.Append(rsid3);
            style49.Append(styleRunProperties47);

            styles1.Append(style49);
        }
    }
}
