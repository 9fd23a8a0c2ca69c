/*
 * Keeps an ordered list of PDSTable objects for one MainDataSet, loads each table the first time
 * it is fetched by position, and runs the calculation pipeline that adds calculated columns,
 * derives dates and progress values and validates rows. DoCalculations is the main entry point: it
 * calls the per-table steps in a fixed order and passes two column dictionaries from step to step,
 * so a column exists before anything computes from it. FindMinMaxDate fills the shared date range
 * fields; CalcStartAndFinishTimes does nothing while gDay_First still holds its DateTime.MaxValue
 * sentinel, so the range must be found before the dates are calculated. Lookups scan the list by
 * position, Index, name, relation name or Level, and the parent and child queries follow
 * Parent_PDS links. Other members apply filters, export all tables through an OleDb connection
 * into a copy of a template database, and raise the row added or deleted event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data.Util;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// Positions in this list (0 to Count-1) are separate from each table's Index. Lookups "by
    /// index" compare PDSTable.Index, while GetPDSTable takes a list position.
    /// </summary>
    public class PDSTableList
    {
        /// <summary>
        /// The owning data set. It gives the log source and, in AddDeltaFields, the external shadow
        /// tables. It may be null; GetLogSource then returns an empty string.
        /// </summary>
        private MainDataSet gMainDataSet;

        /// <summary>
        /// Raised only through CreateDataRowAddedOrDeletedEvent, with this list as the sender.
        /// </summary>
        [Description("Fires immediately after a PDSTableRow has been added or deleted.")]
        [Category("Property Changed")]
        public event DataRowAddedOrDeletedEventHandler DataRowAddedOrDeleted;
        public delegate void DataRowAddedOrDeletedEventHandler(object sender, DataRowChangeEventArgs e);

        /// <summary>
        /// Range used by the date calculations after FindMinMaxDate has run. It includes the margin
        /// days and has its time part removed.
        /// </summary>
        public DateTime Day_First { get { return gDay_First; } }
        public DateTime Day_Last { get { return gDay_Last; } }

        /// <summary>
        /// Range before margin days are applied. It stays at its sentinel (MaxValue or MinValue)
        /// when FindMinMaxDate found no date and fell back to today plus or minus 100 days.
        /// </summary>
        public DateTime ProjectDay_First { get { return gProjectDay_First; } }
        public DateTime ProjectDay_Last { get { return gProjectDay_Last; } }

        /// <summary>
        /// The order in which tables are added decides list positions and which table wins when
        /// several match a lookup.
        /// </summary>
        private List<PDSTable> gData = new List<PDSTable>();

        /// <summary>
        /// MaxValue and MinValue act as "no date found" sentinels. FindMinMaxDate resets them and
        /// then narrows them, and CalcStartAndFinishTimes tests gDay_First against MaxValue.
        /// </summary>
        private DateTime gDay_First = DateTime.MaxValue;
        private DateTime gDay_Last = DateTime.MinValue;

        private DateTime gProjectDay_First = DateTime.MaxValue;
        private DateTime gProjectDay_Last = DateTime.MinValue;

        private DataSet gPDSDataSet = new DataSet("PDSDataSet");

        /// <summary>
        /// The list starts empty and is filled only through the internal Add method.
        /// </summary>
        public PDSTableList(MainDataSet pMainDataSet)
        {
            gMainDataSet = pMainDataSet;
        }

        #region Get methods
        /// <summary>
        /// Returns the list position of the first table whose Name matches exactly
        /// (case-sensitive), or -1 if none does. Because it goes through GetPDSTable, every table
        /// it scans is loaded as a side effect.
        /// </summary>
        public int GetPDSIndexFromName(string pPDSName)
        {
            for (int i = 0; i < Count; i++)
            {
                if (GetPDSTable(i).Name == pPDSName) return i;
            }
            return -1;
        }
        /// <summary>
        /// Lazy loader. A table whose TableLoaded flag is false is filled before it is returned,
        /// from QSSQL.Fill online or QSSQL.FillOffline when the repository holds offline data.
        /// Later calls return it without refilling.
        /// </summary>
        public PDSTable GetPDSTable(int pIdx)
        {
            PDSTable lReturnTable = null;


            // Any position outside 0..Count-1 returns null rather than throwing. For example,
            // GetPDSTable(Count) is null.
            if ((pIdx > -1) && (pIdx < gData.Count))
            {
                lReturnTable = ((PDSTable)(gData[pIdx]));

                if (lReturnTable != null)
                {
                    if (!lReturnTable.TableLoaded)
                    {
                        if (!Repository.Current.IsOfflineData)
                            QSSQL.Fill(lReturnTable);
                        else
                            QSSQL.FillOffline(lReturnTable);
                    }
                }
            }
            return lReturnTable;
        }
        /// <summary>
        /// Finds the first table whose Index equals pIndex. Example: positions 0, 1 and 2 holding
        /// Index 5, 7 and 9 give GetPDSTableByIndex(7) = the table at position 1, while
        /// GetPDSTable(7) is null. Every table scanned up to the match is loaded.
        /// </summary>
        public PDSTable GetPDSTableByIndex(int pIndex)
        {
            PDSTable lReturnTable = null;

            for (int i = 0; i < this.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);

                if (lPDSTable != null)
                {
                    if (lPDSTable.Index == pIndex)
                    {
                        lReturnTable = lPDSTable;
                        break;
                    }
                }
            }
            return lReturnTable;
        }
        /// <summary>
        /// Name comparison is exact and case-sensitive. The first match in list order wins, and
        /// null means no table has that name.
        /// </summary>
        public PDSTable GetPDSTableByName(string pPDSTableName)
        {
            PDSTable lReturnTable = null;

            for (int i = 0; i < this.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);

                if (lPDSTable != null)
                {
                    if (lPDSTable.Name == pPDSTableName)
                    {
                        lReturnTable = lPDSTable;
                        break;
                    }
                }
            }
            return lReturnTable;
        }

        /// <summary>
        /// Same first-match scan as GetPDSTableByName, but compares RelationsName.
        /// </summary>
        public PDSTable GetPDSTableByRelationName(string pRelationName)
        {
            PDSTable lReturnTable = null;


            for (int i = 0; i < this.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);

                if (lPDSTable != null)
                {
                    if (lPDSTable.RelationsName == pRelationName)
                    {
                        lReturnTable = lPDSTable;
                        break;
                    }
                }
            }
            return lReturnTable;
        }
        /// <summary>
        /// No duplicate check is made, so adding the same table twice gives it two positions.
        /// </summary>
        internal void Add(PDSTable pPDSTable)
        {
            gData.Add(pPDSTable);
        }
        public int Count
        {
            get { return gData.Count; }
        }

        /// <summary>
        /// Returns the most recently added table, or null for an empty list. It reads gData
        /// directly, so it does not trigger loading.
        /// </summary>
        public PDSTable GetLastPDSTable()
        {
            PDSTable lPDSTable = null;

            if (gData.Count > 0)
                lPDSTable = (PDSTable)gData[gData.Count - 1];
            return lPDSTable;
        }

        /// <summary>
        /// Returns the first table in list order whose Parent_PDS is exactly -1. Other negative
        /// values do not count as top level. It reads gData directly, so no table is loaded.
        /// </summary>
        public PDSTable GetTopLevelPDSTable()
        {
            PDSTable lPDSTable = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Parent_PDS == -1)
                {
                    lPDSTable = (PDSTable)gData[i];
                    break;
                }
            }
            return lPDSTable;
        }

        /// <summary>
        /// pLevels = 1 returns the direct parent, and each further level climbs one Parent_PDS
        /// link. The climb stops at a table whose Parent_PDS is negative. Example: chain A (top)
        /// &lt;- B &lt;- C gives (C, 2) = A and (C, 5) = A. A top-level input returns null, and
        /// pLevels of 0 or less still returns the direct parent.
        /// </summary>
        public PDSTable GetParentPDSTable(PDSTable pPDSTable, int pLevels)
        {
            PDSTable lPDSTableParent = null;

            if (pPDSTable.Parent_PDS >= 0)
            {
                lPDSTableParent = GetPDSTableByIndex(pPDSTable.Parent_PDS);
                for (int i = 1; i < pLevels; i++)
                {
                    if (lPDSTableParent.Parent_PDS >= 0)
                    {
                        lPDSTableParent = GetPDSTableByIndex(lPDSTableParent.Parent_PDS);
                    }
                }
            }
            return lPDSTableParent;
        }
        /// <summary>
        /// Recursive helper that appends every descendant of pParentIndex in depth-first order:
        /// each child, then its own descendants.
        /// </summary>
        private int GetChildenPDSTables(int pParentIndex, ref List<PDSTable> pPDSTableList)
        {
            int rFoundCount = 0;


            if (pParentIndex < 0) return 0;

            // Once the list holds more entries than there are tables, every further call returns
            // at once. This keeps the recursion finite even if Parent_PDS links form a loop.
            if (pPDSTableList.Count > gData.Count) { return 0; }

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Parent_PDS == pParentIndex)
                {
                    pPDSTableList.Add((PDSTable)gData[i]);

                    rFoundCount += GetChildenPDSTables(((PDSTable)gData[i]).Index, ref pPDSTableList);
                }
            }
            return rFoundCount;
        }
        /// <summary>
        /// Returns null for a negative parent Index. Otherwise it returns direct children in list
        /// order, each followed by its whole subtree when pDoMultipleLevels is set. Example: B and
        /// D are children of the parent and C is a child of B, stored in order B, C, D. The result
        /// is [B, C, D] with multiple levels and [B, D] without.
        /// </summary>
        public List<PDSTable> GetChildenPDSTables(int pParentIndex, bool pDoMultipleLevels)
        {
            if (pParentIndex < 0) return null;
            List<PDSTable> lPDSTableList = new List<PDSTable>();

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Parent_PDS == pParentIndex)
                {
                    lPDSTableList.Add((PDSTable)gData[i]);

                    if (pDoMultipleLevels)
                        GetChildenPDSTables(((PDSTable)gData[i]).Index, ref lPDSTableList);
                }
            }
            return lPDSTableList;
        }
        /// <summary>
        /// Walks the whole subtree below pParentIndex but keeps only tables whose Level equals
        /// pLevel, so matches can come from any depth. Unlike the overload above, it has no
        /// list-size guard.
        /// </summary>
        private int GetChildenPDSTables(int pParentIndex, int pLevel, ref List<PDSTable> pPDSTableList)
        {
            int rFoundCount = 0;

            if (pParentIndex < 0) return 0;

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Parent_PDS == pParentIndex)
                {
                    if (((PDSTable)gData[i]).Level == pLevel)
                        pPDSTableList.Add((PDSTable)gData[i]);

                    rFoundCount += GetChildenPDSTables(((PDSTable)gData[i]).Index, pLevel, ref pPDSTableList);
                }
            }
            return rFoundCount;
        }
        /// <summary>
        /// Returns null when the parent Index is negative or pLevel exceeds the number of tables.
        /// Otherwise it returns every descendant at exactly pLevel, in depth-first order, and an
        /// empty list when none match.
        /// </summary>
        public List<PDSTable> GetChildenPDSTables(int pParentIndex, int pLevel)
        {
            if ((pParentIndex < 0) || (pLevel > gData.Count)) return null;

            List<PDSTable> lPDSTableList = new List<PDSTable>();

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Parent_PDS == pParentIndex)
                {
                    if (((PDSTable)gData[i]).Level == pLevel)
                        lPDSTableList.Add((PDSTable)gData[i]);

                    GetChildenPDSTables(((PDSTable)gData[i]).Index, pLevel, ref lPDSTableList);
                }
            }

            return lPDSTableList;
        }

        /// <summary>
        /// Returns all tables at the given Level in list order. The result is never null and is
        /// empty when nothing matches.
        /// </summary>
        public List<PDSTable> GetPDSTablesByLevel(int pLevel)
        {
            List<PDSTable> lPDSTableList = new List<PDSTable>();

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Level == pLevel)
                {
                    lPDSTableList.Add((PDSTable)gData[i]);
                }
            }
            return lPDSTableList;
        }

        /// <summary>
        /// Among tables at the given Level, returns the one with the lowest Index, not the first in
        /// the list. Example: Level 2 tables with Index 7 at position 0 and Index 4 at position 1
        /// give the Index 4 table. Returns null if no table has that Level.
        /// </summary>
        public PDSTable GetPDSTableByLevel(int pLevel)
        {
            PDSTable lPDSTable = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (((PDSTable)gData[i]).Level == pLevel)
                {
                    if (lPDSTable == null)
                    {
                        lPDSTable = (PDSTable)gData[i];
                    }
                    else
                    {
                        if (gData[i].Index < lPDSTable.Index)
                            lPDSTable = (PDSTable)gData[i];
                    }
                }
            }
            return lPDSTable;
        }
        #endregion
        /// <summary>
        /// True as soon as any table names the internal parent date columns as its own start or
        /// finish column. These columns come from AddInternalCalculatedColumns. Every table scanned
        /// is loaded.
        /// </summary>
        public bool ParentStartOrFinishedUsedAsStartFinish()
        {
            for (int i = 0; i < Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);
                if ((lPDSTable.Column_Start == "_ParentStart") || (lPDSTable.Column_Finish == "_ParentFinish"))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// For each table, looks up its start, finish and calendar columns in that table's dynamic
        /// column list and asks ColumnExpressionsHelper to count the calculated columns behind
        /// them. The value returned is whatever the last of those calls returned, or 0 if no
        /// configured column was found.
        /// </summary>
        private int CountCalculatedColumns(Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            int lCalculatedDynamicCounter = 0;

            try
            {
                for (int i = 0; i < gData.Count; i++)
                {
                    List<DataColumn> lDependentColumns = new List<DataColumn>();
                    // not all might be added yet
                    PDSTable lPDSTable = GetPDSTable(i);
                    // The indexer throws KeyNotFoundException for a table not yet in the
                    // dictionary. The outer catch then logs the error and returns the value
                    // reached so far.
                    List<DataColumn> lTableDynamicColumns = pDynamicColumns[lPDSTable];

                    DataColumn lDataColumn = FindDataColumn(lTableDynamicColumns, lPDSTable.Column_Start);
                    if (lDataColumn != null)
                    {
                        lCalculatedDynamicCounter = ColumnExpressionsHelper.CountCalculatedColumn(lDataColumn, lPDSTable, pDynamicColumns, GetLogSource());
                    }

                    lDataColumn = FindDataColumn(lTableDynamicColumns, lPDSTable.Column_Finish);
                    if (lDataColumn != null)
                    {
                        lCalculatedDynamicCounter = ColumnExpressionsHelper.CountCalculatedColumn(lDataColumn, lPDSTable, pDynamicColumns, GetLogSource());
                    }

                    lDataColumn = FindDataColumn(lTableDynamicColumns, lPDSTable.Column_CalendarID);
                    if (lDataColumn != null)
                    {
                        lCalculatedDynamicCounter = ColumnExpressionsHelper.CountCalculatedColumn(lDataColumn, lPDSTable, pDynamicColumns, GetLogSource());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error in PDSTableList.CountCalculatedColumns().  Message: {0} ", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
            return lCalculatedDynamicCounter;
        } // end CountCalculatedColumns
        /// <summary>
        /// Case-insensitive match on ColumnName via ToLower. Returns the first match or null. A
        /// null pColumnName throws NullReferenceException at the first column compared.
        /// </summary>
        private static DataColumn FindDataColumn(List<DataColumn> pColumns, string pColumnName)
        {
            DataColumn lFoundColumn = null;

            foreach (DataColumn lDataColumn in pColumns)
            {
                if (lDataColumn.ColumnName.ToLower().CompareTo(pColumnName.ToLower()) == 0)
                {
                    lFoundColumn = lDataColumn;
                    break;
                }
            }
            return lFoundColumn;
        }
        /// <summary>
        /// Walks tables from last to first and finds each table's ProteusDataSet in the workspace
        /// by Index. For each of the nine mapped column roles (parent ID, start, finish, progress,
        /// calendar, description, earliest start, latest finish, profile), the helper records
        /// calculated columns and their dependants in pAssignedDependentColumns. Tables without a
        /// matching data set are skipped.
        /// </summary>
        private void GetAssignedColumnsAndDependants(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, Dictionary<DataTable, List<DataColumn>> pAssignedDependentColumns)
        {
            PDSTable lPDSTable = null;
            ProteusDataSet lProteusDataSet = null;

            for (int i = (gData.Count - 1); i >= 0; i--)
            {
                lPDSTable = ((PDSTable)(gData[i]));
                lProteusDataSet = (ProteusDataSet)pWorkspace.DataSets.Find(lPDSTable.Index);
                if (lProteusDataSet != null)
                {
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnParentID, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnStart, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnFinish, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnProgress, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnCalendarID, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnDescription, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnEarliestStart, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnLatestFinish, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                    ColumnExpressionsHelper.FindCalculatedColumns(lProteusDataSet.ColumnProfileID, lPDSTable, pDynamicColumns, pAssignedDependentColumns, GetLogSource());
                } // end if
            } // end for
        } // end method GetAssignedColumnsAndDependats

        /// <summary>
        /// The order of steps matters. Columns are created first, then the columns that feed the
        /// mapped roles, then calendars and profiles, then dates, progress and shadow values. After
        /// that, expressions come back on, the remaining calculated columns and static values are
        /// applied, and dates are recalculated. An exception at any step skips every later step,
        /// including EndLoadData and ValidateData.
        /// </summary>
        public void DoCalculations(Workspace pWorkspace, ProteusDataSets pProteusDataSets, bool pIsAdim, DateTime pWorkScheduleStart, DateTime pWorkScheduleFinish, bool pWorkScheduleExists, DateTime pDateTimeNow, CalendarList pCalendars, Garlevan.Project.Timephasing.SpreadProfileCollection pSpreadProfileCollection)
        {
            try
            {
                Dictionary<DataTable, List<DataColumn>> lDynamicColumns = new Dictionary<DataTable, List<DataColumn>>();  // holds all columns, dynamic and static, and external.
                Dictionary<DataTable, List<DataColumn>> lAssignedDependentColumns = new Dictionary<DataTable, List<DataColumn>>();  // holds dynamic columns that are "set", and the dependent columns outside of external links.

                // Each table's BeginLoadData is paired with EndLoadData near the end of the try
                // block. An exception in between is caught below without EndLoadData being called.
                BeginLoadData();
                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Calculate _Duration and _WorkDays");

                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Add internal calculated columns...");

                // Configured calculated columns go in first and register their columns in
                // lDynamicColumns. The inherit and delta steps below look up a table's entry in
                // that dictionary to find column types, and a missing entry makes them log the
                // field as not found.
                AddColumn_CalculatedList(pWorkspace, pProteusDataSets, lDynamicColumns);

                AddInternalCalculatedColumns(pWorkspace, lDynamicColumns);

                // add _ChildCount columns for grid display
                Init_ChildrenCountColumns(pWorkspace, lDynamicColumns);

                // Unlike the steps around it, this one takes no workspace or dictionary and only
                // prepares link data columns on each table.
                Init_LinkDataColumns();

                // The delta, inherited and system-expression columns are added after the internal
                // columns, so expressions that refer to _Parent or _Counter columns can be
                // resolved.
                AddDeltaFields(pWorkspace, lDynamicColumns);
                AddInheritedFields(pWorkspace, lDynamicColumns);
                AddFieldsFromSystemExpression(pWorkspace, lDynamicColumns);

                Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Adding Calculated Columns...");
                // Only the columns feeding the mapped roles (start, finish, calendar and so on)
                // and their dependants are added here. This lets the date and progress steps read
                // them, while the full dynamic set waits until after the internal fields are
                // bound.
                GetAssignedColumnsAndDependants(pWorkspace, lDynamicColumns, lAssignedDependentColumns);
                ColumnExpressionsHelper.AddCalculatedColumns(lAssignedDependentColumns, GetLogSource());

                SetCalendar(pCalendars);
                SetProfileID(pSpreadProfileCollection);

                // Evaluates to false when the system expression is absent or not convertible to a
                // boolean. When it is true, column expressions stay disconnected from here until
                // after BindInternalGeneratedFields.
                bool lDisableColEval = GeneralUtil.SafeConvertToBoolean(GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_DISCONNECT_COLUMNEXPRESSIONS"), false);
                ColumnExpressionsHelper lDisabledBackupInfo = null;

                if (lDisableColEval)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Disable Calculated Column Expressions...");
                    lDisabledBackupInfo = ColumnExpressionsHelper.DisableExpressions(gMainDataSet);
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Adding Calculated Columns...");
                }


                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Validating start and finish dates...");

                // First pass without the blank-date check. The second pass near the end runs with
                // the check after DoColumn_SetValue has written configured values. Both passes do
                // nothing unless FindMinMaxDate has set gDay_First.
                CalcStartAndFinishTimes(false, pIsAdim);

                if (pWorkScheduleExists)
                    SetIsInWorkScheduleField(pWorkScheduleStart, pWorkScheduleFinish);

                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Calculating Expected Progress and 'On Schedule' Dates...");

                // Every row gets its expected progress and on-schedule dates from the same
                // pDateTimeNow, so all tables use one reference time.
                SetExpectedProgressAndOnSheduleDateFields(pDateTimeNow);


                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Setting Original Dates (used for revert when moving object)...");

                // The original columns keep the computed dates so a moved object can be reverted.
                // They are set after the date and progress steps above.
                Init_Original_Columns();
                Init_HasShadowColumns();

                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Set internally calculated fields (_WorkDays, _ProgressDate, etc)...");

                BindInternalGeneratedFields();

                // lDisabledBackupInfo is non-null only when expressions were disabled above, so
                // re-enabling happens exactly when disabling did.
                if (lDisabledBackupInfo != null)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Re-Enable Calculated Column Expressions...");
                    lDisabledBackupInfo.ReenableExpressions();
                }

                // The full set of dynamic columns is applied only now, after expressions are live
                // again and the internal fields are bound.
                ColumnExpressionsHelper.AddCalculatedColumns(lDynamicColumns, GetLogSource());

                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Evaluating Static Expressions...");
                // Static calculated fields run after all dynamic columns exist, so their values
                // can draw on them.
                Bind_StaticCalculatedFields();

                Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Set column values acc. to settings...");
                DoColumn_SetValue();

                Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Set start and finish dates...");
                // Second date pass with pCheckForBlankStartAndFinishDate true and admin tracing
                // off, after configured column values have been set.
                CalcStartAndFinishTimes(true, false);

                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Set column updateability...");
                // Writability is set after all values are computed and before EndLoadData. The
                // trace text above EndLoadData refers to ValidateData, which runs after load mode
                // ends.
                SetReadWriteColumnsAsWriteAble();


                if (pIsAdim)
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, "Color=Gray|FontSize=7§Admin trace: Determine child dates that are outside parent range...");

                EndLoadData();

                ValidateData();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the caller gets no signal that later steps
                // were skipped.
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error in PDSTableList.DoCalculations().  Message: {0} ", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }

        /// <summary>
        /// Binds only tables that have at least one CalcStatic column. A failure in one table is
        /// logged with its name and the rest continue. The outer catch covers failures in
        /// GetColumns itself.
        /// </summary>
        private void Bind_StaticCalculatedFields()
        {
            try
            {
                foreach (PDSTable lPDSTable in gData)
                {
                    // bind to static calculated columns
                    List<DataColumn> lStaticCalculatedColumns = lPDSTable.GetColumns(QSColumnDataType.CalcStatic);
                    try
                    {
                        if (lStaticCalculatedColumns.Count > 0)
                            lPDSTable.Bind_StaticCalculatedFields();
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Binding StaticCalculatedFields Failed : " + lPDSTable.Name + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                    }

                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error in PDSTableList.Bind_StaticCalculatedFields().  Message: {0} ", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }
        /// <summary>
        /// Has no exception handling of its own, so a failing table ends the loop and the exception
        /// reaches the catch in DoCalculations, skipping the rest of the pipeline.
        /// </summary>
        private void BindInternalGeneratedFields()
        {
            Stopwatch lStopwatch = new Stopwatch();
            lStopwatch.Start();
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.BindInternalGeneratedFields();
            }
            lStopwatch.Stop();
        }

        /// <summary>
        /// Runs after EndLoadData in DoCalculations, so each table validates data that is out of
        /// load mode.
        /// </summary>
        private void ValidateData()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.ValidateData();
            }
        }
        private void Init_Original_Columns()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.Init_Original_Columns();
            }
        }
        public void Init_HasShadowColumns()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.Init_HasShadowColumns();
            }
        }
        /// <summary>
        /// Each table adds its child count columns and records them in pDynamicColumns for the
        /// later column steps.
        /// </summary>
        public void Init_ChildrenCountColumns(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.Init_ChildrenCountColumns(pWorkspace, pDynamicColumns);
            }
        }
        public void Init_LinkDataColumns()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.Init_LinkDataColumns();
            }
        }
        /// <summary>
        /// Resolves a column's type name in three places, in order: a column already on the parent
        /// table, the workspace data set's configured calculated column, then the pending list
        /// pCalculatedDataColumnsToBeAdded. Returns "" when none of these knows the field, and
        /// callers treat "" as a missing field.
        /// </summary>
        private string GetDataType(Workspace pWorkspace, PDSTable pPDSTable, string pFieldName, List<DataColumn> pCalculatedDataColumnsToBeAdded)
        {
            string lType = "";

            //already is added
            if (((DataTable)pPDSTable).Columns.Contains(pFieldName))
            {
                // For an existing column this yields the full type name, e.g. "System.Double".
                // CreateDeltaFields relies on that text when testing for numeric types.
                lType = ((DataTable)pPDSTable).Columns[pFieldName].DataType.ToString();
            }
            else
            {
                //External Link?
                ProteusDataSet lProteusDataSet = pWorkspace.DataSets.Find(pPDSTable.ProteusDataSetIndex);
                // If no data set matches ProteusDataSetIndex, this dereference throws. Both
                // callers run GetDataType inside try blocks and log it as a missing field.
                CalculatedColumn lCalculatedColumn = lProteusDataSet.CalculatedColumns.Find(pFieldName);

                if (lCalculatedColumn != null)
                {
                    lType = lCalculatedColumn.GetColumnDataAsString();
                }
                else
                {
                    //not added, but will consider
                    foreach (DataColumn lDataColumn in pCalculatedDataColumnsToBeAdded)
                    {
                        if (lDataColumn.ColumnName == pFieldName)
                        {
                            lType = lDataColumn.DataType.ToString();
                            break;
                        }
                    }
                }
            }

            return lType;
        }
        /// <summary>
        /// Looks for a per-table system expression named after the table, with spaces turned into
        /// underscores. For example, table "Work Orders" reads
        /// SYSTEM_INSERTCALCCOLUMNS_Work_Orders. A null result means no extra columns for that
        /// table.
        /// </summary>
        private void AddFieldsFromSystemExpression(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            for (int i = 0; i < gData.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);

                object lValue = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_INSERTCALCCOLUMNS_" + lPDSTable.Name.Replace(" ", "_"));
                if (lValue != null)
                {
                    CalculatedColumnList lCalculatedColumns = new CalculatedColumnList();
                    try
                    {
                        // Entries are separated by "<NEWEXPR>" and empty entries are dropped. Each
                        // entry has the form name||type||expression||static.
                        string[] lColumns = lValue.ToString().Split(new string[] { "<NEWEXPR>" }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string idx in lColumns)
                        {
                            // Appending "||||||" makes sure at least four parts exist, so indexes
                            // 0 to 3 never fail. Example: "Cost||System.Double||Qty*Price" pads
                            // and splits to ["Cost", "System.Double", "Qty*Price", "", "", ""], so
                            // colStatic is "" and the column is Dynamic.
                            string colName = (idx + "||||||").Split(new string[] { "||" }, StringSplitOptions.None)[0].Trim();
                            string colType = (idx + "||||||").Split(new string[] { "||" }, StringSplitOptions.None)[1].Trim();
                            string colExpr = (idx + "||||||").Split(new string[] { "||" }, StringSplitOptions.None)[2].Trim();
                            string colStatic = (idx + "||||||").Split(new string[] { "||" }, StringSplitOptions.None)[3].Trim();

                            CalculatedColumnType lColumnType = CalculatedColumnType.Dynamic;
                            // Only the word "static", in any letter case, makes a Static column.
                            // Any other text, including an empty part, leaves it Dynamic.
                            if (colStatic.ToLower() == "static")
                                lColumnType = CalculatedColumnType.Static;


                            lCalculatedColumns.Add(new CalculatedColumn(colName, colType, colExpr, lColumnType));

                        }

                        // This call sits inside the try, so if any entry fails to parse or add,
                        // none of the table's system-expression columns are added. The failure is
                        // logged with the raw expression value.
                        lPDSTable.AddColumn_CalculatedList(pWorkspace, lCalculatedColumns, pDynamicColumns);

                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("System Expression based adding column(s) failed for DataSet '{0}'.  Expression: ({1}): Error Message: {2}", lPDSTable.Name, lValue, GeneralUtil.GetCustomExceptionMessage(ex)));

                    }
                }

            }
        }
        /// <summary>
        /// For tables with Level above 1, adds a "_Parent_&lt;field&gt;" column whose expression
        /// reads the same field from the parent row. Its type comes from the parent via
        /// GetDataType. An empty list is still passed to AddColumn_CalculatedList at the end.
        /// </summary>
        private void AddInheritedFields(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            string lPrefix = "_Parent_";
            for (int i = 0; i < gData.Count; i++)
            {
                //Add fields for parent
                PDSTable lPDSTable = GetPDSTable(i);

                CalculatedColumnList lCalculatedColumns = new CalculatedColumnList();

                BindingList<String> lInheritFields = lPDSTable.InheritFields;
                if (lInheritFields.Count > 0 && lPDSTable.Level > 1)
                {
                    PDSTable lParentPDSTable = lPDSTable.PDSTableList.GetPDSTableByIndex(lPDSTable.Parent_PDS);

                    foreach (string lField in lInheritFields)
                    {
                        string lColumnName = lField.Trim();

                        try
                        {
                            // Looking up the parent in pDynamicColumns throws when the parent has
                            // no entry yet. The catch reports that the same way as an unknown
                            // field.
                            string lType = GetDataType(pWorkspace, lParentPDSTable, lColumnName, pDynamicColumns[lParentPDSTable]);

                            if (!string.IsNullOrEmpty(lType))
                            {
                                // Names from InheritFields go into the expression unbracketed.
                                // Example: "Cost" becomes column "_Parent_Cost" with expression
                                // "Parent.Cost".
                                lCalculatedColumns.Add(new CalculatedColumn(lPrefix + lColumnName, lType, string.Format("Parent.{0}", lColumnName)));
                                Log.AddLogMessage(GetLogSource(), LogInfoType.Workflow, string.Format("Field '{0}' was inherited to {1} from {2}", lColumnName, lPDSTable.Name, lParentPDSTable.Name));
                            }
                            else
                                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Incorrect field-reference in InheritFields ({1}):  The field '{0}' does not exist in parent PDS ({2}).", lColumnName, lPDSTable.Name, lParentPDSTable.Name));
                        }
                        catch (Exception)
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Incorrect field-reference in InheritFields ({1}):  The field '{0}' does not exist in parent PDS ({2}).", lColumnName, lPDSTable.Name, lParentPDSTable.Name));
                        }
                    }
                }

                if (!string.IsNullOrEmpty(lPDSTable.InheritFieldListExpression) && lPDSTable.Level > 1)
                {
                    object lFieldExpr = null;
                    // The expression must evaluate to a non-empty string of comma-separated field
                    // names. Any other result type is ignored without a log entry.
                    lFieldExpr = Repository.Current.Evaluate(lPDSTable.InheritFieldListExpression);

                    if ((lFieldExpr is string) && (lFieldExpr.ToString().Length > 0))
                    {
                        string[] lFieldsToLink = lFieldExpr.ToString().Split(",".ToCharArray());
                        PDSTable lParentPDSTable = lPDSTable.PDSTableList.GetPDSTableByIndex(lPDSTable.Parent_PDS);
                        foreach (string lField in lFieldsToLink)
                        {
                            string lColumnName = lField.Trim();

                            try
                            {
                                string lType = GetDataType(pWorkspace, lParentPDSTable, lColumnName, pDynamicColumns[lParentPDSTable]);

                                if (!string.IsNullOrEmpty(lType))
                                {
                                    // Names from the evaluated list are bracketed, so DataColumn
                                    // expressions accept names with spaces. Example: "Owner Name"
                                    // becomes "_Parent_Owner Name" with expression "Parent.[Owner
                                    // Name]".
                                    lCalculatedColumns.Add(new CalculatedColumn(lPrefix + lColumnName, lType, string.Format("Parent.{0}", "[" + lColumnName + "]")));
                                    Log.AddLogMessage(GetLogSource(), LogInfoType.Workflow, string.Format("Field '{0}' was inherited to {1} from {2}", lColumnName, lPDSTable.Name, lParentPDSTable.Name));
                                }
                                else
                                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Incorrect field-reference in InheritFields ({1}):  The field '{0}' does not exist in parent PDS ({2})", lColumnName, lPDSTable.Name, lParentPDSTable.Name));
                            }
                            catch (Exception ex)
                            {
                                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Incorrect field-reference in InheritFields ({1}):  The field '{0}' does not exist in parent PDS ({2}).\r\nError Message: {3}", lColumnName, lPDSTable.Name, lParentPDSTable.Name, ex.Message));
                            }
                        }
                    }
                }

                lPDSTable.AddColumn_CalculatedList(pWorkspace, lCalculatedColumns, pDynamicColumns);
            }
        }
        /// <summary>
        /// Collects snapshot field lists for each table and passes each one to CreateDeltaFields.
        /// Offline data reads the workspace data set's ShadowDataItems. Online data reads the
        /// owner's Shadow external tables by list position.
        /// </summary>
        private void AddDeltaFields(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            for (int i = 0; i < gData.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);
                if (Repository.Current.IsOfflineData)
                {
                    ProteusDataSet lProteusDataSet = pWorkspace.DataSets.Find(lPDSTable.Index);

                    if (lProteusDataSet != null)
                    {
                        foreach (ShadowDataItem lShadowDataItem in lProteusDataSet.ShadowDataItems)
                        {
                            CreateDeltaFields(pWorkspace, pDynamicColumns, lPDSTable, lShadowDataItem.SnapshotLastFieldList);
                        }
                    }

                }
                else
                {
                    List<ExternalTable> lShadowList = gMainDataSet.ExternalTableList.GetExternalTableList(i, DataType.Shadow);
                    foreach (ExternalTable lShadowTable in lShadowList)
                    {
                        List<string> lShadowLastFields = new List<string>();
                        // Only snapshot shadows supply field names. Other shadow types still call
                        // CreateDeltaFields with an empty list, which adds no columns.
                        if ((lShadowTable != null) && (lShadowTable.ShadowType == ShadowType.Snapshot))
                            lShadowLastFields = lShadowTable.Shadow_LastFieldList;

                        CreateDeltaFields(pWorkspace, pDynamicColumns, lPDSTable, lShadowLastFields);

                    }
                }
            }
        }
        /// <summary>
        /// Each entry has the form "Field|upColour|downColour", and missing colours fall back to
        /// the defaults below. Example: "Cost|Bold§Red" gives field Cost, up colour "Bold§Red" and
        /// down colour "Italic§Orange". The expressions built here expect a Last_&lt;field&gt;
        /// column on the same table.
        /// </summary>
        private void CreateDeltaFields(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, PDSTable pPDSTable, List<string> vSnapshotLastFields)
        {
            CalculatedColumnList lCalculatedColumns = new CalculatedColumnList();

            if (vSnapshotLastFields.Count > 0)
            {
                string lDelta = "0.001";
                string lDeltaPrefix = "Delta_";

                foreach (string lField in vSnapshotLastFields)
                {
                    string lDeltaField = lField.Trim();
                    if (!string.IsNullOrEmpty(lField))
                    {
                        //Get Seed
                        string[] lSeed = lDeltaField.Split(new char[] { '|' });
                        string lDeltaFieldName = lSeed[0];
                        string lDeltaColor = "Bold§Orange";
                        if (lSeed.Length > 1)
                            lDeltaColor = lSeed[1];
                        string lLastDeltaColor = "Italic§Orange";
                        if (lSeed.Length > 2)
                            lLastDeltaColor = lSeed[2];

                        string lPlus = " + " + lDelta;
                        string lMinus = " - " + lDelta;

                        try
                        {

                            // An unknown field gives "" here. It is not numeric, so it takes the
                            // boolean branch below rather than failing.
                            string lDataType = GetDataType(pWorkspace, pPDSTable, lDeltaFieldName, pDynamicColumns[pPDSTable]).ToLower();

                            string lColName = lDeltaPrefix + lDeltaFieldName;
                            // A type name containing decimal, int or double gets a numeric Delta_
                            // column: the field minus its Last_ value, forced to 0 when the
                            // absolute difference is under 0.001. When the subtraction is null,
                            // IsNull falls back to the field itself. Example: 12 vs 10 gives 2,
                            // and 10.0005 vs 10 gives 0.
                            if (lDataType.Contains("decimal") || lDataType.Contains("int") || lDataType.Contains("double"))
                                lCalculatedColumns.Add(new CalculatedColumn(lColName, "System.Double", string.Format    ("IsNull(Iif( Abs(Convert({0},'System.Double') - Convert(Last_{0},'System.Double')) < " + lDelta + ", 0, {0} - Last_{0}),{0})", lDeltaFieldName)));
                            else
                            {
                                // Any other type gets a boolean Delta_ column that is true when
                                // the value differs from Last_. The 0.001 margin is dropped from
                                // the format expression because it only makes sense for numbers.
                                lCalculatedColumns.Add(new CalculatedColumn(lColName, "System.Boolean", string.Format("({0} <> Last_{0})", lDeltaFieldName)));
                                lPlus = "";
                                lMinus = "";
                            }

                            bool lEvalColFormat = true;
                            // The cell format takes the up colour when the value exceeds Last_ by
                            // more than the margin, the down colour when it is below by more than
                            // the margin, and '' otherwise. Example: Cost 12 vs Last_Cost 10 gives
                            // "Bold§Orange" by default.
                            string lColFormat = string.Format("IIf({0} > Last_{0} " + lPlus + ",'" + lDeltaColor + "',IIf({0} < Last_{0} " + lMinus + ",'" + lLastDeltaColor + "',''))", lDeltaFieldName);

                            lCalculatedColumns.Add(new CalculatedColumn(string.Format("_CellFormat_{0}", lDeltaFieldName), "System.String", lColFormat));

                            bool lEvalColToolTip = true;
                            // The tooltip shows "Last value was: " followed by Last_<field>
                            // whenever Delta_<field> is non-zero, and '' otherwise.
                            string lColToolTip = string.Format("IIf({0}{1} <> 0,'Last value was: {2}' + Last_{1} + '{3}','')", lDeltaPrefix, lDeltaFieldName, "", "");
                            lCalculatedColumns.Add(new CalculatedColumn(string.Format("_ToolTip_{0}", lDeltaFieldName), "System.String", lColToolTip));

                            Log.AddLogMessage(GetLogSource(), LogInfoType.Workflow, string.Format("Calculated Field '{0}' was added to {1}", lDeltaPrefix + lDeltaFieldName, pPDSTable.Name));

                        }
                        catch
                        {
                            // A failure on one field is logged and the loop moves on. Columns
                            // already queued for earlier fields are still added below.
                            Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error adding delta field ('{0}') in ({1}).", lDeltaFieldName, pPDSTable.Name));
                        }
                    }
                }
            }
            pPDSTable.AddColumn_CalculatedList(pWorkspace, lCalculatedColumns, pDynamicColumns);
        }
        /// <summary>
        /// Every table gets "_Counter" fixed at 1 so sums over it count rows. A table with a parent
        /// also gets _ParentStart, _ParentFinish, _ParentID and _ParentDescription, which read the
        /// parent's configured columns through Parent.&lt;column&gt;. An exception stops the
        /// remaining tables and is logged.
        /// </summary>
        private void AddInternalCalculatedColumns(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            try
            {
                for (int i = 0; i < gData.Count; i++)
                {
                    PDSTable lPDSTable = GetPDSTable(i);
                    CalculatedColumnList lCalculatedColumns = new CalculatedColumnList();
                    lCalculatedColumns.Add(new CalculatedColumn("_Counter", "System.Int32", "1"));  // to be used for sum(_counter)

                    if (lPDSTable.HasParent)
                    {
                        PDSTable lParentPDSTable = lPDSTable.PDSTableList.GetPDSTableByIndex(lPDSTable.Parent_PDS);
                        // When the parent Index matches no table, the table's own column names are
                        // used to build the Parent.* expressions.
                        if (lParentPDSTable == null)
                            lParentPDSTable = lPDSTable;

                        // Example: a parent whose Column_Start is "PlanStart" gives the child a
                        // DateTime column _ParentStart with expression "Parent.PlanStart". Start,
                        // finish and description are skipped when unset, but _ParentID is always
                        // added.
                        if (!string.IsNullOrEmpty(lParentPDSTable.Column_Start)) lCalculatedColumns.Add(new CalculatedColumn("_ParentStart", "System.DateTime", "Parent." + lParentPDSTable.Column_Start));
                        if (!string.IsNullOrEmpty(lParentPDSTable.Column_Finish)) lCalculatedColumns.Add(new CalculatedColumn("_ParentFinish", "System.DateTime", "Parent." + lParentPDSTable.Column_Finish));
                        lCalculatedColumns.Add(new CalculatedColumn("_ParentID", "System.String", "Parent." + lParentPDSTable.Column_UniqueID));
                        if (!string.IsNullOrEmpty(lParentPDSTable.Column_Description)) lCalculatedColumns.Add(new CalculatedColumn("_ParentDescription", "System.String", "Parent." + lParentPDSTable.Column_Description));
                    }

                    lPDSTable.AddColumn_CalculatedList(pWorkspace, lCalculatedColumns, pDynamicColumns);
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error in PDSTableList.AddInternalCalculatdColumns().  Message: {0} ", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }

        /// <summary>
        /// Walks tables from last to first and adds each table's configured calculated columns from
        /// the ProteusDataSet matched by Index in pProteusDataSets. Tables without a match get no
        /// columns here.
        /// </summary>
        private void AddColumn_CalculatedList(Workspace pWorkspace, ProteusDataSets pProteusDataSets, Dictionary<DataTable, List<DataColumn>> vDynamicColumns)
        {
            PDSTable lPDSTable = null;
            ProteusDataSet lProteusDataSet = null;

            for (int i = (gData.Count - 1); i >= 0; i--)
            {
                lPDSTable = ((PDSTable)(gData[i]));
                lProteusDataSet = (ProteusDataSet)pProteusDataSets.Find(lPDSTable.Index);
                if (lProteusDataSet != null) lPDSTable.AddColumn_CalculatedList(pWorkspace, lProteusDataSet.CalculatedColumns, vDynamicColumns);
            }
        }
        /// <summary>
        /// Returns the sum of the per-table counts reported by each table.
        /// </summary>
        private int SetReadWriteColumnsAsWriteAble()
        {
            int i = 0;

            foreach (PDSTable lPDSTable in gData)
                i += lPDSTable.SetReadWriteColumnsAsWriteAble();

            return i;
        }
        /// <summary>
        /// Computes the display range from the earliest row start and latest row finish inside
        /// fixed sanity bounds. The range is widened by the project system dates, falls back to
        /// date columns or to today plus or minus 100 days, and the margin days are added to each
        /// side. Returns true only when both a row start and a row finish inside the bounds were
        /// found.
        /// </summary>
        public bool FindMinMaxDate(int pMarginDays, DateTime pDateTimeToday)
        {
            bool rStartDateFound = false;
            bool rFinishDateFound = false;

            // don't allow for start or finish date outside of this range.
            DateTime lLoSanityDateTimeValue = new DateTime(1949, 1, 1);
            DateTime lHiSanityDateTimeValue = new DateTime(2051, 1, 1);

            try
            {
                // Resetting first makes repeated calls start fresh instead of keeping a range from
                // an earlier run.
                gDay_First = DateTime.MaxValue;
                gDay_Last = DateTime.MinValue;

                gProjectDay_First = DateTime.MaxValue;
                gProjectDay_Last = DateTime.MinValue;

                for (int i = 0; i < this.Count; i++)
                {
                    PDSTable lPDSTable = GetPDSTable(i);

                    if (lPDSTable != null)
                    {
                        // Only tables with both column names set are scanned. An empty string
                        // passes this null test, while CalcStartAndFinishTimes requires non-empty
                        // names.
                        if ((lPDSTable.Column_Start != null) && (lPDSTable.Column_Finish != null))
                        {
                            foreach (PDSTableRow lPDSTableRow in lPDSTable.Rows)
                            {
                                try
                                {
                                    // Reading Start or Finish can throw for a bad row. The catch
                                    // logs it and moves to the next row, so one row does not stop
                                    // the scan.
                                    DateTime lStart = lPDSTableRow.Start;
                                    DateTime lFinish = lPDSTableRow.Finish;

                                    // A start earlier than the lower bound or a finish later than
                                    // the upper bound is ignored, so an invalid date cannot
                                    // stretch the range.
                                    if ((lStart < gDay_First) && (lStart >= lLoSanityDateTimeValue))
                                    {
                                        gDay_First = lStart;
                                        rStartDateFound = true;
                                    }
                                    if ((lFinish > gDay_Last) && (lFinish <= lHiSanityDateTimeValue))
                                    {
                                        gDay_Last = lFinish;
                                        rFinishDateFound = true;
                                    }
                                }
                                catch (Exception)
                                {
                                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid PDSTableRow start and/or finish date.", lPDSTableRow.UniqueID.ToString()));
                                }
                            }
                        }
                    }
                }

                // The project start and finish system dates can only widen the range: the start is
                // applied if earlier, the finish if later. Non-DateTime results are ignored.
                object lDataControllerStart = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_PROJECTSTARTDATE");
                if (lDataControllerStart != null && lDataControllerStart is DateTime)
                {
                    DateTime lDateTimeStart = (DateTime)lDataControllerStart;
                    if (gDay_First > lDateTimeStart)
                        gDay_First = lDateTimeStart;
                }
                object lDataControllerFinish = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_PROJECTFINISHDATE");
                if (lDataControllerFinish != null && lDataControllerFinish is DateTime)
                {
                    DateTime lDateTimeFinish = (DateTime)lDataControllerFinish;
                    if (gDay_Last < lDateTimeFinish)
                        gDay_Last = lDateTimeFinish;
                }

                // The column-name fallback is used only when neither end was found. A range with
                // one end found keeps the today-based default for the other end.
                if (gDay_First == DateTime.MaxValue && gDay_Last == DateTime.MinValue)
                {
                    DateTime? lFallBackStart = null;
                    DateTime? lFallBackFinish = null;

                    if (GetFallBackFirstLastDays(ref lFallBackStart, ref lFallBackFinish))
                    {
                        gDay_First = lFallBackStart.Value;
                        gDay_Last = lFallBackFinish.Value;
                    }
                }

                // With no start, the range begins 100 days before today and ProjectDay_First keeps
                // its MaxValue sentinel.
                if (gDay_First == DateTime.MaxValue)
                {
                    try
                    {
                        gDay_First = pDateTimeToday.AddDays(-100);
                    }
                    catch (Exception)
                    {
                        gDay_First = (DateTime.Now).AddDays(-100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Workspace.TimeNowDateEvaluated defined.  Set to {0:d}", pDateTimeToday));
                    }
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Hint, string.Format("No Start Date defined.  Set to {0:d}", gDay_First));
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, string.Format("Start Date forced to {0:d}", gDay_First));
                }
                else
                {
                    try
                    {
                        // ProjectDay_First holds the start before the margin is taken off.
                        // Example: earliest start on day 10 with 14 margin days gives
                        // ProjectDay_First day 10 and Day_First day -4.
                        gProjectDay_First = gDay_First;
                    }
                    catch (Exception)
                    {
                        gProjectDay_First = (DateTime.Now).AddDays(-100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Start Project Date defined. Set to {0:d}", gProjectDay_First));
                    }
                    try
                    {
                        gDay_First = gDay_First.AddDays((pMarginDays * -1));
                    }
                    catch (Exception)
                    {
                        gDay_First = (DateTime.Now).AddDays(-100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Start Date defined. Margindays: {0}. Set to {1:d}", pMarginDays, gDay_First));
                    }
                }

                if (gDay_Last == DateTime.MinValue)
                {
                    try
                    {
                        gDay_Last = pDateTimeToday.AddDays(100);
                    }
                    catch (Exception)
                    {
                        gDay_Last = DateTime.Now.AddDays(100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Workspace.TimeNowDateEvaluated defined. Set to {0:d}", pDateTimeToday));
                    }
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Hint, string.Format("No Finish Date defined.  Set to {0:d}", gDay_Last));
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Trace, string.Format("Finish Date forced to {0:d}", gDay_Last));
                }
                else
                {
                    try
                    {
                        gProjectDay_Last = gDay_Last;
                    }
                    catch (Exception)
                    {
                        gProjectDay_Last = (DateTime.Now).AddDays(100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Finish Project Date defined. Set to {0:d}", gProjectDay_Last));
                    }
                    try
                    {
                        // Adds the same margin after the last finish, while ProjectDay_Last keeps
                        // the unpadded value.
                        gDay_Last = gDay_Last.AddDays(pMarginDays);
                    }
                    catch (Exception)
                    {
                        gDay_Last = DateTime.Now.AddDays(100);
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Invalid Finish Date defined. Margindays: {0}. Set to {1:d}", pMarginDays, gDay_Last));
                    }
                }
                //Remove time for comparison
                gDay_First = gDay_First.Date;
                // Truncating both ends to midnight lets date-only comparisons treat the whole
                // first and last day as inside the range.
                gDay_Last = gDay_Last.Date;
            }

            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, String.Format("PDSTableList::FindMinMaxDate failed: {0}.", GeneralUtil.GetCustomExceptionMessage(ex)));
            }

            // Dates taken from system expressions, fallback columns or today do not make this
            // true.
            return (rStartDateFound && rFinishDateFound);
        }
        /// <summary>
        /// Scans every DateTime column whose lowercase name contains "start" for the earliest
        /// value, and otherwise any containing "finish" for the latest. A name containing both
        /// counts only as a start, and DBNull cells are skipped. No sanity bounds apply. True only
        /// when both ends were found.
        /// </summary>
        private bool GetFallBackFirstLastDays(ref DateTime? vFallBackStart, ref DateTime? vFallBackFinish)
        {

            for (int i = 0; i < this.Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);

                if (lPDSTable != null)
                {
                    foreach (DataColumn lDataColumn in lPDSTable.Columns)
                    {
                        if (lDataColumn.DataType == typeof(DateTime))
                        {

                            if (lDataColumn.ColumnName.ToLower().Contains("start"))
                            {
                                foreach (PDSTableRow lPDSTableRow in lPDSTable.Rows)
                                {
                                    if (lPDSTableRow[lDataColumn] is DateTime)
                                    {
                                        if (!vFallBackStart.HasValue || ((DateTime)lPDSTableRow[lDataColumn]) < vFallBackStart.Value)
                                            vFallBackStart = (DateTime)lPDSTableRow[lDataColumn];
                                    }
                                }
                            }
                            else if (lDataColumn.ColumnName.ToLower().Contains("finish"))
                            {
                                foreach (PDSTableRow lPDSTableRow in lPDSTable.Rows)
                                {
                                    if (lPDSTableRow[lDataColumn] is DateTime)
                                    {
                                        if (!vFallBackFinish.HasValue || ((DateTime)lPDSTableRow[lDataColumn]) > vFallBackFinish.Value)
                                            vFallBackFinish = (DateTime)lPDSTableRow[lDataColumn];
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return (vFallBackStart != null && vFallBackFinish != null);

        }
        /// <summary>
        /// For every table flagged IsLinkData, sets HasLinkData on its parent table and counts the
        /// link table, including tables whose parent is not found. Flags are only set to true here,
        /// never cleared.
        /// </summary>
        public int SetHasLinkData()
        {
            int i = 0;

            for (int lx = 0; lx < this.Count; lx++)
            {
                PDSTable lPDSTable = this.GetPDSTable(lx);
                if ((lPDSTable != null) && (lPDSTable.IsLinkData))
                {
                    PDSTable lPDSTableParent = this.GetPDSTableByIndex(lPDSTable.Parent_PDS);
                    if (lPDSTableParent != null) lPDSTableParent.HasLinkData = true;
                    i++;
                }
            }
            return i;
        }
        /// <summary>
        /// Does nothing while gDay_First is still MaxValue. Otherwise each table with both start
        /// and finish column names recalculates its dates relative to gDay_First. The per-table
        /// results are summed.
        /// </summary>
        private int CalcStartAndFinishTimes(bool pCheckForBlankStartAndFinishDate, bool pIsAdim)
        {
            int lCallCnt = 0;

            if (gDay_First != DateTime.MaxValue)
            {
                foreach (PDSTable lPDSTable in gData)
                {
                    // The single & evaluates both checks, which gives the same result as && here.
                    if (!string.IsNullOrEmpty(lPDSTable.Column_Start) & !string.IsNullOrEmpty(lPDSTable.Column_Finish))
                        lCallCnt += lPDSTable.CalcStartAndFinishTimes(gDay_First, pCheckForBlankStartAndFinishDate, pIsAdim);
                }
            }
            return lCallCnt;
        }
        private void BeginLoadData()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.BeginLoadData();
            }
        }
        private void EndLoadData()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.EndLoadData();
            }
        }
        private void SetCalendar(CalendarList pCalendars)
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.SetCalendar(pCalendars);
            }
        }
        private void SetProfileID(Garlevan.Project.Timephasing.SpreadProfileCollection pSpreadProfileCollection)
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.SetProfileID(pSpreadProfileCollection);
            }
        }
        /// <summary>
        /// Returns the sum of the per-table results from applying configured column values.
        /// </summary>
        private int DoColumn_SetValue()
        {
            int rVal = 0;

            foreach (PDSTable lPDSTable in gData)
            {
                rVal += lPDSTable.DoColumn_SetValue();
            }
            return rVal;
        }
        /// <summary>
        /// Every row of every table is checked against the same work schedule start and finish.
        /// </summary>
        private void SetIsInWorkScheduleField(DateTime pWorkScheduleStart, DateTime pWorkScheduleFinish)
        {
            for (int i = 0; i < Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);
                if (lPDSTable != null)
                {
                    foreach (PDSTableRow lPDSTableRow in lPDSTable.Rows)
                        lPDSTableRow.SetIsInWorkScheduleField(pWorkScheduleStart, pWorkScheduleFinish);
                }
            }
        }
        private void SetExpectedProgressAndOnSheduleDateFields(DateTime pDateTimeNow)
        {
            for (int i = 0; i < Count; i++)
            {
                PDSTable lPDSTable = GetPDSTable(i);
                if (lPDSTable != null)
                {
                    foreach (PDSTableRow lPDSTableRow in lPDSTable.Rows)
                    {
                        lPDSTableRow.SetExpectedProgress(pDateTimeNow);
                        lPDSTableRow.SetOnSheduleDates(pDateTimeNow);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds each table's filtered row set and marks every row in the filter as valid only
        /// if its parent row is in the parent's filtered set. Returns true if at least one table
        /// produced a view.
        /// </summary>
        public bool DoFilterChange(ActiveFilterStringList pActiveFilterStringList)
        {
            bool rFilterChg = false;

            for (int i = 0; i < this.Count; i++)
            {
                PDSTable lParentPDSTable = null;
                PDSTable lCurrentPDSTable = this.GetPDSTable(i);
                DataView lView = null;
                string lFilter = null;
                try
                {
                    // The filter string is built by pActiveFilterStringList from this list and the
                    // current table. If building it or the view throws, the error is logged and
                    // the table keeps its previous filter state.
                    lFilter = pActiveFilterStringList.GetParentFilter(this, lCurrentPDSTable);
                    lView = lCurrentPDSTable.GetFilteredDataView(lFilter);
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), QA.LogInfoType.Error, "DoHistData filters failed : " + lFilter + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }

                if (lView != null)
                {
                    lParentPDSTable = this.GetPDSTableByIndex(lCurrentPDSTable.Parent_PDS);
                    // The filtered row set and valid flags are reset before the loop, so rows left
                    // out of the view do not stay marked from an earlier filter.
                    lCurrentPDSTable.ResetAllRowsWithOutFilter();
                    lCurrentPDSTable.ResetValidData();

                    foreach (DataRowView lDataRowView in lView)
                    {
                        bool lValidDataParentRow = true;
                        PDSTableRow lPDSTableRow = (PDSTableRow)(object)lDataRowView.Row;

                        //Row is in filter
                        lCurrentPDSTable.SetRowsWithOutFilter(lPDSTableRow.ID);

                        if (lParentPDSTable != null)
                        {
                            // The parent's filtered set is read as it stands now. Parents that
                            // come earlier in the list have already been refreshed in this call.
                            lValidDataParentRow = lParentPDSTable.GetRowsWithOutFilter(lPDSTableRow.ParentID);
                        }
                        lPDSTableRow.ValidData = lValidDataParentRow;
                    }
                    rFilterChg = true;
                }
            }
            return rFilterChg;
        }
        /// <summary>
        /// Copies a template database over pFileName and creates one table per PDSTable. It then
        /// inserts every row except orphans, one INSERT per row. Returns the number of tables whose
        /// CREATE TABLE succeeded.
        /// </summary>
        public int SaveToMSAccess(Workspace pWorkspace, string pProteusTemplatePath, string pFileName, bool pIncludeCacluatedColumns, bool pIncludeInternalColumns, bool pIncludeShadowColumns)
        {
            int lTablesCreated = 0;

            string lConnStr = string.Format("Provider=AutoDetect; Data Source={0}; User Id=; Password=", pFileName);
            // The provider is resolved by the helper from the AutoDetect connection string before
            // any connection is made.
            lConnStr = BRAVEBEX.Proteus.Util.SQL.AttemptAutoDetectProvider(lConnStr);

            // Uses auto detect
            OleDbDataConnection lOleDbDataConnection = new OleDbDataConnection() { ConnectionString = lConnStr };
            OleDbDataConnection lDataConnection = lOleDbDataConnection;

            string lTemplate = pProteusTemplatePath + "\\ProteusExportTemplate.mdb";

            // Without the template nothing is written, and 0 is returned after a message box.
            if (!File.Exists(lTemplate))
            {
                MessageBox.Show("Access Database Template file is not present (expected file: .\\Templates\\System\\ProteusExportTemplate.mdb", "Export Template file missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return lTablesCreated;
            }
            try
            {
                // An existing file at pFileName is deleted before the copy. A delete or copy
                // failure is only logged, and the table loop still runs.
                if (File.Exists(pFileName)) File.Delete(pFileName);
                File.Copy(lTemplate, pFileName);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error in creating DB in SaveToMSAccess.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }

            foreach (PDSTable lPDSTable in gData)
            {
                string lTableName = BRAVEBEX.Proteus.Data.Util.GeneralUtil.GetAutoGeneratedPDSTableName(pWorkspace, lPDSTable.Name);
                string lSQLCreateTable = lPDSTable.GetCreateTableCommandText(lDataConnection, lTableName, "", "");

                try
                {
                    lDataConnection.Execute(lSQLCreateTable);
                    lTablesCreated += 1;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error when creating table in SaveToMSAccess.  Message: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Create table statement (see line below): {0}", lSQLCreateTable));
                }

                try
                {
                    string lSQLInsert = "";
                    // Declared per table, so error dialogs come back for each new table even after
                    // No was chosen.
                    bool lShowErrors = true;

                    for (int row = 0; row < lPDSTable.Rows.Count; row++)
                    {
                        PDSTableRow lPDSTableRow = (PDSTableRow)lPDSTable.Rows[row];
                        // Only children is inserted. First duplicated item is removed. See SetBuddyTables in PDSTableRow.
                        if (!lPDSTableRow[lPDSTable.Column_UniqueID].ToString().StartsWith("Orphan_"))
                        {
                            // SQLMSACCESSGUID sets SQL and GUID.
                            string lSqlInsert = lPDSTableRow.GetSQLInsertValues(QSColumnDataType.SQLMSACCESSGUID, "SQLMSACCESSGUID", "", new QSColumnDataType[] { QSColumnDataType.SQL });

                            // Every row produces a full-value INSERT with no column list, so the
                            // value order must match the created table's column order.
                            lSQLInsert = String.Format("INSERT INTO {0} VALUES ({1})", lTableName, lSqlInsert);

                            try
                            {
                                lDataConnection.Execute(lSQLInsert);
                            }
                            catch (Exception ex)
                            {
                                if (lShowErrors)
                                {
                                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error when inserting data in {0} table in SaveToMSAccess.  Message: {1}", lPDSTable.Name, GeneralUtil.GetCustomExceptionMessage(ex)));
                                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Insert SQL that failed (see line below): {0}", lSQLInsert));
                                    // Yes keeps showing errors, No hides further dialogs and logs
                                    // for this table, and Cancel stops the export and returns the
                                    // tables created so far.
                                    DialogResult lDlgResult = MessageBox.Show(string.Format("Insert error (in table '{0}'): {1}\r\n Insert Statement: {2}", lTableName, ex.Message, lSQLInsert), "Continue showing errors (YES/NO), or Cancel to abort export", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                                    lShowErrors = (lDlgResult == DialogResult.Yes);
                                    if (lDlgResult == DialogResult.Cancel)
                                        return lTablesCreated;
                                }
                            }
                        }
                    }
                }
                finally
                {

                }
            }

            try
            {
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error closing connection: " + GeneralUtil.GetCustomExceptionMessage(ex));

            }
            return lTablesCreated;
        }

        /// <summary>
        /// Raises DataRowAddedOrDeleted only when there are subscribers, passing this list as
        /// sender.
        /// </summary>
        public void CreateDataRowAddedOrDeletedEvent(DataRowChangeEventArgs e)
        {
            if (DataRowAddedOrDeleted != null)
                DataRowAddedOrDeleted(this, e);
        }

        /// <summary>
        /// Every log call in this class uses this source. It is "" when the list was built without
        /// a MainDataSet.
        /// </summary>
        public string GetLogSource()
        {
            if (gMainDataSet != null)
                return gMainDataSet.GetLogSource();
            else
                return "";
        }

        public void ReplaceFieldsOnPFPList()
        {
            foreach (PDSTable lPDSTable in gData)
            {
                lPDSTable.ReplaceFieldsOnPFPList();
            }
        }
    }
}
