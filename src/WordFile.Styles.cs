/*
 * Builds the style definitions part of a generated Word document. SetStyle adds a new
 * StyleDefinitionsPart under mainPart and fills one Styles element by calling the heading builders
 * for levels 1 to 6, each with its own font size and bold flag. It then adds the contents styles
 * and a plain body-text style, and assigns the collection to the part. Each heading builder
 * appends a paragraph style whose ID is the level digit and whose name is the built-in "heading N"
 * name, followed by an empty linked character style "NChar". The single-argument builders
 * hard-code size and weight instead of taking them as arguments.
 */
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;

using DocumentFormat.OpenXml;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using WP = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using ReportOpenXml;

namespace ReportOpenXml
{
    // 仿照宏生成的WORD文件，修改了很多小错误
    public partial class WordFile
    {

        #region 定义样式
        // 定义2级标题，用于大分析项目标题
        private void DefineHeading2(DocumentFormat.OpenXml.Wordprocessing.Styles styles1)
        {
            // Fixed-format variant of level 2: bold, 16 pt. Any exception is rethrown to the
            // caller, so a failure leaves styles1 holding whatever was appended before it.
            try
            {
                // Paragraphs refer to the style by its StyleId "2". The name "heading 2" is the
                // built-in name Word uses to treat paragraphs as level-2 headings, for example in
                // the outline and the table of contents.
                Style style13 = new Style() { Type = StyleValues.Paragraph, StyleId = "2" };
                StyleName styleName11 = new StyleName() { Val = "heading 2" };

                style13.Append(styleName11);
                // Points to the character style "2Char" appended at the end of this method; both
                // sides use the same ID, so the link resolves.
                LinkedStyle linkedStyle8 = new LinkedStyle() { Val = "2Char" };

                style13.Append(linkedStyle8);
                // Children are appended in the order the schema expects inside a style: name,
                // link, uiPriority, qFormat (PrimaryStyle), then run properties. A reordered style
                // may not validate.
                UIPriority uIPriority10 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle8 = new PrimaryStyle();

                style13.Append(uIPriority10);
                style13.Append(primaryStyle8);

                StyleRunProperties styleRunProperties13 = new StyleRunProperties();
                // Bold is appended before FontSize because b precedes sz in the run-properties
                // sequence. Sizes are in half-points, so "32" is 16 pt.
                Bold bold18 = new Bold();
                FontSize fontSize14 = new FontSize() { Val = "32" };

                styleRunProperties13.Append(bold18);
                styleRunProperties13.Append(fontSize14);

                style13.Append(styleRunProperties13);

                styles1.Append(style13);

                // This character style has no name or formatting; it exists only so the link from
                // style "2" has a target.
                Style style14 = new Style() { Type = StyleValues.Character, StyleId = "2Char", CustomStyle = true };

                styles1.Append(style14);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        // 定义3级标题，用于小分析项目标题
        private void DefineHeading3(DocumentFormat.OpenXml.Wordprocessing.Styles styles1)
        {
            try
            {
                // Level 3 matches level 2 except that it has no Bold element: the same 32
                // half-points (16 pt), not bold.
                Style style15 = new Style() { Type = StyleValues.Paragraph, StyleId = "3" };
                StyleName styleName12 = new StyleName() { Val = "heading 3" };

                style15.Append(styleName12);
                LinkedStyle linkedStyle9 = new LinkedStyle() { Val = "3Char" };

                style15.Append(linkedStyle9);
                UIPriority uIPriority11 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle9 = new PrimaryStyle();

                style15.Append(uIPriority11);
                style15.Append(primaryStyle9);

                StyleRunProperties styleRunProperties14 = new StyleRunProperties();
                FontSize fontSize15 = new FontSize() { Val = "32" };

                styleRunProperties14.Append(fontSize15);

                style15.Append(styleRunProperties14);

                styles1.Append(style15);

                Style style16 = new Style() { Type = StyleValues.Character, StyleId = "3Char", CustomStyle = true };

                styles1.Append(style16);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        // 定义4级标题，用于小分析项目子目录标题
        private void DefineHeading4(DocumentFormat.OpenXml.Wordprocessing.Styles styles1)
        {
            try
            {
                // Level 4 is bold at "28" half-points, which is 14 pt.
                Style style17 = new Style() { Type = StyleValues.Paragraph, StyleId = "4" };
                StyleName styleName13 = new StyleName() { Val = "heading 4" };

                style17.Append(styleName13);
                LinkedStyle linkedStyle10 = new LinkedStyle() { Val = "4Char" };

                style17.Append(linkedStyle10);
                UIPriority uIPriority12 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle10 = new PrimaryStyle();

                style17.Append(uIPriority12);
                style17.Append(primaryStyle10);

                StyleRunProperties styleRunProperties15 = new StyleRunProperties();
                Bold bold19 = new Bold();
                FontSize fontSize16 = new FontSize() { Val = "28" };

                styleRunProperties15.Append(bold19);
                styleRunProperties15.Append(fontSize16);

                style17.Append(styleRunProperties15);

                styles1.Append(style17);

                Style style18 = new Style() { Type = StyleValues.Character, StyleId = "4Char", CustomStyle = true };

                styles1.Append(style18);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        // 定义5级标题，用于小分析项目子目录标题
        private void DefineHeading5(DocumentFormat.OpenXml.Wordprocessing.Styles styles1)
        {
            try
            {
                // Built exactly like level 4 (bold, 14 pt), differing only in the IDs "5" and
                // "5Char". The local names repeat those of level 4 because each method has its own
                // scope.
                Style style17 = new Style() { Type = StyleValues.Paragraph, StyleId = "5" };
                StyleName styleName13 = new StyleName() { Val = "heading 5" };

                style17.Append(styleName13);
                LinkedStyle linkedStyle10 = new LinkedStyle() { Val = "5Char" };

                style17.Append(linkedStyle10);
                UIPriority uIPriority12 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle10 = new PrimaryStyle();

                style17.Append(uIPriority12);
                style17.Append(primaryStyle10);

                StyleRunProperties styleRunProperties15 = new StyleRunProperties();
                Bold bold19 = new Bold();
                FontSize fontSize16 = new FontSize() { Val = "28" };

                styleRunProperties15.Append(bold19);
                styleRunProperties15.Append(fontSize16);

                style17.Append(styleRunProperties15);

                styles1.Append(style17);

                Style style18 = new Style() { Type = StyleValues.Character, StyleId = "5Char", CustomStyle = true };

                styles1.Append(style18);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        // 定义6级标题，用于小分析项目子目录标题
        private void DefineHeading6(DocumentFormat.OpenXml.Wordprocessing.Styles styles1)
        {
            try
            {
                // Level 6 is bold at "24" half-points, which is 12 pt, the smallest heading size
                // among the fixed builders.
                Style style17 = new Style() { Type = StyleValues.Paragraph, StyleId = "6" };
                StyleName styleName13 = new StyleName() { Val = "heading 6" };

                style17.Append(styleName13);
                LinkedStyle linkedStyle10 = new LinkedStyle() { Val = "6Char" };

                style17.Append(linkedStyle10);
                UIPriority uIPriority12 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle10 = new PrimaryStyle();

                style17.Append(uIPriority12);
                style17.Append(primaryStyle10);

                StyleRunProperties styleRunProperties15 = new StyleRunProperties();
                Bold bold19 = new Bold();
                FontSize fontSize16 = new FontSize() { Val = "24" };

                styleRunProperties15.Append(bold19);
                styleRunProperties15.Append(fontSize16);

                style17.Append(styleRunProperties15);

                styles1.Append(style17);

                Style style18 = new Style() { Type = StyleValues.Character, StyleId = "6Char", CustomStyle = true };

                styles1.Append(style18);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// Sizes are in half-points and are passed through unchanged, so fontSize1 = 44 gives a 22
        /// pt level-1 heading. Each level gets its own size and bold flag.
        /// </summary>
        private void SetStyle(int fontSize1,int fontSize2,int fontSize3,int fontSize4,int fontSize5 ,int fontSize6,bool isBold1, bool isBold2, bool isBold3, bool isBold4, bool isBold5, bool isBold6)
        {
            // CreateRid supplies the relationship ID under which the new part is attached to
            // mainPart. The part is kept in styleDefinitionsPart1 for later use.
            string strID = CreateRid();
            styleDefinitionsPart1 = mainPart.AddNewPart<StyleDefinitionsPart>(strID);

            DocumentFormat.OpenXml.Wordprocessing.Styles styles1 = new DocumentFormat.OpenXml.Wordprocessing.Styles();
            // Every builder appends to the same styles1, so the output lists headings 1 to 6 in
            // level order, then the contents styles, then the body-text style.
            DefineHeading1(styles1,fontSize1,isBold1);
            DefineHeading2(styles1, fontSize2, isBold2);
            DefineHeading3(styles1, fontSize3, isBold3);
            DefineHeading4(styles1, fontSize4, isBold4);
            DefineHeading5(styles1, fontSize5, isBold5);
            DefineHeading6(styles1, fontSize6, isBold6);
            SetContentsStyle(styles1);
            // The "Report Text" paragraph style with ID "a4" carries no properties, so it takes
            // the document defaults. Body paragraphs can reference it by "a4".
            styles1.Append(new Style(new StyleName() { Val = "Report Text" }) { Type = StyleValues.Paragraph, StyleId = "a4" });

            // Assigning Styles makes styles1 the root element of the new style part.
            styleDefinitionsPart1.Styles = styles1;

        }

        // 定义1级标题，用于大分析项目标题
        private void DefineHeading1(DocumentFormat.OpenXml.Wordprocessing.Styles styles1,int intFontSize ,bool isBold)
        {
            // Unlike the level 2 to 6 builders, this one has no try/catch, so any exception
            // reaches the caller directly.
            Style style12 = new Style() { Type = StyleValues.Paragraph, StyleId = "1" };
            StyleName styleName10 = new StyleName() { Val = "heading 1" };

            style12.Append(styleName10);
            LinkedStyle linkedStyle7 = new LinkedStyle() { Val = "1Char" };

            style12.Append(linkedStyle7);
            UIPriority uIPriority9 = new UIPriority() { Val = 9 };
            PrimaryStyle primaryStyle7 = new PrimaryStyle();

            style12.Append(uIPriority9);
            style12.Append(primaryStyle7);

            StyleRunProperties styleRunProperties12 = new StyleRunProperties();

            // There is no range check; for example, 30 becomes "30", which renders as 15 pt.
            FontSize fontSize13 = new FontSize() { Val = intFontSize.ToString() };
            // Bold is added only when isBold is true, and it goes before FontSize so that b stays
            // ahead of sz. When isBold is false, the style has no Bold element, and heading text
            // is bold only if a run sets it.
            if (isBold)
            {
                Bold bold17 = new Bold();
                styleRunProperties12.Append(bold17);
            }


            styleRunProperties12.Append(fontSize13);

            style12.Append(styleRunProperties12);

            styles1.Append(style12);

            // Empty target for the link to "1Char" declared above, with no name or formatting of
            // its own.
            Style style13 = new Style() { Type = StyleValues.Character, StyleId = "1Char", CustomStyle = true };

            styles1.Append(style13);
        }

        // 定义2级标题，可指定字号和是否加粗
        private void DefineHeading2(DocumentFormat.OpenXml.Wordprocessing.Styles styles1, int intFontSize, bool isBold)
        {
            try
            {
                // Builds the same style as the fixed level-2 builder, but size and weight come
                // from the arguments; SetStyle calls this overload. Using both overloads on one
                // styles1 would append two styles with ID "2".
                Style style13 = new Style() { Type = StyleValues.Paragraph, StyleId = "2" };
                StyleName styleName11 = new StyleName() { Val = "heading 2" };

                style13.Append(styleName11);
                LinkedStyle linkedStyle8 = new LinkedStyle() { Val = "2Char" };

                style13.Append(linkedStyle8);
                UIPriority uIPriority10 = new UIPriority() { Val = 9 };
                PrimaryStyle primaryStyle8 = new PrimaryStyle();

                style13.Append(uIPriority10);
                style13.Append(primaryStyle8);

                StyleRunProperties styleRunProperties13 = new StyleRunProperties();

                FontSize fontSize14 = new FontSize() { Val = intFontSize.ToString() };
                // With isBold true and intFontSize 32, this produces the same run properties as
                // the fixed variant, Bold then "32".
                if (isBold)
                {
                    Bold bold18 = new Bold();
                    styleRunProperties13.Append(bold18);
                }

                styleRunProperties13.Append(fontSize14);

                style13.Append(styleRunProperties13);

                styles1.Append(style13);

                Style style14 = new Style() { Type = StyleValues.Character, StyleId = "2Char", CustomStyle = true };

                styles1.Append(style14);
            }
            catch (Exception ee)
            {
                // The exception is passed back to the caller, so SetStyle never assigns a partly
                // built style set when this throws.
                throw ee;
            }
        }
        #endregion

    }
}
