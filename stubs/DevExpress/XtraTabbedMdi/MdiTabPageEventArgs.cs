// Stand-in for DevExpress MdiTabPageEventArgs: only the members this code calls.
namespace DevExpress.XtraTabbedMdi
{
    public class MdiTabPageEventArgs : System.EventArgs
    {
    }
}
