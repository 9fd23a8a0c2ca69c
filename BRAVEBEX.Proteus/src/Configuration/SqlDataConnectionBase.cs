/*
 * Abstract base for SQL data connections. Subclasses supply the actual execution, while this class
 * builds the effective connection string, pulls single keys out of it, caches query results by SQL
 * text and wraps queries to cap the row count. GetConnectionString feeds DatabaseType, the key
 * lookup and the top-N wrapper. The key lookup in turn feeds the dashboard connection parameters.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using DevExpress.Data.Utils.ServiceModel;

using System.Collections.Generic;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Evaluator;

using System.ComponentModel;

using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;

using DevExpress.DataProcessing;


namespace BRAVEBEX.Proteus.Configuration
{
    public abstract class SqlDataConnectionBase : DataConnection
    {
        /// <summary>
        /// Keyed only by SQL text and shared by both cached overloads; entries are added here, but
        /// nothing in this class removes or replaces them.
        /// </summary>
        private Dictionary<string, object> gCachedValues;

        public abstract object ExecuteScalar(string pSql);
        public abstract int  Execute(string pSql);
        public abstract int Execute(string pSql, bool pShowLogEntry);

        public abstract int Execute(string pSql, bool pShowLogEntry, bool pShowMessageBox);

        public abstract DataTable GetDataTable(string pSql);

        public abstract string GetDataTableSerialized(string pSql);
        public abstract object[] GetDataTableAsObjectArray(string pSql);

        internal abstract void Fill(System.Data.DataTable pDataTable, string pSql);

        public SqlDataConnectionBase()
        {
            gCachedValues = new Dictionary<string, object>();
        }

        [Browsable(false)]
        [XmlIgnore]
        public DatabaseType DatabaseType
        {
            // Recomputed from the connection string on every read; hidden from the property grid
            // and left out of XML serialization.
            get { return SQL.DeduceDatabaseTypeFromConnectionString(GetConnectionString()); }
        }

        /// <summary>
        /// Returns "" when ConnectionString is empty. Otherwise it applies repository field
        /// replacement and provider auto-detection, then treats '§' as a separator. The first
        /// segment is the real connection string; the second and third, when present, hold an
        /// encrypted user name and password that override the Username and Password properties.
        /// </summary>
        public override string GetConnectionString()
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                string connString = Repository.Current.ReplaceFields(ConnectionString);
                connString = SQL.AttemptAutoDetectProvider(connString);

                // First, lets see if the username/password is encoded in the 
                // connection string
                string[] parts = (connString + "§§§§").Split("§".ToCharArray());

                string user = Username;
                string password = Password;
                if (!string.IsNullOrEmpty(parts[1])) user = Encryption.Decrypt(parts[1]);
                if (!string.IsNullOrEmpty(parts[2])) password = Encryption.Decrypt(parts[2]);
                if (user == null) user = "";
                if (password == null) password = "";

                // Placeholders are replaced across the whole string, including the trailing
                // segments that the next step drops.
                connString = connString.Replace("|USER|", user.ToString());
                connString = connString.Replace("|PASSWORD|", password.ToString());

                // Return the first portion
                connString = (connString + "§").Split("§".ToCharArray())[0];
                return connString;
            }
            else
                return "";
        }

        /// <summary>
        /// Finds the first case-insensitive occurrence of the name anywhere in the string, skips
        /// the name plus one character taken to be '=', and returns the trimmed text up to the next
        /// ';', or "" if absent. For example, "Server=s1;Database=d1" with "DATABASE" gives "d1".
        /// </summary>
        public string DeduceParameterValueFromConnectionString(string pParameterName)
        {
            // every connection string we need to parse will end with ';'.
            // this makes sure we can handle taking the last item 
            string retValue = "";

            string connectionString = GetConnectionString() + ";";
            int pos = connectionString.IndexOf(pParameterName, StringComparison.InvariantCultureIgnoreCase);
            if (pos > -1)
            {
                pos += pParameterName.Length + 1;
                int delim = connectionString.IndexOf(";", pos);
                if (delim > -1)
                {
                    retValue = connectionString.Substring(pos, delim - pos).Trim();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Sets any DashboardDataConnParameters that are talked about in the connectionstring
        /// </summary>
        /// <param name="pSqlConnParameters"></param>
        public void SetDashboardDataConnParameters(DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters pSqlConnParameters)
        {
            // see if we have a server name
            string param = DeduceParameterValueFromConnectionString("SERVER");
            // A key missing from the connection string leaves the matching parameter as it was,
            // and a property is assigned only when the value differs.
            if (!string.IsNullOrEmpty(param))
            {
                if (pSqlConnParameters.ServerName != param) pSqlConnParameters.ServerName = param;
            }

            // see if we have a database name
            param = DeduceParameterValueFromConnectionString("DATABASE");
            if (!string.IsNullOrEmpty(param))
            {
                if (pSqlConnParameters.DatabaseName != param) pSqlConnParameters.DatabaseName = param;
            }

            // lets see if we have a username or not
            param = DeduceParameterValueFromConnectionString("UID");
            if (!string.IsNullOrEmpty(param))
            {
                if (pSqlConnParameters.UserName != param) pSqlConnParameters.UserName = param;
            }

            // lets see if we have a password to syncronise
            param = DeduceParameterValueFromConnectionString("PWD");
            if (!string.IsNullOrEmpty(param))
            {
                if (pSqlConnParameters.Password != param) pSqlConnParameters.Password = param;
            }
        }

        /// <summary>
        /// Runs the query when the SQL is not yet cached or pUseCachedValue is false. The result,
        /// null included, is stored only the first time, so a forced run returns fresh data but
        /// leaves the cached entry unchanged.
        /// </summary>
        public virtual object ExecuteScalar(string pSql, bool pUseCachedValue)
        {
            if (!gCachedValues.ContainsKey(pSql) || !pUseCachedValue)
            {
                var value = ExecuteScalar(pSql);
                if (!gCachedValues.ContainsKey(pSql)) gCachedValues.Add(pSql, value);
                return value;
            }
            else
                return gCachedValues[pSql];
        }

        /// <summary>
        /// Follows the same caching rule as the ExecuteScalar overload; the cast expects the entry
        /// for this SQL to have been stored by a GetDataTable call.
        /// </summary>
        public virtual DataTable GetDataTable(string pSql, bool pUseCachedValue)
        {
            if (!gCachedValues.ContainsKey(pSql) || !pUseCachedValue)
            {
                var value = GetDataTable(pSql);
                if (!gCachedValues.ContainsKey(pSql)) gCachedValues.Add(pSql, value);
                return value;
            }
            else
                return (DataTable)gCachedValues[pSql];
        }

        /// <summary>
        /// Wraps the query in a database-specific row limit before running it; a pTopN of 0 or -1
        /// runs it unchanged. With pTopN 10 and "select a from t", SQL Server and unrecognised
        /// types give "Select top 10 * from (select a from t) x". Oracle gives "Select * from
        /// (select a from t) where ROWNUM &lt;= 10", and MySQL gives "select a from t LIMIT 10".
        /// </summary>
        public virtual DataTable GetDataTable(string pSQL, int pTopN, int pTimeOut)
        {
            const string sTopNSqlServer = "Select top {0} * from ({1}) x";
            const string sTopNOracle = "Select * from ({1}) where ROWNUM <= {0}";
            const string sTopNMySql = "{1} LIMIT {0}";

            // Field replacement here only chooses the dialect; the query itself runs through
            // GetDataTable(string).
            string cs = Repository.Current.ReplaceFields(GetConnectionString());
            int top = pTopN;
            if (top == 0) top = -1; // Actually -1 = get them all
            if (top != -1)
            {
                string s = "";

                switch (SQL.DeduceDatabaseTypeFromConnectionString(cs))
                {
                    case DatabaseType.Oracle:
                        s = sTopNOracle;
                        break;

                    case DatabaseType.MySQL:
                        s = sTopNMySql;
                        break;

                    default:
                        s = sTopNSqlServer;
                        break;
                }

                pSQL = string.Format(s, top.ToString(), pSQL);
            }

            var result = GetDataTable(pSQL);


            return result;
        }

    }
}
