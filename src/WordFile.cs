/*
 * Creates a new Word document package at a given path with the Open XML SDK and builds its body
 * step by step. Most constructors create the package, main part and body, add a section's page
 * setup, and then call SetStyle. CreateDoc also adds footnote and endnote parts, while
 * CreateDocForPageNum adds neither and no section, leaving page setup to
 * SetMainDocumentPartAndStartPageNum, which attaches a footer with page numbering. State is shared
 * through fields: the body that everything is appended to, the latest section properties, margins
 * stored in twips by the margin overload, and the footer state.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// Set at the end of each constructor, after creation and styling have succeeded.
        /// </summary>
        private string filePath;
        /// <summary>
        /// The package made by CreateDoc or CreateDocForPageNum; each call to either one creates a
        /// new package at the given path and replaces this reference.
        /// </summary>
        private WordprocessingDocument wordDoc;
        private MainDocumentPart mainPart;
        /// <summary>
        /// Everything built in this class, including paragraphs, section properties and tables, is
        /// appended here, so later calls place their content after earlier ones.
        /// </summary>
        private Body body;

        /// <summary>
        /// Margins in twips, zero until the margin overload of SetMainDocumentPart stores its
        /// results. The section builders use them only when all four are greater than zero and
        /// otherwise fall back to fixed margins. Top and bottom are signed and left and right
        /// unsigned, matching PageMargin's attribute types.
        /// </summary>
        private DocumentFormat.OpenXml.Int32Value marginTop = 0;
        private DocumentFormat.OpenXml.Int32Value marginBottom = 0;
        private DocumentFormat.OpenXml.UInt32Value marginLeft = 0;
        private DocumentFormat.OpenXml.UInt32Value marginRight = 0;
        private List<string> listStyleId = new List<string>();
        /// <summary>
        /// Set together with currentFooterPart by SetMainDocumentPartAndStartPageNum once a
        /// numbered footer part exists.
        /// </summary>
        private bool hasPageNum = false;
        private FooterPart currentFooterPart = null;

        private Document document;
        /// <summary>
        /// Rebuilt by each section builder, so it holds the section created most recently.
        /// </summary>
        private SectionProperties sectionProperties;

        private StyleDefinitionsPart styleDefinitionsPart1;
        /// <summary>
        /// The paragraph whose properties carry the numbered section built by
        /// SetMainDocumentPartAndStartPageNum.
        /// </summary>
        private Paragraph paragraphForPage;

        private int indexRId = 1;
        private int indexContents = 0;

        /// <summary>
        /// Reset to 1 each time a package is created.
        /// </summary>
        private int imageIndex;


        /// <summary>
        /// SetProcessWorkingSetSize方法可以指定在系统内存吃紧的情况下当前应用程序尽量使用内存
        /// 参数65535可自己设置，值越大表示运行时占的内存越大，速度越快
        /// </summary>
        /// <param name="process"></param>
        /// <param name="minimumWorkingSetSize"></param>
        /// <param name="maximumWorkingSetSize"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("kernel32.dll",
            EntryPoint = "SetProcessWorkingSetSize",
            ExactSpelling = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi,
            SetLastError = true)]
        private static extern int SetProcessWorkingSetSize(IntPtr process,
                                        int minimumWorkingSetSize,
                                        int maximumWorkingSetSize);

        /// <summary>
        /// 指定文件名参数的构造函数。运行本构造函数就是创建一个新的WORD文件。
        /// </summary>
        /// <param name="filePath"></param>
        public WordFile(string filePath)
        {
            // CreateDoc must run first, because it sets mainPart and body, which
            // SetMainDocumentPart appends to.
            try
            {
                if (!CreateDoc(filePath))           // create a empty docment file.
                    throw new Exception("Create file failed.");
                SetMainDocumentPart(false);         // 页面配置（纵向）
                SetStyle();                         // set style for document
                this.filePath = filePath;           // specify the file name
            }
            catch (Exception e)
            {
                throw e;                            // pass the wrong to outside
            }
        }

        /// <summary>
        /// 指定文件名及页面方向参数的构造函数。运行本构造函数就是创建一个新的WORD文件。
        /// </summary>
        /// <param name="filePath"></param>
        public WordFile(string filePath, bool pageHorizontal)
        {
            try
            {
                if (!CreateDoc(filePath))           // create a empty docment file.
                    throw new Exception("Create file failed.");
                SetMainDocumentPart(pageHorizontal);    // 页面配置
                SetStyle();                         // set style for document
                this.filePath = filePath;           // specify the file name
            }
            catch (Exception e)
            {
                throw e;                            // pass the wrong to outside
            }
        }

        /// <summary>
        /// Margins are given in centimetres and are clamped or defaulted by SetMainDocumentPart;
        /// for example, a topMargin of 2.5 ends up as 1417 twips.
        /// </summary>
        public WordFile(string filePath, double topMargin, double bottomMargin, double leftMargin, double rightMargin)
        {
            try
            {
                if (!CreateDoc(filePath))           // create a empty docment file.
                    throw new Exception("Create file failed.");
                SetMainDocumentPart(topMargin, bottomMargin, leftMargin, rightMargin, false);    // 页面配置
                SetStyle();                         // set style for document
                this.filePath = filePath;           // specify the file name
            }
            catch (Exception e)
            {
                throw e;                            // pass the wrong to outside
            }
        }

        public WordFile(string filePath, double topMargin, double bottomMargin, double leftMargin, double rightMargin, bool pageHorizontal)
        {
            try
            {
                if (!CreateDoc(filePath))           // create a empty docment file.
                    throw new Exception("Create file failed.");
                SetMainDocumentPart(topMargin, bottomMargin, leftMargin, rightMargin, pageHorizontal);    // 页面配置
                SetStyle();                         // set style for document
                this.filePath = filePath;           // specify the file name
            }
            catch (Exception e)
            {
                throw e;                            // pass the wrong to outside
            }
        }

        public WordFile(string filePath, bool pageHorizontal, int defaultPageStartNum)
        {
            try
            {
                // CreateDocForPageNum adds no footnote or endnote parts and no section. A section
                // with page numbering is added when SetMainDocumentPartAndStartPageNum is called.
                if (!CreateDocForPageNum(filePath))
                    throw new Exception("Create file failed.");
                SetStyle();                         // set style for document       
                this.filePath = filePath;           // specify the file name
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public WordFile(string filePath,bool pageHorizontal, int defaultPageStartNum, int fontSize1, 
            int fontSize2, int fontSize3, int fontSize4 
            ,int fontSize5, int fontSize6,
            bool isBold1, bool isBold2, bool isBold3, bool isBold4 ,bool isBold5, bool isBold6)
        {
            try
            {
                if (!CreateDocForPageNum(filePath))
                    throw new Exception("Create file failed.");
                // The six sizes and six bold flags are passed to SetStyle in the order they were
                // received.
                SetStyle(fontSize1, fontSize2, fontSize3, fontSize4 ,fontSize5, fontSize6, isBold1,isBold2,isBold3,isBold4,isBold5,isBold6);                         // set style for document       
                this.filePath = filePath;           // specify the file name

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Ends a section at the current end of the body. The section has a default footer, a page
        /// size set by orientation, margins and a chosen starting page number. A new footer part is
        /// then created for that section.
        /// </summary>
        public void SetMainDocumentPartAndStartPageNum(bool pageHorizontal , int defaultPageStartNum)
        {
            // A single relationship id links the FooterReference below to the FooterPart added at
            // the end, so both use relationshipId3.
            string relationshipId3 = CreateRid();

            
            paragraphForPage = new Paragraph();

            ParagraphProperties paragraphProperties1 = new ParagraphProperties();
            Justification justification1 = new Justification() { Val = JustificationValues.Left };

            // These section properties go inside a paragraph's properties rather than directly in
            // the body. This makes the paragraph close a section at this point in the document.
            sectionProperties = new SectionProperties();            // wordprocessingDocument.Document.SectionProperties
            PageSize pageSize;
            // Landscape swaps the width and height of the portrait size and also sets Orient, so
            // that both the dimensions and the orientation flag agree.
            if (pageHorizontal)
            {
                // transverse
                pageSize = new PageSize
                {
                    Width = 16838U,
                    Height = 11906U,
                    Orient = PageOrientationValues.Landscape//横向
                };
            }
            else
            {
                // portrait
                pageSize = new PageSize
                {
                    Width = 11906U,
                    Height = 16838U,
                };
            }
            PageMargin pageMargin;
            // Stored margins apply only after the margin overload has stored non-zero values for
            // all four sides. With the zero defaults, the fixed margins of 1440 and 1800 twips are
            // used instead.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight != 0)
            {
                pageMargin = new PageMargin() { Top = marginTop, Right = marginRight, Bottom = marginBottom, Left = marginLeft, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };
            }
            else
            {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };
            }
            FooterReference footerReference1 = new FooterReference() { Type = HeaderFooterValues.Default, Id = relationshipId3 };
            // Page numbering restarts in this section; for example, a defaultPageStartNum of 5
            // numbers the section's first page as 5.
            PageNumberType pageNumberType1 = new PageNumberType() { Start = defaultPageStartNum };

            Columns columns = new Columns() { Space = "425" };
            DocGrid docGrid = new DocGrid() { Type = DocGridValues.Lines, LinePitch = 312 };

            // The children are appended in the element order the WordprocessingML schema sets for
            // sectPr: footer reference, page size, margins, page numbering, columns and grid.
            sectionProperties.Append(footerReference1);
            sectionProperties.Append(pageSize);
            sectionProperties.Append(pageMargin);
            sectionProperties.Append(pageNumberType1);
            sectionProperties.Append(columns);
            sectionProperties.Append(docGrid);

            paragraphProperties1.Append(justification1);
            paragraphProperties1.Append(sectionProperties);

            paragraphForPage.Append(paragraphProperties1);
            body.Append(paragraphForPage);                   // document.body

            // The part is added under the same id as footerReference1 and filled by
            // GenerateFooterPartContentStart. The footer state is recorded afterwards so that
            // other code can tell that a numbered footer exists.
            FooterPart footerPart1 = mainPart.AddNewPart<FooterPart>(relationshipId3);
            GenerateFooterPartContentStart(footerPart1);
            hasPageNum = true;
            currentFooterPart = footerPart1;
        }

        /// <summary>
        /// Builds a paragraph that ends a section, using a fixed 12240 by 15840 page size, header
        /// and footer distances of 720, numbering from 1 and a column space of 720. It takes the
        /// same stored-or-fixed margin choice as the other section builders and appends the
        /// paragraph to the body.
        /// </summary>
        private void GenerateMainDocumentPart1Content(MainDocumentPart mainDocumentPart1)
        {
            string relationshipId5 = CreateRid();

            Paragraph paragraph1 = new Paragraph();

            ParagraphProperties paragraphProperties1 = new ParagraphProperties();
            Justification justification1 = new Justification() { Val = JustificationValues.Left };

            SectionProperties sectionProperties1 = new SectionProperties();

            // The id comes from CreateRid, and this method adds no part under it.
            FooterReference footerReference1 = new FooterReference() { Type = HeaderFooterValues.Default, Id = relationshipId5 };
            PageSize pageSize1 = new PageSize() { Width = (UInt32Value)12240U, Height = (UInt32Value)15840U };
            PageMargin pageMargin1;
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight != 0)
            {
                pageMargin1 = new PageMargin() { Top = marginTop, Right = marginRight, Bottom = marginBottom, Left = marginLeft, Header = (UInt32Value)720U, Footer = (UInt32Value)720U, Gutter = (UInt32Value)0U };
            }
            else
            {
                pageMargin1 = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)720U, Footer = (UInt32Value)720U, Gutter = (UInt32Value)0U };
            }
            PageNumberType pageNumberType1 = new PageNumberType() { Start = (Int32Value)1 };
            Columns columns1 = new Columns() { Space = "720" };

            sectionProperties1.Append(footerReference1);
            sectionProperties1.Append(pageSize1);
            sectionProperties1.Append(pageMargin1);
            sectionProperties1.Append(pageNumberType1);
            sectionProperties1.Append(columns1);

            paragraphProperties1.Append(justification1);
            paragraphProperties1.Append(sectionProperties1);

            paragraph1.Append(paragraphProperties1);
            body.Append(paragraph1);
        }

        /// <summary>
        /// Creates the package, its main part and a Document holding an empty Body, then adds the
        /// endnote and footnote parts through DefaultSetting. It returns true once all of this has
        /// finished, and any exception is passed on to the constructor.
        /// </summary>
        private bool CreateDoc(string filePath)
        {
            bool bRetValue = false;
            try
            {
                // imageIndex is reset together with the new package.
                wordDoc = WordprocessingDocument.Create(filePath, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
                imageIndex = 1;
                // Add a main document part. 
                mainPart = wordDoc.AddMainDocumentPart();

                // 创建document
                Document document = new Document();
                mainPart.Document = document;
                
                body = new Body();
                document.Append(body);     // 第一个需要加入body

                // EndnotesPart内容
                DefaultSetting();
                
                bRetValue = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            return bRetValue;
        }

        /// <summary>
        /// Does the same as CreateDoc but without DefaultSetting, so the package has only the main
        /// part when this method returns.
        /// </summary>
        private bool CreateDocForPageNum(string filePath)
        {
            bool bRetValue = false;
            try
            {
                wordDoc = WordprocessingDocument.Create(filePath, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
                imageIndex = 1;
                // Add a main document part. 
                mainPart = wordDoc.AddMainDocumentPart();

                // 创建document
                Document document = new Document();
                
                body = new Body();
                document.Append(body);     // 第一个需要加入body

                mainPart.Document = document;

                bRetValue = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            return bRetValue;
        }

        /// <summary>
        /// Each notes part gets a fresh relationship id from CreateRid and is filled with its
        /// separator notes straight after it is added.
        /// </summary>
        private void DefaultSetting()
        {
            // endaote
            string relationshipId3 = CreateRid();
            EndnotesPart endnotesPart1 = mainPart.AddNewPart<EndnotesPart>(relationshipId3);
            GenerateEndnotesPart1Content(endnotesPart1);

            // footnote
            string relationshipId4 = CreateRid();
            FootnotesPart footnotesPart1 = mainPart.AddNewPart<FootnotesPart>(relationshipId4);                         // 这个必须放在EndnotesPart之后，顺序不可变
            GenerateFootnotesPart1Content(footnotesPart1);
        }

        // Generates content of footnotesPart1: the separator and continuation separator notes.
        private void GenerateFootnotesPart1Content(FootnotesPart footnotesPart1)
        {
            // The separator note draws the line above footnotes, and the continuation separator is
            // used when a note runs onto the next page. Because they take ids -1 and 0, any notes
            // added later need other ids.
            footnotesPart1.Footnotes = new Footnotes(
                new Footnote(new Paragraph(new Run(new SeparatorMark()))) { Type = FootnoteEndnoteValues.Separator, Id = -1 },
                new Footnote(new Paragraph(new Run(new ContinuationSeparatorMark()))) { Type = FootnoteEndnoteValues.ContinuationSeparator, Id = 0 });
        }

        // Generates content of endnotesPart1, in the same way as the footnotes.
        private void GenerateEndnotesPart1Content(EndnotesPart endnotesPart1)
        {
            endnotesPart1.Endnotes = new Endnotes(
                new Endnote(new Paragraph(new Run(new SeparatorMark()))) { Type = FootnoteEndnoteValues.Separator, Id = -1 },
                new Endnote(new Paragraph(new Run(new ContinuationSeparatorMark()))) { Type = FootnoteEndnoteValues.ContinuationSeparator, Id = 0 });
        }

        /// <summary>
        /// Builds the body-level section properties, which give the page setup for the document's
        /// last section. No footer or page numbering is set here.
        /// </summary>
        private void SetMainDocumentPart(bool pageHorizontal)
        {
            sectionProperties = new SectionProperties();            // wordprocessingDocument.Document.SectionProperties
            PageSize pageSize;
            if (pageHorizontal)
            {
                // transverse
                pageSize = new PageSize
                {
                    Width = 16838U,
                    Height = 11906U,
                    Orient = PageOrientationValues.Landscape//横向
                };
            }
            else
            {
                // portrait
                pageSize = new PageSize
                {
                    Width = 11906U,
                    Height = 16838U,
                };
            }
            PageMargin pageMargin;
            // The stored-margin branch uses header and footer distances of 720, while the
            // fixed-margin branch uses 851 and 992.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight != 0)
            {
                pageMargin = new PageMargin() { Top = marginTop, Right = marginRight, Bottom = marginBottom, Left = marginLeft, Header = (UInt32Value)720U, Footer = (UInt32Value)720U, Gutter = (UInt32Value)0U };
            }
            else
            {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };
            }

            Columns columns = new Columns() { Space = "425" };
            DocGrid docGrid = new DocGrid() { Type = DocGridValues.Lines, LinePitch = 312 };

            sectionProperties.Append(pageSize);
            sectionProperties.Append(pageMargin);
            sectionProperties.Append(columns);
            sectionProperties.Append(docGrid);

            // The section properties become a direct child of the body at its current end, after
            // anything appended earlier.
            body.Append(sectionProperties);
        }

        /// <summary>
        /// Converts margins given in centimetres to twips, builds the body-level section with them,
        /// and stores the twips in the margin fields. Later section builders reuse these margins
        /// only when all four are non-zero.
        /// </summary>
        private void SetMainDocumentPart(double topMargin, double bottomMargin, double leftMargin, double rightMargin, bool pageHorizontal)
        {
            double defaultTopMargin = 2.5;
            double defaultBottomMargin = 2.5;
            double defaultLeftMargin = 3.17;
            double defaultRightMargin = 3.17;

            // 处理传入的值 以 2.5cm 为例
            //  x < 0 , x = 2.5cm
            //  0 <= x <= 6cm , x = x
            //  x > 6cm , x = 6cm
            if (topMargin < 0)
                topMargin = defaultTopMargin;
            else if (topMargin > 6)
                topMargin = 6;


            if (bottomMargin < 0)
                bottomMargin = defaultBottomMargin;
            else if (bottomMargin > 6)
                bottomMargin = 6;

            
            if (leftMargin < 0)
                leftMargin = defaultLeftMargin;
            else if (leftMargin > 6)
                leftMargin = 6;


            if (rightMargin < 0)
                rightMargin = defaultRightMargin;
            else if (rightMargin > 6)
                rightMargin = 6;


            // 定义出测量的结果 , 边距的转换关系   1cm = 567单位
            Int32Value topTwips = (int)Math.Floor(topMargin * 567);                   // 上边距
            // Math.Floor drops the fraction: 2.5 cm gives 1417.5 and becomes 1417, and 3.17 cm
            // gives 1797.39 and becomes 1797. The clamp keeps every value between 0 and 3402, so
            // the casts cannot overflow.
            Int32Value bottomTwips = (int)Math.Floor(bottomMargin * 567);               // 下边距
            UInt32Value leftTwips = (uint)Math.Floor(leftMargin * 567);                // 左边距
            UInt32Value rightTwips = (uint)Math.Floor(rightMargin * 567);              // 右边距


            sectionProperties = new SectionProperties();            // wordprocessingDocument.Document.SectionProperties

            PageSize pageSize;
            if (pageHorizontal)
            {
                // transverse
                pageSize = new PageSize
                {
                    Width = 16838U,
                    Height = 11906U,
                    Orient = PageOrientationValues.Landscape//横向
                };
            }
            else
            {
                // portrait
                pageSize = new PageSize
                {
                    Width = 11906U,
                    Height = 16838U,
                };
            }
            // Header and footer distances stay fixed at 851 and 992 whatever the margins are.
            PageMargin pageMargin = new PageMargin() { Top = topTwips, Right = rightTwips, Bottom = bottomTwips, Left = leftTwips, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };

            Columns columns = new Columns() { Space = "425" };
            DocGrid docGrid = new DocGrid() { Type = DocGridValues.Lines, LinePitch = 312 };

            sectionProperties.Append(pageSize);
            sectionProperties.Append(pageMargin);
            sectionProperties.Append(columns);
            sectionProperties.Append(docGrid);

            body.Append(sectionProperties);

            // Stored so that SetMainDocumentPartAndStartPageNum and
            // GenerateMainDocumentPart1Content can reuse the caller's margins in later sections.
            marginTop = topTwips;
            marginBottom = bottomTwips;
            marginLeft = leftTwips;
            marginRight = rightTwips;
        }

        /// <summary>
        /// Appends the table held by tableClass to the end of the body, after everything added so
        /// far.
        /// </summary>
        public void InsertTable(TableClass tableClass)
        {
            body.Append(tableClass.Table);
        }
    }
}
