// Stand-in for DevExpress PivotCellEventHandler: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
}
