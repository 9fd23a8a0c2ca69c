/*
 * Exercises the data layer's rules: how the level tables navigate, filter, date-range, script and
 * save, along with calendars, name and value formatting, layout folders, persisted data and shadow
 * rows. Most tests build a fresh repository with a four-level workspace through LoadWorkspace,
 * then assert on the tables it loads. The other tests build the object under test directly. Each
 * test starts from NewRepository, so no state carries from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using Garlevan.Project.Timephasing;
using Xunit;
using DataGeneralUtil = BRAVEBEX.Proteus.Data.Util.GeneralUtil;

namespace Proteus.Tests
{
    /// <summary>
    /// The rules under the data jobs, on a workspace of four nested data sets
    /// (Tasks, Items, Parts, Bits) read from XML files.
    /// </summary>
    public class DataRulesTests : RepositoryTests
    {
        /// <summary>One level: rows of (id, parent id, start day) as an XML file behind an XML source.</summary>
        void AddLevel(string pName, string pKey, string pParentKey, params object[] pRows)
        {
            // The key column is added first, so column 0 of any view over these tables is the
            // row's ID, which the filter tests read back.
            DataTable lTable = new DataTable(pName);
            lTable.Columns.Add(pKey, typeof(string));
            if (pParentKey != null) lTable.Columns.Add(pParentKey, typeof(string));
            lTable.Columns.Add("Status", typeof(string));
            lTable.Columns.Add("Start", typeof(DateTime));
            lTable.Columns.Add("Finish", typeof(DateTime));
            // pRows is read in groups of four: id, parent id, status, day offset. A count that is
            // not a multiple of four would index past the end.
            for (int i = 0; i < pRows.Length; i += 4)
            {
                DataRow lRow = lTable.NewRow();
                lRow[pKey] = pRows[i];
                if (pParentKey != null) lRow[pParentKey] = pRows[i + 1];
                lRow["Status"] = pRows[i + 2];
                lRow["Start"] = D.AddDays((int)pRows[i + 3]);
                // Every row spans four days after its start. The latest row, B2 at day 17,
                // therefore finishes at day 21, which sets the project's last day.
                lRow["Finish"] = D.AddDays((int)pRows[i + 3] + 4);
                lTable.Rows.Add(lRow);
            }
            AddXmlSource(lTable);
        }

        /// <summary>
        /// pConfigure runs after the four data sets are defined but before Load, so a test can
        /// change the workspace before any data is read.
        /// </summary>
        MainDataSet LoadWorkspace(Action<Workspace> pConfigure = null)
        {
            NewRepository();
            // T2 is the only Closed row, and every lower row hangs from exactly one parent. T1 and
            // T2 each head a single chain of one Item, Part and Bit, so a filter on Tasks decides
            // which chain survives.
            AddLevel("Tasks", "ID", null, "T1", null, "Open", 0, "T2", null, "Closed", 14);
            AddLevel("Items", "ItemID", "TaskID", "I1", "T1", "Open", 1, "I2", "T2", "Open", 15);
            AddLevel("Parts", "PartID", "ItemID", "P1", "I1", "Open", 2, "P2", "I2", "Open", 16);
            AddLevel("Bits", "BitID", "PartID", "B1", "P1", "Open", 3, "B2", "P2", "Open", 17);
            Workspace lWorkspace = NewWorkspace();
            lWorkspace.CalendarMarginDays = 10;
            lWorkspace.TimeNowDate = "DateTime.Parse(\"2024-01-03\")";
            string[] lNames = { "Tasks", "Items", "Parts", "Bits" }, lKeys = { "ID", "ItemID", "PartID", "BitID" };
            for (int i = 0; i < 4; i++)
                lWorkspace.DataSets.Add(new ProteusDataSet { Index = i, ParentIndex = i == 0 ? (int?)null : i - 1, Caption = lNames[i], DataSourceID = "ds" + lNames[i], ColumnUniqueID = lKeys[i],
                    ColumnParentID = i == 0 ? null : lKeys[i - 1] == "ID" ? "TaskID" : lKeys[i - 1], ColumnStart = "Start", ColumnFinish = "Finish" });
            if (pConfigure != null) pConfigure(lWorkspace);
            return Load(lWorkspace);
        }

        static string[] Names(IEnumerable<PDSTable> pTables) { return pTables.Select(t => t.Name).ToArray(); }

        [Fact]
        public void TableListNavigatesTheLevels()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTableList lList = lData.PDSTableList;
            PDSTable lTasks = lList.GetPDSTable(0), lBits = lList.GetPDSTableByName("Bits");
            // Level counts from 1 while the table index counts from 0, and an index past the last
            // table gives null instead of throwing.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(0, 4).Select(i => lList.GetPDSTable(i).Level));
            Assert.Null(lList.GetPDSTable(4));
            Assert.Same(lTasks, lList.GetTopLevelPDSTable());
            // Walking up from Bits, n levels stop at the top: 3 reaches Tasks, and 9 still returns
            // Tasks rather than null.
            Assert.Equal(new[] { "Parts", "Items", "Tasks", "Tasks" }, new[] { 1, 2, 3, 9 }.Select(n => lList.GetParentPDSTable(lBits, n).Name));
            Assert.Null(lList.GetParentPDSTable(lTasks, 1));
            Assert.Equal(2, lList.GetPDSIndexFromName("Parts"));
            Assert.Equal(-1, lList.GetPDSIndexFromName("None"));
            Assert.Equal(new[] { "Items" }, Names(lList.GetChildenPDSTables(0, false)));
            // With false only direct children come back; with true all descendants come back. The
            // integer overload picks the descendants on one level: 3 gives Parts, 4 gives Bits,
            // and 5 gives null.
            Assert.Equal(new[] { "Items", "Parts", "Bits" }, Names(lList.GetChildenPDSTables(0, true)));
            Assert.Equal(new[] { "Parts" }, Names(lList.GetChildenPDSTables(0, 3)));
            Assert.Equal(new[] { "Bits" }, Names(lList.GetChildenPDSTables(0, 4)));
            Assert.Null(lList.GetChildenPDSTables(0, 5));
            Assert.Null(lList.GetChildenPDSTables(-1, true));
            Assert.Equal(new[] { "Bits" }, Names(lList.GetPDSTablesByLevel(4)));
            Assert.Same(lBits, lList.GetPDSTableByRelationName(lBits.RelationsName));
        }

        [Fact]
        public void DateRangeTakesTheMarginAndTheProjectDates()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTableList lList = lData.PDSTableList;
            // The project range runs from the earliest Start (day 0) to the latest Finish (day
            // 21). The outer range adds the 10-day margin on both sides, giving -10 and 31.
            Assert.Equal(D, lList.ProjectDay_First);
            Assert.Equal(D.AddDays(21), lList.ProjectDay_Last);
            Assert.Equal(D.AddDays(-10), lList.Day_First);
            Assert.Equal(D.AddDays(31), lList.Day_Last);

            gRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "SYSTEM_PROJECTSTARTDATE", ValueExpression = "DateTime.Parse(\"2023-12-01\")" });
            gRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "SYSTEM_PROJECTFINISHDATE", ValueExpression = "DateTime.Parse(\"2024-01-05\")" });
            // The expressions are added to the repository and the workspace is registered among
            // the loaded workspaces before FindMinMaxDate recomputes the range.
            gRepository.LoadedWorkspaces.Add(lData.Workspace);
            Assert.True(lList.FindMinMaxDate(0, D));
            // The first day takes the expression's start date as it stands, with no margin. The
            // last day comes out at day 21, the latest Finish.
            Assert.Equal(new DateTime(2023, 12, 1), lList.Day_First);
            Assert.Equal(D.AddDays(21), lList.Day_Last);
        }

        [Fact]
        public void FiltersOfAllAncestorsReachTheLowestLevel()
        {
            MainDataSet lData = LoadWorkspace();
            PDSTableList lList = lData.PDSTableList;
            ActiveFilterStringList lFilters = lData.ActiveFilterStrings;
            PDSTable lParts = lList.GetPDSTableByName("Parts"), lBits = lList.GetPDSTableByName("Bits");
            Assert.False(lFilters.HasFilter());
            Assert.True(lFilters.SetActiveFilterString("[Status] = 'Open'", 0));
            // Setting the same text again reports no change. The list still stays dirty from the
            // first call.
            Assert.False(lFilters.SetActiveFilterString("[Status] = 'Open'", 0));
            Assert.True(lFilters.IsDirty);
            Assert.True(lFilters.HasFilter());

            // Each lookup takes the table's view filtered by its own condition together with those
            // of all its ancestors. The result is the list of IDs from column 0.
            Func<PDSTable, string[]> lVisible = t => lList.GetPDSTableByName(t.Name).GetFilteredDataView(lFilters.GetParentFilter(lList, t)).Cast<DataRowView>().Select(r => (string)r[0]).ToArray();
            // Only T1 is Open, so only its chain T1, I1, P1, B1 passes, and B1 is the one Bit
            // left.
            Assert.Equal(new[] { "B1" }, lVisible(lBits));
            lFilters.SetActiveFilterString("[PartID] = 'P2' OR [PartID] = 'P1'", lParts.Index);
            lFilters.SetActiveFilterString("[BitID] <> 'B1'", lBits.Index);
            // P2 matches its own condition but its task T2 is Closed. P1 alone remains, and the
            // Bits condition then removes B1, its only Bit.
            Assert.Equal(new[] { "P1" }, lVisible(lParts));
            Assert.Empty(lVisible(lBits));
            // The text lists only the levels that carry a condition, each under its caption. Items
            // has none and is left out.
            Assert.Equal("Tasks:[Status] = 'Open', Parts:[PartID] = 'P2' OR [PartID] = 'P1', Bits:[BitID] <> 'B1'", lFilters.GetFilterText(lList));

            lFilters.SetActiveFilterString(null, lBits.Index);
            Assert.True(lList.DoFilterChange(lFilters));
            // After DoFilterChange, each Bits row's ValidData reflects the chain: B1 under T1
            // stays valid, and B2 under the Closed T2 does not.
            Assert.Equal(new[] { true, false }, lBits.Rows.Cast<PDSTableRow>().Select(r => r.ValidData));
            Assert.Equal(new[] { "T1" }, lVisible(lList.GetPDSTable(0)));

            // Paging on a parent adds its own condition to the chain.
            lFilters.SetActiveFilterString("", 0);
            // With Tasks cleared, the page condition ItemID = I2 at level 1 joins the Parts
            // condition. Only B2, under I2 and P2, passes.
            Assert.Equal(new[] { "B2" }, lBits.GetFilteredDataView(lFilters.GetParentFilter(lList, lBits, 1, "ItemID", "I2")).Cast<DataRowView>().Select(r => (string)r[0]));

            ActiveFilterStringList lCopy = ActiveFilterStringList.Create(new DataFilter { Items = { new DataFilterItem(2, "[PartID] = 'P2' OR [PartID] = 'P1'"), new DataFilterItem(3, "") } }, "");
            // The copy holds an empty Bits condition, while the live list has an empty Tasks
            // condition and a null Bits condition. They still compare equal, so empty and absent
            // conditions count alike.
            Assert.True(lCopy.IsEqual(lFilters));
            lCopy.SetActiveFilterString("x", 9);
            Assert.False(lCopy.IsEqual(lFilters));
        }

        [Fact]
        public void ScriptNamesEachTableAfterItsOwnDataSet()
        {
            MainDataSet lData = LoadWorkspace();
            string lScript = lData.ScriptTableContents("Oracle", true, false);
            // The loaded table puts key, Start and Finish first, then the parent key and Status.
            // This differs from the column order of the XML source.
            Assert.Contains("CREATE TABLE Items(\"ItemID\" VARCHAR2(255),\"Start\" DATE,\"Finish\" DATE,\"TaskID\" VARCHAR2(255),\"Status\" VARCHAR2(255))", lScript);
            // B2's start and finish, days 17 and 21, are written as date-only to_date calls.
            Assert.Contains("INSERT INTO Bits VALUES ('B2',to_date('2024-01-18', 'yyyy-mm-dd'),to_date('2024-01-22', 'yyyy-mm-dd'),'P2','Open')", lScript);
            Assert.False(lData.DataHasChanged());
            lData.PDSTableList.GetPDSTable(3).Rows[0]["Status"] = "Done";
            // Changing one cell of a loaded row is enough for DataHasChanged to report true.
            Assert.True(lData.DataHasChanged());
        }

        static PDSBaseTable UpdatableTable(string pProvider)
        {
            // The table's SQL dialect comes from the provider named in this connection string.
            Repository.Current.Connections.Add(new OleDbDataConnection { EntityID = "ole", ConnectionString = "Provider=" + pProvider + ";Data Source=x" });
            PDSBaseTable lTable = new PDSBaseTable(0, new SqlDataSource { EntityID = "src", DataConnectionID = "ole" }, "Work", "ID", "", "Start", "Finish", "", "", new List<PFP>(), "dbo.Work",
                new List<string>(), new List<string> { "Name", "Hours: numeric" }, true, typeof(string), typeof(double), "");
            lTable.Columns.Add("Name", typeof(string));
            lTable.Columns.Add("Hours", typeof(double));
            lTable.Columns.Add("Other", typeof(string));
            // The key holds a quote, so every statement has to double it. AcceptChanges makes this
            // row the unchanged baseline.
            lTable.Rows.Add("W'1", D, D.AddDays(2), "Dig", 2.5, "x");
            lTable.AcceptChanges();
            return lTable;
        }

        [Fact]
        public void RowSqlWritesTheUpdatableFieldsInTheTargetDialect()
        {
            NewRepository();
            PDSBaseTable lTable = UpdatableTable("OraOLEDB.Oracle");
            PDSBaseTableRow lRow = (PDSBaseTableRow)lTable.Rows[0];
            lRow["Name"] = "O'Neil";
            Func<DataRow, DataRowState, bool, string> lSql = (r, s, d) => ((PDSBaseTableRow)r).GetUpdateSql(s, d).Replace("\r\n", "\n");
            // Only the updatable fields are set. Strings take the N'' form with quotes doubled,
            // and 2.5 stays a bare number.
            Assert.Equal("UPDATE dbo.Work\n    SET [Name] = N'O''Neil',\n\t[Hours] = 2.5\n    WHERE ID = N'W''1'\n    ", lSql(lRow, DataRowState.Modified, false));
            // Passing true also writes the dates, here in to_date form with the time of day.
            Assert.Contains("[Start] = to_date('2024-01-01 00:00:00', 'yyyy-mm-dd hh24:mi:ss')", lSql(lRow, DataRowState.Modified, true));
            Assert.Equal("DELETE FROM dbo.Work  \nWHERE ID = N'W''1'\n", lSql(lRow, DataRowState.Deleted, false));
            // A row that was loaded and then edited yields different spacing in the field list
            // than a freshly added row, and the assertions pin both exact texts.
            Assert.Equal("INSERT INTO dbo.Work([ID],[Name], [Hours])\nVALUES(N'W''1',N'O''Neil', 2.5)\n", lSql(lRow, DataRowState.Added, false));
            DataRow lNew = lTable.Rows.Add("W2", D, D, "New", 1.0, "y");
            // Hours of 1.0 is written as 1.
            Assert.Equal("INSERT INTO dbo.Work([ID], [Name], [Hours])\nVALUES(N'W2', N'New', 1)\n", lSql(lNew, DataRowState.Added, false));
            Assert.Equal("DELETE FROM dbo.Work  \nWHERE ID = N'W2'\n", lSql(lNew, DataRowState.Deleted, false));

            // Results of saves: a row error overrides the result, the error count follows resets.
            SaveDataList lList = new SaveDataList();
            lList.Add("a", "OK", SQLType.UpDate, lRow, null, false);
            lRow.RowError = "Locked";
            // A row carrying a RowError makes the entry's Result that error instead of the passed
            // "OK", and the entry counts as in error.
            SaveData lFailed = lList.Add("b", "OK", SQLType.UpDate, lRow, null, false);
            Assert.Equal("Locked", lFailed.Result);
            Assert.Equal(1, lList.NumberInError);
            Assert.Equal("Locked", lList.GetErrorString(null));
            lList[0].InError = true;
            // Setting InError directly leaves the count as it was. Only ResetNumberInError
            // recounts the entries, which then gives 2.
            Assert.Equal(1, lList.NumberInError);
            lList.ResetNumberInError();
            Assert.Equal(2, lList.NumberInError);
        }

        [Fact]
        public void DefaultCalendarCountsWorkdaysWithItsWeekend()
        {
            CalendarList lCalendars = new CalendarList();
            Calendar lCalendar = lCalendars.CreateDefaultCalendar(D, D.AddDays(30), "Default", 8, "5,6,6,9", D, "");
            // The default calendar already holds the key "-1", so adding another calendar under it
            // returns false.
            Assert.False(lCalendars.Add(new Calendar("-1", D, D, "", null), ""));
            Assert.True(lCalendars.Add(new Calendar("7", D, D.AddDays(30), "", new TimephaseCalendar("7", 8, D)), ""));
            // The return value is the number of calendars, here 2.
            Assert.Equal(2, lCalendars.SetAccumulatedWorkDays());
            Assert.Same(lCalendar, lCalendars.FindFirst());
            // With true an unknown key falls back to the first calendar; with false it gives null.
            Assert.Same(lCalendar, lCalendars.Find("none", true));
            Assert.Null(lCalendars.Find("none", false));
            Assert.Equal(new[] { "-1", "7" }, lCalendars.GetCalendarCollection().Keys.OrderBy(k => k));

            // Friday and Saturday are off: Monday to the next Monday holds 6 working days.
            Assert.Equal(6, lCalendar.GetWorkdayHours(D, D.AddDays(7)));
            // Days 4 to 10 hold the working days 6, 7, 8, 9 and 10; days 4 and 5 are off.
            Assert.Equal(5, lCalendar.GetWorkdayHours(D.AddDays(4), D.AddDays(10)));
            // An end date past the calendar's 30-day range gives 0.
            Assert.Equal(0, lCalendar.GetWorkdayHours(D, D.AddDays(99)));
            // From day 4, which is off, the next two working days are 6 and 7.
            Assert.Equal(D.AddDays(7), lCalendar.FindDateXWorkdaysFromDateY(D.AddDays(4), 2));
            // Four days ahead is day 4. Days 4 and 5 are off, so the first working day is 6.
            Assert.Equal(D.AddDays(6), lCalendar.FindFirstWorkdayXDaysAhead(D, 4));
            // Counting back from day 7 inclusive, the three working days are 7, 6 and 3.
            Assert.Equal(D.AddDays(3), lCalendar.GetStartDateXWorkDaysFromDateY(D.AddDays(7), 3));
            // From day 2 only days 2, 1 and 0 are available before the calendar begins, so asking
            // for nine ends one day before the start.
            Assert.Equal(D.AddDays(-1), lCalendar.GetStartDateXWorkDaysFromDateY(D.AddDays(2), 9));

            Calendar lNoWeekend = new CalendarList().CreateDefaultCalendar(D, D.AddDays(30), "", 8, "6,x", D, "");
            // With this weekend setting, day 5, which the calendar above treats as off, carries
            // working hours.
            Assert.True(lNoWeekend.TimephaseCalendar.GetWorkingHours(D.AddDays(5)) > 0);
        }

        [Fact]
        public void ScopeLeftOfTheCutoffFollowsTheSpread()
        {
            MainDataSet lData = LoadWorkspace();
            PSPeriodizer lPeriodizer = lData.Periodizer;
            // A cutoff at the start leaves 0 of the 80 hours, and a cutoff at the finish leaves
            // all 80.
            Assert.Equal(0, lPeriodizer.GetScopeLeftOfCutoff(80, -1, -1, D, D, D.AddDays(9)));
            Assert.Equal(80, lPeriodizer.GetScopeLeftOfCutoff(80, -1, -1, D.AddDays(9), D, D.AddDays(9)));
            // 2024-01-01 to 2024-01-10: 8 working days, 5 of them before the Saturday 6th.
            Assert.Equal(50, lPeriodizer.GetScopeLeftOfCutoff(80, -1, -1, D.AddDays(5), D, D.AddDays(9)).Value, 6);
            DataTable lHours = lData.GetCalendarWorkHoursInDataTable("-1", D.AddDays(4), D.AddDays(6));
            // One row per day is returned, both ends included, with float hours: day 4 works 8 and
            // days 5 and 6 are off in the workspace calendar.
            Assert.Equal(new object[] { 8f, 0f, 0f }, lHours.Rows.Cast<DataRow>().Select(r => r["WorkHours"]));
            Assert.Equal(D.AddDays(6), lHours.Rows[2]["WorkDate"]);
        }

        [Fact]
        public void GeneratedNamesAndSqlValuesKeepTheirLimits()
        {
            NewRepository();
            // A leading "Copy of " and the spaces are dropped from the title before it is joined
            // to the data set name.
            Assert.Equal("MyPlan_Tasks", DataGeneralUtil.GetAutoGeneratedPDSTableName(new Workspace { Title = "Copy of My Plan" }, "Tasks"));
            string lLong = DataGeneralUtil.GetAutoGeneratedPDSTableName(new Workspace { Title = new string('W', 40) }, "Work-Packages");
            // Hyphens are removed, and the title is cut to 18 characters so that the whole name is
            // 31 long.
            Assert.Equal(new string('W', 18) + "_WorkPackages", lLong);
            // A 35-character data set name is cut to 30 characters and the title is dropped, which
            // again gives 31 characters.
            Assert.Equal("_" + new string('P', 30), DataGeneralUtil.GetAutoGeneratedPDSTableName(new Workspace { Title = "Plan" }, new string('P', 35)));
            // "SQL" adds the N prefix, while "SQLMSACCESSGUID" leaves it out. The length 10 cuts
            // the 12-character text to 7 characters plus "...".
            Assert.Equal(new[] { "N'a''b'", "'a''b'", "'abcdefg...'" }, new[] { "SQL", "SQLMSACCESSGUID", "SQLX" }.Select(f => DataGeneralUtil.GetFormattedValue(f == "SQLX" ? "abcdefghijkl" : "a'b", f, 10)));
            Guid lGuid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            // The Oracle-style GUID format drops the dashes. For a date the same format drops the
            // time part.
            Assert.Equal("'0f8fad5bd9cb469fa16570867728950e'", DataGeneralUtil.GetFormattedValue(lGuid, "SQLORA"));
            Assert.Equal("to_date('2024-01-01', 'yyyy-mm-dd')", DataGeneralUtil.GetFormattedValue(D.AddHours(5), "SQLORA"));
            // Under "SQL", null becomes the word Null and true becomes 1. An empty format returns
            // the text unchanged.
            Assert.Equal(new[] { "Null", "1", "2.5", "x" }, new object[] { null, true, 2.5, "x" }.Select(v => DataGeneralUtil.GetFormattedValue(v, v is string ? "" : "SQL")));
            // Both paired and unclosed markup tags are stripped and only the visible text is kept.
            Assert.Equal("Bold red end", DataGeneralUtil.RemoveDevXpressMarkupFromText("<b>Bold</b> <color=255,0,0>red</color> <size=+2>end"));
        }

        [Fact]
        public void LayoutFoldersHoldTheDefaultsOfBothSides()
        {
            NewRepository();
            UserData lPublic = new UserData { Caption = "[Default]", Public = true, Updated = D }, lPrivate = new UserData { Caption = "[Default]", Updated = D.AddDays(1) };
            UserData lPlanData = new UserData { Caption = "Plan", Public = true }, lMine = new UserData { Caption = "Mine", Path = "Team" };
            UserDataList lLayouts = new UserDataList { lPublic, lPrivate, lPlanData, lMine };
            FolderHierarchyDataList lList = new FolderHierarchyDataList();
            Assert.Equal(4, lList.LoadData(lLayouts, DefaultLayoutSource.LastModified, ""));
            // Two layouts share the default caption. LastModified picks the private one, whose
            // Updated date is a day later, and Public picks the public one.
            Assert.Same(lPrivate, lList.DefaultFolderHierarchyData.UserData);
            lList.LoadData(lLayouts, DefaultLayoutSource.Public, "");
            Assert.Same(lPublic, lList.DefaultFolderHierarchyData.UserData);
            FolderHierarchyData lPlan = lList.Find(lPlanData);
            Assert.Equal("Public", lPlan.Parent.Name);
            Assert.Equal("Team", lList.Find(lMine).Parent.Name);
            // "Plan" already exists when compared without case, so the proposed name gets the
            // suffix 2.
            Assert.Equal("plan2", lList.CheckIfValidName("plan", new FolderHierarchyData(FolderType.Filter, Guid.NewGuid(), Guid.Empty, "", "", true, 1, false)));
            Assert.True(lList.CheckIfNameExists("PLAN", 1, true));
            // The same name is found or not depending on the boolean passed.
            Assert.False(lList.CheckIfNameExists("PLAN", 1, false));

            lPlan.Name = "PLAN";
            lPlan.Name = "Budget";
            // PreviousName holds the name before the latest change, and any rename marks the
            // folder dirty.
            Assert.Equal(new object[] { "PLAN", true }, new object[] { lPlan.PreviousName, lPlan.IsDirty });

            // A private path named like a public layout is a private folder of its own.
            UserData lRisks = new UserData { Caption = "Risks", Path = "Plan" };
            lList.LoadData(new UserDataList { lPlanData, lRisks }, DefaultLayoutSource.Public, "");
            FolderHierarchyData lFolder = lList.Find(lRisks).Parent;
            // The folder that holds Risks carries no layout of its own, even though it shares its
            // name with the public layout Plan.
            Assert.Equal(new object[] { "Plan", false, null }, new object[] { lFolder.Name, lFolder.IsPublic, lFolder.UserData });

            FolderHierarchyDataList lEmpty = new FolderHierarchyDataList();
            // With no layouts the count is still 2 and no default is chosen.
            Assert.Equal(2, lEmpty.LoadData(new UserDataList(), DefaultLayoutSource.Private, ""));
            Assert.Null(lEmpty.DefaultFolderHierarchyData);
        }

        [Fact]
        public void PersistedDataFillsATableWithoutTheSource()
        {
            NewRepository();
            DataTable lRows = new DataTable("DSTable");
            lRows.Columns.Add("Key", typeof(int));
            lRows.Rows.Add(7);
            StringWriter lWriter = new StringWriter();
            // The schema is written with the rows so that the string can be read back into a typed
            // table.
            lRows.WriteXml(lWriter, XmlWriteMode.WriteSchema);
            SqlDataSource lSource = new SqlDataSource { EntityID = "p", PersistedData = lWriter.ToString() };
            Assert.Equal(7, BRAVEBEX.Proteus.Data.Util.QSSQL.FillFromPersistedData(lSource, "").Rows[0]["Key"]);
            QSBaseTable lTable = BRAVEBEX.Proteus.Data.Util.QSSQL.GetTable(0, lSource);
            // A table filled from persisted data records PersistedData as its last executed SQL
            // instead of a query.
            Assert.Equal("PersistedData", lTable.LastExecutedSQL);
            Assert.False(BRAVEBEX.Proteus.Data.Util.QSSQL.LoadTable(lTable, true));
            // Text that does not parse as XML gives null instead of throwing.
            Assert.Null(BRAVEBEX.Proteus.Data.Util.QSSQL.FillFromPersistedData(new SqlDataSource { PersistedData = "<broken" }, ""));
            Assert.Same(lTable.Columns[0], BRAVEBEX.Proteus.Data.Util.QSSQL.FindColumnByFieldName(lTable.Columns, "Key"));
            // Field names are matched with case, so "key" does not find the column "Key".
            Assert.Null(BRAVEBEX.Proteus.Data.Util.QSSQL.FindColumnByFieldName(lTable.Columns, "key"));
        }

        [Fact]
        public void ShadowRowSqlQuotesColumnsAndKeepsTheSelection()
        {
            NewRepository();
            ExternalTable lShadow = new ExternalTable(0, 1, null, "Kind = 1", "", "Notes", "dbo.Notes", new List<string> { "Note" }, new List<string> { "Note", "Stamp = GETDATE()" },
                "ID", DataType.Shadow, true, false, ShadowType.Advanced, null, "", "");
            lShadow.Columns.Add("ID", typeof(string));
            lShadow.Columns.Add("Note", typeof(string));
            lShadow.PrimaryKey = new[] { lShadow.Columns["ID"] };
            lShadow.Rows.Add("k'1", "old");
            lShadow.AcceptChanges();
            ExternalTableRow lRow = (ExternalTableRow)lShadow.Rows[0];
            lRow["Note"] = "new";
            // The last part of the table name is bracketed. The WHERE clause joins the key to the
            // selection, and the expression field is written as it stands.
            Assert.Equal("UPDATE dbo.[Notes]\r\n    SET [Note] = N'new',\r\n\t[Stamp] = GETDATE()\r\n    WHERE (([ID] = N'k''1') AND (Kind = 1))\r\n    ", lRow.GetUpdateSql(DataRowState.Modified));
            Assert.Equal("INSERT INTO dbo.[Notes]([ID],[Note], [Stamp]) \r\n VALUES(N'k''1',N'new', GETDATE())", lRow.GetUpdateSql(DataRowState.Added));
            // Deletes produce no SQL for this shadow table.
            Assert.Null(lRow.GetUpdateSql(DataRowState.Deleted));
            // The name is built from the two index numbers, each padded to three digits.
            Assert.Equal("ExternalTable_Shadow_000_001", lShadow.GetTableName());

            ExternalTable lCanFail = new ExternalTable(0, 2, null, "", "", "Notes", "!Notes", new List<string>(), new List<string> { "Note" }, "ID", DataType.Shadow, true, false, ShadowType.Advanced, null, "", "");
            lCanFail.Columns.Add("ID", typeof(string));
            lCanFail.Columns.Add("Note", typeof(string));
            ExternalTableRow lNew = (ExternalTableRow)lCanFail.Rows.Add("k2", "n");
            // Here the "!" prefix is dropped from the name, and the insert carries only the Note
            // field, with no key or schema.
            Assert.Equal("INSERT INTO [Notes]([Note]) \r\n VALUES(N'n')", lNew.GetUpdateSql(DataRowState.Added));

            // A saved shadow row takes its changes as accepted; the list counts the tables once.
            SaveDataList lList = new SaveDataList();
            SaveData lSave = lList.Add(lRow.GetUpdateSql(DataRowState.Modified), "", SQLType.Shadow, lRow, null, false);
            lList.Add("x", "", SQLType.Shadow, lRow, null, false);
            lSave.InError = true;
            lSave.SetSaveOK();
            // SetSaveOK clears the error, sets the result to OK and accepts the row's changes, so
            // the row returns to Unchanged.
            Assert.Equal(new object[] { "OK", false, DataRowState.Unchanged }, new object[] { lSave.Result, lSave.InError, lRow.RowState });
            Assert.Equal("", lSave.ConnectionStr);

            // Both tables hold the columns ID and Note, so they compare equal; an empty table does
            // not.
            Assert.True(lShadow.ColumnsEqual(lCanFail));
            Assert.False(lShadow.ColumnsEqual(new DataTable()));
            Assert.True(lShadow.ContainsAllColumns(new DataTable { Columns = { "Note" } }));
            // ContainsAllColumns is true only when every column of the other table is present, so
            // the extra column Other fails it.
            Assert.False(lShadow.ContainsAllColumns(new DataTable { Columns = { "Note", "Other" } }));
        }
    }
}
