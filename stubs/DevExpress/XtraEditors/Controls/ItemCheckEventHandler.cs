// Stand-in for DevExpress ItemCheckEventHandler: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}
