/*
 * Tests `WordFile` end to end by writing real .docx files and reading them back. Each test builds
 * a document through `Save`, which creates a `WordFile`, runs the building calls and ends with
 * `DisposeWord`. `Read` then reopens the file, fails on any schema validation error, and hands the
 * main part and body to assertions. Small helpers turn sections, styles, texts, table cells and
 * header or footer references into values that are easy to compare. Two tests also cover
 * `GetPDFPageCount` on hand-written PDF text, and the last one covers `UseOffice.OpenWord` on a
 * document whose settings part was removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using Color = System.Drawing.Color;
using J = DocumentFormat.OpenXml.Wordprocessing.JustificationValues;
using WColor = DocumentFormat.OpenXml.Wordprocessing.Color;

namespace ReportOpenXml.Tests
{
    /// <summary>
    /// Each fact writes to its own fresh path from `Files.NewPath`, so no test depends on a file
    /// another one wrote.
    /// </summary>
    public class WordFileTests
    {
        /// <summary>
        /// The default font hint, passed wherever a call needs a hint but the test is not about
        /// hints.
        /// </summary>
        private static readonly FontTypeHintValues Hint = FontTypeHintValues.Default;

        /// <summary>Writes a document as a program would: create, build, DisposeWord.</summary>
        private static string Save(Func<string, WordFile> create, Action<WordFile> build = null)
        {
            // The path is handed to the factory, so the same helper serves every `WordFile`
            // constructor.
            string path = Files.NewPath(".docx");
            WordFile word = create(path);
            build?.Invoke(word);
            // Nothing is read back until this call, because the tests treat `DisposeWord` as the
            // step that saves.
            word.DisposeWord();
            return path;
        }

        private static string Save(Action<WordFile> build)
        {
            // Shortcut for the constructor that takes only a path, which writes the default page
            // setup and styles.
            return Save(path => new WordFile(path), build);
        }

        /// <summary>Checks a written document, which must also be valid against the schema.</summary>
        private static void Read(string path, Action<MainDocumentPart, Body> check)
        {
            using (WordprocessingDocument document = Files.Open(path))
            {
                // Errors are mapped to their XPath and description, so a failing check names the
                // element that broke the schema rather than only reporting a count.
                Assert.Empty(new OpenXmlValidator().Validate(document).Select(error => error.Path.XPath + " " + error.Description));
                check(document.MainDocumentPart, document.MainDocumentPart.Document.Body);
            }
        }

        private static List<SectionProperties> Sections(Body body)
        {
            return body.Descendants<SectionProperties>().ToList();
        }

        /// <summary>"width x height [Landscape] top,bottom,left,right" of a section.</summary>
        private static string Page(SectionProperties section)
        {
            PageSize size = section.GetFirstChild<PageSize>();
            PageMargin margin = section.GetFirstChild<PageMargin>();
            // `Orient` is left null for portrait pages, so only landscape sections add the word to
            // the string; margins are always in twips.
            return size.Width + "x" + size.Height + (size.Orient == null ? "" : " " + size.Orient.Value) + " "
                + string.Join(",", margin.Top, margin.Bottom, margin.Left, margin.Right);
        }

        private static string OnlyPage(string path)
        {
            string page = null;
            // `Single` also checks that the document holds exactly one section.
            Read(path, (main, body) => page = Page(Sections(body).Single()));
            return page;
        }

        private static IEnumerable<Style> Styles(MainDocumentPart main, string id)
        {
            // Returns every style with the id rather than the first, so callers can use `Single`
            // to catch duplicate style definitions.
            return main.StyleDefinitionsPart.Styles.Elements<Style>().Where(style => style.StyleId == id);
        }

        private static string Texts(OpenXmlElement element, string separator = "|")
        {
            return string.Join(separator, element.Descendants<Text>().Select(text => text.Text));
        }

        private static void Holds(OpenXmlElement element, params string[] parts)
        {
            // Matches raw substrings of the serialized XML, so the expected fragments must match
            // the SDK's attribute order and spacing exactly.
            Assert.All(parts, part => Assert.Contains(part, element.OuterXml));
        }

        /// <summary>Starts a centred table of the given column widths with one row of the given height.</summary>
        private static TableClass Table(WordFile word, double rowHeight, params int[] widths)
        {
            TableClass table = new TableClass();
            // `InitTable` takes the table by reference and sets its grid from the widths; the row
            // alignment is always centred here.
            word.InitTable(ref table, widths.ToList(), TableRowAlignmentValues.Center);
            // Row 0 exists from the start, so callers can insert cells into row 0 straight away.
            word.InsertTableRow(table, rowHeight);
            return table;
        }

        private static TableCell Cell(Table table, int row, int col)
        {
            return table.Elements<TableRow>().ElementAt(row).Elements<TableCell>().ElementAt(col);
        }

        private static T Part<T>(MainDocumentPart main, OpenXmlElement reference) where T : OpenXmlPart
        {
            // Header and footer references share `HeaderFooterReferenceType`, so one cast resolves
            // either kind through its relationship id.
            return (T)main.GetPartById(((HeaderFooterReferenceType)reference).Id);
        }

        /// <summary>Asserts every picture under root is embedded from an image part of part.</summary>
        private static void PicturesResolve(OpenXmlPart part, OpenXmlElement root, int count)
        {
            List<A.Blip> blips = root.Descendants<A.Blip>().ToList();
            Assert.Equal(count, blips.Count);
            // Each blip's embed id must resolve inside the given part, which proves that header
            // pictures were not embedded through the main part.
            Assert.All(blips, blip => Assert.IsAssignableFrom<ImagePart>(part.GetPartById(blip.Embed)));
        }

        [Fact]
        public void TheSixConstructorsWritePageSetupAndStylesAndDisposeWordSaves()
        {
            Read(Save(path => new WordFile(path)), (main, body) =>
            {
                // The path-only constructor writes one section with the default margins of 1440
                // top and bottom and 1800 left and right, plus heading styles 1 to 6 and body
                // style a4.
                Assert.Equal("11906x16838 1440,1440,1800,1800", Page(Sections(body).Single()));
                Assert.All(new[] { "1", "2", "3", "4", "5", "6", "a4" }, id => Assert.Single(Styles(main, id)));
            });
            // The landscape flag swaps the two page dimensions and adds the orientation.
            Assert.Equal("16838x11906 Landscape 1440,1440,1800,1800", OnlyPage(Save(path => new WordFile(path, true))));
            // Margins are given in centimetres as top, bottom, left, right: 1.0, 2.0, 3.0, 4.0
            // become 567, 1134, 1701 and 2268 twips.
            Assert.Equal("11906x16838 567,1134,1701,2268", OnlyPage(Save(path => new WordFile(path, 1.0, 2.0, 3.0, 4.0))));
            // In the following check, -1.0 falls back to 2.5 cm (2.5 × 567 = 1417.5, floored to
            // 1417), 7.5 is capped at 6 cm (3402), 0.0 stays 0, and -2.0 falls back to 3.17 cm
            // (1797.39, floored to 1797).
            Assert.Equal("16838x11906 Landscape 567,1134,1701,2268", OnlyPage(Save(path => new WordFile(path, 1.0, 2.0, 3.0, 4.0, true))));
            // 567 twips per cm, floored; below 0 takes the default (2.5 cm, 3.17 cm), above 6 cm is capped.
            Assert.Equal("11906x16838 1417,3402,0,1797", OnlyPage(Save(path => new WordFile(path, -1.0, 7.5, 0.0, -2.0))));
            // With a start page number, the section properties are placed in the properties of the
            // body's only paragraph instead of directly in the body, and a footer reference is
            // added.
            Read(Save(path => new WordFile(path, true, 5), word => word.SetMainDocumentPartAndStartPageNum(true, 5)), (main, body) =>
            {
                // `Single` also shows that `SetMainDocumentPartAndStartPageNum` added just that
                // one paragraph.
                SectionProperties section = body.Elements<Paragraph>().Single().ParagraphProperties.SectionProperties;
                Assert.Equal("16838x11906 Landscape 1440,1440,1800,1800", Page(section));
                Assert.Equal(5, section.GetFirstChild<PageNumberType>().Start.Value);
                Assert.NotNull(Part<FooterPart>(main, section.GetFirstChild<FooterReference>()).Footer);
            });
            // The twelve trailing arguments are the font sizes of heading styles 1 to 6, followed
            // by one bold flag per level.
            Read(Save(path => new WordFile(path, false, 3, 48, 40, 36, 32, 28, 24, true, false, true, false, true, false),
                word => word.SetMainDocumentPartAndStartPageNum(false, 3)), (main, body) =>
            {
                Assert.Equal(3, Sections(body).Single().GetFirstChild<PageNumberType>().Start.Value);
                // Bold is checked by the presence of the `Bold` element, so the alternating
                // true/false flags give every other level " bold".
                Assert.Equal(new[] { "48 bold", "40", "36 bold", "32", "28 bold", "24" }, new[] { "1", "2", "3", "4", "5", "6" }
                    .Select(id => Styles(main, id).Single().StyleRunProperties).Select(run => run.FontSize.Val + (run.Bold == null ? "" : " bold")));
                // Body style a4 is still written exactly once alongside the custom headings.
                Assert.Single(Styles(main, "a4"));
            });
        }

        [Fact]
        public void HeadingsParagraphsAddedRunsNewRowsAndBreaks()
        {
            // Builds six headings, six plain paragraphs, a table, extra runs, an empty row and a
            // page break, in that order.
            string path = Save(word =>
            {
                word.InsertHeading1(J.Left, "H1");
                word.InsertHeading2(J.Center, "H2");
                word.InsertHeading3(J.Right, "H3");
                word.InsertHeading4(J.Left, "H4");
                word.InsertHeading5(J.Left, "H5");
                word.InsertHeading6(J.Left, "H6");
                word.InsertPara(J.Left, "p2");
                // The third argument is the first-line indent in characters, written as
                // `firstLineChars`.
                word.InsertPara(J.Left, "p3", 200);
                word.InsertPara(J.Center, "p4", 0, 32);
                // The 24 and the hint show up as `<w:sz>` and the eastAsia hint in the run
                // properties.
                word.InsertPara(J.Right, "p5", 0, 24, FontTypeHintValues.EastAsia);
                word.InsertPara(J.Left, "p6", 0, 24, Hint, true);
                word.InsertPara(J.Left, "p7", 0, 24, Hint, false, Color.Red);
                // A row height of 0 still gives a valid row; the table only checks that runs added
                // later skip it.
                TableClass table = Table(word, 0, 2000);
                word.InsertCell(table, 0, "cell", 2000);
                word.InsertTable(table);
                // Runs go to the last paragraph, past the table.
                word.AddParaContent(" more", 20, Hint, false, Color.Blue);
                word.AddParaContent(" underlined", 20, Hint, true, Color.Green, true);
                word.InsertNewRow();
                word.InsertBreak();
            });
            Read(path, (main, body) =>
            {
                List<Paragraph> paragraphs = body.Elements<Paragraph>().ToList();
                // 14 = six headings + six `InsertPara` paragraphs + the paragraph from
                // `InsertNewRow` + the one holding the break; the table is not a paragraph, so it
                // is not counted.
                Assert.Equal(14, paragraphs.Count);
                for (int level = 1; level <= 6; level++)
                {
                    Paragraph heading = paragraphs[level - 1];
                    Assert.Equal(level + " H" + level, heading.ParagraphProperties.ParagraphStyleId.Val + " " + Texts(heading));
                    BookmarkStart start = heading.Elements<BookmarkStart>().Single();
                    // Each heading is wrapped in a bookmark whose name is `_Toc` followed by its
                    // own id, with a matching end, which the contents entries later link to.
                    Assert.Equal("_Toc" + start.Id.Value, start.Name.Value);
                    Assert.Equal(start.Id.Value, heading.Elements<BookmarkEnd>().Single().Id.Value);
                }
                Assert.Equal(J.Right, paragraphs[2].ParagraphProperties.Justification.Val.Value);
                // Paragraphs 7 to 12 are the `InsertPara` ones, and all of them take body style a4
                // whatever their options.
                Assert.All(paragraphs.Skip(6).Take(6), p => Assert.Equal("a4", p.ParagraphProperties.ParagraphStyleId.Val));
                Holds(body, "firstLineChars=\"200\"", "<w:sz w:val=\"32\" />", "hint=\"eastAsia\"", "<w:b />", "<w:br w:type=\"page\" />");
                Assert.Equal("p7| more| underlined", Texts(paragraphs[11]));
                List<Run> runs = paragraphs[11].Elements<Run>().ToList();
                // `TrimStart` accepts colour values written with or without a leading '#'; Red,
                // Blue and Green map to ff0000, 0000ff and 008000.
                Assert.Equal(new[] { "ff0000", "0000ff", "008000" }, runs.Select(run => run.Descendants<WColor>().Single().Val.Value.TrimStart('#')));
                // The sixth `AddParaContent` argument underlines the run, and the bold flag is
                // kept alongside it.
                Holds(runs[2], "<w:u w:val=\"single\" />", "<w:b />");
                // `InsertNewRow` adds an empty paragraph, while `InsertBreak` adds a separate
                // paragraph holding one page break.
                Assert.False(paragraphs[12].HasChildren);
                Assert.Single(paragraphs[13].Descendants<Break>());
            });
            // Before its page setup this document's body holds no paragraph to add to.
            path = Save(created => new WordFile(created, false, 1), word => word.AddParaContent("lost", 20, Hint, false, Color.Black));
            // The run is dropped rather than creating a paragraph, and the body stays empty
            // because the page setup was never written.
            Read(path, (main, body) => Assert.False(body.HasChildren));
        }

        [Fact]
        public void TablesWithGridCellsMergesColoursAndAddedContent()
        {
            string path = Save(word =>
            {
                // Three grid columns and a first row 400 high.
                TableClass table = Table(word, 400, 1000, 2000, 3000);
                word.InsertCell(table, 0, "a", 1000);
                // The trailing `true` on "c" and on "d" below sets the cell's vertical alignment
                // to centre, which the `vAlign` check confirms.
                word.InsertCell(table, 0, "b", 2000, J.Right);
                word.InsertCell(table, 0, "c", 3000, true);
                // A height of 0 is written as 300, as the height check shows.
                word.InsertTableRow(table, 0);
                word.InsertCell(table, 1, "d", 1000, J.Center, true);
                // Width 5000 with a span of 2 covers the second and third grid columns, so the row
                // has only two cells.
                word.InsertCell(table, 1, "e", 5000, J.Left, false, 18, false, 2);
                word.InsertTableRow(table, 400);
                // The tenth argument starts a vertical merge, and the two colours become the
                // cell's fill and text colour.
                word.InsertCell(table, 2, "f", 1000, J.Left, false, 18, false, 1, true, Color.Yellow, Color.Red);
                word.InsertCell(table, 2, "g", 2000, J.Left, false, 24);
                word.InsertCell(table, 2, "h", 3000, J.Left, false, 18, true);
                word.InsertTableRow(table, 400);
                // A placeholder cell in the first column of row 3 continues the merge started in
                // row 2.
                word.InsertVerticalMergeCell(table, 3, 1000, 1);
                word.InsertCell(table, 3, "i", 2000, J.Left, false, 18, false, 1, false);
                // The last argument, 2, is a heading level, so "j" is styled as heading 2 and gets
                // a bookmark.
                word.InsertCell(table, 3, "j", 3000, J.Left, false, 18, false, 1, false, Color.LightBlue, Color.Black, 2);
                word.InsertTableRow(table, 400);
                // Level -1 is outside the heading range, so "k" stays plain text with the eastAsia
                // hint.
                word.InsertCell(table, 4, "k", 1000, J.Left, false, 18, FontTypeHintValues.EastAsia, false, 1, false, Color.White, Color.Black, -1);
                word.InsertCell(table, 4, "l", 5000);
                // Merging columns 1 and 2 of row 4 gives "l" a grid span of 2, the same as the
                // width-based span in row 1.
                word.MergeCellsHorizontal(table, 4, 1, 2);
                word.AddCellContent(table, 4, 1, "1");
                word.AddCellContent(table, 4, 1, "2", J.Right);
                word.AddCellContent(table, 4, 1, "3", J.Left, 24);
                word.AddCellContent(table, 4, 1, "4", J.Left, 18, true);
                // The final false joins "5" to the previous paragraph, which is why the texts read
                // "45".
                word.AddCellContent(table, 4, 1, "5", J.Left, 18, false, false);
                word.AddCellContent(table, 4, 1, "6", J.Left, 18, false, true, Color.Red);
                // This overload takes a heading level instead of a size; level 3 gives the run
                // character style "3Char".
                word.AddCellContent(table, 4, 1, "7", J.Left, false, true, Color.Black, 3);
                // The empty trailing string still adds "8" as its own paragraph.
                word.AddCellContent(table, 4, 1, "8", J.Left, 18, Hint, false, true, Color.Black, "");
                word.InsertTable(table);
            });
            Read(path, (main, body) =>
            {
                Assert.Single(Styles(main, "a4"));
                Table written = body.Elements<Table>().Single();
                Assert.Equal(new[] { "1000", "2000", "3000" }, written.GetFirstChild<TableGrid>().Elements<GridColumn>().Select(column => column.Width.Value));
                // The second row was inserted with height 0 and reads back as 300.
                Assert.Equal(new uint[] { 400, 300, 400, 400, 400 }, written.Elements<TableRow>().Select(row => row.Descendants<TableRowHeight>().Single().Val.Value));
                Holds(written, "<w:jc w:val=\"right\" />", "<w:vAlign w:val=\"center\" />", "<w:sz w:val=\"24\" />", "<w:b />", "hint=\"eastAsia\"");
                Holds(Cell(written, 0, 0), "<w:pStyle w:val=\"a4\" />");
                // A span set by width writes both `gridSpan` and a horizontal merge restart.
                Holds(Cell(written, 1, 1), "<w:gridSpan w:val=\"2\" />", "<w:hMerge w:val=\"restart\" />");
                // The cell with isRowSpan starts the vertical merge and the placeholder below continues it.
                Holds(Cell(written, 2, 0), "<w:vMerge w:val=\"restart\" />", "ffff00\" />", "ff0000\" />");
                Holds(Cell(written, 3, 0), "<w:vMerge />");
                // Headings inside cells get the same paragraph style and bookmark as headings in
                // the body.
                Holds(Cell(written, 3, 2), "<w:pStyle w:val=\"2\" />", "<w:bookmarkStart ");
                Holds(Cell(written, 4, 1), "<w:gridSpan w:val=\"2\" />", "<w:hMerge w:val=\"restart\" />");
                List<Paragraph> added = Cell(written, 4, 1).Elements<Paragraph>().ToList();
                // The cell starts with its own text "l", then one paragraph per added content
                // except "5", which joined "4".
                Assert.Equal(new[] { "l", "1", "2", "3", "45", "6", "7", "8" }, added.Select(p => Texts(p, "")));
                Assert.Equal("3Char", added[6].Descendants<RunStyle>().Single().Val);
            });
        }

        [Fact]
        public void MissingRowsSpansOfOneAndLevelsOutOfRangeAddNothing()
        {
            // Calls that name a missing row, or a merge spanning a single column, must leave the
            // table unchanged.
            string path = Save(word =>
            {
                TableClass table = Table(word, 0, 2000, 2000);
                // Row 1 does not exist yet, so both calls on it add nothing.
                word.InsertCell(table, 1, "no row", 2000);
                word.InsertVerticalMergeCell(table, 1, 2000, 1);
                word.InsertCell(table, 0, "x", 2000);
                word.InsertCell(table, 0, "y", 2000);
                // Merging from column 0 to column 1 with width-based spans already in place adds
                // no `GridSpan`, as checked below.
                word.MergeCellsHorizontal(table, 0, 0, 1);
                word.AddCellContent(table, 0, 1, "plain", J.Left, false, false, Color.Black, 7);
                word.AddCellContent(table, 0, 1, "heading", J.Left, false, false, Color.Black, 4);
                word.InsertTable(table);
            });
            Read(path, (main, body) =>
            {
                Table written = body.Elements<Table>().Single();
                // The calls on row 1 did not create a row.
                Assert.Single(written.Elements<TableRow>());
                Assert.Null(Cell(written, 0, 0).TableCellProperties.GridSpan);
                // Level 7 is plain text joined to the last paragraph; a heading always starts its own.
                List<Paragraph> paragraphs = Cell(written, 0, 1).Elements<Paragraph>().ToList();
                Assert.Equal(new[] { "yplain", "heading" }, paragraphs.Select(p => Texts(p, "")));
                // Only the level 4 heading gets a bookmark; level 7 is outside the heading range.
                Assert.Single(written.Descendants<BookmarkStart>());
                Assert.Equal("4Char", paragraphs[1].Descendants<RunStyle>().Single().Val);
            });
        }

        [Fact]
        public void PicturesGoIntoTheBodyACellAndAHeaderWithCaptions()
        {
            // Three sources: two pictures on disk of different shapes and a path for the thumbnail
            // output.
            string red = Files.NewPicture(120, 60, Color.Red), blue = Files.NewPicture(80, 80, Color.Blue), thumbnail = Files.NewPath(".jpg");
            WordFile.GetThumbnail(red, thumbnail, 50, 40);
            // The thumbnail is written at exactly the requested size.
            using (Bitmap written = new Bitmap(thumbnail)) Assert.Equal(new Size(50, 40), written.Size);
            // A source a little wider than high fits a wider box whole, white at either side.
            WordFile.GetThumbnail(Files.NewPicture(110, 100, Color.Red), thumbnail, 200, 100);
            // The point sampled sits at the left edge, outside the scaled red picture; a high
            // green channel means it is padding, not red.
            using (Bitmap written = new Bitmap(thumbnail)) Assert.True(written.GetPixel(10, 50).G > 200);
            // A palette picture is taken uncompressed too.
            string gif = Files.NewPath(".gif");
            // A GIF is a palette format, so this exercises inserting an indexed-colour picture
            // from a file.
            using (Bitmap olive = Files.NewBitmap(30, 30, Color.Olive)) olive.Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
            string path = Save(word =>
            {
                // The bitmap overloads take an in-memory image instead of a path, and the same
                // bitmap is inserted several times.
                using (Bitmap green = Files.NewBitmap(40, 20, Color.Green))
                {
                    // `InsertHeader` returns its header part, so the following pictures can target
                    // that header rather than the body.
                    HeaderPart header = word.InsertHeader("Header", J.Center, 21, Hint, false);
                    word.InsertImage(blue, header, J.Right, false, 100, 1);
                    // The trailing 60, 30 give an explicit size in pixels; calls without them keep
                    // the source size.
                    word.InsertImage(red, header, J.Left, true, 80, 2, 60, 30);
                    word.InsertImage(green, header, J.Center, false, 100, 1, 40, 20);
                    word.InsertImage(gif, J.Center, false, 100, 1);
                    // This picture is the second in the body; the extent check reads its width of
                    // 200.
                    word.InsertImage(red, J.Right, false, 100, 1, 200, 50);
                    word.InsertImage(green, J.Center, true, 90, 1, 100, 50);
                    // The caption overloads write their strings into a text box next to the
                    // picture; the last flag ignores the page margins.
                    word.InsertImage(blue, J.Center, false, 100, 1, new[] { "one", "two" }, 14, 20, true, Color.Red, 5, 0, 0, false);
                    word.InsertImage(green, J.Right, true, 90, 1, 160, 80, new[] { "three" }, 14, 20, false, Color.Yellow, 5, 0, 0, false);
                    word.InsertImage(blue, J.Center, false, 100, 1, new[] { "four" }, 14, 20, false, Color.Red, 5, 0, 0, true);
                    TableClass table = Table(word, 1500, 2500, 2500);
                    word.InsertCell(table, 0, "file", 2500);
                    word.InsertCell(table, 0, "image", 2500);
                    // The cell overloads take row and column indexes, and the trailing flag says
                    // whether the picture starts a new paragraph in the cell.
                    word.InsertImage(gif, table, 0, 0, J.Center, false, 100, 1, true);
                    word.InsertImage(blue, table, 0, 0, J.Center, true, 90, 1, 40, 40, false);
                    word.InsertImage(green, table, 0, 1, J.Right, false, 100, 1, 60, 60, false);
                    word.InsertImage(red, table, 0, 1, J.Left, false, 100, 1, false);
                    word.InsertTable(table);
                }
            });
            Read(path, (main, body) =>
            {
                HeaderPart header = main.HeaderParts.Single();
                PicturesResolve(header, header.Header, 3);
                // Ten body pictures: six in the body itself and four in the table cells; the
                // header's three are not counted.
                PicturesResolve(main, body, 10);
                // Every insertion gets its own image part, even when the same file or bitmap is
                // used again.
                Assert.Equal(new[] { 10, 3 }, new[] { main.ImageParts.Count(), header.ImageParts.Count() });
                // Header pictures are kept in the header part and never share an image part with
                // the body.
                Assert.Empty(header.ImageParts.Intersect(main.ImageParts));
                Table written = body.Elements<Table>().Single();
                // In cell (0,0), the text paragraph has no picture; the GIF starts a new paragraph
                // and the next picture joins it.
                Assert.Equal(new[] { 0, 2 }, Cell(written, 0, 0).Elements<Paragraph>().Select(p => p.Descendants<A.Blip>().Count()));
                // Pictures without a new line join the cell's paragraph, which takes the last alignment.
                Paragraph joined = Cell(written, 0, 1).Elements<Paragraph>().Single();
                Assert.Equal(2, joined.Descendants<A.Blip>().Count());
                Assert.Equal(J.Left, joined.ParagraphProperties.Justification.Val.Value);
                // Widths are in EMU at 9525 per pixel, so 200 pixels become 1905000.
                Assert.Equal(200L * 9525, body.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().ElementAt(1).Cx.Value);
                Assert.Equal("one|two|three|four", string.Join("|", body.Descendants<TextBoxContent>().Select(box => Texts(box))));
                // A captioned picture keeps its alignment ahead of the captions, unless margins are ignored.
                List<Paragraph> captioned = body.Elements<Paragraph>().Where(p => p.Descendants<TextBoxContent>().Any()).ToList();
                // The paragraph properties must stay the first child even after the caption
                // content is added.
                Assert.All(captioned, p => Assert.Same(p.FirstChild, p.Elements<ParagraphProperties>().Single()));
                Assert.Equal("Center Right Both", string.Join(" ", captioned.Select(p => p.ParagraphProperties.Justification.Val.Value)));
                // Ignoring margins sets justification to `Both` and pulls the paragraph left by
                // the 1800-twip left margin.
                Assert.Equal("-1800", captioned[2].ParagraphProperties.Indentation.Left);
            });
        }

        [Fact]
        public void NoPictureForAMissingCellOrAnEmptySize()
        {
            // A picture that exists on disk, so only the cell address or size can make each
            // insertion fail.
            string red = Files.NewPicture(40, 20, Color.Red);
            string path = Save(word =>
            {
                TableClass table = Table(word, 0, 2000);
                word.InsertCell(table, 0, "only", 2000);
                // Column 1 is missing in a one-cell row, row 1 is missing, and row -1 is out of
                // range, so all three cell insertions add nothing.
                word.InsertImage(red, table, 0, 1, J.Center, false, 100, 1, true);
                word.InsertImage(red, table, 1, 0, J.Center, true, 90, 1, 40, 20, true);
                using (Bitmap image = Files.NewBitmap(40, 20, Color.Blue)) word.InsertImage(image, table, -1, 0, J.Center, false, 100, 1, 40, 20, true);
                word.InsertTable(table);
                // A width of 0 gives an empty size, so no body picture is added either.
                word.InsertImage(red, J.Center, false, 100, 1, 0, 20);
            });
            Read(path, (main, body) =>
            {
                Assert.Empty(body.Descendants<A.Blip>());
                // The only paragraph left is the one inside the cell, so the failed body picture
                // did not leave an empty paragraph behind.
                Assert.Single(body.Descendants<Paragraph>());
            });
        }

        [Fact]
        public void TextFileAndImageHeadersShareOneNamedHeaderStyle()
        {
            string teal = Files.NewPicture(100, 30, Color.Teal);
            string path = Save(word =>
            {
                // The last flag is passed as true for this header, unlike the other headers in
                // this test.
                HeaderPart header = word.InsertHeader("Left text", J.Left, 21, Hint, true);
                // `AddHeaderText` adds a second paragraph to an existing header part with its own
                // alignment.
                word.AddHeaderText("Right text", header, J.Right, 18, Hint, false);
                word.InsertHeader("Second", J.Center, 21, Hint, false);
                // Picture headers with a path or a bitmap each add a header part holding only the
                // picture.
                word.InsertHeader(teal, J.Right, false, 100, 1);
                using (Bitmap gold = Files.NewBitmap(200, 40, Color.Gold)) word.InsertHeader(gold, J.Center, true, 90, 1, 100, 20);
            });
            Read(path, (main, body) =>
            {
                // Every header call adds its own header reference to the one section, in call
                // order.
                List<Header> headers = Sections(body).Single().Elements<HeaderReference>().Select(reference => Part<HeaderPart>(main, reference).Header).ToList();
                Assert.Equal(new[] { "Left text|Right text", "Second", "", "" }, headers.Select(header => Texts(header)));
                Assert.Equal(J.Right, headers[0].Elements<Paragraph>().Last().ParagraphProperties.Justification.Val.Value);
                // Both text paragraphs of the first header take style a3, which is written once
                // with the name "header" and a single bottom border.
                Assert.All(headers[0].Elements<Paragraph>(), p => Assert.Equal("a3", p.ParagraphProperties.ParagraphStyleId.Val));
                Style style = Styles(main, "a3").Single();
                Assert.Equal("header", style.StyleName.Val);
                Assert.Equal(BorderValues.Single, style.StyleParagraphProperties.ParagraphBorders.BottomBorder.Val.Value);
                PicturesResolve(headers[2].HeaderPart, headers[2], 1);
                PicturesResolve(headers[3].HeaderPart, headers[3], 1);
                // The gold bitmap was sized to 100 pixels wide, and 100 × 9525 = 952500 EMU.
                Assert.Contains("cx=\"952500\"", headers[3].OuterXml);
                // Header pictures live only in their header parts; the main part gets no image
                // parts.
                Assert.Empty(main.ImageParts);
            });
        }

        [Fact]
        public void FootersAndPageNumbersStartAndStopBySection()
        {
            // A document made from its path alone takes a header, a footer and page numbers.
            Read(Save(word =>
            {
                word.InsertHeader("Header", J.Center, 21, Hint, false);
                word.InsertFooter("Footer", J.Left, 21, Hint, false);
                word.InsertFooterPageNumber(J.Right, 21, Hint, false);
            }), (main, body) =>
            {
                // The path-only constructor leaves the section properties directly in the body.
                SectionProperties section = body.Elements<SectionProperties>().Single();
                Assert.Equal("Header", Texts(Part<HeaderPart>(main, section.GetFirstChild<HeaderReference>()).Header));
                List<Footer> footers = section.Elements<FooterReference>().Select(reference => Part<FooterPart>(main, reference).Footer).ToList();
                Assert.Equal("Footer", Texts(footers[0]));
                // The page number footer is a separate footer part holding a simple field, not
                // added to the text footer.
                Assert.Single(footers[1].Descendants<SimpleField>());
            });
            // The trailing 7 sets the section's starting page number.
            Read(Save(word => word.InsertFooterPageNumber(J.Center, 21, Hint, false, 7)), (main, body) =>
            {
                SectionProperties section = Sections(body).Single();
                Assert.Equal(7, section.Elements<PageNumberType>().Single().Start.Value);
                // Marked as a page-number building block, the PAGE field is read as a field.
                Holds(Part<FooterPart>(main, section.GetFirstChild<FooterReference>()).Footer,
                    "w:instr=\" PAGE   \\* MERGEFORMAT \"", "<w:jc w:val=\"center\" />", "w:val=\"Page Numbers (Bottom of Page)\"");
            });
            // This constructor defers the page setup; each `StartOrStopPageNum` closes a section,
            // and `EndPageNum` closes the last one.
            Read(Save(path => new WordFile(path, false, 1), word =>
            {
                word.InsertPara(J.Left, "cover");
                // The second argument turns numbering off for the section just closed, so the
                // cover's footer gets no field.
                word.StartOrStopPageNum(false, true, J.Center);
                word.InsertPara(J.Left, "numbered");
                word.StartOrStopPageNum(false, false, J.Right);
                word.InsertPara(J.Left, "last");
                word.EndPageNum(true, J.Left);
            }), (main, body) =>
            {
                List<SectionProperties> all = Sections(body);
                List<Footer> footers = all.Select(section => Part<FooterPart>(main, section.GetFirstChild<FooterReference>()).Footer).ToList();
                // Every section has a footer, but only the numbered ones hold a page field.
                Assert.Equal(new[] { 0, 1, 1 }, footers.Select(footer => footer.Descendants<SimpleField>().Count()));
                Assert.All(all, section => Assert.Equal(1, section.GetFirstChild<PageNumberType>().Start.Value));
                // The final section is the body's own section properties, and `EndPageNum(true,
                // …)` made it landscape.
                Assert.Same(body, all[2].Parent);
                Assert.Equal("16838x11906 Landscape 1440,1440,1800,1800", Page(all[2]));
            });
        }

        /// <summary>
        /// `SetContentsLocation` marks where the table of contents goes, and `AddContents` fills it
        /// in after all headings exist, so the order of these calls matters.
        /// </summary>
        private static string Contents(Action<WordFile> headings)
        {
            return Save(word =>
            {
                word.InsertPara(J.Center, "Title");
                word.SetContentsLocation();
                headings(word);
                word.AddContents();
            });
        }

        [Fact]
        public void ContentsListHeadingsWithClosedPageReferencesAndUpdateOnOpen()
        {
            string path = Contents(word =>
            {
                word.InsertHeading1(J.Left, "One");
                word.InsertHeading2(J.Left, "One.One");
                word.InsertBreak();
                word.InsertHeading3(J.Left, "One.One.One");
                TableClass table = Table(word, 0, 3000);
                // The last argument makes the cell text a level 1 heading.
                word.InsertCell(table, 0, "Cell", 3000, J.Left, false, 18, false, 1, false, Color.White, Color.Black, 1);
                // A level 2 heading added into the same cell is listed as well.
                word.AddCellContent(table, 0, 0, "Added", J.Left, false, true, Color.Black, 2);
                word.InsertTable(table);
            });
            Read(path, (main, body) =>
            {
                ILookup<FieldCharValues, FieldChar> chars = body.Descendants<FieldChar>().ToLookup(c => c.FieldCharType.Value);
                // Five entries, each with a PAGEREF field, plus one more field; each has a begin,
                // a separate and an end character, giving six of each.
                Assert.Equal(new[] { 6, 6, 6 }, new[] { FieldCharValues.Begin, FieldCharValues.Separate, FieldCharValues.End }.Select(type => chars[type].Count()));
                List<string> bookmarks = body.Descendants<BookmarkStart>().Select(b => b.Name.Value).ToList();
                // Each PAGEREF points to a heading bookmark with `\h`, in the same order as the
                // bookmarks.
                Assert.Equal(bookmarks.Select(name => "PAGEREF " + name + " \\h"), body.Descendants<FieldCode>().Select(code => code.Text).Where(code => code.StartsWith("PAGEREF")));
                // Headings in table cells are listed too, each entry linked to its heading's bookmark.
                Assert.Equal(bookmarks, body.Descendants<Hyperlink>().Select(link => link.Anchor.Value));
                Assert.Equal("One|One.One|One.One.One|Cell|Added", string.Join("|", body.Descendants<Hyperlink>().Select(link => link.Descendants<Text>().First().Text)));
                // The entries stand where SetContentsLocation was called, after the title.
                List<OpenXmlElement> children = body.ChildElements.ToList();
                Assert.Equal("Title", Texts(children[0]));
                // The entries follow the title and take styles 10, 20 and 30 by heading level, so
                // the cell's level 1 and 2 headings give 10 and 20 again.
                Assert.Equal(new[] { "10", "20", "30", "10", "20" }, children.Skip(1).Take(5).Select(p => p.Descendants<ParagraphStyleId>().First().Val.Value));
                // The last entry ends with a page break, which separates the contents from the
                // headings.
                Assert.Equal(BreakValues.Page, children[5].Descendants<Break>().Last().Type.Value);
                // Update-on-open is set in the settings part, not in the body, so the page numbers
                // are refreshed when the file is opened.
                Assert.True(main.DocumentSettingsPart.Settings.GetFirstChild<UpdateFieldsOnOpen>().Val.Value);
                Assert.Empty(body.Descendants<UpdateFieldsOnOpen>());
            });
        }

        [Fact]
        public void RecordedMarginsApplyToOrientationAndFinalMarginWhenAllAreSet()
        {
            // The deferred-setup constructor again, so the recorded margins and orientation calls
            // control every section.
            string path = Save(created => new WordFile(created, false, 1), word =>
            {
                // 1.0, 1.5, 2.0 and 2.5 cm become 567, 850, 1134 and 1417 twips after flooring.
                word.RecordPageMarginForPageNum(1.0, 1.5, 2.0, 2.5, false);
                word.InsertPara(J.Left, "portrait");
                // `SetPageOrientation` closes the current section with the recorded margins and
                // the given orientation.
                word.SetPageOrientation(false);
                word.InsertPara(J.Left, "landscape");
                word.SetPageOrientation(true);
                // Margins apply only when all four recorded are above zero; else all take the defaults.
                word.RecordPageMarginForPageNum(1.0, 1.0, 0.0, 1.0, false);
                word.InsertPara(J.Left, "numbered");
                // The section closed here falls back to the defaults, because the recorded left
                // margin was 0.
                word.StartOrStopPageNum(false, false, J.Center);
                word.InsertPara(J.Left, "last");
                // `SetPageMargin` writes the final body-level section, again with default margins.
                word.SetPageMargin(false);
            });
            Read(path, (main, body) =>
            {
                Assert.Equal(new[] { "11906x16838 567,850,1134,1417", "16838x11906 Landscape 567,850,1134,1417",
                    "11906x16838 1440,1440,1800,1800", "11906x16838 1440,1440,1800,1800" }, Sections(body).Select(Page));
                Assert.Same(body, Sections(body).Last().Parent);
            });
        }

        [Fact]
        public void OpenWordAddsAParagraphAndAPictureAndPdfPagesAreCounted()
        {
            string path = Save(word =>
            {
                word.InsertHeader("Header", J.Center, 21, Hint, false);
                word.InsertPara(J.Left, "Original");
                word.InsertImage(Files.NewPicture(60, 60, Color.Red), J.Left, false, 100, 1);
            });
            // A second instance is created and disposed first, because `OpenWord` is then used to
            // reopen the saved file.
            WordFile opened = new WordFile(Files.NewPath(".docx"));
            opened.DisposeWord();
            // `OpenWord` reports success with true and appends to the existing body instead of
            // replacing it.
            Assert.True(opened.OpenWord(path));
            opened.InsertPara(J.Left, "Added");
            opened.InsertImage(Files.NewPicture(90, 45, Color.Blue), J.Center, false, 100, 1);
            // The footer is added to the existing section, while the original header is kept.
            opened.InsertFooter("Added footer", J.Center, 18, Hint, false);
            opened.DisposeWord();
            Read(path, (main, body) =>
            {
                Assert.Equal("Original|Added", Texts(body));
                PicturesResolve(main, body, 2);
                // One image part for the original picture and one for the added one.
                Assert.Equal(2, main.ImageParts.Count());
                Assert.Single(main.HeaderParts);
                Assert.Equal("Added footer", Texts(Part<FooterPart>(main, body.GetFirstChild<SectionProperties>().GetFirstChild<FooterReference>()).Footer));
            });

            string pdf = Files.NewPath(".pdf");
            File.WriteAllText(pdf, ThreePages);
            // `GetPDFPageCount` still works on an instance after `DisposeWord`.
            Assert.Equal(3, opened.GetPDFPageCount(pdf));
        }

        /// <summary>A valid three-page PDF, its cross-reference offsets counted.</summary>
        private const string ThreePages = "%PDF-1.4\n1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n"
            + "2 0 obj <</Type/Pages/Kids[3 0 R 4 0 R 5 0 R]/Count 3/MediaBox[0 0 200 200]>> endobj\n"
            + "3 0 obj << /Type /Page /Parent 2 0 R >> endobj\n4 0 obj << /Type /Page /Parent 2 0 R >> endobj\n"
            + "5 0 obj << /Type /Page /Parent 2 0 R >> endobj\nxref\n0 6\n0000000000 65535 f \n0000000009 00000 n \n"
            + "0000000058 00000 n \n0000000143 00000 n \n0000000190 00000 n \n0000000237 00000 n \n"
            + "trailer << /Size 6 /Root 1 0 R >>\nstartxref\n284\n%%EOF\n";

        [Fact]
        public void PdfPageCountTakesTheLastPageTreeOrMinusOne()
        {
            // An instance is needed only to call `GetPDFPageCount`, so it is disposed straight
            // away.
            WordFile word = new WordFile(Files.NewPath(".docx"));
            word.DisposeWord();
            Func<string, int> count = text =>
            {
                string path = Files.NewPath(".pdf");
                File.WriteAllText(path, text);
                return word.GetPDFPageCount(path);
            };
            // An incremental update appends a newer page tree after the first.
            Assert.Equal(12, count(ThreePages + "9 0 obj\n<</Type/Pages/Kids[3 0 R]/Count 12>>\nendobj\n"));
            // The type may be written with a space, and the count may come before it.
            Assert.Equal(4, count("%PDF-1.4\n2 0 obj << /Type /Pages /Kids [3 0 R] /Count 4 >> endobj\n"));
            // The object after the page tree has a `/Count` but no `/Type/Pages`, so it is
            // ignored.
            Assert.Equal(5, count("%PDF-1.4\n2 0 obj <</Count 5/Type/Pages/Kids[3 0 R]>> endobj\n3 0 obj <</Count 9>> endobj\n"));
            // Text that is not a PDF, an empty file and a PNG picture all give -1.
            Assert.Equal(-1, count("PK not a pdf at all"));
            Assert.Equal(-1, count(""));
            Assert.Equal(-1, word.GetPDFPageCount(Files.NewPicture(10, 10, Color.Red)));
        }

        [Fact]
        public void UseOfficeMarksTheContentsForUpdate()
        {
            string path = Contents(word => word.InsertHeading1(J.Left, "Chapter"));
            // Deleting the settings part removes the update-on-open flag that `AddContents` wrote.
            using (WordprocessingDocument document = WordprocessingDocument.Open(path, true))
                document.MainDocumentPart.DeletePart(document.MainDocumentPart.DocumentSettingsPart);

            // `UseOffice.OpenWord` must restore the settings part with update-on-open set.
            new UseOffice().OpenWord(path);

            Read(path, (main, body) =>
            {
                Assert.True(main.DocumentSettingsPart.Settings.GetFirstChild<UpdateFieldsOnOpen>().Val.Value);
                // The contents still hold their single entry, so they were not rebuilt or
                // duplicated.
                Assert.Single(body.Descendants<Hyperlink>());
            });
        }
    }
}
