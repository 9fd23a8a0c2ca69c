/*
 * Extends BaseTable into a DataTable tied to a DataSourceBase, with an index, a log source and
 * QSDataRow rows. Constructors that take a unique ID column name can add that column, and they
 * always make it the table's single primary key column. Columns are added through the
 * AddDataColumn overloads, which log a warning instead of throwing when a name is already taken.
 * Lookups match columns by caption, by exact name or by name prefix. Fill hands loading to the
 * data source, then marks the table loaded and, for SQL sources, keeps the SQL that was run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Windows.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class QSBaseTable : BaseTable
    {
        /// <summary>
        /// Set to true by Fill once loading has been attempted; the public setter lets callers
        /// reset it.
        /// </summary>
        bool bTableLoaded = false;

        public bool TableLoaded
        {
            get { return bTableLoaded; }
            set { bTableLoaded = value; }
        }

        /// <summary>
        /// Stays -1 unless one of the index-taking constructors sets it; Index exposes it
        /// read-only.
        /// </summary>
        int gIndex = -1;

        public int Index
        {
            get { return gIndex; }
        }

        DataSourceBase gDataSource = null;

        public DataSourceBase DataSource
        {
            get { return gDataSource; }
            set { gDataSource = value; }
        }

        public string LastExecutedSQL { get; set; }

        public string LogSource { get; set; }

        /// <summary>
        /// Stays empty unless a constructor is given a unique ID column name.
        /// </summary>
        string gColumn_UniqueID = "";

        public string Column_UniqueID
        {
            get { return gColumn_UniqueID; }
        }

        /// <summary>
        /// Looks the column up by name on every call, so it follows later changes to the column set
        /// and gives null when no column has that name.
        /// </summary>
        public DataColumn PrimKeyColumn
        {
            get { return Columns[gColumn_UniqueID]; }
        }

        public string ParentKeyFields { get; set; }

        /// <summary>
        /// Only SQL-backed connections report a database type; a missing data source or any other
        /// connection kind gives DatabaseType.Undefined.
        /// </summary>
        public DatabaseType DatabaseType
        {
            get
            {
                if (DataSource != null && DataSource.DataConnection is SqlDataConnectionBase)
                    return ((SqlDataConnectionBase)DataSource.DataConnection).DatabaseType;
                else
                    return DatabaseType.Undefined;

            }
        }

        bool gPrimKeyColumnIsRowNumber = false;

        public bool PrimKeyColumnIsRowNumber
        {
            get { return gPrimKeyColumnIsRowNumber; }
            private set { gPrimKeyColumnIsRowNumber = value; }
        }

        public QSBaseTable()
            : base()
        {
        }

        public QSBaseTable(string tableName)
            : base(tableName)
        {
        }

        protected QSBaseTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public QSBaseTable(string tableName, string tableNamespace)
            : base(tableName, tableNamespace)
        {
        }

        /// <summary>
        /// The ID column is created only when a name is given and pCreateColumn_UniqueID is true.
        /// The primary key is set in either case, so with false it uses whatever column of that
        /// name the table already holds.
        /// </summary>
        public QSBaseTable(int pIndex, DataSourceBase pDataSource, string pColumn_UniqueID, string pParentKeyFields, bool pCreateColumn_UniqueID, Type pUniqueIDType, string pLogSource)
            : base()
        {
            ParentKeyFields = pParentKeyFields;
            gColumn_UniqueID = pColumn_UniqueID;
            if (!string.IsNullOrEmpty(gColumn_UniqueID) & pCreateColumn_UniqueID)
            {
                // Passing true makes AddDataColumn attach the column; the name _RowNumber would
                // also make it auto-incrementing.
                AddDataColumn(gColumn_UniqueID, pUniqueIDType, ValueAccessType.ReadOnly, QSColumnDataType.SQL, true);
            }

            this.PrimaryKey = new DataColumn[] { Columns[Column_UniqueID] };

            gIndex = pIndex;
            gDataSource = pDataSource;
            LogSource = pLogSource;
        }

        /// <summary>
        /// Here the index and data source are stored before the ID column is added, so a
        /// duplicate-column warning can name the table through GetTableName.
        /// </summary>
        public QSBaseTable(int pIndex, DataSourceBase pDataSource, string pColumn_UniqueID, bool pCreateColumn_UniqueID, Type pUniqueIDType, string pLogSource)
            : base()
        {
            gIndex = pIndex;
            gDataSource = pDataSource;
            gColumn_UniqueID = pColumn_UniqueID;
            if (!string.IsNullOrEmpty(gColumn_UniqueID) & pCreateColumn_UniqueID)
            {
                AddDataColumn(gColumn_UniqueID, pUniqueIDType, ValueAccessType.ReadOnly, QSColumnDataType.SQL, true);
            }

            this.PrimaryKey = new DataColumn[] { Columns[Column_UniqueID] };
            LogSource = pLogSource;
        }

        /// <summary>
        /// Constructors without a unique ID column leave Column_UniqueID empty and set no primary
        /// key.
        /// </summary>
        public QSBaseTable(int pIndex, DataSourceBase pDataSource, string pLogSource)
            : base()
        {
            gIndex = pIndex;
            gDataSource = pDataSource;
            LogSource = pLogSource;
        }

        public QSBaseTable(int pIndex, DataSourceBase pDataSource)
            : base()
        {
            gIndex = pIndex;
            gDataSource = pDataSource;
        }

        /// <summary>
        /// Only a SqlDataSource supplies SQL; other sources give null. Derived tables may override
        /// this.
        /// </summary>
        public virtual string GetSelectSql()
        {
            if (DataSource is SqlDataSource)
                return ((SqlDataSource)DataSource).GetSelectSql();
            else
                return null;
        }

        /// <summary>
        /// The column object is always built, but it is attached only when pCreateColumn is true
        /// and no column of that name exists. Otherwise the returned object is not part of the
        /// table. Any exception is logged and yields null.
        /// </summary>
        public QSDataColumn AddDataColumn(string pColumnName, System.Type pDataType, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType, bool pCreateColumn)
        {
            try
            {
                QSDataColumn vCol = new QSDataColumn(pColumnName, pDataType, pValueAccessType, pColumnDataType);

                if (pCreateColumn)
                {
                    if (this.Columns.Contains(pColumnName))
                        Log.AddLogMessage(LogSource, LogInfoType.Warning, string.Format("The column '{0}' (for table: '{1}') was attempted added (in QSBaseTable.AddDataColumn).  This column already exists.", pColumnName, GetTableName()));
                    else
                        this.Columns.Add(vCol);

                    // _RowNumber becomes a counter with seed 1 and step 1, so new rows get 1, 2,
                    // 3. This also runs when the name was already present, and then it affects the
                    // existing column.
                    if (pColumnName == "_RowNumber")
                    {
                        this.Columns["_RowNumber"].AutoIncrement = true;
                        this.Columns["_RowNumber"].AutoIncrementSeed = 1;
                        this.Columns["_RowNumber"].AutoIncrementStep = 1;
                    }
                }

                return vCol;

            }
            catch (Exception vException)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Error in QSBaseTable.AddDataColumn.  Message was: {0}.", GeneralUtil.GetCustomExceptionMessage(vException)));
                return null;
            }
        }

        /// <summary>
        /// Handles duplicate names like the overload above, but without a try/catch, so exceptions
        /// from the column constructor or Columns.Add reach the caller.
        /// </summary>
        public QSDataColumn AddDataColumn(string pColumnName, System.Type pDataType, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType, ExternalTable pExternalTable)
        {
            QSDataColumn vCol = new QSDataColumn(pColumnName, pDataType, pValueAccessType, pColumnDataType, pExternalTable);

            if (this.Columns.Contains(pColumnName))
                Log.AddLogMessage(LogSource, LogInfoType.Warning, string.Format("The column '{0}' was attempted added (in QSBaseTable.AddDataColumn).  This column already exists.", pColumnName));
            else
                this.Columns.Add(vCol);

            return vCol;
        }

        /// <summary>
        /// Finds an existing column by caption, not by name, and then either reuses it, replaces
        /// it, or adds the new column.
        /// </summary>
        public QSDataColumn AddDataColumn(string pColumnName, System.Type pDataType, string pExpr, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType, Object pTag, bool pCreateColumn)
        {
            try
            {
                QSDataColumn vCol = new QSDataColumn(pColumnName, pDataType, pExpr, pValueAccessType, pColumnDataType);
                DataColumn vDataColumn = FindColumnByCaption(pColumnName);

                if (vDataColumn != null)
                {
                    // For an existing QSDataColumn with pCreateColumn false, an empty expression
                    // only sets HasNotSetExpression, while a non-empty one removes the column from
                    // the table. In both cases the existing object takes the new expression and is
                    // returned in place of the new column.
                    if (vDataColumn is QSDataColumn)
                    {
                        if (!pCreateColumn)
                        {
                            if (string.IsNullOrEmpty(pExpr))
                            {
                                ((QSDataColumn)vDataColumn).HasNotSetExpression = true;
                            }
                            else
                                this.Columns.Remove(vDataColumn);
                        }

                        vDataColumn.Expression = pExpr;
                        vCol = (QSDataColumn)vDataColumn;
                    }
                    else
                    {
                        // A plain DataColumn found by caption is swapped for the new QSDataColumn
                        // only when pCreateColumn is true; otherwise the unattached new column is
                        // returned.
                        if (pCreateColumn)
                        {
                            this.Columns.Remove(vDataColumn);
                            this.Columns.Add(vCol);
                        }
                    }
                }
                else
                {
                    if (pCreateColumn)
                        this.Columns.Add(vCol);
                }

                return vCol;

            }
            catch (Exception vException)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, string.Format("Add Column Failed ({0}): Column;DataType;Expression: {1};{2};{3}.  Error Message: {4}", pTag.ToString(), pColumnName, pDataType, pExpr, GeneralUtil.GetCustomExceptionMessage(vException)));
                return null;
            }
        }

        /// <summary>
        /// Adds an Internal column through the caption-matching overload with pCreateColumn true
        /// and marks it as a parent column. A null result from a failed add is returned unchanged.
        /// </summary>
        public QSDataColumn AddParentDataColumn(string pColumnName, System.Type pDataType, string pExpr, ValueAccessType pValueAccessType, Object pTag)
        {
            System.Diagnostics.Debug.WriteLine(string.Format("AddParentDataColumn : {0}, {1}, {2}", this.TableName, pColumnName, pExpr));

            QSDataColumn vCol = AddDataColumn(pColumnName, pDataType, pExpr, pValueAccessType, QSColumnDataType.Internal, pTag, true);
            if (vCol != null)
                vCol.ParentCol = true;
            return vCol;
        }

        /// <summary>
        /// True only when both tables have the same non-zero column count and the names match
        /// position by position. For example, [Id, Name] against [Name, Id] fails at position 0,
        /// and two tables with no columns give false.
        /// </summary>
        public Boolean ColumnsEqual(DataTable vDataTable)
        {
            Boolean vEqual = false;

            if (this.Columns.Count == vDataTable.Columns.Count && this.Columns.Count > 0)
            {
                int i = 0;
                // The i++ inside the indexer moves i on after each comparison, so the loop
                // continues from position 1.
                vEqual = (this.Columns[i].ColumnName.CompareTo(vDataTable.Columns[i++].ColumnName) == 0);

                while (vEqual && i < this.Columns.Count)
                    vEqual = (this.Columns[i].ColumnName.CompareTo(vDataTable.Columns[i++].ColumnName) == 0);
            }

            return vEqual;
        }

        /// <summary>
        /// True when every column name of the other table exists here. Extra columns here are
        /// allowed, and an other table with no columns gives true.
        /// </summary>
        public Boolean ContainsAllColumns(DataTable vDataTable)
        {
            Boolean vContains = true;

            int i = 0;
            while (vContains && i < vDataTable.Columns.Count)
                vContains = this.Columns.Contains(vDataTable.Columns[i++].ColumnName);

            return vContains;
        }

        /// <summary>
        /// Returns the first column whose caption equals the text, or null; a column whose caption
        /// was never set reports its column name as its caption.
        /// </summary>
        public DataColumn FindColumnByCaption(string pColumnName)
        {
            DataColumn vFoundColumn = null;

            foreach (DataColumn vCol in this.Columns)
            {
                if (vCol.Caption.CompareTo(pColumnName) == 0)
                {
                    vFoundColumn = vCol;
                    break;
                }
            }

            return vFoundColumn;
        }

        /// <summary>
        /// Linear search for the first column whose name equals the text; gives null when there is
        /// none.
        /// </summary>
        public DataColumn FindColumnByFieldName(string pFieldName)
        {
            DataColumn vFoundColumn = null;

            foreach (DataColumn vCol in this.Columns)
            {
                if (vCol.ColumnName.CompareTo(pFieldName) == 0)
                {
                    vFoundColumn = vCol;
                    break;
                }
            }

            return vFoundColumn;
        }

        /// <summary>
        /// Collects every column whose name begins with the text, in table order; an empty text
        /// matches all columns.
        /// </summary>
        public List<DataColumn> FindColumnsStartsByFieldName(string pFieldName)
        {
            List<DataColumn> vResult = new List<DataColumn>();

            foreach (DataColumn vCol in this.Columns)
            {
                if (vCol.ColumnName.StartsWith(pFieldName))
                {
                    vResult.Add(vCol);
                }
            }

            return vResult;
        }

        /// <summary>
        /// Every row this table creates is a QSDataRow carrying the table's LogSource at the moment
        /// the row is built.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new QSDataRow(pBuilder, LogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(QSDataRow);
        }

        /// <summary>
        /// The data source's EntityID serves as the table name; without a data source the result is
        /// null.
        /// </summary>
        public virtual string GetTableName()
        {
            if (DataSource != null)
                return DataSource.EntityID;
            else
                return null;
        }

        internal void Fill()
        {
            try
            {
                DataSource.Fill(this);
            }
            finally
            {
                // This runs in finally, so TableLoaded becomes true and LastExecutedSQL is
                // recorded even when DataSource.Fill throws. The exception still propagates.
                TableLoaded = true;
                if (DataSource is SqlDataSource)
                    LastExecutedSQL = ((SqlDataSource)DataSource).Sql;
            }
        }

        /// <summary>
        /// Any row whose state is added, modified or deleted counts as a change.
        /// </summary>
        public Boolean HasChanges()
        {
            foreach (DataRow vRow in this.Rows)
                if (vRow.RowState != DataRowState.Unchanged)
                    return true;

            return false;
        }
    }
}
