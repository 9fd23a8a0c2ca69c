using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// Base table class for a PDS extension table like PlannedValue, Cost, or WorkPackage
    /// </summary>
    public class PDSBaseTable : CanUpDateTable
    {
        #region Fields

        /// <summary>
        /// Shared with every row this table creates, so the DataSetIndex and Index stamped in the
        /// constructor are seen by the rows as well.
        /// </summary>
        private List<PFP> gPFPList;

        #endregion

        #region Properties

        /// <summary>
        /// The Name of the underlying Start Date column
        /// </summary>
        public string Column_Start { get { return gColumn_Start; } }

        /// <summary>
        /// The Name of the underlying Finish Date column
        /// </summary>
        public string Column_Finish { get { return gColumn_Finish; } }

        /// <summary>
        /// The Name of the underlying Progress column
        /// </summary>
        public string Column_Progress { get { return gColumn_Progress; } }

        /// <summary>
        /// The Name of the underlying Description column
        /// </summary>
        public string Column_Description { get { return gColumn_Description; } }

        /// <summary>
        /// Periodic Fields, which are Index-based Data Columns with suffixes like PV02
        /// </summary>
        public List<PFP> PFPList { get { return gPFPList; } }

        /// <summary>
        /// Return true if this table publishes ssufficient information to attempt periodic data access
        /// </summary>
        public bool CanUsePeriodicData
        {
            get
            {
                // Periodic access needs a row key plus both date columns; a table lacking any of
                // the three reports false.
                if (!String.IsNullOrEmpty(Column_UniqueID))
                {
                    return (!String.IsNullOrEmpty(gColumn_Start) && !String.IsNullOrEmpty(gColumn_Finish));

                }
                return false;
            }
        }

        #endregion

        #region DataCheck Adjustable Column Names
        private string gColumn_Start = "";
        private string gColumn_Finish = "";
        private string gColumn_Progress = "";
        private string gColumn_Description = "";
        #endregion

        #region Signaling to Skip Deferred Calculations

        /// <summary>
        /// Signal Flag that indicates that this Table's BindInternalGeneratedFields has been completed. Status is preset as 'False'. this is used 
        /// to see if this needs to happen in situations where it's not known if this table has been subject to a start-up calculation.
        /// </summary>
        protected bool gBindInternalGeneratedFieldsDone = false;

        #endregion

        #region Construction

        /// <summary>
        /// Instantiation for XML serialization (not for runtime use)
        /// </summary>
        public PDSBaseTable()
        {
        }

        /// <summary>
        /// Constructor with table name
        /// </summary>
        /// <param name="tableName"></param>
        public PDSBaseTable(String tableName) : base(tableName)
        {
        }

        /// <summary>
        /// Constructor with serialization info and contextinformation
        /// </summary>
        protected PDSBaseTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Constructor with an explicit table name and namespace
        /// </summary>
        public PDSBaseTable(String tableName, String tableNamespace)
            : base(tableName, tableNamespace)
        {
        }

        /// <summary>
        /// Constructor with primitive table information
        /// </summary>
        public PDSBaseTable(int pIndex, Configuration.DataSourceBase pDataSource, string pSqlTableName, string pColumn_UniqueID, string pParentKeyFields, string pColumn_Start, string pColumn_Finish, string pColumn_Progress, string pColumn_Description, List<PFP> pPFPList, string pSqlTableNameUpdate, List<string> pSqlFieldList, List<string> pSqlFieldListUpdate, bool pCreateColumn_UniqueID, Type pUniqueIDType, Type pProgressType, string pLogSource) : base(pIndex, pDataSource, pSqlTableName, pColumn_UniqueID, pParentKeyFields, pSqlTableNameUpdate, pSqlFieldList, pSqlFieldListUpdate, pCreateColumn_UniqueID, pUniqueIDType, pLogSource)
        {
            gColumn_Start = pColumn_Start;
            gColumn_Finish = pColumn_Finish;
            gColumn_Progress = pColumn_Progress;
            gColumn_Description = pColumn_Description;

            gPFPList = pPFPList;

            // Each PFP gets its position in this list as Index, which GetPDS_ColumnValue later
            // uses to find it again. Reordering the list after construction breaks that lookup.
            int pi = 0;
            // A null pPFPList throws here, so callers must pass at least an empty list.
            foreach (var xItem in gPFPList)
            {
                xItem.DataSetIndex = pIndex;
                xItem.Index = pi++;
            }

            if (!String.IsNullOrEmpty(gColumn_Start)) AddDataColumn(gColumn_Start, typeof(DateTime), ValueAccessType.ReadWrite, QSColumnDataType.SQL, true);
            // When Start and Finish name the same column it is added only once, so both properties
            // then read and write one value.
            if (!String.IsNullOrEmpty(gColumn_Finish) && gColumn_Start != gColumn_Finish) AddDataColumn(gColumn_Finish, typeof(DateTime), ValueAccessType.ReadWrite, QSColumnDataType.SQL, true);
            if (!String.IsNullOrEmpty(gColumn_Progress))
            {
                // Progress is added read-only. The Progress setter on the row writes to it
                // directly and so depends on how the column enforces that flag.
                AddDataColumn(gColumn_Progress, pProgressType, ValueAccessType.ReadOnly, QSColumnDataType.SQL, true);

                // Internal column that holds the value computed by Bind_ProgressDate. It exists
                // only when a Progress column is configured, which matches the guard in
                // Bind_ProgressDate.
                AddDataColumn("_ProgressDate", typeof(DateTime), ValueAccessType.ReadWrite, QSColumnDataType.Internal, true);
            }

        }

        #endregion

        #region New Row management

        /// <summary>
        /// Create a Row from the DataRowBuilder (DataTable overridden)
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            // Rows receive the column names and the PFP list by reference at creation, so rows
            // built before a later change keep the old names.
            return new PDSBaseTableRow(pBuilder, this.Column_UniqueID, this.gColumn_Start, this.gColumn_Finish, this.gColumn_Progress, this.gColumn_Description, this.gPFPList, this.LogSource);
        }

        /// <summary>
        /// Provide row type for new row constructs (DataTable overridden).
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(PDSBaseTableRow);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Return flag to Skip Internal calc field bindings
        /// </summary>
        public bool ShouldSkipInternalCalculatedFields(InternalCalculatedFields pFields)
        {
            // Skip flags live only on a MainDataSet. For a table in any other DataSet, or in none,
            // nothing is ever skipped.
            if (this.DataSet is MainDataSet)
            {
                MainDataSet xDataSet = (MainDataSet)this.DataSet;

                if (xDataSet.SkipInternalCalculatedFields.HasFlag(pFields))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Bind Generated Fields for Earned Value.
        /// </summary>
        public virtual void BindInternalGeneratedFields()
        {
            // The All flag skips the whole pass and also leaves gBindInternalGeneratedFieldsDone
            // false.
            if (ShouldSkipInternalCalculatedFields(Data.InternalCalculatedFields.All))
                return;

            Log.AddTraceMessage(LogInfoType.Trace, "BindInternalGeneratedFields Start, Rows: " + this.Rows.Count);
            try
            {
                Stopwatch swTime = new Stopwatch();
                swTime.Start();

                // The cast assumes every row is a PDSTableRow; a row of another type throws and
                // stops the loop through the catch below.
                foreach (PDSTableRow xRow in Rows)
                {
                    xRow.BeginEdit();

                    if (!ShouldSkipInternalCalculatedFields(InternalCalculatedFields.OnScheduleDates))
                        xRow.SetOnSheduleDates();

                    // Schedule dates are set before the per-row bindings run, because the progress
                    // date is computed from Start and Finish.
                    BindInternalGeneratedFields(xRow);

                    xRow.EndEdit();
                    // AcceptChanges marks the derived values as unchanged, so they do not show up
                    // as pending edits when the rows are saved.
                    xRow.AcceptChanges();
                }

                swTime.Stop();
                Debug.WriteLine(String.Format(" BindInternalGeneratedFields {0} = {1} millisecs ", TableName, swTime.ElapsedMilliseconds));
            }
            catch (Exception xEx)
            {
                // A failure ends the loop part-way and is only logged. Rows after the failing one
                // keep their old derived values.
                Log.AddLogMessage(LogSource, LogInfoType.Error, String.Format("Error in PDSBaseTable.BindInternalGeneratedFields(). Message: {0}", GeneralUtil.GetCustomExceptionMessage(xEx)));
            }

            // The flag is set even after an exception, so it records that the pass was attempted,
            // not that every row succeeded.
            gBindInternalGeneratedFieldsDone = true;

            Log.AddTraceMessage(LogInfoType.Trace, "BindInternalGeneratedFields End");
        }

        /// <summary>
        /// Bind Generated Fields for Earned Value.
        /// </summary>
        public virtual void BindInternalGeneratedFields(PDSTableRow pRow)
        {
            if (!ShouldSkipInternalCalculatedFields(InternalCalculatedFields.ProgressDate))
                pRow.Bind_ProgressDate();
        }

        #endregion
    }
}
