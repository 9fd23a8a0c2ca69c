/*
 * Runs each analysis tool on one shared fixture and checks the figures it shows against that
 * fixture's costs. LoadWorkspace creates a new repository with Tasks, Items and Links tables as
 * XML sources, plus a workspace with Week and Day units and the Tasks and Items data sets. It lets
 * a test adjust the workspace through a callback, then loads it into a MainDataSet. Each test
 * creates a tool, registers it with Own so Dispose frees it, and starts it with Init. It drives
 * the tool through toolbar values, editor events or non-public handlers called through Call. The
 * expected numbers follow from the costs: Design 100 over 8 working days, Test 50 over 2, Build
 * 200 over 10, 350 in all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using Proteus.Data;
using Proteus.Tools;
using Xunit;
using static Proteus.Tests.TestSupport;

namespace Proteus.Tests
{
    /// <summary>
    /// The analysis tools (histogram, split-bar histogram, pivot, completion matrix, spreadsheet, data layout,
    /// alerts), each created directly and started through its own Init on a MainDataSet loaded from a test
    /// workspace: Tasks (Cost spread from start to finish) and their Items, from XML files.
    /// </summary>
    public class AnalysisToolsTests : RepositoryTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so MainWindow runs again before
        /// every test body.
        /// </summary>
        public AnalysisToolsTests()
        {
            MainWindow();
        }

        /// <summary>
        /// Every tool passed to Own, in creation order; Dispose walks this list once the test is
        /// over.
        /// </summary>
        readonly List<Control> gControls = new List<Control>();

        /// <summary>The tool under test, disposed with the test.</summary>
        T Own<T>(T pControl) where T : Control { gControls.Add(pControl); return pControl; }

        /// <summary>
        /// xUnit calls Dispose after each test; the tools are disposed first, and the base class's
        /// cleanup runs only after all of them.
        /// </summary>
        public override void Dispose()
        {
            foreach (Control lControl in gControls) lControl.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// T1 Design (cost 100, Late) runs Mon 1 to Wed 10 January 2024, T2 Build (cost 200, Open) Mon 15 to Sun 28,
        /// T3 Test (cost 50, Late) Thu 11 to Fri 12; T1 has two items. Links T1->T3->T2 are there for a data set that asks for them.
        /// </summary>
        MainDataSet LoadWorkspace(Action<Workspace> pConfigure = null)
        {
            NewRepository();

            // D is Monday 1 January 2024, and every date below is an offset from it, e.g.
            // D.AddDays(9) is Wednesday 10 January and D.AddDays(27) is Sunday 28 January.
            DataTable lTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double), "Status", typeof(string), "Cost", typeof(double));
            // Design covers 8 working days (1-5 and 8-10 January), so its 100 spreads as 12.5 a
            // day. Test's 50 over 11-12 January gives 25 a day, and Build's 200 over the 10
            // working days of 15-26 January gives 20 a day.
            lTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 50.0, "Late", 100.0);
            lTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(27), 0.0, "Open", 200.0);
            lTasks.Rows.Add("T3", "Test", D.AddDays(10), D.AddDays(11), 0.0, "Late", 50.0);
            // Both items point to T1 through TaskID, so in the Items data set Design's row has two
            // children.
            DataTable lItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            lItems.Rows.Add("I1", "T1", "Sketch", D, D.AddDays(2));
            lItems.Rows.Add("I2", "T1", "Review", D.AddDays(3), D.AddDays(4));
            // Each link row is owned by the task in TaskID and records one step of the chain in
            // Pred and Succ: L1 runs from Design to Test, and L2 from Test to Build.
            DataTable lLinks = NewTable("Links", "LinkID", typeof(string), "TaskID", typeof(string), "Pred", typeof(string), "Succ", typeof(string));
            lLinks.Rows.Add("L1", "T1", "T1", "T3");
            lLinks.Rows.Add("L2", "T3", "T3", "T2");
            AddXmlSource(lTasks);
            AddXmlSource(lItems);
            AddXmlSource(lLinks);

            NewWorkspace();
            // Week, with its flag set, is the unit the tests treat as the default; Day, with its
            // flag cleared, is used only where a test picks it from the toolbar.
            gWorkspace.TimeUnits.Add(new TimeUnit("Week", "[Week]", DateTimeMeasureUnit.Week, true));
            gWorkspace.TimeUnits.Add(new TimeUnit("Day", "yyyy-MM-dd", DateTimeMeasureUnit.Day, false));
            // AutoScaleLeft and AutoScaleRight of 10 set the histogram's zoom: it runs from where
            // the accumulated cost first reaches 10 % of the total to where it reaches 90 %, i.e.
            // 35 and 315 of 350.
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue", AutoScaleLeft = "10", AutoScaleRight = "10" });
            // Cost is the only periodized field of data set 0. StartToFinish spreads each task's
            // value over the working days from its start to its finish.
            gWorkspace.DataSets.Find(0).PFPs.Add(new PFP { FieldName = "Cost", Caption = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish });
            // ParentIndex 0 and ColumnParentID TaskID tie each Items row to the Tasks row whose ID
            // it holds.
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Red" });
            // The callback runs after the default data sets are set up but before Load. Whatever
            // it adds (time units, data sets, reports, layouts, alerts) is therefore part of the
            // loaded data.
            if (pConfigure != null) pConfigure(gWorkspace);
            return Load(gWorkspace);
        }

        /// <summary>The histogram's series by type: periodic bars span Values[0]..Values[1], accumulated points hold Values[0].</summary>
        static Dictionary<SeriesTypeEnum, SeriesPoint[]> SeriesByType(PeriodizationEngineChartControl pChart)
        {
            // Only series tagged with a string are kept, and each tag is looked up in
            // SeriesDataList for its SeriesType. ToDictionary throws on a repeated type, so two
            // periodic series fail here, before any assertion.
            return pChart.Series.Cast<Series>().Where(s => s.Tag is string).ToDictionary(s => pChart.SeriesDataList.Find((string)s.Tag).SeriesType, s => s.Points.Cast<SeriesPoint>().ToArray());
        }

        [Fact]
        public void HistogramShowsPeriodicAndAccumulatedCostPerTimeUnitWithRefreshAndRangeChanges()
        {
            MainDataSet lData = LoadWorkspace();
            HistogramControl lHistogram = Own(new HistogramControl());
            // Init receives the workspace, the user name, the data set's active filters and its
            // calendars. DoRefreshClick then builds the chart and the grid, as the refresh button
            // would.
            lHistogram.Init(true, lData, gWorkspace, "user", lData.ActiveFilterStrings, lData.Calendars, false);
            lHistogram.DoRefreshClick();

            // The workspace's default unit is the week; the Tasks data set auto-zooms to 10-90 % of its cost.
            HistogramChartControl lChart = lHistogram.HistogramChartControl;
            var lSeries = SeriesByType(lChart);
            // Exactly one periodic and one accumulated series, since SeriesByType keys the series
            // by their type.
            Assert.Equal(2, lSeries.Count);
            // Weekly bars from the daily rates: week of 1 January, 5 × 12.5 = 62.5; week of 8
            // January, 3 × 12.5 + 50 = 87.5; each of Build's two weeks, 5 × 20 = 100.
            Assert.Equal(new[] { 62.5, 87.5, 100, 100 }, lSeries[SeriesTypeEnum.Periodic].Select(p => p.Values[1] - p.Values[0]));
            // The running total of those bars: 62.5, 150, 250 and 350. Take(4) compares only the
            // first four points.
            Assert.Equal(new[] { 62.5, 150, 250, 350 }, lSeries[SeriesTypeEnum.Accumulated].Take(4).Select(p => p.Values[0]));
            // The 90 % mark, 315, is first passed in the week of 22 January (250 to 350), so the
            // zoom ends on that week's Sunday, 28 January.
            Assert.Equal(new DateTime(2024, 1, 28), lChart.CurrMaxDate);

            // Day resolution from the toolbar, then the refresh button: 12.5 a working day for Design, 25 for Test, 20 for Build.
            lHistogram.TimeResolutionBarEditItem.EditValue = lHistogram.TimeResolutionRepositoryItemComboBox.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Value).OfType<BaseTimeUnit>().First(u => u.Caption == "Day");
            lHistogram.DoRefreshClick();
            // Daily bar heights keyed by date; reading a date that has no point throws
            // KeyNotFoundException.
            Dictionary<DateTime, double> lDays = SeriesByType(lChart)[SeriesTypeEnum.Periodic].ToDictionary(p => p.DateTimeArgument, p => p.Values[1] - p.Values[0]);
            Assert.Equal(12.5, lDays[D.AddDays(2)]);
            // Sunday 7 January lies between Design's two working weeks and gets nothing.
            Assert.Equal(0, lDays[D.AddDays(6)]);
            Assert.Equal(25, lDays[D.AddDays(10)]);
            Assert.Equal(20, lDays[D.AddDays(15)]);
            // At day resolution 35 is first reached on 3 January (3 × 12.5 = 37.5). 315 is first
            // reached on 25 January (150 + 9 × 20 = 330), since 24 January only reaches 310.
            Assert.Equal(new DateTime(2024, 1, 3), lChart.CurrMinDate);
            Assert.Equal(new DateTime(2024, 1, 25), lChart.CurrMaxDate);
            // The column count for the zoomed range of 3-25 January, kept to compare with the
            // widened grid below.
            int lColumns = lHistogram.GridView.Columns.Count;

            // The whole project range from the toolbar widens the chart and the grid to the data span.
            lHistogram.RefreshTypeBarEditItem.EditValue = BRAVEBEX.Proteus.Configuration.Layout.HistogramRefreshType.EntireProject;
            lHistogram.DoRefreshClick();
            // With EntireProject the chart ends at the table list's Day_Last, instead of at the 90
            // % mark.
            Assert.Equal(lData.PDSTableList.Day_Last, lChart.CurrMaxDate);
            Assert.True(lChart.CurrMinDate <= D);
            // More than 30 extra columns shows that the grid, and not only the chart, grew past
            // the zoomed 23 days.
            Assert.True(lHistogram.GridView.Columns.Count > lColumns + 30);
            // Over the whole range the last accumulated point holds the full 350.
            Assert.Equal(350, SeriesByType(lChart)[SeriesTypeEnum.Accumulated].Last().Values[0]);
        }

        [Fact]
        public void MonthHistogramShowsJanuarysBarAtItsLabel()
        {
            // Adds a Month unit labelled MM_yy, so January 2024 reads 01_24.
            MainDataSet lData = LoadWorkspace(w => w.TimeUnits.Add(new TimeUnit("Month", "MM_yy", DateTimeMeasureUnit.Month, false)));
            HistogramControl lHistogram = Own(new HistogramControl());
            lHistogram.Init(true, lData, gWorkspace, "user", lData.ActiveFilterStrings, lData.Calendars, false);
            lHistogram.TimeResolutionBarEditItem.EditValue = lHistogram.TimeResolutionRepositoryItemComboBox.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Value).OfType<BaseTimeUnit>().First(u => u.Caption == "Month");
            lHistogram.DoRefreshClick();

            // January's bar (put on the 1st) stands where the axis reads 01_24 (labelled on the 31st).
            HistogramChartControl lChart = lHistogram.HistogramChartControl;
            XYDiagram lDiagram = (XYDiagram)lChart.Diagram;
            // Single fails unless exactly one custom label is named 01_24.
            CustomAxisLabel lLabel = lDiagram.AxisX.CustomLabels.Cast<CustomAxisLabel>().Single(l => l.Name == "01_24");
            // DiagramToPoint maps both values to screen points, and equal X coordinates mean the
            // bar for 1 January stands at the label.
            Assert.Equal(lDiagram.DiagramToPoint(D, 0).Point.X, lDiagram.DiagramToPoint(lLabel.AxisValue, 0).Point.X);
            // Every task starts and finishes between 1 and 28 January, so the January bar holds
            // all 350.
            Assert.Contains(SeriesByType(lChart)[SeriesTypeEnum.Periodic], p => p.DateTimeArgument == D && p.Values[1] - p.Values[0] == 350);
        }

        [Fact]
        public void HistogramValuesPanelShowsTheCostOfTheSelectedWeekInTheChosenUnitAndValueType()
        {
            // TimeNowDate is given as an expression string for Wednesday 17 January, which falls
            // in the week of 15 January.
            MainDataSet lData = LoadWorkspace(w => w.TimeNowDate = "DateTime.Parse(\"2024-01-17\")");
            gWorkspace.SetInitialTimeValueUnitsAndAccessEnums();
            HistogramControl lHistogram = Own(new HistogramControl());
            lHistogram.Init(true, lData, gWorkspace, "user", lData.ActiveFilterStrings, lData.Calendars, false);
            // Reads the Cost entry of the values panel at each call, so it reflects the latest
            // refresh. Single throws unless there is exactly one Cost entry.
            Func<string> lCost = () => lHistogram.HistogramChartControl.PDSValueList.Single(v => v.Name == "Cost").Value;

            // The values of the week of "time now" (15-21 January) in Men, from the toolbar, then the refresh button:
            // the 250 hours cumulated by then over the week's 40 working hours.
            lHistogram.UnitBarEditItem.EditValue = gWorkspace.ValueUnits.Single(u => u.Caption == "Men");
            Call(lHistogram.RefreshBarButtonItem, "OnClick", new object[] { null });
            // 250 / 40 = 6.25, which shows as 6.
            Assert.Equal("6", lCost());

            // Periodic ticked, in Hours: the week's own 100 hours, also after the next refresh.
            lHistogram.PeriodicCheckEdit.Checked = true;
            lHistogram.UnitBarEditItem.EditValue = gWorkspace.ValueUnits.Single(u => u.Caption == "Hours");
            Call(lHistogram.RefreshBarButtonItem, "OnClick", new object[] { null });
            // Build's five working days at 20 each make 100; Design and Test are over before that
            // week.
            Assert.Equal("100", lCost());
        }

        [Fact]
        public void SplitBarHistogramSplitsTheCostByAField()
        {
            MainDataSet lData = LoadWorkspace(w => w.TimeUnits.Add(new TimeUnit("Month", "yy-MM", DateTimeMeasureUnit.Month, false)));
            SplitBarHistogramControl lHistogram = Own(new SplitBarHistogramControl());
            lHistogram.Init(true, lData, gWorkspace, "user", 8, lData.ActiveFilterStrings, lData.Calendars, false);
            // The toolbar: the Tasks level (which picks its first periodized field, Cost) and Status as split field.
            lHistogram.LevelBarEditItem.EditValue = Table(lData, "Tasks");
            Assert.Equal("Cost", ((PFP)lHistogram.SpreadFieldBarEditItem.EditValue).FieldName);
            // Status is a Tasks column, and each distinct value of it gets its own stacked series.
            lHistogram.SplitFieldBarEditItem.EditValue = "Status";
            lHistogram.DoRefreshClick();

            SplitHistogramChartControl lChart = lHistogram.SplitHistogramChartControl;
            // Each series is keyed by its name, the Status value, and totalled over its points'
            // Values[0].
            Dictionary<string, double> lTotals = lChart.Series.Cast<Series>().ToDictionary(s => s.Name, s => s.Points.Cast<SeriesPoint>().Sum(p => p.Values[0]));
            // One stacked series per Status value (besides the blank group): Design and Test are late, Build is open.
            Assert.Equal(150, lTotals["Late"], 6);
            Assert.Equal(200, lTotals["Open"], 6);
            // The blank group adds nothing, so all the series together still come to 350.
            Assert.Equal(350, lTotals.Values.Sum(), 6);
            // The grid shows one row per chart series.
            Assert.Equal(lChart.Series.Count, lHistogram.GridView.RowCount);

            // By month all of it stacks in January: the value axis reaches the stack's top (150 late + 200 open).
            lHistogram.TimeResolutionBarEditItem.EditValue = lHistogram.TimeResolutionRepositoryItemComboBox.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Value).OfType<BaseTimeUnit>().First(u => u.Caption == "Month");
            lHistogram.DoRefreshClick();
            // VisualRange.MaxValue is an object, so it is cast to double; the single January stack
            // of 350 sets the axis top.
            Assert.Equal(350, (double)lHistogram.SplitHistogramChartControl.XYDiagram.AxisY.VisualRange.MaxValue, 6);
        }

        /// <summary>
        /// First throws if no field has that name. The names asserted below are Pivot_ plus the
        /// column name, and Pivot_&lt;column&gt;_&lt;part&gt; for the parts of a date.
        /// </summary>
        static PivotGridField Field(PivotChartControl pPivot, string pName) { return pPivot.PivotGridControl.Fields.First(f => f.Name == pName); }

        [Fact]
        public void PivotAggregatesATableByItsFieldsAndDrillsDownToTheRows()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks");
            PivotChartControl lPivot = Own(new PivotChartControl { Workspace = gWorkspace });
            // DataSource and PDSTable are both set before SetFieldList, and the fields it builds
            // carry the Tasks column names.
            lPivot.Init(lData.PDSTableList, lData.ActiveFilterStrings, null);
            lPivot.PivotGridControl.DataSource = lTasks.DefaultView;
            lPivot.PivotGridControl.PDSTable = lTasks;
            lPivot.SetFieldList(true);

            // A date field comes with its year, quarter, month and week (hidden until placed).
            Assert.Equal(new[] { "Pivot_Start_Year", "Pivot_Start_Quarter", "Pivot_Start_Month", "Pivot_Start_Week", "Pivot_Start" }, lPivot.PivotGridControl.Fields.Where(f => f.FieldName == "Start").Select(f => f.Name));

            // Status down, the month of Start across, the sum of Cost in the cells.
            Field(lPivot, "Pivot_Status").Area = PivotArea.RowArea;
            Field(lPivot, "Pivot_Status").Visible = true;
            Field(lPivot, "Pivot_Start_Month").Area = PivotArea.ColumnArea;
            Field(lPivot, "Pivot_Start_Month").Visible = true;
            Field(lPivot, "Pivot_Cost").Area = PivotArea.DataArea;
            Field(lPivot, "Pivot_Cost").Visible = true;
            // Late sums Design 100 and Test 50. Every task starts in January, so the month of
            // Start is 1 for all three.
            Assert.Equal(150.0, lPivot.GetCellValue("", "Late", "Cost", null));
            Assert.Equal(200.0, lPivot.GetCellValue(1, "Open", "Cost", null));
            // The grand total cell is addressed by the caption Grand Total for both its column and
            // its row.
            Assert.Equal(350.0, lPivot.GetCellValue("Grand Total", "Grand Total", "Cost", null));
            // Row 0 holds the blank Status of the orphan placeholder row, row 1 the late tasks.
            Assert.Equal("Status='Late' and Start=1", lPivot.GetPivotCellFilter(0, 1, "", ""));

            // A double click on the Late cell lists its two tasks.
            string lCaption = null;
            int lRows = -1;
            // The pivot's cells are drawn by a DataGridView inside the pivot control; the first
            // one found receives the double click.
            DataGridView lCells = lPivot.PivotGridControl.Controls.OfType<DataGridView>().First();
            // The lambda handles the details form the double click opens. It keeps the form's
            // caption and the row count of its cGridControl's main view, then closes the form.
            using (new Answerer<BRAVEBEX.Proteus.Util.QSGridViewerForm>(f => { lCaption = f.Text; lRows = ((DevExpress.XtraGrid.Views.Grid.GridView)f.Controls.Find("cGridControl", true).OfType<DevExpress.XtraGrid.GridControl>().First().MainView).RowCount; f.Close(); }))
                Call(lCells, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 1));
            // The two items are Design and Test.
            Assert.Equal("Details for Status='Late' and Month(Start)=1 (2 items)", lCaption);
            Assert.Equal(2, lRows);

            // The chart type is one of the chart's view types and is kept with the control settings.
            DevExpress.XtraEditors.ComboBoxEdit lChartType = lPivot.Controls.Find("comboChartType", true).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single();
            // The combo's items are ViewType values, so SelectedItem compares directly with
            // ViewType.Bar.
            Assert.Equal(ViewType.Bar, lChartType.SelectedItem);
            lChartType.SelectedItem = ViewType.Line;
            string lSettings = lPivot.GetSerializedControlValues();
            // Setting Bar before the restore means only a working restore can bring Line back.
            lChartType.SelectedItem = ViewType.Bar;
            Assert.True(lPivot.SetControlValuesFromSerializedString(lSettings));
            Assert.Equal(ViewType.Line, lChartType.SelectedItem);
            // The restore also switches the chart's series template view, not only the combo.
            Assert.IsType<LineSeriesView>(lPivot.ChartControl.SeriesTemplate.View);
        }

        [Fact]
        public void AValueTypedIntoAPivotCellOfZeroGoesToTheRowsBehindIt()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks");
            // Test's cost is set to 0 after loading and before the pivot is built, so Test's cell
            // sums to 0.
            Row(lData, "Tasks", "T3")["Cost"] = 0.0;
            PivotChartControl lPivot = Own(new PivotChartControl { Workspace = gWorkspace });
            lPivot.Init(lData.PDSTableList, lData.ActiveFilterStrings, null);
            lPivot.PivotGridControl.DataSource = lTasks.DefaultView;
            lPivot.PivotGridControl.PDSTable = lTasks;
            lPivot.SetFieldList(false);
            Field(lPivot, "Pivot_Name").Area = PivotArea.RowArea;
            Field(lPivot, "Pivot_Name").Visible = true;
            Field(lPivot, "Pivot_Cost").Area = PivotArea.DataArea;
            Field(lPivot, "Pivot_Cost").Visible = true;

            // 40 typed into Test's cell, which sums to 0.
            int lRow = Enumerable.Range(0, lPivot.PivotGridControl.Cells.RowCount).First(r => "Test".Equals(lPivot.PivotGridControl.Cells.GetCellInfo(0, r).GetFieldValue(Field(lPivot, "Pivot_Name"))));
            var lEditor = new DevExpress.XtraEditors.TextEdit { EditValue = 40.0 };
            // Calls the editor handler directly, with the pivot as sender, column 0, the found row
            // and an editor holding 40, as a finished cell edit would.
            Call(lPivot, "pivotGridControl_EditorValueChanged", lPivot.PivotGridControl, new DevExpress.XtraPivotGrid.EditValueChangedEventArgs(lPivot.PivotGridControl, 0, lRow, lEditor));
            // T3 is the only row behind Test's cell, so all 40 lands on it.
            Assert.Equal(40.0, Row(lData, "Tasks", "T3")["Cost"]);
        }

        [Fact]
        public void CompletionMatrixBuildsFromItsReportDefinition()
        {
            MainDataSet lData = LoadWorkspace(w => w.DataSets.Find(0).CompletionReports.Add(new CompletionReport
            {
                Title = "Finish", Description = "Tasks by finish week", DateField = "Finish", CellTextFormatString = "{Name}", ToolTipFormatString = "{ID}",
                FormattingGroupList = { new CompletionReportFormattingGroup { Caption = "Late", CompareField = "Status", Operator = "=", Value = "Late", BackColor = "Red" } }
            }));
            CompletionControl lMatrix = Own(new CompletionControl());
            // The range runs from 1 January to 4 February 2024 (D + 34), which covers five ISO
            // weeks: 1-7, 8-14, 15-21 and 22-28 January, and 29 January to 4 February.
            lMatrix.Init(gWorkspace, lData.PDSTableList, D, D.AddDays(34), false);
            lMatrix.RefreshReport();

            // One column per week of the range (ISO "yy-ww"), each task in the week it finishes, and a count of the late ones below.
            CompletionTable lTable = lMatrix.gCompletionTable;
            Assert.Equal(new[] { "-", "24-01", "24-02", "24-03", "24-04", "24-05" }, lTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Design finishes on 10 January (24-02) and Build on 28 January (24-04). The "-"
            // column holds a row's caption and is blank for task rows.
            Assert.Equal(new[] { "", "", "Design", "", "Build", "" }, lTable.Rows[0].ItemArray.Select(Convert.ToString));
            // Test also finishes in 24-02 (12 January). Design already fills that week's first
            // row, so Test takes the next row.
            Assert.Equal("Test", lTable.Rows[1]["24-02"]);
            // The last row counts, per week, the tasks that match the Late group: Design and Test,
            // both in 24-02.
            Assert.Equal(new[] { "Late", "", "2", "", "", "" }, lTable.Rows[lTable.Rows.Count - 1].ItemArray.Select(Convert.ToString));
            CompletionDataRow lFirst = (CompletionDataRow)lTable.Rows[0];
            // Index 2 is the 24-02 column. Design matches Status = Late, so its cell gets the
            // group's Red, compared by ARGB value.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), lFirst.CompletionCellDataList[2].AppearanceObject.BackColor.ToArgb());
            // The tooltip format {ID} resolves to the row's ID.
            Assert.Equal("T1", lFirst.CompletionCellDataList[2].Tooltip);
            DevExpress.XtraGrid.Views.Grid.GridView lView = (DevExpress.XtraGrid.Views.Grid.GridView)lMatrix.GridControl.MainView;
            Assert.Equal(lTable.Rows.Count, lView.RowCount);
            // Blank weeks are trimmed at both ends (the default); the blank week between two finishes stays.
            Assert.Equal(new[] { "-", "24-02", "24-03", "24-04" }, lView.Columns.Where(c => c.Visible).Select(c => c.FieldName));

            // A colour expression colours each cell from its own row: the cost as an ARGB value.
            CompletionReportFormattingGroup lGroup = gWorkspace.DataSets.Find(0).CompletionReports[0].FormattingGroupList[0];
            // With no operator and a BackColorExpression, the group colours every cell from the
            // expression. {Field} takes the CompareField's value, here Cost.
            lGroup.Operator = ""; lGroup.CompareField = "Cost"; lGroup.BackColorExpression = "{Field}";
            lMatrix.RefreshReport();
            Func<CompletionTable, int[]> lBacks = t =>
            {
                // Cells are keyed by their text, and null entries, the empty places in a row, are
                // skipped. ToDictionary would throw on two cells with the same text.
                var lCells = t.Rows.Cast<CompletionDataRow>().SelectMany(r => r.CompletionCellDataList).Where(c => c != null).ToDictionary(c => c.CellText, c => c.AppearanceObject.BackColor.ToArgb());
                return new[] { lCells["Design"], lCells["Build"], lCells["Test"] };
            };
            // Design 100, Build 200 and Test 50: each cell's ARGB integer equals its task's cost.
            Assert.Equal(new[] { 100, 200, 50 }, lBacks(lMatrix.gCompletionTable));
            // So does the spreadsheet's completion matrix.
            QSSpreadsheetControl lSheet = Own(new QSSpreadsheetControl());
            lSheet.Init("Matrix", ControlAttributes(), lData.PDSTableList);
            typeof(QSSpreadsheetControl).GetProperty("Workspace").SetValue(lSheet, gWorkspace); // as a data layout sets it
            // The same report and the same 1 January to 4 February range as the matrix above; the
            // call must return true.
            Assert.True(lSheet.GenerateCompletionMatrix(Table(lData, "Tasks"), gWorkspace.DataSets.Find(0).CompletionReports[0], D, D.AddDays(34), "[Week]", "", false, false, "", false, false, "", "", "Bold§black§silver§§10§Arial", "Bold§black§orange§§10§Arial", "B2"));
            // The spreadsheet keeps its CompletionTable in the worksheet's Tag, so the same colour
            // check applies to it.
            Assert.Equal(new[] { 100, 200, 50 }, lBacks((CompletionTable)lSheet.Worksheet.Tag));
        }

        /// <summary>A spreadsheet control's attributes, as the data layout's editor writes them: Controls/Control[@Name, @Value].</summary>
        static System.Xml.XmlDocument ControlAttributes(params string[] pNamesAndValues)
        {
            System.Xml.XmlDocument lDoc = new System.Xml.XmlDocument();
            lDoc.LoadXml("<Controls/>");
            // Arguments come in name/value pairs. An odd count throws IndexOutOfRangeException
            // when the last name's value is read, and no arguments leave just <Controls/>.
            for (int i = 0; i < pNamesAndValues.Length; i += 2)
            {
                System.Xml.XmlElement lControl = lDoc.CreateElement("Control");
                lControl.SetAttribute("Name", pNamesAndValues[i]);
                lControl.SetAttribute("Value", pNamesAndValues[i + 1]);
                lDoc.DocumentElement.AppendChild(lControl);
            }
            return lDoc;
        }

        [Fact]
        public void SpreadsheetLoadsSqlDataSavesAndOpensXlsxAndUploadsChangedCells()
        {
            MainDataSet lData = LoadWorkspace();
            // The connection starts with no fixture tables, and Budget is created and filled
            // through it directly.
            OdbcDataConnection lConnection = AddSqlSources(new DataTable[0]);
            lConnection.Execute("CREATE TABLE Budget (ID varchar(10), Name varchar(50), Cost double)");
            lConnection.Execute("INSERT INTO Budget VALUES ('T1', 'Design', 100)");
            lConnection.Execute("INSERT INTO Budget VALUES ('T2', 'Build', 200)");
            string lFile = Path.Combine(gFolder, "budget.xlsx");

            // SQL into a new sheet: the typed header row (cost red for numbers) at A1, captions at A2, rows from A3.
            QSSpreadsheetControl lSheet = Own(new QSSpreadsheetControl());
            // cFileSaveExpression is an expression, so the path is wrapped in double quotes to
            // make it a string literal.
            lSheet.Init("Budget", ControlAttributes("cFileSaveExpression", "\"" + lFile + "\""), lData.PDSTableList);
            // The single query goes into a new sheet named Budget at A1; Showheader;Clear are the
            // options, passed as one semicolon-separated string.
            Assert.Equal(0, lSheet.CreateAndPopulateSheetsFromSQLArray(lConnection, "A1", new[] { "SELECT ID, Name, Cost FROM Budget ORDER BY ID" }, new[] { "Budget" }, false, "Showheader;Clear"));
            Assert.Equal("Budget", lSheet.Worksheet.Name);
            Assert.Equal("Cost", lSheet.Worksheet["C1"].Value.TextValue);
            // Cells[0, 2] is C1 (zero-based row, then column); the type read from this header cell
            // is double for Cost.
            Assert.Equal(typeof(double), QSSpreadsheetControl.GetColumnType(lSheet.Worksheet.Cells[0, 2]));
            // Data rows start at row 3 in ID order, so T2 is on row 4.
            Assert.Equal("T2", lSheet.Worksheet["A4"].Value.TextValue);
            Assert.Equal(200, lSheet.Worksheet["C4"].Value.NumericValue);

            // Save to the configured file, then a second control opens it on Init.
            Call(lSheet, "Save_Click", null, EventArgs.Empty);
            Assert.True(File.Exists(lFile));
            QSSpreadsheetControl lOpened = Own(new QSSpreadsheetControl());
            lOpened.Init("Budget", ControlAttributes("cFileLoadExpression", "\"" + lFile + "\""), lData.PDSTableList);
            // The opened workbook keeps a Sheet1 ahead of Budget.
            Assert.Equal(new[] { "Sheet1", "Budget" }, lOpened.Workbook.Worksheets.Select(w => w.Name));
            // Budget has to be made active before Worksheet reads from it.
            Assert.True(lOpened.SetActiveWorksheetFromTitle("Budget"));
            Assert.Equal("Build", lOpened.Worksheet["B4"].Value.TextValue);

            // A changed cost goes back to the database, one UPDATE per sheet row ([Field] marks a column of the sheet).
            lOpened.SetCellValue("C4", 250.0, null);
            // A2 is the captions row, so data rows 3 and 4 each give one statement, with [Cost]
            // and [ID] filled from that row.
            List<string> lSql = lOpened.ExecuteUploadCommands(lConnection, "A2", "UPDATE Budget SET Cost = [Cost] WHERE ID = '[ID]'", "", "", false);
            Assert.Equal(2, lSql.Count);
            DataTable lStored = lConnection.GetDataTable("SELECT ID, Cost FROM Budget ORDER BY ID");
            // T1 keeps 100, because its UPDATE writes back the unchanged value.
            Assert.Equal(new[] { 100.0, 250.0 }, lStored.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Cost"])));

            // A hyperlink value flagged true links inside the workbook; one without the flag is external.
            lOpened.SetCellValue("E4", "<hyperlink>:Budget!A1|Top|true", null);
            lOpened.SetCellValue("E5", "<hyperlink>:http://example.com|Site", null);
            // The hyperlinks are listed in the order they were set: E4, then E5.
            Assert.Equal(new[] { false, true }, lOpened.Worksheet.Hyperlinks.Select(h => h.IsExternal));
        }

        [Fact]
        public void ATableWrittenBelowAdjacentMergedHeaderCellsPutsEachColumnBelowItsOwnHeader()
        {
            MainDataSet lData = LoadWorkspace();
            QSSpreadsheetControl lSheet = Own(new QSSpreadsheetControl());
            lSheet.Init("Budget", ControlAttributes(), lData.PDSTableList);
            lSheet.Worksheet.Range["A1:B1"].Merge();
            lSheet.Worksheet.Range["C1:D1"].Merge();
            // Name goes below the caption merged over A1:B1, Cost below the one merged over C1:D1.
            DataTable lTable = new DataTable();
            lTable.Columns.Add("Name", typeof(string));
            lTable.Columns.Add("Cost", typeof(double));
            lTable.Rows.Add("Design", 100.0);
            // With the header at A1, the Cost caption skips B1, which lies inside the first merge,
            // and lands at C1; its value goes to C2.
            lSheet.SetCellValuesFromDataTable(lTable, "A1", true, "", "", "", false);
            Assert.Equal("Cost", lSheet.Worksheet["C1"].Value.TextValue);
            Assert.Equal(100, lSheet.Worksheet["C2"].Value.NumericValue);
        }

        [Fact]
        public void DataLayoutShowsItsControlsBoundToTheCurrentRowAndFollowsTheGridsRow()
        {
            // Three mappings on Tasks: a text editor for Name, a spin editor for Cost, and a grid
            // of the whole table, which has an empty FieldName.
            ProteusDataLayout lDefinition = new ProteusDataLayout
            {
                EntityID = "TaskSheet", Caption = "Task sheet", DataSetNames = "Tasks",
                EditorControlMappingList =
                {
                    new EditorControlMapping { DataSetName = "Tasks", FieldName = "Name", ControlType = "TEXTEDIT" },
                    new EditorControlMapping { DataSetName = "Tasks", FieldName = "Cost", ControlType = "SPINEDIT" },
                    new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "GRID" }
                }
            };
            MainDataSet lData = LoadWorkspace(w => w.ProteusDataLayouts.Add(lDefinition));
            List<PDSTable> lTables = new List<PDSTable> { Table(lData, "Tasks") };
            string lLayoutFile = Path.Combine(gFolder, "Plan_TaskSheet.xml");

            // Without a saved layout the table's group waits among the hidden items; placed on the form it is saved.
            ProteusDataLayoutControl lFirst = Own(new ProteusDataLayoutControl());
            // Init receives the tables, workspace, data, definition, filters, layout file path, an
            // image list and the entity ID.
            lFirst.Init(lTables, gWorkspace, lData, lDefinition, lData.ActiveFilterStrings, lLayoutFile, new ImageList(), "TaskSheet", "");
            // Before any layout is saved, the table's group is among the hidden items; First
            // throws if it is missing.
            DevExpress.XtraLayout.BaseLayoutItem lGroup = lFirst.DataLayoutControl.HiddenItems.First(i => i.Name == "LayoutGroup_Tasks");
            // Moving the group from the hidden items to the root does what the user would do on
            // the form; GetLayout then gives the XML written to the file.
            lFirst.DataLayoutControl.Root.Add(lGroup);
            File.WriteAllText(lLayoutFile, lFirst.DataLayoutControl.GetLayout());

            ProteusDataLayoutControl lLayout = Own(new ProteusDataLayoutControl());
            // This control gets the same definition and file, so it starts from the saved layout
            // with the group already on the form.
            lLayout.Init(lTables, gWorkspace, lData, lDefinition, lData.ActiveFilterStrings, lLayoutFile, new ImageList(), "TaskSheet", "");
            using (Form lForm = new Form())
            {
                lLayout.Dock = DockStyle.Fill;
                lForm.Controls.Add(lLayout);
                // The form has to be shown, because a WinForms control reports Visible as true
                // only when its parents are visible too.
                lForm.Show();
                // Editors are named ctl_<data set>_<field>; Single fails if a name is missing or
                // repeated.
                Control lName = lLayout.Controls.Find("ctl_Tasks_Name", true).Single();
                Control lCost = lLayout.Controls.Find("ctl_Tasks_Cost", true).Single();
                Assert.Contains(lLayout.DataLayoutControl.Root.Items, i => i.Name == "LayoutGroup_Tasks");
                Assert.True(lName.Visible);
                // The first row, T1 Design with cost 100, is current when the layout opens.
                Assert.Equal("Design", ((DevExpress.XtraEditors.BaseEdit)lName).EditValue);
                Assert.Equal(100.0, Convert.ToDouble(((DevExpress.XtraEditors.BaseEdit)lCost).EditValue));

                // The layout's grid of the table moves the current row; the editors follow.
                QSGridUserControl lGrid = lLayout.Controls.Find("Grid_Tasks", true).OfType<QSGridUserControl>().Single();
                // Row handle 1 is T2, Build, in table order.
                lGrid.GridView.FocusedRowHandle = 1;
                Assert.Equal("Build", ((DevExpress.XtraEditors.BaseEdit)lName).EditValue);
                // LastCurrPDSTableRow follows as well, so the grid moves the data set's current
                // row, not only its own.
                Assert.Equal("T2", Table(lData, "Tasks").LastCurrPDSTableRow["ID"]);
            }
        }

        [Fact]
        public void AlertListShowsTheWorkspacesAlertsAndDoubleClickAppliesTheAlertsFilter()
        {
            MainDataSet lData = LoadWorkspace(w =>
            {
                w.DataSets.Find(0).AlertSettings.Add(new AlertSetting { Filter = "[Status] = 'Late'", Severity = AlertSeverity.Warning, AlertMessage = "Late tasks" });
                w.DataSets.Find(1).AlertSettings.Add(new AlertSetting { Filter = "[Text] = 'Review'", Severity = AlertSeverity.Warning, AlertMessage = "Reviews" });
            });
            AlertControl lAlerts = Own(new AlertControl());
            // Data set i is matched with table i of PDSTableList: each data set's alerts are added
            // with that index and with the table's name as their source.
            for (int i = 0; i < lData.PDSTableList.Count; i++)
                foreach (AlertSetting lAlert in gWorkspace.DataSets.Find(i).AlertSettings)
                    lAlerts.Add(lAlert.Severity, i, lAlert.Filter, lData.PDSTableList.GetPDSTable(i).Name, lAlert.AlertMessage);
            lAlerts.LoadData();

            DevExpress.XtraGrid.GridControl lGrid = lAlerts.Controls.OfType<DevExpress.XtraGrid.GridControl>().Single();
            DevExpress.XtraGrid.Views.Grid.GridView lView = (DevExpress.XtraGrid.Views.Grid.GridView)lGrid.MainView;
            // One alert per data set: Late tasks on Tasks and Reviews on Items.
            Assert.Equal(2, lView.RowCount);
            Assert.Equal("Late tasks", lView.GetRowCellValue(0, "ColAlertMessage"));
            Assert.Equal("Items", lView.GetRowCellValue(1, "ColSource"));

            // A double click on the first alert raises its filter for its table and makes that table the active one.
            FilterEventArgs lFilter = null;
            ActivePDSEventArgs lActive = null;
            // Each handler keeps the arguments of its event; both stay null if the event is never
            // raised.
            lAlerts.FilterEvent += (s, e) => lFilter = (FilterEventArgs)e;
            lAlerts.ActivePDSEvent += (s, e) => lActive = (ActivePDSEventArgs)e;
            lView.FocusedRowHandle = 0;
            DataGridView lCells = lGrid.Controls.OfType<DataGridView>().Single();
            // OnDoubleClick is raised on the grid's DataGridView, as a user's double click on row
            // 0 would raise it.
            Call(lCells, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal("[Status] = 'Late'", lFilter.ActiveFilterStrings.GetActiveFilterString(0));
            Assert.Equal(0, lActive.NewIndex);
            PDSTable lTasks = Table(lData, "Tasks");
            // GetParentFilter gives the Tasks filter. The late tasks are Design and Test, sorted
            // so the view's row order does not matter.
            Assert.Equal(new[] { "T1", "T3" }, lTasks.GetFilteredDataView(lFilter.ActiveFilterStrings.GetParentFilter(lData.PDSTableList, lTasks)).Cast<DataRowView>().Select(r => (string)r["ID"]).OrderBy(v => v));
        }

        [Fact]
        public void ADoubleClickOnAnEmptyAlertListDoesNothing()
        {
            AlertControl lAlerts = Own(new AlertControl());
            // Nothing is added before LoadData, so the grid has no rows and none is focused.
            lAlerts.LoadData();
            // No alert row is focused, so there is no filter to raise.
            bool lRaised = false;
            lAlerts.FilterEvent += (s, e) => lRaised = true;
            DevExpress.XtraGrid.GridControl lGrid = lAlerts.Controls.OfType<DevExpress.XtraGrid.GridControl>().Single();
            // A double click on the empty grid must return without raising FilterEvent.
            Call(lGrid.Controls.OfType<DataGridView>().Single(), "OnDoubleClick", EventArgs.Empty);
            Assert.False(lRaised);
        }

        [Fact]
        public void DiagramShowsTheCurrentRowAndTheRowsItLeadsToThroughTheRelationsTable()
        {
            // A third data set over Links, a child of Tasks flagged as link data, with Pred and
            // Succ as its predecessor and successor columns.
            MainDataSet lData = LoadWorkspace(w => w.DataSets.Add(new ProteusDataSet { Index = 2, ParentIndex = 0, Caption = "Links", DataSourceID = "dsLinks", ColumnUniqueID = "LinkID", ColumnParentID = "TaskID", IsLinkData = true, ColumnPredecessor = "Pred", ColumnSuccessor = "Succ", DefaultColor = "Green" }));
            PDSTable lTasks = Table(lData, "Tasks");
            // Position in this binding source is the current row that the diagram follows.
            QSBindingSource lSource = new QSBindingSource(lTasks) { DataSource = lTasks.DefaultView };
            QSDiagramControl lDiagram = Own(new QSDiagramControl());
            // cRelationsDataSet names Links as the table whose rows join one task to the next.
            lDiagram.Init(lSource, Table(lData, "Links"), "Diagram", ControlAttributes("cRelationsDataSet", "Links"));

            // Design leads to Test, which leads to Build.
            BRAVEBEX.Diagrams.DiagramObject lRoot = (BRAVEBEX.Diagrams.DiagramObject)lDiagram.DiagramControl.DataSource;
            // Position 0 is Design. L1 leads from it to Test and L2 from Test to Build, one child
            // at each step.
            Assert.Equal("Design", lRoot.Control.Text);
            Assert.Equal("Test", lRoot.Children.Single().Control.Text);
            Assert.Equal("Build", lRoot.Children.Single().Children.Single().Control.Text);

            // The diagram follows the current row.
            lSource.Position = 1;
            // The diagram builds a new root for the new row, so DataSource is read again.
            lRoot = (BRAVEBEX.Diagrams.DiagramObject)lDiagram.DiagramControl.DataSource;
            Assert.Equal("Build", lRoot.Control.Text);
            // No link has Build as its predecessor, so Build has no children.
            Assert.Empty(lRoot.Children);
        }

        /// <summary>
        /// Both cases fill the sheet from the layout's grid and differ only in the bookmark cell,
        /// and so in the header row: row 0 for A1, row 1 for B3.
        /// </summary>
        [Theory]
        [InlineData("ShowGridData(Grid.GridView, \"A1\", true, \"\", \"\", \"\", true, \"\", \"\")", 0)]
        // The settings form writes the header above its bookmark cell.
        [InlineData("ShowGridData(Grid.GridView, \"B3\", \"\")", 1)]
        public void AValueTypedIntoADataLayoutsSpreadsheetFilledFromItsGridGoesIntoTheGridRow(string pInitializeExpression, int pHeaderRow)
        {
            // The mappings carry the EntityIDs Grid and Sheet; the sheet's initialize expression
            // reads Grid.GridView.
            ProteusDataLayout lDefinition = new ProteusDataLayout
            {
                EntityID = "TaskSheet", Caption = "Task sheet", DataSetNames = "Tasks",
                EditorControlMappingList =
                {
                    new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "GRID", EntityID = "Grid" },
                    new EditorControlMapping { DataSetName = "Tasks", FieldName = "", ControlType = "SPREADSHEET", EntityID = "Sheet",
                        ControlAttributes = ControlAttributes("cInitializeExpression", pInitializeExpression).OuterXml }
                }
            };
            MainDataSet lData = LoadWorkspace(w => w.ProteusDataLayouts.Add(lDefinition));
            List<PDSTable> lTables = new List<PDSTable> { Table(lData, "Tasks") };
            string lLayoutFile = Path.Combine(gFolder, "Plan_TaskSheet.xml");
            // The table's group placed on the form and saved; the layout opened again runs the sheet's initialize expression.
            ProteusDataLayoutControl lFirst = Own(new ProteusDataLayoutControl());
            lFirst.Init(lTables, gWorkspace, lData, lDefinition, lData.ActiveFilterStrings, lLayoutFile, new ImageList(), "TaskSheet", "");
            lFirst.DataLayoutControl.Root.Add(lFirst.DataLayoutControl.HiddenItems.First(i => i.Name == "LayoutGroup_Tasks"));
            File.WriteAllText(lLayoutFile, lFirst.DataLayoutControl.GetLayout());
            ProteusDataLayoutControl lLayout = Own(new ProteusDataLayoutControl());
            lLayout.Init(lTables, gWorkspace, lData, lDefinition, lData.ActiveFilterStrings, lLayoutFile, new ImageList(), "TaskSheet", "");
            // Controls are named Spreadsheet_<data set> and Grid_<data set>.
            QSSpreadsheetControl lSheet = lLayout.Controls.Find("Spreadsheet_Tasks", true).OfType<QSSpreadsheetControl>().Single();
            QSGridUserControl lGrid = lLayout.Controls.Find("Grid_Tasks", true).OfType<QSGridUserControl>().Single();

            // The grid's captions head the sheet and its rows follow; the user types 250 into Build's cost and presses Enter.
            Func<string, int> lColumn = pCaption => Enumerable.Range(0, 50).First(c => lSheet.Worksheet.Cells[pHeaderRow, c].Value.TextValue == pCaption);
            // Data starts on the row after the header, so pHeaderRow + 2 is the second data row,
            // T2 Build.
            Assert.Equal("Build", lSheet.Worksheet.Cells[pHeaderRow + 2, lColumn("Name")].Value.TextValue);
            lSheet.Worksheet.SelectedCell = lSheet.Worksheet.Cells[pHeaderRow + 2, lColumn("Cost")];
            // The key press starts editing the selected Cost cell, which puts a TextBox editor
            // into the spreadsheet control.
            Call(lSheet.SpreadsheetControl, "OnKeyPress", new KeyPressEventArgs('2'));
            TextBox lEditor = lSheet.SpreadsheetControl.Controls.OfType<TextBox>().Single();
            // The editor's text replaces the typed 2 before Enter commits it.
            lEditor.Text = "250";
            Call(lEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            // The committed 250 reaches grid row 1 and the T2 row of the data set.
            Assert.Equal(250.0, lGrid.GridView.GetRowCellValue(1, "Cost"));
            Assert.Equal(250.0, Row(lData, "Tasks", "T2")["Cost"]);
        }
    }
}
