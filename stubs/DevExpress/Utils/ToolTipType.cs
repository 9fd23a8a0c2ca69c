// Stand-in for DevExpress ToolTipType: only the members this code calls.
namespace DevExpress.Utils
{
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
}
