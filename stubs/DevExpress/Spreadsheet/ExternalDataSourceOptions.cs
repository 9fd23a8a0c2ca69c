// Stand-in for DevExpress ExternalDataSourceOptions: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class ExternalDataSourceOptions
    {
        public bool SkipHiddenRows { get; set; }
        public bool SkipHiddenColumns { get; set; }
    }
}
