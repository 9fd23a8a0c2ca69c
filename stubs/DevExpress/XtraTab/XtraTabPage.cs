// Stand-in for DevExpress XtraTabPage: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : Panel
    {
        bool pageVisible = true;
        public XtraTabPage() { Dock = DockStyle.Fill; }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public int ImageIndex { get; set; } = -1;
        public bool PageVisible { get => pageVisible; set { pageVisible = value; (Parent as XtraTabControl)?.UpdatePages(); } }
        public override string Text { get => base.Text; set { base.Text = value; (Parent as XtraTabControl)?.UpdatePages(); } }
    }
}
