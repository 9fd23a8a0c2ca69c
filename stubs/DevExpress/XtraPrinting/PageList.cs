// Stand-in for DevExpress PageList: only the members this code calls.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraPrinting
{
    // A page's page-info bricks show its place among these pages and their count, also for pages added from
    // another report (reports built page by page, several reports in one document).
    public class PageList : List<Page>
    {
        public new void Add(Page page) { base.Add(page); Number(); }
        public new void AddRange(IEnumerable<Page> pages) { base.AddRange(pages); Number(); }
        public new void RemoveAt(int index) { base.RemoveAt(index); Number(); }
        internal void Number()
        {
            for (int i = 0; i < Count; i++)
                foreach (var p in PrintingSystemBase.GetBricks(this[i]))
                    if (p.Key.Value is XRPageInfo info) p.Key.Text = info.GetText(i + 1, Count);
        }
    }
}
