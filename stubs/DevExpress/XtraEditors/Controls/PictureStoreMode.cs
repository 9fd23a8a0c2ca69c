// Stand-in for DevExpress PictureStoreMode: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum PictureStoreMode { Default, Image, ByteArray }
}
