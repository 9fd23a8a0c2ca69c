// Stand-in for DevExpress TileItemElementImageBorderMode: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum TileItemElementImageBorderMode { Default, Auto, Never, Always }
}
