using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BRAVEBEX.Licensing.QafLicenseService;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.QA;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DocumentFormat.OpenXml.Packaging;
using Proteus.Reporting;
using Xunit;
using static Proteus.Tests.TestSupport;

namespace Proteus.Tests
{
    /// <summary>
    /// Reports (wizard, report list, file/mail/PowerPoint output), the save dialog, the
    /// expression tester, the log window and the about box, on a workspace of Tasks and their Items.
    /// </summary>
    public class ReportsTests : RepositoryTests
    {
        readonly List<string> gMessages = new List<string>();
        readonly List<string> gErrors = new List<string>();
        readonly Answerer<Form> gDismisser;

        public ReportsTests()
        {
            Directory.CreateDirectory(gFolder);
            // The main window owns the wait screens and message boxes; message boxes (e.g. "no application
            // to open the file") are answered and recorded.
            MainWindow();
            gDismisser = new Answerer<Form>(f => { gMessages.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.DialogResult = DialogResult.OK; },
                f => f.GetType().DeclaringType == typeof(MessageBox), true);
            Log.Message += Logged;
        }

        void Logged(object sender, MessageEventArgs e)
        {
            if (e.Type >= LogInfoType.Error) gErrors.Add(e.Message + (e.Exception == null ? "" : " " + e.Exception));
        }

        public override void Dispose()
        {
            Log.Message -= Logged;
            base.Dispose();
            gDismisser.Dispose();
        }

        static DataTable[] SampleTables()
        {
            DataTable lTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Status", typeof(string), "Cost", typeof(double));
            lTasks.Rows.Add("T1", "Design", D, D.AddDays(9), "Open", 100.0);
            lTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(27), "Closed", 200.0);
            lTasks.Rows.Add("T3", "Test", D.AddDays(28), D.AddDays(30), "Open", 50.0);
            DataTable lItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            lItems.Rows.Add("I1", "T1", "a", D, D.AddDays(2));
            lItems.Rows.Add("I2", "T1", "b", D.AddDays(3), D.AddDays(4));
            lItems.Rows.Add("I3", "T2", "c", D.AddDays(15), D.AddDays(16));
            return new[] { lTasks, lItems };
        }

        /// <summary>The tables as XML files, or in an SQLite file read through ODBC by SQL data sources that may update Text and Finish.</summary>
        void CreateRepository(bool pSql)
        {
            NewRepository();
            if (pSql) AddSqlSources(SampleTables(), "Text", "Finish");
            else foreach (DataTable lTable in SampleTables()) AddXmlSource(lTable);

            NewWorkspace();
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Blue" });
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Red" });
            gStorage.SaveWorkspace(gWorkspace, null);
            gRepository.LoadedWorkspaces.Add(gWorkspace);
        }

        MainDataSet LoadWorkspace(bool pSql = false)
        {
            CreateRepository(pSql);
            return Load(gWorkspace);
        }

        // ---------------------------------------------------------------- log window

        [Fact]
        public void LogWindowShowsTheLogAndExportsItToAFile()
        {
            LogForm vLogForm = new LogForm(frmMain.Current);
            Log.AddLogMessage("Plan", LogInfoType.Warning, "Disk almost full");
            Log.AddLogMessage("Plan", LogInfoType.Error, "Cannot save", new InvalidOperationException("locked"));
            vLogForm.Show();
            Application.DoEvents();

            GridView vView = Field<GridView>(vLogForm, "gLogInfoGridView");
            int vWarning = Enumerable.Range(0, vView.RowCount).Last(i => (string)vView.GetRowCellValue(i, "ColLogInfoText") == "Disk almost full");
            Assert.Equal("Plan", vView.GetRowCellValue(vWarning, "ColSource"));
            Assert.Equal(2, vView.GetRowCellValue(vWarning, "ColType"));
            int vError = Enumerable.Range(0, vView.RowCount).Last(i => ((string)vView.GetRowCellValue(i, "ColLogInfoText")).StartsWith("Cannot save"));
            Assert.Equal(3, vView.GetRowCellValue(vError, "ColType"));
            Assert.Contains("locked", (string)vView.GetRowCellValue(vError, "ColLogInfoText"));

            // The grid's context menu: "Export To text file" writes the rows, ';'-separated, to a temp file.
            var vMenu = new DevExpress.XtraGrid.Menu.GridViewMenu(vView);
            Call(vLogForm, "gLogInfoGridView_PopupMenuShowing", vView, new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs(GridMenuType.Row, vMenu, null));
            DateTime vBefore = DateTime.Now.AddSeconds(-1);
            vMenu.Items.Cast<DXMenuItem>().Single(i => i.Caption == "Export To text file").OnClick();
            string vFile = Directory.GetFiles(Path.GetTempPath(), "Proteus_LogGridExport_*.csv").Where(f => File.GetLastWriteTime(f) >= vBefore).Single();
            string[] vLines = File.ReadAllLines(vFile);
            Assert.Equal("\"Source\";\"Type\";\"Log Text\";\"Log Time\"", vLines[0]);
            Assert.Contains(vLines, l => l.StartsWith("Plan;") && l.Contains("Disk almost full"));
            File.Delete(vFile);
            vLogForm.Close();
        }

