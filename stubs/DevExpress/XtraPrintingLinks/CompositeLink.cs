// Stand-in for DevExpress CompositeLink: only the members this code calls.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrintingLinks
{
    public class CompositeLink : LinkBase
    {
        public CompositeLink() { }
        public CompositeLink(PrintingSystemBase ps) : base(ps) { }
        public List<LinkBase> Links { get; } = new List<LinkBase>();
        // The pages of every link, one after the other.
        public override void CreateDocument()
        {
            var pages = new List<Page>();
            foreach (var link in Links) { link.CreateDocument(); pages.AddRange(link.PrintingSystem.Pages); }
            PrintingSystem.Pages.Clear();
            PrintingSystem.Pages.AddRange(pages);
        }
    }
}
