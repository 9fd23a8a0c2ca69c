/*
 * Runs a histogram tool as a WinForms control: a vertical split container holds a collection of
 * periodization-engine charts and a grid, and a toolbar of editors sets time resolution, value
 * unit, start/current/end dates, zoom, legend, auto-refresh, date-range mode and paging field.
 * Each toolbar handler checks HistogramReady, pushes the change to every chart in the collection,
 * then calls DoRefresh when AutoRefresh is on. DoRefresh runs CalculateHistogram, which may
 * rebuild the chart collection and then calls HistogramInit. HistogramInit builds the hist table,
 * picks the x-axis range for the current refresh type, and creates the series and the grid. The
 * CreateChartControls overload that takes arguments must run before InitControls, because
 * InitControls reads the stored main data set and workspace. The control also builds print-preview
 * reports from a chart and a grid, and derives auto-zoom ranges from percentages of cumulative
 * data.
 */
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
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using Garlevan.Project.Timephasing;
using Proteus.Data;
using Proteus.Reporting;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using Garlevan.Reporting.Designer;
using ActivityKey = Proteus.Data.ActivityKey;
using Axis2D = DevExpress.XtraCharts.Axis2D;
using CheckEdit = DevExpress.XtraEditors.CheckEdit;
using DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using PFP = BRAVEBEX.Proteus.Configuration.Data.PFP;
using RadioGroupItem = DevExpress.XtraEditors.Controls.RadioGroupItem;
using ValueUnit = BRAVEBEX.Proteus.Configuration.ValueUnit;

namespace Proteus.Tools
{
    /// <summary>
    /// Base for histogram tools. A derived control can override CreateGraphSeries,
    /// CreateChartControls, GetLayout, CreateReport and GetControlValues; in this class they are
    /// stubs that return false, null or only store their inputs.
    /// </summary>
    public class BaseHistogramUserControl : ProteusToolControl
    {
        #region Members
        /// <summary>
        /// Collapse threshold used in two units. AutoRefresh compares it with the chart panel
        /// height in pixels, and DoGridControl compares it with the stored grid split percent.
        /// Example: a stored split percent of 1 makes DoGridControl return without filling the
        /// grid.
        /// </summary>
        private const int MIN_SIZE_BEFORE_HIDDEN = 2;

        /// <summary>
        /// One chart control per page. Most handlers loop over Values and apply a change to every
        /// chart, but dates, zoom factor and ConstLineX are read back from
        /// ActivePeriodizationEngineChartControl.
        /// </summary>
        PeriodizationEngineChartControlCollection gPeriodizationEngineChartControlCollection = new PeriodizationEngineChartControlCollection();
        /// <summary>
        /// Set only by the CreateChartControls overload that takes arguments. InitControls,
        /// AddPagingField, GeneratePagingValues and Preview dereference it, so that call has to
        /// come first.
        /// </summary>
        protected MainDataSet gMainDataSet;
        /// <summary>
        /// Stored by CreateChartControls and passed back into it when the parameterless overload
        /// rebuilds the charts after a page change.
        /// </summary>
        protected bool gValidMinMaxDate;

        protected int? gAutoScaleStartPercent; // 0 - 100
        protected int? gAutoScaleEndPercent; // 0 - 100

        /// <summary>
        /// Range stored by CreateChartControls. Preview reuses it as the report's TimeRangeStart
        /// and TimeRangeEnd.
        /// </summary>
        protected DateTime gMinDateTime;
        protected DateTime gMaxDateTime;

        protected XtraTabControl cXtraTabControl;

        /// <summary>
        /// Reentrancy guard behind the HistogramReady property. Each editor handler returns at once
        /// when it is false, sets it false while it works and sets it true when done, so editor
        /// values changed during that work do not start nested handlers.
        /// </summary>
        bool gHistogramReady = false;
        /// <summary>
        /// Used as the split column in PeriodizationDataDictionary.Init and CreateHistTableSplit.
        /// It only changes the table layout when SplitData is true.
        /// </summary>
        string gSplitField = "";
        /// <summary>
        /// Read only by SetUpRefreshType, where true adds the WorkSchedule choice to the date-range
        /// combo.
        /// </summary>
        protected bool gWorkScheduleExists = false;
        /// <summary>
        /// DateTime.MaxValue and MinValue act as "unset" markers. DoAutoZoom and HistogramInit
        /// overwrite these fields only with values that are not markers, so the last valid
        /// auto-zoom range is kept when a new calculation finds no data.
        /// </summary>
        protected DateTime gAutoScaleDayStart = DateTime.MaxValue;
        protected DateTime gAutoScaleDayEnd = DateTime.MinValue;
        /// <summary>
        /// Set by SetWorkScheduleRange. When true, SetUpRefreshType starts in WorkSchedule mode.
        /// </summary>
        bool gApplyWorkSchedule = false;
        /// <summary>
        /// Only InitWorkSchedule sets this, so the clamped schedule dates are computed once and
        /// then reused by HistogramInit and DoHistogramRefreshTypeChange.
        /// </summary>
        bool gApplyWorkScheduleDone = false;
        /// <summary>
        /// Raw flag. The AutoRefresh getter returns false for it while the chart panel is
        /// collapsed.
        /// </summary>
        bool gAutoRefresh = false;
        private BaseTimeUnit gTimeUnit = null;
        /// <summary>
        /// -1 means "never set". While it is -1, cSplitContainerControl_SizeChanged does not force
        /// a split position, and DoGridControl does not skip the grid.
        /// </summary>
        private int gGridVerticalSplitPercent = -1;
        /// <summary>
        /// Only written to the debug output in cSplitContainerControl_SizeChanged.
        /// </summary>
        private int gSplitPercentHorizontal = -1;
        /// <summary>
        /// An empty string means no paging. The "&lt;blank&gt;" entry that InitControls puts first
        /// in the combo is stored as an empty string.
        /// </summary>
        string gPageField = "";
        /// <summary>
        /// Grows with each AddPagingField call. That method returns the list's Count, so the number
        /// it returns is cumulative across calls.
        /// </summary>
        protected PageDataDataList gPagingDataList = new PageDataDataList();

        /// <summary>
        /// Decides how HistogramInit picks the x range: work schedule, auto-zoom percentages, the
        /// whole engine span, or the chart's current range when Manual.
        /// </summary>
        protected HistogramRefreshType gHistogramRefreshType = HistogramRefreshType.EntireProject;
        /// <summary>
        /// Visibility rules for PFP series. They are passed to CalculateHistogram and
        /// CalcAutoScaleRange to decide which series count.
        /// </summary>
        protected PFPVisibilityItemCollection gPFPVisibilityItems = new PFPVisibilityItemCollection();

        /// <summary>
        /// Result of the last CalculateHistogram run from DoRefresh. If that call throws, the
        /// previous value is kept.
        /// </summary>
        protected bool gRefreshDone = false;
        /// <summary>
        /// Null means no cursor is saved. SetProgressCursor stores only the first cursor, so nested
        /// calls still restore the original one.
        /// </summary>
        private Cursor gDefaultCursor = null;
        /// <summary>
        /// The Left and Right dates are the schedule clamped to the engine's day span by
        /// InitWorkSchedule. Start and Finish are the raw values from SetWorkScheduleRange.
        /// </summary>
        DateTime gWorkScheduleDateLeft;
        DateTime gWorkScheduleDateRight;
        DateTime gWorkScheduleStart;
        DateTime gWorkScheduleFinish;
        /// <summary>
        /// Created in InitControls. InitWorkSchedule sets their Visible and AxisValue, so
        /// InitControls must run before any work-schedule path.
        /// </summary>
        ConstantLine gConstLineWschLeft;
        ConstantLine gConstLineWschRight;
        /// <summary>
        /// Starts as "N/A", which PageField can never return, so the first CalculateHistogram sees
        /// LastPageField != PageField and rebuilds the chart collection.
        /// </summary>
        private string gLastPageField = "N/A";
        private ValueUnit gValueUnit;

        bool gInitControlsDone = false;
        /// <summary>
        /// True only while cRefreshBarButtonItem_ItemClick runs DoRefreshClick. A derived control
        /// can read it to tell a button refresh from an auto refresh.
        /// </summary>
        protected bool gRefreshButtonPushed = false;
        /// <summary>
        /// Passed to CreateHistTableSplit and DoGridControl to drop lists that have no data.
        /// </summary>
        bool gExcludeEmptyLists = false;
        protected CalendarList gCalendars = new CalendarList();

        /// <summary>
        /// Layout XML captured the first time UpdateDefaultChartLayout runs. LoadDefaultChartLayout
        /// re-applies it.
        /// </summary>
        protected string gDefaultChartLayout;

        /// <summary>
        /// Supplies the HTML tooltips on grid column headers through
        /// gToolTipController_GetActiveObjectInfo.
        /// </summary>
        private ToolTipController gToolTipController = new ToolTipController();
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent runs first because every following line uses designer-created
        /// fields. Setting CreateChartCollection true makes the first CalculateHistogram build the
        /// chart collection.
        /// </summary>
        public BaseHistogramUserControl()
        {
            InitializeComponent();
            // Hooks the header painter that highlights the column containing the evaluated
            // time-now date.
            GridView.CustomDrawColumnHeader += GridView_CustomDrawColumnHeader;

            // The scroll toggle is always hidden, yet InitControls still wires its
            // EditValueChanged handler.
            gScrollBarEditItem.Visibility = BarItemVisibility.Never;
            // Re-applies the stored split percent whenever the container is resized.
            cSplitContainerControl.SizeChanged += new EventHandler(cSplitContainerControl_SizeChanged);
            gToolTipController.AllowHtmlText = true;
            // Tooltips stay up for 8000 ms and close on click.
            gToolTipController.AutoPopDelay = 8000;
            gToolTipController.CloseOnClick = DefaultBoolean.True;
            gToolTipController.Rounded = true;
            gToolTipController.GetActiveObjectInfo += gToolTipController_GetActiveObjectInfo;
            // Assigning the controller to the grid is what makes GetActiveObjectInfo fire for the
            // grid's columns.
            GridControl.ToolTipController = gToolTipController;

            CreateChartCollection = true;
        }

        /// <summary>
        /// The summary-column setting has a private setter, so this constructor is the only way to
        /// turn it on. It is then passed to every hist table and report build.
        /// </summary>
        public BaseHistogramUserControl(bool pAddGridControlSummaryColumn)
         : this()
        {
            AddGridControlSummaryColumn = pAddGridControlSummaryColumn;
        }

        /// <summary>
        /// Chooses the split-table path in CreateHistTable, DoGridControl and the report builders,
        /// instead of the rotated or plain table.
        /// </summary>
        public bool SplitData { get; protected set; }

        public string SplitField
        {
            get { return gSplitField; }
            set { gSplitField = value; }
        }

        public int PageIndex { get; protected set; }

        /// <summary>
        /// The getter maps null and "&lt;blank&gt;" to an empty string. On change, the setter
        /// stores "&lt;blank&gt;" as an empty string and clears HistogramInitDone on every chart,
        /// so the next CalculateHistogram runs periodization again. Example: switching from a field
        /// name to "&lt;blank&gt;" stores "" and resets all charts.
        /// </summary>
        public string PageField
        {
            get
            {
                if (gPageField != null && gPageField != "<blank>")
                    return gPageField;
                return "";
            }
            set
            {
                if (gPageField != value)
                {
                    if (value == "<blank>")
                        gPageField = "";
                    else
                        gPageField = value;

                    foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                        periodizationEngineChartControl.HistogramInitDone = false;
                }
            }
        }

        /// <summary>
        /// Compared with PageField in CalculateHistogram; a difference forces the chart collection
        /// to be rebuilt.
        /// </summary>
        protected string LastPageField
        {
            get { return gLastPageField; }
            set { gLastPageField = value; }
        }

        /// <summary>
        /// True asks the next uninitialised CalculateHistogram to rebuild the charts through
        /// CreateChartControls. The overload that takes arguments sets it back to false.
        /// </summary>
        protected bool CreateChartCollection { get; set; }

        /// <summary>
        /// Passes the filters to the active engine of each chart that has one and marks those
        /// charts uninitialised; charts without active data or an engine keep their state. A
        /// refresh runs at once only if the active chart needs init and AutoRefresh is on. Always
        /// returns 1.
        /// </summary>
        public override int ApplyFilter(ActiveFilterStringList pActiveFilterStrings)
        {
            base.ApplyFilter(pActiveFilterStrings);
            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                if ((pActiveFilterStrings != null) && (periodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData != null) &&
                    (periodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine != null))
                {
                    periodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.ActiveFilterStrings = pActiveFilterStrings;
                    periodizationEngineChartControl.HistogramInitDone = false;
                }

            // Makes the next calculation rebuild the chart collection too, even when the page
            // field is unchanged.
            CreateChartCollection = true;
            if (!PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.HistogramInitDone && AutoRefresh)
                DoRefresh();
            return 1;
        }

        protected bool ExcludeEmptyLists
        {
            get { return gExcludeEmptyLists; }
            set { gExcludeEmptyLists = value; }
        }

        /// <summary>
        /// Set only by CreateChartControls, from its pCalendars argument.
        /// </summary>
        public CalendarList Calendars
        {
            get { return gCalendars; }
            private set { gCalendars = value; }
        }

        public PeriodizationEngineChartControlCollection PeriodizationEngineChartControlCollection
        {
            get { return gPeriodizationEngineChartControlCollection; }
        }

