/*
 * Builds and runs the SQL that writes one row of a CanUpDateTable back to its update table.
 * GetUpdateSql picks an INSERT, UPDATE or DELETE statement from the row state it is given. It only
 * uses columns named in the table's SqlFieldListUpdate plus the unique ID column, and it formats
 * values with SQL.SqlFormat for the row's database type. Save runs that statement and logs any
 * failure that happens while the SQL is being built.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class CanUpdateDataRow : QSIDDataRow
    {
        public CanUpdateDataRow(System.Data.DataRowBuilder pBuilder, string pLogSource) : base(pBuilder, pLogSource)
        {
        }

        /// <summary>
        /// Always returns true, so only the update field list decides which columns reach the SQL.
        /// </summary>
        public bool IncludeColumnInUpdate(System.Data.DataColumn pColumn)
        {
            return true;
        }

        public virtual string GetUpdateSql(System.Data.DataRowState pDataRowState)
        {
            var sqlFieldNames = new List<string>();
            var sqlFieldData = new List<string>();

            // The list is copied so that adding the unique ID column below never changes the
            // table's own SqlFieldListUpdate.
            var sqlFieldList = new List<string>(((CanUpDateTable)this.Table).SqlFieldListUpdate);

            // Only the table name gets these qualifiers, with double quotes for MS Access and
            // brackets otherwise; column names are always wrapped in brackets.
            string textQualifierStart = DatabaseType == DatabaseType.MSAccess ? "\"" : "[";
            string textQualifierEnd = DatabaseType == DatabaseType.MSAccess ? "\"" : "]";

            string sqlTableName = ((CanUpDateTable)this.Table).SqlTableNameUpdate;
            // A name that already begins with "[" is treated as qualified and left unchanged.
            if (!sqlTableName.StartsWith("[")) sqlTableName = textQualifierStart + sqlTableName + textQualifierEnd;

            sqlFieldList.Add(((CanUpDateTable)Table).Column_UniqueID);

            foreach (System.Data.DataColumn col in this.Table.Columns)
            {
                if (this.IncludeColumnInUpdate(col) && sqlFieldList.Contains(col.ColumnName))
                {
                    // For an insert every listed column goes into the column list and the value
                    // list, including the unique ID column that was added above.
                    if (pDataRowState == System.Data.DataRowState.Added)
                    {
                        sqlFieldNames.Add("[" + col.ColumnName + "]");
                        sqlFieldData.Add(SQL.SqlFormat(this[col.ColumnName], DatabaseType));
                    }
                    else if (pDataRowState == System.Data.DataRowState.Modified)
                    {
                        // For an update the key column is left out of SET because it is used in
                        // the WHERE clause instead.
                        if (col != ((BRAVEBEX.Proteus.Data.Data.QSBaseTable)this.Table).PrimKeyColumn)
                            sqlFieldData.Add(string.Format("[{0}] = {1}", col.ColumnName, SQL.SqlFormat(this[col.ColumnName], DatabaseType)));
                    }

                }
            }
            // Any other row state, such as Unchanged or Detached, leaves the result null.
            string result = null;
            if (pDataRowState == System.Data.DataRowState.Added)
            {
                result = string.Format(@"INSERT INTO {0}({1})
VALUES({2})
", sqlTableName, string.Join(", ", sqlFieldNames.ToArray()), string.Join(", ", sqlFieldData.ToArray()));
            }
            else if (pDataRowState == System.Data.DataRowState.Added)
            {
                result = string.Format(@"INSERT INTO {0}([{1}],{2})
VALUES({3},{4})
", sqlTableName, this.QSBaseTable.Column_UniqueID, string.Join(", ", sqlFieldNames.ToArray()), SQL.SqlFormat(this.PrimKey, DatabaseType), string.Join(", ", sqlFieldData.ToArray()));
            }
            else if (pDataRowState == System.Data.DataRowState.Modified)
            {
                // When no listed column other than the key exists in the table, the UPDATE would
                // have an empty SET, so an empty string is returned and Save skips the row.
                if (sqlFieldNames.Count == 0 && sqlFieldData.Count == 0)
                    result = "";
                else
                {
                    result = string.Format(@"UPDATE {0}
    SET {1}
    WHERE {2} = {3}
    ", sqlTableName, string.Join(@",
	", sqlFieldData.ToArray()), ((QSBaseTable)this.Table).Column_UniqueID, SQL.SqlFormat(this.PrimKey, DatabaseType));
                }
            }
            else if (pDataRowState == System.Data.DataRowState.Deleted)
            {
                result = string.Format(@"DELETE FROM {0}  
WHERE {1} = {2}
", sqlTableName, ((QSBaseTable)this.Table).Column_UniqueID, SQL.SqlFormat(this.PrimKey, DatabaseType));
            }
            return result;
        }

        /// <summary>
        /// Returns false when the SQL cannot be built (the error is logged) or when it is null or
        /// empty, and otherwise returns the result of the two-argument Save overload, which is
        /// given the statement and true.
        /// </summary>
        public bool Save(System.Data.DataRowState pDataRowState)
        {
            bool DoSave = false;
            string SQL = "";
            try
            {
                SQL = GetUpdateSql(pDataRowState);
                if (!string.IsNullOrEmpty(SQL)) DoSave = true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(this.LogSource, LogInfoType.Error, "Save Failed : " + ex.GetCustomExceptionMessage());
            }

            if (DoSave) DoSave = Save(SQL, true);
            return DoSave;
        }
    }

}
