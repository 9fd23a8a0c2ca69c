// Stand-in for DevExpress LayoutControlGroup: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : LayoutGroup, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
