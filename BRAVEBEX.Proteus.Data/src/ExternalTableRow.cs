/*
 * Represents a row of an ExternalTable and builds the SQL statement that writes it back to the
 * table's update target. GetUpdateSql reads the update table name, update field list and
 * SelectWhere from the owning ExternalTable. Field values come from MainPDSTableRow when that link
 * is set and from this row's own columns otherwise. If the linked main row carries per-field
 * _UpdateSQL_ columns, their statements are returned instead of a generated INSERT or UPDATE.
 */
using System;
using System.Data;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.Proteus.Util;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ExternalTableRow : CanUpdateDataRow
    {
        /// <summary>
        /// Set from outside through MainPDSTableRow. When it is non-null, it supplies both the
        /// field values and any _UpdateSQL_ statements used in GetUpdateSql.
        /// </summary>
        private PDSTableRow gMainPDSTableRow = null;
        private bool gReadOnly = false;

        public PDSTableRow MainPDSTableRow
        {
            get { return gMainPDSTableRow; }
            set { gMainPDSTableRow = value; }
        }

        public ExternalTableRow(DataRowBuilder pBuilder, bool pReadOnly, string pLogSource)
            : base(pBuilder, pLogSource)
        {
            gReadOnly = pReadOnly;
        }

        #region Updates
        /// <summary>
        /// Returns null when the update field list is empty or the update table name is empty. It
        /// also returns null when the state is neither Added nor Modified and no _UpdateSQL_
        /// statements were found.
        /// </summary>
        public override string GetUpdateSql(DataRowState pDataRowState)
        {
            string lUpdateSQL = null;
            List<string> lInsertFieldList = new List<string>();
            // Holds bare values for inserts but complete column = value clauses for updates.
            List<string> lInsertValueList = new List<string>();
            List<string> lSqlFieldListUpdate = ((ExternalTable)this.Table).SqlFieldListUpdate;
            Dictionary<string, string> lExternalSQLList = new Dictionary<string, string>();
            // MySQL gets double quotes around identifiers, and every other database type gets
            // square brackets.
            string lColumnQuote = DatabaseType == Proteus.Util.DatabaseType.MySQL ? "\"" : "[";
            string lColumnQuoteEnd = DatabaseType == Proteus.Util.DatabaseType.MySQL ? "\"" : "]";
            string lSqlTableNameUpdate = ((ExternalTable)this.Table).SqlTableNameUpdate;
            // A leading ! on the update table name acts as a flag. Every ! in the name is removed,
            // and for inserts the flag drops the unique ID column and the key value from the
            // statement.
            bool lTableNameUpdateCanFail = lSqlTableNameUpdate.StartsWith("!");
            lSqlTableNameUpdate = lSqlTableNameUpdate.Replace("!", "");
            // A name that already starts with the opening quote is used unchanged. Otherwise only
            // the part after the last dot is quoted, so dbo.Orders becomes dbo.[Orders] on
            // non-MySQL databases.
            if (!lSqlTableNameUpdate.StartsWith(lColumnQuote))
            {
                string lSchema = "";
                int lIndex = lSqlTableNameUpdate.LastIndexOf(".");
                if (lIndex > -1)
                {
                    lSchema = lSqlTableNameUpdate.Substring(0, lIndex + 1);
                    lSqlTableNameUpdate = lSqlTableNameUpdate.Substring(lIndex + 1);
                }
                lSqlTableNameUpdate = lSchema + lColumnQuote + lSqlTableNameUpdate + lColumnQuoteEnd;
            }
            if (lSqlFieldListUpdate.Count > 0 && !String.IsNullOrEmpty(((ExternalTable)Table).SqlTableNameUpdate))
            {
                foreach (string lSqlField in lSqlFieldListUpdate)
                {

                    // Collects one statement for each update field whose column _UpdateSQL_<field>
                    // exists on the linked main row. Field names must be distinct in that case,
                    // because Dictionary.Add rejects a repeated key.
                    if (MainPDSTableRow != null && MainPDSTableRow.Table.Columns.Contains("_UpdateSQL_" + lSqlField))
                        lExternalSQLList.Add(lSqlField, MainPDSTableRow.Get_UpdateSQL("_UpdateSQL_" + lSqlField));
                }
            
                // Only if no external SQL's were created
                if (lExternalSQLList.Count == 0)
                {
                    foreach (string lSqlField in lSqlFieldListUpdate)
                    {
                        string lColumnName = lSqlField;
                        string lColumnValue = "";
                        // An entry of the form Name = expr is split at the first =, and the
                        // trimmed expression goes into the SQL verbatim. An = at position 0 is not
                        // treated as a separator. Plain names take their SqlFormat value from the
                        // main row when one is linked, and from this row otherwise.
                        int lIndex = lColumnName.IndexOf("=");
                        if (lIndex > 0)
                        {
                            lColumnValue = lColumnName.Substring(lIndex + 1).Trim();
                            lColumnName = lColumnName.Substring(0, lIndex).Trim();
                        }
                        else
                        {
                            if (this.MainPDSTableRow != null)
                                lColumnValue = SQL.SqlFormat(this.MainPDSTableRow[lColumnName], DatabaseType);
                            else
                                lColumnValue = SQL.SqlFormat(this[lColumnName], DatabaseType);
                        }

                        if (pDataRowState == DataRowState.Added)
                        {
                            lInsertFieldList.Add(lColumnQuote + lColumnName + lColumnQuoteEnd);
                            lInsertValueList.Add(lColumnValue);
                        }
                        else if (pDataRowState == DataRowState.Modified)
                        {
                            // The unique ID column is never placed in SET because it is the WHERE
                            // key. For the fields Name and Status = 1 this yields SET [Name] =
                            // <formatted value>, [Status] = 1 WHERE [<unique ID>] = <formatted
                            // PrimKey>.
                            if (lColumnName.CompareTo(QSBaseTable.Column_UniqueID) != 0)
                            {
                                lInsertValueList.Add(String.Format(lColumnQuote + "{0}" + lColumnQuoteEnd + " = {1}", lColumnName,
                                    lColumnValue));
                            }
                        }
                    }
                    if (pDataRowState == DataRowState.Added)
                    {
                        if (!lTableNameUpdateCanFail)
                        {
                            // The unique ID column and the formatted PrimKey come ahead of the
                            // listed fields and values.
                            lUpdateSQL = String.Format("INSERT INTO {0}({1},{2}) \r\n VALUES({3},{4})", lSqlTableNameUpdate, lColumnQuote + QSBaseTable.Column_UniqueID + lColumnQuoteEnd,
                                String.Join(", ", lInsertFieldList.ToArray()), SQL.SqlFormat(this.PrimKey, DatabaseType),
                                String.Join(", ", lInsertValueList.ToArray()));
                        }
                        else
                        {
                            // Format slots 1 and 3 are filled with empty strings and never
                            // referenced, so only the listed fields and values appear.
                            lUpdateSQL = String.Format("INSERT INTO {0}({2}) \r\n VALUES({4})", lSqlTableNameUpdate, "",
                                String.Join(", ", lInsertFieldList.ToArray()), "",
                                String.Join(", ", lInsertValueList.ToArray()));
                        }
                    }
                    else if (pDataRowState == DataRowState.Modified)
                    {
                        var lSelectWhere = ((ExternalTable) this.Table).SelectWhere;
                        if (String.IsNullOrEmpty(lSelectWhere))
                        {
                            lUpdateSQL = String.Format("UPDATE {0}\r\n    SET {1}\r\n    WHERE {2} = {3}\r\n    ", lSqlTableNameUpdate, String.Join(",\r\n\t", lInsertValueList.ToArray()), lColumnQuote+this.QSBaseTable.Column_UniqueID + lColumnQuoteEnd, SQL.SqlFormat(this.PrimKey, DatabaseType));
                        }
                        else
                        {
                            // When SelectWhere is set, it is ANDed to the key match as raw SQL
                            // wrapped in parentheses.
                            lUpdateSQL = String.Format("UPDATE {0}\r\n    SET {1}\r\n    WHERE (({2} = {3}) AND ({4}))\r\n    ", lSqlTableNameUpdate, String.Join(",\r\n\t", lInsertValueList.ToArray()), lColumnQuote + this.QSBaseTable.Column_UniqueID + lColumnQuoteEnd, SQL.SqlFormat(this.PrimKey, DatabaseType), lSelectWhere);
                        }
                    }
                }
                else
                {
                    // Statements are joined in the dictionary's enumeration order. With more than
                    // one, each statement gets a ;\r\n terminator; a single statement is returned
                    // bare. lUpdateSQL starts as null, which C# string concatenation treats as
                    // empty.
                    foreach(string lStr in lExternalSQLList.Values)
                    {
                        lUpdateSQL += lStr +  (lExternalSQLList.Count > 1 ? ";\r\n" : "");
                    }
                }
            }
            return lUpdateSQL;
        }
        #endregion
    }
}
