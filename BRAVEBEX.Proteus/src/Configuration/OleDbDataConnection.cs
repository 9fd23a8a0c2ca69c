/*
 * Runs SQL against an OLE DB source for a configured connection: scalar queries, non-query
 * commands, table loads, and a connection test. Each call builds a new connection from
 * GetConnectionString and closes it when it is done, so no connection is kept between calls.
 * Non-query commands and table loads take their timeout from Util.SQL.GetTimeOutValue for the
 * given SQL. Failures are handled per method: ExecuteScalar logs and returns null, Execute logs
 * and rethrows, and RunCommand returns the message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using System.Xml.Serialization ;

namespace BRAVEBEX.Proteus.Configuration
{
	public class OleDbDataConnection :  SqlDataConnectionBase, ICloneable
	{
		public OleDbDataConnection()
		{
		}

 
		public object Clone()
		{
			// The clone shares the connection string and gets an ID prefixed with "Copy of ".
			OleDbDataConnection vClone = new OleDbDataConnection();
            vClone.ConnectionString = ConnectionString;
            vClone.EntityID = "Copy of " + EntityID;
			return vClone;
		}

        public override object ExecuteScalar(string pSql)
        {
            OleDbConnection vConnection = new OleDbConnection(GetConnectionString());
            try
            {
                OleDbCommand vCommand = vConnection.CreateCommand();
                vCommand.CommandText = pSql;
                vConnection.Open();
                // ExecuteScalar gives null both for an empty result and, here, after a logged
                // error.
                return vCommand.ExecuteScalar();
            }
            catch( System.Exception vError )
            {
                QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error executing sql: " + pSql, vError);
                return null;
            }
            finally
            {
                vConnection.Close();
            }
        }
		public override int Execute( string pSql )
		{
			return Execute( pSql, false );
		}
		public override int Execute( string pSql, bool pShowLogEntry )
        {
            return Execute(pSql, pShowLogEntry, false);
        }
        public override int Execute(string pSql, bool pShowLogEntry, bool pShowMessageBox)
        {
            // A blank or whitespace-only statement returns -1 without opening a connection.
            if (string.IsNullOrEmpty(pSql.Trim()))
                return -1;
            OleDbConnection vConnection = new OleDbConnection(GetConnectionString());
            try
            {
                OleDbCommand vCommand = vConnection.CreateCommand();
                vCommand.CommandTimeout = Util.SQL.GetTimeOutValue(pSql);
                if (pShowLogEntry)
                    QA.Log.AddLogMessage(QA.LogInfoType.Information, "Executing sql: " + pSql, null);
                vConnection.Open();
                // Text split on <NEWSQL> runs as separate statements in order on the same open
                // connection, and empty pieces are dropped. Only the last statement's row count is
                // returned, so "A<NEWSQL>B" returns B's count.
                if (pSql.Contains("<NEWSQL>"))
                {
                    int vResult = 0;
                    string[] vCommands = pSql.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string vStatement in vCommands)
                    {
                        vCommand.CommandText = vStatement;
                        vResult = vCommand.ExecuteNonQuery();
                    }
                    return vResult;
                }
                else
                {
                    vCommand.CommandText = pSql;
                    return vCommand.ExecuteNonQuery();
                }
            }
            catch (System.Exception vError)
            {
                QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error executing sql: " + pSql, vError);
                if (pShowMessageBox)
                    MessageBox.Show(
                        "Error Message:\r\n" + vError.Message,
                        "Error occurred during database operation",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                // The error is logged and shown to the user only when asked for, then rethrown, so
                // callers still see the failure.
                throw vError;
            }
            finally
            {
                vConnection.Close();
            }
		}

		public override DataTable GetDataTable( string pSql )
		{
			if( string.IsNullOrEmpty( pSql ) )
				return null;
			OleDbConnection vConnection = new OleDbConnection(GetConnectionString());
			// The adapter opens the closed connection itself. The finally block closes it even
			// after a failure. Empty SQL returns null, not an empty table.
			DataTable vResult = new DataTable();
			try
			{
				OleDbDataAdapter vA = new OleDbDataAdapter( pSql, vConnection );
                vA.SelectCommand.CommandTimeout = Util.SQL.GetTimeOutValue(pSql);
				vA.Fill( vResult );
				return vResult;
			}
			finally
			{
				vConnection.Close();
			}
		}
		internal override void Fill( DataTable pDataTable, string pSql)
		{
			if( string.IsNullOrEmpty( pSql ) )
				return;
			OleDbConnection vConnection = new OleDbConnection(GetConnectionString());
			try
			{
				OleDbDataAdapter vA = new OleDbDataAdapter( pSql, vConnection );
                vA.SelectCommand.CommandTimeout = Util.SQL.GetTimeOutValue(pSql);
				vA.Fill( pDataTable );
			}
			finally
			{
				vConnection.Close();
			}
		}

		public override string GetDataTableSerialized( string pSql )
		{
			if( string.IsNullOrEmpty( pSql ) )
				return "";
			DataTable vDT = GetDataTable( pSql );
			try
			{
				// A conversion error comes back inside the string, prefixed with "#ERROR#: ".
				// Query errors still propagate from GetDataTable.
				return Util.GeneralUtil.DataTableToString( vDT, "DSTable", true );
			}
			catch( System.Exception e )
			{
				return "#ERROR#: " + e.Message;
			}
		}

		public override object[] GetDataTableAsObjectArray( string pSql )
		{
			if( string.IsNullOrEmpty( pSql ) )
				return new object[0];
			DataTable vDT = GetDataTable( pSql );
			try
			{
				// Only the first column of each row is kept, so rows (1,'a') and (2,'b') give {1,
				// 2}. Any failure here yields an empty array.
				object[] vResult = new object[vDT.Rows.Count];
				for( int vNo = 0; vNo < vDT.Rows.Count; vNo++)
				{
					DataRow vR = vDT.Rows[vNo];
					vResult[vNo] = vR[0]; // Always assume single column response...
				}
				return vResult;
			}
			catch( System.Exception )
			{
				return new object[0];
			}
		}

		public override void Test()
		{
			OleDbConnection vConnection = new OleDbConnection(GetConnectionString());
			try
			{
				vConnection.Open() ;
			}
			finally
			{
				// A bad connection is reported only by the exception from Open reaching the
				// caller. A normal return means the connection opened.
				if( ( vConnection != null ) && ( vConnection.State != ConnectionState.Closed ) )
					vConnection.Close();
			}
		}

		public string RunCommand(string pCommandText)
		{
			string vResult = "Command executed successfully..";
			
            string vConnectionString = GetConnectionString();

            OleDbConnection vConnection = new OleDbConnection(vConnectionString);
			vConnection.Open();
			OleDbCommand vCommand = vConnection.CreateCommand();
			vCommand.CommandText = pCommandText;
			try
			{
				// The scalar result is discarded: the method returns either the success text or
				// the exception's message. An error from Open is thrown, not returned as text.
				object vResponse = vCommand.ExecuteScalar();
			}
			catch( Exception e )
			{
				vResult = e.Message;
			}
			finally
			{
				vConnection.Close();
			}
			return vResult;
		}

	}
}
