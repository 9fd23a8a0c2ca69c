// Stand-in for DevExpress ToolTipSeparatorItem: only the members this code calls.
namespace DevExpress.Utils
{
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }
}
