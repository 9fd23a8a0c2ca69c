// Stand-in for DevExpress DataHelperBase: the code only imports this namespace (placeholder type).
namespace DevExpress.Data.Helpers
{
    public class DataHelperBase
    {
    }
}
