// Stand-in for DevExpress PropertyGridControl: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : PropertyGrid
    {
        public void RetrieveFields() => Refresh();
    }
}
