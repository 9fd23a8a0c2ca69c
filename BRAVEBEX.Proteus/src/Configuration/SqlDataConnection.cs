/*
 * Runs SQL against SQL Server for the configuration. Each call opens its own connection from
 * GetConnectionString and closes it in a finally block, so no connection outlives a call and
 * exceptions still reach the caller. The Execute overloads chain to the three-argument form, with
 * logging and message boxes off by default, and GetDataTableSerialized and
 * GetDataTableAsObjectArray build on GetDataTable. Server and Database are stored as XML
 * attributes, and Fill uses OleDb classes over the same connection string.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using System.Xml.Serialization;
using System.Data.Common;

namespace BRAVEBEX.Proteus.Configuration 
{
    #region SqlDataConnection
    /// <summary>
    /// The SqlDataConnection represents a simple Sql Server connection
    /// </summary>
    public class SqlDataConnection : SqlDataConnectionBase
    {
        public SqlDataConnection()
        {

        }

        [XmlAttribute]
        public string Server { get; set; }        
        
        [XmlAttribute]
        public string Database { get; set; }

        /// <summary>
        /// Returns the first column of the first row. The connection is closed even when the query
        /// throws.
        /// </summary>
        public override object ExecuteScalar(string pSql)
        {
            SqlConnection vSqlConnection = new SqlConnection(GetConnectionString());
            try
            {
                SqlCommand vSqlCommand = vSqlConnection.CreateCommand();
                vSqlCommand.CommandText = pSql;
                vSqlConnection.Open();
                return vSqlCommand.ExecuteScalar();
            }
            finally
            {
                vSqlConnection.Close();
            }
        }

        public override int Execute(string pSql)
        {
            return Execute(pSql, false);
        }

        public override int Execute(string pSql, bool pShowLogEntry)
        {
             return Execute(pSql, pShowLogEntry, false);
        }

        public override int Execute(string pSql, bool pShowLogEntry, bool pShowMessageBox)
        {
            SqlConnection vSqlConnection = new SqlConnection(GetConnectionString());
            try
            {
                SqlCommand vSqlCommand = vSqlConnection.CreateCommand();

                if(pShowLogEntry)
                    Log.AddLogMessage(LogInfoType.Info, "Executing sql: " + pSql);

                vSqlConnection.Open();
             
                // Pieces are split on the marker, empty ones are dropped, and the rest run in
                // order on the one open connection and command. The return value is the last
                // piece's affected-row count: "UPDATE A<NEWSQL>DELETE B" returns the DELETE's
                // count. A failing piece stops the rest, but earlier pieces have already run,
                // since no transaction is used.
                if(pSql.Contains("<NEWSQL>"))
                {
                    int vRetVal = 0;
                    string[] vSqls = pSql.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach(string vSql in vSqls)
                    {
                        vSqlCommand.CommandText = vSql;
                        vRetVal = vSqlCommand.ExecuteNonQuery();
                    }
                    return vRetVal;
                }
                else
                {
                    vSqlCommand.CommandText = pSql;
                    return vSqlCommand.ExecuteNonQuery();
                }
            }
            catch(Exception e)
            {
                // Every failure is logged together with the SQL. A message box is shown only when
                // requested, and the exception is then rethrown to the caller.
                Log.AddLogMessage(LogInfoType.Error, "Error executing sql: " + pSql, e);
                if(pShowMessageBox)
                    MessageBox.Show("Error Message:\r\n" + e.Message, "Error occurred during database operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }
            finally
            {
                vSqlConnection.Close();
            }
        }

        public override DataTable GetDataTable(string pSql)
        {
            // Empty SQL gives null, not an empty table. The command timeout comes from
            // SQL.GetTimeOutValue for this statement, and errors reach the caller after the
            // connection is closed.
            if(String.IsNullOrEmpty(pSql)) return null;

            SqlConnection vSqlConnection = new SqlConnection(GetConnectionString());
            DataTable vDataTable = new DataTable();
            try
            {
                SqlDataAdapter vSqlDataAdapter = new SqlDataAdapter(pSql, vSqlConnection);
                vSqlDataAdapter.SelectCommand.CommandTimeout = SQL.GetTimeOutValue(pSql);
                vSqlDataAdapter.Fill(vDataTable);
                return vDataTable;
            }
            finally
            {
                vSqlConnection.Close();
            }
        }

        public override string GetDataTableSerialized(string pSql)
        {
            // GetDataTable runs outside the try, so query errors reach the caller; only
            // serialization errors become a "#ERROR#: " string.
            if(String.IsNullOrEmpty(pSql)) return "";
            DataTable vDataTable = GetDataTable(pSql);

            try
            {
                return GeneralUtil.DataTableToString(vDataTable, "DSTable", true);
            }
            catch(Exception ex)
            {
                return "#ERROR#: " + ex.Message;
            }
        }

        public override object[] GetDataTableAsObjectArray(string pSql)
        {
            // Collects the first column of each row, so three rows give three values. Query errors
            // reach the caller, while a failure reading the rows, such as a result without
            // columns, returns an empty array.
            if(String.IsNullOrEmpty(pSql)) return new object[] { };
            DataTable vDataTable = GetDataTable(pSql);

            try
            {
                object[] vObjectArray = new object[vDataTable.Rows.Count];
                for(int i = 0; i < vDataTable.Rows.Count; i++)
                {
                    DataRow vDataRow = vDataTable.Rows[i];
                    vObjectArray[i] = vDataRow[0];
                }
                return vObjectArray;
            }
            catch(Exception)
            {
                return new object[] {};
            }
        }

        /// <summary>
        /// Opens and closes a connection; a failure to connect surfaces as the exception thrown by
        /// Open.
        /// </summary>
        public override void Test()
        {
            SqlConnection vSqlConnection = new SqlConnection(GetConnectionString());
            vSqlConnection.Open();
            vSqlConnection.Close();
        }

        internal override void Fill(DataTable pDataTable, string pSql)
        {
            // Rows are added to the caller's table, and empty SQL leaves that table unchanged.
            if(String.IsNullOrEmpty(pSql)) return;

            OleDbConnection vOleDbConnection = new OleDbConnection(GetConnectionString());
            try
            {
                OleDbDataAdapter vOleDbDataAdapter = new OleDbDataAdapter(pSql, vOleDbConnection);
                vOleDbDataAdapter.SelectCommand.CommandTimeout = SQL.GetTimeOutValue(pSql);
                vOleDbDataAdapter.Fill(pDataTable);
            }
            finally
            {
                vOleDbConnection.Close();
            }
        }
    }
    #endregion SqlDataConnection
}
