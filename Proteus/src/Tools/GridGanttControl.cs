/*
 * Shows a set of grid tabs beside a Gantt chart, plus a pivot-chart tab set and a timeline range
 * control, and keeps the chart in step with the selected grid tab. Init builds everything in a
 * fixed order: it stores the table list, workspace and calendars, creates the Gantt data table and
 * chart, sets the visible day window and timeline from them, adds the grids, and starts an init
 * timer. A grid's top-row change pushes layout updates through its views and then rebuilds the
 * chart series, including marker series gathered from the top table and its child tables. Filters,
 * captions and layouts are applied tab by tab, treating each tab's first control as its grid or
 * pivot control. Load and Resize only start a timer; Resize also clears gResizeCompleted. The
 * DEBUG symbol is defined for this file only, so code that depends on DEBUG is compiled here in
 * any build configuration.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraBars;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using BRAVEBEX.Licensing;

namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        private GanttChartControl gGanttChartControl;
        private PDSTableList gPDSTableList = null;

        /// <summary>
        /// Public wrapper over gRecreateGantt, which is declared further down; the wrapper adds no
        /// logic of its own.
        /// </summary>
        public bool RecreateGantt { get => gRecreateGantt; set => gRecreateGantt = value; }

        private bool gHide_GanttChart = false;

        public List<TimeUnit> TimeUnitDefinitions { get; set; }
        private Timer gTimer = null;
        private Timer gInitTimer = null;
        private bool gStartEventsDone = false;
        private bool gRecreateGantt = false;
        /// <summary>
        /// Tab caption pattern "name (visible of total)"; n0 adds thousands separators, so 1234
        /// visible of 5000 rows renders as "Tasks (1,234 of 5,000)" for a table named Tasks.
        /// </summary>
        private const string TABCAPTION_FORMATSTRING = "{0} ({1:n0} of {2:n0})";
        private Proteus.Data.GanttDataTable gGanttDataTable;
        private Cursor gDefaultCursor;
        private bool gFilterSelectedOnly = false;

        private bool gResizeCompleted = false;
        /// <summary>
        /// Percentage of the table's day span added on each side of the initial timeline selection
        /// in Init; at 0 the selection is exactly Day_First to Day_Last.
        /// </summary>
        private const double GANTTRANGE_MARGINPERCENT = 0;

        private DateTime gWorkScheduleDateLeft;
        private DateTime gWorkScheduleDateRight;
        private DateTime gWorkScheduleStart;
        private DateTime gWorkScheduleFinish;
        private int[] gSelectedRows = null;
        private bool gValidMinMaxDate = false;
        private GridColumn gCopyFormatFromColumn = null;

        private ConstantLine gConstLineWschLeft;
        private ConstantLine gConstLineWschRight;
        /// <summary>
        /// Set in Init to half the chart's total day count, the centre of a window that starts by
        /// covering the whole chart.
        /// </summary>
        private double gVisibleCenterDay = 0;
        private double gVisibleDays = 0;

        private BRAVEBEX.Proteus.Data.Data.FolderHierarchyData gDefaultGridLayouts = null;

        private BarLargeButtonItem gCardViewBarButtonItem;
        private RectangleF gTopXAxisRect;

        private bool gGanttChartControlDragging = false;
        private bool gWorkScheduleExists = false;
        private bool gApplyWorkSchedule = false;
        private bool gCreatedXAxis = false;

        private bool gKeyPressHandled = false;
        private bool gExpandGroups = true;
        private bool gExpandAllDetails = false;
        private float gGanttPercent = 0f;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read-only view of the flag passed to Init; it stays false until Init runs.
        /// </summary>
        public bool ValidMinMaxDate => gValidMinMaxDate;

        private SplitContainer cSplitter;

        private XtraTabControl gXtraTabControl1;

        /// <summary>
        /// Setting this collapses or restores the splitter's second panel, and the backing flag is
        /// stored after the panel changes, so the getter reports the last requested state.
        /// </summary>
        public bool Hide_GanttChart
        {
            get => gHide_GanttChart;
            set
            {
                cSplitter.Panel2Collapsed = value;
                gHide_GanttChart = value;
            }
        }

        /// <summary>
        /// Applies one chart/grid split to every pivot tab; each tab's first control is cast to
        /// PivotChartControl, so a tab holding any other control first makes the cast throw.
        /// </summary>
        public void SetPivotChartToGridSplitPercent(int pSplitPercentage)
        {
            for (int i = 0; i < cTabPivots.TabPages.Count; i++)
            {
                PivotChartControl pivotChartControl = (PivotChartControl)cTabPivots.TabPages[i].Controls[0];
                pivotChartControl.SetChartToGridSplitPercent(pSplitPercentage);
            }
        }

        public XtraTabControl PivotChartTabControl => cTabPivots;

        public DateTime WorkScheduleStart => gWorkScheduleStart;

        public DateTime WorkScheduleFinish => gWorkScheduleFinish;

        private Proteus.Data.GanttDataRow gCurrentGanttDataRow = null;
        private bool gMultiPDSTableRowValueChanged = false;
        /// <summary>
        /// IndexLeft and IndexRight bound the visible day window; Init sets them to 0 and the
        /// chart's total day count.
        /// </summary>
        public double IndexRight { get; private set; }

        public double IndexLeft { get; private set; }

        /// <summary>
        /// Defaults to true and is overwritten by Init before the chart is created, because
        /// CreateGanttChartControl reads it.
        /// </summary>
        private bool gUseGridFilter = true;

        /// <summary>
        /// Private accessors over the current Gantt row and the multi-table change flag; they add
        /// no logic beyond their fields.
        /// </summary>
        Proteus.Data.GanttDataRow CurrentGanttDataRow { get => gCurrentGanttDataRow; set => gCurrentGanttDataRow = value; }
        bool MultiPDSTableRowValueChanged { get => gMultiPDSTableRowValueChanged; set => gMultiPDSTableRowValueChanged = value; }

        private GanttDiagram GetGanttDiagram(GanttChartControl pGanttChartControl)
        {
            return pGanttChartControl.Diagram as GanttDiagram;
        }

        public XtraTabControl XtraTabControl1 => gXtraTabControl1;

        private ToolTipController gToolTipController;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private XtraTabPage gXxtraTabPage1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroup3;
        private BarButtonItem gChangeToGridViewBarButtonItem;
        private PopupMenu gPopupMenu;
        private PivotChartControl gPivotChartControl;
        private BarButtonItem gTogglePivotGanttModeBarButtonItem;
        private XtraTabControl cTabPivots;
        private XtraTabPage cGanttPivotTabPage;
        private BarButtonItem gSaveAsDefaultCardViewBarButtonItem;
        private DevExpress.XtraEditors.SimpleButton cBtnApplyWorkSchedule;

        /// <summary>
        /// Starts as an empty list so it is never null before Init, which replaces it with the
        /// caller's calendar list.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.CalendarList gCalendars = new BRAVEBEX.Proteus.Data.Data.CalendarList();
        private DevExpress.XtraEditors.SimpleButton cBtnShowFullRange;
        private BRAVEBEX.Proteus.Controls.TimelineRangeClient cTimelineRangeClient;
        private DevExpress.XtraEditors.RangeControl cTimelineRangeControl;
        private PanelControl cTimeRangePanel;

        /// <summary>
        /// Hooks the splitter move, Load and Resize handlers after InitializeComponent, because the
        /// designer code creates cSplitter.
        /// </summary>
        public GridGanttControl()
        {
            InitializeComponent();

            cSplitter.SplitterMoved += new SplitterEventHandler(splitContainer3_SplitterMoved);

            this.Load += new EventHandler(GridGanttControl_Load);
            this.Resize += new EventHandler(GridGanttControl_Resize);
        }

        private void GridGanttControl_Load(object sender, EventArgs e)
        {
            // Startup work is left to the timer; Load only schedules it with a 2000 ms delay.
            StartTimer(2000);

        }

        private void GridGanttControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Each resize marks the resize as not completed and restarts the timer with a
                // shorter 200 ms delay than Load uses.
                gResizeCompleted = false;
                StartTimer(200);
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        public void Init(bool pValidMinMaxDate, BRAVEBEX.Proteus.Data.Data.PDSTableList pPDSTableList, BRAVEBEX.Proteus.Configuration.Workspace pWorkspace,
            string pLogin, BRAVEBEX.Proteus.Data.Data.FolderHierarchyData pDefaultGridLayouts, BarLargeButtonItem pCardViewBarButtonItem, BRAVEBEX.Proteus.Data.Data.CalendarList pCalendars, bool pUseGridFilter, string pGroupStyleDefinitionString)
        {
            // Init must run before the grid and chart helpers in this class are used, since they
            // read gPDSTableList, Workspace and the chart created here.
            Workspace = pWorkspace;
            Login = pLogin;

            gDefaultGridLayouts = pDefaultGridLayouts;

            gPDSTableList = pPDSTableList;
            gCardViewBarButtonItem = pCardViewBarButtonItem;
            gCalendars = pCalendars;

            // Gives the base control a newly constructed filter list tied to this control's log
            // source before any grids exist.
            base.ApplyFilter(new ActiveFilterStringList(GetLogSource()));

            // The Gantt data table is built from the workspace's unique Gantt field names;
            // CreateMarkers later binds chart series to this table.
            gGanttDataTable = new Proteus.Data.GanttDataTable(Workspace.UniqueGanttFieldNames, GetLogSource());
            gValidMinMaxDate = pValidMinMaxDate;
            gUseGridFilter = pUseGridFilter;
            // The chart must exist before the day counts and Min/MaxDate below are read from it. It
            // takes gUseGridFilter, so that is set first.
            CreateGanttChartControl();

            // The visible window starts as the whole chart: with 360 total days, IndexLeft is 0,
            // IndexRight is 360 and the centre day is 180.
            gVisibleDays = gGanttChartControl.GetTotalNoDays();
            IndexLeft = 0;
            IndexRight = gGanttChartControl.GetTotalNoDays();
            gVisibleCenterDay = gGanttChartControl.GetTotalNoDays() / 2;

            // The timeline selection is padded by GANTTRANGE_MARGINPERCENT of the table span; a
            // 200-day span at 5 percent would move each end out by 10 days, but at 0 the ends stay
            // at Day_First and Day_Last.
            double lTimelineRange = (gPDSTableList.Day_Last - gPDSTableList.Day_First).TotalDays;
            DateTime lFromDate = gPDSTableList.Day_First.AddDays(((-lTimelineRange) * GANTTRANGE_MARGINPERCENT) / 100);
            DateTime lEndDate = gPDSTableList.Day_Last.AddDays((lTimelineRange * GANTTRANGE_MARGINPERCENT) / 100);
            // The range control's limits come from the chart's Min/MaxDate, while its selected
            // range comes from the table list's days, so the selection may fall inside a wider
            // scrollable range.
            cTimelineRangeClient.MinDate = gGanttChartControl.MinDate;
            cTimelineRangeClient.MaxDate = gGanttChartControl.MaxDate;
            cTimelineRangeControl.SelectedRange = new DevExpress.XtraEditors.RangeControlRange(lFromDate, lEndDate);

            // Grids are added only after the chart and timeline exist, and the short init timer
            // then takes over the remaining startup.
            AddGrids(pGroupStyleDefinitionString);

            StartInitTimer(20);
        }

        /// <summary>
        /// Handles a top-row change for a grid tab; the sender is the PDSGridControl, and the
        /// active GridView is read from it.
        /// </summary>
        private void gGanttGridView_TopRowChanged(object sender, EventArgs e)
        {
            try
            {
                // When the Gantt panel is collapsed there is nothing to redraw, so layout and
                // series work are skipped.
                if (IsGanttCollapsed()) return;

                PDSGridControl lParentPDSGridControl = (PDSGridControl)sender;
                GridView lGridView = (GridView)lParentPDSGridControl.ActiveObject;

                GridView lTopGridView = GetTopMostGridViewInCurrentTab();

                Proteus.Data.PDSGridInfo lPDSGridInfo = (Proteus.Data.PDSGridInfo)lGridView.Tag;
                // Only a detail view has a ParentGridView; its layout is forced while this
                // control's layout handlers are detached, so LayoutChanged does not re-enter
                // gGanttGridView_Layout.
                if (lPDSGridInfo.ParentGridView != null)
                {
                    // set the event to signal the group row changes
                    lParentPDSGridControl.ClearLayoutEvent(); 
                    lParentPDSGridControl.Layout -= gGanttGridView_Layout;
                    lGridView.LayoutChanged();
                    lParentPDSGridControl.SetLayoutEvent();
                    lParentPDSGridControl.Layout += gGanttGridView_Layout;
                }

                // The top-level view is relaid out last, and the series are rebuilt afterwards so
                // they reflect the new visible rows.
                lTopGridView.LayoutChanged();

                CreateGanttSeries();
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        /// <summary>
        /// Collects the markers of the top table's data set and of each child table's data set,
        /// stamping each marker with the Index of the table it was found under.
        /// </summary>
        private List<GanttMarker> FindGanttMarkers(int pTopIndex, ProteusDataSet pProteusDataSet)
        {
            List<GanttMarker> lGanttMarkers = new List<GanttMarker>();

            PDSTable lTopPDSTable = gPDSTableList.GetPDSTableByIndex(pTopIndex);
            if ((lTopPDSTable != null) && (pProteusDataSet != null))
            {
                foreach (GanttMarker lGanttMarker in pProteusDataSet.GanttMarkers)
                {
                    // Index is written onto the marker objects held by the data set, so if two
                    // tables share one data set, the later assignment is the value left on the
                    // marker.
                    lGanttMarker.Index = lTopPDSTable.Index;
                    lGanttMarkers.Add(lGanttMarker);
                }

                // Each child table has its own data set looked up by ProteusDataSetIndex;
                // pProteusDataSet is reused for that lookup, and children whose data set is not
                // found add no markers.
                List<PDSTable> lChildlensPDSTables = gPDSTableList.GetChildenPDSTables(lTopPDSTable.Index, true);
                foreach (PDSTable lChildPdsTable in lChildlensPDSTables)
                {
                    pProteusDataSet = Workspace.DataSets.Find(lChildPdsTable.ProteusDataSetIndex);
                    if (pProteusDataSet != null)
                    {
                        foreach (GanttMarker lGanttMarker in pProteusDataSet.GanttMarkers)
                        {
                            lGanttMarker.Index = lChildPdsTable.Index;
                            lGanttMarkers.Add(lGanttMarker);
                        }
                    }
                }
            }
            return lGanttMarkers;
        }

        /// <summary>
        /// Create a series from the column information.
        /// </summary>
        private int CreateMarkers(GanttChartControl pChartControl, Proteus.Data.GanttDataTable pGanttDataTable, int pIndex, ProteusDataSet pProteusDataSet)
        {
            // Series past the first four are removed before markers are rebuilt, so the first four
            // series survive and marker series from an earlier call do not pile up. The method
            // returns 1 however many markers were added.
            int lSeriesCount = 1;

            while (pChartControl.Series.Count > 4) pChartControl.Series.RemoveAt(pChartControl.Series.Count - 1);

            // collect all the markers for the current topmost PDSTable, and all its children PDSTables that need to have markers
            List<GanttMarker> lGanttMarkers = FindGanttMarkers(pIndex, pProteusDataSet);

            foreach (GanttMarker lGanttMarker in lGanttMarkers)
            {
                Series lSeries = new Series();

                try
                {
                    lSeries.ValueScaleType = ScaleType.DateTime;
                    OverlappedGanttSeriesView lSeriesView = new OverlappedGanttSeriesView();
                    lSeries.View = lSeriesView;

                    // Markers without a caption are named by their position in the list, so the
                    // third marker becomes "Marker3" even if an earlier marker failed, because the
                    // counter also advances after a failure.
                    if (!string.IsNullOrEmpty(lGanttMarker.Caption)) lSeries.Name = lGanttMarker.Caption;
                    else lSeries.Name = "Marker" + lSeriesCount;
                    lSeries.Tag = new Proteus.Data.GanttSeriesInfo(Proteus.Data.GanttSeriesType.Ganttseriestype_Marker, lGanttMarker);
                    lSeriesView.Border.Visibility = DefaultBoolean.False;
                    // Arguments come from the Gantt table's unique-ID column, so each marker lines
                    // up with the task row of the same ID.
                    lSeries.ArgumentDataMember = pGanttDataTable.Column_UniqueID;
                    lSeries.Visible = true;
                    if (lSeries.Label is DevExpress.XtraCharts.BarSeriesLabel) (lSeries.Label as DevExpress.XtraCharts.BarSeriesLabel).ShowForZeroValues = true;

                    string lDate1 = lGanttMarker.DateField1;
                    string lDate2 = lGanttMarker.DateField2;

                    bool lDate2Empty = string.IsNullOrEmpty(lDate2);
                    // Both date field names are checked against the table for this marker's table
                    // Index and may be rewritten through ref; an empty DateField2 counts as valid,
                    // and if either check fails the series is not added.
                    bool lDate1ColumnRetVal = pGanttDataTable.VerifyColumnName(ref lDate1, lGanttMarker.Index);
                    bool lDate2ColumnRetVal = lDate2Empty || pGanttDataTable.VerifyColumnName(ref lDate2, lGanttMarker.Index);

                    if (lDate1ColumnRetVal && lDate2ColumnRetVal)
                    {
                        // With no second date the marker is a point: both values use Date1, giving
                        // a zero-length bar 0.01 wide with a marker drawn at its end.
                        if (lDate2Empty)
                        {
                            lSeriesView.BarWidth = 0.01;
                            lSeries.ValueDataMembers.AddRange(new string[] { lDate1, lDate1 });

                            // Kind is parsed case-insensitively against MarkerKind; an unknown
                            // name throws, and the catch below logs it so the marker is dropped
                            // while the rest continue.
                            if (!string.IsNullOrEmpty(lGanttMarker.Kind)) lSeriesView.MaxValueMarker.Kind = (MarkerKind)Enum.Parse(typeof(MarkerKind), lGanttMarker.Kind, true);
                            // A Size that cannot be converted falls back to 12.
                            if (!string.IsNullOrEmpty(lGanttMarker.Size)) lSeriesView.MaxValueMarker.Size = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(lGanttMarker.Size, 12);
                            lSeriesView.MaxValueMarker.Color = System.Drawing.Color.Empty;
                            lSeriesView.MaxValueMarker.BorderColor = System.Drawing.Color.Empty;
                            lSeriesView.MaxValueMarker.BorderVisible = false;
                            lSeriesView.MaxValueMarker.FillStyle.FillMode = FillMode.Solid;
                            lSeriesView.MaxValueMarkerVisibility = DefaultBoolean.True;
                            pGanttDataTable.FixDateTimeColumnValues(lDate1);
                        }
                        else
                        {
                            // With two dates the marker is a bar from Date1 to Date2 with no end
                            // marker; Size is read as a percentage, so "40" gives a bar width of
                            // 0.4, and a non-numeric Size throws into the catch.
                            lSeries.ValueDataMembers.AddRange(new string[] { lDate1, lDate2 });
                            lSeriesView.MaxValueMarkerVisibility = DefaultBoolean.False;

                            if (!string.IsNullOrEmpty(lGanttMarker.Size)) lSeriesView.BarWidth = Convert.ToDouble(lGanttMarker.Size) / 100;
                            pGanttDataTable.FixDateTimeColumnValues(lDate1);
                            pGanttDataTable.FixDateTimeColumnValues(lDate2);
                        }

                        // The data source is set and the series added only after all view settings
                        // succeed, so a marker that throws never reaches the chart.
                        lSeries.DataSource = pGanttDataTable;
                        lSeries.ShowInLegend = false;
                        pChartControl.Series.Add(lSeries);
                    }
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("CreateMarker Failed: {0},  {1}", lGanttMarker.Caption, GeneralUtil.GetCustomExceptionMessage(ex)));
                }
                lSeriesCount++;
            }
            return 1;
        }

        public int GetGanttGridRowHeight()
        {
            // The default is 22 pixels when the selected tab's first control is not a
            // PDSGridControl.
            int height = 22;
            XtraTabPage page = gXtraTabControl1.SelectedTabPage;
            if (page.Controls[0] is PDSGridControl)
                height = ((PDSGridControl)page.Controls[0]).GanttGridRowHeight;

            return height;
        }
        /// <summary>
        /// Returns the top most grid control based on the passed pIndex.  If the pIndex is not found in the top most grid PDSTableIndex
        /// null will be returned.
        /// </summary>
        /// <param name="pIndex">Index of the PDSTable to find. </param>
        /// <returns> GridView as top most grid control for the passed pIndex.</returns>
        public GridView GetTopMostGridView(int pIndex)
        {
            GridView myTopMostGridView = null;
            int i = 0;
            // The loop stops at the first tab whose grid yields a top view for pIndex; if a
            // matching tab yields null, the search goes on to later tabs.
            while (i < gXtraTabControl1.TabPages.Count && myTopMostGridView == null)
            {
                XtraTabPage myTabPage = gXtraTabControl1.TabPages[i];
                PDSGridControl myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];
                if (myPDSGridControl.PDSTable.Index == pIndex)
                {
                    myTopMostGridView = myPDSGridControl.GetTopMostGridView();
                }
                i++;
            }
            return myTopMostGridView;
        }
        /// <summary>
        /// Returns the current visible PDSGridControl.  Null if none is found
        /// </summary>
        /// <returns>PDSGridControl of the current tab.</returns>
        public PDSGridControl GetPDSGridControlInCurrentTab()
        {
            PDSGridControl myPDSGridControl = null;
            XtraTabPage myTabPage = gXtraTabControl1.SelectedTabPage;
            // The three checks cover no selected tab, an empty tab and a tab holding a different
            // control, each of which returns null.
            if (myTabPage != null && myTabPage.Controls.Count > 0 && myTabPage.Controls[0] is PDSGridControl)
                myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];
            return myPDSGridControl;
        }
        /// <summary>
        /// Returns the top most grid control of the current visible tabpage.  Null if none is found.
        /// </summary>
        /// <returns>GridView of current PDSGridControl</returns>
        public GridView GetTopMostGridViewInCurrentTab()
        {
            GridView myTopMostGridView = null;
            XtraTabPage myTabPage = gXtraTabControl1.SelectedTabPage;
            if (myTabPage != null && myTabPage.Controls.Count > 0 && myTabPage.Controls[0] is PDSGridControl)
                myTopMostGridView = ((PDSGridControl)myTabPage.Controls[0]).GetTopMostGridView();
            return myTopMostGridView;
        }
        /// <summary>
        /// Returns the main view of the current visible grid.  Null if none is found.
        /// </summary>
        /// <returns>BaseView that is current</returns>
        public BaseView GetMainViewInCurrentTab()
        {
            BaseView myTopMostBaseView = null;
            XtraTabPage myTabPage = gXtraTabControl1.SelectedTabPage;
            // MainView can be a GridView or a LayoutView, which is why CreateGanttSeries
            // dispatches on its type.
            if (myTabPage != null && myTabPage.Controls.Count > 0 && myTabPage.Controls[0] is PDSGridControl)
                myTopMostBaseView = ((PDSGridControl)myTabPage.Controls[0]).GridControl.MainView;
            return myTopMostBaseView;
        }

        /// <summary>
        /// Save all layouts to file
        /// </summary>
        public void SaveAllLayoutsToFile()
        {
            //  ask if they would like to see the file?
            DialogResult lMsgResult = MessageBox.Show("Do you wish to see the content of the file(s)?", "See file content?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Cancel stops before any file is written; No is the default button, and only Yes
            // turns on showing the file content.
            if (lMsgResult == DialogResult.Cancel) return;
            bool lShowFile = lMsgResult == DialogResult.Yes;

            // Every tab's first control is cast to PDSGridControl, and tabs whose grid has no top
            // view are skipped.
            for (int i = 0; i < gXtraTabControl1.TabPages.Count; i++)
            {
                XtraTabPage myTabPage = gXtraTabControl1.TabPages[i];
                PDSGridControl myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];

                GridView topXtraGridControl = myPDSGridControl.GetTopMostGridView();
                if (topXtraGridControl != null)
                    GridUtil.SaveAllLayoutsForGridViewToFile(topXtraGridControl, "", true, lShowFile, true);

            }
        }
        /// <summary>
        /// Restore all layouts from file
        /// </summary>
        public void RestoreAllLayoutsFromFile()
        {
            // Restores every tab and does not apply the top grids' layouts to the current sub
            // grids.
            RestoreAllLayoutsFromFile(false, false);
        }
        public void RestoreAllLayoutsFromFile(bool pRestoreCurrentTabOnly, bool pUseTopGridsForCurrentSubGrids)
        {
            for (int i = 0; i < gXtraTabControl1.TabPages.Count; i++)
                if (!pRestoreCurrentTabOnly || i == gXtraTabControl1.SelectedTabPageIndex)
                {
                    XtraTabPage myTabPage = gXtraTabControl1.TabPages[i];
                    PDSGridControl myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];

                    GridView topXtraGridControl = myPDSGridControl.GetTopMostGridView();
                    if (topXtraGridControl != null)
                        Proteus.Util.PDSGridUtil.RestoreAllLayoutsForGridViewFromFile(topXtraGridControl, "", true, true, pUseTopGridsForCurrentSubGrids);
                }
        }

        // set the caption of the tabs from the active filter
        public bool SetTabCaptions()
        {
            bool retVal = false;

            for (int i = 0; i < gXtraTabControl1.TabPages.Count; i++)
            {
                XtraTabPage myTabPage = gXtraTabControl1.TabPages[i];
                PDSGridControl myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];

                GridView topGridControl = myPDSGridControl.GetTopMostGridView();
                if (topGridControl != null)
                {
                    PDSTable lPDSTable = ((Proteus.Data.PDSGridInfo)topGridControl.Tag).PDSTable;

                    string lParentStringFilter = "";
                    try
                    {
                        // The visible count comes from the table's view under the filters
                        // inherited from parent tables, and the total counts non-deleted rows
                        // only.
                        lParentStringFilter = ActiveFilterStrings.GetParentFilter(gPDSTableList, lPDSTable);
                        DataView lDataView = lPDSTable.GetFilteredDataView(lParentStringFilter);

                        myTabPage.Text = string.Format(TABCAPTION_FORMATSTRING, lPDSTable.Name, lDataView.Count, lPDSTable.CountNumberOfNonDeletedRows());
                    }
                    catch (Exception ex)
                    {
                        BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "SetTabCaptions Failed : " + lParentStringFilter + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                        // On failure the visible count is shown as "??"; a string ignores the n0
                        // format, so the caption reads like "Tasks (?? of 5,000)".
                        myTabPage.Text = string.Format(TABCAPTION_FORMATSTRING, lPDSTable.Name, "??", lPDSTable.CountNumberOfNonDeletedRows());
                    }
                }
            }
            return retVal;
        }

        public bool SetPDSGridControlFilterStrings(ActiveFilterStringList pActiveFilterStringList)
        {
            bool retVal = false;

            for (int i = 0; i < gXtraTabControl1.TabPages.Count; i++)
            {
                XtraTabPage myTabPage = gXtraTabControl1.TabPages[i];
                if (myTabPage.Controls.Count > 0)
                {
                    PDSGridControl myPDSGridControl = (PDSGridControl)myTabPage.Controls[0];
                    // Filter and row-count handlers are detached around SetFilter and reattached
                    // afterwards, so applying the new filter does not fire them part-way through;
                    // tabs with no controls are skipped.
                    myPDSGridControl.ClearFilterEvent();
                    myPDSGridControl.ClearRowCountChangedEvent();

                    myPDSGridControl.SetFilter(pActiveFilterStringList);
                    
                    myPDSGridControl.SetFilterEvent();
                    myPDSGridControl.SetRowCountChangedEvent();
                }
            }
            return retVal;
        }

        public void SetPivotFilter(ActiveFilterStringList pActiveFilterStrings)
        {
            //set new filters
            for (int i = 0; i < cTabPivots.TabPages.Count; i++)
            {
                // Pivot tab i is paired with table i by position, so the pivot tabs must be in the
                // same order as the table list; a failure on one tab is logged and the remaining
                // tabs are still updated.
                PivotChartControl pivotChartControl = (PivotChartControl)cTabPivots.TabPages[i].Controls[0];
                PDSTable lPDSTable = gPDSTableList.GetPDSTable(i);
                try
                {
                    string lParentStringFilter = pActiveFilterStrings.GetParentFilter(gPDSTableList, lPDSTable);
                    // Each pivot gets a newly filtered data view built from the parent-table
                    // filter, with an empty sort expression.
                    DataView lNewPivotDataView = lPDSTable.GetFilteredAndSortedDataView(lParentStringFilter, "");
                    pivotChartControl.PivotGridControl.DataSource = lNewPivotDataView;
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "SetPivotFilter filters failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }
        }

        /// <summary>
        /// Need to do all the subgrids when unchecking the group filter.  Sets the layout called to determine
        /// whether there are group filters in place.
        /// </summary>
        /// <param name="pPDSGridControl"></param>
        public int DoLayoutForSubGrids(PDSGridControl pPDSGridControl)
        {
            int retVal = 0;
            GridView lGridView = (GridView)pPDSGridControl.ActiveObject;
            // Nothing is done unless the grid has detail levels, in which case retVal stays 0.
            if (lGridView.GridControl.LevelTree != null && lGridView.GridControl.LevelTree.Nodes != null && lGridView.GridControl.LevelTree.Nodes.Count > 0)
            {
                // Layout handlers are detached while the detail templates are relaid out, so these
                // LayoutChanged calls do not re-enter gGanttGridView_Layout, and they are
                // reattached at the end.
                pPDSGridControl.ClearLayoutEvent();
                pPDSGridControl.Layout -= new EventHandler(gGanttGridView_Layout);

                for (int i = 0; i < lGridView.GridControl.LevelTree.Nodes.Count; i++)
                {
                    GridLevelNode myLevelNode = lGridView.GridControl.LevelTree.Nodes[i];
                    bool myCheckNode = (myLevelNode != null);
                    // From each root level only the first-child chain is followed; a root with a
                    // chain three levels deep plus a second root with no children returns 4.
                    while (myCheckNode)
                    {
                        ((GridView)myLevelNode.LevelTemplate).LayoutChanged();

                        if (myLevelNode.Nodes != null && myLevelNode.Nodes.Count > 0)
                        {
                            myLevelNode = myLevelNode.Nodes[0];
                        }
                        else
                            myCheckNode = false;
                        retVal++;
                    }
                }
                pPDSGridControl.SetLayoutEvent();
                pPDSGridControl.Layout += new EventHandler(gGanttGridView_Layout);
            }
            return retVal;
        }

        public int CreateGanttSeries(bool pResetBottomMargin)
        {
            int retVal = 0;

            // The grid is taken from the selected tab's first control, which may be a plain
            // GridControl or a PDSGridControl.
            XtraTabPage lXtraTabPage = gXtraTabControl1.SelectedTabPage;
            GridControl lGridControl = null;
            if (lXtraTabPage != null && lXtraTabPage.Controls.Count > 0)
            {
                if (lXtraTabPage.Controls[0] is GridControl)
                    lGridControl = (GridControl)lXtraTabPage.Controls[0];
                else if (lXtraTabPage.Controls[0] is PDSGridControl)
                    lGridControl = ((PDSGridControl)lXtraTabPage.Controls[0]).GridControl;

                // Grid views and layout views each use their own series builder, and the chart
                // data is refreshed after either; any other view type leaves the result at 0 with
                // no refresh.
                if (lGridControl.MainView is GridView)
                {
                    retVal = CreateGanttSeries((GridView)lGridControl.MainView);
                    gGanttChartControl.RefreshData();
                }
                else if (lGridControl.MainView is LayoutView)
                {
                    retVal = CreateGanttSeries((LayoutView)lGridControl.MainView);
                    gGanttChartControl.RefreshData();
                }
            }
            return retVal;
        }
    }
}
