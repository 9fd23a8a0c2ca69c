// Stand-in for DevExpress XtraReport: only the members this code calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    // CreateDocument lays the bands out on PrintingSystem's pages; the exports write those pages (the
    // document is created first where it has no pages yet).
    public class XtraReport : XtraReportBase
    {
        PaperKind paperKind = PaperKind.Letter;
        bool landscape;
        ReportUnit reportUnit;
        public XtraReport() { PrintingSystem = new PrintingSystem(); }
        public override BandKind BandKind => BandKind.Detail;
        public PrintingSystemBase PrintingSystem { get; }
        public PageList Pages => PrintingSystem.Pages;
        public ExportOptions ExportOptions => PrintingSystem.ExportOptions;
        public Watermark Watermark => PrintingSystem.Watermark;
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public XtraReport MasterReport { get; set; }
        public string DisplayName { get; set; } = "";
        public string Version { get; set; } = "";
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public bool RequestParameters { get; set; } = true;
        public PaperKind PaperKind
        {
            get => paperKind;
            set { paperKind = value; SizeF s = PageBuilder.GetPageSize(value, landscape); PageWidth = (int)Math.Round(s.Width * Dpi / 100f); PageHeight = (int)Math.Round(s.Height * Dpi / 100f); }
        }
        public bool Landscape
        {
            get => landscape;
            set { if (value != landscape) { int w = PageWidth; PageWidth = PageHeight; PageHeight = w; } landscape = value; }
        }
        // Changing the unit converts the page, margins, bands and controls to it.
        public ReportUnit ReportUnit
        {
            get => reportUnit;
            set
            {
                float k = GetDpi(value) / Dpi;
                reportUnit = value;
                PageWidth = (int)Math.Round(PageWidth * k);
                PageHeight = (int)Math.Round(PageHeight * k);
                Margins = new Margins((int)Math.Round(Margins.Left * k), (int)Math.Round(Margins.Right * k), (int)Math.Round(Margins.Top * k), (int)Math.Round(Margins.Bottom * k));
                foreach (var b in Bands) Scale(b, k);
            }
        }
        static void Scale(XRControl c, float k)
        {
            c.BoundsF = new RectangleF(c.BoundsF.X * k, c.BoundsF.Y * k, c.BoundsF.Width * k, c.BoundsF.Height * k);
            foreach (XRControl child in c.Controls) Scale(child, k);
            if (c is XtraReportBase r) foreach (var b in r.Bands) Scale(b, k);
        }
        static float GetDpi(ReportUnit unit) => unit == ReportUnit.TenthsOfAMillimeter ? 254f : unit == ReportUnit.Pixels ? 96f : 100f;
        internal float Dpi => GetDpi(reportUnit);

        public void CreateDocument() => CreateDocument(false);
        /// <summary>
        /// buildPagesInBackground is ignored here, so every page is built before the call returns,
        /// whereas DevExpress can return while pages are still being built in the background.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            var pages = PrintingSystem.Pages;
            pages.Clear();
            var area = new RectangleF(Margins.Left, Margins.Top, PageWidth - Margins.Left - Margins.Right, PageHeight - Margins.Top - Margins.Bottom);
            var builder = new PageBuilder(pages, new SizeF(PageWidth, PageHeight), Dpi, area);
            builder.PageHeader = () => PageBlock(BandKind.PageHeader, BandKind.TopMargin, -Margins.Top, area.Width);
            builder.PageFooter = () => PageBlock(BandKind.PageFooter, BandKind.BottomMargin, 0, area.Width);
            var e = new PrintEventArgs();
            OnBeforePrint(e);
            if (!e.Cancel)
                foreach (var block in GetContentBlocks(PrintingSystem, Dpi, area.Width)) builder.Add(block);
            builder.Finish();
            foreach (var page in pages) page.Watermark = Watermark;
            pages.Number();
            OnAfterPrint(EventArgs.Empty);
        }
        // A page header or footer band with the margin band's bricks above it (offset -top) or below it.
        PageBuilder.Block PageBlock(BandKind kind, BandKind marginKind, float marginOffset, float width)
        {
            var block = Bands[kind]?.GetBlocks(PrintingSystem, Dpi, width).FirstOrDefault() ?? new PageBuilder.Block();
            var margin = Bands[marginKind]?.GetBlocks(PrintingSystem, Dpi, width).FirstOrDefault();
            if (margin != null)
                foreach (var b in margin.Bricks) { var r = b.Rect; r.Offset(0, marginOffset < 0 ? marginOffset : block.Height); b.Rect = r; block.Bricks.Add(b); }
            return block;
        }
        void EnsureDocument() { if (Pages.Count == 0) CreateDocument(); }

        public void ExportToPdf(string path) { EnsureDocument(); PrintingSystem.ExportToPdf(path); }
        public void ExportToPdf(Stream stream) { EnsureDocument(); PrintingSystem.ExportToPdf(stream); }
        public void ExportToXls(string path) { EnsureDocument(); PrintingSystem.ExportToXls(path); }
        public void ExportToXls(string path, XlsExportOptions options) { EnsureDocument(); PrintingSystem.ExportToXls(path, options); }
        public void ExportToXlsx(string path) { EnsureDocument(); PrintingSystem.ExportToXlsx(path); }
        public void ExportToXlsx(string path, XlsxExportOptions options) { EnsureDocument(); PrintingSystem.ExportToXlsx(path, options); }
        public void ExportToImage(string path) { EnsureDocument(); PrintingSystem.ExportToImage(path); }
        public void ExportToImage(string path, ImageFormat format) { EnsureDocument(); PrintingSystem.ExportToImage(path, format); }
        public void ExportToImage(string path, ImageExportOptions options) { EnsureDocument(); PrintingSystem.ExportToImage(path, options); }
        public void ExportToText(string path) { EnsureDocument(); PrintingSystem.ExportToText(path); }
        public void ExportToCsv(string path) { EnsureDocument(); PrintingSystem.ExportToCsv(path); }
        public void ExportToCsv(string path, CsvExportOptions options) { EnsureDocument(); PrintingSystem.ExportToCsv(path, options); }
        public void ExportToMht(string path) { EnsureDocument(); PrintingSystem.ExportToMht(path); }
        public void ExportToRtf(string path) { EnsureDocument(); PrintingSystem.ExportToRtf(path); }
        public void ExportToHtml(string path) { EnsureDocument(); PrintingSystem.ExportToHtml(path); }

        public void ShowPreview() => new ReportPrintTool(this).ShowPreview();
        public void ShowPreviewDialog() => new ReportPrintTool(this).ShowPreviewDialog();
        public void Print() => new ReportPrintTool(this).Print();
        public void Print(string printerName) => new ReportPrintTool(this).Print(printerName);

        // Layout in the stand-in's own XML: page settings, parameters, bands and their controls.
        public void SaveLayout(string fileName) { using (var s = File.Create(fileName)) SaveLayout(s); }
        public void SaveLayout(Stream stream)
        {
            var e = new XElement("XtraReportLayout");
            SaveTo(e);
            using (var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false })) e.Save(w);
        }
        internal override void SaveTo(XElement e)
        {
            base.SaveTo(e);
            e.SetAttributeValue("PaperKind", paperKind);
            e.SetAttributeValue("Landscape", landscape);
            e.SetAttributeValue("ReportUnit", reportUnit);
            e.SetAttributeValue("PageWidth", PageWidth);
            e.SetAttributeValue("PageHeight", PageHeight);
            e.SetAttributeValue("Margins", $"{Margins.Left},{Margins.Right},{Margins.Top},{Margins.Bottom}");
            e.SetAttributeValue("DisplayName", DisplayName);
            foreach (var p in Parameters)
                e.Add(new XElement("Parameter", new XAttribute("Name", p.Name ?? ""), new XAttribute("Description", p.Description ?? ""), new XAttribute("Visible", p.Visible),
                    new XAttribute("Type", p.Type.FullName), new XAttribute("Value", Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) ?? "")));
        }
        // Content that isn't the stand-in's own layout is ignored.
        public void LoadLayout(string fileName) { using (var s = File.OpenRead(fileName)) LoadLayout(s); }
        public void LoadLayout(Stream stream)
        {
            XElement e;
            try { e = XElement.Load(stream); } catch (XmlException) { return; }
            if (e.Name == "XtraReportLayout") LoadFrom(e);
        }
        internal override void LoadFrom(XElement e)
        {
            base.LoadFrom(e);
            T Get<T>(string name, T value) => e.Attribute(name) == null ? value : (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), (string)e.Attribute(name)) : Convert.ChangeType((string)e.Attribute(name), typeof(T), System.Globalization.CultureInfo.InvariantCulture));
            reportUnit = Get("ReportUnit", reportUnit);
            paperKind = Get("PaperKind", paperKind);
            landscape = Get("Landscape", landscape);
            PageWidth = Get("PageWidth", PageWidth);
            PageHeight = Get("PageHeight", PageHeight);
            DisplayName = Get("DisplayName", DisplayName);
            var m = ((string)e.Attribute("Margins"))?.Split(',').Select(int.Parse).ToArray();
            if (m?.Length == 4) Margins = new Margins(m[0], m[1], m[2], m[3]);
            Parameters.Clear();
            foreach (var pe in e.Elements("Parameter"))
            {
                var p = new Parameter { Name = (string)pe.Attribute("Name"), Description = (string)pe.Attribute("Description"), Visible = (bool)pe.Attribute("Visible"), Type = Type.GetType((string)pe.Attribute("Type")) ?? typeof(string) };
                try { p.Value = Convert.ChangeType((string)pe.Attribute("Value"), p.Type, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { p.Value = (string)pe.Attribute("Value"); }
                Parameters.Add(p);
            }
        }
        public static XtraReport FromFile(string path, bool loadState) { using (var s = File.OpenRead(path)) return FromStream(s, loadState); }
        // A report of the type the layout names where that type can be made, else an XtraReport.
        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            XElement e = null;
            try { e = XElement.Load(stream); } catch (XmlException) { }
            if (e == null || e.Name != "XtraReportLayout") return new XtraReport();
            var report = Create<XtraReport>(e);
            if (report == null) { report = new XtraReport(); report.LoadFrom(e); }
            return report;
        }
    }
}
