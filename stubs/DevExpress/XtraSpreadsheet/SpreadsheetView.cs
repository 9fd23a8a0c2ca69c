// Stand-in for DevExpress SpreadsheetView: only the members this code calls.
namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetView
    {
        public float ZoomFactor { get; set; } = 1f;
    }
}
