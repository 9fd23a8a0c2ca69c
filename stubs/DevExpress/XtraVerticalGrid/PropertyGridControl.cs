// Stand-in for DevExpress PropertyGridControl: only the members this code calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public void RetrieveFields() => Refresh();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
