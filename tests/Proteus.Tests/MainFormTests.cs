/*
 * Drives the whole windowed program through its forms. Each case builds a fresh repository with an
 * XML data source, saves a workspace into it, starts frmMain on the workspace file and then works
 * the MainForm's tools, menus and data layout as a user would. Dialogs opened modally are answered
 * by Answerer objects set up before the call that opens them. Where tools draw later, the message
 * loop is pumped with Application.DoEvents for a bounded time. Helpers find controls by type, text
 * or name and reach non-public members through Field and Call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Licensing;
using BRAVEBEX.Licensing.QafLicenseService;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Action;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Windows;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Proteus.Data;
using Proteus.Tools;
using Xunit;
using static Proteus.Tests.TestSupport;
using License = BRAVEBEX.Licensing.License;

namespace Proteus.Tests
{
    /// <summary>
    /// The program's start: the licence check, frmMain opening a workspace of a repository (made here, with an
    /// XML data source) into a MainForm whose tools hold the workspace's rows, and data containers.
    /// </summary>
    public class MainFormTests : RepositoryTests
    {
        static LicenseToken Token(params string[] pNamesAndValues)
        {
            // Pairs pNamesAndValues into attributes in order; with an odd count the integer
            // halving drops the last name. Repeated names are all kept, so lookups can be checked
            // against duplicates.
            return new LicenseToken { IsValid = true, LicenseKey = "TEST", LicenseAttributes = Enumerable.Range(0, pNamesAndValues.Length / 2)
                .Select(i => new LicenseAttribute { Name = pNamesAndValues[2 * i], Value = pNamesAndValues[2 * i + 1] }).ToArray() };
        }

        /// <summary>
        /// A repository with one workspace "Plan": a Tasks data set (with an area each) read from an XML file, a data
        /// layout and an alert on open tasks, set up further by pConfigure. Returns the workspace file.
        /// </summary>
        string PlanWorkspace(Action<Workspace> pConfigure = null)
        {
            NewRepository();
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double), "Area", typeof(string), "Lat", typeof(double), "Long", typeof(double));
            // The Progress values 100, 40 and 0 make T2 and T3 the open tasks that the alert and
            // the filters below count.
            vTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 100.0, "Polygon: {[100,100], [300,100], [300,300], [100,300]}", 51.5, -0.12);
            vTasks.Rows.Add("T2", "Build", D.AddDays(10), D.AddDays(30), 40.0, "Polygon: {[400,400], [600,400], [600,600], [400,600]}", 48.85, 2.35);
            vTasks.Rows.Add("T3", "Test", D.AddDays(20), D.AddDays(40), 0.0, "Polygon: {[700,700], [900,700], [900,900], [700,900]}", 52.52, 13.4);
            AddXmlSource(vTasks);
            // The repository is saved with its new source before the workspace that refers to
            // dsTasks is made.
            gStorage.SaveRepository(gRepository);

            Workspace vWorkspace = NewWorkspace();
            ProteusDataSet vDataSet = new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue" };
            // Two rows have Progress < 100, which reaches the threshold of 1 and gives the message
            // "2 open tasks".
            vDataSet.AlertSettings.Add(new AlertSetting { EntityID = "open", Filter = "Progress < 100", SummaryType = AlertSummaryType.Count, ThresholdValue = "1", AlertMessage = "{0} open tasks" });
            vWorkspace.DataSets.Add(vDataSet);
            vWorkspace.ProteusDataLayouts.Add(new ProteusDataLayout { EntityID = "Card", Caption = "Task card" });
            // pConfigure runs before the save, so whatever it adds is part of the stored
            // workspace.
            if (pConfigure != null) pConfigure(vWorkspace);
            gStorage.SaveWorkspace(vWorkspace, null);
            return gStorage.GetKey("Plan");
        }

        /// <summary>A frmMain started with pArgs, the login form answered with OK; the MainForm it opened.</summary>
        static MainForm OpenInFrmMain(params string[] pArgs)
        {
            frmMain vMain = new frmMain(pArgs);
            // The predicate holds back the OK click until the login form has a workspace selected.
            using (new Answerer<LoginForm>(f => Field<Button>(f, "cOKButton").PerformClick(), f => f.SelectedWorkspace != null))
            {
                vMain.Show();
                // Pumps messages for up to 60 seconds, until the opened workspace shows as a child
                // window.
                for (DateTime vEnd = DateTime.Now.AddSeconds(60); DateTime.Now < vEnd && vMain.MdiChildren.Length == 0;) Application.DoEvents();
            }
            // Single fails the caller if no MainForm, or more than one, was opened.
            return vMain.MdiChildren.OfType<MainForm>().Single();
        }

        static ToolStripMenuItem Menu(Form pForm, string pText)
        {
            // Single throws when the text matches no top menu or more than one.
            return pForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == pText);
        }

        static int Rows(Control pTool)
        {
            return Descendants(pTool).OfType<PDSGridControl>().First().GridView.RowCount;
        }

        /// <summary>A menu item of frmMain, where the workspace window's menus join its own, by the texts on its path.</summary>
        static ToolStripMenuItem MenuItem(params string[] pPath)
        {
            ToolStripMenuItem vItem = null;
            foreach (string vText in pPath)
                vItem = (vItem == null ? frmMain.Current.MainMenuStrip.Items : vItem.DropDownItems).OfType<ToolStripMenuItem>().First(i => i.Text == vText);
            return vItem;
        }

        /// <summary>The message boxes shown while pAction runs ("caption: text", the text as Mono's message box keeps it), each answered with OK.</summary>
        static List<string> Messages(Action pAction)
        {
            List<string> vMessages = new List<string>();
            // Message box forms are recognised as types nested in MessageBox. Each text is
            // recorded before the OK result closes its box, so the list keeps the order in which
            // the boxes came up.
            using (new Answerer<Form>(f => { vMessages.Add(f.Text + ": " + Field<string>(f, "msgbox_text")); f.DialogResult = DialogResult.OK; },
                f => f.GetType().DeclaringType == typeof(MessageBox), true))
                pAction();
            return vMessages;
        }

        /// <summary>The workspace file pFile with pButtons in its Actions menu, opened in frmMain.</summary>
        MainForm OpenWithActions(string pFile, params ActionButton[] pButtons)
        {
            Workspace vWorkspace = gStorage.LoadWorkspace(pFile);
            // The buttons are saved into the file before opening, since frmMain reads the
            // workspace from the file.
            vWorkspace.ActionButtons.AddRange(pButtons);
            gStorage.SaveWorkspace(vWorkspace, null);
            return OpenInFrmMain(pFile);
        }

        [Fact]
        public void FrmMainOpensTheWorkspaceFileGivenInItsArgsAndTheToolsHoldItsRows()
        {
            // The workspace file is passed as frmMain's argument, and the login form only confirms
            // the selection it already shows.
            MainForm vForm = OpenInFrmMain(PlanWorkspace());
            Assert.Equal("Plan", vForm.Text);
            Assert.Same(vForm, frmMain.Current.CurrentMainForm);
            PDSTable vTasks = vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks");
            Assert.Equal(3, vTasks.Rows.Count);

            // The workspace's tools, each a tab of the dock panel that is the window's first control.
            Assert.Equal(new[] { "GridGantt", "Histogram", "Split Bar Histogram", "Task card", "Alerts", "Reports", "Grid Layouts", "Filters", "Pivot Layouts" }, ((DockPanel)vForm.Controls[0]).Controls.OfType<DockPanel>().Select(p => p.Text));
            Assert.Equal(3, Rows(vForm.GridGanttControl));
            Assert.NotNull(vForm.HistogramControl);
            Assert.NotNull(vForm.SplitBarHistogramControl);
            // T2 and T3 are open, so the alert's threshold of 1 is reached.
            Assert.Equal("2 open tasks", vForm.AlertControl.AlertList.Single().ColAlertMessage);
            // The data layout is where DataLayoutHelper looks for it, through the evaluator.
            Assert.Same(vForm, Repository.Current.Evaluate("MainForm"));
            Assert.Same(vForm.MainDataSet, Repository.Current.Evaluate("MainDataSet"));
            // Inside an evaluated path, control indexers take both positions and names.
            object vLayout = Repository.Current.Evaluate("MainForm.Controls[0].Controls[\"vDockPanelTreeView0\"].Controls[0].Controls[0].DataLayoutControl");
            ProteusDataLayoutControl vLayoutControl = Descendants(vForm).OfType<ProteusDataLayoutControl>().Single();
            Assert.Same(vLayoutControl.DataLayoutControl, vLayout);
            // No filter is active yet, so the binding source holds all three tasks.
            Assert.Equal(3, vLayoutControl.FindOrCreateBindingSource(vTasks, vForm.MainDataSet.ActiveFilterStrings).Count);

            // A filter from one tool reaches the data set and the other tools.
            ActiveFilterStringList vFilter = new ActiveFilterStringList("Plan");
            vFilter.SetActiveFilterString("Progress < 100", vTasks.Index);
            // The filter enters through the alert tool and is expected to reach both the main data
            // set and the histogram.
            vForm.AlertControl.OnFilterEvent(new FilterEventArgs(vFilter, FilterSource.ProtesTool));
            Assert.Equal("Progress < 100", vForm.MainDataSet.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
            Assert.Equal("Progress < 100", vForm.HistogramControl.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
            // ShowTool with a filter string sets that filter for the data set, and the grid Gantt
            // picks it up too.
            vForm.ShowTool("HistogramControl", "Progress = 0");
            Assert.Equal("Progress = 0", vForm.GridGanttControl.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
        }

        /// <summary>The object tree of the workspace window's tab pCaption.</summary>
        static ObjectTree Tree(MainForm pForm, string pCaption)
        {
            // Each tab's object tree is the only ObjectTree in its panel's control container.
            return ((DockPanel)pForm.Controls[0]).Controls.OfType<DockPanel>().Single(p => p.Text == pCaption).ControlContainer.Controls.OfType<ObjectTree>().Single();
        }

        /// <summary>The tree's Add item on its Private folder (where a user who is no administrator may add), its dialog answered with pName.</summary>
        static void Add(ObjectTree pTree, string pName)
        {
            DevExpress.XtraTreeList.TreeList vList = Field<DevExpress.XtraTreeList.TreeList>(pTree, "gObjectTreeList");
            // Focusing node 1 is what puts the new item in the Private folder.
            vList.FocusedNode = vList.Nodes[1];
            // The edit form opens inside the handler's call, so the Answerer has to exist before
            // Call.
            using (new Answerer<ObjectTreeEditForm>(f => { Field<DevExpress.XtraEditors.TextEdit>(f, "cNameTextEdit").Text = pName; Field<Button>(f, "gOKButton").PerformClick(); }))
                Call(pTree, "gAddObjectBarButtonItem_ItemClick", null, null);
        }

        /// <summary>The tree's Load item on pSaved, which the tree lists.</summary>
        static void Load(ObjectTree pTree, UserData pSaved)
        {
            // Fails early if the saved item is missing among the tree's non-public entries, before
            // selecting it by its key.
            Assert.Contains(pSaved.Caption, ((IEnumerable<FolderHierarchyData>)Field<DevExpress.XtraTreeList.TreeList>(pTree, "gObjectTreeList").DataSource).Where(f => !f.IsPublic).Select(f => f.Name));
            pTree.SelectedNode(pSaved.PrimKey);
            // The load handler is called directly with a null sender and null arguments, as the
            // add handler is.
            Call(pTree, "gLoadObjectBarButtonItem_ItemClick", null, null);
        }

        [Fact]
        public void AGridLayoutAndAFilterSavedInTheirTreesAreListedAgainAndLoadBack()
        {
            string vFile = PlanWorkspace();
            MainForm vForm = OpenInFrmMain(vFile);
            DevExpress.XtraGrid.Views.Grid.GridView vGrid = vForm.GridGanttControl.GetPDSGridControl(0).GridView;
            // The hidden Name column, and later the grid filter, are the states that the two saved
            // items capture.
            vGrid.Columns["Name"].Visible = false;
            Add(Tree(vForm, "Grid Layouts"), "No names");
            vGrid.ActiveFilterString = "[Progress] < 100";
            Add(Tree(vForm, "Filters"), "Open");
            // Closing the window drops the layout and filter in use, so reopening shows whether
            // the defaults come back.
            vForm.Close();

            using (new Answerer<LoginForm>(f => Field<Button>(f, "cOKButton").PerformClick(), f => f.SelectedWorkspace != null))
                vForm = frmMain.Current.OpenFile(vFile);
            // Opened again, the grid shows every column and row; the trees list what was saved and load it back.
            vGrid = vForm.GridGanttControl.GetPDSGridControl(0).GridView;
            // The fresh window starts with every column and all three rows, so the saved items
            // were not applied on opening.
            Assert.True(vGrid.Columns["Name"].Visible);
            Assert.Equal(3, vGrid.RowCount);
            Load(Tree(vForm, "Grid Layouts"), Repository.Current.Storage.GetGridLayouts(vForm.Workspace).Single());
            Load(Tree(vForm, "Filters"), Repository.Current.Storage.GetFilters(vForm.Workspace).Single());
            // Loading restores the hidden column and keeps only T2 and T3, and the filter also
            // reaches the main data set at index 0.
            Assert.False(vGrid.Columns["Name"].Visible);
            Assert.Equal(2, vGrid.RowCount);
            Assert.Equal("[Progress] < 100", vForm.MainDataSet.ActiveFilterStrings.GetActiveFilterString(0));
        }

        [Fact]
        public void AFilterLoadedFromTheFiltersTreeLeavesTheGanttBarsOfTheFilteredRowsOnly()
        {
            // A second tab, the task links, whose rows have no dates to draw.
            MainForm vForm = OpenInFrmMain(PlanWorkspace(w =>
            {
                DataTable vLinks = NewTable("Links", "LinkID", typeof(string), "TaskID", typeof(string), "Pred", typeof(string), "Succ", typeof(string));
                vLinks.Rows.Add("L1", "T2", "T2", "T3");
                AddXmlSource(vLinks);
                gStorage.SaveRepository(gRepository);
                // The links hang under Tasks by TaskID and are marked IsLinkData, with predecessor
                // and successor columns; the one link joins T2 to T3.
                w.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Links", DataSourceID = "dsLinks", ColumnUniqueID = "LinkID", ColumnParentID = "TaskID", IsLinkData = true, ColumnPredecessor = "Pred", ColumnSuccessor = "Succ" });
            }));
            DevExpress.XtraGrid.Views.Grid.GridView vGrid = vForm.GridGanttControl.GetPDSGridControl(0).GridView;
            vGrid.ActiveFilterString = "[Progress] < 100";
            Add(Tree(vForm, "Filters"), "Open");
            // The grid filter is cleared after saving, so that the Gantt first shows every bar.
            vGrid.ActiveFilterString = "";
            // The rows of the Gantt's bars after pSeconds in which the tool may draw it again.
            List<object> Bars(int pSeconds)
            {
                // Pumps messages for pSeconds so that a delayed redraw can happen; with 0 it reads
                // the chart as it stands.
                for (DateTime vEnd = DateTime.Now.AddSeconds(pSeconds); DateTime.Now < vEnd;) Application.DoEvents();
                return Descendants(vForm.GridGanttControl).OfType<GanttChartControl>().Single().Series.Cast<DevExpress.XtraCharts.Series>().Single(s => s.Name == "Planned").Points
                    .Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => ((GanttDataRow)((DataRowView)p.Tag).Row).RowID).ToList();
            }
            // Besides the three tasks, a bar is drawn for the Orphan_Links row.
            Assert.Equal(new object[] { "T1", "T2", "T3", "Orphan_Links" }, Bars(3));
            Load(Tree(vForm, "Filters"), Repository.Current.Storage.GetFilters(vForm.Workspace).Single());
            // The bar of the row filtered out goes at once; the filtered rows' bars show when the tool has drawn again.
            Assert.DoesNotContain("T1", Bars(0));
            // After the redraw only the open tasks keep their bars, and Orphan_Links is gone as
            // well.
            Assert.Equal(new object[] { "T2", "T3" }, Bars(1));
        }

        /// <summary>The editor that follows the caption pCaption on the tool strip of pTool.</summary>
        static ComboBoxEdit ToolbarCombo(Control pTool, string pCaption)
        {
            ToolStripItemCollection vItems = Descendants(pTool).OfType<ToolStrip>().Single(s => s.Text == "Tools").Items;
            // The editor is the hosted control of the tool strip item right after the label; the
            // cast fails if any other kind of item follows.
            return (ComboBoxEdit)((ToolStripControlHost)vItems[vItems.IndexOf(vItems.OfType<ToolStripLabel>().Single(l => l.Text == pCaption)) + 1]).Control;
        }

        [Fact]
        public void TheHistogramsToolbarChangesItsTimeUnitAndValueUnit()
        {
            MainForm vForm = OpenInFrmMain(PlanWorkspace(w =>
            {
                // The toolbar starts on Week and on Hours, the entries given true in these
                // positions.
                w.TimeUnits.Add(new TimeUnit("Week", "[Week]", DevExpress.XtraCharts.DateTimeMeasureUnit.Week, true));
                w.TimeUnits.Add(new TimeUnit("Day", "yyyy-MM-dd", DevExpress.XtraCharts.DateTimeMeasureUnit.Day, false));
                w.ValueUnits.Add(new ValueUnit("Hours", true, false));
                w.ValueUnits.Add(new ValueUnit("Men", false, true));
                // A progress field spread from start to finish gives the histogram a value to
                // spread.
                w.DataSets[0].PFPs.Add(new PFP { FieldName = "Progress", Caption = "Progress", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish });
            }));
            vForm.ShowTool("HistogramControl", null);
            HistogramControl vHistogram = vForm.HistogramControl;
            ComboBoxEdit vTimeUnit = ToolbarCombo(vHistogram, "TimeResolution"), vUnit = ToolbarCombo(vHistogram, "Unit");
            Assert.Equal("Week", vTimeUnit.Text);
            Assert.Equal("Hours", vUnit.Text);

            // The selection is made through the editors, so the histogram's own bar item and its
            // value unit have to follow them.
            vTimeUnit.SelectedItem = vTimeUnit.Properties.Items.Cast<object>().Single(i => i.ToString() == "Day");
            vUnit.SelectedItem = vUnit.Properties.Items.Cast<object>().Single(i => i.ToString() == "Men");
            Assert.Equal("Day", ((BaseTimeUnit)vHistogram.TimeResolutionBarEditItem.EditValue).Caption);
            Assert.Equal("Men", vHistogram.ValueUnit.Caption);
            // Refresh recomputes with the new time unit. The tasks run from D to D.AddDays(40),
            // which is 41 days counted inclusively, hence more than 40 columns by day.
            Descendants(vHistogram).OfType<ToolStrip>().Single(s => s.Text == "Tools").Items.OfType<ToolStripButton>().Single(b => b.Text == "Refresh").PerformClick();
            // A column a day from the tasks' start to their finish.
            Assert.True(vHistogram.GridView.Columns.Count > 40);
        }

        /// <summary>The Task card of the Plan workspace with pMappings, its Tasks group placed and saved, reopened and shown.</summary>
        ProteusDataLayoutControl ShownTaskCard(params EditorControlMapping[] pMappings)
        {
            // The mappings go into the saved workspace before the first opening places the group.
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.AddRange(pMappings)));
            // The layout's grandparent is the dock panel of its tab; showing that panel brings the
            // Task card tab to the front.
            ProteusDataLayoutControl vLayout = Descendants(vForm).OfType<ProteusDataLayoutControl>().Single();
            ((DockPanel)vLayout.Parent.Parent).Show();
            return vLayout;
        }

        /// <summary>Opens pFile in frmMain, where the user places the Tasks group on the data layout and saves the layout; then opens pFile again.</summary>
        static MainForm OpenWithTheTasksGroupPlaced(string pFile)
        {
            // This first frmMain stays open, and the caller gets the MainForm of the second one.
            ProteusDataLayoutControl vLayout = Descendants(OpenInFrmMain(pFile)).OfType<ProteusDataLayoutControl>().Single();
            // The Tasks group starts among the hidden items. Moving it to the root and saving the
            // layout is what the second opening reads back.
            vLayout.DataLayoutControl.Root.Add(vLayout.DataLayoutControl.HiddenItems.First(i => i.Name == "LayoutGroup_Tasks"));
            vLayout.DataLayoutControl.SaveQSLayout();
            return OpenInFrmMain(pFile);
        }

        [Fact]
        public void ADataLayoutsSpreadsheetIsFilledByItsInitializeExpressionWhenTheWorkspaceOpens()
        {
            // The mapping has no field, so the control stands for the whole Tasks data set;
            // cInitializeExpression is evaluated as the workspace opens.
            QSSpreadsheetControl vSheet = Descendants(OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "SPREADSHEET", EntityID = "Sheet",
                ControlAttributes = "<Controls><Control Name='cInitializeExpression' Value='SetCellValue(\"A1\", \"Filled\", \"\")'/></Controls>" })))).OfType<QSSpreadsheetControl>().Single();
            // A1 holds the text that SetCellValue wrote.
            Assert.Equal("Filled", vSheet.Worksheet["A1"].Value.TextValue);
        }

        [Fact]
        public void AWorkspaceWhoseDataLayoutHoldsAnAreaOverlayOpensAndTheOverlayShowsTheAreas()
        {
            // cShapeDataFieldName names the Area column, whose Polygon text gives one square per
            // task.
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "OVERLAY",
                ControlAttributes = "<Controls><Control Name='cShapeDataFieldName' Value='Area'/></Controls>" })));
            QSOverlayControl vOverlay = Descendants(vForm).OfType<QSOverlayControl>().Single();
            ((DockPanel)Descendants(vForm).OfType<ProteusDataLayoutControl>().Single().Parent.Parent).Show();
            Assert.True(vOverlay.Visible);
            // EmptyShape items are not counted, so one shape per task row gives 3.
            Assert.Equal(3, vOverlay.AreaOverLayControl.Shapes.Count(s => !(s is BRAVEBEX.Diagrams.AreaOverlay.EmptyShape)));
        }

        [Fact]
        public void ADataLayoutsMapOpensWithoutAnErrorAndItsCentreFollowsTheRowTheNavigatorMovesTo()
        {
            List<string> vErrors = new List<string>();
            // Only log messages of type Error or above are kept.
            BRAVEBEX.QA.MessageEventHandler vLogged = (s, e) => { if (e.Type >= BRAVEBEX.QA.LogInfoType.Error) vErrors.Add(e.Message); };
            BRAVEBEX.QA.Log.Message += vLogged;
            ProteusDataLayoutControl vLayout;
            try { vLayout = ShownTaskCard(new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "MAP", EntityID = "Map",
                ControlAttributes = "<Controls><Control Name='cFieldName_Latitude' Value='Lat'/><Control Name='cFieldName_Longitude' Value='Long'/></Controls>" }); }
            finally { BRAVEBEX.QA.Log.Message -= vLogged; }
            // The handler is removed in finally, so later cases do not add to this list even if
            // opening fails.
            Assert.Empty(vErrors);
            QSMapControl vMap = Descendants(vLayout).OfType<QSMapControl>().Single();
            Assert.True(vMap.Visible);
            Descendants(vLayout).OfType<BindingNavigator>().Single().MoveNextItem.PerformClick(); // to T2
            // The map's latitude and longitude editors follow the navigator to T2's row.
            Assert.Equal(new[] { "48.85", "2.35" }, new[] { "cLatitude", "cLongitude" }.Select(n => Field<TextEdit>(vMap, n).Text));
            // The map's centre takes T2's latitude as its Y.
            Assert.Equal(48.85, vMap.MapControl.CenterPoint.GetY());
        }

        [Fact]
        public void KeysTypedAfterATabFromTheTaskCardsNameLandInTheNextEditor()
        {
            ProteusDataLayoutControl vLayout = ShownTaskCard(new EditorControlMapping { DataSetName = "Tasks", FieldName = "Name", ControlType = "TEXTEDIT" }, new EditorControlMapping { DataSetName = "Tasks", FieldName = "Area", ControlType = "LOOKUPEDIT" });
            // The editor's inner TextBox is the control that holds the keyboard focus.
            TextBox vName = Descendants(vLayout).Single(c => c.Name == "ctl_Tasks_Name").Controls.OfType<TextBox>().Single();
            vName.Focus();
            // Tab, then "Bob": each key message handed to the focused control, as the message loop does
            Message vKey = Message.Create(vName.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Tab, IntPtr.Zero);
            // Passing the Tab key through PreProcessMessage is how a dialog key moves the focus to
            // the next control.
            vName.PreProcessMessage(ref vKey);
            foreach (char vChar in "Bob")
            {
                // The focused control is looked up again for every character, so each key goes
                // wherever the focus has moved.
                Control vFocused = Descendants(vLayout).Single(c => c.Focused);
                vKey = Message.Create(vFocused.Handle, 0x102 /* WM_CHAR */, (IntPtr)vChar, IntPtr.Zero);
                Call(vFocused, "WndProc", vKey);
            }
            // All three characters land in the Area lookup editor, the next one in tab order after
            // Name.
            Assert.Equal("Bob", Descendants(vLayout).Single(c => c.Name == "ctl_Tasks_Area").Text);
        }

        /// <summary>Opens the tree of the folder browser pDialog down to pFolder (Desktop, My Computer, the disk, its folders), picks it and presses OK.</summary>
        static void PickFolder(Form pDialog, string pFolder)
        {
            TreeView vTree = pDialog.Controls.OfType<TreeView>().Single();
            // The My Computer node is found by its tag under the root node.
            TreeNode vNode = vTree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "MyComputer://");
            // The folder has to be an absolute path: splitting /a/b gives an empty first part,
            // then a, then b.
            string[] vParts = pFolder.Split('/');
            for (int i = 1; i <= vParts.Length; i++)
            {
                vNode.Expand();
                // Step i looks for the tag made from the first i - 1 names: for /a/b that is /,
                // then /a, then /a/b.
                vNode = vNode.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "/" + string.Join("/", vParts, 1, i - 1));
            }
            vTree.SelectedNode = vNode;
            // The dialog's OK button is found and pressed by its text.
            pDialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        }

        [Fact]
        public void AFolderPickedWithTheLoginFormsBrowseButtonLoadsItsRepository()
        {
            // Only the repository on disk is needed; frmMain starts without arguments.
            PlanWorkspace();
            frmMain vMain = new frmMain(null);
            vMain.Show();
            // File > Open Workspace... with no repository used before: "..." picks the repository's folder, whose workspace is then opened.
            using (new Answerer<LoginForm>(f =>
            {
                // No repository has been used before, so the login form lists no workspaces until
                // a folder is picked.
                Assert.Empty(f.Workspaces);
                using (new Answerer<Form>(d => PickFolder(d, gStorage.RepositoryFolder), d => d.Text == "Browse For Folder"))
                    Descendants(Field<Control>(f, "cRepositoryLink")).OfType<Button>().Single(b => b.Text == "...").PerformClick();
                // Picking the folder loads its repository and lists its one workspace.
                Assert.Equal(new[] { "Plan" }, f.Workspaces.Select(w => w.Name));
                f.SetSelectedWorkspaceByName("Plan");
                Field<Button>(f, "cOKButton").PerformClick();
            }))
                Menu(vMain, "&File").DropDownItems[0].PerformClick();
            // The File menu's first item opened the login form, and the chosen workspace became
            // the only child window.
            Assert.Equal("Plan", vMain.MdiChildren.OfType<MainForm>().Single().Text);
        }

        [Fact]
        public void TheLogWindowListsTheMessagesLoggedBeforeItIsFirstOpened()
        {
            frmMain vMain = new frmMain(null);
            vMain.Show();
            // The message is logged before any log window exists.
            BRAVEBEX.QA.Log.AddLogMessage("Test", BRAVEBEX.QA.LogInfoType.Info, "Logged before the log window opened");
            Menu(vMain, "&Tools").DropDownItems[0].PerformClick(); // Tools > Log
            DataGridView vRows = Descendants(vMain.MdiChildren.OfType<LogForm>().Single()).OfType<DataGridView>().Single();
            // Every cell of the log grid is searched, so it does not matter which column holds the
            // message.
            Assert.Contains("Logged before the log window opened", vRows.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.Value));
        }

        [Fact]
        public void ADataContainerSavedFromAWorkspaceOpensWithoutTheRepository()
        {
            // The workspace is opened only to get a filled MainDataSet to save.
            MainForm vForm = OpenInFrmMain(PlanWorkspace());
            string vFile = Path.Combine(gFolder, "Plan.proteusdata");
            // Saving the whole MainDataSet writes a data container into the test folder.
            vForm.MainDataSet.SaveToXmlFile(vFile);
            // The table name is read from the live data set, because the container's tables are
            // looked up by that name.
            string vTableName = vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").TableName;

            // The file is opened through frmMain directly, and no login form has to be answered.
            MainForm vContainer = frmMain.Current.OpenFile(vFile);
            Assert.Equal("Plan", vContainer.Text);
            // The container window has no MainDataSet; its rows come from GetDataSet instead.
            Assert.Null(vContainer.MainDataSet);
            Assert.Equal(3, vContainer.GetDataSet().Tables[vTableName].Rows.Count);
            GridControl vGrid = Descendants(vContainer).OfType<DockPanel>().Single(p => p.Name == vTableName).ControlContainer.Controls.OfType<GridControl>().Single();
            // Each table gets a dock panel named after it, whose grid is bound to that very table.
            Assert.Same(vContainer.GetDataSet().Tables[vTableName], vGrid.DataSource);
        }

        [Fact]
        public void LicenceAttributesCapTheTabsAndMakeTheDataReadOnly()
        {
            // MaxTabs is given first as 2, later as 5, and once in lower case as 9; the first
            // value, 2, is the one read.
            SetLicense(Token("MaxTabs", "2", "ReadOnly", "True", "maxtabs", "9", "MaxTabs", "5"));
            Assert.Equal("2", Program("GetLicenseAttribute", "MaxTabs"));
            // The cap 2 and ReadOnly True are parsed into an int and a bool.
            Assert.Equal(2, Program("LicenseMaxTabs"));
            Assert.Equal(true, Program("LicenseReadOnly"));

            string vFile = PlanWorkspace();
            Workspace vWorkspace = gStorage.LoadWorkspace(vFile);
            // The workspace is registered with the repository before a MainForm is built directly
            // on it.
            Repository.Current.LoadedWorkspaces.Add(vWorkspace);
            using (MainForm vForm = new MainForm(vWorkspace, "user"))
            {
                // With two tabs only the grid Gantt and the histogram remain; the split bar
                // histogram, third in order, is not made.
                Assert.Equal(2, ((DockPanel)vForm.Controls[0]).Count);
                Assert.NotNull(vForm.HistogramControl);
                Assert.Null(vForm.SplitBarHistogramControl);
                // ReadOnly turns off grid updates on the Tasks table.
                Assert.False(vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").AllowGridUpdate);
            }

            SetLicense(Token("MaxTabs", "many", "ReadOnly", "yes"));
            // A cap that is not a number gives null, and yes is not read as true, so the data
            // stays writable.
            Assert.Null(Program("LicenseMaxTabs"));
            Assert.Equal(false, Program("LicenseReadOnly"));
            SetLicense(null);
            // Without a licence every attribute reads as null.
            Assert.Null(Program("GetLicenseAttribute", "MaxTabs"));
            Assert.Null(Program("LicenseMaxTabs"));
        }

        [Fact]
        public void ReloadDataShowsTheChangedRowsInTheToolsAndKeepsTheOrphansUnderTheirRow()
        {
            string vFile = PlanWorkspace();
            DataTable vItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            // A4's TaskID T9 matches no task, so A4 becomes an orphan.
            vItems.Rows.Add("A1", "T1", "Sketch", D, D.AddDays(2));
            vItems.Rows.Add("A4", "T9", "Lost", D.AddDays(30), D.AddDays(31));
            AddXmlSource(vItems);
            gStorage.SaveRepository(gRepository);
            Workspace vWorkspace = gStorage.LoadWorkspace(vFile);
            vWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Red" });
            gStorage.SaveWorkspace(vWorkspace, null);
            // The Items data set is saved into the workspace before it is opened.
            MainForm vForm = OpenInFrmMain(vFile);

            // Outside, T3 goes and T4 and T5 come; the workspace has the orphan row besides its tasks.
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double));
            vTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 100.0);
            vTasks.Rows.Add("T2", "Build", D.AddDays(10), D.AddDays(30), 40.0);
            vTasks.Rows.Add("T4", "Docs", D.AddDays(5), D.AddDays(8), 0.0);
            vTasks.Rows.Add("T5", "Ship", D.AddDays(31), D.AddDays(32), 0.0);
            // The rewritten table has no Area, Lat or Long columns.
            new DataSet("Data") { Tables = { vTasks } }.WriteXml(Path.Combine(gFolder, "Tasks.xml"), XmlWriteMode.WriteSchema);
            MenuItem("&Workspace", "&Reload Data").PerformClick();

            // Four tasks plus the orphan row make 5 of 5.
            Assert.Contains("Tasks (5 of 5)", Descendants(vForm.GridGanttControl).OfType<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Text));
            PDSTableRow vLost = (PDSTableRow)vForm.MainDataSet.PDSTableList.GetPDSTableByName("Items").Rows.Find("A4");
            // The orphan is attached to the Orphan_Items row, its TaskID is rewritten to that ID,
            // and its text is prefixed with the missing parent's ID.
            Assert.Equal("Orphan_Items", vLost.ParentPDSTableRow.UniqueID);
            Assert.Equal("Orphan_Items", vLost["TaskID"]);
            Assert.Equal("Missing parent: T9.  Lost", vLost["Text"]);
        }

        [Fact]
        public void ReloadDataLeavesTheRowsOfXmlAndSqlDataSetsUnchanged()
        {
            string vFile = PlanWorkspace();
            DataTable vAssignments = NewTable("Assignments", "AsgID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            vAssignments.Rows.Add("A1", "T1", "Sketch", D, D.AddDays(2));
            AddXmlSource(vAssignments);
            DataTable vResources = NewTable("Resources", "ResID", typeof(string), "Name", typeof(string), "Hours", typeof(double));
            vResources.Rows.Add("R1", "Alice", 9.0);
            // Resources come from an SQL source and Assignments from XML, beside the XML Tasks.
            AddSqlSources(new[] { vResources }, "Hours");
            gStorage.SaveRepository(gRepository);
            Workspace vWorkspace = gStorage.LoadWorkspace(vFile);
            vWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Assignments", DataSourceID = "dsAssignments", ColumnUniqueID = "AsgID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish" });
            vWorkspace.DataSets.Add(new ProteusDataSet { Index = 2, Caption = "Resources", DataSourceID = "dsResources", ColumnUniqueID = "ResID", ColumnDescription = "Name" });
            gStorage.SaveWorkspace(vWorkspace, null);
            PDSTableList vTables = OpenInFrmMain(vFile).MainDataSet.PDSTableList;
            MenuItem("&Workspace", "&Reload Data").PerformClick();

            // Nothing changed outside, so after the reload no table reports DataHasChanged; any
            // name listed here is a table that did.
            Assert.Empty(Enumerable.Range(0, vTables.Count).Select(vTables.GetPDSTable).Where(t => t.DataHasChanged()).Select(t => t.TableName));
        }

        [Fact]
        public void TheExpressionTesterIsOfferedOnceARepositoryIsOpen()
        {
            new frmMain(null).Show();
            MenuItem("&Tools").ShowDropDown();
            // With no repository open, the item is disabled.
            Assert.False(MenuItem("&Tools", "&Expression Tester").Enabled);
            MenuItem("&Tools").HideDropDown(); // left open, it breaks the next frmMain's opening under Mono

            OpenInFrmMain(PlanWorkspace());
            MenuItem("&Tools").ShowDropDown();
            // Once a workspace is open, the item opens an ExpressionTester owned by frmMain.
            MenuItem("&Tools", "&Expression Tester").PerformClick();
            Assert.Single(frmMain.Current.OwnedForms.OfType<Editors.ExpressionTester>());
        }

        [Fact]
        public void AFailingActionFromTheActionsMenuShowsItsMessage()
        {
            ActionButton vButton = new ActionButton { Caption = "Check" };
            // With <NONE> as ConfirmMessage no confirmation box comes up, so the error is the only
            // box.
            vButton.Items.Add(new ExpressionAction { EntityID = "e1", ConfirmMessage = "<NONE>", Expression = "1 / 0" });
            OpenWithActions(PlanWorkspace(), vButton);
            // The expected text comes from a fresh DivideByZeroException, so it follows the
            // runtime's language.
            Assert.Equal(new[] { "Error: " + new DivideByZeroException().Message }, Messages(() => MenuItem("&Workspace", "&Actions", "Check").PerformClick()));
        }

        [Fact]
        public void AnSqlActionWithoutSuccessMessageShowsTheDefaultOneAndGoesOn()
        {
            string vFile = PlanWorkspace();
            OdbcDataConnection vConnection = AddSqlSources(new DataTable[0]);
            // The Log table is created through the connection before the actions that insert into
            // it.
            vConnection.Execute("CREATE TABLE Log (Info varchar(20))");
            gStorage.SaveRepository(gRepository);
            ActionButton vButton = new ActionButton { Caption = "Publish" };
            foreach (string vID in new[] { "a1", "a2" })
                vButton.Items.Add(new PublishActionData { EntityID = vID, DestinationDataConnectionID = "conSql", ConfirmMessage = "<NONE>", ExecuteSQL = "INSERT INTO Log VALUES ('" + vID + "')" });
            OpenWithActions(vFile, vButton);
            // Each success box uses the default wording, and the second action still runs after
            // the first box is answered.
            Assert.Equal(new[] { "Action Succeeded!: Action 'a1' executed successfully", "Action Succeeded!: Action 'a2' executed successfully" },
                Messages(() => MenuItem("&Workspace", "&Actions", "Publish").PerformClick()));
            // The rows come back in insert order, a1 then a2.
            Assert.Equal(new object[] { "a1", "a2" }, vConnection.GetDataTable("SELECT Info FROM Log").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void TheStartIsRefusedWithoutALicence()
        {
            // Program.Main runs frmMain only when ValidateLicense gives a valid token. Without a
            // saved licence the licence dialog comes up; cancelled, there is no token.
            using (new Answerer<LicenseValidatorForm>(f => ((Button)f.CancelButton).PerformClick()))
                Assert.Null(License.ValidateLicense(true));
            // A saved licence goes to the licence server, which refuses it.
            License.SaveLicense(new LicenseToken { IsValid = true, LicenseKey = "ABCD", Expires = D.AddYears(100) });
            // The finally removes the saved licence from the registry, so later cases do not start
            // with it.
            try
            {
                Exception vRefused = Assert.ThrowsAny<Exception>(() => License.ValidateLicense(false));
                // The refusal carries a message.
                Assert.False(string.IsNullOrEmpty(vRefused.Message));
            }
            finally
            {
                RegistrySettings.DeleteValue("License");
            }
            // After the refusal the program holds no licence.
            Assert.Null(Program("License"));
        }

        [Fact]
        public void ReloadDataRedrawsTheGanttBarsAtOnce()
        {
            MainForm vForm = OpenInFrmMain(PlanWorkspace());
            // Looked up at each read: a resize of the grid (the window's first layout too) builds a new chart.
            DevExpress.XtraCharts.Series Planned() => Descendants(vForm.GridGanttControl).OfType<GanttChartControl>().Single().Series.Cast<DevExpress.XtraCharts.Series>().SingleOrDefault(s => s.Name == "Planned");
            // The wait is bounded: if no bars appear within 10 seconds the loop ends, and
            // Planned() below fails.
            for (DateTime vEnd = DateTime.Now.AddSeconds(10); DateTime.Now < vEnd && Planned() == null;) Application.DoEvents(); // the first bars
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double));
            // Only T1 remains, moved to start at D.AddDays(3).
            vTasks.Rows.Add("T1", "Design", D.AddDays(3), D.AddDays(5), 100.0);
            new DataSet("Data") { Tables = { vTasks } }.WriteXml(Path.Combine(gFolder, "Tasks.xml"), XmlWriteMode.WriteSchema);
            MenuItem("&Workspace", "&Reload Data").PerformClick();

            // This is read right after Reload Data with no messages pumped, so the bars must
            // already be rebuilt.
            Assert.Equal(new object[] { D.AddDays(3) }, ((GanttDataTable)Planned().DataSource).Rows.Cast<GanttDataRow>().Select(r => (object)r.Start));
        }

        [Fact]
        public void WorkspaceCloseAndFileExitCloseAWorkspaceWindowWhoseDataLayoutHoldsEditors()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w =>
            {
                // The lookup editor on Name puts an editor on the group that gets placed.
                w.ProteusDataLayouts[0].IncludeTheseFieldTypes = "sql";
                w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "Name", ControlType = "LOOKUPEDIT", ControlAttributes = "Design§Design;Build§Build|Name" });
            }));
            // Workspace > Close disposes the second window.
            MenuItem("&Workspace", "&Close").PerformClick();
            Assert.True(vForm.IsDisposed);
            // The first frmMain, where the group was placed, still shows its window with the editors.
            frmMain vMain = Application.OpenForms.OfType<frmMain>().First();
            // Exit is found by its text on the first frmMain's File menu; that frmMain still shows
            // the first window with its editors.
            Menu(vMain, "&File").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "E&xit").PerformClick();
            Assert.True(vMain.IsDisposed);
        }

        [Fact]
        public void AfterWorkspaceCloseTheBarShowsFrmMainsMenusAndAWorkspaceOpenedAgainAddsItsOwnOnce()
        {
            string vFile = PlanWorkspace();
            OpenInFrmMain(vFile);
            // The menus' texts on the bar (the maximized window's control box has none).
            IEnumerable<string> Bar() => frmMain.Current.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Select(i => i.Text).Where(t => t != null);
            MenuItem("&Workspace", "&Close").PerformClick();
            // After Close, only frmMain's own four menus remain.
            Assert.Equal(new[] { "&File", "&Tools", "&Window", "&Help" }, Bar());
            using (new Answerer<LoginForm>(f => Field<Button>(f, "cOKButton").PerformClick(), f => f.SelectedWorkspace != null))
                frmMain.Current.OpenFile(vFile);
            // Opening the file again adds Workspace and View exactly once.
            Assert.Equal(new[] { "&File", "&Tools", "&Window", "&Help", "&Workspace", "&View" }, Bar());
            // Reload Data has to work from the menus added again.
            MenuItem("&Workspace", "&Reload Data").PerformClick();
        }

        [Fact]
        public void ADateTypedKeyByKeyIntoADataLayoutsStartEditorLeavesTheLaterFinishAsItWas()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "Start", ControlType = "DATEEDIT" })));
            // once the first Gantt bars are drawn, the grid + Gantt moves a Finish that the Start passes
            for (DateTime vEnd = DateTime.Now.AddSeconds(10); DateTime.Now < vEnd && !Descendants(vForm.GridGanttControl).OfType<GanttChartControl>().Any(c => c.Series.Cast<DevExpress.XtraCharts.Series>().Any(s => s.Name == "Planned"));) Application.DoEvents();
            Descendants(vForm).OfType<BindingNavigator>().Single().MoveNextItem.PerformClick(); // to T2 (Start D+10, Finish D+30)
            // The date editor's inner TextBox receives the typed text.
            TextBox vBox = Descendants(vForm).OfType<DateEdit>().Single(e => e.Name == "ctl_Tasks_Start").Controls.OfType<TextBox>().Single();
            // The date is written in the current culture's short format, as a user would type it.
            string vTyped = D.AddDays(19).ToShortDateString();
            // Each prefix is set in turn, so every partial date passes through the editor before
            // the whole one.
            for (int i = 1; i <= vTyped.Length; i++) vBox.Text = vTyped.Substring(0, i); // typed key by key
            PDSTableRow vT2 = (PDSTableRow)vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").Rows.Find("T2");
            // D.AddDays(19) is before the Finish at D.AddDays(30), so nothing may push the Finish,
            // and neither may any of the partial dates before it.
            Assert.Equal(new[] { D.AddDays(19), D.AddDays(30) }, new[] { vT2.Start, vT2.Finish });
        }

        [Fact]
        public void ADataLayoutsPivotChartOpensWithItsChartShown()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "PIVOTCHART" })));
            ((DockPanel)Descendants(vForm).OfType<ProteusDataLayoutControl>().Single().Parent.Parent).Show();
            // The pivot chart control is the one whose name starts with PivotChart_.
            PivotChartControl vPivot = Descendants(vForm).OfType<PivotChartControl>().Single(c => c.Name.StartsWith("PivotChart_"));
            // Once shown, the chart has to be at least 100 high and fit within the pivot control.
            Assert.InRange(Descendants(vPivot).OfType<DevExpress.XtraCharts.ChartControl>().Single().Height, 100, vPivot.Height);
        }

        [Fact]
        public void AReopenedDataLayoutShowsItsCaptionsInFullAlignedBeforeTheirEditors()
        {
            ProteusDataLayoutControl vLayout = ShownTaskCard(new EditorControlMapping { DataSetName = "Tasks", FieldName = "ID", ControlType = "TEXTEDIT" }, new EditorControlMapping { DataSetName = "Tasks", FieldName = "Progress", ControlType = "TEXTEDIT" });
            // Only the items of visible editors are compared, which leaves out group and label
            // items.
            List<DevExpress.XtraLayout.LayoutControlItem> vItems = vLayout.DataLayoutControl.Items.OfType<DevExpress.XtraLayout.LayoutControlItem>().Where(i => i.Control is BaseEdit && i.Control.Visible).ToList();
            // Reopened, the mapped editors' items have TextSize 1x1; the layout aligns their captions (AlignInLayoutControl) at the widest one's width.
            Assert.Equal(new[] { "Tasks_ID", "Tasks_Progress" }, vItems.Select(i => i.Text));
            // A single distinct Left means both editors start at the same x.
            Assert.Single(vItems.Select(i => i.Control.Left).Distinct());
            // That x lies past the width of the longer caption, Tasks_Progress, so neither caption
            // is cut.
            Assert.True(vItems[0].Control.Left > TextRenderer.MeasureText("Tasks_Progress", vLayout.DataLayoutControl.Font).Width);
        }

        [Fact]
        public void SaveDataAfterTypingIntoADataLayoutsEditorKeepsTheTypedValue()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "Name", ControlType = "TEXTEDIT" })));
            Descendants(vForm).OfType<BindingNavigator>().Single().MoveNextItem.PerformClick(); // to T2
            Descendants(vForm).OfType<TextEdit>().Single(e => e.Name == "ctl_Tasks_Name").Controls.OfType<TextBox>().Single().Text = "Build v3"; // the editor keeps the focus
            MenuItem("&Workspace", "&Save Data").PerformClick();
            // Save Data commits the focused editor first, so the typed name reaches T2's row.
            Assert.Equal("Build v3", vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").Rows.Find("T2")["Name"]);
        }

        [Fact]
        public void ADataLayoutsGridFocusesTheRowTheNavigatorMovesTo()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "GRID" })));
            Descendants(vForm).OfType<BindingNavigator>().Single().MoveNextItem.PerformClick(); // to T2
            // The layout's grid follows the navigator and focuses T2.
            Assert.Equal("T2", Descendants(vForm).OfType<QSGridUserControl>().Single().GridView.GetFocusedDataRow()["ID"]);
        }

        [Fact]
        public void MovingBetweenTheRowsOfADataLayoutLeavesThemUnchangedAndATypedValueChangesItsRow()
        {
            MainForm vForm = OpenWithTheTasksGroupPlaced(PlanWorkspace(w => w.ProteusDataLayouts[0].EditorControlMappingList.Add(new EditorControlMapping { DataSetName = "Tasks", FieldName = "Name", ControlType = "TEXTEDIT" })));
            BindingNavigator vRows = Descendants(vForm).OfType<BindingNavigator>().Single();
            vRows.MoveNextItem.PerformClick(); // to T2, then T3
            vRows.MoveNextItem.PerformClick();
            DataTable vTasks = vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks");
            // Moving through the rows alone must not mark any row as modified.
            Assert.All(vTasks.Rows.Cast<DataRow>(), r => Assert.Equal(DataRowState.Unchanged, r.RowState));
            TextBox vName = Descendants(vForm).OfType<TextEdit>().Single(e => e.Name == "ctl_Tasks_Name").Controls.OfType<TextBox>().Single();
            vName.Focus();
            // The text is typed while on T3, the third row.
            vName.Text = "Test v2";
            ((ToolStripTextBox)vRows.PositionItem).Focus(); // the editor is left, and so validated
            // Goes back to T2 after the editor was validated on T3.
            vRows.MovePreviousItem.PerformClick();
            // Save Data's commit of modified editors no longer takes the left editor for one: T2 stays as it was.
            ProteusDataLayoutControl vLayout = Descendants(vForm).OfType<ProteusDataLayoutControl>().Single();
            // This is the commit that Save Data runs over the root's items.
            vLayout.CommitFocusedControls(vLayout.DataLayoutControl.Root.Items);
            // Only T3, the row the text was typed on, is Modified.
            Assert.Equal(new[] { DataRowState.Unchanged, DataRowState.Unchanged, DataRowState.Modified }, vTasks.Rows.Cast<DataRow>().Select(r => r.RowState).ToArray());
            Assert.Equal("Test v2", vTasks.Rows.Find("T3")["Name"]);
        }
    }
}
