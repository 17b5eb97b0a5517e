/*
 * Adds four paragraph styles for a table of contents to a document's styles part: a heading style
 * with id "TOC" and entry styles with ids "10", "20" and "30" for levels one to three.
 * SetContentsStyle builds each Style as a tree of OpenXML elements. It fills the paragraph and run
 * property containers, attaches them to their style, and finally appends all four styles to the
 * Styles element it is given. The caller supplies that Styles element and saves it; this method
 * only adds children and neither reads nor replaces existing styles.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;


namespace ReportOpenXml
{
    public partial class WordFile
    {
        #region
        /// <summary>
        /// 对应的Main Document Part 的 Styles
        /// </summary>
        /// <param name="styles1"></param>
        private void SetContentsStyle(Styles styles1)
        {
            // Heading style for the table of contents. It inherits from the style with id "1", so
            // only the properties set below override that style. Paragraphs typed after it take
            // style "a".
            Style style7 = new Style() { Type = StyleValues.Paragraph, StyleId = "TOC" };
            StyleName styleName8 = new StyleName() { Val = "TOC Heading" };
            BasedOn basedOn8 = new BasedOn() { Val = "1" };
            NextParagraphStyle nextParagraphStyle8 = new NextParagraphStyle() { Val = "a" };
            UIPriority uIPriority8 = new UIPriority() { Val = 39 };
            // SemiHidden together with UnhideWhenUsed keeps the style out of the style gallery
            // until a paragraph in the document uses it.
            SemiHidden semiHidden8 = new SemiHidden();
            UnhideWhenUsed unhideWhenUsed8 = new UnhideWhenUsed();
            PrimaryStyle primaryStyle8 = new PrimaryStyle();
            Rsid rsid8 = new Rsid() { Val = "006F70BC" };

            StyleParagraphProperties styleParagraphProperties8 = new StyleParagraphProperties();
            KeepNext keepNext13 = new KeepNext();
            KeepLines keepLines2 = new KeepLines();
            // Spacing values are in twentieths of a point, so Before 480 gives 24pt above the
            // heading. With the Auto rule, Line counts 240ths of a line, so 276 gives 1.15 line
            // spacing.
            SpacingBetweenLines spacingBetweenLines2 = new SpacingBetweenLines() { Before = "480", Line = "276", LineRule = LineSpacingRuleValues.Auto };
            // Outline level 9 is the body-text level in WordprocessingML. It overrides any heading
            // level inherited from style "1", so these paragraphs are not treated as outline
            // headings.
            OutlineLevel outlineLevel2 = new OutlineLevel() { Val = 9 };

            // Children of the paragraph properties must follow the schema sequence. The order
            // keepNext, keepLines, spacing, outlineLvl matches it, and reordering these appends
            // can make Word refuse the file.
            styleParagraphProperties8.Append(keepNext13);
            styleParagraphProperties8.Append(keepLines2);
            styleParagraphProperties8.Append(spacingBetweenLines2);
            styleParagraphProperties8.Append(outlineLevel2);

            StyleRunProperties styleRunProperties8 = new StyleRunProperties();
            RunFonts runFonts8 = new RunFonts() { AsciiTheme = ThemeFontValues.MajorHighAnsi, HighAnsiTheme = ThemeFontValues.MajorHighAnsi, EastAsiaTheme = ThemeFontValues.MajorEastAsia, ComplexScriptTheme = ThemeFontValues.MajorBidi };
            BoldComplexScript boldComplexScript2 = new BoldComplexScript();
            // When the theme is available, Accent1 darkened by shade BF is used: 0xBF is 191 of
            // 255, about 75% brightness. The RGB value 365F91 is the fallback when the theme is
            // not available.
            Color color2 = new Color() { Val = "365F91", ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" };
            // A kerning threshold of 0 turns off font kerning for this style.
            Kern kern7 = new Kern() { Val = (UInt32Value)0U };
            // Sizes are in half-points, so 28 gives 14pt. The size is set for both regular and
            // complex-script text.
            FontSize fontSize18 = new FontSize() { Val = "28" };
            FontSizeComplexScript fontSizeComplexScript18 = new FontSizeComplexScript() { Val = "28" };

            styleRunProperties8.Append(runFonts8);
            styleRunProperties8.Append(boldComplexScript2);
            styleRunProperties8.Append(color2);
            styleRunProperties8.Append(kern7);
            styleRunProperties8.Append(fontSize18);
            styleRunProperties8.Append(fontSizeComplexScript18);

            // Children are appended in the w:style schema order: name, basedOn, next,
            // autoRedefine, uiPriority, semiHidden, unhideWhenUsed, qFormat, rsid, pPr, rPr. Keep
            // that order when adding elements.
            style7.Append(styleName8);
            style7.Append(basedOn8);
            style7.Append(nextParagraphStyle8);
            style7.Append(uIPriority8);
            style7.Append(semiHidden8);
            style7.Append(unhideWhenUsed8);
            style7.Append(primaryStyle8);
            style7.Append(rsid8);
            style7.Append(styleParagraphProperties8);
            style7.Append(styleRunProperties8);

            // Second-level entry style, named "toc 2" and based on "a". AutoRedefine lets Word
            // update the style from direct formatting that is applied to a paragraph using it.
            Style style8 = new Style() { Type = StyleValues.Paragraph, StyleId = "20" };
            StyleName styleName9 = new StyleName() { Val = "toc 2" };
            BasedOn basedOn9 = new BasedOn() { Val = "a" };
            NextParagraphStyle nextParagraphStyle9 = new NextParagraphStyle() { Val = "a" };
            AutoRedefine autoRedefine2 = new AutoRedefine();
            UIPriority uIPriority9 = new UIPriority() { Val = 39 };
            UnhideWhenUsed unhideWhenUsed9 = new UnhideWhenUsed();
            PrimaryStyle primaryStyle9 = new PrimaryStyle();
            Rsid rsid9 = new Rsid() { Val = "006F70BC" };

            StyleParagraphProperties styleParagraphProperties9 = new StyleParagraphProperties();
            WidowControl widowControl8 = new WidowControl();
            // After 100 leaves 5pt below each entry. Line spacing is the same 1.15 lines as the
            // heading.
            SpacingBetweenLines spacingBetweenLines3 = new SpacingBetweenLines() { After = "100", Line = "276", LineRule = LineSpacingRuleValues.Auto };
            // Left 220 twips is an 11pt indent. Level one has no indent and level three uses 440,
            // so each level steps in by 11pt.
            Indentation indentation2 = new Indentation() { Left = "220" };
            Justification justification8 = new Justification() { Val = JustificationValues.Left };

            styleParagraphProperties9.Append(widowControl8);
            styleParagraphProperties9.Append(spacingBetweenLines3);
            styleParagraphProperties9.Append(indentation2);
            styleParagraphProperties9.Append(justification8);

            StyleRunProperties styleRunProperties9 = new StyleRunProperties();
            Kern kern8 = new Kern() { Val = (UInt32Value)0U };
            // 22 half-points is 11pt. No RunFonts element is set here, so the font comes from base
            // style "a".
            FontSize fontSize19 = new FontSize() { Val = "22" };

            styleRunProperties9.Append(kern8);
            styleRunProperties9.Append(fontSize19);

            style8.Append(styleName9);
            style8.Append(basedOn9);
            style8.Append(nextParagraphStyle9);
            style8.Append(autoRedefine2);
            style8.Append(uIPriority9);
            style8.Append(unhideWhenUsed9);
            style8.Append(primaryStyle9);
            style8.Append(rsid9);
            style8.Append(styleParagraphProperties9);
            style8.Append(styleRunProperties9);

            // First-level entry style, named "toc 1". It matches toc 2 except that it has no
            // Indentation, so its entries start at the paragraph's left margin.
            Style style9 = new Style() { Type = StyleValues.Paragraph, StyleId = "10" };
            StyleName styleName10 = new StyleName() { Val = "toc 1" };
            BasedOn basedOn10 = new BasedOn() { Val = "a" };
            NextParagraphStyle nextParagraphStyle10 = new NextParagraphStyle() { Val = "a" };
            AutoRedefine autoRedefine3 = new AutoRedefine();
            UIPriority uIPriority10 = new UIPriority() { Val = 39 };
            UnhideWhenUsed unhideWhenUsed10 = new UnhideWhenUsed();
            PrimaryStyle primaryStyle10 = new PrimaryStyle();
            Rsid rsid10 = new Rsid() { Val = "006F70BC" };

            StyleParagraphProperties styleParagraphProperties10 = new StyleParagraphProperties();
            WidowControl widowControl9 = new WidowControl();
            SpacingBetweenLines spacingBetweenLines4 = new SpacingBetweenLines() { After = "100", Line = "276", LineRule = LineSpacingRuleValues.Auto };
            Justification justification9 = new Justification() { Val = JustificationValues.Left };

            styleParagraphProperties10.Append(widowControl9);
            styleParagraphProperties10.Append(spacingBetweenLines4);
            styleParagraphProperties10.Append(justification9);

            StyleRunProperties styleRunProperties10 = new StyleRunProperties();
            Kern kern9 = new Kern() { Val = (UInt32Value)0U };
            FontSize fontSize20 = new FontSize() { Val = "22" };

            styleRunProperties10.Append(kern9);
            styleRunProperties10.Append(fontSize20);

            style9.Append(styleName10);
            style9.Append(basedOn10);
            style9.Append(nextParagraphStyle10);
            style9.Append(autoRedefine3);
            style9.Append(uIPriority10);
            style9.Append(unhideWhenUsed10);
            style9.Append(primaryStyle10);
            style9.Append(rsid10);
            style9.Append(styleParagraphProperties10);
            style9.Append(styleRunProperties10);

            // Third-level entry style, named "toc 3", built the same way with a 440-twip indent.
            Style style10 = new Style() { Type = StyleValues.Paragraph, StyleId = "30" };
            StyleName styleName11 = new StyleName() { Val = "toc 3" };
            BasedOn basedOn11 = new BasedOn() { Val = "a" };
            NextParagraphStyle nextParagraphStyle11 = new NextParagraphStyle() { Val = "a" };
            AutoRedefine autoRedefine4 = new AutoRedefine();
            UIPriority uIPriority11 = new UIPriority() { Val = 39 };
            UnhideWhenUsed unhideWhenUsed11 = new UnhideWhenUsed();
            PrimaryStyle primaryStyle11 = new PrimaryStyle();
            Rsid rsid11 = new Rsid() { Val = "006F70BC" };

            StyleParagraphProperties styleParagraphProperties11 = new StyleParagraphProperties();
            WidowControl widowControl10 = new WidowControl();
            SpacingBetweenLines spacingBetweenLines5 = new SpacingBetweenLines() { After = "100", Line = "276", LineRule = LineSpacingRuleValues.Auto };
            Indentation indentation3 = new Indentation() { Left = "440" };
            Justification justification10 = new Justification() { Val = JustificationValues.Left };

            styleParagraphProperties11.Append(widowControl10);
            styleParagraphProperties11.Append(spacingBetweenLines5);
            styleParagraphProperties11.Append(indentation3);
            styleParagraphProperties11.Append(justification10);

            StyleRunProperties styleRunProperties11 = new StyleRunProperties();
            Kern kern10 = new Kern() { Val = (UInt32Value)0U };
            FontSize fontSize21 = new FontSize() { Val = "22" };

            styleRunProperties11.Append(kern10);
            styleRunProperties11.Append(fontSize21);

            style10.Append(styleName11);
            style10.Append(basedOn11);
            style10.Append(nextParagraphStyle11);
            style10.Append(autoRedefine4);
            style10.Append(uIPriority11);
            style10.Append(unhideWhenUsed11);
            style10.Append(primaryStyle11);
            style10.Append(rsid11);
            style10.Append(styleParagraphProperties11);
            style10.Append(styleRunProperties11);

            // Styles are appended in the order TOC, 20, 10, 30. Nothing checks for existing ids,
            // so calling this twice on the same Styles element adds a second copy of each id.
            styles1.Append(style7);
            styles1.Append(style8);
            styles1.Append(style9);
            styles1.Append(style10);
        }
        #endregion
    }
}
