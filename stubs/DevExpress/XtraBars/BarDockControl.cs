// Stand-in for DevExpress BarDockControl: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarDockControl : System.Windows.Forms.Control
    {
        public BarManager Manager { get; set; }
    }
}
