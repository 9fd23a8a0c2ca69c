// Stand-in for DevExpress XRSubreport: only the members this code calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    // Lays its report's content out below the band.
    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
        /// <summary>
        /// ReportSourceUrl is only stored here and never used to load a report, whereas DevExpress
        /// loads the subreport from that location when ReportSource is not set.
        /// </summary>
        public string ReportSourceUrl { get; set; } = "";
        internal override List<PageBuilder.Block> CreateBlocks(PrintingSystemBase ps, float dpi, float width)
        {
            if (ReportSource == null) return new List<PageBuilder.Block>();
            ReportSource.MasterReport = RootReport;
            if (ReportSource.DataSource == null) ReportSource.DataSource = RootReport?.DataSource;
            return ReportSource.GetContentBlocks(ps, dpi, width).ToList();
        }
        internal override void SaveTo(XElement e)
        {
            base.SaveTo(e);
            if (ReportSource == null) return;
            var re = new XElement("ReportSource");
            ReportSource.SaveTo(re);
            e.Add(re);
        }
        internal override void LoadFrom(XElement e)
        {
            base.LoadFrom(e);
            var re = e.Element("ReportSource");
            if (re != null) ReportSource = Create<XtraReport>(re) ?? new XtraReport();
        }
    }
}
