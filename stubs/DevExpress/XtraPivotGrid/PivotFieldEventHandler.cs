// Stand-in for DevExpress PivotFieldEventHandler: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public delegate void PivotFieldEventHandler(object sender, PivotFieldEventArgs e);
}
