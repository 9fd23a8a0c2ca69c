/*
 * Loads a QSBaseTable from one of three sources and reports the outcome through Log: a live query
 * through the table's own Fill, a table held offline by the Repository, or XML stored in the
 * DataSource's PersistedData. Each loader returns the table on success and null on failure rather
 * than throwing, so callers test for null. LoadTable and GetTable pick the loader: persisted data
 * when asked for, otherwise offline data when Repository.Current reports IsOfflineData, otherwise
 * the live query. Connection strings pass through GetSafeConnectionString before they reach a log
 * or the console.
 */
using System;
using System.Data;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Util
{
    /// <summary>BRAVEBEX Specific version of SQL class</summary>
    public class QSSQL : SQL
    {
        #region Fill-related methods
        /// <summary>Fills a PDSTable with data</summary>
        public static QSBaseTable Fill(QSBaseTable pQSBaseTable)
        {
            // The elapsed time is only written out on the failure path, to the console together
            // with the SQL and the row count.
            System.Diagnostics.Stopwatch lStopWatch = new System.Diagnostics.Stopwatch();
            lStopWatch.Start();
            try
            {
                // The table runs its own query. Any exception from it, including a constraint
                // failure raised after rows were already loaded, is handled below instead of
                // reaching the caller.
                pQSBaseTable.Fill();
                string lPDSName = "";
                // Only a PDSTable adds its name to the success message; any other QSBaseTable logs
                // an empty name there.
                if (pQSBaseTable is PDSTable) lPDSName = ((PDSTable) pQSBaseTable).ToString();
                Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.Information, string.Format("DoSQL OK {0}: {1} : {2}", lPDSName, GetSafeConnectionString(pQSBaseTable.DataSource.DataConnection.ConnectionString) , pQSBaseTable.GetSelectSql()));
                lStopWatch.Stop();
                return pQSBaseTable;
            }
            catch (Exception lExc)
            {
                string lErrMsg = "DoSQL Failed : ";
                // ADO.NET raises this message when loaded rows break a unique or key constraint,
                // as with duplicate keys. The rows stay in the table, so the first column value
                // and row state of each one go to debug output to help find the duplicates.
                if (lExc.Message.ToLower().StartsWith("failed to enable constraints"))
                {
                    System.Diagnostics.Debug.WriteLine(string.Format(" Fill {0} = {1} ", pQSBaseTable.GetSelectSql(), pQSBaseTable.Rows.Count));
                    foreach (DataRow row in pQSBaseTable.Rows)
                    {

                        // Exception has already been thrown so constraints have been violated
                        System.Diagnostics.Debug.WriteLine(string.Format(" {0} = {1} ", row.ItemArray[0], row.RowState));
                    }
                    lErrMsg = "SERIOUS - MAY RESULT IN UNPREDICTABLE RESULTS: "+lErrMsg;
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.Error,
                                      "Color=Red§NOTE: Duplicates in unique field detected -> May result in unpredictable results!!");
                }
                // Without a DataConnection there is no connection string to show, so the
                // DataSource's EntityID names the source in the warning.
                if (pQSBaseTable.DataSource.DataConnection != null)
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.WarningMessage, lErrMsg + GetSafeConnectionString(pQSBaseTable.DataSource.DataConnection.ConnectionString) + " : " + pQSBaseTable.GetSelectSql() + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(lExc));
                else 
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.WarningMessage, lErrMsg + "DataSource: " + pQSBaseTable.DataSource.EntityID + " : " + pQSBaseTable.GetSelectSql() + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(lExc));
                lStopWatch.Stop();
                string lConnectionString = pQSBaseTable.DataSource.DataConnection != null ? GetSafeConnectionString(pQSBaseTable.DataSource.DataConnection.ConnectionString) : "";
                Console.Out.WriteLine(string.Format("DoSQL: {0} {1}: {2} : {3} : {4}", lStopWatch.ElapsedMilliseconds, pQSBaseTable, lConnectionString , pQSBaseTable.GetSelectSql(),(pQSBaseTable).Rows.Count));
                // A failed fill still counts as success when rows arrived. If the constraint check
                // failed after 10 rows were loaded, the table is returned with those 10 rows; only
                // an empty table gives null.
                if (pQSBaseTable.Rows.Count > 0)
                {
                    return pQSBaseTable;
                }
                return null;
            }
        }

        /// <summary>Returns the connection string with any password hidden</summary>
        private static string GetSafeConnectionString(string pConnectionString)
        {
            try
            {
                // The generic builder parses any key=value connection string, and its key lookup
                // ignores case, so "Password" or "PWD" also match the lowercase keys below.
                System.Data.Common.DbConnectionStringBuilder lBuilder = new System.Data.Common.DbConnectionStringBuilder();
                lBuilder.ConnectionString = pConnectionString;
                foreach (string lKey in new[] { "password", "pwd" })
                {
                    // For example, "Server=db;Pwd=secret" comes back with the pwd value replaced
                    // by ***** and every other pair kept.
                    if (lBuilder.ContainsKey(lKey)) lBuilder[lKey] = "*****";
                }
                return lBuilder.ConnectionString;
            }
            catch
            {
                // A string the builder cannot parse yields an empty string, so the raw value,
                // password included, is not logged.
                return "";
            }
        }

        /// <summary>Fills the supplied PDS Table from the offline data stored in the Repository</summary>
        public static QSBaseTable FillOffline(QSBaseTable pQSBaseTable)
        {
            // Offline data is looked up by table name, and the DataSource must have a non-empty
            // EntityID, which also appears in the log lines.
            DataSourceBase lDs = pQSBaseTable.DataSource;
            if (lDs != null && !string.IsNullOrEmpty(lDs.EntityID))
            {
                try
                {
                    string lTableName = pQSBaseTable.GetTableName();
                    // A null table name leaves nothing to look up, so null is returned without a
                    // log entry.
                    if (lTableName != null)
                    {
                        DataTable lDataTable = Repository.Current.GetOfflineTable(lTableName);
                        // With preserveChanges set to true, pending changes already in the table
                        // are kept where rows match, instead of being overwritten by the offline
                        // values.
                        pQSBaseTable.Merge(lDataTable, true);
                        pQSBaseTable.TableLoaded = true;
                        // LastExecutedSQL holds a marker naming the source instead of a query.
                        pQSBaseTable.LastExecutedSQL = "OfflineData";
                        Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.Information, "Read OfflineData OK : " + lDs.EntityID);
                        return pQSBaseTable;
                    }
                    return null;
                }
                catch (Exception lExc)
                {
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.WarningMessage, "Read OfflineData Failed : " + lDs.EntityID + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(lExc));
                    return null;
                }
            }
            else return null;
        }


        /// <summary>Fills the supplied PDS Table from the offline data stored in the DataSource (if any)</summary>
        public static QSBaseTable FillFromPersistedData(QSBaseTable pQSBaseTable)
        {
            DataSourceBase lDs = pQSBaseTable.DataSource;
            // Only a DataSource with non-empty PersistedData can be used; otherwise null comes
            // back with nothing logged.
            if (lDs != null && !string.IsNullOrEmpty(lDs.PersistedData))
            {
                try
                {

                    DataTable lDataTable = new DataTable("DSTable");
                    System.IO.StringReader lSR = new System.IO.StringReader(lDs.PersistedData);
                    // The XML is read with DTD processing prohibited and no resolver, so the
                    // reader refuses DTDs and resolves no external references while ReadXml builds
                    // the DSTable rows.
                    using (System.Xml.XmlReader lXR = System.Xml.XmlReader.Create(lSR, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                        lDataTable.ReadXml(lXR);
                    // Merge is called without preserveChanges, so incoming values overwrite
                    // matching rows already in the table.
                    pQSBaseTable.Merge(lDataTable);
                    pQSBaseTable.TableLoaded = true;
                    // Together with TableLoaded, this marks the table as filled from persisted
                    // XML, so LoadTable skips it on later calls.
                    pQSBaseTable.LastExecutedSQL = "PersistedData";
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.Information, "Read PersistedData OK : " + lDs.EntityID);
                    return pQSBaseTable;
                }
                catch (Exception lExc)
                {
                    // Parse and merge failures are logged as warnings and reach the caller only as
                    // null.
                    Log.AddLogMessage(pQSBaseTable.LogSource, LogInfoType.WarningMessage, "Read PersistedData Failed : " + lDs.EntityID + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(lExc));
                    return null;
                }
            }
            else return null;
        }

        /// <summary>
        /// Reads the XML the same way as the QSBaseTable overload but returns it as a standalone
        /// DataTable named DSTable. Nothing is merged, and no loaded flag or marker is set.
        /// </summary>
        public static DataTable FillFromPersistedData(DataSourceBase pDataSource, string pLogSource)
        {
            if (pDataSource != null && !string.IsNullOrEmpty(pDataSource.PersistedData))
            {
                try
                {

                    DataTable lDataTable = new DataTable("DSTable");
                    System.IO.StringReader lSR = new System.IO.StringReader(pDataSource.PersistedData);
                    using (System.Xml.XmlReader lXR = System.Xml.XmlReader.Create(lSR, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                        lDataTable.ReadXml(lXR);
                    Log.AddLogMessage(pLogSource, LogInfoType.Information, "Read PersistedData OK : " + pDataSource.EntityID);
                    return lDataTable;
                }
                catch (Exception lExc)
                {
                    Log.AddLogMessage(pLogSource, LogInfoType.WarningMessage, "Read PersistedData Failed : " + pDataSource.EntityID + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(lExc));
                    return null;
                }
            }
            else return null;
        }

        public static bool LoadTable(QSBaseTable pQSBaseTable)
        {
            // The default call never uses persisted data; it takes the offline route or the live
            // route.
            return LoadTable(pQSBaseTable, false);
        }

        public static bool LoadTable(QSBaseTable pQSBaseTable, bool pUsePersistedData)
        {
            // A table that is already loaded returns false, the same result as a failed load, so
            // false alone does not show that the table lacks data.
            if (!pQSBaseTable.TableLoaded)
            {
                // Persisted data takes priority even when the Repository is in offline mode.
                if (pUsePersistedData)
                {
                    return FillFromPersistedData(pQSBaseTable) != null;
                }
                else if (Repository.Current != null && Repository.Current.IsOfflineData)
                {
                    return FillOffline(pQSBaseTable) != null;
                }
                else
                {
                    // Fill can return the table despite an error when rows were loaded, so true
                    // here may mean partial data.
                    return Fill(pQSBaseTable) != null;
                }
            }
            return false;
        }
        #endregion


        /// <summary>Return a designated table from the supplied data source.</summary>
        /// <param name="pIndex">The table index</param>
        /// <param name="pDataSource">The DataSource giving access to the table</param>
        /// <param name="pLogSource">The log source</param>
        /// <returns>A table if successful otherwize null</returns>
        public static QSBaseTable GetTable(int pIndex, DataSourceBase pDataSource, string pLogSource)
        {
            // Create a PDS table object in memory
            QSBaseTable lRetval = new QSBaseTable(pIndex, pDataSource, pLogSource);

            // Read the data from the database
            if (Repository.Current != null && Repository.Current.IsOfflineData)
            {
                // The new table is filled by the same offline-or-live choice LoadTable makes
                // without persisted data. On failure the table is discarded and null is returned.
                if (FillOffline(lRetval) != null) return lRetval;
                return null;
            }
            else
            {
                if (Fill(lRetval) != null) return lRetval;
                return null;
            }
        }

        /// <summary>Return a designated table from the supplied data source.</summary>
        /// <param name="pIndex">The table index</param>
        /// <param name="pDataSource">The DataSource giving access to the table</param>
        /// <returns>A table if successful otherwize null</returns>
        public static QSBaseTable GetTable(int pIndex, DataSourceBase pDataSource)
        {
            // Create a PDS table object in memory
            QSBaseTable lRetval = new QSBaseTable(pIndex, pDataSource);

            // Read the data from the persisted data
            if (FillFromPersistedData(lRetval) != null)
            {
                // This overload reads only PersistedData and never queries a database or the
                // Repository.
                return lRetval;
            }
            else return null;
        }

        /// <summary>Finds the data column with the specified column name</summary>
        /// <param name="pDataColumnCollection">The collection containing the data column</param>
        /// <param name="pFieldName">The data column name to find</param>
        public static DataColumn FindColumnByFieldName(DataColumnCollection pDataColumnCollection, string pFieldName)
        {
            DataColumn lRetval = null;
            // Returns the first column whose name matches, or null when none does.
            foreach (DataColumn lDataColumn in pDataColumnCollection)
            {
                // CompareTo is a case-sensitive, culture-sensitive comparison, so "Name" does not
                // match "name".
                if (lDataColumn.ColumnName.CompareTo(pFieldName) == 0)
                {
                    lRetval = lDataColumn;
                    break;
                }
            }
            return lRetval;
        }
    }
}
