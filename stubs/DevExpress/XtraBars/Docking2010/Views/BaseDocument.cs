// Stand-in for DevExpress BaseDocument: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument
    {
        public System.Windows.Forms.Control Control { get; set; }
    }
}
