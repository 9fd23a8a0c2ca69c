/*
 * Builds the window for one workspace session. The first constructor resolves the user and access
 * settings and loads the data into MainDataSet. It then creates each tool as a dock tab through
 * AddTab, which only queues that tool's setup in gInits. The queued setups run once every tab
 * exists and gTools has been handed the window; after that come grid events, the active filter,
 * plugins and the Workspace menu. ApplyFilter, SaveData and ReloadData later work on the same
 * MainDataSet and tool list. The second constructor reads a saved XML data set into plain grid
 * tabs and leaves MainDataSet and Workspace null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Data.Plugin;
using BRAVEBEX.Proteus.Plugin;
using Proteus.Actions;
using Proteus.Config;
using Proteus.Reporting;
using Proteus.Tools;

namespace Proteus
{
    /// <summary>
    /// The window of one open workspace (an MDI child of frmMain). It loads the workspace's data
    /// into a MainDataSet and shows the tools on it as the tabs of one dock panel, Controls[0]
    /// (DataLayoutHelper finds the first data layout there as "vDockPanelTreeView0"). A data
    /// container (a data set saved by "Save Data Container") opens in plain grids, without a
    /// repository.
    /// </summary>
    public class MainForm : XtraForm
    {
        /// <summary>
        /// This is the fill-docked tabbed container; its child panels are the tabs, and their count
        /// is checked against the licence tab limit.
        /// </summary>
        private DockPanel gTabs;
        private ToolStripMenuItem gViewMenu;
        private BarStaticItem gInfoBarStaticItem;
        /// <summary>
        /// Only ProteusToolControl tabs are held here; they receive the window, events, filters and
        /// the before-save call.
        /// </summary>
        private ProteusToolControlList gTools;
        /// <summary>
        /// Tool setups are queued in AddTab order and run only after all tabs exist, so every tool
        /// property is assigned before any setup runs.
        /// </summary>
        private readonly List<Action> gInits = new List<Action>();
        private QSConfiguration gConfiguration;
        private ReportManager gReportManager;
        /// <summary>
        /// This is set only by the data-container constructor.
        /// </summary>
        private DataSet gDataSet;

        public Workspace Workspace { get; private set; }
        public string Login { get; private set; }
        public string LoginFullName { get; private set; }
        public MainDataSet MainDataSet { get; private set; }
        public GridGanttControl GridGanttControl { get; private set; }
        public HistogramControl HistogramControl { get; private set; }
        public SplitBarHistogramControl SplitBarHistogramControl { get; private set; }
        public CompletionControl CompletionControl { get; private set; }
        public AlertControl AlertControl { get; private set; }
        public RepositoryItemProgressBar RepositoryItemProgressBar { get; private set; }
        public BarEditItem ProgressBarBarEditItem { get; private set; }

        /// <summary>
        /// Loads the workspace's data (as pLogin) and sets its tools going.
        /// </summary>
        public MainForm(Workspace pWorkspace, string pLogin)
        {
            Repository lRepository = Repository.Current;
            Workspace = pWorkspace;
            Login = pLogin;
            // When the access control returns no name for the login, the login itself is used as
            // the full name.
            LoginFullName = lRepository.AccessControl.GetUserNameFromLogin(pLogin) ?? pLogin;
            InitializeComponent(pWorkspace.Title);
            pWorkspace.SetInitialTimeValueUnitsAndAccessEnums();
            gConfiguration = new QSConfiguration { Connections = lRepository.Connections, DataSources = lRepository.DataSources, Dialogs = lRepository.Dialogs, Workspace = pWorkspace, StorageProvider = lRepository.Storage, gLogin = pLogin, gLoginFullName = LoginFullName };
            gConfiguration.InitAccessControl(lRepository.AccessControl, pWorkspace.AccessFlags);
            // A read-only licence lets no data set take updates, so nothing is ever saved.
            if (Program.LicenseReadOnly)
                foreach (ProteusDataSet lPDS in pWorkspace.DataSets) lPDS.AllowGanttUpdateGroups = lPDS.AllowGridUpdateGroups = null;

            MainDataSet = new MainDataSet(pWorkspace);
            // RegisterWithEvaluator returns early while MainDataSet is null, so it must run after
            // the assignment above. Calling it again on Activated points the shared "MainForm" and
            // "MainDataSet" globals at whichever workspace window was activated last.
            RegisterWithEvaluator();
            Activated += (s, e) => RegisterWithEvaluator();
            MainDataSet.InitDataAndEngine(true, lRepository.Connections, lRepository.DataSources, lRepository.AccessControl, pLogin);

            PDSTableList lTables = MainDataSet.PDSTableList;
            // The result of the min/max date search is handed to the grid, histogram and split-bar
            // tools.
            bool lValidMinMaxDate = lTables.FindMinMaxDate(pWorkspace.CalendarMarginDays, pWorkspace.TimeNowDateEvaluated);
            bool lWorkScheduleExists = pWorkspace.WorkScheduleStartUnit != DynamicWindowTimeUnit.NotSet;
            // Any expression result that is not a string becomes an empty style string.
            string lGroupStyles = BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateWorkspaceSystemExpression(SystemExpressionName.SYSTEM_GRID_GROUPLEVELSTYLES) as string ?? "";
            QSImageCollection lImages = new QSImageCollection();
            lImages.LoadImages(lRepository.Storage);
            ImageList lGuiImages = new ImageList();
            foreach (BRAVEBEX.Proteus.Configuration.Storage.RepositoryImage lImage in lRepository.GetGUIImages()) lGuiImages.Images.Add(lImage.Name, lImage.GetImage());

            // AddTab returns null once the licence tab limit is reached, so this and every later
            // tool property may be null. This is why GridGanttControl and HistogramControl are
            // later used with ?. checks. Tabs added earlier take the limited slots first.
            GridGanttControl = AddTab("GridGantt", () => new GridGanttControl(), c => c.Init(lValidMinMaxDate, lTables, pWorkspace, pLogin, null, new BarLargeButtonItem(), MainDataSet.Calendars, pWorkspace.UseGridFilter, lGroupStyles));
            HistogramControl = AddTab("Histogram", () => new HistogramControl(), c => c.Init(lValidMinMaxDate, MainDataSet, pWorkspace, LoginFullName, MainDataSet.ActiveFilterStrings, MainDataSet.Calendars, lWorkScheduleExists));
            SplitBarHistogramControl = AddTab("Split Bar Histogram", () => new SplitBarHistogramControl(), c => c.Init(lValidMinMaxDate, MainDataSet, pWorkspace, LoginFullName, pWorkspace.WorkHrsPerDay, MainDataSet.ActiveFilterStrings, MainDataSet.Calendars, lWorkScheduleExists));
            // The Completion tab is added only when at least one data set has completion reports.
            if (pWorkspace.DataSets.Any(d => d.CompletionReports.Count > 0))
                CompletionControl = AddTab("Completion", () => new CompletionControl(), c => c.Init(pWorkspace, lTables, lTables.Day_First, lTables.Day_Last, false));
            int lLayoutIndex = 0;
            // A layout with no role list is visible to everyone; otherwise the user must belong to
            // one of its comma-separated roles.
            foreach (ProteusDataLayout lLayout in pWorkspace.ProteusDataLayouts.Where(l => string.IsNullOrEmpty(l.RolesThatAllowSeeingIt) || lRepository.AccessControl.IsMemberOf(l.RolesThatAllowSeeingIt.Split(','))))
            {
                // An empty DataSetNames selects every table in index order. "Tasks, Orders" splits
                // and trims to the tables named "Tasks" and "Orders".
                List<PDSTable> lLayoutTables = string.IsNullOrEmpty(lLayout.DataSetNames) ? Enumerable.Range(0, lTables.Count).Select(lTables.GetPDSTable).ToList() : lLayout.DataSetNames.Split(',').Select(n => lTables.GetPDSTableByName(n.Trim())).ToList();
                // For a workspace titled "Plant" and a layout EntityID of 7, the file is
                // RepositoryPath\Layouts\Plant_7.xml.
                string lLayoutFile = Path.Combine(lRepository.RepositoryPath, "Layouts", pWorkspace.Title + "_" + lLayout.EntityID + ".xml");
                // The index counts only visible layouts and is taken before AddTab runs, so the
                // first visible layout is named "vDockPanelTreeView0" even if the tab limit
                // refuses it.
                AddTab(lLayout.Caption, () => new ProteusDataLayoutControl(), c => c.Init(lLayoutTables, pWorkspace, MainDataSet, lLayout, MainDataSet.ActiveFilterStrings, lLayoutFile, lGuiImages, lLayout.EntityID, lGroupStyles), "vDockPanelTreeView" + lLayoutIndex++);
            }
            if (pWorkspace.DataSets.Any(d => d.AlertSettings.Count > 0))
                AlertControl = AddTab("Alerts", () => new AlertControl(), c => { LoadAlerts(c); c.LoadData(); });

            ActionButtonDataList lActions = new ActionButtonDataList();
            // Buttons with no access groups are shown to everyone; the others only to members of
            // one of their groups.
            lActions.AddRange(pWorkspace.ActionButtons.Where(b => b.AccessGroups == null || b.AccessGroups.Length == 0 || lRepository.AccessControl.IsMemberOf(b.AccessGroups))
                .Select(b => new ActionButtonData(gConfiguration) { ActionButton = b, IsAdmin = gConfiguration.AllowAdminMenues }));
            if (lActions.Count > 0)
                AddTab("Actions", () => new ActionObjectTree { ShownPopupButtons = ShownPopupButtons.Load }, c => c.Init(gConfiguration, MainDataSet, lActions));

            // The report manager takes GridGanttControl as it stands after the tool tabs above
            // were added.
            gReportManager = new ReportManager(GridGanttControl, MainDataSet, pWorkspace, lImages) { gMainForm = this, LoginFullName = LoginFullName };
            AddTab("Reports", () => new ReportObjectTree { ShownPopupButtons = ShownPopupButtons.Add | ShownPopupButtons.Copy | ShownPopupButtons.Delete | ShownPopupButtons.Edit | ShownPopupButtons.Load | ShownPopupButtons.Save }, InitReports);
            ShownPopupButtons lTreeButtons = ShownPopupButtons.Add | ShownPopupButtons.Delete | ShownPopupButtons.Load | ShownPopupButtons.Save;
            // Each tree's save, load and delete lambdas read GridGanttControl and the storage when
            // a menu item is clicked, not when the tab is made.
            AddTab("Grid Layouts", () => new ObjectTree { ShownPopupButtons = lTreeButtons }, c => InitTree(c, FolderType.GridLayout, lRepository.Storage.GetGridLayouts(pWorkspace), f => GridGanttControl.SaveGridLayouts(f, true, true), l => GridGanttControl.LoadGridLayouts(l), l => lRepository.Storage.DeleteGridLayout(pWorkspace, l)));
            // Loading a stored filter turns it into an ActiveFilterStringList and applies it to
            // the data set, the tables and all tools.
            AddTab("Filters", () => new ObjectTree { ShownPopupButtons = lTreeButtons }, c => InitTree(c, FolderType.Filter, lRepository.Storage.GetFilters(pWorkspace), f => GridGanttControl.SaveFilters(f, true), l => ApplyFilter(ActiveFilterStringList.Create(l, GetLogSource())), l => lRepository.Storage.DeleteFilter(pWorkspace, l)));
            AddTab("Pivot Layouts", () => new ObjectTree { ShownPopupButtons = lTreeButtons }, c => InitTree(c, FolderType.PivotLayout, lRepository.Storage.GetPivotLayouts(pWorkspace), f => GridGanttControl.SavePivotLayouts(f, true), l => GridGanttControl.LoadPivotLayouts(l), l => lRepository.Storage.DeletePivotLayout(pWorkspace, l)));

            // The order matters: tools get the window first, then the queued setups run, and only
            // then are the tool events hooked.
            gTools.Initialize(this);
            foreach (Action lInit in gInits) lInit();
            gTools.InitEvents();
            // The tool's grids hold their events (PDSGridControl.HandlingEvent) until started; then a sort or resize of a grid redraws the Gantt bars.
            GridGanttControl?.StartEvents();
            // Rows changed in the grid + Gantt (a bar drag, Move X Days) are handed on to the histogram.
            if (GridGanttControl != null) GridGanttControl.PDSTableRowValueChanged += (s, e) => HistogramControl?.DoCalculation(e.PDSTableRowList);
            // A filter that is already active on the data set after loading is pushed to the
            // tables and tools before the plugins start.
            if (MainDataSet.ActiveFilterStrings.HasFilter()) ApplyFilter(MainDataSet.ActiveFilterStrings);
            // A plugin may implement either interface or both. The data interface receives the
            // data set, and the application interface receives this window.
            foreach (BRAVEBEX.Proteus.Configuration.Plugin lPlugin in lRepository.Plugins)
            {
                (lPlugin.Instance as IProteusDataPlugin)?.Initialize(MainDataSet);
                (lPlugin.Instance as IProteusApplicationPlugin)?.Initialize(this);
            }

            ToolStripMenuItem lWorkspaceMenu = new ToolStripMenuItem("&Workspace");
            // Saving is disabled under a read-only licence.
            lWorkspaceMenu.DropDownItems.Add(new ToolStripMenuItem("&Save Data", null, (s, e) => SaveData(), Keys.Control | Keys.S) { Enabled = !Program.LicenseReadOnly });
            lWorkspaceMenu.DropDownItems.Add("Save Data &Container...", null, (s, e) => SaveDataContainer());
            lWorkspaceMenu.DropDownItems.Add("&Reload Data", null, (s, e) => ReloadData());
            ToolStripMenuItem lActionsMenu = new ToolStripMenuItem("&Actions") { Enabled = lActions.Count > 0 };
            ActionButtonItemList lActionItems = new ActionButtonItemList(0);
            foreach (ActionButtonData lAction in lActions)
            {
                ActionButtonItem lItem = lActionItems.Add(lAction, MainDataSet, lRepository.Connections, GetLogSource());
                // An action that throws is reported through frmMain instead of breaking the menu.
                // Each closure holds its own lItem because the variable is declared inside the
                // loop.
                lActionsMenu.DropDownItems.Add(lItem.Caption, null, (s, e) => { try { lItem.Execute(); } catch (Exception ex) { frmMain.Current.ShowException(ex); } });
            }
            // The Actions submenu sits inside the Workspace menu and is disabled when no action is
            // visible.
            lWorkspaceMenu.DropDownItems.AddRange(new ToolStripItem[] { lActionsMenu, new ToolStripSeparator(), new ToolStripMenuItem("&Close", null, (s, e) => Close()) });
            // The Workspace menu is inserted at index 0, so it comes before the View menu added in
            // InitializeComponent.
            MainMenuStrip.Items.Insert(0, lWorkspaceMenu);
        }

        /// <summary>
        /// Opens a data container: the tables of a data set saved with its schema, each in a grid.
        /// </summary>
        public MainForm(string pDataContainerPath)
        {
            InitializeComponent(Path.GetFileNameWithoutExtension(pDataContainerPath));
            gDataSet = new DataSet();
            // ReadXml reads the schema and data that were written with the container.
            gDataSet.ReadXml(pDataContainerPath);
            foreach (DataTable lTable in gDataSet.Tables)
                AddTab(lTable.TableName, () => new GridControl { DataSource = lTable }, null);
        }

        /// <summary>
        /// Both constructors share this method. The progress item starts hidden with
        /// Visibility.Never.
        /// </summary>
        private void InitializeComponent(string pCaption)
        {
            Text = pCaption;
            gTools = new ProteusToolControlList(this);
            // Progress (driven by Util.Progress) and info texts go to the status items of the bar manager.
            BarManager lBarManager = new BarManager { Form = this };
            RepositoryItemProgressBar = new RepositoryItemProgressBar();
            ProgressBarBarEditItem = new BarEditItem { Edit = RepositoryItemProgressBar, Visibility = BarItemVisibility.Never };
            gInfoBarStaticItem = new BarStaticItem();
            lBarManager.RepositoryItems.Add(RepositoryItemProgressBar);
            lBarManager.Items.AddRange(new BarItem[] { ProgressBarBarEditItem, gInfoBarStaticItem });
            gViewMenu = new ToolStripMenuItem("&View");
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add(gViewMenu);
            Controls.Add(MainMenuStrip);
            gTabs = new DockManager { Form = this }.AddPanel(DockingStyle.Fill);
            gTabs.Tabbed = true;
            Shown += (s, e) => { if (gTabs.Count > 0) gTabs[0].Show(); };
        }

        /// <summary>
        /// Adds a tool as a tab (none beyond the licence's MaxTabs) and listed in the View menu;
        /// pInit runs once every tool is made and handed this window.
        /// </summary>
        private T AddTab<T>(string pCaption, Func<T> pCreate, Action<T> pInit, string pName = null) where T : Control
        {
            // A null MaxTabs means no limit. With a limit of 5, the sixth call returns null
            // without calling pCreate.
            if (Program.LicenseMaxTabs != null && gTabs.Count >= Program.LicenseMaxTabs) return null;
            T lControl = pCreate();
            DockPanel lPanel = gTabs.AddPanel();
            // A layout passes a fixed name so it can be found by name; any other tab is named by
            // its caption.
            lPanel.Name = pName ?? pCaption;
            lPanel.Text = pCaption;
            lControl.Dock = DockStyle.Fill;
            lPanel.ControlContainer.Controls.Add(lControl);
            gViewMenu.DropDownItems.Add(pCaption, null, (s, e) => lPanel.Show());
            if (lControl is ProteusToolControl lTool) gTools.Add(lTool);
            // Setup is deferred to the constructor's gInits loop and captures this tab's control.
            if (pInit != null) gInits.Add(() => pInit(lControl));
            return lControl;
        }

        private void RegisterWithEvaluator()
        {
            // MainDataSet is null in a data container and before the first constructor assigns it,
            // so nothing is registered then.
            if (MainDataSet == null) return;
            Repository.Current.GetEvaluator();
            Repository.Current.SetGlobalValue("MainForm", this);
            Repository.Current.SetGlobalValue("MainDataSet", MainDataSet);
        }

        /// <summary>
        /// Each alert setting of a data set sums up the rows that pass its filter and raises its
        /// message (formatted with the three summaries) when the first is above the threshold.
        /// </summary>
        private void LoadAlerts(AlertControl pAlertControl)
        {
            for (int i = 0; i < MainDataSet.PDSTableList.Count; i++)
            {
                PDSTable lTable = MainDataSet.PDSTableList.GetPDSTable(i);
                // Alert settings come from the workspace data set matching the table's
                // ProteusDataSetIndex.
                foreach (AlertSetting lAlert in Workspace.DataSets.Find(lTable.ProteusDataSetIndex).AlertSettings)
                {
                    DataView lView = lTable.GetFilteredDataView(lAlert.Filter);
                    double lThreshold;
                    // If the threshold fails to parse, it stays 0, so any positive summary raises
                    // the alert. "12.5" gives 12.5, parsed with the invariant culture.
                    double.TryParse(lAlert.ThresholdValue, NumberStyles.Any, CultureInfo.InvariantCulture, out lThreshold);
                    double lValue = Summary(lView, lAlert.SummaryType, lAlert.SummaryField);
                    // The test is strictly greater, so a value equal to the threshold raises
                    // nothing.
                    if (lValue > lThreshold)
                        pAlertControl.Add(lAlert.Severity, lTable.Index, lAlert.Filter, lTable.Name, string.Format(lAlert.AlertMessage ?? "", lValue,
                            Summary(lView, lAlert.SummaryType2, lAlert.SummaryField2), Summary(lView, lAlert.SummaryType3, lAlert.SummaryField3)));
                }
            }
        }

        private static double Summary(DataView pView, AlertSummaryType pType, string pField)
        {
            if (pType == AlertSummaryType.Count) return pView.Count;
            // DBNull counts as 0. Field values 2, null and 5 sum to 7. Any other summary type
            // gives 0, and Count ignores the field.
            if (pType == AlertSummaryType.Sum) return pView.Cast<DataRowView>().Sum(r => r[pField] is DBNull ? 0 : Convert.ToDouble(r[pField]));
            return 0;
        }

        /// <summary>
        /// The stored report layouts: Load runs a report, Edit opens the report wizard.
        /// </summary>
        private void InitReports(ReportObjectTree pTree)
        {
            UserDataList lReports = new UserDataList();
            lReports.AddRange(Repository.Current.Storage.GetReportLayouts(Workspace));
            // The generic tree setup runs first, and the report-specific Init follows.
            pTree.Init(FolderType.Report, lReports, 1, 1, Login, gConfiguration.AllowAdminMenues, GetLogSource());
            pTree.Init(gReportManager, Workspace, Login, LoginFullName);
            // Add passes false to SaveReportLayouts, while Save and Copy pass true.
            pTree.AddPopupMenuItemClick += (s, e) => pTree.SaveReportLayouts(e.FolderHierarchyData, false);
            pTree.SavePopupMenuItemClick += (s, e) => pTree.SaveReportLayouts(e.FolderHierarchyData, true);
            pTree.CopyPopupMenuItemClick += (s, e) => pTree.SaveReportLayouts(e.FolderHierarchyData, true);
            pTree.DeletePopupMenuItemClick += (s, e) => Repository.Current.Storage.DeleteReportLayout(Workspace, (ReportLayout)e.FolderHierarchyData.UserData);
            // Loading runs the stored layout through the report manager with its own ControlXML.
            pTree.LoadPopupMenuItemClick += (s, e) => { ReportLayout l = (ReportLayout)e.FolderHierarchyData.UserData; gReportManager.CreateReport(l, l.ControlXML, false); };
        }

        /// <summary>
        /// The stored grid layouts, filters or pivot layouts: Add and Save store the GridGantt tool's
        /// current one (pSave), Load gives it back (a filter to every tool), Delete removes it from the
        /// repository.
        /// </summary>
        private void InitTree<T>(ObjectTree pTree, FolderType pFolderType, List<T> pSaved, Action<FolderHierarchyData> pSave, Action<T> pLoad, Action<T> pDelete) where T : UserData
        {
            UserDataList lSaved = new UserDataList();
            lSaved.AddRange(pSaved);
            pTree.Init(pFolderType, lSaved, 1, 1, Login, gConfiguration.AllowAdminMenues, GetLogSource());
            // Add and Save both call the same save action with the chosen folder entry.
            pTree.AddPopupMenuItemClick += (s, e) => pSave(e.FolderHierarchyData);
            pTree.SavePopupMenuItemClick += (s, e) => pSave(e.FolderHierarchyData);
            // The tree's entry is cast back to the stored type that the matching delete or load
            // action expects.
            pTree.DeletePopupMenuItemClick += (s, e) => pDelete((T)e.FolderHierarchyData.UserData);
            pTree.LoadPopupMenuItemClick += (s, e) => pLoad((T)e.FolderHierarchyData.UserData);
        }

        private void ApplyFilter(ActiveFilterStringList pFilter)
        {
            // The filter is stored on the data set first, then applied to the tables, then to
            // every tool with a null first argument.
            MainDataSet.ActiveFilterStrings = pFilter;
            MainDataSet.PDSTableList.DoFilterChange(pFilter);
            gTools.ApplyFilter(null, pFilter);
        }

        /// <summary>
        /// Brings the tool (an EntityID or a class name) to the front and filters the top data set.
        /// </summary>
        public void ShowTool(string pTool, string pFilter)
        {
            ProteusToolControl lTool = string.IsNullOrEmpty(pTool) ? null : gTools.Find(pTool);
            // AddTab places each tool in its panel's ControlContainer, so the tool's parent's
            // parent is the DockPanel.
            if (lTool != null) ((DockPanel)lTool.Parent.Parent).Show();
            // An empty filter only brings the tool forward.
            if (string.IsNullOrEmpty(pFilter)) return;
            ActiveFilterStringList lFilter = new ActiveFilterStringList(GetLogSource());
            // The new list holds only this filter on the top-level table, so it replaces every
            // filter active on other tables.
            lFilter.SetActiveFilterString(pFilter, MainDataSet.PDSTableList.GetTopLevelPDSTable().Index);
            ApplyFilter(lFilter);
        }

        /// <summary>
        /// Lets the tools commit their own edits, then shows the changes of each data set to save.
        /// </summary>
        public void SaveData()
        {
            // Tools commit their pending edits first, so DataHasChanged sees them.
            gTools.OnBeforeSave();
            for (int i = 0; i < MainDataSet.PDSTableList.Count; i++)
            {
                PDSTable lTable = MainDataSet.PDSTableList.GetPDSTable(i);
                // Tables without changes get no dialog.
                if (!lTable.DataHasChanged()) continue;
                // Updates are allowed when either the Gantt or the grid permits them.
                using (DialogSaveData lDialog = new DialogSaveData(lTable, MainDataSet.PDSTableList, Workspace.UniqueGanttFieldNames, gConfiguration.AllowAdminMenues, lTable.Gantt_AllowUpdate || lTable.AllowGridUpdate, GetLogSource()))
                    if (lDialog.Init("", Workspace.UniqueGanttFieldNames) > 0) lDialog.ShowDialog(this);
            }
        }

        public void SaveDataContainer()
        {
            using (SaveFileDialog lDialog = new SaveFileDialog { Filter = "Proteus Data Container (*.proteusdata)|*.proteusdata", FileName = Workspace.Title })
                if (lDialog.ShowDialog(this) == DialogResult.OK) MainDataSet.SaveToXmlFile(lDialog.FileName);
        }

        public void ReloadData()
        {
            frmMain.Current.ShowProgressForm("Reload Data");
            // The merge changes every row; held grid events keep the grid + Gantt from taking that for edits (marking the rows modified).
            GridGanttControl?.StopEvents();
            // The callback shows progress, and a failure's message replaces the status text.
            MainDataSet.ReloadData((p, ex) => frmMain.Current.SetProgress(p, ex == null ? "Reloading data..." : ex.Message));
            GridGanttControl?.StartEvents();
            // The reloaded rows are filtered again with the stored filter before the grid is
            // refreshed.
            ApplyFilter(MainDataSet.ActiveFilterStrings);
            GridGanttControl?.RefreshData();
            // A progress value of 1 with true as the last argument marks the end of the reload.
            frmMain.Current.SetProgress(1, "Data reloaded", true);
        }

        public void SetInfoText(string pText)
        {
            gInfoBarStaticItem.Caption = pText;
        }

        public string GetLogSource()
        {
            // A data container has no Workspace, so its caption, the file name without extension,
            // serves as the log source.
            return Workspace != null ? Workspace.Title : Text;
        }

        public DataSet GetDataSet()
        {
            // MainDataSet is null in a data container, so that mode returns the DataSet read from
            // the file.
            return (DataSet)MainDataSet ?? gDataSet;
        }
    }
}
