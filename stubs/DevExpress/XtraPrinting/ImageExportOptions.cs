// Stand-in for DevExpress ImageExportOptions: only the members this code calls.
using System.Drawing;
using System.Drawing.Imaging;

namespace DevExpress.XtraPrinting
{
    public class ImageExportOptions
    {
        public ImageExportOptions() { }
        public ImageExportOptions(ImageFormat format) { Format = format; }
        public ImageExportMode ExportMode { get; set; } = ImageExportMode.SingleFile;
        public ImageFormat Format { get; set; } = ImageFormat.Png;
        public Color PageBorderColor { get; set; } = Color.Black;
        public int PageBorderWidth { get; set; } = 1;
        // Page numbers from 1, e.g. "1", "2-4" or "1,3"; empty means all pages.
        public string PageRange { get; set; } = "";
        public int Resolution { get; set; } = 96;
    }
}
