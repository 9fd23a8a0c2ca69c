// Stand-in for DevExpress DataTableOptions: only the members this code calls.
namespace DevExpress.Spreadsheet.Charts
{
    public class DataTableOptions
    {
        public bool Visible { get; set; }
    }
}
