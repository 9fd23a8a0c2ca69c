// Stand-in for DevExpress ControlNavigator: only the members this code calls (the grid's embedded navigator).
namespace DevExpress.XtraEditors
{
    public class ControlNavigator : DataNavigator
    {
    }
}
