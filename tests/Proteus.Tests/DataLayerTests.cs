/*
 * Exercises the data layer on one small task workspace. Each test builds it through LoadWorkspace,
 * optionally changing it through a callback before loading, and then drives one component against
 * the loaded MainDataSet. The histogram and split-histogram tests periodize the Cost field into
 * weekly tables and check the spread figures. The Gantt, grid, completion and binding-source tests
 * build their views from the Tasks table. The three network tests call the internal analysis class
 * by reflection in the order rebuild, analyze, commit, and the action test writes into a Log table
 * created by AddSqlite. The time-unit and progress tests need no workspace and check period
 * boundaries and fractions alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraCharts;
using Proteus.Data;
using Xunit;
using static Proteus.Tests.TestSupport;

namespace Proteus.Tests
{
    /// <summary>
    /// The data layer: periodization into histogram tables, Gantt rows, the completion table, PDS values,
    /// network analysis and action buttons, on a workspace of Tasks (with Cost spread from start to
    /// finish) and their Items, loaded from XML files; SQL goes to an SQLite file through ODBC.
    /// </summary>
    public class DataLayerTests : RepositoryTests
    {
        /// <summary>
        /// T1 (cost 100) runs Mon 1 to Wed 10 January 2024, T2 (cost 200) Mon 15 to Sun 28. Links: T1->T3
        /// (2 days lag), T3 (2 days) -> T2, and T1->T4 (1 day) -> T2. Weekends are non-working.
        /// </summary>
        MainDataSet LoadWorkspace(Action<Workspace> pConfigure = null)
        {
            // The order of calls matters: repository, XML sources, workspace, data sets, optional
            // callback, then Load last, so anything the callback changes is already in the
            // workspace when it is loaded.
            NewRepository();

            // T3 and T4 carry zero cost, so only T1 (100) and T2 (200) feed the Cost series. The
            // Status values "Late" and "Open" are what the grid, completion and split tests group
            // on.
            DataTable lTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double), "Status", typeof(string), "Cost", typeof(double));
            lTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 50.0, "Late", 100.0);
            lTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(27), 0.0, "Open", 200.0);
            lTasks.Rows.Add("T3", "Test", D.AddDays(10), D.AddDays(11), 0.0, "Late", 0.0);
            lTasks.Rows.Add("T4", "Docs", D.AddDays(10), D.AddDays(10), 0.0, "Open", 0.0);
            // Each link's TaskID equals its Pred, and TaskID is the column the Links data set uses
            // as ColumnParentID. So T1 owns L1 and L3, the two links the binding-source test
            // expects under T1.
            DataTable lLinks = NewTable("Links", "LinkID", typeof(string), "TaskID", typeof(string), "Pred", typeof(string), "Succ", typeof(string), "Lag", typeof(int));
            // Lag is in days. L1's 2 is the only non-zero lag and is what pushes T3 to Mon 15 in
            // the forward pass.
            lLinks.Rows.Add("L1", "T1", "T1", "T3", 2);
            lLinks.Rows.Add("L2", "T3", "T3", "T2", 0);
            lLinks.Rows.Add("L3", "T1", "T1", "T4", 0);
            lLinks.Rows.Add("L4", "T4", "T4", "T2", 0);
            AddXmlSource(lTasks);
            AddXmlSource(lLinks);

            NewWorkspace();
            // Index 0 is the Tasks data set. Its column settings map the table's ID, Name, Start,
            // Finish and Progress columns, which the Gantt rows and the periodization read.
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue" });
            // StartToFinish spreads a task's Cost over its working days. T1 has 8 working days
            // (Mon 1 to Fri 5, Mon 8 to Wed 10), so it gets 100 / 8 = 12.5 per day.
            gWorkspace.DataSets.Find(0).PFPs.Add(new PFP { FieldName = "Cost", Caption = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish });
            // ParentIndex 0 makes Links a child of Tasks. IsLinkData, together with the Pred, Succ
            // and Lag columns, marks its rows as the predecessor links the network analysis reads.
            gWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Links", DataSourceID = "dsLinks", ColumnUniqueID = "LinkID", ColumnParentID = "TaskID", IsLinkData = true, ColumnPredecessor = "Pred", ColumnSuccessor = "Succ", ColumnLag = "Lag", DefaultColor = "Red" });
            // Runs after both data sets exist and before Load, so settings such as
            // CalendarMarginDays are part of the workspace that gets loaded.
            if (pConfigure != null) pConfigure(gWorkspace);
            return Load(gWorkspace);
        }

        /// <summary>The workspace periodized as the histogram does it, in the given time unit.</summary>
        PeriodizationDataDictionary Periodize(MainDataSet pData, BaseTimeUnit pTimeUnit)
        {
            // The first and last day of the loaded tables bound the periodization range.
            PDSTableList lList = pData.PDSTableList;
            PeriodizationDataDictionary lDictionary = new PeriodizationDataDictionary(pData, gWorkspace, true, pData.ActiveFilterStrings, pData.Calendars, lList.Day_First, lList.Day_Last, -1, null, null);
            // InitDefaultData runs before Init. Init then starts at D and must report success, or
            // the test stops here.
            lDictionary.InitDefaultData();
            Assert.True(lDictionary.Init("", D, true));
            // The time unit is set only after Init and decides how ActivePeriodizationData cuts
            // the spread values into periods.
            lDictionary.TimeUnit = pTimeUnit;
            return lDictionary;
        }

        static List<SeriesData> CostSeries(MainDataSet pData)
        {
            // PFPList[0] is the Cost PFP added in LoadWorkspace, the only one on Tasks.
            PFP lCost = Table(pData, "Tasks").PFPList[0];
            // Both series share the ID "1", one periodic and one accumulated. The rotated table
            // names its derived columns after this ID, as in "1#CumulatedPercent" below.
            return new List<SeriesData> { new SeriesData("1", "Cost", 0, 0, SeriesTypeEnum.Periodic, ChartType.Histogram, lCost), new SeriesData("1", "Cost", 0, 0, SeriesTypeEnum.Accumulated, ChartType.Histogram, lCost) };
        }

        static double[] Values(HistDataRow pRow)
        {
            // Column 0 holds the row caption, so it is skipped. Any cell that is not a double
            // becomes NaN, which fails the equality checks instead of passing as zero.
            return pRow.ItemArray.Skip(1).Select(v => v is double ? (double)v : double.NaN).ToArray();
        }

        [Fact]
        public void WorkspaceDataIsPeriodizedIntoWeeklyHistogramTable()
        {
            MainDataSet lData = LoadWorkspace();
            // The unit covers D-7 to D+34, a week on either side of the task dates, while the
            // histogram below is cut to D..D+27.
            BaseTimeUnit lWeeks = Proteus.Data.TimeUnits.CreateTimeUnit(D.AddDays(-7), D.AddDays(34), "Week", DateTimeMeasureUnit.Week, "[Week]", false, "", "en-US", DayOfWeek.Monday, true);
            PeriodizationDataDictionary lDictionary = Periodize(lData, lWeeks);
            PeriodizationData lActive = lDictionary.ActivePeriodizationData;

            RotatedHistTable lRotated = lActive.RotatedHistTable;
            List<SeriesData> lSeries = CostSeries(lData);
            lRotated.TimeUnit = lWeeks;
            // Columns come before objects: AddColumns sets up the series columns, then AddObjects
            // adds one row per week returned by GetChanged.
            lRotated.AddColumns(new PFPVisibilityItemCollection(), lSeries, new ValueUnit("Cost", true, false), lActive.PeriodizationEngine);
            lRotated.AddObjects(lWeeks.GetChanged(D.AddDays(-7), D.AddDays(34)));

            // CreateHistTable turns the rotated table, one week per row, into one row per series,
            // with the weeks between D and D+27 as columns.
            HistTable lHist = lRotated.CreateHistTable(lActive.PeriodizationEngine, new ArrayList(lSeries), false, true, false, D, D.AddDays(27), lWeeks);
            // One column per week from Monday 1 to Sunday 28 January.
            Assert.Equal(new[] { "-", D.ToString("d"), D.AddDays(7).ToString("d"), D.AddDays(14).ToString("d"), D.AddDays(21).ToString("d") },
                lHist.Columns.Cast<HistDataColumn>().Select(c => c.Caption == "-" ? "-" : c.FromDate.ToString("d")).ToArray());
            // The two rows differ only in the accumulated flag passed to FindRow.
            HistDataRow lPeriodic = lHist.FindRow(0, 0, false), lCumulated = lHist.FindRow(0, 0, true);
            // T1: 100 over its 8 working days, 5 in the first week; T2: 200 over two full weeks.
            Assert.Equal(new[] { 62.5, 37.5, 100, 100 }, Values(lPeriodic).Select(v => Math.Round(v, 6)));
            // Running sums of the periodic row: 62.5, 62.5 + 37.5 = 100, 100 + 100 = 200, 200 +
            // 100 = 300.
            Assert.Equal(new[] { 62.5, 100, 200, 300 }, Values(lCumulated).Select(v => Math.Round(v, 6)));
            Assert.Equal("Cum. Tasks - Cost", lCumulated[0]);
            // The table's last row is the total row.
            Assert.Equal("Total Sum", lHist.Rows[lHist.Rows.Count - 1][0]);
            // The rotated table also holds each week's share of the final total.
            Assert.Equal(100 / 300.0, (double)lRotated.FindDataRow(D.AddDays(8))["1#CumulatedPercent"], 6);

            // The PDS value list shows the week's figure, periodic or accumulated.
            PDSValueList lValues = new PDSValueList();
            // LoadData takes the table list and the active filters. UpdateData then reads the
            // figures for one histogram column.
            lValues.LoadData(lData.PDSTableList, lData.ActiveFilterStrings, "");
            // Column 2 is the week starting Mon 8, since column 0 is "-". "week 2" is the text
            // that goes into the period caption.
            Assert.True(lValues.UpdateData(lHist, (HistDataColumn)lHist.Columns[2], "week 2"));
            // Exactly one data value (Cost) is expected.
            PDSValue lCost = lValues.Single(v => v.Status == RecordType.Data);
            int lRows = Table(lData, "Tasks").Rows.Count;
            // The category value reports rows matched out of all rows. Both equal the Tasks row
            // count here.
            Assert.Equal(string.Format("({0} of {0})", lRows), lValues.Single(v => v.Status == RecordType.Category).Value);
            // The value is accumulated by default: 62.5 + 37.5 = 100 by the end of week 2.
            Assert.Equal("100", lCost.Value);
            lValues.SetValueType(Proteus.Data.ValueType.Periodic);
            // Periodic shows week 2 alone, 37.5, displayed rounded as 38.
            Assert.Equal("38", lCost.Value);
            Assert.Equal("Periodic for period week 2", lValues.GetValueAndUnitType());
        }
        [Fact]
        public void GanttRowsAreBuiltFromTheTableAndBarDragsChangeStartAndFinish()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks");
            GanttDataTable lGantt = new GanttDataTable(false, "");
            // The chart range D-10..D+40 is set before Init. Its first date is the limit the start
            // drag stops at further down.
            lGantt.InitDates(D.AddDays(-10), D.AddDays(40));
            lGantt.Init(lTasks, lData.PDSTableList, true);
            foreach (PDSTableRow lRow in lTasks.Rows)
                if (!lRow._IsOrphan) lGantt.Add(lTasks.Index, lRow, GanttDataType.Normal);
            Assert.True(lGantt.HasValidGanttDates);
            GanttDataRow lT1 = lGantt.Rows.Cast<GanttDataRow>().Single(r => (string)r.RowID == "T1");
            // The name column is keyed by the table index, as in "_$0_Name" for index 0.
            Assert.Equal(new object[] { D, D.AddDays(9), "Design" }, new object[] { lT1.Start, lT1.Finish, lT1[string.Format("_${0}_Name", lTasks.Index)] });
            // Placeholders name mapped columns: Column_Finish is D+9, 10 January, formatted dd.MM
            // as "10.01".
            Assert.Equal("Design ends 10.01", lT1.GetFormattedString("{Column_Description} ends {Column_Finish:dd.MM}"));

            // Pressing inside the bar moves it; the whole days dragged move both dates.
            Assert.Equal(GanttDragType.Move, lT1.GetGanttDragtype(D.AddDays(5), 1, true));
            // Pressing at D+5 and selecting D+12 drags 7 whole days. UpDatePDSTableRow writes the
            // moved dates back to the table row.
            lT1.SelectedDate = D.AddDays(12);
            Assert.True(lT1.UpDatePDSTableRow());
            Assert.Equal(new[] { D.AddDays(7), D.AddDays(16) }, new[] { lT1.PDSTableRow.Start, lT1.PDSTableRow.Finish });
            // Column_MovedDays reports the same 12 - 5 = 7.
            Assert.Equal("7", lT1.GetFormattedString("{Column_MovedDays}"));

            // Pressing at the finish stretches the bar.
            Assert.Equal(GanttDragType.AdjustFinish, lT1.GetGanttDragtype(D.AddDays(16), 1, true));
            // Only the finish changes, from D+16 to D+19; the start stays at D+7.
            lT1.SelectedDate = D.AddDays(19);
            lT1.UpDatePDSTableRow();
            Assert.Equal(new[] { D.AddDays(7), D.AddDays(19) }, new[] { lT1.PDSTableRow.Start, lT1.PDSTableRow.Finish });

            // A start dragged past the finish is mended by the row: the bar never ends before it starts.
            Assert.Equal(GanttDragType.AdjustStart, lT1.GetGanttDragtype(D.AddDays(7), 1, true));
            // D+25 lies past the finish D+19.
            lT1.SelectedDate = D.AddDays(25);
            lT1.UpDatePDSTableRow();
            Assert.Equal(D.AddDays(25), lT1.PDSTableRow.Start);
            Assert.True(lT1.PDSTableRow.Finish >= lT1.PDSTableRow.Start);
            // The row passes ValidateData against calendar "-1" after it has been mended.
            Assert.True(lT1.ValidateData(lData.Calendars.Find("-1", false)));

            // Dragging the start before the chart's first date stops at it.
            Assert.Equal(GanttDragType.AdjustStart, lT1.GetGanttDragtype(D.AddDays(25), 1, true));
            // No UpDatePDSTableRow here: the row's Start reads D-10 as soon as SelectedDate is
            // set.
            lT1.SelectedDate = D.AddDays(-30);
            Assert.Equal(D.AddDays(-10), lT1.Start);

            // A cell changed in the grid reaches the Gantt row.
            PDSTableRow lT2 = Row(lData, "Tasks", "T2");
            // The table row changes first. SetDataRowValue then copies the named column into the
            // matching Gantt row and returns true.
            lT2.Finish = D.AddDays(30);
            Assert.True(lGantt.SetDataRowValue(lT2.RowID, "Finish"));
            Assert.Equal(D.AddDays(30), lGantt.Rows.Cast<GanttDataRow>().Single(r => (string)r.RowID == "T2").Finish);
        }

        [Fact]
        public void GridDataTableRowsCarryTheValueOfEachGroupAboveThem()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks");
            // The grid is bound to the Tasks table, and the view is tagged with a PDSGridInfo.
            // GenerateGridDataTable reads both the view and the tag.
            DevExpress.XtraGrid.GridControl lGrid = new DevExpress.XtraGrid.GridControl { DataSource = lTasks };
            DevExpress.XtraGrid.Views.Grid.GridView lView = (DevExpress.XtraGrid.Views.Grid.GridView)lGrid.MainView;
            lView.Tag = new PDSGridInfo(lTasks);
            // Group indexes set the nesting: Status outside, Name inside.
            lView.Columns["Status"].GroupIndex = 0;
            lView.Columns["Name"].GroupIndex = 1;
            GridDataTable lTable = GridDataTable.GenerateGridDataTable(lView, "");
            // Grouped by status, then name: each row keeps its own status in the outer group column.
            DataRow lT1 = lTable.Rows.Cast<DataRow>().Single(r => (string)r[lTable.Column_PDSID] == "T1");
            Assert.Equal(new object[] { "Late", "Design" }, new[] { lT1["Status"], lT1["Name"] });
        }

        [Fact]
        public void CompletionTableCountsObjectsPerPeriodAndSummarizes()
        {
            MainDataSet lData = LoadWorkspace();
            CompletionReportFormattingGroup lLate = new CompletionReportFormattingGroup { Caption = "Late", OrderIndex = 1 };
            CompletionReportFormattingGroup lOpen = new CompletionReportFormattingGroup { Caption = "Open", OrderIndex = 2 };
            // The All group is a formula over the other two groups' captions. OrderIndex sets the
            // order of the summary rows.
            CompletionReportFormattingGroup lAll = new CompletionReportFormattingGroup { Caption = "All", Operator = "<FORMULA>", Value = "{Late}+{Open}", OrderIndex = 3 };
            CompletionTable lTable = new CompletionTable("");
            // Weeks in de-DE starting Monday over D..D+27 give four week columns after "-".
            lTable.AddColumns(D, D.AddDays(27), "[Week]", "de-DE", DayOfWeek.Monday);
            // "-" and one column per week, each knowing its days.
            Assert.Equal(5, lTable.Columns.Count);
            CompletionDataColumn lWeek2 = (CompletionDataColumn)lTable.Columns[2];
            // Week 2 runs from Mon 8 to Sun 14.
            Assert.Equal(new[] { D.AddDays(7), D.AddDays(13) }, new[] { lWeek2.MinDateTime, lWeek2.MaxDateTime });
            // The last column runs to the last day, also when the range lies in one month.
            Assert.Equal(D.AddDays(27), ((CompletionDataColumn)lTable.Columns[4]).MaxDateTime);
            CompletionTable lMonths = new CompletionTable("");
            // With a month format, the range D..D+27 lies in January, so a single column covers
            // all of it.
            lMonths.AddColumns(D, D.AddDays(27), "MMM-yy", "en-US", DayOfWeek.Monday);
            Assert.Equal(new[] { D, D.AddDays(27) }, new[] { ((CompletionDataColumn)lMonths.Columns[1]).MinDateTime, ((CompletionDataColumn)lMonths.Columns[1]).MaxDateTime });

            // Each object is placed by its Finish date. Its hit list holds the group its Status
            // matches, and the summary rows count these hits.
            foreach (PDSTableRow lRow in Table(lData, "Tasks").Rows)
                if (!lRow._IsOrphan)
                {
                    // Only two groups are used, so any status other than "Late" counts as Open.
                    var lHits = new List<CompletionReportFormattingGroup> { lRow["Status"].Equals("Late") ? lLate : lOpen };
                    Assert.NotNull(lTable.AddObject(lRow.Finish, 0, (string)lRow["Name"], "tip", "", new DevExpress.Utils.AppearanceObject(), CellDiagonals.None, lHits, lRow.RowID));
                }
            // Week 2 holds T1 (Wed 10), T3 and T4 (Thu 11, Fri 12) in three rows; week 4 holds T2.
            Assert.Equal(3, lWeek2.NumberOfObjects);
            // T2 finishes in week 4 and shares row 0 with T1, so only three rows exist before the
            // summaries. Column 2 of each row is its week-2 cell.
            Assert.Equal(new object[] { "Design", "Test", "Docs" }, lTable.Rows.Cast<CompletionDataRow>().Select(r => r[2]).ToArray());
            // CompletionCellDataList is indexed by column. T3's row has nothing in week 4, so that
            // entry is null.
            Assert.Equal("T3", ((CompletionDataRow)lTable.Rows[1]).CompletionCellDataList[2].UniqueValue);
            Assert.Null(((CompletionDataRow)lTable.Rows[1]).CompletionCellDataList[4]);

            lTable.AddSummaryObject("All");
            // One summary row is built per group passed, three here, whatever their order in the
            // list.
            Assert.Equal(3, lTable.BuildSummaryRows(new List<CompletionReportFormattingGroup> { lOpen, lAll, lLate }));
            CompletionDataRow lLateRow = lTable.Rows.Cast<CompletionDataRow>().Single(r => r.Tag == lLate);
            CompletionDataRow lAllRow = lTable.Rows.Cast<CompletionDataRow>().Single(r => r.Tag == lAll);
            // An empty period holds DBNull, not "0". Both late tasks finish in week 2.
            Assert.Equal(new object[] { "Late", DBNull.Value, "2", DBNull.Value, DBNull.Value }, lLateRow.ItemArray);
            // All is Late + Open per column: week 2 holds 2 + 1 = 3, and week 4 holds T2 alone.
            Assert.Equal("3", lAllRow[2]);
            Assert.Equal("1", lAllRow[4]);
            // Against column 0 the placeholders yield 2/2, matching the two late and two open
            // tasks overall.
            Assert.Equal("2/2", lTable.GetFormattedString((CompletionDataColumn)lTable.Columns[0], "{Late}/{Open}"));
        }

        [Fact]
        public void NetworkAnalysisMovesSuccessorsOfAMovedTask()
        {
            // NetworkAnalysis is internal to the program: driven through reflection.
            MainDataSet lData = LoadWorkspace(w => w.CalendarMarginDays = 60);
            // ReBuildNodeAndLinkStructure, AnalyzeNetwork and CommittChanges each return true
            // here. GetAffectedNodes and GetAnalyzedDatesText read the analysis before the commit.
            object lAnalysis = Activator.CreateInstance(typeof(GanttDataTable).Assembly.GetType("Proteus.Network.NetworkAnalysis"), true);
            // T1 is the moved task; its successors are the ones rescheduled.
            List<object> lMoved = new List<object> { "T1" };
            Assert.True((bool)Call(lAnalysis, "ReBuildNodeAndLinkStructure", Table(lData, "Tasks"), Table(lData, "Links"), lMoved, lData.Calendars));
            Assert.True((bool)Call(lAnalysis, "AnalyzeNetwork", lMoved, DateTime.MinValue, DateTime.MinValue, false));
            // Each affected node has a public Key field holding the task ID. The list names the
            // three successors, with T4 first.
            Assert.Equal(new[] { "T4", "T3", "T2" }, ((ArrayList)Call(lAnalysis, "GetAffectedNodes", lMoved)).Cast<object>().Select(n => (string)n.GetType().GetField("Key").GetValue(n)).ToArray());
            // The dates text lists the nodes in the same order, so it opens with T4.
            Assert.StartsWith("T4 (", (string)Call(lAnalysis, "GetAnalyzedDatesText", false, lMoved, 10));
            // The commit writes the analyzed dates into the task rows checked below.
            Assert.True((bool)Call(lAnalysis, "CommittChanges"));

            PDSTableRow lT2 = Row(lData, "Tasks", "T2"), lT3 = Row(lData, "Tasks", "T3"), lT4 = Row(lData, "Tasks", "T4");
            // Forward pass: T1 ends Wed 10, two lag days (Thu, Fri), T3 starts Mon 15 and takes 2 days;
            // T4 starts right after T1; T2 waits for the later of its predecessors.
            Assert.Equal(new[] { D.AddDays(14), D.AddDays(15) }, new[] { lT3.Start, lT3.Finish });
            Assert.Equal(new[] { D.AddDays(10), D.AddDays(10) }, new[] { lT4.Start, lT4.Finish });
            Assert.Equal(new[] { D.AddDays(16), D.AddDays(29) }, new[] { lT2.Start, lT2.Finish });
            // Backward pass: T1-T3-T2 is the critical path (no float); T4 may finish as late as Tue 16,
            // the day before T2 must start: three working days of float over the weekend.
            Assert.Equal(new[] { lT2._EarlyFinish, lT3._EarlyStart }, new[] { lT2._LateFinish, lT3._LateStart });
            Assert.Equal(new[] { D.AddDays(15), D.AddDays(15) }, new[] { lT4._LateStart, lT4._LateFinish });
        }

        [Fact]
        public void NetworkAnalysisKeepsTheLinksOfAMovedTasksOtherLinkedTasks()
        {
            MainDataSet lData = LoadWorkspace(w => w.CalendarMarginDays = 60);
            object lAnalysis = Activator.CreateInstance(typeof(GanttDataTable).Assembly.GetType("Proteus.Network.NetworkAnalysis"), true);
            // T3 (Thu 11 - Fri 12) dragged to Mon 22 - Tue 23: T2 follows it; T1 comes before it and before
            // T4, which T2 also follows. T4 is offered real dates and T1, moved to finish late, stays before it.
            PDSTableRow lT1 = Row(lData, "Tasks", "T1"), lT3 = Row(lData, "Tasks", "T3"), lT4 = Row(lData, "Tasks", "T4");
            // T3's new dates go into the table before the structure is rebuilt, so the rebuild
            // starts from the moved position.
            lT3.Start = D.AddDays(21);
            lT3.Finish = D.AddDays(22);
            List<object> lMoved = new List<object> { "T3" };
            Assert.True((bool)Call(lAnalysis, "ReBuildNodeAndLinkStructure", Table(lData, "Tasks"), Table(lData, "Links"), lMoved, lData.Calendars));
            Assert.True((bool)Call(lAnalysis, "AnalyzeNetwork", lMoved, DateTime.MinValue, DateTime.MinValue, false));
            // Year 0001 would show a date left at DateTime.MinValue, and none may appear.
            Assert.DoesNotContain("0001", (string)Call(lAnalysis, "GetAnalyzedDatesText", false, lMoved, 10));
            Assert.True((bool)Call(lAnalysis, "CommittChanges"));
            // T1 finishes before T4 starts, so the T1 -> T4 link still holds after the commit.
            Assert.True(lT1.Finish < lT4.Start);
        }

        [Fact]
        public void NetworkAnalysisStartsATaskAfterALaterPredecessorReachedOverMoreLinks()
        {
            MainDataSet lData = LoadWorkspace(w => w.CalendarMarginDays = 60);
            // T1 -> T2 directly, and T1 -> T4 -> T3 (2 days lag) -> T2: the longer chain ends later.
            Row(lData, "Links", "L1")["Pred"] = "T4";
            Row(lData, "Links", "L4")["Pred"] = "T1";
            object lAnalysis = Activator.CreateInstance(typeof(GanttDataTable).Assembly.GetType("Proteus.Network.NetworkAnalysis"), true);
            List<object> lMoved = new List<object> { "T1" };
            Assert.True((bool)Call(lAnalysis, "ReBuildNodeAndLinkStructure", Table(lData, "Tasks"), Table(lData, "Links"), lMoved, lData.Calendars));
            Assert.True((bool)Call(lAnalysis, "AnalyzeNetwork", lMoved, DateTime.MinValue, DateTime.MinValue, false));
            Assert.True((bool)Call(lAnalysis, "CommittChanges"));
            // T4 Thu 11; T3 after two lag days (Fri, Mon) Tue 16 - Wed 17; T2 waits for it: Thu 18, not Thu 11.
            Assert.Equal(D.AddDays(15), Row(lData, "Tasks", "T3").Start);
            // D+17 is Thu 18, one day after T3 ends on Wed 17.
            Assert.Equal(D.AddDays(17), Row(lData, "Tasks", "T2").Start);
        }

        OdbcDataConnection AddSqlite()
        {
            // No source tables are passed. The connection only serves the Log table created next.
            OdbcDataConnection lConnection = AddSqlSources(new DataTable[0]);
            // Log receives one row per statement the actions below run.
            lConnection.Execute("CREATE TABLE Log (Task varchar(20), Info varchar(50))");
            return lConnection;
        }

        static string[] Logged(OdbcDataConnection pConnection)
        {
            // Rows are ordered by Task, then Info, so the checks do not depend on the order the
            // statements ran in.
            return pConnection.GetDataTable("SELECT Task, Info FROM Log ORDER BY Task, Info").Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]).ToArray();
        }

        [Fact]
        public void ActionButtonsRunTheirSqlAndRowActionsThroughTheConnection()
        {
            MainDataSet lData = LoadWorkspace();
            OdbcDataConnection lConnection = AddSqlite();
            var lButton = new BRAVEBEX.Proteus.Configuration.Action.ActionButton { Caption = "Publish" };
            // "<NEWSQL>" separates statements, so both inserts run, giving all:one and all:two.
            lButton.Items.Add(new BRAVEBEX.Proteus.Configuration.Action.PublishActionData { EntityID = "a1", DestinationDataConnectionID = "conSql", ConfirmMessage = "<NONE>", SuccessMessage = "<none>",
                FailMessage = "Failed: [ERRORMESSAGE]", ExecuteSQL = "INSERT INTO Log VALUES ('all', 'one')<NEWSQL>INSERT INTO Log VALUES ('all', 'two')" });
            Proteus.Actions.ActionButtonData lAction = new Proteus.Actions.ActionButtonData(new Proteus.Config.QSConfiguration { Workspace = gWorkspace }) { ActionButton = lButton };
            // Execute returns 1 here, with one item on the button.
            Assert.Equal(1, lAction.Execute(lData, gRepository.Connections, ""));
            Assert.Equal(new[] { "all:one", "all:two" }, Logged(lConnection));

            // A grid action runs its row SQL for every row its filter lets through ({Field:SQL} quotes the value).
            lData.ActiveFilterStrings.SetActiveFilterString("[Status] = 'Late'", Table(lData, "Tasks").Index);
            var lGridAction = new BRAVEBEX.Proteus.Configuration.Action.PublishGridActionData { EntityID = "g1", FailMessage = "[ERRORMESSAGE]", DestinationDataConnectionID = "conSql", UseCurrentFilter = true,
                RowExecuteSQL = "INSERT INTO Log VALUES ({ID:SQL}, '{Name}s')" };
            using (var lDialog = new Proteus.Actions.DialogExecuteAction(lGridAction, lData.ActiveFilterStrings, gRepository.Connections, Table(lData, "Tasks"), false, ""))
            {
                // Only T1 and T3 have Status Late.
                Assert.Equal(2, lDialog.Rows.Count);
                Assert.Equal(2, lDialog.ExecuteRows());
            }
            // The earlier rows stay, and the ordering puts T1 and T3 before "all".
            Assert.Equal(new[] { "T1:Designs", "T3:Tests", "all:one", "all:two" }, Logged(lConnection));

            // An import action runs it for every row of the Excel range, whose top row names the fields.
            object[,] lRange = (object[,])Array.CreateInstance(typeof(object), new[] { 3, 2 }, new[] { 1, 1 });
            // Row 1 names the fields Key and Text. Rows 2 and 3 are data, so two rows run.
            lRange[1, 1] = "Key"; lRange[1, 2] = "Text"; lRange[2, 1] = "X1"; lRange[2, 2] = "O'Neil"; lRange[3, 1] = "X2"; lRange[3, 2] = "b";
            var lImport = new BRAVEBEX.Proteus.Configuration.Action.PublishImportActionData { EntityID = "i1", DestinationDataConnectionID = "conSql", RowExecuteSQL = "INSERT INTO Log VALUES ({Key:SQL}, {Text:SQL})" };
            using (var lDialog = new Proteus.Actions.DialogExecuteAction(lImport, gRepository.Connections, lRange, Table(lData, "Tasks"), false, ""))
                Assert.Equal(2, lDialog.ExecuteRows());
            // The apostrophe in O'Neil survives the insert, so {Text:SQL} handles a quote inside
            // the value.
            Assert.Contains("X1:O'Neil", Logged(lConnection));
        }

        [Fact]
        public void SnapshotProgressSpreadsTheTablesOverTheBar()
        {
            // Four steps from 0.2 to 1 each add (1 - 0.2) / 4 = 0.2. So step 2 gives 0.6, step 4
            // gives 1.0, and step 1.5 gives 0.2 + 1.5 * 0.2 = 0.5.
            var lProgress = new Proteus.Actions.SnapshotActionProgressReporter(4, 0.2, 1, "Executing commands: {0}");
            Assert.Equal(new[] { 0.2, 0.6, 1.0 }, new[] { 0, 2, 4 }.Select(i => Math.Round(lProgress.GetFraction(i), 6)));
            Assert.Equal(0.5, Math.Round(lProgress.GetFraction(1.5), 6));
        }

        [Fact]
        public void TimeUnitsCutPeriodsAtWeekMonthQuarterAndYearBoundaries()
        {
            // lSun is Sunday 11 February 2024, in a leap year.
            DateTime lFrom = new DateTime(2023, 12, 1), lTo = new DateTime(2024, 3, 31), lSun = new DateTime(2024, 2, 11);
            var lWeek = (WeekTimeUnit)Proteus.Data.TimeUnits.CreateTimeUnit(lFrom, lTo, "Week", DateTimeMeasureUnit.Week, "[Week]", false, "", "de-DE", DayOfWeek.Monday, false);
            // With Monday as the first day, the week of Sun 11 Feb runs from Mon 5 to Sun 11.
            Assert.Equal(new[] { new DateTime(2024, 2, 5), lSun }, new[] { lWeek.GetFirstDayInPeriod(lSun), lWeek.GetLastDayInPeriod(lSun) });
            // Weeks across the year end stay whole: every period runs Monday to Sunday.
            TimeDataList lWeeks = lWeek.GetChanged(new DateTime(2023, 12, 18), new DateTime(2024, 1, 14));
            // Dec 18-24, Dec 25-31, Jan 1-7 and Jan 8-14.
            Assert.Equal(4, lWeeks.Count);
            Assert.All(lWeeks, w => Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Sunday }, new[] { w.StartDate.DayOfWeek, w.Date.DayOfWeek }));
            var lSunWeek = Proteus.Data.TimeUnits.CreateTimeUnit(lFrom, lTo, "Week", DateTimeMeasureUnit.Week, "[Week]", false, "", "en-US", DayOfWeek.Sunday, false);
            // With Sunday as the first day, Sun 11 starts its own week.
            Assert.Equal(lSun, lSunWeek.GetFirstDayInPeriod(lSun));

            var lMonth = Proteus.Data.TimeUnits.CreateTimeUnit(lFrom, lTo, "Month", DateTimeMeasureUnit.Month, "MMM-yy", false, "", "en-US", DayOfWeek.Monday, false);
            // 2024 is a leap year, so February ends on the 29th.
            Assert.Equal(new[] { new DateTime(2024, 2, 1), new DateTime(2024, 2, 29) }, new[] { lMonth.GetFirstDayInPeriod(lSun), lMonth.GetLastDayInPeriod(lSun) });
            var lQuarter = Proteus.Data.TimeUnits.CreateTimeUnit(lFrom, lTo, "Quarter", DateTimeMeasureUnit.Quarter, "[Quarter]", false, "", "en-US", DayOfWeek.Monday, false);
            Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 3, 31) }, new[] { lQuarter.GetFirstDayInPeriod(lSun), lQuarter.GetLastDayInPeriod(lSun) });
            // Each quarter touched by the range is a period, the last one ending at the range's end.
            Func<BaseTimeUnit, string> lPeriods = u => string.Join(" ", u.GetChanged().Select(t => t.StartDate.ToString("MM-dd") + ".." + t.Date.ToString("MM-dd")));
            // The first quarter starts at the range start, 15 February, not 1 January. The third
            // ends at 10 August.
            Assert.Equal("02-15..03-31 04-01..06-30 07-01..08-10", lPeriods(Proteus.Data.TimeUnits.CreateTimeUnit(new DateTime(2024, 2, 15), new DateTime(2024, 8, 10), "Quarter", DateTimeMeasureUnit.Quarter, "[Quarter]", false, "", "en-US", DayOfWeek.Monday, false)));
            // A range ending on 1 April still gets a second quarter one day long.
            Assert.Equal("02-15..03-31 04-01..04-01", lPeriods(Proteus.Data.TimeUnits.CreateTimeUnit(new DateTime(2024, 2, 15), new DateTime(2024, 4, 1), "Quarter", DateTimeMeasureUnit.Quarter, "[Quarter]", false, "", "en-US", DayOfWeek.Monday, false)));
            var lYear = Proteus.Data.TimeUnits.CreateTimeUnit(lFrom, lTo, "Year", DateTimeMeasureUnit.Year, "yyyy", false, "", "en-US", DayOfWeek.Monday, false);
            // Unlike GetChanged, these bounds are not cut at the range: the year ends on 31
            // December although lTo is 31 March.
            Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 12, 31) }, new[] { lYear.GetFirstDayInPeriod(lSun), lYear.GetLastDayInPeriod(lSun) });

            // A format without a unit is measured by the length of its periods.
            var lUnits = new Proteus.Data.TimeUnits(lFrom, lTo);
            // Three formats separated by semicolons give three units.
            Assert.Equal(3, lUnits.AddTimeUnits("dd.MM.yy;[Week];MMM-yy", "en-US", DayOfWeek.Monday, ""));
            // The day format has no unit token, so its unit comes from the length of its periods.
            Assert.Equal(new[] { DateTimeMeasureUnit.Day, DateTimeMeasureUnit.Week, DateTimeMeasureUnit.Month }, lUnits.Data.Select(u => u.DateTimeMeasureUnit).ToArray());
            // "mmm-YY" finds the unit added as "MMM-yy", so the format comparison ignores case.
            Assert.Same(lUnits[2], lUnits.Find(DateTimeMeasureUnit.Month, "mmm-YY", false));
            // A range within one period of a format is that one period.
            var lOneMonth = new Proteus.Data.TimeUnits(new DateTime(2024, 1, 2), new DateTime(2024, 1, 20));
            lOneMonth.AddTimeUnits("MMM-yy", "en-US", DayOfWeek.Monday, "");
            // 2 to 20 January is cut at both ends, not widened to the whole month.
            Assert.Equal("01-02..01-20", lPeriods(lOneMonth[0]));
        }

        [Fact]
        public void MonthCutOffRulesEndPeriodsOnTheChosenDay()
        {
            bool lFromEnd, lDayOfMonth; int lIndex; DayOfWeek lStart, lEnd;
            Assert.True(MonthDayCutOffTimeUnit.DecodeFormat("monthe2fr", out lFromEnd, out lIndex, out lStart, out lEnd, out lDayOfMonth));
            // "e" counts from the month's end, 2 is the index, and "fr" ends each period on
            // Friday, so periods start on the day after, Saturday.
            Assert.Equal(new object[] { true, 2, DayOfWeek.Saturday, DayOfWeek.Friday, false }, new object[] { lFromEnd, lIndex, lStart, lEnd, lDayOfMonth });
            Assert.True(MonthDayCutOffTimeUnit.DecodeFormat("months15na", out lFromEnd, out lIndex, out lStart, out lEnd, out lDayOfMonth));
            // "s" counts from the start, and "na" gives a plain day of the month, the 15th.
            Assert.Equal(new object[] { false, 15, true }, new object[] { lFromEnd, lIndex, lDayOfMonth });
            // An index of 0 is rejected.
            Assert.False(MonthDayCutOffTimeUnit.DecodeFormat("monthe0su", out lFromEnd, out lIndex, out lStart, out lEnd, out lDayOfMonth));

            // Last Sunday of January 2024 is the 28th: days up to it close there, later days in February.
            var lCalendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            // 28 January is itself the last Sunday and closes January's period.
            Assert.Equal(new DateTime(2024, 1, 28), MonthDayCutOffTimeUnit.GetLastDayInMonthWeek(new DateTime(2024, 1, 28), true, 1, DayOfWeek.Sunday, lCalendar));
            // 29 January lies past it, so it belongs to the period closing on February's last
            // Sunday, the 25th.
            Assert.Equal(new DateTime(2024, 2, 25), MonthDayCutOffTimeUnit.GetLastDayInMonthWeek(new DateTime(2024, 1, 29), true, 1, DayOfWeek.Sunday, lCalendar));

            var lCutOff = Proteus.Data.TimeUnits.CreateTimeUnit(new DateTime(2024, 1, 1), new DateTime(2024, 4, 30), "Month", DateTimeMeasureUnit.Month, "MMM-yy", true, "monthe1su", "en-US", DayOfWeek.Monday, false);
            // GetIsCutOff reports that the cut-off rule is in force.
            Assert.True(lCutOff.GetIsCutOff());
            DateTime lDay = new DateTime(2024, 2, 10);
            // 10 February lies in the period after the 28 January cut: Mon 29 Jan to Sun 25 Feb.
            Assert.Equal(new[] { new DateTime(2024, 1, 29), new DateTime(2024, 2, 25) }, new[] { lCutOff.GetFirstDayInPeriod(lDay), lCutOff.GetLastDayInPeriod(lDay) });
            // A period takes the name of the month it closes in, so 30 January reads Feb-24.
            Assert.Equal("Feb-24", lCutOff.GetUnitStr(new DateTime(2024, 1, 30)));

            // Day rules cut every month, February included, and the period holding the range's end is the last.
            Func<string, DateTime, string> lCuts = (r, m) => string.Join(" ", Proteus.Data.TimeUnits.CreateTimeUnit(D, m, "Month", DateTimeMeasureUnit.Month, "MMM-yy", true, r, "en-US", DayOfWeek.Monday, false).GetChanged().Select(t => t.StartDate.ToString("MM-dd") + ".." + t.Date.ToString("MM-dd")));
            // "monthe1na" ends each month's period the day before its last day: 30 January, 28
            // February (a leap year) and 30 March. The last period stops at the range end, 15
            // April.
            Assert.Equal("12-31..01-30 01-31..02-28 02-29..03-30 03-31..04-15", lCuts("monthe1na", new DateTime(2024, 4, 15)));
            // "months30na" ends on the 30th. February 2024 has 29 days, so the 30th counted from 1
            // February is 1 March.
            Assert.Equal("12-31..01-30 01-31..03-01 03-02..03-30 03-31..04-15", lCuts("months30na", new DateTime(2024, 4, 15)));
            // Here the first period starts at the range start, 1 January, and ends on the last
            // Sunday, 28 January.
            Assert.Equal("01-01..01-28 01-29..02-05", lCuts("monthe1su", new DateTime(2024, 2, 5)));

            // Cut-off periods read from a table: each period carries the legend of its own row.
            QSBaseTable lRows = new QSBaseTable("TimeUnits");
            // PeriodStartDate is the only DateTime column; the others are text.
            foreach (string lColumn in new[] { "TimeUnitText", "TimeUnitEnum", "PeriodStartDate", "LegendText" }) lRows.Columns.Add(lColumn, lColumn == "PeriodStartDate" ? typeof(DateTime) : typeof(string));
            // All three rows share the text "Fiscal", so they form one unit. Its periods start on
            // 1 January, 1 February (D+31) and 1 March (D+60 in the leap year).
            lRows.Rows.Add("Fiscal", "month", D, "P1");
            lRows.Rows.Add("Fiscal", "month", D.AddDays(31), "P2");
            // A legend with the format prefix is used as a date format for its period, so "MMM"
            // reads Mar.
            lRows.Rows.Add("Fiscal", "month", D.AddDays(60), "ProteusFormat:MMM");
            var lTable = new Proteus.Data.TimeUnits(D, new DateTime(2024, 3, 31));
            // The rows yield one unit.
            Assert.Equal(1, lTable.AddTimeUnits(lRows, ""));
            Assert.Equal(new[] { "P1", "P2", "Mar" }, lTable[0].GetChanged().Select(t => t.Value));
            // D+10, 11 January, falls in the first period, whose legend is P1.
            Assert.Equal("P1", lTable[0].GetUnitStr(D.AddDays(10)));
        }
        [Fact]
        public void SplitHistogramTableHasOneRowPerSplitValue()
        {
            MainDataSet lData = LoadWorkspace();
            BaseTimeUnit lWeeks = Proteus.Data.TimeUnits.CreateTimeUnit(D.AddDays(-7), D.AddDays(34), "Week", DateTimeMeasureUnit.Week, "[Week]", false, "", "en-US", DayOfWeek.Monday, true);
            PDSTableList lList = lData.PDSTableList;
            PeriodizationDataDictionary lDictionary = new PeriodizationDataDictionary(lData, gWorkspace, true, lData.ActiveFilterStrings, lData.Calendars, lList.Day_First, lList.Day_Last, -1, null, null);
            PFP lCost = Table(lData, "Tasks").PFPList[0];
            // Status has two values, Late and Open, so the field gives at least two split pages.
            Assert.True(lDictionary.AddSplitField(0, "Status", null) >= 2);
            // InitSplit periodizes the Cost PFP of data set 0 for each split value, starting at D.
            Assert.True(lDictionary.InitSplit(0, lCost, D, lData.Calendars, true));
            lDictionary.TimeUnit = lWeeks;

            ArrayList lSeries = new ArrayList();
            // One periodic series per split page, named after its value.
            foreach (PageData lPage in lDictionary.SplitDataList)
                lSeries.Add(new SeriesData(lPage.Name, lPage.Name, lPage.GetValue(), 0, 0, SeriesTypeEnum.Periodic, ChartType.SplitHistogram, "", 0, 0, PFPLineType.Point, true, 0, null, 0, 0, -1, lCost));
            // Only the weeks from D to D+27 become columns; "Status" is the split field.
            HistTable lHist = lDictionary.CreateHistTableSplitCopy(lWeeks.GetChanged(D, D.AddDays(27)), lSeries, DateTimeMeasureUnit.Week, "", false, D, D.AddDays(27), "Status", new ValueUnit("Cost", true, false), true, true);
            // Cells that are not doubles are read as 0 here, so empty weeks of a split row compare
            // as zeros.
            Func<string, double[]> lRow = c => lHist.Rows.Cast<HistDataRow>().Single(r => (string)r[0] == c).ItemArray.Skip(1).Select(v => v is double ? Math.Round((double)v, 6) : 0).ToArray();
            // T1 and T3 are late, T2 is open.
            Assert.Equal(new[] { 62.5, 37.5, 0, 0 }, lRow("Late"));
            // T2's 200 falls over two weeks; T4 adds nothing.
            Assert.Equal(new double[] { 0, 0, 100, 100 }, lRow("Open"));
            Assert.Equal(new[] { 62.5, 37.5, 100, 100 }, lRow("Total Sum"));
        }

        [Fact]
        public void BindingSourcesShareTheCurrentRowAndChildrenFollowTheirParent()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks"), lLinks = Table(lData, "Links");
            QSBindingSourceList lSources = new QSBindingSourceList();
            QSBindingSource lTaskSource = lSources.Add(lTasks);
            // Adding the same table again returns the existing source, not a second one.
            Assert.Same(lTaskSource, lSources.Add(lTasks));
            // Tasks has no parent, so no source is found for its parent.
            Assert.Null(lSources.Find(lTasks.Parent_PDS));
            // The parent source gets its view of the Tasks rows before the child is bound through
            // it.
            lTaskSource.DataSource = lTasks.GetFilteredDataView("");
            // As a data layout binds a child table: through the parent's source and the relation.
            QSBindingSource lLinkSource = lSources.Add(lLinks);
            Assert.Same(lTaskSource, lSources.Find(lLinks.Parent_PDS));
            // Binding the child to the parent's source, with the relation name as member, makes it
            // show only the current parent row's links.
            lLinkSource.DataSource = lSources.Find(lLinks.Parent_PDS);
            lLinkSource.DataMember = lLinks.RelationsName;
            // Find returns T1's position, and setting Position makes T1 the current row.
            lTaskSource.Position = lTaskSource.Find("ID", "T1");
            // Sorting the IDs removes any dependence on row order.
            Assert.Equal(new[] { "L1", "L3" }, lLinkSource.Cast<DataRowView>().Select(r => (string)r["LinkID"]).OrderBy(i => i).ToArray());
            Assert.Same(lTasks, lTaskSource.PDSTable);
            lSources.EndEdit();
        }
    }
}
