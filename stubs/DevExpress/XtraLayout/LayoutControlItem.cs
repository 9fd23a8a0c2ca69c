// Stand-in for DevExpress LayoutControlItem: only the members this code calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : BaseLayoutItem, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        Control control;
        public Control Control { get => control; set { control = value; Owner?.Adopt(this); Changed(); } }
        /// <summary>
        /// Stored only: the LayoutControl stub's Arrange ignores these three, unlike DevExpress.
        /// </summary>
        public ContentAlignment ControlAlignment { get; set; }
        public bool FillControlToClientArea { get; set; } = true;
        public SizeConstraintsType SizeConstraintsType { get; set; }
    }
}
