// Stand-in for DevExpress EditorContainer: only the members this code calls (placeholder for the namespace the code imports).
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Container
{
    public class EditorContainer : Control
    {
    }
}
