/*
 * Builds PowerPoint content through the Open XML SDK: one method appends a blank slide to a
 * presentation and another places a bitmap on an existing slide. InsertSlide creates a slide part,
 * links it to the first layout of the first slide master, copies that layout's shape data, and
 * registers the part in the presentation's slide id list so it appears in the deck; the new Slide
 * is then read back through its relationship id. InsertImageInSlide adds a picture shape that
 * keeps the image's aspect ratio inside the slide area, scales and centres it, and stores the
 * image in a new image part under the same relationship id the picture's blip embeds. The
 * SlideSize argument drives both the sizing and the centring.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace BRAVEBEX.Proteus.OpenXML
{
    static class PowerpointOpenXMLHelper
    {
        /// <summary>
        /// Insert a new slide to the presentation.
        /// </summary>
        /// <param name="presentationPart">Presentation part of presentation.</param>
        /// <returns>The new inserted slide.</returns>
        public static Slide InsertSlide(PresentationPart presentationPart)
        {
            // New slide ids are one above the highest existing id, and never below 256.
            uint maxSlideId = 256;

            SlideIdList slideIdList = presentationPart.Presentation.SlideIdList;

            if (slideIdList != null)
            {
                // Each id at or above the running maximum raises it to that id plus one; e.g.
                // existing ids 256 and 300 leave maxSlideId at 301.
                foreach (SlideId existingSlideId in slideIdList.Elements<SlideId>())
                {
                    if (existingSlideId.Id != null && existingSlideId.Id.Value >= maxSlideId)
                    {
                        maxSlideId = existingSlideId.Id.Value + 1;
                    }
                }
            }

            Slide newSlide = new Slide(
                new CommonSlideData(new ShapeTree()));

            // The slide is saved into its new part first because the layout data below is assigned
            // through slidePart.Slide.
            SlidePart slidePart = presentationPart.AddNewPart<SlidePart>();
            newSlide.Save(slidePart);

            SlideMasterPart slideMasterPart = presentationPart.SlideMasterParts.First();
            // Needs at least one slide master, since First() throws on a presentation without one;
            // the layout used is that master's first layout.
            SlideLayoutPart slideLayoutPart = presentationPart.SlideMasterParts.First().SlideLayoutParts.FirstOrDefault();
            // Linking the layout part to the slide part gives the slide its layout relationship.
            slidePart.AddPart(slideLayoutPart);

            //Clone commondata of layout
            slidePart.Slide.CommonSlideData = (CommonSlideData)presentationPart.SlideMasterParts.First().SlideLayoutParts.FirstOrDefault().SlideLayout.CommonSlideData.Clone();
            // A presentation without a SlideIdList gets one in its schema position.
            if (slideIdList == null)
            {
                // The new list goes after the handout master, notes master or slide master id
                // list, in that order of preference, or first when none exists.
                OpenXmlElement previousList = (OpenXmlElement)presentationPart.Presentation.HandoutMasterIdList ?? (OpenXmlElement)presentationPart.Presentation.NotesMasterIdList ?? presentationPart.Presentation.SlideMasterIdList;
                slideIdList = previousList != null ? presentationPart.Presentation.InsertAfter(new SlideIdList(), previousList) : presentationPart.Presentation.PrependChild(new SlideIdList());
            }
            SlideId newSlideId = slideIdList.AppendChild(new SlideId());

            newSlideId.Id = maxSlideId;
            // The relationship id ties the list entry to the slide part, and the slide is fetched
            // back through it, so the returned object is the one held by that part.
            newSlideId.RelationshipId = presentationPart.GetIdOfPart(slidePart);

            return GetSlideByRelationShipId(presentationPart, newSlideId.RelationshipId);
        }

        /// <summary>
        /// Get Slide by slide part Relationship ID.
        /// </summary>
        /// <param name="presentationPart">Presentation part of presentation.</param>
        /// <param name="relationshipId">Slide part Relationship ID.</param>
        /// <returns>The specific slide.</returns>
        private static Slide GetSlideByRelationShipId(PresentationPart presentationPart, StringValue relationshipId)
        {
            // A part with this id that is not a SlidePart yields null through the as cast.
            SlidePart slidePart = presentationPart.GetPartById(relationshipId) as SlidePart;

            if (slidePart != null)
            {
                return slidePart.Slide;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Places the picture in the largest slide-shaped area that keeps the image's aspect ratio,
        /// multiplied by pScale and centred; a pScale of 1 fills one slide dimension completely.
        /// </summary>
        internal static void InsertImageInSlide(Slide slide, Image pImage, SlideSize pSize, float pScale)
        {
            DocumentFormat.OpenXml.Presentation.Picture picture1 = new DocumentFormat.OpenXml.Presentation.Picture();

            string relId = String.Empty;
            string ghostRelId = "rId";
            // The relationship id is "rId" followed by the slide's child element count plus a
            // constant; the same string names the blip's Embed and the image part, which links the
            // two.
            int count = slide.Elements().Count() + 915;
            relId = ghostRelId + count;

            // The drawing properties carry a fixed shape id 4 and a name, and the picture lock
            // keeps the aspect ratio fixed when the picture is resized.
            DocumentFormat.OpenXml.Presentation.NonVisualPictureProperties nonVisualPictureProperties1 = new DocumentFormat.OpenXml.Presentation.NonVisualPictureProperties(new OpenXmlElement[] {
                new DocumentFormat.OpenXml.Presentation.NonVisualDrawingProperties() { Id = 4U, Name = "Picture" },
                new DocumentFormat.OpenXml.Presentation.NonVisualPictureDrawingProperties(new OpenXmlElement[] {
                    new DocumentFormat.OpenXml.Drawing.PictureLocks() { NoChangeAspect = true }
                }),
                new DocumentFormat.OpenXml.Presentation.ApplicationNonVisualDrawingProperties()
            });

            DocumentFormat.OpenXml.Presentation.BlipFill blipFill1 = new DocumentFormat.OpenXml.Presentation.BlipFill();

            DocumentFormat.OpenXml.Drawing.Blip blip1 = new DocumentFormat.OpenXml.Drawing.Blip() { Embed = relId };

            DocumentFormat.OpenXml.Drawing.BlipExtensionList blipExtensionList1 = new DocumentFormat.OpenXml.Drawing.BlipExtensionList();

            DocumentFormat.OpenXml.Drawing.BlipExtension blipExtension1 = new DocumentFormat.OpenXml.Drawing.BlipExtension() { Uri = "{28A0092B-C50C-407E-A947-70E740481C1C}" };

            DocumentFormat.OpenXml.Office2010.Drawing.UseLocalDpi useLocalDpi1 = new DocumentFormat.OpenXml.Office2010.Drawing.UseLocalDpi() { Val = false };
            useLocalDpi1.AddNamespaceDeclaration("a14", "http://schemas.microsoft.com/office/drawing/2010/main");

            blipExtension1.Append(useLocalDpi1);

            blipExtensionList1.Append(blipExtension1);

            blip1.Append(blipExtensionList1);

            // A stretch with an empty fill rectangle makes the image fill the whole picture frame.
            Stretch stretch1 = new Stretch();
            FillRectangle fillRectangle1 = new FillRectangle();

            stretch1.Append(fillRectangle1);

            blipFill1.Append(blip1);
            blipFill1.Append(stretch1);

            DocumentFormat.OpenXml.Presentation.ShapeProperties shapeProperties1 = new DocumentFormat.OpenXml.Presentation.ShapeProperties();

            Transform2D transform2D1 = new Transform2D();

            //Los tamaños de la imagen representada debe concordar en proporción con el tamaño de debería llenar:
            double imageRatio = (double)pImage.Width / (double)pImage.Height;
            // The casts read the SDK's Int32Value sizes, which are in EMUs.
            double slideRatio = (double)(Int32)pSize.Cx / (double)(Int32)pSize.Cy;
            // Cloned so the caller's SlideSize stays unchanged and can still be used for centring
            // below.
            DocumentFormat.OpenXml.Presentation.SlideSize ajustedSize = (SlideSize)pSize.Clone();

            // The dimension in which the image is relatively smaller is shrunk; e.g. a 16:9 slide
            // (ratio about 1.78) and a 2:1 image give Cy times 1.78 / 2, about 0.89 Cy, while Cx
            // stays at full width.
            if (imageRatio > slideRatio)
            {
                ajustedSize.Cy = (int)((int) ajustedSize.Cy * (slideRatio/imageRatio));
            }
            else
            {
                ajustedSize.Cx = (int)((int)ajustedSize.Cx * (imageRatio / slideRatio));
            }

            //Los tamaños son ajustados por el factor de escalamiento para lograr la escala deseada
            ajustedSize.Cx = (int) ((int)ajustedSize.Cx * (double)pScale);
            ajustedSize.Cy = (int) ((int)ajustedSize.Cy * (double)pScale);

            // The offset is half the space left over on the original slide size, using integer
            // division; e.g. width 1000 with an adjusted width of 800 gives X = 100.
            DocumentFormat.OpenXml.Drawing.Offset offset1 = new DocumentFormat.OpenXml.Drawing.Offset() { X = ((int)pSize.Cx - (int)ajustedSize.Cx) / 2 , Y = ((int)pSize.Cy - (int)ajustedSize.Cy) / 2  };

            DocumentFormat.OpenXml.Drawing.Extents extents1 = new DocumentFormat.OpenXml.Drawing.Extents() { Cx = (Int64)ajustedSize.Cx, Cy = (Int64)ajustedSize.Cy };

            transform2D1.Append(offset1);
            transform2D1.Append(extents1);

            DocumentFormat.OpenXml.Drawing.PresetGeometry presetGeometry1 = new DocumentFormat.OpenXml.Drawing.PresetGeometry() { Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues.Rectangle };
            DocumentFormat.OpenXml.Drawing.AdjustValueList adjustValueList1 = new DocumentFormat.OpenXml.Drawing.AdjustValueList();

            presetGeometry1.Append(adjustValueList1);

            shapeProperties1.Append(transform2D1);
            shapeProperties1.Append(presetGeometry1);

            picture1.Append(nonVisualPictureProperties1);
            picture1.Append(blipFill1);
            picture1.Append(shapeProperties1);

            // Appended after any shapes already in the tree, so the picture draws on top of them.
            slide.CommonSlideData.ShapeTree.AppendChild(picture1);

            // Created under relId so the blip's Embed reference resolves to this part.
            ImagePart imagePart1 = slide.SlidePart.AddNewPart<ImagePart>("image/png", relId);

            using (MemoryStream pImageInStream = new MemoryStream())
            {
                EncoderParameters eps = new EncoderParameters(1);
                // The image is encoded at quality 85 with the first encoder registered for the
                // JPEG format.
                EncoderParameter epar = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 85L);
                eps.Param[0] = epar;
                ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders()
                                                         .First(v => v.FormatID == ImageFormat.Jpeg.Guid);

                pImage.Save(pImageInStream, jpegCodec, eps);
                // Rewinds the stream so FeedData copies the encoded bytes from the start.
                pImageInStream.Position = 0;
                imagePart1.FeedData(pImageInStream);
                pImageInStream.Close();

            }

            

        }
    }
}
