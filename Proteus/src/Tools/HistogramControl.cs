using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Garlevan.Reporting.Designer;
using Garlevan.Reporting.Controls;
using Proteus.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Util;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;
using BRAVEBEX.Proteus.Configuration.Storage;
using Proteus.Reporting;
using BRAVEBEX.QA;

namespace Proteus.Tools
{
    /// <summary>
    /// HistogramControl
    /// </summary>
    public class HistogramControl : BaseHistogramUserControl
    {
        #region Local Const variables

        /// <summary>
        /// Base width of a periodic bar; CreateHistogramSerie multiplies it by the share of width
        /// left after a series' shrink percentage, so a series with no shrink gets bars 0.6 wide in
        /// the axis units that BarWidth uses.
        /// </summary>
        private const double GRAPH_BAR_WIDTH = 0.6;

        #endregion
        #region Global variables

        /// <summary>
        /// Table list of the current data set, assigned by Init; BuildPFPVisibilityItems, the
        /// paging lookup, the single-chart path of CreateChartControls and CreateHistogramSerie all
        /// read it, so they expect Init to have run first.
        /// </summary>
        private PDSTableList gPDSTableList;
        /// <summary>
        /// Moved into the base control's first split panel by the constructor: its Panel1 receives
        /// the chart or the paging tab control, and its Panel2 holds the Values and Visibility tabs
        /// built by the designer code.
        /// </summary>
        private SplitContainer splitContainer2;
        private XtraTabControl gXtraTabControl;
        private XtraTabPage gValuesXtraTabPage;
        private CheckEdit gPeriodicCheckEdit;
        private CheckEdit gMoveTrackingCheckEdit;
        private LabelControl gPDSValuesHeaderTextLabelControl;
        /// <summary>
        /// Values tree, bound by InitPDSValueTree to the active chart's PDSValueList; its cells are
        /// coloured per row by gPDSValuesTreeList_CustomDrawNodeCell.
        /// </summary>
        private TreeList gPDSValuesTreeList;
        private TreeListColumn gSeriesCol;
        private TreeListColumn gValueCol;
        private XtraTabPage gSetupXtraTabPage;
        /// <summary>
        /// Visibility tree whose nodes carry SeriesData objects in Tag; built by
        /// InitInitializeTreeList and read and written by the visibility methods and the check-node
        /// handlers.
        /// </summary>
        private TreeList gInitializeTreeList;
        private TreeListColumn gNameTreeListColumn;
        private TreeListColumn gColorCol;
        /// <summary>
        /// One tooltip controller shared by every chart and hint, so showing or hiding a hint
        /// always acts on the same popup.
        /// </summary>
        private ToolTipController gToolTipController = new ToolTipController();
        /// <summary>
        /// When true, gHistogramChartControl_MouseMove updates the values tree as the pointer
        /// moves; kept in step with its check box by gMoveTrackingCheckEdit_CheckedChanged.
        /// </summary>
        private bool gMoveTracking = false;
        /// <summary>
        /// Selects whether the values tree shows periodic or accumulated values; mouse clicks and
        /// the Periodic check box both set it.
        /// </summary>
        private bool gPeriodic = false;
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Properties

        public bool MoveTracking
        {
            get { return gMoveTracking; }
            set { gMoveTracking = value; }
        }

        public bool Periodic
        {
            get { return gPeriodic; }
            set { gPeriodic = value; }
        }

        /// <summary>
        /// HistogramChartControl
        /// </summary>
        public HistogramChartControl HistogramChartControl
        {
            get
            {
                // Casts whatever chart the shared collection marks active, so with paging this is
                // the chart on the selected tab; the cast throws if the active chart is another
                // chart type, and members that use this property need a chart to have been
                // created.
                return (HistogramChartControl)PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl;
            }
        }

        public CheckEdit PeriodicCheckEdit
        {
            get { return gPeriodicCheckEdit; }
        }

        public CheckEdit MoveTrackingCheckEdit
        {
            get { return gMoveTrackingCheckEdit; }
        }

        public TreeList InitializeTreeList
        {
            get { return gInitializeTreeList; }
        }

        #endregion
        #region Constructor(s)

        /// <summary>
        /// Builds the designer controls first, because the next lines move splitContainer2 into the
        /// base control's split panel and would otherwise work on a null field.
        /// </summary>
        public HistogramControl()
            : base(false)
        {
            InitializeComponent();

            this.SplitContainerControl.Panel1.Controls.Add(splitContainer2);

            // Make these invisible
            LevelBarEditItem.Visibility = BarItemVisibility.Never;
            // The spread, split and generic paging items are hidden along with the level item
            // because the histogram pages only through its own page field selector below.
            SpreadFieldBarEditItem.Visibility = BarItemVisibility.Never;
            SplitFieldBarEditItem.Visibility = BarItemVisibility.Never;
            PagingFieldBarEditItem.Visibility = BarItemVisibility.Never;
            // The histogram's page selector stays visible; CreateChartControls reads its selection
            // and SetLayout and GetLayout restore and save it.
            PageFieldHistBarEditItem.Visibility = BarItemVisibility.Always;

            // Data is not split here; the same flag is passed on to DoGridControl when the grid is
            // rebuilt after a check change.
            SplitData = false;

            // Focus highlighting is turned off so the colours drawn by
            // gInitializeTreeList_CustomDrawNodeCell stay visible on the selected node.
            gInitializeTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            gInitializeTreeList.OptionsSelection.EnableAppearanceFocusedRow = false;
        }
        #endregion

        #region CreateTimeRangeAnnotations

        /// <summary>
        /// CreateTimeRangeAnnotations
        /// </summary>
        /// <param name="pHistogramChartControl">HistogramChartControl</param>
        /// <param name="pWorkspace">Workspace</param>
        private void CreateTimeRangeAnnotations(HistogramChartControl pHistogramChartControl, Workspace pWorkspace)
        {
            try
            {
                // Pulls the workspace's annotation rows as a table; any exception from here on is
                // logged and the chart is left without new annotations.
                DataTable timeRangeAnnotations = pWorkspace.TimeRangeAnnotations.GetAnnotationsDataTable();

                if (timeRangeAnnotations != null)
                {
                    // Old annotations are removed only when there are new ones to draw, so a null
                    // or empty table leaves whatever annotations the chart already has.
                    if (timeRangeAnnotations.Rows.Count > 0)
                    {
                        // remove previous annotations
                        GeneralUtil.RemoveTimeRangeAnnotations(pHistogramChartControl);
                        // create new ones
                        GeneralUtil.CreateTimeRangeAnnotations(timeRangeAnnotations, pHistogramChartControl, "Histogram");
                    }
                }
            }
            catch (Exception e)
            {
                // Failure is logged as a warning only; the chart stays usable without annotations.
                Log.AddLogMessage(LogInfoType.Warning, "Failed to create Graph Annotations", e);
            }
        }

        #endregion

        #region SetUpEvents

        /// <summary>
        /// Wires one chart after it is created: hover hints, click and move handlers, a zoom factor
        /// of 100 and the workspace's time range annotations. Each chart gets this once, right
        /// after it is built in CreateChartControls.
        /// </summary>
        private void SetUpEvents(HistogramChartControl pHistogramChartControl, Workspace pWorkspace)
        {
            pHistogramChartControl.ObjectHotTracked += new HotTrackEventHandler(HistogramChartControl_ObjectHotTracked);

            pHistogramChartControl.ZoomFactor = 100;
            pHistogramChartControl.MouseClick += gHistogramChartControl_MouseClick;
            pHistogramChartControl.MouseMove += gHistogramChartControl_MouseMove;

            CreateTimeRangeAnnotations(pHistogramChartControl, pWorkspace);
        }
        #endregion
        #region GetControlValues

        /// <summary>
        /// GetControlValues
        /// </summary>
        /// <returns></returns>
        protected override bool GetControlValues()
        {
            // Nothing on this control needs to be read back, so the base's check always succeeds.
            return true;
        }
        #endregion
        #region RemoveExistingChartControls

        /// <summary>
        /// RemoveExistingChartControls
        /// </summary>
        protected void RemoveExistingChartControls()
        {
            // The index only advances when nothing is removed, because RemoveAt shifts the
            // following controls down into the current slot; advancing after a removal would skip
            // one.
            for (int i = 0; i < splitContainer2.Panel1.Controls.Count; )
            {
                Control control = splitContainer2.Panel1.Controls[i];

                if (control is ChartControl || control is XtraTabControl)
                {
                    splitContainer2.Panel1.Controls.RemoveAt(i);
                }
                else
                    i++;
            }

            // Empties the shared chart collection too, so no removed chart can stay marked active
            // or be refreshed later.
            PeriodizationEngineChartControlCollection.Clear();
        }
        #endregion

        #region CreateChartControls

        /// <summary>
        /// CreateChartControls
        /// </summary>
        /// <param name="pValidMinMaxDate"> </param>
        /// <param name="pMainDataSet"> </param>
        /// <param name="pWorkspace"> </param>
        /// <param name="pActiveFilterStrings"> </param>
        /// <param name="pCalendars"> </param>
        /// <param name="pMinDateTime"> </param>
        /// <param name="pMaxDateTime"> </param>
        protected override bool CreateChartControls(bool pValidMinMaxDate, MainDataSet pMainDataSet,
                                                    Workspace pWorkspace,
                                                    ActiveFilterStringList pActiveFilterStrings,
                                                    CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime)
        {
            // The page selector's value is a DataTableFieldSelector holding a table index and a
            // field name; it is null when no page field has been chosen.
            DataTableFieldSelector dtfs = null;

            if (PageFieldHistBarEditItem.EditValue != null)
                dtfs = (DataTableFieldSelector)PageFieldHistBarEditItem.EditValue;

            bool doPaging = false;
            bool result = false;

            // Paging is tried only when a page field is already set, for example by the lookup
            // handler or SetLayout, and a selector is chosen; GeneratePagingValues then fills
            // gPagingDataList from the selector's table.
            if (!string.IsNullOrEmpty(PageField) && dtfs != null)
            {
                doPaging = GeneratePagingValues(dtfs.DataTableIndex, true);

                // Paging that was requested but produced nothing makes the method return false
                // right away, before the current charts are removed, so the existing view stays on
                // screen.
                if (!doPaging)
                    result = true;
            }

            if (result)
                return false;

            // The selector, when present, fixes the page field and the table it comes from;
            // without one paging is off and the top-level table of the passed data set is used.
            if (dtfs != null)
            {
                PageField = dtfs.FieldName;
                PageIndex = dtfs.DataTableIndex;
            }
            else
            {
                PageField = "";
                PageIndex = pMainDataSet.PDSTableList.GetTopLevelPDSTable().Index;
            }

            LastPageField = PageField;

            // The base work runs before the old charts are removed, and only after that are the
            // new charts built and registered in the emptied collection.
            base.CreateChartControls(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars,
                                     pMinDateTime, pMaxDateTime);

            RemoveExistingChartControls();

            // The legend flag is read once and applied to every chart this call builds; the cast
            // expects the legend item to hold a bool.
            bool legendVisible = (bool)LegendBarEditItem.EditValue;

            // A tab control is built only when paging succeeded and produced at least one page;
            // otherwise a single chart fills the panel.
            if (doPaging && gPagingDataList.Count > 0)
            {
                cXtraTabControl = new XtraTabControl();
                cXtraTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                cXtraTabControl.Location = new Point(12, 29);
                cXtraTabControl.Name = "cXtraTabControl";
                cXtraTabControl.ShowTabHeader = DefaultBoolean.True;
                cXtraTabControl.Dock = DockStyle.Fill;

                splitContainer2.Panel1.Controls.Add(cXtraTabControl);

                int index = 0;

                foreach (PageData pageData in gPagingDataList)
                {
                    XtraTabPage tabPage = new XtraTabPage();
                    tabPage.Name = "vFilterXtraTabPage" + index;
                    tabPage.Text = pageData.Name;

                    // Each chart is built with the page's table index, the page field and the page
                    // value, so its data covers only that page.
                    HistogramChartControl histogramChartControl = new HistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate,
                                                           pActiveFilterStrings, pCalendars, pMinDateTime,
                                                           pMaxDateTime, pageData.DataSetIndex, PageField, pageData.Value);
                    // Sets up the diagram, the secondary Y axis named "Secondary AxisY1", the four
                    // template series and the titles; this must come before Init and before any
                    // series is created, because cumulated series look that axis up by name.
                    InitializeComponent(histogramChartControl, legendVisible);

                    histogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars, pMinDateTime,
                                               pMaxDateTime, pageData.DataSetIndex, PageField, pageData.Value);

                    histogramChartControl.Dock = DockStyle.Fill;

                    // The index == 0 argument marks the first page's chart as the active one, so
                    // HistogramChartControl resolves to it until the user switches tabs.
                    PeriodizationEngineChartControlCollection.AddChart(gPagingDataList.SplitField, pageData.Name, histogramChartControl, index == 0);

                    tabPage.Controls.Add(histogramChartControl);

                    // The filter text is set only after the chart has been added to its page.
                    histogramChartControl.SetFilterText();

                    cXtraTabControl.TabPages.Add(tabPage);

                    SetUpEvents(histogramChartControl, pWorkspace);

                    index++;
                }

                // The handler is attached only after every page exists, so adding pages above
                // never runs the refresh in cXtraTabControl_SelectedPageChanged.
                cXtraTabControl.SelectedPageChanged += cXtraTabControl_SelectedPageChanged;
            }
            else
            {
                // Without paging the chart is built for the top-level table of gPDSTableList with
                // no page value, so Init must have set that list.
                HistogramChartControl histogramChartControl = new HistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate,
                                                            pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime,
                                                            gPDSTableList.GetTopLevelPDSTable().Index, PageField, null);
                InitializeComponent(histogramChartControl, legendVisible);

                histogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars, pMinDateTime,
                                           pMaxDateTime, gPDSTableList.GetTopLevelPDSTable().Index, PageField, null);
                histogramChartControl.Dock = DockStyle.Fill;

                splitContainer2.Panel1.Controls.Add(histogramChartControl);

                // Registered with empty split and page names and marked active, making it the
                // chart behind HistogramChartControl.
                PeriodizationEngineChartControlCollection.AddChart("","",histogramChartControl,true);

                SetUpEvents(histogramChartControl, pWorkspace);
            }

            // A chosen time resolution is pushed into every chart, paged or not, before the charts
            // load their data.
            if (TimeUnit != null)
            {
                foreach (PeriodizationEngineChartControl gXYDiagramControl in PeriodizationEngineChartControlCollection.Values)
                {
                    gXYDiagramControl.SetTimeUnit(TimeUnit.DateTimeMeasureUnit, TimeUnit.DateTimeFormat, TimeUnit.GetIsCutOff());
                }
            }

            // InitControls only does its own wiring once, so calling it on each rebuild does not
            // attach handlers twice.
            InitControls();

            // Every chart loads its data only now, after time units and controls are set up.
            foreach (PeriodizationEngineChartControl gXYDiagramControl in PeriodizationEngineChartControlCollection.Values)
            {
                gXYDiagramControl.InitData();
            }

            UpdateDefaultChartLayout();

            return true;
        }

        /// <summary>
        /// cXtraTabControl_SelectedPageChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">TabPageChangedEventArgs</param>
        private void cXtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Each tab page holds exactly one control, the chart added by CreateChartControls, so
            // the first control is taken as the chart.
            HistogramChartControl histogramChartControl =(HistogramChartControl) e.Page.Controls[0];

            // The active chart must change before the refresh and rebuild below, because they act
            // on the chart behind HistogramChartControl.
            PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl = histogramChartControl;

            SetWaitCursor();

            DoRefresh();

            CreateSeriesAndDoGridControl(histogramChartControl);

            // Reapplies the shared selected date to the new page, so the date line and the values
            // tree line up with what the previous page showed.
            SetCurrValue(PeriodizationEngineChartControlCollection.CurrSelectedDate);

            RestoreWaitCursor();
        }
        #endregion

        #region Paged HistTables
        /// <summary>
        /// Hist tables gathered by RefreshAllPages, in tab order.
        /// </summary>
        public List<HistTable> PagedHistTables
        {
            get { return gPagedHistTables; }
        }
        
        private List<HistTable> gPagedHistTables = new List<HistTable>();

        /// <summary>
        /// RefreshAllPages
        /// </summary>
        public void RefreshAllPages(bool pAddToPagedHistTables)
        {
            // The list is cleared only when this pass collects tables, so a refresh-only pass
            // keeps the tables from the last collecting pass.
            if (pAddToPagedHistTables)
                gPagedHistTables.Clear();

            // Loops over every tab; RefreshPage throws if paging was never set up, since it reads
            // the tab control created in CreateChartControls.
            for (int i = 0; i < cXtraTabControl.TabPages.Count; i++)
                RefreshPage(i, pAddToPagedHistTables);
        }

        /// <summary>
        /// RefreshPage
        /// </summary>
        /// <param name="pTabIndex">int</param>
        /// <param name="pAddToPagedHistTables">bool</param>
        public void RefreshPage(int pTabIndex, bool pAddToPagedHistTables)
        {
            // An index past the end is clamped to the last tab, so asking for page 7 of 3
            // refreshes page 3.
            int index = pTabIndex;

            if (index >= cXtraTabControl.TabPages.Count)
                index = cXtraTabControl.TabPages.Count - 1;

            XtraTabPage tabPage = cXtraTabControl.TabPages[index];
            HistogramChartControl histogramChartControl =(HistogramChartControl) tabPage.Controls[0];

            DoRefresh();

            // Rebuilds the series and grid for this page's chart, which must happen before its
            // hist table is collected below.
            CreateSeriesAndDoGridControl(histogramChartControl);

            if (pAddToPagedHistTables)
                gPagedHistTables.Add(histogramChartControl.PeriodizationDataDictionary.ActivePeriodizationData.HistTable);
        }

        /// <summary>
        /// GetGridDataSource
        /// </summary>
        /// <param name="pTabIndex">int</param>
        public object GetGridDataSource(int pTabIndex)
        {
            // Same clamping as RefreshPage: an index past the end is taken as the last tab.
            int index = pTabIndex;

            if (index >= cXtraTabControl.TabPages.Count)
                index = cXtraTabControl.TabPages.Count - 1;

            XtraTabPage tabPage = cXtraTabControl.TabPages[index];
            HistogramChartControl histogramChartControl = (HistogramChartControl)tabPage.Controls[0];

            // Making this page's chart active is a side effect that lasts after the call, so later
            // members that use HistogramChartControl act on this page.
            PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl = histogramChartControl;

            CreateSeriesAndDoGridControl(histogramChartControl);

            // Returns the hist table that the rebuilt grid uses, not the grid itself.
            return histogramChartControl.PeriodizationDataDictionary.ActivePeriodizationData.HistTable;
        }
        #endregion
        #region InitializeComponent

        /// <summary>
        /// InitializeComponent
        /// </summary>
        /// <param name="pHistogramChartControl">HistogramChartControl</param>
        /// <param name="pLegendVisible">bool</param>
        private void InitializeComponent(HistogramChartControl pHistogramChartControl, bool pLegendVisible)
        {
            XYDiagram xyDiagram1 = new XYDiagram();
            SecondaryAxisY secondaryAxisY1 = new SecondaryAxisY();
            Series series1 = new Series();
            RangeBarSeriesLabel rangeBarSeriesLabel1 = new RangeBarSeriesLabel();
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView1 = new OverlappedRangeBarSeriesView();
            Series series2 = new Series();
            PointSeriesLabel pointSeriesLabel1 = new PointSeriesLabel();
            PointSeriesView pointSeriesView1 = new PointSeriesView();
            Series series3 = new Series();
            RangeBarSeriesLabel rangeBarSeriesLabel2 = new RangeBarSeriesLabel();
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView2 = new OverlappedRangeBarSeriesView();
            Series series4 = new Series();
            PointSeriesLabel pointSeriesLabel2 = new PointSeriesLabel();
            PointSeriesView pointSeriesView2 = new PointSeriesView();
            RangeBarSeriesLabel rangeBarSeriesLabel3 = new RangeBarSeriesLabel();
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView3 = new OverlappedRangeBarSeriesView();
            ChartTitle chartTitle1 = new ChartTitle();
            ChartTitle chartTitle2 = new ChartTitle();
            ((System.ComponentModel.ISupportInitialize)(pHistogramChartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).BeginInit();
            this.SuspendLayout();
            // 
            // xyDiagram1
            // 
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Week;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Week;
            xyDiagram1.AxisX.GridLines.Visible = true;
            xyDiagram1.AxisX.Label.Angle = 90;
            xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Title.Text = "Year";
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Interlaced = true;
            xyDiagram1.AxisY.WholeRange.AlwaysShowZeroLevel = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Title.Font = new Font("Tahoma", 8F);
            xyDiagram1.AxisY.Title.Text = "Periodic value";
            xyDiagram1.AxisY.Title.Visibility = DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Label.TextPattern = "{V}";
            xyDiagram1.DefaultPane.Shadow.Visible = true;

            // 
            // secondaryAxisY1
            // 
            secondaryAxisY1.AxisID = 0;
            secondaryAxisY1.Name = "Secondary AxisY1";
            secondaryAxisY1.Range.ScrollingRange.SideMarginsEnabled = true;
            secondaryAxisY1.Range.SideMarginsEnabled = true;
            secondaryAxisY1.Title.Font = new Font("Tahoma", 8F);
            secondaryAxisY1.Title.Text = "Cumulated value";
            secondaryAxisY1.Title.Visibility = DefaultBoolean.True;
            secondaryAxisY1.VisibleInPanesSerializable = "-1";
            secondaryAxisY1.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Solid;
            secondaryAxisY1.NumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Number;
            secondaryAxisY1.Label.TextPattern = "{V}";
            xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            secondaryAxisY1});
            pHistogramChartControl.Diagram = xyDiagram1;
            pHistogramChartControl.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
            pHistogramChartControl.Legend.Visibility = (pLegendVisible) ? DefaultBoolean.True : DefaultBoolean.False;
            pHistogramChartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
            pHistogramChartControl.Legend.Direction = LegendDirection.LeftToRight;
            pHistogramChartControl.Location = new Point(0, 0);
            pHistogramChartControl.MaxDate = new DateTime(((long)(0)));
            pHistogramChartControl.MinDate = new DateTime(((long)(0)));
            pHistogramChartControl.Name = "gHistogramChartControl";
            pHistogramChartControl.RefreshDataOnRepaint = false;
            pHistogramChartControl.RuntimeHitTesting = false;
            pHistogramChartControl.ToolTipEnabled = DefaultBoolean.True;
            // 
            // series1
            // 
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.Label = rangeBarSeriesLabel1;
            series1.LabelsVisibility = DefaultBoolean.False;
            series1.Name = "Series 1";
            pHistogramChartControl.CrosshairOptions.ShowCrosshairLabels = true;
            series1.View = overlappedRangeBarSeriesView1;
            // 
            // series2
            // 
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel1.LineVisibility = DefaultBoolean.True;
            series2.Label = pointSeriesLabel1;
            series2.Name = "Series 2";
            series2.LabelsVisibility = DefaultBoolean.False;
            pointSeriesView1.AxisYName = "Secondary AxisY1";
            pointSeriesView1.PointMarkerOptions.Size = 2;
            series2.View = pointSeriesView1;
            // 
            // series3
            // 
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.Label = rangeBarSeriesLabel2;
            series3.LabelsVisibility = DefaultBoolean.False;
            series3.Name = "Series 3";
            overlappedRangeBarSeriesView2.BarWidth = 0.4D;
            series3.View = overlappedRangeBarSeriesView2;
            // 
            // series4
            // 
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel2.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            pointSeriesLabel2.LineVisibility = DefaultBoolean.True;
            series4.Label = pointSeriesLabel2;
            series4.LabelsVisibility = DefaultBoolean.False;
            series4.Name = "Series 4";
            pointSeriesView2.AxisYName = "Secondary AxisY1";
            pointSeriesView2.Color = Color.Blue;
            pointSeriesView2.PointMarkerOptions.Size = 2;
            series4.View = pointSeriesView2;
            pHistogramChartControl.SeriesSerializable = (new Series[] {series1, series2, series3, series4});

            // 
            // seriesTemplate1
            // 
            pHistogramChartControl.SeriesTemplate.Label = rangeBarSeriesLabel3;
            pHistogramChartControl.SeriesTemplate.View = overlappedRangeBarSeriesView3;
            pHistogramChartControl.Size = new Size(1095, 353);
            pHistogramChartControl.TabIndex = 2;

            // chartTitle1
            chartTitle1.Dock = ChartTitleDockStyle.Bottom;
            chartTitle1.Font = new Font("Tahoma", 6.5F, FontStyle.Bold);
            chartTitle1.Text = "<color=gray>Proteus is provided by Garlevan - www.vendor.example</color>";
            // chartTitle2
            chartTitle2.Antialiasing = false;
            chartTitle2.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            chartTitle2.Text = "No Paging";
            pHistogramChartControl.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1, chartTitle2});
            // 
            // HistogramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HistogramControl";
            this.Size = new System.Drawing.Size(1341, 443);
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rangeBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pHistogramChartControl)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Builds a chart layout with the same axes and titles as the main setup, except that each
        /// of four overlapped range-bar series holds two fixed points, the bars have set widths and
        /// transparency, and the chart is docked to fill its parent.
        /// </summary>
        private void InitializeComponent_xx(HistogramChartControl pHistogramChartControl, bool pLegendVisible)
        {
            XYDiagram xyDiagram1 = new XYDiagram();
            SecondaryAxisY secondaryAxisY1 = new SecondaryAxisY();
            Series series1 = new Series();
            SeriesPoint seriesPoint1 = new SeriesPoint(new DateTime(2014, 8, 1, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(10D))});
            SeriesPoint seriesPoint2 = new SeriesPoint(new DateTime(2014, 8, 2, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(20D))});
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView1 = new OverlappedRangeBarSeriesView();
            Series series2 = new Series();
            SeriesPoint seriesPoint3 = new SeriesPoint(new DateTime(2014, 8, 1, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(3D))});
            SeriesPoint seriesPoint4 = new SeriesPoint(new DateTime(2014, 8, 2, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(10D))});
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView2 = new OverlappedRangeBarSeriesView();
            Series series3 = new Series();
            SeriesPoint seriesPoint5 = new SeriesPoint(new DateTime(2014, 8, 1, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(10D))});
            SeriesPoint seriesPoint6 = new SeriesPoint(new DateTime(2014, 8, 2, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(15D))});
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView3 = new OverlappedRangeBarSeriesView();
            Series series4 = new Series();
            SeriesPoint seriesPoint7 = new SeriesPoint(new DateTime(2014, 8, 1, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(2D))});
            SeriesPoint seriesPoint8 = new SeriesPoint(new DateTime(2014, 8, 2, 0, 0, 0, 0), new object[] {
            ((object)(0D)),
            ((object)(1D))});
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView4 = new OverlappedRangeBarSeriesView();
            OverlappedRangeBarSeriesView overlappedRangeBarSeriesView5 = new OverlappedRangeBarSeriesView();
            ChartTitle chartTitle1 = new ChartTitle();
            ChartTitle chartTitle2 = new ChartTitle();
            ((System.ComponentModel.ISupportInitialize)(pHistogramChartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView5)).BeginInit();
            this.SuspendLayout();
            // 
            // xyDiagram1
            // 
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Week;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Week;
            xyDiagram1.AxisX.GridLines.Visible = true;
            xyDiagram1.AxisX.Label.Angle = 90;
            xyDiagram1.AxisX.Title.Text = "Year";
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Interlaced = true;
            xyDiagram1.AxisY.Title.Font = new Font("Tahoma", 8F);
            xyDiagram1.AxisY.Title.Text = "Periodic value";
            xyDiagram1.AxisY.Title.Visibility = DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            // 
            // secondaryAxisY1
            // 
            secondaryAxisY1.AxisID = 0;
            secondaryAxisY1.Name = "Secondary AxisY1";
            secondaryAxisY1.VisibleInPanesSerializable = "-1";
            // The secondary axis is registered on the diagram before the diagram is assigned to
            // the chart.
            xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            secondaryAxisY1});
            pHistogramChartControl.Diagram = xyDiagram1;
            pHistogramChartControl.Dock = DockStyle.Fill;
            pHistogramChartControl.Location = new Point(0, 0);
            pHistogramChartControl.Name = "chartControl1";
            // 
            // series1
            // 
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.Name = "Series 1";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2});
            series1.SynchronizePointOptions = false;
            overlappedRangeBarSeriesView1.BarWidth = 0.4D;
            overlappedRangeBarSeriesView1.Transparency = ((byte)(50));
            series1.View = overlappedRangeBarSeriesView1;
            // 
            // series2
            // 
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.Name = "Series 2";
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint3,
            seriesPoint4});
            series2.SynchronizePointOptions = false;
            series2.View = overlappedRangeBarSeriesView2;
            // 
            // series3
            // 
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.Name = "Series 3";
            series3.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint5,
            seriesPoint6});
            series3.SynchronizePointOptions = false;
            overlappedRangeBarSeriesView3.BarWidth = 0.3D;
            overlappedRangeBarSeriesView3.Transparency = ((byte)(50));
            series3.View = overlappedRangeBarSeriesView3;
            // 
            // series4
            // 
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series4.Name = "Series 4";
            series4.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint7,
            seriesPoint8});
            series4.SynchronizePointOptions = false;
            overlappedRangeBarSeriesView4.BarWidth = 0.1D;
            series4.View = overlappedRangeBarSeriesView4;
            pHistogramChartControl.SeriesSerializable = (new DevExpress.XtraCharts.Series[] {
            series1,
            series2,
            series3,
            series4});
            // 
            // seriesTemplate1
            // 
            pHistogramChartControl.SeriesTemplate.SynchronizePointOptions = false;
            pHistogramChartControl.SeriesTemplate.View = overlappedRangeBarSeriesView5;
            pHistogramChartControl.Size = new Size(723, 402);
            pHistogramChartControl.TabIndex = 0;
            // chartTitle1
            chartTitle1.Dock = ChartTitleDockStyle.Bottom;
            chartTitle1.Font = new Font("Tahoma", 6.5F, FontStyle.Bold);
            chartTitle1.Text = "<color=gray>Proteus is provided by Garlevan - www.vendor.example</color>";
            // chartTitle2
            chartTitle2.Antialiasing = false;
            chartTitle2.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            chartTitle2.Text = "No Paging";
            pHistogramChartControl.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1, chartTitle2});
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(overlappedRangeBarSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pHistogramChartControl)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion InitializeComponent
        #region BuildPFPVisibilityItems

        /// <summary>
        /// BuildPFPVisibilityItems
        /// </summary>
        /// <param name="pPFPVisibilityItems"></param>
        private int BuildPFPVisibilityItems(PFPVisibilityItemCollection pPFPVisibilityItems)
        {
            // The table count is captured before the loop and subtracted from the count after it.
            int count = gPDSTableList.Count;

            // When any item already carries an entity ID, lookups and deletions below match PFPs
            // by entity ID instead of by position.
            bool useEntityID = pPFPVisibilityItems.ContainsEntityID();

            for (int i = 0; i < gPDSTableList.Count; i++)
            {
                PDSTable pdsTable = gPDSTableList.GetPDSTable(i);

                // Each table gets three pseudo items with PFP indices -1, -2 and -3;
                // CreateGraphSeries reads their ShowPeriodic flag as the check state of the table
                // node and its Periodic and Cumulated header nodes.
                if (pPFPVisibilityItems.Find(pdsTable.Index, -1) == null)
                    pPFPVisibilityItems.Add(new PFPVisibilityItem(pdsTable.Index, -1, "")); // internal

                if (pPFPVisibilityItems.Find(pdsTable.Index, -2) == null)
                    pPFPVisibilityItems.Add(new PFPVisibilityItem(pdsTable.Index, -2, "")); // Per

                if (pPFPVisibilityItems.Find(pdsTable.Index, -3) == null)
                    pPFPVisibilityItems.Add(new PFPVisibilityItem(pdsTable.Index, -3, "")); // Acc

                for (int j = 0; j < pdsTable.PFPList.Count; j++)
                {
                    PFP pfp = pdsTable.PFPList[j];

                    if (pfp != null)
                    {
                        // PFPs hidden from the UI have any stored item deleted, so saved
                        // visibility never refers to a series the tree cannot show.
                        if (!pfp.HideFromUI)
                        {
                            PFPVisibilityItem vPFPVisibilityItem = pPFPVisibilityItems.Find(pdsTable.Index, pfp.Index, pfp.EntityID, useEntityID);

                            if (vPFPVisibilityItem == null)
                            {
                                // A new item takes its defaults from the PFP's own bar and line
                                // flags.
                                bool showPeriodic  = pfp.BarShow;
                                bool showCumulated = pfp.LineShow;

                                // A calculated PFP that does not generate its other value shows
                                // only one side: for example a cumulated one without
                                // GenerateTheOtherValue gets showPeriodic false and shows only its
                                // line.
                                if (pfp.Type == PFPType.Calculated)
                                {
                                    if (!pfp.GenerateTheOtherValue)
                                    {
                                        if (pfp.Cumulated)
                                            showPeriodic = false;
                                        else
                                            showCumulated = false;
                                    }
                                }

                                pPFPVisibilityItems.Add(new PFPVisibilityItem(pdsTable.Index, pfp.Index, pfp.EntityID, showPeriodic, showCumulated));
                            }
                            else
                            {
                                // When matching by position, the found item takes the PFP's entity
                                // ID, so a layout saved later carries entity IDs for every visible
                                // PFP.
                                if (!useEntityID)
                                    vPFPVisibilityItem.PFPEntityID = pfp.EntityID;
                            }
                        }
                        else
                        {
                            pPFPVisibilityItems.Delete(pdsTable.Index, pfp.Index, pfp.EntityID, useEntityID);
                        }
                    }
                }
            }

            return (gPDSTableList.Count - count);
        }
        #endregion

        #region Init

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="pValidMinMaxDate"> </param>
        /// <param name="pMainDataSet"> </param>
        /// <param name="pWorkspace"> </param>
        /// <param name="pLoginFullName">string</param>
        /// <param name="pActiveFilterStrings"> </param>
        /// <param name="pCalendars"> </param>
        /// <param name="pWorkScheduleExists">bool</param>
        public void Init(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, string pLoginFullName,
                                       ActiveFilterStringList pActiveFilterStrings, 
                                       CalendarList pCalendars, bool pWorkScheduleExists)
        {
            // State must be stored before CreateChartControls runs, because chart creation and
            // paging read the data set, the workspace and the calendars.
            gMainDataSet = pMainDataSet;
            Workspace = pWorkspace;
            LoginFullName = pLoginFullName;
            ExcludeEmptyLists = true;
            gCalendars = pCalendars;
            gWorkScheduleExists = pWorkScheduleExists;

            // Items are cleared and rebuilt from the current tables, so Init always starts from
            // each PFP's default bar and line visibility rather than from an earlier layout.
            gPFPVisibilityItems.Clear();

            gPDSTableList = pMainDataSet.PDSTableList;

            BuildPFPVisibilityItems(gPFPVisibilityItems);

            // The charts span the table list's first to last day.
            CreateChartControls(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, gCalendars,
                                pMainDataSet.PDSTableList.Day_First, pMainDataSet.PDSTableList.Day_Last);

            // Set unit and time resolution according to Workspace
            SetStartUpUnitAndTimeResolution(Workspace, UnitRepositoryItemComboBox, TimeResolutionRepositoryItemComboBox);

            // Set last, so mouse-move tracking is ignored until everything above is done.
            HistogramReady = true;
        }

        #endregion

        #region CreateChart

        /// <summary>
        /// Builds a chart that is not added to this control's collection; CreateHistogramCollection
        /// uses it to make charts from a saved layout for reports.
        /// </summary>
        public HistogramChartControl CreateHistogram(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace,
                                           ActiveFilterStringList pActiveFilterStrings,
                                           CalendarList pCalendars, HistogramLayout pHistogramLayout, 
                                           DateTime pMinDate, DateTime pMaxDate,
                                           bool pUseDateRangeFromLayout, int pPageIndex, string pPageField, object pPageValue)
        {
            DateTime vMinDate = pMinDate;
            DateTime vMaxDate = pMaxDate;

            HistogramChartControl histogramChartControl =
                new HistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings,
                                                                  gCalendars, vMinDate, vMaxDate,
                                                                  pPageIndex, pPageField, pPageValue);

            // Same chart setup as on screen, with the legend taken from the layout rather than
            // from the bar item.
            InitializeComponent(histogramChartControl, pHistogramLayout.HistogramLegend);

            histogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, gCalendars, vMinDate,
                                       vMaxDate, pPageIndex, pPageField, pPageValue);

            // Given a fixed size because the chart is not placed on screen.
            histogramChartControl.Size = new Size(1000, 600);

            DateTime timeNowDateEvaluated = Workspace.TimeNowDateEvaluated;

            // The vertical date line is placed at the workspace's evaluated current time.
            histogramChartControl.ConstLineX.AxisValue = timeNowDateEvaluated;

            // Cutoff behaviour is on only when the layout's split time unit string is exactly
            // "Cutoff".
            histogramChartControl.SetTimeUnit(pHistogramLayout.HistogramTimeUnit, pHistogramLayout.HistogramTimeUnitFormat,
                                              pHistogramLayout.SplitTimeUnitString == "Cutoff");

            histogramChartControl.PeriodizationDataDictionary.InitDefaultData();

            // Only when the periodization data initialises is the rotated hist table built and the
            // date range applied; otherwise the chart keeps the dates it was built with.
            if (histogramChartControl.PeriodizationDataDictionary.Init(SplitField, timeNowDateEvaluated, pValidMinMaxDate))
            {
                histogramChartControl.CreateRotatedHistTable(pHistogramLayout.HistogramValueUnit, pHistogramLayout.Items);

                // With the layout's range in use, AutoZoom takes the range computed from the
                // visible items and any other refresh type takes the layout's start and end dates;
                // without it the passed dates stay.
                if (pUseDateRangeFromLayout)
                {
                    if (pHistogramLayout.HistogramRefreshType ==
                        HistogramRefreshType.AutoZoom)
                    {
                        DateTime[] autoRange = CalcAutoScaleRange(histogramChartControl, pHistogramLayout.Items);
                        vMinDate = autoRange[0];
                        vMaxDate = autoRange[1];
                    }
                    else
                    {
                        vMinDate = pHistogramLayout.HistogramStartDate;
                        vMaxDate = pHistogramLayout.HistogramEndDate;
                    }
                }

                histogramChartControl.ApplyMinMaxRangeToAxisXUponZooming(vMinDate, vMaxDate, true);

                histogramChartControl.ValueUnit = pHistogramLayout.HistogramValueUnit;
            }

            XYDiagram xyDiagram = GetXyDiagram(histogramChartControl);

            if (xyDiagram != null)
            {
                try
                {
                    // Copies the chart's measure unit and grid alignment onto the axis; if the
                    // axis rejects them, the catch falls back to days, formats dates as yyyy-MM-dd
                    // without cutoff and logs the failure.
                    xyDiagram.AxisX.DateTimeScaleOptions.MeasureUnit = histogramChartControl.DateTimeMeasurementUnit;
                    xyDiagram.AxisX.DateTimeScaleOptions.GridAlignment = histogramChartControl.DateTimeGridAlignment;
                }
                catch (Exception ex)
                {
                    xyDiagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
                    histogramChartControl.SetTimeUnit(DateTimeMeasureUnit.Day,"yyyy-MM-dd",false);
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Warning, "Setting DateTimeMeasureUnit failed : " + histogramChartControl.DateTimeMeasurementUnit + " Using : " + xyDiagram.AxisX.DateTimeMeasureUnit + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }

            // Custom axis labels are applied after the measure unit is settled, since the labels
            // depend on it.
            histogramChartControl.ApplyAxisXCustomLabels(histogramChartControl.XYDiagram.AxisX);

            // Axis titles follow the layout's items, so the cumulated axis is hidden when no real
            // PFP shows a cumulated line.
            SetYAxisTexts(histogramChartControl, pHistogramLayout.Items);

            histogramChartControl.SetFilterText();

            histogramChartControl.Dock = DockStyle.Fill;

            return histogramChartControl;
        }
        #endregion

        #region ObjectHotTracked

        private void HistogramChartControl_ObjectHotTracked(object sender, HotTrackEventArgs e)
        {
            // Inside the diagram the hint depends on what is hovered; outside it, the hint is
            // hidden unless the pointer is on an axis.
            if (e.HitInfo.InDiagram)
            {
                bool showTip = false;

                // A date line gets a hint such as "Line indicates <line title> (<date in short
                // date format>)", placed at the pointer in screen coordinates.
                if (e.HitInfo.InConstantLine)
                {
                    ConstantLine constantLine = e.HitInfo.ConstantLine;

                    if (constantLine != null)
                    {
                        if (constantLine.AxisValue != null)
                        {
                            Point p = HistogramChartControl.PointToScreen(new Point(e.HitInfo.HitPoint.X, e.HitInfo.HitPoint.Y));

                            // Formatting and showing the hint can throw, for example on a missing
                            // title; any failure just means no hint is shown.
                            try
                            {
                                string info = "Line indicates " + constantLine.Title.Text + " (" + string.Format("{0:d}", constantLine.AxisValue) + ")";
                                gToolTipController.ShowHint(info, p);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    // A series label whose point carries a tag sets showTip; every other case
                    // reaches the hide call below.
                    if (e.HitInfo.InSeriesLabel)
                    {
                        if (((SeriesPoint)e.AdditionalObject).Tag != null)
                        {
                            showTip = true;
                        }
                    }
                    else if (e.HitInfo.InSeries)
                    {
                        if (e.AdditionalObject != null)
                        {
                            if (((SeriesPoint)e.AdditionalObject).Tag != null)
                            {
                            }
                        }
                    }
                    // The hint is drawn 10 pixels left of the pointer; when showTip stays false
                    // any previous hint is hidden.
                    if (showTip)
                        ShowToolTipHint("Test",e.HitInfo.HitPoint.X - 10, e.HitInfo.HitPoint.Y);
                    else
                        gToolTipController.HideHint();
                }
            }
            else
            {
                // Over an axis the method returns early, so a hint that is already showing stays
                // up.
                if (e.HitInfo.InAxis)
                {
                    return;
                }

                gToolTipController.HideHint();
            }
        }

        private void ShowToolTipHint(string pToolTip, int pXpos, int pYpos)
        {
            // Hit points are chart-relative, so they are converted to screen coordinates before
            // the hint is placed.
            Point p = HistogramChartControl.PointToScreen(new Point(pXpos, pYpos));

            gToolTipController.Rounded = true;

            // An empty or null text shows nothing, while the rounded style is still set on the
            // shared controller.
            if (!string.IsNullOrEmpty(pToolTip))
                gToolTipController.ShowHint(pToolTip, p);
        }

        #endregion
        #region GetDiagramCoordinates

        /// <summary>
        /// GetDiagramCoordinates
        /// </summary>
        /// <param name="pPoint">Point</param>
        private DiagramCoordinates GetDiagramCoordinates(Point pPoint)
        {
            // Turns a chart-relative point into diagram coordinates for the active chart, through
            // the diagram returned by GetDiagram.
            DiagramCoordinates diagramCoordinates = ((XYDiagram2D)GetDiagram(HistogramChartControl)).PointToDiagram(pPoint);

            return diagramCoordinates;
        }
        private GanttDiagram GetDiagram(HistogramChartControl pHistogramChartControl)
        {
            // The as cast yields null when the diagram is not a GanttDiagram, the same as when no
            // diagram is set.
            if (pHistogramChartControl.Diagram != null)
                return pHistogramChartControl.Diagram as GanttDiagram;
            else
                return null;
        }
        #endregion

        #region Init Paging controls
        /// <summary>
        /// Sets up PagingRepositoryLookUpEdit
        /// </summary>
        private void InitPagingFieldRepositoryLookUpEdit()
        {
            // Before Init there is no table list, so the lookup stays empty.
            if (gPDSTableList == null)
                return;

            List<PDSTable> pdsTableList = new List<PDSTable>();

            for (int i = 0; i < gPDSTableList.Count; i++)
            {
                PDSTable pdsTableItem = gPDSTableList.GetPDSTable(i);
                pdsTableList.Add(pdsTableItem);
            }

            // Offers every field of every table as a paging choice; InitControls' InitControlsDone
            // guard keeps the three columns below from being added more than once.
            PagingFieldRepositoryLookUpEdit.DataSource = DataTableFieldSelectorList.CreateDataTableFieldSelectorList(pdsTableList);
            PagingFieldRepositoryLookUpEdit.Columns.Add(new LookUpColumnInfo("DataTableName", 200, "DataSet Name"));
            PagingFieldRepositoryLookUpEdit.Columns.Add(new LookUpColumnInfo("FieldName", 300, "Field Name"));
            PagingFieldRepositoryLookUpEdit.Columns.Add(new LookUpColumnInfo("ColumnType", 150, "Column Type"));
        }
        #endregion

        #region Init
        /// <summary>
        /// Init 
        /// </summary>
        public override void InitControls()
        {
            // The base runs on every call; the rest of this method runs only the first time,
            // because the handlers below would otherwise be attached again on each chart rebuild.
            base.InitControls();

            if (InitControlsDone)
                return;

            // Setting Checked raises CheckedChanged, and the Periodic handler reads the active
            // chart's value list, so this needs a chart, which CreateChartControls creates before
            // calling here.
            PeriodicCheckEdit.Checked = Periodic;
            MoveTrackingCheckEdit.Checked = MoveTracking;

            PagingFieldRepositoryLookUpEdit.EditValueChanged += PagingFieldRepositoryLookUpEdit_EditValueChanged;
            InitPagingFieldRepositoryLookUpEdit();

            PreViewBarButtonItem.ItemClick += new ItemClickEventHandler(PreViewBarButtonItem_ItemClick);

            GridView.RowCellStyle += new RowCellStyleEventHandler(GridView_RowCellStyle);
            GridView.CustomRowFilter += GridView_CustomRowFilter;

            InitControlsDone = true;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// PagingFieldRepositoryLookUpEdit_EditValueChanged
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void PagingFieldRepositoryLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Only records the chosen field name; the charts are not rebuilt until
            // CreateChartControls runs again, and clearing the selection leaves PageField
            // unchanged.
            LookUpEditBase lookUpEditBase = (LookUpEditBase)sender;

            DataTableFieldSelector dataTableFieldSelector = (DataTableFieldSelector)lookUpEditBase.EditValue;

            if (dataTableFieldSelector != null)
                PageField = dataTableFieldSelector.FieldName;
        }

        /// <summary>
        /// GridView_CustomRowFilter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RowFieldEventArgs</param>
        private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // Grid rows belonging to hidden series are filtered out, so the grid follows the
            // chart's visible series; rows that are not HistDataRow keep the grid's normal
            // filtering.
            GridView gridView = (GridView)sender;

            HistDataRow histDataRow = (HistDataRow)gridView.GetDataRow(e.ListSourceRow);

            if (histDataRow != null)
            {
                e.Visible = histDataRow.SeriesData.Series.Visible;
                e.Handled = true;
            }
        }

        /// <summary>
        /// GridView_RowCellStyle
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RowCellStyleEventArgs</param>
        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Each cell is tinted with its row's series colour: the first column at alpha 180 and
            // the others at alpha 128, so a red series gives the first cell ARGB(180,255,0,0) and
            // the rest ARGB(128,255,0,0).
            HistDataRow histDataRow = (HistDataRow)((GridView)sender).GetDataRow(e.RowHandle);

            int StrongDay = 180;
            int Default = 128;

            int ColorTransParency = Default;

            if (e.Column.AbsoluteIndex == 0)
                ColorTransParency = StrongDay;

            if (histDataRow != null)
            {
                e.Appearance.BackColor = Color.FromArgb(ColorTransParency, ColorHelper.ColorFromString(histDataRow.ColorString));

                // Cumulated rows are drawn bold so they stand apart from the periodic rows of the
                // same PFP.
                if (histDataRow.IsCumulated)
                    e.Appearance.Font = new Font(e.Appearance.Font, (FontStyle)Enum.Parse(typeof(FontStyle), "Bold", true));

                // The PFP's format string for the row's kind, periodic or cumulated, is applied to
                // the cell's column before the value is drawn.
                if (histDataRow.SeriesData != null && histDataRow.SeriesData.PFP != null)
                {
                    if (!histDataRow.IsCumulated)
                    {
                        if (!string.IsNullOrEmpty(histDataRow.SeriesData.PFP.FormatString))
                            e.Column.DisplayFormat.FormatString = histDataRow.SeriesData.PFP.FormatString;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(histDataRow.SeriesData.PFP.FormatStringCumulated))
                            e.Column.DisplayFormat.FormatString = histDataRow.SeriesData.PFP.FormatStringCumulated;
                    }
                }
            }

            // The text colour is derived from the final background, including rows left at the
            // default, so text stays readable on dark series colours.
            e.Appearance.ForeColor = ColorHelper.ReadableColor(e.Appearance.BackColor);
        }

        private void PreViewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The date line is hidden only after Preview returns.
            Preview("Histogram");

            HistogramChartControl.ConstLineX.Visible = false;
        }
        #endregion
        #region Init Trees

        /// <summary>
        /// InitPDSValueTree
        /// </summary>
        private void InitPDSValueTree()
        {
            // The data source is detached before reloading, so the tree does not redraw from a
            // list that is being refilled.
            gPDSValuesTreeList.DataSource = null;

            // Values come from the active chart's tables, filtered by the active periodization
            // engine's filter strings.
            HistogramChartControl.PDSValueList.LoadData(HistogramChartControl.PDSTableList,
                                                         HistogramChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.ActiveFilterStrings, GetLogSource());

            gPDSValuesTreeList.DataSource = HistogramChartControl.PDSValueList;
            gPDSValuesTreeList.BestFitColumns();
            gPDSValuesTreeList.ExpandAll();

            // Values are right-aligned so the digits line up in the column.
            gPDSValuesTreeList.Columns["Value"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        }

        /// <summary>
        /// InitInitializeTreeList
        /// </summary>
        private void InitInitializeTreeList()
        {
            // Builds the tree in one pass and relies on SeriesDataList listing each table node
            // before its Periodic and Cumulated headers and each header before its series, as
            // CreateGraphSeries builds it; a series that came before its header would find no
            // parent node.
            TreeListNode level1node = null;
            TreeListNode level2Pernode = null;
            TreeListNode level2AccNode = null;
            TreeListNode node = null;
            CheckState checkState = CheckState.Indeterminate;

            gInitializeTreeList.ClearNodes();

            foreach (SeriesData seriesData in HistogramChartControl.SeriesDataList)
            {
                if (seriesData.PFP == null || (!seriesData.PFP.HideFromUI))
                {
                    // Each check state is reset from PlotIt, discarding any state left over from a
                    // previous build.
                    if (seriesData.PlotIt)
                        seriesData.CheckState = CheckState.Checked;
                    else
                        seriesData.CheckState = CheckState.Unchecked;

                    checkState = seriesData.CheckState;

                    // Series nodes hang under the last Periodic or Cumulated header seen, and
                    // headers under the last table node, so the tree has table, header and series
                    // levels.
                    switch (seriesData.SeriesType)
                    {
                        case SeriesTypeEnum.Periodic:
                            node = gInitializeTreeList.AppendNode(new object[] { seriesData.Caption }, level2Pernode.Id, checkState);
                            node.Tag = seriesData;
                            break;
                        case SeriesTypeEnum.Accumulated:
                            node = gInitializeTreeList.AppendNode(new object[] { seriesData.Caption }, level2AccNode.Id, checkState);
                            node.Tag = seriesData;
                            break;
                        case SeriesTypeEnum.NoSerie_Level_1:
                            level1node = gInitializeTreeList.AppendNode(new object[] { seriesData.Caption }, -1, checkState);
                            level1node.Tag = seriesData;
                            break;
                        case SeriesTypeEnum.NoSerie_Level_2_Per:
                            level2Pernode = gInitializeTreeList.AppendNode(new object[] { seriesData.Caption }, level1node.Id, checkState);
                            level2Pernode.Tag = seriesData;
                            break;
                        case SeriesTypeEnum.NoSerie_Level_2_Acc:
                            level2AccNode = gInitializeTreeList.AppendNode(new object[] { seriesData.Caption }, level1node.Id, checkState);
                            level2AccNode.Tag = seriesData;
                            break;
                    }
                }
            }

            // Columns are fitted and every node expanded so all series are visible at once.
            gInitializeTreeList.BestFitColumns();
            gInitializeTreeList.ExpandAll();
        }
        #endregion

        #region UpDatePDSValues
        /// <summary>
        /// UpDatePDSValues
        /// </summary>
        /// <param name="pDateTime">DateTime</param>
        public override bool UpDatePDSValues(DateTime pDateTime)
        {
            bool result = base.UpDatePDSValues(pDateTime);

            // The header text is refreshed only when the base update succeeded and there are
            // values to describe.
            if (result)
            {
                if (HistogramChartControl.PDSValueList != null && HistogramChartControl.PDSValueList.Count > 0)
                {
                    gPDSValuesHeaderTextLabelControl.Text = HistogramChartControl.PDSValueList.GetValueAndUnitType();
                }
            }
            return result;
        }
        #endregion

        #region ShowSeries/RemoveSeries/CreateSeries
        /// <summary>
        /// ShowSeries
        /// </summary>
        /// <param name="pSeriesData">SeriesData</param>
        /// <param name="pNode">TreeListNode</param>
        /// <param name="pShow">bool</param>
        /// <param name="pSeriesList">ref List<Series></param>
        private bool ShowSeries(SeriesData pSeriesData, TreeListNode pNode, bool pShow, ref List<Series> pSeriesList)
        {
            // Returns true only when the series is shown; a series created here is added to
            // pSeriesList for the caller to put on the chart, while an existing one just has its
            // visibility changed.
            bool result = false;

            if (pShow)
            {
                if (pSeriesData.Series == null)
                {
                    DevExpress.XtraCharts.Series series = CreateHistogramSerie(HistogramChartControl, pSeriesData, true, false);

                    if (series != null)
                        pSeriesList.Add(series);
                }
                else
                {
                    ((DevExpress.XtraCharts.Series)pSeriesData.Series).Visible = true;
                }

                // Keeps the SeriesData and the tree node in the same check state, since other
                // members read one or the other.
                pSeriesData.CheckState = CheckState.Checked;
                pNode.CheckState = CheckState.Checked;
                result = true;
            }
            else
            {
                if (pSeriesData.Series != null)
                {
                    ((DevExpress.XtraCharts.Series)pSeriesData.Series).Visible = false;
                }
                pSeriesData.CheckState = CheckState.Unchecked;
                pNode.CheckState = CheckState.Unchecked;
            }

            return result;
        }

        /// <summary>
        /// Sets CheckedNodes
        /// </summary>
        /// <param name="node">TreeListNode</param>
        /// <param name="vPFPVisibilityItem"></param>
        /// <param name="pSeriesList">ref List<Series></param>
        private int SetCheckedChildNodes(TreeListNode node, PFPVisibilityItem vPFPVisibilityItem, ref List<Series> pSeriesList)
        {
            // Walks the whole subtree under node and returns how many direct children matched this
            // item's PFP index and table index.
            int childNodeCount = 0;

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                SeriesData seriesData = (SeriesData)node.Nodes[i].Tag;

                if (vPFPVisibilityItem.PFPIndex == seriesData.PFPIndex &&
                    vPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex)
                {
                    // A cumulated node follows ShowCumulated and a periodic node follows
                    // ShowPeriodic; the matched count grows either way, even when the series ends
                    // up hidden.
                    if (seriesData.SeriesType == SeriesTypeEnum.Accumulated)
                    {
                        ShowSeries(seriesData, node.Nodes[i], vPFPVisibilityItem.ShowCumulated, ref pSeriesList);
                        childNodeCount++;
                    }
                    else
                    {
                        if (seriesData.SeriesType == SeriesTypeEnum.Periodic)
                        {
                            ShowSeries(seriesData, node.Nodes[i], vPFPVisibilityItem.ShowPeriodic, ref pSeriesList);
                            childNodeCount++;
                        }
                        else if (vPFPVisibilityItem.PFPIndex < 0)
                        {
                            if (vPFPVisibilityItem.ShowPeriodic)
                            {
                                seriesData.CheckState = CheckState.Checked;
                                node.Nodes[i].CheckState = CheckState.Checked;
                                childNodeCount++;
                            }
                            else
                            {
                                seriesData.CheckState = CheckState.Unchecked;
                                node.Nodes[i].CheckState = CheckState.Unchecked;
                            }
                        }
                    }
                }

                if (node.Nodes[i].Nodes.Count > 0)
                {
                    int count = SetCheckedChildNodes(node.Nodes[i], vPFPVisibilityItem, ref pSeriesList);


                    // A child whose matched children equal its child count is marked checked; for
                    // example a header with a single child that matches this item becomes checked.
                    if (count == node.Nodes[i].Nodes.Count)
                        node.Nodes[i].CheckState = CheckState.Checked;
                }
            }

            return childNodeCount;
        }

        /// <summary>
        /// SetPFPVisibilityItems
        /// </summary>
        public void SetPFPVisibilityItems()
        {
            // Pushes gPFPVisibilityItems into the visibility tree and builds series for them;
            // SetLayout calls it when a layout's PFP settings are to be loaded.
            List<DevExpress.XtraCharts.Series> seriesList = new List<Series>();

            foreach (PFPVisibilityItem vPFPVisibilityItem in gPFPVisibilityItems)
            {
                for (int i = 0; i < InitializeTreeList.Nodes.Count; i++)
                {
                    SeriesData seriesData = (SeriesData)InitializeTreeList.Nodes[i].Tag;
                    // Every top-level entry loses its series reference on each item's pass, so
                    // CreateHistogramSerie below builds it anew rather than returning null for an
                    // existing one.
                    seriesData.Series = null;

                    if (vPFPVisibilityItem.PFPIndex == seriesData.PFPIndex &&
                        vPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex)
                    {
                        // Only real PFPs (index 0 or more) get a series; the pseudo items are
                        // handled by the header branch in SetCheckedChildNodes.
                        if (vPFPVisibilityItem.PFPIndex >= 0)
                        {
                            DevExpress.XtraCharts.Series series = CreateHistogramSerie(HistogramChartControl, seriesData, true, false);

                            if (series != null)
                            {
                                seriesList.Add(series);
                                InitializeTreeList.Nodes[i].CheckState = CheckState.Checked;
                                seriesData.CheckState = CheckState.Checked;
                            }
                            else
                            {
                                InitializeTreeList.Nodes[i].CheckState = CheckState.Unchecked;
                                seriesData.CheckState = CheckState.Unchecked;
                            }
                        }
                    }

                    if (InitializeTreeList.Nodes[i].Nodes.Count > 0)
                    {
                        int count = SetCheckedChildNodes(InitializeTreeList.Nodes[i], vPFPVisibilityItem, ref seriesList);

                        if (count == InitializeTreeList.Nodes[i].Nodes.Count)
                            InitializeTreeList.Nodes[i].CheckState = CheckState.Checked;
                    }
                }
            }

            // The chart's series are replaced only when at least one series was built; otherwise
            // the chart keeps the series it had.
            if (seriesList.Count > 0)
            {
                HistogramChartControl.SuspendLayout();
                HistogramChartControl.Series.BeginUpdate();
                HistogramChartControl.Series.Clear();
                HistogramChartControl.Series.AddRange(seriesList.ToArray());
                HistogramChartControl.Series.EndUpdate();
                HistogramChartControl.ResumeLayout();
            }
        }
        #endregion
        #region GetCheckedNodes

        /// <summary>
        /// GetCheckedChildNodes
        /// </summary>
        /// <param name="node">TreeListNodes</param>
        /// <param name="pPFPVisibilityItem"></param>
        /// <param name="pUseEntityID">bool</param>
        private void GetCheckedChildNodes(TreeListNode node, PFPVisibilityItem pPFPVisibilityItem, bool pUseEntityID)
        {
            // Reads the visual check state of each matching node into the item and recurses into
            // every child whether or not it matched.
            bool found = false;

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                SeriesData seriesData = (SeriesData)node.Nodes[i].Tag;

                // With entity IDs present and a PFP on the node, matching goes by entity ID and
                // table index; otherwise by PFP index and table index.
                bool foundIt = (pUseEntityID && (seriesData.PFP != null)) ? pPFPVisibilityItem.PFPEntityID == seriesData.PFP.EntityID &&
                    pPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex :
                    pPFPVisibilityItem.PFPIndex == seriesData.PFPIndex &&
                    pPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex;

                if (foundIt)
                {
                    if (seriesData.SeriesType == SeriesTypeEnum.Accumulated)
                    {
                        // Cumulated nodes set ShowCumulated, periodic nodes set ShowPeriodic, and
                        // table or header nodes of pseudo items set ShowPeriodic, mirroring how
                        // SetCheckedChildNodes reads them.
                        pPFPVisibilityItem.ShowCumulated = node.Nodes[i].CheckState == CheckState.Checked;
                        found = true;
                    }
                    else
                    {
                        if (seriesData.SeriesType == SeriesTypeEnum.Periodic)
                        {
                            pPFPVisibilityItem.ShowPeriodic = node.Nodes[i].CheckState == CheckState.Checked;
                            found = true;
                        }
                        else if (pPFPVisibilityItem.PFPIndex < 0)
                        {
                            pPFPVisibilityItem.ShowPeriodic = node.Nodes[i].CheckState == CheckState.Checked;
                            found = true;
                        }
                    }
                }

                GetCheckedChildNodes(node.Nodes[i], pPFPVisibilityItem, pUseEntityID);
            }

            if (!found)
            {
            }
        }

        /// <summary>
        /// GetPFPVisibilityItems
        /// </summary>
        /// <param name="pPFPVisibilityItems"> </param>
        public void GetPFPVisibilityItems(PFPVisibilityItemCollection pPFPVisibilityItems)
        {
            // Reverse of SetPFPVisibilityItems: copies the tree's check state back into the items;
            // GetLayout and the check handlers use it to keep the items current.
            bool useEntityID = pPFPVisibilityItems.ContainsEntityID();

            foreach (PFPVisibilityItem vPFPVisibilityItem in pPFPVisibilityItems)
            {
                for (int i = 0; i < InitializeTreeList.Nodes.Count; i++)
                {
                    SeriesData seriesData = (SeriesData)InitializeTreeList.Nodes[i].Tag;

                    bool foundIt = (useEntityID && (seriesData.PFP != null)) ? vPFPVisibilityItem.PFPEntityID == seriesData.PFP.EntityID &&
                        vPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex :
                        vPFPVisibilityItem.PFPIndex == seriesData.PFPIndex &&
                        vPFPVisibilityItem.DataSetIndex == seriesData.DataSetIndex;

                    if (foundIt)
                    {
                        if (seriesData.SeriesType == SeriesTypeEnum.Accumulated)
                        {
                            // Top-level nodes are read from their SeriesData check state, while
                            // their children are read from the node's visual state in
                            // GetCheckedChildNodes.
                            vPFPVisibilityItem.ShowCumulated = seriesData.CheckState == CheckState.Checked;
                        }
                        else
                        {
                            if (seriesData.SeriesType == SeriesTypeEnum.Periodic)
                            {
                                vPFPVisibilityItem.ShowPeriodic = seriesData.CheckState == CheckState.Checked;
                            }
                            else if (vPFPVisibilityItem.PFPIndex < 0)
                            {
                                vPFPVisibilityItem.ShowPeriodic = seriesData.CheckState == CheckState.Checked;
                            }
                        }
                    }


                    if (InitializeTreeList.Nodes[i].Nodes.Count > 0)
                        GetCheckedChildNodes(InitializeTreeList.Nodes[i], vPFPVisibilityItem,useEntityID);
                }
            }
        }

        #endregion

        #region GetCheckedNodes
        private bool RemoveSerie(SeriesData pSeriesData)
        {
            bool result = false;

            // Removes the series from the chart inside an update block and clears the reference,
            // so a later CreateHistogramSerie call builds it again.
            if (((DevExpress.XtraCharts.Series)pSeriesData.Series) != null)
            {
                HistogramChartControl.Series.BeginUpdate();
                HistogramChartControl.Series.Remove(((DevExpress.XtraCharts.Series)pSeriesData.Series));
                HistogramChartControl.Series.EndUpdate();

                pSeriesData.Series = null;
            }

            return result;
        }
        /// <summary>
        /// Builds one chart series for a periodic or cumulated SeriesData and returns it, or null
        /// for a null entry, a header entry or an entry that already has a series; with
        /// pAddDirectly it also adds the series to the chart.
        /// </summary>
        private Series CreateHistogramSerie(HistogramChartControl pHistogramChartControl, SeriesData pSeriesData, bool pVisible, bool pAddDirectly)
        {
            if (pSeriesData != null)
            {
                if (pSeriesData.Series == null)
                {
                    if (pSeriesData.SeriesType == SeriesTypeEnum.Accumulated || pSeriesData.SeriesType == SeriesTypeEnum.Periodic)
                    {
                        Stopwatch stopWatch = new Stopwatch();
                        stopWatch.Start();

                        Series series = new Series();

                        Series clsSeries = null;

                        // A chart series whose tag matches this SeriesData, for example one
                        // restored from a saved chart layout, is cloned so its styling is kept and
                        // only its points are refilled below.
                        clsSeries = pHistogramChartControl.FindSeriesByTag(pSeriesData);

                        if (clsSeries != null)
                        {
                            series = (Series)clsSeries.Clone();
                        }

                        // The SeriesData keeps the new series; a second call for the same entry
                        // then returns null until the reference is cleared.
                        pSeriesData.Series = series;
                        
                        series.Tag = pSeriesData.ToString();

                        ((System.ComponentModel.ISupportInitialize)series).BeginInit();

                        // Layout and series updates are suspended only when the series goes
                        // straight onto the chart; otherwise the caller adds it in one batch.
                        if (pAddDirectly)
                        {
                            pHistogramChartControl.SuspendLayout();
                            pHistogramChartControl.Series.BeginUpdate();
                        }

                        bool divideByHoursPerDay = false;
                        bool accumulated = false;

                        // Both kinds divide by hours per day unless a value unit is set that does
                        // not use the calendar; only cumulated series fetch accumulated data.
                        if (pSeriesData.SeriesType == SeriesTypeEnum.Periodic)
                            if (pHistogramChartControl.ValueUnit != null)
                            {
                                if (!pHistogramChartControl.ValueUnit.UseCalendar)
                                {
                                    divideByHoursPerDay = false;
                                }
                                else
                                    divideByHoursPerDay = true;
                            }
                            else
                                divideByHoursPerDay = true;
                        else
                        {
                            accumulated = true;
                        
                            if (pHistogramChartControl.ValueUnit != null)
                            {
                                if (!pHistogramChartControl.ValueUnit.UseCalendar)
                                {
                                    divideByHoursPerDay = false;
                                }
                                else
                                    divideByHoursPerDay = true;
                            }
                            else
                                divideByHoursPerDay = true;
                        }

                        // A fresh series binds its values to the Value and Value2 members and its
                        // argument to Date, with tooltips off since hints come from
                        // ObjectHotTracked.
                        if (clsSeries == null)
                        {
                            series.Name = pSeriesData.Caption;
                            series.ArgumentScaleType = ScaleType.DateTime;
                            series.ToolTipEnabled = DefaultBoolean.False;

                            series.ValueDataMembers.AddRange(new string[] { "Value", "Value2" });
                            series.ArgumentDataMember = "Date";
                        }

                        PDSTable pdsTable = gPDSTableList.GetPDSTableByIndex(pSeriesData.DataSetIndex);
                        int vIndex = pSeriesData.PFPIndex;

                        Debug.WriteLine(string.Format("CreateHistogramSerie: {0} ms, {1}, {2}", stopWatch.ElapsedMilliseconds,
                            pSeriesData.Caption, (clsSeries == null) ? "0": "1"));

                        // Data is fetched for the chart's current date range from the series'
                        // table and PFP index, through the GetData override below.
                        Garlevan.Project.Timephasing.TimephasedDataCollection vTimephasedData = GetData(pHistogramChartControl,"", pdsTable.Index, vIndex, pHistogramChartControl.CurrMinDate, pHistogramChartControl.CurrMaxDate, divideByHoursPerDay, accumulated);

                        if (pAddDirectly)
                            pHistogramChartControl.Series.Add(series);

                        // Only when added directly after a refresh and with a ZOrder of zero or
                        // more: walks back from the second-to-last series, swapping the new series
                        // toward the front past any series whose ZOrder is higher; the i/j
                        // exchange after a swap keeps j on the new series' slot.
                        if (gRefreshDone && pAddDirectly)
                        {
                            if (pSeriesData.ZOrder >= 0)
                            {
                                int i = pHistogramChartControl.Series.Count - 2;

                                int j = pHistogramChartControl.Series.Count - 1;

                                while (i >= 0)
                                {
                                    SeriesData sd = (SeriesData)pHistogramChartControl.Series[i].Tag;

                                    if (sd != null)
                                    {
                                        try
                                        {
                                            if (pSeriesData.ZOrder < sd.ZOrder)
                                            {
                                                pHistogramChartControl.Series.Swap(i, j);

                                                int temp = i;
                                                i = j;
                                                j = temp;
                                                
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    i--;
                                }
                            }
                        }

                        if (clsSeries == null)
                        {
                            if (pSeriesData.SeriesType == SeriesTypeEnum.Periodic)
                            {
                                // A periodic series is drawn as overlapped range bars, narrowed by
                                // its shrink percentage against GRAPH_BAR_WIDTH.
                                OverlappedRangeBarSeriesView overlappedRangeBarSeriesView = new OverlappedRangeBarSeriesView();
                                series.SynchronizePointOptions = false;
                                overlappedRangeBarSeriesView.BarWidth = GRAPH_BAR_WIDTH * ((100 - pSeriesData.WidthShrinkPercent) / 100);
                                series.View = overlappedRangeBarSeriesView;
                                series.LabelsVisibility = DefaultBoolean.False;
                                // The crosshair shows the series name and the point's second
                                // value, that is the bar's top, formatted with the PFP's format
                                // string.
                                series.CrosshairLabelPattern = "{S}:  {V2:" + (pSeriesData.PFP).FormatString + "}";
                                series.ToolTipEnabled = DefaultBoolean.False;

                                series.ValueDataMembers.AddRange(new string[] { "Value", "Value2" });

                                ((FillStyle2D)((BarSeriesView)series.View).FillStyle).FillMode = FillMode.Solid;
                                // Transparency is turned into alpha by subtracting it from 255, so
                                // a transparency of 55 gives alpha 200.
                                series.View.Color = Color.FromArgb(255 - pSeriesData.Transparency, ColorHelper.ColorFromString(pSeriesData.ColorString));

                                RangeBarSeriesLabel label = new RangeBarSeriesLabel();

                                overlappedRangeBarSeriesView.BarWidth = GRAPH_BAR_WIDTH * ((100 - pSeriesData.WidthShrinkPercent) / 100);
                                series.View = overlappedRangeBarSeriesView;
                                series.LabelsVisibility = DefaultBoolean.False;
                                series.Label = label;
                                series.CrosshairLabelPattern = "{S}:  {V2:" + (pSeriesData.PFP).FormatString + "}";
                                series.ToolTipEnabled = DefaultBoolean.False;

                                // Each bar spans from Value2 up to Value; items whose Value holds
                                // no double get no point, leaving a gap on that date.
                                foreach (Garlevan.Project.Timephasing.TimephasedDataItem vTimephasedDataItem in vTimephasedData)
                                {
                                    double[] values = new double[2];

                                    if (vTimephasedDataItem.Value is double)
                                    {
                                        values[0] = (double)(vTimephasedDataItem.Value2.Value);
                                        values[1] = (double)(vTimephasedDataItem.Value.Value);

                                        SeriesPoint sp = new SeriesPoint(vTimephasedDataItem.Date, values);
                                        series.Points.Add(sp);
                                    }
                                }

                                // The view is switched only after the points are added, and the
                                // solid fill and colour are set again on the view it leaves.
                                series.ChangeView(ViewType.OverlappedRangeBar);

                                ((FillStyle2D)((BarSeriesView)series.View).FillStyle).FillMode = FillMode.Solid;
                                series.View.Color = Color.FromArgb(255 - pSeriesData.Transparency, ColorHelper.ColorFromString(pSeriesData.ColorString));
                            }
                            else // Cumulated
                            {
                                // A cumulated series is drawn as points on the secondary Y axis,
                                // named "Secondary AxisY1" by InitializeComponent, with the marker
                                // size taken from the PFP's line weight (1 when it cannot be
                                // converted).
                                PointSeriesView pointSeriesView = new PointSeriesView();
                                PointSeriesLabel pointSeriesLabel = new PointSeriesLabel();

                                series.LabelsVisibility = DefaultBoolean.False;

                                pointSeriesView.PointMarkerOptions.Size = GeneralUtil.SafeConvertToInt(pSeriesData.PFP.LineWeight, 1);
                                pointSeriesView.PointMarkerOptions.Kind = MarkerKind.Circle;

                                pointSeriesView.AxisYName = "Secondary AxisY1";

                                XYDiagram xyDiagram = GetXyDiagram(pHistogramChartControl);

                                if (xyDiagram != null)
                                    pointSeriesView.AxisY = xyDiagram.SecondaryAxesY[0];

                                series.View = pointSeriesView;

                                series.Label = pointSeriesLabel;
                                series.CrosshairLabelPattern = "{S}:  {V:" + (pSeriesData.PFP).FormatStringCumulated + "}";
                                series.ToolTipEnabled = DefaultBoolean.False;

                                foreach (Garlevan.Project.Timephasing.TimephasedDataItem vTimephasedDataItem in vTimephasedData)
                                {
                                    double[] values = new double[1];

                                    if (vTimephasedDataItem.Value is double)
                                    {
                                        values[0] = (double)(vTimephasedDataItem.Value.Value);

                                        SeriesPoint sp = new SeriesPoint(vTimephasedDataItem.Date, values);
                                        series.Points.Add(sp);
                                    }
                                }

                                // The PFP's line type chooses between a line with markers and
                                // plain points.
                                if (pSeriesData.CumulatedLineType == PFPLineType.Line)
                                {
                                    series.ChangeView(ViewType.Line);

                                    LineSeriesView lineSeriesView = series.View as LineSeriesView;

                                    if (lineSeriesView != null)
                                        lineSeriesView.MarkerVisibility = DefaultBoolean.True;
                                }
                                else
                                    series.ChangeView(ViewType.Point);

                                // Cumulated series use the colour without transparency.
                                series.View.Color = ColorHelper.ColorFromString(pSeriesData.ColorString);
                            }

                            series.LabelsVisibility = DefaultBoolean.False;
                        }
                        else // Just update the data
                        {
                            // A cloned series keeps its styling and only gets new points; its
                            // crosshair pattern is chosen to suit whatever view it has.
                            if (pSeriesData.SeriesType == SeriesTypeEnum.Periodic)
                            {
                                series.Points.Clear();

                                foreach (Garlevan.Project.Timephasing.TimephasedDataItem vTimephasedDataItem in vTimephasedData)
                                {
                                    double[] values = new double[2];

                                    if (vTimephasedDataItem.Value is double)
                                    {
                                        // Only views whose type name contains "Range" take two
                                        // values; any other view gets the single Value.
                                        if (!series.View.GetType().Name.Contains("Range"))
                                        {
                                            values[0] = (double)(vTimephasedDataItem.Value.Value);
                                        }
                                        else
                                        {
                                            values[0] = (double)(vTimephasedDataItem.Value2.Value);
                                            values[1] = (double)(vTimephasedDataItem.Value.Value);
                                        }

                                        SeriesPoint sp = new SeriesPoint(vTimephasedDataItem.Date, values);

                                        series.Points.Add(sp);
                                    }
                                }

                                if (series.View is RangeBarSeriesView)
                                    series.CrosshairLabelPattern = "{S}:  {V2:" + (pSeriesData.PFP).FormatString + "}";
                                else
                                    series.CrosshairLabelPattern = "{S}:  {V:" + (pSeriesData.PFP).FormatString + "}";
                            }
                            else // Cumulated
                            {
                                // A cloned cumulated series is attached to the secondary axis
                                // again, by name and, when the diagram has one, by instance.
                                if (series.View is XYDiagramSeriesViewBase)
                                {
                                    ((XYDiagram2DSeriesViewBase) series.View).AxisYName = "Secondary AxisY1";

                                    XYDiagram xyDiagram = GetXyDiagram(pHistogramChartControl);

                                    if (xyDiagram != null)
                                        if (xyDiagram.SecondaryAxesY.Count > 0)
                                            ((XYDiagramSeriesViewBase)series.View).AxisY = xyDiagram.SecondaryAxesY[0];
                                }

                                series.Points.Clear();

                                foreach (Garlevan.Project.Timephasing.TimephasedDataItem vTimephasedDataItem in vTimephasedData)
                                {
                                    double[] values = new double[1];

                                    if (vTimephasedDataItem.Value is double)
                                    {
                                        values[0] = (double)(vTimephasedDataItem.Value.Value);

                                        SeriesPoint sp = new SeriesPoint(vTimephasedDataItem.Date, values);
                                        series.Points.Add(sp);
                                    }
                                }

                                if (series.View is RangeBarSeriesView)
                                    series.CrosshairLabelPattern = "{S}:  {V2:" + (pSeriesData.PFP).FormatStringCumulated + "}";
                                else
                                    series.CrosshairLabelPattern = "{S}:  {V:" + (pSeriesData.PFP).FormatStringCumulated + "}";
                            }
                        }

                        // Visibility is set last, after the points are in place.
                        series.Visible = pVisible;

                        if (pAddDirectly)
                        {
                            pHistogramChartControl.Series.EndUpdate();
                            pHistogramChartControl.ResumeLayout();
                        }

                        ((System.ComponentModel.ISupportInitialize)series).EndInit();

                        stopWatch.Stop();

                        return series;
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// CreateGraphSeries
        /// </summary>
        /// <param name="pPeriodizationEngineChartControl"> </param>
        public override bool CreateGraphSeries(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
            // Builds the series from the current visibility items; the visibility tree is rebuilt
            // only when that reports success.
            bool result = CreateGraphSeries((HistogramChartControl)pPeriodizationEngineChartControl, gPFPVisibilityItems);

            if (result)
                InitInitializeTreeList();

            return result;
        }
        #endregion

        #region SetYAxisTexts
        /// <summary>
        /// Titles the primary axis with the value unit's caption and shows the cumulated axis only
        /// when some real PFP (index 0 or more) shows its cumulated line; the pseudo items never
        /// count.
        /// </summary>
        public void SetYAxisTexts(HistogramChartControl pHistogramChartControl, PFPVisibilityItemCollection pPFPVisibilityItemCollection)
        {
            XYDiagram xyDiagram = GetXyDiagram(pHistogramChartControl);

            if (xyDiagram != null)
            {
                // Expects the chart to have a value unit, since its caption goes into both titles.
                xyDiagram.AxisY.Title.Text = String.Format("Periodic value ({0})", pHistogramChartControl.ValueUnit.Caption);

                if (xyDiagram.SecondaryAxesY.Count > 0)
                {
                    // if everything is periodic the axis will be hidden and we don't need to change the text or visibility
                    bool allPeriodic = true;

                    foreach (PFPVisibilityItem vPFPVisibilityItem in pPFPVisibilityItemCollection)
                    {
                        if (vPFPVisibilityItem.ShowCumulated && vPFPVisibilityItem.PFPIndex >= 0)
                        {
                            allPeriodic = false;
                            break;
                        }
                    }

                    // When every line is hidden the secondary axis is hidden and its title is left
                    // as it was.
                    if (allPeriodic)
                        xyDiagram.SecondaryAxesY[0].Visibility = DefaultBoolean.False;
                    else
                    {
                        xyDiagram.SecondaryAxesY[0].Title.Text = String.Format("Cumulated value ({0})", pHistogramChartControl.ValueUnit.Caption);
                        xyDiagram.SecondaryAxesY[0].Visibility = DefaultBoolean.True;
                    }
                }
            }
        }
        #endregion
        #region CreateGraphSeries
        /// <summary>
        /// CreateGraphSeries
        /// </summary>
        /// <param name="pHistogramChartControl">HistogramChartControl</param>
        /// <param name="pPFPVisibilityItems">PFPVisibilityItemCollection</param>
        public bool CreateGraphSeries(HistogramChartControl pHistogramChartControl, PFPVisibilityItemCollection pPFPVisibilityItems)
        {
            // Rebuilds the chart's SeriesDataList and chart series from its tables and the given
            // visibility items, and always returns true.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            List<DevExpress.XtraCharts.Series> seriesList = new List<Series>();

            bool useEntityID = pPFPVisibilityItems.ContainsEntityID();

            pHistogramChartControl.SeriesDataList.Clear();

            DevExpress.XtraCharts.Series depotSeries = null;

            // seriesIndex counts PFPs, pfpSeriesIndex counts PFP series, and serieIndex numbers
            // every SeriesData including headers; level1Count, level2PerCount and level2AccCount
            // hold the serieIndex of the current parents, which children receive as their parent
            // number.
            int seriesIndex = 0;
            int serieIndex = 0;
            int level1Count = -1;
            int level2AccCount = -1;
            int level2PerCount = -1;

            int pfpSeriesIndex = 0;

            int zOrder = 1;

            for (int i = 0; i < pHistogramChartControl.PDSTableList.Count; i++)
            {
                PDSTable pdsTable = pHistogramChartControl.PDSTableList.GetPDSTable(i);

                if (pdsTable != null)
                {
                    List<DevExpress.XtraCharts.Series> bagSeriesList = new List<Series>();
                    List<Series> cumulatedSeriesList = new List<Series>();

                    // Pseudo items are looked up by the table's position i, and their ShowPeriodic
                    // flag gives the check state of the table node and of the Periodic and
                    // Cumulated headers.
                    PFPVisibilityItem vPFPVisibilityItemInternal = pPFPVisibilityItems.Find(i, -1);
                    PFPVisibilityItem vPFPVisibilityItemPeriodic = pPFPVisibilityItems.Find(i, -2);
                    PFPVisibilityItem vPFPVisibilityItemCumulated = pPFPVisibilityItems.Find(i, -3);

                    bool showInternalPeriodic = vPFPVisibilityItemInternal != null && vPFPVisibilityItemInternal.ShowPeriodic;
                    bool showPeriodic = vPFPVisibilityItemPeriodic != null && vPFPVisibilityItemPeriodic.ShowPeriodic;
                    bool showCumulated = vPFPVisibilityItemCumulated != null && vPFPVisibilityItemCumulated.ShowPeriodic;

                    // A table with no PFPs adds no entries, so it gets no node in the visibility
                    // tree.
                    if (pdsTable.PFPList.Count > 0)
                    {
                        // Each table adds three header entries in the order table, Periodic,
                        // Cumulated, which InitInitializeTreeList relies on.
                        level1Count = serieIndex;
                        pHistogramChartControl.SeriesDataList.Add(new SeriesData("", pdsTable.Name, i, -1, SeriesTypeEnum.NoSerie_Level_1, ChartType.Histogram, showInternalPeriodic, serieIndex++, -1));

                        level2PerCount = serieIndex;
                        pHistogramChartControl.SeriesDataList.Add(new SeriesData("", "Periodic", i, -2, SeriesTypeEnum.NoSerie_Level_2_Per, ChartType.Histogram, showPeriodic, serieIndex++, level1Count));

                        level2AccCount = serieIndex;
                        pHistogramChartControl.SeriesDataList.Add(new SeriesData("", "Cumulated", i, -3, SeriesTypeEnum.NoSerie_Level_2_Acc, ChartType.Histogram, showCumulated, serieIndex++, level1Count));

                        for (int j = 0; j < pdsTable.PFPList.Count; j++)
                        {
                            // PFPs without valid data or hidden from the UI get no entries.
                            if (pdsTable.PFPList[j].HasValidData && !pdsTable.PFPList[j].HideFromUI)
                            {
                                PFP pfp = pdsTable.PFPList[j];

                                string vCaption = pfp.Caption;

                                string vBarColor = pfp.BarColor;
                                // Layout fields are converted with defaults, so an unreadable
                                // transparency gives 0, an unreadable shrink 0 and unreadable show
                                // flags true.
                                int vBarTransparecy = GeneralUtil.SafeConvertToInt(pfp.BarTransparency, 0);
                                double vShrinkPercent = GeneralUtil.SafeConvertToDouble(pfp.ShrinkPercent, 0d);

                                bool vBarShow = GeneralUtil.SafeConvertToBoolean(pfp.BarShow, true);

                                string vLineColor = pfp.LineColor;
                                int vLineTransparecy = GeneralUtil.SafeConvertToInt(pfp.LineTransparency, 0);
                                PFPLineType vLineType = pfp.LineType;
                                bool vLineShow = GeneralUtil.SafeConvertToBoolean(pfp.LineShow, true);

                                if (pPFPVisibilityItems != null)
                                {

                                    // A matching visibility item overrides the PFP's own show
                                    // flags.
                                    PFPVisibilityItem vFoundItem = pPFPVisibilityItems.Find(i, j, pfp.EntityID, useEntityID);

                                    if (vFoundItem != null)
                                    {
                                        vBarShow = vFoundItem.ShowPeriodic;
                                        vLineShow = vFoundItem.ShowCumulated;
                                    }
                                }

                                bool vCreatePeriodicSeries = true;
                                bool vCreateCumulatedSeries = true;
                                bool vIsTheOtherGenerated = true;

                                // A calculated PFP creates only the side it computes, plus the
                                // other side when GenerateTheOtherValue is set; a normal PFP
                                // creates both.
                                if (pfp.Type == PFPType.Calculated)
                                {
                                    vCreatePeriodicSeries = !pfp.Cumulated;
                                    vCreateCumulatedSeries = pfp.Cumulated;
                                    vIsTheOtherGenerated = pfp.GenerateTheOtherValue;
                                }

                                SeriesData vValueSeriesData = null, vCumulatedSeriesData = null;

                                // For example a calculated cumulated PFP without
                                // GenerateTheOtherValue gets only the cumulated entry, so
                                // vValueSeriesData stays null and CreateHistogramSerie returns
                                // null for it.
                                if (vCreatePeriodicSeries || (vCreateCumulatedSeries && vIsTheOtherGenerated))
                                {
                                    vValueSeriesData = new SeriesData(zOrder.ToString(), vCaption,null, i, j, SeriesTypeEnum.Periodic,
                                                                     ChartType.Histogram, vBarColor, vBarTransparecy, vShrinkPercent,
                                                                     PFPLineType.Line, vBarShow,
                                                                     pfpSeriesIndex++, depotSeries, seriesIndex,
                                                                     serieIndex++, level2PerCount, pfp);

                                    pHistogramChartControl.SeriesDataList.Add(vValueSeriesData);
                                }

                                if (vCreateCumulatedSeries || (vCreatePeriodicSeries && vIsTheOtherGenerated))
                                {
                                    vCumulatedSeriesData = new SeriesData(zOrder.ToString(), vCaption,null, i, j, SeriesTypeEnum.Accumulated,
                                                                         ChartType.Histogram, vLineColor, vLineTransparecy, 0,
                                                                         vLineType, vLineShow,
                                                                         pfpSeriesIndex++, depotSeries, seriesIndex,
                                                                         serieIndex++, level2AccCount, pfp);

                                    pHistogramChartControl.SeriesDataList.Add(vCumulatedSeriesData);
                                }

                                // Both series of one PFP share a ZOrder value, and the next PFP
                                // gets the next one.
                                zOrder++;

                                Series vBagSeries = CreateHistogramSerie(pHistogramChartControl, vValueSeriesData, vBarShow, false);
                                
                                if (vBagSeries != null)
                                    bagSeriesList.Add(vBagSeries);

                                Series cumulatedSeries = CreateHistogramSerie(pHistogramChartControl, vCumulatedSeriesData, vLineShow, false);

                                if (cumulatedSeries != null)
                                    cumulatedSeriesList.Add(cumulatedSeries);

                                seriesIndex++;
                            }
                        }
                    }

                    // Within each table the bar series are added before the cumulated series.
                    seriesList.AddRange(bagSeriesList);
                    seriesList.AddRange(cumulatedSeriesList);
                }
            }

            pHistogramChartControl.SelectionMode = ElementSelectionMode.None;

            Debug.WriteLine(string.Format("CreateSeries a: {0} ms", stopWatch.ElapsedMilliseconds));

            // The chart's series are replaced only when something was built, so an empty result
            // leaves the old series in place.
            if (seriesList.Count > 0)
            {
                pHistogramChartControl.SuspendLayout();
                pHistogramChartControl.Series.BeginUpdate();
                pHistogramChartControl.Series.Clear();
                pHistogramChartControl.Series.AddRange(seriesList.ToArray());
                pHistogramChartControl.Series.EndUpdate();
                pHistogramChartControl.ResumeLayout();
            }

            // Refreshes the chart's list of selected hist data elements after the series change.
            pHistogramChartControl.UpDateSelectedHistDataElementList(true);

            stopWatch.Stop();

            Log.AddLogMessage(GetLogSource(), LogInfoType.Info, string.Format("CreateSeries: {0} ms", stopWatch.ElapsedMilliseconds));
            Debug.WriteLine(string.Format("CreateSeries: {0} ms, {1}", stopWatch.ElapsedMilliseconds,pHistogramChartControl.Series.Count));
            return true;
        }

        #endregion
        #region Init TreeList Event Handling

        /// <summary>
        /// gInitializeTreeList_BeforeCheckNode
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CheckNodeEventArgs</param>
        private void gInitializeTreeList_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            // A click always flips between checked and unchecked, so the indeterminate state the
            // tree allows can never be reached by clicking.
            e.State = (e.PrevState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;
        }


        /// <summary>
        /// gInitializeTreeList_AfterCheckNode
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">NodeEventArgs</param>
        private void gInitializeTreeList_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // With auto refresh on, the series change on the chart at once and the grid is
            // rebuilt; without it only the check states and visibility items are updated and the
            // chart waits for the next refresh.
            if (this.AutoRefresh)
            {
                SetWaitCursor();

                HistogramChartControl.SuspendLayout();
                HistogramChartControl.Series.BeginUpdate();

                SeriesData seriesData = (SeriesData)e.Node.Tag;
                
                if (e.Node.Checked)
                {
                    if (seriesData.Series != null)
                        seriesData.Series.Visible = true;

                    seriesData.CheckState = CheckState.Checked;
                }
                else
                {
                    if (seriesData.Series != null)
                        seriesData.Series.Visible = false;

                    seriesData.CheckState = CheckState.Unchecked;
                }

                // Passes the new state down the subtree, changing series visibility only in this
                // branch.
                SetCheckedChildNodes(e.Node, e.Node.CheckState, true);

                HistogramChartControl.UpDateSelectedHistDataElementList(true);

                // Writes the tree state back into gPFPVisibilityItems so SetYAxisTexts and
                // GetLayout see the change.
                GetPFPVisibilityItems(gPFPVisibilityItems);

                // The grid is rebuilt from the active chart, so its rows follow the new
                // visibility.
                DoGridControl(GridView, PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl, ValueUnit, SplitData, true, false);

                HistogramChartControl.Series.EndUpdate();
                HistogramChartControl.ResumeLayout();

                RestoreWaitCursor();
            }
            else
            {
                SeriesData seriesData = (SeriesData)e.Node.Tag;
                if (e.Node.Checked)
                {
                    seriesData.CheckState = CheckState.Checked;
                }
                else
                {
                    seriesData.CheckState = CheckState.Unchecked;
                }

                SetCheckedChildNodes(e.Node, e.Node.CheckState, false);

                HistogramChartControl.UpDateSelectedHistDataElementList(true);

                GetPFPVisibilityItems(gPFPVisibilityItems);
            }
        }

        /// <summary>
        /// SetCheckedChildNodes
        /// </summary>
        /// <param name="node">TreeListNode</param>
        /// <param name="check">CheckState</param>
        /// <param name="pDoSeries">bool</param>
        private void SetCheckedChildNodes(TreeListNode node, CheckState check, bool pDoSeries)
        {
            // Checking a parent restores each child's remembered SeriesData state instead of
            // forcing it on; unchecking hides every child but keeps that remembered state.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                SeriesData seriesData = (SeriesData)(node.Nodes[i].Tag);

                // For example, unchecking a header whose children A and B are checked and
                // unchecked hides both; checking the header again shows A and leaves B unchecked.
                if (check == CheckState.Checked)
                {
                    if (seriesData.CheckState == CheckState.Checked)
                    {
                        if (pDoSeries && seriesData.Series != null)
                            seriesData.Series.Visible = true;

                        node.Nodes[i].CheckState = CheckState.Checked;
                    }
                    else
                        node.Nodes[i].CheckState = CheckState.Unchecked;
                }
                else
                {
                    if (pDoSeries && seriesData.Series != null)
                        seriesData.Series.Visible = false;

                    node.Nodes[i].CheckState = CheckState.Unchecked;
                }

                SetCheckedChildNodes(node.Nodes[i], check, pDoSeries);
            }
        }

        /// <summary>
        /// gInitializeTreeList_CustomDrawNodeCell
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CustomDrawNodeCellEventArgs</param>
        private void gInitializeTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only nodes carrying SeriesData are styled; the look depends on the node's level and
            // column.
            TreeListNode node = e.Node;

            if (e.Node.Tag is SeriesData)
            {
                SeriesData seriesData = (SeriesData)e.Node.Tag;

                // Table nodes are tinted with the table's colour from near-opaque (alpha 240) to
                // faint (alpha 50) and drawn bold, except in the colour column.
                if (e.Node.Level == 0 && e.Column.Name != "gColorCol")
                {
                    PDSTable pdsTable = gPDSTableList.GetPDSTableByIndex(seriesData.DataSetIndex);

                    e.Appearance.BackColor = Color.FromArgb(240, pdsTable.Color);
                    e.Appearance.BackColor2 = Color.FromArgb(50, pdsTable.Color);
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                else if (e.Node.Level == 1)
                {
                    // Header nodes are grey and bold; their colour cell shows a square for the
                    // Periodic header and a slash for the Cumulated one.
                    e.Appearance.BackColor = Color.FromArgb(100, Color.Gray);
                    e.Appearance.BackColor2 = Color.FromArgb(80, Color.Gray);
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);

                    if (e.Column.Name == "gColorCol")
                    {
                        if (e.Node.GetDisplayText(0) == "Periodic")
                            e.CellText = "■";
                        else
                            e.CellText = "/";
                    }
                }
                else
                {
                    if (e.Column.Name == "gColorCol")
                    {
                        // Series nodes show their series colour at alpha 200 in the colour column.
                        if (e.Node.Level > 1)
                            e.Appearance.BackColor = Color.FromArgb(200, ColorHelper.ColorFromString(seriesData.ColorString));
                        else
                            e.Appearance.BackColor = Color.White;
                    }
                }
            }
        }
        #endregion

        #region ReCreateGraphSeries
        /// <summary>
        /// ReCreateSeries
        /// </summary>
        /// <param name="pNodes">TreeListNodes</param>
        /// <param name="pSeriesList">ref List<Series></param>
        private void ReCreateSeries(TreeListNodes pNodes, ref List<DevExpress.XtraCharts.Series> pSeriesList)
        {
            // Drops every node's series reference so CreateHistogramSerie builds all series anew,
            // each visible when its node is checked, walking the tree depth first.
            for (int i = 0; i < pNodes.Count; i++)
            {
                SeriesData seriesData = (SeriesData)pNodes[i].Tag;
                seriesData.Series = null;

                DevExpress.XtraCharts.Series series = CreateHistogramSerie(HistogramChartControl, seriesData, pNodes[i].CheckState == CheckState.Checked, false);

                if (series != null)
                    pSeriesList.Add(series);

                if (pNodes[i].Nodes.Count > 0)
                    ReCreateSeries(pNodes[i].Nodes, ref pSeriesList);
            }
        }

        /// <summary>
        /// ReCreateSeries
        /// </summary>
        /// <param name="pNodes">TreeListNodes</param>
        private void ReCreateSeries(TreeListNodes pNodes)
        {
            // Clears the chart's series and adds the rebuilt ones inside a single update block.
            List<DevExpress.XtraCharts.Series> seriesList = new List<Series>();

            HistogramChartControl.SuspendLayout();
            HistogramChartControl.Series.BeginUpdate();
            HistogramChartControl.Series.Clear();

            ReCreateSeries(pNodes, ref seriesList);

            HistogramChartControl.Series.AddRange(seriesList.ToArray());
            HistogramChartControl.Series.EndUpdate();
            HistogramChartControl.ResumeLayout();
        }

        /// <summary>
        /// ReCreateGraphSeries
        /// </summary>
        public bool ReCreateGraphSeries()
        {
            // Returns false when the tree is empty or rebuilding throws; failures are logged
            // rather than raised.
            bool result = false;

            try
            {
                if (InitializeTreeList.Nodes.Count > 0)
                {
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    ReCreateSeries(InitializeTreeList.Nodes);
                    stopWatch.Stop();

                    Log.AddLogMessage(GetLogSource(), LogInfoType.Info, string.Format("ReCreateSeries: {0} ms", stopWatch.ElapsedMilliseconds));

                    result = true;
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Warning, "ReCreateGraphSeries failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }

            return result;
        }
        #endregion
        #region gMoveTrackingCheckEdit_CheckedChanged


        private void gHistogramChartControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Ignored until Init has finished and unless move tracking is on.
            if (!HistogramReady)
                return;

            if (!gMoveTracking)
                return;

            // The pointer is converted through the active chart's diagram and the values tree is
            // updated for the date under it.
            DiagramCoordinates dRelativePoint =
                ((XYDiagram2D)GetXyDiagram(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl))
                .PointToDiagram(e.Location);

            if (dRelativePoint != null)
                if (!dRelativePoint.IsEmpty)
                {
                    DateTime vDate = dRelativePoint.DateTimeArgument;

                    UpDatePDSValues(vDate);
                }
        }

        private void gMoveTrackingCheckEdit_CheckedChanged(object sender,
            EventArgs e)
        {
            if (sender is CheckEdit)
            {
                CheckEdit lCheckEdit = (CheckEdit)sender;
                // Keeps the tracking flag in step with the check box.
                gMoveTracking = lCheckEdit.Checked;
            }
        }

        private void gPeriodicCheckEdit_CheckedChanged(object sender,
           EventArgs e)
        {
            if (sender is CheckEdit)
            {
                CheckEdit lCheckEdit = (CheckEdit)sender;

                // The value list switches between periodic and accumulated values immediately.
                Periodic = lCheckEdit.Checked;

                if (Periodic)
                    HistogramChartControl.PDSValueList.SetValueType(Proteus.Data.ValueType.Periodic);
                else
                    HistogramChartControl.PDSValueList.SetValueType(Proteus.Data.ValueType.Accumulated);
            }
        }
        #endregion
        #region gHistogramChartControl_MouseClick

        private void SetCurrValue(DateTime pCurrDate)
        {
            // Moves the date line when the chart has one, stores the date in the collection shared
            // by every page, then updates the date editor and the values tree.
            if (HistogramChartControl.ConstLineX != null)
            {
                HistogramChartControl.ConstLineX.AxisValue = pCurrDate;
            }

            PeriodizationEngineChartControlCollection.CurrSelectedDate = pCurrDate;

            SetCurrentDateTimeControl(PeriodizationEngineChartControlCollection.CurrSelectedDate);

            UpDatePDSValues(pCurrDate);
        }
        private void gHistogramChartControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Any failure while handling a click, such as a missing diagram, is swallowed and the
            // click does nothing further.
            try
            {
                DiagramCoordinates dRelativePoint =
                    ((XYDiagram2D)GetXyDiagram(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl))
                        ?.PointToDiagram(e.Location);

                if (dRelativePoint != null)
                    if (!dRelativePoint.IsEmpty)
                    {
                        // A left click selects accumulated values and a right click periodic ones;
                        // setting the check box runs its handler, which switches the value list.
                        if (e.Button == MouseButtons.Left)
                        {
                            Periodic = false;
                            PeriodicCheckEdit.Checked = gPeriodic;
                        }
                        else if (e.Button == MouseButtons.Right)
                        {
                            Periodic = true;
                            PeriodicCheckEdit.Checked = gPeriodic;
                        }

                        // After the value type is set, the clicked date becomes the current date.
                        DateTime vDate = dRelativePoint.DateTimeArgument;

                        SetCurrValue(vDate);
                    }
            }
            catch
            {
            }
        }
        #endregion

        #region gPDSValuesTreeList_CustomDrawNodeCell
        private void gPDSValuesTreeList_CustomDrawNodeCell(object sender,
            CustomDrawNodeCellEventArgs e)
        {
            TreeListNode node = e.Node;
            // Node IDs are used as indices into the bound list, which expects the tree's node IDs
            // to match the list positions.
            BindingList<PDSValue> pSource = ((BindingList<PDSValue>)e.Node.TreeList.DataSource);

            // Top-level rows are tinted in their own colour, bolder in the series column; in child
            // rows only the colour column is filled.
            if (e.Node.Level == 0)
            {
                if (e.Column.Name == "gSeriesCol")
                {
                    e.Appearance.Font = new Font("Arial", 9.0F, FontStyle.Bold);
                    e.Appearance.BackColor = Color.FromArgb(200, pSource[node.Id].Color);
                    e.Appearance.BackColor2 = Color.FromArgb(150, pSource[node.Id].Color);
                }
                else if (e.Column.Name == "gColorCol")
                {
                    e.Appearance.BackColor = Color.FromArgb(100, pSource[node.Id].Color);
                }
                else
                {
                    e.Appearance.BackColor = Color.FromArgb(100, pSource[node.Id].Color);
                    e.Appearance.BackColor2 = Color.FromArgb(50, pSource[node.Id].Color);
                }
            }
            else
            {
                if (e.Column.Name == "gColorCol")
                    e.Appearance.BackColor = pSource[node.Id].Color;
            }
        }
        #endregion

        #region InitControls

        public override bool InitPeriodizationEngine(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
            // After the base sets up the engine, the values tree is reloaded from it and the
            // chart's filter text is updated.
            bool result = base.InitPeriodizationEngine(pPeriodizationEngineChartControl);

            if (result)
            {
                InitPDSValueTree();

                pPeriodizationEngineChartControl.SetFilterText();
            }

            return result;
        }

        #endregion

        #region DoCalculation
        public void DoCalculation(List<PDSTableRow> pPDSTableRowList)
        {
            // Marks the histogram as needing recalculation; the refresh runs only when auto
            // refresh is on.
            HistogramChartControl.HistogramInitDone = false;

            if (this.AutoRefresh)
            {
                DoRefresh();
            }
        }
        #endregion
        #region CalculateHistogram

        public override bool CalculateHistogram(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItems)
        {
            // After a successful recalculation the shared selected date is applied again, so the
            // date line and values stay where they were.
            bool result = base.CalculateHistogram(pPeriodizationEngineChartControl, pPFPVisibilityItems);

            if (result)
            {
                SetCurrValue(PeriodizationEngineChartControlCollection.CurrSelectedDate);
            }

            return result;
        }
        #endregion

        #region SetLayout/GetLayout
        /// <summary>
        /// SetLayout
        /// </summary>
        /// <param name="pHistogramLayout"> </param>
        public void SetLayout(HistogramLayout pHistogramLayout, bool pLoadPFPSettings, bool pDoRefresh)
        {
            // The paging handler is detached while the layout is applied, so setting the page
            // selector here does not trigger it, and it is reattached further down.
            PageFieldHistBarEditItem.EditValueChanged -= PagingFieldBarEditItem_EditValueChanged;
            PageField = pHistogramLayout.PagingField;

            // The stored page field is selected only when the lookup has been filled and holds a
            // matching table and field.
            if (PagingFieldRepositoryLookUpEdit.DataSource != null)
            {
                DataTableFieldSelector vDataTableFieldSelector =
                    ((DataTableFieldSelectorList) PagingFieldRepositoryLookUpEdit.DataSource).Find(pHistogramLayout.DataSetIndex,pHistogramLayout.PagingField);

                if (vDataTableFieldSelector != null)
                {
                    PageFieldHistBarEditItem.EditValue = vDataTableFieldSelector;
                }
            }

            AutoRefresh = pHistogramLayout.HistogramAutoRefresh;
            AutoRefreshBarEditItem.EditValue = pHistogramLayout.HistogramAutoRefresh;

            ValueUnit = pHistogramLayout.HistogramValueUnit;
            SetValueUnit(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ValueUnit);

            // Time unit fallback: the layout's unit, then the default unit, then the first unit of
            // the active chart.
            BaseTimeUnit timeUnit = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.FindDefaultTimeUnit();

            BaseTimeUnit vHistogramTimeUnit = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.Find(
                pHistogramLayout.HistogramTimeUnit, pHistogramLayout.HistogramTimeUnitFormat, false);

            if (vHistogramTimeUnit == null)
                vHistogramTimeUnit = timeUnit;

            if (vHistogramTimeUnit == null)
                vHistogramTimeUnit = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits[0];

            SetTimeResolution(vHistogramTimeUnit);

            // Every chart gets the same time unit, so pages stay aligned.
            foreach (PeriodizationEngineChartControl jsPeriodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                jsPeriodizationEngineChartControl.SetTimeUnit(vHistogramTimeUnit.DateTimeMeasureUnit,
                                                          vHistogramTimeUnit.DateTimeFormat, vHistogramTimeUnit.GetIsCutOff());

            Proteus.Util.GeneralUtil.SetSplitPercenHorizontal(splitContainer2, pHistogramLayout.ChartVsControlTreeSplitterPercent);

            SetGraphGridVerticalSplitPercent(pHistogramLayout.ChartVsDataGridSplitterPercent);

            DateTime lDate = pHistogramLayout.HistogramCurrentDate;

            // A layout without a current date falls back to its start date.
            if (lDate == DateTime.MinValue)
                lDate = pHistogramLayout.HistogramStartDate;

            SetStartDateTimeControl(pHistogramLayout.HistogramStartDate);
            SetCurrentDateTimeControl(lDate);
            SetEndDateTimeControl(pHistogramLayout.HistogramEndDate);
            SetZoomFactorControl(pHistogramLayout.HistogramZoom);
            
            LegendBarEditItem.EditValue = pHistogramLayout.HistogramLegend;

            // The refresh type is taken only when it is greater than zero; otherwise the current
            // one is kept.
            if (pHistogramLayout.HistogramRefreshType > 0)
            {
                RefreshTypeBarEditItem.EditValue = pHistogramLayout.HistogramRefreshType;
                gHistogramRefreshType = pHistogramLayout.HistogramRefreshType;
            }

            // A clone of the layout's items is used so changes here don't alter the layout, and
            // BuildPFPVisibilityItems then adds entries for current PFPs and drops hidden ones.
            gPFPVisibilityItems = (PFPVisibilityItemCollection)pHistogramLayout.Items.Clone();

            BuildPFPVisibilityItems(gPFPVisibilityItems);

            PageFieldHistBarEditItem.EditValueChanged += PagingFieldBarEditItem_EditValueChanged;

            // The tree and series are set from the layout only on request; the chart layout is
            // applied either way.
            if (pLoadPFPSettings)
                SetPFPVisibilityItems();

            SetChartLayout(PeriodizationEngineChartControlCollection, pHistogramLayout, gDefaultChartLayout, pDoRefresh);
        }

        /// <summary>
        /// GetLayout
        /// </summary>
        /// <param name="pHistogramLayout"> </param>
        public override HistogramLayout GetLayout(HistogramLayout pHistogramLayout)
        {
            // Writes into the passed layout and returns the same object.
            HistogramLayout histogramLayout = pHistogramLayout;

            histogramLayout.HistogramAutoRefresh = AutoRefresh;
            histogramLayout.HistogramValueUnit = (ValueUnit)UnitBarEditItem.EditValue;

            // The time resolution item is expected to hold a BaseTimeUnit; its unit, caption and
            // format are all stored.
            histogramLayout.HistogramTimeUnit = ((Proteus.Data.BaseTimeUnit)TimeResolutionBarEditItem.EditValue).DateTimeMeasureUnit;
            histogramLayout.HistogramTimeUnitString = ((Proteus.Data.BaseTimeUnit)TimeResolutionBarEditItem.EditValue).Caption;
            histogramLayout.HistogramTimeUnitFormat = ((Proteus.Data.BaseTimeUnit)TimeResolutionBarEditItem.EditValue).DateTimeFormat;

            histogramLayout.ChartVsControlTreeSplitterPercent = Proteus.Util.GeneralUtil.GetSplitPercentHorizontal(splitContainer2);

            histogramLayout.ChartVsDataGridSplitterPercent = GetGraphGridVerticalSplitPercent();

            if (StartDateTimeBarEditItem.EditValue != null)
                histogramLayout.HistogramStartDate = (DateTime)StartDateTimeBarEditItem.EditValue;

            if (CurrDateTimeBarEditItem.EditValue != null)
                histogramLayout.HistogramCurrentDate = (DateTime)CurrDateTimeBarEditItem.EditValue;

            if (EndDateTimeBarEditItem.EditValue != null)
                histogramLayout.HistogramEndDate = (DateTime)EndDateTimeBarEditItem.EditValue;

            if (ZoomFactorBarEditItem.EditValue != null)
                histogramLayout.HistogramZoom = (int)ZoomFactorBarEditItem.EditValue;

            if (LegendBarEditItem.EditValue != null)
                histogramLayout.HistogramLegend = (bool)LegendBarEditItem.EditValue;

            if (RefreshTypeBarEditItem.EditValue != null)
                histogramLayout.HistogramRefreshType = (HistogramRefreshType)RefreshTypeBarEditItem.EditValue;

            if (PageFieldHistBarEditItem.EditValue != null)
            {
                histogramLayout.PagingField = ((DataTableFieldSelector) PageFieldHistBarEditItem.EditValue).FieldName;
                histogramLayout.DataSetIndex = ((DataTableFieldSelector) PageFieldHistBarEditItem.EditValue).DataTableIndex;
            }

            // Items are completed for every current table and PFP before the tree state is read
            // into them, so visibility is saved for every visible series.
            BuildPFPVisibilityItems(histogramLayout.Items);

            GetPFPVisibilityItems(histogramLayout.Items);

            // Only the first chart layout slot is used: it is replaced when present and added
            // otherwise.
            if (histogramLayout.ChartLayouts.Count > 0)
            {
                histogramLayout.ChartLayouts[0] = GetChartLayout();
            } else
                histogramLayout.ChartLayouts.Add(GetChartLayout());
                

            return histogramLayout;
        }
        #endregion
        #region CreateHistogram

        /// <summary>
        /// CreateGridControl
        /// </summary>
        /// <param name="pPeriodizationEngineChartControl"> </param>
        /// <param name="pLoginFullName"> </param>
        /// <param name="pValueUnit"> </param>
        /// <param name="pSplitData">bool</param>
        /// <param name="pExcludeEmptyLists">bool</param>
        public override GridControl CreateGridControl(PeriodizationEngineChartControl pPeriodizationEngineChartControl, string pLoginFullName, ValueUnit pValueUnit, bool pSplitData, bool pExcludeEmptyLists)
        {
            // Adds this control's row styling to the base grid when its main view is a GridView.
            GridControl gc = base.CreateGridControl(pPeriodizationEngineChartControl, pLoginFullName, pValueUnit, pSplitData, pExcludeEmptyLists);

            if (gc.MainView is GridView)
            {
                ((GridView)gc.MainView).RowCellStyle += GridView_RowCellStyle;
            }

            return gc;
        }

        /// <summary>
        /// DoRefresh
        /// </summary>
        public override void DoRefresh()
        {
            // After the base refresh, the active chart's value list takes the current unit, then
            // the axis titles, header text and values are updated for the shared selected date.
            base.DoRefresh();

            PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PDSValueList.ValueUnit = ValueUnit;

            SetYAxisTexts(HistogramChartControl, gPFPVisibilityItems);

            if (HistogramChartControl.PDSValueList != null)
            {
                gPDSValuesHeaderTextLabelControl.Text = HistogramChartControl.PDSValueList.GetValueAndUnitType();
            }

            UpDatePDSValues(PeriodizationEngineChartControlCollection.CurrSelectedDate);
        }

        protected override Garlevan.Project.Timephasing.TimephasedDataCollection GetData(PeriodizationEngineChartControl pPeriodizationEngineChartControl, string pGroupName, int pDataIndex, int pIndex, DateTime pFromDate, DateTime pToDate, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            // Reads from the rotated hist table, widened to whole periods by the time unit's
            // GetFirstDayInPeriod and GetLastDayInPeriod; AdjustForCutOff then receives the
            // unwidened dates.
            Garlevan.Project.Timephasing.TimephasedDataCollection tdc = pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.GetData(pDataIndex, pIndex, pPeriodizationEngineChartControl.TimeUnit.GetFirstDayInPeriod(pFromDate), pPeriodizationEngineChartControl.TimeUnit.GetLastDayInPeriod(pToDate), pAccumulated);
            
            AdjustForCutOff(pPeriodizationEngineChartControl, tdc, pFromDate, pToDate);
            return tdc;
        }

        private void SetChartLayout(PeriodizationEngineChartControlCollection pPeriodizationEngineChartControlCollection, HistogramLayout pHistogramLayout, string pDefaultChartLayout, bool pDoRefresh)
        {
            // Without a default layout, the stored layout is applied only when one exists, with an
            // optional refresh both before and after; with a default, the stored layout or else
            // the default is applied before a single optional refresh.
            if (string.IsNullOrEmpty(pDefaultChartLayout))
            {
                if (pDoRefresh)
                    DoRefreshClick();

                if (pHistogramLayout.ChartLayouts != null)
                    if (pHistogramLayout.ChartLayouts.Count > 0)
                    {
                        pPeriodizationEngineChartControlCollection.LayoutXML = pHistogramLayout.ChartLayouts[0];

                        foreach (PeriodizationEngineChartControl gc in pPeriodizationEngineChartControlCollection.Values)
                        {
                            // Each chart also gets the layout's legend setting and date range.
                            gc.Legend.Visibility = (pHistogramLayout.HistogramLegend)
                                                       ? DefaultBoolean.True
                                                       : DefaultBoolean.False;
                            gc.CurrMinDate = pHistogramLayout.HistogramStartDate;
                            gc.CurrMaxDate = pHistogramLayout.HistogramEndDate;
                        }

                        if (pDoRefresh)
                            DoRefreshClick();
                    }
            }
            else
            {
                if (pHistogramLayout.ChartLayouts != null && pHistogramLayout.ChartLayouts.Count > 0)
                    pPeriodizationEngineChartControlCollection.LayoutXML = pHistogramLayout.ChartLayouts[0];
                else
                    pPeriodizationEngineChartControlCollection.LayoutXML = pDefaultChartLayout;

                foreach (PeriodizationEngineChartControl gc in pPeriodizationEngineChartControlCollection.Values)
                {
                    gc.Legend.Visibility = (pHistogramLayout.HistogramLegend)
                                               ? DefaultBoolean.True
                                               : DefaultBoolean.False;
                    gc.CurrMinDate = pHistogramLayout.HistogramStartDate;
                    gc.CurrMaxDate = pHistogramLayout.HistogramEndDate;
                }

                if (pDoRefresh)
                    DoRefreshClick();
            }

            // Annotations are recreated for every chart afterwards, since applying layout XML can
            // change the charts.
            foreach (PeriodizationEngineChartControl gc in pPeriodizationEngineChartControlCollection.Values)
            {
                CreateTimeRangeAnnotations((HistogramChartControl)gc, Workspace);
            }
        }

        public PeriodizationEngineChartControlCollection CreateHistogramCollection(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace,
           ActiveFilterStringList pActiveFilterStrings,
           CalendarList pCalendars, HistogramLayout pHistogramLayout, DateTime pMinDate, DateTime pMaxDate, bool pUseDateRangeFromLayout)
        {
            PeriodizationEngineChartControlCollection controlCollection =
                new PeriodizationEngineChartControlCollection();

            // This local shadows the PageField property, so building a report collection leaves
            // the control's own page field unchanged.
            string PageField = pHistogramLayout.PagingField;

            if (string.IsNullOrEmpty(PageField))
            {
                PeriodizationEngineChartControl histogramChartControl = CreateHistogram(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars,
                                pHistogramLayout, pMinDate, pMaxDate, pUseDateRangeFromLayout, pHistogramLayout.DataSetIndex, "", null);

                controlCollection.AddChart("","",histogramChartControl);
            }
            else
            {
                // One chart per page value; when paging yields no values the collection stays
                // empty.
                PageDataDataList pageDataList = GeneratePagingValues(pHistogramLayout.DataSetIndex, pHistogramLayout.PagingField, pActiveFilterStrings);

                if (pageDataList.Count > 0)
                {
                    int index = 0;
                    
                    foreach (PageData pageData in pageDataList)
                    {
                        PeriodizationEngineChartControl histogramChartControl = CreateHistogram(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars,
                                                       pHistogramLayout, pMinDate, pMaxDate, pUseDateRangeFromLayout,pageData.DataSetIndex, PageField, pageData.Value);

                        // The first page's chart is marked active.
                        controlCollection.AddChart(pageDataList.SplitField, pageData.Name,histogramChartControl, (index == 0));

                        index++;
                    }
                }
                
            }

            // Applied with no default layout and no refresh, since these charts are not on screen.
            SetChartLayout(controlCollection,pHistogramLayout, "",false);

            foreach (PeriodizationEngineChartControl gc in controlCollection.Values)
            {
                // Series are built from the layout's items, so the report shows the visibility
                // saved in the layout rather than the tree's.
                CreateGraphSeries((HistogramChartControl)gc, pHistogramLayout.Items);
                gc.SetFilterText();
            }

            return controlCollection;
        }
        /// <summary>
        /// CreateReport
        /// </summary>
        /// <param name="pGenerateReportHeaderFooter">bool</param>
        /// <param name="pReportHeaderFooter">ReportHeaderFooter</param>
        /// <param name="pActiveFilterStringList">pActiveFilterStrings</param>
        /// <param name="pHistogramLayout">pHistogramLayout</param>
        /// <param name="pIncludeGraph">bool</param>
        /// <param name="pIncludeGrid">bool</param>
        /// <param name="pUseDateRangeFromLayout"> </param>
        public override PSXtraReport CreateReport(Proteus.Reporting.ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, string pTitle, ActiveFilterStringList pActiveFilterStringList,
                                          HistogramLayout pHistogramLayout, bool pIncludeGraph, bool pIncludeGrid, string pReadableFilterString, bool pUseDateRangeFromLayout)
        {
            PSXtraReport psXtraReport = null;

            // The splitter percentage becomes a weight between 0 and 1, so 70 gives 0.7 for the
            // grid's share of a page.
            float gridWeigth = pHistogramLayout.ChartVsDataGridSplitterPercent / 100f;

            PeriodizationEngineChartControlCollection peCollection =
                CreateHistogramCollection(true, gMainDataSet, Workspace, pActiveFilterStringList, Calendars,
                                          pHistogramLayout, pProteusReportSettings.TimeRangeStart, pProteusReportSettings.TimeRangeEnd, pUseDateRangeFromLayout);

            // With several pages, each chart whose grid has more than one column adds its first
            // page to one combined report; with one page or none, a single report is built.
            if (peCollection.Values.Count > 1)
            {
                psXtraReport = new PSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter,
                                                pProteusReportSettings.PrinterPageSettings,
                                                "Histogram", "",
                                                Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                psXtraReport.OnePageOnly = false;
                
                foreach (PeriodizationEngineChartControl vJSPeriodizationEngineChartControl in peCollection.Values)
                {
                    string FilterText = vJSPeriodizationEngineChartControl.PeriodizationDataDictionary.GetFilterText();

                    // Charts are auto-zoomed when the layout's range is not used or the layout
                    // asks for AutoZoom.
                    if (!pUseDateRangeFromLayout || pHistogramLayout.HistogramRefreshType ==
                        HistogramRefreshType.AutoZoom)
                    {
                        ApplyAutoZoom(vJSPeriodizationEngineChartControl, pHistogramLayout.Items);
                    }

                    GridControl gridControl = CreateGridControl(vJSPeriodizationEngineChartControl, LoginFullName,
                                                                vJSPeriodizationEngineChartControl.ValueUnit, true, true);

                    if (((DataTable)gridControl.DataSource).Columns.Count > 1)
                    {
                        HistogramXtraReport jsHistogramXtraReport = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter,(HistogramChartControl)vJSPeriodizationEngineChartControl, gridControl,
                                                      pIncludeGraph, pIncludeGrid, gridWeigth, pTitle, FilterText, false, pHistogramLayout.SplitSplitField, false, GetLogSource());

                        // The loop stops at the first chart whose report could not be built,
                        // leaving the pages added so far.
                        if (jsHistogramXtraReport != null)
                            psXtraReport.Pages.Add(jsHistogramXtraReport.Pages[0]);
                        else
                            break;
                    }
                }
            }
            else
            {
                // Only the first chart is reported, using the readable filter string rather than
                // the chart's own filter text.
                foreach (PeriodizationEngineChartControl vJSPeriodizationEngineChartControl in peCollection.Values)
                {
                    if (!pUseDateRangeFromLayout || pHistogramLayout.HistogramRefreshType ==
                        HistogramRefreshType.AutoZoom)
                    {
                        
                            ApplyAutoZoom(vJSPeriodizationEngineChartControl, pHistogramLayout.Items);
                    }

                    GridControl gridControl = CreateGridControl(vJSPeriodizationEngineChartControl, LoginFullName,
                                                                vJSPeriodizationEngineChartControl.ValueUnit, true, true);

                    psXtraReport = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter,(HistogramChartControl)vJSPeriodizationEngineChartControl,
                                                  gridControl, pIncludeGraph, pIncludeGrid, gridWeigth, pTitle, pReadableFilterString, false, pHistogramLayout.SplitSplitField, false, GetLogSource());
                    break;
                }
            }

            return psXtraReport;
        }

        private void ApplyAutoZoom(PeriodizationEngineChartControl pChartControl, PFPVisibilityItemCollection pItems)
        {
            // Computes the range from the visible items, stores it as the chart's current dates
            // and applies it to the X axis.
            DateTime[] autoRange = CalcAutoScaleRange(pChartControl, pItems);
            DateTime vMinDate = autoRange[0];
            DateTime vMaxDate = autoRange[1];

            pChartControl.CurrMinDate = vMinDate;
            pChartControl.CurrMaxDate = vMaxDate;

            pChartControl.ApplyMinMaxRangeToAxisXUponZooming(vMinDate, vMaxDate, true);
        }
        #endregion
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; 
        /// otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components before the base, and only when called from Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.gXtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.gValuesXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gPeriodicCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.gMoveTrackingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.gPDSValuesHeaderTextLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.gPDSValuesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.gSeriesCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gColorCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gValueCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gSetupXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gInitializeTreeList = new DevExpress.XtraTreeList.TreeList();
            this.gNameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gXtraTabControl)).BeginInit();
            this.gXtraTabControl.SuspendLayout();
            this.gValuesXtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gPeriodicCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMoveTrackingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPDSValuesTreeList)).BeginInit();
            this.gSetupXtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gInitializeTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel2.Controls.Add(this.gXtraTabControl);
            this.splitContainer2.Size = new System.Drawing.Size(1337, 353);
            this.splitContainer2.SplitterDistance = 1095;
            this.splitContainer2.TabIndex = 2;
            // 
            // gXtraTabControl
            // 
            this.gXtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gXtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.gXtraTabControl.Name = "gXtraTabControl";
            this.gXtraTabControl.SelectedTabPage = this.gValuesXtraTabPage;
            this.gXtraTabControl.Size = new System.Drawing.Size(238, 353);
            this.gXtraTabControl.TabIndex = 0;
            this.gXtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.gValuesXtraTabPage,
            this.gSetupXtraTabPage});
            // 
            // gValuesXtraTabPage
            // 
            this.gValuesXtraTabPage.Controls.Add(this.gPeriodicCheckEdit);
            this.gValuesXtraTabPage.Controls.Add(this.gMoveTrackingCheckEdit);
            this.gValuesXtraTabPage.Controls.Add(this.gPDSValuesHeaderTextLabelControl);
            this.gValuesXtraTabPage.Controls.Add(this.gPDSValuesTreeList);
            this.gValuesXtraTabPage.Name = "gValuesXtraTabPage";
            this.gValuesXtraTabPage.Size = new System.Drawing.Size(229, 322);
            this.gValuesXtraTabPage.Text = "Values";
            // 
            // gPeriodicCheckEdit
            // 
            this.gPeriodicCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gPeriodicCheckEdit.Location = new System.Drawing.Point(3, 305);
            this.gPeriodicCheckEdit.Name = "gPeriodicCheckEdit";
            this.gPeriodicCheckEdit.Properties.Caption = "Periodic";
            this.gPeriodicCheckEdit.Size = new System.Drawing.Size(139, 19);
            this.gPeriodicCheckEdit.TabIndex = 3;
            this.gPeriodicCheckEdit.ToolTipIconType = DevExpress.Utils.ToolTipIconType.None;
            this.gPeriodicCheckEdit.CheckedChanged += new System.EventHandler(this.gPeriodicCheckEdit_CheckedChanged);
            // 
            // gMoveTrackingCheckEdit
            // 
            this.gMoveTrackingCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gMoveTrackingCheckEdit.Location = new System.Drawing.Point(3, 286);
            this.gMoveTrackingCheckEdit.Name = "gMoveTrackingCheckEdit";
            this.gMoveTrackingCheckEdit.Properties.Caption = "Mouse Tracking";
            this.gMoveTrackingCheckEdit.Size = new System.Drawing.Size(139, 19);
            this.gMoveTrackingCheckEdit.TabIndex = 2;
            this.gMoveTrackingCheckEdit.CheckedChanged += new System.EventHandler(this.gMoveTrackingCheckEdit_CheckedChanged);
            // 
            // gPDSValuesHeaderTextLabelControl
            // 
            this.gPDSValuesHeaderTextLabelControl.Location = new System.Drawing.Point(3, 3);
            this.gPDSValuesHeaderTextLabelControl.Name = "gPDSValuesHeaderTextLabelControl";
            this.gPDSValuesHeaderTextLabelControl.Size = new System.Drawing.Size(309, 13);
            this.gPDSValuesHeaderTextLabelControl.TabIndex = 1;
            this.gPDSValuesHeaderTextLabelControl.Text = "{Cumulated|Periodic} {Hours|Men} for period [SelectedTimeunit]";
            // 
            // gPDSValuesTreeList
            // 
            this.gPDSValuesTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gPDSValuesTreeList.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
            this.gPDSValuesTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gPDSValuesTreeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.Transparent;
            this.gPDSValuesTreeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gPDSValuesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.gSeriesCol,
            this.gColorCol,
            this.gValueCol});
            this.gPDSValuesTreeList.Location = new System.Drawing.Point(0, 21);
            this.gPDSValuesTreeList.Name = "gPDSValuesTreeList";
            this.gPDSValuesTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gPDSValuesTreeList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gPDSValuesTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.gPDSValuesTreeList.OptionsView.ShowIndicator = false;
            this.gPDSValuesTreeList.Size = new System.Drawing.Size(229, 259);
            this.gPDSValuesTreeList.TabIndex = 0;
            this.gPDSValuesTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.gPDSValuesTreeList_CustomDrawNodeCell);
            // 
            // gSeriesCol
            // 
            this.gSeriesCol.Caption = "Series";
            this.gSeriesCol.FieldName = "Name";
            this.gSeriesCol.Name = "gSeriesCol";
            this.gSeriesCol.OptionsColumn.AllowEdit = false;
            this.gSeriesCol.OptionsColumn.AllowFocus = false;
            this.gSeriesCol.OptionsColumn.AllowMove = false;
            this.gSeriesCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.gSeriesCol.OptionsColumn.AllowSort = false;
            this.gSeriesCol.OptionsColumn.ReadOnly = true;
            this.gSeriesCol.OptionsColumn.ShowInCustomizationForm = false;
            this.gSeriesCol.Visible = true;
            this.gSeriesCol.VisibleIndex = 0;
            this.gSeriesCol.Width = 100;
            // 
            // gColorCol
            // 
            this.gColorCol.AllowIncrementalSearch = false;
            this.gColorCol.Caption = " ";
            this.gColorCol.FieldName = " ";
            this.gColorCol.MinWidth = 16;
            this.gColorCol.Name = "gColorCol";
            this.gColorCol.OptionsColumn.AllowEdit = false;
            this.gColorCol.OptionsColumn.AllowFocus = false;
            this.gColorCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.gColorCol.OptionsColumn.AllowSize = false;
            this.gColorCol.OptionsColumn.AllowSort = false;
            this.gColorCol.OptionsColumn.FixedWidth = true;
            this.gColorCol.OptionsColumn.ReadOnly = true;
            this.gColorCol.OptionsColumn.ShowInCustomizationForm = false;
            this.gColorCol.Visible = true;
            this.gColorCol.VisibleIndex = 1;
            this.gColorCol.Width = 10;
            // 
            // gValueCol
            // 
            this.gValueCol.Caption = "Value";
            this.gValueCol.FieldName = "Value";
            this.gValueCol.Name = "gValueCol";
            this.gValueCol.OptionsColumn.AllowEdit = false;
            this.gValueCol.OptionsColumn.AllowFocus = false;
            this.gValueCol.OptionsColumn.AllowMove = false;
            this.gValueCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.gValueCol.OptionsColumn.AllowSort = false;
            this.gValueCol.OptionsColumn.ReadOnly = true;
            this.gValueCol.Visible = true;
            this.gValueCol.VisibleIndex = 2;
            this.gValueCol.Width = 98;
            // 
            // gSetupXtraTabPage
            // 
            this.gSetupXtraTabPage.Controls.Add(this.gInitializeTreeList);
            this.gSetupXtraTabPage.Name = "gSetupXtraTabPage";
            this.gSetupXtraTabPage.Size = new System.Drawing.Size(229, 412);
            this.gSetupXtraTabPage.Text = "Visibility";
            // 
            // gInitializeTreeList
            // 
            this.gInitializeTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.gNameTreeListColumn,
            this.gColorCol});
            this.gInitializeTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gInitializeTreeList.Location = new System.Drawing.Point(0, 0);
            this.gInitializeTreeList.Name = "gInitializeTreeList";
            this.gInitializeTreeList.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.gInitializeTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.gInitializeTreeList.OptionsView.ShowCheckBoxes = true;
            this.gInitializeTreeList.OptionsView.ShowColumns = false;
            this.gInitializeTreeList.OptionsView.ShowIndicator = false;
            this.gInitializeTreeList.Size = new System.Drawing.Size(229, 412);
            this.gInitializeTreeList.TabIndex = 1;
            this.gInitializeTreeList.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.gInitializeTreeList_BeforeCheckNode);
            this.gInitializeTreeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.gInitializeTreeList_AfterCheckNode);
            this.gInitializeTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.gInitializeTreeList_CustomDrawNodeCell);
            // 
            // gNameTreeListColumn
            // 
            this.gNameTreeListColumn.Caption = "Name";
            this.gNameTreeListColumn.FieldName = "Name";
            this.gNameTreeListColumn.MinWidth = 31;
            this.gNameTreeListColumn.Name = "gNameTreeListColumn";
            this.gNameTreeListColumn.Visible = true;
            this.gNameTreeListColumn.VisibleIndex = 0;
            this.gNameTreeListColumn.Width = 224;
            // 
            // HistogramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HistogramControl";
            this.Size = new System.Drawing.Size(1341, 443);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gXtraTabControl)).EndInit();
            this.gXtraTabControl.ResumeLayout(false);
            this.gValuesXtraTabPage.ResumeLayout(false);
            this.gValuesXtraTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gPeriodicCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMoveTrackingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPDSValuesTreeList)).EndInit();
            this.gSetupXtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gInitializeTreeList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
