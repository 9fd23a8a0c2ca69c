// Stand-in for DevExpress BarLargeButtonItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarLargeButtonItem : BarButtonItem
    {
    }
}
