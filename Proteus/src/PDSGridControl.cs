/*
 * Shows a PDSTable in a DevExpress grid, with child tables as nested detail grids and a card view
 * as an alternative view, for interactive use or for printing reports. Init (interactive) or
 * Create and InitForReport (report) build one detail view per child table through the recursive
 * InitChildren and register each in the level tree. They then apply saved layouts, filters and
 * column settings. Grid events come back out as this control's own events through handlers that
 * share the HandlingEvent flag against re-entry and record the sending view in ActiveObject.
 * Layouts are saved and restored as strings per view, found by layout index or by the table index
 * in each view's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Data;
using Proteus.Util;
using BRAVEBEX.QA;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace Proteus
{ 
    public partial class PDSGridControl : System.Windows.Forms.UserControl    {
        /// <summary>
        /// Pixel height of the detail tab strip; gGanttGridView_CalcRowHeight adds its difference
        /// from the row height to the pixels it takes from master rows when detail tabs are shown.
        /// </summary>
        private const int DETAIL_TAB_HEIGHT = 24;
        /// <summary>
        /// Pixel height of a detail view's column header; CalcRowHeight adds its difference from
        /// the row height when an expanded detail shows headers.
        /// </summary>
        private const int COLUMN_HEADER_HEIGHT = 24;

        /// <summary>
        /// One serialized appearance string per group level, made in Init by splitting the style
        /// definition on '|'; entry i styles group level i, and deeper levels keep their default
        /// look.
        /// </summary>
        private string[] gGroupLevelStyles;
        /// <summary>
        /// Per-table filter strings; SetFilter and MasterRowExpanded read from it to filter the top
        /// grid and each expanded detail grid.
        /// </summary>
        private ActiveFilterStringList	             gActiveFilterStringList	   = null;
        /// <summary>
        /// The master table bound to the top grid; its Index is compared with each view's table
        /// index to tell the top view from detail views.
        /// </summary>
        private PDSTable                       	 gPDSTable				       = null;
        /// <summary>
        /// All tables of the data set; InitChildren and SetLayout ask it for the children of a
        /// table by index.
        /// </summary>
        private PDSTableList                   	 gPDSTableList			     = null;
        private FilterGridControl                gPDSGrid;
        /// <summary>
        /// Holder of the default layouts, whose UserData is a GridLayout; SaveAsDefaultLayoutView
        /// writes the card view layout into it and stores it.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.FolderHierarchyData	gDefaultGridLayouts  = null;
        private FilterGridView                   gGanttGridView   = null;
        private QSLayoutView                     gGanttLayoutView = null;
        private LayoutViewCard layoutViewCard1;
        /// <summary>
        /// The view or control that raised the most recent forwarded event, so subscribers of this
        /// control's events can tell which nested view the event came from.
        /// </summary>
        private object			gActiveObject        = null;
        /// <summary>
        /// Set to Resize by the SizeChanged handler before Layout is raised; callers read and reset
        /// it through UserInteractiveType.
        /// </summary>
        private UserInteractiveType				 gUserInteractiveType = UserInteractiveType.None;
        /// <summary>
        /// When true the top grid gets the auto filter row, the MRU filter lists and a filter panel
        /// that is always shown; child views get the reduced filter options whatever this holds.
        /// </summary>
        private bool gUseGridFilter = true;
        /// <summary>
        /// When false, expanding a master row does not raise Layout.
        /// </summary>
        private bool gDoLayoutOnExpand  = true;
        /// <summary>
        /// Base row height in pixels that CalcRowHeight shrinks or keeps for each row; the
        /// GanttGridRowHeight setter normalizes values written through it.
        /// </summary>
        private int gGanttGridRowHeight = 25;
        private bool gShowDetailTabs = false;
        /// <summary>
        /// Re-entry guard shared by the forwarding handlers. It starts true, so the guarded
        /// handlers return at once until MasterRowExpanded or a caller through the HandlingEvent
        /// property clears it.
        /// </summary>
        private bool gHandlingEvent  = true;
        /// <summary>
        /// While true, changes reported by the tables are not forwarded as CellValueChanged;
        /// SetFilteredGridRowValues holds it true during bulk updates.
        /// </summary>
        private bool gIgnoreRowChangeEvent  = false;
        private bool gBlockingFilter = false;
        /// <summary>
        /// Set while a master row in a detail view is expanding, and cleared on expand;
        /// gGanttGridView_Layout ignores layout changes while it is set.
        /// </summary>
        private bool gDatailMasterRowExpanding = false;
        /// <summary>
        /// Set while a master row in a detail view is collapsing, and cleared on collapse; it
        /// silences gGanttGridView_Layout in the same way as the expanding flag.
        /// </summary>
        private bool gDatailMasterRowCollapsing = false;
        /// <summary>
        /// Set by InitForReport; it makes CalcRowHeight give every row the fixed base height and
        /// group rows one pixel more.
        /// </summary>
        private bool gDoReport = false;
        /// <summary>
        /// Report options given to Create; GetCleanGridControl reads them through the matching
        /// properties to configure the grid it builds.
        /// </summary>
        private bool gReportEpandAllDetails = false;
        private bool gReportExpandGroups = false;
        private bool gReportIncludeGanttChart = false;
        /// <summary>
        /// Fixed row and group row height used for report grids that include the Gantt chart.
        /// </summary>
        private int gReportRowHeight = 20;

        /// <summary>
        /// Supplies cell, column and row indicator tooltips through
        /// toolTipController1_GetActiveObjectInfo; it accepts HTML text.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;

        /// <summary>
        /// Created with the control and shown by callers; Init gives it the table list, filters,
        /// image list and the top grid view as its source of fields.
        /// </summary>
        private PivotChartControl gPivotChartControl = new PivotChartControl();

        #region Constructors...
        /// <summary>
        /// Builds a control for printing. The layout is copied without the card view item (252) and
        /// item 255, InitForReport applies it, and then print, height and editor settings are
        /// adjusted on the main view. When pGridLayout is null, only the constructor has run on the
        /// returned control.
        /// </summary>
        public static PDSGridControl Create(GridLayout pGridLayout, Workspace pWorkspace, PDSTableList pPDSTableList, PDSTable pPDSTable, ActiveFilterStringList pActiveFilterStringList, bool pEpandAllDetails, bool pExpandGroups, bool pIncludeGanttChart, int pRowHeight, ImageList pImageList)
        {
            // Passing false for the grid filter keeps the interactive filter row and panel off the
            // report grid.
            PDSGridControl lPDSGridControl = new PDSGridControl(pPDSTableList, pPDSTable, false);
            lPDSGridControl.ReportEpandAllDetails = pEpandAllDetails;
            lPDSGridControl.ReportExpandGroups = pExpandGroups;
            lPDSGridControl.ReportIncludeGanttChart = pIncludeGanttChart;
            lPDSGridControl.ReportRowHeight = pRowHeight;
            GridLayout lGridLayout = new GridLayout();
            if (pGridLayout != null) {
                // Walks the items from last to first, so lGridLayout holds the kept items in
                // reverse order of the source layout.
                for (int I = pGridLayout.Items.Count - 1; I >= 0; I--) {
                    GridLayoutItem item = (GridLayoutItem)pGridLayout.Items[I];
                    if (item.LayoutIndex != 252 && item.LayoutIndex != 255)
                        lGridLayout.Items.Add(item);
                }
                
                // The Gantt part of the width as a fraction: a splitter at 70 percent gives (100 -
                // 70) / 100 = 0.3. Without the chart it stays 0.
                double ganttWidthPercent = 0;
                if (pIncludeGanttChart)
                    ganttWidthPercent = (100d - pGridLayout.GridVsGanttSplitterPercent) / 100d; 

                lPDSGridControl.InitForReport(pWorkspace, ganttWidthPercent, lGridLayout, pActiveFilterStringList, pEpandAllDetails, pExpandGroups, false);

                // The first view of the collection is the main view added first by
                // InitializeComponent.
                GridView gridView = (GridView)lPDSGridControl.GridControl.Views[0];

                gridView.OptionsPrint.PrintFilterInfo = true;

                // Groups are opened both on the view and, through AutoExpandAllGroups, for rows
                // that are regrouped later.
                if (pExpandGroups)
                    gridView.OptionsBehavior.AutoExpandAllGroups = true;

                if (pIncludeGanttChart)
                {
                    // With the Gantt chart, data rows and group rows get the same fixed height and
                    // grouping by the user is turned off. Without it, rows grow to fit their
                    // content.
                    gridView.GroupRowHeight = pRowHeight;
                    gridView.RowHeight = pRowHeight;
                    gridView.OptionsCustomization.AllowGroup = false;
                }
                else
                    gridView.OptionsView.RowAutoHeight = true;

                // The setter maps -1 to 25 and anything below 20 to 22, so a report always gets a
                // usable base row height.
                lPDSGridControl.GanttGridRowHeight = lPDSGridControl.GetMinColumnHeight();
                foreach (GridColumn gridColumn in gridView.Columns)
                {
                    // A column whose unbound expression starts with 'CONTROLTYPE: is given a
                    // custom editor. For the expression 'CONTROLTYPE:Progress', splitting on ':'
                    // gives Progress' and removing quotes leaves Progress as the control type
                    // name.
                    if (gridColumn.UnboundExpression.StartsWith("'CONTROLTYPE:"))
                    {
                        string lControlTypeName = gridColumn.UnboundExpression.Split(":".ToCharArray())[1].Replace("'", "").Trim();
                        RepositoryItem repositoryItemEditorControl = CreateControls.CreateRepositoryItemEditorControl(gridColumn, lControlTypeName, pImageList, null, null);
                        gridColumn.ColumnEdit = repositoryItemEditorControl;
                    }
                    else
                        gridColumn.ColumnEdit = null;
                }
            }
            return lPDSGridControl;
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public PDSGridControl()
        {
            // Used by the designer; the table list and table stay unset.
            InitializeComponent();
        }

        /// <summary>
        /// Main constructor. The table fields are stored before InitializeComponent, and pPDSTable
        /// must not be null because its RowChanged event is subscribed here.
        /// </summary>
        public PDSGridControl(PDSTableList pPDSTableList, PDSTable pPDSTable, bool pUseGridFilter)
        {
            gPDSTableList = pPDSTableList;
            gPDSTable = pPDSTable;
            gUseGridFilter = pUseGridFilter;
            
            InitializeComponent();

            // The pivot grid works on the same table that the grid shows.
            PivotChartControl.PivotGridControl.PDSTable = pPDSTable;
            gPDSTable.RowChanged += PDSTable_RowChanged;
        }
        #endregion
        
        #region Public Events...

        /// <summary>
        /// Raised with the grid view as sender rather than this control, and only when
        /// HandlingEvent is false.
        /// </summary>
        [Category("Property Changed"),
        Description("Occurs when the number of visible records is changed within a View.")]
        public event EventHandler RowCountChanged;

        /// <summary>
        /// Raised with this control as sender after a group row of the top view expands, unless
        /// another forwarded event is in progress.
        /// </summary>
        [Category("Behavior"),
        Description("Fires immediately after a group row has been expanded.")]
        public event RowEventHandler GroupRowExpanded;

        /// <summary>
        /// Raised with this control as sender after a group row of the top view collapses, unless
        /// another forwarded event is in progress.
        /// </summary>
        [Category("Behavior"),
        Description("Fires immediately after a group row has been collapsed.")]
        public event RowEventHandler GroupRowCollapsed;

        /// <summary>
        /// Raised for the top view and every interactive child view; ActiveObject tells which view
        /// scrolled.
        /// </summary>
        [Category("Property Changed"),
        Description("Fires when the View is scrolled vertically.")]
        public event EventHandler TopRowChanged;

        /// <summary>
        /// Fires immediately after a cell's value has been changed.
        /// </summary>
        [Category("Property Changed"),
        Description("Fires immediately after a cell's value has been changed.")]
        public event QSCellValueChangedEventHandler CellValueChanged;
        
        /// <summary>
        /// Raised for selection changes in the top view and in child views, while the layout
        /// handlers are attached and no other forwarded event is in progress.
        /// </summary>
        [Category("Property Changed"),
        Description("Fires when row/cell selection is changed in multiple selection mode.")]
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Hides Control.MouseUp and is raised from the grid's own MouseUp; code that subscribes
        /// through a Control reference gets the base event instead.
        /// </summary>
        public new event MouseEventHandler MouseUp;

        /// <summary>
        /// Shares its name with Control.Layout and hides it with another delegate type. It is
        /// raised for view layout changes, control resizing, master row collapse in child views and
        /// master row expansion.
        /// </summary>
        [Category("Action"),
        Description("Fires immediately after a View's layout has been changed.")]
        public event EventHandler Layout;

        /// <summary>
        /// Raised with the view as sender; unlike the other forwarded events it is not guarded by
        /// HandlingEvent.
        /// </summary>
        [Category("Property Changed"),
        Description("Occurs when a column's filter condition is changed.")]
        public event EventHandler ColumnFilterChanged;

        /// <summary>
        /// Hides Control.KeyDown; it is raised for keys other than the copy shortcuts that the grid
        /// handles itself.
        /// </summary>
        [Category("Key"),
        Description("Fires when a key is pressed while the View has focus.")]
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Raised from the card view with that view as sender.
        /// </summary>
        [Category("Property Changed"),
        Description("Fires in response to changing row focus.")]
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        #endregion
        
        #region Public Properties...
        /// <summary>
        /// Must be set before columns are configured, because ApplyConfigSettingsToColumns looks up
        /// the data set in Workspace.DataSets.
        /// </summary>
        public Workspace
                Workspace { get; set; }
        public MainForm
                MainForm { get; set; }

        
        /// <summary>
        /// The grid created by the designer; the setter discards the value.
        /// </summary>
        public GridControl
                GridControl
        { get { return gPDSGrid; }
          set { }
        }

        /// <summary>
        /// The first view of the grid when it is a GridView, otherwise null; most public helpers
        /// below work on this view.
        /// </summary>
        public GridView
                GridView
        {
            get
            {
                if (gPDSGrid.Views.Count > 0)
                    if (gPDSGrid.Views[0] is GridView)
                        return (GridView) gPDSGrid.Views[0];
                    else
                        return null;
                else
                    return null;
                    
            }
            // Writes are ignored; the first view can only be changed through the grid itself.
            set { }
        }

        public PivotChartControl
                PivotChartControl
        {
            // The same instance for the lifetime of the control, created at field initialization.
            get { return gPivotChartControl; }
        }
        
        public BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList
                ActiveFilterStringList
        {
            get { return gActiveFilterStringList; }
            set { gActiveFilterStringList = value; }
        }

          
        public bool
                DoLayoutOnExpand
        {
            get { return gDoLayoutOnExpand; }
            set { gDoLayoutOnExpand = value; }
        }

        public PDSTable
                PDSTable
        {
            get { return gPDSTable; }
        }

        /// <summary>
        /// Values go through a normalizing setter: -1 becomes 25, 15 becomes 22, and 20 or more is
        /// kept as given.
        /// </summary>
        public int
                GanttGridRowHeight
        {
            get { return gGanttGridRowHeight; }
            set
            {
                gGanttGridRowHeight = value;
                
                if (gGanttGridRowHeight == -1)
                    gGanttGridRowHeight = 25;
                else if (gGanttGridRowHeight < 20)
                    gGanttGridRowHeight = 22;
            }
        }
        
        public object
                ActiveObject
        {
            get { return gActiveObject; }
            // Only this control's event handlers set it, so it always names a view or control of
            // this grid.
            private set { gActiveObject = value; }
        }

        public UserInteractiveType
                UserInteractiveType
        {
            get { return gUserInteractiveType; } 
            set { gUserInteractiveType = value; } 
        }

        /// <summary>
        /// Shows the detail tabs at the bottom of the grid, if there are multiple childrens
        /// </summary>
        public bool
               ShowDetailTabs 
        {
            get { return gShowDetailTabs; } 
            set { gShowDetailTabs = value; } 
        } 

        public bool
               HandlingEvent 
        {
            get { return gHandlingEvent; } 
            set { gHandlingEvent = value; } 
        }

        /// <summary>
        /// Checked together with HandlingEvent in gPDSTable_QSDataRowChanged.
        /// </summary>
        public bool
               IgnoreRowChangeEvent
        {
            get { return gIgnoreRowChangeEvent; }
            set { gIgnoreRowChangeEvent = value; }
        }

        public bool
               BlockingFilter 
        {
            get { return gBlockingFilter; } 
            set { gBlockingFilter = value; } 
        }

        /// <summary>
        /// Copied into the clean grid built by GetCleanGridControl to open all detail rows for
        /// printing.
        /// </summary>
        public bool
               ReportEpandAllDetails 
        {
            get { return gReportEpandAllDetails; } 
            set { gReportEpandAllDetails = value; } 
        }

        public bool
               ReportExpandGroups 
        {
            get { return gReportExpandGroups; } 
            set { gReportExpandGroups = value; } 
        }

        public bool
               ReportIncludeGanttChart
        {
            get { return gReportIncludeGanttChart; }
            set { gReportIncludeGanttChart = value; }
        }
        
        public int
               ReportRowHeight 
        {
            get { return gReportRowHeight; } 
            set { gReportRowHeight = value; } 
        }

        #endregion

        /// <summary>
        /// Subscribed in the constructor; it does nothing with the change.
        /// </summary>
        private void PDSTable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
        }

        /// <summary>
        /// Applies the filter settings of the grid-filter flag and default column properties to the
        /// top view, then rebuilds its group summaries from the data set configuration. It always
        /// targets the top view, even when called from LoadLayout for a child view.
        /// </summary>
        private void ApplyConfigSettingsToColumns()
        {
            EnableInternalFilterControl(gGanttGridView, gUseGridFilter);
            GridUtil.SetDefaultColumnProperties(gGanttGridView, gUseGridFilter);

            ProteusDataSet pds = Workspace.DataSets.Find(gPDSTable.ProteusDataSetIndex);
            // The summaries are only replaced when the data set defines some, so a data set with
            // none keeps the view's current group summaries.
            if (pds != null && pds.GroupSummaryItems.Count > 0)
                CreateGroupSummaryItems(gGanttGridView, pds.GroupSummaryItems);
        }
        
        /// <summary>
        /// Prepares a view for printing: details are printed, and groups and all detail rows are
        /// optionally expanded. Then, for each first-level node of the level tree, the chain of
        /// first children is followed and PrintDetails is enabled on each template that has
        /// children of its own. For a chain A, B, C, templates A and B are set and C is not.
        /// </summary>
        private static void SetOptionsPrintExpandAllDetails(GridView pGridView, int pLevel, bool pExpandAllDetail, bool pExpandAllGroups)
        {
            pGridView.OptionsPrint.PrintDetails = true;
            if (pExpandAllGroups)
            {
                pGridView.ExpandAllGroups();
                pGridView.OptionsPrint.ExpandAllGroups = true;
            }

            if (pExpandAllDetail)
            {
                Log.AddTraceMessage(LogInfoType.Trace, "SetOptionsPrintExpandAllDetails, pExpandAllDetail");
                GridUtil.ExpandCollapseChildRows(pGridView, true, true);
            }

            // The level tree is read from the view's grid control, so for a view on a new grid
            // without detail levels the loop below does nothing.
            if (pGridView.GridControl.LevelTree != null && ((GridLevelNode)pGridView.GridControl.LevelTree).Nodes != null && ((GridLevelNode)pGridView.GridControl.LevelTree).Nodes.Count > 0)
            {
                for (int I = 0; I < ((GridLevelNode)pGridView.GridControl.LevelTree).Nodes.Count; I++)
                {
                    GridLevelNode detailNode = ((GridLevelNode)pGridView.GridControl.LevelTree).Nodes[I];
                    int Ctr = pLevel;
                    while (detailNode != null)
                    {
                        if (detailNode.Nodes != null && detailNode.Nodes.Count > 0)
                        {
                            if (detailNode.LevelTemplate is GridView)
                            {
                                GridView gridView = (GridView)detailNode.LevelTemplate;
                                gridView.OptionsPrint.PrintDetails = true;
                            }
                            // Only the first child at each depth is followed, so templates of a
                            // second child at a deeper level are not reached.
                            detailNode = detailNode.Nodes[0];
                            Ctr++;
                        }
                        else
                            detailNode = null;
                    }
                }
            }
        }

        /// <summary>
        /// Report variant of the child view factory: it creates a filter view for a child table,
        /// tags it with its table, parent view and top table index, and adds it to the grid. Unlike
        /// the interactive overload it subscribes to no events and adds no columns.
        /// </summary>
        private FilterGridView CreatedChildGrid(int pTopIndex, PDSTable pPDSTable, GridView pParentGridView)
        {
            FilterGridView lGridView = new FilterGridView(gPDSGrid, "Grid");
            lGridView.Name = "ChildGrid_" + pPDSTable.RelationsName;

            lGridView.OptionsView.ShowGroupPanel = false;
            // GetGridView, SetRelationName and CalcRowHeight all read the table from this Tag, so
            // each view must be tagged before those run.
            lGridView.Tag = new PDSGridInfo(pPDSTable, pParentGridView, pTopIndex, (pPDSTable).Index);

            lGridView.OptionsView.ShowHorizontalLines = gGanttGridView.OptionsView.ShowHorizontalLines;
            EnableInternalFilterControl(lGridView, false);
            GridUtil.SetDefaultColumnProperties(lGridView, false);                
            gPDSGrid.ViewCollection.Add(lGridView);

            lGridView.ViewCaption = pPDSTable.Name;
            return lGridView;
        }

        /// <summary>
        /// Report variant of the recursive builder. Children of the top table are added under the
        /// level tree root, and deeper children under their parent's node, depth first. For a table
        /// with children A and B, both hang from the root and detail tabs are turned on; a child C
        /// of A is added under A's node before B is handled.
        /// </summary>
        private int InitChildren(int pTopIndex, PDSTable pParentPDSTable, FilterGridView pParentGridView, GridLevelNode pGridLevelNode)
        {
            int ctrChildGrids = 0;
            List<PDSTable>                  lPDSTables            = null;
            lPDSTables            = gPDSTableList.GetChildenPDSTables(pParentPDSTable.Index, false);
            
            if (lPDSTables != null && lPDSTables.Count > 0)
            {
                foreach (PDSTable vPDSTable in lPDSTables)
                {
                    FilterGridView lGridView = CreatedChildGrid(pTopIndex, vPDSTable, pParentGridView);
                    // Detail views take the parent's Gantt width fraction, so every level reserves
                    // the same share for the chart.
                    lGridView.GanttPercent = pParentGridView.GanttPercent;
                    GridLevelNode lGridLevelNode = null;
                    if (pGridLevelNode != null)
                        lGridLevelNode = pGridLevelNode.Nodes.Add(vPDSTable.RelationsName, lGridView);
                    else
                    {
                        // Registering the node under the table's relation name ties the detail
                        // view to the data relation of that name in the bound data.
                        lGridLevelNode = ((GridLevelNode)GridControl.LevelTree).Nodes.Add(vPDSTable.RelationsName, lGridView);
                        if (lPDSTables != null && lPDSTables.Count > 0)
                        {
                            // Sets both the stored flag and the view option: tabs are shown only
                            // when the top table has more than one child.
                            ShowDetailTabs = gGanttGridView.OptionsDetail.ShowDetailTabs = lPDSTables.Count > 1;
                        }
                    }
                    ctrChildGrids += InitChildren(pTopIndex, vPDSTable, lGridView, lGridLevelNode);
                }
            }
            return ctrChildGrids;
        }

        /// <summary>
        /// Sets up the control for a report. The order matters: tags are set first because
        /// InitChildren, SetLayout and GetGridView find views by the table index in their Tag.
        /// Layouts are applied before relation names are set. SetFilter gives the grid its data,
        /// and the print options and column settings follow.
        /// </summary>
        public void InitForReport(Workspace pWorkspace, double pGanttWidthPercent, GridLayout pGridLayout, ActiveFilterStringList pActiveFilterStringList, bool pExpandAllDetail, bool pExpandGroups, bool pUseGridFilter)
        {
            // From here on CalcRowHeight uses fixed report heights instead of the compensation for
            // expanded details.
            gDoReport = true;

            Workspace = pWorkspace;
            
            gActiveFilterStringList = new ActiveFilterStringList(GetLogSource());
            gUseGridFilter = pUseGridFilter;
            ActiveFilterStringList = pActiveFilterStringList;

            // The top views get no parent view and config index 0, which LoadLayout uses to
            // recognize the first grid.
            gGanttGridView.Tag = new PDSGridInfo(gPDSTable, null , gPDSTable.Index, 0);
            gGanttLayoutView.Tag = new PDSGridInfo(gPDSTable, null, gPDSTable.Index, 0);

            gGanttGridView.GanttPercent = pGanttWidthPercent;

            InitChildren(gPDSTable.Index, gPDSTable, gGanttGridView, null);
            SetLayout(pGridLayout);
            SetRelationName();
            SetFilter(pActiveFilterStringList);
            SetOptionsPrintExpandAllDetails(gGanttGridView, gPDSTable.Level, pExpandAllDetail, pExpandGroups);
            ApplyConfigSettingsToColumns();
            // Row heights are only computed by the handler when groups are expanded; otherwise the
            // view's own heights apply.
            if (pExpandGroups)
                gGanttGridView.CalcRowHeight += gGanttGridView_CalcRowHeight;
        }

        /// <summary>
        /// Sets one of two filter option sets on a view and returns true; it returns false only for
        /// a null view. Both sets keep the filter editor, table values in filter popups and column
        /// filtering. The grid-filter set also turns on MRU lists, the new custom filter dialog,
        /// the auto filter row and an always visible filter panel, which the other set turns off or
        /// hides.
        /// </summary>
        private bool EnableInternalFilterControl(GridView pGridView, bool pUseGridFilter)
        {
            bool lFlag = false;
            if (pGridView != null)
            {
                if (pUseGridFilter)
                {
                    pGridView.OptionsFilter.AllowColumnMRUFilterList = true;
                    pGridView.OptionsFilter.AllowFilterEditor = true;
                    pGridView.OptionsFilter.AllowMRUFilterList = true;
                    pGridView.OptionsFilter.UseNewCustomFilterDialog = true;
                    pGridView.OptionsView.ShowAutoFilterRow = true;
                    pGridView.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
                    pGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.ShowAlways;
                    pGridView.OptionsCustomization.AllowFilter = true;
                    lFlag = true;
                }
                else
                {
                    pGridView.OptionsFilter.AllowColumnMRUFilterList = false;
                    pGridView.OptionsFilter.AllowFilterEditor = true;
                    pGridView.OptionsFilter.AllowMRUFilterList = false;
                    pGridView.OptionsFilter.UseNewCustomFilterDialog = false;
                    pGridView.OptionsView.ShowAutoFilterRow = false;
                    pGridView.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
                    pGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                    pGridView.OptionsCustomization.AllowFilter = true;
                    lFlag = true;
                }
            }

            return lFlag;
        }

        #region CreatedChildGrid
        /// <summary>
        /// Interactive variant of the child view factory. The child view gets the same handlers as
        /// the top view, so its scrolling, editing, selection, key and expand events travel through
        /// this control's events with the child recorded as ActiveObject. It also subscribes to its
        /// table's row change event and sets up columns and sorting.
        /// </summary>
        private GridView CreatedChildGrid(int pTopIndex, PDSTable pPDSTable, GridView pParentGridView, PopupMenuShowingEventHandler pGridMenuEventHandler)
        {
            FilterGridView lGridView = new FilterGridView(gPDSGrid, "Grid");
            lGridView.Name = "ChildGrid_" + pPDSTable.RelationsName;

            lGridView.OptionsView.ShowGroupPanel = false;
            EnableInternalFilterControl(lGridView, false);
            lGridView.Tag = new PDSGridInfo(pPDSTable, pParentGridView, pTopIndex, pPDSTable.Index);
            lGridView.TopRowChanged += gGanttGridView_TopRowChanged;
            lGridView.CalcRowHeight += gGanttGridView_CalcRowHeight;
            lGridView.ShowingEditor += gGanttGridView_ShowingEditor;

            lGridView.OptionsView.ShowHorizontalLines = gGanttGridView.OptionsView.ShowHorizontalLines;
            lGridView.SelectionChanged += gGanttGridView_SelectionChanged;
            // The context menu handler comes from the caller of Init and is shared by every view.
            lGridView.PopupMenuShowing += pGridMenuEventHandler;
            lGridView.OptionsSelection.MultiSelect = true;
            lGridView.CustomColumnSort += gGanttGridView_CustomColumnSort;
            lGridView.CellValueChanged += gGanttGridView_CellValueChanged;
            lGridView.KeyDown += gGanttGridView_KeyDown;
            lGridView.FocusedRowChanged += vGridView_FocusedRowChanged;
            lGridView.RowCellStyle += gGanttGridView_RowCellStyle;
            // Several master rows may be open at once in a child view, unlike the single-detail
            // default.
            lGridView.OptionsDetail.AllowOnlyOneMasterRowExpanded = false;
            lGridView.MasterRowExpanding += vGridView_MasterRowExpanding;
            lGridView.MasterRowExpanded += gGanttGridView_MasterRowExpanded;
            lGridView.MasterRowCollapsing += vGridView_MasterRowCollapsing;
            lGridView.MasterRowCollapsed += vGridView_MasterRowCollapsed;
            // Edited rows keep their place until focus leaves them, so a sort or filter does not
            // move a row while it is being edited.
            lGridView.OptionsBehavior.ImmediateUpdateRowPosition = false;
            lGridView.OptionsView.AllowHtmlDrawHeaders = true;
            lGridView.OptionsDetail.AllowZoomDetail = false;
            // Changes in the child table are reported through gPDSTable_QSDataRowChanged, which
            // then searches the top view's data source for the row.
            pPDSTable.QSDataRowChanged += gPDSTable_QSDataRowChanged;

            // The view is added to the grid before its columns are created from the table.
            gPDSGrid.ViewCollection.Add(lGridView);
            lGridView.PopulateColumns(pPDSTable);
            GridUtil.SetDefaultColumnProperties(lGridView, false);
            lGridView.ViewCaption = pPDSTable.Name;
            GridUtil.SetNeededGridSettings(lGridView);
            
            // The pattern hides columns whose names start with an underscore, such as the
            // _RowFormat, _CellFormat_ and _ToolTip_ helpers; the style and tooltip handlers still
            // read those hidden columns.
            GridUtil.HideColumnsMatchingPattern(lGridView, "^_");
            PDSGridUtil.SetSortOn_Original_Start(lGridView, pPDSTable);
            return lGridView;
        }

        /// <summary>
        /// Ends a collapse in a child view. The flag is cleared so layout events pass again, and
        /// Layout is raised with the top view, not the collapsing view, as ActiveObject.
        /// </summary>
        private void vGridView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            gDatailMasterRowCollapsing = false;
            ActiveObject = gGanttGridView;
            if (Layout != null)
                Layout(this, e);
        
        }

        /// <summary>
        /// Set until MasterRowCollapsed, so layout changes during the collapse are not forwarded.
        /// </summary>
        private void vGridView_MasterRowCollapsing(object sender, MasterRowCanExpandEventArgs e)
        {
            gDatailMasterRowCollapsing = true;
        }


        /// <summary>
        /// Set until gGanttGridView_MasterRowExpanded, so layout changes during the expansion are
        /// not forwarded.
        /// </summary>
        private void vGridView_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            gDatailMasterRowExpanding = true;
        }

        /// <summary>
        /// Subscribed for each interactive child view; it does nothing.
        /// </summary>
        private void vGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }
        
        /// <summary>
        /// Interactive variant of the recursive builder with the same tree shape as the report
        /// variant; it passes the context menu handler down to every child view it creates.
        /// </summary>
        private int InitChildren(int pTopIndex, PDSTable pParentPDSTable, GridView pParentGridView, GridLevelNode pGridLevelNode, PopupMenuShowingEventHandler pGridMenuEventHandler)
        {
            int ctrChildGrids = 0;
            List<PDSTable>                  lPDSTables            = null;
            lPDSTables            = gPDSTableList.GetChildenPDSTables(pParentPDSTable.Index, false);
            
            if (lPDSTables != null && lPDSTables.Count > 0)
            {
                foreach (PDSTable vPDSTable in lPDSTables)
                {
                    GridView lGridView = CreatedChildGrid(pTopIndex, vPDSTable, pParentGridView, pGridMenuEventHandler);
                    GridLevelNode lGridLevelNode = null;
                    if (pGridLevelNode != null)
                        lGridLevelNode = pGridLevelNode.Nodes.Add(vPDSTable.RelationsName, lGridView);
                    else
                    {
                        lGridLevelNode = ((GridLevelNode)GridControl.LevelTree).Nodes.Add(vPDSTable.RelationsName, lGridView);
                        if (lPDSTables != null && lPDSTables.Count > 0)
                        {
                            // With two or more children of the top table the detail tabs are
                            // shown, which also makes CalcRowHeight take the tab height into
                            // account.
                            ShowDetailTabs = gGanttGridView.OptionsDetail.ShowDetailTabs = lPDSTables.Count > 1;
                        }
                    }
                    ctrChildGrids += InitChildren(pTopIndex, vPDSTable, lGridView, lGridLevelNode, pGridMenuEventHandler);
                }
            }
            return ctrChildGrids;
        }
        #endregion

        #region Init
        /// <summary>
        /// Interactive setup. It returns false at once when the table list is empty. Otherwise it
        /// binds the top table, attaches the forwarding handlers, builds the child views, applies
        /// column, print and selection settings and feeds the pivot control.
        /// pGroupStyleDefinitionString must not be null because it is split here.
        /// </summary>
        public bool Init(Workspace pWorkspace, 
                         FolderHierarchyData pDefaultGridLayouts, 
                         ImageList  pImageList, 
                         ActiveFilterStringList pActiveFilterStringList,
                         PopupMenuShowingEventHandler pGridMenuEventHandler, 
                         bool pExpandAllDetail,
                         string pGroupStyleDefinitionString)
        {
            Workspace = pWorkspace;
            if (gPDSTableList.Count < 1)
                return false;

            bool lFlag      = false;
            // For a definition "A|B", group level 0 uses A, level 1 uses B, and deeper levels keep
            // their default appearance.
            gGroupLevelStyles = pGroupStyleDefinitionString.Split('|');
            ActiveFilterStringList = pActiveFilterStringList;
            
            gDefaultGridLayouts = pDefaultGridLayouts;
            gPivotChartControl.Init(gPDSTable.PDSTableList, ActiveFilterStringList, pImageList);
            
          
            if (gPDSTable != null)
            {
                string lFilterString = ActiveFilterStringList.GetActiveFilterString(gPDSTable.Index);

                gGanttGridView.Tag = new PDSGridInfo(gPDSTable, null , gPDSTable.Index, 0);
                gGanttLayoutView.Tag = new PDSGridInfo(gPDSTable, null, gPDSTable.Index, 0);
                gGanttGridView.Images = pImageList;
                bool lEnableFilterString = false;
                // A table that names a parent which is not in the list shows only its root rows:
                // for a parent key column ParentID the default view gets the filter "ParentID IS
                // NULL".
                if (gPDSTable.HasParent)
                {
                    PDSTable lParentPDSTable = gPDSTable.PDSTableList.GetPDSTableByIndex(gPDSTable.Parent_PDS);
                    if (lParentPDSTable == null)
                    {
                        if (gPDSTable.ParentKeyColumn != null)
                        {
                            gPDSTable.DefaultView.RowFilter = gPDSTable.ParentKeyColumn.ColumnName + " IS NULL";
                            lEnableFilterString = true;
                        }
                    }
                }

                // In that case the grid is not given a data source here; SetFilter assigns a
                // filtered view later.
                if (!lEnableFilterString)
                    GridControl.DataSource = gPDSTable.DefaultView;

                gGanttGridView.GroupRowExpanded += gGanttGridView_GroupRowExpanded;
                gGanttGridView.GroupRowCollapsed += gGanttGridView_GroupRowCollapsed;
                gGanttGridView.TopRowChanged += gGanttGridView_TopRowChanged;
                gGanttGridView.ValidateRow += gGanttGridView_ValidateRow;
                gGanttGridView.CellValueChanged += gGanttGridView_CellValueChanged;
                gGanttGridView.SelectionChanged += gGanttGridView_SelectionChanged;
                gGanttGridView.ColumnFilterChanged += gGanttGridView_ColumnFilterChanged;
                gGanttGridView.RowCountChanged += gGanttGridView_RowCountChanged;
                gGanttGridView.KeyDown += gGanttGridView_KeyDown;

                gGanttGridView.CalcRowHeight += gGanttGridView_CalcRowHeight;
                gGanttGridView.ShowingEditor += gGanttGridView_ShowingEditor;
                gGanttGridView.Click += gGanttGridView_Click;
                gGanttGridView.GroupLevelStyle += gGanttGridView_GroupLevelStyle;
                // The customization object is created for the top view and not kept; the view is
                // passed to its constructor.
                new GridViewQuickColumnCustomization(gGanttGridView);

                gPDSTable.QSDataRowChanged += gPDSTable_QSDataRowChanged;

                this.SizeChanged += PDSGridControl_SizeChanged;
                GridControl.MouseUp += GridControl_MouseUp;
  
                // Child views are built only when the table's index differs from its Parent_PDS
                // value.
                if (gPDSTable.Index != gPDSTable.Parent_PDS)
                    InitChildren(gPDSTable.Index, gPDSTable, gGanttGridView, null, pGridMenuEventHandler);
                // Attaches the Layout and SelectionChanged handlers; MasterRowExpanding detaches
                // them and MasterRowExpanded attaches them again.
                SetLayoutEvent();
                ApplyConfigSettingsToColumns();
                gGanttGridView.PopupMenuShowing += pGridMenuEventHandler;
                gGanttGridView.OptionsHint.ShowColumnHeaderHints = true;

                gGanttLayoutView.CardCaptionFormat = "{0} of {1} " + gPDSTable.Name + ": {2}";
                gGanttLayoutView.OptionsCustomization.AllowFilter = false;
                gGanttLayoutView.OptionsCustomization.AllowSort = false;

                // Reports built from this view use the view's screen appearance rather than
                // separate print styles.
                gGanttGridView.OptionsPrint.UsePrintStyles = false;
                gGanttGridView.ScrollStyle = ScrollStyleFlags.LiveVertScroll;
                // While the vertical scroll bar is dragged, the tip shows the value of the table's
                // unique id column.
                gGanttGridView.VertScrollTipFieldName = gPDSTable.Column_UniqueID;

                gGanttGridView.OptionsBehavior.AllowIncrementalSearch      = false;
                gGanttGridView.OptionsBehavior.ImmediateUpdateRowPosition = false;
                gGanttGridView.OptionsView.AllowHtmlDrawHeaders = true;
                gGanttGridView.OptionsDetail.AllowZoomDetail = false;

                gGanttGridView.OptionsFilter.ShowAllTableValuesInFilterPopup = true;

                // Details may be expanded for printing here, but groups are not.
                SetOptionsPrintExpandAllDetails(gGanttGridView, gPDSTable.Level, pExpandAllDetail, false);
                
                gGanttGridView.OptionsSelection.MultiSelect = true;

                gPivotChartControl.GridViewSource = gGanttGridView;
                gPivotChartControl.Workspace = pWorkspace;
                // The pivot field list is created from the top view's columns, with date fields
                // handled according to the workspace setting.
                gPivotChartControl.SetFieldList(gGanttGridView, Workspace.PivotMultiplyDateFields);
                
                GridUtil.SetNeededGridSettings(gGanttGridView);
                GridUtil.HideColumnsMatchingPattern(gGanttGridView, "^_");
                PDSGridUtil.SetSortOn_Original_Start(gGanttGridView, gPDSTable);

                lFlag = true;
            }
            // Runs even when there is no table, so the base row height is set from whatever views
            // exist.
            GanttGridRowHeight = GetMinColumnHeight();
            return lFlag;
        }

        private void gGanttGridView_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancels editing of locked cells. A true value in the table's row lock column locks the
        /// whole row. Otherwise, for a focused column Start, a column named _rowlocked_start
        /// (compared in lower case) is looked up and its true value locks that cell. Values that
        /// are not bool, such as DBNull, leave the cell editable.
        /// </summary>
        private void gGanttGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView lGridView = (GridView) sender;

            // Reading the row of the view that raised the event also covers child views, whose
            // rows belong to their own tables.
            PDSTableRow lDataRow = (PDSTableRow) lGridView.GetFocusedDataRow();
            if (lDataRow == null)
                return;
            
            bool    lLockCell = false;
            if (lDataRow.GetPDSTable.RowLocked_Column != null)
            {
                object lInt = lDataRow[lDataRow.GetPDSTable.RowLocked_Column];
                if (lInt is bool)
                    lLockCell = (bool)lInt;
                System.Diagnostics.Debug.WriteLine("gGanttGridView_ShowingEditor : " + lInt);
            }

            if (!lLockCell)
            {
                if (lGridView.FocusedColumn != null && lDataRow.GetPDSTable.CellLocked_Columns.Count > 0)
                {
                    string lFcFieldName = lGridView.FocusedColumn.FieldName.ToLower();
                    foreach (DataColumn lDataColumn in lDataRow.GetPDSTable.CellLocked_Columns)
                    {
                        string lDataColumnName = lDataColumn.ColumnName.ToLower();
                        string lTestColumnName = "_rowlocked_" + lFcFieldName;
                        if (lDataColumnName == lTestColumnName)
                        {
                            object lInt = lDataRow[lDataColumn];
                            if (lInt is bool)
                                lLockCell = (bool)lInt;
                            // Only the first matching lock column is checked.
                            break;
                        }
                    }
                }
            }

            e.Cancel = lLockCell;
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies the selected rows to the clipboard when the view is not
        /// editing or in another special state, and the key is consumed. Any other key is forwarded
        /// through KeyDown with the view as ActiveObject.
        /// </summary>
        private void gGanttGridView_KeyDown(object sender, KeyEventArgs e)
        {
            GridView lGridView = (GridView)sender;
            if (lGridView.IsDefaultState && (e.KeyData == (Keys.Control | Keys.C) || e.KeyData == (Keys.Control | Keys.Insert)))
            {
                lGridView.CopyToClipboard();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else
            {
                ActiveObject = sender;
                if (KeyDown != null)
                    KeyDown(this, e);
            }
        }

        /// <summary>
        /// On resize, makes the top view recalculate its layout and raises Layout with the
        /// interaction type set to Resize. It is skipped while another forwarded event is running.
        /// </summary>
        private void PDSGridControl_SizeChanged(object sender, EventArgs e)
        {
            if (HandlingEvent)
                return;

            try
            {
                HandlingEvent = true;

                // The top view is recorded as the active object even if a child view had focus.
                ActiveObject = gGanttGridView;
                UserInteractiveType = UserInteractiveType.Resize;

                gGanttGridView.LayoutChanged();
                if (Layout != null)
                    Layout(this, e);
            }
            catch (System.Exception lException)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error in PDSGridControl_SizeChanged: "+GeneralUtil.GetCustomExceptionMessage(lException));
            }
            finally
            {
                HandlingEvent = false;
            }
        }

        /// <summary>
        /// Forwards the row count change unless another forwarded event is running. The guard is
        /// released both in the catch, before the exception is rethrown, and in the finally.
        /// </summary>
        private void gGanttGridView_RowCountChanged (object sender, EventArgs e)
        {
            if (HandlingEvent)
                return;

            try
            {
                HandlingEvent = true;
                if (RowCountChanged != null)
                    RowCountChanged(sender, e);
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {
                HandlingEvent = false;
            }
        }

        /// <summary>
        /// Not guarded by HandlingEvent, so this event is forwarded even while another event is
        /// being handled.
        /// </summary>
        private void gGanttGridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            if (ColumnFilterChanged != null)
                ColumnFilterChanged(sender, e);
        }

        /// <summary>
        /// The designer's main grid view, returned even when the first view of the grid is not a
        /// GridView.
        /// </summary>
        public GridView
          GetTopMostGridView()
        {
            return gGanttGridView;
        }

        public LayoutView
          GetLayoutView()
        {
            return gGanttLayoutView;
        }
        
        /// <summary>
        /// Saves the card view layout into the first item with layout index 252 of the default
        /// layout set, then stores the whole set through the repository. Nothing is stored when
        /// there is no such item. InStorage is set only when storing succeeds, and failures are
        /// logged.
        /// </summary>
        public void
          SaveAsDefaultLayoutView()
        {
            if (gDefaultGridLayouts != null && gDefaultGridLayouts.UserData != null)
            {
                BRAVEBEX.Proteus.Configuration.Layout.GridLayout lGridLayout  = (BRAVEBEX.Proteus.Configuration.Layout.GridLayout) gDefaultGridLayouts.UserData;
                bool lSaved = false;
                foreach (BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem lGridLayoutItem in lGridLayout.Items)
                {
                    if (lGridLayoutItem.LayoutIndex == 252)
                    {
                        SaveGridLayout(lGridLayoutItem, lGridLayout.Caption);
                        lSaved = true;
                        break;
                    }
                }

                if (lSaved)
                {
                    try
                    {
                        BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.SaveGridLayout(Workspace, lGridLayout);
                        gDefaultGridLayouts.InStorage = true;
                    }
                    catch (System.Exception lException)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Save Default Card Layout Failed : " + lGridLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                    }
                }
            }
        }

        /// <summary>
        /// Walks the level tree depth first and sets each node's relation name from the table in
        /// its view's Tag, so each detail level follows the data relation of its table. Nodes whose
        /// template is not a tagged grid view keep their name, but their children are still
        /// visited.
        /// </summary>
        private int SetRelationName(GridLevelNodeCollection vGridLevelNodeCollection)
        {
            int lRowsAffected = 0;
            if (vGridLevelNodeCollection != null && vGridLevelNodeCollection.Count > 0)
            {
                foreach (GridLevelNode vGridLevelNode in vGridLevelNodeCollection)
                {
                    if (vGridLevelNode.LevelTemplate is GridView)
                    {
                        GridView lGridView = (GridView)vGridLevelNode.LevelTemplate;
                        if (lGridView.Tag != null)
                        {
                            PDSGridInfo        lPDSGridInfo        = (PDSGridInfo)lGridView.Tag;
                            if (lPDSGridInfo != null && lPDSGridInfo.PDSTable != null)
                            {
                                vGridLevelNode.RelationName = lPDSGridInfo.PDSTable.RelationsName;
                            }
                        }
                    }
                    if (vGridLevelNode.Nodes != null && vGridLevelNode.Nodes.Count > 0)
                        lRowsAffected += SetRelationName(vGridLevelNode.Nodes);
                }
            }
            return lRowsAffected;
        }
        
        /// <summary>
        /// Entry point that starts the walk at the root's child nodes; it does nothing when the
        /// tree has no nodes.
        /// </summary>
        public int SetRelationName()
        {
            int lRowsAffected = 0;
            if (GridControl.LevelTree != null && ((GridLevelNode)GridControl.LevelTree).Nodes != null && ((GridLevelNode)GridControl.LevelTree).Nodes.Count > 0)
                lRowsAffected = SetRelationName(((GridLevelNode)GridControl.LevelTree).Nodes);
            return lRowsAffected;
        }
        #endregion

        /// <summary>
        /// Finds the grid view whose tagged table has the given index. It returns null as soon as
        /// it meets an untagged grid view, even if a matching view comes later, so all grid views
        /// are expected to be tagged before lookups.
        /// </summary>
        public GridView GetGridView(int pIndex)
        {
            GridView lGridView = null;

            foreach (BaseView baseView in gPDSGrid.ViewCollection)
            {
                if (baseView is GridView)
                {
                    if (baseView.Tag == null)
                        return null;
                    int        tableIndex = ((PDSGridInfo)baseView.Tag).PDSTable.Index;
                    if (pIndex == tableIndex)
                    {
                        lGridView = (GridView)baseView;
                        break;
                    }
                }
            }
            return lGridView;
        }

        /// <summary>
        /// Static lookup on any grid control. Views whose Tag is not a PDSGridInfo are skipped
        /// rather than ending the search; GetCleanGridControl uses it on a newly built grid.
        /// </summary>
        public static GridView GetGridView(GridControl pGridControl, int pIndex)
        {
            GridView lGridView = null;

            foreach (BaseView baseView in pGridControl.ViewCollection)
            {
                if (baseView is GridView)
                {
                    if (baseView.Tag is PDSGridInfo)
                    {
                        int tableIndex = ((PDSGridInfo) baseView.Tag).PDSTable.Index;
                        if (pIndex == tableIndex)
                        {
                            lGridView = (GridView) baseView;
                            break;
                        }
                    }
                }
            }
            return lGridView;
        }

        /// <summary>
        /// Hides the top view's columns whose names match the pattern, inside one update batch;
        /// errors are logged and the update batch is still ended.
        /// </summary>
        public void HideColumnsMatchingPattern(string pPattern)
        {
            try
            {
                GridView.BeginUpdate();
                GridUtil.HideColumnsMatchingPattern(GridView, pPattern);
            }
            catch (System.Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in HideColumnsMatchingPattern(). Pattern='" + pPattern + "'", e);
            }
            finally
            {
                GridView.EndUpdate();
            }
        }

        /// <summary>
        /// Shows only the listed columns in the given order with the given captions. Captions are
        /// matched by position to the columns that were found: for names "A;B;C" with captions
        /// "Alpha;;Gamma", where B does not exist, A is shown as Alpha and C takes the second
        /// caption. That caption is empty, so C is captioned with its field name. Returns false
        /// after logging when an exception occurs.
        /// </summary>
        public bool SetVisibleGridColumnsFromCSV(string pColumnNamesString, string pColumnCaptionsString, string pSepChar, bool pSetSummaryOnNumericColumns)
        {
            try
            {
                GridView.BeginUpdate();
                // Hides columns with an empty pattern before the listed ones are made visible in
                // order.
                GridUtil.HideColumnsMatchingPattern(GridView,"");

                // Make Sure Captions count matches count of Names
                string[] names      = pColumnNamesString.Split(pSepChar.ToCharArray());
                // The padding adds at least 100 more separators, so for up to 100 more names than
                // captions the caption index stays in range and the extra entries are empty.
                string[] captions   = (pColumnCaptionsString + pSepChar + "".PadRight(100, pSepChar[0])).Split(pSepChar.ToCharArray());
                int ctr = 0;
                foreach (string n in names)
                {
                    GridColumn gridColumn = GridView.Columns.ColumnByFieldName(n.Trim());
                    if (gridColumn != null)
                    {
                        gridColumn.VisibleIndex = ctr;
                        if (captions[ctr].Trim().Length > 0)
                            gridColumn.Caption = captions[ctr].Trim();
                        else
                            gridColumn.Caption = n;

                        // Set Clean Summary for numeric columns
                        if (pSetSummaryOnNumericColumns)
                        {
                            // Matches type names containing Decimal, Int32 or Double; those
                            // columns show whole numbers with group separators and a sum in the
                            // footer.
                            if (Regex.Match(gridColumn.ColumnType.Name, "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success)
                            {
                                gridColumn.DisplayFormat.FormatString = "{0:n0}";
                                gridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                gridColumn.SummaryItem.DisplayFormat = "{0:n0}";
                                gridColumn.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n0}");
                            }
                        }

                        // The position advances only for columns that exist, so a missing name
                        // does not leave a gap in the visible order.
                        ctr++;
                    }
                    else
                        Log.AddLogMessage(LogInfoType.Error, "Error in SetVisibleGridColumnsFromCSV(): ColumnName '" + n.Trim() + "' not found.");
                }

                return true;
            }
            catch (System.Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetVisibleGridColumnsFromCSV()", e);
                return false;
            }
            finally
            {
                GridView.EndUpdate();
            }
        }

        /// <summary>
        /// Removes format conditions that have no column or no column name. The loop runs backwards
        /// so RemoveAt does not shift entries that are still to be checked.
        /// </summary>
        private void FixFormatConditions(GridView pGridView, int pDatasetIndex, int pLayoutIndex)
        {
            StyleFormatConditionCollection lStyleFormatConditionCollection = new StyleFormatConditionCollection(pGridView);
            List<String>  lNamesToRemove = new List<string>();
            for (int i = pGridView.FormatConditions.Count - 1; i >= 0; i--)
            {
                StyleFormatCondition lStyleFormatCondition = pGridView.FormatConditions[i];
                if (lStyleFormatCondition.Column == null || String.IsNullOrEmpty(lStyleFormatCondition.ColumnName))
                    pGridView.FormatConditions.RemoveAt(i);
            }
        }

        /// <summary>
        /// Restores one saved layout. Layout index 252 selects the card view, and any other value
        /// is looked up as a table index among the grid views. For grid views, images, filter
        /// options, column defaults, editors, conditional format cleanup and the find panel are
        /// applied again after the restore. Returns true when a view was found and no exception
        /// occurred; failures are logged and give false.
        /// </summary>
        public bool LoadLayout(GridLayoutItem pGridLayoutItem, string pName, ImageList pImageList)
        {
            bool lFlag = false;
            BaseView gridView = null;

            try
            {
                int layoutIdx = pGridLayoutItem.LayoutIndex;
                switch (layoutIdx)
                {
                    case 252:
                        gridView = gGanttLayoutView;
                        break;
                    default:
                        break;
                }
                if (gridView == null)
                    gridView = GetGridView(pGridLayoutItem.LayoutIndex);
                
                if (gridView != null)
                {
                    // The update batch keeps the view from redrawing between the restore and the
                    // settings that follow, and the inner finally ends it even when a step fails.
                    gridView.BeginUpdate();
                    try
                    {
                    PDSGridUtil.RestoreGridViewLayout(gridView, pGridLayoutItem.Layout);
                    if (gridView is GridView)
                    {
                        GridView vGridView = (GridView)gridView;
                        vGridView.OptionsMenu.ShowConditionalFormattingItem=true;
                        int lTableIndex = 0;
                        // A grid view without a PDSGridInfo tag makes this cast or the lines after
                        // it fail, which the outer catch logs as a failed load.
                        PDSGridInfo pDSGridInfo = (PDSGridInfo)gridView.Tag;
                        PDSTable    pDSTable    = pDSGridInfo.PDSTable;
                        if (pDSTable != null)
                            lTableIndex = pDSTable.Index;

                        bool lUseGridFilter = gUseGridFilter;

                        // Only the top view may show the interactive filter UI; child views get
                        // the reduced options.
                        if (gridView != gGanttGridView)
                            lUseGridFilter = false;
                        
                        vGridView.Images = pImageList;
                        EnableInternalFilterControl(vGridView, lUseGridFilter);
                        GridUtil.SetDefaultColumnProperties(vGridView, lUseGridFilter);
                    
                        ApplyConfigSettingsToColumns();
                        
                        // Editor buttons in the columns call back into this control to show text
                        // in the main form's info panel.
                        CreateControls.SetGridEditorControls(gridView, pImageList, NavigateToUrl_ButtonPressed, NavigateToUrlTranslateMarkup_ButtonPressed);

                        if (gridView is QSGridViewData && pDSGridInfo.ConfigIndex == 0) // This only works for 1st Gird or Layout in Workspace
                        {
                            // The view's grid is cast to QSGridControlData, which stores the
                            // position and size of the field list from the saved item.
                            QSGridControlData lGrid = (QSGridControlData)gridView.GridControl;
                            lGrid.FieldListLocation = pGridLayoutItem.FieldListLocation;
                            lGrid.FieldListHeight = pGridLayoutItem.FieldListHeight;
                            lGrid.FieldListWidth = pGridLayoutItem.FieldListWidth;
                        }

                        // Dropping conditions without a column after the restore keeps the view
                        // from holding rules that refer to no column.
                        FixFormatConditions(vGridView, pGridLayoutItem.DataSetIndex, pGridLayoutItem.LayoutIndex);
                        vGridView.OptionsFind.AllowFindPanel = true;

                        if (pDSGridInfo.ParentGridView == null) // Button to Embedded Navigator designation will only apply to top level Grid
                            gridView.GridControl.UseEmbeddedNavigator = (GeneralUtil.SafeConvertToBoolean(vGridView.ChildGridLevelName, false));
                    }
                    }
                    finally
                    {
                        gridView.EndUpdate();
                    }
                    lFlag = true;
                }
            }
            catch (System.Exception lException)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "PDSGridControl.LoadLayout Failed : " + pName + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
            }

            return lFlag;
        }

        /// <summary>
        /// Shows the editor's text in the info panel of the current main form when this control
        /// sits in a frmMain window; in any other window nothing happens.
        /// </summary>
        private void NavigateToUrl_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var edit = sender as BaseEdit;
            if (this.TopLevelControl is frmMain)
                ((frmMain) this.TopLevelControl).CurrentMainForm.SetInfoText(edit.Text);
        }
        /// <summary>
        /// Turns the editor's markup into HTML for the info panel. For
        /// "&lt;color=Red&gt;&lt;size=12&gt;Hi&lt;/size&gt;&lt;/color&gt;" the replacements give
        /// "&lt;span style=Color:Red;fontsize:12&gt;Hi&lt;/span&gt;". Line breaks become
        /// &lt;br&gt;, field values are filled in from the top view's focused row, and the result
        /// is wrapped in a body with a 10pt Arial font.
        /// </summary>
        private void NavigateToUrlTranslateMarkup_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var     edit = sender as BaseEdit;
            string  lText = edit.Text;
            lText = lText.Replace("<color=", "<span style=Color:");
            lText = lText.Replace("><size=", ";fontsize:");
            lText = lText.Replace("</size>", "");
            lText = lText.Replace("</color>", "</span>");
            lText = lText.Replace("\r\n", "<br>");
            lText = GridUtil.GetFormattedString(gGanttGridView, gGanttGridView.FocusedRowHandle, lText);
            lText = "<body style='font:10pt Arial'>" + lText + "</body>";
            if (this.TopLevelControl is frmMain)
                ((frmMain) this.TopLevelControl).CurrentMainForm.SetInfoText(lText);
            // The button's tooltip is changed even when no info panel was found to show the
            // result.
            e.Button.ToolTip = "Result shown in Info Panel";
        }

        /// <summary>
        /// Writes the layout of the view chosen by layout index (252 for the card view, otherwise a
        /// table index) into the item. Untagged views give an empty layout. QSGridViewData views
        /// also store the size and place of their open customization form. Returns true when a view
        /// was found; exceptions are logged and give false.
        /// </summary>
        public bool SaveGridLayout(GridLayoutItem pGridLayoutItem, string pName)
        {
            bool lFlag = false;
            BaseView gridView = null;
            // Forces the grid to create its views first, so the layout can be read even if the
            // grid was never shown.
            gPDSGrid.ForceInitialize();

            try
            {
                int layoutIdx = pGridLayoutItem.LayoutIndex;
                switch (layoutIdx) {
                    case 252:
                        gridView = gGanttLayoutView;
                        break;
                    default:
                        break;
                }
                if (gridView == null)
                    gridView = GetGridView(pGridLayoutItem.LayoutIndex);

                if (gridView != null)
                {
                    if (gridView.Tag != null)
                    {
                        pGridLayoutItem.Layout = GridUtil.GetGridViewLayout(gridView);
                        if (gridView is QSGridViewData)
                        {
                            QSGridViewData lGrid = (QSGridViewData)gridView;
                            if (lGrid.CustomizationForm != null)
                            {
                                pGridLayoutItem.FieldListHeight = lGrid.CustomizationForm.Height;
                                pGridLayoutItem.FieldListWidth = lGrid.CustomizationForm.Width;
                                pGridLayoutItem.FieldListLocation = lGrid.CustomizationForm.Location;
                            }
                        }
                    }
                    else
                        pGridLayoutItem.Layout = "";

                    lFlag = true;
                }
            }
            catch (System.Exception lException)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "PDSGridControl.SaveGridLayout Failed : " + pName + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
            }
            return lFlag;
        }

        /// <summary>
        /// Detaches the top view's Layout and SelectionChanged handlers; calls must be paired with
        /// SetLayoutEvent, because each extra Set adds another subscription.
        /// </summary>
        public void ClearLayoutEvent()
        {
            gGanttGridView.Layout -= gGanttGridView_Layout;

            gGanttGridView.SelectionChanged -= gGanttGridView_SelectionChanged;
            System.Diagnostics.Debug.WriteLine("ClearLayoutEvent()");
        }

        /// <summary>
        /// Attaches the handlers that ClearLayoutEvent removes; MasterRowExpanded calls Clear and
        /// then Set so exactly one subscription remains.
        /// </summary>
        public void SetLayoutEvent()
        {
            gGanttGridView.Layout += gGanttGridView_Layout;
            
            gGanttGridView.SelectionChanged += gGanttGridView_SelectionChanged;
            System.Diagnostics.Debug.WriteLine("SetLayoutEvent()");
        }

        /// <summary>
        /// Detaching stops ColumnFilterChanged from being raised for the top view until
        /// SetFilterEvent attaches it again.
        /// </summary>
        public void ClearFilterEvent()
        {
            gGanttGridView.ColumnFilterChanged -= gGanttGridView_ColumnFilterChanged;
        }

        public void SetFilterEvent()
        {
            gGanttGridView.ColumnFilterChanged += gGanttGridView_ColumnFilterChanged;
        }

        /// <summary>
        /// Detaching stops RowCountChanged from being raised until SetRowCountChangedEvent attaches
        /// it again; Init attaches it once.
        /// </summary>
        public void ClearRowCountChangedEvent()
        {
            gGanttGridView.RowCountChanged -= gGanttGridView_RowCountChanged;
        }

        public void SetRowCountChangedEvent()
        {
            gGanttGridView.RowCountChanged += gGanttGridView_RowCountChanged;
        }

        /// <summary>
        /// Forwards a view layout change as Layout unless another forwarded event is running or a
        /// detail master row is being expanded or collapsed. Errors are logged rather than
        /// rethrown.
        /// </summary>
        private void gGanttGridView_Layout(object sender, EventArgs e)
        {
            if (HandlingEvent)
                return;

            if (gDatailMasterRowExpanding || gDatailMasterRowCollapsing)
                return;

            try
            {
                HandlingEvent = true;
                ActiveObject = sender;
                if (Layout != null)
                {
                    Layout(this, e);
                }
            }
            catch (System.Exception lException)
            {
                HandlingEvent = false;
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error,
                              "Error in PDSGridControl.gGanttGridView_Layout().  Message: " +
                              GeneralUtil.GetCustomExceptionMessage(lException));
            }
            finally
            {
                HandlingEvent = false;
            }
        }

        /// <summary>
        /// Forwards the grid's mouse up through the MouseUp event that hides Control.MouseUp, with
        /// the grid as ActiveObject.
        /// </summary>
        private void GridControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (HandlingEvent)
                return;

            try
            {
                HandlingEvent = true;
                ActiveObject = sender;
                if (MouseUp != null)
                    MouseUp(this, e);
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {
                HandlingEvent = false;
            }
        }

        /// <summary>
        /// Pixels to take from each row when a height difference is spread over rows. For a master
        /// row with 10 pixels and 4 rows it gives round(10 / 5) = 2. For other rows it adds 1: 10
        /// pixels over 4 rows gives 3, and 2 pixels over 3 rows gives round(2 / 3) + 1 = 2.
        /// </summary>
        private int PixelsToCompensatePerRow(int pPixels, int pNoRows, bool pMasterRow)
        {
            int lCompensate = 1;
            if (pMasterRow)
            {
                if (pNoRows < pPixels)
                {
                    lCompensate = ((int)Math.Round(pPixels / (double)(pNoRows + 1), 0));
                }
                else
                    lCompensate = 1;
            }
            else
            {
                if (pNoRows < pPixels)
                {
                    lCompensate = ((int)Math.Round(pPixels / (double)(pNoRows + 1), 0)) + 1;
                }
                else
                {
                    lCompensate = ((int)Math.Round(pPixels / (double)(pNoRows), 0)) + 1;
                }
            }
            return lCompensate;
        }
        /// <summary>
        /// Sets the height of each row. In report mode rows use the base height and group rows one
        /// pixel more. Interactively, a master row with an expanded, non-empty detail loses pixels
        /// for tabs, headers and nesting, shared over the detail's rows. Group rows lose one or two
        /// pixels, and rows of nested views lose a few pixels.
        /// </summary>
        private void gGanttGridView_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            GridView lGridView = (GridView) sender;
            
            if (lGridView.Tag == null)
                return;

            int lTableIndex = ((PDSGridInfo)lGridView.Tag).PDSTable.Index;
            // Null when the row has no expanded detail, which sends the row to the group or plain
            // row branch below.
            GridView lChildGridView = (GridView) lGridView.GetVisibleDetailView(e.RowHandle);
            if (gDoReport)
            {
                if (lGridView.IsGroupRow(e.RowHandle))
                {
                    e.RowHeight = gGanttGridRowHeight + 1;
                }
                else
                    e.RowHeight = gGanttGridRowHeight;
            }
            else
            {
                // Start from two pixels. With tabs and a base height of 25, 24 - 25 + 2 is added,
                // giving 3.
                int     lPixels        = 2;
                if (ShowDetailTabs)
                {
                    lPixels += DETAIL_TAB_HEIGHT - gGanttGridRowHeight + 2;
                }

                if (lChildGridView != null && lChildGridView.RowCount > 0)
                {
                    if (lChildGridView.OptionsView.ShowColumnHeaders)
                        lPixels += COLUMN_HEADER_HEIGHT - gGanttGridRowHeight;
                    
                    // Detail pixels are added when this view's table index is above the top
                    // table's, which is the case for views of child tables.
                    if ((lTableIndex - gPDSTable.Index) > 0)
                        lPixels += 2;
                    
                    // Integer division spreads the pixels over the detail's rows plus one. With 4
                    // pixels and a detail of 1 row a 25 pixel row becomes 25 - 4 / 2 = 23; with 4
                    // detail rows 4 / 5 = 0 and the height stays 25.
                    int     lPxComp        = (int)lPixels / (int)(lChildGridView.RowCount + 1);

                    e.RowHeight = gGanttGridRowHeight - lPxComp;
                }
                else
                {
                    if (lGridView.IsGroupRow(e.RowHandle))
                    {
                        // A group row that is followed by a row with a handle of 0 or more (a data
                        // row) loses two pixels; one followed by another group row or by no row
                        // loses one.
                        int retVal = lGridView.GetVisibleIndex(e.RowHandle);
                        int idx = lGridView.GetVisibleRowHandle(retVal + 1);
                        if (idx >= 0)
                            e.RowHeight = gGanttGridRowHeight - 2;
                        else
                        {
                            e.RowHeight = gGanttGridRowHeight - 1;
                        }
                    }
                    else
                    {
                        if (gPDSTable.Index != lTableIndex)
                        {
                            // Example: top table index 1 and this view's table index 3 differ by
                            // 2, so 2 is added and lPixels becomes 4. With 3 rows, 4 / 4 = 1 is
                            // not above 1, so rows with handles 0 to 3 lose one pixel and later
                            // rows keep the base height.
                            if ((lTableIndex - gPDSTable.Index) > 1)
                                lPixels += 2;
                            int lPxComp = (int) lPixels/(int) (lGridView.RowCount + 1);
                            if (lPxComp > 1)
                                e.RowHeight = gGanttGridRowHeight - lPxComp;
                            else if (e.RowHandle < lPixels)
                            {
                                e.RowHeight = gGanttGridRowHeight - 1;
                            }
                            else
                            {
                                e.RowHeight = gGanttGridRowHeight;
                            }
                        }
                        else
                        {
                            e.RowHeight = gGanttGridRowHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards selection changes of any view through SelectionChanged with that view as
        /// ActiveObject, unless another forwarded event is running.
        /// </summary>
        private void gGanttGridView_SelectionChanged (object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (HandlingEvent)
                return;

            try
            {
                HandlingEvent = true;
                ActiveObject = sender;
                if (SelectionChanged != null)
                    SelectionChanged(this, e);
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {
                HandlingEvent = false;
            }
        }

        
        /// <summary>
        /// Records on the edited row whether the change needs the Gantt chart redrawn: a column
        /// whose Tag is true sets RedrawGantt, and any other column clears it. The public
        /// CellValueChanged event is raised later from gPDSTable_QSDataRowChanged, which passes
        /// this flag on.
        /// </summary>
        private void gGanttGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (HandlingEvent)
                return;
            
              try
              {
                  HandlingEvent = true;
                  // Debug trace of the field, value and time of the change, written before and
                  // after the flag is set.
                  System.Diagnostics.Debug.WriteLine("CellValueChanged " + e.Column.FieldName + " = " + e.Value + ", " + DateTime.Now + "." + DateTime.Now.Millisecond);
                  bool lRedrawGantt = false;
                  if (e.Column.Tag != null && e.Column.Tag is bool)
                      lRedrawGantt = (bool) e.Column.Tag;
                  GridView   lGridView = (GridView)sender;
                  
                  PDSTableRow lRow = (PDSTableRow) lGridView.GetDataRow(e.RowHandle);

                  ActiveObject = lGridView;
                  if (lRow != null)
                      lRow.RedrawGantt = lRedrawGantt;
                  System.Diagnostics.Debug.WriteLine("CellValueChanged b " + e.Column.FieldName + " = " + e.Value + ", " + DateTime.Now + "." + DateTime.Now.Millisecond);
              }
              catch (System.Exception lException)
              {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error in gGanttGridView_CellValueChanged. Message: " + lException.Message);
              }
              finally
              {
                HandlingEvent = false;
              }
        }

        /// <summary>
        /// Raises CellValueChanged for a changed table row. It first finds the row's position in
        /// the top view's data source: with a DataView, by a linear search; otherwise, by its index
        /// in its table. Rows not found there, for example rows excluded by the filter, raise
        /// nothing. The search uses the top view's data source whichever table reported the change.
        /// </summary>
        private void gPDSTable_QSDataRowChanged (object sender, DataRowChangeEventArgs e)
        {
            if (HandlingEvent || IgnoreRowChangeEvent)
                return;

              try
              {
                  HandlingEvent = true;
                  ActiveObject = sender;
                  if (CellValueChanged != null)
                  {
                      int     lSourceRowNo = -1;
                      if (((GridView)GridView).DataSource is DataView)
                      {
                          for (int I = 0; I < ((DataView) ((GridView) GridView).DataSource).Count; I++)
                          {
                              if (((DataView) ((GridView) GridView).DataSource)[I].Row == e.Row)
                              {
                                  lSourceRowNo = I;
                                  break;
                              }
                          }
                      }
                      else
                      {
                          lSourceRowNo = e.Row.Table.Rows.IndexOf(e.Row);
                      }
                                  
                      if (lSourceRowNo >= 0)
                      {
                          // The event carries the change together with the RedrawGantt flag stored
                          // on the row by the cell value handler.
                          CellValueChanged(this, new QSDataRowChangeEventArgs(e, ((PDSTableRow)e.Row).RedrawGantt));
                      }   
                  }
              }
              catch (System.Exception lException)
              {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error in gGanttGridView_CellValueChanged. Message: " + lException.Message);
              }
              finally
              {
                HandlingEvent = false;
              }
        }

        /// <summary>
        /// Lets the row validate its own data before the view commits it; the row object of the
        /// view is expected to be a DataRowView over a PDSTableRow.
        /// </summary>
        private void gGanttGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            if (e.Row == null)
                return;
            
            GridView lGridView = (GridView)sender;
            PDSTableRow lRow = (PDSTableRow)((DataRowView)e.Row).Row;
            if (lRow != null)
                lRow.ValidateData();
        }

        /// <summary>
        /// Forwards vertical scrolling of the top view or any child view with that view as
        /// ActiveObject, unless another forwarded event is running.
        /// </summary>
        private void gGanttGridView_TopRowChanged (object sender, EventArgs e)
        {
            if (HandlingEvent)
                return;
            
              try
              {
                  HandlingEvent = true;
                  ActiveObject = sender;
                  if (TopRowChanged != null)
                      TopRowChanged(this, e);
              }
              catch (System.Exception)
              {
                  HandlingEvent = false;
                  throw;
              }
              finally
              {
                  HandlingEvent = false;
              }
        }

        /// <summary>
        /// Forwards a group row collapse of the top view with this control as sender; exceptions
        /// from subscribers are rethrown after the guard is released.
        /// </summary>
        private void gGanttGridView_GroupRowCollapsed (object sender, RowEventArgs e)
        {
            if (HandlingEvent)
                return;
            
              try
              {
                HandlingEvent = true;
                ActiveObject = sender;
                if (GroupRowCollapsed != null)
                    GroupRowCollapsed(this, e);
              }
              catch (System.Exception)
              {
                HandlingEvent = false;
                throw;
              }
              finally
              {
                HandlingEvent = false;
              }
        }

        /// <summary>
        /// Forwards a group row expansion of the top view. The guard is released after the call, in
        /// the catch and in the finally, so it is clear however the subscriber returns.
        /// </summary>
        private void gGanttGridView_GroupRowExpanded(object sender, RowEventArgs e)
        {
            if (HandlingEvent)
                return;
            
              try
              {
                HandlingEvent = true;
                ActiveObject = sender;
                  if (GroupRowExpanded != null)
                      GroupRowExpanded(this, e);
                HandlingEvent = false;
              }
              catch (System.Exception)
              {
                HandlingEvent = false;
                throw;
              }
              finally
              {
                HandlingEvent = false;
              }
        }
        #region SetLayout
        /// <summary>
        /// Restores the saved layout of each item whose data set index equals the top table's index
        /// onto the matching grid view. The card view item (252) is skipped here because that view
        /// is not a GridView. A failing item is logged and the loop continues with the next.
        /// Afterwards the top view's format conditions are offered for each table in the list
        /// returned for the top table with the true flag.
        /// </summary>
        public void SetLayout(BRAVEBEX.Proteus.Configuration.Layout.GridLayout pGridLayout)
        {
            if (pGridLayout != null)
            {

                GridView vGridView = this.GridView;
                foreach (BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem vGridLayoutItem in pGridLayout.Items)
                {
                    BaseView gridView = null;
                    if (vGridLayoutItem.DataSetIndex == gPDSTable.Index)
                    {
                        try{
                            
                            int layoutIdx = vGridLayoutItem.LayoutIndex;
                            switch (layoutIdx) {
                                case 252:
                                    gridView = gGanttLayoutView;
                                    break;
                                default:
                                    break;
                            }
                            
                            if (gridView == null)
                                gridView = GetGridView(vGridLayoutItem.LayoutIndex);
                            
                            if (gridView != null && gridView is GridView)
                            {
                                if (!string.IsNullOrEmpty(vGridLayoutItem.Layout))
                                {
                                    // Uses the overload that also reapplies the filter options
                                    // suited to the view.
                                    RestoreGridViewLayout((GridView) gridView, vGridLayoutItem.Layout);
                                }
                            }
                        }
                        catch (System.Exception lException)
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "PDSGridControl.SetLayout Failed : " + pGridLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                        }
                    }
                }

                List<PDSTable> lPDSTables;
                lPDSTables = gPDSTableList.GetChildenPDSTables(gPDSTable.Index, true);
                if (lPDSTables.Count > 0)
                {
                    foreach (PDSTable lPDSTable in lPDSTables)
                    {
                        int lIndex = lPDSTable.Index;
                        SetConditonalFormatsForSubGrids(lIndex, GridView.FormatConditions);
                    }
                }
                
            }
        }

        /// <summary>
        /// Rebinds the top grid to a view of its table filtered by the parent filter from the list.
        /// For a table whose parent is not in the list, only rows with an empty parent key are
        /// kept. With parent filter "Status = 'Open'" and key ParentID the filter becomes "Status =
        /// 'Open' AND (ParentID IS NULL )". Errors are logged.
        /// </summary>
        public void SetFilter(ActiveFilterStringList pActiveFilterStringList)
        {
            ActiveFilterStringList = pActiveFilterStringList;
            string lFilterString = "";
            try
            {
                if  (pActiveFilterStringList != null)
                    lFilterString = pActiveFilterStringList.GetParentFilter(gPDSTableList, gPDSTable);
                if (gPDSTable.HasParent)
                {
                    PDSTable lParentPDSTable = gPDSTable.PDSTableList.GetPDSTableByIndex(gPDSTable.Parent_PDS);
                    if (lParentPDSTable == null)
                    {
                        if (gPDSTable.ParentKeyColumn != null)
                        {
                            if  (String.IsNullOrEmpty(lFilterString))
                            {
                                lFilterString = gPDSTable.ParentKeyColumn.ColumnName + " IS NULL";
                            }
                            else
                            {
                                lFilterString = lFilterString + " AND (" + gPDSTable.ParentKeyColumn.ColumnName + " IS NULL )";
                            }
                        }
                    }
                }

                // A new filtered view replaces the data source, so the grid's rows and row handles
                // change after this call.
                GridControl.DataSource = gPDSTable.GetFilteredDataView(lFilterString);
                GridView.RefreshData();
                Log.AddTraceMessage(LogInfoType.Trace, "SetFilter: " + gPDSTable.Index + " : " + lFilterString);
            }
            catch(System.Exception lException)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error,
                                         "PDSGrid SetFilter Failed: First string was: " +
                                         pActiveFilterStringList.ToString() + ". " +
                                         "Error: " + GeneralUtil.GetCustomExceptionMessage(lException));
            }
        }
        #endregion

        /// <summary>
        /// Looks up the grid view by table index and restores the layout onto it.
        /// </summary>
        public void RestoreGridViewLayout(int pGridIndex, string pCompressedLayoutXML)
        {
            RestoreGridViewLayout(GetGridView(pGridIndex), pCompressedLayoutXML);
        }

        /// <summary>
        /// An empty or null layout string leaves the view unchanged. After a restore, the filter
        /// options are set again, so the top view follows the grid-filter setting and child views
        /// get the reduced options, whatever the layout held.
        /// </summary>
        public void RestoreGridViewLayout(GridView pGridView, string pCompressedLayoutXML)
        {
            if(!String.IsNullOrEmpty(pCompressedLayoutXML))
            {
                PDSGridUtil.RestoreGridViewLayout(pGridView, pCompressedLayoutXML);
                bool lUseGridFilter = gUseGridFilter;

                if (pGridView != gGanttGridView)
                    lUseGridFilter = false;                
                EnableInternalFilterControl(pGridView, lUseGridFilter);
            }
        }

        /// <summary>
        /// Replaces the view's group summaries with the configured ones. Each summary type is
        /// parsed by name, case-insensitively, so "sum" gives Sum. An item with an unknown name is
        /// logged and skipped, and the other items are still added.
        /// </summary>
        private void CreateGroupSummaryItems(GridView pGridView, List<BRAVEBEX.Proteus.Configuration.Data.GroupSummaryItem> pGroupSummaryItems)
        {
            pGridView.GroupSummary.Clear();
            foreach (BRAVEBEX.Proteus.Configuration.Data.GroupSummaryItem item in pGroupSummaryItems)
            {
                try
                {
                    GridGroupSummaryItem lGridGroupSummaryItem = new GridGroupSummaryItem();
                    lGridGroupSummaryItem.FieldName = item.FieldName;
                    lGridGroupSummaryItem.Tag = item.FieldName;
                    lGridGroupSummaryItem.SummaryType = (DevExpress.Data.SummaryItemType)Enum.Parse(typeof (DevExpress.Data.SummaryItemType), item.SummaryType.ToString(), true);
                    lGridGroupSummaryItem.DisplayFormat = item.DisplayFormat;
                    pGridView.GroupSummary.Add(lGridGroupSummaryItem);
                }
                catch (System.Exception lException)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "CreateGroupSummaryItems Failed : " + item.DisplayFormat + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                }
            }
        }

        /// <summary>
        /// Applies the serialized appearance in the hidden _RowFormat column to data rows. Group
        /// and other rows with negative handles are left alone, and rows with an empty value keep
        /// their look. The Contains check is false when the view has no such column.
        /// </summary>
        private void gGanttGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                try
                {
                    GridView vGridView = sender as GridView;
                    if (vGridView.Columns.Contains(vGridView.Columns["_RowFormat"]))
                    {
                        string rowFormat = vGridView.GetRowCellDisplayText(e.RowHandle, vGridView.Columns["_RowFormat"]);
                        if (rowFormat.Length > 0)
                            e.Appearance.Combine(GeneralUtil.GetAppearanceFromSerializedString(rowFormat, e.Appearance.Font));
                    }
                }
                catch (System.Exception lException)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GanttGridView_RowStyle Failed. Message: " + GeneralUtil.GetCustomExceptionMessage(lException));
                }
            }
        }

        /// <summary>
        /// Applies the style of the group's level from the split definition, using the footer panel
        /// font of the top view as the base font; levels past the end of the list are left as they
        /// are.
        /// </summary>
        private void gGanttGridView_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
        {
            try
            {
                if (e.Level < gGroupLevelStyles.Length)
                    e.LevelAppearance.Combine(GeneralUtil.GetAppearanceFromSerializedString(gGroupLevelStyles[e.Level], this.gGanttGridView.Appearance.FooterPanel.Font));
            }
            catch (System.Exception lException)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GroupLevelStyle Failed. Message: " + GeneralUtil.GetCustomExceptionMessage(lException));
            }
        }



        /// <summary>
        /// Applies a per-cell appearance from a hidden column named after the cell's column: cells
        /// of column Start take the serialized appearance in _CellFormat_Start, if that column
        /// exists and the value is not empty.
        /// </summary>
        private void gGanttGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                try
                {
                    GridView vGridView = sender as GridView;
                    GridColumn vColumn = e.Column;
                    string vFormatColumnName = "_CellFormat_" + vColumn.FieldName;
                    if (vGridView.Columns.Contains(vGridView.Columns[vFormatColumnName]))
                    {
                        string cellFormat = vGridView.GetRowCellDisplayText(e.RowHandle, vGridView.Columns[vFormatColumnName]);
                        if (cellFormat.Length > 0)
                            e.Appearance.Combine(GeneralUtil.GetAppearanceFromSerializedString(cellFormat, e.Appearance.Font));

                    }
                }
                catch (System.Exception lException)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GanttGridView_RowCellStyle Failed. Message: " + GeneralUtil.GetCustomExceptionMessage(lException));
                }
            }
        }

        /// <summary>
        /// Refreshes and relayouts every view that has its own data source; views without one are
        /// skipped.
        /// </summary>
        public void RefreshData()
        {
            foreach (BaseView baseView in GridControl.ViewCollection)
            {
                if (baseView.DataSource != null)
                {
                    baseView.RefreshData();
                    baseView.LayoutChanged();
                }
            }
        }

        /// <summary>
        /// Finds one row height for all views. Any RowHeight or GroupRowHeight at or above the
        /// current value raises it, and a smaller ColumnPanelRowHeight lowers it; -1 values are
        /// ignored. For heights 20, 22 and 18 the value goes from -1 to 20, to 22, then to 18. When
        /// nothing sets it, 25 is returned.
        /// </summary>
        private int GetMinColumnHeight()
        {
            int lFolderItemsPerRow = -1;
            foreach (BaseView baseView in GridControl.ViewCollection)
            {
                if (baseView.Tag != null)
                {
                    try
                    {
                        if (baseView is GridView)
                        {
                            GridView lGridView = (GridView) baseView;
                            if (lFolderItemsPerRow <= lGridView.RowHeight && lGridView.RowHeight != -1) 
                                lFolderItemsPerRow = lGridView.RowHeight;
                            if (lFolderItemsPerRow <= lGridView.GroupRowHeight && lGridView.GroupRowHeight != -1)
                                lFolderItemsPerRow = lGridView.GroupRowHeight;
                            if (lFolderItemsPerRow > lGridView.ColumnPanelRowHeight && lGridView.ColumnPanelRowHeight != -1)
                                lFolderItemsPerRow = lGridView.ColumnPanelRowHeight;

                            // For each tagged grid view the level tree is walked again, following
                            // only the first child at each depth; errors are logged per view.
                            if (baseView.GridControl.LevelTree != null && ((GridLevelNode) baseView.GridControl.LevelTree).Nodes != null && ((GridLevelNode) baseView.GridControl.LevelTree).Nodes.Count > 0)
                            {
                                for (int I = 0; I < ((GridLevelNode) baseView.GridControl.LevelTree).Nodes.Count; I++) 
                                {
                                    GridLevelNode detailNode = ((GridLevelNode) baseView.GridControl.LevelTree).Nodes[I];
                                    while (detailNode != null)
                                    {
                                        lGridView = (GridView)detailNode.LevelTemplate;
                                        if (lFolderItemsPerRow <= lGridView.RowHeight && lGridView.RowHeight != -1)
                                            lFolderItemsPerRow = lGridView.RowHeight;
                                        if (lFolderItemsPerRow <= lGridView.GroupRowHeight && lGridView.GroupRowHeight != -1)
                                            lFolderItemsPerRow = lGridView.GroupRowHeight;
                                        if (lFolderItemsPerRow > lGridView.ColumnPanelRowHeight && lGridView.ColumnPanelRowHeight != -1)
                                            lFolderItemsPerRow = lGridView.ColumnPanelRowHeight;
                                        if (detailNode.Nodes != null && detailNode.Nodes.Count > 0)
                                        {
                                            detailNode = detailNode.Nodes[0];
                                        }
                                        else detailNode = null;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception lException)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GetMinColumnHeight Failed : " + GeneralUtil.GetCustomExceptionMessage(lException));
                    }
                }
            }
            if (lFolderItemsPerRow == -1)
            {
                lFolderItemsPerRow = 25;
            }

            return lFolderItemsPerRow;
        }

        /// <summary>
        /// Builds tooltips for the grid. A data cell shows the formatted text of its hidden
        /// _ToolTip_&lt;field&gt; column, with a trailing " 00:00:00" removed, and shows nothing
        /// when that column is missing or the result is empty. A row indicator shows the row
        /// number, the group row text or "Filter Row".
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gPDSGrid)
                return;
     
            DevExpress.Utils.ToolTipControlInfo info = null;
            

            try
            {
                // The view under the mouse may be a detail view, so hit testing uses that view and
                // not the top one.
                GridView lGridView = gPDSGrid.GetViewAt(e.ControlMousePosition) as GridView;
                if (lGridView == null)
                    return;
                GridHitInfo lGridHitInfo = lGridView.CalcHitInfo(e.ControlMousePosition);

                if (lGridHitInfo.InRowCell)
                {
                    if (lGridHitInfo.RowHandle >= 0)
                    {
                        try
                        {
                            int rowHandle = lGridHitInfo.RowHandle;
                            GridColumn gridColumn = lGridHitInfo.Column;

                            GridColumn lToolTipColumn = lGridView.Columns.ColumnByFieldName("_ToolTip_" + gridColumn.FieldName);
                            string lResult = "";
                            string lToolTip = "";
                            if (lToolTipColumn != null)
                            {
                                // The tooltip text is formatted against the hovered row of that
                                // view, and exceptions while building it leave the cell without a
                                // tooltip.
                                lToolTip = lGridView.GetRowCellValue(rowHandle, lToolTipColumn).ToString();
                                lResult = GridUtil.GetFormattedString(lGridView, rowHandle, lToolTip);
                                if (lResult.EndsWith(" 00:00:00"))
                                    lResult = lResult.Replace(" 00:00:00", "");
                                
                                if (!String.IsNullOrEmpty(lResult))
                                {
                                    info = new ToolTipControlInfo(lGridHitInfo.Column, lResult, "<b>Tooltip for column: " + gridColumn.GetCaption() + "</b>", false, ToolTipIconType.Information, DefaultBoolean.True);
                                    e.Info = info;
                                }
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    return;
                }
                
                if (lGridHitInfo.Column != null)
                {
                    info = new DevExpress.Utils.ToolTipControlInfo(lGridHitInfo.Column, "Column tooltip");
                    return;
                }

                if (lGridHitInfo.HitTest == GridHitTest.GroupPanel)
                {
                    info = new DevExpress.Utils.ToolTipControlInfo(lGridHitInfo.HitTest, "Group panel");
                    return;
                }

                if (lGridHitInfo.HitTest == GridHitTest.RowIndicator)
                {
                    // Row handles start at 0, so one is added for the number shown to the user.
                    string lResult = "Row number: " + (lGridHitInfo.RowHandle + 1).ToString();
                    if (lGridHitInfo.RowHandle < 0)
                    {
                        if (lGridView.GroupCount > 0)
                        {
                            // With grouping, negative handles are group rows: handle -3 shows as
                            // "Group Row 3:" followed by the group's display text; without
                            // grouping a negative handle is taken as the filter row.
                            lResult = string.Format("Group Row {0}: {1}", Math.Abs(lGridHitInfo.RowHandle).ToString(), lGridView.GetGroupRowDisplayText(lGridHitInfo.RowHandle));
                        }
                        else
                            lResult = "Filter Row";
                    }
                    info = new DevExpress.Utils.ToolTipControlInfo(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator.ToString() + lGridHitInfo.RowHandle.ToString(), lResult);
                    e.Info = info;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Ends a master row expansion. The detail view gets the active filter of its table, and a
        /// detail with no rows is collapsed again without raising Layout. The re-entry guard set in
        /// MasterRowExpanding is released, and the layout handlers are detached and attached again,
        /// leaving exactly one subscription. Layout is raised when rows are shown and
        /// DoLayoutOnExpand is true.
        /// </summary>
        private void gGanttGridView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            bool lLayout = true;
            Log.AddTraceMessage(LogInfoType.Trace, "gGanttGridView_MasterRowExpanded");
            gDatailMasterRowExpanding = false;
            GridView lGridView = (GridView) sender;
            GridView lDetailGridView = (GridView) lGridView.GetDetailView(e.RowHandle, e.RelationIndex);
            if (lDetailGridView != null)
            {
                PDSGridInfo lPDSGridInfo = (PDSGridInfo)lDetailGridView.Tag;
                if (lPDSGridInfo != null && lPDSGridInfo.PDSTable != null)
                {
                    string lActiveFilterString = "";
                    if (ActiveFilterStringList != null)
                        lActiveFilterString = ActiveFilterStringList.GetActiveFilterString(lPDSGridInfo.PDSTable.Index);
                    // An empty string clears any filter on the detail view when no filter list is
                    // set.
                    lDetailGridView.ActiveFilterString = lActiveFilterString;

                    if (lDetailGridView.RowCount == 0)
                    {
                        lGridView.CollapseMasterRow(e.RowHandle);
                        lLayout = false;
                    }
                }
            }
            // Cleared unconditionally, so this also releases a guard left set by any other path.
            HandlingEvent = false;
            ClearLayoutEvent();
            SetLayoutEvent();
            ActiveObject = sender;
            if (lLayout && DoLayoutOnExpand)
            {
                if (Layout != null)
                    Layout(this, e);
            }
        }

        /// <summary>
        /// Runs before a top view master row opens. An empty master row is refused. Otherwise the
        /// re-entry guard is set and the layout handlers are detached until
        /// gGanttGridView_MasterRowExpanded runs. While the guard is already set, the expansion is
        /// allowed without either step.
        /// </summary>
        private void gGanttGridView_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            FilterGridView lGridView = (FilterGridView) sender;
            if (HandlingEvent)
                return;
            
            if (!lGridView.IsMasterRowEmpty(e.RowHandle))
            {
                HandlingEvent = true;
                ClearLayoutEvent();
            }
            else
                e.Allow = false;

        }

        /// <summary>
        /// Subscribed by the designer and for each child view; it leaves sorting to the view's
        /// default comparison.
        /// </summary>
        private void gGanttGridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
        }

        /// <summary>
        /// Returns false for every table without changing the format conditions.
        /// </summary>
        public bool SetConditonalFormatsForSubGrids(int pIndex, StyleFormatConditionCollection pStyleFormatConditionCollection)
        {
            return false;
        }


        /// <summary>
        /// Forwards focus changes of the card view, with the card view as sender, unless another
        /// forwarded event is running.
        /// </summary>
        private void gGanttLayoutView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (HandlingEvent)
                return;

            try
            {
                HandlingEvent = true;

                if (FocusedRowChanged != null)
                    FocusedRowChanged(sender, e);
                
                HandlingEvent = false;
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {
                
                HandlingEvent = false;
            }

        }

        /// <summary>
        /// Forwards card view layout changes as Layout with the card view as ActiveObject, unless
        /// another forwarded event is running; a console trace is written first.
        /// </summary>
        private void gGanttLayoutView_Layout(object sender, EventArgs e)
        {
            if (HandlingEvent)
                return;
            Console.Out.WriteLine("gGanttLayoutView_Layout");

            try
            {
                HandlingEvent = true;
                ActiveObject = sender;
                if (Layout != null)
                {
                    Layout(this, e);
                }
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {
                HandlingEvent = false;
            }

        }

        private void gGanttLayoutView_CustomCardLayout(object sender, LayoutViewCustomCardLayoutEventArgs e)
        {

        }

        /// <summary>
        /// Log entries are grouped under the workspace title, or under an empty source before
        /// Workspace is set.
        /// </summary>
        private string GetLogSource()
        {
            if (Workspace != null) return Workspace.Title;
            else return "";
        }


        /// <summary>
        /// Records the row focused in the top view as the table's last current row. Moves to the
        /// new item row are ignored, and focusing a group row stores null because a group row has
        /// no data row.
        /// </summary>
        private void gGanttGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (HandlingEvent || gGanttGridView.IsNewItemRow(e.FocusedRowHandle))
                return;

            try
            {
                HandlingEvent = true;
                gPDSTable.LastCurrPDSTableRow = (PDSTableRow)gGanttGridView.GetDataRow(e.FocusedRowHandle);

                HandlingEvent = false;
            }
            catch (System.Exception)
            {
                HandlingEvent = false;
                throw;
            }
            finally
            {

                HandlingEvent = false;
            }
        }

        /// <summary>
        /// Makes every grid view, including detail templates, recalculate its layout; the card view
        /// is not included.
        /// </summary>
        public void DoLayoutChangedForAllGrids()
        {
            foreach (BaseView baseView in gPDSGrid.ViewCollection)
            {
                if (baseView is GridView)
                {
                    ((BaseView) ((GridView) baseView)).LayoutChanged();
                }
            }
        }
        
        /// <summary>
        /// Searches the top view's rows for the first whose column text equals the value's text, so
        /// the number 42 matches the string "42". Optionally focuses, selects and scrolls to it.
        /// Returns the row position, -1 when no row matches, and -99 for a null value or when an
        /// exception occurs.
        /// </summary>
        public int SelectRowByColumnValue(string pColumnFieldName, Object pValue, bool pSelect, bool pEnsureRowVisible)
        {
            try
            {
                int row = -1;
                if (pValue == null) return -99;
                for (int i = 0; i < GridView.RowCount; i++)
                    if (GridView.GetDataRow(i)[pColumnFieldName].ToString() == pValue.ToString()) {row = i; break;}
                if (pSelect)
                {
                    GridView.FocusedRowHandle = row;
                    GridView.SelectRow(row);
                }
                if (pEnsureRowVisible) GridView.MakeRowVisible(row);
                return row;
            }
            catch {return -99;}
        }

        /// <summary>
        /// Builds a separate grid for printing, with one view that shares this grid's data source
        /// and the top view's Tag. Saved layouts of the top table are applied to it without the
        /// card view item. Report options set group expansion, fixed or automatic row heights and a
        /// 60 pixel header. The row height and style handlers of this control are attached, so the
        /// new view uses this control's base row height and report mode.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GetCleanGridControl(BRAVEBEX.Proteus.Configuration.Layout.GridLayout pGridLayout)
        {
            FilterGridControl gridControl = new FilterGridControl();
            FilterGridView    gridView = new FilterGridView();
            gridView.Name = "gGanttGridView";
            if (ReportExpandGroups)
                gridView.OptionsBehavior.AutoExpandAllGroups = true;

            if (ReportIncludeGanttChart)
            {
                gridView.GroupRowHeight = ReportRowHeight;
                gridView.RowHeight = ReportRowHeight;
                gridView.OptionsCustomization.AllowGroup = false;
            }
            else
                gridView.OptionsView.RowAutoHeight = true;

            GanttGridRowHeight = GetMinColumnHeight();
            gridView.OptionsView.ShowGroupPanel = false;

            gridControl.Name = "gPDSGrid";
            gridControl.MainView = gridView;
            gridControl.ViewCollection.AddRange(new BaseView[] { gridView });

            // The new grid has no detail levels, so only the group and print flags of the new view
            // itself are set here.
            SetOptionsPrintExpandAllDetails(gridView, gPDSTable.Level, ReportEpandAllDetails, ReportExpandGroups);
            // Copying the Tag lets the static GetGridView find the new view when a layout item's
            // index equals the top table's index.
            gridView.Tag = GridView.Tag;

            BRAVEBEX.Proteus.Configuration.Layout.GridLayout lGridLayout = new BRAVEBEX.Proteus.Configuration.Layout.GridLayout();
            if (pGridLayout != null)
            {
                // Same filtering as in Create: items are copied from last to first, and items 252
                // and 255 are dropped.
                for (int I = pGridLayout.Items.Count - 1; I >= 0; I--) {
                    BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem item = (BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem)pGridLayout.Items[I];
                    if (item.LayoutIndex != 252 && item.LayoutIndex != 255)
                        lGridLayout.Items.Add(item);
                }

                foreach (BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem item in lGridLayout.Items)
                {
                    BaseView gridView2 = null;
                    if (item.DataSetIndex == gPDSTable.Index)
                    {
                        try
                        {
                            gridView2 = GetGridView(gridControl, item.LayoutIndex);
                            
                            if (gridView2 != null && gridView2 is GridView)
                            {
                                if (!string.IsNullOrEmpty(item.Layout))
                                {
                                    RestoreGridViewLayout((GridView)gridView2, item.Layout);
                                }
                            }
                        }
                        catch (System.Exception lException)
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "PDSGridControl.SetLayout Failed : " + pGridLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                        }
                    }
                }

                // The new grid shows the same data object as this grid, including any filtered
                // view SetFilter assigned.
                gridControl.DataSource = GridControl.DataSource;
                gridView.OptionsPrint.PrintFilterInfo = true;
                if (ReportExpandGroups)
                    gridView.OptionsBehavior.AutoExpandAllGroups = true;

                if (ReportIncludeGanttChart)
                {
                    gridView.GroupRowHeight = ReportRowHeight;
                    gridView.RowHeight = ReportRowHeight;
                    gridView.OptionsCustomization.AllowGroup = false;
                }
                else
                    gridView.OptionsView.RowAutoHeight = true;
            }

            // With the group panel hidden, the column header row is given 60 pixels of height.
            gridView.OptionsView.ShowGroupPanel = false;
            if (!gridView.OptionsView.ShowGroupPanel)
            {
                gridView.ColumnPanelRowHeight = 60;
            }
            else
                gridView.ColumnPanelRowHeight = 25;
            if (ReportExpandGroups)
                gridView.CalcRowHeight += gGanttGridView_CalcRowHeight;
            gridView.RowCellStyle += gGanttGridView_RowCellStyle;
            gridView.RowStyle += gGanttGridView_RowStyle;
            
            return gridControl;
        }

        /// <summary>
        /// Bulk-sets values on the top view's rows through GridUtil, with table change forwarding
        /// turned off so each written row does not raise CellValueChanged. Returns GridUtil's
        /// result, or -1 when an exception occurs; the flag is always reset.
        /// </summary>
        public int SetFilteredGridRowValues(String pSetFieldNameList, String pFromFieldNameList, String pMode)
        {
            try
            {
                IgnoreRowChangeEvent = true;
                return GridUtil.SetFilteredGridRowValues(GridView, pSetFieldNameList, pFromFieldNameList, pMode);
            }
            catch { return -1;}
            finally
            {
                IgnoreRowChangeEvent = false;
            }
        }

        /// <summary>
        /// Selects the rows whose display text in the column appears in the separated list, after
        /// clearing the old selection; the separator defaults to a comma. Both sides are wrapped in
        /// separators for whole-item matching: ",A,B,C," contains ",B," so B is selected, while AB
        /// is not. List items are not trimmed, so "A, B" does not match B.
        /// </summary>
        public bool SelectRowsFromValueList(GridView pGridView, String pColumnFieldName, String pValueList, String pSeparator)
        {
            if (pGridView == null || String.IsNullOrEmpty(pColumnFieldName) || String.IsNullOrEmpty(pValueList)) 
                return false;
            try
            {
                pGridView.ClearSelection();
                String sep = pSeparator;
                if (String.IsNullOrEmpty(sep)) sep = ",";
                pGridView.BeginUpdate();
                for (int i = 0; i < pGridView.RowCount; i++)
                {
                    string testvalue = pGridView.GetRowCellDisplayText(i, pColumnFieldName).Trim();
                    if ((sep + pValueList.Trim() + sep).IndexOf(sep + testvalue + sep) > -1)
                        pGridView.SelectRow(i);
                }
                pGridView.EndUpdate();
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Adds or updates unbound columns named with the prefix plus each listed name. "[FIELD]"
        /// is replaced by the name, then "[[" and "]]" become braces: "[[FIELD]]" for column Cost
        /// becomes "[Cost]". When there are fewer expressions than names, the last expression is
        /// used for the rest. Existing columns only get the new expression, and the unbound type
        /// name is parsed case-sensitively.
        /// </summary>
        public bool AddUnboundColumns(String pColumnNameList, String pUnboundExpressions, String pFieldNamePrefix, String pUnboundType)
        {
            try
            {
                String[] columnNames     = pColumnNameList.Split(',');
                String[] unboundExpr     = pUnboundExpressions.Split('|');
                String unboundExpression = "";
                for (int i = 0; i < columnNames.Length; i++)
                {
                    if (i < unboundExpr.Length) unboundExpression = unboundExpr[i];
                    else unboundExpression = unboundExpr[unboundExpr.Length - 1];
                    unboundExpression = unboundExpression.Replace("[FIELD]", columnNames[i].Trim()).Replace("[[", "{").Replace("]]", "}");
                    String newColumnName = pFieldNamePrefix + columnNames[i].Trim();
                    if (GridView.Columns.ColumnByFieldName(newColumnName) == null)
                    {
                        GridView.Columns.Add(new GridColumn() { UnboundType = (DevExpress.Data.UnboundColumnType)Enum.Parse(typeof(DevExpress.Data.UnboundColumnType), pUnboundType), Name = newColumnName, FieldName = newColumnName, Caption = newColumnName, UnboundExpression = unboundExpression });
                    }
                    else GridView.Columns.ColumnByFieldName(newColumnName).UnboundExpression = unboundExpression;
                }
                return true;
            }
            catch (System.Exception lException)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in AddUnboundColumns(\"" + pColumnNameList + "\", \"" + pUnboundExpressions + "\"", lException);
                return false;
            }
        }

        /// <summary>
        /// Sets the display format of the first group summary on the field, turning "[0:n2]" into
        /// "{0:n2}". Returns false when the column is missing, when no summary uses the field
        /// (First then throws and the catch returns false), or on any other error.
        /// </summary>
        public bool SetGroupSummaryDisplayFormat(String pFieldName, String pDisplayFormat)
        {
            try
            {
                GridColumn lsumcolumn = GridView.Columns.ColumnByFieldName(pFieldName);
                if(lsumcolumn == null) return false;
                GridSummaryItem gridSummaryItem = GridView.GroupSummary.First(v => (v.FieldName == pFieldName));
                if (gridSummaryItem == null) return false;
                gridSummaryItem.DisplayFormat = pDisplayFormat.Replace("[", "{").Replace("]", "}");
                return true;
            }
            catch { return false; }
        }

    }
  
}
