// Stand-in for DevExpress Document: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class Document
    {
        public string Name { get; set; } = "Document";
        public int AutoFitToPagesWidth { get; set; }
        public float ScaleFactor { get; set; } = 1f;
    }
}
