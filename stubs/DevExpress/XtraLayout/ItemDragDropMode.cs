// Stand-in for DevExpress ItemDragDropMode: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public enum ItemDragDropMode { Default, Enable, Disable }
}
