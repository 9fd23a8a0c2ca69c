// Stand-in for DevExpress LayoutViewCard: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewCard : Component, ISupportInitialize
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string CustomizationFormText { get; set; } = "";
        public bool GroupBordersVisible { get; set; } = true;
        public bool TextVisible { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }
}