        [Fact]
        public void LogWindowsPdfExportFitsEveryColumnOnThePage()
        {
            LogForm vLogForm = new LogForm(frmMain.Current);
            Log.AddLogMessage("Plan", LogInfoType.Warning, "Disk almost full");
            vLogForm.Show();
            Application.DoEvents();

            // Right click > Export To Pdf: the columns (Log Text alone 1010 px wide) are fitted into the page's width.
            GridView vView = Field<GridView>(vLogForm, "gLogInfoGridView");
            var vMenu = new DevExpress.XtraGrid.Menu.GridViewMenu(vView);
            Call(vLogForm, "gLogInfoGridView_PopupMenuShowing", vView, new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs(GridMenuType.Row, vMenu, null));
            DateTime vBefore = DateTime.Now.AddSeconds(-1);
            vMenu.Items.Cast<DXMenuItem>().Single(i => i.Caption == "Export To Pdf").OnClick();
            string vFile = Directory.GetFiles(Path.GetTempPath(), "Proteus_LogGridExport_*.pdf").Where(f => File.GetLastWriteTime(f) >= vBefore).Single();
            string vPdf = ReadReportFile(vFile, "ExportPdf");
            File.Delete(vFile);
            // The "Log Time" header cell (its text's clip rectangle: x, y, width, height) ends within the page.
            float N(string pPattern, int pGroup) => float.Parse(Regex.Match(vPdf, pPattern).Groups[pGroup].Value, CultureInfo.InvariantCulture);
            const string vCell = @"q ([\d.]+) [\d.]+ ([\d.]+) [\d.]+ re W n\nBT [^\n]*\(Log Time\)";
            Assert.True(N(vCell, 1) + N(vCell, 2) <= N(@"/MediaBox \[0 0 ([\d.]+)", 1));
            vLogForm.Close();
        }

        // ---------------------------------------------------------------- about box

        [Fact]
        public void AboutBoxShowsTheLicenceFields()
        {
            // The token the program holds after a successful validation (a licence can't be validated here).
            SetLicense(new LicenseToken { IsValid = true, LicenseKey = "ABCDE12345FGHIJ67890KLM", License = "Basic", IssuedTo = "Acme AS", Expires = new DateTime(2031, 5, 17) });
            using (ProteusAboutForm vAbout = new ProteusAboutForm())
            {
                vAbout.Show();
                Assert.Equal("ABCDE-12345-FGHIJ-67890", Field<LinkLabel>(vAbout, "cSerialNumber").Text);
                Assert.Equal("Standard Edition", Field<Label>(vAbout, "cLicenseType").Text);
                Assert.Equal("Acme AS", Field<Label>(vAbout, "cLicensedToCompany").Text);
                Assert.Equal(new DateTime(2031, 5, 17).ToShortDateString(), Field<Label>(vAbout, "cExpirationDate").Text);
                Assert.StartsWith("About ", vAbout.Text);
            }
            SetLicense(null);
            using (ProteusAboutForm vAbout = new ProteusAboutForm())
            {
                vAbout.Show();
                Assert.Equal("N/A", Field<LinkLabel>(vAbout, "cSerialNumber").Text);
                Assert.Equal("N/A", Field<Label>(vAbout, "cLicensedToCompany").Text);
            }
        }

        // ---------------------------------------------------------------- expression tester

