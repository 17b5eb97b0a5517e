/*
 * Inserts one picture into the document body, optionally with lines of text laid over it, all in a
 * single new paragraph. The image is first measured to get its size in EMUs. It is then either
 * recompressed through getThumImage or re-encoded as PNG, passed through a temporary file and fed
 * into a new ImagePart whose relationship id comes from CreateRid. The paragraph then receives one
 * absolutely positioned VML text box per text line, each placed further down by rowHeight, and
 * finally an inline DrawingML picture that points at that ImagePart. It uses the class's mainPart,
 * body and imageIndex, and advances imageIndex for the next picture.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using System.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using D = DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        #region 插入图片
        /*
         * 
justification  对齐方式
isCompress 是否压缩
quality 压缩质量（1~100）
multiple 压缩倍数
text  水印文字
rowHeight 文字行高
intFontSize 文字大小
isBold 是否加租
fontColor  文字颜色
textMarginTop 文字起始位置
textWidth  文字框宽度
textHeight 文字框高度
isIgnorePageMerge 是否忽略页边距（忽略后文字不居中，取决于对齐方式）
         * 
         */
        public void InsertImage(string imagePath, JustificationValues justification, bool isCompress, long quality, int multiple
            , string[] text, int rowHeight, int intFontSize, bool isBold, System.Drawing.Color fontColor, int textMarginTop, double textWidth, double textHeight, bool isIgnorePageMerge)
        {
            try
            {
                // rId serves both as the relationship id of the new ImagePart and as the Blip
                // Embed value, so the picture points at this part. It is also part of the drawing
                // name.
                string rId = CreateRid();
                // The image is opened here only to read its pixel size, and it is disposed at once
                // so the file is not held while it is loaded again below.
                System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath);//加载Image图片
                // One pixel is 9525 EMUs at 96 DPI (914400 EMUs per inch), so an 800 x 600 image
                // gives 7,620,000 x 5,715,000. These values size both Extent and Extents and are
                // taken from the source, not from the encoded copy.
                int width = img.Width * 9525, height = img.Height * 9525;//修改图片属性
                img.Dispose();
                GC.Collect();//关闭文件
                ImagePart imagePart;
                #region 判断压缩
                //处理临时文件的路径
                string tempDir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "ReportTemp");
                // Every call uses this one temp path under the application's startup folder, so
                // the file is removed before use and deleted again once its bytes are in the part.
                string strTemp = System.IO.Path.Combine(tempDir, "temp.jpg");
                //处理文件夹
                if (!Directory.Exists(tempDir))
                {
                    System.IO.Directory.CreateDirectory(tempDir);
                }

                //创建临时文件
                if (File.Exists(strTemp))
                    System.IO.File.Delete(strTemp);
                // An empty file is created up front so the path exists; in the compressed branch
                // getThumImage then writes into it.
                System.IO.File.Create(strTemp).Close();
                if (isCompress)
                {
                    // getThumImage writes the compressed image to strTemp as JPEG, using quality
                    // and multiple as passed.
                    getThumImage(imagePath, quality, multiple, strTemp);
                    imagePart = mainPart.AddNewPart<ImagePart>("image/jpeg", rId);
                    using (FileStream stream = System.IO.File.Open(strTemp, System.IO.FileMode.Open))
                    {
                        // FeedData copies the stream's bytes into the part, so the temp file can
                        // be deleted once the using block has closed it.
                        imagePart.FeedData(stream);
                    }
                    File.Delete(strTemp);
                }
                else
                {
                    // A copy of the source, which leaves the file free and can be drawn on even for
                    // a palette image.
                    Bitmap img_Out;
                    using (System.Drawing.Image source = System.Drawing.Image.FromFile(imagePath)) img_Out = new Bitmap(source);
                    float img_w = img_Out.Width, img_h = img_Out.Height;
                    //绑定图片
                    Graphics g = Graphics.FromImage(img_Out);
                    g.DrawImage(img_Out, 0, 0, img_w, img_h);
                    g.Dispose();
                    // Saved as PNG, the content type declared for the part, whatever the .jpg
                    // extension says.
                    img_Out.Save(strTemp, System.Drawing.Imaging.ImageFormat.Png);
                    img_Out.Dispose();
                    // PNG re-encoding keeps the source pixels without lossy recompression; the
                    // part is registered under the same rId as in the other branch.
                    imagePart = mainPart.AddNewPart<ImagePart>("image/png", rId);
                    using (FileStream stream = System.IO.File.Open(strTemp, System.IO.FileMode.Open))
                    {
                        imagePart.FeedData(stream);
                    }
                    File.Delete(strTemp);
                }
                #endregion
                // One paragraph holds everything this call adds: optional properties, one run per
                // text box and the picture run.
                Paragraph paragraph = new Paragraph();

                #region 忽略页面边距
                if (isIgnorePageMerge)
                {
                    ParagraphProperties paragraphProperties1 = new ParagraphProperties();
                    // Indentation is in twentieths of a point, so the negative Left and Right
                    // values move the paragraph 1800 twips (1.25 in) and 1415 twips (about 0.98
                    // in) out past the margins. LeftChars and RightChars give the offsets in
                    // hundredths of a character width.
                    Indentation indentation1 = new Indentation() { Left = "-1800", LeftChars = -857, Right = "-1415", RightChars = -674 };
                    // The justification is set to Both, and the paragraph properties are appended
                    // here. With this flag they are the paragraph's only properties;
                    // paragraphProperties4 further down is used without it.
                    Justification justification1 = new Justification() { Val = JustificationValues.Both };

                    ParagraphMarkRunProperties paragraphMarkRunProperties1 = new ParagraphMarkRunProperties();
                    Bold bold1 = new Bold();
                    BoldComplexScript boldComplexScript1 = new BoldComplexScript();

                    paragraphMarkRunProperties1.Append(bold1);
                    paragraphMarkRunProperties1.Append(boldComplexScript1);

                    paragraphProperties1.Append(indentation1);
                    paragraphProperties1.Append(justification1);
                    paragraph.Append(paragraphProperties1);
                }
                #endregion
                #region 文字框
                // Each string gets its own text box in its own run. An empty array yields only the
                // picture. A null array throws here, after the ImagePart has already been added
                // and before anything reaches body.
                for (int i = 0; i < text.Length; i++)
                {
                    Run run0 = new Run();

                    // The run that carries the text box is bold; the text inside the box has its
                    // own run properties further down.
                    RunProperties runProperties0 = new RunProperties();
                    Bold bold0 = new Bold();
                    BoldComplexScript boldComplexScript0 = new BoldComplexScript();

                    runProperties0.Append(bold0);
                    runProperties0.Append(boldComplexScript0);

                    Picture picture1 = new Picture();
                    // Non-positive sizes fall back to 440 x 100 pt. Because the parameters
                    // themselves are overwritten, later iterations see the defaults as set values.
                    if (textWidth <= 0)
                    {
                        textWidth = 440;
                    }
                    if (textHeight <= 0)
                    {
                        textHeight = 100;
                    }
                    // The boxes share width, height and z-index and differ only in margin-top.
                    // With textMarginTop 10 and rowHeight 20, three lines sit at 10, 30 and 50 pt
                    // from the anchor.
                    DocumentFormat.OpenXml.Vml.Shape shape1 = new DocumentFormat.OpenXml.Vml.Shape() { Style = "position:absolute;left:0;text-align:center;margin-top:" + textMarginTop + "pt;width:" + textWidth + "pt;height:" + textHeight + "pt;z-index:251660288" };

                    DocumentFormat.OpenXml.Vml.TextBox textBox1 = new DocumentFormat.OpenXml.Vml.TextBox();

                    TextBoxContent textBoxContent1 = new TextBoxContent();

                    Paragraph paragraph1 = new Paragraph();

                    // The text is centered and baseline-aligned inside the box, with document-grid
                    // snapping and automatic right-indent adjustment turned off, so each line
                    // centers on the box width alone.
                    ParagraphProperties paragraphProperties2 = new ParagraphProperties();
                    AdjustRightIndent adjustRightIndent1 = new AdjustRightIndent() { Val = false };
                    SnapToGrid snapToGrid1 = new SnapToGrid() { Val = false };
                    Justification justification2 = new Justification() { Val = JustificationValues.Center };
                    TextAlignment textAlignment1 = new TextAlignment() { Val = VerticalTextAlignmentValues.Baseline };

                    ParagraphMarkRunProperties paragraphMarkRunProperties2 = new ParagraphMarkRunProperties();

                    paragraphProperties2.Append(adjustRightIndent1);
                    paragraphProperties2.Append(snapToGrid1);
                    paragraphProperties2.Append(justification2);
                    paragraphProperties2.Append(textAlignment1);

                    Run run1 = new Run();

                    RunProperties runProperties1 = new RunProperties();
                    RunFonts runFonts1 = new RunFonts() { Hint = FontTypeHintValues.Default };
                    if (isBold)
                    {
                        Bold bold1 = new Bold();
                        runProperties1.Append(bold1);
                    }
                    // ToHexColor converts the System.Drawing color into the string value that
                    // w:color takes.
                    DocumentFormat.OpenXml.Wordprocessing.Color color1 = new DocumentFormat.OpenXml.Wordprocessing.Color() { Val = ToHexColor(fontColor) };
                    //字号为0时，则默认为18
                    if (intFontSize <= 0)
                    {
                        intFontSize = 18;
                    }
                    // w:sz counts half-points, so the default of 18 gives 9 pt text. The same
                    // value sets the complex-script size, and the overwritten default carries over
                    // to later lines.
                    FontSize fontSize1 = new FontSize() { Val = intFontSize.ToString() };
                    FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

                    // Setting RunFonts through the typed property places it in its schema position
                    // ahead of Bold, which was appended earlier.
                    runProperties1.RunFonts = runFonts1;
                    runProperties1.Append(color1);
                    runProperties1.Append(fontSize1);
                    runProperties1.Append(fontSizeComplexScript1);
                    // Preserve keeps leading and trailing spaces of the line, which would
                    // otherwise be collapsed.
                    Text text1 = new Text() { Space = SpaceProcessingModeValues.Preserve };
                    text1.Text = text[i];

                    run1.Append(runProperties1);
                    run1.Append(text1);
                    paragraph1.Append(paragraphProperties2);
                    paragraph1.Append(run1);
                    textBoxContent1.Append(paragraph1);
                    textBox1.Append(textBoxContent1);
                    shape1.Append(textBox1);
                    picture1.Append(shape1);
                    run0.Append(picture1);
                    // Text-box runs go in before the picture run, so the boxes are anchored in the
                    // same paragraph ahead of the image.
                    paragraph.Append(run0);

                    //文字行高
                    textMarginTop = textMarginTop + rowHeight;
                }
                #endregion
                // These properties are applied only when page margins are not ignored. They set
                // the caller's alignment on the whole paragraph, image included.
                ParagraphProperties paragraphProperties4 = new ParagraphProperties();
                Justification justification3 = new Justification() { Val = justification };//插入图片
                paragraphProperties4.Append(justification3);

                Run run3 = new Run();

                RunProperties runProperties3 = new RunProperties();
                // NoProof keeps spelling and grammar checking off this run.
                NoProof noProof1 = new NoProof();

                runProperties3.Append(noProof1);

                Drawing drawing1 = new Drawing();
                // Inline places the picture in the text flow with zero wrapping distance on every
                // side, unlike the absolutely positioned text boxes.
                DW.Inline inline1 = new DW.Inline() { DistanceFromTop = (UInt32Value)0U, DistanceFromBottom = (UInt32Value)0U, DistanceFromLeft = (UInt32Value)0U, DistanceFromRight = (UInt32Value)0U };
                DW.Extent extent1 = new DW.Extent() { Cx = width, Cy = height };//图片大小
                // 19050 EMUs is two pixels at 9525 per pixel, reserved on the left edge for
                // effects.
                DW.EffectExtent effectExtent1 = new DW.EffectExtent() { LeftEdge = 19050L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L };
                // The Id is the picture's number, so every picture in one document has its own
                // docPr id; Name differs through rId.
                DW.DocProperties docProperties1 = new DW.DocProperties() { Id = (uint)imageIndex, Name = "pic" + rId };
                DW.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties1 = new DW.NonVisualGraphicFrameDrawingProperties();

                D.GraphicFrameLocks graphicFrameLocks1 = new D.GraphicFrameLocks() { NoChangeAspect = true };

                nonVisualGraphicFrameDrawingProperties1.Append(graphicFrameLocks1);

                D.Graphic graphic1 = new D.Graphic();

                // This URI declares that the graphic data holds a pic:pic element.
                D.GraphicData graphicData1 = new D.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };

                DocumentFormat.OpenXml.Drawing.Pictures.Picture picture2 = new DocumentFormat.OpenXml.Drawing.Pictures.Picture();

                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties nonVisualPictureProperties1 = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties();
                // Id 0 and this fixed name are the same for every picture; pictures are told apart
                // by the docPr above.
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties nonVisualDrawingProperties1 = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties() { Id = (UInt32Value)0U, Name = "图片 2" };

                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties1 = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties();
                D.PictureLocks pictureLocks1 = new D.PictureLocks() { NoChangeAspect = true, NoChangeArrowheads = true };

                nonVisualPictureDrawingProperties1.Append(pictureLocks1);

                nonVisualPictureProperties1.Append(nonVisualDrawingProperties1);
                nonVisualPictureProperties1.Append(nonVisualPictureDrawingProperties1);

                DocumentFormat.OpenXml.Drawing.Pictures.BlipFill blipFill1 = new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill();
                // Print marks the embedded image as kept at print-quality compression.
                D.Blip blip1 = new D.Blip() { Embed = rId, CompressionState = D.BlipCompressionValues.Print };

                blipFill1.Append(blip1);
                D.SourceRectangle sourceRectangle1 = new D.SourceRectangle();
                // Stretch with an empty FillRectangle scales the whole image into the extents, and
                // the empty SourceRectangle means no cropping.
                D.Stretch stretch1 = new D.Stretch();
                D.FillRectangle fillRectangle1 = new D.FillRectangle();

                stretch1.Append(fillRectangle1);

                blipFill1.Append(sourceRectangle1);
                blipFill1.Append(stretch1);

                DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties shapeProperties1 = new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties() { BlackWhiteMode = D.BlackWhiteModeValues.Auto };

                D.Transform2D transform2D1 = new D.Transform2D();
                D.Offset offset1 = new D.Offset() { X = 0L, Y = 0L };
                // The extents must agree with Extent above. Both use the source's pixel size
                // whatever getThumImage wrote, so compression changes the stored bytes, not the
                // displayed size.
                D.Extents extents1 = new D.Extents() { Cx = width, Cy = height };

                transform2D1.Append(offset1);
                transform2D1.Append(extents1);
                D.PresetGeometry presetGeometry1 = new D.PresetGeometry() { Preset = D.ShapeTypeValues.Rectangle };
                D.AdjustValueList adjustValueList1 = new D.AdjustValueList();

                presetGeometry1.Append(adjustValueList1);
                D.NoFill noFill1 = new D.NoFill();

                // The 9525-EMU (0.75 pt) outline has NoFill, so no border is drawn around the
                // picture.
                D.Outline outline1 = new D.Outline() { Width = 9525 };
                D.NoFill noFill2 = new D.NoFill();
                D.Miter miter1 = new D.Miter() { Limit = 800000 };
                D.HeadEnd headEnd1 = new D.HeadEnd();
                D.TailEnd tailEnd1 = new D.TailEnd();

                outline1.Append(noFill2);
                outline1.Append(miter1);
                outline1.Append(headEnd1);
                outline1.Append(tailEnd1);

                shapeProperties1.Append(transform2D1);
                shapeProperties1.Append(presetGeometry1);
                shapeProperties1.Append(noFill1);
                shapeProperties1.Append(outline1);

                picture2.Append(nonVisualPictureProperties1);
                picture2.Append(blipFill1);
                picture2.Append(shapeProperties1);

                graphicData1.Append(picture2);

                graphic1.Append(graphicData1);

                inline1.Append(extent1);
                inline1.Append(effectExtent1);
                inline1.Append(docProperties1);
                inline1.Append(nonVisualGraphicFrameDrawingProperties1);
                inline1.Append(graphic1);

                drawing1.Append(inline1);

                run3.Append(runProperties3);
                run3.Append(drawing1);
                // The properties must be the paragraph's first child, before the text box runs.
                if (!isIgnorePageMerge)
                    paragraph.PrependChild(paragraphProperties4);
                // The picture run always comes last, after any text-box runs.
                paragraph.Append(run3);
                // imageIndex is incremented only after it has been used for this picture's docPr
                // id, so the next call gets the next number.
                imageIndex++;
                // The paragraph is appended to body only after everything has been built, so a
                // failure earlier in the method leaves body unchanged.
                body.Append(paragraph);
                imagePart = null;
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure is passed on to the caller; an ImagePart added before the failure
                // stays in mainPart.
                throw ex;
            }
        }
        #endregion
    }
}
