/*
 * Embeds an image file into the Word package and places it as an inline picture, either in a cell
 * of a TableClass or at the end of a Document body. The image first goes through a temporary file
 * under the application's ReportTemp folder. With compression it becomes a JPEG from getThumImage,
 * and without it the image is copied and saved as PNG. The bytes are fed into a new ImagePart
 * under the id from CreateRid, and that same id is set as the picture's Blip embed, which links
 * the drawing to the stored bytes. Each call also uses and advances the shared imageIndex counter.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace ReportOpenXml
{
    public partial class WordFile
    {
        /// <summary>
        /// imgWidth and imgHeight are the display size in pixels, not the image's own size. quality
        /// and multiple are only used when isCompress is true. hasNewLine chooses between a fresh
        /// paragraph and the last paragraph already in the target cell.
        /// </summary>
        public void InsertImage(string imagePath, object parent, int tableRowIndex, int tableColIndex, DocumentFormat.OpenXml.Wordprocessing.JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight, bool hasNewLine)
        {
            try
            {
                if (parent == null)
                    return;

                // A zero or negative size returns before anything is written, so no temp file or
                // image part is created.
                if (imgWidth <= 0 || imgHeight <= 0)
                    return;

                // DrawingML sizes are in EMUs, and at 96 DPI one pixel is 914400 / 96 = 9525 EMU.
                // For example, 200 × 150 pixels becomes 1,905,000 × 1,428,750 EMU.
                int width = imgWidth * 9525;
                int height = imgHeight * 9525;

                // ID 및 이미지명 불러오기
                string relationshipId = CreateRid();

                string strParent = parent.GetType().ToString();
                // Only the last segment of the full type name is kept, such as "TableClass" or
                // "Document", and later steps branch on that text.
                strParent = strParent.Substring(strParent.LastIndexOf(".") + 1);
                if (strParent == "TableClass")
                {
                    if (((TableClass)parent).CellList.Count < 1)
                        return;

                    // The row index is checked against the row count before it is used to read
                    // that row's column count. Short-circuit evaluation keeps
                    // CellList[tableRowIndex] from being indexed out of range.
                    if (tableRowIndex < 0 || tableColIndex < 0 || tableRowIndex >= ((TableClass)parent).CellList.Count || tableColIndex >= ((TableClass)parent).CellList[tableRowIndex].Count)
                        return;
                }

                ImagePart imagePart;
                string strReportTemp = Path.Combine(Application.StartupPath, "ReportTemp");
                string strTempFile = Path.Combine(strReportTemp, "temp.jpg");

                #region 이미지 파일 임시 저장

                if (!Directory.Exists(strReportTemp))
                    Directory.CreateDirectory(strReportTemp);

                if (File.Exists(strTempFile))
                    File.Delete(strTempFile);

                // Creating and closing an empty file releases the handle at once, so the later
                // save or write can open the same path.
                File.Create(strTempFile).Close();

                #endregion

                #region 원본 이미지 압축
                if (isCompress)
                {
                    #region 원본 이미지 임시 저장
                    // getThumImage receives the temp path along with the quality and multiple used
                    // for compression, and writes a JPEG there.
                    getThumImage(imagePath, quality, multiple, strTempFile);
                    #endregion

                    // The content type matches the JPEG written by getThumImage. The relationship
                    // id given here must be the same one used as the Blip's Embed below.
                    imagePart = mainPart.AddNewPart<ImagePart>("image/jpeg", relationshipId);
                    using (FileStream stream = File.Open(strTempFile, FileMode.Open))
                        imagePart.FeedData(stream);

                    // The temp file is removed once its bytes are in the part, so the next call
                    // starts from the delete-and-create steps above.
                    File.Delete(strTempFile);
                }
                #endregion
                #region 원본이미지 그대로 사용
                else
                {
                    // The uncompressed path redraws a copy of the bitmap, which also takes palette
                    // images and leaves the source file free, and saves it to the temp file as PNG,
                    // then feeds it to the part the same way as the compressed path.
                    Bitmap bmp;
                    using (System.Drawing.Image source = System.Drawing.Image.FromFile(imagePath)) bmp = new Bitmap(source);
                    float bitmapWidth = bmp.Width;
                    float bitmapHeight = bmp.Height;
                    Graphics g = Graphics.FromImage(bmp);
                    g.DrawImage(bmp, 0, 0, bitmapWidth, bitmapHeight);
                    g.Dispose();

                    bmp.Save(strTempFile, System.Drawing.Imaging.ImageFormat.Png);
                    bmp.Dispose();

                    // The part's content type is set here, not taken from the temp file's .jpg
                    // name, so PNG bytes are stored as image/png.
                    imagePart = mainPart.AddNewPart<ImagePart>("image/png", relationshipId);
                    using (FileStream stream = File.Open(strTempFile, FileMode.Open))
                        imagePart.FeedData(stream);

                    File.Delete(strTempFile);
                }


                #endregion

                #region Drawing

                // paragraphIndex stays -1 for Document parents, and for cells with no paragraph,
                // which forces a new paragraph below.
                int paragraphIndex = -1;
                if (strParent == "TableClass")
                {
                    int childElementCount = ((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements.Count;
                    // The scan runs from the last child backwards, so the cell's final paragraph
                    // is found. For children [TableCellProperties, Paragraph, Paragraph], i stops
                    // at 2.
                    for (int i = childElementCount - 1; i >= 0; i--)
                    {
                        if (((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[i].GetType().ToString().EndsWith(".Paragraph"))
                        {
                            paragraphIndex = i;
                            break;
                        }
                    }
                }

                Paragraph paragraph;
                // The image is appended to the existing last paragraph. Its justification replaces
                // that paragraph's alignment, which also moves any text already in it.
                if (!hasNewLine && paragraphIndex >= 0)
                {
                    paragraph = (Paragraph)((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[paragraphIndex];

                    // The alignment goes into the paragraph's own properties.
                    ParagraphProperties pProperties = paragraph.ParagraphProperties ?? paragraph.PrependChild(new ParagraphProperties());
                    Justification jf = new Justification() { Val = justification };

                    pProperties.Justification = jf;
                }
                else
                {
                    paragraph = new Paragraph();

                    ParagraphProperties pProperties = new ParagraphProperties();
                    Justification jf = new Justification() { Val = justification };

                    pProperties.Append(jf);
                    paragraph.Append(pProperties);
                }

                Run run = new Run();
                RunProperties runProperties = new RunProperties();
                NoProof noProof = new NoProof();

                runProperties.Append(noProof);

                Drawing drawing = new Drawing();

                // An inline drawing flows with the paragraph's text like a character, and the zero
                // distances leave no gap around it.
                DW.Inline inline = new DW.Inline() { DistanceFromTop = (UInt32Value)0U, DistanceFromBottom = (UInt32Value)0U, DistanceFromLeft = (UInt32Value)0U, DistanceFromRight = (UInt32Value)0U };
                // This extent and the Transform2D extents below both carry the same width and
                // height, so the frame and the picture shape agree on size.
                DW.Extent extent = new DW.Extent() { Cx = width, Cy = height };
                // The left effect extent of 19050 EMU is two pixels at 9525 EMU each.
                DW.EffectExtent effectExtent = new DW.EffectExtent() { LeftEdge = 19050L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L };
                // The id is the picture's number and the name is derived from the relationship id,
                // so each inserted picture gets a distinct id and name.
                DW.DocProperties docProperties = new DW.DocProperties() { Id = (uint)imageIndex, Name = "pic" + relationshipId };
                DW.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties = new DW.NonVisualGraphicFrameDrawingProperties();
                // Aspect locks ask Word to keep the width-to-height ratio when the picture is
                // resized by hand.
                A.GraphicFrameLocks graphicFrameLocks = new A.GraphicFrameLocks() { NoChangeAspect = true };

                nonVisualGraphicFrameDrawingProperties.Append(graphicFrameLocks);

                A.Graphic graphic = new A.Graphic();
                // This URI marks the graphic data as a DrawingML picture, which tells readers to
                // parse the PIC.Picture child.
                A.GraphicData graphicData = new A.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };
                PIC.Picture picture = new PIC.Picture();
                PIC.NonVisualPictureProperties nonVisualPictureProperties = new PIC.NonVisualPictureProperties();
                PIC.NonVisualDrawingProperties nonVisualDrawingProperties = new PIC.NonVisualDrawingProperties() { Id = (UInt32Value)0U, Name = "picProperties" + relationshipId };
                PIC.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties = new PIC.NonVisualPictureDrawingProperties();
                A.PictureLocks pictureLocks = new A.PictureLocks() { NoChangeAspect = true, NoChangeArrowheads = true };

                nonVisualPictureDrawingProperties.Append(pictureLocks);

                nonVisualPictureProperties.Append(nonVisualDrawingProperties);
                nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

                PIC.BlipFill blipFill = new PIC.BlipFill();
                // Embed points to the ImagePart added above through the shared relationship id.
                // Without it the picture would render empty.
                A.Blip blip = new A.Blip() { Embed = relationshipId, CompressionState = A.BlipCompressionValues.Print };
                A.SourceRectangle sourceRectangle = new A.SourceRectangle();

                // Stretch with a fill rectangle scales the image to fill the frame. The shown size
                // is therefore imgWidth × imgHeight whatever the bitmap's real pixel size.
                A.Stretch stretch = new A.Stretch();
                A.FillRectangle fillRectangle = new A.FillRectangle();

                stretch.Append(fillRectangle);

                blipFill.Append(blip);
                blipFill.Append(sourceRectangle);
                blipFill.Append(stretch);

                PIC.ShapeProperties shapeProperties = new PIC.ShapeProperties() { BlackWhiteMode = A.BlackWhiteModeValues.Auto };

                A.Transform2D transform2D = new A.Transform2D();
                A.Offset offset = new A.Offset() { X = 0L, Y = 0L };
                A.Extents extents = new A.Extents() { Cx = width, Cy = height };

                transform2D.Append(offset);
                transform2D.Append(extents);

                A.PresetGeometry presetGeometry = new A.PresetGeometry() { Preset = A.ShapeTypeValues.Rectangle };
                A.AdjustValueList adjustValueList = new A.AdjustValueList();

                presetGeometry.Append(adjustValueList);

                A.NoFill noFill = new A.NoFill();
                // The outline is 9525 EMU, one pixel, wide, but its NoFill child makes it
                // invisible.
                A.Outline outline = new A.Outline() { Width = 9525 };
                A.NoFill noFill2 = new A.NoFill();
                A.Miter miter = new A.Miter() { Limit = 800000 };
                A.HeadEnd headEnd = new A.HeadEnd();
                A.TailEnd tailEnd = new A.TailEnd();

                outline.Append(noFill2);
                outline.Append(miter);
                outline.Append(headEnd);
                outline.Append(tailEnd);

                // Children are appended in schema order: transform, geometry, fill, then outline.
                // Reordering these appends changes the element order in the XML.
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

                drawing.Append(inline);

                // Run properties are appended before the drawing because they must be the run's
                // first child.
                run.Append(runProperties);
                run.Append(drawing);
                paragraph.Append(run);

                // The counter moves up only after its value was used as the DocProperties id, so
                // the next picture gets the next number.
                imageIndex += 1;
                #endregion

                if (strParent == "TableClass")
                {
                    // A reused paragraph is already inside the cell, so only a newly built
                    // paragraph is appended to it.
                    if (hasNewLine || paragraphIndex < 0)
                        ((TableClass)parent).CellList[tableRowIndex][tableColIndex].AppendChild<Paragraph>(paragraph);
                }
                else if (strParent == "Document")
                {
                    ((Document)parent).Body.AppendChild<Paragraph>(paragraph);
                }

                imagePart = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
