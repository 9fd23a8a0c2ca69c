// Stand-in for DevExpress BarDockControls: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarDockControls : System.Collections.ObjectModel.Collection<BarDockControl>
    {
    }
}
