using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using BRAVEBEX.Proteus.Data.Data;

namespace BRAVEBEX.Proteus.Data.Util
{
    /// <summary>Object for selecting a DataTable field</summary>
    public class DataTableFieldSelector
    {
        /// <summary>The index of the data table</summary>
        public int DataTableIndex { get; set; }

        /// <summary>The name of the data table</summary>
        public string DataTableName { get; set; }

        /// <summary>The name of the field in the data table</summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Set to "SQL" for plain columns, or to the ColumnDataType name when the column is a
        /// QSDataColumn.
        /// </summary>
        public string ColumnType { get; set; }

        /// <summary>Get a description of the object</summary>
        /// <returns></returns>         
        public override string ToString()
        {
            return DataTableName + "." + FieldName;
        }
    }

    /// <summary>Object for acccessing a list of DataTableFieldSelector objects</summary>
    public class DataTableFieldSelectorList : BindingList<DataTableFieldSelector>
    {
        /// <summary>Factory Method : Create a list of objects containing the DataTables and Fields in a list of PDSTable objects</summary>
        /// <param name="pDataTableList"></param>
        public static DataTableFieldSelectorList CreateDataTableFieldSelectorList(List<Data.PDSTable> pDataTableList)
        {
            // The list always begins with a blank entry at index -1, so a user can pick "no
            // field". Find(-1, "") returns that entry.
            DataTableFieldSelectorList lDataTableFieldSelectorList = new DataTableFieldSelectorList();
            //----------------------------------------------

            // Add blank item
            lDataTableFieldSelectorList.Add(new DataTableFieldSelector { DataTableIndex = -1, DataTableName = "", FieldName = "" ,ColumnType=""});

            //----------------------------------------------
            foreach (BRAVEBEX.Proteus.Data.Data.PDSTable pDataTable in pDataTableList)
            {
                ArrayList lDataColumnNames = new ArrayList();
                foreach (DataColumn lDataColumn in pDataTable.Columns)
                {
                    // Columns whose names start with "§" are left out of the pick list. All other
                    // columns are listed.
                    if (!lDataColumn.ColumnName.StartsWith("§")) lDataColumnNames.Add(lDataColumn.ColumnName);
                }


                // Sort the column names
                lDataColumnNames.Sort();

                // Names are sorted per table, and tables keep their input order. For example,
                // tables A(z,b) and B(c) give blank, A.b, A.z, B.c.
                foreach (string lDataColumnName in lDataColumnNames)
                {
                    string lType = "SQL";
                    var lCol = pDataTable.Columns[lDataColumnName];
                    // Columns that are not QSDataColumn keep the type "SQL".
                    if (lCol is QSDataColumn) lType = ((QSDataColumn) lCol).ColumnDataType.ToString();

                    lDataTableFieldSelectorList.Add(new DataTableFieldSelector { DataTableIndex = pDataTable.Index, DataTableName = pDataTable.TableName, FieldName = lDataColumnName,ColumnType=lType });
                }
            }
            return lDataTableFieldSelectorList;
        }

        /// <summary>Find the items in the list with the required TableIndex and FieldName</summary>
        /// <param name="pDataTableIndex"></param>
        /// <param name="pFieldName"></param>
        public DataTableFieldSelector Find(int pDataTableIndex, string pFieldName)
        {
            // Returns the first match in list order, or null if nothing matches. The name
            // comparison is ordinal and case-sensitive.
            DataTableFieldSelector lRetval = null;
            foreach (DataTableFieldSelector lItem in this)
            {
                if (lItem.DataTableIndex == pDataTableIndex && lItem.FieldName == pFieldName)
                {
                    lRetval = lItem;
                    break;
                }
            }
            return lRetval;
        }
    }
}
