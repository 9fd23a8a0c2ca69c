// Stand-in for DevExpress DataBrowser: the code only imports this namespace (placeholder type).
namespace DevExpress.Data.Browsing
{
    public class DataBrowser
    {
    }
}
