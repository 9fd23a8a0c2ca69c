// Stand-in for DevExpress EditValueChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);
}
