/*
 * Builds a Word paragraph that holds an embedded picture and optional caption lines, and appends
 * it to the document body; it also holds helpers that resize or recompress images with GDI+.
 * InsertImage resizes the image to the requested size and stores it as a JPEG image part under a
 * new relationship id. If isCompress is set, the part's bytes come from getThumImage by way of a
 * temporary file. Otherwise they come from GetBase64String. Each caption line becomes a VML text
 * box, and the picture follows as an inline DrawingML drawing whose Blip points back to the same
 * relationship id. ChangeImageSize and GetThumbnail work on files only and produce scaled JPEGs.
 */
using System;
using System.Linq;
using System.IO;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using D = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using System.Drawing;
using System.Drawing.Imaging;
using D1 = DocumentFormat.OpenXml.Drawing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// 添加图片到Word中
        /// </summary>
        /// <param name="image">需要添加的图片</param>
        /// <param name="justification">图片摆放方式</param>
        /// <param name="isCompress">图片是否压缩处理</param>
        /// <param name="quality">图片压缩质量</param>
        /// <param name="multiple">压缩比</param>
        /// <param name="imgWidth">图片显示宽度</param>
        /// <param name="imgHeight">图片显示高度</param>
        /// <param name="text">图片说明文本</param>
        /// <param name="rowHeight">文本行距</param>
        /// <param name="intFontSize">文本字号大小</param>
        /// <param name="isBold">文本是否加粗</param>
        /// <param name="fontColor">文本颜色</param>
        /// <param name="textMarginTop">文本margin-top距离</param>
        /// <param name="textWidth">文本显示宽度</param>
        /// <param name="textHeight">文本显示高度</param>
        /// <param name="isIgnorePageMerge">忽略页边距，合并单元格使用</param>
        public void InsertImage(Image image, JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight, string[] text, int rowHeight, int intFontSize, bool isBold,
                        System.Drawing.Color fontColor, int textMarginTop, double textWidth, double textHeight, bool isIgnorePageMerge)
        {
            // The caller's image is replaced by a new bitmap stretched to exactly imgWidth x
            // imgHeight, so the aspect ratio is not kept. The finally block releases this copy
            // only; the caller still owns the image that was passed in. A width or height of
            // zero or less makes the Bitmap constructor throw.
            image = new Bitmap(image,imgWidth,imgHeight);//压缩图片大小
            // Any exception from the steps below is rethrown to the caller, and the finally block
            // still disposes the resized copy.
            try
            {
                // The same id names the image part and is later used as the Blip's Embed value; if
                // the two differ, Word cannot find the picture.
                string rId = CreateRid();
                // DrawingML sizes are in EMUs, and one pixel at 96 DPI is 9525 EMUs, so a 400 px
                // wide image becomes 3,810,000 EMUs. The size is taken before any compression, so
                // the picture always shows at imgWidth x imgHeight even when fewer pixels are
                // stored.
                int width = image.Width * 9525;//换为EMUs  
                int height = image.Height * 9525;//换为EMUs  

                ImagePart imagePart;
                // Both branches register the part as image/jpeg, because each one produces JPEG
                // bytes.
                if (isCompress)//是否压缩图片
                {
                    // The temporary path is fixed, so each call creates, reads and deletes the
                    // same temp.jpg under the program's startup folder.
                    string tempDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "ReportTemp");
                    string filePathImg = Path.Combine(tempDir, "temp.jpg");
                    if (!Directory.Exists(tempDir))
                    {
                        Directory.CreateDirectory(tempDir);
                    }
                    if (File.Exists(filePathImg))
                    {
                        File.Delete(filePathImg);
                    }
                    File.Create(filePathImg).Close();
                    // Shrinks the already resized image by multiple and writes it at the given
                    // JPEG quality. For example, 400x300 with multiple 2 is stored as 200x150 but
                    // still shown at 400x300.
                    getThumImage(image, quality, multiple, filePathImg);//压缩图片
                    imagePart = mainPart.AddNewPart<ImagePart>("image/jpeg", rId);
                    // The file is opened only after getThumImage has finished writing it. The
                    // stream is closed before the delete below, so the file is not locked when
                    // File.Delete runs.
                    using (Stream imageStream = File.Open(filePathImg, FileMode.Open))
                    {
                        imagePart.FeedData(imageStream);
                    }
                    File.Delete(filePathImg);
                }
                else
                {
                    // No quality or scale settings apply here; the image is saved with the default
                    // JPEG encoder settings.
                    imagePart = mainPart.AddNewPart<ImagePart>("image/jpeg", rId);
                    // The image is encoded as JPEG to a Base64 string and then turned back into a
                    // stream by GetBinaryDataStream, which supplies the bytes for the image part.
                    imagePart.FeedData(GetBinaryDataStream(GetBase64String(image)));
                }

                //Append Image to Body Part
                Paragraph thePara = new Paragraph();//建立一个段落
                #region 是否忽略页边距布局处理
                // This branch gives the paragraph negative indents and Both justification, so the
                // caller's justification argument is not used for this paragraph.
                if (isIgnorePageMerge)//忽略页边距布局处理
                {
                    ParagraphProperties paragraphProperties10 = new ParagraphProperties();
                    // Left and Right are in twentieths of a point, so Left -1800 pulls the
                    // paragraph 90 pt into the left margin and Right -1415 pulls it about 70.75 pt
                    // into the right margin.
                    Indentation indentation20 = new Indentation() { Left = "-1800", LeftChars = -857, Right = "-1415", RightChars = -674 };
                    Justification justification20 = new Justification() { Val = JustificationValues.Both };
                    ParagraphMarkRunProperties paragraphMarkRunProperties10 = new ParagraphMarkRunProperties();
                    Bold bold100 = new Bold();
                    BoldComplexScript boldComplexScript100 = new BoldComplexScript();

                    paragraphMarkRunProperties10.Append(bold100);
                    paragraphMarkRunProperties10.Append(boldComplexScript100);
                    paragraphProperties10.Append(indentation20);
                    paragraphProperties10.Append(justification20);
                    thePara.Append(paragraphProperties10);//向段落增加属性
                }
                #endregion

               #region 设置图片上显示文本
                // Each string in text gives one floating caption box. An empty array gives only
                // the picture, and a null array throws here, which reaches the catch and finally.
                for (int i = 0; i < text.Length; i++)
                {
                    Run run16 = new Run();

                    RunProperties runProperties12 = new RunProperties();
                    Bold bold15 = new Bold();
                    BoldComplexScript boldComplexScript15 = new BoldComplexScript();

                    runProperties12.Append(bold15);
                    runProperties12.Append(boldComplexScript15);

                    // The width and height defaults below replace non-positive values once, and
                    // the first pass stores the result for all later lines.
                    Picture picture9 = new Picture();

                    //设置首行填充距离顶端位移
                    if (textWidth <= 0)
                        textWidth = 440;
                    if (textHeight <= 0)
                        textHeight = 100;
                    // Absolute positioning keeps each text box out of the text flow, so the
                    // captions sit over the picture instead of pushing it aside. Only margin-top
                    // changes from one line to the next.
                    DocumentFormat.OpenXml.Vml.Shape shape1 = new DocumentFormat.OpenXml.Vml.Shape() { Style = "position:absolute;left:0;text-align:center;margin-top:" + textMarginTop + "pt;width:" + textWidth + "pt;height:" + textHeight + "pt;z-index:251660288" };
                    DocumentFormat.OpenXml.Vml.TextBox textBox1 = new DocumentFormat.OpenXml.Vml.TextBox();

                    TextBoxContent textBoxContent1 = new TextBoxContent();
                    Paragraph paragraph1 = new Paragraph();

                    ParagraphProperties paragraphProperties1 = new ParagraphProperties();
                    AdjustRightIndent adjustRightIndent1 = new AdjustRightIndent() { Val = false };
                    SnapToGrid snapToGrid1 = new SnapToGrid() { Val = false };
                    Justification justification1 = new Justification() { Val = JustificationValues.Center };
                    TextAlignment textAlignment1 = new TextAlignment() { Val = VerticalTextAlignmentValues.Baseline };
                    ParagraphMarkRunProperties paragraphMarkRunProperties1 = new ParagraphMarkRunProperties();
                    paragraphProperties1.Append(adjustRightIndent1);

                    paragraphProperties1.Append(snapToGrid1);
                    paragraphProperties1.Append(justification1);
                    paragraphProperties1.Append(textAlignment1);

                    Run run1 = new Run();

                    RunProperties runProperties1 = new RunProperties();
                    RunFonts runFonts1 = new RunFonts() { Hint = FontTypeHintValues.Default };
                    if (isBold) //判断是否加粗
                    {                        
                        Bold bold10 = new Bold();
                        runProperties1.Append(bold10);
                    }
                    DocumentFormat.OpenXml.Wordprocessing.Color color1 = new DocumentFormat.OpenXml.Wordprocessing.Color() { Val = ToHexColor(fontColor) };//字体颜色
                    // In WordprocessingML, sz counts half-points, so the default of 18 gives 9 pt
                    // text. A value of 24 would give 12 pt.
                    if (intFontSize <= 0)
                        intFontSize = 18;
                    FontSize fontSize1 = new FontSize() { Val = intFontSize.ToString() };
                    FontSizeComplexScript fontSizeComplexScript1 = new FontSizeComplexScript() { Val = intFontSize.ToString() };

                    runProperties1.RunFonts = runFonts1;
                    runProperties1.Append(color1);
                    runProperties1.Append(fontSize1);
                    runProperties1.Append(fontSizeComplexScript1);

                    Text text45 = new Text();

                    // Preserve keeps leading and trailing spaces in the caption, which Word would
                    // otherwise trim.
                    text45.Space = SpaceProcessingModeValues.Preserve;
                    text45.Text = text[i];

                    run1.Append(runProperties1);
                    run1.Append(text45);
                    paragraph1.Append(paragraphProperties1);
                    paragraph1.Append(run1);
                    textBoxContent1.Append(paragraph1);

                    textBox1.Append(textBoxContent1);
                    shape1.Append(textBox1);
                    picture9.Append(shape1);
                    run16.Append(picture9);
                    thePara.Append(run16);
                    // Stacks the captions downward. With textMarginTop 10 and rowHeight 20, three
                    // lines sit at 10 pt, 30 pt and 50 pt.
                    textMarginTop += rowHeight;
                }
                #endregion

                // This run carries the picture itself and is added after every caption run.
                Run run = new Run();
                RunProperties runProperties = new RunProperties();
                NoProof noProof = new NoProof();
                runProperties.Append(noProof);

                ParagraphProperties paragraphProperties = new ParagraphProperties();
                // Used only when isIgnorePageMerge is false; see the prepend further down.
                Justification imageJustification = new Justification() { Val = justification };
                paragraphProperties.Append(imageJustification);

                Drawing drawing = new Drawing();

                // Inline placement keeps the picture in the text line, so the paragraph's
                // justification sets where it lies horizontally.
                DW.Inline inline = new DW.Inline()
                {
                    DistanceFromTop = (UInt32Value)0U,
                    DistanceFromBottom = (UInt32Value)0U,
                    DistanceFromLeft = (UInt32Value)0U,
                    DistanceFromRight = (UInt32Value)0U,
                };

                // Extent and the Transform2D Extents below get the same EMU pair, so the frame and
                // the picture inside it have the same size.
                DW.Extent extent = new DW.Extent() { Cx = width, Cy = height };

                DW.EffectExtent effectExtent = new DW.EffectExtent()
                {
                    LeftEdge = 19050L,
                    TopEdge = 0L,
                    RightEdge = 0L,
                    BottomEdge = 0L
                };

                // The Id comes from imageIndex, which is incremented after each insert, so every
                // picture added through this instance gets a distinct id.
                DW.DocProperties docProperties = new DW.DocProperties()
                {
                    Id = (uint)imageIndex,
                    Name = "pic" + rId
                };

                DW.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties = new DW.NonVisualGraphicFrameDrawingProperties();

                DocumentFormat.OpenXml.Drawing.GraphicFrameLocks graphicFrameLocks =
                    new DocumentFormat.OpenXml.Drawing.GraphicFrameLocks() { NoChangeAspect = true };
                nonVisualGraphicFrameDrawingProperties.Append(graphicFrameLocks);

                DocumentFormat.OpenXml.Drawing.Graphic graphic = new DocumentFormat.OpenXml.Drawing.Graphic();

                // This URI marks the graphic data as a picture, so the pic:pic element below is
                // read as the picture's content.
                D.GraphicData graphicData = new D.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };
                DocumentFormat.OpenXml.Drawing.Pictures.Picture picture = new DocumentFormat.OpenXml.Drawing.Pictures.Picture();
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties nonVisualPictureProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties();
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties nonVisualDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties() { Id = (UInt32Value)0U, Name = "图片 2" };
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties();
                DocumentFormat.OpenXml.Drawing.PictureLocks pictureLocks = new DocumentFormat.OpenXml.Drawing.PictureLocks() { NoChangeAspect = true, NoChangeArrowheads = true };

                nonVisualPictureDrawingProperties.Append(pictureLocks);

                nonVisualPictureProperties.Append(nonVisualDrawingProperties);
                nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

                DocumentFormat.OpenXml.Drawing.Pictures.BlipFill blipFill = new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill();

                // Embed ties this Blip to the image part created above through rId.
                DocumentFormat.OpenXml.Drawing.Blip blip = new DocumentFormat.OpenXml.Drawing.Blip()
                {
                    Embed = rId,
                    CompressionState =
                    DocumentFormat.OpenXml.Drawing.BlipCompressionValues.Print
                };
                DocumentFormat.OpenXml.Drawing.SourceRectangle sourceRectangle = new DocumentFormat.OpenXml.Drawing.SourceRectangle();
                // Stretch with an empty FillRectangle scales the whole bitmap to fill the shape's
                // extents.
                DocumentFormat.OpenXml.Drawing.Stretch stretch = new DocumentFormat.OpenXml.Drawing.Stretch();
                DocumentFormat.OpenXml.Drawing.FillRectangle fillRectangle = new DocumentFormat.OpenXml.Drawing.FillRectangle();

                stretch.Append(fillRectangle);

                blipFill.Append(blip);
                blipFill.Append(sourceRectangle);
                blipFill.Append(stretch);

                DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties shapeProperties = new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties() { BlackWhiteMode = DocumentFormat.OpenXml.Drawing.BlackWhiteModeValues.Auto };

                DocumentFormat.OpenXml.Drawing.Transform2D transform2D = new DocumentFormat.OpenXml.Drawing.Transform2D();
                DocumentFormat.OpenXml.Drawing.Offset offset = new DocumentFormat.OpenXml.Drawing.Offset() { X = 0L, Y = 0L };

                DocumentFormat.OpenXml.Drawing.Extents extents = new DocumentFormat.OpenXml.Drawing.Extents() { Cx = width, Cy = height };

                transform2D.Append(offset);
                transform2D.Append(extents);

                D.PresetGeometry presetGeometry = new D.PresetGeometry() { Preset = D.ShapeTypeValues.Rectangle };
                D.AdjustValueList adjustValueList = new D.AdjustValueList();
                presetGeometry.Append(adjustValueList);

                D.NoFill noFill1 = new D.NoFill();

                // The width is 9525 EMUs, which is 0.75 pt, but the NoFill inside the outline
                // means no border is drawn.
                D.Outline outline = new D.Outline() { Width = 9525 };
                D.NoFill noFill2 = new D.NoFill();
                D.Miter miter = new D.Miter() { Limit = 800000 };
                D.HeadEnd headEnd = new D.HeadEnd();
                D.TailEnd tailEnd = new D.TailEnd();
                outline.Append(noFill2);
                outline.Append(miter);
                outline.Append(headEnd);
                outline.Append(tailEnd);

                shapeProperties.Append(transform2D);
                shapeProperties.Append(presetGeometry);
                shapeProperties.Append(noFill1);
                shapeProperties.Append(outline);

                picture.Append(nonVisualPictureProperties);
                picture.Append(blipFill);
                picture.Append(shapeProperties);

                graphicData.Append(picture);

                graphic.Append(graphicData);

                inline.Append(extent);
                inline.Append(effectExtent);
                inline.Append(docProperties);
                inline.Append(nonVisualGraphicFrameDrawingProperties);
                inline.Append(graphic);

                drawing.Append(inline);

                run.Append(runProperties);
                run.Append(drawing);

                // The properties must be the paragraph's first child, before the caption runs; with
                // isIgnorePageMerge the paragraph already has its own.
                if (!isIgnorePageMerge)
                    thePara.PrependChild(paragraphProperties);
                // The picture run is last, so in the paragraph it comes after all caption runs.
                thePara.Append(run);

                //插入图片中
                imageIndex++;
                // The paragraph is appended at the end of the body, so pictures appear in the
                // order of the calls.
                body.Append(thePara);


                // Clears the local reference only; the part stays attached to mainPart.
                imagePart = null;
                //GC清理
                GC.Collect();
            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged in type, so callers see the original
                // failure.
                throw ex;
            }
            finally
            {
                // Releases the resized bitmap made at the top of this method, not the caller's
                // image.
                image.Dispose();
            }
            GC.Collect();
        }

        /// <summary>
        /// 截取固定比例图片
        /// </summary>
        /// <param name="strImgPath"></param>
        /// <param name="strChangeFile"></param>
        /// <param name="newWidth"></param>
        private void ChangeImageSize(string strImgPath, string strChangeFile, int newWidth)
        {
            // Loading by path keeps the source file open until image is disposed at the end. The
            // working copy oldImg is made from that loaded image.
            System.Drawing.Image image = new System.Drawing.Bitmap(strImgPath);
            System.Drawing.Bitmap oldImg = new System.Drawing.Bitmap(image); // 原图
            // 源图宽度及高度 
            // 调整为新的尺寸  
            double iWidth = newWidth;
            // Scales the height by the same ratio as the width, so the shape is kept. For example,
            // 800x600 with newWidth 200 gives a ratio of 0.25 and a size of 200x150. A newWidth of
            // 0 gives height 0, and the Bitmap constructor then throws.
            float widthRatio = (float)iWidth / (float)oldImg.Width;
            int iHeight = (int)(widthRatio * oldImg.Height);
            //根据长宽来创建对应大小的bmp，注意这儿千万不要用原图的长宽来创建，太不靠谱了  
            System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(oldImg, (int)iWidth, iHeight);//  
            //保存图到文件  
            newImg.Save(strChangeFile, System.Drawing.Imaging.ImageFormat.Jpeg);
            newImg.Dispose();
            oldImg.Dispose();
            image.Dispose();
        }

        /// <summary>
        /// 根据图片路径和缩略图尺寸生成缩略图并按原始图片比例显示
        /// </summary>
        /// <param name="serverImagePath">原始图路径</param>
        /// <param name="thumbnailImagePath">缩略图保存路径</param>
        /// <param name="width">要生成的缩略图宽度</param>
        /// <param name="height">要生成的缩略图高度</param>
        public static void GetThumbnail(string serverImagePath, string thumbnailImagePath, int width, int height)
        {
            // Image.FromFile holds the source file until the finally block disposes it. The result
            // is always exactly width x height, with the scaled image centred on white.
            System.Drawing.Image image = System.Drawing.Image.FromFile(serverImagePath);//获取服务器原始图片
            int resizeWidth = width;//生成的缩略图宽度
            int resizeHeight = height;//生成的缩略图高度
            int bg_x = 0;//生成的缩略图在背景图上的位置，x坐标
            int bg_y = 0;//生成的缩略图在背景图上的位置，y坐标
            int originalImageWidth = image.Width;//原始图片的宽度
            int originalImageHeight = image.Height;//原始图片的高度

            //计算缩略图的大小：比缩略图更宽的原图按宽度缩放，否则按高度
            if (originalImageWidth * height > originalImageHeight * width)
            {
                // The comparison is a cross-multiplied check of aspect ratios, so no floating
                // point is needed. For example, 800x400 into 200x200: 160000 > 80000, so
                // resizeHeight = 400*200/800 = 100. The image is drawn at (0,50) at size 200x100,
                // with white bands above and below.
                resizeHeight = image.Height * width / image.Width;
            }
            else
            {
                resizeWidth = image.Width * height / image.Height;
            }

            //new 一个bmp对象
            System.Drawing.Image bitmap = new System.Drawing.Bitmap(width, height);
            //new一个画板
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
            //设置质量
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            // Clearing to white before drawing fills the bands that the scaled image leaves
            // uncovered.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            //用背景色清空画布
            graphics.Clear(System.Drawing.Color.White);
            //在指定位置画图
            graphics.DrawImage(image, new System.Drawing.Rectangle((width - resizeWidth) / 2, (height - resizeHeight) / 2, resizeWidth, resizeHeight), bg_x, bg_y, originalImageWidth, originalImageHeight, System.Drawing.GraphicsUnit.Pixel);
            // Only the save is inside the try, but the finally block releases the source, the
            // canvas and the Graphics whether or not the save succeeds.
            try
            {
                bitmap.Save(thumbnailImagePath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disposing image here also releases the lock on the source file that FromFile
                // took.
                image.Dispose();
                bitmap.Dispose();
                graphics.Dispose();
            }

        }

        /// <summary>
        /// 压缩图片：按倍数缩小，以指定质量保存为JPG
        /// </summary>
        /// <param name="strImgPath">原图路径</param>
        /// <param name="quality">图片质量（1-100）</param>
        /// <param name="multiple">缩小倍数（1-10）</param>
        /// <param name="outPath">压缩后图片的保存路径</param>
        private void getThumImage(string strImgPath, long quality, int multiple, string outPath)
        {
            // The loaded bitmap is disposed once the overload below has written outPath.
            using (System.Drawing.Image image = new System.Drawing.Bitmap(strImgPath))
            {
                getThumImage(image, quality, multiple, outPath);
            }
        }

        /// <summary>
        /// 压缩图片：按倍数缩小，以指定质量保存为JPG
        /// </summary>
        /// <param name="image">原图</param>
        /// <param name="quality">图片质量（1-100）</param>
        /// <param name="multiple">缩小倍数（1-10）</param>
        /// <param name="outPath">压缩后图片的保存路径</param>
        private void getThumImage(System.Drawing.Image image, long quality, int multiple, string outPath)
        {
            // Out-of-range values are clamped rather than rejected. For example, quality 150
            // becomes 100 and multiple 0 becomes 1, so division by zero cannot happen.
            quality = Math.Max(1, Math.Min(100, quality));
            multiple = Math.Max(1, Math.Min(10, multiple));
            // First throws InvalidOperationException if GDI+ reports no JPEG encoder.
            ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
            // Both dimensions are divided with integer division and kept at least 1 pixel. For
            // example, a 5x3 image with multiple 10 becomes 1x1 instead of a zero size, which
            // would throw.
            using (EncoderParameters encoderParameters = new EncoderParameters(1))
            using (System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(image, Math.Max(1, image.Width / multiple), Math.Max(1, image.Height / multiple)))
            {
                // The quality value is passed as a long, which is the type the JPEG quality
                // parameter takes.
                encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                newImg.Save(outPath, jpegCodec, encoderParameters);
            }
        }

        /// <summary>
        /// 将JPG图像转换为Base64字符串
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private string GetBase64String(System.Drawing.Image image)
        {
            // The image is saved as JPEG whatever its source format was, which matches the
            // image/jpeg part type in InsertImage.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] imgBytes = ms.ToArray();
            // Returns the JPEG bytes as Base64 text; InsertImage passes this string to
            // GetBinaryDataStream to get the stream for the image part.
            return Convert.ToBase64String(imgBytes);
        }
    }
}
