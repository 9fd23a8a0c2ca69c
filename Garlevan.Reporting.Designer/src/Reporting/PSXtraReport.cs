using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// A report with a generated page header and footer (ReportHeaderFooter with [Title], [Image N],
    /// [Page # of Pages #], [User Name], [Date Printed] and [Time Printed] markers), a title, a filter
    /// text, images and printer page settings. It can hold a graph in its detail band above a grid made
    /// by AddGridControl, split by GraphGridPercent. The header/footer is built anew whenever the report
    /// is laid out; its settings are kept in the hidden parameter "ReportHeaderFooter", so they travel
    /// with the saved layout.
    /// </summary>
    public class PSXtraReport : XtraReport, INotifyPropertyChanged, ISupportInitialize
    {
        const string cGenerated = "psHeaderFooter";
        const string cParameter = "ReportHeaderFooter";
        ReportHeaderFooter gReportHeaderFooter;
        string gStoredReportHeaderFooter;
        bool gGenerateHeaderFooter = true;
        XRTable gGrid;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// For layouts loaded with XtraReport.FromStream.
        /// </summary>
        public PSXtraReport()
        {
            Detail.Name = "Detail";
        }

        public PSXtraReport(ReportHeaderFooter pReportHeaderFooter, string pTitle, string pFilter, Image[] pImages) : this()
        {
            gReportHeaderFooter = pReportHeaderFooter;
            Title = pTitle;
            Filter = pFilter;
            Images = pImages;
        }

        public PSXtraReport(bool pGenerateHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, string pTitle, string pFilter, Image[] pImages)
            : this(pReportHeaderFooter, pTitle, pFilter, pImages)
        {
            gGenerateHeaderFooter = pGenerateHeaderFooter;
            if (pPrinterPageSettings != null) SetPrinterPageSettings(pPrinterPageSettings);
        }

        /// <summary>
        /// A report loaded from a layout takes its settings from the "ReportHeaderFooter" parameter,
        /// also over the settings it was made with.
        /// </summary>
        public ReportHeaderFooter ReportHeaderFooter
        {
            get
            {
                string vStored = Parameters[cParameter] != null ? Convert.ToString(Parameters[cParameter].Value) : "";
                if (vStored != "" && vStored != gStoredReportHeaderFooter)
                    gReportHeaderFooter = ReportHeaderFooter.CreateReportHeaderFooterFromString(gStoredReportHeaderFooter = vStored);
                return gReportHeaderFooter;
            }
            set { gReportHeaderFooter = value; }
        }

        public bool GenerateHeaderFooter
        {
            get { return gGenerateHeaderFooter; }
            set
            {
                gGenerateHeaderFooter = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GenerateHeaderFooter"));
            }
        }

        public PrinterPageSettings PrinterPageSettings { get; private set; }
        public Image[] Images { get; set; }
        public string Title { get; set; }
        public string Filter { get; set; }
        /// <summary>
        /// CreateDocuments keeps only the first page.
        /// </summary>
        public bool OnePageOnly { get; set; }
        /// <summary>
        /// How often CreateDocuments lays the report out (reports that measure a first pass use 2).
        /// </summary>
        public int CreateDocumentCount { get; set; } = 1;
        public bool ShowGraph { get; set; }
        public bool ShowGrid { get; set; }
        /// <summary>
        /// The graph's share of the printable height when a graph stands above the grid, e.g. 0.6.
        /// </summary>
        public float GraphGridPercent { get; set; } = 0.5f;
        public double MaxBarWidth { get; set; } = -1;

        public DetailBand DetailBand
        {
            get
            {
                var vBand = Bands[BandKind.Detail] as DetailBand;
                if (vBand == null) Bands.Add(vBand = new DetailBand());
                return vBand;
            }
        }

        public DetailBand Detail { get { return DetailBand; } }

        /// <summary>
        /// Applies the page settings: paper (a PaperKind name, else a custom size), orientation and
        /// the margins that aren't -1. Sizes are in hundredths of an inch.
        /// </summary>
        public void SetPrinterPageSettings(PrinterPageSettings pPrinterPageSettings)
        {
            PrinterPageSettings = pPrinterPageSettings;
            Landscape = false;
            PaperKind vPaperKind;
            if (!string.IsNullOrEmpty(pPrinterPageSettings.PaperSizeName) && Enum.TryParse(pPrinterPageSettings.PaperSizeName, true, out vPaperKind) && vPaperKind != PaperKind.Custom)
                PaperKind = vPaperKind;
            else if (pPrinterPageSettings.PaperSizeWidth > 0 && pPrinterPageSettings.PaperSizeHeight > 0)
            {
                PaperKind = PaperKind.Custom;
                PageWidth = (int)ToUnits(pPrinterPageSettings.PaperSizeWidth);
                PageHeight = (int)ToUnits(pPrinterPageSettings.PaperSizeHeight);
            }
            Landscape = pPrinterPageSettings.Landscape;
            Func<int, int, int> vMargin = (v, old) => v == -1 ? old : (int)ToUnits(v);
            Margins = new Margins(vMargin(pPrinterPageSettings.MarginLeft, Margins.Left), vMargin(pPrinterPageSettings.MarginRight, Margins.Right),
                vMargin(pPrinterPageSettings.MarginTop, Margins.Top), vMargin(pPrinterPageSettings.MarginBottom, Margins.Bottom));
        }

        void ISupportInitialize.BeginInit() { }

        /// <summary>
        /// A report class lays itself out in its InitializeComponent, which ends here: the page
        /// settings it was made with apply again over that layout.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            if (PrinterPageSettings != null) SetPrinterPageSettings(PrinterPageSettings);
        }

        float ToUnits(float pHundredthsOfAnInch)
        {
            return pHundredthsOfAnInch * (ReportUnit == ReportUnit.TenthsOfAMillimeter ? 2.54f : ReportUnit == ReportUnit.Pixels ? 0.96f : 1f);
        }

        /// <summary>
        /// Builds the page header and footer bands from ReportHeaderFooter: per area the left, middle
        /// and right section in a third of the printable width each. [Title], [User Name], [Date
        /// Printed] and [Time Printed] are filled in now, page numbers when the pages are laid out,
        /// and [Image N] shows Images[N]. Controls built before are replaced; nothing is built when
        /// GenerateHeaderFooter is off. The designer passes true on its preview tabs; both build the same.
        /// </summary>
        public void CreateHeaderFooter(bool pPreview)
        {
            foreach (Band vBand in Bands)
                foreach (XRControl vControl in vBand.Controls.Cast<XRControl>().Where(v => v.Name.StartsWith(cGenerated)).ToList())
                    vBand.Controls.Remove(vControl);
            if (!GenerateHeaderFooter || ReportHeaderFooter == null) return;
            if (Parameters[cParameter] == null) Parameters.Add(new Parameter { Name = cParameter, Visible = false });
            Parameters[cParameter].Value = gStoredReportHeaderFooter = ReportHeaderFooter.SaveReportHeaderFooterToString();
            PageHeaderFooter vHeaderFooter = ReportHeaderFooter.ToDXHeaderFooter(Title);
            AddArea(GetBand<PageHeaderBand>(), vHeaderFooter.Header, false);
            AddArea(GetBand<PageFooterBand>(), vHeaderFooter.Footer, true);
        }

        T GetBand<T>() where T : Band, new()
        {
            T vBand = Bands.OfType<T>().FirstOrDefault();
            if (vBand == null)
            {
                Bands.Add(vBand = new T());
                vBand.HeightF = 0;
            }
            return vBand;
        }

        void AddArea(Band pBand, PageArea pArea, bool pFooter)
        {
            float vWidth = (PageWidth - Margins.Left - Margins.Right) / 3f;
            int vLines = pArea.Content.Cast<string>().Select(v => (v ?? "").Split('\n').Length).DefaultIfEmpty(1).Max();
            float vHeight = ToUnits(pArea.Font.SizeInPoints * 100f / 72f * 1.25f * vLines);
            string vRow = pArea.LineAlignment == BrickAlignment.Center ? "Middle" : pArea.LineAlignment == BrickAlignment.Far ? "Bottom" : "Top";
            string[] vColumns = { "Left", "Center", "Right" };
            if (pBand.HeightF < vHeight) pBand.HeightF = vHeight;
            float vTop = pFooter ? pBand.HeightF - vHeight : 0;
            for (int i = 0; i < 3 && i < pArea.Content.Count; i++)
            {
                string vText = pArea.Content[i] ?? "";
                if (vText == "") continue;
                XRControl vControl;
                Match vImage = Regex.Match(vText, @"\[Image (\d+)\]");
                if (vImage.Success)
                {
                    int vIndex = int.Parse(vImage.Groups[1].Value);
                    Image vPicture = Images != null && vIndex < Images.Length ? Images[vIndex] : null;
                    if (vPicture == null) continue;
                    float vPictureWidth = Math.Min(vWidth, vHeight * vPicture.Width / Math.Max(1, vPicture.Height));
                    vControl = new XRPictureBox { Image = vPicture, BoundsF = new RectangleF(vWidth * i + (vWidth - vPictureWidth) * i / 2, vTop, vPictureWidth, vHeight) };
                }
                else
                {
                    vText = vText.Replace("[User Name]", Environment.UserName).Replace("[Date Printed]", DateTime.Now.ToShortDateString()).Replace("[Time Printed]", DateTime.Now.ToShortTimeString());
                    if (vText.Contains("[Page #") || vText.Contains("[Pages #]"))
                        vControl = new XRPageInfo { PageInfo = PageInfo.NumberOfTotal, TextFormatString = vText.Replace("{", "{{").Replace("}", "}}").Replace("[Page # of Pages #]", "{0} of {1}").Replace("[Page #]", "{0}").Replace("[Pages #]", "{1}") };
                    else
                        vControl = new XRLabel { Text = vText, Multiline = true };
                    vControl.BoundsF = new RectangleF(vWidth * i, vTop, vWidth, vHeight);
                    vControl.Font = pArea.Font;
                    vControl.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), vRow + vColumns[i]);
                }
                vControl.Name = cGenerated + pBand.BandKind + i;
                pBand.Controls.Add(vControl);
            }
        }

        /// <summary>
        /// Lays the report out anew after its header, footer or settings changed.
        /// </summary>
        public void RecreateReport()
        {
            CreateDocument();
        }

        /// <summary>
        /// Lays the report out CreateDocumentCount times; with OnePageOnly only the first page stays.
        /// </summary>
        public void CreateDocuments(bool pBuildPagesInBackground = false)
        {
            for (int i = 0; i < Math.Max(1, CreateDocumentCount); i++) CreateDocument(pBuildPagesInBackground);
            if (OnePageOnly) while (Pages.Count > 1) Pages.RemoveAt(Pages.Count - 1);
        }

        /// <summary>
        /// Adds the grid below the graph: a header row with the column captions, then per data row a
        /// first cell with pSpacerTexts[i] on pColors[i] and the row's values formatted with
        /// pFormats[i] in pForeColors[i] on pBackColors[i].
        /// </summary>
        public void AddGridControl(DataTable pDataTable, Font pFont, List<Color> pColors, List<Color> pBackColors, List<Color> pForeColors, List<string> pSpacerTexts, List<string> pFormats)
        {
            if (gGrid != null) DetailBand.Controls.Remove(gGrid);
            gGrid = new XRTable { Name = "psGrid" };
            float vWidth = (PageWidth - Margins.Left - Margins.Right) / (float)(pDataTable.Columns.Count + 1);
            float vHeight = ToUnits(pFont.SizeInPoints * 100f / 72f * 1.5f);
            Func<string, Color, Color, XRTableCell> vCell = (t, b, f) => new XRTableCell { Text = t, Font = pFont, BackColor = b, ForeColor = f, Borders = BorderSide.All, TextAlignment = TextAlignment.MiddleRight };
            Action<IEnumerable<XRTableCell>> vRow = c =>
            {
                var vTableRow = new XRTableRow { BoundsF = new RectangleF(0, gGrid.Rows.Count * vHeight, vWidth * (pDataTable.Columns.Count + 1), vHeight) };
                foreach (XRTableCell vTableCell in c)
                {
                    vTableCell.BoundsF = new RectangleF(vTableRow.Cells.Count * vWidth, 0, vWidth, vHeight);
                    vTableRow.Cells.Add(vTableCell);
                }
                gGrid.Rows.Add(vTableRow);
            };
            vRow(new[] { "" }.Concat(pDataTable.Columns.Cast<DataColumn>().Select(c => c.Caption)).Select(t => vCell(t, Color.Transparent, Color.Black)));
            for (int i = 0; i < pDataTable.Rows.Count; i++)
            {
                DataRow vDataRow = pDataTable.Rows[i];
                vRow(new[] { vCell(i < pSpacerTexts.Count ? pSpacerTexts[i] : "", i < pColors.Count ? pColors[i] : Color.Transparent, Color.Black) }
                    .Concat(vDataRow.ItemArray.Select(v => vCell(v is IFormattable && i < pFormats.Count ? ((IFormattable)v).ToString(pFormats[i], null) : Convert.ToString(v),
                        i < pBackColors.Count ? pBackColors[i] : Color.Transparent, i < pForeColors.Count ? pForeColors[i] : Color.Black))));
            }
            gGrid.BoundsF = new RectangleF(0, 0, vWidth * (pDataTable.Columns.Count + 1), gGrid.Rows.Count * vHeight);
            DetailBand.Controls.Add(gGrid);
            ShowGrid = true;
        }

        /// <summary>
        /// Builds the header and footer. With a graph and a grid, the graph (the detail band's other
        /// controls) takes GraphGridPercent of the printable height and the grid follows below it;
        /// without a graph the grid starts at the top.
        /// </summary>
        protected override void OnBeforePrint(PrintEventArgs e)
        {
            CreateHeaderFooter(false);
            if (gGrid != null)
            {
                gGrid.Visible = ShowGrid;
                float vTop = ShowGraph ? (PageHeight - Margins.Top - Margins.Bottom - (Bands[BandKind.PageHeader]?.HeightF ?? 0) - (Bands[BandKind.PageFooter]?.HeightF ?? 0)) * GraphGridPercent : 0;
                if (ShowGraph && ShowGrid)
                    foreach (XRControl vControl in DetailBand.Controls)
                        if (vControl != gGrid) vControl.HeightF = Math.Max(0, vTop - vControl.TopF);
                gGrid.TopF = vTop;
                DetailBand.HeightF = Math.Max(DetailBand.HeightF, gGrid.BottomF);
            }
            base.OnBeforePrint(e);
        }
    }
}
