/*
 * Loads a workspace's data into one in-memory data set and derives its calendars, spread profiles
 * and calculations from that data. InitDataAndEngine drives the load: it clears all state, then
 * for each configured data set that has a source and a unique-ID column it builds a PDSTable
 * through AddPDSTable, merges union and shadow rows kept as external tables, attaches
 * pre-periodized tables and links the table to its parent. After the loop it finds the project
 * date range, adds the calendar, profile and time-unit tables, builds the calendars and
 * periodizer, and runs the calculations. The table lists, Calendars, SpreadProfileCollection and
 * Periodizer are shared state that the filtering, calendar export, change-log and scripting
 * methods read afterwards, so those give empty or partial results before a load has run.
 */
using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using QSQA = BRAVEBEX.QA;
using Timephasing = Garlevan.Project.Timephasing.Interfaces;
using static Garlevan.Project.Timephasing.PredefinedSpreadProfile;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// The serialization constructor rebuilds the PDS table list from the names stored under
    /// PDSTableNames. The constructor that takes a Workspace is the one that sets up the
    /// workspace-dependent members that InitDataAndEngine relies on.
    /// </summary>
    [Serializable]
    public class MainDataSet : PSDataSet
    {
        /// <summary>
        /// Formatted in BuildParentChildRelations with {0} as the child's original parent key and
        /// {1} as its previous description. For example, key 42 with description Pump gives
        /// "Missing parent: 42.  Pump".
        /// </summary>
        internal const string ORPHAN_DESCRIPTION = "Missing parent: {0}.  {1}";

        /// <summary>
        /// Holds the main data-set tables in the order they were added. Positions in this list are
        /// the 0-based indexes used by the union, shadow, filter and relation code.
        /// </summary>
        private PDSTableList gPDSTableList;
        /// <summary>
        /// Pre-periodized tables, found again by their data source's EntityID when their data is
        /// attached to a PDS table.
        /// </summary>
        private PeriodicTableList gPeriodicTableList;

        /// <summary>
        /// Holds shadow and union tables. It stays null until a constructor or InitDataAndEngine
        /// assigns it, so both AddExternalTable overloads depend on that having happened first.
        /// </summary>
        private ExternalTableList gExternalTableList=null;
        /// <summary>
        /// Builds the SELECT text for one shadow source, stores it in the source when it is a
        /// SqlDataSource, then wraps the source in an ExternalTable that is registered in both the
        /// external list and Tables. Snapshot shadows select prefixed copies of the fields,
        /// filtered to one snapshot. Every other type selects the unique ID plus the fields, or
        /// only the fields in raw mode.
        /// </summary>
        internal void AddExternalTable(string pEntityID,DataSourceBase pDataSource, string pExecuteSQL, string pSqlTableName, string pSqlTableNameUpdate, List<string> pFieldList, List<string> pFieldListUpdate, string pColumn_UniqueID, DataType pDataType, bool pShadow_KeepInSync, string pShadow_SelectWhere, ShadowType pShadow_Type, List<string> pShadow_LastFieldList, string pFieldNamePrefix, bool pReadOnly, int pIndex, int pIndex2, bool pSnapshotWhereORANoQuotes, string pSnapshotID)
          {
            string lSQL = "";
            // Any connection that is not an Oracle OleDbDataConnection, including non-OleDb ones,
            // gets the SQL Server bracket quoting.
            bool lIsOracle = pDataSource.DataConnection is OleDbDataConnection && ((OleDbDataConnection)pDataSource.DataConnection).DatabaseType == DatabaseType.Oracle;
            // The prefix is defaulted locally below. The caller's original value, not the
            // defaulted one, is what reaches the ExternalTable constructor.
            string lFieldNamePrefix = pFieldNamePrefix;
            // SQL Server wraps identifiers as [name] and Oracle as "name". lAliasQuote quotes
            // only the alias, which SQL Server leaves bare and Oracle has to quote to keep its case.
            string lOpenQuote = lIsOracle ? "\"" : "[";
            string lCloseQuote = lIsOracle ? "\"" : "]";
            string lAliasQuote = lIsOracle ? "\"" : "";
            var lColumnUniqueID = pColumn_UniqueID;

            // The default snapshot is the SnapshotID of the row with the latest SnapshotDate in
            // the table substituted for {1}. "top 1" is SQL Server syntax, so Oracle needs the
            // rownum form below.
            var lDefault_SnapshotID = "(Select top 1 SnapshotID FROM {1} WHERE SnapshotDate = (select max(SnapshotDate) from {1}))";

            // The Oracle form quotes every identifier so that mixed-case names keep their case,
            // and it uses rownum = 1 in place of top 1.
            if (lIsOracle)
                lDefault_SnapshotID = "(Select \"SnapshotID\" FROM \"{1}\" WHERE \"SnapshotDate\" = (select max(\"SnapshotDate\") from \"{1}\") and rownum = 1)";

            // A configured snapshot ID overrides the default subquery. Single quotes are doubled
            // so that an ID such as O'Neil becomes 'O''Neil' and stays a single string literal.
            if (!string.IsNullOrEmpty(pSnapshotID) && pSnapshotID != "<Use most recent>")
                lDefault_SnapshotID = "'" + pSnapshotID.Replace("'", "''") + "'";

            // Only snapshot shadows are filtered by SnapshotID. The else branch covers every other
            // ShadowType.
            if (pShadow_Type == ShadowType.Snapshot)
            {
                // A snapshot shadow without a configured prefix gets Last_, so a field Start is
                // returned as the column Last_Start.
                if (string.IsNullOrEmpty(lFieldNamePrefix))
                    lFieldNamePrefix = "Last_";
                string sFieldList = "";
                foreach (var lvFieldData in pFieldList)
                {
                    // Empty entries are skipped here, so a list holding only empty strings ends
                    // with sFieldList empty and the query falls back to "*".
                    if (!string.IsNullOrEmpty(lvFieldData))
                    {
                        // Only the text before the first '|' is used as the column name. For
                        // example, an entry "Finish|x" selects Finish.
                        string[] lvField = lvFieldData.Split(new char[] { '|' });
                        string lvFieldName = lvField[0];
                        // Each field becomes [Name] as Last_Name, or "Name" as "Last_Name" on
                        // Oracle. The trailing comma is trimmed after the loop.
                        sFieldList += string.Format(lOpenQuote + "{1}" + lCloseQuote + " as " + lAliasQuote + "{0}{1}" + lAliasQuote + ",", lFieldNamePrefix, lvFieldName.Trim());
                    }
                }
                // Drops the trailing comma left by the last entry, so "[A] as Last_A,[B] as
                // Last_B," ends as "[A] as Last_A,[B] as Last_B".
                if (sFieldList.Length > 0)
                    sFieldList = sFieldList.Substring(0, sFieldList.Length - 1);

	            // With no usable fields, "*" returns every column. Otherwise the unique-ID column
	            // comes first so that snapshot rows can be matched back to their items.
	            string sLastFieldList = "*";
                if(sFieldList.Length > 0)
                    sLastFieldList = lOpenQuote + lColumnUniqueID + lCloseQuote;
	           if(sFieldList.Length >0)
		         sLastFieldList = sLastFieldList + ", " + sFieldList;

	            // When the snapshot ID expression contains "<NONE>", the filter becomes "1=1", so
	            // every snapshot row is selected. Otherwise the filter is SnapshotID = either the
	            // quoted ID or the most-recent-date subquery.
	            string sWhereClause = " WHERE " + (lDefault_SnapshotID.Contains("<NONE>") ? "1=1" : lOpenQuote+"SnapshotID"+lCloseQuote+" = "+lDefault_SnapshotID);

                // Only the WHERE clause loses its double quotes here. Bracket quoting on SQL
                // Server has no double quotes, so the flag changes nothing in the WHERE clause
                // there.
                if (pSnapshotWhereORANoQuotes) // For several ORACLE functions that does not work with double quotes.such as Replace
                    sWhereClause = sWhereClause.Replace("\"", "");

                // When quotes are suppressed, the table name is emitted unwrapped as well. The
                // WHERE clause has already had its double quotes removed just above.
                lSQL = string.Format("SELECT {0} FROM " + (pSnapshotWhereORANoQuotes ? "" : lOpenQuote) + "{1}" + (pSnapshotWhereORANoQuotes ? "" : lCloseQuote) + sWhereClause, sLastFieldList, pSqlTableName);
                    // AND is used because the snapshot SQL already has a WHERE clause. The
                    // configured condition is appended as written.
                    if (!string.IsNullOrEmpty(pShadow_SelectWhere))
                        lSQL = lSQL + " AND " + pShadow_SelectWhere;

                    // If a configured name already carries brackets, wrapping it again gives
                    // [[x]]. This collapses it back to [x].
                    lSQL = lSQL.Replace("[[", "[").Replace("]]", "]");

            }
            else
            {
                // A null prefix becomes empty, so each field is aliased to its own name. For
                // example, Start gives [Start] as Start.
                if (string.IsNullOrEmpty(lFieldNamePrefix))
                    lFieldNamePrefix = "";

                string sFieldList = "";

                // Raw mode SQL
                bool lRawMode = pSqlTableName.StartsWith("!");
                // The leading "!" is removed from the parameter itself, so the stripped name is
                // also what the ExternalTable gets and what appears in the Shadow_ table name.
                if (lRawMode)
                    pSqlTableName = pSqlTableName.Substring(1);

                foreach (var lvFieldData in pFieldList)
                {
                    // Unlike the snapshot loop, no entry is skipped here, and an empty entry is
                    // still formatted into a quoted, empty column.
                    string[] lvField = lvFieldData.Split(new char[] { '|' });
                    string lvFieldName = lvField[0];
                    // Field entries that already contain " as " are taken as ready-made
                    // expressions and are not quoted or prefixed.
                    if (lvFieldName.Contains(" as "))
                        sFieldList += string.Format("{0},", lvFieldName);
                    else
                        sFieldList += string.Format(lOpenQuote + "{1}" + lCloseQuote + " as " + lAliasQuote + "{0}{1}" + lAliasQuote + " ,", lFieldNamePrefix, lvFieldName.Trim());
                }

                // This assumes pFieldList is non-empty. With an empty list, sFieldList is "" and
                // Substring(0, -1) throws.
                sFieldList = sFieldList.Substring(0, sFieldList.Length - 1);
                // Tracing fields Start and Finish with unique ID ID and table Tasks on SQL Server:
                // normal mode gives "SELECT [ID],[Start] as Start ,[Finish] as Finish  FROM
                // Tasks". Raw mode gives "SELECT [Start] as Start ,[Finish] as Finish  FROM Tasks"
                // without the ID column. The table name is not quoted in either form.
                if (!lRawMode)
                    lSQL = string.Format("SELECT {0},{1} FROM {2}", lOpenQuote + lColumnUniqueID + lCloseQuote, sFieldList, pSqlTableName);
                else
                    lSQL = "SELECT " + sFieldList + " FROM " + pSqlTableName;
                // WHERE is added here because the non-snapshot SQL has no filter yet. An empty
                // condition leaves the query unfiltered.
                if (!string.IsNullOrEmpty(pShadow_SelectWhere))
                    lSQL = lSQL + " WHERE " + pShadow_SelectWhere;
                // Only snapshot shadows keep a last-field list. It is cleared for every other type
                // before the ExternalTable is built.
                pShadow_LastFieldList = null;
            }

            // The keep-in-sync flag is passed on as the table's shadow flag. The caller forces it
            // to false for snapshot shadows.
            bool lIsShadow = pShadow_KeepInSync;
            // Only a SqlDataSource receives the generated text. Other source types keep whatever
            // query they already had.
            if (pDataSource is SqlDataSource)
                ((SqlDataSource)pDataSource).Sql = lSQL;
            // GetLogSource ties the table's log messages to the workspace title, or to an empty
            // source when no workspace is set.
            ExternalTable lExternalTable = new ExternalTable(pIndex, pIndex2, pDataSource, pShadow_SelectWhere, pExecuteSQL, pSqlTableName, pSqlTableNameUpdate, pFieldList, pFieldListUpdate, lColumnUniqueID, pDataType, lIsShadow, pReadOnly, pShadow_Type, pShadow_LastFieldList, pFieldNamePrefix, GetLogSource());
            // Columns renamed by a prefix no longer match the update field names, so a prefixed
            // shadow is only reported here and its update list is kept.
            if (!string.IsNullOrEmpty(lFieldNamePrefix) && pFieldListUpdate.Count > 0)
                Log.AddLogMessage(GetLogSource(), LogInfoType.infoGreen, string.Format("Shadow \"{0}\" has defined prefix \"{1}\" and does not support updates ({2} columns)", pEntityID, lFieldNamePrefix, pFieldListUpdate.Count));
            // The name combines the table with both indexes, for example Shadow_Tasks_0_2 for data
            // set 0, third shadow item. This keeps names unique within Tables, which rejects
            // duplicates.
            lExternalTable.TableName = string.Format("Shadow_{0}_{1}_{2}", pSqlTableName, pIndex, pIndex2);
            // Registering in gExternalTableList is what lets GetExternalTableList find the table
            // later by data-set position and DataType.
            gExternalTableList.Add(lExternalTable);
            Tables.Add(lExternalTable);
        }


        // AddExternalTable ActiveDataMap
        internal void AddExternalTable(DataSourceBase pDataSource, string pSQL, string pExecuteSQL, string pSqlTableName, string pSqlTableNameUpdate, List<string> pFieldList, List<string> pFieldListUpdate, string pColumn_UniqueID, DataType pDataType, ShadowType pShadow_Type, int pIndex, int pIndex2)
        {
            // This overload builds no SQL of its own and fixes the shadow-specific settings: no
            // select filter, not kept in sync, not read-only, no last-field list and no prefix. It
            // is registered in the same two collections as the shadow overload.
            ExternalTable lExternalTable = new ExternalTable(pIndex, pIndex2, pDataSource, "", pExecuteSQL, pSqlTableName, pSqlTableNameUpdate, pFieldList, pFieldListUpdate, pColumn_UniqueID, pDataType, false, false, pShadow_Type, null, "", GetLogSource());
            gExternalTableList.Add(lExternalTable);
            Tables.Add(lExternalTable);
        }

        public ExternalTableList ExternalTableList
        {
            get { return gExternalTableList; }
        }
        
        
        #region properties

        /// <summary>
        /// Starts empty and is replaced by a new list each time InitDataAndEngine runs, so
        /// references taken before a reload point to the old calendars.
        /// </summary>
        private CalendarList gCalendars = new CalendarList();
        /// <summary>
        /// Set by AddCalendar and AddCalendarRest. Each table is loaded the first time its property
        /// getter reads it.
        /// </summary>
        private QSBaseTable gCalendarTable = null;
        private QSBaseTable gCalendarRestTable = null;

        /// <summary>
        /// Holds one filter string per data-set position. InitDataAndEngine stores each startup
        /// filter at the table's 0-based position.
        /// </summary>
        private ActiveFilterStringList gActiveFilterStrings = null;

        public CalendarList Calendars
        {
            get { return gCalendars; }
        }

        public ActiveFilterStringList ActiveFilterStrings
        {
            get { return gActiveFilterStrings; }
            set { gActiveFilterStrings = value; }
        }

        /// <summary>
        /// These three are captured by InitDataAndEngine and together decide CanRefreshFromSource.
        /// </summary>
        private DataConnectionCollection gDataConnectionCollection;
        private DataSourceCollection gDataSourceCollection;
        private AccessControl gAccessControl;

        public Workspace Workspace { get; set; }

        /// <summary>
        /// Loaded lazily on first read. Reads before AddCalendar has run return null.
        /// </summary>
        public QSBaseTable CalendarTable
        {
            // The load happens at most once per table object, because TableLoaded is checked
            // first. A null table stays null and is returned as is.
            get
            {
                if (gCalendarTable != null && !gCalendarTable.TableLoaded)
                    QSSQL.LoadTable(gCalendarTable);
                return gCalendarTable;
            }
            private set { gCalendarTable = value; }
        }

        public QSBaseTable CalendarRestTable
        {
            // Lazy in the same way as CalendarTable. It is read only by the calendar reader that
            // takes both the list and the rest tables.
            get
            {
                if ((gCalendarRestTable != null) && !gCalendarRestTable.TableLoaded)
                    QSSQL.LoadTable(gCalendarRestTable);
                return gCalendarRestTable;
            }
            private set { gCalendarRestTable = value; }
        }

        private QSBaseTable gProfileTable = null;

        public QSBaseTable ProfileTable
        {
            // InitSpreadProfileCollection assigns the field directly, so loading is deferred until
            // the profile reader reads this property.
            get
            {
                if (gProfileTable != null && !gProfileTable.TableLoaded)
                    QSSQL.LoadTable(gProfileTable);
                return gProfileTable;
            }
            private set { gProfileTable = value; }
        }

        private QSBaseTable gTimeUnitTable = null;

        public QSBaseTable TimeUnitTable
        {
            // Set by InitTimeUnitTable from the workspace's cutoff-periods source. Nothing is
            // loaded until this getter is read.
            get
            {
                if (gTimeUnitTable != null && !gTimeUnitTable.TableLoaded)
                    QSSQL.LoadTable(gTimeUnitTable);
                return gTimeUnitTable;
            }
            private set { gTimeUnitTable = value; }
        }

        /// <summary>
        /// Keeps the login passed to the last InitDataAndEngine call.
        /// </summary>
        private string gLogin = "";

        /// <summary>
        /// Replaced as a whole when a profile reader runs, so code holding the previous collection
        /// does not see the new profiles.
        /// </summary>
        public SpreadProfileCollection SpreadProfileCollection { get; private set; }

        /// <summary>
        /// The workspace constructor sets this to None. The serialization constructor leaves the
        /// default value.
        /// </summary>
        public InternalCalculatedFields SkipInternalCalculatedFields { get; set; }

        /// <summary>
        /// Refreshing needs the connections, sources and access control that were captured by
        /// InitDataAndEngine. A data set built through the serialization constructor has none of
        /// them.
        /// </summary>
        public bool CanRefreshFromSource
        {
            get
            {
                return null != gDataConnectionCollection && null != gDataSourceCollection && null != gAccessControl;
            }
        }

        /// <summary>
        /// Receives copies of the calendars and spread profiles at the end of InitCalendars. The
        /// calendar dump methods read calendar keys from it.
        /// </summary>
        public PSPeriodizer Periodizer { get; private set; }

        #endregion properties

        #region constructor

        /// <summary>
        /// Deserialization rebuilds the PDS table list by name from the restored Tables.
        /// Connections and access control are not restored, so CanRefreshFromSource is false
        /// afterwards.
        /// </summary>
        public MainDataSet(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
            // The list must exist before the loop, because each restored table is looked up by
            // name in Tables, which base deserialization has already filled.
            gPDSTableList = new PDSTableList(this);
            string[] lPDSTableNames = (string[])pInfo.GetValue("PDSTableNames", typeof(string[]));
            foreach (string lTableName in lPDSTableNames)
                gPDSTableList.Add((PDSTable)this.Tables[lTableName]);
            gExternalTableList = new ExternalTableList(this);
            gPeriodicTableList = new PeriodicTableList(this);
            // The filter list gets an empty title here, because no workspace is available at this
            // point.
            gActiveFilterStrings = new ActiveFilterStringList("");
            SpreadProfileCollection = new SpreadProfileCollection();
            RefreshPDSTableList = new RefreshPDSTableList(this);
            // The parameterless periodizer is used because there are no workspace settings to
            // configure it from. Workspace also stays null, so GetLogSource returns an empty
            // string.
            Periodizer = new PSPeriodizer();
        }

        public MainDataSet(Workspace pWorkspace)
        {
            // pWorkspace must not be null, because its title and periodizer settings are read
            // right below.
            Workspace = pWorkspace;
            gPDSTableList = new PDSTableList(this);
            gExternalTableList = new ExternalTableList(this);
            gPeriodicTableList = new PeriodicTableList(this);
            gActiveFilterStrings = new ActiveFilterStringList(pWorkspace.Title);
            SpreadProfileCollection = new SpreadProfileCollection();
            RefreshPDSTableList = new RefreshPDSTableList(this);
            // The periodizer takes its interpolation mode, culture, first day of week and cutoff
            // rule from the workspace once, at construction. Later changes to those workspace
            // settings are not picked up by this instance.
            Periodizer = new PSPeriodizer(pWorkspace.ProfileInterpolationMode, pWorkspace.CultureName, pWorkspace.GetFirstDayOfWeek(), pWorkspace.CutoffRule);

            SkipInternalCalculatedFields = InternalCalculatedFields.None;
        }

        /// <summary>
        /// When the source applies to all users, every login bypasses. Otherwise the login must
        /// match one entry of the comma-separated list after trimming, compared without regard to
        /// case.
        /// </summary>
        private bool CheckLoginAgainstByPassUsers(string pLogin)
        {
            // Requires Workspace.ByPassSource to be non-null. InitDataAndEngine calls this only
            // after checking that.
            bool rBypassLogin = false;
            if (Workspace.ByPassSource.ApplyToAllUsers)
            {
                rBypassLogin = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(Workspace.ByPassSource.ByPassUserList))
                {
                    string[] lUsers = Workspace.ByPassSource.ByPassUserList.Split(new char[] { ',' });
                    if (lUsers.Length > 0)
                    {
                        foreach (string vUser in lUsers)
                        {
                            // Each list entry is trimmed and lower-cased but pLogin is only
                            // lower-cased. For example, a list "user1, User2" with login "user2"
                            // matches, while a login " user2" with a leading space does not.
                            if (vUser.Trim().ToLower().CompareTo(pLogin.ToLower()) == 0)
                            {
                                rBypassLogin = true;
                                break;
                            }
                        }
                    }
                }
            }
            return rBypassLogin;
        }

        /// <summary>
        /// Every calendar spans the project range found by FindMinMaxDate. If the last day falls
        /// before the first, the range is collapsed to a single day so that the calendars still
        /// build.
        /// </summary>
        private bool InitCalendars(float pWorkHrsPerDay, string pDefaultNonWorkingDays, DateTime pTimeNow, string pCalendarType)
        {
            // Returns a combined flag built from rResult and rReCreatePeriodaizer.
            bool rResult = false;

            bool rReCreatePeriodaizer = false;

            // These dates come from PDSTableList.FindMinMaxDate, so InitDataAndEngine calls that
            // first.
            DateTime lDay_First = PDSTableList.Day_First;
            DateTime lDay_Last = PDSTableList.Day_Last;

            if (lDay_Last < lDay_First)
                lDay_Last = lDay_First;

            Garlevan.Project.Timephasing.CalendarCollection lCalendarCollection = null;
            // The comparison is case-sensitive. InitDataAndEngine passes an already lower-cased
            // type, so a configured "Primavera" still selects this reader.
            if (pCalendarType == "primavera")
            {
                lCalendarCollection = Timephasing.PrimaveraCalendarInterface.GetCalendars(CalendarTable);
            }
            else
            {
                lCalendarCollection = Timephasing.SafranCalendarInterface.GetCalendars(CalendarTable, CalendarRestTable);
            }

            // The default calendar is added before the imported ones, so it exists even when the
            // calendar source yields nothing.
            Calendars.CreateDefaultCalendar(lDay_First, lDay_Last, "Default Calendar", pWorkHrsPerDay, pDefaultNonWorkingDays, pTimeNow, GetLogSource());

            // Each imported calendar gets the same TimeNow and the same project range. Its
            // description joins the type and key, for example "safran : 7" for key 7.
            foreach (KeyValuePair<string, Garlevan.Project.Timephasing.ITimephaseCalendar> lKVP in lCalendarCollection)
            {
                lKVP.Value.TimeNow = pTimeNow;
                // Calendars.Add takes the log source, so problems adding a calendar are reported
                // against this workspace.
                Calendars.Add(new Calendar(lKVP.Key, lDay_First, lDay_Last, pCalendarType + " : " + lKVP.Key, lKVP.Value), GetLogSource());
            }

            // Accumulated work days are set only after every calendar is present. The periodizer
            // then gets a fresh copy of both the calendars and the profiles.
            Calendars.SetAccumulatedWorkDays();
            // Clearing before refilling keeps no calendar from an earlier load in the periodizer
            // after InitDataAndEngine runs again.
            Periodizer.Calendars.Clear();
            foreach (KeyValuePair<string, Garlevan.Project.Timephasing.ITimephaseCalendar> lKVP in Calendars.GetCalendarCollection())
            {
                Periodizer.Calendars.Add(lKVP.Key, lKVP.Value);
            }

            // Profiles are copied in the same way, so InitSpreadProfileCollection has to run
            // before this method for the periodizer to see them.
            Periodizer.Profiles.Clear();
            foreach (KeyValuePair<string, Garlevan.Project.Timephasing.ISpreadProfile> lKVP in SpreadProfileCollection)
            {
                Periodizer.Profiles.Add(lKVP.Key, lKVP.Value);
            }

            // rResult is never set to true in this method, so it always returns false.
            return rResult & !rReCreatePeriodaizer;
        }

        /// <summary>
        /// After field replacement, an entry that expands to "a, b" becomes two separate trimmed
        /// entries.
        /// </summary>
        private List<string> ReplaceFieldsForStringList(List<string> pList)
        {
            // Entries without a comma are kept as replaced, without trimming. Only split parts are
            // trimmed.
            List<string> lResult = new List<string>();

            foreach (var item in pList)
            {
                // Every entry goes through the repository's field replacement first. For example,
                // an entry that expands to "B, C" gives the two entries B and C.
                string lItem = Repository.Current.ReplaceFields(item);
                if (lItem.Contains(","))
                {
                    foreach (string vItem in lItem.Split(new char[] { ',' }))
                        lResult.Add(vItem.Trim());
                }
                else
                    lResult.Add(lItem);
            }
            return lResult;
        }

        /// <summary>
        /// pIndex is 1-based, and tables are looked up with pIndex - 1. j counts every shadow item,
        /// including those skipped for a missing connection, so each table-name suffix matches the
        /// item's position in the list.
        /// </summary>
        private bool AddShadowTableToPDSTables(ShadowDataItems pShadowDataItems, DataConnectionCollection pDataConnectionCollection, int pIndex, string pColumn_UniqueID, bool pCaseSensitivity)
        {
            bool lResult = false;

            // With no shadow items, nothing is registered and no error is logged.
            if (pShadowDataItems.Count == 0)
                return lResult;

            // Nothing happens when no table exists at that position, for example when AddPDSTable
            // failed for this data set.
            PDSTable lPDSTable = PDSTableList.GetPDSTable(pIndex - 1);

            if (lPDSTable != null)
            {
                int j = 0;

                foreach (ShadowDataItem lvItem in pShadowDataItems)
                {
                    // Items whose connection ID is not found are skipped without a log message.
                    DataConnection lDataConnection = pDataConnectionCollection.Find(lvItem.DataConnectionID);
                    if (lDataConnection != null)
                    {
                        var lSqlTableName = Repository.Current.ReplaceFields(lvItem.TableNameSelect);
                        var lSnapshotID = Repository.Current.ReplaceFields(lvItem.SnapshotID);

                        var lFieldList = ReplaceFieldsForStringList(lvItem.FieldListSelect);

                        string lExecuteSql = Repository.Current.ReplaceFields(lvItem.ExecuteSQL);

                        string lSelectWhere = Repository.Current.ReplaceFields(lvItem.SelectWhere);
                        string lSqlTableNameUpdate = Repository.Current.ReplaceFields(lvItem.TableNameUpdate);
                        var lFieldListUpdate = ReplaceFieldsForStringList(lvItem.FieldListUpdate);

                        bool lKeepInSync = Convert.ToBoolean(lvItem.KeepInSync);
                        ShadowType lShadowType = lvItem.Type;
                        List<string> lSnapshotFields = lvItem.SnapshotLastFieldList;

                        // Snapshot shadows are always read-only and never kept in sync. Other
                        // shadows are writable only when update roles are defined and the user
                        // belongs to one of them.
                        if (lShadowType == ShadowType.Snapshot)
                            lKeepInSync = false;

                        bool lReadOnly = lShadowType == ShadowType.Snapshot;
                        // Roles are split on commas without trimming, so "Planner, Admin" yields "
                        // Admin" with a leading space. A null role list makes the shadow
                        // read-only, while a snapshot stays read-only whatever the roles say.
                        if (lvItem.RolesThatCanUpdate != null)
                        {
                            if (!lReadOnly)
                                lReadOnly = !Repository.Current.AccessControl.IsMemberOf(lvItem.RolesThatCanUpdate.Split(",".ToCharArray()));
                        }
                        else
                            lReadOnly = true;

                        // A snapshot shadow may have no field list, because it then selects "*".
                        if (!string.IsNullOrEmpty(lSqlTableName) && (lFieldList.Count > 0 || lShadowType==ShadowType.Snapshot))
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Action: Loading Shadow data for {0} (ID: {1})", lPDSTable.Name, lvItem.EntityID));
                            // A table name of "AUTO" is built from the workspace and data-set
                            // names, for example Snap_ followed by both names.
                            if(string.IsNullOrEmpty(lSqlTableName) || lSqlTableName.ToUpper()=="AUTO")
                                lSqlTableName = "Snap_" + "[WORKSPACE]" + "[DATASET]";
                            // The placeholders are replaced in every table name, not only in AUTO,
                            // so a configured name can also embed [WORKSPACE] and [DATASET].
                            lSqlTableName = lSqlTableName.Replace("[WORKSPACE]", BRAVEBEX.Proteus.Data.Util.GeneralUtil.GetAutoGeneratedPDSTableName(Workspace,""));
                            lSqlTableName = lSqlTableName.Replace("[DATASET]",BRAVEBEX.Proteus.Data.Util.GeneralUtil.StripIllegalChars(lPDSTable.Name));

                            // With no separate update table, updates target the same table the
                            // shadow selects from.
                            if(string.IsNullOrEmpty(lSqlTableNameUpdate))
                                lSqlTableNameUpdate=lSqlTableName;

                            // Each item gets its own new SqlDataSource that carries only the
                            // connection ID. AddExternalTable then writes the generated SQL into
                            // it.
                            var lSource = new SqlDataSource();
                            lSource.DataConnectionID = lDataConnection.EntityID;

                            // ORACLE - ONLY WORKAROUND FOR REPLACE FUNCTION, DOES NOT KNOW TO SCAN FOR QUOTES IN THIS CASE
                            string lSnapshotNoQuotePlaceHolder = "";
                            // A SYSTEM_SNAPSHOTNOQUOTECONTROL value that contains "[TABLENAME]"
                            // makes snapshot SQL omit the double quotes.
                            object lSnapshotNoQuoteControl = BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_SNAPSHOTNOQUOTECONTROL");
                            if (lSnapshotNoQuoteControl != null)
                                lSnapshotNoQuotePlaceHolder = lSnapshotNoQuoteControl.ToString();
                            // ToUpper makes the placeholder test case-insensitive, so
                            // "[tablename]" also turns quoting off.
                            bool lSnapshotWhereORANoQuotes = lSnapshotNoQuotePlaceHolder.ToUpper().Contains("[TABLENAME]");
                            // ORACLE - ONLY WORKAROUND FOR REPLACE FUNCTION, DOES NOT KNOW TO SCAN FOR QUOTES IN THIS CASE

                            AddExternalTable(lvItem.EntityID, lSource, lExecuteSql, lSqlTableName, lSqlTableNameUpdate, lFieldList, lFieldListUpdate, pColumn_UniqueID, DataType.Shadow, lKeepInSync, lSelectWhere, lShadowType, lSnapshotFields, lvItem.FieldNamePrefix, lReadOnly, pIndex - 1, j,lSnapshotWhereORANoQuotes,lSnapshotID);
                        }

                    }
                    // j advances for every item, loaded or not, so each table's second index
                    // always matches the item's position in pShadowDataItems.
                    j++;
                }

                // All shadow tables registered for this data-set position are merged, each through
                // AddShadowData, and the row count is logged after each one.
                var lExternalTableList = ExternalTableList.GetExternalTableList(pIndex - 1, DataType.Shadow);
                bool lLoaded = false;
                foreach (var lExternalTable in lExternalTableList)
                {
                    if (lExternalTable != null)
                    {
                        lPDSTable.AddShadowData(Workspace, lExternalTable);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Result: {0:n0} shadow rows loaded.", lExternalTable.Rows.Count));
                        lLoaded = true;
                    }
                }
                // This error is logged only when no shadow table exists for this data set at all.
                if(!lLoaded)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("FontStyle=Bold|Color=Red§Result: Shadow data for DataSet '{0}' was not loaded due to invalid shadow source.", lPDSTable.Name));

            }
            return lResult;
        }

        private bool AddUnionTableToPDSTables(List<UnionDataItem> pUnionDataItems, DataSourceCollection pDataSourceCollection, DataConnectionCollection pDataConnectionCollection, int pIndex)
        {
            bool rResult = false;

            if (pUnionDataItems.Count == 0)
                return rResult;

            // Lookup is by 0-based position, the same convention as the shadow method.
            PDSTable lPDSTable = PDSTableList.GetPDSTable(pIndex - 1);

            if (lPDSTable != null)
            {
                int j = 0;

                foreach (UnionDataItem lvItem in pUnionDataItems)
                {
                    // Sources not found are skipped, but j still advances, so the second index
                    // keeps matching the item's position in the list.
                    DataSourceBase lSource = pDataSourceCollection.Find(lvItem.DataSourceID);
                    if (lSource != null)
                    {
                        // Only SQL sources supply an update table and SQL text. Other source types
                        // pass null for both.
                        string lSqlTableNameUpdate = (lSource is SqlDataSource) ? ((SqlDataSource)lSource).UpdateBaseTable : null;
                        string lSql = (lSource is SqlDataSource) ? ((SqlDataSource)lSource).Sql : null;
                        // A union table reuses the PDS table's SQL table name, field lists and
                        // unique-ID column, so its rows have the same shape as the main table's
                        // rows. It is keyed by lPDSTable.Index, which AddUnionTablesToPDSTable
                        // uses to find it again.
                        AddExternalTable(lSource, lSql, null, lPDSTable.SqlTableName, lSqlTableNameUpdate, lPDSTable.SqlFieldList, lPDSTable.SqlFieldListUpdate, lPDSTable.Column_UniqueID, DataType.Union, ShadowType.Advanced, lPDSTable.Index, j);
                    }
                    j++;
                }
                AddUnionTablesToPDSTable(lPDSTable);
            }
            return rResult;
        }

        public void AddUnionTablesToPDSTable(PDSTable vPDSTable)
        {
            // Public, so union data can be appended to a given table outside InitDataAndEngine. It
            // uses only union tables already registered at that table's Index.
            List<ExternalTable> lExternalTables = ExternalTableList.GetExternalTableList(vPDSTable.Index, DataType.Union);
            // An empty union list counts as loaded, so no error is logged when nothing was
            // configured.
            bool lLoaded = lExternalTables.Count==0;
            foreach (ExternalTable vExternalTable in lExternalTables)
            {
                // Tables that did not load are skipped. If every table either failed to load or
                // was rejected by AddUnionData, the error below is logged.
                if (vExternalTable != null && vExternalTable.TableLoaded)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Bullet=True|FontStyle=Bold§Appending Union data ({0} rows) from Datasource: {1} to PDSTable: {2}...", vExternalTable.Rows.Count,vExternalTable.ToString(),vPDSTable.Name));
                    if(vPDSTable.AddUnionData(vExternalTable))
                    {
                        lLoaded = true;
                    }

                }
            }
            if(!lLoaded)
                Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("FontStyle=Bold|Color=Red§Result: Union data for DataSet '{0}' was not loaded due to invalid union source.", vPDSTable.Name));
        }

        private void InitSpreadProfileCollection(DataConnectionCollection pDataConnectionCollection, DataSourceCollection pDataSourceCollection, string pSourceType,string pProfileListDataSourceID, InterpolationMode pProfileInterpolationMode)
        {

            if (!string.IsNullOrEmpty(pProfileListDataSourceID))
            {
                // If the profile source is missing or not found, no profile table is added and the
                // current collection is kept, apart from the Linear entry added below.
                DataSourceBase lSpreadSourceDataSource = pDataSourceCollection.Find(pProfileListDataSourceID);
                if (lSpreadSourceDataSource != null)
                {
                    // The table is added to Tables before it is read. Reading ProfileTable in the
                    // reader calls then loads it through the lazy getter.
                    gProfileTable = new QSBaseTable(0, lSpreadSourceDataSource, GetLogSource());
                    Tables.Add(gProfileTable);

                    // Only "primavera" and "safran" are read from the profile source. Any other
                    // type keeps the existing collection.
                    if (pSourceType.ToLower() == "primavera")
                    {
                        // The reader's result replaces the whole collection, so profiles from an
                        // earlier load do not carry over.
                        SpreadProfileCollection = Timephasing.PrimaveraSpreadProfileInterface.GetSpreadProfiles(ProfileTable, pProfileInterpolationMode);
                    }
                    else if (pSourceType.ToLower() == "safran")
                    {
                        SpreadProfileCollection = Timephasing.SafranSpreadProfileInterface.GetSpreadProfiles(ProfileTable, pProfileInterpolationMode);
                    }
                }
            }

            // A "Linear" profile is always present, whatever the source provided.
            if(!SpreadProfileCollection.ContainsKey("Linear"))
                SpreadProfileCollection.Add("Linear", new LinearSpreadProfile());
        }

        private void InitTimeUnitTable(DataConnectionCollection pDataConnectionCollection, DataSourceCollection pDataSourceCollection, string pTimeUnitDataSourceID)
        {

            if (!string.IsNullOrEmpty(pTimeUnitDataSourceID))
            {
                // An unknown data source ID leaves gTimeUnitTable unchanged.
                DataSourceBase lTimeUnitSourceDataSource = pDataSourceCollection.Find(pTimeUnitDataSourceID);
                if (lTimeUnitSourceDataSource != null)
                {
                    gTimeUnitTable = new QSBaseTable(0, lTimeUnitSourceDataSource, GetLogSource());
                    Tables.Add(gTimeUnitTable);
                }
            }
        }

        /// <summary>
        /// The method clears all tables, table lists, calendars and relations first, so it can be
        /// called again to rebuild from scratch. lIndex advances only for data sets that actually
        /// loaded, so table positions stay contiguous.
        /// </summary>
        public bool InitDataAndEngine(bool pLoadData, DataConnectionCollection pDataConnectionCollection,
                DataSourceCollection pDataSourceCollection, AccessControl pAccessControl, string pLogin)
        {
            bool rResult = false;

            // Reset and clearing Tables come before the new lists are created, so no table from a
            // previous load stays registered under the new lists.
            this.Reset();

            this.Tables.Clear();
            gPDSTableList = new PDSTableList(this);
            gExternalTableList = new ExternalTableList(this);
            gPeriodicTableList = new PeriodicTableList(this);
            gCalendars = new CalendarList();

            // Storing these is what makes CanRefreshFromSource true after this call.
            gDataConnectionCollection = pDataConnectionCollection;
            gDataSourceCollection = pDataSourceCollection;
            gAccessControl = pAccessControl;
            gLogin = pLogin;


            bool lBypassLogin = false;
            DataConnection lBypassDataConnection = null;
            // Bypass applies only when a bypass source is configured, its connection exists and
            // the login passes CheckLoginAgainstByPassUsers.
            if (Workspace.ByPassSource != null)
            {
                lBypassDataConnection = pDataConnectionCollection.Find(Workspace.ByPassSource.DataConnectionID);
                if (lBypassDataConnection != null)
                {
                    lBypassLogin = CheckLoginAgainstByPassUsers(pLogin);
                }
            }
            // rResult is true from here on, so the date-range, calendar and calculation phase
            // below runs after the loop in every case that reaches it, and the method returns
            // true.
            rResult = true;

            // Either calendar source may be null. AddCalendar and AddCalendarRest then add
            // nothing.
            DataSourceBase lDataSourceCalendar = pDataSourceCollection.Find(Workspace.DefaultCalendarListDataSourceID);
            DataSourceBase lDataSourceRestCalendar = pDataSourceCollection.Find(Workspace.DefaultCalendarRestDataSourceID);

            // An empty calendar type falls back to Safran. Only the exact string "primavera"
            // selects the Primavera reader.
            var lCalendarType = Workspace.DefaultCalendarType.ToLower();
            if (string.IsNullOrEmpty(lCalendarType))
                lCalendarType = "safran";

            // lIndex is 1-based. Tables sit at position lIndex - 1, while the union and shadow
            // methods take lIndex and subtract 1 themselves.
            int lIndex = 1;

            // The "as string" cast turns a non-string result into null, so only a non-empty string
            // overrides each data set's link color.
            var lWorkspaceForceGanttLinksColor = BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_FORCEGANTTLINKCOLOR") as string;
            foreach (ProteusDataSet lPDS in Workspace.DataSets)
            {
                if (!string.IsNullOrEmpty(lWorkspaceForceGanttLinksColor))
                    lPDS.LinkColor = lWorkspaceForceGanttLinksColor;

                DataSourceBase lDataSource = pDataSourceCollection.Find(lPDS.DataSourceID);
                // A ParentIndex of -1 is stored as null, meaning no parent. AddPDSTable still
                // handles -1 as "the last table added".
                if (lPDS.ParentIndex == -1)
                    lPDS.ParentIndex = null;

                // Data sets with no source found or no unique-ID column are skipped entirely and
                // do not use up a position.
                if (lDataSource != null && !string.IsNullOrEmpty(lPDS.ColumnUniqueID))
                {
                    if (lBypassLogin)
                    {
                        // This changes the shared data source object, so the redirected connection
                        // and the SELECT * query stay on it after this load.
                        lDataSource.DataConnectionID = lBypassDataConnection.EntityID;
                        if (lDataSource is SqlDataSource)
                            ((SqlDataSource)lDataSource).Sql = string.Format("SELECT * FROM {0}", BRAVEBEX.Proteus.Data.Util.GeneralUtil.GetAutoGeneratedPDSTableName(Workspace, lPDS.Caption));
                    }
                    // Completion reports are stamped with the data set's Index before any loading
                    // happens.
                    foreach (var lCR in lPDS.CompletionReports)
                        lCR.Index = lPDS.Index;

					// The connection may be null here. It is passed to AddPDSTable as found.
					DataConnection lDataConnection = pDataConnectionCollection.Find(lDataSource.DataConnectionID);
					List<DataSourceBase> lPreConnections = new List<DataSourceBase>();
                    if (pLoadData)
                    {
                        if (lPDS.PrePeriodicDataSources.Count > 0)
                        {
                            // A pre-periodized source that is not found is not added as a table
                            // but is still put in lPreConnections, where the null check further
                            // down skips it.
                            foreach (PrePeriodizedDataSource lPI in lPDS.PrePeriodicDataSources)
                            {
                                DataSourceBase lPrePeriodizedDataSource = pDataSourceCollection.Find(lPI.DataSourceID);
                                AddPeriodicTable(lPrePeriodizedDataSource, pDataConnectionCollection, lPI.HasCumulatedValues, GetLogSource());
                                lPreConnections.Add(lPrePeriodizedDataSource);
                            }
                        }
                    }

                    if (pLoadData)
                    {
                        bool lCaseSensitivity = false;

                        // The startup filter goes through field replacement and is stored at the
                        // same 0-based position the table is about to take.
                        string lStartupFilter = Repository.Current.ReplaceFields(lPDS.StartupFilter);
                        ActiveFilterStrings.SetActiveFilterString(lStartupFilter, lIndex - 1);
                        if (lBypassLogin)
                            QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Bullet=True|FontStyle=Bold,Italic|Color=Red§Bypassing Source: {0}.", lPDS.Caption));

                        QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Bullet=True|FontStyle=Bold§Loading data from {0} table...", lPDS.Caption));

                        // Gantt and grid update rights come from group membership. Only Gantt
                        // rights give the table an execute-SQL name in AddPDSTable.
                        bool lGantt_AllowUpdates = pAccessControl.IsMemberOf(lPDS.AllowGanttUpdateGroups);
                        bool lAllowGridUpdates = pAccessControl.IsMemberOf(lPDS.AllowGridUpdateGroups);
                        try
                        {
                            PDSTable lPDSTable = null;
                            try
                            {
                                // The inner catch logs the failure without stopping the data set,
                                // so the Result log and union and shadow steps still run.
                                lPDSTable = AddPDSTable(lIndex - 1, lPDS, lDataConnection, lDataSource, lGantt_AllowUpdates, lAllowGridUpdates, lCaseSensitivity);
                            }
                            catch (Exception lEx001)
                            {
                                Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Error in AddPDSTable (PDSTable: {0}) in MainDataSet.cs.  Message: {1}", lPDS.Caption, lEx001.GetCustomExceptionMessage()));
                            }

                            // If AddPDSTable failed, this GetPDSTable returns null and throws. The
                            // outer catch logs it, and the union, shadow and relation steps are
                            // skipped.
                            QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Bullet=True|FontStyle=Bold,Italic|Color=Green§Result: {0:n0} rows of data loaded.", PDSTableList.GetPDSTable(lIndex - 1).Rows.Count));

                            AddUnionTableToPDSTables(lPDS.UnionDataItems, pDataSourceCollection, pDataConnectionCollection, lIndex);
                            AddShadowTableToPDSTables(lPDS.ShadowDataItems, pDataConnectionCollection, lIndex, lPDS.ColumnUniqueID, lCaseSensitivity);

                            // Union and shadow rows are merged before relations are built, so
                            // those rows also take part in parent matching and orphan handling.
                            BuildParentChildRelations(lPDS, lPDSTable);
                        }
                        catch (Exception lEx)
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Error in AddPDSTable (PDSTable: {0}) in MainDataSet.cs.  Message: {1}", lPDS.Caption, lEx.GetCustomExceptionMessage()));

                        }

						// Pre-periodic data is attached only after the table exists, using the
						// periodic tables registered before AddPDSTable ran.
						if (lPreConnections.Count > 0)
						{
							PDSTable vPDSTable = PDSTableList.GetPDSTable(lIndex - 1);
							if (vPDSTable != null)
							{
								QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Action: Loading pre-Periodized data for {0} from {1} sources", vPDSTable.Name, lPreConnections.Count));
								foreach (DataSourceBase vDataSource in lPreConnections)
								{
									if (vDataSource != null)
									{
										var vProgressPeriodicTable = PeriodicTableList.GetPeriodicTable(vDataSource.EntityID);
										if (vProgressPeriodicTable != null)
										{
											AddPeriodicData(lIndex - 1, vPDSTable, vProgressPeriodicTable);
										}
									}
								}
							}
						}

						// Tracing three data sets where the second fails: after the first, Count
						// is 1 and lIndex becomes 2. After the failure, Count stays 1 and lIndex
						// stays 2, so the third data set takes position 1.
						if (PDSTableList.Count == lIndex)
							lIndex++;
                    }
                }
            }

            // Calendars are built only after every table is loaded, because their date span comes
            // from the min and max dates across all tables. AcceptChanges then marks the loaded
            // and calculated values as unchanged.
            if (rResult)
            {
                // The margin days and time-now date widen the range that InitCalendars later reads
                // from Day_First and Day_Last.
                PDSTableList.FindMinMaxDate(Workspace.CalendarMarginDays, Workspace.TimeNowDateEvaluated);
                PDSTableList.SetHasLinkData();

				QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Info: Project timerange: {0:d}-{1:d} ({2:n0} days).",
					PDSTableList.Day_First, PDSTableList.Day_Last, (PDSTableList.Day_Last - PDSTableList.Day_First).TotalDays));

				QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoTopic, string.Format("Info: Setting up Calendars..."));
                // A defined work-schedule start unit turns off cutoff handling in DoCalculations.
                bool lIgnoreCutoff = (Workspace.WorkScheduleStartUnit != DynamicWindowTimeUnit.NotSet);

                // AddCalendar and AddCalendarRest run before InitCalendars, which reads both
                // tables through their lazy getters.
                AddCalendar(lDataSourceCalendar);
                AddCalendarRest(lDataSourceRestCalendar);
                // The same lower-cased type chooses both the profile reader here and the calendar
                // reader in InitCalendars.
                InitSpreadProfileCollection(pDataConnectionCollection, pDataSourceCollection, lCalendarType,Workspace.ProfileListDataSourceID, Workspace.ProfileInterpolationMode);
                InitTimeUnitTable(pDataConnectionCollection, pDataSourceCollection, Workspace.CutoffPeriodsDataSourceID);

                // InitCalendars has to follow InitSpreadProfileCollection, because it copies
                // SpreadProfileCollection into the periodizer.
                InitCalendars((float)Workspace.WorkHrsPerDay, Workspace.DefaultNonWorkingDays, Workspace.TimeNowDateEvaluated, lCalendarType);
                // The calculations receive the calendars and profiles just built, together with
                // the work-schedule window and the cutoff flag worked out above.
                PDSTableList.DoCalculations(Workspace, Workspace.DataSets, true, Workspace.WorkScheduleStartDate,
                    Workspace.WorkScheduleFinishDate, lIgnoreCutoff, Workspace.TimeNowDateEvaluated, Calendars, SpreadProfileCollection);

                AcceptChanges();

            }
            QSQA.Log.AddTraceMessage(LogInfoType.infoBlue, "MainForm::InitDataAndEngine end");
            return rResult;
        }

        internal bool AddCalendar(DataSourceBase pDataSource)
        {
            bool rResult = false;

            // With no source this returns false and leaves CalendarTable as it was.
            if (pDataSource != null)
            {
                CalendarTable = new QSBaseTable(0, pDataSource, GetLogSource());
                // Reading CalendarTable here goes through the lazy getter, so the calendar table
                // is loaded at this point, before it is added to Tables.
                Tables.Add(CalendarTable);
                rResult = true;
            }
            return rResult;
        }
        internal bool AddCalendarRest(DataSourceBase pDataSource)
        {
            bool rResult = false;

            if (pDataSource != null)
            {
                CalendarRestTable = new QSBaseTable(0, pDataSource, GetLogSource());
                // The getter loads the rest table at this point in the same way as the calendar
                // table.
                Tables.Add(CalendarRestTable);
                rResult = true;
            }
            return rResult;
        }

        /// <summary>
        /// Builds a separate PSDataSet that holds a plain copy of each PDS table, filtered through
        /// the parent chain. Relations between the copies are then recreated so that the copy keeps
        /// the parent and child structure.
        /// </summary>
        public PSDataSet GetFilteredPDSDataSet(ActiveFilterStringList pActiveFilterStringList)
        {
            PSDataSet rPDS = new PSDataSet("FilteredPDSDataSet");

            TimephasedDataItemTable lAdvanceData = new TimephasedDataItemTable();

            for (int i = 0; i < this.PDSTableList.Count; i++)
            {
                PDSTable lPDSTable = PDSTableList.GetPDSTable(i);
                DataView lvDataView = null;
                string lvActiveFilter = null;
                try
                {
                    QSBaseTable lPDSFilteredTable = null;
                    if (pActiveFilterStringList != null)
                    {
                        // The filter used is the one derived through the parent chain, so child
                        // rows can follow their parent's filter.
                        lvActiveFilter = pActiveFilterStringList.GetParentFilter(PDSTableList, lPDSTable);
                        lvDataView = lPDSTable.GetFilteredDataView(lvActiveFilter);
                        if (lvDataView != null)
                        {
                            // The copy keeps the original's Index, source, unique-ID column and
                            // that column's type, so the parent lookup below can match copies by
                            // Index.
                            lPDSFilteredTable = new QSBaseTable(lPDSTable.Index, lPDSTable.DataSource, lPDSTable.Column_UniqueID
                                , true, lPDSTable.Columns[lPDSTable.Column_UniqueID].DataType, GetLogSource());
                            lPDSFilteredTable.TableName = lPDSTable.TableName;

                            foreach (DataColumn lvDataColumn in lPDSTable.Columns)
                            {
                                string lvColumnName = lvDataColumn.ColumnName;
                                // Columns are copied by name and type only. A column that the
                                // constructor already created, such as the unique ID, is not added
                                // twice.
                                if (!lPDSFilteredTable.Columns.Contains(lvColumnName))
                                    lPDSFilteredTable.Columns.Add(new DataColumn(lvColumnName, lvDataColumn.DataType));
                            }

                            foreach (DataRowView lvRow in lvDataView)
                            {
                                PDSTableRow lActivityToAdd = (PDSTableRow)lvRow.Row;

                                // ItemArray carries the values only, so the copied rows are new
                                // rows in the new table and do not keep row state or links to the
                                // original.
                                lPDSFilteredTable.Rows.Add(lActivityToAdd.ItemArray);

                            }
                        }
                    }

                    // With no filter list, or when the filtered view is null, the full table is
                    // copied.
                    if (lPDSFilteredTable == null)
                    {
                        lPDSFilteredTable = new QSBaseTable(lPDSTable.Index, lPDSTable.DataSource, lPDSTable.Column_UniqueID
                            , true, lPDSTable.Columns[lPDSTable.Column_UniqueID].DataType, GetLogSource());
                        lPDSFilteredTable.TableName = lPDSTable.TableName;

                        foreach (DataColumn lvDataColumn in lPDSTable.Columns)
                        {
                            string lColumnName = lvDataColumn.ColumnName;
                            if (!lPDSFilteredTable.Columns.Contains(lColumnName))
                                lPDSFilteredTable.Columns.Add(new DataColumn(lColumnName, lvDataColumn.DataType));
                        }

                        foreach (PDSTableRow lvRow in lPDSTable.Rows)
                        {
                            lPDSFilteredTable.Rows.Add(lvRow.ItemArray);
                        }
                    }
                    rPDS.Tables.Add(lPDSFilteredTable);

                    // Parents are looked up among the tables already copied. This relies on a
                    // parent coming before its child in the list, otherwise the relation is
                    // skipped.
                    int lParent_Index = Convert.ToInt32(lPDSTable.Parent_PDS);
                    // A Parent_PDS value below 0 means the table has no parent, and no relation is
                    // added.
                    if (lParent_Index >= 0)
                    {
                        PDSTable vParentTable = gPDSTableList.GetPDSTableByIndex(lParent_Index);
                        if (vParentTable != null)
                        {
                            QSBaseTable lPDSFilteredTable_Parent = null;
                            foreach (QSBaseTable lvTable in rPDS.Tables)
                            {
                                if (lvTable.Index == vParentTable.Index)
                                {
                                    lPDSFilteredTable_Parent = lvTable;
                                    break;
                                }
                            }

                            if (lPDSFilteredTable_Parent != null)
                            {

                                // The relation joins the parent copy's first primary-key column to
                                // the child copy's column of the same name as the original
                                // parent-key column.
                                DataColumn lParentColumn = lPDSFilteredTable_Parent.PrimaryKey[0];
                                DataColumn lChildColumn = lPDSFilteredTable.Columns[lPDSTable.ParentKeyColumn.ColumnName];
                                try
                                {
                                    // Relations.Add also creates constraints by default, so a
                                    // filter that removes a parent row while keeping its children
                                    // makes this throw. The copy is then kept without the
                                    // relation.
                                    rPDS.Relations.Add(lPDSTable.RelationsName, lParentColumn, lChildColumn);
                                }
                                catch (Exception ex)
                                {
                                    QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Inconsistency in relation '{0}'. Message: {1}", lPDSTable.RelationsName, ex.GetCustomExceptionMessage()));
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one table is logged together with its filter, and the loop
                    // goes on with the next table, so the result can be missing some tables.
                    QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, "GetFilteredPDSDataSet failed : " + lvActiveFilter + " : " + ex.GetCustomExceptionMessage());
                }
            }
            return rPDS;
        }

        public string GetLogSource()
        {
            // Log messages are grouped by workspace title. Without a workspace, for example after
            // deserialization, the source is empty.
            if (Workspace != null)
                return Workspace.Title;
            return "";
        }
        #endregion constructor



        #region Databinding memberfunctions


        #region DataGridView

        public string GetDataSourceDisplayName()
        {
            return "Data Source";
        }

        public string GetObjectDisplayName(string dataMember)
        {
            // Members whose name starts with "§" get no display name. Every other value, null
            // included, is returned unchanged.
            if (dataMember != null && dataMember.StartsWith("§"))
            {
                return null;
            }
            else
            {
                return dataMember;
            }
        }

        public DataTable GetCalendarWorkHoursInDataTable(string pCalendarKey)
        {
            // Defaults the range to the project dates found by the last load.
            return GetCalendarWorkHoursInDataTable(pCalendarKey, gPDSTableList.Day_First, gPDSTableList.Day_Last);
        }

        public DataTable GetCalendarWorkHoursInDataTable(string pCalendarKey, DateTime pFromDate, DateTime pToDate)
        {
            DataTable lDataTable = new DataTable("DSTable");

            try
            {
                lDataTable.Columns.Add("CalendarID");
                lDataTable.Columns[0].DataType = typeof(string);

                lDataTable.Columns.Add("WorkDate");
                lDataTable.Columns[1].DataType = typeof(DateTime);

                lDataTable.Columns.Add("WorkHours");
                lDataTable.Columns[2].DataType = typeof(float);

                // An empty key dumps every calendar. Rows run one per day from pFromDate, so day i
                // is pFromDate + i.
                foreach (var lvDataRow in Periodizer.Calendars.Keys)
                {
                    if (pCalendarKey == lvDataRow || string.IsNullOrEmpty(pCalendarKey))
                    {
                        Calendar lvCalendar = Calendars.Find(lvDataRow, true);
                        float[] lHoursByDay = lvCalendar.TimephaseCalendar.GetWorkdayHours(pFromDate, pToDate);

                        // The number of rows equals the length of the returned array. For example,
                        // if three values come back for 1 to 3 March, the rows are dated 1, 2 and
                        // 3 March.
                        for (int i = 0; i < lHoursByDay.Length; i++)
                        {
                            DataRow lCalendarRow = lDataTable.NewRow();
                            lCalendarRow[0] = lvDataRow;
                            lCalendarRow[1] = pFromDate.AddDays(i);
                            lCalendarRow[2] = lHoursByDay[i];
                            lDataTable.Rows.Add(lCalendarRow);
                        }
                    }
                }
                return lDataTable;
            }
            catch (Exception)
            {
                // On any failure the table is returned with whatever rows were added before the
                // error.
                return lDataTable;
            }
        }

        public DataTable GetCalendarsInDataTable()
        {
            DataTable lDataTable = new DataTable("DSTable");

            try
            {
                lDataTable.Columns.Add("CalendarID");
                lDataTable.Columns[0].DataType = typeof(string);

                lDataTable.Columns.Add("Description");
                lDataTable.Columns[1].DataType = typeof(string);

                lDataTable.Columns.Add("WorkHoursPerDay");
                lDataTable.Columns[2].DataType = typeof(float);

                // The first three columns of the calendar table are copied by position, whatever
                // their names. A missing calendar table or fewer columns end in the catch and
                // return the rows copied so far.
                foreach (DataRow lDataRow in CalendarTable.Rows)
                {
                    DataRow lCalendarRow = lDataTable.NewRow();
                    lCalendarRow[0] = lDataRow[0];
                    lCalendarRow[1] = lDataRow[1];
                    lCalendarRow[2] = lDataRow[2];
                    lDataTable.Rows.Add(lCalendarRow);
                }
                return lDataTable;
            }
            catch (Exception)
            {
                return lDataTable;
            }
        }

        /// <summary>
        /// Returns the number of calendars written, or -1 if anything fails. Files default to the
        /// repository folder.
        /// </summary>
        public int SaveCalendarDataToFile(string pCalendarListFileName, string pCalendarRestFileName)
        {
            // Both outputs are semicolon-separated text with a header line. The list file has one
            // line per calendar and the rest file one line per non-working day or exception.
            StringBuilder lWPNList = new StringBuilder();
            lWPNList.AppendLine("wpn;description;hours");

            StringBuilder lWPNRest = new StringBuilder();
            lWPNRest.AppendLine("wpn;rest_from;rest_until;day_of_week;rest_from_hrs;rest_until_hrs;workhrs");

            string lLine = "";
            int lCount = 0;

            string lWPNFileName = pCalendarListFileName;
            string lWPNRestFileName = pCalendarRestFileName;

            if (string.IsNullOrEmpty(lWPNFileName))
                lWPNFileName = Path.Combine(Repository.Current.RepositoryPath, "wpnlist_dump.txt");
            if (string.IsNullOrEmpty(lWPNRestFileName))
                lWPNRestFileName = Path.Combine(Repository.Current.RepositoryPath, "wpnrest_dump.txt");

            try
            {
                // lCount counts every calendar key, including those whose calendar type matches
                // neither branch and so writes no lines.
                foreach (string lCalendarKey in Periodizer.Calendars.Keys)
                {
                    var lCalendar = Calendars.Find(lCalendarKey, true);
                    if (lCalendar.TimephaseCalendar is Timephasing.PrimaveraCalendar)
                    {
                        Timephasing.PrimaveraCalendar lPrimaveraCalendar = (Timephasing.PrimaveraCalendar)lCalendar.TimephaseCalendar;

                        // Semicolons in the calendar name become commas, so the name cannot add
                        // extra fields to the line.
                        lLine = lCalendarKey + ";" +
                            lPrimaveraCalendar.CalendarName.Replace(";", ",") + ";" +
                            lPrimaveraCalendar.WorkingHours.ToString();
                        lWPNList.AppendLine(lLine);

                        // Each weekend day becomes one rest row that spans the calendar's whole
                        // range, taking off the full working hours and leaving 0. For example,
                        // Saturday stays 6 and Sunday becomes 7.
                        foreach (DayOfWeek lvWeekendDay in lPrimaveraCalendar.WeekendDays)
                        {
                            int lDayOfWeek = (int)lvWeekendDay;
                            // The output numbers days 1 to 7 with Sunday as 7, while DayOfWeek
                            // uses 0 for Sunday.
                            if (lDayOfWeek == 0)   // Sunday -> 0 need to change to 7
                                lDayOfWeek = 7;

                            lWPNRest.AppendLine(
                                lCalendarKey + ";" +
                                lCalendar.Day_First.ToString("yyyy-MM-dd") + ";" +
                                lCalendar.Day_Last.ToString("yyyy-MM-dd") + ";" +
                                lDayOfWeek.ToString() + ";" +
                                "0;" +
                                lPrimaveraCalendar.WorkingHours.ToString() + ";" +
                                "0");
                        }

                        foreach (DateTime lWorkdayException in lPrimaveraCalendar.WorkhoursExceptions.Keys)
                        {
                            double lWorkhours = lPrimaveraCalendar.WorkhoursExceptions[lWorkdayException];
                            // Exceptions equal to the normal working hours change nothing and are
                            // not written.
                            if (lWorkhours != lPrimaveraCalendar.WorkingHours)
                            {
                                // The rest row records the hours taken off. For example, with 8
                                // normal hours and an exception of 5, it writes 3 off and 5
                                // worked.
                                double lHoursOff = lPrimaveraCalendar.WorkingHours - lWorkhours;
                                lWPNRest.AppendLine(
                                        lCalendarKey + ";" +
                                        lWorkdayException.ToString("yyyy-MM-dd") + ";" +
                                        lWorkdayException.ToString("yyyy-MM-dd") + ";" +
                                        8 + ";" +   // 8 means custom day in Safran
                                        "0;" + // From hours
                                        lHoursOff.ToString() + ";" +   // Hours work = how many hours are taken off
                                        lWorkhours.ToString()); // future workinghours after hourstakenoff

                            }
                        }

                    }
                    if (lCalendar.TimephaseCalendar is Timephasing.SafranCalendar)
                    {
                        Timephasing.SafranCalendar lSafranCalendar = (Timephasing.SafranCalendar)lCalendar.TimephaseCalendar;
                        // This calendar type has no name of its own here, so the description is
                        // "Cal: " followed by the key.
                        lLine = lCalendarKey + ";Cal: " + lCalendarKey + ";" + lSafranCalendar.WorkingHours.ToString();
                        lWPNList.AppendLine(lLine);

                        foreach (DateTime lWorkdayException in lSafranCalendar.WorkhoursExceptions.Keys)
                        {
                            double lWorkhours = lSafranCalendar.WorkhoursExceptions[lWorkdayException];
                            if (lWorkhours != lSafranCalendar.WorkingHours)
                            {
                                double lHoursOff = lSafranCalendar.WorkingHours - lWorkhours;
                                lWPNRest.AppendLine(
                                        lCalendarKey + ";" +
                                        lWorkdayException.ToString("yyyy-MM-dd") + ";" +
                                        lWorkdayException.ToString("yyyy-MM-dd") + ";" +
                                        8 + ";" +   // 8 means custom day in Safran
                                        "0;" + // From hours
                                        lHoursOff.ToString() + ";" +   // Hours work = how many hours are taken off
                                        lWorkhours.ToString()); // future workinghours after hourstakenoff

                            }
                        }
                    }
                    lCount++;
                }
                // Files are written only after every calendar has been processed. If the second
                // write fails, the first file is already on disk while the method returns -1.
                File.WriteAllText(lWPNFileName, lWPNList.ToString());
                File.WriteAllText(lWPNRestFileName, lWPNRest.ToString());

            }
            catch
            {
                lCount = -1;
            }
            return lCount;
        }

        #endregion DataGridView

        #region Saving to external source (DBase, File, SQL etc)

        public bool DataHasChanged()
        {
            // Returns at the first table reporting changes, so later tables are not checked.
            for (int i = 0; i < this.PDSTableList.Count;i++)
            {
                PDSTable lPDSTable = this.PDSTableList.GetPDSTableByIndex(i);
                if(lPDSTable.DataHasChanged())
                    return true;
            }
            return false;
        }

        public int SaveChangeLogToExcel(string pFileName, bool pOpenFile)
        {
            return SaveChangeLogToExcel(pFileName,pOpenFile,"");
        }

        public int SaveChangeLogToExcel(string pFileName, bool pOpenFile, string pAllChangesSheetName)
        {
            // A fixed en-US culture is passed to every late-bound property set, so the workbook
            // calls do not depend on the user's culture.
            System.Globalization.CultureInfo lUsaCultureInfo = new System.Globalization.CultureInfo("en-US");
            int rNoChanges = 0;
            bool lError = false;

            // With a sheet name given, every table's script goes into that one sheet, continuing
            // from the last row used. Otherwise each table gets its own sheet, starting at row 1.
            bool lPutAllInOneSheet = !string.IsNullOrEmpty(pAllChangesSheetName);

            if (DataHasChanged())
            {
                ExcelHelper lExcelHelper = new ExcelHelper();
                try
                {
                    lExcelHelper.CreateWorkBook(1);

                    object lOverview = lExcelHelper.GetWorkSheet(1);
                    OfficeLateBindingHelper.SetProperty(lOverview, "Name", "Change Log", lUsaCultureInfo);

                    // lrow is the next free row on the overview sheet, which gets one line per
                    // changed table.
                    int lrow = 1;
                    lExcelHelper.SetCellValueAndAppearance(lOverview, lrow, 1, "", "Bold§Blue§§§14", "",
                        "This Change Script File contains changes (hidden) from these DataSets:",
                        "Note: The sheet(s) with the actual change scripts are hidden", false, false, Color.Empty, 0);
                    lrow++;

                    object lWorkSheet = null;

                    // lHeaderMinimumRow is the next row to write on the current script sheet. In
                    // one-sheet mode it carries over between tables, so each table's scripts
                    // follow the previous ones.
                    int lHeaderMinimumRow = 1;

                    int lAddedChanges = 0;

                    for (int i = 0; i < this.PDSTableList.Count; i++)
                    {
                        PDSTable lPDSTable = PDSTableList.GetPDSTableByIndex(i);
                        if (lPDSTable.DataHasChanged())
                        {
                            SaveDataList lSaveDataList = null;

                            // BuildSaveDataList must run before SaveDataList is read, because the
                            // list is rebuilt from the table's current changes.
                            lPDSTable.BuildSaveDataList(true);
                            lSaveDataList = lPDSTable.SaveDataList;

                            if (lPutAllInOneSheet)
                            {
                                object pAllSheetName = pAllChangesSheetName;
                                lWorkSheet = lExcelHelper.GetWorkSheet(pAllSheetName);
                            }
                            else
                                lWorkSheet = lExcelHelper.CreateWorkSheet(lPDSTable.Name, true);

                            if (!lPutAllInOneSheet)
                                lHeaderMinimumRow = 1;

                            // The header row is written only once per sheet. The ++ moves writing
                            // onto the next row.
                            if(lHeaderMinimumRow == 1)
                            {
                                lExcelHelper.SetCellValue(lWorkSheet, lHeaderMinimumRow, 1, "", "_ExecuteSQL");
                                lExcelHelper.SetCellValue(lWorkSheet, lHeaderMinimumRow++, 2, "", "_DataConnectionID");
                            }

                            lAddedChanges = 0;
                            foreach (SaveData lSaveData in lSaveDataList)
                            {
                                // Entries with empty SQL are neither written nor counted.
                                if (!string.IsNullOrEmpty(lSaveData.SQL))
                                {
                                    // The connection ID is the text before the first ":" of the
                                    // connection string.
                                    string lDataConnectionID = lSaveData.ConnectionStr.Split(":".ToCharArray())[0];

                                    lExcelHelper.SetCellValue(lWorkSheet, lHeaderMinimumRow, 1, "", lSaveData.SQL);
                                    lExcelHelper.SetCellValue(lWorkSheet, lHeaderMinimumRow++, 2, "", lDataConnectionID);
                                    rNoChanges++;
                                    lAddedChanges++;
                                }
                            }
                            OfficeLateBindingHelper.SetProperty(lWorkSheet, "Visible", false, lUsaCultureInfo);

                            // The change count on the overview sheet is pluralized only above one,
                            // so a table with one change reads "Tasks (1 change)" and one with
                            // three reads "Tasks (3 changes)".
                            lExcelHelper.SetCellValue(lOverview, lrow, 1, "", string.Format("{0} ({1} change{2})",lPDSTable.Name, lAddedChanges.ToString(), (lAddedChanges > 1) ? "s" : ""));
                            lrow++;
                        }
                    }
                    lExcelHelper.SaveWorkBook(pFileName);
                }
                catch (Exception ex)
                {
                    // After an error the count of changes written so far is still returned.
                    System.Windows.Forms.MessageBox.Show("Error occurred when creating Change Script: " + ex.Message, "Error occurred");
                    lError = true;
                }
                finally
                {
                    // The workbook is always closed, even after an error, and the file is opened
                    // only when saving succeeded.
                    lExcelHelper.CloseWorkBook();
                    if (pOpenFile && !lError)
                        System.Diagnostics.Process.Start(pFileName);
                }

                return rNoChanges;
            }
            else
            {
                // With no changes no workbook is created, so nothing is written or opened.
                System.Windows.Forms.MessageBox.Show("No Data to Save", "No changes found...");
                return 0;
            }
        }

        public string ScriptTableContents(string pScriptTarget, bool pIncludeCreateTableScript, bool pShowMessages)
        {
            System.Text.StringBuilder rSb = new System.Text.StringBuilder();
            // Declared outside the loop so that the error message can name the table that failed.
            string SqlTableName = "";

            try
            {
                DatabaseType lTargetType = DatabaseType.Undefined;

                // The target name is parsed case-insensitively. An unknown name throws, which the
                // catch below turns into an error message.
                if(!string.IsNullOrEmpty(pScriptTarget))
                    lTargetType = (DatabaseType)Enum.Parse(typeof(DatabaseType), pScriptTarget, true);

                for (int i = 0; i < this.PDSTableList.Count; i++)
                {
                    PDSTable lPDSTable = PDSTableList.GetPDSTableByIndex(i);

                    // SQL sources use their update base table. Otherwise the table's name is used
                    // with spaces turned into underscores, for example Work Orders gives
                    // Work_Orders.
                    SqlTableName = (lPDSTable.DataSource as SqlDataSource)?.UpdateBaseTable;
                    if (string.IsNullOrEmpty(SqlTableName))
                        SqlTableName = lPDSTable.Name.Replace(" ", "_");
                    // Removes "$" from the table name.
                    SqlTableName = SqlTableName.Replace("$", "");

                    // Only the SQL fields are scripted, so calculated columns in the PDS table do
                    // not appear in the output.
                    DataTable lTable = lPDSTable.GetCopyWithSQLFieldsOnly(true);

                    rSb.AppendLine("/* ================================== Script for Proteus DataSet: " + lPDSTable.Name + " ================================== */");
                    rSb.AppendLine();
                    rSb.AppendLine(DatabaseHelper.ScriptTableContents(lTable, SqlTableName, pScriptTarget, pIncludeCreateTableScript, pShowMessages));
                }
            }
            catch (Exception ex)
            {
                // Something failed while scripting; alert the user.
                string lErrorMessage = string.Format("An error occurred when creating script for Table: {0}\r\nError message: {1}", SqlTableName, ex.Message);
                if (pShowMessages)
                    System.Windows.Forms.MessageBox.Show(lErrorMessage, "Error when generating script");

                // The error text is appended after any scripts already built, so the tables
                // scripted before the failure stay in the result.
                rSb.AppendLine(lErrorMessage);
            }
            return rSb.ToString();
        }
        public void SaveToXmlFile(string pFileName)
        {
            // WriteSchema stores the schema with the data, so the file can be read back with its
            // column types.
            WriteXml(pFileName, XmlWriteMode.WriteSchema);
        }

        #endregion Saving to external source (DBase, File, SQL etc)
        #endregion Databinding memberfunctions

        #region data manipulation stuff
        public void ReloadData(Action<double, Exception> pCallback)
        {
            // Progress is reported as a fraction of all tables, for example 3 / 12 = 0.25. Only
            // merge-with-deletions failures are caught and passed to the callback; other
            // exceptions propagate.
            for (int i=0; i < this.Tables.Count;i++)
            {
                DataTable lTable = this.Tables[i];
                Exception lException = null;
                // Only PDS tables are reloaded. External, periodic and calendar tables are left as
                // they are but still count toward progress.
                if (lTable is PDSTable)
                {
                    PDSTable lPDSTable = (PDSTable)lTable;

                    try
                    {
                        lPDSTable.ReloadData();
                    }
                    catch (MergeWithDeletionsException ex)
                    {
                        lException = ex;
                    }
                }
                // The callback runs once per table, including tables that are not reloaded, and
                // the exception argument is null when no merge failure occurred.
                if (pCallback != null)
                    pCallback.Invoke((double)(i + 1) / (double)this.Tables.Count, lException);
            }
        }

        #endregion data manipulation stuff


        #region PDSTable Handling


        public PDSTableList PDSTableList
        {
            get { return gPDSTableList; }
        }

        public RefreshPDSTableList RefreshPDSTableList { get; private set; }

        internal PDSTable AddPDSTable(int pIndex, ProteusDataSet pProteusDataSet, DataConnection vDataConnection, DataSourceBase vDataSource, bool pGantt_AllowUpdate, bool vAllowGridUpdate, bool pCaseSensitivity)
        {
            // Top-level tables have level 1 and each child is one level deeper. For example, the
            // child of a level-2 table gets level 3.
            int lLevel = 1;

            int lParent_Index = -1;

            PDSTable lParent_PDSTable = null;

            if (pProteusDataSet.ParentIndex.HasValue)
            {
                lParent_Index = Convert.ToInt32(pProteusDataSet.ParentIndex);
                // A parent index of -1 means the most recently added table.
                if (lParent_Index == -1)
                {
                    PDSTable lPDSTable1 = gPDSTableList.GetLastPDSTable();
                    if (lPDSTable1 != null)
                    {
                        lParent_Index = lPDSTable1.Index;
                    }
                }

                // An index that matches no table leaves the parent null, so the table stays at
                // level 1 without a relation.
                lParent_PDSTable = gPDSTableList.GetPDSTableByIndex(lParent_Index);

                if (lParent_PDSTable != null)
                    lLevel = lParent_PDSTable.Level + 1;
            }

            bool lHasParent = false;
            System.Type lKeyType = typeof(string);

            // A relation needs both a ColumnParentID and a resolvable parent table. The child key
            // type is taken from the parent's primary key so that the relation columns match.
            if (!string.IsNullOrEmpty(pProteusDataSet.ColumnParentID) && (lParent_PDSTable != null))
            {
                lHasParent = true;
                lKeyType = lParent_PDSTable.PrimaryKey[0].DataType;
            }
            else
            {
                if (string.IsNullOrEmpty(pProteusDataSet.ColumnParentID) && (lParent_PDSTable != null))
                    QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Cannot create DataSet relation for {0} due to missing ColumnParentID", pProteusDataSet.Caption));
                else if (!string.IsNullOrEmpty(pProteusDataSet.ColumnParentID) && (lParent_PDSTable == null))
                {
                    QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Cannot create DataSet relation for {0} due to invalid Parent Index", pProteusDataSet.Caption));
                    // Clearing ColumnParentID changes the shared configuration object, so that
                    // data set is treated as having no parent column from then on.
                    pProteusDataSet.ColumnParentID = null;
                }
            }

            bool lHasId = true;
            System.Type lUniqueIDType = typeof(string);
            System.Type lCalendarIDType = typeof(int);
            System.Type lProgressType = typeof(double);

            // Column types come from persisted schema data when it is available. Otherwise the
            // unique ID is a string, the calendar ID an int and progress a double.
            DataTable lSchemaRow = QSSQL.FillFromPersistedData(vDataSource, GetLogSource());
            if (lSchemaRow != null)
            {
                if (lSchemaRow.Columns.Contains(pProteusDataSet.ColumnUniqueID))
                    lUniqueIDType = lSchemaRow.Columns[pProteusDataSet.ColumnUniqueID].DataType;
                if ((pProteusDataSet.ColumnCalendarID != null) && lSchemaRow.Columns.Contains(pProteusDataSet.ColumnCalendarID))
                    lCalendarIDType = lSchemaRow.Columns[pProteusDataSet.ColumnCalendarID].DataType;
                if ((pProteusDataSet.ColumnProgress != null) && lSchemaRow.Columns.Contains(pProteusDataSet.ColumnProgress))
                    lProgressType = lSchemaRow.Columns[pProteusDataSet.ColumnProgress].DataType;
            }



            int lAutoScaleLeft = 0;
            try
            {
                // Values outside the Int16 range, or not numeric, fall back to 0 and are logged.
                lAutoScaleLeft = Convert.ToInt16(pProteusDataSet.AutoScaleLeft);
            }
            catch (Exception ex)
            {
                QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Invalid AutoScaleLeft value {0}, Using default value 0 : ", pProteusDataSet.AutoScaleLeft) + ex.GetCustomExceptionMessage());
            }

            int lAutoScaleRight = 0;
            try
            {
                lAutoScaleRight = Convert.ToInt16(pProteusDataSet.AutoScaleRight);
            }
            catch (Exception ex)
            {
                QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("Invalid AutoScaleRight value {0}, Using default value 0 : ", pProteusDataSet.AutoScaleRight) + ex.GetCustomExceptionMessage());
            }

            // Only tables with Gantt update rights get the _UpdateGanttSQL execute-SQL name.
            // Others get an empty string.
            string lExecuteSQL = pGantt_AllowUpdate ? "_UpdateGanttSQL" : "";
            // Non-SQL sources pass null for both the update table and the updatable fields.
            string lSqlTableNameUpdate = (vDataSource is SqlDataSource) ? ((SqlDataSource)vDataSource).UpdateBaseTable : null;
            List<string> lUpdatableFields = (vDataSource is SqlDataSource) ? ((SqlDataSource)vDataSource).UpdatableFields : null;
            PDSTable lPDSTable = new PDSTable(lHasParent, lParent_Index, vDataSource, lSqlTableNameUpdate, pProteusDataSet.Caption, pProteusDataSet.DefaultColor,
                pProteusDataSet.ColumnUniqueID, pProteusDataSet.ParentKeyFields, pProteusDataSet.ColumnParentID, pProteusDataSet.ColumnDescription,
                pProteusDataSet.ColumnStart, pProteusDataSet.ColumnFinish, pProteusDataSet.ColumnProgress, pProteusDataSet.ColumnCalendarID,
                lUpdatableFields, lSqlTableNameUpdate, pProteusDataSet.PFPs, pProteusDataSet.SetColumnValues,
                pGantt_AllowUpdate, vAllowGridUpdate, pProteusDataSet.ColumnEarliestStart,
                pProteusDataSet.ColumnLatestFinish, lExecuteSQL, pProteusDataSet.ColumnProfileID, Workspace.ProfileInterpolationMode,
                pProteusDataSet.LimitationAction, pProteusDataSet.LimitationType,
                lLevel, pIndex, lSqlTableNameUpdate, vDataSource.Fields, lUpdatableFields, pProteusDataSet.GanttMarkersInSubGrid,
                pProteusDataSet.InheritFieldList, pProteusDataSet.InheritFieldListExpression, pProteusDataSet.DblClickActionFormatString,
                pProteusDataSet.HideTab, pProteusDataSet.IgnoreOrphans, lHasId, lUniqueIDType, lKeyType, lCalendarIDType,
                lProgressType, lAutoScaleLeft, lAutoScaleRight, pProteusDataSet.IsLinkData, pProteusDataSet.ColumnPredecessor, pProteusDataSet.ColumnSuccessor,
                pProteusDataSet.ColumnLag, pProteusDataSet.ColumnLinkType, GetLogSource());
            // Stores the configuration's own Index, which can differ from pIndex, the position in
            // the table list.
            lPDSTable.ProteusDataSetIndex = pProteusDataSet.Index;

            lPDSTable.CaseSensitive = pCaseSensitivity;

            // Each PDS table holds a reference to the shared list, so it can reach its related
            // tables.
            lPDSTable.PDSTableList = gPDSTableList;
            lPDSTable.DataSource = vDataSource;
            gPDSTableList.Add(lPDSTable);
            Tables.Add(lPDSTable);

            return lPDSTable;
        }

        private void BuildParentChildRelations(ProteusDataSet pProteusDataSet, PDSTable vPDSTable)
        {
            // Assumes the child is the last table added, at Count - 1. BuildParentChildRelations
            // must therefore run right after that table's AddPDSTable.
            if (gPDSTableList.Count > 1)
            {
                // The parent is looked up by the child's Parent_PDS value. If none is found, no
                // orphan handling or relation is set up.
                PDSTable lParent_PDS = gPDSTableList.GetPDSTable(vPDSTable.Parent_PDS);
                if (lParent_PDS != null)
                {
                    int lChildLvl = gPDSTableList.Count - 1;
                    PDSTable lChild_PDS = gPDSTableList.GetPDSTable(lChildLvl);

                    // The relation joins the parent's first primary-key column to the child's
                    // parent-key column, the same pair GetFilteredPDSDataSet uses for its copies.
                    DataColumn lParentColumn = lParent_PDS.PrimaryKey[0];
                    DataColumn lChildColumn = lChild_PDS.ParentKeyColumn;

                    PDSTableRow lOrphanParentRow = null;
                    // Children whose parent ID is not found are moved under one orphan row per
                    // child table. That orphan row then widens to cover their dates.
                    if(!lChild_PDS.IgnoreOrphans)
                        lOrphanParentRow = lParent_PDS.AddOrphanRow(lChild_PDS.Name);

                    // Counts the other child tables of this parent, since this child is already
                    // included in the count.
                    int lNoOfChilde = gPDSTableList.GetChildenPDSTables(lParent_PDS.Index, false).Count - 1;

                    // lOrphanValue is the key of this child table's orphan row in the parent. It
                    // is read even when IgnoreOrphans is set, so directly found children can still
                    // be marked as orphans.
                    object lOrphanValue = lParent_PDS.OrphanValue(lChild_PDS.Name);

                    foreach (PDSTableRow lChildRow in lChild_PDS.Rows)
                    {
                        bool lHasParent = true;
                        // Child rows with no parent ID from the database are left unlinked and
                        // unchanged.
                        if (lChildRow.Has_ParentIDFromDB_Content())
                        {
                            object lParentID = lChildRow.ParentIDFromDB;
                            PDSTableRow lParent_Row = (PDSTableRow)lParent_PDS.Rows.Find(lParentID);
                            if (lParent_Row != null)
                            {
                                lParent_Row.Children.Add(lChildRow);
                                lChildRow.ParentPDSTableRow = lParent_Row;
                                lHasParent = false;
                                // A child whose stored parent ID already equals the orphan value
                                // is marked as an orphan, even though its parent row was found
                                // directly.
                                lChildRow._IsOrphan = object.Equals(lParentID, lOrphanValue);
                            }
                            if ((lHasParent) && (lOrphanParentRow != null))
                            {
                                lOrphanParentRow.Children.Add(lChildRow);
                                // The original key is read before it is overwritten, so the
                                // description can still show it.
                                object lKey = lChildRow.GetObjectValue(lChildColumn.ColumnName);
                                lChildRow.ParentPDSTableRow = lOrphanParentRow;
                                lChildRow._IsOrphan = true;
                                // The child key is rewritten to the orphan value so that
                                // Relations.Add finds a matching parent row. The original key is
                                // kept in the description, following ORPHAN_DESCRIPTION.
                                lChildRow[lChildColumn.ColumnName] = lOrphanValue;
                                string lKeyText = "";
                                if (lKey != null)
                                    lKeyText = lKey.ToString();
                                if (
                                    (pProteusDataSet.ColumnDescription != null) &&
                                    (!string.IsNullOrEmpty(lKeyText)) &&
                                    (lChildRow.Table.Columns.Contains(pProteusDataSet.ColumnDescription)))
                                {
                                    lChildRow[pProteusDataSet.ColumnDescription] =
                                        string.Format(ORPHAN_DESCRIPTION, lKey, lChildRow[pProteusDataSet.ColumnDescription]);
                                }
                                // BeginEdit and EndEdit group the date changes into one edit. For
                                // example, an orphan row spanning 1 to 10 March and a child
                                // spanning 25 February to 15 March give 25 February to 15 March.
                                lOrphanParentRow.BeginEdit();
                                if (lChildRow.Start < lOrphanParentRow.Start)
                                    lOrphanParentRow.Start = lChildRow.Start;
                                if (lChildRow.Finish > lOrphanParentRow.Finish)
                                    lOrphanParentRow.Finish = lChildRow.Finish;
                                lOrphanParentRow.EndEdit();
                            }
                        }
                    }

                    try
                    {
                        // The relation is added only after orphan keys are rewritten, so every
                        // child key has a parent row. Any other mismatch is logged and the load
                        // goes on without the relation.
                        Relations.Add(vPDSTable.RelationsName, lParentColumn, lChildColumn);
                    }
                    catch (Exception ex)
                    {
                        QSQA.Log.AddLogMessage(GetLogSource(), LogInfoType.infoRedError, string.Format("SERIOUS - MAY CAUSE UNPREDICTABLE RESULTS!\r\nInconsistency in relation '{0}'. Message: {1}", vPDSTable.RelationsName, ex.GetCustomExceptionMessage()));
                    }
                    // Receives the number of other child tables of this parent.
                    lParent_PDS.SetHasChildren(lNoOfChilde);
                }
            }
            else
            {
                if (vPDSTable.HasParent)
                {
                    DataColumn lParentColumn = vPDSTable.PrimaryKey[0];
                    DataColumn lChildColumn = vPDSTable.ParentKeyColumn;
                    // This builds a relation of the table's own key to its parent key, used when
                    // there is just one table.
                    Relations.Add(vPDSTable.RelationsName, lParentColumn, lChildColumn);
                }
            }
        }
        #endregion PDSTable handling

        #region PeriodicTable handling

        /// <summary>
        /// Appends the periodic table without checking whether it is already attached, so calling
        /// this twice with the same table adds it twice.
        /// </summary>
        public void AddPeriodicData(int pLevel, PDSTable pPDSTable, PeriodicTable pPeriodicTable)
        {
            pPDSTable.PeriodicTables.Add(pPeriodicTable);
        }

        public PeriodicTableList PeriodicTableList
        {
            get { return gPeriodicTableList; }
        }


        internal bool AddPeriodicTable(DataSourceBase pDataSource, DataConnectionCollection pDataConnectionCollection, bool pHasCumulatedValues, string pLogSource)
        {
            bool lResult = false;

            // A null source adds nothing and returns false. Otherwise the table is registered in
            // both the periodic list and Tables.
            if (pDataSource != null)
            {
                PeriodicTable lPeriodicTable = new PeriodicTable(pDataSource, pHasCumulatedValues, pLogSource);
                gPeriodicTableList.Add(lPeriodicTable);
                Tables.Add(lPeriodicTable);
                lResult = true;
            }
            return lResult;
        }


        #endregion PeriodicTable Handling


    }
}
