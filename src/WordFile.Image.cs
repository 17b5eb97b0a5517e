/*
 * Builds an inline picture from an image file on disk and appends it, in a paragraph of its own,
 * to the end of the document body. The source is opened first only to read its pixel size. It is
 * then rewritten to a temporary file under the application's ReportTemp folder, either as a JPEG
 * through getThumImage or as a PNG copy, and that file's bytes become a new image part of
 * mainPart. The id from CreateRid links that part to the picture's blip, and imageIndex, which
 * this method increments, numbers the pictures. The method relies on mainPart and body already
 * being set for the open document.
 */
using System;
using System.Linq;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using wpPara = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using wpText = DocumentFormat.OpenXml.Wordprocessing.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using OpenXmlTable = DocumentFormat.OpenXml.Wordprocessing.Table;
using OpenXmlTableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using OpenXmlTableCell = DocumentFormat.OpenXml.Wordprocessing.TableCell;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        #region 公共方法

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        /// <param name="justification">图片在行中的对齐方式，一般为Left、Center、Right</param>
        /// <param name="isCompress">是否压缩</param>
        /// <param name="quality">质量因子</param>
        /// <param name="multiple">压缩倍数</param>
        public void InsertImage(string imagePath, JustificationValues justification,
                                bool isCompress, long quality,int multiple)
        {
            // Failures, such as a missing or unreadable image file, reach the caller as the same
            // exception object. Nothing already added to the package is removed on that path.
            try
            {
                try
                {
                    // This one id is passed both to AddNewPart and to the blip's Embed, which is
                    // how the drawing finds its picture bytes. If the two differ, the picture has
                    // no data behind it.
                    string rID = CreateRid();

                    System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath);
                    // Pixel sizes become EMUs at 9525 per pixel, the 96-dpi value (914400 per inch
                    // divided by 96). For example, an 800 x 600 image gives 7,620,000 x 5,715,000.
                    // These sizes come from the source file, so a compressed copy is still shown
                    // at the source's size.
                    Int32 width = img.Width * 9525;
                    Int32 height = img.Height * 9525;
                    // Image.FromFile keeps the file open until it is disposed, so releasing it
                    // here lets the later reads of the same path open it.
                    img.Dispose();
                    GC.Collect();//回收资源

                    ImagePart imgPart;

                    // Every call uses this one fixed path in both branches, and each branch
                    // deletes the file once its bytes are in the part.
                    string tempDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "ReportTemp");
                    string tempFilePath = Path.Combine(tempDir, "temp.jpg");

                    if (!Directory.Exists(tempDir))
                    {
                        Directory.CreateDirectory(tempDir);
                    }
                    if (File.Exists(tempFilePath))
                    {
                        File.Delete(tempFilePath);
                    }
                    // Leaves an empty file at the path with no open handle, so nothing left over
                    // from an earlier call can be read back.
                    File.Create(tempFilePath).Close();

                    // isCompress picks the branch: a JPEG through getThumImage using quality and
                    // multiple, or a full-size PNG copy in which both of those parameters go
                    // unused.
                    if (isCompress)
                    {
                        // The temp file is read back after this call, so the JPEG written there
                        // is what gets embedded.
                        getThumImage(imagePath, quality, multiple, tempFilePath);
                        // The content type and relationship id are set together here, and the
                        // part's data is filled from the temp file just below.
                        imgPart = mainPart.AddNewPart<ImagePart>("image/jpeg", rID);
                        using (FileStream imageStream = File.Open(tempFilePath, System.IO.FileMode.Open))
                        {
                            imgPart.FeedData(imageStream);
                        }
                        // The using block has already closed the stream, because deleting a file
                        // that is still open fails on Windows.
                        File.Delete(tempFilePath);
                    }
                    else
                    {
                        // A copy of the source, which can be drawn on even for a palette image and
                        // leaves the file free. The copy is saved to the temp path as PNG, never over
                        // the source.
                        System.Drawing.Bitmap bitmap;
                        using (System.Drawing.Image source = System.Drawing.Image.FromFile(imagePath)) bitmap = new System.Drawing.Bitmap(source);   //读取所选则的文件文件内容
                        float bitmapWidth = bitmap.Width;                                     //获取所选择文件的宽度
                        float bitmapHeight = bitmap.Height;                                   //获取所选择文件的高度
                        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);//创建Graphics对象
                        g.DrawImage(bitmap, 0, 0, bitmapWidth, bitmapHeight);                                                       //写入图像信息
                        g.Dispose();
                        // PNG data is written even though the path ends in .jpg. The content type
                        // given to the part below is what declares the format.
                        bitmap.Save(tempFilePath, ImageFormat.Png);                               //保存图像文件
                        bitmap.Dispose();
                        imgPart = mainPart.AddNewPart<ImagePart>("image/png", rID);
                        using (FileStream imageStream = File.Open(tempFilePath, System.IO.FileMode.Open))
                        {
                            imgPart.FeedData(imageStream);
                        }
                        File.Delete(tempFilePath);
                    }
                    //添加Paragraph, 设置Paragraph的Justification属性
                    Paragraph paragraph = new Paragraph();

                    ParagraphProperties paragraphPro = new ParagraphProperties();

                    // The justification value decides where the picture sits within its own line,
                    // since the paragraph holds nothing else.
                    Justification imageJustification = new Justification() { Val = justification };

                    paragraphPro.Append(imageJustification);

                    Run run = new Run();

                    RunProperties runPro = new RunProperties();

                    NoProof noProof = new NoProof();

                    runPro.Append(noProof);

                    Drawing drawing = new Drawing();

                    // An inline drawing sits in the text flow like a character, and the zero
                    // distances add no gap around it.
                    DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline inline = new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline()
                    {
                        DistanceFromTop = 0U,
                        DistanceFromBottom = 0U,
                        DistanceFromLeft = 0U,
                        DistanceFromRight = 0U
                    };

                    Int64Value img_width = new Int64Value((long)width);
                    Int64Value img_height = new Int64Value((long)height);
                    // This extent and the Extents in the shape's transform carry the same two
                    // values, so the frame and the drawn picture share one size.
                    DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent extent = new DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent()
                    {
                        Cx = img_width,
                        Cy = img_height
                    };

                    // Reserves 19050 EMU, two pixels at 9525 each, outside the frame on the left
                    // only.
                    DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent effectExtent = new DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent()
                    {
                        LeftEdge = 19050L,
                        TopEdge = 0L,
                        RightEdge = 0L,
                        BottomEdge = 0L
                    };
                    // The id is the picture's number and the name includes the relationship id, so
                    // each inserted picture gets a distinct id and name.
                    DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties docProperties = new DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties()
                    {
                        Id = (uint)imageIndex,
                        Name = "pic" + rID
                    };

                    DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties = new DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties();

                    DocumentFormat.OpenXml.Drawing.GraphicFrameLocks graphicFrameLocks = new DocumentFormat.OpenXml.Drawing.GraphicFrameLocks();
                    // The aspect lock asks editors to keep the width-to-height ratio when the
                    // picture is resized.
                    graphicFrameLocks.NoChangeAspect = true;

                    nonVisualGraphicFrameDrawingProperties.Append(graphicFrameLocks);

                    DocumentFormat.OpenXml.Drawing.Pictures.Picture picture = new DocumentFormat.OpenXml.Drawing.Pictures.Picture();

                    DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties nonVisualPictureProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties();
                    // This id and name are the same for every picture. Only the DocProperties
                    // above carry per-picture values.
                    DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties nonVisualDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties()
                    {
                        Id = 0U,
                        Name = "图片 2"
                    };

                    DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties();
                    DocumentFormat.OpenXml.Drawing.PictureLocks pictureLocks = new DocumentFormat.OpenXml.Drawing.PictureLocks() { NoChangeAspect = true, NoChangeArrowheads = true };
                    nonVisualPictureDrawingProperties.Append(pictureLocks);

                    nonVisualPictureProperties.Append(nonVisualDrawingProperties);
                    nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

                    DocumentFormat.OpenXml.Drawing.Pictures.BlipFill blipFill = new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill();
                    // Embed points at the part added under rID, and the Print compression state
                    // marks the image as print quality.
                    DocumentFormat.OpenXml.Drawing.Blip blip = new DocumentFormat.OpenXml.Drawing.Blip(){ Embed = rID, CompressionState = DocumentFormat.OpenXml.Drawing.BlipCompressionValues.Print };
                    DocumentFormat.OpenXml.Drawing.SourceRectangle sourceRectangle = new DocumentFormat.OpenXml.Drawing.SourceRectangle();

                    // Stretch with an empty fill rectangle scales the whole image to the frame,
                    // and the empty source rectangle above means no cropping.
                    DocumentFormat.OpenXml.Drawing.Stretch stretch = new DocumentFormat.OpenXml.Drawing.Stretch();
                    DocumentFormat.OpenXml.Drawing.FillRectangle fillRectangle = new DocumentFormat.OpenXml.Drawing.FillRectangle();

                    stretch.Append(fillRectangle);

                    blipFill.Append(blip);
                    blipFill.Append(sourceRectangle);
                    blipFill.Append(stretch);

                    DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties shapeProperties = new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties() { BlackWhiteMode = DocumentFormat.OpenXml.Drawing.BlackWhiteModeValues.Auto };

                    DocumentFormat.OpenXml.Drawing.Transform2D transform2D = new DocumentFormat.OpenXml.Drawing.Transform2D();
                    // A zero offset puts the picture at the frame's origin.
                    DocumentFormat.OpenXml.Drawing.Offset offset = new DocumentFormat.OpenXml.Drawing.Offset() { X = 0L, Y = 0L };  
                    DocumentFormat.OpenXml.Drawing.Extents extents = new DocumentFormat.OpenXml.Drawing.Extents() { Cx = img_width, Cy = img_height };

                    
                    transform2D.Append(offset);
                    transform2D.Append(extents);




                    DocumentFormat.OpenXml.Drawing.PresetGeometry presetGeometry = new DocumentFormat.OpenXml.Drawing.PresetGeometry() { Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues.Rectangle };
                    DocumentFormat.OpenXml.Drawing.AdjustValueList adjustValueList = new DocumentFormat.OpenXml.Drawing.AdjustValueList();

                    presetGeometry.Append(adjustValueList);
                    DocumentFormat.OpenXml.Drawing.NoFill noFill = new DocumentFormat.OpenXml.Drawing.NoFill();

                    // The outline's fill is NoFill, so this width draws no visible border.
                    DocumentFormat.OpenXml.Drawing.Outline outline = new DocumentFormat.OpenXml.Drawing.Outline() { Width = 9525 };
                    DocumentFormat.OpenXml.Drawing.NoFill noFill2 = new DocumentFormat.OpenXml.Drawing.NoFill();
                    DocumentFormat.OpenXml.Drawing.Miter miter = new DocumentFormat.OpenXml.Drawing.Miter() { Limit = 800000 };
                    DocumentFormat.OpenXml.Drawing.HeadEnd headEnd = new DocumentFormat.OpenXml.Drawing.HeadEnd();
                    DocumentFormat.OpenXml.Drawing.TailEnd tailEnd = new DocumentFormat.OpenXml.Drawing.TailEnd();

                    outline.Append(noFill2);
                    outline.Append(miter);
                    outline.Append(headEnd);
                    outline.Append(tailEnd);

                    shapeProperties.Append(transform2D);
                    shapeProperties.Append(presetGeometry);
                    shapeProperties.Append(noFill);
                    shapeProperties.Append(outline);

                    //组合,注：顺序不能变
                    picture.Append(nonVisualPictureProperties);
                    picture.Append(blipFill);
                    picture.Append(shapeProperties);

                    // This URI marks the graphic data as a DrawingML picture, which is the kind
                    // the pic element inside it needs.
                    DocumentFormat.OpenXml.Drawing.GraphicData graphicData = new DocumentFormat.OpenXml.Drawing.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };
                    graphicData.Append(picture);

                    DocumentFormat.OpenXml.Drawing.Graphic graphic = new DocumentFormat.OpenXml.Drawing.Graphic();
                    graphic.Append(graphicData);

                    // The children are added in the order the inline schema requires: extent,
                    // effect extent, doc properties, frame properties, then graphic.
                    inline.Append(extent);
                    inline.Append(effectExtent);                    
                    inline.Append(docProperties);
                    inline.Append(nonVisualGraphicFrameDrawingProperties);
                    inline.Append(graphic);

                    drawing.Append(inline);

                    run.Append(runPro);
                    run.Append(drawing);

                    paragraph.Append(paragraphPro);
                    // After this, the counter goes up so the next picture gets the next id, and
                    // the paragraph is added after any content already in the body.
                    paragraph.Append(run);

                    //添加图片序号，并自增
                    this.imageIndex++;

                    //添加Paragraph到Body
                    this.body.Append(paragraph);

                    // The part stays in the package; only the local reference is dropped.
                    imgPart = null;
                    GC.Collect();//回收资源
                }
                catch (Exception error)
                {
                    throw error;
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        #endregion

    }

}
