using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.IO.Packaging;

namespace BRAVEBEX.Proteus.OpenXML {
    //=========================================================================
    /// <summary>
    /// Enables simple working with powerpoint files
    /// </summary>
    public class PowerpointDocument {
        //---------------------------------------------------------------------
        private string gPath;
        /// <summary>
        /// The package is opened for editing when the object is built and stays open until Close.
        /// </summary>
        private PresentationDocument gPresentation;
        //---------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPath">Path to powerpoint document</param>
        public PowerpointDocument(string pPath) {
            LoadDocument(pPath);
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Creates new empty presentation file
        /// </summary>
        /// <param name="pPath">Save path</param>
        public static PowerpointDocument Create(string pPath) {
     
            // The resource name must match the project's default namespace plus the folder path of
            // the embedded template.
            System.IO.Stream stream = typeof(PowerpointDocument).Assembly.GetManifestResourceStream("BRAVEBEX.Proteus.OpenXML.Templates.Empty.pptx");

            // The template is copied in blocks of 10000 bytes until Read returns 0.
            byte[] buffer = new byte[10000];
            FileStream file = File.Create(pPath);

            int bytesRead = stream.Read(buffer, 0, buffer.Length);
            while (bytesRead > 0) {
                file.Write(buffer, 0, bytesRead);
                bytesRead = stream.Read(buffer, 0, buffer.Length);
            }
            // The file must be closed before PresentationDocument.Open can reopen it for editing.
            file.Close();
            return new PowerpointDocument(pPath);
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Creates new presentation file using the given template
        /// </summary>
        /// <param name="pPath">Save path</param>
        public static PowerpointDocument Create(string pPath, string pTemplatePath) {
            // An existing file at pPath is overwritten.
            File.Copy(pTemplatePath, pPath, true);
            return new PowerpointDocument(pPath);
        }
        //---------------------------------------------------------------------
        private void LoadDocument(string pPath) {

            gPath = pPath;

            gPresentation = PresentationDocument.Open(pPath, true);
            // Maximum compression applies to parts written from now on.
            gPresentation.CompressionOption = CompressionOption.Maximum;
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Closes the document
        /// </summary>
        public void Close() {
            gPresentation.Close();
            gPresentation.Dispose();
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Adds new image slide
        /// </summary>
        /// <param name="pImage">Image</param>
        /// <param name="pScaleToPercentOfSlideSize">
        ///     Scale of image in percentages relative to the slide size. From 0 to 1
        /// </param>
        /// <param name="pMaxImageSizeInPixels">
        ///     Max image dimentions in pixels. This allows you to manage the size of
        ///     the powerpoint file. If you pass nothing to this parameter the file 
        ///     created can be very big.
        /// </param>
        public void AddImageSlide(System.Drawing.Image pImage, float pScaleToPercentOfSlideSize, int? pMaxImageSizeInPixels) {
            Slide vSlide = PowerpointOpenXMLHelper.InsertSlide(gPresentation.PresentationPart);
            
            if (pMaxImageSizeInPixels.HasValue) {
                // The same limit caps both width and height. The scaled copy is disposed after
                // insertion, but pImage is never disposed here.
                using (Bitmap vNewImage = new Bitmap(pImage, ReduceSize(pImage.Size, pMaxImageSizeInPixels.Value, pMaxImageSizeInPixels.Value))) {
                    PowerpointOpenXMLHelper.InsertImageInSlide(vSlide, vNewImage, gPresentation.PresentationPart.Presentation.SlideSize, pScaleToPercentOfSlideSize);
                }
            } else {
                PowerpointOpenXMLHelper.InsertImageInSlide(vSlide, pImage, gPresentation.PresentationPart.Presentation.SlideSize, pScaleToPercentOfSlideSize);
            }
        }
        //---------------------------------------------------------------------
        private Size ReduceSize(Size pOldSize, int pMaxWidth, int pMaxHeight) {
            // The size is only ever reduced, never enlarged, and the aspect ratio is kept. The
            // cast to int rounds down. Example with limit 1000: 4000x3000 becomes 1000x750, and
            // 800x2000 becomes 400x1000.
            Size vNewSize = new Size(pOldSize.Width, pOldSize.Height);
            if (pOldSize.Width > pMaxWidth) {
                double vRatio = (double)pMaxWidth / (double)pOldSize.Width;
                vNewSize.Width = (int)(vNewSize.Width * vRatio);
                vNewSize.Height = (int)(vNewSize.Height * vRatio);
            }

            // This uses the height left after the width step, so both limits hold at the end.
            if (vNewSize.Height > pMaxHeight) {
                double vRatio = (double)pMaxHeight / (double)vNewSize.Height;
                vNewSize.Width = (int)(vNewSize.Width * vRatio);
                vNewSize.Height = (int)(vNewSize.Height * vRatio);
            }

            return vNewSize;
        }
    }
    //=========================================================================
}
