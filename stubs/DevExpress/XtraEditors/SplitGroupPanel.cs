// Stand-in for DevExpress SplitGroupPanel: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public class SplitGroupPanel : Panel
    {
        public int MinSize { get; set; }
    }
}
