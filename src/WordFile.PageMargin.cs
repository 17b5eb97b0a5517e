/*
 * Reads a PDF's page count by scanning its raw bytes, and builds the section properties that set
 * page size and margins. RecordPageMarginForPageNum converts centimetres to twips and stores them
 * in margin fields. SetPageMargin reads those fields later, so custom margins must be recorded
 * before it is called. Otherwise default margins are used.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.IO;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        public static int titleNum = 988888;//如果有标题，这里就传标题数量
        public static string fontName = "微软雅黑";
        public static string fontSize = "21";

        public static string titleFontSize = "24";
        /// <summary>
        /// 一次读取PDF文件，获取其页数
        /// </summary>
        public int GetPDFPageCount(string path)
        {
            // This read is outside the try block, so a missing or unreadable file throws to the
            // caller instead of returning -1.
            Byte[] buffer = File.ReadAllBytes(path);
            int length = buffer.Length;
            if (buffer == null || buffer.Length == 0) return -1;
            try
            {
                int index = 0;
                // Math.Max keeps whichever spelling was found later in the file. A result of -1
                // means neither spelling was found.
                int pagesIndex = BytesLastIndexOf(buffer, length, "/Type/Pages");
                // Writers may also put a space between the key and the name.
                pagesIndex = Math.Max(pagesIndex, BytesLastIndexOf(buffer, length, "/Type /Pages"));
                if (pagesIndex == -1) return -1;
                // /Count may stand before /Type in the same dictionary, so the scan starts at the
                // dictionary's "<<".
                index = BytesLastIndexOf(buffer, pagesIndex, "<<");
                if (index == -1) index = pagesIndex;

                string text = null;
                // Stopping 10 bytes before the end keeps the index+5 reads inside the buffer.
                while (index < length - 10)
                {
                    if (buffer[index] == '/' && buffer[index + 1] == 'C' && buffer[index + 2] == 'o' && buffer[index + 3] == 'u' &&
                    buffer[index + 4] == 'n' && buffer[index + 5] == 't')
                    {
                        // The value runs up to the next '/' or '>'. For "/Count 12/Kids" the
                        // captured text is "/Count 12".
                        int valueEnd = index + 3;
                        while (buffer[valueEnd] != '/' && buffer[valueEnd] != '>') valueEnd++;
                        text = System.Text.Encoding.Default.GetString(buffer, index, valueEnd - index);
                        break;
                    }
                    index++;
                }
                if (text == null) return -1;
                int countIndex = text.IndexOf("Count");

                // The captured text always begins with "/Count", so countIndex is 1 whenever the loop
                // matched.
                if (countIndex > 0)
                {
                    // Tracing "/Count 12": the text after "Count" trims to "12". The backward scan
                    // finds the last digit at index 1, and "12" is parsed to 12.
                    text = text.Substring(countIndex + 5).Trim();
                    index = text.Length - 1;
                    while (index >= 0)
                    {
                        if (text[index] >= '0' && text[index] <= '9')
                        {
                            return int.Parse(text.Substring(0, index + 1));
                        }
                        index--;
                    }
                }
                return -1;
            }
            catch (Exception)
            {
                // A parse failure gives -1, the same as a missing /Count.
                return -1;
            }
        }
        public void SetPageMargin(bool pageHorizontal)
        {
            SectionProperties sectionProperties = new SectionProperties();
            PageSize pageSize;
            if (pageHorizontal)
            {
                // 11906 × 16838 twips is A4 (210 × 297 mm). Landscape swaps the two values and
                // also sets Orient.
                pageSize = new PageSize { Width = (UInt32Value)16838U, Height = (UInt32Value)11906U, Orient = PageOrientationValues.Landscape };
            }
            else
            {
                pageSize = new PageSize { Width = (UInt32Value)11906U, Height = (UInt32Value)16838U };
            }
            PageMargin pageMargin;
            // Recorded margins are used only when all four are positive. Otherwise defaults of
            // 1440 twips (one inch) top and bottom and 1800 twips left and right apply.
            if (marginTop > 0 && marginBottom > 0 && marginLeft > 0 && marginRight > 0)
            {
                pageMargin = new PageMargin { Top = marginTop, Right = marginRight, Bottom = marginBottom, Left = marginLeft, Header = (UInt32Value)851U, Footer = (UInt32Value)992U, Gutter = (UInt32Value)0U };
            }
            else
            {
                pageMargin = new PageMargin { Top = 1440, Right = (UInt32Value)1800U, Bottom = 1440, Left = (UInt32Value)1800U };
            }
            sectionProperties.Append(pageSize);
            sectionProperties.Append(pageMargin);
            // Word expects the final section properties to be the body's last child, so this runs
            // after the content has been added.
            body.Append(sectionProperties);
        }
        public void RecordPageMarginForPageNum(double topMargin, double bottomMargin, double leftMargin, double rightMargin, bool pageHorizontal)
        {
            // 567 twips make about one centimetre, so 2.5 cm gives floor(1417.5) = 1417. A margin
            // of 0 makes SetPageMargin fall back to its defaults.
            marginTop = (int)Math.Floor(topMargin * 567);
            marginBottom = (int)Math.Floor(bottomMargin * 567);
            marginLeft = (uint)Math.Floor(leftMargin * 567);
            marginRight = (uint)Math.Floor(rightMargin * 567);
        }
        private void DisposeMemory()
        {
            // WaitForPendingFinalizers blocks until the finalizers of objects freed by the
            // collection have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
