/*
 * Describes one externally sourced, updatable table identified by a data type and two indexes. It
 * carries the SQL, filter and shadow settings it was configured with and produces ExternalTableRow
 * rows. The constructor hands the SQL names, field lists and key column to CanUpDateTable and
 * keeps the rest in fields exposed through read-only getters. Row creation goes through
 * NewRowFromBuilder and GetRowType, so each row the table builds is an ExternalTableRow that
 * receives the table's read-only flag and log source. ReloadData refreshes the contents from
 * DataSource through a separate DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ExternalTable : CanUpDateTable
    {
        /// <summary>
        /// AddedDataColumns is the only settable list here, and its setter swaps the whole list
        /// reference instead of filling the existing list.
        /// </summary>
        private List<DataColumn> gAddedDataColumns = new List<DataColumn>();
        private DataType gDataType = DataType.Unknown;
        private string gExecuteSQL = "";
        private bool gShadow_KeepInSync = false;
        private bool gReadOnly = false;
        private ShadowType gShadowType = ShadowType.Advanced;
        private List<string> gShadow_LastFieldList = new List<string>();
        /// <summary>
        /// Stays -1 until the constructor assigns pIndex2, and it forms the third number in
        /// GetTableName.
        /// </summary>
        private int gIndex2 = -1;
        private string gSelectWhere = "";

        /// <summary>
        /// Prefix that gets put before all field names
        /// </summary>
        public string FieldNamePrefix { get; private set; }

        public List<DataColumn> AddedDataColumns
        {
            get { return gAddedDataColumns; }
            set { gAddedDataColumns = value; }
        }

        public DataType DataType
        {
            get { return gDataType; }
        }

        public string ExecuteSQL
        {
            get { return gExecuteSQL; }
        }

        public bool Shadow_KeepInSync
        {
            get { return gShadow_KeepInSync; }
        }

        public bool ReadOnly
        {
            get { return gReadOnly; }
        }

        public ShadowType ShadowType
        {
            get { return gShadowType; }
        }

        public List<string> Shadow_LastFieldList
        {
            get { return gShadow_LastFieldList; }
        }

        public int Index2
        {
            get { return gIndex2; }
        }

        public string SelectWhere
        {
            get { return gSelectWhere; }
        }

        /// <summary>
        /// The base constructor receives pIndex and the SQL-related arguments. Index2, SelectWhere,
        /// ExecuteSQL and the shadow and read-only settings are kept only in this class, and the
        /// list arguments are stored as given.
        /// </summary>
        public ExternalTable(int pIndex, int pIndex2, DataSourceBase pDataSource, string pSelectWhere, string pExecuteSQL, string pSqlTableName, string pSqlTableNameUpdate,
            List<String> pSqlFieldList, List<String> pSqlFieldListUpdate, string pColumn_UniqueID, DataType pDataType, bool pShadow_KeepInSync, bool pReadOnly, ShadowType pShadowType,
            List<string> pShadow_LastFieldList, string pFieldNamePrefix, string pLogSource) : base(pIndex, pDataSource, pSqlTableName, pColumn_UniqueID, "", pSqlTableNameUpdate,
                pSqlFieldList, pSqlFieldListUpdate, false, typeof(string), pLogSource)
        {
            gIndex2 = pIndex2;
            gSelectWhere = pSelectWhere;
            gExecuteSQL = pExecuteSQL;
            gDataType = pDataType;
            gShadow_KeepInSync = pShadow_KeepInSync;
            gReadOnly = pReadOnly;
            gShadow_LastFieldList = pShadow_LastFieldList;
            gShadowType = pShadowType;
            this.FieldNamePrefix = pFieldNamePrefix;
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            // Each row copies gReadOnly when it is created, so the flag a row holds is fixed at
            // build time.
            return new ExternalTableRow(pBuilder, gReadOnly, LogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(ExternalTableRow);
        }

        public override string GetTableName()
        {
            // Both indexes are padded to three digits: Index 3 and Index2 12 give
            // "ExternalTable_<DataType>_003_012", and the default Index2 of -1 formats as "-001".
            return String.Format("ExternalTable_{0}_{1:000}_{2:000}", DataType, Index, Index2);
        }

        public void ReloadData()
        {
            if (DataSource != null)
            {
                var lNewTable = new DataTable();
                // Fills a fresh table instead of this one, then gives it a primary key on the
                // column with the same name as this table's key column, so MergeWithDeletions
                // receives a keyed table. Nothing happens when DataSource is null.
                DataSource.Fill(lNewTable);
                lNewTable.PrimaryKey = new DataColumn[] { lNewTable.Columns[this.PrimKeyColumn.ColumnName] };
                MergeWithDeletions(lNewTable);
            }
        }
    }
}
