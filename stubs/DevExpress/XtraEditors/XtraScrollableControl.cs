// Stand-in for DevExpress XtraScrollableControl: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public class XtraScrollableControl : ScrollableControl
    {
    }
}
