// Stand-in for DevExpress RepositoryItemPictureEdit: only the members this code calls.
using System.Drawing;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public PictureStoreMode PictureStoreMode { get; set; }
        public PictureSizeMode SizeMode { get; set; }
        public double ZoomAccelerationFactor { get; set; } = 1;
    }
}
