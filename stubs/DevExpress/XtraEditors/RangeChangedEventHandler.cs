// Stand-in for DevExpress RangeChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public delegate void RangeChangedEventHandler(object sender, RangeControlRangeEventArgs range);
}
