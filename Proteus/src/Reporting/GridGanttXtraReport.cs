/*
 * Prints a DevExpress grid on the left of the page with a Gantt chart and its time-scale header
 * beside it. Callers construct the report, then add the grid with AddGridControl and the chart
 * with AddChartControl, which copies the on-screen chart's settings, date span and time units.
 * Layout needs two generations. The first BeforePrint only sets gFirstGenerateDone, and the
 * AfterPrint that follows scans first-page bricks to measure the grid's height, width, header
 * height and row counts. A later BeforePrint uses those numbers to place and size the chart beside
 * the grid, and Reset clears both flags so that the next generation measures again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration.Data;
using Proteus.Tools;
using DevExpress.Utils;
using System.Diagnostics;
using Proteus.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace Proteus.Reporting
{
    public class GridGanttXtraReport : BaseXtraReport
    {
        /// <summary>
        /// Created in InitializeComponent; moved and resized in BeforePrint once the grid has been
        /// measured.
        /// </summary>
        private GanttXRChart cXRChart;
        /// <summary>
        /// Created in InitializeComponent; AddChartControl links it to the chart.
        /// </summary>
        private GridGanttXAxis cGridGanttXAxisPanel;
       
        public GridControl GridControl { get; set; }
        public ProteusDataSets ProteusDataSets { get; private set; }
        public GanttXRChart XRChartControl { get { return cXRChart; } }
        public GridGanttXAxis GridGanttXAxisPanel { get { return cGridGanttXAxisPanel; } }
        public int RowsOnFirstPage { get; private set; }
        /// <summary>
        /// Set by the measuring AfterPrint; the column header row is excluded while
        /// gUseGridColumnHeader is true.
        /// </summary>
        public int NumberOfDataRowsOnFirstPage { get; private set; }
        /// <summary>
        /// First-page rows whose brick count differed from the grid's visible column count.
        /// </summary>
        public int NumberOfNonDataRowsOnFirstPage { get; private set; }
        /// <summary>
        /// When true, every printed row counts as a data row, whatever its brick count.
        /// </summary>
        public bool GroupsHeadersOnly { get; private set; }
        private double gMaxBarWidth = -1;
        /// <summary>
        /// The grid's bottom edge, right edge and first-row height, taken from first-page bricks
        /// and converted from document units in BeforePrint.
        /// </summary>
        private float gGridHeight = 0;
        private float gGridWidth = 0;
        private float gGridHeaderHeight = 0;
        /// <summary>
        /// Visible column count captured by AddGridControl; a row with at least this many bricks
        /// minus one counts as a data row.
        /// </summary>
        private int gNoGridColumns = 0;
        /// <summary>
        /// Also decides whether the chart's top margin is pushed down by the header height.
        /// </summary>
        private bool gUseGridColumnHeader = true;
        /// <summary>
        /// Share of usable page width given to the chart; 0 or less leaves the grid's width
        /// untouched.
        /// </summary>
        private float gGanttPercent = 0;
        /// <summary>
        /// Holds the grid in the detail band; null until AddGridControl runs.
        /// </summary>
        private PrintableComponentContainer gWinControlContainer = null;
        /// <summary>
        /// Two-pass flags: the first is set by the first BeforePrint, the second by the measuring
        /// AfterPrint.
        /// </summary>
        private bool gFirstGenerateDone = false;
        private bool gFirstAfterPrintDone = false;
        private System.ComponentModel.IContainer components = null;
        
        public GridGanttXtraReport(ProteusDataSets pProteusDataSets, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, System.Drawing.Image[] pImages, 
            bool pGroupsHeadersOnly, float pGanttPercent, string pLogSource)
            : base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, pImages, pLogSource)
        {
            InitializeComponent();
            // Layout values are in tenths of a millimetre, hence the ×10 and ÷10 around millimetre
            // conversions below.
            ReportUnit = ReportUnit.TenthsOfAMillimeter;            
            this.ProteusDataSets = pProteusDataSets;
            GroupsHeadersOnly = pGroupsHeadersOnly;
            gGanttPercent = pGanttPercent;
            CreateHeaderFooter(false);
        }

        /// <summary>
        /// Returns to the first-pass state so the next generation measures the grid again before
        /// placing the chart.
        /// </summary>
        public void Reset()
        {
            gFirstGenerateDone = false;
            gFirstAfterPrintDone = false;
        }

        private void GridGanttXtraReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Measurements exist only from the second generation on; the first pass just marks
            // itself done.
            if (gFirstGenerateDone)
            {
                // Document units are converted to millimetres, then multiplied by 10 to give
                // tenths of a millimetre, matching ReportUnit.
                float vHeight = GraphicsUnitConverter.Convert(gGridHeight, GraphicsUnit.Document, GraphicsUnit.Millimeter) * 10; 
                float vWidth = GraphicsUnitConverter.Convert(gGridWidth, GraphicsUnit.Document, GraphicsUnit.Millimeter) * 10; 
                float vChartTopOffset = 0;
                // The diagram's top margin is the header height in pixels less 6, which gives -6
                // when no header is used.
                if (gUseGridColumnHeader) vChartTopOffset = GraphicsUnitConverter.Convert(gGridHeaderHeight, GraphicsUnit.Document, GraphicsUnit.Pixel);                
                ((XYDiagram)cXRChart.Diagram).Margins.Top = (int)vChartTopOffset - 6;
                ((XYDiagram)cXRChart.Diagram).Margins.Bottom = 0;
                ((XYDiagram)cXRChart.Diagram).Margins.Left = 0;
                ((XYDiagram)cXRChart.Diagram).Margins.Right = 0;
                
                // The chart starts at the grid's right edge and takes the rest of the usable
                // width; its height is the grid height plus 16.
                cXRChart.LocationF = new PointF(vWidth, 0);
                cXRChart.SizeF = new SizeF(this.PageWidth - vWidth - this.Margins.Left - this.Margins.Right, vHeight + 16);
                
                gMaxBarWidth = MaxBarWidth;

                // Tag holds the GanttDataTable set by AddChartControl; fixed side margins of 0.5
                // on the argument axis and 0 on the date axis replace the automatic ones.
                if (cXRChart.Tag is GanttDataTable)
                {
                    ((XYDiagram)cXRChart.Diagram).AxisX.WholeRange.AutoSideMargins = false;
                    ((XYDiagram)cXRChart.Diagram).AxisX.WholeRange.SideMarginsValue = 0.5;
                    ((XYDiagram)cXRChart.Diagram).AxisY.WholeRange.AutoSideMargins = false;
                    ((XYDiagram)cXRChart.Diagram).AxisY.WholeRange.SideMarginsValue = 0;
                }

            }
            else
            {
                gFirstGenerateDone = true;
            }

            // Narrows the grid to the non-chart share. E.g. 969 usable tenths of a millimetre with
            // 0.4 for the chart leaves 581.4, i.e. 58.14 mm, which is then converted to pixels.
            // This runs on every pass and relies on AddGridControl having run.
            if (gGanttPercent > 0)
            {
                int vAvailWidth = this.PageWidth - this.Margins.Left - this.Margins.Right;
                float vGridWidth = GraphicsUnitConverter.Convert((float)(vAvailWidth * (1d - gGanttPercent)) / 10, GraphicsUnit.Millimeter, GraphicsUnit.Pixel);
                if (gWinControlContainer.PrintableComponent != null) ((GridControl)gWinControlContainer.PrintableComponent).Width = (int)vGridWidth;
            }

        }

        private void GridGanttXtraReport_AfterPrint(object sender, EventArgs e)
        {
            // Runs once, after the first generation. It walks page 1's bricks in order, treating
            // each change of Y as the start of a new row and counting the bricks of the row just
            // finished.
            if (gFirstGenerateDone && !gFirstAfterPrintDone)
            {
                PSPage vPSPage = (PSPage)Pages[0];
                
                int vRowCounter = 1;
                int vDataRows = 0;
                int vNonDataRows = 0;
                int vNoOfCols = 0;

                float vCurrHeight = 0;
                float vRowHeight = 0;
                float vY = 0;
                float vX = 0;
                float vHeaderHeight = 0;
                
                bool vFirst = true;
                int vCounter = 0;

                // Counting starts at the first TextBrick; once a data row has been found, non-text
                // bricks count too.
                foreach (Brick lBrick in vPSPage.Bricks)
                {
                    if (lBrick is TextBrick || vDataRows > 0)
                    {
                        if (vFirst)
                        {
                            // The first counted brick is taken as the header row, and its height
                            // is stored as the header height.
                            vHeaderHeight = lBrick.Rect.Height;
                            vFirst = false;
                        }
                        // A new Y closes the previous row; if the first counted brick's Y is not
                        // 0, it closes an empty starting row of zero bricks.
                        if (lBrick.Rect.Y != vY)
                        {
                            vRowCounter++;
                            if (!GroupsHeadersOnly)
                            {
                                // A row exactly one brick short of the column count is counted
                                // both as non-data and as data.
                                if (vNoOfCols != gNoGridColumns) vNonDataRows++;
                                if (vNoOfCols >= gNoGridColumns - 1)
                                {
                                    // The bottom of the last row accepted as data becomes the grid
                                    // height.
                                    vCurrHeight = vY + vRowHeight;
                                    vDataRows++;
                                }
                            }
                            else
                            {
                                vCurrHeight = vY + vRowHeight;
                                vDataRows++;
                            }
                            vNoOfCols = 1;
                            vY = lBrick.Rect.Y;
                            vRowHeight = lBrick.Rect.Height;
                        }
                        else
                        {
                            vNoOfCols++;
                        }
                        // The rightmost brick edge so far gives the grid width; the page's last
                        // brick is skipped when it opens a new row alone.
                        if ((vCounter < vPSPage.Bricks.Count - 1) || vNoOfCols > 1) if (vX < lBrick.Rect.X + lBrick.Rect.Width) vX = lBrick.Rect.X + lBrick.Rect.Width;
                        string vText = "";
                        if (lBrick is TextBrick) vText = ((TextBrick)lBrick).Text;
                        // Trace output; Debug.WriteLine calls are compiled only in DEBUG builds.
                        Debug.WriteLine(vCounter + ", " + vNoOfCols + ", " + vDataRows + ", " + vText + "(, " + vCurrHeight + ", " + vX + ") Size = " + lBrick.Rect.Y + " : " + vY);                
                    }
                    vCounter++;
                }

                // The final row never sees a change of Y, so it is classified here.
                if ((vNoOfCols >= gNoGridColumns - 1) || GroupsHeadersOnly)
                {
                    vDataRows++;
                    vCurrHeight = vY + vRowHeight;
                }
                
                gGridHeight = vCurrHeight;
                gGridWidth = vX;
                gGridHeaderHeight = vHeaderHeight;
                // Removes the header row from the data-row count.
                if (gUseGridColumnHeader) vDataRows--;
                
                NumberOfDataRowsOnFirstPage = vDataRows;
                NumberOfNonDataRowsOnFirstPage = vNonDataRows;
                
                gFirstAfterPrintDone = true;
            }
        }

        /// <summary>
        /// Wraps the grid in a printable container at the band's top left and adds it to
        /// DetailBand.
        /// </summary>
        public void AddGridControl(GridControl pGridControl)
        {
            GridControl = pGridControl;
            gWinControlContainer = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            gWinControlContainer.PrintableComponent = GridControl;
            gWinControlContainer.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            gWinControlContainer.Name = "gWinControlContainer";
            gWinControlContainer.SizeF = new System.Drawing.SizeF(546.8751F, 25.0834F);

            ((GridView)GridControl.MainView).OptionsPrint.PrintFooter = false;
            // AutoWidth is off so that the grid prints at the Width set in BeforePrint instead of
            // fitting its columns to the page.
            if (gGanttPercent > 0) ((GridView)GridControl.MainView).OptionsPrint.AutoWidth = false;
            // Without automatic row height, every row gets a fixed height of 20.
            if (!((GridView)GridControl.MainView).OptionsView.RowAutoHeight) ((GridView)GridControl.MainView).RowHeight = 20;
            // Captured now for AfterPrint's row classification; later column changes are not seen.
            gNoGridColumns = ((GridView)GridControl.MainView).VisibleColumns.Count;

            this.DetailBand.Controls.Add(gWinControlContainer);
        }

        /// <summary>
        /// Copies the on-screen chart's settings into the print chart, rebuilds its time units for
        /// the same date span and hooks the painting events; call this before generating the
        /// report.
        /// </summary>
        public void AddChartControl(GanttChartControl pChartControl, GanttDataTable pGanttDataTable)
        {
            ((IChartContainer)this.XRChartControl).Chart.Assign(((IChartContainer)pChartControl).Chart);

            this.XRChartControl.CurrMinDate = pChartControl.CurrMinDate;
            this.XRChartControl.CurrMaxDate = pChartControl.CurrMaxDate;
            this.XRChartControl.CultureName = pChartControl.CultureName;
            this.XRChartControl.FirstDayOfWeek = pChartControl.FirstDayOfWeek;
            this.XRChartControl.TimeUnits = new TimeUnits(this.XRChartControl.CurrMinDate, this.XRChartControl.CurrMaxDate);
            this.XRChartControl.TimeUnits.AddTimeUnits(pChartControl.TimeUnitDefinitions, pChartControl.Workspace.CutoffRule, pChartControl.CultureName, pChartControl.FirstDayOfWeek, LogSource);

            // BeforePrint and CustomDrawSeriesPoint read the data table back from Tag.
            this.XRChartControl.Tag = pGanttDataTable;
            this.XRChartControl.CustomDrawSeriesPoint += new CustomDrawSeriesPointEventHandler(XRChart1_CustomDrawSeriesPoint);
            this.XRChartControl.CustomPaint += new CustomPaintEventHandler(cXRChart_CustomPaint);

            // Gives the axis panel the chart whose date span and time units it draws.
            this.GridGanttXAxisPanel.GanttXRChart = this.XRChartControl;
        }

        /// <summary>
        /// Bar drawing is delegated to GanttChartControl, passing the date axis's visible range and
        /// the chart width in report units.
        /// </summary>
        private void XRChart1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            GanttXRChart vChartCntrl = (GanttXRChart)sender;
            GanttDataTable vGanttDataTable = (GanttDataTable)vChartCntrl.Tag;
            DateTime vMinDate = (DateTime)vChartCntrl.XYDiagram.AxisY.VisualRange.MinValue;
            DateTime vMaxDate = (DateTime)vChartCntrl.XYDiagram.AxisY.VisualRange.MaxValue;
            int vPixelWidth = (int)GraphicsUnitConverter.Convert(vChartCntrl.SizeF.Width, GraphicsUnit.Document, GraphicsUnit.Pixel);

            GanttChartControl.DoCustomDrawSeriesPoint(ProteusDataSets, e, vGanttDataTable, vMinDate, vMaxDate, (int)vChartCntrl.SizeF.Width, LogSource);
        }

        /// <summary>
        /// Paints the time-unit strip at the chart's top. Its width comes from the chart bounds
        /// read as tenths of a millimetre and converted to pixels less 1, its height from the grid
        /// header height, split equally between the time units.
        /// </summary>
        private void cXRChart_CustomPaint(object sender, DevExpress.XtraCharts.CustomPaintEventArgs e)
        {
            GanttXRChart vChartCntrl = (GanttXRChart)sender;
            float vChartTop = GraphicsUnitConverter.Convert(vChartCntrl.BoundsF.Y, GraphicsUnit.Document, GraphicsUnit.Pixel);
            float vleftWidth = GraphicsUnitConverter.Convert(vChartCntrl.BoundsF.Width / 10, GraphicsUnit.Millimeter, GraphicsUnit.Pixel) - 1;
            float vHeight = GraphicsUnitConverter.Convert(gGridHeaderHeight, GraphicsUnit.Document, GraphicsUnit.Pixel);
            RectangleF vTimeUnitsRectf = new RectangleF(0, vChartTop, vleftWidth, vHeight);
            float vTimeUnitHeight = (float)(vHeight / vChartCntrl.TimeUnits.Count);
            SolidBrush vCellBrush = new SolidBrush(Color.LightGray);
            Pen vPen = new Pen(Color.Black, 1);

            GanttChartControl.DoCustomPaint(e, vTimeUnitHeight, 0, vTimeUnitsRectf, vChartCntrl.XYDiagram, vChartCntrl.TimeUnits);
        }

        /// <summary>
        /// Detaches the chart from DetailBand's controls; the measuring flags are left as they are.
        /// </summary>
        public void RemoveGraph()
        {
            this.DetailBand.Controls.Remove(cXRChart);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.GanttDiagram ganttDiagram5 = new DevExpress.XtraCharts.GanttDiagram();
            DevExpress.XtraCharts.Series series16 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel21 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView21 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();
            DevExpress.XtraCharts.Series series17 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel22 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView22 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel23 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView23 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();

            this.cXRChart = new GanttXRChart();
            this.cGridGanttXAxisPanel = new GridGanttXAxis();

            ((System.ComponentModel.ISupportInitialize)(this.cXRChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ganttDiagram5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
           
            // Detail
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {this.cXRChart});
            this.Detail.HeightF = 636.2502F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                        
            // xrChart1
            this.cXRChart.BorderColor = System.Drawing.Color.Black;
            this.cXRChart.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.cXRChart.CurrMaxDate = new System.DateTime(((long)(0)));
            this.cXRChart.CurrMinDate = new System.DateTime(((long)(0)));
            ganttDiagram5.AxisX.Range.SideMarginsEnabled = true;
            ganttDiagram5.AxisX.VisibleInPanesSerializable = "-1";
            ganttDiagram5.AxisY.Range.SideMarginsEnabled = true;
            ganttDiagram5.AxisY.VisibleInPanesSerializable = "-1";
            ganttDiagram5.Margins.Bottom = 0;
            ganttDiagram5.Margins.Left = 0;
            ganttDiagram5.Margins.Right = 0;
            ganttDiagram5.Margins.Top = 0;
            this.cXRChart.Diagram = ganttDiagram5;
            this.cXRChart.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.cXRChart.LocationFloat = new DevExpress.Utils.PointFloat(445.8333F, 43.75F);
            this.cXRChart.Name = "cXRChart";

            series16.Label = rangeBarSeriesLabel21;
            series16.Name = "Series 1";
            series16.ValueScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series16.View = overlappedGanttSeriesView21;
            series17.Label = rangeBarSeriesLabel22;
            series17.Name = "Series 2";
            series17.ValueScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series17.View = overlappedGanttSeriesView22;
            this.cXRChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series16,
        series17};
            this.cXRChart.SeriesTemplate.Label = rangeBarSeriesLabel23;
            this.cXRChart.SeriesTemplate.View = overlappedGanttSeriesView23;
            this.cXRChart.SizeF = new System.Drawing.SizeF(454.1667F, 592.5002F);
            
            // gridGanttXAxisPanel
            this.cGridGanttXAxisPanel.LocationFloat = new DevExpress.Utils.PointFloat(445.8333F, 0F);
            this.cGridGanttXAxisPanel.Name = "xrPanel1";
            this.cGridGanttXAxisPanel.SizeF = new System.Drawing.SizeF(523.1667F, 43.75F);
            
            // GridGanttXtraReport
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.Version = "11.1";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(GridGanttXtraReport_BeforePrint);
            this.AfterPrint += new System.EventHandler(GridGanttXtraReport_AfterPrint);
            
            ((System.ComponentModel.ISupportInitialize)(ganttDiagram5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cXRChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
