// Stand-in for DevExpress DashboardSqlDataSource: only the members this code calls.
namespace DevExpress.DashboardCommon
{
    // Data comes from its connection, which the stand-in doesn't open.
    public class DashboardSqlDataSource : IDashboardDataSource
    {
        public string Name { get; set; } = "";
        public string ComponentName { get; set; } = "";
        public string ConnectionName { get; set; } = "";
        public object Data { get; set; }
        public object SqlDataProvider => this;
    }
}
