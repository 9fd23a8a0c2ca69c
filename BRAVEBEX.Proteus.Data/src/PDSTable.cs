using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using Garlevan.Project.Timephasing;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// The table of one workspace data set: its key, parent and date columns, its place in the
    /// PDSTableList, the internal calculated columns, filtered views, save list and snapshot.
    /// </summary>
    public class PDSTable : PDSBaseTable
    {
        public delegate void PDSTableProgressHandler(object sender, PDSTableProgressEventArgs e);

        /// <summary>Raised while a snapshot is written.</summary>
        public event PDSTableProgressHandler SnapshotProgress;

        /// <summary>Raised for every row change while row-changed events are enabled.</summary>
        public event DataRowChangeEventHandler QSDataRowChanged;

        #region Fields
        private int gRowChangedDisabled = 0;
        private HashSet<object> gRowsWithOutFilter = new HashSet<object>();
        private List<SetColumnValue> gSetColumnValues;
        private PredefinedSpreadProfile.InterpolationMode gProfileInterpolationMode;
        private Dictionary<PFP, string> gPFPFieldNames = new Dictionary<PFP, string>();
        private DateTime gTimeNow = DateTime.Today;
        private HashSet<PDSTableRow> gOrphanRows = new HashSet<PDSTableRow>();
        private int gNoOfChildTables = 0;
        #endregion

        #region Properties
        public string Name { get; private set; }
        public string RelationsName { get; private set; }
        public Color Color { get; private set; }
        public int Level { get; private set; }
        public int Parent_PDS { get; private set; }
        public bool HasParent { get; private set; }
        public int ProteusDataSetIndex { get; set; }
        public PDSTableList PDSTableList { get; set; }
        public string Column_ParentID { get; private set; }
        public string Column_CalendarID { get; private set; }
        public string Column_ProfileID { get; private set; }
        public string ColumnPredecessor { get; private set; }
        public string ColumnSuccessor { get; private set; }
        public string ColumnLag { get; private set; }
        public string ColumnLinkType { get; private set; }
        public bool Gantt_AllowUpdate { get; private set; }
        public bool AllowGridUpdate { get; private set; }
        public string Gantt_Column_EarliestStart { get; private set; }
        public string Gantt_Column_LatestFinish { get; private set; }
        public string Gantt_Column_ExecuteSQL { get; private set; }
        public UpdateLimitationActionType LimitationAction { get; private set; }
        public UpdateLimitiationType LimitationType { get; private set; }
        public bool GanttMarkersInSubGrid { get; private set; }
        public BindingList<string> InheritFields { get; private set; }
        public string InheritFieldListExpression { get; private set; }
        public string DblClickActionFormatString { get; private set; }
        public bool HideTab { get; private set; }
        public bool IgnoreOrphans { get; private set; }
        public int AutoScaleStartPercent { get; private set; }
        public int AutoScaleEndPercent { get; private set; }
        public bool IsLinkData { get; private set; }
        public bool HasLinkData { get; set; }
        public List<string> OriginalUpdate_FieldList { get; private set; }
        public List<PeriodicTable> PeriodicTables { get; private set; }
        public SpreadProfileCollection SpreadProfileCollection { get; private set; }
        public SaveDataList SaveDataList { get; private set; }
        public PDSTableRow LastCurrPDSTableRow { get; set; }

        /// <summary>The child column holding the parent's key; null when the table has no parent.</summary>
        public DataColumn ParentKeyColumn
        {
            get { return HasParent && !string.IsNullOrEmpty(Column_ParentID) ? Columns[Column_ParentID] : null; }
        }

        /// <summary>A true value in "_RowLocked" locks the whole row for editing.</summary>
        public DataColumn RowLocked_Column { get { return Columns["_RowLocked"]; } }

        /// <summary>Columns "_RowLocked_&lt;field&gt;" lock single cells.</summary>
        public List<DataColumn> CellLocked_Columns
        {
            get { return GetColumns(c => c.ColumnName.StartsWith("_RowLocked_", StringComparison.OrdinalIgnoreCase)); }
        }
        #endregion

        #region Construction
        public PDSTable() { }

        /// <summary>
        /// Takes the settings of one ProteusDataSet (MainDataSet.AddPDSTable). Besides the key,
        /// date and progress columns of the base, it types the parent key and calendar columns
        /// and adds the internal columns the calculations fill.
        /// </summary>
        public PDSTable(bool pHasParent, int pParent_PDS, DataSourceBase pDataSource, string pSqlTableName, string pName, string pColor,
            string pColumn_UniqueID, string pParentKeyFields, string pColumn_ParentID, string pColumn_Description,
            string pColumn_Start, string pColumn_Finish, string pColumn_Progress, string pColumn_CalendarID,
            List<string> pOriginalUpdate_FieldList, string pOriginalUpdate_TableName, List<PFP> pPFPList, List<SetColumnValue> pSetColumnValues,
            bool pGantt_AllowUpdate, bool pAllowGridUpdate, string pGantt_Column_EarliestStart,
            string pGantt_Column_LatestFinish, string pGantt_Column_ExecuteSQL, string pColumn_ProfileID, PredefinedSpreadProfile.InterpolationMode pProfileInterpolationMode,
            UpdateLimitationActionType pLimitationAction, UpdateLimitiationType pLimitationType,
            int pLevel, int pIndex, string pSqlTableNameUpdate, List<string> pSqlFieldList, List<string> pSqlFieldListUpdate, bool pGanttMarkersInSubGrid,
            BindingList<string> pInheritFields, string pInheritFieldListExpression, string pDblClickActionFormatString,
            bool pHideTab, bool pIgnoreOrphans, bool pCreateColumn_UniqueID, Type pUniqueIDType, Type pKeyType, Type pCalendarIDType,
            Type pProgressType, int pAutoScaleStartPercent, int pAutoScaleEndPercent, bool pIsLinkData, string pColumnPredecessor, string pColumnSuccessor,
            string pColumnLag, string pColumnLinkType, string pLogSource)
            : base(pIndex, pDataSource, pSqlTableName, pColumn_UniqueID, pParentKeyFields, pColumn_Start, pColumn_Finish, pColumn_Progress, pColumn_Description,
                  pPFPList ?? new List<PFP>(), pSqlTableNameUpdate, pSqlFieldList ?? new List<string>(), pSqlFieldListUpdate ?? new List<string>(), pCreateColumn_UniqueID, pUniqueIDType, pProgressType, pLogSource)
        {
            HasParent = pHasParent;
            Parent_PDS = pParent_PDS;
            Name = pName;
            RelationsName = System.Text.RegularExpressions.Regex.Replace(pName ?? "", @"\W", "_");
            Color = BRAVEBEX.Windows.Utilities.ColorHelper.ColorFromString(pColor);
            Column_ParentID = pColumn_ParentID;
            Column_CalendarID = pColumn_CalendarID;
            Column_ProfileID = pColumn_ProfileID;
            OriginalUpdate_FieldList = pOriginalUpdate_FieldList ?? new List<string>();
            gSetColumnValues = pSetColumnValues ?? new List<SetColumnValue>();
            Gantt_AllowUpdate = pGantt_AllowUpdate;
            AllowGridUpdate = pAllowGridUpdate;
            Gantt_Column_EarliestStart = pGantt_Column_EarliestStart;
            Gantt_Column_LatestFinish = pGantt_Column_LatestFinish;
            Gantt_Column_ExecuteSQL = pGantt_Column_ExecuteSQL;
            gProfileInterpolationMode = pProfileInterpolationMode;
            LimitationAction = pLimitationAction;
            LimitationType = pLimitationType;
            Level = pLevel;
            GanttMarkersInSubGrid = pGanttMarkersInSubGrid;
            InheritFields = pInheritFields ?? new BindingList<string>();
            InheritFieldListExpression = pInheritFieldListExpression;
            DblClickActionFormatString = pDblClickActionFormatString;
            HideTab = pHideTab;
            IgnoreOrphans = pIgnoreOrphans;
            AutoScaleStartPercent = pAutoScaleStartPercent;
            AutoScaleEndPercent = pAutoScaleEndPercent;
            IsLinkData = pIsLinkData;
            ColumnPredecessor = pColumnPredecessor;
            ColumnSuccessor = pColumnSuccessor;
            ColumnLag = pColumnLag;
            ColumnLinkType = pColumnLinkType;
            PeriodicTables = new List<PeriodicTable>();
            SpreadProfileCollection = new SpreadProfileCollection();
            SaveDataList = new SaveDataList();
            foreach (PFP lPFP in PFPList)
                gPFPFieldNames[lPFP] = lPFP.FieldName;

            // The parent key takes the type of the parent's primary key so the relation can be built.
            if (HasParent && !string.IsNullOrEmpty(Column_ParentID))
                AddDataColumn(Column_ParentID, pKeyType, ValueAccessType.ReadOnly, QSColumnDataType.SQL, true);
            if (!string.IsNullOrEmpty(Column_CalendarID))
                AddDataColumn(Column_CalendarID, pCalendarIDType, ValueAccessType.ReadOnly, QSColumnDataType.SQL, true);

            // Internal columns (Workspace.InitializeInternalFieldList names them).
            AddInternal("_IsOrphan", typeof(bool));
            AddInternal("_HasShadow", typeof(bool));
            if (!string.IsNullOrEmpty(Column_Start) && !string.IsNullOrEmpty(Column_Finish))
            {
                AddInternal("_Original_Start", typeof(DateTime));
                AddInternal("_Original_Finish", typeof(DateTime));
                AddInternal("_WorkDays", typeof(int));
                AddInternal("_Duration", typeof(double));
                AddInternal("_IsInWorkSchedule", typeof(bool));
                AddInternal("_ExpectedProgress", typeof(double));
                if (!string.IsNullOrEmpty(Column_Progress))
                {
                    AddInternal("_OnSchedule_Start", typeof(DateTime));
                    AddInternal("_OnSchedule_Finish", typeof(DateTime));
                    AddInternal("_OnSchedule_Offset", typeof(int));
                }
            }
        }

        private void AddInternal(string pColumnName, Type pType)
        {
            AddDataColumn(pColumnName, pType, ValueAccessType.ReadWrite, QSColumnDataType.Internal, true);
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Rows
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new PDSTableRow(pBuilder, this);
        }

        protected override Type GetRowType()
        {
            return typeof(PDSTableRow);
        }

        public void DisableRowChanged() { gRowChangedDisabled++; }

        public void EnableRowChanged() { if (gRowChangedDisabled > 0) gRowChangedDisabled--; }

        /// <summary>
        /// Keeps the writable shadow rows of a changed row in step with it, then raises
        /// QSDataRowChanged unless row-changed events are disabled or the row's changes are only
        /// accepted (Commit changes no value).
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            PDSTableRow lRow = e.Row as PDSTableRow;
            if (lRow != null && e.Action == DataRowAction.Change)
                foreach (ExternalTableRow lShadowRow in lRow.ExternalTableRowList.Data)
                {
                    ExternalTable lShadow = (ExternalTable)lShadowRow.Table;
                    if (lShadow.Shadow_KeepInSync && !lShadow.ReadOnly)
                        foreach (DataColumn lColumn in lShadow.AddedDataColumns)
                            if (lShadowRow.Table.Columns.Contains(lColumn.ColumnName))
                                lShadowRow.SetValue(lColumn.ColumnName, lRow[lColumn.ColumnName]);
                }
            if (gRowChangedDisabled == 0 && QSDataRowChanged != null && e.Action != DataRowAction.Commit)
                QSDataRowChanged(this, e);
        }

        public int CountNumberOfNonDeletedRows()
        {
            int lCount = 0;
            foreach (DataRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted) lCount++;
            return lCount;
        }

        /// <summary>The orphan row's key: "Orphan_&lt;child name&gt;" for text keys, -1 or an empty Guid otherwise.</summary>
        public object OrphanValue(string pChildName)
        {
            Type lType = PrimKeyColumn.DataType;
            if (lType == typeof(string)) return "Orphan_" + pChildName;
            if (lType == typeof(Guid)) return Guid.Empty;
            return Convert.ChangeType(-1, lType);
        }

        /// <summary>
        /// Adds (once) the row that collects the children of pChildName whose parent is missing.
        /// It starts with blank dates, which BuildParentChildRelations widens to its children.
        /// </summary>
        public PDSTableRow AddOrphanRow(string pChildName)
        {
            object lKey = OrphanValue(pChildName);
            PDSTableRow lRow = (PDSTableRow)Rows.Find(lKey);
            if (lRow == null)
            {
                lRow = (PDSTableRow)NewRow();
                lRow[Column_UniqueID] = lKey;
                if (!string.IsNullOrEmpty(Column_Description) && Columns[Column_Description].DataType == typeof(string))
                    lRow[Column_Description] = "Orphans (" + pChildName + ")";
                Rows.Add(lRow);
                lRow._IsOrphan = true;
                gOrphanRows.Add(lRow);
            }
            return lRow;
        }

        /// <summary>Sets a column of the row with the given key; false when no such row exists.</summary>
        public bool SetColumnValueFromUniqueID(object pUniqueID, string pColumnName, object pValue, bool pAcceptChanges)
        {
            PDSTableRow lRow = (PDSTableRow)Rows.Find(pUniqueID);
            if (lRow == null) return false;
            lRow[pColumnName] = pValue ?? DBNull.Value;
            if (pAcceptChanges) lRow.AcceptChanges();
            return true;
        }
        #endregion

        #region Columns
        private List<DataColumn> GetColumns(Predicate<DataColumn> pMatch)
        {
            List<DataColumn> lResult = new List<DataColumn>();
            foreach (DataColumn lColumn in Columns)
                if (pMatch(lColumn)) lResult.Add(lColumn);
            return lResult;
        }

        /// <summary>Columns of the given kinds; a plain DataColumn (as Fill adds them) counts as SQL.</summary>
        public List<DataColumn> GetColumns(params QSColumnDataType[] pColumnDataTypes)
        {
            return GetColumns(c => Array.IndexOf(pColumnDataTypes, c is QSDataColumn ? ((QSDataColumn)c).ColumnDataType : QSColumnDataType.SQL) >= 0);
        }

        /// <summary>
        /// Queues the configured calculated columns: dynamic ones go to pDynamicColumns (the
        /// ColumnExpressionsHelper attaches them in dependency order), static ones are added
        /// now and evaluated once by Bind_StaticCalculatedFields.
        /// </summary>
        public void AddColumn_CalculatedList(Workspace pWorkspace, CalculatedColumnList pCalculatedColumns, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            if (!pDynamicColumns.ContainsKey(this))
                pDynamicColumns[this] = new List<DataColumn>();
            foreach (CalculatedColumn lCalculatedColumn in pCalculatedColumns)
            {
                string lName = lCalculatedColumn.FieldName;
                if (string.IsNullOrEmpty(lName) || Columns.Contains(lName) || pDynamicColumns[this].Exists(c => c.ColumnName == lName))
                {
                    Log.AddLogMessage(LogSource, LogInfoType.Warning, string.Format("Calculated column '{0}' of {1} is empty or already exists.", lName, Name));
                    continue;
                }
                Type lType = Type.GetType("System." + lCalculatedColumn.GetColumnDataAsString());
                try
                {
                    if (lCalculatedColumn.Type == CalculatedColumnType.Static)
                        AddDataColumn(lName, lType, ValueAccessType.ReadWrite, QSColumnDataType.CalcStatic, true).QSExpression = lCalculatedColumn.Expression;
                    else
                        pDynamicColumns[this].Add(new QSDataColumn(lName, lType, lCalculatedColumn.Expression, ValueAccessType.ReadOnlyCalculated, QSColumnDataType.CalcDynamic));
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Calculated column '{0}' of {1} failed: {2}", lName, Name, GeneralUtil.GetCustomExceptionMessage(ex)));
                }
            }
        }

        /// <summary>Evaluates each static column once per row ({Field} markers take the row's values).</summary>
        public void Bind_StaticCalculatedFields()
        {
            foreach (QSDataColumn lColumn in GetColumns(QSColumnDataType.CalcStatic))
                foreach (PDSTableRow lRow in Rows)
                    if (lRow.RowState != DataRowState.Deleted)
                        try
                        {
                            object lValue = Repository.Current.Evaluate(GridUtil.GetFormattedString(lRow, lColumn.QSExpression));
                            lRow.SetValue(lColumn.ColumnName, lValue == null ? null : Convert.ChangeType(lValue, lColumn.DataType));
                        }
                        catch (Exception ex)
                        {
                            Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Static column '{0}' of {1} failed: {2}", lColumn.ColumnName, Name, GeneralUtil.GetCustomExceptionMessage(ex)));
                        }
        }

        /// <summary>Records how many child tables this table has (pNoOfOtherChildTables besides the one just related).</summary>
        public void SetHasChildren(int pNoOfOtherChildTables)
        {
            gNoOfChildTables = pNoOfOtherChildTables + 1;
        }

        /// <summary>A parent gets "_ChildCount" (one child table) or "_ChildCount_&lt;relation&gt;" per child table.</summary>
        public void Init_ChildrenCountColumns(Workspace pWorkspace, Dictionary<DataTable, List<DataColumn>> pDynamicColumns)
        {
            CalculatedColumnList lColumns = new CalculatedColumnList();
            foreach (DataRelation lRelation in ChildRelations)
                lColumns.Add(new CalculatedColumn("_ChildCount" + (gNoOfChildTables > 1 ? "_" + lRelation.RelationName : ""), "System.Int32",
                    string.Format("Count(Child({0}).[{1}])", lRelation.RelationName, lRelation.ChildColumns[0].ColumnName)));
            AddColumn_CalculatedList(pWorkspace, lColumns, pDynamicColumns);
        }

        /// <summary>A link table gets the configured link columns it lacks.</summary>
        public void Init_LinkDataColumns()
        {
            if (IsLinkData)
                foreach (string lColumnName in new[] { ColumnPredecessor, ColumnSuccessor, ColumnLag, ColumnLinkType })
                    if (!string.IsNullOrEmpty(lColumnName) && !Columns.Contains(lColumnName))
                        AddDataColumn(lColumnName, lColumnName == ColumnLag ? typeof(int) : typeof(string), ValueAccessType.ReadWrite, QSColumnDataType.Internal, true);
        }

        /// <summary>Lets every column configured ReadWrite (and not computed) be edited.</summary>
        public int SetReadWriteColumnsAsWriteAble()
        {
            int lCount = 0;
            foreach (DataColumn lColumn in GetColumns(c => c is QSDataColumn && ((QSDataColumn)c).ValueAccessType == ValueAccessType.ReadWrite && string.IsNullOrEmpty(c.Expression)))
            {
                lColumn.ReadOnly = false;
                lCount++;
            }
            return lCount;
        }

        /// <summary>PFP field names with their {markers} replaced again; a name that is no column is marked invalid.</summary>
        public void ReplaceFieldsOnPFPList()
        {
            foreach (PFP lPFP in PFPList)
            {
                string lFieldName;
                if (!gPFPFieldNames.TryGetValue(lPFP, out lFieldName)) gPFPFieldNames[lPFP] = lFieldName = lPFP.FieldName;
                lPFP.FieldName = Repository.Current.ReplaceFields(lFieldName);
                lPFP.HasValidFieldName = !string.IsNullOrEmpty(lPFP.FieldName) && Columns.Contains(lPFP.FieldName);
            }
        }
        #endregion

        #region Internal calculations
        /// <summary>
        /// Normalises the dates of every row (blank or reversed dates, see CalcStartAndFinishTimes
        /// of the row). The first pass (pCheckForBlankStartAndFinishDate false) leaves rows with a
        /// blank date alone. Returns the number of rows handled.
        /// </summary>
        public int CalcStartAndFinishTimes(DateTime pDay_First, bool pCheckForBlankStartAndFinishDate, bool pIsAdmin)
        {
            int lCount = 0, lInconsistent = 0;
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted && (pCheckForBlankStartAndFinishDate || (lRow.Start != DateTime.MaxValue && lRow.Finish != DateTime.MinValue)))
                {
                    lRow.CalcStartAndFinishTimes(pDay_First);
                    if (lRow.DateInconsistencies != DateInconsistencies.OK) lInconsistent++;
                    lCount++;
                }
            if (pIsAdmin && lInconsistent > 0)
                Log.AddLogMessage(LogSource, LogInfoType.Trace, string.Format("{0}: {1} rows with blank or reversed dates", Name, lInconsistent));
            return lCount;
        }

        public void SetCalendar(CalendarList pCalendars)
        {
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted)
                    lRow.Calendar = pCalendars.Find(lRow.Calendar_ID, true);
        }

        public void SetProfileID(SpreadProfileCollection pSpreadProfileCollection)
        {
            SpreadProfileCollection = pSpreadProfileCollection;
        }

        /// <summary>The row's spread profile: interpolation mode plus profile id ("Linear" when unknown).</summary>
        internal string GetProfileId(PDSTableRow pRow)
        {
            string lProfileId = gProfileInterpolationMode.ToString();
            if (!string.IsNullOrEmpty(Column_ProfileID) && Columns.Contains(Column_ProfileID))
            {
                int lId = GeneralUtil.SafeConvertToInt(pRow.GetObjectValue(Column_ProfileID), 0);
                if (lId > 0) lProfileId += lId;
            }
            return SpreadProfileCollection.ContainsKey(lProfileId) ? lProfileId : "Linear";
        }

        /// <summary>
        /// Applies the data set's SetColumnValues: "[Field]" copies another field, anything else
        /// is a constant; a Filter limits the rows. Returns the number of values written.
        /// </summary>
        public int DoColumn_SetValue()
        {
            int lCount = 0;
            foreach (SetColumnValue lSet in gSetColumnValues)
            {
                if (string.IsNullOrEmpty(lSet.FieldToUpdate) || !Columns.Contains(lSet.FieldToUpdate)) continue;
                try
                {
                    string lValue = lSet.SetValue ?? "";
                    bool lIsField = lValue.StartsWith("[") && lValue.EndsWith("]");
                    foreach (PDSTableRow lRow in Select(string.IsNullOrEmpty(lSet.Filter) ? null : lSet.Filter))
                        if (lRow.SetValue(lSet.FieldToUpdate, lIsField ? lRow[lValue.Substring(1, lValue.Length - 2)] : Convert.ChangeType(lValue, Columns[lSet.FieldToUpdate].DataType)))
                            lCount++;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("SetColumnValue '{0}' of {1} failed: {2}", lSet.FieldToUpdate, Name, GeneralUtil.GetCustomExceptionMessage(ex)));
                }
            }
            return lCount;
        }

        public void Init_Original_Columns()
        {
            if (ShouldSkipInternalCalculatedFields(InternalCalculatedFields.OriginalStartFinish) || !Columns.Contains("_Original_Start")) return;
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted)
                {
                    lRow.SetValue("_Original_Start", lRow.Start == DateTime.MaxValue ? null : (object)lRow.Start);
                    lRow.SetValue("_Original_Finish", lRow.Finish == DateTime.MinValue ? null : (object)lRow.Finish);
                }
        }

        public void Init_HasShadowColumns()
        {
            if (ShouldSkipInternalCalculatedFields(InternalCalculatedFields.HasShadow)) return;
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted)
                    lRow.SetValue("_HasShadow", lRow.ExternalTableRowList.Count > 0);
        }

        /// <summary>Adds _WorkDays and _Duration to the base bindings (_ProgressDate).</summary>
        public override void BindInternalGeneratedFields(PDSTableRow pRow)
        {
            base.BindInternalGeneratedFields(pRow);
            if (!ShouldSkipInternalCalculatedFields(InternalCalculatedFields.WorkDays)) pRow.Bind_WorkDays();
            if (!ShouldSkipInternalCalculatedFields(InternalCalculatedFields.Duration)) pRow.Bind_Duration();
        }

        /// <summary>Recalculates the internal fields of one row after its dates were changed.</summary>
        public void DoInternalCalculations(PDSTableRow pRow)
        {
            pRow.SetExpectedProgress(gTimeNow);
            pRow.SetOnSheduleDates(gTimeNow);
            BindInternalGeneratedFields(pRow);
            pRow.ValidateData();
        }

        /// <summary>The time-now the schedule fields were last computed against.</summary>
        internal DateTime TimeNow { get { return gTimeNow; } set { gTimeNow = value; } }

        /// <summary>Validates every row (dates, parent range); see PDSTableRow.ValidateData.</summary>
        public void ValidateData()
        {
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Deleted)
                    lRow.ValidateData();
        }
        #endregion

        #region Filtering
        /// <summary>A view of the rows passing pFilter (RowFilter syntax); null when the filter is invalid.</summary>
        public DataView GetFilteredDataView(string pFilter)
        {
            return GetFilteredAndSortedDataView(pFilter, "");
        }

        public DataView GetFilteredAndSortedDataView(string pFilter, string pSort)
        {
            try
            {
                return new DataView(this, pFilter, pSort, DataViewRowState.CurrentRows);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Invalid filter for {0}: {1} : {2}", Name, pFilter, GeneralUtil.GetCustomExceptionMessage(ex)));
                return null;
            }
        }

        public void ResetAllRowsWithOutFilter() { gRowsWithOutFilter.Clear(); }

        /// <summary>Marks the row with this ID as passing the current filter.</summary>
        public void SetRowsWithOutFilter(object pID) { gRowsWithOutFilter.Add(pID); }

        public bool GetRowsWithOutFilter(object pID) { return pID != null && gRowsWithOutFilter.Contains(pID); }

        public void ResetValidData()
        {
            foreach (PDSTableRow lRow in Rows)
                lRow.ValidData = false;
        }
        #endregion

        #region Shadow and union data
        /// <summary>
        /// Adds the shadow's columns to this table and copies each shadow row's values into the
        /// row with the same key; the shadow rows are linked to their rows.
        /// </summary>
        public void AddShadowData(Workspace pWorkspace, ExternalTable pExternalTable)
        {
            foreach (DataColumn lColumn in pExternalTable.Columns)
                if (lColumn.ColumnName != pExternalTable.Column_UniqueID && !Columns.Contains(lColumn.ColumnName))
                    pExternalTable.AddedDataColumns.Add(AddDataColumn(lColumn.ColumnName, lColumn.DataType, pExternalTable.ReadOnly ? ValueAccessType.ReadOnly : ValueAccessType.ReadWrite, QSColumnDataType.Shadow, pExternalTable));
            DataColumn lKey = pExternalTable.Columns[Column_UniqueID];
            if (lKey == null) return;
            foreach (ExternalTableRow lShadowRow in pExternalTable.Rows)
            {
                if (lShadowRow[lKey] == DBNull.Value) continue;
                PDSTableRow lRow = (PDSTableRow)Rows.Find(Convert.ChangeType(lShadowRow[lKey], PrimKeyColumn.DataType));
                if (lRow == null) continue;
                DataRowState lState = lRow.RowState;
                foreach (DataColumn lColumn in pExternalTable.AddedDataColumns)
                    lRow[lColumn.ColumnName] = lShadowRow[lColumn.ColumnName];
                if (lState == DataRowState.Unchanged) lRow.AcceptChanges();
                lRow.ExternalTableRowList.Add(lShadowRow);
                lShadowRow.MainPDSTableRow = lRow;
            }
        }

        /// <summary>Appends the rows of a union source (same key and fields) to this table.</summary>
        public bool AddUnionData(ExternalTable pExternalTable)
        {
            try
            {
                Merge(pExternalTable, true, MissingSchemaAction.Ignore);
                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Union data for {0} failed: {1}", Name, GeneralUtil.GetCustomExceptionMessage(ex)));
                return false;
            }
        }

        /// <summary>
        /// Reads the source again; rows gone from it are deleted (MergeWithDeletionsException on failure).
        /// The orphan rows, which no source holds, stay; a row under one stays there while its parent is
        /// missing, as MainDataSet.BuildParentChildRelations put it.
        /// </summary>
        public void ReloadData()
        {
            if (DataSource == null) return;
            DataTable lNewTable = new DataTable();
            DataSource.Fill(lNewTable);
            foreach (PDSTableRow lRow in gOrphanRows) lNewTable.ImportRow(lRow);
            foreach (DataRow lNewRow in lNewTable.Rows)
            {
                PDSTableRow lRow = (PDSTableRow)Rows.Find(lNewRow[Column_UniqueID]);
                if (lRow == null || !lRow._IsOrphan || lRow.ParentPDSTableRow == null || lRow.ParentPDSTableRow.Table.Rows.Find(lNewRow[Column_ParentID]) != null) continue;
                if (!string.IsNullOrEmpty(Column_Description)) lNewRow[Column_Description] = string.Format(MainDataSet.ORPHAN_DESCRIPTION, lNewRow[Column_ParentID], lNewRow[Column_Description]);
                lNewRow[Column_ParentID] = lRow.ParentID;
            }
            MergeWithDeletions(lNewTable);
        }
        #endregion

        #region Saving
        /// <summary>True when a row or one of its shadow rows has a pending change.</summary>
        public bool DataHasChanged()
        {
            foreach (PDSTableRow lRow in Rows)
                if (lRow.RowState != DataRowState.Unchanged || lRow.ExternalTableRowList.DataHasChanged())
                    return true;
            return false;
        }

        /// <summary>
        /// Rebuilds SaveDataList from the changed rows: with pAllowSavePDSChange each added,
        /// modified or deleted row gets its update SQL (the statement held in the
        /// Gantt_Column_ExecuteSQL column when the table has one), and every changed writable
        /// shadow row gets its own.
        /// </summary>
        public void BuildSaveDataList(bool pAllowSavePDSChange)
        {
            SaveDataList = new SaveDataList();
            foreach (PDSTableRow lRow in Rows)
            {
                DataRowState lState = lRow.RowState;
                if (lState == DataRowState.Unchanged && !lRow.ExternalTableRowList.DataHasChanged()) continue;
                if (pAllowSavePDSChange && lState != DataRowState.Unchanged && !gOrphanRows.Contains(lRow))
                {
                    bool lGantt = lState == DataRowState.Modified && !string.IsNullOrEmpty(Gantt_Column_ExecuteSQL) && Columns.Contains(Gantt_Column_ExecuteSQL);
                    string lSql = "", lResult = "";
                    try
                    {
                        lSql = lGantt ? lRow.Get_UpdateSQL(Gantt_Column_ExecuteSQL) : lRow.GetUpdateSql(lState, Gantt_AllowUpdate);
                    }
                    catch (Exception ex)
                    {
                        lResult = GeneralUtil.GetCustomExceptionMessage(ex);
                    }
                    SaveData lSaveData = SaveDataList.Add(lSql, lResult, lGantt ? SQLType.Gantt : SQLType.UpDate, lRow, lRow, lState == DataRowState.Deleted);
                    if (lResult.Length > 0) lSaveData.InError = true;
                }
                if (lState != DataRowState.Deleted)
                    foreach (ExternalTableRow lShadowRow in lRow.ExternalTableRowList.Data)
                        if (lShadowRow.RowState != DataRowState.Unchanged && !((ExternalTable)lShadowRow.Table).ReadOnly)
                        {
                            string lSql = lShadowRow.GetUpdateSql(lShadowRow.RowState);
                            if (!string.IsNullOrEmpty(lSql))
                                SaveDataList.Add(lSql, "", SQLType.Shadow, lShadowRow, lRow, false);
                        }
            }
        }
        #endregion

        #region Export and snapshot
        /// <summary>The SQL columns (all, or those in the comma-separated pFieldList) as a new table, with the rows when pIncludeRows.</summary>
        public DataTable GetCopyWithSQLFieldsOnly(bool pIncludeRows)
        {
            return GetCopyWithSQLFieldsOnly(pIncludeRows, "", null);
        }

        private DataTable GetCopyWithSQLFieldsOnly(bool pIncludeRows, string pFieldList, string pFilter)
        {
            string lFields = "," + (pFieldList ?? "").Replace(" ", "") + ",";
            DataTable lTable = new DataTable(TableName);
            foreach (DataColumn lColumn in GetColumns(QSColumnDataType.SQL))
                if (lFields == ",," || lFields.Contains("," + lColumn.ColumnName + ","))
                    lTable.Columns.Add(lColumn.ColumnName, lColumn.DataType);
            if (pIncludeRows)
                foreach (DataRowView lRowView in new DataView(this, pFilter, "", DataViewRowState.CurrentRows))
                {
                    DataRow lNewRow = lTable.NewRow();
                    foreach (DataColumn lColumn in lTable.Columns)
                        lNewRow[lColumn.ColumnName] = lRowView[lColumn.ColumnName];
                    lTable.Rows.Add(lNewRow);
                }
            return lTable;
        }

        /// <summary>CREATE TABLE text for the SQL columns (or those in pFieldList) plus pExtraFieldList definitions.</summary>
        public string GetCreateTableCommandText(SqlDataConnectionBase pDataConnection, string pTableName, string pFieldList, string pExtraFieldList)
        {
            return DatabaseHelper.GetCreateTableCommandText(pDataConnection.DatabaseType, pTableName, GetCopyWithSQLFieldsOnly(false, pFieldList, null), pExtraFieldList ?? "");
        }

        /// <summary>
        /// Writes the rows passing pFilterExpression (SQL columns, or pCreateFieldList) as
        /// snapshot pSnapshotID into table pTableNamePrefix + name (DatabaseHelper.CreateTable adds
        /// SnapshotID and SnapshotDate). pCreateNew with pOverwrite drops and recreates the
        /// table. Returns "" or the error ("CANCELLED" when cancelled).
        /// </summary>
        public string CreateSnapShot(SqlDataConnectionBase pDataConnection, bool pOverwrite, string pTableNamePrefix, string pSnapshotID, string pFilterExpression, string pCreateFieldList, bool pCreateNew, string pExcludeFieldCheck)
        {
            OnSnapshotProgress(0, "Collecting rows of " + Name);
            try
            {
                DataTable lTable = GetCopyWithSQLFieldsOnly(true, pCreateFieldList, pFilterExpression);
                OnSnapshotProgress(0.5, string.Format("Writing {0} rows of {1}", lTable.Rows.Count, Name));
                string lTableName = pTableNamePrefix + BRAVEBEX.Proteus.Data.Util.GeneralUtil.StripIllegalChars(Name);
                string lResult = DatabaseHelper.CreateTable(pDataConnection.GetConnectionString(), lTable, pOverwrite && pCreateNew, lTableName, pSnapshotID, false, false);
                OnSnapshotProgress(1, lResult.Length == 0 ? "Done" : lResult);
                return lResult;
            }
            catch (Exception ex)
            {
                return GeneralUtil.GetCustomExceptionMessage(ex);
            }
        }

        private void OnSnapshotProgress(double pProgress, string pStatus)
        {
            if (SnapshotProgress != null)
                SnapshotProgress(this, new PDSTableProgressEventArgs { Progress = pProgress, Status = pStatus });
        }
        #endregion
    }
}
