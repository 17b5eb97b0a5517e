/*
 * Appends one picture, as its own paragraph at the end of the document body, sized from pixel
 * dimensions. The source file is re-encoded through a temporary file under the application folder,
 * either as a reduced JPEG from getThumImage or as a PNG copy made with System.Drawing. The bytes
 * go into a new ImagePart of the class's mainPart under a relationship id from CreateRid. A
 * DrawingML inline tree is then built that points at that id. The method relies on the shared
 * mainPart, body and imageIndex fields, and raises imageIndex once per inserted picture.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;

using dw = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using a = DocumentFormat.OpenXml.Drawing;
using pic = DocumentFormat.OpenXml.Drawing.Pictures;


namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="imagePath"></param>
        public void InsertImage(string imagePath, JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            // Both handlers rethrow, so every failure reaches the caller. The body is only changed
            // by the final append, so a failure before it adds no paragraph.
            try
            {
                try
                {
                    // A zero or negative size ends the call silently, before any relationship id,
                    // temp file or part is created.
                    if (imgWidth <= 0 || imgHeight <= 0)
                    {
                        return;
                    }

                    // The same id names the new ImagePart and later goes into the Blip's Embed,
                    // which is how the drawing finds its image bytes.
                    string rId = CreateRid();

                    // Pixels are turned into EMUs at 9525 per pixel, which is 914400 EMU per inch
                    // divided by 96 pixels per inch. For example, a 200 x 150 image gives cx =
                    // 1,905,000 and cy = 1,428,750.
                    long cx = imgWidth * 9525;
                    long cy = imgHeight * 9525;

                    ImagePart part;

                    // Both branches share one fixed temp path.
                    string tempDir = Path.Combine(Application.StartupPath, "ReportTemp");
                    string filePath = Path.Combine(tempDir, "temp.jpg"); //临时文件，用后删除

                    if (!Directory.Exists(tempDir))
                    {
                        Directory.CreateDirectory(tempDir);
                    }

                    // Any leftover file is removed and an empty one is created, so the path exists
                    // before either branch writes it and File.Open with FileMode.Open can succeed.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    File.Create(filePath).Close();
                    if (isCompress)
                    {
                        // The reduced image is written to filePath as JPEG and then read back from
                        // there like the uncompressed branch.
                        getThumImage(imagePath, quality, multiple, filePath);

                        // The content type is stated as JPEG here to match what getThumImage
                        // wrote.
                        part = mainPart.AddNewPart<ImagePart>("image/jpeg", rId);
                        using (FileStream stream = File.Open(filePath, FileMode.Open))
                        {
                            part.FeedData(stream);
                        }

                        // The temp file is deleted only after the stream is closed, because the
                        // using block has ended.
                        File.Delete(filePath);
                    }
                    else
                    {
                        // Here a copy of the source image, which leaves the file free and can be
                        // drawn on even for a palette image, is re-saved as PNG through
                        // System.Drawing to the temp file, so only the copy is fed into the package.
                        Bitmap bitmap;
                        using (System.Drawing.Image source = System.Drawing.Image.FromFile(imagePath)) bitmap = new Bitmap(source);
                        float width = bitmap.Width;
                        float height = bitmap.Height;
                        Graphics g = Graphics.FromImage(bitmap);
                        g.DrawImage(bitmap, 0, 0, width, height);
                        g.Dispose();

                        // PNG data is written even though the path ends in .jpg. Only the stream
                        // content and the "image/png" content type below go into the package, so
                        // the file name does not matter.
                        bitmap.Save(filePath, ImageFormat.Png);
                        bitmap.Dispose();

                        part = mainPart.AddNewPart<ImagePart>("image/png", rId);
                        using (FileStream stream = File.Open(filePath, FileMode.Open))
                        {
                            part.FeedData(stream);
                        }

                        File.Delete(filePath);
                    }

                    // The built elements are appended in schema order: paragraph properties before
                    // the run, run properties before the drawing, and later the inline children in
                    // the order extent, effect extent, docPr, frame properties, graphic. Word
                    // expects these sequences.
                    Paragraph para = new Paragraph();

                    ParagraphProperties paraPr = new ParagraphProperties();
                    // The caller's justification value sets the paragraph alignment, which
                    // positions the inline picture on its line.
                    Justification imageJustification = new Justification() { Val = justification };
                    paraPr.Append(imageJustification);

                    Run run = new Run();

                    RunProperties runPr = new RunProperties();
                    NoProof noProof = new NoProof();
                    runPr.Append(noProof);

                    Drawing draw = new Drawing();

                    // Zero distances mean no extra space around the inline picture.
                    dw.Inline inline = new dw.Inline()
                    {
                        DistanceFromTop = (UInt32Value)0U,
                        DistanceFromBottom = (UInt32Value)0U,
                        DistanceFromLeft = (UInt32Value)0U,
                        DistanceFromRight = (UInt32Value)0U,
                    };
                    // This extent is the size the picture takes in the text flow. The Transform2D
                    // extents below repeat cx and cy so that the shape size agrees with it.
                    dw.Extent extent = new dw.Extent() { Cx = cx, Cy = cy };

                    // The left edge of 19050 EMU equals two pixels at 9525 EMU each.
                    dw.EffectExtent effectExtent = new dw.EffectExtent()
                    {
                        LeftEdge = 19050L,
                        TopEdge = 0L,
                        RightEdge = 0L,
                        BottomEdge = 0L
                    };
                    // The id is the picture's number and the name includes the relationship id, so
                    // each picture gets a distinct id and name.
                    dw.DocProperties docProperties = new dw.DocProperties()
                    {
                        Id = (uint)imageIndex,
                        Name = "pic" + rId
                    };

                    dw.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties = new dw.NonVisualGraphicFrameDrawingProperties();

                    // NoChangeAspect asks the editor to keep the width-to-height ratio when the
                    // frame is resized.
                    a.GraphicFrameLocks graphicFrameLocks = new a.GraphicFrameLocks() { NoChangeAspect = true };
                    nonVisualGraphicFrameDrawingProperties.Append(graphicFrameLocks);

                    a.Graphic graphic = new a.Graphic();

                    // This URI marks the graphic data as a picture, so its child is read as
                    // pic:pic.
                    a.GraphicData graphicData = new a.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };

                    pic.Picture picture = new pic.Picture();

                    pic.NonVisualPictureProperties nonVisualPictureProperties = new pic.NonVisualPictureProperties();

                    // Every picture gets the same id 0 and name here. The distinct identifiers are
                    // the ones set on docProperties.
                    pic.NonVisualDrawingProperties nonVisualDrawingProperties = new pic.NonVisualDrawingProperties()
                    {
                        Id = (UInt32Value)0U,
                        Name = "图片 2"
                    };

                    pic.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties = new pic.NonVisualPictureDrawingProperties();

                    a.PictureLocks pictureLocks = new a.PictureLocks() { NoChangeAspect = true, NoChangeArrowheads = true };
                    nonVisualPictureDrawingProperties.Append(pictureLocks);

                    nonVisualPictureProperties.Append(nonVisualDrawingProperties);
                    nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

                    pic.BlipFill blipFill = new pic.BlipFill();
                    // Embed must equal the id the ImagePart was added under, or the picture shows
                    // no image.
                    a.Blip blip = new a.Blip()
                    {
                        Embed = rId,
                        CompressionState = a.BlipCompressionValues.Print
                    };

                    a.SourceRectangle sourceRectangle = new a.SourceRectangle();
                    // Stretch with FillRectangle scales the image to fill the whole shape, so a cx
                    // and cy with a different ratio than the pixels would distort it.
                    a.Stretch stretch = new a.Stretch();

                    a.FillRectangle fillRectangle = new a.FillRectangle();
                    stretch.Append(fillRectangle);

                    blipFill.Append(blip);
                    blipFill.Append(sourceRectangle);
                    blipFill.Append(stretch);

                    pic.ShapeProperties shapeProperties = new pic.ShapeProperties() { BlackWhiteMode = a.BlackWhiteModeValues.Auto };

                    a.Transform2D transform2D = new a.Transform2D();
                    a.Offset offset = new a.Offset() { X = 0L, Y = 0L };
                    a.Extents extents = new a.Extents() { Cx = cx, Cy = cy };

                    transform2D.Append(offset);
                    transform2D.Append(extents);

                    a.PresetGeometry presetGeometry = new a.PresetGeometry() { Preset = a.ShapeTypeValues.Rectangle };
                    a.AdjustValueList adjustValueList = new a.AdjustValueList();
                    presetGeometry.Append(adjustValueList);

                    a.NoFill noFill = new a.NoFill();

                    // The outline is one pixel wide (9525 EMU) but has NoFill, so no border is
                    // drawn.
                    a.Outline outline = new a.Outline() { Width = 9525 };
                    a.NoFill noFill2 = new a.NoFill();
                    a.Miter miter = new a.Miter() { Limit = 800000 };
                    a.HeadEnd headEnd = new a.HeadEnd();
                    a.TailEnd tailEnd = new a.TailEnd();

                    outline.Append(noFill2);
                    outline.Append(miter);
                    outline.Append(headEnd);
                    outline.Append(tailEnd);

                    shapeProperties.Append(transform2D);
                    shapeProperties.Append(presetGeometry);
                    shapeProperties.Append(noFill);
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

                    draw.Append(inline);

                    run.Append(runPr);
                    run.Append(draw);


                    para.Append(paraPr);
                    para.Append(run);

                    // The index is raised only after it has been used in docProperties, so the
                    // next call gets the following number. A call that throws earlier leaves it
                    // unchanged.
                    imageIndex++;

                    // Only here does the document body change, and the paragraph always goes after
                    // all existing content.
                    body.Append(para);

                    part = null;
                    GC.Collect();

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
