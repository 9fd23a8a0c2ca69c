// Stand-in for DevExpress ButtonPressedEventHandler: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
