/*
 * Embeds a picture file into the Word package and places it as an inline drawing, either at the
 * end of the document body or inside one cell of a TableClass. The picture's pixel size is read
 * first and turned into the drawing's extent. The bytes are then written to a shared temporary
 * file, as compressed JPEG through getThumImage or as PNG, and fed into a new ImagePart whose
 * relationship id the drawing's Blip points to. The drawing goes into a run, and the run goes into
 * either a fresh paragraph or the cell's last paragraph. imageIndex and mainPart are shared with
 * the rest of WordFile, and imageIndex moves forward once per inserted picture.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using WP = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// 插入图片到指定对象中
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        /// <param name="parent">指定对象，为null则不插入;类型包括有TableClass、文件本身（Document）</param>
        /// <param name="tableRowIndex">表格的行（如果位置不存在则不插入图片）（如果没有指定表格，该参数默认为-1）</param>
        /// <param name="tableColIndex">表格的列（如果位置不存在则不插入图片）（如果没有指定表格，该参数默认为-1）</param>
        /// <param name="justification">图片的水平对齐方式（左，中，右）</param>
        /// <param name="quality">如果压缩，指定图片的质量（1-100之间），1为压缩最大的（图片质量最差），100为对压缩小的图片（图片质量最好）</param>
        /// <param name="isCompress">是否压缩图片（压缩图片大小与图片中文字多少成正比）；参见quality属性</param>
        /// <param name="multiple">如果压缩，指定图片质量大小, 1-10（参见quality属性）</param>
        /// <param name="hasNewLine">为真时新建段落插入图片；为假并且单元格中已有段落时，插入图片到最后一个段落</param>
        public void InsertImage(string imagePath, object parent, int tableRowIndex, int tableColIndex, JustificationValues justification, bool isCompress, long quality, int multiple, bool hasNewLine)
        {
            try
            {
                System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath);
                // Pixels become EMUs at 9525 per pixel, the 96 DPI rate, so an 800 x 600 picture
                // gets an extent of 7,620,000 x 5,715,000.
                int imageWidth = img.Width * 9525;
                int imageHeight = img.Height * 9525;
                img.Dispose();

                // The file is opened before this check, so an unreadable path still throws when
                // parent is null.
                if (parent == null) return;

                // The same id names the new ImagePart and goes into Blip.Embed, which is how the
                // drawing finds its picture data.
                string imageRelationId = CreateRid();
                // Only the short class name is compared below, so "TableClass" and "Document"
                // choose where the paragraph goes.
                string parentType = parent.GetType().ToString();
                parentType = parentType.Substring(parentType.LastIndexOf(".") + 1);

                if (parentType == "TableClass")
                {
                    //判断表格及指定位置是否存在，如果不存在，则不插入
                    if (((TableClass)parent).CellList.Count < 1)
                        return;
                    // CellList is indexed as rows, then cells in that row. With 3 rows and row 1
                    // holding 2 cells, (1,1) goes ahead and (1,2) returns without inserting
                    // anything.
                    if (tableRowIndex >= 0 && tableColIndex >= 0 && tableRowIndex < ((TableClass)parent).CellList.Count
                        && tableColIndex < ((TableClass)parent).CellList[tableRowIndex].Count)
                    { }
                    else
                        return;
                }

                //加载图像
                ImagePart imagepart;
                // One fixed temporary path is used by both branches, and it is deleted after its
                // bytes are fed into the part.
                string tempFolder = System.IO.Path.Combine(Application.StartupPath, "ReportTemp");
                string tempImagePath = System.IO.Path.Combine(tempFolder, "temp.jpg");

                if (!System.IO.Directory.Exists(tempFolder))
                    System.IO.Directory.CreateDirectory(tempFolder);
                // Any leftover file is removed and an empty one is created, so the writer below
                // always starts from a fresh file.
                if (System.IO.File.Exists(tempImagePath))
                    System.IO.File.Delete(tempImagePath);
                System.IO.File.Create(tempImagePath).Close();

                //将图片复制到临时文件夹temp中
                if (isCompress)
                {
                    // getThumImage writes the compressed picture to tempImagePath as JPEG.
                    getThumImage(imagePath, quality, multiple, tempImagePath);
                    // The declared content type has to match the bytes being fed, here the JPEG
                    // that getThumImage writes.
                    imagepart = mainPart.AddNewPart<ImagePart>("image/jpeg", imageRelationId);
                    using (System.IO.FileStream imageStream = System.IO.File.Open(tempImagePath, System.IO.FileMode.Open))
                        imagepart.FeedData(imageStream);
                    System.IO.File.Delete(tempImagePath);
                }
                else
                {
                    // A copy of the picture, so that a palette image can be drawn on and the source
                    // file is not held; it is saved as PNG, the content type declared for the part.
                    Bitmap bmp;
                    using (System.Drawing.Image source = System.Drawing.Image.FromFile(imagePath)) bmp = new Bitmap(source);
                    float width = bmp.Width;
                    float height = bmp.Height;
                    Graphics g = Graphics.FromImage(bmp);
                    g.DrawImage(bmp, 0, 0, width, height);
                    g.Dispose();
                    bmp.Save(tempImagePath, ImageFormat.Png);
                    bmp.Dispose();
                    // The file name still ends in .jpg, but the part gets its format from this
                    // content type and not from the name.
                    imagepart = mainPart.AddNewPart<ImagePart>("image/png", imageRelationId);
                    using (System.IO.FileStream imageStream = System.IO.File.Open(tempImagePath, System.IO.FileMode.Open))
                        imagepart.FeedData(imageStream);
                    System.IO.File.Delete(tempImagePath);
                }

                // paragraphIndex stays -1 for a Document parent or a cell with no paragraph, which
                // forces a new paragraph below.
                int paragraphIndex = -1;
                // This search runs only for table cells, because a Document parent always gets a
                // new paragraph.
                if (parentType == "TableClass")
                {
                    int childElementsCount = ((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements.Count;
                    // Scanning from the end finds the cell's last Paragraph child. Other children,
                    // such as nested tables, are skipped by matching on the type name.
                    for (int i = childElementsCount - 1; i >= 0; i--)
                    {
                        if (((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[i].GetType().ToString().EndsWith(".Paragraph"))
                        {
                            paragraphIndex = i;
                            break;
                        }
                    }
                }

                Paragraph paragraph;
                // hasNewLine false and a paragraph found at child 2 puts the picture at the end of
                // that paragraph. Otherwise a new paragraph is built and attached further down.
                if (!hasNewLine && paragraphIndex >= 0)
                {
                    // Reusing the existing paragraph replaces the alignment in its own properties.
                    paragraph = (Paragraph)((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[paragraphIndex];
                    // PrependChild keeps the paragraph properties as the first child, which is
                    // where the schema requires them.
                    ParagraphProperties thisPP = paragraph.ParagraphProperties ?? paragraph.PrependChild(new ParagraphProperties());
                    Justification thisjust = new Justification() { Val = justification };
                    thisPP.Justification = thisjust;
                }
                else
                {
                    // The new paragraph carries only the requested alignment, and it is not
                    // attached until the type check at the end.
                    paragraph = new Paragraph();
                    ParagraphProperties thisPP = new ParagraphProperties();
                    Justification thisjust = new Justification() { Val = justification };
                    thisPP.Append(thisjust);
                    paragraph.Append(thisPP);
                }
                Run thisRun = new Run();

                // NoProof on the run keeps spelling and grammar checking off the picture run.
                RunProperties thisRP = new RunProperties();
                NoProof thisNoproof = new NoProof();
                thisRP.Append(thisNoproof);

                // An inline drawing moves with the text. Its Extent and the Transform2D Extents
                // get the same EMU size, so the picture appears at its pixel size at 96 DPI.
                var element =
                     new Drawing(
                         new WP.Inline(
                             new WP.Extent() { Cx = imageWidth, Cy = imageHeight },
                             new WP.EffectExtent()
                             {
                                 LeftEdge = 19050L,
                                 TopEdge = 0L,
                                 RightEdge = 0L,
                                 BottomEdge = 0L
                             },
                             new WP.DocProperties()
                             {
                                 Id = (uint)imageIndex,
                                 Name = "pic" + imageRelationId
                             },
                             new WP.NonVisualGraphicFrameDrawingProperties(
                                 new A.GraphicFrameLocks() { NoChangeAspect = true }),
                             new A.Graphic(
                                 new A.GraphicData(
                                     new PIC.Picture(
                                         new PIC.NonVisualPictureProperties(
                                             new PIC.NonVisualDrawingProperties()
                                             {
                                                 Id = (UInt32Value)0U,
                                                 Name = "picProperties" + imageRelationId
                                             },
                                             new PIC.NonVisualPictureDrawingProperties(
                                                new A.PictureLocks()
                                                {
                                                    NoChangeAspect = true,
                                                    NoChangeArrowheads = true
                                                })),
                                         new PIC.BlipFill(
                                             new A.Blip()
                                             {
                                                 Embed = imageRelationId,
                                                 CompressionState = A.BlipCompressionValues.Print
                                             },
                                             new A.SourceRectangle(),
                                             new A.Stretch(
                                                 new A.FillRectangle())),
                                         new PIC.ShapeProperties(
                                             new A.Transform2D(
                                                 new A.Offset() { X = 0L, Y = 0L },
                                                 new A.Extents()
                                                   {
                                                       Cx = imageWidth,
                                                       Cy = imageHeight
                                                   }),
                                             new A.PresetGeometry(
                                                 new A.AdjustValueList()
                                             )
                                             {
                                                 Preset = A.ShapeTypeValues.Rectangle
                                             },
                                             new A.NoFill(),
                                             new A.Outline(
                                                         new A.NoFill(),
                                                         new A.Miter() { Limit = 800000 },
                                                         new A.HeadEnd(),
                                                         new A.TailEnd())
                                             {
                                                 // The outline width is 9525 EMU, one pixel at 96
                                                 // DPI, but NoFill means no line is drawn.
                                                 Width = 9525
                                             })
                                         {
                                             // Auto lets the viewer choose how the picture renders
                                             // in black-and-white mode.
                                             BlackWhiteMode = A.BlackWhiteModeValues.Auto
                                         }
                                         )
                                    )
                                 {
                                     // This DrawingML picture namespace tells the reader that the
                                     // graphic data holds a pic:pic element.
                                     Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture"
                                 })
                             )
                         {
                             // Zero distances mean no extra space around the inline picture.
                             DistanceFromTop = (UInt32Value)0U,
                             DistanceFromBottom = (UInt32Value)0U,
                             DistanceFromLeft = (UInt32Value)0U,
                             DistanceFromRight = (UInt32Value)0U
                         });

                // The run properties are appended before the drawing because they must be the
                // run's first child.
                thisRun.Append(thisRP);
                thisRun.Append(element);
                paragraph.Append(thisRun);

                // imageIndex numbers the drawings, so each gets its own DocProperties Id.
                imageIndex++;
                if (parentType == "TableClass")
                {
                    // A reused paragraph is already inside the cell, so only a newly built
                    // paragraph is appended here.
                    if (hasNewLine || paragraphIndex < 0)
                        ((TableClass)parent).CellList[tableRowIndex][tableColIndex].AppendChild(paragraph);
                }
                else if (parentType == "Document")
                    ((Document)parent).Body.AppendChild(paragraph);


                // Only the local reference is cleared. The part stays in the package under
                // mainPart.
                imagepart = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or an unreadable image, reaches the caller
                // from here, and nothing inserted before the failure is rolled back.
                throw ex;
            }
        }


    }
}
