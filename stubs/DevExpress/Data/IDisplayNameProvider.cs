// Stand-in for DevExpress IDisplayNameProvider: only the members this code calls.
namespace DevExpress.Data
{
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
    }
}
