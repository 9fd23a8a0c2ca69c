// Stand-in for DevExpress ImageEdit: only the members this code calls.
using System.Drawing;
using System.IO;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ImageEdit : PopupBaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemImageEdit();
        public new RepositoryItemImageEdit Properties => (RepositoryItemImageEdit)base.Properties;
        public Image Image { get => PictureEdit.ToImage(EditValue); set => EditValue = value; }
        internal override void ParseText(string text) { }
    }
}
