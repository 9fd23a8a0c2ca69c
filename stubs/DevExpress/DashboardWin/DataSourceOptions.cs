// Stand-in for DevExpress DataSourceOptions: only the members this code calls.
using DevExpress.DataAccess;

namespace DevExpress.DashboardWin
{
    public class DataSourceOptions
    {
        public DocumentLoadingBehavior ObjectDataSourceLoadingBehavior { get; set; } = DocumentLoadingBehavior.Prompt;
    }
}
