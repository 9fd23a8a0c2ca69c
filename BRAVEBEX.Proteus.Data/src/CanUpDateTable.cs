/*
 * Holds a DataTable whose rows can write themselves back to a database, keeping a read table name
 * and field list next to a separate update table name and update field list. The row factory
 * overrides make every row a CanUpdateDataRow, and those rows read SqlTableNameUpdate and
 * SqlFieldListUpdate back from this table when they build SQL. MergeWithDeletions refreshes the
 * table from freshly loaded data. Tables with an auto-increment key are rebuilt outright; other
 * tables are matched on the primary key, so rows missing from the new data are dropped and the
 * rest are merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class CanUpDateTable : QSBaseTable
    {
        private string gSqlTableName = "";
        private string gSqlTableNameUpdate = "";
        private List<string> gSqlFieldList = new List<string>();
        private List<string> gSqlFieldListUpdate = new List<string>();

        public override string SqlTableName { get { return gSqlTableName; } }
        /// <summary>
        /// The update name goes through Repository.Current.ReplaceFields on every read rather than
        /// once at construction, so the result depends on the repository state at the moment of the
        /// call.
        /// </summary>
        public string SqlTableNameUpdate { get { return Repository.Current.ReplaceFields(gSqlTableNameUpdate); } }
        public List<string> SqlFieldList { get { return gSqlFieldList; } }
        public List<string> SqlFieldListUpdate { get { return gSqlFieldListUpdate; } }

        public CanUpDateTable() { }
        public CanUpDateTable(string tableName) : base(tableName) { }
        protected CanUpDateTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public CanUpDateTable(string tableName, string tableNamespace) : base(tableName, tableNamespace) { }

        /// <summary>
        /// Only this constructor fills the SQL names and field lists; the other constructors leave
        /// them as empty strings and empty lists.
        /// </summary>
        public CanUpDateTable(int pIndex, DataSourceBase pDataSource, string pSqlTableName, string pColumn_UniqueID, string pParentKeyFields, string pSqlTableNameUpdate, List<string> pSqlFieldList, List<string> pSqlFieldListUpdate, bool pCreateColumn_UniqueID, Type pUniqueIDType, string pLogSource)
            : base(pIndex, pDataSource, pColumn_UniqueID, pParentKeyFields, pCreateColumn_UniqueID, pUniqueIDType, pLogSource)
        {
            gSqlTableName = pSqlTableName;
            // With a data source the DataTable name becomes its EntityID, so TableName and
            // SqlTableName can differ; without one both use the SQL table name.
            if (pDataSource != null)
                this.TableName = pDataSource.EntityID;
            else
                this.TableName = pSqlTableName;

            gSqlTableNameUpdate = pSqlTableNameUpdate;
            gSqlFieldList = GeneralUtil.CleanItemsInList(pSqlFieldList, ":");
            gSqlFieldListUpdate = GeneralUtil.CleanItemsInList(pSqlFieldListUpdate, ":");
        }

        /// <summary>
        /// Together with GetRowType, this makes every row of the table a CanUpdateDataRow that
        /// carries the table's log source, which GetUpdateSql and Save depend on.
        /// </summary>
        protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder pBuilder)
        {
            return new CanUpdateDataRow(pBuilder, this.LogSource);
        }
        
        protected override Type GetRowType()
        {
            return typeof(CanUpdateDataRow);
        }

        protected void MergeWithDeletions(System.Data.DataTable pNewData)
        {
            // With an auto-increment key, incoming key values cannot be matched reliably against
            // local ones, so the table is emptied and rebuilt from the new data.
            if (PrimKeyColumn.AutoIncrement)
            {
                this.Rows.Clear();
                foreach (System.Data.DataRow row in pNewData.Rows)
                {
                    var r = this.NewRow();
                    r.BeginEdit();
                    // Columns are copied by name. A column of this table that is absent from the
                    // new data keeps its default value, and extra columns in the new data are
                    // ignored.
                    foreach (System.Data.DataColumn npColumn in this.Columns)
                    {
                        if (pNewData.Columns.Contains(npColumn.ColumnName))
                            r[npColumn] = row[npColumn.ColumnName];
                    }
                    r.EndEdit();
                    this.Rows.Add(r);
                }
                // Accepting here leaves every rebuilt row Unchanged, so none of them is later seen
                // as an insert.
                this.AcceptChanges();
            }
            else
            {
                // verify that the new data has a primary key set
                if (!pNewData.PrimaryKey.Any())
                {
                    // try to set it using the primary key defined for this table
                    try
                    {
                        if (!pNewData.Columns.Contains(PrimKeyColumn.ColumnName))
                        {
                            throw new MergeWithDeletionsException("Primary key column (" + PrimKeyColumn.ColumnName + ") was not found in new data for " + this.TableName);
                        }
                        pNewData.PrimaryKey = new System.Data.DataColumn[] { pNewData.Columns[PrimKeyColumn.ColumnName] };
                    }
                    catch (Exception ex)
                    {
                        // This also catches the missing-column exception thrown just above, so the
                        // caller always sees the "Unable to set primary key" message with the
                        // original as inner exception.
                        throw new MergeWithDeletionsException("Unable to set primary key for new data for " + this.TableName + ": " + ex.Message, ex);
                    }
                }
                else if (!pNewData.PrimaryKey.All(v => this.PrimKeyColumn.ColumnName == v.ColumnName))
                {
                    throw new MergeWithDeletionsException("The new data table must have the same primary key column as this table (" + this.TableName + ")");
                }

                // Rows are collected first and deleted after the loop, because deleting an Added
                // row removes it from Rows and would change the collection while it is being
                // enumerated.
                var deletedRows = new List<System.Data.DataRow>();

                foreach (System.Data.DataRow row in this.Rows)
                {
                    // Rows that are already Deleted are skipped because their current values
                    // cannot be read for the key lookup.
                    if (row.RowState != System.Data.DataRowState.Deleted)
                    {
                        if (pNewData.Rows.Find(row[this.PrimKeyColumn]) == null)
                        {
                            deletedRows.Add(row);
                        }
                    }
                }
                deletedRows.ForEach(v => v.Delete());
                // Accepting removes the deleted rows for good, so they do not remain in the table
                // as pending deletions after the refresh.
                this.AcceptChanges();

                // bring over the updated/new rows from the imported new data for this table, as
                // read (an XML source's rows come Added, which the merge would take for changes).
                pNewData.AcceptChanges();
                // The merge matches rows on the primary key, updating rows that exist and adding
                // new ones; an empty new table is not merged at all.
                if (pNewData.Rows.Count > 0)
                    this.Merge(pNewData);
            }
        }
    }
}
