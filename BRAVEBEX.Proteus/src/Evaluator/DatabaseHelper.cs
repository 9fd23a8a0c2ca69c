/*
 * Provides the evaluator's data-access helpers: OLE DB connection tests and queries, HTTP calls,
 * Access macro runs, and SQL script generation from DataTables. A connection string is first
 * passed through SQL.AttemptAutoDetectProvider and then opened with OleDbConnection. Query results
 * come back as DataTables. Scripting runs from GetColumns through GetCreateTableCommandText and
 * the GetSQLInsertValues overloads down to GetFormattedValue, which turns each cell into a literal
 * for the chosen dialect. CreateTable and the RunRowSQL methods build on that chain to fill tables
 * or to run one generated statement per row. Errors are mostly logged or shown in message boxes
 * rather than thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System.Data;

namespace BRAVEBEX.Proteus.Evaluator
{
    /// <summary>
    /// Holds only static methods and no fields. The OLE DB methods each open and close their own
    /// connection, while the RunRowSQL methods execute through the connection object they are
    /// given.
    /// </summary>
    public class DatabaseHelper
    {
        /// <summary>
        /// Returns true only when the connection opens. Any exception thrown while opening yields
        /// false. The error box shows the adjusted connection string rather than the one passed in.
        /// The two flags independently decide whether the success box and the failure box may
        /// appear.
        /// </summary>
        public static bool TestConnectionString(string pConnectionString, bool pShowErrorMessage, bool pSuccessMessage)
        {

            // Declared outside the try so the finally block can see it. It stays null if the
            // constructor throws.
            OleDbConnection myOleConnection = null;

            // Resolved before the try, so an exception from this call reaches the caller instead
            // of turning into false.
            string sConnString = SQL.AttemptAutoDetectProvider(pConnectionString);
            try
            {
                myOleConnection = new OleDbConnection(sConnString);
                myOleConnection.Open();
                if (pSuccessMessage) MessageBox.Show("Connection was tested successfully.", "Success!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (System.Exception exc)
            {
                if (pShowErrorMessage) MessageBox.Show(string.Format("Connection failed: {0}.\r\nMessage: {1}", sConnString, exc.Message),"Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Closes only a connection that actually reached the Open state. After a failed
                // Open there is nothing to close.
                if (myOleConnection != null && myOleConnection.State == ConnectionState.Open) myOleConnection.Close();
            }
        }



        /// <summary>
        /// Fills a new DataTable from the query. Returns null when the SQL is null or empty, or
        /// when the query fails. A query that matches no rows gives a table with no rows.
        /// </summary>
        public static DataTable GetDataTableFromConnectionString(string pConnectionString, string pSql, bool pShowErrorMessage)
        {
            if (string.IsNullOrEmpty(pSql)) return null;
            string sConnString = SQL.AttemptAutoDetectProvider(pConnectionString);
            // The adapter opens this closed connection by itself during Fill. The Close in finally
            // leaves it closed on every path.
            var myConnection = new OleDbConnection(sConnString);
            var dt = new DataTable();

            try
            {

                var myOleDbDataAdapter = new OleDbDataAdapter(pSql, myConnection);
                // The command timeout comes from SQL.GetTimeOutValue applied to the query text, so
                // it can differ from statement to statement.
                myOleDbDataAdapter.SelectCommand.CommandTimeout = SQL.GetTimeOutValue(pSql);
                myOleDbDataAdapter.Fill(dt);
                return dt;
            }
            catch (System.Exception exc)
            {
                if (pShowErrorMessage) MessageBox.Show(string.Format("Error when getting the data.\r\nSQL: {0}\r\nMessage:{1}", pSql, exc.Message), "Error occurred...");
                // Logged regardless of pShowErrorMessage, so silent callers still leave a trace of
                // the failure.
                Log.AddLogMessage(QA.LogInfoType.Error, "Error when issuing SQL on Connection: " + exc.Message + ".", null);
                return dt = null;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Sends one HTTP request and returns the whole response body as a string. Returns null
        /// when WebRequest.Create gives null or when any step throws; such errors go only to the
        /// log. pHeaders and pHeaderValues are paired by index, so pHeaderValues needs at least as
        /// many entries as pHeaders.
        /// </summary>
        public static string GetResponseFromWebService(string pUrl, string pContentType, string pMethod, string pBody, string[] pHeaders, string[] pHeaderValues)
        {
            try
            {
                WebRequest request = WebRequest.Create(pUrl);
                string sContentType = pContentType;
                string sMethod = pMethod;
                // A null or empty content type defaults to application/json, and a null or empty
                // method defaults to GET.
                if (string.IsNullOrEmpty(sContentType)) sContentType = "application/json";
                if (string.IsNullOrEmpty(sMethod)) sMethod = "GET";
                if (request != null)
                {
                    // Set the Method property of the request.
                    request.Method = sMethod;
                    // Set the ContentType property of the WebRequest.
                    request.ContentType = sContentType;
                    // Assigning through the indexer replaces any earlier value for the same header
                    // name, so with a repeated name in pHeaders the last value wins.
                    for (int i = 0; i < pHeaders.Length; i++)
                    {
                        var header = pHeaders[i];
                        var value = pHeaderValues[i];
                        request.Headers[header] = value;
                    }
                    // Convert the body to a byte array.
                    

                    if (!string.Equals(sMethod, "GET", StringComparison.OrdinalIgnoreCase))
                    {
                        // A body is written only for methods other than GET, compared
                        // case-insensitively. It is encoded as ASCII, so each non-ASCII character
                        // is sent as '?'. ContentLength is set before the request stream is
                        // opened.
                        var bodyBytes = Encoding.ASCII.GetBytes(pBody);
                        request.ContentLength = bodyBytes.Length;
                        var body = request.GetRequestStream();
                        body.Write(bodyBytes, 0, bodyBytes.Length);
                        body.Close();
                    }

                    // Blocks on the asynchronous call through Result. An error status such as 404
                    // surfaces as an exception, which the catch turns into null just like any
                    // other failure.
                    var response = request.GetResponseAsync().Result;

                    var stream = response.GetResponseStream();
                    var sr = new StreamReader(stream);
                    var result = sr.ReadToEnd();
                    return result;
                }
                return null;
            }
            catch (Exception exc)
            {
                Log.AddLogMessage(QA.LogInfoType.Error, "Error in GetResponseFromWebService()", exc);
                return null;
            }
        }

        /// <summary>
        /// Starts an Access instance through COM late binding and opens the given database. It then
        /// hands pParameters to Run as its argument array and quits. Returns true on success. On
        /// failure it shows an error box and returns false.
        /// </summary>
        public static bool RunMSAccessMacro(string pMSAccessFilePath, object[] pParameters)
        {
            object maccApp = null;
            try
            {
                maccApp = Activator.CreateInstance(Type.GetTypeFromProgID("Access.Application"));
                // The extra false and "" arguments fill OpenCurrentDatabase's exclusive and
                // password parameters, so the file is opened non-exclusively.
                OfficeLateBindingHelper.InvokeMethod(maccApp, "OpenCurrentDatabase", new object[] { pMSAccessFilePath, false, "" });
                OfficeLateBindingHelper.InvokeMethod(maccApp, "Run", pParameters);
                OfficeLateBindingHelper.InvokeMethod(maccApp, "Quit");
                // On the success path the object is released and the variable set to null, so the
                // finally block neither quits nor releases it a second time.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(maccApp);
                maccApp = null;
                return true;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error when running MSAccess Macro.\r\nMessage: " + exc.Message, "An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // The variable is still set here only when a step above threw. Quit is attempted
                // with its own errors swallowed, so the COM reference is released even if Quit
                // fails.
                if (maccApp != null)
                {
                    try { OfficeLateBindingHelper.InvokeMethod(maccApp, "Quit"); } catch { }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(maccApp);
                }
            }
        }


        /// <summary>
        /// Returns the names of columns whose .NET type name appears in pDataTypeList and whose
        /// name is not in the comma-separated pExcludeList. A null or empty type list accepts every
        /// type. The type test is a substring search in the list string: with "Int32,String", Int32
        /// and String columns pass and a DateTime column is skipped.
        /// </summary>
        public static List<string> GetColumnNames(DataTable pDataTable, string pDataTypeList, string pExcludeList)
        {
            var names = new List<string>();
            var exclude = GeneralUtil.DeSerializeStringToListOfStrings(pExcludeList, ",");
            foreach (DataColumn col in pDataTable.Columns)
            {
                if ((string.IsNullOrEmpty(pDataTypeList) || pDataTypeList.Contains(col.DataType.Name)) && !exclude.Contains(col.ColumnName)) names.Add(col.ColumnName);
            }
            // Sorted with the default string comparer, so the result no longer follows the table's
            // column order.
            names.Sort();
            return names;
        }

        /// <summary>
        /// Swaps rows and columns. The first source column's name heads column 0, and each source
        /// row's first cell becomes a new column name. Each remaining source column becomes one row
        /// that starts with that column's name. Example: columns Name, A, B with rows (x,1,2) and
        /// (y,3,4) become columns Name, x, y with rows (A,1,3) and (B,2,4). Every value is stored
        /// as a string, and two equal first-column values make Columns.Add throw.
        /// </summary>
        private static DataTable TransposeDataTable(DataTable pDataTable)
        {
            var dtNew = new DataTable();
            dtNew.Columns.Add(pDataTable.Columns[0].ColumnName.ToString());
            // this will make first column as header

            foreach (DataRow rw in pDataTable.Rows)
            {
                string f1 = rw[0].ToString();
                dtNew.Columns.Add(f1);
            }

            // Starts at 1 because source column 0 already supplied the new column headers.
            for (int cls = 1; cls <= pDataTable.Columns.Count - 1; cls++)
            {
                DataRow r1 = dtNew.NewRow();
                r1[0] = pDataTable.Columns[cls].ColumnName.ToString();
                for (int rws = 0; rws <= pDataTable.Rows.Count - 1; rws++)
                {
                    string ss = pDataTable.Rows[rws][cls].ToString();
                    // Offset by one because column 0 of the new table holds the source column's
                    // name.
                    r1[rws + 1] = ss;
                }
                dtNew.Rows.Add(r1);
            }
            return dtNew;
        }

        /// <summary>
        /// Builds a single-column table with one row per string. With pTranspose set, it instead
        /// builds one row with a column per string, named col1, col2 and so on. Example: ["a","b"]
        /// gives rows a and b under col1, or, transposed, one row (a, b) under col1 and col2. An
        /// empty list gives no rows in the plain case, and one row with no columns when transposed.
        /// </summary>
        public static DataTable StringListToDataTable(List<string> pStringList, bool pTranspose)
        {
            DataTable dt = new DataTable("DSTable");
            if (!pTranspose)
            {
                dt.Columns.Add("col1");
                dt.Columns[0].DataType = typeof(string);
            }
            else
            {
                for (int c = 0; c < pStringList.Count; c++)
                {
                    dt.Columns.Add("col" + (c + 1));
                    dt.Columns[c].DataType = typeof(string);
                }
            }

            if (pTranspose)
            {
                DataRow row = dt.NewRow();
                for (int c = 0; c < pStringList.Count; c++)
                {
                    row[c] = pStringList[c];
                }
                dt.Rows.Add(row);
            }
            else
            {
                for (int r = 0; r < pStringList.Count; r++)
                {
                    DataRow row = dt.NewRow();
                    row[0] = pStringList[r];
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }

        /// <summary>
        /// Copies each dictionary entry into a Key/Value row of string columns, in the dictionary's
        /// enumeration order. Any exception is swallowed and the table built so far is returned, so
        /// a null dictionary yields the two columns and no rows.
        /// </summary>
        public static DataTable DictionaryToDataTable(Dictionary<string, string> pDictionary)
        {
            var dt = new DataTable("DSTable");
            try
            {
                dt.Columns.Add("Key");
                dt.Columns[0].DataType = typeof(string);
                dt.Columns.Add("Value");
                dt.Columns[1].DataType = typeof(string);
                foreach (var key in pDictionary.Keys)
                {
                    var row = dt.NewRow();
                    row[0] = key;
                    row[1] = pDictionary[key];
                    dt.Rows.Add(row);
                }

            }
            catch
            {
            }

            return dt;
        }

        /// <summary>
        /// Copies the column collection into a list so callers can use list operations. The
        /// DataColumn objects themselves remain the table's own.
        /// </summary>
        public static List<DataColumn> GetColumns(DataTable pDataTable)
        {
            var list = new List<DataColumn>();
            foreach (DataColumn col in pDataTable.Columns) list.Add(col);
            return list;
        }

        /// <summary>
        /// Deduces the database type from the connection string, then delegates to the overload
        /// below.
        /// </summary>
        public static string GetCreateTableCommandText(string pConnectionString, string pTableName, DataTable pDataTable, string pExtraFieldList)
        {
            return GetCreateTableCommandText(SQL.DeduceDatabaseTypeFromConnectionString(pConnectionString), pTableName, pDataTable, pExtraFieldList);
        }
        /// <summary>
        /// Builds a CREATE TABLE statement with one definition per column. Each type is chosen by
        /// GeneralUtil.GetSQLDataTypeFromColumn for the target dialect. Column names are wrapped in
        /// double quotes for Oracle and in square brackets otherwise. pExtraFieldList is appended
        /// unchanged after a comma; it must not be null, since Trim is called on it. Example for
        /// MSSQL with columns Id and Name: CREATE TABLE T([Id] x,[Name] y), where x and y are the
        /// helper's types.
        /// </summary>
        public static string GetCreateTableCommandText(DatabaseType pDatabaseType, string pTableName, DataTable pDataTable, string pExtraFieldList)
        {
            var cols = GetColumns(pDataTable);
            var sColDefinition = "";
            foreach (DataColumn col in cols)
            {
                var sDataType = GeneralUtil.GetSQLDataTypeFromColumn(col, pDatabaseType);
                string sFormatParameter = pDatabaseType == DatabaseType.Oracle ? "\"{0}\" {1}," : "[{0}] {1},";
                sColDefinition += string.Format(sFormatParameter, col.ColumnName, sDataType);
            }
            // Drops the trailing comma left by the loop. With no columns the string stays empty
            // and nothing is removed.
            if (sColDefinition.Length > 0) sColDefinition = sColDefinition.Remove(sColDefinition.Length - 1);
            if (!string.IsNullOrEmpty(pExtraFieldList.Trim())) sColDefinition += "," + pExtraFieldList;
            var sCmd = string.Format("CREATE TABLE {0}({1})", pTableName, sColDefinition);
            return sCmd;
        }
        /// <summary>
        /// Loads the table from an XML file with DataTable.ReadXml, then scripts it through the
        /// DataTable overload.
        /// </summary>
        public static string ScriptTableContentsFromXML(string pXMLFile, string pInsertTableName, string pScriptTarget, bool pIncludeCreateTableScript, bool pShowMessages)
        {
            var dt = new DataTable(pInsertTableName);
            dt.ReadXml(pXMLFile);
            return ScriptTableContents(dt, pInsertTableName, pScriptTarget, pIncludeCreateTableScript, pShowMessages);
        }
        /// <summary>
        /// Runs the source query with error boxes enabled. A failed query gives a null table, for
        /// which the scripting overload returns an empty string.
        /// </summary>
        public static string ScriptTableContents(string pSourceConnectionString, string pSQL, string pInsertTableName, string pScriptTarget, bool pIncludeCreateTableScript, bool pShowMessages)
        {
            var dt = DatabaseHelper.GetDataTableFromConnectionString(pSourceConnectionString, pSQL, true);
            return ScriptTableContents(dt, pInsertTableName, pScriptTarget, pIncludeCreateTableScript, pShowMessages);
        }


        /// <summary>
        /// Produces script text: optionally a CREATE TABLE block, then one INSERT ... VALUES line
        /// per row, each section headed by a comment. pScriptTarget is parsed case-insensitively as
        /// a DatabaseType name and defaults to MSSQL when empty. Errors, including an unknown
        /// target name, are logged, optionally shown, and appended to the script. The text built so
        /// far is returned in every case.
        /// </summary>
        public static string ScriptTableContents(DataTable pDataTable, string pInsertTableName, string pScriptTarget, bool pIncludeCreateTableScript, bool pShowMessages)
        {
            StringBuilder sbResult = new StringBuilder();
            var databaseType = DatabaseType.MSSQL;
            try
            {
                if (!string.IsNullOrEmpty(pScriptTarget)) databaseType = (DatabaseType)Enum.Parse(typeof(DatabaseType), pScriptTarget, true);
                // Value format for GetFormattedValue: SQLORA for Oracle, the generic SQL format
                // for every other target.
                string sConnString = databaseType == DatabaseType.Oracle ? "SQLORA" : "SQL";
                if (pDataTable != null)
                {
                    if (pIncludeCreateTableScript)
                    {
                        sbResult.AppendLine("/* ------------- Script for creating table: " + pInsertTableName + " ------------- */");
                        sbResult.AppendLine(GetCreateTableCommandText(databaseType, pInsertTableName, pDataTable, ""));
                        sbResult.AppendLine();
                    }
                    sbResult.AppendLine("/* ------------- Script for inserting data for table: " + pInsertTableName + " ------------- */");
                    foreach (DataRow row in pDataTable.Rows)
                    {
                        // For MSAccess, strings longer than 253 characters are cut to 250 plus
                        // "...". Other targets pass 0, which means no limit.
                        string sFieldValues = GetSQLInsertValues(row, (databaseType == DatabaseType.MSAccess ? 253 : 0), sConnString);
                        // The INSERT names no columns, so the values must line up with the target
                        // table's column order.
                        string sThisResult = string.Format("INSERT INTO {0}{1} VALUES ({2})", pInsertTableName, "", sFieldValues);
                        sbResult.AppendLine(sThisResult);
                    }
                }
            }
            catch (System.Exception exc)
            {
                string sMessage = string.Format("Error when building script for table {0}.  Message: {1}", pInsertTableName, exc.Message);
                Log.AddLogMessage("", QA.LogInfoType.Error, sMessage);
                if (pShowMessages) MessageBox.Show(sMessage, string.Format("Error creating table {0}", pInsertTableName));
                sbResult.AppendLine(sMessage);
            }
            return sbResult.ToString();

        }
        /// <summary>
        /// Joins the wrapped names of all columns not listed in pIgnoreFieldList with ", ". The
        /// ignore list loses CRLF pairs and the space after each comma, then is padded with commas
        /// so only whole names match. For example, "A, B" becomes ",A,B,", which skips column A but
        /// keeps a column named AB. pIgnoreFieldList must not be null.
        /// </summary>
        public static string GetSQLInsertFieldList(DataTable pDataTable, string pLeftChar, string pRightChar, string pIgnoreFieldList)
        {
            var lstFields = new List<string>();
            var sIgnore = "," + pIgnoreFieldList.Replace("\r\n", "").Replace(", ", ",") + ",";
            foreach (DataColumn col in pDataTable.Columns)
            {
                if (!sIgnore.Contains("," + col.ColumnName + ",")) lstFields.Add(GetWrappedFieldName(col.ColumnName, pLeftChar, pRightChar));
            }
            return string.Join(", ", lstFields.ToArray());
        }

        /// <summary>
        /// Produces name=value pairs for an UPDATE SET clause. With brackets as wrappers a row
        /// gives, for example, [Id]=5,[Name]='x'.
        /// </summary>
        public static string GetSQLSetFieldsAndValues(DataRow pDataRow, int pMaxStringLength, string pForceDatabaseTypeFormat, string pLeftChar, string pRightChar)
        {
            return GetSQLInsertValues(pDataRow, pMaxStringLength, pForceDatabaseTypeFormat, true, pLeftChar, pRightChar, "");
        }
        /// <summary>
        /// Values in SQL format with no length limit.
        /// </summary>
        public static string GetSQLInsertValues(DataRow pDataRow)
        {
            return GetSQLInsertValues(pDataRow, 0, "");
        }
        public static string GetSQLInsertValues(DataRow pDataRow, int pMaxStringLength, string pForceDatabaseTypeFormat)
        {
            return GetSQLInsertValues(pDataRow, pMaxStringLength, pForceDatabaseTypeFormat, false, "", "", "");
        }
        /// <summary>
        /// Adds pLeftChar and pRightChar around a field name unless it already starts or ends with
        /// them, so a name is never wrapped twice. With [ and ], Name becomes [Name] while [Name]
        /// stays unchanged. An empty wrapper adds nothing on its side.
        /// </summary>
        public static string GetWrappedFieldName(string pFieldName, string pLeftChar, string pRightChar)
        {
            string sWrapped = pFieldName;
            if (!pFieldName.StartsWith(pLeftChar) && !string.IsNullOrEmpty(pLeftChar)) sWrapped = pLeftChar + pFieldName;
            if (!pFieldName.EndsWith(pRightChar) && !string.IsNullOrEmpty(pRightChar)) sWrapped += pRightChar;
            return sWrapped;
        }
        /// <summary>
        /// Formats every non-ignored column of the row with GetFormattedValue and joins the results
        /// with commas, in the table's column order. pForceDatabaseTypeFormat, such as SQLORA,
        /// replaces the default SQL format. The ignore list is matched as in GetSQLInsertFieldList.
        /// At least one column must remain, because the final Remove drops the last character of
        /// the built string.
        /// </summary>
        public static string GetSQLInsertValues(DataRow pDataRow, int pMaxStringLength, string pForceDatabaseTypeFormat, bool pIncludeSetFieldName, string pLeftChar, string pRightChar, string pIgnoreFieldList)
        {
            string sFieldValues = "";
            List<DataColumn> lstColumns = GetColumns(pDataRow.Table);
            var sIgnore = "," + pIgnoreFieldList.Replace("\r\n", "").Replace(", ", ",") + ",";
            foreach (DataColumn col in lstColumns)
            {
                if (!sIgnore.Contains("," + col.ColumnName + ",")) {
                    object value = pDataRow[col];
                    string sFormat = "SQL";
                    if (!string.IsNullOrEmpty(pForceDatabaseTypeFormat)) sFormat = pForceDatabaseTypeFormat;
                    // With pIncludeSetFieldName, each value is prefixed with its wrapped column
                    // name and "=", turning the list into SET-clause assignments.
                    string sThisValue = (pIncludeSetFieldName ? GetWrappedFieldName(col.ColumnName, pLeftChar, pRightChar) + "=" : "") + GetFormattedValue(value, sFormat, pMaxStringLength);
                    sFieldValues += sThisValue + ",";
                }
            }
            sFieldValues = sFieldValues.Remove(sFieldValues.Length - 1);
            return sFieldValues;
        }
        /// <summary>
        /// Formats with no length limit.
        /// </summary>
        public static string GetFormattedValue(object pValue, string pFormat)
        {
            return GetFormattedValue(pValue, pFormat, 0);
        }
        /// <summary>
        /// Converts a value to text according to its runtime type. An empty format gives plain
        /// ToString, or an empty string for null. A format starting with SQL, or exactly MSSQL,
        /// gives SQL literals. Any other format is used as a .NET format string for dates and
        /// numbers. A pMaxLength above zero shortens longer strings to that many characters, ending
        /// in "...".
        /// </summary>
        public static string GetFormattedValue(object pValue, string pFormat, int pMaxLength)
        {
            bool bIsSQLFormat = !string.IsNullOrEmpty(pFormat) && (pFormat.StartsWith("SQL") || pFormat == "MSSQL");
            if (string.IsNullOrEmpty(pFormat))
            {
                return pValue == null ? "" : pValue.ToString();
            }
            else if (pValue is string)
            {
                string sValue = pValue.ToString();
                // With pMaxLength 10, "abcdefghijkl" becomes "abcdefg..." — seven characters plus
                // three dots, ten in all.
                if (pMaxLength > 0 && sValue.Length > pMaxLength) sValue = sValue.Substring(0, pMaxLength - 3) + "...";
                // Embedded single quotes are doubled inside the quotes, so it's becomes 'it''s'.
                if (bIsSQLFormat) sValue = "'" + sValue.Replace("'", "''") + "'";
                return sValue;
            }
            else if (pValue is Guid)
            {
                string sValue = pValue.ToString();
                // For Guids, SQLMSACCESSGUID wraps the value in braces, SQLORA strips the dashes
                // and quotes it, and other SQL formats quote the dashed form. Non-SQL formats keep
                // plain ToString.
                if (pFormat == "SQLMSACCESSGUID") return "{" + sValue + "}";
                else if (pFormat == "SQLORA") return "'" + sValue.Replace("-", "") + "'";
                else if (bIsSQLFormat) return "'" + sValue + "'";
                else return sValue;
            }
            else if (pValue is DateTime)
            {
                if (bIsSQLFormat)
                {
                    // Uses the non-Oracle yyyy-MM-dd form, so the time of day is dropped. For
                    // SQLORA the date is wrapped in to_date with the matching mask. An empty
                    // result becomes Null.
                    var sValue = DatabaseHelper.Convert_Date_To_Universal_SQL_Date_Format((DateTime)pValue, false);
                    if (pFormat == "SQLORA" && !string.IsNullOrEmpty(sValue)) return string.Format("to_date('{0}', 'yyyy-mm-dd')", sValue);
                    else
                    {
                        if (string.IsNullOrEmpty(sValue)) sValue = "Null"; else sValue = "'" + sValue + "'";
                        return sValue;
                    }
                }
                else return ((DateTime)pValue).ToString(pFormat);
            }
            else if (pValue is int || pValue is Int16 || pValue is byte)
            {
                // int, Int16 and byte values are written with plain ToString in SQL formats.
                // Otherwise they are widened to int and formatted with pFormat, so "D5" turns 42
                // into 00042.
                if (bIsSQLFormat) return pValue == null ? "Null" : pValue.ToString();
                else return Convert.ToInt32(pValue).ToString(pFormat);
            }
            else if (pValue is double)
            {
                // Plain ToString follows the current culture and may use a decimal comma.
                // Replacing it with a dot keeps the SQL literal valid, so 1,5 becomes 1.5. The
                // default format writes no group separators, so only the decimal mark is affected.
                if (bIsSQLFormat) return ((double)pValue).ToString().Replace(',', '.');
                else return ((double)pValue).ToString(pFormat);
            }
            else if (pValue is float)
            {
                if (bIsSQLFormat) return ((float)pValue).ToString().Replace(',', '.');
                else return ((float)pValue).ToString(pFormat);
            }
            else if (pValue is decimal)
            {
                if (bIsSQLFormat) return ((decimal)pValue).ToString().Replace(',', '.');
                else return ((decimal)pValue).ToString(pFormat);
            }
            else if (pValue is bool)
            {
                // Booleans become 1 or 0 in SQL formats and True or False otherwise.
                if (bIsSQLFormat) return (bool)pValue ? "1" : "0";
                else return pValue.ToString();
            }
            else if (pValue is byte[])
            {
                byte[] bytes = (pValue as byte[]);
                // Byte arrays become a hex literal under every non-empty format; the two bytes 10
                // and 255 give 0x0AFF.
                return "0x" + BitConverter.ToString(bytes).Replace("-", "");
            }
            else
            {
                // DBNull, long and every other unlisted type end up here. In SQL formats only long
                // is written as digits; everything else, DBNull included, becomes Null.
                if (bIsSQLFormat) return pValue is long ? pValue.ToString() : "Null";
                else return pValue.ToString();
            }

        }
        /// <summary>
        /// Formats a date as yyyy-MM-dd. With pOracleFormat it uses dd-MMM-yyyy with US English
        /// month abbreviations, independent of the current culture. A formatting exception yields
        /// an empty string, which GetFormattedValue turns into Null.
        /// </summary>
        public static string Convert_Date_To_Universal_SQL_Date_Format(DateTime pDate, bool pOracleFormat)
        {
            string result = "";
            try
            {
                if (pOracleFormat) result = pDate.ToString("dd-MMM-yyyy", new System.Globalization.CultureInfo("en-US", false));
                else result = pDate.ToString("yyyy-MM-dd");
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Creates or refreshes a table from pDataTable and fills it with one INSERT per row inside
        /// a transaction. When the data has no SnapshotID column, SnapshotID and SnapshotDate
        /// columns are added, and each row gets pSnapshotID plus the load time. An existing table
        /// is either dropped and rebuilt (pOverWrite) or kept, with its rows for this snapshot
        /// deleted first. Returns an empty string on success, a cancellation text if the user
        /// declines, or an error message.
        /// </summary>
        public static string CreateTable(string pConnectionString, DataTable pDataTable, bool pOverWrite, string pTableName, string pSnapshotID, bool pConfirmOverwrite, bool pShowMessages)
        {

            var sStatus = "";

            // Checked before any connection work, so an empty name returns at once.
            if (String.IsNullOrEmpty(pTableName))
            {
                sStatus = "Cannot create table because no table name was defined...";
                if (pShowMessages) MessageBox.Show(sStatus, "No tablename given");
                return sStatus;
            }

            var sConnString = SQL.AttemptAutoDetectProvider(pConnectionString);
            var databaseType = SQL.DeduceDatabaseTypeFromConnectionString(sConnString);
            // Oracle gets the SQLORA value format and double-quoted identifiers. Every other
            // database uses the generic SQL format and unquoted snapshot column names.
            string format = databaseType == DatabaseType.Oracle ? "SQLORA" : "SQL";
            var sQuote = (format == "SQLORA" ? "\"" : "");
            // The name passes through SQL.StripIllegalChars and loses every $, so the created
            // table's name can differ from pTableName.
            var sTable = SQL.StripIllegalChars(pTableName);
            sTable = sTable.Replace("$", "");
            string sSnapshotID = "SnapshotID";
            if (format == "SQLORA")
            {
                sTable = "\"" + sTable + "\"";
                sSnapshotID = "\"" + sSnapshotID + "\"";
            }
            // Single quotes in the snapshot ID are doubled because the value is spliced into the
            // WHERE clauses and INSERT statements below. A null ID becomes an empty one.
            var sSnapshotValue = (pSnapshotID ?? "").Replace("'", "''");

            // Serves only as an existence probe: if this SELECT throws, the table is treated as
            // absent.
            var sCheckSQL = string.Format("SELECT COUNT(*) FROM {0}", sTable);
            var sCheckSnapshotID = string.Format("SELECT COUNT(*) FROM {0} WHERE " + sSnapshotID + "='{1}'", sTable, sSnapshotValue);
            var sDeleteSnapshotID = string.Format("DELETE FROM {0} WHERE " + sSnapshotID + "='{1}'", sTable, sSnapshotValue);
            var sDropTable = string.Format("DROP TABLE {0}", sTable);
            object exist;
            bool TableExistsInDatabase = false;
            bool SnapshotExistsInDatabase = false;

            string sSnapDef = "";

            if (!pDataTable.Columns.Contains("SnapshotID"))
            {
                // Extra definitions for the CREATE TABLE. The date column is DATE for Oracle and
                // DATETIME elsewhere, the latter formed by appending TIME.
                sSnapDef = sQuote + "SnapshotID" + sQuote + " VARCHAR(255), " + sQuote + "SnapshotDate" + sQuote + " DATE" + (databaseType != DatabaseType.Oracle ? "TIME" : "");
            }

            // Picks the dialect from the adjusted connection string. sTable is already quoted for
            // Oracle, and the overload adds no quoting of its own to the table name.
            var sCreateNew = GetCreateTableCommandText(sConnString, sTable, pDataTable, sSnapDef);

            // An open failure is logged and its message returned before any command runs.
            var myOleConnection = new OleDbConnection(sConnString);
            OleDbCommand myCommand = null;

            try
            {
                myOleConnection.Open();
            }
            catch (System.Exception exc)
            {
                var sMsg = string.Format("Create Table failed:\r\nConnection: {0}\r\nError Message: {1}", sConnString, exc.Message);
                Log.AddLogMessage("", QA.LogInfoType.Error, sMsg);
                if (pShowMessages) MessageBox.Show(sMsg, "Error creating table " + sTable);
                return sMsg;
            }

            //If it exist, delete content first
            try
            {
                // Created here and reused for the create, drop, delete and insert statements
                // below.
                myCommand = myOleConnection.CreateCommand();
                myCommand.CommandText = sCheckSQL;
                exist = myCommand.ExecuteScalar();
                TableExistsInDatabase = true;
            }
            catch (System.Exception)
            {
                TableExistsInDatabase = false;
            }

            // A missing table is created from the data's schema plus any snapshot columns. A
            // failure logs both the error and the full statement.
            if (!TableExistsInDatabase)
            {

                try
                {
                    myCommand.CommandText = sCreateNew;
                    myCommand.ExecuteNonQuery();
                }
                catch (System.Exception exc)
                {
                    sStatus = string.Format("Error when creating table {0}.  Error Message: {1}", sTable, exc.Message);
                    Log.AddLogMessage("", QA.LogInfoType.Error, sStatus);
                    Log.AddLogMessage("", QA.LogInfoType.Error, string.Format("Create table statement (see line below): {0}", sCreateNew));
                    if (pShowMessages) MessageBox.Show(sStatus, "Error creating table " + sTable);
                    return sStatus;
                }
            }
            else
            {
                // With overwrite, the table is dropped and rebuilt from the current schema, after
                // an optional OK/Cancel prompt. Without it, the existing table is kept and only
                // this snapshot's rows are replaced.
                if (pOverWrite)
                {
                    if (pConfirmOverwrite)
                    {
                        if (MessageBox.Show(string.Format("The table {0} already exists in the database.\r\nDo you wish to overwrite it permanently?", sTable), "Confirm Permanent Overwrite", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return "Create table command was cancelled by user.";
                    }
                    myCommand.CommandText = sDropTable;
                    myCommand.ExecuteNonQuery();

                    myCommand.CommandText = sCreateNew;
                    myCommand.ExecuteNonQuery();
                }
                else
                {
                    myCommand.CommandText = sCheckSnapshotID;
                    exist = myCommand.ExecuteScalar();
                    // Convert.ToInt32 accepts whichever numeric type the provider returns for
                    // COUNT(*).
                    SnapshotExistsInDatabase = Convert.ToInt32(exist) > 0;
                    if (SnapshotExistsInDatabase)
                    {
                        DialogResult Answer = DialogResult.OK;
                        // Without pConfirmOverwrite the answer stays OK, so the old snapshot rows
                        // are deleted without asking.
                        if (pConfirmOverwrite) Answer = MessageBox.Show(string.Format("A MapTable already exists for '{0}'. Please confirm overwrite?", pSnapshotID), "Confirm Overwrite", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (Answer == DialogResult.OK)
                        {
                            myCommand.CommandText = sDeleteSnapshotID;
                            myCommand.ExecuteNonQuery();
                        }
                        else
                        {
                            return "CANCELLED";
                        }
                    }
                }
            }

            //Fill the tables
            try
            {

                string sInsert = "";
                int iTotal = pDataTable.Rows.Count;
                int iCount = 0;
                // One timestamp for the whole run, formatted with the invariant culture, so every
                // row of this load carries the same SnapshotDate to the minute.
                var sSnapshotDate = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "'";
                string sFields = "";

                Log.AddLogMessage("", QA.LogInfoType.Info, "DatabaseHelper.CreateTable() started...");
                // All inserts share one transaction, and Commit is reached only if every insert
                // succeeds.
                var trans = myOleConnection.BeginTransaction();
                foreach (DataRow myDataRow in pDataTable.Rows)
                {
                    iCount++;
                    // Strings longer than 253 characters are cut to 250 plus "...".
                    var sFieldValues = GetSQLInsertValues(myDataRow, 253, format);
                    // Snapshot values follow the row values only when the snapshot columns were
                    // added, which matches the CREATE TABLE order of data columns first, then
                    // SnapshotID and SnapshotDate. sFields stays empty, so no column list is
                    // written.
                    sInsert = string.Format("INSERT INTO {0}{1} VALUES ({2})", sTable, sFields, string.IsNullOrEmpty(sSnapDef) ? sFieldValues : string.Format("{0},'{1}',{2}", sFieldValues, sSnapshotValue, sSnapshotDate));
                    try
                    {
                        myCommand.CommandText = sInsert;
                        myCommand.Transaction = trans;
                        myCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception exc)
                    {
                        sStatus = string.Format("Error when inserting data in table {0}.  Message: {1}", sTable, exc.Message);
                        Log.AddLogMessage("", QA.LogInfoType.Error, sStatus);
                        Log.AddLogMessage("", QA.LogInfoType.Error, string.Format("Insert SQL that failed (see line below): {0}", sInsert));
                        if (pShowMessages) MessageBox.Show(sStatus, string.Format("Error creating table {0}", sTable));
                        // The first failing row ends the load and returns its error before Commit.
                        return sStatus;
                    }
                }
                trans.Commit();
                Log.AddLogMessage("", QA.LogInfoType.Info, "DatabaseHelper.CreateTable() executed successfully");
            }
            catch (System.Exception exc)
            {
                sStatus = string.Format("Error when inserting data in table {0}.  Message: {1}", sTable, exc.Message);
                Log.AddLogMessage("", QA.LogInfoType.Error, sStatus);
                if (pShowMessages) MessageBox.Show(sStatus, string.Format("Error creating table {0}", sTable));
            }
            finally
            {
                // Per OleDbConnection behaviour, Close rolls back a transaction that was not
                // committed.
                myOleConnection.Close();

            }


            // Success is judged by an empty status. The non-short-circuit & gives the same result
            // as && here.
            if (pShowMessages & sStatus.Length == 0) MessageBox.Show(string.Format("Table {0} was successfully created...", sTable));
            return sStatus;
        }


        /// <summary>
        /// When pCreateTableName is empty, runs pCommandText as is through ExecuteScalar and
        /// discards the result. Otherwise pCommandText is used as a column definition list: the
        /// table is created if a SELECT on it fails. If it exists and pShowMessage is set, the
        /// table is dropped and recreated after the user confirms. Returns an empty string on
        /// success, or an error message.
        /// </summary>
        public static string RunCommand(string pConnectionString, string pCommandText, string pCreateTableName, bool pShowMessage)
        {
            string sConnString = SQL.AttemptAutoDetectProvider(pConnectionString);

            // Dollar signs are removed from the table name. A null name throws here, so callers
            // pass an empty string to run a plain command.
            string sfCreateTableName = pCreateTableName.Replace("$", "");

            string sfCommand = pCommandText;
            string sStatus = "";

            OleDbConnection myConnection = new OleDbConnection(sConnString);

            var SelectCommand = string.Format("SELECT * FROM {0}", sfCreateTableName);
            var DropCommand = string.Format("DROP TABLE {0}", sfCreateTableName);
            // pCommandText is placed inside the CREATE TABLE parentheses, so on the create path it
            // must be a column definition list.
            var CreateCommand = string.Format("CREATE TABLE {0} ({1})", sfCreateTableName, pCommandText);

            // Opened outside the try, so an open failure propagates to the caller instead of
            // becoming a status message.
            myConnection.Open();
            OleDbCommand myCommand = myConnection.CreateCommand();
            object exist = null;
            bool bExist = false;

            try
            {
                if (string.IsNullOrEmpty(sfCreateTableName))
                {
                    myCommand.CommandText = sfCommand;
                    exist = myCommand.ExecuteScalar();
                }
                else
                {
                    try
                    {
                        // A SELECT * that completes without throwing counts as proof that the
                        // table exists.
                        myCommand.CommandText = SelectCommand;
                        myCommand.ExecuteScalar();
                        bExist = true;
                    }
                    catch (System.Exception)
                    {
                        bExist = false;
                    }

                    if (!bExist)
                    {
                        try
                        {
                            myCommand.CommandText = CreateCommand;
                            myCommand.ExecuteNonQuery();
                        }
                        catch (System.Exception exc)
                        {
                            sStatus = string.Format("Error when creating {0} table.  Message: {1}\r\nCreate Table Command: {2}", sfCreateTableName, exc.Message, CreateCommand);
                            Log.AddLogMessage("", QA.LogInfoType.Error, sStatus);
                            // This box appears regardless of pShowMessage.
                            MessageBox.Show(sStatus, "Error when creating table", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Without pShowMessage an existing table is left untouched and no status
                        // is set.
                        if (pShowMessage)
                        {
                            if (MessageBox.Show("The table " + sfCreateTableName + " exists.  Do you wish to overwrite it?", "Confirm Overwrite", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                myCommand.CommandText = DropCommand;
                                myCommand.ExecuteNonQuery();

                                myCommand.CommandText = CreateCommand;
                                myCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                sStatus = "Error occurred when running command.\r\nMessage: " + exc.Message;
                if (pShowMessage) MessageBox.Show(sStatus, "Error when running command", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                myConnection.Close();
            }

            // The success box appears only when the status is empty and pShowMessage is set.
            if (string.IsNullOrEmpty(sStatus) & pShowMessage) MessageBox.Show("Command executed successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return sStatus;
        }

        public static int RunRowSQLFromGridView(DevExpress.XtraGrid.Views.Grid.GridView pGridView, Configuration.SqlDataConnectionBase pConnection, string pSQLTextFormatString, string pMode)
        {
            return RunRowSQLFromGridView(pGridView, pConnection, pSQLTextFormatString, pMode, "");
        }

        /// <summary>
        /// Runs one SQL statement per qualifying grid row, or appends the statements to a file when
        /// pWriteSQLtoThisFile is set. Returns the number of rows handled, or -1 after the first
        /// failure, which is logged together with the failing SQL. A target starting with
        /// &lt;SHEET&gt; is neither deleted nor written to, yet its rows are still counted.
        /// </summary>
        public static int RunRowSQLFromGridView(DevExpress.XtraGrid.Views.Grid.GridView pGridView, Configuration.SqlDataConnectionBase pConnection, string pSQLTextFormatString, string pMode, string pWriteSQLtoThisFile)
        {
            #region
            DevExpress.XtraGrid.Views.Grid.GridView myDataView = pGridView;
            Cursor cCur = Cursor.Current;
            // The previous cursor is saved here and restored in finally on every exit path.
            Cursor.Current = Cursors.WaitCursor;
            string SQL = "";
            try
            {
                if (!string.IsNullOrEmpty(pWriteSQLtoThisFile) && !pWriteSQLtoThisFile.StartsWith("<SHEET>"))
                {
                    // An existing output file is deleted first, so the file holds only this run's
                    // statements.
                    if (System.IO.File.Exists(pWriteSQLtoThisFile)) System.IO.File.Delete(pWriteSQLtoThisFile);
                }

                // pMode is ALL, VISIBLE, SELECTED, or a spec of the form FILTER|column|a|b|c. Five
                // pipes are appended so indexes 0 to 4 always exist even when parts are missing.
                // The column's cell value goes to GeneralUtil.Return_Boolean_From_Operator_Action
                // with the parts in the order b, c, a.
                var sFilter = (pMode + "|||||").Split("|".ToCharArray());
                object oValue = null;


                // Every [ and ] in the template becomes a brace, so WHERE Id=[Id] turns into WHERE
                // Id={Id} before it is passed with the row to GridUtil.GetFormattedString.
                var sSQL = pSQLTextFormatString.Replace("[", "{").Replace("]", "}");

                int iCount = 0;
                for (int i = 0; i < myDataView.RowCount; i++)
                {
                    bool okToExecute = false;
                    if (pMode.ToUpper() == "ALL") okToExecute = true;
                    else if (pMode.ToUpper() == "VISIBLE" && myDataView.IsRowVisible(i) == DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible) okToExecute = true;
                    else if (pMode.ToUpper() == "SELECTED" && myDataView.IsRowSelected(i)) okToExecute = true;
                    else if (sFilter[0].ToUpper() == "FILTER")
                    {
                        oValue = pGridView.GetRowCellValue(i, sFilter[1]);
                        okToExecute = GeneralUtil.Return_Boolean_From_Operator_Action(oValue, sFilter[3], sFilter[4], sFilter[2]);
                    }

                    // The grid's new-item row is skipped even when the mode selects it.
                    if (okToExecute && !myDataView.IsNewItemRow(i))
                    {
                        DataRow drValues = myDataView.GetDataRow(i);
                        SQL = GridUtil.GetFormattedString(drValues, sSQL);
                        if (string.IsNullOrEmpty(pWriteSQLtoThisFile)) pConnection.Execute(SQL);
                        else
                        {
                            // Statements are appended one per line, each followed by CRLF.
                            if (!pWriteSQLtoThisFile.StartsWith("<SHEET>")) System.IO.File.AppendAllText(pWriteSQLtoThisFile, SQL + "\r\n");
                        }
                        iCount++;
                    }
                }
                return iCount;
            }
            catch (System.Exception exc)
            {
                Log.AddLogMessage(QA.LogInfoType.Error, "Error in RunRowSQLFromGridView(). SQL: " + SQL, exc);
                return -1;
            }
            finally
            {

                Cursor.Current = cCur;
            }
            #endregion
        }
        public static List<string> RunRowSQLFromDataView(System.Data.DataView pDataView, Configuration.SqlDataConnectionBase pConnection, string pSQLTextFormatString)
        {
            return RunRowSQLFromDataView(pDataView, pConnection, pSQLTextFormatString, "", "", false, "");
        }
        /// <summary>
        /// Builds one SQL statement per view row from a template, optionally filtered. Each
        /// statement is executed, written to a log file, or both, and every generated statement is
        /// returned. |FIELDLIST| becomes the wrapped column list, |FIELDVALUES| the row's values,
        /// and |SETFIELDVALUES| name=value pairs. Bracketed names go to
        /// GridUtil.GetFormattedString. On the first error the list is replaced by a single #ERROR#
        /// entry.
        /// </summary>
        public static List<string> RunRowSQLFromDataView(System.Data.DataView pDataView, Configuration.SqlDataConnectionBase pConnection, string pSQLTextFormatString, string pFilter, string pWriteSQLtoThisFile, bool pWriteToFileOnly, string pIgnoreFieldList)
        {
            #region
            var resultList = new List<string>();
            // An empty template returns an empty list before the cursor is touched.
            if (string.IsNullOrEmpty(pSQLTextFormatString)) return resultList;
            Cursor cCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            string SQL = "";
            string sFileName = pWriteSQLtoThisFile;
            var dtStart = DateTime.Now;

            var sSQL = pSQLTextFormatString.Replace("[", "{").Replace("]", "}");

            int iCount = 0;
            // Identifier wrappers follow the connection's dialect: brackets for MSSQL, double
            // quotes for Oracle, none for any other.
            var sLeftChar = (pConnection.DatabaseType == DatabaseType.MSSQL ? "[" : (pConnection.DatabaseType == DatabaseType.Oracle ? "\"" : ""));
            var sRightChar = (pConnection.DatabaseType == DatabaseType.MSSQL ? "]" : (pConnection.DatabaseType == DatabaseType.Oracle ? "\"" : ""));

            try
            {
                if (!string.IsNullOrEmpty(sFileName) && !sFileName.StartsWith("<SHEET>"))
                {
                    // %temp% is replaced by the temp folder path without its trailing separator,
                    // so %temp%\out.sql lands inside that folder.
                    sFileName = sFileName.Replace("%temp%", System.IO.Path.GetTempPath().Substring(0, System.IO.Path.GetTempPath().Length - 1));
                    if (System.IO.File.Exists(sFileName)) System.IO.File.Delete(sFileName);
                }

                // The filter spec is column|a|b|c, padded with pipes so four parts always exist.
                // The column's value and the parts go to
                // GeneralUtil.Return_Boolean_From_Operator_Action in the order b, c, a.
                var sFilter = (pFilter + "|||||").Split("|".ToCharArray());

                if (!string.IsNullOrEmpty(sFileName) && !sFileName.StartsWith("<SHEET>")) System.IO.File.AppendAllText(sFileName, "/*\r\nLog when generating SQL:s from DataView on " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ". Formatstring for row: " + sSQL + "\r\n*/\r\n");

                // The field list is the same for every row, so it is substituted once, before the
                // loop.
                sSQL = sSQL.Replace("|FIELDLIST|", GetSQLInsertFieldList(pDataView.Table, sLeftChar, sRightChar, pIgnoreFieldList));

                foreach (DataRowView drvValues in pDataView)
                {
                    var okToExecute = true;
                    if (!string.IsNullOrEmpty(pFilter))
                    {
                        okToExecute = GeneralUtil.Return_Boolean_From_Operator_Action(drvValues[sFilter[0]], sFilter[2], sFilter[3], sFilter[1]);
                    }
                    if (okToExecute)
                    {
                        // Both value placeholders are filled per row, with SQLORA formatting for
                        // Oracle and SQL otherwise, and with no length limit.
                        SQL = sSQL.Replace("|FIELDVALUES|", GetSQLInsertValues(drvValues.Row, 0, (pConnection.DatabaseType == DatabaseType.Oracle ? "SQLORA" : "SQL"), false, sLeftChar, sRightChar, pIgnoreFieldList));
                        SQL = SQL.Replace("|SETFIELDVALUES|", GetSQLInsertValues(drvValues.Row, 0, (pConnection.DatabaseType == DatabaseType.Oracle ? "SQLORA" : "SQL"), true, sLeftChar, sRightChar, pIgnoreFieldList));
                        SQL = GridUtil.GetFormattedString(drvValues.Row, SQL);
                        // Every <CR> marker becomes <NEWSQL> in the statement that is written,
                        // executed and returned.
                        SQL = SQL.Replace("<CR>", "<NEWSQL>");
                        // A null file name throws here; the short overload passes an empty string,
                        // which passes this test. With a <SHEET> target, nothing is written or
                        // executed and the statement is only collected.
                        if (!sFileName.StartsWith("<SHEET>"))
                        {
                            if (!string.IsNullOrEmpty(pWriteSQLtoThisFile)) System.IO.File.AppendAllText(sFileName, string.Format("-- #{0}:\r\n{1}\r\n", iCount + 1, SQL));
                            if (!pWriteToFileOnly) pConnection.Execute(SQL);
                        }
                        resultList.Add(SQL);
                    }
                    // Counts every row, filtered or not, so file entries are numbered by view
                    // position and the error text reports the zero-based position of the failing
                    // row.
                    iCount++;
                }
                return resultList;
            }
            catch (System.Exception exc)
            {
                Log.AddLogMessage(QA.LogInfoType.Error, "Error in RunRowSQLFromDataView(). SQL: " + SQL, exc);
                if (!string.IsNullOrEmpty(sFileName) && !sFileName.StartsWith("<SHEET>")) System.IO.File.AppendAllText(sFileName, "-- Error running SQL: " + exc.Message + "\r\n");
                resultList.Clear();
                resultList.Add(string.Format("#ERROR# executing row {0} of {1}: {2}\r\nMessage: {3}", iCount, pDataView.Count, SQL, exc.Message));
                return resultList;
            }
            finally
            {

                Cursor.Current = cCur;
                // A completion note with the elapsed milliseconds, written with group separators,
                // is appended whether or not the run succeeded.
                if (!string.IsNullOrEmpty(sFileName) && !sFileName.StartsWith("<SHEET>")) System.IO.File.AppendAllText(sFileName, "-- Completed (but not necessarily with success) on " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " (" + DateTime.Now.Subtract(dtStart).TotalMilliseconds.ToString("n0") + " ms).");
            }
            #endregion
        }

    }
}
