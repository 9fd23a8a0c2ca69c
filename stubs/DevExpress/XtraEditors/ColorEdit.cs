// Stand-in for DevExpress ColorEdit: only the members this code calls.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ColorEdit : PopupBaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemColorEdit();
        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;
        public Color Color { get => EditValue is Color c ? c : EditValue is int i ? Color.FromArgb(i) : Color.Empty; set => EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        internal override void ParseText(string text) { }
        /// <summary>
        /// The popup is one menu item that opens a standard ColorDialog, unlike DevExpress's own
        /// tabbed color popup.
        /// </summary>
        internal override void FillPopup(ContextMenuStrip menu) => menu.Items.Add("...", null, (s, e) => { using (var d = new ColorDialog { Color = Color }) if (d.ShowDialog(this) == DialogResult.OK) Color = d.Color; });
    }
}
