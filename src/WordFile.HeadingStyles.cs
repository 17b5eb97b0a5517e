/*
 * Adds heading styles for levels 3 to 6 to a Word styles part, with one method per level. Each
 * method takes the Styles element to fill, a font size and a bold flag. It builds a paragraph
 * style whose ID is the level digit and whose name is "heading N", links it to a character style
 * with ID "NChar", and appends both to styles1 in that order. The four methods differ only in
 * these level strings, so a layout change to one level usually has to be repeated in the other
 * three.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Office2010.Word;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DOC = DocumentFormat.OpenXml;


namespace ReportOpenXml
{
    public partial class WordFile
    {
        #region 第幾層標題

        /// <summary>
        /// Appends the level 3 pair: paragraph style "3" and its character style "3Char".
        /// intFontSize is written into the style's font size unchanged, and Word reads that value
        /// in half-points, so 24 gives 12-point headings and 28 gives 14-point ones.
        /// </summary>
        private void DefineHeading3(Styles styles1, int intFontSize, bool isBold)
        {
            try
            {
                Style style30 = new Style()
                {
                    Type = StyleValues.Paragraph,
                    StyleId = "3"
                };
                StyleName styleName30 = new StyleName() { Val = "heading 3" };
                style30.Append(styleName30);
                // Points to the character style appended at the end of this method, so the heading
                // look has a run-level counterpart when it is applied to only part of a paragraph.
                LinkedStyle linkedStyle20 = new LinkedStyle() { Val = "3Char" };
                style30.Append(linkedStyle20);
                // Priority 9 together with the primary-style flag below marks the style for
                // listing among the recommended styles in Word's gallery.
                UIPriority uIPriority30 = new UIPriority() { Val = 9 };
                style30.Append(uIPriority30);
                PrimaryStyle primaryStyle30 = new PrimaryStyle();
                style30.Append(primaryStyle30);

                // Bold is appended before FontSize because the run-properties schema puts the bold
                // element ahead of the size element, and stricter readers can reject the other
                // order.
                StyleRunProperties styleRunProperties31 = new StyleRunProperties();
                FontSize fontSize35 = new FontSize() { Val = intFontSize.ToString() };
                // When isBold is false no Bold element is written at all, so boldness comes from
                // the document defaults.
                if (isBold)
                {
                    Bold bold11 = new Bold();
                    styleRunProperties31.Append(bold11);
                }
                styleRunProperties31.Append(fontSize35);
                style30.Append(styleRunProperties31);

                // Nothing checks whether a style with ID "3" already exists, so calling this twice
                // on the same Styles element appends duplicate definitions.
                styles1.Append(style30);

                // 標題格式
                Style style31 = new Style()
                {
                    Type = StyleValues.Character,
                    StyleId = "3Char",
                    CustomStyle = true
                };
                // The linked character style carries no properties of its own, so runs that use it
                // get no formatting from it.
                styles1.Append(style31);
            }
            catch (Exception ex)
            {
                // Any failure, such as a null styles1 reaching the Append call, is rethrown to the
                // caller.
                throw ex;
            }
        }

        /// <summary>
        /// Built the same way as level 3, but with ID "4", name "heading 4" and linked style
        /// "4Char". For example, intFontSize 26 with isBold true gives 13-point bold headings.
        /// </summary>
        private void DefineHeading4(Styles styles1, int intFontSize, bool isBold)
        {
            try
            {
                Style style30 = new Style()
                {
                    Type = StyleValues.Paragraph,
                    StyleId = "4"
                };
                StyleName styleName30 = new StyleName() { Val = "heading 4" };
                style30.Append(styleName30);
                LinkedStyle linkedStyle20 = new LinkedStyle() { Val = "4Char" };
                style30.Append(linkedStyle20);
                UIPriority uIPriority30 = new UIPriority() { Val = 9 };
                style30.Append(uIPriority30);
                PrimaryStyle primaryStyle30 = new PrimaryStyle();
                style30.Append(primaryStyle30);

                StyleRunProperties styleRunProperties31 = new StyleRunProperties();
                FontSize fontSize35 = new FontSize() { Val = intFontSize.ToString() };
                if (isBold)
                {
                    Bold bold11 = new Bold();
                    styleRunProperties31.Append(bold11);
                }
                styleRunProperties31.Append(fontSize35);
                style30.Append(styleRunProperties31);

                styles1.Append(style30);

                // 標題格式
                Style style31 = new Style()
                {
                    Type = StyleValues.Character,
                    StyleId = "4Char",
                    CustomStyle = true
                };
                // Appended after the paragraph style, so each character style follows its
                // paragraph style in the styles part.
                styles1.Append(style31);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Level 5 version, using ID "5", name "heading 5" and linked style "5Char". The arguments
        /// behave exactly as in the level 3 method.
        /// </summary>
        private void DefineHeading5(Styles styles1, int intFontSize, bool isBold)
        {
            try
            {
                Style style30 = new Style()
                {
                    Type = StyleValues.Paragraph,
                    StyleId = "5"
                };
                StyleName styleName30 = new StyleName() { Val = "heading 5" };
                style30.Append(styleName30);
                LinkedStyle linkedStyle20 = new LinkedStyle() { Val = "5Char" };
                style30.Append(linkedStyle20);
                UIPriority uIPriority30 = new UIPriority() { Val = 9 };
                style30.Append(uIPriority30);
                PrimaryStyle primaryStyle30 = new PrimaryStyle();
                style30.Append(primaryStyle30);

                StyleRunProperties styleRunProperties31 = new StyleRunProperties();
                // An odd value such as 21 is kept as it is and shows as 10.5 points.
                FontSize fontSize35 = new FontSize() { Val = intFontSize.ToString() };
                if (isBold)
                {
                    Bold bold11 = new Bold();
                    styleRunProperties31.Append(bold11);
                }
                styleRunProperties31.Append(fontSize35);
                style30.Append(styleRunProperties31);

                styles1.Append(style30);

                // 標題格式
                Style style31 = new Style()
                {
                    Type = StyleValues.Character,
                    StyleId = "5Char",
                    CustomStyle = true
                };
                styles1.Append(style31);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Level 6 version, using ID "6", name "heading 6" and linked style "6Char".
        /// </summary>
        private void DefineHeading6(Styles styles1, int intFontSize, bool isBold)
        {
            try
            {
                Style style30 = new Style()
                {
                    Type = StyleValues.Paragraph,
                    StyleId = "6"
                };
                StyleName styleName30 = new StyleName() { Val = "heading 6" };
                style30.Append(styleName30);
                LinkedStyle linkedStyle20 = new LinkedStyle() { Val = "6Char" };
                style30.Append(linkedStyle20);
                UIPriority uIPriority30 = new UIPriority() { Val = 9 };
                style30.Append(uIPriority30);
                PrimaryStyle primaryStyle30 = new PrimaryStyle();
                style30.Append(primaryStyle30);

                StyleRunProperties styleRunProperties31 = new StyleRunProperties();
                FontSize fontSize35 = new FontSize() { Val = intFontSize.ToString() };
                if (isBold)
                {
                    Bold bold11 = new Bold();
                    styleRunProperties31.Append(bold11);
                }
                styleRunProperties31.Append(fontSize35);
                style30.Append(styleRunProperties31);

                styles1.Append(style30);

                // 標題格式
                Style style31 = new Style()
                {
                    Type = StyleValues.Character,
                    StyleId = "6Char",
                    CustomStyle = true
                };
                styles1.Append(style31);
            }
            catch (Exception ex)
            {
                // The exception is passed on rather than handled, so if the first append already
                // ran, its paragraph style stays in styles1 without its linked character style.
                throw ex;
            }
        }
        
        #endregion
    }
}
