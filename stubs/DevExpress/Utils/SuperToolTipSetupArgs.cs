// Stand-in for DevExpress SuperToolTipSetupArgs: only the members this code calls.
namespace DevExpress.Utils
{
    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }
}
