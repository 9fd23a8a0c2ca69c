// Stand-in for DevExpress PictureEdit: only the members this code calls.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        public PictureEdit() => Controls.Add(box);
        internal override RepositoryItem CreateProperties() => new RepositoryItemPictureEdit();
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        // EditValue holds an Image or the bytes of one
        internal static Image ToImage(object value) => value as Image ?? (value is byte[] b && b.Length > 0 ? Image.FromStream(new MemoryStream(b)) : null);
        public Image Image { get => ToImage(EditValue); set => EditValue = value; }
        internal override void OnEditValueChanged() { box.Image = Image; base.OnEditValueChanged(); }
    }
}
