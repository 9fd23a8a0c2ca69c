/*
 * Builds a small Tasks and Items workspace from in-memory sample tables, loads it into a
 * MainDataSet and checks what loading, filtering, validation, saving, shadow data, XML export and
 * periodizing produce. Each test starts with LoadWorkspace, which makes a fresh repository,
 * registers the sample tables either as XML sources or as SQL sources, and defines two data sets
 * linked as parent and child. An optional callback changes the workspace before it is loaded. The
 * expected values in the asserts are traced from the sample rows built in SampleTables.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using Garlevan.Project.Timephasing;
using Xunit;

namespace Proteus.Tests
{
    /// <summary>
    /// A workspace of two data sets, Tasks and their Items, loaded into a MainDataSet from XML
    /// files (XML data sources) or from an SQLite file through ODBC (SQL data sources).
    /// </summary>
    public class DataTests : RepositoryTests
    {
        /// <summary>
        /// In the sample data, T1 runs from D to D+9 at 50% progress and is Open, and T2 runs from
        /// D+14 to D+27 and is Closed. Items I1 and I2 belong to T1 and I3 belongs to T2. Periods
        /// holds two pre-periodized values for T1, and Notes holds one note for T1 that is later
        /// read as shadow data.
        /// </summary>
        static DataTable[] SampleTables()
        {
            DataTable lTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime), "Progress", typeof(double), "Status", typeof(string), "Cost", typeof(double));
            lTasks.Rows.Add("T1", "Design", D, D.AddDays(9), 50.0, "Open", 100.0);
            lTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(27), 0.0, "Closed", 200.0);
            DataTable lItems = NewTable("Items", "ItemID", typeof(string), "TaskID", typeof(string), "Text", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            lItems.Rows.Add("I1", "T1", "a", D, D.AddDays(2));
            lItems.Rows.Add("I2", "T1", "b", D.AddDays(3), D.AddDays(4));
            lItems.Rows.Add("I3", "T2", "c", D.AddDays(15), D.AddDays(16));
            // I4 points at a task T9 that is absent from Tasks, and it must stay that way for the
            // orphan asserts. Its finish of D+31 is also the value that the orphan row and the
            // project day range are checked against.
            lItems.Rows.Add("I4", "T9", "lost", D.AddDays(30), D.AddDays(31));
            DataTable lPeriods = NewTable("Periods", "ID", typeof(string), "Date", typeof(DateTime), "PV01", typeof(double));
            lPeriods.Rows.Add("T1", D.AddDays(6), 40.0);
            lPeriods.Rows.Add("T1", D.AddDays(13), 60.0);
            DataTable lNotes = NewTable("Notes", "ID", typeof(string), "Note", typeof(string));
            lNotes.Rows.Add("T1", "n1");
            return new[] { lTasks, lItems, lPeriods, lNotes };
        }

        /// <summary>
        /// pSql chooses SQL sources over XML files. pConfigure runs after both data sets are
        /// defined and before Load, so the PFPs, shadow items or limits it adds are seen by the
        /// load.
        /// </summary>
        MainDataSet LoadWorkspace(bool pSql = false, Action<Workspace> pConfigure = null)
        {
            NewRepository();
            // The SQL branch hands all sample tables over in one call, while the XML branch
            // registers one source per table.
            if (pSql) AddSqlSources(SampleTables(), "Text", "Start", "Finish");
            else foreach (DataTable lTable in SampleTables()) AddXmlSource(lTable);

            Workspace lWorkspace = NewWorkspace();
            // Tasks is data set 0 and has Progress mapped, which gives its rows a progress date.
            // Its ID column is the key that the Items refer to.
            lWorkspace.DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish", ColumnProgress = "Progress", DefaultColor = "Blue" });
            lWorkspace.DataSets.Find(0).PrePeriodicDataSources.Add(new PrePeriodizedDataSource { DataSourceID = "dsPeriods" });
            // Items is data set 1 under ParentIndex 0. Each item's TaskID is matched against a
            // task ID, which gives the parent relation and the child lists asserted in the first
            // test.
            lWorkspace.DataSets.Add(new ProteusDataSet { Index = 1, ParentIndex = 0, Caption = "Items", DataSourceID = "dsItems", ColumnUniqueID = "ItemID", ColumnParentID = "TaskID", ColumnDescription = "Text", ColumnStart = "Start", ColumnFinish = "Finish", DefaultColor = "Red" });
            if (pConfigure != null) pConfigure(lWorkspace);
            return Load(lWorkspace);
        }

        [Fact]
        public void MainDataSetLoadsTheWorkspaceIntoRelatedTables()
        {
            // The two data sets give two PDSTables at levels 1 and 2. All four items load,
            // including I4, whose parent is missing.
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks"), lItems = Table(lData, "Items");
            Assert.Equal(2, lData.PDSTableList.Count);
            Assert.Equal(new[] { 1, 2 }, new[] { lTasks.Level, lItems.Level });
            Assert.Equal(lTasks.Index, lItems.Parent_PDS);
            Assert.Equal(4, lItems.Rows.Count);

            PDSTableRow lT1 = Row(lData, "Tasks", "T1");
            Assert.Equal(new[] { "I1", "I2" }, lT1.Children.Select(c => (string)c.UniqueID).ToArray());
            Assert.Same(lT1, Row(lData, "Items", "I1").ParentPDSTableRow);
            Assert.Equal("Design", lT1.Description);
            // The asserted value is Start plus the progress share of the span: T1 spans D to D+9
            // at 50%, so D + 9 × 0.5 = D+4.5.
            Assert.Equal(D.AddDays(4.5), lT1._ProgressDate);
            Assert.Equal("Design", lItems.Rows.Find("I2").GetParentRow(lItems.RelationsName)["Name"]);
            // _ParentStart on an item holds its task's start, which is D for T1. _ChildCount on T1
            // counts its two items, I1 and I2.
            Assert.Equal(D, lItems.Rows.Find("I2")["_ParentStart"]);
            Assert.Equal(2, lT1["_ChildCount"]);
            // Both Periods rows, which belong to T1, land in the single periodic table of Tasks.
            Assert.Equal(2, lTasks.PeriodicTables.Single().Rows.Count);

            // The item whose task is missing hangs under the orphan row of its table.
            PDSTableRow lLost = Row(lData, "Items", "I4");
            Assert.True(lLost._IsOrphan);
            Assert.Equal("Orphan_Items", lLost.ParentPDSTableRow.UniqueID);
            // The orphan row takes its finish from I4, its only child, which finishes at D+31.
            Assert.Equal(D.AddDays(31), lLost.ParentPDSTableRow.Finish);

            // The calendars span the project; the loaded data counts as unchanged.
            Assert.NotNull(lData.Calendars.Find("-1", false));
            // Day_First and Day_Last must cover every row, from D through the D+31 set by I4.
            Assert.True(lData.PDSTableList.Day_First <= D && lData.PDSTableList.Day_Last >= D.AddDays(31));
            Assert.Equal(D, lT1._Original_Start);
            Assert.False(lData.DataHasChanged());

            // Loaded again, the data set rebuilds its tables afresh.
            Assert.True(lData.InitDataAndEngine(true, gRepository.Connections, gRepository.DataSources, gRepository.AccessControl, "user"));
            // After the reload, the new tables and their periodic table must point back at lData
            // as their DataSet.
            Assert.Equal(2, lData.PDSTableList.Count);
            Assert.Same(lData, Table(lData, "Items").DataSet);
            Assert.Same(lData, Table(lData, "Tasks").PeriodicTables.Single().DataSet);

            // A data set that fails to load leaves its place to the next one.
            gWorkspace.DataSets.Insert(0, new ProteusDataSet { Index = 2, Caption = "Notes", DataSourceID = "dsNotes", ColumnUniqueID = "ID", DefaultColor = "0xFF0000" });
            // The Notes set is inserted ahead of Tasks, with Index 2 and no date columns. The
            // asserts expect the same two tables and an intact T1 to I1 link.
            lData = Load(gWorkspace);
            Assert.Equal(2, lData.PDSTableList.Count);
            Assert.Same(Row(lData, "Tasks", "T1"), Row(lData, "Items", "I1").ParentPDSTableRow);
        }

        [Fact]
        public void GridFilterOnParentReachesItsChildren()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTable lTasks = Table(lData, "Tasks"), lItems = Table(lData, "Items");
            // The filter is set on the Tasks index, and only T1 has Status Open.
            lData.ActiveFilterStrings.SetActiveFilterString("[Status] = 'Open'", lTasks.Index);

            // GetParentFilter turns the Tasks filter into a filter for Items, so only the children
            // of T1 pass. I3, which belongs to T2, and the orphan I4 drop out.
            string lFilter = lData.ActiveFilterStrings.GetParentFilter(lData.PDSTableList, lItems);
            Assert.Equal(new[] { "I1", "I2" }, lItems.GetFilteredDataView(lFilter).Cast<DataRowView>().Select(r => (string)r["ItemID"]).ToArray());

            // DoFilterChange applies the active filters to the rows themselves, and the result
            // shows in each row's ValidData.
            Assert.True(lData.PDSTableList.DoFilterChange(lData.ActiveFilterStrings));
            Assert.True(Row(lData, "Items", "I1").ValidData);
            Assert.False(Row(lData, "Items", "I3").ValidData);

            // The filtered copy keeps one task and that task's two items.
            PSDataSet lFiltered = lData.GetFilteredPDSDataSet(lData.ActiveFilterStrings);
            Assert.Equal(1, lFiltered.Tables[lTasks.TableName].Rows.Count);
            Assert.Equal(2, lFiltered.Tables[lItems.TableName].Rows.Count);
        }

        [Fact]
        public void ChangedRowsBecomeTheSaveListAndAreWrittenBack()
        {
            // SQL sources are needed here because the statements are written back through the
            // conSql connection, which is read again below.
            MainDataSet lData = LoadWorkspace(true);
            PDSTable lItems = Table(lData, "Items");
            // The test makes three kinds of change: an edited finish on I1, a deleted I2, and a
            // new I5 copied from I3 whose text holds a single quote.
            Row(lData, "Items", "I1").Finish = D.AddDays(3);
            Row(lData, "Items", "I2").Delete();
            DataRow lNew = lItems.NewRow();
            lNew.ItemArray = lItems.Rows.Find("I3").ItemArray;
            lNew["ItemID"] = "I5";
            lNew["Text"] = "O'Neil";
            lItems.Rows.Add(lNew);
            Assert.True(lData.DataHasChanged());

            // BuildSaveDataList gives one statement per changed row, three here. The asserts
            // expect dates written as quoted 'yyyy-MM-dd HH:mm:ss' text and a single quote doubled
            // inside string values.
            lItems.BuildSaveDataList(true);
            SaveDataList lList = lItems.SaveDataList;
            Assert.Equal(3, lList.Count);
            Assert.Equal(0, lList.NumberInError);
            Assert.Contains(lList, s => s.SQL.StartsWith("UPDATE Items") && s.SQL.Contains("[Finish] = '2024-01-04 00:00:00'"));
            Assert.Contains(lList, s => s.SQL.StartsWith("INSERT INTO Items") && s.SQL.Contains("'O''Neil'"));
            Assert.Contains(lList, s => s.Delete && s.SQL.StartsWith("DELETE FROM Items"));

            // As DialogSaveData.Save: each statement goes through the row's connection.
            foreach (SaveData lSave in lList.ToList())
            {
                // Save returns false on failure, and its RowError becomes the assert message. The
                // loop walks a ToList copy of the save list, and a deleted row is removed from the
                // table once its DELETE has run.
                Assert.True(lSave.CanUpdateDataRow.Save(lSave.SQL, false), lSave.CanUpdateDataRow.RowError);
                lSave.SetSaveOK();
                if (lSave.Delete) lItems.Rows.Remove(lSave.CanUpdateDataRow);
            }
            // Items is read back through the same connection, ordered by ItemID. I2 is gone and I5
            // is present, I1 carries the new finish of D+3, and I5's text keeps its quote.
            DataTable lStored = ((SqlDataConnectionBase)gRepository.Connections.Find("conSql")).GetDataTable("SELECT ItemID, Text, Finish FROM Items ORDER BY ItemID");
            Assert.Equal(new[] { "I1", "I3", "I4", "I5" }, lStored.Rows.Cast<DataRow>().Select(r => (string)r["ItemID"]).ToArray());
            Assert.Equal(D.AddDays(3), Convert.ToDateTime(lStored.Rows[0]["Finish"]));
            Assert.Equal("O'Neil", lStored.Rows[3]["Text"]);
        }

        [Fact]
        public void ShadowDataJoinsTheRowsOfItsDataSet()
        {
            // The shadow item reads Note from the Notes table over conSql for the Tasks data set.
            // Only T1 has a matching Notes row, so only T1 gets the note, _HasShadow set and one
            // external row.
            MainDataSet lData = LoadWorkspace(true, w => w.DataSets.Find(0).ShadowDataItems.Add(new ShadowDataItem { EntityID = "sh", DataConnectionID = "conSql", TableNameSelect = "Notes", FieldListSelect = { "Note" }, Type = ShadowType.Advanced }));
            Assert.Equal("n1", Row(lData, "Tasks", "T1")["Note"]);
            Assert.True((bool)Row(lData, "Tasks", "T1")["_HasShadow"]);
            Assert.False((bool)Row(lData, "Tasks", "T2")["_HasShadow"]);
            Assert.Single(Row(lData, "Tasks", "T1").ExternalTableRowList.Data);
        }

        [Fact]
        public void SaveToXmlFileCanBeReadBack()
        {
            MainDataSet lData = LoadWorkspace();
            string lFile = Path.Combine(gFolder, "saved.xml");
            // The file is read with a plain DataSet. The asserts show that the row count, the
            // typed dates and the Tasks to Items relation all survive the round trip.
            lData.SaveToXmlFile(lFile);

            DataSet lRead = new DataSet();
            lRead.ReadXml(lFile);
            PDSTable lItems = Table(lData, "Items");
            Assert.Equal(lItems.Rows.Count, lRead.Tables[lItems.TableName].Rows.Count);
            DataRow lI2 = lRead.Tables[lItems.TableName].Select("ItemID = 'I2'")[0];
            Assert.Equal(D.AddDays(4), lI2["Finish"]);
            Assert.Equal("Design", lI2.GetParentRow(lItems.RelationsName)["Name"]);
        }

        [Fact]
        public void PeriodizerSpreadsARowValueOverItsCalendar()
        {
            // Cost is spread from start to finish. T1's 100 over its 8 working days gives 12.5 a
            // day, D+5 is a non-working day with 0, and the days sum back to 100.
            MainDataSet lData = LoadWorkspace(false, w => w.DataSets.Find(0).PFPs.Add(new PFP { FieldName = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish }));
            PDSTable lTasks = Table(lData, "Tasks");
            PDSTableRow lT1 = Row(lData, "Tasks", "T1");
            // Constructing the PeriodizableRow links it to T1 as LastUsedPeriodizableRow.
            ActivityCollection lActivities = new ActivityCollection { new PeriodizableRow(lT1, lT1.Start, lT1.Finish, lT1.Progress, 0, 0, lTasks.PFPList.Count, lT1.ProfileId, lTasks.SpreadProfileCollection, "") };
            Assert.Same(lActivities[0], lT1.LastUsedPeriodizableRow);

            TimephasedDataCollection lDaily = lData.Periodizer.GetData(lData.Periodizer.Periodize(lActivities, ""), 0, null);
            // 2024-01-01 to 2024-01-10 holds 8 working days of the default calendar (weekend 6,7).
            Assert.Equal(12.5, lDaily.GetItem(D.AddDays(4)).Value.Value, 6);
            Assert.Equal(0, lDaily.GetItem(D.AddDays(5)).Value.Value, 6);
            Assert.Equal(100, lDaily.Sum(d => d.Value.Value), 6);
        }

        [Fact]
        public void PeriodizedDateRangeSpansEveryTable()
        {
            // Both data sets spread Cost, so both take part in the date range.
            MainDataSet lData = LoadWorkspace(false, w => { w.DataSets.Find(0).PFPs.Add(new PFP { FieldName = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish }); w.DataSets.Find(1).PFPs.Add(new PFP { FieldName = "Cost", Type = PFPType.Field, SpreadType = PFPSpreadType.StartToFinish }); });
            PDSTableRow lI4 = Row(lData, "Items", "I4");
            // Moving I4 into the range D+3 to D+5 removes its D+31 finish, so the maximum must now
            // come from T2 in Tasks.
            lI4.Start = D.AddDays(3);
            lI4.Finish = D.AddDays(5);
            PDSTableList lList = lData.PDSTableList;
            Proteus.Data.PeriodizationDataDictionary lDictionary = new Proteus.Data.PeriodizationDataDictionary(lData, gWorkspace, true, lData.ActiveFilterStrings, lData.Calendars, lList.Day_First, lList.Day_Last, -1, null, null);
            lDictionary.InitDefaultData();
            Assert.True(lDictionary.Init("", D, true));
            DateTime lMin, lMax;
            lDictionary.CalcCurrMinMaxDates(out lMin, out lMax);
            // With I4 moved, the Items end on 17 January (I3) and the Tasks on 28 January (T2): the
            // range spans both tables, not only the last one in the list.
            Assert.Equal(D, lMin);
            Assert.True(lMax > D.AddDays(27));
        }

        [Fact]
        public void RowDatesAreValidatedAndMended()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTableRow lI1 = Row(lData, "Items", "I1");
            Assert.True(lI1.ValidateData());

            // With mending turned off, a finish before the start stays as it is set. ValidateData
            // then fails and records the error under Finish.
            lI1.DoAdjustInvalidStartAndFinish = false;
            lI1.Finish = D.AddDays(-2);
            Assert.False(lI1.ValidateData());
            Assert.True(lI1.ErrorMsgHashTable.ContainsKey("Finish"));
            Assert.NotEqual("", lI1.GetColumnError("Finish"));

            lI1.DoAdjustInvalidStartAndFinish = true;
            // Mending moves the finish to the start, which makes the row valid again and clears
            // the column error.
            lI1.AdjustInvalidStartAndFinish(true);
            Assert.Equal(lI1.Start, lI1.Finish);
            Assert.True(lI1.ValidateData());
            Assert.Equal("", lI1.GetColumnError("Finish"));
        }

        [Fact]
        public void ChildDatesOutsideTheParentRangeAreReported()
        {
            // Items are limited to their parent's start and finish, and a breach is treated as a
            // stop sign.
            MainDataSet lData = LoadWorkspace(false, w => { w.DataSets.Find(1).LimitationType = UpdateLimitiationType.LimitToStartAndFinishBounds; w.DataSets.Find(1).LimitationAction = UpdateLimitationActionType.Stopsign; });
            PDSTableRow lI2 = Row(lData, "Items", "I2");
            Assert.True(lI2.ValidateData());
            // I2's task T1 runs from D to D+9, so a start of D-1 and a finish of D+10 each fall
            // outside that range, and each is reported under its own column.
            lI2.Start = D.AddDays(-1);
            Assert.False(lI2.ValidateData());
            Assert.Contains("earliest start", (string)lI2.ErrorMsgHashTable["Start"]);
            lI2.Start = D;
            lI2.Finish = D.AddDays(10);
            Assert.False(lI2.ValidateData());
            Assert.True(lI2.ErrorMsgHashTable.ContainsKey("Finish"));
        }

        [Fact]
        public void CalendarCountsWorkingDays()
        {
            MainDataSet lData = LoadWorkspace();
            // Calendar "-1" is the default calendar that loading creates, checked earlier in the
            // first test.
            Calendar lCalendar = lData.Calendars.Find("-1", false);
            // There are 8 working days between D and D+9, and the count is the same with the
            // bounds reversed.
            Assert.Equal(8, lCalendar.GetWorkdayHours(D, D.AddDays(9)));
            Assert.Equal(8, lCalendar.GetWorkdayHours(D.AddDays(9), D));
            // Both searches land on D+7 because they skip D+5 and D+6, the weekend of this
            // calendar.
            Assert.Equal(D.AddDays(7), lCalendar.FindDateXWorkdaysFromDateY(D, 6));
            Assert.Equal(D.AddDays(7), lCalendar.FindFirstWorkdayXDaysAhead(D, 5));
            // T1's _WorkDays matches the 8 counted above, and T1 uses this same calendar object.
            Assert.Equal(8, Row(lData, "Tasks", "T1")._WorkDays);
            Assert.Same(lCalendar, Row(lData, "Tasks", "T1").Calendar);
        }
    }
}
