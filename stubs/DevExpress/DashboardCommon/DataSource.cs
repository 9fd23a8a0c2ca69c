// Stand-in for DevExpress DataSource: only the members this code calls.
namespace DevExpress.DashboardCommon
{
    public class DataSource : DashboardObjectDataSource
    {
        public DataSource() { }
        public DataSource(string name, object data) : base(name, data) { }
    }
}
