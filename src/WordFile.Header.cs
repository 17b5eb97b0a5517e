/*
 * Builds default page headers for the WordFile document, either from text or from a picture. Each
 * InsertHeader call takes a relationship id from CreateRid and adds a default HeaderReference with
 * that id to the section properties. A HeaderPart is then created under the same id in the main
 * document part, so the reference and the part must share the id. The text path stores a paragraph
 * style a3 once in the styles part, and AddHeaderText reuses that style. Picture headers are built
 * by laying out the image paragraph in a scratch document and then moving it, with its image part,
 * into the header.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using System.Drawing;
namespace ReportOpenXml
{
    /// <summary>
    /// WordFile中的文件生成word
    /// </summary>
    public partial class WordFile
    {
        // Generates content of headerPart1.
        private HeaderPart GenerateHeaderPart1Content(
            string text,
            JustificationValues justificationValue, int intFontSize,
            FontTypeHintValues fontType, bool isBold, string strHeaderRId)
        {
            // The style carries the bottom rule, a right tab, the alignment and the size. It is
            // stored only when no style a3 exists yet, so the alignment and size given on the
            // first call are the ones kept in the style.
            Style style2 = new Style(new StyleName() { Val = "header" }) { Type = StyleValues.Paragraph, StyleId = "a3" };

            StyleParagraphProperties styleParagraphProperties1 = new StyleParagraphProperties();

            ParagraphBorders paragraphBorders1 = new ParagraphBorders();
            // Border Size is in eighths of a point, so 6 gives a 0.75 pt single line under the
            // header; Space is the gap in points.
            BottomBorder bottomBorder1 = new BottomBorder() { Val = BorderValues.Single, Color = "auto", Size = (UInt32Value)6U, Space = (UInt32Value)1U };

            paragraphBorders1.Append(bottomBorder1);

            Tabs tabs1 = new Tabs();
            // Tab positions are in twentieths of a point, so 8306 lies about 415 pt from the
            // margin.
            TabStop tabStop1 = new TabStop() { Val = TabStopValues.Right, Position = 8306 };

            tabs1.Append(tabStop1);

            Justification justification1 = new Justification() { Val = justificationValue };

            styleParagraphProperties1.Append(paragraphBorders1);
            styleParagraphProperties1.Append(tabs1);
            styleParagraphProperties1.Append(justification1);
            StyleRunProperties styleRunProperties1 = new StyleRunProperties();
            // WordprocessingML sizes are half-points: an intFontSize of 21 gives 10.5 pt. The
            // complex-script size gets the same value so that both scripts print alike.
            FontSize fontSize1 = new FontSize() { Val = intFontSize.ToString() };
            FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

            styleRunProperties1.Append(fontSize1);
            styleRunProperties1.Append(fontSizeComplexScript1);

            style2.Append(styleParagraphProperties1);
            style2.Append(styleRunProperties1);

            //追加样式到文档中（只追加一次）
            if (!this.styleDefinitionsPart1.Styles.Elements<Style>().Any(style => style.StyleId == "a3"))
                this.styleDefinitionsPart1.Styles.Append(style2);

            //创建一个新part对象 并设置content
            HeaderPart headerPart1 = this.mainPart.AddNewPart<HeaderPart>(strHeaderRId);

            Header header1 = new Header();
            //文字对应的段落标记
            Paragraph paragraph1 = new Paragraph() { RsidParagraphMarkRevision = "0017740D", RsidParagraphAddition = "00666188", RsidRunAdditionDefault = "00666188" };

            ParagraphProperties paragraphProperties1 = new ParagraphProperties();
            // Linking to a3 is what brings in the border, tab and alignment, because this
            // paragraph sets no justification of its own.
            ParagraphStyleId paragraphStyleId1 = new ParagraphStyleId() { Val = "a3" };

            ParagraphMarkRunProperties paragraphMarkRunProperties1 = new ParagraphMarkRunProperties();
            FontSize fontSize2 = new FontSize() { Val = intFontSize.ToString() };
            FontSizeComplexScript fontSizeComplexScript2 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

            paragraphMarkRunProperties1.Append(fontSize2);
            paragraphMarkRunProperties1.Append(fontSizeComplexScript2);

            Run run1 = new Run() { RsidRunProperties = "0017740D" };

            RunProperties runProperties1 = new RunProperties();
            RunFonts runFonts1 = new RunFonts() { Hint = fontType };

            FontSize fontSize3 = new FontSize() { Val = intFontSize.ToString() };
            FontSizeComplexScript fontSizeComplexScript3 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

            runProperties1.Append(runFonts1);
            runProperties1.Append(fontSize3);
            runProperties1.Append(fontSizeComplexScript3);
            // Bold goes on both the run and the paragraph mark so the text and the paragraph mark
            // look the same; each needs its own Bold element, ahead of the sizes.
            if (isBold)
            {
                Bold bold1 = new Bold();
                runProperties1.Bold = bold1;
                Bold bold2 = new Bold();
                paragraphMarkRunProperties1.PrependChild(bold2);
            }

            //文字
            Text text1 = new Text() { Space = SpaceProcessingModeValues.Preserve };
            // Preserve keeps any leading and trailing spaces in the caller's text.
            text1.Text = text;

            run1.Append(runProperties1);
            run1.Append(text1);

            paragraphProperties1.Append(paragraphStyleId1);
            paragraphProperties1.Append(paragraphMarkRunProperties1);
            paragraph1.Append(paragraphProperties1);

            paragraph1.Append(run1);
            // A second, empty a3 paragraph follows the text paragraph, so the header holds two
            // paragraphs, both in the bordered style.
            Paragraph paragraph2 = new Paragraph() { RsidParagraphAddition = "00666188", RsidRunAdditionDefault = "00666188" };

            ParagraphProperties paragraphProperties2 = new ParagraphProperties();
            ParagraphStyleId paragraphStyleId2 = new ParagraphStyleId() { Val = "a3" };

            paragraphProperties2.Append(paragraphStyleId2);

            paragraph2.Append(paragraphProperties2);

            header1.Append(paragraph1);
            header1.Append(paragraph2);

            headerPart1.Header = header1;

            return headerPart1;
        }
        /// <summary>
        /// 在页眉中增加一段文字，格式与文字页眉相同
        /// </summary>
        public void AddHeaderText(string text, HeaderPart headerPart, JustificationValues justificationValue, int intFontSize, FontTypeHintValues fontType, bool isBold)
        {
            // Unlike the text header, bold goes only on the run here. Justification is set
            // directly on the paragraph, so it overrides the alignment stored in style a3.
            RunProperties runProperties = new RunProperties(new RunFonts() { Hint = fontType },
                new FontSize() { Val = intFontSize.ToString() }, new FontSizeComplexScript() { Val = intFontSize.ToString() });
            if (isBold)
            {
                runProperties.Bold = new Bold();
            }
            // Style a3 is only added by the text overload of GenerateHeaderPart1Content, so that
            // must have run for this paragraph to get the header border and tab.
            headerPart.Header.Append(new Paragraph(
                new ParagraphProperties(new ParagraphStyleId() { Val = "a3" }, new Justification() { Val = justificationValue }),
                new Run(runProperties, new Text(text) { Space = SpaceProcessingModeValues.Preserve })));
        }

        // Generates content of headerPart1 with the picture of a file.
        private HeaderPart GenerateHeaderPart1Content(string imagePath, JustificationValues justificationValue, bool isCompress, long quality, int multiple, string strHeaderRId)
        {
            // The bitmap is disposed when the using block ends, after the header part has been
            // built from it.
            using (Image image = new Bitmap(imagePath))
            {
                return GenerateHeaderPart1Content(image, justificationValue, isCompress, quality, multiple, strHeaderRId);
            }
        }

        // Generates content of headerPart1 with a picture.
        private HeaderPart GenerateHeaderPart1Content(Image image, JustificationValues justificationValue, bool isCompress, long quality, int multiple, string strHeaderRId)
        {
            // The part is created under the id already placed in the section's HeaderReference, so
            // that reference resolves to this part.
            HeaderPart headerPart1 = this.mainPart.AddNewPart<HeaderPart>(strHeaderRId);
            headerPart1.Header = new Header();
            // The picture keeps its own pixel width and height here; the sized InsertHeader
            // resizes the bitmap before it reaches this point.
            InsertImage(image, headerPart1, justificationValue, isCompress, quality, multiple, image.Width, image.Height);
            return headerPart1;
        }

        /// <summary>
        /// 插入图片到页眉
        /// </summary>
        public void InsertImage(string imagePath, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple)
        {
            using (Image image = new Bitmap(imagePath))
            {
                InsertImage(image, parent, justification, isCompress, quality, multiple, image.Width, image.Height);
            }
        }

        /// <summary>
        /// 插入图片到页眉，指定图片宽高
        /// </summary>
        public void InsertImage(string imagePath, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            using (Image image = new Bitmap(imagePath))
            {
                InsertImage(image, parent, justification, isCompress, quality, multiple, imgWidth, imgHeight);
            }
        }

        /// <summary>
        /// 插入图片到页眉，指定图片宽高：图片段落先生成在一个临时文档中，再连同其图片part移到页眉
        /// </summary>
        public void InsertImage(Image image, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            // A detached Document with an empty Body serves as scratch space for the InsertImage
            // overload that lays pictures out in a body.
            Document temp = new Document(new Body());
            InsertImage(image, temp, -1, -1, justification, isCompress, quality, multiple, imgWidth, imgHeight, true);
            // The picture paragraph is taken to be the last paragraph of the scratch body. Its
            // Blip's Embed gives the id under which the image part was added to the main document
            // part.
            Paragraph imageParagraph = temp.Body.Elements<Paragraph>().Last();
            string rId = imageParagraph.Descendants<A.Blip>().First().Embed;
            // Adding the same part to the header under the same id lets the Blip's unchanged Embed
            // resolve inside the header. This must happen before the main part's relationship is
            // deleted.
            parent.AddPart(this.mainPart.GetPartById(rId), rId);
            this.mainPart.DeletePart(rId);
            // The paragraph is detached from the scratch body first, because the Open XML SDK will
            // not append an element that still has a parent.
            imageParagraph.Remove();
            parent.Header.Append(imageParagraph);
        }

        /// <summary>
        /// 加入页眉
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="justificationValue"></param>
        /// <param name="isCompress"></param>
        /// <param name="quality"></param>
        /// <param name="multiple"></param>
        /// <returns></returns>
        public HeaderPart InsertHeader(string imagePath, JustificationValues justificationValue, bool isCompress, long quality, int multiple)
        {
            //构建一个随机关系ID
            string strHeaderRId = CreateRid();

            //声明报表类型
            HeaderReference headerReference1 = new HeaderReference()
            {
                Type = HeaderFooterValues.Default,
                Id = strHeaderRId
            };

            //添加关系ID进报表
            sectionProperties.InsertAt(headerReference1, sectionProperties.Elements<HeaderFooterReferenceType>().Count());

            // The reference was inserted at an index equal to the count of existing header and
            // footer references. This puts it after them and ahead of the other section children,
            // matching the order the schema requires.
            return GenerateHeaderPart1Content(imagePath, justificationValue, isCompress, quality, multiple, strHeaderRId);
        }
        /// <summary>
        /// 加入页眉
        /// </summary>
        /// <param name="image"></param>
        /// <param name="justificationValue"></param>
        /// <param name="isCompress"></param>
        /// <param name="quality"></param>
        /// <param name="multiple"></param>
        /// <param name="imgWidth"></param>
        /// <param name="imgHeight"></param>
        /// <returns></returns>
        public HeaderPart InsertHeader(Image image, JustificationValues justificationValue, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            //构建一个随机关系ID
            string strHeaderRId = CreateRid();
            // Redrawing into a new Bitmap of the requested size lets the image overload take this
            // bitmap's Width and Height as the target size. The caller's image object is not
            // changed; only the parameter is reassigned.
            image = new Bitmap(image, imgWidth, imgHeight);

            //声明报表类型
            HeaderReference headerReference1 = new HeaderReference()
            {
                Type = HeaderFooterValues.Default,
                Id = strHeaderRId
            };

            //添加关系ID进报表
            sectionProperties.InsertAt(headerReference1, sectionProperties.Elements<HeaderFooterReferenceType>().Count());

            return GenerateHeaderPart1Content(image, justificationValue, isCompress, quality, multiple, strHeaderRId);
        }
    }
}
