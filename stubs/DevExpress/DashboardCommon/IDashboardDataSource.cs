// Stand-in for DevExpress IDashboardDataSource: only the members this code calls.
namespace DevExpress.DashboardCommon
{
    public interface IDashboardDataSource
    {
        string Name { get; set; }
        string ComponentName { get; set; }
        object Data { get; set; }
        object SqlDataProvider { get; }
    }
}
