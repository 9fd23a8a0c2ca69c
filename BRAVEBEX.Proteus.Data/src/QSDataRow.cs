/*
 * Wraps a DataRow so that callers read column values as typed results, write values only when they
 * change, and run SQL through the owning table's connection. Each getter has two overloads. The
 * short one takes its row version from UseOriginalDataRowVersion, which turns on for deleted rows
 * or when a caller sets the per-row flag. The long one reads the base indexer, maps DBNull to a
 * fixed value for its type, and logs any exception under LogSource. PrimKey, Save and SetValue
 * expect the owning table to be a QSBaseTable that exposes the unique-ID column name and a data
 * source.
 */
using System;
using System.Data;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Windows.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>
    /// Row type with typed getters. On DBNull or on error each getter returns a fixed default and
    /// logs the error instead of throwing.
    /// </summary>
    public class QSDataRow : BaseRow
    {
        /// <summary>
        /// Per-row flag, read only through UseOriginalDataRowVersion. While it is false and the row
        /// is not deleted, the getters read the Default version.
        /// </summary>
        bool gUseOriginalDataRowVersion = false;

        /// <summary>
        /// A DataRowBuilder can only be supplied by a DataTable, so rows of this type are created
        /// through their table. The log source is fixed per row here.
        /// </summary>
        public QSDataRow(DataRowBuilder pBuilder, string pLogSource)
            : base(pBuilder)
        {
            LogSource = pLogSource;
        }

        /// <summary>
        /// Every getter and SetValue pass this name to Log.AddLogMessage when they catch an
        /// exception.
        /// </summary>
        public string LogSource  { get; set; }

        public QSBaseTable QSBaseTable
        {
            get
            {
                // This is a cast, not an as-test, so a row owned by a table of another type throws
                // InvalidCastException here. DatabaseType's null check only covers a null table.
                return (QSBaseTable)this.Table;
            }
        }

        /// <summary>
        /// The setter quietly does nothing when the unique-ID column is read-only.
        /// </summary>
        public object PrimKey
        {
            get 
            { 
                // Reading the current version of a deleted row throws
                // DeletedRowInaccessibleException, so deleted rows read Original. Other rows read
                // Default, which gives the proposed value while an edit is open and the current
                // value otherwise.
                return this[QSBaseTable.Column_UniqueID, RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default];
            }

            set 
            { 
                // Testing ReadOnly first avoids the ReadOnlyException that DataRow raises when a
                // read-only column is assigned.
                if (!this.Table.Columns[QSBaseTable.Column_UniqueID].ReadOnly)
                    this[QSBaseTable.Column_UniqueID] = value;
            }
        }

        public DatabaseType DatabaseType
        {
            get
            {
                if (QSBaseTable != null)
                    return QSBaseTable.DatabaseType;
                else
                    return DatabaseType.Undefined;
            }
        }

        /// <summary>
        /// Runs the SQL on the table's SQL connection. Empty SQL or a non-SQL connection returns
        /// false without touching RowError. On failure the exception message is kept in RowError
        /// and false is returned.
        /// </summary>
        public bool Save(string pSql, bool pAcceptChanges)
        {
            Boolean success = false;

            // Execute is only reachable on SqlDataConnectionBase, so the connection is type-tested
            // before the cast below.
            if (!string.IsNullOrEmpty(pSql) && QSBaseTable.DataSource.DataConnection is SqlDataConnectionBase)
            {
                try
                {
                    int result = ((SqlDataConnectionBase)QSBaseTable.DataSource.DataConnection).Execute(pSql);
                    // AcceptChanges copies current values into Original and marks the row
                    // Unchanged, so later original-version reads see the saved state. On a deleted
                    // row it detaches the row. If Execute throws, this step is skipped and the row
                    // keeps its pending changes.
                    if (pAcceptChanges)
                        AcceptChanges();
                    // Clears any message that an earlier failed Save left on the row.
                    RowError = null;
                    success = true;

                }
                catch (Exception e)
                {
                    RowError = e.Message;
                }
                finally
                {
                }
            }

            return success;
        }

        /// <summary>
        /// Deleted rows have no current version, so reads always use the original version for them.
        /// </summary>
        public bool UseOriginalDataRowVersion
        {
            get
            {
                if (RowState == DataRowState.Deleted)
                    return true;
                else
                    return gUseOriginalDataRowVersion;
            }
            set
            {
                gUseOriginalDataRowVersion = value;
            }
        }

        /// <summary>
        /// Internal columns count as writable, but a column flagged ReadOnly is still refused.
        /// Writes only when the value differs, and returns true only when a write happened.
        /// </summary>
        public bool SetValue(string pColumnName, object pValue)
        {
            // Sets the value only if the value is not the same and if the column is not ReadOnly
            DataColumn vCol = this.Table.Columns[pColumnName];
            // An unknown column name leaves vCol null. Reading ReadOnly then throws
            // NullReferenceException outside the try, so that exception reaches the caller instead
            // of being logged.
            bool isWritableCol = false;

            if (vCol is QSDataColumn && ((QSDataColumn)vCol).ColumnDataType == QSColumnDataType.Internal)
                isWritableCol = true;
            else
                isWritableCol = !vCol.ReadOnly;

            // For example, an Internal column with ReadOnly true gets isWritableCol true but is
            // refused by the second test. A plain column with ReadOnly false passes both tests.
            if (isWritableCol == false || vCol.ReadOnly == true)
                return false;

            bool vSuccess = false;

            try
            {
                // The current value is DBNull, not null, for empty cells, so Equals is called on
                // an object that is never null.
                object vCurrentValue = base[pColumnName];

                    // Equals compares by runtime type. A stored Int32 5 against a passed Int64 5
                    // counts as different, so the write happens and true is returned. Passing null
                    // against a stored DBNull also counts as different, because
                    // DBNull.Equals(null) is false.
                    if (!vCurrentValue.Equals(pValue))
                    {
                        // Null is stored as DBNull, since DataRow does not accept null.
                        if (pValue == null)
                            base[pColumnName] = System.DBNull.Value;
                        else
                            base[pColumnName] = pValue;
                        // True means a write happened. An assignment that DataRow rejects, such as
                        // a failed type conversion, goes to the catch, is logged, and returns
                        // false.
                        vSuccess = true;
                    }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "SetValue Failed : " + pColumnName + " = " + pValue + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
            }

            return vSuccess;
        }

        public object GetObjectValue(string pColumnName)
        {
            // Each short overload delegates like this, so a deleted row or a set flag switches
            // every getter to the Original version at once.
            return GetObjectValue(pColumnName, UseOriginalDataRowVersion);
        }

        /// <summary>
        /// DBNull comes back as null. On error this returns an empty string rather than null.
        /// </summary>
        public object GetObjectValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // The indexer is read twice, once to test for DBNull and once to return the
                    // value. The Original branch throws VersionNotFoundException for a newly added
                    // row, which has no original version, so it logs and returns "".
                    return base[pColumnName] == System.DBNull.Value ? null : base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? null : base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetobjectValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return "";
            }
        }

        public string GetStringValue(string pColumnName)
        {
            return GetStringValue(pColumnName, UseOriginalDataRowVersion);
        }

        /// <summary>
        /// Casts directly, so a non-string column raises an error that is logged and gives "".
        /// </summary>
        public string GetStringValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // The cast does not convert. A Guid or int column throws InvalidCastException,
                    // which is logged and gives "", the same result as DBNull.
                    return base[pColumnName] == System.DBNull.Value ? "" : (string)base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? "" : (string)base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetStringValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return "";
            }
        }

        public byte[] GetByteArrayValue(string pColumnName)
        {
            return GetByteArrayValue(pColumnName, UseOriginalDataRowVersion);
        }

        public byte[] GetByteArrayValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // Both DBNull and a failed cast give null, so a null result alone does not say
                    // which case happened.
                    return base[pColumnName] == System.DBNull.Value ? null : (byte[])base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? null : (byte[])base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetByteArrayValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return null;
            }
        }

        public Guid GetGuidValue(string pColumnName)
        {
            return GetGuidValue(pColumnName, UseOriginalDataRowVersion);
        }

        public Guid GetGuidValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // This is an unboxing cast, so a string column holding Guid text fails here
                    // and gives Guid.Empty, the same value DBNull gives.
                    return base[pColumnName] == System.DBNull.Value ? Guid.Empty : (Guid)base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? Guid.Empty : (Guid)base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetGuidValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return Guid.Empty;
            }
        }

        public bool GetBooleanValue(string pColumnName)
        {
            return GetBooleanValue(pColumnName, UseOriginalDataRowVersion);
        }

        public bool GetBooleanValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // Unboxing needs a stored bool. An int column holding 1 throws, is logged, and
                    // returns false.
                    return base[pColumnName] == System.DBNull.Value ? false : (bool)base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? false : (bool)base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetBooleanValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return false;
            }
        }

        /// <summary>
        /// pDefaultValue only replaces DBNull. Any exception in the long overload returns
        /// DateTime.MinValue instead.
        /// </summary>
        public DateTime GetDateTimeValue(string pColumnName, DateTime pDefaultValue)
        {
            return GetDateTimeValue(pColumnName, pDefaultValue, UseOriginalDataRowVersion);
        }

        /// <summary>
        /// DBNull returns the caller's default, but an error returns DateTime.MinValue, not that
        /// default.
        /// </summary>
        public DateTime GetDateTimeValue(string pColumnName, DateTime pDefaultValue, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    return base[pColumnName] == System.DBNull.Value ? pDefaultValue : (DateTime)base[pColumnName];
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? pDefaultValue : (DateTime)base[pColumnName, DataRowVersion.Original];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetDateTimeValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return DateTime.MinValue;
            }
        }

        public int GetIntValue(string pColumnName)
        {
            return GetIntValue(pColumnName, UseOriginalDataRowVersion); 
        }

        /// <summary>
        /// DBNull and errors both give -1, so -1 cannot be told apart from a stored -1.
        /// </summary>
        public int GetIntValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                if (!pUseOriginalDataRowVersion)
                {
                    // Unlike the cast-based getters, Convert.ToInt32 accepts other numeric types
                    // and numeric strings. It rounds halves to even: a double 3.6 gives 4 and 2.5
                    // gives 2. A long of 3000000000 throws OverflowException and gives -1.
                    return base[pColumnName] == System.DBNull.Value ? -1 : Convert.ToInt32(base[pColumnName]);
                }
                else
                {
                    return base[pColumnName, DataRowVersion.Original] == System.DBNull.Value ? -1 : Convert.ToInt32(base[pColumnName, DataRowVersion.Original]);
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetIntValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return -1;
            }
        }

        public Double GetDoubleValue(string pColumnName)
        {
            return GetDoubleValue(pColumnName, UseOriginalDataRowVersion);
        }

        public Double GetDoubleValue(string pColumnName, bool pUseOriginalDataRowVersion)
        {
            try
            {
                // The value is read once, so the DBNull test and the conversion below work on the
                // same object.
                object val = null;
                if (!pUseOriginalDataRowVersion)
                {
                    val = base[pColumnName];
                }
                else val = base[pColumnName, DataRowVersion.Original];

                // A stored Double returns without conversion. DBNull gives 0, the same value an
                // error gives, unlike GetIntValue's -1.
                if (val is Double)
                    return (Double)val;
                else if (val == DBNull.Value)
                    return 0;

                return Convert.ToDouble(val);
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogSource, LogInfoType.Error, "GetDoubleValue Failed : " + pColumnName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                return 0;
            }
        }
    }
}