        /// <summary>
        /// Returns null and writes a debug line when the chart is null or its diagram is not an
        /// XYDiagram. DoRefresh and CalculateHistogram both check for null before using the result.
        /// </summary>
        public XYDiagram GetXyDiagram(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
            if (pPeriodizationEngineChartControl != null && pPeriodizationEngineChartControl.Diagram != null && pPeriodizationEngineChartControl.Diagram is XYDiagram)
            {
                return pPeriodizationEngineChartControl.Diagram as XYDiagram;
            }

            Debug.WriteLine("GetXyDiagram Failed ");
            return null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// These accessors expose the designer-created bar items, repository editors and grid, so a
        /// derived control or its owner can fill and read them directly.
        /// </summary>
        public SplitContainerControl SplitContainerControl => cSplitContainerControl;

        public BarEditItem UnitBarEditItem => gUnitBarEditItem;

        public RepositoryItemComboBox UnitRepositoryItemComboBox => gUnitRepositoryItemComboBox;

        public RepositoryItemImageComboBox TimeResolutionRepositoryItemComboBox => gTimeResolutionRepositoryItemComboBox;

        public BarEditItem TimeResolutionBarEditItem => gTimeResolutionBarEditItem;

        public BarEditItem CurrDateTimeBarEditItem => gCurrDateTimeBarEditItem;

        public BarEditItem StartDateTimeBarEditItem => gStartDateTimeBarEditItem;

        public BarEditItem EndDateTimeBarEditItem => gEndDateTimeBarEditItem;

        public RepositoryItemDateEdit StartDateTimeRepositoryItemDateEdit => gStartDateTimeRepositoryItemDateEdit;

        public RepositoryItemDateEdit CurrDateTimeRepositoryItemDateEdit => gCurrDateTimeRepositoryItemDateEdit;

        public RepositoryItemDateEdit EndDateTimeRepositoryItemDateEdit => gEndDateTimeRepositoryItemDateEdit;

        public BarEditItem ZoomFactorBarEditItem => gZoomFactorBarEditItem;

        public RepositoryItemSpinEdit ZoomFactorRepositoryItemSpinEdit => gZoomFactorRepositoryItemSpinEdit;

        public RepositoryItemCheckEdit ScrollRepositoryItemCheckEdit => gScrollRepositoryItemCheckEdit;

        public BarEditItem LegendBarEditItem => gLegendBarEditItem;

        public RepositoryItemCheckEdit LegendRepositoryItemCheckEdit => gLegendRepositoryItemCheckEdit;

        public BarButtonItem RefreshBarButtonItem => cRefreshBarButtonItem;

        public BarEditItem LevelBarEditItem => cLevelBarEditItem;

        public RepositoryItemComboBox LevelRepositoryItemComboBox => cLevelRepositoryItemComboBox;

        public BarEditItem SpreadFieldBarEditItem => cSpreadFieldBarEditItem;

        public RepositoryItemComboBox SpreadFieldRepositoryItemComboBox => cSpreadFieldRepositoryItemComboBox;

        public BarEditItem SplitFieldBarEditItem => cSplitFieldBarEditItem;

        public RepositoryItemComboBox SplitFieldRepositoryItemComboBox => cSplitFieldRepositoryItemComboBox;

        public BarEditItem AutoRefreshBarEditItem => cAutoRefreshBarEditItem;

        public RepositoryItemCheckEdit AutoRefreshRepositoryItemCheckEdit => cAutoRefreshRepositoryItemCheckEdit;

        public BarButtonItem PreViewBarButtonItem => gPreViewBarButtonItem;

        public BarEditItem RefreshTypeBarEditItem => gRefreshTypeBarEditItem;

        public RepositoryItemImageComboBox RefreshTypeRepositoryItemImageComboBox => gRefreshTypeRepositoryItemImageComboBox;

        public BarEditItem PagingFieldBarEditItem => cPagingFieldBarEditItem;

        public RepositoryItemComboBox PagingFieldRepositoryItemComboBox => cPagingFieldRepositoryItemComboBox;

        public BarEditItem PageFieldHistBarEditItem => gPageFieldHistBarEditItem;

        public RepositoryItemLookUpEdit PagingFieldRepositoryLookUpEdit => cPagingFieldRepositoryLookUpEdit;

        public BarManager BarManager1 => gBarManager1;

        public GridControl GridControl => cGridControl;

        public DevExpress.XtraGrid.Views.Grid.GridView GridView => cGridView;

        /// <summary>
        /// Raised with the new bool boxed as the sender and null as the event args, not with this
        /// control as sender.
        /// </summary>
        public event EventHandler HistogramReadyChanged;
        
        /// <summary>
        /// The setter fires HistogramReadyChanged on every assignment, even when the value does not
        /// change, so each guarded edit raises it twice: false, then true.
        /// </summary>
        public bool HistogramReady
        {
            get { return gHistogramReady; }
            set
            {
                gHistogramReady = value;
                if (HistogramReadyChanged != null)
                    HistogramReadyChanged(value, null);
            }
        }

        public DateTime WorkScheduleDateLeft
        {
            get { return gWorkScheduleDateLeft; }
            set { gWorkScheduleDateLeft = value; }
        }

        public DateTime WorkScheduleDateRight
        {
            get { return gWorkScheduleDateRight; }
            set { gWorkScheduleDateRight = value; }
        }

        public DateTime WorkScheduleStart => gWorkScheduleStart;

        public DateTime WorkScheduleFinish => gWorkScheduleFinish;

        /// <summary>
        /// The getter returns false while Panel1 is less than MIN_SIZE_BEFORE_HIDDEN pixels high,
        /// whatever the stored flag says. Example: with the chart panel collapsed to 0 px, edits
        /// update settings but never call DoRefresh.
        /// </summary>
        public bool AutoRefresh
        {
            get
            {
                if (SplitContainerControl.Panel1.DisplayRectangle.Height < MIN_SIZE_BEFORE_HIDDEN)
                    return false;
                return gAutoRefresh;
            }
            set { gAutoRefresh = value; }
        }

        /// <summary>
        /// Uses a reference comparison, so only a different instance is pushed to the charts and
        /// marks them uninitialised. Assigning the same object again does nothing.
        /// </summary>
        public ValueUnit ValueUnit
        {
            get { return gValueUnit; }
            set
            {
                if (!ReferenceEquals(gValueUnit, value))
                {
                    gValueUnit = value;
                    RefreshValueUnit(true);
                }
            }
        }

        /// <summary>
        /// Does nothing while no unit is set. InitControls passes false to sync the charts without
        /// forcing periodization to run again.
        /// </summary>
        protected void RefreshValueUnit(bool pDoHistogramInit)
        {
            if (gValueUnit != null)
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.ValueUnit = gValueUnit;
                    if (pDoHistogramInit)
                        periodizationEngineChartControl.HistogramInitDone = false;
                }
        }

        /// <summary>
        /// The setter always pushes the unit to every chart, even when the same instance is
        /// assigned.
        /// </summary>
        protected BaseTimeUnit TimeUnit
        {
            get { return gTimeUnit; }
            set
            {
                gTimeUnit = value;
                RefreshTimeUnit();
            }
        }

        /// <summary>
        /// Each chart gets the unit's measure unit, date format and cut-off flag.
        /// </summary>
        protected void RefreshTimeUnit()
        {
            if (gTimeUnit != null)
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.SetTimeUnit(gTimeUnit.DateTimeMeasureUnit, gTimeUnit.DateTimeFormat, gTimeUnit.GetIsCutOff());
                }
        }

        /// <summary>
        /// Returns -1 until SetGraphGridVerticalSplitPercent has stored a value.
        /// </summary>
        public int GridHeightPercent => gGridVerticalSplitPercent;

        /// <summary>
        /// Passed to the grid view's Init in InitControls and CreateGridControl.
        /// </summary>
        public string LoginFullName { get; set; }

        public bool InitControlsDone
        {
            get { return gInitControlsDone; }
            protected set { gInitControlsDone = value; }
        }

        protected bool AddGridControlSummaryColumn { get; private set; }
        #endregion

        #region ChartLayout support
        /// <summary>
        /// Captures the current layout only while none is stored, so later calls keep the first
        /// one.
        /// </summary>
        protected void UpdateDefaultChartLayout()
        {
            if (string.IsNullOrEmpty(gDefaultChartLayout))
                gDefaultChartLayout = GetChartLayout();
        }

        /// <summary>
        /// After the XML is applied to the whole collection, CreateGraphSeries runs on each chart
        /// so that series are rebuilt on the loaded layout. Nothing happens when no default is
        /// stored.
        /// </summary>
        public void LoadDefaultChartLayout()
        {
            if (!string.IsNullOrEmpty(gDefaultChartLayout))
            {
                PeriodizationEngineChartControlCollection.LayoutXML = gDefaultChartLayout;
                PeriodizationEngineChartControlCollection.SetChartLayout();

                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                    CreateGraphSeries(periodizationEngineChartControl);
            }
        }

        /// <summary>
        /// Same as LoadDefaultChartLayout but with caller-supplied XML; a null or empty string is
        /// ignored.
        /// </summary>
        public void LoadChartLayout(string pLayoutXml)
        {
            if (!string.IsNullOrEmpty(pLayoutXml))
            {
                PeriodizationEngineChartControlCollection.LayoutXML = pLayoutXml;
                PeriodizationEngineChartControlCollection.SetChartLayout();

                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                    CreateGraphSeries(periodizationEngineChartControl);
            }
        }

        /// <summary>
        /// Returns the first configured unit whose MeasurementUnit matches and, when a format is
        /// given, whose DateFormat compares equal. Example: Week with an empty format returns the
        /// first Week entry; a format with no match falls back to the first configured unit. With
        /// no units configured, it builds a Day unit and logs it.
        /// </summary>
        protected BRAVEBEX.Proteus.Configuration.TimeUnit FindTimeUnit(DateTimeMeasureUnit pDateTimeMeasurementUnit, string pDateFormat)
        {
            BRAVEBEX.Proteus.Configuration.TimeUnit timeUnit = null;
            if (Workspace.TimeUnits.Count > 0)
            {
                foreach (BRAVEBEX.Proteus.Configuration.TimeUnit tu in Workspace.TimeUnits)
                {
                    bool lOK = false;
                    if (pDateTimeMeasurementUnit == tu.MeasurementUnit)
                    {
                        if (!String.IsNullOrEmpty(pDateFormat))
                            lOK = pDateFormat.CompareTo(tu.DateFormat) == 0;
                        else
                            lOK = true;
                    }

                    if (lOK)
                    {
                        timeUnit = tu;
                        break;
                    }
                }
                if (timeUnit == null)
                    timeUnit = Workspace.TimeUnits[0];
            }
            else
            {
                // Default used only when the workspace lists no time units.
                timeUnit = new BRAVEBEX.Proteus.Configuration.TimeUnit("Day", "yyyy-MM-dd", DateTimeMeasureUnit.Day, false);
                Log.AddLogMessage(GetLogSource(), LogInfoType.Info,
                                  "TimeUnits missing from configuration, Using Day as default timeunit");
            }

            return timeUnit;
        }
        #endregion
        
        /// <summary>
        /// Looks the column up by ColumnHandle in the bound DataTable and casts it to
        /// HistDataColumn. The hint is "Timerange: from - to" in short-date form. Example: a column
        /// covering several days shows two different dates, while a one-day column, or one with
        /// FromDate at MaxValue, shows its caption.
        /// </summary>
        private string GetColumnHintText(GridColumn pColumn)
        {
            if (pColumn.View.GridControl.DataSource != null)
            {
                HistDataColumn lHistDataColumn = (HistDataColumn)((DataTable)pColumn.View.GridControl.DataSource).Columns[pColumn.ColumnHandle];
                DateTime lFromDate = lHistDataColumn.FromDate;
                DateTime lToDate = lHistDataColumn.ToDate;
                // FromDate at MaxValue means the column has no time range, and equal short-date
                // strings mean a single day; both cases fall back to the caption.
                if (lFromDate != DateTime.MaxValue && lFromDate.ToString("d") != lToDate.ToString("d"))
                    return String.Format("Timerange: {0} - {1}", lFromDate.ToString("d"), lToDate.ToString("d"));
                else
                    return pColumn.Caption;
            }
            else
                return pColumn.Caption;
        }

