// Stand-in for DevExpress WorksheetView: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class WorksheetView
    {
        readonly Worksheet worksheet;
        internal WorksheetView(Worksheet worksheet) { this.worksheet = worksheet; }
        public bool ShowGridlines { get => worksheet.X.ShowGridLines; set => worksheet.X.ShowGridLines = value; }
        public bool ShowHeadings { get => worksheet.X.ShowRowColHeaders; set => worksheet.X.ShowRowColHeaders = value; }
        public float Zoom { get => worksheet.X.SheetView.ZoomScale; set => worksheet.X.SheetView.ZoomScale = (int)value; }
    }
}
