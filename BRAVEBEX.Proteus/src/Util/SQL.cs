/*
 * Static helpers for building SQL text over OLE DB. They guess the database engine or the OLE DB
 * provider from a connection string, pull out its Data Source, and read a per-statement timeout
 * marker. They also turn .NET values into SQL literals and table names into quoted names. The
 * object-level SqlFormat dispatches by runtime type to protected typed overloads, which choose
 * NULL, quoting and syntax for each engine, and SqlCompare reuses the string and binary formatters
 * to decide equality.
 */
using System;
using System.Data.OleDb;
using BRAVEBEX.QA;
using System.Globalization;
using BRAVEBEX.Proteus.Configuration.Data;

namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// Various static methods for dealing with DataProviders.
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// pConnectionString must not be null. Matching is a case-insensitive substring search in
        /// this order, and a string that matches none of the tests is taken as MSAccess; for
        /// example, "Provider=SQLOLEDB;..." gives MSSQL.
        /// </summary>
        public static DatabaseType DeduceDatabaseTypeFromConnectionString(string pConnectionString)
        {
            string lConnectionString = pConnectionString.ToLower();
            DatabaseType lDBType = DatabaseType.MSAccess;
            if (lConnectionString.Contains("msdaora"))
                lDBType = DatabaseType.Oracle;
            else if (lConnectionString.Contains("oraoledb"))
                lDBType = DatabaseType.Oracle;
            else if (lConnectionString.Contains("sqlncli"))
                lDBType = DatabaseType.MSSQL;
            else if (lConnectionString.Contains("sqloledb"))
                lDBType = DatabaseType.MSSQL;
            else if (lConnectionString.Contains("sql server"))
                lDBType = DatabaseType.MSSQL;
            else if (lConnectionString.Contains("oracle"))
                lDBType = DatabaseType.Oracle;
            return lDBType;
        }

        /// <summary>
        /// Rewrites a connection string that begins with Provider=AutoDetect into one that names a
        /// concrete OLE DB provider, chosen from the file type it mentions. Any other string comes
        /// back after only the GeneralUtil.GetRelativeRepositoryFolder step.
        /// </summary>
        public static string AttemptAutoDetectProvider(string pConnString)
        {
            string lAutoDetect = "Provider=AutoDetect";
            bool lOptimizeFor32Bit = false;

            string lConnectionString = GeneralUtil.GetRelativeRepositoryFolder(pConnString);

            if (lConnectionString.ToUpper().StartsWith(lAutoDetect.ToUpper()))
            {
                // 19 is the length of "Provider=AutoDetect", so only the rest is kept: ";Data
                // Source=C:\a.accdb" becomes "Provider=Microsoft.ACE.OLEDB.12.0;Data
                // Source=C:\a.accdb". Each extension test is a plain Contains check on the whole
                // string, so the first branch that matches wins.
                lConnectionString = lConnectionString.Substring(19);

                // Look for extension
                if (lConnectionString.ToUpper().Contains(".ACCDB"))
                    lConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0" + lConnectionString;
                else if (lConnectionString.ToUpper().Contains(".MDB"))
                {
                    lConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0" + lConnectionString;
                    // Flags .MDB for the check at the end: when PROCESSOR_ARCHITECTURE is not x86,
                    // the Jet provider is swapped for ACE.
                    lOptimizeFor32Bit = true;
                }
                else if (lConnectionString.ToUpper().Contains(".XLSX") || lConnectionString.ToUpper().Contains(".XLSM"))
                    lConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0" + lConnectionString;
                else if (lConnectionString.ToUpper().Contains(".XLS"))
                {
                    // This branch is reached only for .XLS, because .XLSX and .XLSM, which both
                    // contain .XLS, are tested first.
                    lConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0" + lConnectionString;
                    lOptimizeFor32Bit = true;
                }
                else if (lConnectionString.ToUpper().Contains(".HTML"))
                    lConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0" + lConnectionString;
                else if (lConnectionString.ToUpper().Contains(".MPP"))
                    lConnectionString = "Provider=Microsoft.Project.OLEDB.11.0" + lConnectionString;
                // No extension - must be Quoted Text
                else if (lConnectionString.ToUpper().Contains("\"TEXT"))
                {   // If 32-bit OS - use JET otherwise, assume it is 64-bit and use ACE OLED
                    // Quoted-text sources with no extension take their provider from the process
                    // bitness: ACE in a 64-bit process and Jet otherwise.
                    if (Environment.Is64BitProcess) // Check for 64-bit OS, but running a 32-bit exe - this fails, so no optimization
                        lConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0" + lConnectionString;
                    else
                        lConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0" + lConnectionString;
                }
                else
                {
                    // Any other input is logged and then raised as an exception, so callers must
                    // handle a failed detection.
                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "The Provider could not be autodetected!");
                    throw new Exception("Error: The Provider could not be autodetected!");
                }
                // With 64bit OS's you need to get the exe running Proteus for a given user to run as x86 not x64, which is 32 bit mode
                if (lOptimizeFor32Bit && Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") != "x86") //Run as 32-bit version
                    lConnectionString = lConnectionString.Replace("Provider=Microsoft.Jet.OLEDB.4.0", "Provider=Microsoft.ACE.OLEDB.12.0");
            }
            return lConnectionString;
        }

        /// <summary>
        /// Parses a connection string to get the Data Source (Where) into which Proteus
        /// is writing.  Mostly used to find out which .mdb a given Proteus app is
        /// using in order to deduce where to get help.
        /// </summary>
        /// <param name="pConnectionString">An OLE or other database connection string</param>
        /// <returns>The Data Source value of that connection string</returns>
        public static string GetDataSourceFromConnectionString(string pConnectionString)
        {
            string lResult = "";

            string lDataSourceStr = "Data Source=";
            int lPosDataSource = pConnectionString.IndexOf(lDataSourceStr, StringComparison.CurrentCultureIgnoreCase);
            // Appending ';' supplies a terminator when Data Source is the last pair. For "Data
            // Source=a.mdb", ';' is found at 17 and the value starts at 12, giving "a.mdb"; a
            // string with no Data Source returns an empty string.
            int lPosSemi = lPosDataSource >= 0 ? (pConnectionString + ";").IndexOf(";", lPosDataSource) : -1;
            int lPosWhere = lPosDataSource + lDataSourceStr.Length;

            if (lPosDataSource >= 0 && lPosSemi > 0)
                lResult = pConnectionString.Substring(lPosWhere, lPosSemi - lPosWhere).Trim();
            return lResult;
        }

        public static string StripIllegalChars(string pInput)
        {
            string lResult = pInput;
            // Removes spaces, hyphens, slashes, backslashes and ampersands; for example, "Sales &
            // Ops-2" becomes "SalesOps2".
            lResult = lResult.Replace(" ", "").Replace("-", "").Replace("/", "").Replace("\\", "").Replace("&", "");
            return lResult;
        }

        public static int GetTimeOutValue(string pSql)
        {
            int lTimeOutValue = 30;
            string TEXT_BEFORE_TIMEOUT_VALUE = "/*[Timeout=";
            string TEXT_AFTER_TIMEOUT_VALUE = "]*/";

            int lPosStartValue = pSql.IndexOf(TEXT_BEFORE_TIMEOUT_VALUE);
            if (lPosStartValue != -1)
            {
                int lPosEndValue = pSql.IndexOf(TEXT_AFTER_TIMEOUT_VALUE, lPosStartValue + TEXT_BEFORE_TIMEOUT_VALUE.Length);
                if (lPosEndValue != -1)
                {
                    string lValue = pSql.Substring(lPosStartValue + TEXT_BEFORE_TIMEOUT_VALUE.Length, lPosEndValue - lPosStartValue - TEXT_BEFORE_TIMEOUT_VALUE.Length);
                    lTimeOutValue = GeneralUtil.SafeConvertToInt(lValue, lTimeOutValue);
                }
            }
            return lTimeOutValue;
        }

        /// <summary>
        /// Two nulls (null or DBNull) are equal, and a single null is unequal. Otherwise both
        /// values must have the same runtime type from the list below, so an Int32 against an Int16
        /// of the same value, or any unlisted type, throws. Strings are compared as their
        /// Access-style quoted literals.
        /// </summary>
        public static bool SqlCompare(object pValue1, object pValue2)
        {
            bool lValue1Null = (pValue1 == null || pValue1 == DBNull.Value);
            bool lValue2Null = (pValue2 == null || pValue2 == DBNull.Value);
            if (lValue1Null && lValue2Null)
                return true;
            else if (lValue1Null && !lValue2Null || !lValue1Null && lValue2Null)
                return false; // Don't compare nullable values

            else if (pValue1 is string && pValue2 is string)
                return SqlFormat((string)pValue1, DatabaseType.MSAccess).CompareTo(SqlFormat((string)pValue2, DatabaseType.MSAccess)) == 0;
            else if (pValue1 is Int32 && pValue2 is Int32)
                return (Int32)pValue1 == (Int32)pValue2;
            else if (pValue1 is Int16 && pValue2 is Int16)
                return (Int16)pValue1 == (Int16)pValue2;
            else if (pValue1 is byte && pValue2 is byte)
                return (byte)pValue1 == (byte)pValue2;
            else if (pValue1 is DateTime && pValue2 is DateTime)
                return (DateTime)pValue1 == (DateTime)pValue2;
            else if (pValue1 is Guid && pValue2 is Guid)
                return (Guid)pValue1 == (Guid)pValue2;
            else if (pValue1 is Double && pValue2 is Double)
                return (Double)pValue1 == (Double)pValue2;
            else if (pValue1 is Decimal && pValue2 is Decimal)
                return (Decimal)pValue1 == (Decimal)pValue2;
            else if (pValue1 is Single && pValue2 is Single)
                return (Single)pValue1 == (Single)pValue2;
            else if (pValue1 is bool && pValue2 is bool)
                return (bool)pValue1 == (bool)pValue2;
            else if (pValue1 is byte[] && pValue2 is byte[])
            {  // Binary data variable length
                // Arrays of different length are unequal without any formatting; arrays of equal
                // length are compared through their 0x hex text.
                if (((byte[])pValue1).Length == ((byte[])pValue2).Length)
                {
                    return SqlFormat((byte[])pValue1).CompareTo(SqlFormat((byte[])pValue2)) == 0;
                }
                else
                    return false;
            }
            else
                throw new Exception(String.Format("Data type {0} is not supported", pValue1.GetType()));
        }

        /// <summary>
        /// Turns a value into SQL literal text by its runtime type. Null and DBNull become NULL, a
        /// Single is widened to double, and an unlisted type throws.
        /// </summary>
        public static string SqlFormat(object pValue, DatabaseType pDatabaseType)
        {
            if (pValue == null || pValue == DBNull.Value)
                return "NULL";
            else if (pValue is string)
                return SqlFormat((string)pValue, pDatabaseType);
            else if (pValue is Int32)
                return SqlFormat((Int32?)((Int32)pValue));
            else if (pValue is Int16)
                return SqlFormat((Int16?)((Int16)pValue));
            else if (pValue is byte)
                return SqlFormat((byte?)((byte)pValue));
            else if (pValue is DateTime)
                return SqlFormat((DateTime)pValue, pDatabaseType);
            else if (pValue is Guid)
                return SqlFormat((Guid?)((Guid)pValue), pDatabaseType);
            else if (pValue is Double)
                return SqlFormat((Double?)((Double)pValue));
            else if (pValue is Decimal)
                return SqlFormat((Decimal?)((Decimal)pValue));
            else if (pValue is Single)
                return SqlFormat((double?)(Single)pValue);
            else if (pValue is bool)
                return SqlFormat((bool?)(bool)pValue);
            else if (pValue is byte[])
                return SqlFormat((byte[])pValue);
            else
                throw new Exception(String.Format("Data type {0} is not supported", pValue.GetType()));
        }
        /// <summary>
        /// Null or empty text becomes NULL. Quotes are doubled, and every engine except MSAccess
        /// gets the N prefix, so O'Neil becomes N'O''Neil' for MSSQL and 'O''Neil' for Access.
        /// </summary>
        protected static string SqlFormat(string pValue, DatabaseType pDatabaseType)
        {
            if (pValue == null || pValue.Length == 0)
                return "NULL";
            else
                return (pDatabaseType == DatabaseType.MSAccess ? "" : "N") + "'" + pValue.Replace("'", "''") + "'";
        }
        /// <summary>
        /// Formats an enum by its name, quoted like a string.
        /// </summary>
        protected static string SqlFormat(Enum pValue)
        {
            return "'" + pValue.ToString().Replace("'", "''") + "'";
        }
        /// <summary>
        /// DateTime.MinValue stands for NULL; every other value uses a fixed invariant yyyy-MM-dd
        /// HH:mm:ss pattern, so the literal does not depend on the user's locale.
        /// </summary>
        protected static string SqlFormat(DateTime pValue)
        {
            if (pValue == DateTime.MinValue)
                return "NULL";
            else
                return "'" + pValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
        protected static string SqlFormat(DateTime pValue, DatabaseType pDatabaseType)
        {
            if (pValue == DateTime.MinValue)
                return "NULL";
            else
            {
                // We have to format the value in the proper way depending on the SQL engine we're talking to.
                string lDateStr = pValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                // Oracle gets the same text wrapped in to_date with a matching 24-hour mask; other
                // engines take the plain quoted string.
                if (pDatabaseType == DatabaseType.Oracle)
                    return string.Format("to_date('{0}', 'yyyy-mm-dd hh24:mi:ss')", lDateStr);
                else
                    return "'" + lDateStr + "'";
            }
        }
        protected static string SqlFormat(Guid? pValue, DatabaseType pDatabaseType)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
            {
                // Access expects braces around a Guid literal; other engines get the Guid in
                // single quotes.
                if (pDatabaseType == DatabaseType.MSAccess)
                    return "{" + pValue.ToString() + "}";
                else
                    return "'" + pValue.ToString() + "'";
            }
        }
        /// <summary>
        /// True and false become 1 and 0.
        /// </summary>
        protected static string SqlFormat(bool? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return (bool)pValue ? "1" : "0";
        }
        protected static string SqlFormat(Int32? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return pValue.ToString();
        }
        protected static string SqlFormat(Int16? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return pValue.ToString();
        }
        protected static string SqlFormat(byte? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return pValue.ToString();
        }
        /// <summary>
        /// The invariant culture keeps '.' as the decimal separator, so 1.5 stays "1.5" even on a
        /// locale that writes 1,5.
        /// </summary>
        protected static string SqlFormat(Double? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return ((Double)pValue.Value).ToString(CultureInfo.InvariantCulture);
        }
        protected static string SqlFormat(Decimal? pValue)
        {
            if (!pValue.HasValue)
                return "NULL";
            else
                return pValue.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the bytes as a hex literal: bytes 0x0A and 0xFF give "0x0AFF", and an empty array
        /// gives "0x".
        /// </summary>
        protected static string SqlFormat(byte[] pValue)
        {
            if (pValue == null)
            {
                return "NULL";
            }
            else
                return "0x" + BitConverter.ToString(pValue).Replace("-", "");
        }

        /// <summary>
        /// Wraps the last dotted part of a name in engine quoting, which is brackets, or double
        /// quotes for Oracle. For example, "dbo.Orders" becomes "dbo.[Orders]", and a name ending
        /// in .TXT is returned untouched.
        /// </summary>
        public static string AdjustTableName(string pTableName, DatabaseType pDatabaseType)
        {
            // Special case: This is not necessarily a table name, but rather a file location.
            if (pTableName.ToUpper().EndsWith(".TXT"))
                return pTableName;

            string lLeftBrace;
            string lRightBrace;
            if (pDatabaseType == DatabaseType.Oracle)
            {
                lLeftBrace = "\"";
                lRightBrace = "\"";
            }
            else
            {
                lLeftBrace = "[";
                lRightBrace = "]";
            }

            string lAdjustedTableName = pTableName;

            // Every '!' is removed before quoting, so "A!B" becomes "[AB]".
            lAdjustedTableName = lAdjustedTableName.Replace("!", "");

            // Allow for left and right brace already in any table names - might be the case and shouldn't surround with syntax
            if (!lAdjustedTableName.Contains(lLeftBrace))
            {
                string lPrefix = "";
                // A name that already holds the left quote character is returned without wrapping.
                // Otherwise only the text after the last dot is wrapped, and the prefix keeps its
                // dot.
                int i = lAdjustedTableName.LastIndexOf(".");
                if (i > -1)
                {
                    lPrefix = lAdjustedTableName.Substring(0, i + 1);
                    lAdjustedTableName = lAdjustedTableName.Substring(i + 1);
                }

                lAdjustedTableName = lPrefix + lLeftBrace + lAdjustedTableName + lRightBrace;
            }

            return lAdjustedTableName;
        }

    }
}
