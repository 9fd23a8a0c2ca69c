// Stand-in for DevExpress PivotTable: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class PivotTable
    {
        public string Name { get; set; } = "";
        public PivotCache Cache { get; } = new PivotCache();
    }
}
