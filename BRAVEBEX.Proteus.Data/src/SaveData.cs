/*
 * Carries the outcome of saving one row: the SQL run, a result text, an error flag, the SQL kind,
 * a delete flag, and the CanUpdateDataRow and PDSTableRow involved. ConnectionStr gives the
 * connection's EntityID, a colon and its connection string. If any step from row to table to data
 * source to connection is null, it gives an empty string instead. SetSaveOK clears the error flag
 * and sets the result to OK.
 */
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class SaveData
    {
        string gSQL = "";
        string gResult = "OK";
        bool gInError = false;
        bool gDelete = false;
        SQLType gSQLType = SQLType.UnKnown;
        CanUpdateDataRow gCanUpdateDataRow = null;
        PDSTableRow gPDSTableRow = null;

        public string SQL
        {
            get { return gSQL; }
        }

        public string Result
        {
            get { return gResult; }
            set { gResult = value; }
        }

        public bool InError
        {
            get { return gInError; }
            set { gInError = value; }
        }

        public bool Delete
        {
            get { return gDelete; }
        }

        public SQLType SQLType
        {
            get { return gSQLType; }
            set { gSQLType = value; }
        }

        public CanUpdateDataRow CanUpdateDataRow
        {
            get { return gCanUpdateDataRow; }
        }

        public PDSTableRow PDSTableRow
        {
            get { return gPDSTableRow; }
        }

        public string ConnectionStr
        {
            get
            {
                if (gCanUpdateDataRow != null && gCanUpdateDataRow.QSBaseTable != null && gCanUpdateDataRow.QSBaseTable.DataSource != null && gCanUpdateDataRow.QSBaseTable.DataSource.DataConnection != null)
                    return gCanUpdateDataRow.QSBaseTable.DataSource.DataConnection.EntityID + ": " + gCanUpdateDataRow.QSBaseTable.DataSource.DataConnection.ConnectionString;
                else
                    return "";
            }
        }

        public SaveData(string pSQL, string pResult, SQLType pSQLType, CanUpdateDataRow pCanUpdateDataRow, PDSTableRow pPDSTableRow, bool pDelete)
        {
            gSQL = pSQL;
            gResult = pResult;
            gSQLType = pSQLType;
            gCanUpdateDataRow = pCanUpdateDataRow;
            gPDSTableRow = pPDSTableRow;
            gDelete = pDelete;
        }

        public void SetSaveOK()
        {
            InError = false;
            Result = "OK";

            // The object casts compare identity, so AcceptChanges runs only when the
            // CanUpdateDataRow is a different object from the PDSTableRow. A row stored in both
            // fields keeps its pending changes.
            if ((object)CanUpdateDataRow != (object)PDSTableRow)
                CanUpdateDataRow.AcceptChanges();
        }
    }
}
