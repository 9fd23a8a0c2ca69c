// Stand-in for DevExpress CellValueChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
