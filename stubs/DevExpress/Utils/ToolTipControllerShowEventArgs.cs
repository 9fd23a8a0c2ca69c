// Stand-in for DevExpress ToolTipControllerShowEventArgs: only the members this code calls.
namespace DevExpress.Utils
{
    public class ToolTipControllerShowEventArgs : System.EventArgs
    {
        public object SelectedObject { get; set; }
        public System.Windows.Forms.Control SelectedControl { get; set; }
        public string ToolTip { get; set; }
    }
}
