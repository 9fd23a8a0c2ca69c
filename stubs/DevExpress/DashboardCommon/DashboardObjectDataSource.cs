// Stand-in for DevExpress DashboardObjectDataSource: only the members this code calls.
namespace DevExpress.DashboardCommon
{
    public class DashboardObjectDataSource : IDashboardDataSource
    {
        public DashboardObjectDataSource() { }
        public DashboardObjectDataSource(string name, object dataSource) { Name = name; Data = dataSource; }
        public string Name { get; set; } = "";
        public string ComponentName { get; set; } = "";
        public object Data { get; set; }
        public object DataSource { get => Data; set => Data = value; }
        public object SqlDataProvider => null;
    }
}