        [Fact]
        public void ExpressionTesterEvaluatesAnExpressionAgainstTheWorkspace()
        {
            LoadWorkspace();
            gRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "Budget", ValueExpression = "250" });
            Editors.ExpressionTester vTester = new Editors.ExpressionTester();
            // The repository's expressions are offered in the pick list.
            Assert.Contains("Budget", ((System.Collections.IEnumerable)Field<LookUpEdit>(vTester, "cExpressionList").Properties.DataSource).Cast<object>()
                .Select(i => (string)i.GetType().GetProperty("EntityID").GetValue(i)));

            MemoEdit vExpression = Field<MemoEdit>(vTester, "cExpression");
            vExpression.Text = "Budget * 2";
            Call(vTester, "cBtnTestExpression_Click", null, EventArgs.Empty);
            Assert.Equal("500", Field<MemoExEdit>(vTester, "cResult").Text);

            vExpression.Text = "repository.LastLoadedWorkspace.Title";
            Call(vTester, "cBtnTestExpression_Click", null, EventArgs.Empty);
            Assert.Equal("Plan", Field<MemoExEdit>(vTester, "cResult").Text);

            // An expression that fails shows its error instead of a result.
            vExpression.Text = "NoSuchThing.Run(";
            Call(vTester, "cBtnTestExpression_Click", null, EventArgs.Empty);
            Assert.Equal("[null]", Field<MemoExEdit>(vTester, "cResult").Text);
            vTester.Dispose();
        }

        // ---------------------------------------------------------------- save dialog

        [Fact]
        public void SaveDialogListsTheChangedRowsAndSavesThemThroughTheConnection()
        {
            MainDataSet vData = LoadWorkspace(true);
            PDSTable vItems = Table(vData, "Items");
            vItems.Rows.Find("I1")["Finish"] = D.AddDays(5);
            vItems.Rows.Find("I3")["Text"] = "changed";

            // As MainForm.SaveData: the dialog of one table, shown only when it has rows to save.
            using (DialogSaveData vDialog = new DialogSaveData(vItems, vData.PDSTableList, gWorkspace.UniqueGanttFieldNames, true, true, "Plan"))
            {
                Assert.Equal(2, vDialog.Init("", gWorkspace.UniqueGanttFieldNames));
                GridView vRows = Field<GridView>(vDialog, "gGridView");
                Assert.Equal(2, vRows.RowCount);
                GridView vSql = Field<GridView>(vDialog, "cSqlListGridView");
                Assert.Equal(2, vSql.RowCount);
                Assert.Contains(Enumerable.Range(0, vSql.RowCount).Select(i => (string)vSql.GetRowCellValue(i, "SQL")), q => q.StartsWith("UPDATE Items") && q.Contains("changed"));

                // Saving when the dialog opens (as the OK click does) closes it.
                vDialog.SimulateClickOnOKWhenOpeningDialogue = true;
                vDialog.ShowDialog(frmMain.Current);
                Assert.Equal(2, vDialog.NoSaved);
                Assert.Equal(0, vDialog.NoInErrors);
            }
            Assert.False(vItems.Rows.Find("I1").RowState == DataRowState.Modified);
            DataTable vStored = ((SqlDataConnectionBase)gRepository.Connections.Find("conSql")).GetDataTable("SELECT ItemID, Text, Finish FROM Items ORDER BY ItemID");
            Assert.Equal(D.AddDays(5), Convert.ToDateTime(vStored.Rows[0]["Finish"]));
            Assert.Equal("changed", vStored.Rows[2]["Text"]);
        }

        // ---------------------------------------------------------------- reports

        /// <summary>The file formats the wizard offers whose output ReportManager writes.</summary>
        static readonly string[] FileTypes = { "ExportPdf", "ExportXls", "ExportXlsx", "ExportGraphic", "ExportTxt", "ExportCsv", "ExportMht", "ExportRtf", "ExportHtm" };

        MainForm OpenWorkspace(bool pSql = false)
        {
            CreateRepository(pSql);
            MainForm vMain = new MainForm(gWorkspace, "user");
            return vMain;
        }

        /// <summary>A pivot layout of Tasks saved as the pivot tool saves it: task names down, summed cost.</summary>
        PivotLayout SavePivotLayout(MainDataSet pData)
        {
            PivotChartControl vPivot = new PivotChartControl();
            vPivot.Init(pData.PDSTableList, pData.ActiveFilterStrings, null);
            vPivot.PivotGridControl.DataSource = Table(pData, "Tasks").DefaultView;
            vPivot.PivotGridControl.Fields.Add(new PivotGridField("Name", PivotArea.RowArea));
            vPivot.PivotGridControl.Fields.Add(new PivotGridField("Cost", PivotArea.DataArea));
            PivotLayoutItem vItem = new PivotLayoutItem(0);
            vPivot.SaveLayout(vItem);
            PivotLayout vLayout = new PivotLayout { Caption = "Costs" };
            vLayout.Items.Add(vItem);
            gRepository.Storage.SavePivotLayout(gWorkspace, vLayout);
            return vLayout;
        }

        /// <summary>
        /// The report wizard as the report list opens it (ReportManager.RunWizard, without its modal window): the
        /// report type, the layout picked in the layout tree, title and output are set, then Run hands the layout
        /// to the manager's preview handler, which makes the report.
        /// </summary>
        ReportWizard RunWizard(MainForm pMain, string pType, UserData pLayout, string pOutputTo, string pOutputType, string pFileName, List<XtraReport> pReports = null, Action<ReportWizard> pBeforeRun = null)
        {
            ReportManager vManager = Field<ReportManager>(pMain, "gReportManager");
            ReportWizard vWizard = new ReportWizard(pMain.MainDataSet, gWorkspace, "user", null, new FolderHierarchyDataList());
            vWizard.PreviewClick += (ReportWizard.ReportWizardPreviewClickEventHandler)Delegate.CreateDelegate(typeof(ReportWizard.ReportWizardPreviewClickEventHandler), vManager, "gReportWizard_PreviewClick");
            Field<RadioGroup>(vWizard, "cReportType").EditValue = pType;
            if (pLayout != null)
            {
                // Focusing the layout in the tree makes it the report's layout.
                Field<ObjectTree>(vWizard, "gLayoutObjectTree").SelectedNode(pLayout.PrimKey);
                Assert.Equal(pLayout.PrimKey, vWizard.ReportLayout.LayoutRef);
            }
            Field<TextBox>(vWizard, "cReportTitle").Text = "Plan report";
            Field<RadioGroup>(vWizard, "cTimeRangeType").EditValue = "absolute";
            Field<DateEdit>(vWizard, "cRangeStartDate").DateTime = D.AddDays(-7);
            Field<DateEdit>(vWizard, "cRangeEndDate").DateTime = D.AddDays(35);
            Field<RadioGroup>(vWizard, "cOutputTo").EditValue = pOutputTo;
            ComboBox vOutputType = Field<ComboBox>(vWizard, "cOutputType");
            vOutputType.SelectedItem = vOutputType.Items.Cast<object>().First(i => i.ToString() == pOutputType);
            // The file name holds the folder (the code joins a folder with "\\", which only Windows reads as a separator).
            Field<TextBox>(vWizard, "cOutputToFilePath").Text = "";
            Field<TextBox>(vWizard, "cOutputToFileName").Text = Path.Combine(gFolder, pFileName);
            Field<TextBox>(vWizard, "cMailSubject").Text = "Plan";
            Field<TextBox>(vWizard, "cMailRecipientList").Text = "anna@example.com";
            Field<RadioGroup>(vWizard, "cHistogramIncludeRadioGroup").EditValue = "GraphAndGrid";
            vWizard.Reports = pReports;
            pBeforeRun?.Invoke(vWizard);
            Call(vWizard, "cBtnRunReport_Click", null, EventArgs.Empty);
            return vWizard;
        }

        /// <summary>The texts of a report file: its cells (xlsx) or its characters; an image file gives "".</summary>
        static string ReadReportFile(string pFile, string pOutputType)
        {
            Assert.True(File.Exists(pFile), pFile + " among " + string.Join(", ", Directory.GetFiles(Path.GetDirectoryName(pFile)).Select(Path.GetFileName)));
            if (pOutputType == "ExportXlsx")
                using (SpreadsheetDocument vDoc = SpreadsheetDocument.Open(pFile, false))
                    return string.Join(";", vDoc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText));
            if (pOutputType == "ExportGraphic")
            {
                using (System.Drawing.Image vImage = System.Drawing.Image.FromFile(pFile)) Assert.True(vImage.Width > 100);
                return "";
            }
            return File.ReadAllText(pFile, System.Text.Encoding.GetEncoding(1252));
        }

        void AssertFilesHold(string pName, IEnumerable<string> pOutputTypes, params string[] pTexts)
        {
            Assert.True(gErrors.Count == 0, string.Join("\n", gErrors));
            foreach (string vType in pOutputTypes)
            {
                string vText = ReadReportFile(ReportManager.GetFullPathFromPattern("", Path.Combine(gFolder, pName), "", vType.Replace("Export", "").ToLower()), vType);
                if (vType != "ExportGraphic")
                    foreach (string t in pTexts) Assert.True(vText.Contains(t), vType + " lacks " + t);
            }
        }

        [Fact]
        public void ReportWizardSendsAPivotReportToAFileInEachFormatAndByMail()
        {
            MainForm vMain = OpenWorkspace();
            PivotLayout vLayout = SavePivotLayout(vMain.MainDataSet);
            foreach (string vType in FileTypes)
                RunWizard(vMain, "pivot", vLayout, "file", vType, "pivot");
            AssertFilesHold("pivot", FileTypes, "Design", "Build", "Test");

            // Mail: a PDF of the report attached to a message (the MAPI stand-in writes it to a folder).
            string vMailFolder = Path.Combine(gFolder, "mail");
            Environment.SetEnvironmentVariable("PROTEUS_MAIL_FOLDER", vMailFolder);
            try { RunWizard(vMain, "pivot", vLayout, "mail", "ExportPdf", "pivot"); }
            finally { Environment.SetEnvironmentVariable("PROTEUS_MAIL_FOLDER", null); }
            string vMessage = Directory.GetDirectories(vMailFolder).Single();
            Assert.Contains("To: anna@example.com", File.ReadAllLines(Path.Combine(vMessage, "message.txt")));
            Assert.Contains("Design", File.ReadAllText(Path.Combine(vMessage, "Plan report.pdf"), System.Text.Encoding.GetEncoding(1252)));
            File.Delete(Path.Combine(Path.GetTempPath(), "Plan report.pdf"));
            vMain.Close();
        }

        [Fact]
        public void ReportWizardSendsACompletionReportToAFileInEachFormat()
        {
            CreateRepository(false);
            // A completion report of Tasks: one cell per task in the week of its finish, coloured by status.
            CompletionReport vDefinition = new CompletionReport { EntityID = "Progress", Title = "Progress", DateField = "Finish", CellTextFormatString = "{Name}", ToolTipFormatString = "{ID}" };
            vDefinition.FormattingGroupList.Add(new CompletionReportFormattingGroup { Caption = "Open", CompareField = "Status", Operator = "=", Value = "Open", BackColor = "Green", OrderIndex = 0 });
            gWorkspace.DataSets.Find(0).CompletionReports.Add(vDefinition);
            MainForm vMain = new MainForm(gWorkspace, "user");
            CompletionReportLayout vLayout = new CompletionReportLayout { Caption = "Weekly", DataSetIndex = 0, CompletionReportCaption = "Progress", TimeUnitCaption = "Week", TimeUnitFormat = "[Week]", BlankColumnsAction = "NoAction" };
            gRepository.Storage.SaveCompletionReportLayout(gWorkspace, vLayout);
            foreach (string vType in FileTypes)
                RunWizard(vMain, "completion", vLayout, "file", vType, "completion");
            AssertFilesHold("completion", FileTypes, "Design", "Build", "Test", "Open");
            vMain.Close();
        }

        /// <summary>A report as the report designer makes it: a title line, then the name and cost of each task.</summary>
        XtraReport DesignedReport(MainDataSet pData)
        {
            var vReport = new Garlevan.Reporting.Designer.PSXtraReport();
            vReport.DataMember = Table(pData, "Tasks").TableName;
            vReport.Bands.Add(new ReportHeaderBand { Controls = { new XRLabel { Name = "cTitle", ExpressionBindings = { new ExpressionBinding("Text", "[Parameters.ReportTitle]") } } } });
            vReport.Detail.Controls.Add(new XRLabel { Name = "cName", ExpressionBindings = { new ExpressionBinding("Text", "[Name]") } });
            vReport.Detail.Controls.Add(new XRLabel { Name = "cCost", LeftF = 200, ExpressionBindings = { new ExpressionBinding("Text", "[Cost]") } });
            vReport.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = "ReportTitle", Value = "(set at runtime)" });
            return vReport;
        }

        [Fact]
        public void ReportWizardSendsACustomReportToAFileInEachFormat()
        {
            MainForm vMain = OpenWorkspace();
            string[] vTypes = { "ExportPdf", "ExportXls", "ExportXlsx" };
            foreach (string vType in vTypes)
                RunWizard(vMain, "custom", null, "file", vType, "[Title]", new List<XtraReport> { DesignedReport(vMain.MainDataSet) });
            AssertFilesHold("Plan report", vTypes, "Plan report", "Design", "Build", "Test", "200");
            vMain.Close();
        }

        [Fact]
        public void AHeaderFooterEditedInTheReportDesignerShowsWhenTheReportRuns()
        {
            MainForm vMain = OpenWorkspace();
            // Custom > Start Custom Report Designer: the designer opens on its default report, "Edit header and footer"
            // replaces the header's right part, the designer is closed and the report runs.
            RunWizard(vMain, "custom", null, "file", "ExportPdf", "designed", null, f =>
            {
                Call(f, "gStartCustomReportDesigner_Click", null, EventArgs.Empty);
                var vDesigner = Field<Garlevan.Reporting.Designer.Designer>(f, "gDesigner");
                using (new Answerer<Garlevan.Reporting.Designer.HeaderFooterForm>(h => { h.Controls.Find("Section2", true)[0].Text = "Designed header"; h.DialogResult = DialogResult.OK; }))
                    Call(vDesigner, "gReportHeaderFooterCommandBarItem_ItemClick", null, null);
                vDesigner.Close();
            });
            AssertFilesHold("designed", new[] { "ExportPdf" }, "Designed header");
            Assert.DoesNotContain("Garlevan", ReadReportFile(Path.Combine(gFolder, "designed.pdf"), "ExportPdf"));
            vMain.Close();
        }

        [Fact]
        public void ReportWizardSendsAGridGanttReportToAFileInEachFormat()
        {
            MainForm vMain = OpenWorkspace();
            GridLayout vLayout = new GridLayout { Caption = "Grid", GridVsGanttSplitterPercent = 60 };
            gRepository.Storage.SaveGridLayout(gWorkspace, vLayout);
            foreach (string vType in FileTypes)
                RunWizard(vMain, "tabular", vLayout, "file", vType, "gantt");
            AssertFilesHold("gantt", FileTypes, "Design", "Build", "Test");
            vMain.Close();
        }

        /// <summary>The grid and Gantt tool's report of a layout saved from it (pColumnWidth: each column's width first), the grid given 60 % of the width.</summary>
        XtraReport GridGanttReport(MainForm pMain, int pColumnWidth = 0)
        {
            Proteus.Tools.GridGanttControl vTool = pMain.GridGanttControl;
            if (pColumnWidth > 0) foreach (DevExpress.XtraGrid.Columns.GridColumn vColumn in vTool.GetPDSGridControl(0).GridView.VisibleColumns) vColumn.Width = pColumnWidth;
            FolderHierarchyData vItem = new FolderHierarchyData(FolderType.GridLayout, Guid.NewGuid(), Guid.Empty, "Grid", "", false, 1, false);
            vTool.SaveGridLayouts(vItem, true, true);
            GridLayout vLayout = (GridLayout)vItem.UserData;
            vLayout.GridVsGanttSplitterPercent = 60;
            return vTool.ExportToGridGantt(pMain.MainDataSet.PDSTableList.GetPDSTableByIndex(0), true, gWorkspace.ReportHeaderFooter, new ProteusReportSettings(gWorkspace.PrinterPageSettings),
                vLayout, D.AddDays(-7), D.AddDays(35), false, false, pMain.MainDataSet.ActiveFilterStrings, "Plan", "");
        }

        [Fact]
        public void AGridGanttReportOfWideColumnsPrintsTheGridInItsShareAndTheChartBesideIt()
        {
            MainForm vMain = OpenWorkspace();
            // A layout whose columns together are far wider than the page; the grid gets 60 % of the printable width.
            XtraReport vReport = GridGanttReport(vMain, 400);
            var vBricks = PrintingSystemBase.GetBricks(vReport.Pages[0]).ToList();
            System.Drawing.RectangleF vChart = vBricks.Single(p => p.Key.BrickOwner is GanttXRChart).Value;
            List<System.Drawing.RectangleF> vCells = vBricks.Where(p => p.Key is TextBrick && p.Key.BrickOwner == null).Select(p => p.Value).ToList();
            // The chart starts where the grid's cells end and keeps well over a third of the width they share.
            Assert.Equal(vCells.Max(r => r.Right), vChart.Left, 1.0);
            Assert.True(vChart.Width > (vChart.Right - vCells.Min(r => r.Left)) / 3);
            vMain.Close();
        }

        [Fact]
        public void AGridGanttReportPrintsItsChartRightBesideTheGrid()
        {
            MainForm vMain = OpenWorkspace();
            XtraReport vReport = GridGanttReport(vMain);
            // The chart is placed at the grid's width and made as high as the grid plus 1.6 mm, as the report
            // measures the grid on its first page (in 1/300 inch).
            var vBricks = PrintingSystemBase.GetBricks(vReport.Pages[0]).ToList();
            System.Drawing.RectangleF vChart = vBricks.Single(p => p.Key.BrickOwner is GanttXRChart).Value;
            List<System.Drawing.RectangleF> vCells = vBricks.Where(p => p.Key is TextBrick && p.Key.BrickOwner == null).Select(p => p.Value).ToList();
            Assert.Equal(vCells.Max(r => r.Right), vChart.Left, 1.0);
            Assert.Equal(vCells.Max(r => r.Bottom) + 16 * 300 / 254f, vChart.Bottom, 1.0);
            vMain.Close();
        }

        [Fact]
        public void AGridGanttReportPrintsTheTimeScaleAboveItsBars()
        {
            MainForm vMain = OpenWorkspace();
            XtraReport vReport = GridGanttReport(vMain);
            // Above the bars, beside the grid's column header, the time scale's years, months and days are drawn across the
            // chart image (light grey cells, lines and labels at the dates' places), not left as the background below its pane.
            var vImage = (System.Drawing.Bitmap)((ImageBrick)PrintingSystemBase.GetBricks(vReport.Pages[0]).Single(p => p.Key.BrickOwner is GanttXRChart).Key).Image;
            int vBackground = vImage.GetPixel(vImage.Width - 1, vImage.Height - 1).ToArgb();
            int vDrawn = Enumerable.Range(0, vImage.Width).Count(x => vImage.GetPixel(x, 2).ToArgb() != vBackground);
            Assert.True(vDrawn > vImage.Width * 9 / 10, vDrawn + " of " + vImage.Width);
            vMain.Close();
        }

        [Fact]
        public void AGridGanttReportGivesItsGridTheShareOfThePrintableWidthTheChartLeaves()
        {
            MainForm vMain = OpenWorkspace();
            // The layout gives the chart 0.4: the grid prints over 60 % of the printable width, the chart beside it to the right margin.
            var vBricks = PrintingSystemBase.GetBricks(GridGanttReport(vMain).Pages[0]).ToList();
            System.Drawing.RectangleF vChart = vBricks.Single(p => p.Key.BrickOwner is GanttXRChart).Value;
            List<System.Drawing.RectangleF> vCells = vBricks.Where(p => p.Key is TextBrick && p.Key.BrickOwner == null).Select(p => p.Value).ToList();
            Assert.Equal(0.6, (vCells.Max(r => r.Right) - vCells.Min(r => r.Left)) / (vChart.Right - vCells.Min(r => r.Left)), 2);
            vMain.Close();
        }

        [Fact]
        public void AGridGanttReportPrintsTheTimeScaleInTheGridsHeaderRowAndTheBarsOnTheRowsBelow()
        {
            MainForm vMain = OpenWorkspace();
            // The program makes the grid's header row 60 pixels high (here in 1/300 inch), room for the year, month and day rows
            // that the chart image (96 dpi, level with the header) draws in it; the first task's bar lies on the first row below.
            var vBricks = PrintingSystemBase.GetBricks(GridGanttReport(vMain).Pages[0]).ToList();
            Assert.Equal(60 * 300 / 96f, vBricks.First(p => p.Key is TextBrick && p.Key.BrickOwner == null).Value.Height, 1.0);
            var vImage = (System.Drawing.Bitmap)((ImageBrick)vBricks.Single(p => p.Key.BrickOwner is GanttXRChart).Key).Image;
            Assert.InRange(Enumerable.Range(0, vImage.Height).First(y => Enumerable.Range(0, vImage.Width).Any(x => vImage.GetPixel(x, y) == System.Drawing.Color.FromArgb(255, 0, 0))), 60, 60 + 19);
            vMain.Close();
        }

        [Fact]
        public void ATabularReportOfASavedGridLayoutPrintsTheLayoutsVisibleColumnsOnly()
        {
            MainForm vMain = OpenWorkspace();
            // Saved as the Grid Layouts tab's Add saves it: the grid and Gantt tool's columns, its internal "_" columns hidden.
            FolderHierarchyData vItem = new FolderHierarchyData(FolderType.GridLayout, Guid.NewGuid(), Guid.Empty, "Grid", "", false, 1, false);
            vMain.GridGanttControl.SaveGridLayouts(vItem, true, true);
            RunWizard(vMain, "tabular", (GridLayout)vItem.UserData, "file", "ExportCsv", "columns");
            // Its header row (below the title row) names the visible columns in their order.
            Assert.Equal("ID,Start,Finish,Name,Status,Cost", File.ReadLines(Path.Combine(gFolder, "columns.csv")).ElementAt(1));
            vMain.Close();
        }

        [Fact]
        public void ATabularReportPrintsADateColumnWithoutAFormatAsTheShortDate()
        {
            MainForm vMain = OpenWorkspace();
            GridLayout vLayout = new GridLayout { Caption = "Grid" };
            gRepository.Storage.SaveGridLayout(gWorkspace, vLayout);
            RunWizard(vMain, "tabular", vLayout, "file", "ExportCsv", "dates");
            Assert.Contains("T1," + D.ToString("d") + "," + D.AddDays(9).ToString("d") + ",", File.ReadAllText(Path.Combine(gFolder, "dates.csv")));
            vMain.Close();
        }

        [Fact]
        public void ReportWizardSendsAHistogramReportToAFileInEachFormat()
        {
            CreateRepository(false);
            gWorkspace.DataSets.Find(0).PFPs.Add(new PFP { EntityID = "Load", Caption = "Load", FieldName = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish });
            MainForm vMain = new MainForm(gWorkspace, "user");
            // A layout holds the state of both histogram tools; the one it is for is the saver's choice.
            HistogramLayout vLayout = vMain.SplitBarHistogramControl.GetLayout(vMain.HistogramControl.GetLayout(new HistogramLayout { Caption = "Load", HistogramOrSplit = "Histogram" }));
            gRepository.Storage.SaveHistogramLayout(gWorkspace, vLayout);
            foreach (string vType in FileTypes)
                RunWizard(vMain, "histogram", vLayout, "file", vType, "histogram");
            // The grid: a column per week from the first (24-01), a row of the weekly cost and one of its running total (350 at the end).
            AssertFilesHold("histogram", FileTypes, "Plan report", "24-01", "Tasks - Load", "Cum. Tasks - Load", "350");
            vMain.Close();
        }

        [Fact]
        public void ReportListEditsAndRunsASavedReport()
        {
            MainForm vFirst = OpenWorkspace();
            PivotLayout vPivot = SavePivotLayout(vFirst.MainDataSet);
            ReportLayout vReport = RunWizard(vFirst, "pivot", vPivot, "file", "ExportPdf", "first").ReportLayout;
            vReport.Caption = "Costs by task";
            vReport.Description = "Cost per task";
            gRepository.Storage.SaveReportLayout(gWorkspace, vReport);
            vFirst.Close();

            // The workspace window lists the saved reports in its report tree.
            MainForm vMain = new MainForm(gWorkspace, "user");
            ReportObjectTree vTree = Descendants(vMain).OfType<ReportObjectTree>().Single();
            var vTreeList = Field<DevExpress.XtraTreeList.TreeList>(vTree, "gObjectTreeList");
            vTree.SelectedNode(vReport.PrimKey);
            Assert.Equal(1, vTreeList.FocusedNode.Level);

            // Edit opens the wizard on the report; there the output file is renamed and Finish saves it.
            using (new Answerer<ReportWizard>(f =>
            {
                Assert.Equal(Path.Combine(gFolder, "first"), Field<TextBox>(f, "cOutputToFileName").Text);
                Field<TextBox>(f, "cOutputToFileName").Text = Path.Combine(gFolder, "edited");
                Call(f, "cWizardControl_FinishClick", f, new System.ComponentModel.CancelEventArgs());
                f.Close();
            }))
                Call(vTree, "gEditObjectBarButtonItem_ItemClick", null, null);
            ReportLayout vSaved = gRepository.Storage.GetReportLayouts(gWorkspace).Single();
            Assert.Equal(vReport.PrimKey, vSaved.PrimKey);
            Assert.Equal("Costs by task", vSaved.Caption);
            Assert.Contains("edited", vSaved.ControlXML);

            // Load runs the saved report: the pivot report goes to the renamed file.
            Call(vTree, "gLoadObjectBarButtonItem_ItemClick", null, null);
            AssertFilesHold("edited", new[] { "ExportPdf" }, "Design", "Build", "Test");
            vMain.Close();
        }

        [Fact]
        public void ReportListKeepsPageSetupAndWatermarkInTheOutputAndStoresACopy()
        {
            MainForm vFirst = OpenWorkspace();
            GridLayout vLayout = new GridLayout { Caption = "Grid", GridVsGanttSplitterPercent = 60 };
            gRepository.Storage.SaveGridLayout(gWorkspace, vLayout);
            ReportLayout vReport = RunWizard(vFirst, "tabular", vLayout, "file", "ExportPdf", "first").ReportLayout;
            vReport.Caption = "Tasks";
            vReport.Description = "Task list";
            gRepository.Storage.SaveReportLayout(gWorkspace, vReport);
            vFirst.Close();

            MainForm vMain = new MainForm(gWorkspace, "user");
            ReportObjectTree vTree = Descendants(vMain).OfType<ReportObjectTree>().Single();
            vTree.SelectedNode(vReport.PrimKey);
            // Edit: the page set up as the page-setup dialog's OK writes it (the dialog needs a printer), the watermark
            // "DRAFT" and a new file; Finish saves the report, Load writes it.
            using (new Answerer<ReportWizard>(f =>
            {
                f.ReportLayout.PrinterPageSettings = new Garlevan.Reporting.Designer.PrinterPageSettings { PaperSizeName = "Letter", PaperSizeWidth = 850, PaperSizeHeight = 1100, MarginLeft = 50, MarginRight = 75, MarginTop = 100, MarginBottom = 125 };
                Field<ComboBox>(f, "cWaterMarkType").SelectedItem = "<Custom>";
                Field<TextBox>(f, "cWaterMarkText").Text = "DRAFT";
                Field<TextBox>(f, "cOutputToFileName").Text = Path.Combine(gFolder, "draft");
                Call(f, "cWizardControl_FinishClick", f, new System.ComponentModel.CancelEventArgs());
                f.Close();
            }))
                Call(vTree, "gEditObjectBarButtonItem_ItemClick", null, null);
            Call(vTree, "gLoadObjectBarButtonItem_ItemClick", null, null);
            Assert.True(gErrors.Count == 0, string.Join("\n", gErrors));
            // A portrait Letter page in points, the watermark widened as the wizard widens it.
            string vPdf = ReadReportFile(Path.Combine(gFolder, "draft.pdf"), "ExportPdf");
            Assert.Contains("/MediaBox [0 0 612 792]", vPdf);
            Assert.Contains("(D R A F T ) Tj", vPdf);

            // Copy Item stores the copy: it is listed when the workspace is opened again.
            using (new Answerer<ObjectTreeEditForm>(f => Field<Button>(f, "gOKButton").PerformClick()))
                Call(vTree, "Copy");
            vMain.Close();
            vMain = new MainForm(gWorkspace, "user");
            Assert.Contains(Descendants(vMain).OfType<ReportObjectTree>().Single().ObjectDataList, d => d.Level == 1 && d.Name == "Tasks - Copy" && d.UserData != null);
            vMain.Close();
        }

        [Fact]
        public void PowerpointExportWritesAPresentationOfTheReportPages()
        {
            // The template folder is the licence's folder: the program holds a validated licence token.
            SetLicense(new LicenseToken { IsValid = true, LicenseKey = "p001reports-test", Expires = DateTime.Today.AddDays(30) });
            try { ExportToPowerpoint(); }
            finally { try { Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Proteus\\p001reports-test"), true); } catch { } }
        }

        void ExportToPowerpoint()
        {
            MainForm vMain = OpenWorkspace();
            PivotLayout vLayout = SavePivotLayout(vMain.MainDataSet);
            XtraReport vReport = PivotXtraReportHelper.CreateReport(vLayout.Items[0], true, gWorkspace.ReportHeaderFooter, gWorkspace, new ProteusReportSettings(gWorkspace.PrinterPageSettings),
                vMain.MainDataSet.PDSTableList, vMain.MainDataSet.ActiveFilterStrings, "Costs", "", "", true, true, "Plan");
            var vTool = new Garlevan.Reporting.Designer.PSReportPrintTool(vReport, null);
            // The preview's Export and Send menus get a "PPTX File" entry when the preview shows.
            Type vHelperType = typeof(ReportManager).Assembly.GetType("Proteus.Reporting.PowerpointExportHelper");
            object vHelper = Activator.CreateInstance(vHelperType, vTool);
            Call(vHelper, "RegisterExportToPowerpoint");
            Call(vHelper, "RegisterSendToPowerepoint");
            vTool.ShowPreview();
            Application.DoEvents();
            var vBars = ((DevExpress.XtraPrinting.Preview.PrintPreviewFormEx)vTool.PreviewForm).PrintBarManager;
            foreach (PrintingSystemCommand vCommand in new[] { PrintingSystemCommand.ExportFile, PrintingSystemCommand.SendFile })
                Assert.Contains(((DevExpress.XtraBars.PopupMenu)((DevExpress.XtraPrinting.Preview.PrintPreviewBarItem)vBars.GetBarItemByCommand(vCommand)).DropDownControl).ItemLinks.Cast<object>(),
                    l => ((DevExpress.XtraBars.BarItemLink)l).Item.Caption == "PPTX File");

            // The entry's work (after its save dialog): one image slide per report page.
            string vFile = Path.Combine(gFolder, "report.pptx");
            Call(vHelper, "CreatePowerpointFile", vFile);
            using (PresentationDocument vDoc = PresentationDocument.Open(vFile, false))
            {
                Assert.Equal(vReport.Pages.Count, vDoc.PresentationPart.SlideParts.Count());
                Assert.All(vDoc.PresentationPart.SlideParts, p => Assert.NotEmpty(p.ImageParts));
            }
            vTool.ClosePreview();
            vMain.Close();
        }

        // ---------------------------------------------------------------- rules the jobs rest on

        [Fact]
        public void FileNamesComeFromFolderPatternDateAndOutputType()
        {
            string vYear = DateTime.Now.ToString("yyyy");
            Assert.Equal("C:\\Out\\Plan_" + vYear + ".pdf", ReportManager.GetFullPathFromPattern("C:\\Out", "Plan_[Pattern]", "yyyy", "pdf"));
            Assert.Equal("C:\\Out\\Plan.pdf", ReportManager.GetFullPathFromPattern("C:\\Out\\", "Plan.pdf", "yyyy", "pdf"));
            // The extension check is case-sensitive, and no folder gives the bare name.
            Assert.Equal("Plan.PDF.pdf", ReportManager.GetFullPathFromPattern("", "Plan.PDF", "", "pdf"));
        }

        [Fact]
        public void ReportListIconsFollowTheReportTypeAndDestination()
        {
            ReportObjectTree vTree = new ReportObjectTree();
            var vData = new FolderHierarchyData(FolderType.Report, Guid.NewGuid(), Guid.Empty, "r", "", true, 1, true);
            Func<string, string, string, ReportLayout> vLayout = (t, o, h) => new ReportLayout { ControlXML = "<Controls><Control Name=\"cReportType\" Value=\"" + t + "\" /><Control Name=\"cOutputTo\" Value=\"" + o + "\" /><Control Name=\"cHistogramType\" Value=\"" + h + "\" /></Controls>" };
            vTree.SetReportImages(vLayout("pivot", "mail", ""), vData);
            Assert.Equal(2, vData.ImageIndex);
            Assert.Equal(2, vData.DestinationIndex);
            vTree.SetReportImages(vLayout("Tabular", "SCREEN", ""), vData);
            Assert.Equal(0, vData.ImageIndex);
            Assert.Equal(0, vData.DestinationIndex);
            // A histogram that is not "regular" shows the graphic-histogram icon.
            vTree.SetReportImages(vLayout("histogram", "file", "Graphic"), vData);
            Assert.Equal(5, vData.ImageIndex);
            Assert.Equal(3, vData.DestinationIndex);
            vTree.SetReportImages(vLayout("histogram", "printer", "Regular"), vData);
            Assert.Equal(1, vData.ImageIndex);
            vTree.Dispose();
        }

        [Fact]
        public void CompletionMatrixCellsAreAddressedRowByRow()
        {
            var vControl = new CompletionXRControl { RowCount = 2, ColumnCount = 3 };
            var vPanel = new PanelBrick { Rect = new System.Drawing.RectangleF(0, 0, 380, 280) };
            vControl.Create(vPanel);
            List<CellPanel> vCells = vPanel.Bricks.Cast<Brick>().SelectMany(b => b.Bricks.Cast<Brick>()).OfType<CellPanel>().ToList();
            Assert.Equal(6, vCells.Count);
            // Row 1, column 2 is the sixth cell: 100 wide and 100 high, below and right of the 80-unit headings.
            CellPanel vCell = vCells[5];
            Assert.Equal(1, vCell.Row);
            Assert.Equal(2, vCell.Column);
            Assert.Equal(new System.Drawing.RectangleF(200, 100, 100, 100), vCell.Rect);

            var vText = new TextBrick { Text = "Design" };
            vControl.AddCellBrick(1, 2, vText);
            vControl.SetCellBackColor(1, 2, System.Drawing.Color.Green);
            Assert.Same(vText, vCell.Bricks.Cast<Brick>().Single());
            Assert.Equal(new System.Drawing.RectangleF(0, 0, 100, 100), vText.Rect);
            Assert.Equal(BrickBorderStyle.Inset, vCell.BorderStyle);
            // Cells outside the grid are ignored; Clear empties every cell.
            vControl.AddCellBrick(2, 0, new TextBrick());
            vControl.Clear();
            Assert.All(vCells, c => Assert.Empty(c.Bricks));
        }

        [Fact]
        public void WizardRefusesABlankReportNameAndKeepsChangesOnFinishOnly()
        {
            MainDataSet vData = LoadWorkspace();
            ReportWizard vWizard = new ReportWizard(vData, gWorkspace, "user", null, new FolderHierarchyDataList());
            var vFinish = new System.ComponentModel.CancelEventArgs();
            Call(vWizard, "cWizardControl_FinishClick", vWizard, vFinish);
            Assert.True(vFinish.Cancel);
            Assert.False(vWizard.FinishedClicked);
            Assert.True(string.IsNullOrEmpty(vWizard.ReportLayout.ControlXML));
            Assert.Contains(gMessages, m => m.Contains("Blank report name"));

            Field<TextBox>(vWizard, "cReportObjectName").Text = "Costs";
            vFinish = new System.ComponentModel.CancelEventArgs();
            Call(vWizard, "cWizardControl_FinishClick", vWizard, vFinish);
            Assert.False(vFinish.Cancel);
            Assert.True(vWizard.FinishedClicked);
            Assert.Equal("Costs", vWizard.ReportLayout.Caption);
            Assert.Contains("cReportType", vWizard.ReportLayout.ControlXML);
            vWizard.Dispose();
        }

        [Fact]
        public void WizardsLayoutPageShowsTheChosenTypesLayoutsInOpenFolders()
        {
            MainDataSet vData = LoadWorkspace();
            gRepository.Storage.SavePivotLayout(gWorkspace, new PivotLayout { Caption = "Costs", Public = true });
            ReportWizard vWizard = new ReportWizard(vData, gWorkspace, "user", null, new FolderHierarchyDataList());
            vWizard.Show();
            // The type is chosen on the open wizard; the layout page is shown afterwards.
            Field<RadioGroup>(vWizard, "cReportType").EditValue = "pivot";
            Field<DevExpress.XtraWizard.WizardControl>(vWizard, "cWizardControl").SelectedPage = Field<DevExpress.XtraWizard.WizardPage>(vWizard, "cWizardPage4");
            var vTree = Field<DevExpress.XtraTreeList.TreeList>(Field<ObjectTree>(vWizard, "gLayoutObjectTree"), "gObjectTreeList");
            Assert.Equal(1, vTree.Nodes[0].Nodes.Count);
            Assert.True(vTree.Nodes[0].Expanded);
            vWizard.Dispose();
        }

        [Fact]
        public void ATabularReportBuiltPageByPageNumbersItsPagesOfTheWholeReport()
        {
            NewRepository();
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            for (int i = 1; i <= 89; i++) vTasks.Rows.Add("T" + i, "Task " + i, D.AddDays(i), D.AddDays(i + 9));
            AddXmlSource(vTasks);
            NewWorkspace();
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Blue" });
            gStorage.SaveWorkspace(gWorkspace, null);
            GridLayout vLayout = new GridLayout { Caption = "Task grid" };
            gRepository.Storage.SaveGridLayout(gWorkspace, vLayout);
            MainForm vMain = new MainForm(gWorkspace, "user");
            RunWizard(vMain, "tabular", vLayout, "file", "ExportTxt", "tasks");
            vMain.Close();
            // The page footers read "1 of N" ... "N of N".
            List<string> vPages = System.Text.RegularExpressions.Regex.Matches(ReadReportFile(Path.Combine(gFolder, "tasks.txt"), "ExportTxt"), @"\d+ of \d+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToList();
            Assert.True(vPages.Count > 1, string.Join(", ", vPages));
            Assert.Equal(Enumerable.Range(1, vPages.Count).Select(i => i + " of " + vPages.Count), vPages);
        }
    }
}
