// Stand-in for DevExpress PivotCache: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class PivotCache
    {
        public void Refresh() { }
    }
}
