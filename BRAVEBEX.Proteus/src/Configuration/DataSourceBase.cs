/*
 * Provides the shared base for a configured data source. It holds settings that are serialized to
 * XML and edited in a property grid, loads rows either through the abstract LoadData or from the
 * repository's offline tables, and answers lookups, scalar reads, column reads and views over
 * those rows. GetDataTable(int, int) is the single loading point: it stores each non-null result
 * in a table cache keyed by EntityID, and the bool overloads and the readers built on them reuse
 * that cache. Field lists for pickers come from PersistedData, a serialized table string, so no
 * query has to run. Scalar reads and key lookups keep their own memo caches next to the table
 * cache.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Evaluator;
using System.Linq;
using BRAVEBEX.Proteus.Util;
using System.Xml;

namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// Derived classes supply LoadData, Fill and Clone. Caching, lookups and field discovery are
    /// shared here and go through GetDataTable.
    /// </summary>
    public abstract class DataSourceBase : ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Tables keyed by EntityID. Only GetDataTable(int, int) writes it, so a source holds at
        /// most one cached table, replaced on each successful load.
        /// </summary>
        Dictionary<string, DataTable> gCachedTables;
        /// <summary>
        /// Memo for GetScalarValue, keyed "EntityID|row|field". Entries are overwritten by uncached
        /// reads but never removed.
        /// </summary>
        Dictionary<string, object> gCachedValues;
        Dictionary<object, object> gDictionary;
        /// <summary>
        /// Lookup dictionaries keyed by key field name, a NUL character and value field name. A
        /// miss on that key replaces the whole map, so at most one dictionary is held.
        /// </summary>
        Dictionary<string, Dictionary<object, object>> gDictionaryList;
        /// <summary>
        /// Also used in the DefaultValue attribute, so the XML serializer leaves out the element
        /// when the value is 10.
        /// </summary>
        const int DEFAULT_NOOFROWSTOPERSIST = 10;
        /// <summary>
        /// Kept as text because the property holds an expression rather than a bool.
        /// </summary>
        const string DEFAULT_USEPERSISTEDDATAEXPRESSION = "false";
        const DataSourceAccessibilityContext DEFAULT_ACCESSIBILITYCONTEXT
            = DataSourceAccessibilityContext.DataSetSource;

        /// <summary>
        /// Snapshot used only by GetDataTableArray. It is kept apart from gCachedTables and is
        /// never reset here.
        /// </summary>
        DataTable gDataTable;
        string gPersistedData;

        /// <summary>
        /// Crates a COPY of this instance of BRAVEBEX.Proteus.Configuration.DataSource
        /// </summary>
        /// <returns>new instance of BRAVEBEX.Proteus.Configuration.DataSource</returns>
        public abstract object  Clone();

        public string ExecutedStatement = "";

        /// <summary>
        /// Called only from GetDataTable(int, int), and only when the repository is not offline and
        /// DataConnection resolves. A null result leaves the cache as it was.
        /// </summary>
        protected abstract DataTable LoadData(int pTopN, int pTimeOut);

        public abstract void Fill(System.Data.DataTable pTable);

        /// <summary>
        /// Only the table and scalar caches are created here. gDictionaryList is created lazily by
        /// LookupValue, and gDataTable by GetDataTableArray.
        /// </summary>
        public DataSourceBase()
            : base()
        {
            gCachedTables = new Dictionary<string, DataTable>();
            gCachedValues = new Dictionary<string, object>();
        }

        /// <summary>
        /// These initial values match the DefaultValue attributes, so a new instance serializes
        /// without those elements.
        /// </summary>
        int gNoOfRowsToPersist = DEFAULT_NOOFROWSTOPERSIST;
        string gUsePersistedDataExpression = DEFAULT_USEPERSISTEDDATAEXPRESSION;
        DataSourceAccessibilityContext gAccessibilityContext = DEFAULT_ACCESSIBILITYCONTEXT;

        /// <summary>
        /// Each entry is a "name:type" string that ParseFieldNameAndDataType takes apart. ReadOnly
        /// limits only the property grid; code can still assign the list.
        /// </summary>
        [Description("A list of result fields from query (updated when persisting data)"), PropertyOrder(4), Category("Persisted Data"),
        Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [XmlArrayItemAttribute("Field")]
        [TypeConverter(typeof(ListCountConverter))]
        [ReadOnly(true)]
        public List<string> Fields { get; set; }

        /// <summary>
        /// Splits on ':' and trims both parts. For example, "Amount : Decimal" returns "Amount"
        /// with pDataType "Decimal", while plain "Amount" gives an empty data type. Text after a
        /// second colon is dropped, and a null input throws.
        /// </summary>
        public string ParseFieldNameAndDataType(string pCompositeString, out string pDataType)
        {
            pDataType = "";

            string[] vStringArray = pCompositeString.Split(":".ToCharArray());
            string vRetString = vStringArray[0].Trim();
            if (vStringArray.Length > 1) pDataType = vStringArray[1].Trim();
            return vRetString;
        }

        [Description("Expression controlling if Persisted data should be used, or if SQL should be run to get data"),
        DefaultValue(DEFAULT_USEPERSISTEDDATAEXPRESSION), XmlElementAttribute, PropertyOrder(8), Category("Persisted Data")]
        public string UsePersistedDataExpression
        {
            get { return gUsePersistedDataExpression; }
            set { gUsePersistedDataExpression = value; }
        }

        /// <summary>
        /// Raised only by the AccessibilityContext and PersistedData setters. The other properties
        /// change without notifying.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string pPropertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(pPropertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }

        /// <summary>
        /// The pattern is matched against the whole "name:type" entry, so it can hit text in the
        /// name as well as in the type. Only the name part is returned. A null Fields list gives an
        /// empty list.
        /// </summary>
        public List<string> GetFilteredFields(string pRegExPattern)
        {
            List<string> vFilteredList = new List<string>();

            if (Fields != null)
            {
                foreach (string vFieldDataType in Fields)
                {
                    if (System.Text.RegularExpressions.Regex.Match(vFieldDataType, pRegExPattern).Success)
                    {
                        string vDataType = "";
                        string vFieldName = ParseFieldNameAndDataType(vFieldDataType, out vDataType);
                        vFilteredList.Add(vFieldName);
                    }
                }
            }
            return vFilteredList;
        }

        public override string ToString()
        {
            // An unnamed source shows a placeholder, so list displays never show a blank entry.
            if (string.IsNullOrEmpty(EntityID)) return "[No Name]";
            return EntityID;
        }


        #region DataSource Persistance Methods

        /// <summary>
        /// EntityID is the table cache key, the loaded table's name, the offline table key and part
        /// of each scalar memo key. Renaming a source after loading leaves its cached data under
        /// the old name.
        /// </summary>
        [Description("The ID used to refer to this DataSource"), XmlAttribute, PropertyOrder(0), Category("General")]
        public string EntityID { get; set; }

        /// <summary>
        /// Resolved against Repository.Current.Connections: GetConnection uses Find, and the
        /// DataConnection property takes the first EntityID match. GetDataTable loads through
        /// LoadData only when the property is not null.
        /// </summary>
        [Description("The ID of the DataConnection to use in conjunction with SQL"), XmlAttribute, PropertyOrder(1), Category("General"),
        TypeConverter(typeof(DataConnectionListConverter))]
        public string DataConnectionID { get; set; }

        [Description("This indicates what the datasource will be used for."), XmlAttribute, PropertyOrder(3), Category("General"),
        DefaultValue(DEFAULT_ACCESSIBILITYCONTEXT)]
        public DataSourceAccessibilityContext AccessibilityContext
        {
            get { return gAccessibilityContext; }
            set
            {
                // The equality check stops a repeated assignment from raising PropertyChanged; the
                // PersistedData setter does the same.
                if (gAccessibilityContext != value)
                {
                    gAccessibilityContext = value;
                    OnPropertyChanged("AccessibilityContext");
                }
            }
        }


        /// <summary>
        /// GeneralUtil.StringToDataTable reads this string back into a table. GetDataSetFields and
        /// GetPersistedDataTable depend on it, but GetDataTable never reads it.
        /// </summary>
        [Description("Persisted data from source.  This can be used as sample data, or for taking entire snapshots of the DataSource."),
        XmlElementAttribute, PropertyOrder(6), Category("Persisted Data"), DisplayName("Data"),
        Editor("BRAVEBEX.Proteus.Configuration.Editors.PersistedDataEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public string PersistedData
        {
            get { return gPersistedData; }
            set
            {
                if (gPersistedData != value)
                {
                    gPersistedData = value;
                    OnPropertyChanged("PersistedData");
                }
            }
        }

        [Description("No of rows to persisted from source.  -1 means all rows."),
        XmlElementAttribute, PropertyOrder(5), Category("Persisted Data"), DefaultValue(DEFAULT_NOOFROWSTOPERSIST)]
        public int NoOfRowsToPersist
        {
            get { return gNoOfRowsToPersist; }
            set { gNoOfRowsToPersist = value; }
        }
        #endregion DataSource Persistance Methods

        #region Common Methods

        /// <returns>DataSetFields - List of fields in the resultset from this DataSource.</returns>
        public DataSetFields GetDataSetFields(bool pAddBlankItem)
        {
            // An empty pattern matches every type name, so every persisted column is listed.
            return GetDataSetFields("", pAddBlankItem);
        }

        /// <returns>DataSetFields - List of fields in the resultset from this DataSource.</returns>
        public DataSetFields GetDataSetFields(string pFieldDataTypeRegExPattern, bool pAddBlankItem)
        {
            // Passes no limit list, the "DataSource" field type and no row number entry.
            return GetDataSetFields(pFieldDataTypeRegExPattern, null, "DataSource", pAddBlankItem, false);
        }

        /// <returns>DataSetFields - List of fields in the resultset from this DataSource.</returns>
        public DataSetFields GetDataSetFields(string pFieldDataTypeRegExPattern, string[] pFieldLimitList, string pFieldType, bool pAddBlankItem, bool pAddRowNumber )
        {
            if (this == null) return null;

            DataSetFields vDataSetField = new DataSetFields();
            string vFieldType = pFieldType;
            if (string.IsNullOrEmpty(vFieldType)) vFieldType = "DataSource";

            // The blank entry comes first so a picker can offer "no selection". _RowNumber follows
            // it when requested, ahead of any real column.
            if (pAddBlankItem) vDataSetField.Add("", "", "");

            if (pAddRowNumber) vDataSetField.Add("_RowNumber", "System.Int32", "Internal");

            string vDataTypeRegex = pFieldDataTypeRegExPattern;

            // "NUMERIC", in any case, expands to an alternation of type names; Int64 is not
            // included. Any other value is used as a regex over DataType.Name: "Int" matches
            // Int16, Int32 and Int64. A null pattern throws at ToUpper.
            if (vDataTypeRegex.ToUpper() == "NUMERIC") vDataTypeRegex = "Decimal|Int32|Double|Single";

            // Fields come only from the persisted sample. With no PersistedData, the result holds
            // just the optional blank and row number entries.
            if (!string.IsNullOrEmpty(PersistedData))
            {
                DataTable vTable = GeneralUtil.StringToDataTable(PersistedData, "DSTable");
                foreach (DataColumn vDataColumn in vTable.Columns)
                {
                    // A null limit list keeps every column. Otherwise the name must equal a list
                    // entry exactly, with case counting.
                    if (pFieldLimitList == null || Array.Exists(pFieldLimitList, v => v == vDataColumn.ColumnName))
                    {
                        // A field type of "inherited", in any case, prefixes each name: column Id
                        // becomes _Parent_Id.
                        if (System.Text.RegularExpressions.Regex.Match(vDataColumn.DataType.Name, vDataTypeRegex).Success)
                            vDataSetField.Add(((vFieldType.ToLower() == "inherited") ? "_Parent_" : "") + vDataColumn.ColumnName, vDataColumn.DataType.ToString(), vFieldType);
                    }
                }
            }
            return vDataSetField;
        }

        /// <summary>
        /// Copies the table into a [row, column] array. The first call fixes gDataTable, so later
        /// pTopN or pTimeOut values have no effect. If loading gives null, an empty table is used
        /// and the result is a 0 by 0 array.
        /// </summary>
        public object[,] GetDataTableArray(int pTopN, int pTimeOut)
        {
            if (gDataTable == null)
                gDataTable = GetDataTable(pTopN, pTimeOut);
            if (gDataTable == null)
                gDataTable = new DataTable();
            object[,] vDataArray = new object[gDataTable.Rows.Count, gDataTable.Columns.Count];
            for (int vRowIndex = 0; vRowIndex < gDataTable.Rows.Count; vRowIndex++)
            {
                for (int vColumnIndex = 0; vColumnIndex < gDataTable.Columns.Count; vColumnIndex++)
                    vDataArray[vRowIndex, vColumnIndex] = gDataTable.Rows[vRowIndex][vColumnIndex];
            }
            return vDataArray;
        }

       

        /// <summary>
        /// Gets associated DataConnection for this DataSource
        /// </summary>
        /// <returns>DataConnection instance.</returns>
        public DataConnection GetConnection()
        {
            // Uses the collection's Find by ID rather than the linear match that the
            // DataConnection property uses.
            DataConnection vDataConnection = Repository.Current.Connections.Find(DataConnectionID);

            return vDataConnection;
        }

        /// <summary>
        /// Gets persisted DataTable from this instance of DataSource
        /// </summary>
        /// <returns>DataTable instance.</returns>
        public DataTable GetPersistedDataTable()
        {
            // Parses PersistedData again on every call. The result is not cached and is not used
            // by GetDataTable.
            return GeneralUtil.StringToDataTable(PersistedData, "DSTable");
        }

        /// <summary>
        /// Looks up the value for the given key, using the first two columns of the DataTable
        /// </summary>
        /// <returns>Found value, or DBNull if not found.</returns>
        public object LookupValue(object pKeyValue)
        {
            // Empty field names select the column 0 to column 1 mapping in the dictionary
            // overload. Misses return DBNull.Value.
            return LookupValue(pKeyValue, DBNull.Value, "", "");
        }

        /// <summary>
        /// Looks up the value for the given key through a cached dictionary
        /// </summary>
        /// <returns>Found value, or pReturnIfNotFound.</returns>
        /// <remarks>Without a key field name the first two columns are used. This is not verstaile enough.</remarks>
        public object LookupValue(object pKeyValue, object pReturnIfNotFound, string pKeyFieldName, string pValueFieldName)
        {
            try
            {
                // Only one dictionary is kept: asking for a different key or value field replaces
                // the whole list. The cache is keyed by both the key and the value field names.
                string vCacheKey = pKeyFieldName + "\0" + pValueFieldName;
                if (gDictionaryList == null || !gDictionaryList.ContainsKey(vCacheKey))
                {
                    gDictionaryList = new Dictionary<string, Dictionary<object, object>>();
                    Dictionary<object, object> vDictionary = new Dictionary<object, object>();

                    foreach (DataRow vRow in GetDataTable(true).Rows)
                    {
                        // With no key field name, column 0 maps to column 1, cached under the empty key
                        // name and the value field name given. A duplicate key makes Add throw, which is caught
                        // and returns pReturnIfNotFound. The half-built dictionary is not added,
                        // so the next call rebuilds it.
                        if (string.IsNullOrEmpty(pKeyFieldName)) vDictionary.Add(vRow[0], vRow[1]);
                        else vDictionary.Add(vRow[pKeyFieldName], vRow[pValueFieldName]);
                    }
                    // Keys compare by object equality, so a boxed Int32 key does not find an Int64
                    // column value with the same number.
                    gDictionaryList.Add(vCacheKey, vDictionary);
                }

                // See if it exists in dictionary.
                if ((pKeyValue != null) && gDictionaryList[vCacheKey].ContainsKey(pKeyValue))
                    return gDictionaryList[vCacheKey][pKeyValue];

                // A null key skips the dictionary, which would reject it, and gives the fallback.
                return pReturnIfNotFound;
            }
            catch
            {
                // Any failure lands here and gives the fallback: a null table from loading, a
                // missing column or a duplicate key. Callers cannot tell an error from a miss.
                return pReturnIfNotFound;
            }
        }

        /// <summary>
        /// Looks up the value for the given key by selecting from the DataTable
        /// </summary>
        /// <returns>Found value, or pReturnIfNotFound.</returns>
        public object LookupValue(object pKeyValue, object pReturnIfNotFound, string pKeyFieldName, string pValueFieldName, bool pNoDictionary)
        {
            try
            {
                // Runs DataTable.Select against the cached table on every call instead of using a
                // dictionary. The key is always a quoted string literal with single quotes
                // doubled: key O'Neil on field Name gives Name = 'O''Neil'. Only the first match
                // is read. No match makes [0] throw, and that, like DBNull, returns the fallback.
                object vObjectFromDictionary = GetDataTable(true).Select(pKeyFieldName + " = '" + pKeyValue.ToString().Replace("'", "''") + "'")[0][pValueFieldName];
                if (vObjectFromDictionary is DBNull) return pReturnIfNotFound;
                return vObjectFromDictionary;
            }
            catch
            {
                return pReturnIfNotFound;
            }
        }

        /// <summary>
        /// Looks up the value for the given key, which may span several columns separated by MultiColumnSepChar
        /// </summary>
        /// <returns>Found value, or pReturnIfNotFound.</returns>
        public object LookupValue(object pKeyValue, object pReturnIfNotFound, string pKeyFieldName, string pValueFieldName, string MultiColumnSepChar)
        {
            try
            {
                // Selection happens only if the key field string contains the separator, or if
                // both the key and value columns exist. Otherwise the fallback is returned.
                if (pKeyFieldName.Contains(MultiColumnSepChar) || (GetDataTable(true).Columns.Contains(pValueFieldName) && GetDataTable(true).Columns.Contains(pKeyFieldName)))
                {
                    object vObjectFromDictionary = null;
                    string vHashedKeyValue = pKeyValue.ToString();

                    // A key value containing the separator is split alongside the key field names
                    // and turned into an AND filter. Fields "A|B" with value "1|x" give A = '1'
                    // and B = 'x'. Fewer values than fields makes the index throw, which returns
                    // the fallback.
                    if (vHashedKeyValue.Contains(MultiColumnSepChar))
                    {
                        string[] vKeyFieldNames = pKeyFieldName.Split(MultiColumnSepChar.ToCharArray());
                        string[] vHashedValues = vHashedKeyValue.Split(MultiColumnSepChar.ToCharArray());
                        string vExpression = "";

                        for (int vIndx = 0; vIndx < vKeyFieldNames.Length; vIndx++)
                        {
                            string vKeyFieldName = vKeyFieldNames[vIndx];
                            string vKeyValue = vHashedValues[vIndx];
                            vExpression += vKeyFieldName + " = '" + vKeyValue.Replace("'", "''") + "' and ";
                        }

                        // Removes the trailing " and " (five characters) left after the last
                        // condition.
                        if (vExpression.Length > 0)
                            vExpression = vExpression.Substring(0, vExpression.Length - 5);

                        // Multifield as an arrangemnet
                        vObjectFromDictionary = GetDataTable(true).Select(vExpression)[0][pValueFieldName];

                    }
                    else if (GetDataTable(true).Columns[pKeyFieldName].DataType.Name == "String" ||
                        GetDataTable(true).Columns[pKeyFieldName].DataType.Name == "Guid" ||
                        GetDataTable(true).Columns[pKeyFieldName].DataType.Name == "DateTime")
                        vObjectFromDictionary = GetDataTable(true).Select(pKeyFieldName + " = '" + vHashedKeyValue.Replace("'", "''") + "'")[0][pValueFieldName];
                    else
                        vObjectFromDictionary = GetDataTable(true).Select(pKeyFieldName + " = " + vHashedKeyValue)[0][pValueFieldName];

                    if (vObjectFromDictionary is DBNull) return pReturnIfNotFound;
                    return vObjectFromDictionary;
                }
                return pReturnIfNotFound;
            }
            catch
            {
                return pReturnIfNotFound;
            }
        }

        /// <returns>DataTable loaded from SQL.</returns>
        public DataTable GetDataTable()
        {
            // Same as GetDataTable(true): the cached table is reused when one exists.
            return GetDataTable(true);
        }

        /// <returns>DataTable loaded from SQL.</returns>
        public DataTable GetDataTable(bool pUseCachedValue)
        {
            DataTable vTable = null;
            // A forced reload or a cache miss goes through GetDataTable(0, 0), which refreshes the
            // cache when it gets a table. When pUseCachedValue is true, EntityID must not be null,
            // because ContainsKey rejects null keys.
            if (!pUseCachedValue || !gCachedTables.ContainsKey(EntityID))
            {
                vTable = GetDataTable(0, 0);
                return vTable;
            }
            else return gCachedTables[EntityID];
        }

        public bool HasCachedDataTable()
        {
            // Lets callers check for a loaded table without starting a load.
            return ((gCachedTables != null) && gCachedTables.ContainsKey(EntityID));
        }

        /// <returns>Filtered and sorted DataView of the loaded DataTable.</returns>
        public DataView GetFilteredAndSortedDataView(string pFilterString, string pOrderBy)
        {
            DataView vView = null;
            try
            {
                // The lock on this instance orders view creation only against other code that
                // locks the same instance. Any failure, such as a bad filter or sort expression,
                // returns null.
                lock (this)
                {
                    vView = new DataView(GetDataTable(), pFilterString, pOrderBy, DataViewRowState.CurrentRows);
                }
            }
            catch { }
            return vView;
        }

        /// <returns>Filtered DataView of the loaded DataTable.</returns>
        public DataView GetFilteredDataView(string pFilterString)
        {
            try
            {
                // An empty filter returns the table's shared DefaultView, so a filter or sort set
                // on it by one caller is seen by others. A non-empty filter gets a new view.
                if (string.IsNullOrEmpty(pFilterString))
                    return GetDataTable().DefaultView;
                return new DataView(GetDataTable()) { RowFilter = pFilterString };
            }
            catch
            {
                return null;
            }
        }

        /// <returns>DataTable loaded from SQL.</returns>
        public DataTable GetDataTable(int pTopN, int pTimeOut)
        {
            DataTable vTable = null;

            // Offline mode wins: the repository's offline table for EntityID is returned and
            // cached, and LoadData is not called. With neither offline data nor a resolved
            // connection, the result is null.
            if (Repository.Current != null && Repository.Current.IsOfflineData)
            {
                vTable = Repository.Current.GetOfflineTable(EntityID);
            }
            else if (this.DataConnection != null)
            {
                vTable = LoadData(pTopN, pTimeOut);
                // Offline tables keep the name they came with; only loaded tables are renamed to
                // EntityID.
                if (vTable != null) vTable.TableName = EntityID;
            }

            // A null load does not overwrite an earlier good table in the cache.
            if (vTable != null)
                gCachedTables[EntityID] = vTable;

            return vTable;
        }

        /// <returns>DataRow at specified index</returns>
        public DataRow GetDataRow(bool pUseCachedValue, int pRowIndex)
        {
            // Calls GetDataTable up to three times, and when pUseCachedValue is false each of
            // those calls reloads. An index past the end throws, and an empty table gives null.
            if (GetDataTable(pUseCachedValue).Rows != null && GetDataTable(pUseCachedValue).Rows.Count > 0)
                return GetDataTable(pUseCachedValue).Rows[pRowIndex];
            else
                return null;
        }

        /// <returns>field value of specified field of specified row.</returns>
        public object GetScalarValue(bool pUseCachedValue, int pRowIndex, string pFieldName)
        {
            string vKey = string.Format("{0}|{1}|{2}", EntityID, pRowIndex, pFieldName);
            if (pUseCachedValue && (gCachedValues.ContainsKey(vKey)))
                return gCachedValues[vKey];
            else
            {
                DataRow vRow = GetDataRow(pUseCachedValue, pRowIndex);

                // The value is memoised even on an uncached read, so a forced read refreshes the
                // entry for later cached reads. A missing row or column returns null and stores
                // nothing.
                if ((vRow != null) && (vRow.Table.Columns.Contains(pFieldName)))
                    return gCachedValues[vKey] = vRow[pFieldName];
                else return null;
            }
        }

        /// <returns>field value of specified field of specified row.</returns>
        public object GetScalarValue(bool pUseCachedValue, int pRowIndex, int pFieldIndex)
        {
            string vKey = string.Format("{0}|{1}|{2}", EntityID, pRowIndex, pFieldIndex);
            if (pUseCachedValue && (gCachedValues.ContainsKey(vKey)))
                return gCachedValues[vKey];
            else
            {
                DataRow vRow = GetDataRow(pUseCachedValue, pRowIndex);

                // No column check here: an index out of range throws instead of returning null.
                if (vRow != null)
                    return gCachedValues[vKey] = vRow[pFieldIndex];
                else return null;
            }

        }

        /// <returns>returns array of values from specified column from loaded DataTable.</returns>
        public object[] GetColumnValues(bool pUseCachedValue, int pColumnIndex)
        {
            // Returns one value per row in table order, DBNull included. A null table from loading
            // throws.
            return GetDataTable(pUseCachedValue).Rows.Cast<DataRow>().Select((row) => row[pColumnIndex]).ToArray();
        }

        /// <returns>returns array of values from specified column from loaded DataTable.</returns>
        public object[] GetColumnValues(bool pUseCachedValue, string pColumnName)
        {
            return GetDataTable(pUseCachedValue).Rows.Cast<DataRow>().Select((row) => row[pColumnName]).ToArray();
        }

        public string[] GetColumnValuesFormatted(string pFormatString, string pFilterString, string pOrderBy)
        {
            // Delegates to TextConverterHelper over the cached table, with square brackets as the
            // default wrappers.
            return TextConverterHelper.GetColumnValuesFormatted(GetDataTable(), pFormatString, pFilterString, pOrderBy, "[", "]");
        }

        public string[] GetColumnValuesFormatted(string pFormatString, string pFilterString, string pOrderBy, string pWrapperLeft, string pWrapperRight)
        {
            return TextConverterHelper.GetColumnValuesFormatted(GetDataTable(), pFormatString, pFilterString, pOrderBy, pWrapperLeft, pWrapperRight);
        }

        #endregion Common Methods

        public DataConnection DataConnection
        {
            get
            {
                // Evaluated on every access by a linear search. The first connection with a
                // matching EntityID wins, and no match gives null.
                return Repository.Current.Connections.FirstOrDefault(v => v.EntityID == DataConnectionID);
            }
        }
    }
}
