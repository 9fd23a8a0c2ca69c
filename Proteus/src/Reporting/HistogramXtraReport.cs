/*
 * Prints a Gantt-style chart on one landscape page. The constructor builds the chart inside the
 * detail band through InitializeComponent, then adjusts the report's unit and page options and
 * calls CreateHeaderFooter. The chart holds two DateTime-valued series drawn as overlapped Gantt
 * views. AddChartControl fills the chart from an on-screen chart and sets ShowGraph to true.
 * RemoveGraph instead takes the chart out of the band and sets ShowGraph to false.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using System.Drawing.Imaging;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using System.Windows.Forms;
using Garlevan.Reporting.Designer;
using Garlevan.Reporting.Controls;
using DevExpress.XtraReports.UI;
using Proteus.Tools;
using BRAVEBEX.Proteus.Configuration;
using Proteus.Data;
using DevExpress.XtraPrinting;
using BRAVEBEX.Proteus.Configuration.Layout;

namespace Proteus.Reporting
{
    public class HistogramXtraReport : BaseXtraReport
    {
        /// <summary>
        /// Created in InitializeComponent, so it is non-null once the constructor has run.
        /// XRChartControl exposes it read-only, and both AddChartControl and RemoveGraph work on
        /// this same instance.
        /// </summary>
        GanttXRChart cXRChart;
        public GanttXRChart XRChartControl
        {
            get 
            {
                return cXRChart;
            }
        }

        /// <summary>
        /// The page size comes from InitializeComponent, before the unit switch below. 1169 x 827
        /// in the default hundredths of an inch is 11.69 x 8.27 inches, which is A4 landscape.
        /// </summary>
        public HistogramXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, Image[] pImages, string pLogSource):
            base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, pImages, pLogSource)
        {
            // This call must come before the lines below. It creates cXRChart and the detail band
            // contents that later code relies on.
            InitializeComponent();

            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.OnePageOnly = true;
            this.CreateDocumentCount = 2;
            CreateHeaderFooter(false);
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Copies the on-screen chart and its date settings into the printable Gantt chart, and
        /// marks the graph as shown.
        /// </summary>
        public void AddChartControl(QSChartControl pChartControl)
        {

            ((IChartContainer)XRChartControl).Chart.Assign(((IChartContainer)pChartControl).Chart);

            // The date range, culture and first weekday must be set before InitTimeUnits, which
            // builds the time units from them.
            XRChartControl.CurrMinDate = pChartControl.CurrMinDate;
            XRChartControl.CurrMaxDate = pChartControl.CurrMaxDate;
            XRChartControl.CultureName = pChartControl.CultureName;
            XRChartControl.FirstDayOfWeek = pChartControl.FirstDayOfWeek;
            // The axis is read before InitTimeUnits runs. It is passed to ApplyAxisXCustomLabels
            // together with the source chart's TimeUnit and the value 20.
            DevExpress.XtraCharts.AxisY vAxisY = XRChartControl.XYDiagram.AxisY;

            XRChartControl.InitTimeUnits();

            float vHeight = this.PageHeight - Margins.Top - Margins.Bottom;

            // The series values are DateTime, so the dates lie on AxisY. That axis receives the
            // custom labels for the source chart's TimeUnit.
            QSChartControl.ApplyAxisXCustomLabels(pChartControl, vAxisY, pChartControl.TimeUnit, 20, LogSource);

            base.ShowGraph = true;
        }
        public void RemoveGraph()
        {
            // Removes the chart from the band so nothing is printed for it, and clears ShowGraph.
            this.DetailBand.Controls.Remove(cXRChart);
            base.ShowGraph = false;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The check skips disposal while the container is still at its default of null. The
            // base class is disposed in every case.
            if (disposing && components != null)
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
            DevExpress.XtraCharts.GanttDiagram ganttDiagram1 = new DevExpress.XtraCharts.GanttDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel1 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView1 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel2 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView2 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();
            DevExpress.XtraCharts.RangeBarSeriesLabel rangeBarSeriesLabel3 = new DevExpress.XtraCharts.RangeBarSeriesLabel();
            DevExpress.XtraCharts.OverlappedGanttSeriesView overlappedGanttSeriesView3 = new DevExpress.XtraCharts.OverlappedGanttSeriesView();
            this.cXRChart = new GanttXRChart();
            ((System.ComponentModel.ISupportInitialize)(this.cXRChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ganttDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.cXRChart});
            this.Detail.HeightF = 636.2502F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // cXRChart
            // 
            this.cXRChart.BorderColor = System.Drawing.Color.Black;
            this.cXRChart.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.cXRChart.CurrMaxDate = new System.DateTime(((long)(0)));
            this.cXRChart.CurrMinDate = new System.DateTime(((long)(0)));
            ((DevExpress.XtraCharts.XYDiagram)(ganttDiagram1)).AxisX.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(((DevExpress.XtraCharts.XYDiagram)(ganttDiagram1)).AxisX)).VisibleInPanesSerializable = "-1";
            ((DevExpress.XtraCharts.XYDiagram)(ganttDiagram1)).AxisY.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(((DevExpress.XtraCharts.XYDiagram)(ganttDiagram1)).AxisY)).VisibleInPanesSerializable = "-1";
            ((DevExpress.XtraCharts.XYDiagram2D)(ganttDiagram1)).Margins.Bottom = 0;
            ((DevExpress.XtraCharts.XYDiagram2D)(ganttDiagram1)).Margins.Left = 0;
            ((DevExpress.XtraCharts.XYDiagram2D)(ganttDiagram1)).Margins.Right = 0;
            ((DevExpress.XtraCharts.XYDiagram2D)(ganttDiagram1)).Margins.Top = 0;
            this.cXRChart.Diagram = ganttDiagram1;
            this.cXRChart.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.cXRChart.LocationFloat = new DevExpress.Utils.PointFloat(445.8333F, 43.75F);
            this.cXRChart.Name = "cXRChart";
            series1.Label = rangeBarSeriesLabel1;
            series1.Name = "Series 1";
            series1.ValueScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.View = overlappedGanttSeriesView1;
            series2.Label = rangeBarSeriesLabel2;
            series2.Name = "Series 2";
            series2.ValueScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.View = overlappedGanttSeriesView2;
            this.cXRChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
            this.cXRChart.SeriesTemplate.Label = rangeBarSeriesLabel3;
            this.cXRChart.SeriesTemplate.View = overlappedGanttSeriesView3;
            this.cXRChart.SizeF = new System.Drawing.SizeF(454.1667F, 592.5002F);
            // 
            // HistogramXtraReport
            // 
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.Version = "11.1";
            ((System.ComponentModel.ISupportInitialize)(ganttDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedGanttSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cXRChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();


        }
        #endregion
    }
}
