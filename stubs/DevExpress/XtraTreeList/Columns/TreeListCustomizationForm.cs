// Stand-in for DevExpress TreeListCustomizationForm: only the members this code calls.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraTreeList.Handler;

namespace DevExpress.XtraTreeList.Columns
{
    // The column chooser window of a tree list.
    public class TreeListCustomizationForm : Form
    {
        public TreeListCustomizationForm(TreeList treeList, TreeListHandler handler)
        {
            TreeList = treeList;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            Text = "Customization";
            ActiveListBox = CreateCustomizationListBox();
            ActiveListBox.Dock = DockStyle.Fill;
            Controls.Add(ActiveListBox);
        }
        public TreeList TreeList { get; }
        public CustomizationListBoxBase ActiveListBox { get; }
        protected virtual CustomizationListBoxBase CreateCustomizationListBox() => new CustomizationListBoxBase();
        protected virtual Rectangle CustomizationFormBounds => new Rectangle(Location, new Size(200, 300));
        protected override void OnLoad(System.EventArgs e) { Bounds = CustomizationFormBounds; ActiveListBox.Populate(); base.OnLoad(e); }
    }
}
