// Stand-in for DevExpress PictureSizeMode: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
}
