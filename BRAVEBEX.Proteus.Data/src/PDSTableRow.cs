using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using Garlevan.Project.Timephasing;
using GeneralUtil = BRAVEBEX.Proteus.Data.Util.GeneralUtil;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// A row of a PDSTable: typed dates, progress and calendar, its parent and children, the
    /// internal calculated fields and date validation. It is spread by the periodizer as an
    /// IPeriodizable whose values come from the table's PFP list.
    /// </summary>
    public class PDSTableRow : PDSBaseTableRow, IPeriodizable
    {
        public PDSTableRow(DataRowBuilder pBuilder, PDSTable pTable)
            : base(pBuilder, pTable.Column_UniqueID, pTable.Column_Start, pTable.Column_Finish, pTable.Column_Progress, pTable.Column_Description, pTable.PFPList, pTable.LogSource)
        {
            Children = new List<PDSTableRow>();
            ExternalTableRowList = new ExternalTableRowList();
            ErrorMsgHashTable = new Hashtable();
            DoAdjustInvalidStartAndFinish = true;
            ValidData = true;
        }

        #region Table, parent and children
        public new PDSTable Table { get { return (PDSTable)base.Table; } }
        public PDSTable GetPDSTable { get { return Table; } }
        public int Index { get { return Table.Index; } }
        public int Level { get { return Table.Level; } }
        public object ID { get { return UniqueID; } }
        public object RowID { get { return PrimKey; } }
        public PDSTableRow ParentPDSTableRow { get; set; }
        public List<PDSTableRow> Children { get; private set; }
        public ExternalTableRowList ExternalTableRowList { get; private set; }

        /// <summary>The parent key as it stands now (an orphan points at its table's orphan row).</summary>
        public object ParentID
        {
            get { return Table.ParentKeyColumn == null ? null : GetObjectValue(Table.ParentKeyColumn.ColumnName); }
        }

        /// <summary>The parent key as read from the source.</summary>
        public object ParentIDFromDB
        {
            get { return Table.ParentKeyColumn == null ? null : GetObjectValue(Table.ParentKeyColumn.ColumnName, HasVersion(DataRowVersion.Original)); }
        }

        public bool Has_ParentIDFromDB_Content()
        {
            object lValue = ParentIDFromDB;
            return lValue != null && lValue.ToString().Length > 0;
        }

        /// <summary>True while the row passes the filters of its table and of its parents.</summary>
        public bool ValidData { get; set; }

        /// <summary>Set by the grid when the edited column asks for a redraw of the Gantt chart.</summary>
        public bool RedrawGantt { get; set; }

        /// <summary>true marks an unchanged row modified; false accepts the row's changes.</summary>
        public void SetModified(bool pModified)
        {
            if (pModified) { if (RowState == DataRowState.Unchanged) SetModified(); }
            else if (RowState == DataRowState.Modified || RowState == DataRowState.Added) AcceptChanges();
        }
        /// <summary>The grid's bulk edits name the column and value they set; the row's state is what records it.</summary>
        public void SetModified(bool pModified, string pColumnName, DataColumn pDataColumn, object pValue) { SetModified(pModified); }
        #endregion

        #region Calendar, profile and periodizing
        public Calendar Calendar { get; set; }

        /// <summary>The calendar column's value as text; "-1" (the default calendar) when there is none.</summary>
        public string Calendar_ID
        {
            get
            {
                string lColumn = Table.Column_CalendarID;
                object lValue = string.IsNullOrEmpty(lColumn) || !Table.Columns.Contains(lColumn) ? null : GetObjectValue(lColumn);
                return lValue == null || lValue.ToString().Length == 0 ? "-1" : lValue.ToString();
            }
        }

        /// <summary>The ID of the calendar the row was given (SetCalendar), else Calendar_ID.</summary>
        public string CalendarID { get { return Calendar != null ? Calendar.ID : Calendar_ID; } }

        public string ProfileId { get { return Table.GetProfileId(this); } }

        /// <summary>Null: the periodizer then takes the values from the table's PFP list.</summary>
        public PeriodizableData[] Values { get { return null; } }

        public PeriodizableRow LastUsedPeriodizableRow { get; set; }

        public string GetValue(string pField)
        {
            return Table.Columns.Contains(pField) ? Convert.ToString(GetObjectValue(pField)) : "";
        }

        /// <summary>pInput with its {Field} markers replaced by this row's values.</summary>
        public string GetFormattedString(string pInput)
        {
            return GridUtil.GetFormattedString(this, pInput);
        }

        /// <summary>The SQL statement held in column pColumnName ("" when empty).</summary>
        public string Get_UpdateSQL(string pColumnName)
        {
            return GetStringValue(pColumnName);
        }

        /// <summary>pPrefix followed by the comma-separated values (in pFormat) of the columns of the given kinds.</summary>
        public string GetSQLInsertValues(QSColumnDataType pFormatType, string pFormat, string pPrefix, QSColumnDataType[] pColumnDataTypes)
        {
            List<string> lValues = new List<string>();
            foreach (DataColumn lColumn in Table.GetColumns(pColumnDataTypes))
                lValues.Add(GeneralUtil.GetFormattedValue(this[lColumn] == DBNull.Value ? null : this[lColumn], pFormat));
            return pPrefix + string.Join(",", lValues.ToArray());
        }
        #endregion

        #region Internal fields
        private void SetInternal(string pColumnName, object pValue)
        {
            if (Table.Columns.Contains(pColumnName)) SetValue(pColumnName, pValue);
        }

        private bool HasDates { get { return Start != DateTime.MaxValue && Finish != DateTime.MinValue; } }

        public DateTime _Original_Start { get { return Table.Columns.Contains("_Original_Start") ? GetDateTimeValue("_Original_Start", DateTime.MaxValue) : DateTime.MaxValue; } }
        public DateTime _Original_Finish { get { return Table.Columns.Contains("_Original_Finish") ? GetDateTimeValue("_Original_Finish", DateTime.MinValue) : DateTime.MinValue; } }
        public bool ValidOriginalDates { get { return _Original_Start != DateTime.MaxValue && _Original_Finish != DateTime.MinValue; } }

        public DateTime _EarlyStart { get; set; }
        public DateTime _EarlyFinish { get; set; }
        public DateTime _LateStart { get; set; }
        public DateTime _LateFinish { get; set; }

        public bool _IsOrphan
        {
            get { return Table.Columns.Contains("_IsOrphan") && GetBooleanValue("_IsOrphan"); }
            set { SetInternal("_IsOrphan", value); }
        }

        /// <summary>Working days from Start to Finish, both included, in the row's calendar.</summary>
        public int _WorkDays { get { return Table.Columns.Contains("_WorkDays") ? Math.Max(0, GetIntValue("_WorkDays")) : 0; } }

        public void Bind_WorkDays()
        {
            if (HasDates && Finish >= Start)
                SetInternal("_WorkDays", Calendar != null ? Calendar.GetWorkdayHours(Start, Finish) : (Finish.Date - Start.Date).Days + 1);
        }

        public void Bind_Duration()
        {
            if (HasDates) SetInternal("_Duration", (Finish - Start).TotalDays);
        }

        /// <summary>_IsInWorkSchedule: the row's span overlaps the work schedule window.</summary>
        public void SetIsInWorkScheduleField(DateTime pWorkScheduleStart, DateTime pWorkScheduleFinish)
        {
            if (HasDates) SetInternal("_IsInWorkSchedule", Start <= pWorkScheduleFinish && Finish >= pWorkScheduleStart);
        }

        /// <summary>_ExpectedProgress: the percentage of the span elapsed at pDateTimeNow (0 to 100).</summary>
        public void SetExpectedProgress(DateTime pDateTimeNow)
        {
            if (!HasDates || Table.ShouldSkipInternalCalculatedFields(InternalCalculatedFields.ExpectedProgress)) return;
            double lSpan = (Finish - Start).TotalDays;
            double lDone = (pDateTimeNow - Start).TotalDays;
            SetInternal("_ExpectedProgress", lDone <= 0 ? 0.0 : lDone >= lSpan ? 100.0 : 100.0 * lDone / lSpan);
        }

        public void SetOnSheduleDates()
        {
            SetOnSheduleDates(Table.TimeNow);
        }

        /// <summary>
        /// _OnSchedule_Offset is the number of days the progress date lags pDateTimeNow (negative
        /// when ahead); _OnSchedule_Start/_Finish are Start and Finish moved by it.
        /// </summary>
        public void SetOnSheduleDates(DateTime pDateTimeNow)
        {
            Table.TimeNow = pDateTimeNow;
            if (!HasDates || string.IsNullOrEmpty(Column_Progress) || Table.ShouldSkipInternalCalculatedFields(InternalCalculatedFields.OnScheduleDates)) return;
            int lOffset = (pDateTimeNow.Date - _ProgressDate.Date).Days;
            SetInternal("_OnSchedule_Offset", lOffset);
            SetInternal("_OnSchedule_Start", Start.AddDays(lOffset));
            SetInternal("_OnSchedule_Finish", Finish.AddDays(lOffset));
        }
        #endregion

        #region Validation
        /// <summary>Column name → message of the last ValidateData.</summary>
        public Hashtable ErrorMsgHashTable { get; private set; }

        /// <summary>When false (while Start and Finish are written together) AdjustInvalidStartAndFinish does nothing.</summary>
        public bool DoAdjustInvalidStartAndFinish { get; set; }

        /// <summary>A Finish before Start is mended: the date not just changed follows the other one.</summary>
        public void AdjustInvalidStartAndFinish(bool pStartChanged)
        {
            if (!DoAdjustInvalidStartAndFinish || !HasDates || Finish >= Start) return;
            if (pStartChanged) Finish = Start; else Start = Finish;
        }

        public bool ValidateData()
        {
            return ValidateData(Calendar);
        }

        /// <summary>
        /// Checks the dates: present, Finish not before Start, and inside the bounds the table's
        /// LimitationType sets (the earliest-start/latest-finish columns, else the parent row's
        /// dates). Messages go to ErrorMsgHashTable and the column errors; with a calendar the
        /// working days are counted again. Returns true when nothing was found.
        /// </summary>
        public bool ValidateData(Calendar pCalendar)
        {
            if (RowState == DataRowState.Deleted || RowState == DataRowState.Detached) return true;
            foreach (DictionaryEntry lEntry in ErrorMsgHashTable)
                if (Table.Columns.Contains((string)lEntry.Key)) SetColumnError((string)lEntry.Key, "");
            ErrorMsgHashTable.Clear();
            if (string.IsNullOrEmpty(Column_Start) || string.IsNullOrEmpty(Column_Finish)) return true;

            DateTime lStart = Start, lFinish = Finish;
            if (lStart == DateTime.MaxValue) AddError(Column_Start, "Start date is missing");
            if (lFinish == DateTime.MinValue) AddError(Column_Finish, "Finish date is missing");
            else if (lStart != DateTime.MaxValue && lFinish < lStart) AddError(Column_Finish, string.Format("Finish {0:d} is before Start {1:d}", lFinish, lStart));

            PDSTable lTable = Table;
            if (lTable.LimitationType != UpdateLimitiationType.NoBounds && lTable.LimitationAction != UpdateLimitationActionType.Nosign && ErrorMsgHashTable.Count == 0)
            {
                string lSign = lTable.LimitationAction == UpdateLimitationActionType.Warningsign ? "Warning: " : "";
                DateTime lLow = !string.IsNullOrEmpty(lTable.Gantt_Column_EarliestStart) ? GetDateTimeValue(lTable.Gantt_Column_EarliestStart, DateTime.MinValue)
                    : ParentPDSTableRow != null && ParentPDSTableRow.Start != DateTime.MaxValue ? ParentPDSTableRow.Start : DateTime.MinValue;
                DateTime lHigh = !string.IsNullOrEmpty(lTable.Gantt_Column_LatestFinish) ? GetDateTimeValue(lTable.Gantt_Column_LatestFinish, DateTime.MaxValue)
                    : ParentPDSTableRow != null && ParentPDSTableRow.Finish != DateTime.MinValue ? ParentPDSTableRow.Finish : DateTime.MaxValue;
                if (lTable.LimitationType != UpdateLimitiationType.LimitToFinishBounds && lStart < lLow)
                    AddError(Column_Start, string.Format("{0}Start {1:d} is before the earliest start {2:d}", lSign, lStart, lLow));
                if (lTable.LimitationType != UpdateLimitiationType.LimitToStartBounds && lFinish > lHigh)
                    AddError(Column_Finish, string.Format("{0}Finish {1:d} is after the latest finish {2:d}", lSign, lFinish, lHigh));
            }
            if (pCalendar != null && ErrorMsgHashTable.Count == 0) SetInternal("_WorkDays", pCalendar.GetWorkdayHours(lStart, lFinish));
            return ErrorMsgHashTable.Count == 0;
        }

        private void AddError(string pColumnName, string pMessage)
        {
            ErrorMsgHashTable[pColumnName] = pMessage;
            SetColumnError(pColumnName, pMessage);
        }
        #endregion
    }
}
