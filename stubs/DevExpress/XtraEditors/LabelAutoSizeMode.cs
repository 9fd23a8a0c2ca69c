// Stand-in for DevExpress LabelAutoSizeMode: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
}
