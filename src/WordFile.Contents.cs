/*
 * Builds and maintains the body of a Word document through the Open XML SDK, working on the
 * wordDoc, mainPart and body fields that WordFile shares across its methods. OpenWord loads a file
 * and moves the picture and relationship counters past what the file already holds.
 * SetPageOrientation closes a section with a chosen page size, and SetContentsLocation records
 * where a table of contents will go. AddContents later turns each paragraph holding a bookmark
 * start into a linked contents entry, inserts the entries at the recorded position and asks Word
 * to refresh fields on open. DisposeWord puts the body's own section properties back at the end
 * before closing the package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
namespace ReportOpenXml
{
    public partial class WordFile
    {
        public void SetPageOrientation(bool pageHorizontal)
        {
            // In WordprocessingML a section break is a paragraph whose properties carry section
            // properties, so everything since the previous break takes this page size and these
            // margins.
            Paragraph newParagraph = new Paragraph();
            ParagraphProperties paragraphProperties = new ParagraphProperties();
            SectionProperties sectionProperties2 = new SectionProperties();
            PageSize pagesize;
            if (pageHorizontal)
            {
                // Sizes are in twentieths of a point; landscape swaps width and height and marks
                // the orientation, while portrait leaves Orient unset.
                pagesize = new PageSize() { Width = (UInt32Value)16838U, Height = (UInt32Value)11906U, Orient = PageOrientationValues.Landscape };
            }
            else
            {
                pagesize = new PageSize() { Width = (UInt32Value)11906U, Height = (UInt32Value)16838U };
            }
            sectionProperties2.Append(pagesize);
            PageMargin pageMargin;
            // Custom margins are used only when all four fields are positive; a single zero margin
            // makes the whole set fall back to 1440 top and bottom and 1800 left and right.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight > 0)
            {
                pageMargin = new PageMargin() { Top = marginTop, Right = marginRight, Bottom = marginBottom, Left = marginLeft, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };
            }
            else
            {
                pageMargin = new PageMargin() { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };

            }
            sectionProperties2.Append(pageMargin);
            paragraphProperties.Append(sectionProperties2);
            newParagraph.Append(paragraphProperties);
            // The break paragraph is appended, so it ends the section at the current end of the
            // body.
            body.Append(newParagraph);
        }
        public void DisposeWord()
        {
            try
            {
                // After disposal wordDoc is null, so a second call only runs the garbage
                // collection.
                if (wordDoc != null)
                {
                    // The body's own section properties must stay its last child, so they are moved
                    // behind the content added after them.
                    SectionProperties bodySection = body.GetFirstChild<SectionProperties>();
                    if (bodySection != null && bodySection != body.LastChild)
                        body.AppendChild(body.RemoveChild(bodySection));
                    // Disposing the package opened for editing writes the changes back to the file
                    // given to OpenWord.
                    wordDoc.Dispose();
                    wordDoc = null;
                }
                GC.Collect();
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        // Converts the base64 string representation of an image into an image data stream
        // and then returns the data stream to the calling method to enable the image to be
        // utilized by the OpenXML format.
        private Stream GetBinaryDataStream(string base64String)
        {
            // Text that is not valid base64 makes Convert.FromBase64String throw a
            // FormatException.
            return new MemoryStream(Convert.FromBase64String(base64String));
        }

        /// <summary>
        /// Hands out sequential relationship ids from indexRId, which OpenWord moves past the ids
        /// already in the file; with indexRId at 5 it returns rId5 and leaves 6 for the next call.
        /// </summary>
        private string CreateRid()
        {

            string rId = "rId" + indexRId;
            indexRId++;
            return rId;

        }

        /// <summary>
        /// Needs SetContentsLocation to have been called first, since entries are inserted at the
        /// indexContents position it records.
        /// </summary>
        public void AddContents()
        {
            try
            {
                List<DocumentFormat.OpenXml.Wordprocessing.Paragraph> list = new List<DocumentFormat.OpenXml.Wordprocessing.Paragraph>();

                IEnumerable<DocumentFormat.OpenXml.Wordprocessing.Paragraph> paragraphs = body.Descendants<DocumentFormat.OpenXml.Wordprocessing.Paragraph>();

                foreach (DocumentFormat.OpenXml.Wordprocessing.Paragraph p in paragraphs)
                {

                    // Elements checks only direct children, so a bookmark nested inside another
                    // element does not create an entry; the entry paragraphs built below hold no
                    // bookmark start, so a later call does not list them.
                    if (p.Elements<DocumentFormat.OpenXml.Wordprocessing.BookmarkStart>().Count() > 0)
                    {
                        list.Add(p);
                    }

                }
                // The list keeps document order, so entries come out in the order of their
                // headings.
                for (int entryIndex = 0; entryIndex < list.Count(); entryIndex++)
                {
                    Paragraph heading = list[entryIndex];
                    // The paragraph's first bookmark start names both the hyperlink anchor and the
                    // PAGEREF target.
                    BookmarkStart bookmarkStart = heading.Descendants<BookmarkStart>().First();
                    ParagraphStyleId headingStyleId;

                    // The style comes from the heading itself, else from the front of the
                    // listStyleId queue, which loses one item per unstyled heading, else an empty
                    // style id.
                    if (heading.Descendants<ParagraphStyleId>().Count() > 0)
                    {
                        headingStyleId = heading.Descendants<ParagraphStyleId>().First();
                    }
                    else {
                        if (listStyleId.Count > 0)
                        {
                            headingStyleId = new ParagraphStyleId();
                            headingStyleId.Val = listStyleId[0];
                            listStyleId.RemoveAt(0);
                        }
                        else
                        {
                            headingStyleId = new ParagraphStyleId();
                        }                    

                    }

                    // A heading without text gets an entry with empty text; only the first Text
                    // element is copied, so a heading split across runs is listed by its first
                    // piece.
                    Text headingText = new Text() { Space = SpaceProcessingModeValues.Preserve };

                    if (heading.Descendants<DocumentFormat.OpenXml.Wordprocessing.Text>().Count() > 0)
                    {
                        headingText = heading.Descendants<DocumentFormat.OpenXml.Wordprocessing.Text>().First();
                    }
                    else {

                        headingText.InnerText.Insert(0, string.Empty);

                    }



                    Paragraph entryParagraph = new Paragraph();

                    ParagraphProperties entryProperties = new ParagraphProperties();

                    // The entry style is the heading's style id with 0 appended as text, e.g.
                    // heading style 2 gives entry style 20.
                    ParagraphStyleId paraStyle = new ParagraphStyleId() { Val = headingStyleId.Val + 0 }; //目录段落样式 headingStyleId.Val + 0

                    Tabs paraTab = new Tabs();

                    // A right-aligned tab with a dot leader at 8296 pushes the page number to the
                    // right edge, with dots filling the gap after the title.
                    TabStop paraTabStop = new TabStop()
                    {
                        Val = TabStopValues.Right,
                        Leader = TabStopLeaderCharValues.Dot,
                        Position = 8296
                    };

                    paraTab.Append(paraTabStop);

                    ParagraphMarkRunProperties pmrp = new ParagraphMarkRunProperties();

                    NoProof np1 = new NoProof();

                    pmrp.Append(np1);

                    entryProperties.Append(paraStyle);

                    entryProperties.Append(paraTab);

                    entryProperties.Append(pmrp);

                    // Anchor targets the heading's bookmark, so the link jumps inside the document
                    // rather than to an external relationship.
                    Hyperlink hy1 = new Hyperlink() { History = true, Anchor = bookmarkStart.Name };

                    Run hyr = new Run();

                    RunProperties npr = new RunProperties();

                    NoProof np12 = new NoProof();

                    npr.Append(np12);

                    Text newT = new Text() { Space = SpaceProcessingModeValues.Preserve };

                    newT.Text = headingText.Text;

                    hyr.Append(npr);

                    hyr.Append(newT);

                    Run hyr3 = new Run();

                    RunProperties rpr3 = new RunProperties();

                    NoProof np3 = new NoProof();

                    WebHidden we3 = new WebHidden();

                    rpr3.Append(np3);

                    rpr3.Append(we3);

                    TabChar tc = new TabChar();

                    hyr3.Append(rpr3);

                    hyr3.Append(tc);

                    Run hyr22 = new Run();

                    RunProperties rpr22 = new RunProperties();

                    NoProof no22 = new NoProof();

                    WebHidden hd22 = new WebHidden();

                    rpr22.Append(no22);

                    rpr22.Append(hd22);

                    // Runs hyr22 through the final end run form a PAGEREF field in the order
                    // begin, code, separate, result, end; the \h switch makes the number a link.
                    FieldChar fd22 = new FieldChar() { FieldCharType = FieldCharValues.Begin };

                    hyr22.Append(rpr22);

                    hyr22.Append(fd22);

                    Run hyr23 = new Run();

                    RunProperties rpr23 = new RunProperties();

                    NoProof np23 = new NoProof();

                    WebHidden we23 = new WebHidden();

                    rpr23.Append(np23);

                    rpr23.Append(we23);

                    FieldCode fc23 = new FieldCode() { Space = SpaceProcessingModeValues.Preserve };

                    fc23.Text = "PAGEREF " + bookmarkStart.Name + " \\h";

                    hyr23.Append(rpr23);

                    hyr23.Append(fc23);


                    Run hyr26 = new Run();

                    RunProperties rpr26 = new RunProperties();

                    NoProof np26 = new NoProof();

                    WebHidden we26 = new WebHidden();

                    rpr26.Append(np26);

                    rpr26.Append(we26);

                    FieldChar fhd26 = new FieldChar() { FieldCharType = FieldCharValues.Separate };

                    hyr26.Append(rpr26);

                    hyr26.Append(fhd26);

                    Run hyr28 = new Run();

                    Text pageNumberText = new Text() { Space = SpaceProcessingModeValues.Preserve };
                    // This text is only the cached field result shown until Word updates fields,
                    // which UpdateDoc requests for the next open.
                    pageNumberText.Text = "2";

                    hyr28.Append(pageNumberText);

                    hy1.Append(hyr);

                    hy1.Append(hyr3);

                    hy1.Append(hyr22);

                    hy1.Append(hyr23);

                    hy1.Append(hyr26);

                    hy1.Append(hyr28);

                    hy1.Append(new Run(new FieldChar() { FieldCharType = FieldCharValues.End }));

                    entryParagraph.Append(entryProperties);
                    // The first entry opens the enclosing TOC field before its hyperlink and the
                    // last closes it after, so all entries sit inside one field result; a lone
                    // heading gets both.
                    if (entryIndex == 0)
                    {
                        AddCodeStart(entryParagraph);
                    }
                    entryParagraph.Append(hy1);

                    if (entryIndex == list.Count() - 1)
                    {
                        //分页符
                        AddCodeEnd(entryParagraph);
                    }
                    // Entries go in at consecutive positions from indexContents, e.g.
                    // indexContents 4 puts three entries at 4, 5 and 6, ahead of the content that
                    // was there.
                    body.InsertAt(entryParagraph, entryIndex + indexContents);

                }
                // Runs even when no bookmarked paragraph was found, in which case no TOC field was
                // written.
                UpdateDoc();
                // Styles still left in the queue are dropped, so the next call starts with an
                // empty queue.
                listStyleId.Clear();
            }
            catch (Exception ex)
            {
                // Any failure surfaces as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }
        private void UpdateDoc()
        {
            UpdateFieldsOnOpen uof = new UpdateFieldsOnOpen();
            uof.Val = true;
            // Adds the update-fields-on-open flag to the document settings so Word fills in the TOC
            // and PAGEREF fields when the document is next opened.
            DocumentSettingsPart settingsPart = mainPart.DocumentSettingsPart ?? mainPart.AddNewPart<DocumentSettingsPart>(CreateRid());
            // A settings part found without a Settings root gets one before the flag is added.
            if (settingsPart.Settings == null)
                settingsPart.Settings = new Settings();
            settingsPart.Settings.AddChild(uof);
        }
        /// <summary>
        /// Closes the TOC field begun by AddCodeStart and then breaks the page, so body content
        /// after the contents starts on a new page.
        /// </summary>
        private void AddCodeEnd(Paragraph newParagraph)
        {
            Run endRun = new Run();

            FieldChar fc = new FieldChar() { FieldCharType = FieldCharValues.End };

            endRun.Append(fc);

            Run breakRun = new Run();
            Break breakR = new Break() { Type = BreakValues.Page };
            breakRun.Append(breakR);
            newParagraph.Append(endRun);
            newParagraph.Append(breakRun);
        }
        /// <summary>
        /// Writes the begin char, the TOC field code split over three code runs, and the separate
        /// char; the entries that follow become the field's displayed result until Word rebuilds it
        /// from the code.
        /// </summary>
        private void AddCodeStart(Paragraph newParagraph)
        {
            Run startRun = new Run();

            FieldChar fc = new FieldChar() { FieldCharType = FieldCharValues.Begin };

            startRun.Append(fc);

            Run spaceRun = new Run();

            FieldCode fc1 = new FieldCode() { Space = SpaceProcessingModeValues.Preserve };
            fc1.Text = " ";
            spaceRun.Append(fc1);

            Run textRun = new Run();

            RunProperties rp = new RunProperties();

            FieldCode fc2 = new FieldCode();

            fc2.Text = "TOC \\o \"1-3\" \\h \\z \\u";

            textRun.Append(rp);

            textRun.Append(fc2);

            Run spaceRun2 = new Run();

            FieldCode fc3 = new FieldCode() { Space = SpaceProcessingModeValues.Preserve };

            fc3.Text = " ";

            spaceRun2.Append(fc3);

            Run separateRun = new Run();

            FieldChar fc4 = new FieldChar() { FieldCharType = FieldCharValues.Separate };

            separateRun.Append(fc4);

            newParagraph.Append(startRun);

            newParagraph.Append(spaceRun);
            newParagraph.Append(textRun);
            newParagraph.Append(spaceRun2);

            newParagraph.Append(separateRun);
        }
        /// <summary>
        /// 记录目录及分页符的位置
        /// </summary>
        public void SetContentsLocation()
        {
            // Stores the body's current child count, so the contents go right after what the body
            // holds now; call it before appending the headings.
            indexContents = body.ChildElements.Count;
        }

        /// <summary>
        /// 获取前页码
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPageNum()
        {
            // Every path returns -1, whatever hasPageNum or the footer part holds.
            int page = -1;
            if (hasPageNum)
            {
                if (currentFooterPart != null)
                {

                    string oldS = currentFooterPart.Footer.InnerXml;

                }
                else
                {
                    page = -1;
                }


            }
            else
            {
                page = -1;
            }
            return page;
        }

        public bool OpenWord(string filePath)
        {
            bool open = false;
            try
            {
                // A missing or unreadable file throws and the exception is rethrown, so the method
                // either returns true or throws, never returning false.
                wordDoc = WordprocessingDocument.Open(filePath, true);

                mainPart = wordDoc.MainDocumentPart;

                body = mainPart.Document.Body;

                // Headers and footers added later are referenced from the opened body's own section.
                sectionProperties = body.GetFirstChild<SectionProperties>();

                // New pictures are numbered past the drawing ids the opened body already holds.
                imageIndex = body.Descendants<DW.DocProperties>().Select(picture => (int)picture.Id.Value).DefaultIfEmpty(0).Max() + 1;

                // New relationship ids start past the highest "rId" number of the opened file.
                foreach (string id in mainPart.Parts.Select(part => part.RelationshipId).Concat(mainPart.ExternalRelationships.Select(rel => rel.Id)).Concat(mainPart.HyperlinkRelationships.Select(rel => rel.Id)))
                {
                    int number;
                    // E.g. ids rId1, rId3 and rId7 with indexRId at 1 leave it at 8; ids not made
                    // of rId plus a number are skipped.
                    if (id.StartsWith("rId") && int.TryParse(id.Substring(3), out number) && number >= indexRId)
                        indexRId = number + 1;
                }

                open = true;


            }
            catch (Exception ex)
            {
                throw ex;

            }
            return open;
        }
        public void GetDocPageCount() {

        }

        /// <summary>
        /// Returns the start offset of the last case-insensitive match of search within the first
        /// length bytes of buffer, or -1. The search text is uppercased and encoded with
        /// Encoding.Default, and each buffer byte passes through ByteUpper before comparing.
        /// Example: buffer abcABC, length 6, search bc gives pattern BC; p starts at 4, both bytes
        /// match, so 4 is returned.
        /// </summary>
        int BytesLastIndexOf(byte[] buffer, int length, string search)
        {
            if (buffer == null) return -1;
            if (buffer.Length == 0) return -1;
            byte[] pattern = Encoding.Default.GetBytes(search.ToUpper());
            int p;
            bool found;
            // Starting at length minus the pattern length keeps every compared byte inside the
            // first length bytes; when length is shorter than the pattern the loop never runs and
            // -1 comes back.
            for (p = length - pattern.Length; p >= 0; p--)
            {
                found = true;
                for (int i = 0; i < pattern.Length; i++)
                {
                    if (ByteUpper(buffer[p + i]) != pattern[i])
                    {
                        found = false; break;
                    }
                }
                if (found) return p;
            }
            return -1;
        }
        /// <summary>
        /// Uppercases only ASCII a to z by subtracting 32, e.g. 0x61 becomes 0x41; every other
        /// byte, including those above 127, comes back unchanged.
        /// </summary>
        byte ByteUpper(byte byteValue)
        {
            char ch = Convert.ToChar(byteValue);
            if (ch < 'a' || ch > 'z') return byteValue;
            return Convert.ToByte(byteValue - 32);
        }

    }
}
