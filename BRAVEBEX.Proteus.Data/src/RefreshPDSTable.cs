/*
 * A table bound to a PDSTable and a timestamp column name; its rows are RefreshPDSTableRow
 * objects, and it takes its log source from the PDSTable. GetSelectSql builds a SELECT of the
 * PDSTable's update field list over its update table name, putting the unique ID column first when
 * it is missing. GetFilterString turns a list of loaded rows into one OR-ed criteria string that
 * matches each row's unique ID.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class RefreshPDSTable : CanUpDateTable
    {
        public PDSTable PDSTable { get; private set; }
        public string Column_TimeStamp { get; private set; }

        /// <summary>
        /// Keyed by primary key values; UpdateData looks this table's rows up in it.
        /// </summary>
        Dictionary<object, PDSTableRow> gDictionaryOrgPDSTableRows = new Dictionary<object, PDSTableRow>();

        public RefreshPDSTable(PDSTable pPDSTable, string pColumn_TimeStamp)
            : base()
        {
            this.PDSTable = pPDSTable;
            this.Column_TimeStamp = pColumn_TimeStamp;
            LogSource = pPDSTable.LogSource;

        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new RefreshPDSTableRow(pBuilder, LogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(RefreshPDSTableRow);
        }

        /// <summary>
        /// Each row adds one equality operand, unique ID column against that row's UniqueID, to a
        /// single OR group. Two rows therefore give a criterion true for either ID, wrapped in an
        /// extra pair of parentheses.
        /// </summary>
        string GetFilterString(List<PDSTableRow> pLoadedPDSTableRowList)
        {
            GroupOperator vGroupOperator = new GroupOperator();
            vGroupOperator.OperatorType = GroupOperatorType.Or;
            int i = 0;
            bool UniqueIDTypeIsGuid = false;

            while (i < pLoadedPDSTableRowList.Count)
            {
                PDSTableRow vRow = pLoadedPDSTableRowList[i];
                vGroupOperator.Operands.Add(new BinaryOperator(vRow.Column_UniqueID, vRow.UniqueID));
                // Reassigned for each row, so the last row's column type decides whether braces
                // are replaced.
                UniqueIDTypeIsGuid = vRow.Table.Columns[vRow.Column_UniqueID].DataType == typeof(Guid);
                i++;
            }
            
            string vRes = vGroupOperator.ToString();

            // When the ID column holds Guids, braces in the criteria text become single quotes, so
            // Guid values appear as quoted strings.
            if (UniqueIDTypeIsGuid)
            {
                vRes = vRes.Replace("{", "'");
                vRes = vRes.Replace("}", "'");
            }

            vRes =  "(" + vRes + ")";
            return vRes;
        }

        void UpdateData()
        {
            foreach (DataRow vRow in this.Rows)
            {
                RefreshPDSTableRow vRefreshPDSTableRow = (RefreshPDSTableRow)vRow;
                if (gDictionaryOrgPDSTableRows.ContainsKey(vRefreshPDSTableRow.PrimKey))
                {
                    PDSTableRow vOrgPDSTableRow = gDictionaryOrgPDSTableRows[vRefreshPDSTableRow.PrimKey];
                }
            }
        }

        public string GetSelectSql()
        {
            List<string> vSelects = new List<string>();

            List<string> vFields =  this.PDSTable.OriginalUpdate_FieldList;

            // The ID column is inserted at the front when missing, so the SELECT always returns
            // it. With fields Name, Age and ID column Id, the text becomes SELECT Id, Name, Age
            // FROM (update table name) with a trailing space.
            if (!vFields.Contains(this.PDSTable.Column_UniqueID))
                vFields.Insert(0, this.PDSTable.Column_UniqueID);

            string vSelect = string.Format("SELECT {0} FROM ({1}) ", String.Join(", ", vFields.ToArray()), this.PDSTable.SqlTableNameUpdate);

            return vSelect;
        }

    }
}
