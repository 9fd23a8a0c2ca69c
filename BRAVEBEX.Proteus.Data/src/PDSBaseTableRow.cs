using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// Base class for PDS Extension tables (PlannedValue, Cost, WorkPackage)
    /// </summary>
    public class PDSBaseTableRow : CanUpdateDataRow
    {
        #region Fields
        private string gColumn_UniqueID = "";
        private string gColumn_Start = "";
        private string gColumn_Finish = "";
        private string gColumn_Progress = "";
        private string gColumn_Description = "";

        private List<PFP> gPFPList;

        private bool? gStartReadOnly;
        private bool? gFinishReadOnly;

        private DateInconsistencies gDateInconsistencies = DateInconsistencies.OK;

        #endregion
        #region "Verified" Start and Finish Internal Fields

        /// <summary>
        /// MaxValue and MinValue act as the blank markers for Start and Finish throughout this
        /// class.
        /// </summary>
        private DateTime g_VerifiedStart = DateTime.MaxValue;
        private DateTime g_VerifiedFinish = DateTime.MaxValue;
        #endregion


        #region Construction

        /// <summary>
        /// Construct with a limited number of properties
        /// </summary>
        public PDSBaseTableRow(DataRowBuilder pBuilder, string pColumn_UniqueID, string pColumn_Start, string pColumn_Finish, string pColumn_Progress, string pColumn_Description, List<PFP> pPFPList, string pLogSource)
            : base(pBuilder, pLogSource)
        {
            gColumn_UniqueID = pColumn_UniqueID;
            gColumn_Start = pColumn_Start;
            gColumn_Finish = pColumn_Finish;
            gColumn_Progress = pColumn_Progress;
            gColumn_Description = pColumn_Description;
            gPFPList = pPFPList;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PDSBaseTableRow() : base(null, "") { }

        #endregion

        #region Property Access

        /// <summary>
        /// UniqueID Column Name
        /// </summary>
        public string Column_UniqueID { get { return gColumn_UniqueID; } }

        /// <summary>
        /// Start Column Name
        /// </summary>
        public string Column_Start { get { return gColumn_Start; } }

        /// <summary>
        /// Finish Column Name
        /// </summary>
        public string Column_Finish { get { return gColumn_Finish; } }

        /// <summary>
        /// Progress Column Name
        /// </summary>
        public string Column_Progress { get { return gColumn_Progress; } }

        /// <summary>
        /// Description Column Name
        /// </summary>
        public string Column_Description { get { return gColumn_Description; } }

        /// <summary>
        /// Timephased Fields lists - Columns containing 2 digit number suffix
        /// </summary>
        public List<PFP> PFPList { get { return gPFPList; } }


        /// <summary>
        /// We begin table row revisions with the intent of DataInconsistency modifications. DataInconsistency summarizes our understanding of table row 
        /// </summary>
        public DateInconsistencies DateInconsistencies { get { return gDateInconsistencies; } }


        /// <summary>
        /// Return a UniqueID, but only if the column name has been established
        /// </summary>
        public Object UniqueID
        {
            // DBNull is mapped to null. With no UniqueID column configured the getter returns null
            // and the setter does nothing.
            get { return (!String.IsNullOrEmpty(gColumn_UniqueID)) ? (base[gColumn_UniqueID] == DBNull.Value ? null : base[gColumn_UniqueID]) : (null); }
            set { if (!String.IsNullOrEmpty(gColumn_UniqueID)) base[gColumn_UniqueID] = value; }
        }


        /// <summary>
        /// The Start value from the Start column. Returns MaxValue if no Start column is configured or the value is blank.
        /// </summary>
        public virtual DateTime Start
        {
            get
            {
                if (!string.IsNullOrEmpty(gColumn_Start))
                {
                    // A blank or missing Start reads as DateTime.MaxValue, the opposite extreme
                    // from Finish, so blank tests compare against MaxValue.
                    return GetDateTimeValue(gColumn_Start, DateTime.MaxValue);
                }
                else
                    return DateTime.MaxValue;
            }
            set
            {
                if (!String.IsNullOrEmpty(gColumn_Start))
                {
                    // The check for an expression column is cached on first set. An expression
                    // added to the column later is not picked up.
                    if (gStartReadOnly == null)
                        gStartReadOnly = (String.IsNullOrEmpty(this.Table.Columns[gColumn_Start].Expression) ? false : true);

                    try
                    {

                        // Writing an equal value is skipped so that the row does not change state
                        // when nothing differs.
                        bool bHasSameValue = (base[gColumn_Start] is DateTime) && ((DateTime)base[gColumn_Start] == value);
                        if (gStartReadOnly == false && !bHasSameValue) // a specialized read only field or one with the same value, no need to set 
                            base[gColumn_Start] = value;

                        // The verified value is recorded even when the column is computed and the
                        // write was skipped.
                        _VerifiedStart = value;
                    }
                    catch
                    {
                        Log.AddLogMessage(LogSource, LogInfoType.Warning, String.Format("DataSet: {0} - Attempt to set Start Column ({1}) with value {2:d}, but this column has ReadOnly status", this.QSBaseTable.ToString(), gColumn_Start, value));
                    }

                }
            }
        }

        /// <summary>
        /// The Finish value from the Finish column. Returns MinValue if no Finish column is configured or the value is blank.
        /// </summary>
        public virtual DateTime Finish
        {
            get
            {
                if (!string.IsNullOrEmpty(gColumn_Finish))
                {
                    // A blank or missing Finish reads as DateTime.MinValue.
                    return GetDateTimeValue(gColumn_Finish, DateTime.MinValue);
                }
                else
                    return DateTime.MinValue;
            }
            set
            {
                if (!String.IsNullOrEmpty(gColumn_Finish))
                {
                    if (gFinishReadOnly == null)
                        gFinishReadOnly = (String.IsNullOrEmpty(this.Table.Columns[gColumn_Finish].Expression) ? false : true);

                    try
                    {
                        bool bHasSameValue = (base[gColumn_Finish] is DateTime) && ((DateTime)base[gColumn_Finish] == value);
                        if (gFinishReadOnly == false && !bHasSameValue) // a specialized read only field or one with the same value, no need to set 
                            base[gColumn_Finish] = value;

                        _VerifiedFinish = value;
                    }
                    catch
                    {
                        Log.AddLogMessage(LogSource, LogInfoType.Warning, String.Format("DataSet: {0} - Attempt to set Finish Column ({1}) with value {2:d}, but this column has ReadOnly status", this.QSBaseTable.ToString(), gColumn_Finish, value));
                    }

                }
            }
        }

        /// <summary>
        /// Gets/Sets ProgressColumn value
        /// </summary>
        public Double Progress
        {
            // A missing column, DBNull and an unconvertible value all read as 0.
            get { return (!String.IsNullOrEmpty(gColumn_Progress)) ? (base[gColumn_Progress] == DBNull.Value) ? 0 : GeneralUtil.SafeConvertToDouble(base[gColumn_Progress], 0) : 0; }
            set { if (!String.IsNullOrEmpty(gColumn_Progress)) base[gColumn_Progress] = value; }
        }

        /// <summary>
        /// Returns a description string if Column_Description has been set
        /// </summary>
        public string Description
        {
            // The direct string cast throws if the Description column holds a type other than
            // string.
            get { return (!String.IsNullOrEmpty(Column_Description)) ? (base[Column_Description] == DBNull.Value) ? "" : (string)base[Column_Description] : ""; }
        }

        /// <summary>
        /// Gets the progress date, placed between Start and Finish by the Progress percentage
        /// </summary>
        public DateTime _ProgressDate
        {
            get
            {
                if (!String.IsNullOrEmpty(gColumn_Progress))
                {
                    try
                    {
                        Double pgrs = GetDoubleValue(gColumn_Progress);
                        Int64 finDur;
                        DateTime dtFin = _VerifiedFinish;
                        DateTime dtSta = _VerifiedStart;
                        // Progress is treated as a percentage. For example, Start Jan 1, Finish
                        // Jan 11 and Progress 30 give a duration of 10 days times 0.3, which is
                        // Jan 4. If either date is blank the Start is returned unchanged.
                        if (dtFin != DateTime.MinValue && dtSta != DateTime.MaxValue)
                        {
                            finDur = ((dtFin - dtSta).Ticks);
                            // Progress above 100 places the date after Finish, and a negative
                            // value places it before Start; nothing clamps the result.
                            TimeSpan tsProgressDate = new TimeSpan((Int64)(finDur * pgrs / 100.0));
                            return _VerifiedStart + tsProgressDate;
                        }
                        else
                        {
                            return _VerifiedStart;
                        }
                    }
                    catch (Exception x)
                    {
                        Log.AddLogMessage(LogSource, LogInfoType.Trace, "Get _ProgressDate error, Use Verified Start: " + GeneralUtil.GetCustomExceptionMessage(x));
                        return _VerifiedStart;
                    }
                }
                else
                    return _VerifiedStart;
            }
        }

        /// <summary>
        /// Method used by PeriodicArray to obtain data column values based on field names established in configuration
        /// </summary>
        public Double GetPDS_ColumnValue(int pIndex)
        {
            if (gPFPList != null)
            {
                // An index beyond the list returns 0 rather than throwing.
                if (gPFPList.Count > pIndex)
                {
                    try
                    {
                        if (gPFPList[pIndex].Type == PFPType.Field && gPFPList[pIndex].HasValidFieldName)
                        {
                            if (base[gPFPList[pIndex].FieldName] == DBNull.Value) { return 0; }
                            return Convert.ToDouble(base[gPFPList[pIndex].FieldName]);
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    catch (Exception xEx)
                    {
                        Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("GetPDS_ColumnValue Failed (Column: {0}, Table: {1}).  Error: {2}", gPFPList[pIndex].FieldName, this.QSBaseTable.TableName, GeneralUtil.GetCustomExceptionMessage(xEx)));
                        // After one failure the field is marked invalid on the shared PFP, so
                        // every later row returns 0 for it without trying again.
                        gPFPList[pIndex].HasValidFieldName = false;
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region  VerifiedStart and VerifiedFinish

        /// <summary>
        /// Verified Schedule Actual Start property for greater model clarity 
        /// </summary>
        public DateTime _VerifiedStart
        {
            get
            {
                // The getter returns the live Start column; the stored g_VerifiedStart value is
                // only written to the debug output.
                Debug.WriteLine(String.Format("_VerifiedStart: Returning {0}, could have been {1}", Start, g_VerifiedStart));
                return Start;
            }
            set
            {
                g_VerifiedStart = value;
            }
        }

        /// <summary>
        /// Access to VerifiedFinish property for greater model clarity 
        /// </summary>
        public DateTime _VerifiedFinish
        {
            get
            {
                Debug.WriteLine(String.Format("_VerifiedFinish: Returning {0}, could have been {1}", Finish, g_VerifiedFinish));
                return Finish;
            }
            set
            {
                g_VerifiedFinish = value;
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Set Start and Finish to pProjectStart if they are blank.  Otherwise will set the blank Start or blank Finish value to the filled oneValid Start and Finish columns must be configured.
        /// </summary>
        public Boolean CalcStartAndFinishTimes(DateTime pProjectStart)
        {
            Boolean hasSameDates = false;

            // The blank markers are read before the writability check, so a date inconsistency is
            // classified even when the columns are read-only.
            bool bStartIsMax = this.Start == DateTime.MaxValue;
            bool bFinishIsMin = this.Finish == DateTime.MinValue;
            Boolean bSetDateFiels = false;

            if (!String.IsNullOrEmpty(gColumn_Start) && !String.IsNullOrEmpty(gColumn_Finish))
            {
                QSDataColumn colStart = (QSDataColumn)this.Table.Columns[gColumn_Start];
                QSDataColumn colFinish = (QSDataColumn)this.Table.Columns[gColumn_Finish];

                if (colStart != null && colFinish != null)
                {
                    // Dates are normalized only when both columns are writable. Otherwise only
                    // gDateInconsistencies is set.
                    bSetDateFiels = (!colStart.ReadOnly && !colFinish.ReadOnly);
                }
            }

            if (bStartIsMax && bFinishIsMin)
            {
                gDateInconsistencies = DateInconsistencies.BlankStartAndFinish;
                if (bSetDateFiels)
                    this.Start = this.Finish = pProjectStart;
            }
            else if (bStartIsMax)
            {
                gDateInconsistencies = DateInconsistencies.BlankStart;
                if (bSetDateFiels)
                    this.Start = this.Finish;
            }
            else if (bFinishIsMin)
            {
                gDateInconsistencies = DateInconsistencies.BlankFinish;
                if (bSetDateFiels)
                    this.Finish = this.Start;
            }
            else
            {
                // The Finish-before-Start test runs only when both dates are present, because the
                // MaxValue and MinValue markers would otherwise always compare as reversed.
                if (this.Finish < this.Start)
                {
                    gDateInconsistencies = DateInconsistencies.FinishBeforeStart;
                    if (bSetDateFiels)
                        this.Finish = this.Start;
                }
                else
                {
                    // When both Start and finish are OK, then "VerifiedStart" and "VerifiedFinish" are encived.  In some methods, the normalization of Start and Finish (done in the switch above) is skipped,
                    // but access to the virified values is critical. 
                    _VerifiedStart = this.Start;
                    _VerifiedFinish = this.Finish;
                }

            }

            // Always returns false.
            return hasSameDates;
        }
        #endregion
        #region Special Read-only calculated fields of the row

        /// <summary>
        /// Bind Special Fields to be used for additional calculations
        /// </summary>
        public void Bind_ProgressDate()
        {
            if (!String.IsNullOrEmpty(gColumn_Progress))
            {
                DateTime dtProgressDate = _ProgressDate;
                SetValue("_ProgressDate", dtProgressDate);
            }
        }

        #endregion

        #region Save Methods
        /// <summary>
        /// Given a DataRowState (which DOES NOT have to be the rows State), return a SQL statement prepared to make such a State change
        /// </summary>
        /// <param name="pDataRowState"></param>
        /// <param name="pIncludeStartAndFinish">If 'True', the columns defined in Column_Start and Column_Finish will be added to the update list</param>
        /// <returns></returns>
        public string GetUpdateSql(DataRowState pDataRowState, Boolean pIncludeStartAndFinish)
        {
            List<string> schemaColumns = new List<string>();
            List<string> values = new List<string>();

            // The update list is copied so that adding the key and the date columns does not
            // change the table's own list.
            List<string> updatedFields = new List<string>(((CanUpDateTable)this.Table).SqlFieldListUpdate);
            updatedFields.Add(((CanUpDateTable)this.Table).Column_UniqueID);
            if (pIncludeStartAndFinish)
            {
                if (!String.IsNullOrEmpty(gColumn_Start))
                    updatedFields.Add(gColumn_Start);
                if (!String.IsNullOrEmpty(gColumn_Finish))
                    updatedFields.Add(gColumn_Finish);
            }

            // Prepare the column/value pairs for update - skip non-configured columns.
            foreach (DataColumn col in this.Table.Columns)
            {
                if (IncludeColumnInUpdate(col))
                {
                    //Return all the elements for a full update
                    if (updatedFields.Contains(col.ColumnName))
                    {
                        if (pDataRowState == DataRowState.Added && (this.RowState == DataRowState.Added || col != ((QSBaseTable)this.Table).PrimKeyColumn))
                        {
                            schemaColumns.Add("[" + col.ColumnName + "]");
                            values.Add(SQL.SqlFormat(this[col.ColumnName], DatabaseType));
                        }
                        else if (pDataRowState == DataRowState.Modified)
                        {
                            // The primary key is left out of SET because it appears in the WHERE
                            // clause instead.
                            if (col != ((QSBaseTable)this.Table).PrimKeyColumn)
                                values.Add(String.Format("[{0}] = {1}", col.ColumnName, SQL.SqlFormat(this[col.ColumnName], DatabaseType)));
                        }
                    }
                }
            }

            // Build the statement
            string resultSQL = null;
            // An Added row asked for an insert produces a full INSERT from the collected columns.
            if (pDataRowState == DataRowState.Added && this.RowState == DataRowState.Added)
            {
                resultSQL = String.Format(@"INSERT INTO {0}({1})
" + "VALUES({2})\r\n",
                    ((CanUpDateTable)this.Table).SqlTableNameUpdate, String.Join(", ", schemaColumns.ToArray()), String.Join(", ", values.ToArray()));
            }
            else if (pDataRowState == DataRowState.Added)
            {
                // For a row that is not itself Added, the key is written explicitly and is left
                // out of schemaColumns.
                resultSQL = String.Format(@"INSERT INTO {0}([{1}],{2})
" + "VALUES({3},{4})\r\n",
                    ((CanUpDateTable)this.Table).SqlTableNameUpdate, this.QSBaseTable.Column_UniqueID, String.Join(", ", schemaColumns.ToArray()), SQL.SqlFormat(this.PrimKey, DatabaseType), String.Join(", ", values.ToArray()));
            }
            else if (pDataRowState == DataRowState.Modified)
            {
                // An UPDATE with nothing to set yields an empty string, and Save treats that as
                // nothing to do.
                if (schemaColumns.Count == 0 && values.Count == 0)
                    resultSQL = "";
                else
                {
                    resultSQL = string.Format(@"UPDATE {0}
    " + "SET {1}\r\n" +
    "    WHERE {2} = {3}\r\n    "
                    , ((CanUpDateTable)this.Table).SqlTableNameUpdate, String.Join(",\r\n\t", values.ToArray()), ((QSBaseTable)this.Table).Column_UniqueID, SQL.SqlFormat(this.PrimKey, DatabaseType));
                }
            }
            else if (pDataRowState == DataRowState.Deleted)
            {
                resultSQL = String.Format(@"DELETE FROM {0}  
WHERE {1} = {2}
", ((CanUpDateTable)this.Table).SqlTableNameUpdate, ((QSBaseTable)this.Table).Column_UniqueID, SQL.SqlFormat(this.PrimKey, DatabaseType));
            }
            return resultSQL;
        }
        /// <summary>
        /// Save the row with a SQL statement built for the given state
        /// </summary>
        /// <param name="pDataRowState">To State to publish</param>
        /// <param name="pIncludeStartAndFinish">Add User fields (start, finish) to the results set</param>
        /// <returns></returns>
        public bool Save(DataRowState pDataRowState, Boolean pIncludeStartAndFinish)
        {
            string updateSQL = GetUpdateSql(pDataRowState, pIncludeStartAndFinish);
            // An empty or null statement is reported as success without touching the database.
            if (!String.IsNullOrEmpty(updateSQL))
                return this.Save(updateSQL, true);

            return true;
        }
        #endregion
    }
}
