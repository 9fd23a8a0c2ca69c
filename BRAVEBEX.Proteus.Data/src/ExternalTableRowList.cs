/*
 * Groups a set of ExternalTableRows and lets callers find the row of a given table, set a value on
 * the first row whose table has a matching column caption, and check for pending changes. Every
 * lookup scans the list in insertion order and stops at the first match.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ExternalTableRowList
    {
        private List<ExternalTableRow> gData = new List<ExternalTableRow>();

        public List<ExternalTableRow> Data
        {
            get { return gData; }
        }

        internal void Add(ExternalTableRow pExternalTableRow)
        {
            gData.Add(pExternalTableRow);
        }

        public int Count
        {
            get { return gData.Count; }
        }

        public ExternalTableRow Find(ExternalTable pExternalTable)
        {
            ExternalTableRow lExternalTableRow = null;

            foreach (var lTmpExternalTableRow in gData)
            {
                // Compares references, so only the exact ExternalTable instance behind the row
                // matches. Returns null when no row matches.
                if (pExternalTable == (ExternalTable)lTmpExternalTableRow.QSBaseTable)
                {
                    lExternalTableRow = lTmpExternalTableRow;
                    break;
                }
            }
            return lExternalTableRow;
        }

        public bool SetValue(string pColumnName, object pValue)
        {
            bool lResult = false;

            foreach (var lTmpExternalTableRow in gData)
            {
                // The column is located by caption, but SetValue is then called with the same
                // string as the column name. Only the first matching row is updated, and a result
                // of false means no row's table had that caption.
                DataColumn lDataColumn = lTmpExternalTableRow.QSBaseTable.FindColumnByCaption(pColumnName);
                if (lDataColumn != null)
                {
                    lTmpExternalTableRow.SetValue(pColumnName, pValue);
                    lResult = true;
                    break;
                }
            }
            return lResult;
        }

        public bool DataHasChanged()
        {
            bool lResult = false;

            foreach (var lTmpExternalTableRow in gData)
            {
                // Any state other than Unchanged counts, including Added, Deleted and Detached. An
                // empty list reports false.
                if (lTmpExternalTableRow.RowState != DataRowState.Unchanged)
                {
                    lResult = true;
                    break;
                }
            }
            return lResult;
        }
    }
}
