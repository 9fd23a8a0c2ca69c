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
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Windows;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid;
using Proteus.Tools;
using Xunit;
using static Proteus.Tests.TestSupport;
using License = BRAVEBEX.Licensing.License;

namespace Proteus.Tests
{
    /// <summary>
    /// 001 start: the licence check, frmMain opening a workspace of a repository (made here, with an
    /// XML data source) into a MainForm whose tools hold the workspace's rows, and data containers.
    /// </summary>
    public class MainFormTests : RepositoryTests
    {
        static LicenseToken Token(params string[] pNamesAndValues)
        {
            return new LicenseToken { IsValid = true, LicenseKey = "TEST", LicenseAttributes = Enumerable.Range(0, pNamesAndValues.Length / 2)
                .Select(i => new LicenseAttribute { Name = pNamesAndValues[2 * i], Value = pNamesAndValues[2 * i + 1] }).ToArray() };
        }

        /// <summary>
        /// A repository with one workspace "Plan": a Tasks data set read from an XML file, a data
        /// layout and an alert on open tasks. Returns the workspace file.
        /// </summary>
        string PlanWorkspace()
        {
            NewRepository();
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double));
            vTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 100.0);
            vTasks.Rows.Add("T2", "Build", D.AddDays(10), D.AddDays(30), 40.0);
            vTasks.Rows.Add("T3", "Test", D.AddDays(20), D.AddDays(40), 0.0);
            AddXmlSource(vTasks);
            gStorage.SaveRepository(gRepository);

            Workspace vWorkspace = NewWorkspace();
            ProteusDataSet vDataSet = new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue" };
            vDataSet.AlertSettings.Add(new AlertSetting { EntityID = "open", Filter = "Progress < 100", SummaryType = AlertSummaryType.Count, ThresholdValue = "1", AlertMessage = "{0} open tasks" });
            vWorkspace.DataSets.Add(vDataSet);
            vWorkspace.ProteusDataLayouts.Add(new ProteusDataLayout { EntityID = "Card", Caption = "Task card" });
            gStorage.SaveWorkspace(vWorkspace, null);
            return gStorage.GetKey("Plan");
        }

        /// <summary>A frmMain started with pArgs, the login form answered with OK; the MainForm it opened.</summary>
        static MainForm OpenInFrmMain(params string[] pArgs)
        {
            frmMain vMain = new frmMain(pArgs);
            using (new Answerer<LoginForm>(f => Field<Button>(f, "cOKButton").PerformClick(), f => f.SelectedWorkspace != null))
            {
                vMain.Show();
                for (DateTime vEnd = DateTime.Now.AddSeconds(60); DateTime.Now < vEnd && vMain.MdiChildren.Length == 0;) Application.DoEvents();
            }
            return vMain.MdiChildren.OfType<MainForm>().Single();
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
            using (new Answerer<Form>(f => { vMessages.Add(f.Text + ": " + Field<string>(f, "msgbox_text")); f.DialogResult = DialogResult.OK; },
                f => f.GetType().DeclaringType == typeof(MessageBox), true))
                pAction();
            return vMessages;
        }

        /// <summary>The workspace file pFile with pButtons in its Actions menu, opened in frmMain.</summary>
        MainForm OpenWithActions(string pFile, params ActionButton[] pButtons)
        {
            Workspace vWorkspace = gStorage.LoadWorkspace(pFile);
            vWorkspace.ActionButtons.AddRange(pButtons);
            gStorage.SaveWorkspace(vWorkspace, null);
            return OpenInFrmMain(pFile);
        }

        [Fact]
        public void FrmMainOpensTheWorkspaceFileGivenInItsArgsAndTheToolsHoldItsRows()
        {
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
            Assert.Equal("2 open tasks", vForm.AlertControl.AlertList.Single().ColAlertMessage);
            // The data layout is where DataLayoutHelper looks for it, through the evaluator.
            Assert.Same(vForm, Repository.Current.Evaluate("MainForm"));
            Assert.Same(vForm.MainDataSet, Repository.Current.Evaluate("MainDataSet"));
            object vLayout = Repository.Current.Evaluate("MainForm.Controls[0].Controls[\"vDockPanelTreeView0\"].Controls[0].Controls[0].DataLayoutControl");
            ProteusDataLayoutControl vLayoutControl = Descendants(vForm).OfType<ProteusDataLayoutControl>().Single();
            Assert.Same(vLayoutControl.DataLayoutControl, vLayout);
            Assert.Equal(3, vLayoutControl.FindOrCreateBindingSource(vTasks, vForm.MainDataSet.ActiveFilterStrings).Count);

            // A filter from one tool reaches the data set and the other tools.
            ActiveFilterStringList vFilter = new ActiveFilterStringList("Plan");
            vFilter.SetActiveFilterString("Progress < 100", vTasks.Index);
            vForm.AlertControl.OnFilterEvent(new FilterEventArgs(vFilter, FilterSource.ProtesTool));
            Assert.Equal("Progress < 100", vForm.MainDataSet.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
            Assert.Equal("Progress < 100", vForm.HistogramControl.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
            vForm.ShowTool("HistogramControl", "Progress = 0");
            Assert.Equal("Progress = 0", vForm.GridGanttControl.ActiveFilterStrings.GetActiveFilterString(vTasks.Index));
        }

        /// <summary>The object tree of the workspace window's tab pCaption.</summary>
        static ObjectTree Tree(MainForm pForm, string pCaption)
        {
            return ((DockPanel)pForm.Controls[0]).Controls.OfType<DockPanel>().Single(p => p.Text == pCaption).ControlContainer.Controls.OfType<ObjectTree>().Single();
        }

        /// <summary>The tree's Add item on its Private folder (where a user who is no administrator may add), its dialog answered with pName.</summary>
        static void Add(ObjectTree pTree, string pName)
        {
            DevExpress.XtraTreeList.TreeList vList = Field<DevExpress.XtraTreeList.TreeList>(pTree, "gObjectTreeList");
            vList.FocusedNode = vList.Nodes[1];
            using (new Answerer<ObjectTreeEditForm>(f => { Field<DevExpress.XtraEditors.TextEdit>(f, "cNameTextEdit").Text = pName; Field<Button>(f, "gOKButton").PerformClick(); }))
                Call(pTree, "gAddObjectBarButtonItem_ItemClick", null, null);
        }

        /// <summary>The tree's Load item on pSaved, which the tree lists.</summary>
        static void Load(ObjectTree pTree, UserData pSaved)
        {
            Assert.Contains(pSaved.Caption, ((IEnumerable<FolderHierarchyData>)Field<DevExpress.XtraTreeList.TreeList>(pTree, "gObjectTreeList").DataSource).Where(f => !f.IsPublic).Select(f => f.Name));
            pTree.SelectedNode(pSaved.PrimKey);
            Call(pTree, "gLoadObjectBarButtonItem_ItemClick", null, null);
        }

        [Fact]
        public void AGridLayoutAndAFilterSavedInTheirTreesAreListedAgainAndLoadBack()
        {
            string vFile = PlanWorkspace();
            MainForm vForm = OpenInFrmMain(vFile);
            DevExpress.XtraGrid.Views.Grid.GridView vGrid = vForm.GridGanttControl.GetPDSGridControl(0).GridView;
            vGrid.Columns["Name"].Visible = false;
            Add(Tree(vForm, "Grid Layouts"), "No names");
            vGrid.ActiveFilterString = "[Progress] < 100";
            Add(Tree(vForm, "Filters"), "Open");
            vForm.Close();

            using (new Answerer<LoginForm>(f => Field<Button>(f, "cOKButton").PerformClick()))
                vForm = frmMain.Current.OpenFile(vFile);
            // Opened again, the grid shows every column and row; the trees list what was saved and load it back.
            vGrid = vForm.GridGanttControl.GetPDSGridControl(0).GridView;
            Assert.True(vGrid.Columns["Name"].Visible);
            Assert.Equal(3, vGrid.RowCount);
            Load(Tree(vForm, "Grid Layouts"), Repository.Current.Storage.GetGridLayouts(vForm.Workspace).Single());
            Load(Tree(vForm, "Filters"), Repository.Current.Storage.GetFilters(vForm.Workspace).Single());
            Assert.False(vGrid.Columns["Name"].Visible);
            Assert.Equal(2, vGrid.RowCount);
            Assert.Equal("[Progress] < 100", vForm.MainDataSet.ActiveFilterStrings.GetActiveFilterString(0));
        }

        [Fact]
        public void ADataContainerSavedFromAWorkspaceOpensWithoutTheRepository()
        {
            MainForm vForm = OpenInFrmMain(PlanWorkspace());
            string vFile = Path.Combine(gFolder, "Plan.proteusdata");
            vForm.MainDataSet.SaveToXmlFile(vFile);
            string vTableName = vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").TableName;

            MainForm vContainer = frmMain.Current.OpenFile(vFile);
            Assert.Equal("Plan", vContainer.Text);
            Assert.Null(vContainer.MainDataSet);
            Assert.Equal(3, vContainer.GetDataSet().Tables[vTableName].Rows.Count);
            GridControl vGrid = Descendants(vContainer).OfType<DockPanel>().Single(p => p.Name == vTableName).ControlContainer.Controls.OfType<GridControl>().Single();
            Assert.Same(vContainer.GetDataSet().Tables[vTableName], vGrid.DataSource);
        }

        [Fact]
        public void LicenceAttributesCapTheTabsAndMakeTheDataReadOnly()
        {
            SetLicense(Token("MaxTabs", "2", "ReadOnly", "True", "maxtabs", "9", "MaxTabs", "5"));
            Assert.Equal("2", Program("GetLicenseAttribute", "MaxTabs"));
            Assert.Equal(2, Program("LicenseMaxTabs"));
            Assert.Equal(true, Program("LicenseReadOnly"));

            string vFile = PlanWorkspace();
            Workspace vWorkspace = gStorage.LoadWorkspace(vFile);
            Repository.Current.LoadedWorkspaces.Add(vWorkspace);
            using (MainForm vForm = new MainForm(vWorkspace, "user"))
            {
                Assert.Equal(2, ((DockPanel)vForm.Controls[0]).Count);
                Assert.NotNull(vForm.HistogramControl);
                Assert.Null(vForm.SplitBarHistogramControl);
                Assert.False(vForm.MainDataSet.PDSTableList.GetPDSTableByName("Tasks").AllowGridUpdate);
            }

            SetLicense(Token("MaxTabs", "many", "ReadOnly", "yes"));
            Assert.Null(Program("LicenseMaxTabs"));
            Assert.Equal(false, Program("LicenseReadOnly"));
            SetLicense(null);
            Assert.Null(Program("GetLicenseAttribute", "MaxTabs"));
            Assert.Null(Program("LicenseMaxTabs"));
        }

        [Fact]
        public void ReloadDataShowsTheChangedRowsInTheToolsAndKeepsTheOrphansUnderTheirRow()
        {
            string vFile = PlanWorkspace();
            DataTable vItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            vItems.Rows.Add("A1", "T1", "Sketch", D, D.AddDays(2));
            vItems.Rows.Add("A4", "T9", "Lost", D.AddDays(30), D.AddDays(31));
            AddXmlSource(vItems);
            gStorage.SaveRepository(gRepository);
            Workspace vWorkspace = gStorage.LoadWorkspace(vFile);
            vWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Red" });
            gStorage.SaveWorkspace(vWorkspace, null);
            MainForm vForm = OpenInFrmMain(vFile);

            // Outside, T3 goes and T4 and T5 come; the workspace has the orphan row besides its tasks.
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double));
            vTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 100.0);
            vTasks.Rows.Add("T2", "Build", D.AddDays(10), D.AddDays(30), 40.0);
            vTasks.Rows.Add("T4", "Docs", D.AddDays(5), D.AddDays(8), 0.0);
            vTasks.Rows.Add("T5", "Ship", D.AddDays(31), D.AddDays(32), 0.0);
            new DataSet("Data") { Tables = { vTasks } }.WriteXml(Path.Combine(gFolder, "Tasks.xml"), XmlWriteMode.WriteSchema);
            MenuItem("&Workspace", "&Reload Data").PerformClick();

            Assert.Contains("Tasks (5 of 5)", Descendants(vForm.GridGanttControl).OfType<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Text));
            PDSTableRow vLost = (PDSTableRow)vForm.MainDataSet.PDSTableList.GetPDSTableByName("Items").Rows.Find("A4");
            Assert.Equal("Orphan_Items", vLost.ParentPDSTableRow.UniqueID);
            Assert.Equal("Orphan_Items", vLost["TaskID"]);
            Assert.Equal("Missing parent: T9.  Lost", vLost["Text"]);
        }

        [Fact]
        public void TheExpressionTesterIsOfferedOnceARepositoryIsOpen()
        {
            new frmMain(null).Show();
            MenuItem("&Tools").ShowDropDown();
            Assert.False(MenuItem("&Tools", "&Expression Tester").Enabled);

            OpenInFrmMain(PlanWorkspace());
            MenuItem("&Tools").ShowDropDown();
            MenuItem("&Tools", "&Expression Tester").PerformClick();
            Assert.Single(frmMain.Current.OwnedForms.OfType<Editors.ExpressionTester>());
        }

        [Fact]
        public void AFailingActionFromTheActionsMenuShowsItsMessage()
        {
            ActionButton vButton = new ActionButton { Caption = "Check" };
            vButton.Items.Add(new ExpressionAction { EntityID = "e1", ConfirmMessage = "<NONE>", Expression = "1 / 0" });
            OpenWithActions(PlanWorkspace(), vButton);
            Assert.Equal(new[] { "Error: " + new DivideByZeroException().Message }, Messages(() => MenuItem("&Workspace", "&Actions", "Check").PerformClick()));
        }

        [Fact]
        public void AnSqlActionWithoutSuccessMessageShowsTheDefaultOneAndGoesOn()
        {
            string vFile = PlanWorkspace();
            OdbcDataConnection vConnection = AddSqlSources(new DataTable[0]);
            vConnection.Execute("CREATE TABLE Log (Info varchar(20))");
            gStorage.SaveRepository(gRepository);
            ActionButton vButton = new ActionButton { Caption = "Publish" };
            foreach (string vID in new[] { "a1", "a2" })
                vButton.Items.Add(new PublishActionData { EntityID = vID, DestinationDataConnectionID = "conSql", ConfirmMessage = "<NONE>", ExecuteSQL = "INSERT INTO Log VALUES ('" + vID + "')" });
            OpenWithActions(vFile, vButton);
            Assert.Equal(new[] { "Action Succeeded!: Action 'a1' executed successfully", "Action Succeeded!: Action 'a2' executed successfully" },
                Messages(() => MenuItem("&Workspace", "&Actions", "Publish").PerformClick()));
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
            try
            {
                Exception vRefused = Assert.ThrowsAny<Exception>(() => License.ValidateLicense(false));
                Assert.False(string.IsNullOrEmpty(vRefused.Message));
            }
            finally
            {
                RegistrySettings.DeleteValue("License");
            }
            Assert.Null(Program("License"));
        }
    }
}
