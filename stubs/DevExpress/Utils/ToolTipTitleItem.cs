// Stand-in for DevExpress ToolTipTitleItem: only the members this code calls.
namespace DevExpress.Utils
{
    public class ToolTipTitleItem : ToolTipItem
    {
    }
}
