// Stand-in for DevExpress ControlContainer: only the members this code calls.
namespace DevExpress.XtraBars.Docking
{
    public class ControlContainer : System.Windows.Forms.Panel
    {
    }
}
