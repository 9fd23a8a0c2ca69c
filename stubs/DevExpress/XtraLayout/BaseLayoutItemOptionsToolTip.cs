// Stand-in for DevExpress BaseLayoutItemOptionsToolTip: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class BaseLayoutItemOptionsToolTip
    {
        public string ToolTip { get; set; } = "";
    }
}
