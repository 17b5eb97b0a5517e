/*
 * Inserts a bitmap, resized to a requested pixel size, into a Word document's body or into one
 * table cell as an inline picture. The short public overload targets the main document body and
 * always starts a new paragraph, while the long overload does all the work. The image is encoded
 * as JPEG, either through a temporary file or through a Base64 round trip, and fed into a new
 * image part of mainPart under a fresh relationship id. That same id is embedded in a DrawingML
 * picture tree, which is wrapped in a run and placed in a paragraph. The shared counter imageIndex
 * supplies each picture's drawing Id and is advanced only after a picture has been fully built.
 */
namespace ReportOpenXml
{

    public partial class WordFile
    {

        /// <summary>
        /// 插入图片到文档中，指定图片宽高
        /// </summary>
        public void InsertImage(System.Drawing.Image image, DocumentFormat.OpenXml.Wordprocessing.JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            // Passing the document itself makes the simple type name "Document", so the -1 row and
            // column are never checked and the paragraph is appended to the body.
            InsertImage(image, mainPart.Document, -1, -1, justification, isCompress, quality, multiple, imgWidth, imgHeight, true);
        }

        /// <summary>
        /// Steps in order: resize the image, validate the target, store the JPEG part, choose or
        /// create a paragraph, build the inline drawing and attach it; an early return leaves no
        /// part or paragraph behind, apart from the resize and the id taken from CreateRid.
        /// </summary>
        public void InsertImage(System.Drawing.Image image, object parent, int tableRowIndex, int tableColIndex, DocumentFormat.OpenXml.Wordprocessing.JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight, bool hasNewLine)
        {
            // The resize happens before the null and range checks, so this bitmap is created
            // even when the method returns early, and the finally block releases it; imgWidth and
            // imgHeight must be positive or the Bitmap constructor throws.
            image = new System.Drawing.Bitmap(image, imgWidth, imgHeight);
            try
            {

                // Sizes are converted to EMUs at 9525 per pixel, which is 914400 per inch divided
                // by 96 dpi; a 200-pixel width becomes 1,905,000, and sizes above 225,474 pixels
                // no longer fit in an int.
                int imageWidth = image.Width * 9525;
                int imageHeight = image.Height * 9525;

                // A null parent returns before anything is added to the package.
                if (parent == null)
                {
                    return;
                }

                // rid is the relationship id that ties the image part to the Blip's Embed
                // attribute further down.
                string rid = CreateRid();
                
                string parentType = parent.GetType().ToString();
                // Only the simple type name is kept, so
                // "DocumentFormat.OpenXml.Wordprocessing.Document" becomes "Document"; any name
                // other than "TableClass" or "Document" still adds the image part, but the
                // paragraph is attached nowhere.
                parentType = parentType.Substring(parentType.LastIndexOf(".") + 1);

                if (parentType == "TableClass")
                {
                    if (((TableClass)parent).CellList.Count < 1)
                    {
                        return;
                    }
                    else
                    {
                        // CellList is indexed as [row][column] and rows may differ in length; with
                        // 3 rows where row 1 has 2 cells, (1, 2) returns here.
                        if (tableRowIndex < 0 || tableColIndex < 0 || tableRowIndex >= ((TableClass)parent).CellList.Count || tableColIndex >= ((TableClass)parent).CellList[tableRowIndex].Count)
                        {
                            return;
                        }
                    }
                }


                DocumentFormat.OpenXml.Packaging.ImagePart imagePart;
                int paragraphIndex;
                int i;

                if (isCompress)
                {
                    // The temporary JPEG always uses the same fixed name under the application's
                    // startup folder and is removed both before and after use.
                    string tempPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "ReportTemp");
                    string tempImagePath = System.IO.Path.Combine(tempPath, "temp.jpg");
                    if (System.IO.Directory.Exists(tempPath) == false)
                    {
                        System.IO.Directory.CreateDirectory(tempPath);
                    }

                    if (System.IO.File.Exists(tempImagePath))
                    {
                        System.IO.File.Delete(tempImagePath);
                    }
                    // An empty file is left at the path before getThumImage is called with it.
                    System.IO.File.Create(tempImagePath).Close();

                    getThumImage(image, quality, multiple, tempImagePath);

                    // The compressed data is the JPEG that getThumImage wrote; rid links this part
                    // to the Blip below.
                    imagePart = mainPart.AddNewPart<DocumentFormat.OpenXml.Packaging.ImagePart>("image/jpeg", rid);

                    // The using block closes the file before the Delete below, which would
                    // otherwise fail while File.Open still holds it.
                    using (System.IO.Stream imageStream = System.IO.File.Open(tempImagePath, System.IO.FileMode.Open))
                    {
                        imagePart.FeedData(imageStream);
                    }

                    System.IO.File.Delete(tempImagePath);

                }
                else
                {
                    // Both branches register the part as image/jpeg under the same rid.
                    imagePart = mainPart.AddNewPart<DocumentFormat.OpenXml.Packaging.ImagePart>("image/jpeg", rid);

                    // The uncompressed path encodes the bitmap as JPEG to Base64 and then decodes it
                    // back into a stream for the part.
                    System.IO.Stream stream = GetBinaryDataStream(GetBase64String(image));

                    imagePart.FeedData(stream);
                }



                // Minus one means no reusable paragraph; for a Document parent it stays -1, so a
                // new paragraph is always built.
                paragraphIndex = -1;

                if (parentType == "TableClass")
                {
                    // Scans from the end, so paragraphIndex holds the last Paragraph child of the
                    // cell.
                    for (i = ((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements.Count - 1; i >= 0; i--)
                    {
                        // Matching on the ".Paragraph" suffix of the full type name picks
                        // Wordprocessing paragraphs and skips tables or other cell children.
                        if (((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[i].GetType().ToString().EndsWith(".Paragraph"))
                        {
                            paragraphIndex = i;
                            break;
                        }
                    }
                }

                DocumentFormat.OpenXml.Wordprocessing.Paragraph p;

                // The picture joins the cell's last paragraph only when hasNewLine is false and
                // such a paragraph exists, and that paragraph's alignment is overwritten; in every
                // other case a fresh paragraph is built.
                if (!hasNewLine && paragraphIndex >= 0)
                {
                    p = (DocumentFormat.OpenXml.Wordprocessing.Paragraph)((TableClass)parent).CellList[tableRowIndex][tableColIndex].ChildElements[paragraphIndex];

                    // The alignment goes into the paragraph's own properties, which come first.
                    DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties paragraphProperties = p.ParagraphProperties ?? p.PrependChild(new DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties());

                    DocumentFormat.OpenXml.Wordprocessing.Justification justification1 = new DocumentFormat.OpenXml.Wordprocessing.Justification()
                    {
                        Val = justification
                    };

                    paragraphProperties.Justification = justification1;
                }
                else
                {
                    // The properties are appended before the run so that pPr stays the first child
                    // of the new paragraph.
                    p = new DocumentFormat.OpenXml.Wordprocessing.Paragraph();

                    DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties paragraphProperties = new DocumentFormat.OpenXml.Wordprocessing.ParagraphProperties();

                    DocumentFormat.OpenXml.Wordprocessing.Justification justification1 = new DocumentFormat.OpenXml.Wordprocessing.Justification()
                    {
                        Val = justification
                    };

                    paragraphProperties.Append(justification1);

                    p.Append(paragraphProperties);
                }

                // The run carries a NoProof property, followed by the drawing.
                DocumentFormat.OpenXml.Wordprocessing.Run r = new DocumentFormat.OpenXml.Wordprocessing.Run();

                DocumentFormat.OpenXml.Wordprocessing.RunProperties runProperties = new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                DocumentFormat.OpenXml.Wordprocessing.NoProof noProof1 = new DocumentFormat.OpenXml.Wordprocessing.NoProof();

                runProperties.Append(noProof1);

                DocumentFormat.OpenXml.Wordprocessing.Drawing drawing1 = new DocumentFormat.OpenXml.Wordprocessing.Drawing();

                // An inline drawing flows with the text, and its zero distances leave no extra gap
                // around it.
                DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline DrawWordprocessingInline1 = new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline()
                {
                    DistanceFromTop = 0U,
                    DistanceFromBottom = 0U,
                    DistanceFromLeft = 0U,
                    DistanceFromRight = 0U
                };

                // These EMU sizes must equal the Extents in the shape transform below, or the
                // frame and picture sizes disagree.
                DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent extent = new DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent()
                {
                    Cx = imageWidth, //L 寬
                    Cy = imageHeight   //H 高
                };

                // The 19050 EMU left edge equals two pixels at 9525 each.
                DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent effectExtent = new DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent()
                {
                    LeftEdge = 19050L,
                    TopEdge = 0L,
                    RightEdge = 0L,
                    BottomEdge = 0L
                };

                // Every picture gets its number as drawing Id, so the pictures in one document
                // have their own Ids; the name is made unique by rid.
                DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties docProperties = new DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties()
                {
                    Id = (uint)imageIndex,
                    Name = "pic" + rid
                };

                DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties drawFrame = new DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties();

                DocumentFormat.OpenXml.Drawing.GraphicFrameLocks graphicFrameLocks = new DocumentFormat.OpenXml.Drawing.GraphicFrameLocks()
                {
                    NoChangeAspect = true
                };

                drawFrame.Append(graphicFrameLocks);

                DocumentFormat.OpenXml.Drawing.Graphic graphic1 = new DocumentFormat.OpenXml.Drawing.Graphic();

                // This URI marks the graphic data as a picture, which must match the Picture child
                // appended to it.
                DocumentFormat.OpenXml.Drawing.GraphicData graphicData = new DocumentFormat.OpenXml.Drawing.GraphicData()
                {
                    Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture"
                };

                DocumentFormat.OpenXml.Drawing.Pictures.Picture picture = new DocumentFormat.OpenXml.Drawing.Pictures.Picture();
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties nonVisualPictureProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties();

                // Inside the picture, Id 0 is used and only the name varies with rid.
                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties nonVisualDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties()
                {
                    Id = 0U,
                    Name = "picProperties" + rid
                };

                DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties nonVisualPictureDrawingProperties = new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties();

                DocumentFormat.OpenXml.Drawing.PictureLocks pictureLocks = new DocumentFormat.OpenXml.Drawing.PictureLocks()
                {
                    NoChangeAspect = true,
                    NoChangeArrowheads = true
                };

                nonVisualPictureDrawingProperties.Append(pictureLocks);

                nonVisualPictureProperties.Append(nonVisualDrawingProperties);
                nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

                DocumentFormat.OpenXml.Drawing.Pictures.BlipFill blipFill = new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill();

                // Embed = rid resolves to the image part added above; a different id would leave
                // the picture without data.
                DocumentFormat.OpenXml.Drawing.Blip blip = new DocumentFormat.OpenXml.Drawing.Blip()
                {
                    Embed = rid,
                    CompressionState = DocumentFormat.OpenXml.Drawing.BlipCompressionValues.Print
                };

                DocumentFormat.OpenXml.Drawing.SourceRectangle sourceRectangle = new DocumentFormat.OpenXml.Drawing.SourceRectangle();

                // Stretch with an empty FillRectangle scales the whole image to fill the extent.
                DocumentFormat.OpenXml.Drawing.Stretch stretch = new DocumentFormat.OpenXml.Drawing.Stretch();
                DocumentFormat.OpenXml.Drawing.FillRectangle fillRectangle = new DocumentFormat.OpenXml.Drawing.FillRectangle();

                stretch.Append(fillRectangle);

                blipFill.Append(blip);
                blipFill.Append(sourceRectangle);
                blipFill.Append(stretch);

                // ShapeProperties receives, in schema order, the transform, the rectangle
                // geometry, the fill and the outline.
                DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties shapeProperties = new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties()
                {
                    BlackWhiteMode = DocumentFormat.OpenXml.Drawing.BlackWhiteModeValues.Auto
                };

                DocumentFormat.OpenXml.Drawing.Transform2D transform2D1 = new DocumentFormat.OpenXml.Drawing.Transform2D();
                DocumentFormat.OpenXml.Drawing.Offset offset1 = new DocumentFormat.OpenXml.Drawing.Offset()
                {
                    X = 0L,
                    Y = 0L
                };

                DocumentFormat.OpenXml.Drawing.Extents extents1 = new DocumentFormat.OpenXml.Drawing.Extents()
                {
                    Cx = imageWidth,
                    Cy = imageHeight
                };

                transform2D1.Append(offset1);
                transform2D1.Append(extents1);

                DocumentFormat.OpenXml.Drawing.PresetGeometry presetGeometry = new DocumentFormat.OpenXml.Drawing.PresetGeometry()
                {
                    Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues.Rectangle
                };

                DocumentFormat.OpenXml.Drawing.AdjustValueList adjustValueList1 = new DocumentFormat.OpenXml.Drawing.AdjustValueList();

                presetGeometry.Append(adjustValueList1);

                DocumentFormat.OpenXml.Drawing.NoFill noFill1 = new DocumentFormat.OpenXml.Drawing.NoFill();

                // The outline is one pixel wide in EMUs, but its NoFill child makes it invisible.
                DocumentFormat.OpenXml.Drawing.Outline outline1 = new DocumentFormat.OpenXml.Drawing.Outline()
                {
                    Width = 9525
                };

                DocumentFormat.OpenXml.Drawing.NoFill noFill2 = new DocumentFormat.OpenXml.Drawing.NoFill();
                DocumentFormat.OpenXml.Drawing.Miter miter1 = new DocumentFormat.OpenXml.Drawing.Miter()
                {
                    Limit = 800000
                };
                DocumentFormat.OpenXml.Drawing.HeadEnd headEnd1 = new DocumentFormat.OpenXml.Drawing.HeadEnd();
                DocumentFormat.OpenXml.Drawing.TailEnd tailEnd1 = new DocumentFormat.OpenXml.Drawing.TailEnd();

                outline1.Append(noFill2);
                outline1.Append(miter1);
                outline1.Append(headEnd1);
                outline1.Append(tailEnd1);

                // The append order follows the schema's child sequence, so reordering these calls
                // would produce an invalid element.
                shapeProperties.Append(transform2D1);
                shapeProperties.Append(presetGeometry);
                shapeProperties.Append(noFill1);
                shapeProperties.Append(outline1);

                picture.Append(nonVisualPictureProperties);
                picture.Append(blipFill);
                picture.Append(shapeProperties);

                graphicData.Append(picture);
                graphic1.Append(graphicData);

                // The inline's children likewise go in schema order: extent, effect extent, docPr,
                // frame properties and graphic.
                DrawWordprocessingInline1.Append(extent);
                DrawWordprocessingInline1.Append(effectExtent);
                DrawWordprocessingInline1.Append(docProperties);
                DrawWordprocessingInline1.Append(drawFrame);
                DrawWordprocessingInline1.Append(graphic1);

                drawing1.Append(DrawWordprocessingInline1);
                r.Append(runProperties);
                r.Append(drawing1);
                p.Append(r);
                // Incremented only after a successful build, so early returns do not use up a
                // drawing Id.
                imageIndex += 1;

                // A reused paragraph is already in the cell, so only a newly built one is
                // appended.
                if (parentType == "TableClass")
                {
                    if (hasNewLine || paragraphIndex < 0)
                    {
                        ((TableClass)parent).CellList[tableRowIndex][tableColIndex].AppendChild(p);
                    }
                }
                else if (parentType == "Document")
                {
                    ((DocumentFormat.OpenXml.Wordprocessing.Document)parent).Body.AppendChild(p);
                }
                
                imagePart = null;

                // A full garbage collection is forced after every insert.
                System.GC.Collect();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The bitmap made on entry is disposed here, while the caller's original image
                // stays undisposed.
                image.Dispose();
            }
        }
    }
}
