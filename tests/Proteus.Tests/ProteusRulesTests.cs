/*
 * Pins the exact output of the rule-level helpers beneath the jobs, so each expected string is
 * also a record of the format. The helpers cover SQL literal and name formatting per DatabaseType,
 * filter operators, week, quarter and time-now rules, workspace schedule dates, conversion and
 * text helpers, access control, GIS shapes, table scripting, connection strings, data source
 * lookups, form serialization and row loops. Dates are built from the fixed Wed field, so results
 * do not follow the clock, except where a fallback is compared with DateTime.Today on purpose.
 * Tests that touch expressions, workspaces, data sources or files first call NewRepository. The
 * culture-bound week checks swap the thread culture and restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraCharts;
using Xunit;
using AccessFlags = BRAVEBEX.Proteus.Configuration.Security.AccessFlags;

namespace Proteus.Tests
{
    /// <summary>
    /// The rules under the jobs (SQL text per dialect, operators, dates and time units,
    /// evaluator helpers, access control, serialization of form values).
    /// </summary>
    public class ProteusRulesTests : RepositoryTests
    {
        /// <summary>
        /// Most dates below derive from this value, such as Wed.AddHours(9) for a time-now with a
        /// clock part.
        /// </summary>
        static readonly DateTime Wed = new DateTime(2024, 1, 10); // a Wednesday, far from any today

        [Fact]
        public void SqlLiteralsAndTableNamesFollowTheDialect()
        {
            // Single quotes are doubled in every dialect, and MSSQL adds the N prefix for Unicode
            // text.
            Assert.Equal("'O''Neil'", SQL.SqlFormat("O'Neil", DatabaseType.MSAccess));
            Assert.Equal("N'O''Neil'", SQL.SqlFormat("O'Neil", DatabaseType.MSSQL));
            // An empty string, DBNull and DateTime.MinValue all become the bare word NULL.
            Assert.Equal("NULL", SQL.SqlFormat("", DatabaseType.MSSQL));
            Assert.Equal("NULL", SQL.SqlFormat(DBNull.Value, DatabaseType.Oracle));
            // Oracle datetimes are wrapped in to_date with a 24-hour pattern. MSSQL gets a quoted
            // literal with the time part.
            Assert.Equal("to_date('2024-01-10 13:05:00', 'yyyy-mm-dd hh24:mi:ss')", SQL.SqlFormat(Wed.AddHours(13).AddMinutes(5), DatabaseType.Oracle));
            Assert.Equal("'2024-01-10 00:00:00'", SQL.SqlFormat(Wed, DatabaseType.MSSQL));
            Assert.Equal("NULL", SQL.SqlFormat(DateTime.MinValue, DatabaseType.MSSQL));
            Guid vGuid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            // A Guid is wrapped in braces for MSAccess and in quotes for Oracle.
            Assert.Equal("{" + vGuid + "}", SQL.SqlFormat(vGuid, DatabaseType.MSAccess));
            Assert.Equal("'" + vGuid + "'", SQL.SqlFormat(vGuid, DatabaseType.Oracle));
            // Worked examples: booleans become 1 and 0, and numbers use '.' as the decimal point.
            // The byte array {10, 255} becomes the hex literal 0x0AFF, two upper-case digits per
            // byte.
            Assert.Equal(new[] { "1", "0", "2.5", "7", "0x0AFF", "1.25" },
                new object[] { true, false, 2.5, (short)7, new byte[] { 10, 255 }, 1.25f }.Select(v => SQL.SqlFormat(v, DatabaseType.MSSQL)));
            // A type with no mapping throws a plain Exception.
            Assert.Throws<Exception>(() => SQL.SqlFormat(new object(), DatabaseType.MSSQL));

            // MSSQL brackets only the part after the schema. Oracle drops the trailing '!' and
            // double-quotes the name. Names already bracketed, and names ending in .TXT, are
            // returned as given.
            Assert.Equal("dbo.[Orders]", SQL.AdjustTableName("dbo.Orders", DatabaseType.MSSQL));
            Assert.Equal("\"Orders\"", SQL.AdjustTableName("Orders!", DatabaseType.Oracle));
            Assert.Equal("[My Table]", SQL.AdjustTableName("[My Table]", DatabaseType.MSAccess));
            Assert.Equal("x.TXT", SQL.AdjustTableName("x.TXT", DatabaseType.MSSQL));

            Assert.Equal(90, SQL.GetTimeOutValue("/*[Timeout=90]*/ select 1"));
            Assert.Equal(30, SQL.GetTimeOutValue("/*[Timeout=90 select 1"));
            // null and DBNull count as equal, and quoted strings compare by value. Byte arrays of
            // different length differ. An int and a long throw, so the types must match exactly.
            Assert.True(SQL.SqlCompare(null, DBNull.Value));
            Assert.False(SQL.SqlCompare(null, 1));
            Assert.True(SQL.SqlCompare("a'b", "a'b"));
            Assert.False(SQL.SqlCompare(new byte[] { 1 }, new byte[] { 1, 2 }));
            Assert.Throws<Exception>(() => SQL.SqlCompare(1, 1L));

            // The Data Source key is found regardless of case, and its value is trimmed. A string
            // without the key gives "".
            Assert.Equal("c:\\data\\a.mdb", SQL.GetDataSourceFromConnectionString("Provider=x;Data Source= c:\\data\\a.mdb ;User Id=u"));
            Assert.Equal("c:\\data\\a.mdb", SQL.GetDataSourceFromConnectionString("Provider=x;data source=c:\\data\\a.mdb"));
            Assert.Equal("", SQL.GetDataSourceFromConnectionString("Server=x"));
        }

        [Fact]
        public void AutoDetectPicksTheProviderFromTheFileExtension()
        {
            NewRepository();
            // Only Provider=AutoDetect is replaced, chosen by the file extension of Data Source.
            // .accdb and .xlsx map to one provider and .mpp to another.
            Assert.Equal("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.accdb", SQL.AttemptAutoDetectProvider("Provider=AutoDetect;Data Source=a.accdb"));
            // The keyword is matched regardless of case, and the rest of the string is kept as
            // written.
            Assert.Equal("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.xlsx", SQL.AttemptAutoDetectProvider("provider=autodetect;Data Source=a.xlsx"));
            Assert.Equal("Provider=Microsoft.Project.OLEDB.11.0;Data Source=p.mpp", SQL.AttemptAutoDetectProvider("Provider=AutoDetect;Data Source=p.mpp"));
            // A string without AutoDetect comes back unchanged.
            Assert.Equal("Server=x", SQL.AttemptAutoDetectProvider("Server=x"));
            // An extension with no known provider throws instead of guessing.
            Assert.Throws<Exception>(() => SQL.AttemptAutoDetectProvider("Provider=AutoDetect;Data Source=a.dbf"));
        }

        [Fact]
        public void FilterOperatorsCompareFieldValues()
        {
            Func<object, string, string, string, bool> vTest = GeneralUtil.Return_Boolean_From_Operator_Action;
            // Worked example over the range 1 to 5 at the two bounds: BETWEEN and BETWEENIB take
            // the lower bound only, BETWEENIE the upper bound only, BETWEENI both and BETWEENX
            // neither.
            Assert.Equal(new[] { true, false, true, true, false },
                new[] { "BETWEEN", "BETWEENIE", "BETWEENI", "BETWEENIB", "BETWEENX" }.Select(o => vTest(1, "1", "5", o)));
            Assert.Equal(new[] { false, true, true, false, false },
                new[] { "BETWEEN", "BETWEENIE", "BETWEENI", "BETWEENIB", "BETWEENX" }.Select(o => vTest(5, "1", "5", o)));
            // A numeric comparison works on the string operand "5".
            Assert.True(vTest(7, "5", null, ">"));
            // IN matches whole comma-separated items, so "AB" is not in "A,B" and NOT IN holds for
            // it.
            Assert.True(vTest("B", "A,B,C", null, "IN"));
            Assert.False(vTest("AB", "A,B", null, "IN"));
            Assert.True(vTest("AB", "A,B", null, "NOT IN"));
            // LIKE matches the start of the value regardless of case, while PATTERNMATCH also
            // finds "LP" inside "xAlpha".
            Assert.True(vTest("Alpha", "al", null, "LIKE"));
            Assert.False(vTest("xAlpha", "al", null, "LIKE"));
            Assert.True(vTest("xAlpha", "LP", null, "PATTERNMATCH"));
            // IS NULL holds only for null, not for DBNull. DBNull with an empty operand counts as
            // IS BLANK.
            Assert.True(vTest(null, null, null, "IS NULL"));
            Assert.True(vTest(DBNull.Value, "", null, "IS BLANK"));
            Assert.False(vTest(DBNull.Value, null, null, "IS NULL"));
            // A non-numeric operand makes ">" false rather than throwing. An unknown operator is
            // false as well.
            Assert.False(vTest(7, "x", null, ">"));
            Assert.False(vTest(1, "1", null, "??"));
        }

        [Fact]
        public void WeekQuarterAndDateFormatsFollowTheIsoRules()
        {
            // Worked ISO examples: a first of January that falls on a Friday is in week 53 of the
            // year before, and one that falls on a Sunday is in week 52. Late-December days from
            // Monday to Wednesday belong to week 1 of the next year, and a Thursday at year end
            // stays in week 53.
            Assert.Equal(new[] { 53, 1, 52, 1, 1, 53 },
                new[] { new DateTime(2021, 1, 1), new DateTime(2024, 1, 1), new DateTime(2023, 1, 1), new DateTime(2024, 12, 30), new DateTime(2019, 12, 31), new DateTime(2020, 12, 31) }.Select(GeneralUtil.WeekNumber));
            // Week numbers are padded to two digits.
            Assert.Equal("02", GeneralUtil.GetWeek(Wed));
            // The months at each quarter boundary map to quarters 1 to 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 3, 4, 9, 10 }.Select(m => GeneralUtil.GetQuarter(new DateTime(2024, m, 1))));
            // An empty format gives two-digit year, '-', two-digit week.
            Assert.Equal("24-02", GeneralUtil.GetFormattedDateTime(Wed, ""));
            // In the custom format, q is the quarter, ww the padded week and \\Q a literal Q.
            Assert.Equal("2024 Q1 02", GeneralUtil.GetFormattedDateTime(Wed, "yyyy \\Qq ww"));

            // Week numbers and week starts follow the current culture (here one with ISO weeks).
            System.Globalization.CultureInfo vCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // GetIsoWeek and the week start follow the thread culture, which is set to one with
            // Monday weeks and ISO week rules.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("nb-NO");
            try
            {
                // ToString gives year-week in two digits each. A date at one year's end can carry
                // the next year's label, and an early-January date can carry the previous year's.
                Assert.Equal(new[] { "20-53", "25-01", "20-53", "24-02" },
                    new[] { new DateTime(2021, 1, 2), new DateTime(2024, 12, 31), new DateTime(2020, 12, 31), Wed }.Select(d => CalendarHelper.GetIsoWeek(d).ToString()));
                // "W" gives the Monday of Wed's week.
                Assert.Equal(new DateTime(2024, 1, 8), CalendarHelper.GetFirstCurrentDate("W", Wed));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = vCulture; }
            // "M", "q" and "y" give the first day of the month, quarter or year; "d" is not
            // accepted and throws.
            Assert.Equal(new DateTime(2024, 1, 1), CalendarHelper.GetFirstCurrentDate("M", Wed.AddDays(5)));
            Assert.Equal(new DateTime(2024, 7, 1), CalendarHelper.GetFirstCurrentDate("q", new DateTime(2024, 9, 30)));
            Assert.Equal(new DateTime(2024, 1, 1), CalendarHelper.GetFirstCurrentDate("y", new DateTime(2024, 9, 30)));
            Assert.Throws<Exception>(() => CalendarHelper.GetFirstCurrentDate("d", Wed));
            // Worked example: the two ten-day spans share the five days between day 5 and day 10,
            // which gives 0.5. Spans that do not meet give 0.
            Assert.Equal(0.5, CalendarHelper.GetOverlapPercent(Wed, Wed.AddDays(10), Wed.AddDays(5), Wed.AddDays(15)), 6);
            Assert.Equal(0, CalendarHelper.GetOverlapPercent(Wed, Wed.AddDays(2), Wed.AddDays(5), Wed.AddDays(15)));
        }

        [Fact]
        public void DynamicWindowsAndTimeNowNotationAreTakenFromTheEvaluatedTimeNow()
        {
            DateTime vNow = Wed.AddHours(9);
            // With offset 0 and a time-now on Wed at 09:00, TNW gives that week's Monday and keeps
            // the time of day. TNM, TNQ and TNY all give the first of January at midnight, because
            // month, quarter and year start together in January.
            Assert.Equal(new[] { vNow, new DateTime(2024, 1, 8, 9, 0, 0), new DateTime(2024, 1, 1), new DateTime(2024, 1, 1), new DateTime(2024, 1, 1) },
                new[] { DynamicWindowTimeUnit.TN, DynamicWindowTimeUnit.TNW, DynamicWindowTimeUnit.TNM, DynamicWindowTimeUnit.TNQ, DynamicWindowTimeUnit.TNY }
                    .Select(u => GeneralUtil.ConvertDynamicWindowTimeToDate(u, 0, vNow)));
            // Worked example: the offset counts days from the unit's start. The quarter containing
            // the November date starts on the first of October, and three days earlier is the 28th
            // of September.
            Assert.Equal(new DateTime(2024, 9, 28), GeneralUtil.ConvertDynamicWindowTimeToDate(DynamicWindowTimeUnit.TNQ, -3, new DateTime(2024, 11, 5)));
            // NotSet gives DateTime.MinValue whatever the offset.
            Assert.Equal(DateTime.MinValue, GeneralUtil.ConvertDynamicWindowTimeToDate(DynamicWindowTimeUnit.NotSet, 5, vNow));

            // The offset may be fractional, here minus three and a half days.
            Assert.Equal(vNow.AddDays(-3.5), GeneralUtil.TranslateTNNotationToDate("<TN>-3.5", vNow));
            // "<TNW>+1" is the week's Monday plus one day, keeping 09:00. "<TNM>+1" is the month
            // start plus one day, at midnight.
            Assert.Equal(new DateTime(2024, 1, 9, 9, 0, 0), GeneralUtil.TranslateTNNotationToDate("<TNW>+1", vNow));
            Assert.Equal(new DateTime(2024, 1, 2), GeneralUtil.TranslateTNNotationToDate("<TNM>+1", vNow));
            // An empty notation falls back to today's date.
            Assert.Equal(DateTime.Today, GeneralUtil.TranslateTNNotationToDate("", vNow));
        }

        [Fact]
        public void WorkspaceDatesComeFromTimeNowAndTheWorkSchedule()
        {
            Repository vRepository = NewRepository();
            // TimeNowDate is an expression string, and the schedule start and finish are each a
            // unit plus a day offset from that time-now.
            Workspace vWorkspace = new Workspace { TimeNowDate = "DateTime.Parse(\"2024-01-10\")", WorkScheduleStartUnit = DynamicWindowTimeUnit.TNM, WorkScheduleStartOffset = -1, WorkScheduleFinishUnit = DynamicWindowTimeUnit.TNW, WorkScheduleFinishOffset = 6 };
            Assert.Equal(Wed, vWorkspace.TimeNowDateEvaluated);
            // Changing the expression to one that gives a number leaves the evaluated date as it
            // was.
            vWorkspace.TimeNowDate = "1";
            Assert.Equal(Wed, vWorkspace.TimeNowDateEvaluated);
            // Worked example: the month start of Wed minus one day is the last day of the previous
            // year. The Monday of Wed's week plus six days is that week's Sunday.
            Assert.Equal(new DateTime(2023, 12, 31), vWorkspace.WorkScheduleStartDate);
            Assert.Equal(new DateTime(2024, 1, 14), vWorkspace.WorkScheduleFinishDate);
            // A fresh workspace whose expression gives text that is not a date falls back to
            // today.
            Assert.Equal(DateTime.Today, new Workspace { TimeNowDate = "\"x\"" }.TimeNowDateEvaluated);

            // Once the workspace is loaded into the repository, the SYSTEM_WORKSCHEDULESTARTDATE
            // expression takes precedence over the unit and offset.
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "SYSTEM_WORKSCHEDULESTARTDATE", ValueExpression = "DateTime.Parse(\"2020-05-05\")" });
            vRepository.LoadedWorkspaces.Add(vWorkspace);
            Assert.Equal(new DateTime(2020, 5, 5), vWorkspace.WorkScheduleStartDate);

            // 1 maps to Monday and 7 to Sunday; 0, which is out of range, also gives Monday.
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Sunday, DayOfWeek.Monday }, new[] { 1, 7, 0 }.Select(d => new Workspace { FirstDayOfWeek = d }.GetFirstDayOfWeek()).ToArray());
            vWorkspace.SetInitialTimeValueUnitsAndAccessEnums();
            // The second call must not add the units again: three time units remain, and there is
            // one access flag per enum value.
            vWorkspace.SetInitialTimeValueUnitsAndAccessEnums();
            Assert.Equal(new[] { "Day", "Week", "Month" }, vWorkspace.TimeUnits.Select(t => t.Caption));
            Assert.Equal(Enum.GetValues(typeof(WorkspaceAccessFlag)).Length, vWorkspace.AccessFlags.Count);
        }

        [Fact]
        public void TimeUnitsReadTheirMeasurementFromTheUnitString()
        {
            TimeUnit vUnit = new TimeUnit("M", "MM_yy", DateTimeMeasureUnit.Month, false);
            // The string form follows the unit given to the constructor.
            Assert.Equal("Month", vUnit.MeasurementUnitString);
            Assert.False(vUnit.IsCutoff());
            vUnit.MeasurementUnitString = "Quarter";
            Assert.Equal(DateTimeMeasureUnit.Quarter, vUnit.MeasurementUnit);
            // "Cutoff" sets the unit to Month, even after Quarter, and marks the unit as a cutoff.
            vUnit.MeasurementUnitString = "Cutoff";
            Assert.Equal(DateTimeMeasureUnit.Month, vUnit.MeasurementUnit);
            Assert.True(vUnit.IsCutoff());
            // The lower-case "day" is not taken, so the unit stays at Month.
            vUnit.MeasurementUnitString = "day";
            Assert.Equal(DateTimeMeasureUnit.Month, vUnit.MeasurementUnit);
        }

        [Fact]
        public void ConversionHelpersFallBackAsDocumented()
        {
            // "3.9" is truncated to 3, not rounded. An object that cannot be converted gives the
            // fallback.
            Assert.Equal(3, GeneralUtil.SafeConvertToInt("3.9", 0));
            Assert.Equal(-1, GeneralUtil.SafeConvertToInt(new object(), -1));
            // Out-of-range bytes are clamped to 0 and 255 instead of taking the fallback.
            Assert.Equal(255, GeneralUtil.SafeConvertToByte("300", 0));
            Assert.Equal(0, GeneralUtil.SafeConvertToByte(-5, 9));
            Assert.True(GeneralUtil.SafeConvertToBoolean(1, false));
            // A string that is not a boolean gives the fallback.
            Assert.True(GeneralUtil.SafeConvertToBoolean("x", true));
            Assert.Equal(1.5, GeneralUtil.SafeConvertToDouble("1.5", 0, true));
            Assert.Equal(new DateTime(2024, 3, 7), GeneralUtil.SafeConvertFromyyyyMMddDate("20240307", DateTime.MinValue));
            // Worked example: only the trailing digit run of "AB12C34" is read, which gives 34,
            // not 1234.
            Assert.Equal(34, GeneralUtil.ConvertToInteger("AB12C34"));
            // ParseStringToStringArray trims each item and keeps the empty ones, while
            // DeSerializeStringToListOfStrings drops them.
            Assert.Equal(new List<string> { "a", "", "b" }, GeneralUtil.ParseStringToStringArray("a; ;b", ";"));
            Assert.Equal(new List<string> { "a", "b" }, GeneralUtil.DeSerializeStringToListOfStrings("a;;b", ";"));
            // Each item keeps the trimmed text before the separator. Items without the separator
            // are unchanged.
            Assert.Equal(new List<string> { "12", "x" }, GeneralUtil.CleanItemsInList(new List<string> { "12 - Name", "x" }, "-"));
            // The format after ':' in the placeholder is applied to the value, so 3.14159 becomes
            // 3.14.
            Assert.Equal("Sum 3.14", GeneralUtil.ReplaceFormatted("Sum {X:0.00}", "{X}", 3.14159));
            Assert.Equal("a {Name} b {X}", GeneralUtil.ConvertFromSquareBracketToCurlyNotation("a [FIELD:Name] b [FIELD:X]"));
            // The letters L, T and B set left, top and bottom. The missing right side stays 0.
            Assert.Equal(new System.Windows.Forms.Padding(5, 3, 0, 1), GeneralUtil.PaddingFromString("L5,T3,B1"));
            // Each .NET column type maps to an Oracle type; the call below without a DatabaseType
            // gives the default dialect's names.
            Assert.Equal(new[] { "VARCHAR2(255)", "NUMBER(12)", "CHAR(1)", "RAW(16)", "DATE" },
                new[] { typeof(string), typeof(int), typeof(bool), typeof(Guid), typeof(DateTime) }.Select(t => GeneralUtil.GetSQLDataTypeFromColumn(new DataColumn("c", t), DatabaseType.Oracle)));
            Assert.Equal(new[] { "VARCHAR(255)", "INT", "BIT", "UNIQUEIDENTIFIER", "DATETIME" },
                new[] { typeof(string), typeof(int), typeof(bool), typeof(Guid), typeof(DateTime) }.Select(t => GeneralUtil.GetSQLDataTypeFromColumn(new DataColumn("c", t))));
            // Worked example: the tags are removed and each formatted run is reported as a tag,
            // start and length. "Text" starts at index 6, after the six letters of "Remove", and
            // is 4 long.
            Assert.Equal("RemoveText", GeneralUtil.ParseHTMLFormattedString("Remove<b>Text</b>", out List<string> vRuns));
            Assert.Equal(new List<string> { "B:|6|4" }, vRuns);
        }

        [Fact]
        public void ExpressionsAndFieldsAreResolvedThroughTheRepository()
        {
            Repository vRepository = NewRepository();
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "Rate", ValueExpression = "2.5" });
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "SYSTEM_X", ValueExpression = "1" });
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "SYSTEM_X_My_Plan", ValueExpression = "2" });
            // The format after ':' is applied to the expression value (2.5 becomes 2.50). Names
            // that are not expressions stay as written.
            Assert.Equal("Rate 2.50; {not replaced}", vRepository.ReplaceFields("Rate {Rate:0.00}; {not replaced}"));
            // Only double braces are replaced, and single-brace text stays literal.
            Assert.Equal("v 2.5 {Rate}", GeneralUtil.ReplaceDoubleCurlysWithGlobalValues("v {{Rate}} {Rate}"));
            Assert.Equal(1.0, Convert.ToDouble(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_X")));
            vRepository.LoadedWorkspaces.Add(new Workspace { Title = "My Plan" });
            // With a workspace loaded, the expression named with its title appended (spaces turned
            // into underscores) takes precedence over the plain SYSTEM_X.
            Assert.Equal(2.0, Convert.ToDouble(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_X")));
            // Parts are split on <NEWEXPR>, and a part starting with "--" is a comment. The result
            // is null when every part has run.
            Assert.Null(GeneralUtil.EvaluateAllExpressions("Rate<NEWEXPR>--comment<NEWEXPR>Rate*2"));
            // A part giving DialogResult.No makes the whole run return Cancel, and the 1/0 after
            // it does not raise an error.
            Assert.Equal(DialogResult.Cancel, GeneralUtil.EvaluateAllExpressions("Rate<NEWEXPR>DialogResult.No<NEWEXPR>1/0"));
            // Repository.EvaluateAll returns null when a part gives DialogResult.Cancel.
            Assert.Null(vRepository.EvaluateAll("Rate<NEWEXPR>DialogResult.Cancel"));
            Assert.Equal(new List<string> { "a", "b" }, GeneralUtil.GetSingleColumnControlSource("a;b"));
            // "A§1;B§2" becomes a table with col1 and col2, and col2 is typed double because its
            // values are numbers.
            DataTable vTable = (DataTable)GeneralUtil.GetMultiColumnControlSource("A§1;B§2");
            Assert.Equal(typeof(double), vTable.Columns["col2"].DataType);
            Assert.Equal("B", vTable.Rows[1]["col1"]);
        }

        [Fact]
        public void AccessControlGrantsByGroupMembership()
        {
            Repository vRepository = NewRepository();
            AccessControl vAccess = vRepository.AccessControl;
            // While there are no users, any login is accepted and becomes CurrentUser.
            vAccess.Authenticate("anyone", "");
            Assert.Equal("anyone", vAccess.CurrentUser.Login);
            User vAnna = new User { Login = "anna", Password = "pw", FirstName = "Anna", LastName = "Berg" };
            vAccess.Users.Add(vAnna);
            vAccess.Users.Add(new User { Login = "bob", Password = "pw" });
            vAccess.Groups.Add(new Group { Name = "Data", Access = AccessFlags.DataAdmin, Description = "d" });
            // The group name has a trailing space, used by the IsMemberOf check below.
            vAccess.Groups.Add(new Group { Name = "Sec ", Access = AccessFlags.SecurityAdmin });
            vAccess.Groups["Data"].Members.Add(vAnna);
            vAccess.Groups["Sec "].Members.Add(vAnna);
            // Passwords are compared case-sensitively once users exist, and a mismatch throws.
            Assert.Throws<Exception>(() => vAccess.Authenticate("anna", "PW"));
            vAccess.Authenticate("anna", "pw");
            Assert.True(vAccess.HasAccess(AccessFlags.DataAdmin | AccessFlags.SecurityAdmin));
            // A member of the admin groups also passes a ReadOnly check.
            Assert.True(vAccess.HasAccess(AccessFlags.ReadOnly));
            // Group names are compared trimmed, so " Sec" matches the "Sec " group. An empty list
            // matches nothing.
            Assert.True(vAccess.IsMemberOf(new[] { "x", " Sec" }));
            Assert.False(vAccess.IsMemberOf(new string[0]));
            // The display name is last name, comma, first name.
            Assert.Equal("Berg, Anna", vAccess.GetUserNameFromLogin("anna"));
            vAccess.Authenticate("bob", "pw");
            // A user in no group gets no group flags.
            Assert.False(vAccess.HasAccess(AccessFlags.DataAdmin));
            Assert.False(vAccess.IsMemberOf(new[] { "Data" }));

            Workspace vWorkspace = new Workspace { Title = "W" };
            vRepository.LoadedWorkspaces.Add(vWorkspace);
            // The Data group is listed for workspace W with ReadOnly, so W is limited to members
            // of listed groups.
            vRepository.WorkspaceRights[vWorkspace].GroupAccess.Add(new WorkspaceGroupAccess { Group = vAccess.Groups["Data"], Access = WorkspaceAccess.ReadOnly });
            Assert.False(vAccess.HasAccessToWorkspace("W"));
            // A workspace with no rights entry is open to every user.
            Assert.True(vAccess.HasAccessToWorkspace("Unlisted"));
            vAccess.Authenticate("anna", "pw");
            Assert.True(vAccess.HasAccessToWorkspace("W", WorkspaceAccess.ReadOnly));
            // ReadOnly access does not satisfy a ReadWrite request.
            Assert.False(vAccess.HasAccessToWorkspace("W", WorkspaceAccess.ReadWrite));

            DataView vUsers = vAccess.GetUsersAsDataView("", "", "", "Login");
            // The users view carries the stored EncryptedPassword, not the plain password.
            Assert.Equal(vAnna.EncryptedPassword, vUsers[0]["EncryptedPassword"]);
            Assert.Equal("Anna", vUsers[0]["FirstName"]);
            // In the second argument, "Upper|Name + '!'" defines a computed column: its name, then
            // a DataColumn expression. The third argument filters the rows, and Access is shown as
            // the flag name.
            DataView vGroups = vAccess.GetGroupsAsDataView("Name,Access,Upper", "Upper|Name + '!'", "Name = 'Data'", "");
            Assert.Equal("Data!", vGroups[0]["Upper"]);
            Assert.Equal("DataAdmin", vGroups[0]["Access"]);
            Assert.Equal("d", vAccess.GetGroupsAsDataView("Name, Description", "", "Name = 'Data'", "")[0]["Description"]);
            Assert.Equal(new[] { "anna", "bob" }, vAccess.GetLoginList());
        }

        [Fact]
        public void TextConverterReadsJsonXmlAndGroupsLists()
        {
            DataTable vTable = new DataTable("T");
            vTable.Columns.Add("Group");
            vTable.Columns.Add("Item");
            vTable.Columns.Add("N", typeof(int));
            vTable.Rows.Add("A", "x", 1);
            vTable.Rows.Add("B", "z", 3);
            vTable.Rows.Add("A", "y<", 2);
            vTable.Rows.Add("B", "w", 4);
            DataTable vBack = TextConverterHelper.DataTableFromJSON(TextConverterHelper.DataTableToJSON(vTable));
            // Integers come back from JSON as Int64, so the round trip gives 1L.
            Assert.Equal(new object[] { "A", "x", 1L }, vBack.Rows[0].ItemArray);
            // Text that is not valid JSON gives null rather than throwing.
            Assert.Null(TextConverterHelper.DataTableFromJSON("{no json"));
            // Only rows matching "N = 1" and the listed columns are written, with values as JSON
            // strings. The Replace tolerates a comma before the closing brace.
            Assert.Equal("[{\"Group\":\"A\",\"N\":\"1\"}]", TextConverterHelper.DataTableToJSONStringBuilder(vTable, "N = 1", "", "Group, N", false).Replace("\",}", "\"}"));
            Assert.Equal("\"a\\\"b\\n\\u00E9\"", TextConverterHelper.EncodeJsString("a\"b\n\u00e9"));

            // CDATA content comes back as raw text, and only the first matching node is read.
            Assert.Equal("v<b>", TextConverterHelper.GetXPathValue("<r><a><![CDATA[v<b>]]></a><a>2</a></r>", "/r/a"));
            // A path that matches nothing gives null in its slot.
            Assert.Equal(new List<string> { "2", null }, TextConverterHelper.GetXPathValues("<r><a>1</a><a>2</a></r>", new[] { "/r/a[2]", "/r/b" }));
            Assert.Equal(new List<string> { "a", "b" }, TextConverterHelper.StringToList(" a , b", ","));
            // '|' and ';' both separate items, and an item that is not a number becomes 0.
            Assert.Equal(new[] { 1.5, 0, 3 }, TextConverterHelper.StringToDoubleArray("1.5|x;bad;3"));
            Assert.Equal("v", TextConverterHelper.GetDictionaryValue(TextConverterHelper.DictionaryFromString("k=v;j=w", "=", ";"), "k", "?"));
            Assert.Equal("?", TextConverterHelper.GetDictionaryValue(TextConverterHelper.DictionaryFromString("k=v", "=", ";"), "j", "?"));
            Assert.Equal("abc", TextConverterHelper.DeObfuscate(TextConverterHelper.Obfuscate("abc", true), true));
            Assert.Equal("abc", TextConverterHelper.Decrypt(TextConverterHelper.Encrypt("abc", "key"), "key"));
            Guid vGuid = Guid.NewGuid();
            Assert.Equal(vGuid, TextConverterHelper.ShortGuidToGuid(TextConverterHelper.GuidToShortGuid(vGuid)));
            Assert.Equal("x", TextConverterHelper.ReplaceMarkersWithFieldValues("[I]", "[I]", "!Item", vTable.Rows[0], true));
            // With the plain field name and true, the '<' in the value is written as &lt;.
            Assert.Equal("y&lt;", TextConverterHelper.ReplaceMarkersWithFieldValues("[I]", "[I]", "Item", vTable.Rows[2], true));

            // Rows are grouped by Group, and each group's Item values are joined with ';' and
            // counted. The order within each list (x before y<, z before w) follows N, not
            // insertion order.
            DataTable vList = TextConverterHelper.GetCSVListForGroupField(new DataView(vTable), "Group", "Item", "N", ";", "", "", "", false);
            Assert.Equal(new[] { "A:x;y<:2", "B:z;w:2" }, vList.Rows.Cast<DataRow>().Select(r => r["GroupItem"] + ":" + r["CSVList"] + ":" + r["ItemCount"]));
            // A last row in a group of its own gets its own group row.
            vTable.Rows.Add("C", "v", 5);
            vList = TextConverterHelper.GetCSVListForGroupField(new DataView(vTable), "Group", "Item", "N", ";", "", "", "", false);
            Assert.Equal(new[] { "A:x;y<:2", "B:z;w:2", "C:v:1" }, vList.Rows.Cast<DataRow>().Select(r => r["GroupItem"] + ":" + r["CSVList"] + ":" + r["ItemCount"]));
        }

        [Fact]
        public void GisShapesAreBuiltAroundTheLineBetweenTwoPoints()
        {
            // One degree of longitude at the equator measures about 111.19 km. The same point
            // twice gives 0.
            Assert.Equal(111.19, GISHelper.GetDistanceKm(0, 0, 0, 1), 2);
            Assert.Equal(0, GISHelper.GetDistanceKm(59.9, 10.7, 59.9, 10.7));
            // The scale factor is degrees per km, the reciprocal of the distance. Identical points
            // give 0 rather than dividing by zero.
            Assert.Equal(1 / 111.19, GISHelper.GetGISToKmScaleFactor(0, 0, 1, 0), 5);
            Assert.Equal(0, GISHelper.GetGISToKmScaleFactor(3, 3, 3, 3));
            // The midpoint of the segment is pushed 2 units along the perpendicular, to the left
            // of the direction of travel.
            System.Drawing.PointF vMid = GISHelper.GetMidPointwPerpendicularOffset(0, 0, 10, 0, 2);
            Assert.Equal(5, vMid.X, 4);
            Assert.Equal(2, vMid.Y, 4);
            // Worked example: the polygon is a band of half-width 1 around the segment, pulled in
            // by 1 at each end, so it runs from x = 1 to x = 9.
            Assert.Equal("Polygon: {[1,-1], [9,-1], [9,1], [1,1]}", GISHelper.GetRectangleBetweenTwoPoints_Pixels(0, 0, 10, 0, 0, 2, 10, 1, -1, "", 3));
            // Leftwards and downwards lines build the shape from point one towards point two as well.
            Assert.Equal("Polygon: {[9,1], [1,1], [1,-1], [9,-1]}", GISHelper.GetRectangleBetweenTwoPoints_Pixels(10, 0, 0, 0, 0, 2, 10, 1, -1, "", 3));
            Assert.Equal("Polygon: {[-1,9], [-1,1], [1,1], [1,9]}", GISHelper.GetRectangleBetweenTwoPoints_Pixels(0, 10, 0, 0, 0, 2, 10, 1, -1, "", 3));
            // A world length of 5 over 10 pixels scales the world moves by 2.
            Assert.Equal("Polygon: {[2,-2], [10,-2], [10,2], [2,2]}", GISHelper.GetRectangleBetweenTwoPoints(0, 0, 10, 0, 0, 4, 5, 1, 0, "Pixels", 3));
            // The "Polyline" kind gives WKT LINESTRING text in longitude-latitude order.
            Assert.Equal("LINESTRING (0 0, 1 0)", GISHelper.GetShapeBetweenTwoGISPoints(0, 0, 0, 1, 0, 1, 0, 0, 4, "Polyline"));
        }

        [Fact]
        public void DatabaseHelperScriptsTablesForTheTarget()
        {
            DataTable vTable = new DataTable("T");
            vTable.Columns.Add("Name");
            vTable.Columns.Add("When", typeof(DateTime));
            vTable.Columns.Add("N", typeof(int));
            vTable.Rows.Add("O'Neil", Wed, 3);
            // For Oracle, names are double-quoted and mapped to Oracle types, and the extra column
            // text is appended as given.
            Assert.Equal("CREATE TABLE X(\"Name\" VARCHAR2(255),\"When\" DATE,\"N\" NUMBER(12),Extra INT)", DatabaseHelper.GetCreateTableCommandText(DatabaseType.Oracle, "X", vTable, "Extra INT"));
            // A connection string with the SQL Server driver selects bracketed names and MSSQL
            // types.
            Assert.Equal("CREATE TABLE X([Name] VARCHAR(255),[When] DATETIME,[N] INT)", DatabaseHelper.GetCreateTableCommandText("Driver={SQL Server}", "X", vTable, ""));
            // "SQLORA" writes dates as date-only to_date calls, with quotes doubled in the text
            // values.
            Assert.Equal("'O''Neil',to_date('2024-01-10', 'yyyy-mm-dd'),3", DatabaseHelper.GetSQLInsertValues(vTable.Rows[0], 0, "SQLORA"));
            Assert.Equal("[Name]='O''Neil',[When]='2024-01-10',[N]=3", DatabaseHelper.GetSQLSetFieldsAndValues(vTable.Rows[0], 0, "SQL", "[", "]"));
            // The last argument excludes Name from the list.
            Assert.Equal("[When], [N]", DatabaseHelper.GetSQLInsertFieldList(vTable, "[", "]", "Name"));
            // A name that already has its opening bracket only gets the closing one added.
            Assert.Equal("[a]", DatabaseHelper.GetWrappedFieldName("[a", "[", "]"));
            // Worked example: with a limit of 10, the text is cut to 7 characters plus "...",
            // which makes 10.
            Assert.Equal("'abcdefg...'", DatabaseHelper.GetFormattedValue("abcdefghijk", "MSSQL", 10));
            // Int64 values, as in tables read from JSON, are written as numbers.
            Assert.Equal("7", DatabaseHelper.GetFormattedValue(7L, "SQL"));
            // With both flags false the script holds only the INSERT statements, with no CREATE
            // TABLE.
            string vScript = DatabaseHelper.ScriptTableContents(vTable, "X", "MSAccess", false, false);
            Assert.Contains("INSERT INTO X VALUES ('O''Neil','2024-01-10',3)", vScript);
            Assert.DoesNotContain("CREATE TABLE", vScript);
            // The columns come back sorted by name (N before Name), after dropping the excluded
            // When. A type name instead keeps only the columns of that type.
            Assert.Equal(new List<string> { "N", "Name" }, DatabaseHelper.GetColumnNames(vTable, "", "When"));
            Assert.Equal(new List<string> { "When" }, DatabaseHelper.GetColumnNames(vTable, "DateTime", ""));
        }

        [Fact]
        public void ConnectionStringsGetTheirCredentialsAndRepositoryPath()
        {
            Repository vRepository = NewRepository();
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "Db", ValueExpression = "\"plan\"" });
            OdbcDataConnection vConnection = new OdbcDataConnection { Username = "sa", Password = "pw", ConnectionString = "Database={Db};Uid=|USER|;Pwd=|PASSWORD|" };
            // {Db} is replaced by the repository expression, and |USER| and |PASSWORD| by the
            // connection's Username and Password.
            Assert.Equal("Database=plan;Uid=sa;Pwd=pw", vConnection.GetConnectionString());
            // A user encrypted between § marks takes precedence over Username, while the password
            // still comes from the property.
            vConnection.ConnectionString = "Uid=|USER|;Pwd=|PASSWORD|§" + Encryption.Encrypt("u2") + "§";
            Assert.Equal("Uid=u2;Pwd=pw", vConnection.GetConnectionString());
            // The key is matched regardless of case. A key that is not present gives "".
            Assert.Equal("pw", vConnection.DeduceParameterValueFromConnectionString("pwd"));
            Assert.Equal("", vConnection.DeduceParameterValueFromConnectionString("Server"));
            // A path starting with "./" is resolved against RepositoryPath with '/'.
            Assert.Equal(vRepository.RepositoryPath + "/rows.xml", new XmlDataConnection { ConnectionString = "./rows.xml" }.GetConnectionString());
            Assert.Equal("abc", Encryption.Decrypt(Encryption.Encrypt("abc")));
            // With true, both encrypted sections after the § marks are filled into their markers.
            Assert.Equal("x=u;y=p", Encryption.InsertEncryptedUserAndPassword("x=|USER|;y=|PASSWORD|§" + Encryption.Encrypt("u") + "§" + Encryption.Encrypt("p"), true));
        }

        [Fact]
        public void DataSourceLookupsReadTheLoadedTable()
        {
            Repository vRepository = NewRepository();
            DataTable vTable = new DataTable("DSTable");
            vTable.Columns.Add("Name");
            vTable.Columns.Add("Code");
            vTable.Columns.Add("Area");
            vTable.Columns.Add("Due", typeof(DateTime));
            vTable.Rows.Add("One", "1", "N", new DateTime(2024, 1, 31));
            vTable.Rows.Add("Two", "2", "S", new DateTime(2024, 2, 29));
            vTable.Rows.Add("Other'Two", "2", "N", new DateTime(2024, 3, 31));
            string vFile = Path.Combine(vRepository.RepositoryPath, "codes.xml");
            // The schema is written too, so the Due column reads back as DateTime.
            vTable.WriteXml(vFile, XmlWriteMode.WriteSchema);
            vRepository.Connections.Add(new XmlDataConnection { EntityID = "c", ConnectionString = new Uri(vFile).AbsoluteUri });
            // The Fields list declares names and types, including N, which the file does not have.
            // GetFilteredFields below reads this list.
            XmlDataSource vSource = new XmlDataSource { EntityID = "codes", DataConnectionID = "c", Fields = new List<string> { "Code:System.String", "N:System.Int32" } };
            vRepository.DataSources.Add(vSource);
            // With no fields named, looking up by a Name value gives its Code.
            Assert.Equal("2", vSource.LookupValue("Two"));
            Assert.Equal("N", vSource.LookupValue("One", null, "Name", "Area"));
            Assert.Equal("?", vSource.LookupValue("x", "?", "Name", "Area"));
            Assert.Equal("S", vSource.LookupValue(new DateTime(2024, 2, 29), "?", "Due", "Area")); // same value field, another key field
            // Several key fields and values are split on the '|' separator. Here "2|N" finds the
            // third row.
            Assert.Equal("Other'Two", vSource.LookupValue("2|N", "?", "Code|Area", "Name", "|"));
            Assert.Equal("Two", vSource.LookupValue(new DateTime(2024, 2, 29), "?", "Due", "Name", "|"));
            Assert.Equal("One", vSource.LookupValue("1", "?", "Code", "Name", true));
            // A key holding a quote simply misses and gives the default.
            Assert.Equal("?", vSource.LookupValue("2'", "?", "Code", "Name", true));
            Assert.Equal(new object[] { "One", "Two", "Other'Two" }, vSource.GetColumnValues(true, "Name"));
            Assert.Equal("Two", vSource.GetScalarValue(true, 1, "Name"));
            // An unknown column gives null.
            Assert.Null(vSource.GetScalarValue(true, 1, "None"));
            Assert.Equal(2, vSource.GetFilteredDataView("Code = '2'").Count);
            // An incomplete filter expression gives null instead of throwing.
            Assert.Null(vSource.GetFilteredDataView("Code = "));
            DataView vSorted = vSource.GetFilteredAndSortedDataView("", "Name DESC");
            Assert.Equal("Two", vSorted[0]["Name"]);
            Assert.Equal("One", vSorted[2]["Name"]);
            Assert.Equal(new List<string> { "N" }, vSource.GetFilteredFields("Int32"));
            // The first dimension of the array counts the table's three rows.
            Assert.Equal(3, vSource.GetDataTableArray(0, 0).GetLength(0));
        }

        [Fact]
        public void FormValuesAreSavedAndRestoredByControlName()
        {
            using (Form vForm = new Form())
            {
                Panel vPanel = new Panel();
                TextBox vText = new TextBox { Name = "Text", Tag = "keep", Text = "hello" };
                CheckBox vCheck = new CheckBox { Name = "Check", Tag = "keep", Checked = true };
                TextBox vSkipped = new TextBox { Name = "Skipped", Tag = "other", Text = "x" };
                vPanel.Controls.Add(vText);
                vPanel.Controls.AddRange(new Control[] { vCheck, vSkipped });
                vForm.Controls.Add(vPanel);
                // Controls are matched when their Tag fits the regular expression, nested ones
                // included. The Skipped box is left out.
                System.Xml.XmlDocument vDoc = XMLSerialization.SerializeFormToXML(vForm, "^keep$");
                Assert.Equal(2, vDoc.SelectNodes("//Control").Count);
                Assert.Equal("hello", XMLSerialization.GetControlValue(vDoc, "Text"));
                Assert.Equal("none", XMLSerialization.GetControlValue(vDoc, "Missing", "none"));
                // A stored value that is not a number gives the supplied default.
                Assert.Equal(4, XMLSerialization.GetControlValueInt(vDoc, "Text", 4));
                vText.Text = "changed";
                vCheck.Checked = false;
                vSkipped.Text = "y";
                // Only the serialized controls are set back. The Skipped box keeps its changed
                // text.
                XMLSerialization.SetFormControlsFromXML(vForm, vDoc.OuterXml);
                Assert.Equal("hello", vText.Text);
                Assert.True(vCheck.Checked);
                Assert.Equal("y", vSkipped.Text);
            }
            System.Xml.XmlDocument vAttributes = new System.Xml.XmlDocument();
            vAttributes.LoadXml("<a n='5' f='1.5' b='True' e='' />");
            Assert.Equal(5, XMLSerialization.GetXMLInt32Value(vAttributes.DocumentElement, "n", 0));
            // An empty attribute gives the default, the same as a missing one.
            Assert.Equal(9, XMLSerialization.GetXMLInt32Value(vAttributes.DocumentElement, "e", 9));
            Assert.True(XMLSerialization.GetXMLBoolValue(vAttributes.DocumentElement, "b", false));
            Assert.Equal("d", XMLSerialization.GetXMLStringValue(vAttributes.DocumentElement, "x", "d"));
            // Both dates are read with the first culture that takes both.
            XMLSerialization.DetectDateTimeValuesFromString("en-US", "31.01.2024", "01.02.2024", out DateTime vStart, out DateTime vEnd, out bool vStartOK, out bool vEndOK);
            Assert.True(vStartOK && vEndOK);
            // "31.01" rules out a month-first reading, so the second date is read day first as
            // well.
            Assert.Equal(new DateTime(2024, 2, 1), vEnd);
        }

        [Fact]
        public void RowLoopsTakeTheRowsTheirModeOrFilterSelects()
        {
            Repository vRepository = NewRepository();
            DataTable vTable = new DataTable("T");
            vTable.Columns.Add("Name");
            vTable.Columns.Add("N", typeof(int));
            vTable.Rows.Add("a", 1);
            vTable.Rows.Add("b", 2);
            vTable.Rows.Add("c", 3);
            DevExpress.XtraGrid.GridControl vGrid = new DevExpress.XtraGrid.GridControl { DataSource = vTable };
            DevExpress.XtraGrid.Views.Grid.GridView vView = (DevExpress.XtraGrid.Views.Grid.GridView)vGrid.MainView;
            string vFile = Path.Combine(vRepository.RepositoryPath, "rows.txt");
            // Worked example: "[Name]" is filled from each row that passes the filter (N > 1 keeps
            // b and c). The count is returned, and each filled text becomes a line of the file.
            Assert.Equal(2, DataLayoutHelper.EvaluateForeachRowInGridView(vView, "x([Name])", "FILTER|N|>|1", "", "", vFile));
            Assert.Equal(new[] { "x(b)", "x(c)" }, File.ReadAllLines(vFile));
            // The fourth and fifth arguments set the markers ("<" and ">"). The added Name = c
            // condition leaves one row.
            Assert.Equal(1, DataLayoutHelper.EvaluateForeachRowInGridView(vView, "<Name>", "FILTER|N|>|1|0|Name|=|c", "<", ">", vFile));
            Assert.Equal(new[] { "c" }, File.ReadAllLines(vFile));
            // "all" takes every row, and each call rewrites the file.
            Assert.Equal(3, DataLayoutHelper.EvaluateForeachRowInGridView(vView, "[N]", "all", "", "", vFile));
            // The DataView form takes a row filter and a sort, so N < 3 sorted by N DESC gives 2
            // then 1.
            Assert.Equal(2, DataLayoutHelper.EvaluateForeachRowInDataView(new DataView(vTable), "[N]", "N < 3", "N DESC", "", "", vFile));
            Assert.Equal(new[] { "2", "1" }, File.ReadAllLines(vFile));

            // With a null connection, the filled statement for each matching row is written to the
            // file. Only "a" of the IN list is present.
            Assert.Equal(1, DatabaseHelper.RunRowSQLFromGridView(vView, null, "DELETE FROM T WHERE Name = '[Name]'", "FILTER|Name|IN|a,x", vFile));
            Assert.Equal(new[] { "DELETE FROM T WHERE Name = 'a'" }, File.ReadAllLines(vFile));
            OdbcDataConnection vConnection = new OdbcDataConnection { ConnectionString = "Driver={SQL Server}" };
            // |FIELDLIST| and |FIELDVALUES| are filled per row in the driver's bracket style. The
            // filter "N|>=|3" has no FILTER prefix and keeps only the last row.
            Assert.Equal(new List<string> { "INSERT INTO T ([Name], [N]) VALUES ('c',3)" },
                DatabaseHelper.RunRowSQLFromDataView(new DataView(vTable), vConnection, "INSERT INTO T (|FIELDLIST|) VALUES (|FIELDVALUES|)", "N|>=|3", vFile, true, ""));
        }
    }
}
