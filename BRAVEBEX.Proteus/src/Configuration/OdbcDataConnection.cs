/*
 * Runs SQL against an ODBC data source, opening a fresh OdbcConnection from GetConnectionString in
 * each call and closing it before returning, so no connection is kept between calls. The three
 * Execute overloads chain into the last one, and GetDataTableSerialized and
 * GetDataTableAsObjectArray build on GetDataTable. Errors are handled differently per method:
 * ExecuteScalar logs and returns null, Execute logs, can show a message box and rethrows, and
 * GetDataTable, Fill and Test let exceptions reach the caller. Command timeouts come from
 * Proteus.Util.SQL.GetTimeOutValue applied to the query text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;


namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// 
    /// Implementation of IDataConnection for ODBC
    /// 
    /// </summary>
    public class OdbcDataConnection : SqlDataConnectionBase, ICloneable
    {

        #region Constructors

        /// <summary>
        /// 
        /// Default constructor
        /// 
        /// </summary>
        public OdbcDataConnection()
            : base()
        {
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// 
        /// creates a clone of the connection with ID "Copy of..!
        /// 
        /// </summary>
        public object Clone()
        {
            // Only the connection string and a prefixed EntityID are set on the clone, so "Main"
            // becomes "Copy of Main".
            OdbcDataConnection lDataConn = new OdbcDataConnection();
            lDataConn.ConnectionString = ConnectionString;
            lDataConn.EntityID = "Copy of " + this.EntityID;
            return lDataConn;
        }

        #endregion

        #region Implementation of IDataConnection

        /// <summary>
        /// 
        /// Executes the ODBC sql query and returns the first column of the first row
        /// of the result, or null if an error occurs.
        /// 
        /// </summary>
        public override object ExecuteScalar(string pSql)
        {

            // The connection is created here but opened inside the try, so both a failed open and
            // a failed query are logged and turned into null.
            OdbcConnection lConn = new OdbcConnection(this.GetConnectionString());

            try
            {
                OdbcCommand lCmd = lConn.CreateCommand();
                lCmd.CommandText = pSql;

                lConn.Open();
                // The return value is computed before the finally block closes the connection.
                return lCmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error executing sql: " + pSql, ex);
                // ExecuteScalar also returns null when the query yields no rows, so callers get
                // null both for an empty result and for an error.
                return null;
            }
            finally
            {
                lConn.Close();
            }
        }

        public override int Execute(string pSql)
        {
            // Defaults to no info log entry and no message box.
            return Execute(pSql, false);
        }

        public override int Execute(string pSql, bool pShowLogEntry)
        {
            return Execute(pSql, pShowLogEntry, false);
        }
        /// <summary>
        /// 
        /// executes the synchronous sql command given as the argument
        /// 
        /// </summary>
        /// <returns>the number of records affected by the query</returns>
        public override int Execute(string pSql, bool pShowLogEntry, bool pShowMessageBox)
        {
            OdbcConnection lConn = new OdbcConnection(this.GetConnectionString());
            try
            {
                OdbcCommand lCmd = lConn.CreateCommand();
                // The timeout is chosen from the whole text, so with <NEWSQL> markers every part
                // shares the timeout computed for the combined string.
                lCmd.CommandTimeout = Proteus.Util.SQL.GetTimeOutValue(pSql); ;
                if (pShowLogEntry)
                    QA.Log.AddLogMessage(QA.LogInfoType.Info, "Executing sql: " + pSql, null);

                lConn.Open();

                // Several statements can be sent in one call by separating them with <NEWSQL>.
                // They run one after another on the same open connection.
                if (pSql.Contains("<NEWSQL>"))
                {
                    int liRetVal = 0;
                    // RemoveEmptyEntries drops empty segments, so "A<NEWSQL>B<NEWSQL>" runs only A
                    // and B, and a string made only of markers runs nothing and returns 0.
                    string[] lSQLElements = pSql.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string liSQL in lSQLElements)
                    {
                        lCmd.CommandText = liSQL;
                        liRetVal = lCmd.ExecuteNonQuery();
                    }
                    // Only the count of the last statement is returned, so for "A<NEWSQL>B" the
                    // rows affected by A are not reported.
                    return liRetVal;
                }
                else
                {
                    lCmd.CommandText = pSql;
                    return lCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error executing sql: " + pSql, ex);

                // The message box is shown before the rethrow, so the user sees the error and the
                // caller still receives the exception.
                if (pShowMessageBox)
                    MessageBox.Show("Error Message:\r\n" + ex.Message, "Error occurred during database operation", MessageBoxButtons.OK, MessageBoxIcon.Error);

                throw ex;
            }
            finally
            {
                lConn.Close();
            }
        }

        /// <summary>
        /// 
        /// Retrieves a DataTable from the connection
        /// 
        /// </summary>
        public override DataTable GetDataTable(string pSql)
        {
            // An empty or null query returns null without creating a connection.
            if (String.IsNullOrEmpty(pSql))
            {
                return null;
            }

            OdbcConnection lConn = new OdbcConnection(this.GetConnectionString());
            DataTable lDT = new DataTable();

            try
            {
                OdbcDataAdapter lDataAdapter = new OdbcDataAdapter(pSql, lConn);
                lDataAdapter.SelectCommand.CommandTimeout = Proteus.Util.SQL.GetTimeOutValue(pSql); ;
                // The adapter opens the closed connection for the fill and closes it again. Any
                // exception passes to the caller after the finally block runs.
                lDataAdapter.Fill(lDT);
                return lDT;
            }
            finally
            {
                lConn.Close();
            }
        }

        /// <summary>
        /// 
        /// Fills a DataTable from the connection
        /// 
        /// </summary>
        internal override void Fill(DataTable pDataTable, string pSql)
        {
            // Rows are added to the caller's table, and an empty query leaves that table
            // untouched.
            if (String.IsNullOrEmpty(pSql))
                return;

            OdbcConnection lConn = new OdbcConnection(this.GetConnectionString());

            try
            {
                OdbcDataAdapter lDataAdapter = new OdbcDataAdapter(pSql, lConn);
                lDataAdapter.SelectCommand.CommandTimeout = Proteus.Util.SQL.GetTimeOutValue(pSql);
                lDataAdapter.Fill(pDataTable);
            }
            finally
            {
                lConn.Close();
            }
        }

        /// <summary>
        /// 
        /// Retrieves a DataTable from the connection serialized into a string
        /// 
        /// </summary>
        public override string GetDataTableSerialized(string pSql)
        {
            if (String.IsNullOrEmpty(pSql))
            {
                return "";
            }

            // GetDataTable runs outside the try, so its exceptions reach the caller. Only a
            // failure while converting the table becomes a string starting with "#ERROR#: ".
            DataTable lDT = this.GetDataTable(pSql);
            try
            {
                return Proteus.Util.GeneralUtil.DataTableToString(lDT, "DSTable", true);
            }
            catch (Exception ex)
            {
                return "#ERROR#: " + ex.Message;
            }
        }

        /// <summary>
        /// 
        /// Encapsulates the execution of the query and return of the first column as an array of objects
        /// 
        /// </summary>
        /// <param name="pSql">the query to execute</param>
        /// <returns>an array of objects</returns>
        public override object[] GetDataTableAsObjectArray(string pSql)
        {
            if (String.IsNullOrEmpty(pSql))
            {
                return new object[0];
            }

            // Only the first column is kept, so a three-row result gives a three-element array.
            // Database nulls stay as DBNull.Value.
            DataTable lDT = this.GetDataTable(pSql);
            try
            {
                object[] lRetVal = new object[lDT.Rows.Count];
                for (int lI = 0; lI < lDT.Rows.Count; lI++)
                {
                    DataRow lDR = lDT.Rows[lI];
                    lRetVal[lI] = lDR[0];
                }
                return lRetVal;
            }
            catch (Exception)
            {
                // A failure while building the array gives an empty array, the same result as an
                // empty query.
                return new object[0];
            }
        }

        /// <summary>
        /// 
        /// Attempts to open the connection
        /// 
        /// </summary>
        public override void Test()
        {
            // A failed open throws to the caller, so returning normally means the connection could
            // be opened.
            using (OdbcConnection lConn = new OdbcConnection(this.GetConnectionString()))
            {
                try
                {
                    lConn.Open();
                }
                finally
                {
                    if (lConn != null && lConn.State != ConnectionState.Closed) lConn.Close();
                }
            }
        }

        /// <summary>
        /// Reports the outcome as a string, either the success text or the exception message. The
        /// scalar result is discarded. The connection is opened before the try, so a failure to
        /// open throws rather than being returned as text.
        /// </summary>
        public string RunCommand(string pCommandText)
        {
            string liRetVal = "Command executed successfully..";
            string lConnStr = GetConnectionString();
            OdbcConnection liConn = new OdbcConnection(lConnStr);
            liConn.Open();
            OdbcCommand liCom = liConn.CreateCommand();
            liCom.CommandText = pCommandText;
            try
            {
                object obj = liCom.ExecuteScalar();
            }
            catch (Exception ex)
            {
                liRetVal = ex.Message;
            }
            finally
            {
                liConn.Close();
            }
            return liRetVal;
        }

        #endregion
    }
}
