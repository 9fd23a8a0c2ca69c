// Stand-in for DevExpress RibbonPage: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage
    {
        public RibbonPage() { }
        public RibbonPage(string text) { Text = text; }
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
        public RibbonPageGroup GetGroupByName(string name) => Groups.Find(g => g.Name == name);
    }
}