        #region Events
        /// <summary>
        /// Handles only the grid. The finally block assigns e.Info on every exit path, so it stays
        /// null when the mouse is not over a column and no tooltip shows.
        /// </summary>
        private void gToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != GridControl)
                return;
            ToolTipControlInfo info = null;
            try
            {
                //Get the view at the current mouse position
                GridView view = GridControl.GetViewAt(e.ControlMousePosition) as GridView;
                if (view == null)
                    return;
                //Get the view's element information that resides at the current position
                GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                // Only column hits, such as headers, get a hint; cells and empty areas do not.
                if (hi.Column != null)
                {
                    //Initialize the ToolTipControlInfo object
                    info = new ToolTipControlInfo(hi.Column, GetColumnHintText(hi.Column));
                    return;
                }
            }
            finally
            {
                e.Info = info;
            }
            return;
        }

        /// <summary>
        /// Colours orange, in bold italic, the header and summary of the column whose
        /// FromDate..ToDate range contains the evaluated time-now date. The lookup is by FieldName;
        /// DataColumnCollection returns null for an unknown name, so columns not in the table are
        /// skipped.
        /// </summary>
        void GridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            {
                if (e.Column != null
                    && e.Column.View != null
                    && e.Column.View.GridControl != null
                    && e.Column.View.GridControl.DataSource != null)
                {
                    HistDataColumn lHistDataColumn = (HistDataColumn)((DataTable)e.Column.View.GridControl.DataSource).Columns[e.Column.FieldName];
                    if (lHistDataColumn != null)
                    {
                        if (lHistDataColumn.FromDate <= Workspace.TimeNowDateEvaluated && lHistDataColumn.ToDate >= Workspace.TimeNowDateEvaluated)
                        {
                            e.Column.AppearanceHeader.BackColor = Color.Orange;     // Header color
                            e.Appearance.BackColor = Color.Orange;                  // Summary color
                            e.Column.AppearanceHeader.BackColor = Color.Orange;
                            // A new Font is built from the current appearance font on every paint
                            // of the matching header.
                            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | FontStyle.Italic);
                            e.Column.AppearanceHeader.Font = e.Appearance.Font;
                        }
                    }
                }
            }
        }
        #endregion


        #region ToolBar
        /// <summary>
        /// Uses the VSplit cursor as a progress cursor. Only the first call saves the cursor to
        /// restore, so nested calls do not overwrite it.
        /// </summary>
        protected void SetProgressCursor()
        {
            if (gDefaultCursor == null)
                gDefaultCursor = Cursor.Current;
            Cursor.Current = Cursors.VSplit;
        }

        /// <summary>
        /// Restores the saved cursor and clears it; calling it again without a save does nothing.
        /// </summary>
        protected void RestoreProgressCursor()
        {
            if (gDefaultCursor != null)
            {
                Cursor.Current = gDefaultCursor;
                gDefaultCursor = null;
            }
        }

        /// <summary>
        /// Turns the toolbar on or off around long work. The time-resolution item stays disabled
        /// whenever the SYSTEM_HISTOGRAM_DISABLETIMEUNIT system expression converts to true; if it
        /// does not convert, false is assumed.
        /// </summary>
        protected void EnableOrDisableToolBarButtons(bool pEnable)
        {
            cLevelBarEditItem.Enabled = pEnable;
            cSpreadFieldBarEditItem.Enabled = pEnable;
            cSplitFieldBarEditItem.Enabled = pEnable;
            
            if (GeneralUtil.SafeConvertToBoolean(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_HISTOGRAM_DISABLETIMEUNIT"), false))
                gTimeResolutionBarEditItem.Enabled = false;
            else
                gTimeResolutionBarEditItem.Enabled = pEnable;
            gUnitBarEditItem.Enabled = pEnable;
            gStartDateTimeBarEditItem.Enabled = pEnable;
            gCurrDateTimeBarEditItem.Enabled = pEnable;
            gEndDateTimeBarEditItem.Enabled = pEnable;
            gZoomFactorBarEditItem.Enabled = pEnable;
            gScrollBarEditItem.Enabled = pEnable;
            gLegendBarEditItem.Enabled = pEnable;
            cRefreshBarButtonItem.Enabled = pEnable;
            gPreViewBarButtonItem.Enabled = pEnable;
            gProgressBarBarEditItem.Enabled = pEnable;
            cAutoRefreshBarEditItem.Enabled = pEnable;
        }

        /// <summary>
        /// Shows the small wait screen and disables the toolbar; RestoreWaitCursor is its pair.
        /// </summary>
        protected void SetWaitCursor()
        {
            frmMain.Current.ShowSmallWaitScreen("Creating Histogram");
            EnableOrDisableToolBarButtons(false);
        }

        protected void RestoreWaitCursor()
        {
            frmMain.Current.HideSmallWaitScreen();
            EnableOrDisableToolBarButtons(true);
        }

        /// <summary>
        /// The handler is detached while bounds and value are set and then reattached. Without
        /// this, setting the value from code would run the start-date handler, which would re-zoom
        /// every chart and might refresh. Every Set...Control method below follows the same
        /// pattern.
        /// </summary>
        protected void SetStartDateTimeControl(DateTime pDateTime, DateTime pMinDateTime, DateTime pMaxDateTime)
        {
            StartDateTimeRepositoryItemDateEdit.EditValueChanged -= gStartDateTimeRepositoryItemDateEdit_EditValueChanged;
            StartDateTimeRepositoryItemDateEdit.MinValue = pMinDateTime;
            StartDateTimeRepositoryItemDateEdit.MaxValue = pMaxDateTime;
            StartDateTimeBarEditItem.EditValue = pDateTime;
            StartDateTimeRepositoryItemDateEdit.EditValueChanged += gStartDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        /// <summary>
        /// Value-only overload; keeps the editor's current Min and Max.
        /// </summary>
        protected void SetStartDateTimeControl(DateTime pDateTime)
        {
            StartDateTimeRepositoryItemDateEdit.EditValueChanged -= gStartDateTimeRepositoryItemDateEdit_EditValueChanged;
            StartDateTimeBarEditItem.EditValue = pDateTime;
            StartDateTimeRepositoryItemDateEdit.EditValueChanged += gStartDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        /// <summary>
        /// The current date has an empty change handler, but the same detach pattern keeps it in
        /// line with the others.
        /// </summary>
        protected void SetCurrentDateTimeControl(DateTime pDateTime, DateTime pMinDateTime, DateTime pMaxDateTime)
        {
            CurrDateTimeRepositoryItemDateEdit.EditValueChanged -= gCurrDateTimeRepositoryItemDateEdit_EditValueChanged;
            CurrDateTimeRepositoryItemDateEdit.MinValue = pMinDateTime;
            CurrDateTimeRepositoryItemDateEdit.MaxValue = pMaxDateTime;
            CurrDateTimeBarEditItem.EditValue = pDateTime;
            CurrDateTimeRepositoryItemDateEdit.EditValueChanged += gCurrDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        protected void SetCurrentDateTimeControl(DateTime pDateTime)
        {
            CurrDateTimeRepositoryItemDateEdit.EditValueChanged -= gCurrDateTimeRepositoryItemDateEdit_EditValueChanged;
            CurrDateTimeBarEditItem.EditValue = pDateTime;
            CurrDateTimeRepositoryItemDateEdit.EditValueChanged += gCurrDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        /// <summary>
        /// Same detach pattern for the end date, with its own bounds.
        /// </summary>
        protected void SetEndDateTimeControl(DateTime pDateTime, DateTime pMinDateTime, DateTime pMaxDateTime)
        {
            EndDateTimeRepositoryItemDateEdit.EditValueChanged -= gEndDateTimeRepositoryItemDateEdit_EditValueChanged;
            EndDateTimeRepositoryItemDateEdit.MinValue = pMinDateTime;
            EndDateTimeRepositoryItemDateEdit.MaxValue = pMaxDateTime;
            EndDateTimeBarEditItem.EditValue = pDateTime;
            EndDateTimeRepositoryItemDateEdit.EditValueChanged += gEndDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        protected void SetEndDateTimeControl(DateTime pDateTime)
        {
            EndDateTimeRepositoryItemDateEdit.EditValueChanged -= gEndDateTimeRepositoryItemDateEdit_EditValueChanged;
            EndDateTimeBarEditItem.EditValue = pDateTime;
            EndDateTimeRepositoryItemDateEdit.EditValueChanged += gEndDateTimeRepositoryItemDateEdit_EditValueChanged;
        }

        /// <summary>
        /// Sets the spin editor without running the zoom handler, which would otherwise reset the
        /// refresh type to Manual.
        /// </summary>
        protected void SetZoomFactorControl(int pZoomFactor)
        {
            ZoomFactorRepositoryItemSpinEdit.EditValueChanged -= gZoomFactorRepositoryItemSpinEdit_EditValueChanged;
            ZoomFactorBarEditItem.EditValue = pZoomFactor;
            ZoomFactorRepositoryItemSpinEdit.EditValueChanged += gZoomFactorRepositoryItemSpinEdit_EditValueChanged;
        }

        /// <summary>
        /// The 4-argument TimeSpan here is one day, so the start editor cannot go past MaxDate
        /// minus a day and the end editor cannot go before MinDate plus a day. The current date is
        /// set to the evaluated time-now and copied into the collection's CurrSelectedDate. The
        /// zoom factor comes from the passed range, and the selected date is returned.
        /// </summary>
        protected DateTime InitDateTimes(PeriodizationEngineChartControl pPeriodizationEngineChartControl, DateTime pCurrMinDate, DateTime pCurrMaxDate)
        {
            SetStartDateTimeControl(pPeriodizationEngineChartControl.CurrMinDate, pPeriodizationEngineChartControl.MinDate, pPeriodizationEngineChartControl.MaxDate - new TimeSpan(1, 0, 0, 00));
            var lSelectedDate = Workspace.TimeNowDateEvaluated;
            PeriodizationEngineChartControlCollection.CurrSelectedDate = lSelectedDate;
            SetCurrentDateTimeControl(lSelectedDate, pPeriodizationEngineChartControl.MinDate, pPeriodizationEngineChartControl.MaxDate);
            SetEndDateTimeControl(pPeriodizationEngineChartControl.CurrMaxDate, pPeriodizationEngineChartControl.MinDate + new TimeSpan(1, 0, 0, 00), pPeriodizationEngineChartControl.MaxDate);
            
            var lZoomFactor = pPeriodizationEngineChartControl.CalcZoomFactor(pCurrMinDate, pCurrMaxDate);

            SetZoomFactorControl(lZoomFactor);
            return lSelectedDate;
        }

        /// <summary>
        /// Shows the unit without running gUnitBarEditItem_EditValueChanged, then assigns the
        /// ValueUnit property, which pushes the unit to the charts only if it is a different
        /// instance.
        /// </summary>
        protected void SetValueUnit(ValueUnit pValueUnit)
        {
            UnitBarEditItem.EditValueChanged -= gUnitBarEditItem_EditValueChanged;
            UnitBarEditItem.EditValue = pValueUnit;
            ValueUnit = pValueUnit;
            UnitBarEditItem.EditValueChanged += gUnitBarEditItem_EditValueChanged;
        }

        /// <summary>
        /// Does nothing when the system expression disables time units. HistogramReady is false
        /// while EditValue changes, so gTimeResolutionBarEditItem_EditValueChanged skips its work;
        /// the EditValue check is a reference comparison.
        /// </summary>
        protected void SetTimeResolution(BaseTimeUnit pBaseTimeUnit)
        {
            if (!GeneralUtil.SafeConvertToBoolean(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_HISTOGRAM_DISABLETIMEUNIT"), false))
            {
                HistogramReady = false;
                if (TimeResolutionBarEditItem.EditValue != pBaseTimeUnit)
                    TimeResolutionBarEditItem.EditValue = pBaseTimeUnit;
                TimeUnit = pBaseTimeUnit;

                HistogramReady = true;
            }
        }

        protected void PagingFieldBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Stores the check state as the raw AutoRefresh flag; no refresh is started here.
        /// </summary>
        private void AutoRefreshRepositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;

            HistogramReady = false;
            if (sender is CheckEdit)
            {
                CheckEdit lCheckEdit = (CheckEdit)sender;
                AutoRefresh = lCheckEdit.Checked;
            }
            HistogramReady = true;
        }

        /// <summary>
        /// Copies the chart's new x range, cast to DateTime, to every chart's current range and to
        /// the start and end editors without running their handlers.
        /// </summary>
        private void gHistogramChartControl_Scroll(object sender, ChartScrollEventArgs e)
        {
            DateTime lNewXRangeMinValue = (DateTime)e.NewXRange.MinValue;
            DateTime lNewXRangeMaxValue = (DateTime)e.NewXRange.MaxValue;

            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
            {
                periodizationEngineChartControl.CurrMinDate = lNewXRangeMinValue;
                periodizationEngineChartControl.CurrMaxDate = lNewXRangeMaxValue;
            }
            SetStartDateTimeControl(lNewXRangeMinValue);
            SetEndDateTimeControl(lNewXRangeMaxValue);
        }

        /// <summary>
        /// Shows or hides the legend on every chart to match the check box.
        /// </summary>
        private void gLegendRepositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;
            
            HistogramReady = false;
            if (sender is CheckEdit)
            {
                CheckEdit lCheckEdit = (CheckEdit)sender;

                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                    periodizationEngineChartControl.Legend.Visibility = lCheckEdit.Checked ? DefaultBoolean.True : DefaultBoolean.False;
            }
            HistogramReady = true;
        }

        /// <summary>
        /// One check box turns both X and Y axis scrolling on or off for every chart.
        /// </summary>
        private void gScrollRepositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;

            HistogramReady = false;
            if (sender is CheckEdit)
            {
                CheckEdit lCheckEdit = (CheckEdit)sender;

                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.GetXyDiagram().EnableAxisXScrolling = lCheckEdit.Checked;
                    periodizationEngineChartControl.GetXyDiagram().EnableAxisYScrolling = lCheckEdit.Checked;
                }
            }
            HistogramReady = true;
        }

        /// <summary>
        /// Sets the integer zoom on every chart and zooms it, then reads the start and end editors
        /// back from the active chart. The refresh type is forced to Manual so that HistogramInit
        /// keeps this zoomed range instead of recomputing it.
        /// </summary>
        private void gZoomFactorRepositoryItemSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;

            HistogramReady = false;
            SpinEdit lSpinEdit = (SpinEdit)sender;
            decimal lValue = lSpinEdit.Value;

            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
            {
                periodizationEngineChartControl.ZoomFactor = (int)lValue;
                periodizationEngineChartControl.DoZoom((double)lValue, true);
            }

            SetStartDateTimeControl(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.CurrMinDate);
            SetEndDateTimeControl(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.CurrMaxDate);
            SetRefreshType(HistogramRefreshType.Manual);

            if (AutoRefresh)
                DoRefresh();
            HistogramReady = true;
        }

        /// <summary>
        /// Applies the new end to each chart. The zoom editor is set once per chart, so it ends up
        /// showing the last chart's factor. A current date after the new end, or a missing one, is
        /// pulled back to the end. Manual mode keeps the range on refresh.
        /// </summary>
        private void gEndDateTimeRepositoryItemDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;

            HistogramReady = false;
            DateEdit lDateEdit = (DateEdit)sender;
            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
            {
                periodizationEngineChartControl.ApplyMaxRangeToAxisXUponZooming((DateTime)lDateEdit.EditValue);
                SetZoomFactorControl(periodizationEngineChartControl.ZoomFactor);
            }

            if (CurrDateTimeBarEditItem.EditValue != null)
            {
                if ((DateTime)CurrDateTimeBarEditItem.EditValue > (DateTime)lDateEdit.EditValue)
                    SetCurrentDateTimeControl((DateTime)lDateEdit.EditValue);
            }
            else
                SetCurrentDateTimeControl((DateTime)lDateEdit.EditValue);
            
            SetRefreshType(HistogramRefreshType.Manual);
            if (AutoRefresh)
                DoRefresh();
            HistogramReady = true;
        }

        private void gCurrDateTimeRepositoryItemDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Changing the Current date should not affect the scroll bar position or zoomfactor
        }

        /// <summary>
        /// Ignores non-date values such as a cleared editor. Each chart applies the new start, the
        /// zoom editor shows the active chart's factor, and a current date before the start, or a
        /// missing one, is moved up to it.
        /// </summary>
        private void gStartDateTimeRepositoryItemDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!HistogramReady)
                return;

            HistogramReady = false;
            DateEdit lDateEdit = (DateEdit)sender;
            if (lDateEdit.EditValue is DateTime)
            {
                Debug.WriteLine(String.Format("gStartDateTimeRepositoryItemDateEdit_EditValueChanged {0}, {1}", sender, PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl));
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.ApplyMinRangeToAxisXUponZooming((DateTime)lDateEdit.EditValue);
                }
                SetZoomFactorControl(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ZoomFactor);

                if (CurrDateTimeBarEditItem.EditValue != null)
                {
                    if ((DateTime) CurrDateTimeBarEditItem.EditValue < (DateTime) lDateEdit.EditValue)
                        SetCurrentDateTimeControl((DateTime) lDateEdit.EditValue);
                }
                else
                    SetCurrentDateTimeControl((DateTime) lDateEdit.EditValue);

                SetRefreshType(HistogramRefreshType.Manual);
                if (AutoRefresh)
                    DoRefresh();
            }
            HistogramReady = true;
        }

        /// <summary>
        /// Each chart gets the new unit before the guard is dropped. Assigning TimeUnit then pushes
        /// the same unit again through RefreshTimeUnit. The EditValue is cast straight to
        /// BaseTimeUnit.
        /// </summary>
        private void gTimeResolutionBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BarEditItem && HistogramReady)
            {
                BaseTimeUnit lBaseTimeUnit = (BaseTimeUnit)((BarEditItem)sender).EditValue;
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.SetTimeUnit(lBaseTimeUnit.DateTimeMeasureUnit, lBaseTimeUnit.DateTimeFormat, lBaseTimeUnit.GetIsCutOff());
                }

                HistogramReady = false;
                TimeUnit = lBaseTimeUnit;

                if (AutoRefresh)
                    DoRefresh();
                HistogramReady = true;
            }
        }

        /// <summary>
        /// Any exception from the cast or from DoRefresh is caught and logged at Info level.
        /// HistogramReady is set true again in both cases.
        /// </summary>
        private void gUnitBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BarEditItem && HistogramReady)
            {
                HistogramReady = false;
                try
                {
                    ValueUnit = (ValueUnit)((BarEditItem)sender).EditValue;
                    if (AutoRefresh)
                    {
                        DoRefresh();
                    }
                }
                catch
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "Attempt to set invalid TimeUnit...");
                }
                HistogramReady = true;
            }
        }


        /// <summary>
        /// Value unit choice, in order: the current ValueUnit, the first configured unit flagged
        /// IsDefault, the first configured unit, or a new Hours unit. Example: configured [Hours,
        /// Days(default)] with no current unit gives Days. Time unit choice, in order: the current
        /// TimeUnit, the active chart's FindDefaultTimeUnit, its first unit, or a Day unit. The
        /// combos are refilled each call.
        /// </summary>
        protected void SetStartUpUnitAndTimeResolution(BRAVEBEX.Proteus.Configuration.Workspace pWorkspace, RepositoryItemComboBox pUnitRepositoryItemComboBox, RepositoryItemComboBox pTimeResolutionRepositoryItemComboBox)
        {
            if (pWorkspace != null && pWorkspace.ValueUnits.Count > 0)
            {
                pUnitRepositoryItemComboBox.Items.Clear();

                ValueUnit lValueUnit = null;
                if (ValueUnit != null)
                    lValueUnit = ValueUnit;

                foreach (ValueUnit tu in pWorkspace.ValueUnits)
                {
                    if (pUnitRepositoryItemComboBox != null)
                        pUnitRepositoryItemComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(tu.Caption, tu, -1));
                    // A unit that is already set takes priority over any IsDefault flag in the
                    // configuration.
                    if (lValueUnit == null && Convert.ToBoolean(tu.IsDefault))
                        lValueUnit = tu;
                }
                if (lValueUnit == null)
                    lValueUnit = pWorkspace.ValueUnits[0]; // Pick the first one

                ValueUnit = lValueUnit;
            }
            else
            {
                ValueUnit = new ValueUnit("Hours", true, false);
                Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "ValueUnits missing from configuration, Using Hours as default valueunit");
            }

            //Get default timeunit
            BaseTimeUnit lDefaultBaseTimeUnit = null;

            if (TimeUnit != null)
                lDefaultBaseTimeUnit = TimeUnit;

            // The time-unit list comes from the active chart, not from the workspace, so it needs
            // a chart with at least one unit.
            if (PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl != null && 
                PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.Count > 0)
            {
                if (pTimeResolutionRepositoryItemComboBox != null)
                    pTimeResolutionRepositoryItemComboBox.Items.Clear();
                foreach (BaseTimeUnit baseTimeUnit in PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.Data)
                {
                    if (pTimeResolutionRepositoryItemComboBox != null)
                    pTimeResolutionRepositoryItemComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(baseTimeUnit.Caption, baseTimeUnit, -1));

                }
                if (lDefaultBaseTimeUnit == null)
                    lDefaultBaseTimeUnit = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.FindDefaultTimeUnit();

                if (lDefaultBaseTimeUnit == null)
                    lDefaultBaseTimeUnit = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits[0]; // Pick the first one
                SetTimeResolution(lDefaultBaseTimeUnit);
            }
            else
            {   // Set some default value
                // Fallback Day unit applied when no active chart or no chart time units exist.
                SetTimeResolution(new BaseTimeUnit() {Caption = "Day", DateTimeFormat = "yyyy-MM-dd", DateTimeMeasureUnit = DateTimeMeasureUnit.Day});
                Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "TimeUnits missing from configuration, Using Day as default timeunit");
            }
        }

        #region Refresh
        /// <summary>
        /// Shows the refresh type without running DoHistogramRefreshTypeChange, which would move
        /// the date range and might refresh.
        /// </summary>
        void SetRefreshType(HistogramRefreshType pRefreshType)
        {
            RefreshTypeBarEditItem.EditValueChanged -= RefreshTypeBarEditItem_EditValueChanged;
            gHistogramRefreshType = pRefreshType;
            RefreshTypeBarEditItem.EditValue = gHistogramRefreshType;
            RefreshTypeBarEditItem.EditValueChanged += RefreshTypeBarEditItem_EditValueChanged;
        }

        /// <summary>
        /// AutoZoom is offered when any dataset has AutoScaleLeft or AutoScaleRight at 0 or above.
        /// A value that fails Convert.ToInt16 counts as -1. Example: left 10 with a right value
        /// that does not convert still enables AutoZoom. Choices are appended in the order Manual,
        /// AutoZoom, WorkSchedule, EntireProject. The start choice is WorkSchedule if requested,
        /// else AutoZoom if offered, else EntireProject.
        /// </summary>
        void SetUpRefreshType()
        {
            bool lUseAutoScale = false;
            HistogramRefreshType lHistogramRefreshType = HistogramRefreshType.EntireProject;

            foreach (BRAVEBEX.Proteus.Configuration.Data.ProteusDataSet pdsTable in Workspace.DataSets)
            {
                int lAutoScaleLeft = 0;
                try
                {
                    lAutoScaleLeft = Convert.ToInt16(pdsTable.AutoScaleLeft);
                }
                catch (Exception)
                {
                    lAutoScaleLeft = -1;
                }
                int lAutoScaleRight = 0;
                try
                {
                    lAutoScaleRight = Convert.ToInt16(pdsTable.AutoScaleRight);
                }
                catch (Exception)
                {
                    lAutoScaleRight = -1;
                }
                if (lAutoScaleLeft >= 0 || lAutoScaleRight >= 0)
                {
                    lUseAutoScale = true;
                    break;
                }
            }
            RefreshTypeRepositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Manual", HistogramRefreshType.Manual));
            if (lUseAutoScale)
                RefreshTypeRepositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("AutoZoom", HistogramRefreshType.AutoZoom));
            if (gWorkScheduleExists)
                RefreshTypeRepositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("WorkSchedule", HistogramRefreshType.WorkSchedule));
            RefreshTypeRepositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("EntireProject", HistogramRefreshType.EntireProject));


            if (gApplyWorkSchedule)
                lHistogramRefreshType = HistogramRefreshType.WorkSchedule;
            else
            {
                if (lUseAutoScale)
                {
                    lHistogramRefreshType = HistogramRefreshType.AutoZoom;
                }
                else
                    lHistogramRefreshType = HistogramRefreshType.EntireProject;
            }
            
            SetRefreshType(lHistogramRefreshType);
        }

        /// <summary>
        /// The first three calls run on every call and sync units to the charts and combos. The
        /// rest runs only while InitControlsDone is false and a Workspace exists: it reads PDS
        /// table 0 from gMainDataSet, fills the paging combo, wires toolbar handlers and builds the
        /// work-schedule lines.
        /// </summary>
        public virtual void InitControls()
        {
            RefreshValueUnit(false);
            RefreshTimeUnit();
            SetStartUpUnitAndTimeResolution(Workspace, UnitRepositoryItemComboBox, TimeResolutionRepositoryItemComboBox);
            if (InitControlsDone)
                return; 
            if (Workspace == null)
                return;

            cGridView.Init(Workspace, LoginFullName);

            AutoRefresh = Workspace.HistogramAutoRefresh;
            // The stored flag and the check box are both set from the workspace. The check box
            // handler does not run a refresh.
            AutoRefreshBarEditItem.EditValue = Workspace.HistogramAutoRefresh;

            SetUpRefreshType();

            UnitBarEditItem.EditValue = ValueUnit;
            
            BRAVEBEX.Proteus.Data.Data.PDSTable lPDSTable = gMainDataSet.PDSTableList.GetPDSTable(0);
            // The paging combo lists the fields of the first PDS table in the main data set, with
            // "<blank>" inserted first to mean no paging.
            Proteus.Util.GeneralUtil.FillComboWithFieldsForLevelN(lPDSTable.Index, gMainDataSet.PDSTableList, "", PagingFieldRepositoryItemComboBox);

            PagingFieldRepositoryItemComboBox.Items.Insert(0, "<blank>");


            // When time units are disabled, the resolution editor is made read-only and its change
            // handler is never attached.
            if (GeneralUtil.SafeConvertToBoolean(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_HISTOGRAM_DISABLETIMEUNIT"), false))
            {
                TimeResolutionBarEditItem.Enabled = false;
                TimeResolutionRepositoryItemComboBox.ReadOnly = true;
            }
            else
                TimeResolutionBarEditItem.EditValueChanged += gTimeResolutionBarEditItem_EditValueChanged;
            UnitBarEditItem.EditValueChanged += gUnitBarEditItem_EditValueChanged;
            RefreshBarButtonItem.ItemClick += cRefreshBarButtonItem_ItemClick;
            RefreshTypeBarEditItem.EditValueChanged += RefreshTypeBarEditItem_EditValueChanged;

            // Semi-transparent green (alpha 200) dash-dot lines kept out of the legend. They stay
            // hidden until InitWorkSchedule decides whether each schedule edge lies inside the
            // engine's span.
            gConstLineWschLeft = new ConstantLine("WSch Start", WorkScheduleDateLeft);
            gConstLineWschLeft.ShowInLegend = false;
            gConstLineWschLeft.Color = Color.FromArgb(200, Color.Green);
            gConstLineWschLeft.LineStyle.DashStyle = DashStyle.DashDot;
            gConstLineWschLeft.Visible = false;
        
            gConstLineWschRight = new ConstantLine("WSch End", WorkScheduleDateRight);
            gConstLineWschRight.ShowInLegend = false;
            gConstLineWschRight.Color = Color.FromArgb(200, Color.Green);
            gConstLineWschRight.LineStyle.DashStyle = DashStyle.DashDot;
            gConstLineWschRight.Visible = false;

            // Zoom is an integer percentage-style factor from 100 to 5000 in steps of 20.
            ZoomFactorRepositoryItemSpinEdit.MinValue = 100;
            ZoomFactorRepositoryItemSpinEdit.MaxValue = 5000;
            ZoomFactorRepositoryItemSpinEdit.IsFloatValue = false;
            ZoomFactorRepositoryItemSpinEdit.Increment = 20;

            // Events --
            StartDateTimeRepositoryItemDateEdit.EditValueChanged += gStartDateTimeRepositoryItemDateEdit_EditValueChanged;
            CurrDateTimeRepositoryItemDateEdit.EditValueChanged += gCurrDateTimeRepositoryItemDateEdit_EditValueChanged;
            EndDateTimeRepositoryItemDateEdit.EditValueChanged += gEndDateTimeRepositoryItemDateEdit_EditValueChanged;
            ZoomFactorRepositoryItemSpinEdit.EditValueChanged += gZoomFactorRepositoryItemSpinEdit_EditValueChanged;
            ScrollRepositoryItemCheckEdit.EditValueChanged += gScrollRepositoryItemCheckEdit_EditValueChanged;
            LegendRepositoryItemCheckEdit.EditValueChanged += gLegendRepositoryItemCheckEdit_EditValueChanged;
            AutoRefreshRepositoryItemCheckEdit.EditValueChanged += AutoRefreshRepositoryItemCheckEdit_EditValueChanged;
            // Every chart gets the scroll handler, and its legend visibility is taken from the
            // Legend item's EditValue, which the designer sets to false.
            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
            {
                periodizationEngineChartControl.Scroll += gHistogramChartControl_Scroll;
                periodizationEngineChartControl.Legend.Visibility = (bool)gLegendBarEditItem.EditValue ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Serialises the active chart with SaveToStream, rewinds the memory stream and reads it
        /// back as text. Returns an empty string when there is no active chart or when saving
        /// fails; failures are logged.
        /// </summary>
        public string GetChartLayout()
        {
            string lXmlStream = "";
            if (PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl != null)
            {
                var lStream = new System.IO.MemoryStream();

                try
                {
                    PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.SaveToStream(lStream);
                    lStream.Seek(0, System.IO.SeekOrigin.Begin);

                    System.IO.StreamReader reader = new System.IO.StreamReader(lStream);
                    string text = reader.ReadToEnd();
                    lStream.Close();
                    lXmlStream = text;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogInfoType.Info, "Error in GetChartLayout.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
                    lXmlStream = "";
                }
            }
            return lXmlStream;
        }

        /// <summary>
        /// Opens the chart wizard on the active chart. On OK, that chart's layout is read back and
        /// loaded into the whole collection, so every page gets the design. Returns true whenever
        /// an active chart existed, whether or not the dialog was accepted.
        /// </summary>
        public bool RunChartDesigner()
        {
            bool lExecute = false;
            if (PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl != null)
            {
                var wizard = new ChartWizard(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl);
                var res = wizard.ShowDialog();
                if (res == DialogResult.OK)
                {
                    LoadChartLayout(GetChartLayout());
                }
                lExecute = true;
            }
            return lExecute;
        }

        /// <summary>
        /// Only inputs that are not MaxValue or MinValue markers replace the stored auto-zoom
        /// range, so an empty result keeps the previous range. The zoom editor ends up showing the
        /// last chart's factor, and the current date and the collection's selection move to the
        /// range end.
        /// </summary>
        protected void DoAutoZoom(DateTime pMinDate, DateTime pMaxDate)
        {
            if (pMinDate != DateTime.MaxValue)
                gAutoScaleDayStart = pMinDate;
            if (pMaxDate != DateTime.MinValue)
                gAutoScaleDayEnd = pMaxDate;

            SetStartDateTimeControl(gAutoScaleDayStart);
            SetEndDateTimeControl(gAutoScaleDayEnd);

            foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
            {
                periodizationEngineChartControl.ApplyMinMaxRangeToAxisXUponZooming(gAutoScaleDayStart, gAutoScaleDayEnd, false);
                SetZoomFactorControl(periodizationEngineChartControl.ZoomFactor);
            }
            SetCurrentDateTimeControl(gAutoScaleDayEnd);
            PeriodizationEngineChartControlCollection.CurrSelectedDate = gAutoScaleDayEnd;
        }

        /// <summary>
        /// Applies the chosen date-range mode. AutoZoom uses CalcAutoScaleRange, and only when the
        /// active engine exists. EntireProject uses the engine's Day_First..Day_Last. WorkSchedule
        /// uses the clamped schedule dates. Manual keeps the range and only resets
        /// CurrSelectedDate. Every mode except Manual refreshes when AutoRefresh is on.
        /// </summary>
        public void DoHistogramRefreshTypeChange(int pHistogramRefreshType)
        {
            if (pHistogramRefreshType == (int)HistogramRefreshType.AutoZoom)
            {
                if (this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine != null)
                {
                    gHistogramRefreshType = HistogramRefreshType.AutoZoom;
                    DateTime[] lSavedAutoScaleRange = CalcAutoScaleRange(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl, gPFPVisibilityItems);
                    DateTime lMinDate = lSavedAutoScaleRange[0];
                    DateTime lMaxDate = lSavedAutoScaleRange[1];

                    DoAutoZoom(lMinDate, lMaxDate);
                    
                    if (AutoRefresh)
                        DoRefresh();
                }
            }
            else if (pHistogramRefreshType == (int) HistogramRefreshType.EntireProject)
            {
                gHistogramRefreshType = HistogramRefreshType.EntireProject;
                DateTime lMinDate = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First;
                DateTime lMaxDate = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last;
  
                SetStartDateTimeControl(lMinDate);
                SetEndDateTimeControl(lMaxDate);
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.ApplyMinMaxRangeToAxisXUponZooming(lMinDate, lMaxDate, false);
                    SetZoomFactorControl(periodizationEngineChartControl.ZoomFactor);
                }

                PeriodizationEngineChartControlCollection.CurrSelectedDate = lMaxDate;
                SetCurrentDateTimeControl(lMaxDate);
                
                if (AutoRefresh)
                    DoRefresh();
            }
            else if (pHistogramRefreshType == (int) HistogramRefreshType.WorkSchedule)
            {
                gHistogramRefreshType = HistogramRefreshType.WorkSchedule;

                if (!gApplyWorkScheduleDone)
                    InitWorkSchedule();

                DateTime currentDate;
                if (CurrDateTimeBarEditItem.EditValue != null)
                {
                    currentDate = (DateTime)CurrDateTimeBarEditItem.EditValue;
                    // Example: a current date before the schedule's left edge, or after its right
                    // edge, is replaced by the right edge.
                    if (currentDate < gWorkScheduleDateLeft || currentDate > gWorkScheduleDateRight)
                        currentDate = gWorkScheduleDateRight;
                }
                else
                    currentDate = gWorkScheduleDateRight;

                
                SetStartDateTimeControl(WorkScheduleDateLeft);
                SetCurrentDateTimeControl(currentDate);
                SetEndDateTimeControl(WorkScheduleDateRight);
                
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                    periodizationEngineChartControl.ApplyMinMaxRangeToAxisXUponZooming(gWorkScheduleDateLeft, gWorkScheduleDateRight, false);
                SetZoomFactorControl(this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ZoomFactor);

                // The selection always moves to the schedule's right edge, whatever current date
                // was shown above.
                PeriodizationEngineChartControlCollection.CurrSelectedDate = WorkScheduleDateRight;

                SetCurrentDateTimeControl(WorkScheduleDateRight);

                if (AutoRefresh)
                    DoRefresh();
            }
            else
            {
                gHistogramRefreshType = HistogramRefreshType.Manual;
                // The engine's first day is used only when the current-date editor is empty.
                DateTime lCurrentDate = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First;
                if (gCurrDateTimeBarEditItem.EditValue != null)
                {
                    lCurrentDate = (DateTime)gCurrDateTimeBarEditItem.EditValue;
                }
                PeriodizationEngineChartControlCollection.CurrSelectedDate = lCurrentDate;
            }
        }

        /// <summary>
        /// Has no HistogramReady guard; SetRefreshType detaches it when the value is set from code.
        /// EditValue is unboxed straight to the enum.
        /// </summary>
        private void RefreshTypeBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            HistogramRefreshType lHistogramRefreshType = (HistogramRefreshType)((BarEditItem)sender).EditValue;
            DoHistogramRefreshTypeChange((int)lHistogramRefreshType);
        }

        /// <summary>
        /// Delegates to the active chart and returns its result.
        /// </summary>
        public virtual bool UpDatePDSValues(DateTime pDateTime)
        {
            return this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.UpDatePDSValues(pDateTime);
        }

        /// <summary>
        /// Unbinds the grid so it no longer holds the old hist table while a new one is built.
        /// </summary>
        protected void ZeroDataStores(GridControl pGridControl)
        {
            if (pGridControl != null)
                pGridControl.DataSource = null;
        }

        /// <summary>
        /// Unbinds the grid, then initialises the chart's data dictionary with SplitField, the
        /// evaluated time-now and the chart's ValidMinMaxDate. Its result decides whether
        /// HistogramInit goes on.
        /// </summary>
        public virtual bool InitPeriodizationEngine(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
            bool lInitPDSOK = false;

            ZeroDataStores(GridControl);

            lInitPDSOK = pPeriodizationEngineChartControl.PeriodizationDataDictionary.Init(SplitField, Workspace.TimeNowDateEvaluated, pPeriodizationEngineChartControl.ValidMinMaxDate);
            return lInitPDSOK;
        }

        /// <summary>
        /// Clamps the raw schedule to the active engine's Day_First..Day_Last. A marker line is
        /// shown only on a side where the schedule lies inside the span. Example: a schedule start
        /// before Day_First gives a left edge of Day_First and a hidden left line. Needs the lines
        /// created in InitControls.
        /// </summary>
        private void InitWorkSchedule()
        {
                if (gWorkScheduleStart < this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First)
                {
                    WorkScheduleDateLeft = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First;
                    gConstLineWschLeft.Visible = false;
                }
                else
                {
                    WorkScheduleDateLeft = gWorkScheduleStart;
                    gConstLineWschLeft.Visible = true;
                }

                if (gWorkScheduleFinish > this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last)
                {
                    WorkScheduleDateRight = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last;
                    gConstLineWschRight.Visible = false;
                }
                else
                {
                    WorkScheduleDateRight = gWorkScheduleFinish;
                    gConstLineWschRight.Visible = true;
                }
                // Both lines are moved to the clamped dates even when they stay hidden.
                gConstLineWschLeft.AxisValue = WorkScheduleDateLeft;
                gConstLineWschRight.AxisValue = WorkScheduleDateRight;

                gApplyWorkScheduleDone = true;
        }

        /// <summary>
        /// Refreshes the selected element list without the grid flag. A plain histogram builds a
        /// rotated table filtered by the visibility rules; split mode builds a split table by
        /// SplitField using the summary column flag.
        /// </summary>
        protected void CreateHistTable(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItems, bool pAddSummaryColumn)
        {
            pPeriodizationEngineChartControl.UpDateSelectedHistDataElementList(false);
            if (!SplitData)
            {
                pPeriodizationEngineChartControl.CreateRotatedHistTable(ValueUnit, pPFPVisibilityItems);
            }
            else
                pPeriodizationEngineChartControl.CreateHistTableSplit(true, SplitField, ValueUnit, ExcludeEmptyLists, pAddSummaryColumn);
        }

        /// <summary>
        /// pDoPeriodization is true only on a chart's first init; later calls reuse the engine and
        /// only rebuild the tables. When periodization fails, nothing is changed. Otherwise the
        /// table is built, an x range is chosen by refresh type, editors and the chart are set to
        /// it, axis labels, series and grid are rebuilt, and the chart is zoomed to its current
        /// range.
        /// </summary>
        protected void HistogramInit(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItems, bool pDoPeriodization)
        {
            ZeroDataStores(GridControl);
            bool lPDSInitOK = true;
            if (pDoPeriodization)
                lPDSInitOK = InitPeriodizationEngine(pPeriodizationEngineChartControl);
            if (lPDSInitOK) //Update only if periodization has initialized ok, when no data is available, we do not want to update anything.
            {
                CreateHistTable(pPeriodizationEngineChartControl, pPFPVisibilityItems, AddGridControlSummaryColumn);

                //-- Handle x axis range refresh --
                DateTime lMinDate = DateTime.MaxValue;
                DateTime lMaxDate = DateTime.MinValue;

                // The clamped schedule is computed only once and then reused as the range.
                if (gHistogramRefreshType == HistogramRefreshType.WorkSchedule)
                {
                    if (!gApplyWorkScheduleDone)
                        InitWorkSchedule();

                    lMinDate = WorkScheduleDateLeft;
                    lMaxDate = WorkScheduleDateRight;
                }
                else
                    if (gHistogramRefreshType == HistogramRefreshType.AutoZoom)
                    {
                        // The chart's own range is updated from the computed values. The stored
                        // auto-zoom range changes only for values that are not markers, so a later
                        // DoAutoZoom can fall back on it.
                        DateTime[] lDefaultAutoScaleRange = CalcAutoScaleRange(pPeriodizationEngineChartControl, gPFPVisibilityItems);
                        lMinDate = lDefaultAutoScaleRange[0];
                        lMaxDate = lDefaultAutoScaleRange[1];

                        if (lMinDate != gAutoScaleDayStart || lMaxDate != gAutoScaleDayEnd)
                        {
                            if (lMinDate != DateTime.MaxValue)
                                gAutoScaleDayStart = lMinDate;
                            if (lMaxDate != DateTime.MinValue)
                                gAutoScaleDayEnd = lMaxDate;
                        }
                    }
                    else if (gHistogramRefreshType == HistogramRefreshType.EntireProject)
                    {
                        lMinDate = pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First;
                        lMaxDate = pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last;
                    }
                    else
                    {
                        // Manual mode keeps whatever range the user last zoomed or scrolled to.
                        lMinDate = pPeriodizationEngineChartControl.CurrMinDate;
                        lMaxDate = pPeriodizationEngineChartControl.CurrMaxDate;
                    }

                // The marker line is placed at the active chart's MaxDate, even when a different
                // chart is being initialised.
                if (pPeriodizationEngineChartControl.ConstLineX != null)
                    pPeriodizationEngineChartControl.ConstLineX.AxisValue = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.MaxDate;

                // When either end is still a marker, for example AutoZoom with no visible data,
                // the chart keeps its current range and the editors are not reset.
                if (lMinDate != DateTime.MaxValue && lMaxDate != DateTime.MinValue)
                {
                    pPeriodizationEngineChartControl.SetCurrMinMaxDate(lMinDate, lMaxDate);

                    InitDateTimes(pPeriodizationEngineChartControl, lMinDate, lMaxDate);

                }

                if (pPeriodizationEngineChartControl.XYDiagram != null)
                    pPeriodizationEngineChartControl.ApplyAxisXCustomLabels(pPeriodizationEngineChartControl.XYDiagram.AxisX);

                CreateSeriesAndDoGridControl(pPeriodizationEngineChartControl);

                // Final zoom uses the chart's current range, which the step above may have just
                // replaced.
                pPeriodizationEngineChartControl.ApplyMinMaxRangeToAxisXUponZooming(pPeriodizationEngineChartControl.CurrMinDate, pPeriodizationEngineChartControl.CurrMaxDate, false);
            }
        }

        /// <summary>
        /// Fills a grid view from a chart's hist table. It is skipped when a stored split percent
        /// is below MIN_SIZE_BEFORE_HIDDEN, or when the user declines the prompt for 2000 or more
        /// time units. The split or plain path follows the SplitData property, and columns get the
        /// N0 format with centred and right alignment and automatic widths.
        /// </summary>
        protected void DoGridControl(GridView pGridView, PeriodizationEngineChartControl pPeriodizationEngineChartControl, ValueUnit pValueUnit, bool pSplitData, bool pExcludeEmptyLists, bool pExcludeNonVisibleSeries)
        {
            if (gGridVerticalSplitPercent != -1 && gGridVerticalSplitPercent < MIN_SIZE_BEFORE_HIDDEN)
                return;

            List<TimeData> lTimeData = pPeriodizationEngineChartControl.GetTimeData();

            bool lContinue = true;
            // Example: a daily resolution over several years gives thousands of time columns and
            // triggers this Yes/No prompt.
            if (lTimeData.Count >= 2000)
                lContinue = XtraMessageBox.Show($"There exists {lTimeData.Count} timeunits. Do you wish to continue?", "Too many timeunits/columns", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            if (!lContinue)
                return;

            var lDebugStopWatch = new Stopwatch();
            lDebugStopWatch.Start();

            pPeriodizationEngineChartControl.UpDateSelectedHistDataElementList(true);

            bool lHistogramCreated = true;
            if (!SplitData)
                pPeriodizationEngineChartControl.CreateHistTable(pExcludeEmptyLists, AddGridControlSummaryColumn, pExcludeNonVisibleSeries);
            else
                pPeriodizationEngineChartControl.CreateHistTableSplit(true, SplitField, pValueUnit, pExcludeEmptyLists, AddGridControlSummaryColumn);

            pGridView.Columns.Clear();
            // Columns are cleared before binding, so columns from the previous table do not stay.
            pGridView.GridControl.DataSource = pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.HistTable;
            // When binding creates no columns but the table has some, they are generated
            // explicitly.
            if (pGridView.Columns.Count == 0 && pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.HistTable != null && pPeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.HistTable.Columns.Count > 0) pGridView.PopulateColumns();

            // The current min and max dates are passed so that column properties follow the
            // visible range.
            Proteus.Util.PDSGridUtil.SetGridColumnProperties(pGridView, pPeriodizationEngineChartControl.CurrMinDate, pPeriodizationEngineChartControl.CurrMaxDate, HorzAlignment.Center, HorzAlignment.Far, "N0", true);


	            // Turning auto width off lets GridUtil size each column to its content instead of
	            // fitting them to the view.
	            pGridView.OptionsView.ColumnAutoWidth = false;

                GridUtil.SetColumnAutoWidth(pGridView);

                pGridView.RefreshData();
            lDebugStopWatch.Stop();
        }

        /// <summary>
        /// Rebuilds the series, then fills the main grid with this control's unit, split and
        /// empty-list settings, keeping series that are not visible.
        /// </summary>
        protected void CreateSeriesAndDoGridControl(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
                CreateGraphSeries(pPeriodizationEngineChartControl);
                DoGridControl(GridView, pPeriodizationEngineChartControl, ValueUnit, SplitData, ExcludeEmptyLists, false);
        }

        /// <summary>
        /// Builds a separate grid for reports. It is parented to the invisible cHiddenPanelControl
        /// after any earlier report grid is removed. DoGridControl then fills it from the given
        /// chart with the caller's unit and flags.
        /// </summary>
        public virtual GridControl CreateGridControl(PeriodizationEngineChartControl pPeriodizationEngineChartControl, string pLoginFullName, BRAVEBEX.Proteus.Configuration.ValueUnit pValueUnit, bool pSplitData, bool pExcludeEmptyLists)
        {
            var lReportGridControl = new GridControl();
            QSMenuGridView lReportGridView = new QSMenuGridView();
            
            cHiddenPanelControl.Controls.Clear();
            lReportGridView.Init(Workspace, pLoginFullName);

            lReportGridControl.Dock = DockStyle.Fill;
            lReportGridControl.Location = new Point(2, 2);
            lReportGridControl.MainView = lReportGridView;
            lReportGridControl.Name = "cGridControl_Report";
            lReportGridControl.ViewCollection.AddRange(new BaseView[] { lReportGridView });

            lReportGridView.Appearance.Row.TextOptions.HAlignment = HorzAlignment.Center;
            lReportGridView.GridControl = lReportGridControl;
            lReportGridView.Name = "cGridView_Report";
            lReportGridView.OptionsView.ShowGroupPanel = false;

            cHiddenPanelControl.Controls.Add(lReportGridControl);

            DoGridControl(lReportGridView, pPeriodizationEngineChartControl, pValueUnit, pSplitData, pExcludeEmptyLists, false);
            return lReportGridControl;
        }

        /// <summary>
        /// Base version builds nothing and returns false; LoadChartLayout and HistogramInit call it
        /// for each chart.
        /// </summary>
        public virtual bool CreateGraphSeries(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
            {
                return false;
            }

        /// <summary>
        /// Base version only stores its inputs for later rebuilds and clears CreateChartCollection;
        /// it creates no charts and returns true.
        /// </summary>
        protected virtual bool CreateChartControls(bool pValidMinMaxDate, MainDataSet pMainDataSet, BRAVEBEX.Proteus.Configuration.Workspace pWorkspace, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime)
            {
            gValidMinMaxDate = pValidMinMaxDate;
            gMainDataSet = pMainDataSet;

            this.Workspace = pWorkspace;
            ActiveFilterStrings.Set(pActiveFilterStrings);

            Calendars = pCalendars;
            gMinDateTime = pMinDateTime;
            gMaxDateTime = pMaxDateTime;

            CreateChartCollection = false;
            return true;
        }

        /// <summary>
        /// Saves the active chart's current range before the rebuild, because CreateChartControls
        /// may replace the charts. A MaxValue start means there was no chart, and nothing is
        /// restored. The stored TimeUnit is applied again to the new charts.
        /// </summary>
        protected bool CreateChartControls()
        {
            DateTime lMinDate = DateTime.MaxValue;
            DateTime lMaxDate = DateTime.MinValue;
            if (this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl != null)
            {
                lMinDate = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.CurrMinDate;
                lMaxDate = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.CurrMaxDate;
            }

            bool lResult = CreateChartControls(this.gValidMinMaxDate, gMainDataSet, this.Workspace, this.ActiveFilterStrings, this.Calendars, gMinDateTime, gMaxDateTime);
            if (lMinDate != DateTime.MaxValue)
            {
                // Preserve the min,max date after the paging tabs has been changed
                foreach (PeriodizationEngineChartControl periodizationEngineChartControl in PeriodizationEngineChartControlCollection.Values)
                {
                    periodizationEngineChartControl.CurrMinDate = lMinDate;
                    periodizationEngineChartControl.CurrMaxDate = lMaxDate;
                }
            }

            if (TimeUnit != null)
                SetTimeResolution(TimeUnit);
            return lResult;
        }

        /// <summary>
        /// The chart's CalculatingHistogram flag blocks reentry. On first init, the collection is
        /// rebuilt when requested or when the page field changed, and the method switches to the
        /// new active chart; otherwise the layout is only re-applied. Afterwards PDS values are
        /// updated for the selected date and the axis measure unit is set. Returns true only when
        /// the chart has an XY diagram.
        /// </summary>
        public virtual bool CalculateHistogram(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItems)
        {
            if (pPeriodizationEngineChartControl.CalculatingHistogram)
                return false; // Cannot recursively enter this function again

            bool lResult = false;
            pPeriodizationEngineChartControl.CalculatingHistogram = true;
            try
            {
            if (!pPeriodizationEngineChartControl.HistogramInitDone)
            {
                // Example: PageField "Region" against LastPageField "N/A" forces a rebuild even
                // when CreateChartCollection is false.
                CreateChartCollection = CreateChartCollection || LastPageField != PageField;
                if (CreateChartCollection)
                {
                    if (!CreateChartControls())
                    {
                        pPeriodizationEngineChartControl.CalculatingHistogram = false;
                        return false;
                    }
                    else
                    {
                        pPeriodizationEngineChartControl = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl;
                    }
                }
                else
                {
                    PeriodizationEngineChartControlCollection.SetChartLayout();
                }

                HistogramInit(pPeriodizationEngineChartControl, pPFPVisibilityItems, true);
                pPeriodizationEngineChartControl.HistogramInitDone = true;
            }
            else
                HistogramInit(pPeriodizationEngineChartControl, pPFPVisibilityItems, false);
            }
            finally
            {
            pPeriodizationEngineChartControl.CalculatingHistogram = false;
            }

            DateTime lCurrSelectedDate = PeriodizationEngineChartControlCollection.CurrSelectedDate;
            // MinValue means no date was ever selected, so the evaluated time-now is used.
            if (lCurrSelectedDate == DateTime.MinValue)
                lCurrSelectedDate = Workspace.TimeNowDateEvaluated;
            UpDatePDSValues(lCurrSelectedDate);

            XYDiagram lXyDiagram = GetXyDiagram(pPeriodizationEngineChartControl);
            if (lXyDiagram != null)
            {
                try
                {
                    lXyDiagram.AxisX.DateTimeScaleOptions.MeasureUnit = pPeriodizationEngineChartControl.DateTimeMeasurementUnit;
                    lXyDiagram.AxisX.DateTimeScaleOptions.GridAlignment = pPeriodizationEngineChartControl.DateTimeGridAlignment;
                }
                catch (Exception ex)
                {
                    // If the chart's measure unit cannot be applied, the axis and the chart fall
                    // back to Day with the "yyyy-MM-dd" format, and the fallback is logged.
                    lXyDiagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
                    pPeriodizationEngineChartControl.SetTimeUnit(DateTimeMeasureUnit.Day, "yyyy-MM-dd", false);
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "Setting DateTimeMeasureUnit failed : " + this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.DateTimeMeasurementUnit + " Using : " + lXyDiagram.AxisX.DateTimeMeasureUnit + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }

                lResult = true;
            }

            return lResult;
        }

        /// <summary>
        /// X scrolling is turned off for the calculation and its previous setting restored
        /// afterwards. Exceptions are logged, not rethrown, and the finally block always hides the
        /// wait screen.
        /// </summary>
        public virtual void DoRefresh()
        {
            frmMain.Current.ShowSmallWaitScreen("Calculating Histogram");
            try
            {
                try
                {
                    bool lEnableAxisXScrolling = false;
                    var lDiagram = GetXyDiagram(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl);
                    if (lDiagram != null)
                    {
                        lEnableAxisXScrolling = lDiagram.EnableAxisXScrolling;
                        lDiagram.EnableAxisXScrolling = false;
                    }
                    gRefreshDone = CalculateHistogram(PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl, gPFPVisibilityItems);
                    if (lDiagram != null)
                        lDiagram.EnableAxisXScrolling = lEnableAxisXScrolling;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage("", LogInfoType.Info, "Error in BaseHistogramUserControl.DoRefresh(): " + GeneralUtil.GetCustomExceptionMessage(ex), ex);
                }
            }
            finally
            {
                frmMain.Current.HideSmallWaitScreen();
            }
        }

        /// <summary>
        /// Drops the guard around the refresh, so editor values changed during it do not start
        /// their handlers.
        /// </summary>
        public void DoRefreshClick()
        {
            HistogramReady = false;
            DoRefresh();
            HistogramReady = true;
        }

        public void cRefreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gRefreshButtonPushed = true;
                DoRefreshClick();
                gRefreshButtonPushed = false;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "Refresh failed", ex);
            }
        }
        #endregion

        /// <summary>
        /// Stores the raw range and whether WorkSchedule becomes the start mode; InitWorkSchedule
        /// clamps it later.
        /// </summary>
        public void SetWorkScheduleRange(DateTime pLeftDate, DateTime pRightDate, bool pApplyRange)
        {
            gApplyWorkSchedule = pApplyRange;
            gWorkScheduleStart = pLeftDate;
            gWorkScheduleFinish = pRightDate;
        }


        /// <summary>
        /// For month cut-off, cut-off and week units only, each item's date is replaced in place by
        /// the axis date of the matching period from GetChanged. Items with no match keep their
        /// date.
        /// </summary>
        protected void AdjustForCutOff(PeriodizationEngineChartControl pPeriodizationEngineChartControl, TimephasedDataCollection pTimephasedDataCollection, DateTime pFromDate, DateTime pToDate)
        {
            if (pPeriodizationEngineChartControl.TimeUnit is MonthDayCutOffTimeUnit || pPeriodizationEngineChartControl.TimeUnit is CutOffTimeUnit ||
                pPeriodizationEngineChartControl.TimeUnit is WeekTimeUnit)
            {
                var lChanged = pPeriodizationEngineChartControl.TimeUnit.GetChanged(pFromDate, pToDate);
                foreach (TimephasedDataItem timephasedDataItem in pTimephasedDataCollection)
                {
                    var lTimeData = lChanged.FindByAxisDate(timephasedDataItem.Date);
                    if (lTimeData != null)
                    {
                        timephasedDataItem.Date = lTimeData.AxisDate;
                    }
                }
            }

        }

        /// <summary>
        /// Fetches data for the activity's GroupKey entry with the chart's time unit. It keeps
        /// items within pFromDate..pToDate inclusive, plus the item dated at the period start that
        /// GetFirstDayInPeriod returns for pFromDate. Example: with a monthly unit and a mid-month
        /// start, the period-start item is kept though it lies before pFromDate. Failures are
        /// logged and the result may be empty.
        /// </summary>
        protected virtual TimephasedDataCollection GetData(PeriodizationEngineChartControl pPeriodizationEngineChartControl, int pIndex, ActivityKey pAvtivityKey, string pSplitValue, DateTime pFromDate, DateTime pToDate, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            var lTimephasedDataCollection = new TimephasedDataCollection();
            try
            {
                var lTempTimephasedDataCollection = pPeriodizationEngineChartControl.PeriodizationDataDictionary[pAvtivityKey.GroupKey].PeriodizationEngine.GetData(pIndex, pAvtivityKey, pSplitValue, pDivideByHoursPerDay, pAccumulated, pPeriodizationEngineChartControl.TimeUnit);

                DateTime lPeriodStart = pPeriodizationEngineChartControl.TimeUnit.GetFirstDayInPeriod(pFromDate);
                foreach (TimephasedDataItem timephasedDataItem in lTempTimephasedDataCollection)
                    if ((timephasedDataItem.Date >= pFromDate && timephasedDataItem.Date <= pToDate) || timephasedDataItem.Date == lPeriodStart)
                        lTimephasedDataCollection.Add(timephasedDataItem);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Info, "Unable to get timephase data for split diagram", ex);
            }

            // Cut-off adjustment runs even when the fetch failed, on whatever was collected.
            AdjustForCutOff(pPeriodizationEngineChartControl, lTimephasedDataCollection, pFromDate, pToDate);
            return lTimephasedDataCollection;
        }

        /// <summary>
        /// Unlike the activity overload, it has no try/catch and no cut-off adjustment. Items are
        /// kept by the same inclusive range plus period-start rule.
        /// </summary>
        protected virtual TimephasedDataCollection GetData(PeriodizationEngineChartControl pPeriodizationEngineChartControl, string pGroupName, int pDataIndex, int pIndex, DateTime pFromDate, DateTime pToDate, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            TimephasedDataCollection lTempTimephasedDataCollection = pPeriodizationEngineChartControl.PeriodizationDataDictionary.GetData(pGroupName, pDataIndex, pIndex, pDivideByHoursPerDay, pAccumulated, pPeriodizationEngineChartControl.TimeUnit);

            TimephasedDataCollection lTimephasedDataCollection = new TimephasedDataCollection();

            // The period start comes from this control's TimeUnit when set, otherwise from the
            // chart's TimeUnit, while the data itself is fetched with the chart's TimeUnit.
            DateTime lPeriodStart = (TimeUnit ?? pPeriodizationEngineChartControl.TimeUnit).GetFirstDayInPeriod(pFromDate);

            foreach (TimephasedDataItem timephasedDataItem in lTempTimephasedDataCollection)
                if ((timephasedDataItem.Date >= pFromDate && timephasedDataItem.Date <= pToDate) || timephasedDataItem.Date == lPeriodStart)
                    lTimephasedDataCollection.Add(timephasedDataItem);

            return lTimephasedDataCollection;
        }

        /// <summary>
        /// Reads the live splitter position as a percent through GeneralUtil. Preview divides it by
        /// 100 for the report.
        /// </summary>
        protected int GetGraphGridVerticalSplitPercent()
        {
            int lSplitPercentVertical = Proteus.Util.GeneralUtil.GetSplitPercentVertical(cSplitContainerControl);
            System.Diagnostics.Debug.WriteLine(String.Format("------>GetGraphGridVerticalSplitPercent() {0}, {1}, {2} ",
                cSplitContainerControl.Height, cSplitContainerControl.SplitterPosition, lSplitPercentVertical));
            return lSplitPercentVertical;
        }

        /// <summary>
        /// Stores the percent and applies it. cSplitContainerControl_SizeChanged re-applies it on
        /// each resize, and DoGridControl uses it to decide whether the grid is collapsed.
        /// </summary>
        protected void SetGraphGridVerticalSplitPercent(int pGridVerticalSplitPercent)
        {
            gGridVerticalSplitPercent = pGridVerticalSplitPercent;
            System.Diagnostics.Debug.WriteLine(String.Format("------>SetGraphGridVerticalSplitPercent() {0}, {1}, gGridVerticalSplitPercent = {2} ",
                    cSplitContainerControl.Height, cSplitContainerControl.SplitterPosition, gGridVerticalSplitPercent));
            Proteus.Util.GeneralUtil.SetSplitPercentVertical(cSplitContainerControl, gGridVerticalSplitPercent);
        }

        /// <summary>
        /// Keeps the split at the stored percent while the control is resized; with -1 the designer
        /// or user position stays.
        /// </summary>
        void cSplitContainerControl_SizeChanged(object sender, EventArgs e)
        {
            if (!(gGridVerticalSplitPercent == -1))
                Proteus.Util.GeneralUtil.SetSplitPercentVertical(cSplitContainerControl, gGridVerticalSplitPercent);
            
            System.Diagnostics.Debug.WriteLine(String.Format("------>cSplitContainerControl_SizeChanged() {0}, {1} gGridVerticalSplitPercent = {2}, gSplitPercentHorizontal = {3} ",
                cSplitContainerControl.Height, cSplitContainerControl.SplitterPosition, gGridVerticalSplitPercent, gSplitPercentHorizontal));
        }

        /// <summary>
        /// For every PFP that is visible in every PDS table, it fetches cumulative data over the
        /// chart's MinDate..MaxDate and widens the range with that table's start and end percents.
        /// Returns {min, max}; when nothing is visible or there is no data, they stay MaxValue and
        /// MinValue, which callers treat as unset.
        /// </summary>
        public virtual DateTime[] CalcAutoScaleRange(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItemCollection)
        {
            var lAutoScaleMinDate = DateTime.MaxValue;
            var lAutoScaleMaxDate = DateTime.MinValue;

            // Computed once and passed to every IsVisible call.
            var lProcessEntityID = pPFPVisibilityItemCollection.ContainsEntityID();

            //--- Go through all displayed pfps and look for the start and end of the auto scale range
            for (int pdsTableIndex = 0; pdsTableIndex < pPeriodizationEngineChartControl.PeriodizationDataDictionary.PDSTableList.Count; pdsTableIndex++)
            {
                PDSTable lPDSTable = pPeriodizationEngineChartControl.PeriodizationDataDictionary.PDSTableList.GetPDSTable(pdsTableIndex);
                {

                    for (int yAxisIndex = 0; yAxisIndex < lPDSTable.PFPList.Count; yAxisIndex++)
                    {
                        PFP lPFP = lPDSTable.PFPList[yAxisIndex];
                        if (lPFP != null)
                        {
                            var lVisible = pPFPVisibilityItemCollection.IsVisible(lPDSTable.Index, lPFP.Index, lPFP.EntityID, lProcessEntityID);
                            if (lVisible)
                            {
                                var lDataIndex = lPFP.Index;
                                {
                                    var lTimephasedDataCollection = GetData(pPeriodizationEngineChartControl, "", lPDSTable.Index, lDataIndex, pPeriodizationEngineChartControl.MinDate, pPeriodizationEngineChartControl.MaxDate, false, true);

                                    FindStartEnd(lTimephasedDataCollection, lPDSTable.AutoScaleStartPercent, lPDSTable.AutoScaleEndPercent, ref lAutoScaleMinDate, ref lAutoScaleMaxDate);
                                }
                            }
                        }
                    }
                }
            }
            return new[] {lAutoScaleMinDate, lAutoScaleMaxDate};
        }

        /// <summary>
        /// Treats the last sorted value as the cumulative total. The start is the first date whose
        /// absolute value passes total × start% by more than 0.001. The end scans back from the
        /// second-to-last item to index 1 for a value below total × (100 − end%), then takes the
        /// following item's date. Example: total 1000 with 5%/5% and values 20, 60, 900, 960, 1000
        /// gives start at 60 and end at 960.
        /// </summary>
        protected static void FindStartEnd(TimephasedDataCollection pTimephasedDataCollection, double pStartPercent, double pEndPercent, ref DateTime pStart, ref DateTime pEnd)
        {
            if (pTimephasedDataCollection.Count > 0)
            {
                var pTimephasedDataCollectionSorted = pTimephasedDataCollection.GetSortedTimephasedDataCollection();
                double? lTotalValue = pTimephasedDataCollectionSorted.Last().Value;

                for (int i = 0; i < pTimephasedDataCollectionSorted.Count - 1; i++)

                {
                    var lTimephasedDataItem = pTimephasedDataCollectionSorted[i];
                    if (lTimephasedDataItem.Value.HasValue && lTotalValue.HasValue && Math.Abs(lTimephasedDataItem.Value.Value) - Math.Abs(lTotalValue.Value * pStartPercent / 100.0) > 0.001)
                    {
                        // The ref dates only widen, so calls for several PFPs merge into one
                        // covering range.
                        if (pStart > lTimephasedDataItem.Date)
                            pStart = lTimephasedDataItem.Date;
                        break;
                    }
                }

                for (int i = pTimephasedDataCollectionSorted.Count - 2; i > 0; i--)
                {
                    var lTimephasedDataItem = pTimephasedDataCollectionSorted[i];
                    if (lTimephasedDataItem.Value.HasValue && lTotalValue.HasValue && Math.Abs(lTimephasedDataItem.Value.Value) - Math.Abs(lTotalValue.Value * (100.0 - pEndPercent) / 100.0) < 0.001)
                    {
                        var lNextTimephasedDataItem = pTimephasedDataCollectionSorted[i + 1];
                        // Takes the date after the last item below the threshold, so that crossing
                        // point is included in the range.
                        if (pEnd < lNextTimephasedDataItem.Date)
                            pEnd = lNextTimephasedDataItem.Date;
                        break;
                    }
                }
            }
        }
        #region DisableRestoreSplitContainers

        /// <summary>
        /// Base returns false, which makes GeneratePagingValues(int, bool) report success without
        /// adding any page values.
        /// </summary>
        protected virtual bool GetControlValues()
        {
            return false;
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        #region Paging support
        /// <summary>
        /// Filters table pIndex by its parent filter from the active filters and adds its distinct
        /// values for pField to the shared paging list. Returns the list's total count, which
        /// builds up over calls, or 0 when no table has that index. Failures are logged but the
        /// count is still returned.
        /// </summary>
        public int AddPagingField(int pIndex, string pField)
        {
            var lPDSTable = gMainDataSet.PDSTableList.GetPDSTableByIndex(pIndex);
            if (lPDSTable != null)
            {
                string lParentFilter = "";
                try
                {
                    lParentFilter = ActiveFilterStrings.GetParentFilter(gMainDataSet.PDSTableList, lPDSTable);
                    var lDataView = lPDSTable.GetFilteredDataView(lParentFilter);
                    gPagingDataList.Add(pIndex, lDataView, pField, GetLogSource());
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "Add PagingField failed : " + lParentFilter + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
                return gPagingDataList.Count;
                    
            }
            return 0;
        }

        /// <summary>
        /// Returns true without work when GetControlValues is false. Otherwise it adds page values.
        /// Example: with pShowDialog, 0 values returns false, 200 or more returns true only if the
        /// user confirms, and anything else returns true. Without the dialog it returns true even
        /// for 0.
        /// </summary>
        protected bool GeneratePagingValues(int pIndex, bool pShowDialog)
        {
            bool lGenerateOK = true;
            if (GetControlValues())
            {
                bool lContinue = true;
                lGenerateOK = false;

                int lPageValuesCount = AddPagingField(pIndex, PageField);

                if (pShowDialog)
                {
                    if (lPageValuesCount >= 200)
                    {
 
                        if (frmMain.MessageBox("There exist " + lPageValuesCount + " different paging values. Do you wish to continue?", "To many paging values", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            lGenerateOK = true;
                    }
                    else
                    {
                        if (lPageValuesCount == 0)
                        {
                        }
                        else
                            lGenerateOK = true;
                    }
                }
                else
                {
                    lGenerateOK = true;
                }
            }
            return lGenerateOK;
        }

        /// <summary>
        /// Builds a new list with the caller's filters instead of the shared one. Returns null when
        /// no table has that index, and an empty list when adding fails.
        /// </summary>
        protected PageDataDataList GeneratePagingValues(int pIndex, string pPageField, ActiveFilterStringList pActiveFilterStringList)
        {
            var lPageDataDataList = new PageDataDataList();
            var lPDSTable = gMainDataSet.PDSTableList.GetPDSTableByIndex(pIndex);
            if (lPDSTable != null)
            {
                string lParentFilter = "";
                try
                {
                    lParentFilter = pActiveFilterStringList.GetParentFilter(gMainDataSet.PDSTableList, lPDSTable);
                    var lDataView = lPDSTable.GetFilteredDataView(lParentFilter);
                    lPageDataDataList.Add(pIndex, lDataView, pPageField, GetLogSource());
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "Add PagingField failed : " + lParentFilter + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
                return lPageDataDataList;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Builds a report from a chart and its table. When the chart is included, the report's
        /// first x constant line takes the chart's ConstLineX value and is hidden, so ConstLineX
        /// must not be null. Each row gets colours with alpha 90 and alpha 32 from Color or
        /// ColorString, and a format string from its PFP. Documents are created at the end.
        /// </summary>
        public static HistogramXtraReport CreateReport(ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PeriodizationEngineChartControl pPeriodizationEngineChartControl, GridControl pGridControl, bool pIncludeChart, bool pIncludeGrid, float pGraphGridVerticalSplitPercent, string pTitle, string pFilter, bool pAddGridControlSummaryColumn, string pSplitField, bool pSplitData, string pLogSource)
        {
            Image[] lReportImages = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

            var lHistogramReport = new HistogramXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, lReportImages, pLogSource);
            if (pIncludeChart)
            {
                lHistogramReport.AddChartControl(pPeriodizationEngineChartControl);
                ((Axis2D)lHistogramReport.XRChartControl.XYDiagram.AxisX).ConstantLines[0].AxisValue = pPeriodizationEngineChartControl.ConstLineX.AxisValue;
                ((Axis2D)lHistogramReport.XRChartControl.XYDiagram.AxisX).ConstantLines[0].Visible = false;
            }
            else
                lHistogramReport.RemoveGraph();



            DataTable lDataTable;
            if (!pSplitData)
                lDataTable = pPeriodizationEngineChartControl.CreateHistTableCopy(false, pAddGridControlSummaryColumn, true);
            else
                lDataTable = pPeriodizationEngineChartControl.CreateHistTableSplitCopy(new ActivityKey("", 0, pSplitField), pSplitField, true, pAddGridControlSummaryColumn);


            if (pIncludeGrid && lDataTable != null)
            {
                var lColorList = new List<Color>();
                var lBackgroundColorList = new List<Color>();
                var lForegroundColorList = new List<Color>();
                var lSpacerColClientTestList = new List<string>();
                var lDataColClientTestList = new List<string>();
                string lFormatString = "n0";
                foreach (HistDataRow histDataRow in lDataTable.Rows)
                {
                    // The alpha values are fixed: 90 for the row colour list and 32 for the
                    // background list.
                    int lColorTransparency = 90;
                    int lBackgroundColorTransparency = 32;

                    lSpacerColClientTestList.Add("");
                    Color lColorWithTransparency = Color.Empty;
                    Color lBackgroundColorWithTransparency = Color.Empty;
                    // Color.Empty means the row only carries a colour string, so the colour is
                    // parsed from ColorHelper instead.
                    if (histDataRow.Color == Color.Empty)
                    {
                        lColorWithTransparency = Color.FromArgb(lColorTransparency, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(histDataRow.ColorString));
                        lBackgroundColorWithTransparency = Color.FromArgb(lBackgroundColorTransparency, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(histDataRow.ColorString));
                    }
                    else
                    {
                        lColorWithTransparency = Color.FromArgb(lColorTransparency, histDataRow.Color);
                        lBackgroundColorWithTransparency = Color.FromArgb(lBackgroundColorTransparency, histDataRow.Color);
                    }
                    lColorList.Add(lColorWithTransparency);
                    lBackgroundColorList.Add(lBackgroundColorWithTransparency);

                    // A row without a PFP reuses the last PFP format seen, starting from "n0".
                    // Example: a row with format "N2" followed by a row with no PFP gives "N2" for
                    // both.
                    var lDataColFormatString = lFormatString;
                    if (histDataRow.SeriesData != null && histDataRow.SeriesData.PFP != null)
                    {
                        if (histDataRow.IsCumulated)
                            lDataColFormatString = histDataRow.SeriesData.PFP.FormatStringCumulated;
                        else
                            lDataColFormatString = histDataRow.SeriesData.PFP.FormatString;
                        lFormatString = lDataColFormatString;
                    }
                    lForegroundColorList.Add(Color.Black);
                    lDataColClientTestList.Add(lDataColFormatString);
                }
                lHistogramReport.AddGridControl(lDataTable, ((Axis2D)pPeriodizationEngineChartControl.XYDiagram.AxisX).Label.Font
                                                                        , lColorList
                                                                        , lBackgroundColorList
                                                                        , lForegroundColorList
                                                                        , lSpacerColClientTestList
                                                                        , lDataColClientTestList
                                                                        );

                // The graph-to-grid proportion is passed only when a grid is added.
                lHistogramReport.GraphGridPercent = pGraphGridVerticalSplitPercent;
            }
            

            lHistogramReport.CreateDocuments();


            return lHistogramReport;
        }

        /// <summary>
        /// Strips square brackets from the filter text, builds a hidden report grid with split and
        /// exclude-empty both set to true and the active chart's unit, then passes everything to
        /// the static CreateReport.
        /// </summary>
        private HistogramXtraReport CreateReport(PeriodizationEngineChartControl pPeriodizationEngineChartControl, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, bool pIncludeChart, bool pIncludeGrid, float pGraphGridVerticalSplitPercent, string pReportTitle)
        {
            HistogramXtraReport lHistogramReport = null;
            string lFilter = pPeriodizationEngineChartControl.PeriodizationDataDictionary.GetFilterText().Replace("[", "").Replace("]", "");
            GridControl lReportGridControl = CreateGridControl(pPeriodizationEngineChartControl, LoginFullName, PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ValueUnit, true, true);
            lHistogramReport = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, pPeriodizationEngineChartControl, lReportGridControl, pIncludeChart, pIncludeGrid, pGraphGridVerticalSplitPercent, pReportTitle, lFilter, AddGridControlSummaryColumn, SplitField, SplitData, GetLogSource());
            return lHistogramReport;
        }

        /// <summary>
        /// Base returns null; a derived control can override it to describe every page for
        /// multi-page previews.
        /// </summary>
        public virtual HistogramLayout GetLayout(HistogramLayout pHistogramLayout)
        {
            return null;
        }
        /// <summary>
        /// Base returns null; Preview's all-pages path calls it.
        /// </summary>
        public virtual PSXtraReport CreateReport(ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, string pTitle, ActiveFilterStringList pActiveFilterStringList, HistogramLayout pHistogramLayout, bool pIncludeGraph, bool pIncludeGrid, string pReadableFilterString, bool pUseDateRangeFromLayout)
        {
            return null;
        }

        /// <summary>
        /// Asks whether to include the chart, the grid, and, when more than one chart exists, all
        /// pages; Cancel at any prompt aborts. The active chart's x marker line is hidden while the
        /// report is built and shown again at the end, even if the title dialog is cancelled. When
        /// both answers are No, nothing is built.
        /// </summary>
        public virtual void Preview(string pReportTitle)
        {
            var lControls = new List<Control>();

            DialogResult lDialogResult = MessageBox.Show(this, "Include Chart?", "Include what in Preview?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (lDialogResult == DialogResult.Cancel)
                return;
            DialogResult lDialogResultGrid = MessageBox.Show(this, "Include Grid?", "Include what in Preview?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (lDialogResultGrid == DialogResult.Cancel)
                return;

            bool lAllPages = false;
            if (PeriodizationEngineChartControlCollection.Values.Count > 1)
            {
                DialogResult lDialogResultAllPages = MessageBox.Show(this, "Include all pages?", "Include what in Preview?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (lDialogResultAllPages == DialogResult.Cancel)
                    return;
                lAllPages = lDialogResultAllPages == DialogResult.Yes;
            }

            ConstantLine lConstantLineX = PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ConstLineX;
            if (lConstantLineX != null)
                lConstantLineX.Visible = false;

            bool lPreviewChart = lDialogResult == DialogResult.Yes;
            bool lPreviewGrid = lDialogResultGrid == DialogResult.Yes;
            if (lPreviewChart || lPreviewGrid)
            {
                // The split percent becomes a fraction, for example 60 becomes 0.6.
                float lSplitPercentVertical = GetGraphGridVerticalSplitPercent() / 100.0f;

                ProteusReportSettings lProteusReportSettings = new ProteusReportSettings(Workspace.PrinterPageSettings);
                lProteusReportSettings.TimeRangeStart = gMinDateTime;
                lProteusReportSettings.TimeRangeEnd = gMaxDateTime;

                string lReportTitle = "No Title";
                bool lOK = true;
                // The title dialog appears only when any header or footer template contains
                // "title", in any case.
                if ((Workspace.ReportHeaderFooter.HeaderLeft +
                    Workspace.ReportHeaderFooter.HeaderMiddle +
                    Workspace.ReportHeaderFooter.HeaderRight +
                    Workspace.ReportHeaderFooter.FooterLeft +
                    Workspace.ReportHeaderFooter.FooterMiddle +
                    Workspace.ReportHeaderFooter.FooterRight).ToLower().Contains("title"))
                {
                    // The last title is kept in the registry under a key built from the workspace
                    // title with "/" replaced by "_".
                    lReportTitle = BRAVEBEX.Windows.RegistrySettings.GetStringValue("HistogramReportTitle_" + Workspace.Title.Replace("/", "_"), "");
                    var lDialogChooseReportTitle = new DialogChooseReportTitle(lReportTitle);
                    if (lDialogChooseReportTitle.ShowDialog(this) == DialogResult.OK)
                    {
                        lReportTitle = lDialogChooseReportTitle.ReportTitle;
                        BRAVEBEX.Windows.RegistrySettings.SetValue("HistogramReportTitle_" + Workspace.Title.Replace("/", "_"), lReportTitle);
                    }
                    else
                        lOK = false; // User has aborted
                }

                if (lOK)
                {
                // Single page uses the private CreateReport on the active chart; all pages goes
                // through GetLayout and the virtual CreateReport.
                if (!lAllPages)
                {
                    SetWaitCursor();
                    var lReport = this.CreateReport(this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl, true, Workspace.ReportHeaderFooter, lProteusReportSettings, lPreviewChart, lPreviewGrid, lSplitPercentVertical, lReportTitle);
                    var lPrintTool = new PSReportPrintTool(lReport, BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                    RestoreWaitCursor();
                    lPrintTool.ShowPreview();
                }
                else
                {
                    SetWaitCursor();
                    var lHistogramLayout = new HistogramLayout();
                    lHistogramLayout = GetLayout(lHistogramLayout);

                    
                    string lFilterString = ActiveFilterStrings.GetFilterText(gMainDataSet.PDSTableList).Replace("[", "").Replace("]", "");
                    var lReport = this.CreateReport(lProteusReportSettings, true, Workspace.ReportHeaderFooter, lReportTitle, ActiveFilterStrings, lHistogramLayout, lPreviewChart, lPreviewGrid, lFilterString, true);

                    var lPrintTool = new PSReportPrintTool(lReport, BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                    RestoreWaitCursor();
                    lPrintTool.ShowPreview();
                }
            }
            }

            // Shows the marker line again whatever path was taken after it was hidden.
            if (lConstantLineX != null) 
                lConstantLineX.Visible = true;
        }

        #region Component Designer generated code
        /// <summary>
        /// Owns the bar manager and its components; Dispose releases them.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Panels are stacked vertically. Panel1 holds the hidden report panel and is the panel
        /// whose height AutoRefresh checks; Panel2 holds the grid and hosts the toolbar.
        /// </summary>
        private SplitContainerControl cSplitContainerControl;
        private PanelControl panelControl1;
        private BarManager gBarManager1;
        private BarEditItem cLevelBarEditItem;
        private RepositoryItemComboBox cLevelRepositoryItemComboBox;
        private BarEditItem cSpreadFieldBarEditItem;
        private RepositoryItemComboBox cSpreadFieldRepositoryItemComboBox;
        private BarEditItem cSplitFieldBarEditItem;
        private RepositoryItemComboBox cSplitFieldRepositoryItemComboBox;
        private BarEditItem gTimeResolutionBarEditItem;
        private RepositoryItemImageComboBox gTimeResolutionRepositoryItemComboBox;
        private BarEditItem gUnitBarEditItem;
        private RepositoryItemComboBox gUnitRepositoryItemComboBox;
        private BarEditItem gStartDateTimeBarEditItem;
        private RepositoryItemDateEdit gStartDateTimeRepositoryItemDateEdit;
        private BarEditItem gCurrDateTimeBarEditItem;
        private RepositoryItemDateEdit gCurrDateTimeRepositoryItemDateEdit;
        private BarEditItem gEndDateTimeBarEditItem;
        private RepositoryItemDateEdit gEndDateTimeRepositoryItemDateEdit;
        private BarEditItem gZoomFactorBarEditItem;
        private RepositoryItemSpinEdit gZoomFactorRepositoryItemSpinEdit;
        private BarEditItem gScrollBarEditItem;
        private RepositoryItemCheckEdit gScrollRepositoryItemCheckEdit;
        private BarEditItem gLegendBarEditItem;
        private RepositoryItemCheckEdit gLegendRepositoryItemCheckEdit;
        private BarButtonItem cRefreshBarButtonItem;
        private BarButtonItem gPreViewBarButtonItem;
        private BarEditItem gProgressBarBarEditItem;
        private BarLargeButtonItem barLargeButtonItem1;
        private RepositoryItemRadioGroup repositoryItemRadioGroup1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private GridControl cGridControl;
        private QSMenuGridView cGridView;
        private Bar bar1;
        private BarEditItem cAutoRefreshBarEditItem;
        private RepositoryItemCheckEdit cAutoRefreshRepositoryItemCheckEdit;
        private BarEditItem gRefreshTypeBarEditItem;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemImageComboBox gRefreshTypeRepositoryItemImageComboBox;
        /// <summary>
        /// Invisible host for the grids built by CreateGridControl, so they have a parent without
        /// being shown.
        /// </summary>
        private PanelControl cHiddenPanelControl;
        private BarEditItem cPagingFieldBarEditItem;
        private RepositoryItemComboBox cPagingFieldRepositoryItemComboBox;
        private BarEditItem gPageFieldHistBarEditItem;
        private RepositoryItemLookUpEdit cPagingFieldRepositoryLookUpEdit;

        /// <summary>
        /// Disposes the designer container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every designer field, so the constructor calls it before touching
        /// any of them. The Scroll and Legend items start unchecked, the Current and Zoom items
        /// appear only in toolbar customisation, and the bar manager is attached to Panel2.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cSplitContainerControl = new SplitContainerControl();
            cHiddenPanelControl = new PanelControl();
            panelControl1 = new PanelControl();
            cGridControl = new GridControl();
            cGridView = new QSMenuGridView();
            gBarManager1 = new BarManager(components);
            bar1 = new Bar();
            cLevelBarEditItem = new BarEditItem();
            cLevelRepositoryItemComboBox = new RepositoryItemComboBox();
            cSpreadFieldBarEditItem = new BarEditItem();
            cSpreadFieldRepositoryItemComboBox = new RepositoryItemComboBox();
            cSplitFieldBarEditItem = new BarEditItem();
            cSplitFieldRepositoryItemComboBox = new RepositoryItemComboBox();
            gTimeResolutionBarEditItem = new BarEditItem();
            gTimeResolutionRepositoryItemComboBox = new RepositoryItemImageComboBox();
            gUnitBarEditItem = new BarEditItem();
            gUnitRepositoryItemComboBox = new RepositoryItemComboBox();
            gStartDateTimeBarEditItem = new BarEditItem();
            gStartDateTimeRepositoryItemDateEdit = new RepositoryItemDateEdit();
            gCurrDateTimeBarEditItem = new BarEditItem();
            gCurrDateTimeRepositoryItemDateEdit = new RepositoryItemDateEdit();
            gEndDateTimeBarEditItem = new BarEditItem();
            gEndDateTimeRepositoryItemDateEdit = new RepositoryItemDateEdit();
            gZoomFactorBarEditItem = new BarEditItem();
            gZoomFactorRepositoryItemSpinEdit = new RepositoryItemSpinEdit();
            gScrollBarEditItem = new BarEditItem();
            gScrollRepositoryItemCheckEdit = new RepositoryItemCheckEdit();
            gLegendBarEditItem = new BarEditItem();
            gLegendRepositoryItemCheckEdit = new RepositoryItemCheckEdit();
            cAutoRefreshBarEditItem = new BarEditItem();
            cAutoRefreshRepositoryItemCheckEdit = new RepositoryItemCheckEdit();
            cRefreshBarButtonItem = new BarButtonItem();
            gPreViewBarButtonItem = new BarButtonItem();
            gRefreshTypeBarEditItem = new BarEditItem();
            gRefreshTypeRepositoryItemImageComboBox = new RepositoryItemImageComboBox();
            cPagingFieldBarEditItem = new BarEditItem();
            cPagingFieldRepositoryItemComboBox = new RepositoryItemComboBox();
            gPageFieldHistBarEditItem = new BarEditItem();
            cPagingFieldRepositoryLookUpEdit = new RepositoryItemLookUpEdit();
            gProgressBarBarEditItem = new BarEditItem();
            barLargeButtonItem1 = new BarLargeButtonItem();
            repositoryItemRadioGroup1 = new RepositoryItemRadioGroup();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            repositoryItemComboBox1 = new RepositoryItemComboBox();
            ((ISupportInitialize)cSplitContainerControl).BeginInit();
            cSplitContainerControl.SuspendLayout();
            ((ISupportInitialize)cHiddenPanelControl).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)cGridControl).BeginInit();
            ((ISupportInitialize)cGridView).BeginInit();
            ((ISupportInitialize)gBarManager1).BeginInit();
            ((ISupportInitialize)cLevelRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)cSpreadFieldRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)cSplitFieldRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)gTimeResolutionRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)gUnitRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)gStartDateTimeRepositoryItemDateEdit).BeginInit();
            ((ISupportInitialize)gStartDateTimeRepositoryItemDateEdit.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)gCurrDateTimeRepositoryItemDateEdit).BeginInit();
            ((ISupportInitialize)gCurrDateTimeRepositoryItemDateEdit.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)gEndDateTimeRepositoryItemDateEdit).BeginInit();
            ((ISupportInitialize)gEndDateTimeRepositoryItemDateEdit.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)gZoomFactorRepositoryItemSpinEdit).BeginInit();
            ((ISupportInitialize)gScrollRepositoryItemCheckEdit).BeginInit();
            ((ISupportInitialize)gLegendRepositoryItemCheckEdit).BeginInit();
            ((ISupportInitialize)cAutoRefreshRepositoryItemCheckEdit).BeginInit();
            ((ISupportInitialize)gRefreshTypeRepositoryItemImageComboBox).BeginInit();
            ((ISupportInitialize)cPagingFieldRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)cPagingFieldRepositoryLookUpEdit).BeginInit();
            ((ISupportInitialize)repositoryItemRadioGroup1).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemComboBox1).BeginInit();
            SuspendLayout();
            // 
            // cSplitContainerControl
            // 
            cSplitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            cSplitContainerControl.Horizontal = false;
            cSplitContainerControl.Location = new Point(0, 0);
            cSplitContainerControl.Name = "cSplitContainerControl";
            cSplitContainerControl.Panel1.Controls.Add(cHiddenPanelControl);
            cSplitContainerControl.Panel1.Text = "Panel1";
            cSplitContainerControl.Panel2.Controls.Add(panelControl1);
            cSplitContainerControl.Panel2.Text = "Panel2";
            cSplitContainerControl.Size = new Size(1483, 559);
            cSplitContainerControl.SplitterPosition = 396;
            cSplitContainerControl.TabIndex = 0;
            cSplitContainerControl.Text = "splitContainerControl1";
            // 
            // cHiddenPanelControl
            // 
            cHiddenPanelControl.Location = new Point(836, 216);
            cHiddenPanelControl.Name = "cHiddenPanelControl";
            cHiddenPanelControl.Size = new Size(200, 100);
            cHiddenPanelControl.TabIndex = 0;
            cHiddenPanelControl.Visible = false;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(cGridControl);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            panelControl1.Location = new Point(0, 67);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(1483, 91);
            panelControl1.TabIndex = 0;
            // 
            // cGridControl
            // 
            cGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            cGridControl.Location = new Point(2, 2);
            cGridControl.MainView = cGridView;
            cGridControl.Name = "cGridControl";
            cGridControl.Size = new Size(1479, 87);
            cGridControl.TabIndex = 0;
            cGridControl.ViewCollection.AddRange(new BaseView[] { cGridView });
            // 
            // cGridView
            // 
            cGridView.Appearance.Row.TextOptions.HAlignment = HorzAlignment.Center;
            cGridView.GridControl = cGridControl;
            cGridView.Name = "cGridView";
            cGridView.OptionsSelection.MultiSelect = true;
            cGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            cGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gBarManager1
            // 
            gBarManager1.Bars.AddRange(new Bar[] { bar1 });
            gBarManager1.Form = cSplitContainerControl.Panel2;
            gBarManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                gStartDateTimeBarEditItem,
                gCurrDateTimeBarEditItem,
                gEndDateTimeBarEditItem,
                gZoomFactorBarEditItem,
                gScrollBarEditItem,
                gLegendBarEditItem,
                cRefreshBarButtonItem,
                gTimeResolutionBarEditItem,
                gUnitBarEditItem,
                gProgressBarBarEditItem,
                barLargeButtonItem1,
                gPreViewBarButtonItem,
                cLevelBarEditItem,
                cSpreadFieldBarEditItem,
                cSplitFieldBarEditItem,
                cAutoRefreshBarEditItem,
                gRefreshTypeBarEditItem,
                cPagingFieldBarEditItem,
                gPageFieldHistBarEditItem });
            gBarManager1.MaxItemId = 38;
            gBarManager1.RepositoryItems.AddRange(new RepositoryItem[] {
                repositoryItemRadioGroup1,
                gStartDateTimeRepositoryItemDateEdit,
                gCurrDateTimeRepositoryItemDateEdit,
                gEndDateTimeRepositoryItemDateEdit,
                gZoomFactorRepositoryItemSpinEdit,
                gScrollRepositoryItemCheckEdit,
                gLegendRepositoryItemCheckEdit,
                repositoryItemTextEdit1,
                repositoryItemCheckEdit1,
                gTimeResolutionRepositoryItemComboBox,
                gUnitRepositoryItemComboBox,
                cLevelRepositoryItemComboBox,
                cSpreadFieldRepositoryItemComboBox,
                cSplitFieldRepositoryItemComboBox,
                cAutoRefreshRepositoryItemCheckEdit,
                repositoryItemComboBox1,
                gRefreshTypeRepositoryItemImageComboBox,
                cPagingFieldRepositoryItemComboBox,
                cPagingFieldRepositoryLookUpEdit });
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(BarLinkUserDefines.Width, cLevelBarEditItem, "", false, true, true, 70),
                new LinkPersistInfo(BarLinkUserDefines.Width, cSpreadFieldBarEditItem, "", false, true, true, 70),
                new LinkPersistInfo(BarLinkUserDefines.Width, cSplitFieldBarEditItem, "", false, true, true, 70),
                new LinkPersistInfo(BarLinkUserDefines.Width, gTimeResolutionBarEditItem, "", false, true, true, 90),
                new LinkPersistInfo(gUnitBarEditItem),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle | BarLinkUserDefines.Width, gStartDateTimeBarEditItem, "", false, true, true, 79, null, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle | BarLinkUserDefines.Width, gCurrDateTimeBarEditItem, "", false, true, true, 79, null, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle | BarLinkUserDefines.Width, gEndDateTimeBarEditItem, "", false, true, true, 81, null, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle | BarLinkUserDefines.Width, gZoomFactorBarEditItem, "", false, true, true, 58, null, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, gScrollBarEditItem, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, gLegendBarEditItem, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, cAutoRefreshBarEditItem, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(cRefreshBarButtonItem),
                new LinkPersistInfo(gPreViewBarButtonItem, true),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle | BarLinkUserDefines.Width, gRefreshTypeBarEditItem, "", false, true, true, 88, null, BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.Width, cPagingFieldBarEditItem, "", false, true, true, 70),
                new LinkPersistInfo(gPageFieldHistBarEditItem) });
            bar1.OptionsBar.AllowRename = true;
            bar1.OptionsBar.MultiLine = true;
            bar1.Text = "Tools";
            // 
            // cLevelBarEditItem
            // 
            cLevelBarEditItem.Caption = "DataSet";
            cLevelBarEditItem.Edit = cLevelRepositoryItemComboBox;
            cLevelBarEditItem.Id = 24;
            cLevelBarEditItem.Name = "cLevelBarEditItem";
            cLevelBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // cLevelRepositoryItemComboBox
            // 
            cLevelRepositoryItemComboBox.AutoHeight = false;
            cLevelRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cLevelRepositoryItemComboBox.Name = "cLevelRepositoryItemComboBox";
            // 
            // cSpreadFieldBarEditItem
            // 
            cSpreadFieldBarEditItem.Caption = "Spread Field";
            cSpreadFieldBarEditItem.Edit = cSpreadFieldRepositoryItemComboBox;
            cSpreadFieldBarEditItem.Id = 25;
            cSpreadFieldBarEditItem.Name = "cSpreadFieldBarEditItem";
            cSpreadFieldBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // cSpreadFieldRepositoryItemComboBox
            // 
            cSpreadFieldRepositoryItemComboBox.AutoHeight = false;
            cSpreadFieldRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cSpreadFieldRepositoryItemComboBox.Name = "cSpreadFieldRepositoryItemComboBox";
            // 
            // cSplitFieldBarEditItem
            // 
            cSplitFieldBarEditItem.Caption = "Split Field";
            cSplitFieldBarEditItem.Edit = cSplitFieldRepositoryItemComboBox;
            cSplitFieldBarEditItem.Id = 26;
            cSplitFieldBarEditItem.Name = "cSplitFieldBarEditItem";
            cSplitFieldBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // cSplitFieldRepositoryItemComboBox
            // 
            cSplitFieldRepositoryItemComboBox.AutoHeight = false;
            cSplitFieldRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cSplitFieldRepositoryItemComboBox.Name = "cSplitFieldRepositoryItemComboBox";
            // 
            // gTimeResolutionBarEditItem
            // 
            gTimeResolutionBarEditItem.Caption = "TimeResolution";
            gTimeResolutionBarEditItem.Edit = gTimeResolutionRepositoryItemComboBox;
            gTimeResolutionBarEditItem.Id = 18;
            gTimeResolutionBarEditItem.Name = "gTimeResolutionBarEditItem";
            gTimeResolutionBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // gTimeResolutionRepositoryItemComboBox
            // 
            gTimeResolutionRepositoryItemComboBox.AutoHeight = false;
            gTimeResolutionRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gTimeResolutionRepositoryItemComboBox.Name = "gTimeResolutionRepositoryItemComboBox";
            // 
            // gUnitBarEditItem
            // 
            gUnitBarEditItem.Caption = "Unit";
            gUnitBarEditItem.Edit = gUnitRepositoryItemComboBox;
            gUnitBarEditItem.Id = 19;
            gUnitBarEditItem.Name = "gUnitBarEditItem";
            gUnitBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // gUnitRepositoryItemComboBox
            // 
            gUnitRepositoryItemComboBox.AutoHeight = false;
            gUnitRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gUnitRepositoryItemComboBox.Name = "gUnitRepositoryItemComboBox";
            // 
            // gStartDateTimeBarEditItem
            // 
            gStartDateTimeBarEditItem.Caption = "Start";
            gStartDateTimeBarEditItem.Edit = gStartDateTimeRepositoryItemDateEdit;
            gStartDateTimeBarEditItem.Id = 1;
            gStartDateTimeBarEditItem.Name = "gStartDateTimeBarEditItem";
            // 
            // gStartDateTimeRepositoryItemDateEdit
            // 
            gStartDateTimeRepositoryItemDateEdit.AutoHeight = false;
            gStartDateTimeRepositoryItemDateEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gStartDateTimeRepositoryItemDateEdit.Name = "gStartDateTimeRepositoryItemDateEdit";
            gStartDateTimeRepositoryItemDateEdit.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            // 
            // gCurrDateTimeBarEditItem
            // 
            gCurrDateTimeBarEditItem.Caption = "Current";
            gCurrDateTimeBarEditItem.Edit = gCurrDateTimeRepositoryItemDateEdit;
            gCurrDateTimeBarEditItem.Id = 3;
            gCurrDateTimeBarEditItem.Name = "gCurrDateTimeBarEditItem";
            gCurrDateTimeBarEditItem.Visibility = BarItemVisibility.OnlyInCustomizing;
            // 
            // gCurrDateTimeRepositoryItemDateEdit
            // 
            gCurrDateTimeRepositoryItemDateEdit.AutoHeight = false;
            gCurrDateTimeRepositoryItemDateEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gCurrDateTimeRepositoryItemDateEdit.Name = "gCurrDateTimeRepositoryItemDateEdit";
            gCurrDateTimeRepositoryItemDateEdit.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            // 
            // gEndDateTimeBarEditItem
            // 
            gEndDateTimeBarEditItem.Caption = "End";
            gEndDateTimeBarEditItem.Edit = gEndDateTimeRepositoryItemDateEdit;
            gEndDateTimeBarEditItem.Id = 5;
            gEndDateTimeBarEditItem.Name = "gEndDateTimeBarEditItem";
            // 
            // gEndDateTimeRepositoryItemDateEdit
            // 
            gEndDateTimeRepositoryItemDateEdit.AutoHeight = false;
            gEndDateTimeRepositoryItemDateEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gEndDateTimeRepositoryItemDateEdit.Name = "gEndDateTimeRepositoryItemDateEdit";
            gEndDateTimeRepositoryItemDateEdit.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            // 
            // gZoomFactorBarEditItem
            // 
            gZoomFactorBarEditItem.Caption = "Zoom";
            gZoomFactorBarEditItem.Edit = gZoomFactorRepositoryItemSpinEdit;
            gZoomFactorBarEditItem.Id = 6;
            gZoomFactorBarEditItem.Name = "gZoomFactorBarEditItem";
            gZoomFactorBarEditItem.Visibility = BarItemVisibility.OnlyInCustomizing;
            // 
            // gZoomFactorRepositoryItemSpinEdit
            // 
            gZoomFactorRepositoryItemSpinEdit.AutoHeight = false;
            gZoomFactorRepositoryItemSpinEdit.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            gZoomFactorRepositoryItemSpinEdit.Name = "gZoomFactorRepositoryItemSpinEdit";
            // 
            // gScrollBarEditItem
            // 
            gScrollBarEditItem.Caption = "Scroll";
            gScrollBarEditItem.Edit = gScrollRepositoryItemCheckEdit;
            gScrollBarEditItem.EditValue = false;
            gScrollBarEditItem.Id = 9;
            gScrollBarEditItem.Name = "gScrollBarEditItem";
            // 
            // gScrollRepositoryItemCheckEdit
            // 
            gScrollRepositoryItemCheckEdit.AutoHeight = false;
            gScrollRepositoryItemCheckEdit.Name = "gScrollRepositoryItemCheckEdit";
            // 
            // gLegendBarEditItem
            // 
            gLegendBarEditItem.Caption = "Legend";
            gLegendBarEditItem.Edit = gLegendRepositoryItemCheckEdit;
            gLegendBarEditItem.EditValue = false;
            gLegendBarEditItem.Id = 16;
            gLegendBarEditItem.Name = "gLegendBarEditItem";
            // 
            // gLegendRepositoryItemCheckEdit
            // 
            gLegendRepositoryItemCheckEdit.AutoHeight = false;
            gLegendRepositoryItemCheckEdit.Name = "gLegendRepositoryItemCheckEdit";
            // 
            // cAutoRefreshBarEditItem
            // 
            cAutoRefreshBarEditItem.Caption = "AutoRefresh";
            cAutoRefreshBarEditItem.Edit = cAutoRefreshRepositoryItemCheckEdit;
            cAutoRefreshBarEditItem.Id = 32;
            cAutoRefreshBarEditItem.Name = "cAutoRefreshBarEditItem";
            // 
            // cAutoRefreshRepositoryItemCheckEdit
            // 
            cAutoRefreshRepositoryItemCheckEdit.AutoHeight = false;
            cAutoRefreshRepositoryItemCheckEdit.Name = "cAutoRefreshRepositoryItemCheckEdit";
            // 
            // cRefreshBarButtonItem
            // 
            cRefreshBarButtonItem.Border = BorderStyles.Simple;
            cRefreshBarButtonItem.Caption = "Refresh";
            cRefreshBarButtonItem.Hint = "Refresh Chart and Grid.";
            cRefreshBarButtonItem.Id = 17;
            cRefreshBarButtonItem.Name = "cRefreshBarButtonItem";
            // 
            // gPreViewBarButtonItem
            // 
            gPreViewBarButtonItem.Caption = "Preview";
            gPreViewBarButtonItem.Hint = "Preview Chart and/or Grid in pdf report.";
            gPreViewBarButtonItem.Id = 23;
            gPreViewBarButtonItem.Name = "gPreViewBarButtonItem";
            // 
            // gRefreshTypeBarEditItem
            // 
            gRefreshTypeBarEditItem.Caption = "Date range";
            gRefreshTypeBarEditItem.Edit = gRefreshTypeRepositoryItemImageComboBox;
            gRefreshTypeBarEditItem.Hint = "Define how to set the start/end dates for the histogram.";
            gRefreshTypeBarEditItem.Id = 34;
            gRefreshTypeBarEditItem.Name = "gRefreshTypeBarEditItem";
            // 
            // gRefreshTypeRepositoryItemImageComboBox
            // 
            gRefreshTypeRepositoryItemImageComboBox.AutoHeight = false;
            gRefreshTypeRepositoryItemImageComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            gRefreshTypeRepositoryItemImageComboBox.Name = "gRefreshTypeRepositoryItemImageComboBox";
            // 
            // cPagingFieldBarEditItem
            // 
            cPagingFieldBarEditItem.Caption = "Paging Field";
            cPagingFieldBarEditItem.Hint = "Each value in the Page Field will result in a seperate chart (in a tab)";
            cPagingFieldBarEditItem.Edit = cPagingFieldRepositoryItemComboBox;
            cPagingFieldBarEditItem.Id = 35;
            cPagingFieldBarEditItem.Name = "cPagingFieldBarEditItem";
            cPagingFieldBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // cPagingFieldRepositoryItemComboBox
            // 
            cPagingFieldRepositoryItemComboBox.AutoHeight = false;
            cPagingFieldRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cPagingFieldRepositoryItemComboBox.Name = "cPagingFieldRepositoryItemComboBox";
            // 
            // gPageFieldHistBarEditItem
            // 
            gPageFieldHistBarEditItem.Caption = "Page Field";
            gPageFieldHistBarEditItem.Hint = "Each value in the Page Field will result in a seperate chart (in a tab)";
            gPageFieldHistBarEditItem.Edit = cPagingFieldRepositoryLookUpEdit;
            gPageFieldHistBarEditItem.Width = 200;
            gPageFieldHistBarEditItem.Id = 37;
            gPageFieldHistBarEditItem.Name = "gPageFieldHistBarEditItem";
            gPageFieldHistBarEditItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // cPagingFieldRepositoryLookUpEdit
            // 
            cPagingFieldRepositoryLookUpEdit.AutoHeight = false;
            cPagingFieldRepositoryLookUpEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cPagingFieldRepositoryLookUpEdit.Name = "repositoryItemLookUpEdit1";
            cPagingFieldRepositoryLookUpEdit.NullText = "";
            // 
            // gProgressBarBarEditItem
            // 
            gProgressBarBarEditItem.Edit = null;
            gProgressBarBarEditItem.Id = 21;
            gProgressBarBarEditItem.Name = "gProgressBarBarEditItem";
            // 
            // barLargeButtonItem1
            // 
            barLargeButtonItem1.Caption = "barLargeButtonItem1";
            barLargeButtonItem1.Id = 22;
            barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // repositoryItemRadioGroup1
            // 
            repositoryItemRadioGroup1.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(1, "Day"),
                new RadioGroupItem(2, "Week"),
                new RadioGroupItem(3, "Month") });
            repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemComboBox1
            // 
            repositoryItemComboBox1.AutoHeight = false;
            repositoryItemComboBox1.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            repositoryItemComboBox1.NullText = "<not selected>";
            // 
            // BaseHistogramUserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(cSplitContainerControl);
            Name = "BaseHistogramUserControl";
            Size = new Size(1483, 559);
            ((ISupportInitialize)cSplitContainerControl).EndInit();
            cSplitContainerControl.ResumeLayout(false);
            ((ISupportInitialize)cHiddenPanelControl).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)cGridControl).EndInit();
            ((ISupportInitialize)cGridView).EndInit();
            ((ISupportInitialize)gBarManager1).EndInit();
            ((ISupportInitialize)cLevelRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)cSpreadFieldRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)cSplitFieldRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)gTimeResolutionRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)gUnitRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)gStartDateTimeRepositoryItemDateEdit.VistaTimeProperties).EndInit();
            ((ISupportInitialize)gStartDateTimeRepositoryItemDateEdit).EndInit();
            ((ISupportInitialize)gCurrDateTimeRepositoryItemDateEdit.VistaTimeProperties).EndInit();
            ((ISupportInitialize)gCurrDateTimeRepositoryItemDateEdit).EndInit();
            ((ISupportInitialize)gEndDateTimeRepositoryItemDateEdit.VistaTimeProperties).EndInit();
            ((ISupportInitialize)gEndDateTimeRepositoryItemDateEdit).EndInit();
            ((ISupportInitialize)gZoomFactorRepositoryItemSpinEdit).EndInit();
            ((ISupportInitialize)gScrollRepositoryItemCheckEdit).EndInit();
            ((ISupportInitialize)gLegendRepositoryItemCheckEdit).EndInit();
            ((ISupportInitialize)cAutoRefreshRepositoryItemCheckEdit).EndInit();
            ((ISupportInitialize)gRefreshTypeRepositoryItemImageComboBox).EndInit();
            ((ISupportInitialize)cPagingFieldRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)cPagingFieldRepositoryLookUpEdit).EndInit();
            ((ISupportInitialize)repositoryItemRadioGroup1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((ISupportInitialize)repositoryItemComboBox1).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
