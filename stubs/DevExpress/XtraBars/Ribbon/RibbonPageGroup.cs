// Stand-in for DevExpress RibbonPageGroup: only the members this code calls.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup
    {
        public RibbonPageGroup() { }
        public RibbonPageGroup(string text) { Text = text; }
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }
}
