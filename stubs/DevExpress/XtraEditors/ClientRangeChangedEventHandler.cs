// Stand-in for DevExpress ClientRangeChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public delegate void ClientRangeChangedEventHandler(object sender, RangeControlRangeEventArgs e);
}
