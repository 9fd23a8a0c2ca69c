// Stand-in for DevExpress PageHeaderFooter: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PageHeaderFooter
    {
        public PageHeaderFooter() { }
        public PageHeaderFooter(PageHeaderArea header, PageFooterArea footer) { Header = header; Footer = footer; }
        public PageHeaderArea Header { get; set; } = new PageHeaderArea();
        public PageFooterArea Footer { get; set; } = new PageFooterArea();
        public bool IncreaseMarginsByHeaderFooter { get; set; } = true;
    }
}
