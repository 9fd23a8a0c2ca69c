using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Proteus.Tools;
using Xunit;
using static Proteus.Tests.TestSupport;

namespace Proteus.Tests
{
    /// <summary>
    /// The grid and Gantt tools: the grid + Gantt view of a workspace of Tasks (with their Items and
    /// the task Links) loaded from XML files, its time scale, bar drags, Move X Days, the grid's
    /// context menu, parent filters, network analysis of linked tasks, and the layouts' object tree.
    /// Modal dialogs are answered by a timer (see Answer).
    /// </summary>
    public class GridGanttTests : RepositoryTests
    {
        Form gForm;
        readonly List<IDisposable> gAnswerers = new List<IDisposable>();

        public override void Dispose()
        {
            base.Dispose();
            foreach (IDisposable lAnswerer in gAnswerers) lAnswerer.Dispose();
        }

        /// <summary>
        /// Tasks T1 (Mon 1 - Wed 10 Jan 2024, late), T2 (15 - 26 Jan) and T3 (11 - 12 Jan, late); T3 follows
        /// T1 and T2 follows T3 (Links). Items I1, I2 belong to T1 and I3 to T2. The user is a planner, who
        /// may move the Gantt bars of Tasks and Items. Weekends are non-working.
        /// </summary>
        MainDataSet LoadWorkspace()
        {
            NewRepository();
            gRepository.AccessControl.Authenticate("user", "");
            Group lPlanners = new Group { Name = "Planners" };
            lPlanners.Members.Add(gRepository.AccessControl.CurrentUser);
            gRepository.AccessControl.Groups.Add(lPlanners);

            DataTable lTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double), "Status", typeof(string));
            lTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 50.0, "Late");
            lTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(25), 0.0, "Open");
            lTasks.Rows.Add("T3", "Test", D.AddDays(10), D.AddDays(11), 0.0, "Late");
            DataTable lItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            lItems.Rows.Add("I1", "T1", "Sketch", D, D.AddDays(2));
            lItems.Rows.Add("I2", "T1", "Review", D.AddDays(3), D.AddDays(4));
            lItems.Rows.Add("I3", "T2", "Frame", D.AddDays(16), D.AddDays(17));
            DataTable lLinks = NewTable("Links", "LinkID", typeof(string), "TaskID", typeof(string), "Pred", typeof(string), "Succ", typeof(string), "Lag", typeof(int), "Type", typeof(string));
            lLinks.Rows.Add("L1", "T1", "T1", "T3", 0, "FS");
            lLinks.Rows.Add("L2", "T3", "T3", "T2", 0, "FS");
            AddXmlSource(lTasks);
            AddXmlSource(lItems);
            AddXmlSource(lLinks);

            string[] lPlannerGroup = { "Planners" };
            NewWorkspace();
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue", AllowGanttUpdateGroups = lPlannerGroup });
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Green", AllowGanttUpdateGroups = lPlannerGroup });
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 2, ParentIndex = 0, Caption = "Links", DataSourceID = "dsLinks", ColumnUniqueID = "LinkID", ColumnParentID = "TaskID", IsLinkData = true, ColumnPredecessor = "Pred", ColumnSuccessor = "Succ", ColumnLag = "Lag", ColumnLinkType = "Type", DefaultColor = "Red" });

            // Saved to the repository and opened from it, as a workspace is opened.
            gStorage.SaveWorkspace(gWorkspace, null);
            gWorkspace = gStorage.LoadWorkspace(gStorage.GetWorkspaceList().Single(w => w.Name == "Plan").Key);
            return Load(gWorkspace);
        }

        /// <summary>The grid + Gantt tool on a shown window, set up as the main form does it.</summary>
        GridGanttControl Open(MainDataSet pData)
        {
            new QSImageCollection().LoadImages(gRepository.Storage);
            GridGanttControl lControl = new GridGanttControl { Dock = DockStyle.Fill };
            gForm = new Form { Width = 1400, Height = 700 };
            gForm.Controls.Add(lControl);
            gForm.Show();
            lControl.Init(true, pData.PDSTableList, gWorkspace, "user", null, new DevExpress.XtraBars.BarLargeButtonItem(), pData.Calendars, true, "");
            lControl.Initialize(null);
            Pump();
            Assert.True(lControl.CreateGanttSeries(false) > 0);
            return lControl;
        }

        /// <summary>The workspace in its window at 1280x900, made and shown as frmMain opens it; its grid + Gantt tool.</summary>
        GridGanttControl OpenWindow(out MainDataSet pData)
        {
            LoadWorkspace();
            MainForm lForm = new MainForm(gWorkspace, "user") { Bounds = new System.Drawing.Rectangle(0, 0, 1280, 900) };
            lForm.Show();
            // The tool draws its bars once its resize timer has run.
            for (DateTime lEnd = DateTime.Now.AddSeconds(10); DateTime.Now < lEnd && !Chart(lForm.GridGanttControl).Series.Cast<Series>().Any(s => s.Name == "Planned");) Pump();
            pData = lForm.MainDataSet;
            return lForm.GridGanttControl;
        }

        static void Pump()
        {
            DateTime lUntil = DateTime.Now.AddMilliseconds(150);
            while (DateTime.Now < lUntil) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        static T Find<T>(Control pParent) where T : Control { return Descendants(pParent).OfType<T>().FirstOrDefault(); }

        /// <summary>Answers the next modal window of type T with pAnswer.</summary>
        void Answer<T>(Action<T> pAnswer) where T : Form { gAnswerers.Add(new Answerer<T>(pAnswer)); }

        /// <summary>Answers every modal window titled pTitle that opens from now on (message boxes of the code), counting them.</summary>
        List<string> AnswerAll(string pTitle, DialogResult pResult)
        {
            List<string> lSeen = new List<string>();
            gAnswerers.Add(new Answerer<Form>(f => { lSeen.Add(f.Text); f.DialogResult = pResult; }, f => f.Modal && f.Text.StartsWith(pTitle), true));
            return lSeen;
        }

        /// <summary>The context menu the grid shows for a right click on pColumn's header (null: on a row).</summary>
        static GridViewMenu ShowMenu(GridView pView, GridColumn pColumn)
        {
            GridViewMenu lMenu = pColumn != null ? new GridViewColumnMenu(pView) { Column = pColumn } : new GridViewMenu(pView);
            GridHitInfo lHitInfo = new GridHitInfo { View = pView, Column = pColumn, HitTest = pColumn != null ? GridHitTest.Column : GridHitTest.Row, RowHandle = pColumn != null ? DevExpress.XtraGrid.GridControl.InvalidRowHandle : 0 };
            var lHandlers = Field<PopupMenuShowingEventHandler>(pView, "PopupMenuShowing");
            lHandlers(pView, new PopupMenuShowingEventArgs(pColumn != null ? GridMenuType.Column : GridMenuType.Row, lMenu, lHitInfo));
            return lMenu;
        }

        static void Click(GridViewMenu pMenu, string pCaption)
        {
            DXMenuItem lItem = pMenu.Items.FirstOrDefault(i => i.Caption.StartsWith(pCaption));
            Assert.True(lItem != null, "menu item " + pCaption);
            lItem.OnClick();
        }

        static GanttChartControl Chart(GridGanttControl pControl) { return Find<GanttChartControl>(pControl); }

        [Fact]
        public void GridGanttShowsEachTableInATabWithItsGanttBarsAndTimeScale()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);

            // The data layer gives the child tables' orphans a parent row each (Orphan_Items, Orphan_Links).
            Assert.Equal(new[] { "Tasks (5 of 5)", "Items (3 of 3)", "Links (2 of 2)" }, lControl.XtraTabControl1.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Text).ToArray());
            PDSGridControl lTasks = lControl.GetPDSGridControl(0);
            Assert.Equal("Tasks", lTasks.PDSTable.Name);
            Assert.Equal(5, lTasks.GridView.RowCount);

            // The grid, showing all its columns, and the Gantt panel fill the tab side by side.
            GanttChartControl lChart = Chart(lControl);
            Assert.True(lTasks.GridView.VisibleColumns.Sum(c => c.Width) < lTasks.Width);
            Assert.True(lTasks.Width + lChart.Width > lControl.Width - 20);
            Assert.True(lChart.Height > lControl.Height - 20);

            // One planned bar per task of the shown tab, from Start to Finish.
            Series lPlanned = lChart.Series.Cast<Series>().First(s => s.Name == "Planned");
            Proteus.Data.GanttDataTable lBars = (Proteus.Data.GanttDataTable)lPlanned.DataSource;
            var lTaskBars = lBars.Rows.Cast<Proteus.Data.GanttDataRow>().Where(r => r.PDSTableRow != null && r.PDSTableRow.GetPDSTable.Name == "Tasks" && r.RowID.ToString().StartsWith("T")).ToList();
            Assert.Equal(3, lTaskBars.Count);
            Proteus.Data.GanttDataRow lT1 = lTaskBars.First(r => r.RowID.Equals("T1"));
            Assert.Equal(D, lT1.Start);
            Assert.Equal(D.AddDays(9), lT1.Finish);

            // The time scale spans the project, with header rows of time units.
            Assert.True(lChart.MinDate <= D && lChart.MaxDate >= D.AddDays(25));
            Assert.NotNull(lChart.TimeUnit);
            Assert.True(lChart.TimeUnits.Count > 0);
        }

        [Fact]
        public void TimeScaleDialogChangesTheGanttTimeScale()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GanttChartControl lChart = Chart(lControl);

            // A right click on the chart opens the time scale dialog; the first row becomes years.
            Answer<DialogGanttTimeScale>(d =>
            {
                Field<LookUpEdit>(d, "cTimeUnit_Row1").EditValue = "yyyy";
                Field<LookUpEdit>(d, "cTimeUnit_Row2").EditValue = "ww";
                Field<Button>(d, "gOKButton").PerformClick();
                d.DialogResult = DialogResult.OK;
            });
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lChart, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) });

            Assert.Equal("yyyy", lChart.TimeUnitDefinitions[0].DateFormat);
            Assert.Equal(DateTimeMeasureUnit.Year, lChart.TimeUnitDefinitions[0].MeasurementUnit);
            // The second row, "Week Number", becomes weeks.
            Assert.Equal("ww", lChart.TimeUnitDefinitions[1].DateFormat);
            Assert.Equal(DateTimeMeasureUnit.Week, lChart.TimeUnitDefinitions[1].MeasurementUnit);
        }

        [Fact]
        public void DraggingTheTimeRangeSelectorsLeftHandleStartsTheGanttThereAndTheFullRangeButtonBringsBackTheWholeRange()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GanttChartControl lChart = Chart(lControl);
            RangeControl lRange = Field<RangeControl>(lControl, "cTimelineRangeControl");
            // The program's TimelineRangeClient maps the control's width to its dates.
            int At(DateTime pDate) => (int)Math.Ceiling(lRange.Client.GetNormalizedValue(pDate) * lRange.Width);
            MethodInfo lOn(string pName) => typeof(Control).GetMethod(pName, BindingFlags.NonPublic | BindingFlags.Instance);
            void Drag(int pFrom, int pTo)
            {
                lOn("OnMouseDown").Invoke(lRange, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pFrom, 20, 0) });
                lOn("OnMouseMove").Invoke(lRange, new object[] { new MouseEventArgs(MouseButtons.Left, 0, pTo, 20, 0) });
                lOn("OnMouseUp").Invoke(lRange, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pTo, 20, 0) });
            }
            // The client's year and month ruler is drawn (the year band over the background).
            System.Drawing.Bitmap lImage = new System.Drawing.Bitmap(lRange.Width, lRange.Height);
            lRange.DrawToBitmap(lImage, lRange.ClientRectangle);
            Assert.NotEqual(lRange.BackColor.ToArgb(), lImage.GetPixel(At(D.AddDays(20)), 5).ToArgb());

            // The left handle dragged to 15 Jan starts the Gantt there; "<..>" shows the full range and puts the handle back at the left end.
            Drag(At((DateTime)lRange.SelectedRange.Minimum) + 3, At(D.AddDays(14)));
            Assert.Equal(D.AddDays(14), lChart.CurrMinDate);
            Field<SimpleButton>(lControl, "cBtnShowFullRange").PerformClick();
            Assert.Equal(lChart.MinDate, lChart.CurrMinDate);
            Drag(3, At(D.AddDays(7)));
            Assert.Equal(D.AddDays(7), lChart.CurrMinDate);
        }
    

        /// <summary>Presses on a bar of pRow at pFrom and drags it to pTo, as the mouse does.</summary>
        static void DragBar(GanttChartControl pChart, Proteus.Data.GanttDataRow pRow, DateTime pFrom, DateTime pTo)
        {
            GanttDiagram lDiagram = (GanttDiagram)pChart.Diagram;
            System.Drawing.Point lFrom = lDiagram.DiagramToPoint(pRow.ID - 1, pFrom).Point;
            System.Drawing.Point lTo = lDiagram.DiagramToPoint(pRow.ID - 1, pTo).Point;
            MethodInfo lOn(string pName) => typeof(Control).GetMethod(pName, BindingFlags.NonPublic | BindingFlags.Instance);
            lOn("OnMouseDown").Invoke(pChart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, lFrom.X, lFrom.Y, 0) });
            lOn("OnMouseMove").Invoke(pChart, new object[] { new MouseEventArgs(MouseButtons.Left, 0, lTo.X, lTo.Y, 0) });
            lOn("OnMouseUp").Invoke(pChart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, lTo.X, lTo.Y, 0) });
        }

        static Proteus.Data.GanttDataRow Bar(GridGanttControl pControl, string pID)
        {
            Series lPlanned = Chart(pControl).Series.Cast<Series>().First(s => s.Name == "Planned");
            return ((Proteus.Data.GanttDataTable)lPlanned.DataSource).Rows.Cast<Proteus.Data.GanttDataRow>().First(r => pID.Equals(r.RowID));
        }

        static int Handle(GridView pView, string pID)
        {
            for (int i = 0; i < pView.RowCount; i++)
            {
                int lHandle = pView.GetVisibleRowHandle(i);
                if (pID.Equals(pView.GetDataRow(lHandle)[0])) return lHandle;
            }
            return -1;
        }

        [Fact]
        public void TheGanttChartDrawsATaskBarFromItsStartToItsFinish()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GanttChartControl lChart = Chart(lControl);
            Series lPlanned = lChart.Series.Cast<Series>().First(s => s.Name == "Planned");
            // Built again, the planned bars still read their start and finish columns once.
            lControl.CreateGanttSeries(false);
            Assert.Equal(2, lPlanned.ValueDataMembers.Count);

            // On T2's row (15 - 26 Jan) the chart shows, and hits, T2's planned bar between its dates and not beside them.
            Proteus.Data.GanttDataRow lT2 = Bar(lControl, "T2");
            double lRow = lPlanned.Points.Cast<SeriesPoint>().First(p => ((DataRowView)p.Tag).Row == lT2).NumericalArgument;
            System.Drawing.Point At(int pDay) => ((GanttDiagram)lChart.Diagram).DiagramToPoint(lRow, D.AddDays(pDay)).Point;
            ChartHitInfo lHit = lChart.CalcHitInfo(At(20));
            Assert.Same(lPlanned, lHit.Series);
            Assert.Same(lT2, ((DataRowView)lHit.SeriesPoint.Tag).Row);
            Assert.NotSame(lPlanned, lChart.CalcHitInfo(At(12)).Series);
            Assert.NotSame(lPlanned, lChart.CalcHitInfo(At(28)).Series);
            System.Drawing.Bitmap lImage = new System.Drawing.Bitmap(lChart.Width, lChart.Height);
            lChart.DrawToBitmap(lImage, lChart.ClientRectangle);
            System.Drawing.Color Pixel(int pDay) => lImage.GetPixel(At(pDay).X, At(pDay).Y);
            Assert.NotEqual(Pixel(12), Pixel(20));
            Assert.Equal(Pixel(12), Pixel(28));
        }

        [Fact]
        public void DraggingAGanttBarMovesItsStartAndFinishAndTheGridRowShowsIt()
        {
            MainDataSet lData = LoadWorkspace();
            GridGanttControl lControl = Open(lData);
            List<PDSTableRow> lChanged = new List<PDSTableRow>();
            lControl.PDSTableRowValueChanged += (s, e) => lChanged.AddRange(e.PDSTableRowList);

            // T2 (15 - 26 Jan) grabbed in its middle and dragged two days later (linked tasks are left alone).
            AnswerAll("Do you wish to update linked", DialogResult.Cancel);
            DragBar(Chart(lControl), Bar(lControl, "T2"), D.AddDays(20), D.AddDays(22));

            PDSTableRow lT2 = Row(lData, "Tasks", "T2");
            Assert.Equal(D.AddDays(16), lT2.Start);
            Assert.Equal(D.AddDays(27), lT2.Finish);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            Assert.Equal(D.AddDays(16), lGrid.GetRowCellValue(Handle(lGrid, "T2"), "Start"));
            Assert.Equal(D.AddDays(16), Bar(lControl, "T2").Start);
            Assert.Same(lT2, lChanged.Single());
        }

        [Fact]
        public void MoveXDaysFromTheGridMenuMovesTheSelectedRowsByWorkingDays()
        {
            // The workspace shows no filter row in its grids (UseGridFilter false).
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            lGrid.SelectRow(Handle(lGrid, "T2"));

            Answer<DialogMoveXDays>(d => { d.MoveXDaysSpinEdit.EditValue = 3; d.DialogResult = DialogResult.OK; });
            AnswerAll("Do you wish to update linked", DialogResult.Cancel);
            Click(ShowMenu(lGrid, null), "Move X Days");

            // Mon 15 Jan + 3 working days is Thu 18 Jan; the finish (Fri 26) moves by as many: Wed 31.
            PDSTableRow lT2 = Row(lData, "Tasks", "T2");
            Assert.Equal(D.AddDays(17), lT2.Start);
            Assert.Equal(D.AddDays(30), lT2.Finish);
            Assert.Equal(D.AddDays(17), lGrid.GetRowCellValue(Handle(lGrid, "T2"), "Start"));
            Assert.Equal(D, Row(lData, "Tasks", "T1").Start);
        }

        [Fact]
        public void DraggingALinkedTaskOffersToMoveItsSuccessorsByNetworkAnalysis()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);

            // T1 (1 - 10 Jan) dragged three days later: T3 (11 - 12 Jan) follows it, T2 follows T3.
            // (The drag counts whole days from the unrounded press to the pointer's nearest day.)
            List<string> lAsked = AnswerAll("Do you wish to update linked Tasks", DialogResult.OK);
            DragBar(Chart(lControl), Bar(lControl, "T1"), D.AddDays(3.75), D.AddDays(7));

            Assert.Equal(D.AddDays(12), Row(lData, "Tasks", "T1").Finish);
            Assert.Single(lAsked);
            Assert.Equal(D.AddDays(14), Row(lData, "Tasks", "T3").Start);
            Assert.Equal(D.AddDays(16), Row(lData, "Tasks", "T2").Start);
        }

        [Fact]
        public void GridMenuEditsColumnsAndAddsAndRemovesUnboundColumns()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            GridColumn lName = lGrid.Columns["Name"];

            // Column properties: the property list edits the column; the chooser caption follows.
            Answer<PropertyListForm>(f => { lName.Caption = "Task name"; f.Close(); });
            Click(ShowMenu(lGrid, lName), "Properties");
            Assert.Equal("Task name [Name]", lName.CustomizationCaption);

            // Add unbound column: a new column left of the clicked one, then its editor (cancelled).
            Answer<Form>(f => f.DialogResult = DialogResult.Cancel);
            Click(ShowMenu(lGrid, lName), "Add unbound column");
            GridColumn lUnbound = lGrid.Columns["Unbound_1"];
            Assert.NotNull(lUnbound);
            Assert.Equal(DevExpress.Data.UnboundColumnType.Object, lUnbound.UnboundType);

            Click(ShowMenu(lGrid, lUnbound), "Remove unbound column");
            Assert.Null(lGrid.Columns["Unbound_1"]);
        }

        [Fact]
        public void GridMenuCopiesValuesToAllRowsAndFiltersOnTheSelectedRows()
        {
            MainDataSet lData = LoadWorkspace();
            GridGanttControl lControl = Open(lData);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;

            // Copy cell value to all rows: T1's status (Late) into every task.
            GridViewMenu lMenu = new GridViewMenu(lGrid);
            var lHandlers = Field<PopupMenuShowingEventHandler>(lGrid, "PopupMenuShowing");
            lHandlers(lGrid, new PopupMenuShowingEventArgs(GridMenuType.Row, lMenu, new GridHitInfo { View = lGrid, Column = lGrid.Columns["Status"], HitTest = GridHitTest.RowCell, RowHandle = Handle(lGrid, "T1") }));
            Click(lMenu, "Copy cell value to all rows");
            Assert.Equal("Late", Row(lData, "Tasks", "T2")["Status"]);
            Assert.Equal(DataRowState.Modified, Row(lData, "Tasks", "T2").RowState);

            // Copy to all rows: the clipboard's text into the column.
            Clipboard.SetText("Open");
            Click(ShowMenu(lGrid, lGrid.Columns["Status"]), "Copy to all rows");
            Assert.Equal("Open", Row(lData, "Tasks", "T1")["Status"]);

            // 'Selected Only' filter (check box selection): only the selected rows stay, until removed.
            // In a sorted view, row handles are not the rows of the list.
            lGrid.Columns["ID"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            lGrid.ClearSelection();
            lGrid.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            lGrid.SelectRow(Handle(lGrid, "T1"));
            lGrid.SelectRow(Handle(lGrid, "T3"));
            Click(ShowMenu(lGrid, lGrid.Columns["Name"]), "Apply 'Selected Only' Filter");
            Assert.Equal(new object[] { "T1", "T3" }, Enumerable.Range(0, lGrid.RowCount).Select(i => lGrid.GetDataRow(lGrid.GetVisibleRowHandle(i))[0]).OrderBy(v => v).ToArray());
            Assert.Equal(2, lGrid.RowCount);
            Click(ShowMenu(lGrid, lGrid.Columns["Name"]), "Remove 'Selected Only' Filter");
            Assert.Equal(5, lGrid.RowCount);
        }

        [Fact]
        public void GridMenuAlignsItemsToTheirTaskAndRestoresTheOriginalDates()
        {
            MainDataSet lData = LoadWorkspace();
            GridGanttControl lControl = Open(lData);
            lControl.XtraTabControl1.SelectedTabPageIndex = 1;
            GridView lItems = lControl.GetPDSGridControl(1).GridView;
            GridViewMenu lMenu = ShowMenu(lItems, null);
            Assert.Contains(lMenu.Items, i => i.Caption == "Align with Parent Finish");

            // I2 (Thu 4 - Fri 5 Jan) aligned to the start of its task T1 (Mon 1 Jan) keeps its two days.
            lItems.SelectRow(Handle(lItems, "I2"));
            Click(lMenu, "Align with Parent Start");
            PDSTableRow lI2 = Row(lData, "Items", "I2");
            Assert.Equal(D, lI2.Start);
            Assert.Equal(D.AddDays(1), lI2.Finish);
            Assert.Equal(D, lItems.GetRowCellValue(Handle(lItems, "I2"), "Start"));

            // Aligned to T1's finish (Wed 10 Jan) it ends there.
            Click(ShowMenu(lItems, null), "Align with Parent Finish");
            Assert.Equal(D.AddDays(9), lI2.Finish);
            Assert.Equal(D.AddDays(8), lI2.Start);

            Click(ShowMenu(lItems, null), "Restore Original Dates");
            Assert.Equal(D.AddDays(3), lI2.Start);
            Assert.Equal(D.AddDays(4), lI2.Finish);
            Assert.Equal(DataRowState.Unchanged, lI2.RowState);
        }

        [Fact]
        public void SetToParentsRangeByCtrlUpLeavesATaskWithoutAParentAtItsDates()
        {
            MainDataSet lData = LoadWorkspace();
            GridGanttControl lControl = Open(lData);
            PDSGridControl lTasks = lControl.GetPDSGridControl(0);
            // Tasks have no parent table: Ctrl+Up (Set to Parent's Range) on T2 (15 - 26 Jan) keeps its dates.
            lTasks.GridView.SelectRow(Handle(lTasks.GridView, "T2"));
            Call(Descendants(lTasks.GridControl).OfType<DataGridView>().Single(), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Up));
            PDSTableRow lT2 = Row(lData, "Tasks", "T2");
            Assert.Equal(D.AddDays(14), lT2.Start);
            Assert.Equal(D.AddDays(25), lT2.Finish);
        }

        [Fact]
        public void RestoreOriginalDatesInTheWorkspaceWindowLeavesTheRestoredRowUnchanged()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);
            PDSTableRow lT2 = Row(lData, "Tasks", "T2");
            // T2 edited in the window, whose tool marks a changed row modified, then restored from the grid's row menu.
            lT2["Start"] = D.AddDays(16);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            lGrid.SelectRow(Handle(lGrid, "T2"));
            Click(ShowMenu(lGrid, null), "Restore Original Dates");
            Assert.Equal(D.AddDays(14), lT2.Start);
            Assert.Equal(DataRowState.Unchanged, lT2.RowState);
        }

        [Fact]
        public void GridMenuOffersLevelsOfDetailTablesAndExportsToAnExcelFile()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            GridViewMenu lMenu = ShowMenu(lGrid, null);
            Assert.Contains(lMenu.Items, i => i.Caption == "Expand All Level 2 (Items,Links)");
            Click(lMenu, "Expand All Level 2");
            Click(lMenu, "Collapse All Level 2");

            // Export to Excel writes the grid's rows to a temp xlsx, then asks the desktop to open it (here
            // there is no application for it: its message box is answered).
            DateTime lBefore = DateTime.Now.AddSeconds(-1);
            AnswerAll("", DialogResult.OK);
            Click(lMenu, "Export to Excel");
            string lFile = Directory.GetFiles(Path.GetTempPath(), "Proteus_GridExport_*.xlsx").Select(f => new FileInfo(f)).Where(f => f.LastWriteTime >= lBefore).OrderBy(f => f.LastWriteTime).Last().FullName;
            using (var lDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(lFile, false))
            {
                var lStrings = lDocument.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>().Select(i => i.InnerText).ToList();
                List<string> lCells = lDocument.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>()
                    .Select(c => c.DataType != null && c.DataType.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString ? lStrings[int.Parse(c.InnerText)] : c.InnerText).ToList();
                Assert.Contains("Design", lCells);
                Assert.Contains("Build", lCells);
            }
            File.Delete(lFile);

            // The values for an Excel graph, hidden columns included, hold a header and every column.
            Assert.Contains(lGrid.Columns, c => !c.Visible);
            object[,] lValues = Proteus.Util.PDSGridUtil.GetGridValuesForProteusExcelGraph(lGrid, 1, 0, true, true);
            Assert.Equal(new[] { lGrid.RowCount + 1, lGrid.Columns.Count }, new[] { lValues.GetLength(0), lValues.GetLength(1) });

            // Grouped by Status, the group rows (which have no cells) are left out: the header, then the data rows (the
            // orphan rows first, with no Status), and the places of the three group rows stay empty at the end.
            lGrid.Columns["Status"].GroupIndex = 0;
            lValues = Proteus.Util.PDSGridUtil.GetGridValuesForProteusExcelGraph(lGrid, 1, 0, true, false);
            Assert.Equal(new object[] { "'ID", "<>Orphan_Items", "<>Orphan_Links", "<>T1", "<>T3", "<>T2", null, null, null }, Enumerable.Range(0, lValues.GetLength(0)).Select(r => lValues[r, 0]));
        }

        [Fact]
        public void AConditionalFormatAddedFromTheGridMenuPaintsTheCellsItMatches()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;

            // The Name column's conditions window: a condition added, its property grid's rows typed into (the back colour
            // under the opened Appearance): Name Equal Build on yellow.
            void Enter(object pObject, System.ComponentModel.PropertyDescriptorCollection pRows, string pName, string pText) { pRows[pName].SetValue(pObject, pRows[pName].Converter.ConvertFromString(pText)); }
            Answer<ConditionsEditor>(f =>
            {
                Descendants(f).OfType<SimpleButton>().Single(b => b.Text == "Add").PerformClick();
                object lCondition = Find<PropertyGrid>(f).SelectedObject;
                var lRows = System.ComponentModel.TypeDescriptor.GetProperties(lCondition);
                Enter(lCondition, lRows, "Condition", "Equal");
                Enter(lCondition, lRows, "Value1", "Build");
                object lAppearance = lRows["Appearance"].GetValue(lCondition);
                Enter(lAppearance, lRows["Appearance"].Converter.GetProperties(lAppearance), "BackColor", "Yellow");
                f.Close();
            });
            Click(ShowMenu(lGrid, lGrid.Columns["Name"]), "Conditional Formatting - Simple");
            Pump();

            DataGridView lTable = Find<DataGridView>(lControl.GetPDSGridControl(0).GridControl);
            int lName = lGrid.VisibleColumns.IndexOf(lGrid.Columns["Name"]);
            using (System.Drawing.Bitmap lImage = new System.Drawing.Bitmap(lTable.Width, lTable.Height))
            {
                lTable.DrawToBitmap(lImage, new System.Drawing.Rectangle(0, 0, lTable.Width, lTable.Height));
                int Back(string pID) { System.Drawing.Rectangle lCell = lTable.GetCellDisplayRectangle(lName, lGrid.GetVisibleIndex(Handle(lGrid, pID)), false); return lImage.GetPixel(lCell.Right - 3, lCell.Y + 3).ToArgb(); }
                Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), Back("T2"));
                Assert.NotEqual(System.Drawing.Color.Yellow.ToArgb(), Back("T3"));
            }
        }

        [Fact]
        public void GridMenuShowsColumnFootersWithTheColumnsSumsAndFitsTheColumnsToTheGridsWidth()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            DevExpress.XtraGrid.GridControl lGridControl = lControl.GetPDSGridControl(0).GridControl;
            DataGridView lTable = Find<DataGridView>(lGridControl);
            Proteus.Util.PDSGridUtil.SetDefaultNumericSummaryAndNumberformat(lGrid); // Progress (50, 0, 0): a Sum

            // The grid's footer is on: the menu item hides it, then shows it again with 50 under Progress.
            Click(ShowMenu(lGrid, null), "Show Column Footers");
            Pump();
            Assert.Equal(lGridControl.ClientSize.Height, lTable.Bottom);
            Click(ShowMenu(lGrid, null), "Show Column Footers");
            Pump();
            Panel lFooter = lGridControl.Controls.OfType<Panel>().Single();
            Assert.Equal(lFooter.Top, lTable.Bottom);
            Assert.Equal(50m, lGrid.Columns["Progress"].SummaryItem.SummaryValue);
            using (System.Drawing.Bitmap lImage = new System.Drawing.Bitmap(lFooter.Width, lFooter.Height))
            {
                lFooter.DrawToBitmap(lImage, new System.Drawing.Rectangle(0, 0, lFooter.Width, lFooter.Height));
                int Inked(string pColumn)
                {
                    System.Drawing.Rectangle lColumn = lTable.GetColumnDisplayRectangle(lGrid.VisibleColumns.IndexOf(lGrid.Columns[pColumn]), false);
                    return Enumerable.Range(lColumn.X, lColumn.Width).Sum(x => Enumerable.Range(0, lFooter.Height).Count(y => lImage.GetPixel(x, y).ToArgb() != lFooter.BackColor.ToArgb()));
                }
                Assert.True(Inked("Progress") > 0);
                Assert.Equal(0, Inked("Name"));
            }

            // Columns Auto Width (on) is turned off: the columns have their widths; on again, they share the table's width.
            int Widths() => lTable.Columns.Cast<DataGridViewColumn>().Sum(c => c.Width);
            Click(ShowMenu(lGrid, null), "Columns Auto Width");
            Pump();
            Assert.Equal(lGrid.VisibleColumns.Sum(c => c.Width), Widths());
            Click(ShowMenu(lGrid, null), "Columns Auto Width");
            Pump();
            Assert.InRange(lTable.RowHeadersWidth + Widths(), lTable.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, lTable.ClientSize.Width + lTable.ColumnCount); // (Mono rounds up)
        }

        [Fact]
        public void AFilterOnTheTasksFiltersTheTabsOfTheirItemsAndLinks()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            List<ActiveFilterStringList> lRaised = new List<ActiveFilterStringList>();
            lControl.FilterEvent += (s, e) => lRaised.Add(((FilterEventArgs)e).ActiveFilterStrings);

            lControl.GetPDSGridControl(0).GridView.ActiveFilterString = "[Status] = 'Open'";

            // Only T2 is open: one of the three items and none of the links remain.
            Assert.Equal(new[] { "Tasks (1 of 5)", "Items (1 of 3)", "Links (0 of 2)" }, lControl.XtraTabControl1.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Select(p => p.Text).ToArray());
            GridView lItems = lControl.GetPDSGridControl(1).GridView;
            Assert.Equal(1, lItems.RowCount);
            Assert.Equal("I3", lItems.GetDataRow(lItems.GetVisibleRowHandle(0))["ItemID"]);
            Assert.Single(lRaised);
        }

        [Fact]
        public void AWorkspaceOpenedWithAStartupFilterDrawsItsGanttBarsWithoutErrors()
        {
            // Its startup filter shows T2 and T3: the Gantt table holds only their rows while the chart draws.
            LoadWorkspace();
            gWorkspace.DataSets.Find(0).StartupFilter = "[Progress] < 50";
            gStorage.SaveWorkspace(gWorkspace, null);
            List<string> lErrors = new List<string>();
            BRAVEBEX.QA.MessageEventHandler lLogged = (s, e) => { if (e.Type >= BRAVEBEX.QA.LogInfoType.Error) lErrors.Add(e.Message); };
            BRAVEBEX.QA.Log.Message += lLogged;
            try
            {
                MainForm lForm = new MainForm(gWorkspace, "user") { Bounds = new System.Drawing.Rectangle(0, 0, 1280, 900) };
                lForm.Show();
                for (DateTime lEnd = DateTime.Now.AddSeconds(10); DateTime.Now < lEnd && !Chart(lForm.GridGanttControl).Series.Cast<Series>().Any(s => s.Name == "Planned" && s.DataSource != null);) Pump();
                Pump();
                Assert.Equal(2, lForm.GridGanttControl.GetPDSGridControl(0).GridView.RowCount);
            }
            finally { BRAVEBEX.QA.Log.Message -= lLogged; }
            Assert.Empty(lErrors);
        }

        [Fact]
        public void ObjectTreeListsTheWorkspacesGridLayouts()
        {
            LoadWorkspace();
            gRepository.Storage.SaveGridLayout(gWorkspace, new GridLayout { PrimKey = Guid.NewGuid(), Caption = "Weekly", Path = "Planning", Public = true, CreatedBy = "user", Created = D });
            gRepository.Storage.SaveGridLayout(gWorkspace, new GridLayout { PrimKey = Guid.NewGuid(), Caption = "Mine", Public = false, CreatedBy = "user", Created = D });
            UserDataList lLayouts = new UserDataList();
            lLayouts.AddRange(gRepository.Storage.GetGridLayouts(gWorkspace));

            ObjectTree lTree = new ObjectTree();
            gForm = new Form();
            gForm.Controls.Add(lTree);
            gForm.Show();
            lTree.Init(FolderType.GridLayout, lLayouts, DefaultLayoutSource.LastModified, 2, 1, "user", false, "");

            DevExpress.XtraTreeList.TreeList lList = Find<DevExpress.XtraTreeList.TreeList>(lTree);
            List<string> lNames = ((IEnumerable<FolderHierarchyData>)lList.DataSource).Select(f => f.Name).ToList();
            Assert.Contains("Weekly", lNames);
            Assert.Contains("Mine", lNames);
        }

        [Fact]
        public void GanttRowHeightOfAGridIsAtLeast20PixelsAndMinusOneMeans25()
        {
            PDSGridControl lGrid = new PDSGridControl();
            lGrid.GanttGridRowHeight = -1;
            Assert.Equal(25, lGrid.GanttGridRowHeight);
            lGrid.GanttGridRowHeight = 18;
            Assert.Equal(22, lGrid.GanttGridRowHeight);
            lGrid.GanttGridRowHeight = 20;
            Assert.Equal(20, lGrid.GanttGridRowHeight);
        }

        [Fact]
        public void ATabWhoseFilterFailsShowsQuestionMarksForItsFilteredCount()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            lControl.ActiveFilterStrings.SetActiveFilterString("[NoSuchColumn] = 1", 0);
            lControl.SetTabCaptions();
            Assert.Equal("Items (?? of 3)", lControl.XtraTabControl1.TabPages[1].Text);
        }

        [Fact]
        public void AMasterRowWithoutChildRowsCannotExpand()
        {
            GridGanttControl lControl = Open(LoadWorkspace());
            FilterGridView lGrid = (FilterGridView)lControl.GetPDSGridControl(0).GridView;
            Assert.False(lGrid.IsMasterRowEmpty(Handle(lGrid, "T1")));
            Assert.True(lGrid.IsMasterRowEmpty(Handle(lGrid, "Orphan_Items")));
        }

        [Fact]
        public void ColumnChooserListsHiddenColumnsByPrefixAndColumnKind()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = lData.PDSTableList.GetPDSTableByName("Tasks");
            QSGridControlData lGridControl = new QSGridControlData { DataSource = lTasks.DefaultView };
            gForm = new Form();
            gForm.Controls.Add(lGridControl);
            gForm.Show();
            QSGridViewData lView = (QSGridViewData)lGridControl.MainView;
            lView.Columns["Status"].Visible = false;
            lView.Columns["Name"].Visible = false;
            lView.Columns["_ProgressDate"].Visible = false;
            lView.ShowCustomization();
            MyCustomizationFormData lChooser = (MyCustomizationFormData)lView.CustomizationForm;

            Assert.Equal("Grid: Column Chooser", lChooser.Text);
            Assert.True(lChooser.ShouldColumnBeVisible(lView.Columns["Status"], "Status"));
            Assert.False(lChooser.ShouldColumnBeVisible(lView.Columns["Start"], "Start"));      // shown in the grid already
            Assert.False(lChooser.ShouldColumnBeVisible(lView.Columns["Status"], "§Status"));
            lChooser.Pattern = "na";
            Assert.True(lChooser.ShouldColumnBeVisible(lView.Columns["Name"], "Name"));
            Assert.False(lChooser.ShouldColumnBeVisible(lView.Columns["Status"], "Status"));
            lChooser.Pattern = "";

            // Only the SQL columns' kind checked: the internal _ProgressDate column leaves the list.
            ColumnDataTypeCheckedComboBoxEdit lKinds = Find<ColumnDataTypeCheckedComboBoxEdit>(lChooser);
            Assert.True(lChooser.ShouldColumnBeVisible(lView.Columns["_ProgressDate"], "_ProgressDate"));
            lKinds.SetColumnDataTypeCheckedList("SQL");
            Assert.Equal("SQL", lKinds.GetColumnDataTypeCheckedList());
            Assert.False(lChooser.ShouldColumnBeVisible(lView.Columns["_ProgressDate"], "_ProgressDate"));
            Assert.True(lChooser.ShouldColumnBeVisible(lView.Columns["Status"], "Status"));
        }

        [Fact]
        public void TheCompletionMatrixPaintsALateTaskInItsGroupColour()
        {
            MainWindow();
            MainDataSet lData = LoadWorkspace();
            gWorkspace.DataSets.Find(0).CompletionReports.Add(new CompletionReport { Title = "Finish", DateField = "Finish", CellTextFormatString = "{Name}",
                FormattingGroupList = { new CompletionReportFormattingGroup { Caption = "Late", CompareField = "Status", Operator = "=", Value = "Late", BackColor = "Red" } } });
            CompletionControl lMatrix = new CompletionControl { Dock = DockStyle.Fill };
            gForm = new Form { Width = 800, Height = 400 };
            gForm.Controls.Add(lMatrix);
            gForm.Show();
            lMatrix.Init(gWorkspace, lData.PDSTableList, D, D.AddDays(34), false);
            lMatrix.RefreshReport();

            // Design (late) finishes in week 24-02, the first week column: its cell is drawn red.
            DataGridView lTable = Descendants(lMatrix.GridControl).OfType<DataGridView>().Single();
            System.Drawing.Rectangle lCell = lTable.GetCellDisplayRectangle(1, 0, false);
            using (System.Drawing.Bitmap lImage = new System.Drawing.Bitmap(lTable.Width, lTable.Height))
            {
                lTable.DrawToBitmap(lImage, new System.Drawing.Rectangle(0, 0, lTable.Width, lTable.Height));
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), lImage.GetPixel(lCell.X + 3, lCell.Y + 3).ToArgb());
            }
        }

        [Fact]
        public void MoveXDaysOnALinkedTaskWithoutALinkTypeColumnMovesItsSuccessorsAndBuildsFinishToStartLinks()
        {
            LoadWorkspace();
            gWorkspace.DataSets[2].ColumnLinkType = null;
            MainDataSet lData = Load(gWorkspace);
            GridGanttControl lControl = Open(lData);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            lGrid.ClearSelection();
            lGrid.SelectRow(Handle(lGrid, "T1"));

            Answer<DialogMoveXDays>(d => { d.MoveXDaysSpinEdit.EditValue = 3; d.DialogResult = DialogResult.OK; });
            AnswerAll("Do you wish to update linked", DialogResult.OK);
            Click(ShowMenu(lGrid, null), "Move X Days");

            // T1 (1 - 10 Jan) moves 3 working days, and T3 after it; both links are drawn as FinishToStart.
            Assert.Equal(D.AddDays(3), Row(lData, "Tasks", "T1").Start);
            Assert.Equal(D.AddDays(15), Row(lData, "Tasks", "T3").Start);
            Series lPlanned = Chart(lControl).Series.Cast<Series>().First(s => s.Name == "Planned");
            Assert.Equal(new[] { "FinishToStart", "FinishToStart" }, lPlanned.Points.Cast<SeriesPoint>().SelectMany(p => p.Relations.Cast<TaskLink>()).Select(l => l.LinkType.ToString()));
        }

        [Fact]
        public void ATaskEditedInItsRowMovesItsGanttBarAndKeepsItsLinks()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);
            // T3 (11 - 12 Jan) starts a day later, as a data layout's editor writes it: its bar moves, T1 -> T3 -> T2 stay linked.
            Row(lData, "Tasks", "T3")["Start"] = D.AddDays(11);
            Series lPlanned = Chart(lControl).Series.Cast<Series>().First(s => s.Name == "Planned");
            object ID(SeriesPoint pPoint) => ((Proteus.Data.GanttDataRow)((DataRowView)pPoint.Tag).Row).RowID;
            Assert.Equal(D.AddDays(11), lPlanned.Points.Cast<SeriesPoint>().Single(p => "T3".Equals(ID(p))).DateTimeValues[0]);
            Assert.Equal(new[] { "T1>T3", "T3>T2" }, lPlanned.Points.Cast<SeriesPoint>().SelectMany(p => p.Relations.Cast<TaskLink>().Select(l => ID(l.ChildPoint) + ">" + ID(p))).OrderBy(l => l));
        }

        [Fact]
        public void ACellTypedIntoTakesItsTextAsAValueOfItsColumnsTypeUnlessItsRowIsLocked()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            DataGridView lTable = Descendants(lControl.GetPDSGridControl(0).GridControl).OfType<DataGridView>().Single();
            // A key typed on a cell opens its editor, which takes the whole text; Enter posts it. The editor, or null.
            TextBox Type(string pID, string pField, string pText)
            {
                lTable.CurrentCell = lTable.Rows[lGrid.GetVisibleIndex(Handle(lGrid, pID))].Cells[lGrid.VisibleColumns.IndexOf(lGrid.VisibleColumns[pField])];
                Call(lTable, "OnKeyPress", new KeyPressEventArgs(pText[0]));
                TextBox lEditor = lTable.Controls.OfType<TextBox>().SingleOrDefault();
                if (lEditor == null) return null;
                lEditor.Text = pText;
                Call(lEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                return lEditor;
            }
            // T1's Finish typed as 20 Jan: the row and its Gantt bar take it.
            Assert.NotNull(Type("T1", "Finish", D.AddDays(19).ToShortDateString()));
            Assert.Equal(D.AddDays(19), Row(lData, "Tasks", "T1").Finish);
            Assert.Equal(D.AddDays(19), Bar(lControl, "T1").Finish);
            // "abc" is no Progress: T2 stays as it was. T3, locked by its _RowLocked column, opens no editor.
            Type("T2", "Progress", "abc");
            Assert.Equal(DataRowState.Unchanged, Row(lData, "Tasks", "T2").RowState);
            Table(lData, "Tasks").Columns.Add("_RowLocked", typeof(bool), "ID = 'T3'");
            Assert.Null(Type("T3", "Name", "Tests"));
            Assert.True(lGrid.IsDefaultState);
        }

        [Fact]
        public void F2OpensACellsEditorOnItsValueNotOnItsRoundedText()
        {
            GridGanttControl lControl = OpenWindow(out MainDataSet lData);
            GridView lGrid = lControl.GetPDSGridControl(0).GridView;
            DataGridView lTable = Descendants(lControl.GetPDSGridControl(0).GridControl).OfType<DataGridView>().Single();
            Proteus.Util.PDSGridUtil.SetDefaultNumericSummaryAndNumberformat(lGrid); // Progress shows as "{0:n0}"
            Row(lData, "Tasks", "T2")["Progress"] = 7.5;
            // A click on the cell (as the window gets it: the form holds no focus, as after a menu), then F2.
            TextBox F2(string pID, string pField)
            {
                System.Drawing.Rectangle lCell = lTable.GetCellDisplayRectangle(lGrid.VisibleColumns.IndexOf(lGrid.VisibleColumns[pField]), lGrid.GetVisibleIndex(Handle(lGrid, pID)), true);
                foreach (int lMsg in new[] { 0x201, 0x202 }) Call(lTable, "WndProc", Message.Create(lTable.Handle, lMsg, (IntPtr)(0x202 - lMsg), (IntPtr)((lCell.Y + 5 << 16) | lCell.X + 5)));
                Assert.True(lTable.Focused); // so F2 reaches the table
                Call(lTable, "OnKeyDown", new KeyEventArgs(Keys.F2));
                return lTable.Controls.OfType<TextBox>().Single();
            }
            // T2's 7.5 (shown "8") opens as 7.5 and takes 7.75; T1's Finish opens as its whole date, and Enter on it posts nothing.
            TextBox lEditor = F2("T2", "Progress");
            Assert.Equal("7.5", lEditor.Text);
            lEditor.Text = "7.75";
            Call(lEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(7.75, Row(lData, "Tasks", "T2")["Progress"]);
            lEditor = F2("T1", "Finish");
            Assert.Equal(D.AddDays(9), DateTime.Parse(lEditor.Text));
            Call(lEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(DataRowState.Unchanged, Row(lData, "Tasks", "T1").RowState);
        }

        [Fact]
        public void TheTasksGridShowsNoRelationColumnsAndAHeaderClickSortsItsRowsAndGanttBarsByName()
        {
            GridGanttControl lControl = OpenWindow(out _);
            DataGridView lTable = Descendants(lControl.GetPDSGridControl(0).GridControl).OfType<DataGridView>().Single();
            List<string> lHeaders = lTable.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            Assert.DoesNotContain("Items", lHeaders);
            Assert.DoesNotContain("Links", lHeaders);

            // A click on the Name header sorts the rows by name, and the Gantt bars follow them once the tool's
            // layout timer has run; a second click turns the order round.
            int lName = lHeaders.IndexOf("Name");
            List<string> Names() => Enumerable.Range(0, lTable.RowCount).Select(i => Convert.ToString(lTable.Rows[i].Cells[lName].Value)).Where(n => !n.StartsWith("Orphans")).ToList();
            List<object> Bars() { Pump(); return ((Proteus.Data.GanttDataTable)Chart(lControl).Series.Cast<Series>().First(s => s.Name == "Planned").DataSource).Rows.Cast<Proteus.Data.GanttDataRow>().Select(r => r.RowID).Where(i => i.ToString().StartsWith("T")).ToList(); }
            Call(lTable, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(lName, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            Assert.Equal(new[] { "Build", "Design", "Test" }, Names());
            Assert.Equal(new object[] { "T2", "T1", "T3" }, Bars());
            Call(lTable, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(lName, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            Assert.Equal(new[] { "Test", "Design", "Build" }, Names());
            Assert.Equal(new object[] { "T3", "T1", "T2" }, Bars());
        }

        [Fact]
        public void TheGanttsTimeScaleFillsTheRoomAboveTheGridsFirstShownRow()
        {
            GridGanttControl lControl = OpenWindow(out _);
            GanttChartControl lChart = Chart(lControl);
            DataGridView lTable = Descendants(lControl.GetPDSGridControl(0).GridControl).OfType<DataGridView>().Single();
            // The first row's top the Gantt measured from the grid is where the grid shows it, below the group panel
            // and the 25 px column header; its time units' bands share that room, each tall enough for their 10 pt text.
            int lTop = Field<int>(lChart, "gGridRowInfoTop");
            Assert.Equal(lTable.Top + lTable.GetRowDisplayRectangle(0, false).Top, lTop);
            Assert.True((lTop - 6) / lChart.TimeUnits.Count >= new System.Drawing.Font("Arial", 10f).Height);
        }

    }
}
