// Stand-in for DevExpress DataConnectionParametersBase: only the members this code calls.
namespace DevExpress.DataAccess.ConnectionParameters
{
    public abstract class DataConnectionParametersBase
    {
    }
}
