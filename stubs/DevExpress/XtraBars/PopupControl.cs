// Stand-in for DevExpress PopupControl: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class PopupControl : System.ComponentModel.Component
    {
    }
}
