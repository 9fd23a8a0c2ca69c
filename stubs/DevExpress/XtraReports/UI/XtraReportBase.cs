// Stand-in for DevExpress XtraReportBase: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    public abstract class XtraReportBase : Band
    {
        protected XtraReportBase() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; } = "";
        // The data row whose detail band is being laid out.
        internal object CurrentRow { get; set; }

        // Report header, group headers, the detail bands and detail reports for each data row (once
        // without a data source), group footers and report footer.
        internal IEnumerable<PageBuilder.Block> GetContentBlocks(PrintingSystemBase ps, float dpi, float width)
        {
            var bands = Bands.OrderBy(b => b.BandKind).ToList();
            // Group headers and footers are laid out once, before and after all rows, unlike
            // DevExpress, which repeats them for each group of rows when the band has group
            // fields.
            foreach (var band in bands.Where(b => b.BandKind == BandKind.ReportHeader || b.BandKind == BandKind.GroupHeader))
                foreach (var block in band.GetBlocks(ps, dpi, width)) yield return block;
            foreach (object row in GetRows())
            {
                CurrentRow = row;
                foreach (var band in bands.OfType<DetailBand>())
                    foreach (var block in band.GetBlocks(ps, dpi, width)) yield return block;
                foreach (var band in bands.OfType<DetailReportBand>())
                    foreach (var block in band.GetContentBlocks(ps, dpi, width)) yield return block;
            }
            CurrentRow = null;
            foreach (var band in bands.Where(b => b.BandKind == BandKind.GroupFooter || b.BandKind == BandKind.ReportFooter))
                foreach (var block in band.GetBlocks(ps, dpi, width)) yield return block;
        }
        IEnumerable GetRows()
        {
            IEnumerable list = null;
            try { if (DataSource != null) list = ListBindingHelper.GetList(DataSource, DataMember) as IEnumerable; } catch (Exception) { }
            return list ?? new object[] { null };
        }

        internal override void SaveTo(XElement e)
        {
            base.SaveTo(e);
            e.SetAttributeValue("DataMember", DataMember);
            foreach (var b in Bands) { var be = new XElement("Band"); b.SaveTo(be); e.Add(be); }
        }
        internal override void LoadFrom(XElement e)
        {
            base.LoadFrom(e);
            DataMember = (string)e.Attribute("DataMember") ?? DataMember;
            Bands.Clear();
            foreach (var be in e.Elements("Band")) { var b = Create<Band>(be); if (b != null) Bands.Add(b); }
        }
    }
}
