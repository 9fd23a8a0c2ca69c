// Stand-in for DevExpress DetailExpandButtonMode: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail, CheckAllDetails }
}
