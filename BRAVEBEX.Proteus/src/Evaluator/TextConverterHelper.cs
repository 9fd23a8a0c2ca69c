/*
 * Static helpers that turn strings, DataTables, XML, JSON, images and polygon text into other
 * forms, plus wrappers for encryption, registry access, clipboard and CSV export. Most methods
 * stand alone and share no state. The only shared data are initVectorBytes and keysize, which the
 * passphrase Encrypt and Decrypt both need so that one can reverse the other. Many methods catch
 * every exception and return a fallback such as null, an empty string, an empty collection or the
 * input itself, often after logging through Log.AddLogMessage. Callers must therefore check the
 * returned value rather than expect an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using Newtonsoft.Json;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Evaluator
{
    /// <summary>
    /// Has only static members, so no instance is ever needed.
    /// </summary>
    public class TextConverterHelper
    {
        /// <summary>
        /// Fixed IV shared by the passphrase Encrypt and Decrypt. Its 16 bytes must match
        /// RijndaelManaged's default 128-bit block size. Changing its content makes strings
        /// encrypted earlier undecryptable.
        /// </summary>
        private static readonly byte[] initVectorBytes = Encoding.ASCII.GetBytes("tu89geji340t89u2");
        /// <summary>
        /// Key length in bits; keysize / 8 gives the 32 bytes requested from PasswordDeriveBytes.
        /// </summary>
        private const int keysize = 256;

        public static int GetRandomInt(int pMin, int pMax)
        {
            // A new generator is seeded from the low 32 bits of the current tick count on every
            // call. Next treats pMin as inclusive and pMax as exclusive, and throws
            // ArgumentOutOfRangeException when pMin is greater than pMax.
            Random Rnd = new Random((int)DateTime.Now.Ticks);
            return Rnd.Next(pMin, pMax);
        }

        /// <summary>
        /// Thin HttpUtility wrappers: UrlEncode writes a space as '+' and lowercase %xx escapes,
        /// and UrlDecode turns '+' back into a space.
        /// </summary>
        public static string UrlEncode(string pString)
        {
            return HttpUtility.UrlEncode(pString);
        }

        public static string UrlDecode(string pString)
        {
            return HttpUtility.UrlDecode(pString);
        }

        /// <summary>
        /// Escapes &lt;, &gt;, &amp; and double quotes. ReplaceMarkersWithFieldValues uses it when
        /// HTML encoding is requested.
        /// </summary>
        public static string Htmlencode(string pString)
        {
            return HttpUtility.HtmlEncode(pString);
        }

        public static string HtmlDecode(string pString)
        {
            return HttpUtility.HtmlDecode(pString);
        }

        /// <summary>
        /// Produce a string in double quotes with backslash sequences in all the right places.
        /// </summary>
        public static string EncodeJsString(string s)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"");
            // A null s throws NullReferenceException here because foreach enumerates it.
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    default:
                        int i = (int)c;
                        if (i < 32 || i > 127)
                        {
                            sb.AppendFormat("\\u{0:X04}", i);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append("\"");

            // The result is always wrapped in quotes, e.g. a"b comes out as "a\"b", so callers
            // must not add their own.
            return sb.ToString();
        }

        public static string ObjectToJSON(object pObject, string pReturnOnError)
        {
            try
            {
                string result = string.Empty;
                // Any serializer exception is logged and the caller-chosen pReturnOnError is
                // returned instead of the JSON.
                result = JsonConvert.SerializeObject(pObject);
                return result;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in ObjectToJSON()", ex);
                return pReturnOnError;
            }
        }

        public static object JSONToObject(string pJSON, Type pType)
        {
            try
            {
                // Returns null both when the JSON is the literal null and when parsing fails, so a
                // null result alone does not tell the two apart.
                return JsonConvert.DeserializeObject(pJSON, pType);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in JSONToObject()", ex);
                return null;
            }
        }

        public static DataSet JSONToDataSet(string pJSON)
        {
            try
            {
                // JSONToObject already logs bad JSON and returns null, so a parse failure arrives
                // here as null without a second log entry.
                return (DataSet)JSONToObject(pJSON, typeof(DataSet));
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in JSONDataSet()", ex);
                return null;
            }
        }

        public static bool DataTableToJSONFile(DataTable pDataTable, string pFileName)
        {
            try
            {
                // Overwrites any existing file. Returns false only when writing itself throws.
                File.WriteAllText(pFileName, TextConverterHelper.DataTableToJSON(pDataTable));
                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in DataTableToJSONFile()", ex);
                return false;
            }
        }

        public static string DataTableToJSON(DataTable pTable)
        {
            try
            {
                string result = string.Empty;
                // Json.NET writes a DataTable as an array of row objects keyed by column name,
                // keeping each column's JSON type.
                result = JsonConvert.SerializeObject(pTable);
                return result;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in DataTableToJSON()", ex);
                return null;
            }
        }

        public static DataTable DataTableFromJSONFile(string pFileName)
        {
            // A missing file gives null without logging. Read errors propagate, because only the
            // parsing step below catches exceptions.
            if (File.Exists(pFileName))
                return DataTableFromJSON(File.ReadAllText(pFileName));
            else
                return null;
        }

        public static DataTable DataTableFromJSON(string pJSONString)
        {
            try
            {
                DataTable result = (DataTable)JsonConvert.DeserializeObject(pJSONString, typeof(DataTable));
                // Every loaded table gets this fixed name. If the JSON is null the cast yields
                // null, this line throws, and the catch turns that into a null return.
                result.TableName = "DataTable";
                return result;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in JSONToDataTable()", ex);
                return null;
            }
        }

        public static string DataTableToJSONStringBuilder(DataTable pDataTable, string pFilter, string pOrderBy, string pFieldNames, bool pStripControlChars)
        {
            try
            {
                if (pDataTable == null)
                    return "";
                // The filter is set on the table's shared DefaultView, so it remains in force for
                // every other user of that view after return. An empty pFilter leaves any earlier
                // filter in place.
                DataView dv = pDataTable.DefaultView;
                if (!string.IsNullOrEmpty(pFilter))
                    dv.RowFilter = pFilter;

                // pFieldNames is a comma list. A null or empty list leaves fields empty, which
                // selects every column.
                List<string> fields = StringToList(pFieldNames, ",");

                StringBuilder result = new StringBuilder();
                if (dv.Count > 0)
                {
                    result.Append("[");
                    for (int i = 0; i < dv.Count; i++)
                    {
                        result.Append("{");
                        for (int j = 0; j < dv.Table.Columns.Count; j++)
                        {
                            string columnName = dv.Table.Columns[j].ColumnName;
                            // The column match is case-sensitive because List.Contains uses
                            // ordinal string equality.
                            if (fields.Count == 0 || fields.Contains(columnName))
                            {
                                // Each selected column except the table's last gets a trailing
                                // comma. When the last column is not selected, the row ends with a
                                // stray comma that the check below removes.
                                if (j < dv.Table.Columns.Count - 1)
                                {
                                    // Every value is written as a JSON string through ToString, so
                                    // 5 becomes "5" and a DBNull cell becomes "". Example: with
                                    // fields "A", rows A=1 and A=2 produce [{"A":"1"},{"A":"2"}].
                                    result.Append("\"" + columnName + "\":" + EncodeJsString(dv[i].Row[j].ToString()) + ",");
                                }
                                else if (j == dv.Table.Columns.Count - 1)
                                {
                                    result.Append("\"" + columnName + "\":" + EncodeJsString(dv[i].Row[j].ToString()));
                                }
                            }
                        }
                        // Removing the comma is safe because a value always ends with a quote, so
                        // a trailing comma can only come from the separator.
                        if (result[result.Length - 1] == ',')
                            result.Length--;
                        // Rows are joined by commas, with none after the last row.
                        if (i == dv.Count - 1)
                        {
                            result.Append("}");
                        }
                        else
                        {
                            result.Append("},");
                        }
                    }
                    result.Append("]");

                    // Runs on the finished text. Values were already escaped by EncodeJsString, so
                    // this mainly drops raw non-ASCII characters from column names.
                    if (pStripControlChars)
                        return StripControlChars(result.ToString());
                    else
                        return result.ToString();
                }
                else
                {
                    // An empty view returns null, whereas a null table returns an empty string.
                    return null;
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in DataTableToJson()", ex);
                return null;
            }
        }

        public static string StripControlChars(string s)
        {
            // Keeps only characters 0x20 to 0x7F, removing tabs, line breaks and every non-ASCII
            // character: "a\tb é" becomes "ab ".
            return Regex.Replace(s, @"[^\x20-\x7F]", "");
        }

        public static string Obfuscate(string pString, bool pUrlEncode)
        {
            string result = string.Empty;
            try
            {
                // Base64 of the UTF-8 bytes, e.g. "hi" gives "aGk=", and with URL encoding
                // "aGk%3d", because Base64 can contain +, / and =. A null input throws inside the
                // try and yields an empty string.
                byte[] encode_byte = Encoding.UTF8.GetBytes(pString);
                result = System.Convert.ToBase64String(encode_byte);

                if (pUrlEncode)
                {
                    result = HttpUtility.UrlEncode(result);
                }
            }
            catch
            {
            }
            return result;
        }

        public static string DeObfuscate(string pString, bool pIsUrlEncoded)
        {
            // Starts from the input, so any decoding failure, such as text that is not Base64,
            // returns pString unchanged.
            string result = pString;
            try
            {
                if (pIsUrlEncoded)
                {
                    result = HttpUtility.UrlDecode(result);
                }
                byte[] decode_byte = System.Convert.FromBase64String(result);
                result = Encoding.UTF8.GetString(decode_byte);
            }
            catch
            {
            }
            return result;
        }

        public static string ObfuscateReadable(string pString, int pRandomSeed)
        {
            Random random = null;
            // A seed of 0 means a time-based result. Any other seed makes the output repeat for
            // the same input and seed.
            if (pRandomSeed == 0)
                random = new Random((int)DateTime.Now.Ticks);
            else
                random = new Random(pRandomSeed);

            string result = "";
            if (!string.IsNullOrEmpty(pString))
            {
                // ASCII encoding gives one byte per ordinary character and replaces non-ASCII ones
                // with '?', so 'é' comes out as '?'.
                byte[] stringBytes = Encoding.ASCII.GetBytes(pString);
                for (int i = 0; i < pString.Length; i++)
                {
                    int c = stringBytes[i];
                    int newChar = c;
                    // Digits become random digits, lowercase letters random lowercase letters and
                    // uppercase letters random uppercase letters. Punctuation and spaces stay, so
                    // "Ab-12" keeps its letter, letter, dash, digit, digit shape and its length.
                    if ((c >= System.Convert.ToInt32('0')) && (c <= System.Convert.ToInt32('9')))
                        newChar = random.Next(System.Convert.ToInt32('0'), System.Convert.ToInt32('9'));
                    else if ((c >= System.Convert.ToInt32('a')) && (c <= System.Convert.ToInt32('z')))
                        newChar = random.Next(System.Convert.ToInt32('a'), System.Convert.ToInt32('z'));
                    else if ((c >= System.Convert.ToInt32('A')) && (c <= System.Convert.ToInt32('Z')))
                        newChar = random.Next(System.Convert.ToInt32('A'), System.Convert.ToInt32('Z'));
                    else
                        newChar = c;
                    result = result + System.Convert.ToChar(newChar).ToString();
                }
            }
            return result;
        }

        public static string RTFToText(string pRTFContent)
        {
            string result = "";
            if (!string.IsNullOrEmpty(pRTFContent))
            {
                // RichTextBox does the RTF parsing, so this needs WinForms. Malformed RTF makes
                // the Rtf setter throw, which is not caught here.
                RichTextBox rtb = new RichTextBox();
                rtb.Rtf = pRTFContent;
                result = rtb.Text;
            }
            return result;
        }

        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // With a null salt, the derived key depends only on passPhrase, which is what lets
            // Decrypt rebuild the same key.
            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null))
            {
                byte[] keyBytes = password.GetBytes(keysize / 8);
                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    // CBC with the default PKCS7 padding, so the ciphertext is the UTF-8 byte
                    // count rounded up to the next multiple of 16: 5 bytes give 16 and 16 bytes
                    // give 32.
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // FlushFinalBlock must run before ToArray, or the padded last
                                // block is missing from memoryStream.
                                cryptoStream.FlushFinalBlock();
                                byte[] cipherTextBytes = memoryStream.ToArray();
                                return System.Convert.ToBase64String(cipherTextBytes);
                            }
                        }
                    }
                }
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            // Text that is not Base64 throws FormatException to the caller, since this method
            // catches nothing.
            byte[] cipherTextBytes = System.Convert.FromBase64String(cipherText);

            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null))
            {
                byte[] keyBytes = password.GetBytes(keysize / 8);
                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // Padding only adds bytes, so a buffer as large as the ciphertext
                                // can hold the plaintext. Only decryptedByteCount bytes are
                                // decoded.
                                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                                int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These single-argument overloads use neither passPhrase, keysize nor initVectorBytes;
        /// they pass straight to Encryption.
        /// </summary>
        public static string Encrypt(string pEncryptString)
        {
            return Encryption.Encrypt(pEncryptString);
        }

        public static string Decrypt(string pDecryptString)
        {
            return Encryption.Decrypt(pDecryptString);
        }

        public static string DataTableToString(DataTable pDataTable)
        {
            // Uses the table name "DSTable", the same name StringToDataTable and ArrayToDataTable
            // use.
            return GeneralUtil.DataTableToString(pDataTable, "DSTable", true);
        }

        public static DataTable ArrayToDataTable(string[] pArray)
        {
            // An inline XSD declares a dataset whose main table DSTable has one optional string
            // column, Value. The [ROWS] marker is later replaced by one DSTable element per array
            // item.
            string XMLSchemaHeader = @"
<NewDataSet>
  <xs:schema id='NewDataSet' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata'>
    <xs:element name='NewDataSet' msdata:IsDataSet='true' msdata:MainDataTable='DSTable' msdata:UseCurrentLocale='true'>
      <xs:complexType>
        <xs:choice minOccurs='0' maxOccurs='unbounded'>
          <xs:element name='DSTable'>
            <xs:complexType>
              <xs:sequence>
                <xs:element name='Value' type='xs:string' minOccurs='0' />
              </xs:sequence>
            </xs:complexType>
          </xs:element>
        </xs:choice>
      </xs:complexType>
    </xs:element>
  </xs:schema>
[ROWS]
</NewDataSet>";

            string DataRow = @"
  <DSTable>
    <Value>[VALUE]</Value>
  </DSTable>";
            string result = "";
            foreach (string item in pArray)
            {
                // SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities, so
                // "a<b" is stored as a&lt;b and cannot break the XML.
                result = result + DataRow.Replace("[VALUE]", System.Security.SecurityElement.Escape(item)) + "\r\n";
            }
            result = XMLSchemaHeader.Replace("[ROWS]", result);
            // The assembled XML is loaded under the table name DSTable, which the schema names as
            // its main table.
            return StringToDataTable(result);
        }

        public static List<string> StringToList(string pList, string pSeparator)
        {
            try
            {
                List<string> result = new List<string>();
                if (string.IsNullOrEmpty(pList))
                    return result;
                // Each character of pSeparator splits on its own, so ",;" splits on either
                // character. Empty pieces are kept: "a, b,,c" gives a, b, an empty string and c.
                string[] splitList = pList.Split(pSeparator.ToCharArray());
                foreach (string s in splitList)
                    result.Add(s.Trim());
                return result;
            }
            catch
            {
                // A null pSeparator throws inside the try and returns null instead of a list.
                return null;
            }
        }

        // Using a group field and another list field, create
        // a new list filled with data with comma separated value
        // from the list field.
        // The pOrderBy field allows for any additional sorting
        // of the data. Data is always sorted by group field. 
        public static DataTable GetCSVListForGroupField(DataView pDataView, string pGroupByField, string pListField, string pOrderBy, string pSeparator, string pAdditionalFields, string pReplaceMarkers, string pReplaceFieldNames, bool pReplaceHTMLEncoded)
        {
            DataTable result;
            result = new DataTable("DSTable");
            try
            {
                // The group field always sorts first, so equal group values form one contiguous
                // run that the loop below can close when the value changes.
                string orderByField = pGroupByField;
                if (!string.IsNullOrEmpty(pOrderBy))
                    orderByField = orderByField + ", " + pOrderBy;
                // Sets Sort on the caller's view, which stays sorted after return.
                pDataView.Sort = orderByField;
                List<string> additionalFields = StringToList(pAdditionalFields, ",");
                // Setup the Group Field and list fields
                result.Columns.AddRange(
                  new DataColumn[]{
        new DataColumn("GroupItem", typeof(string)),
        new DataColumn("CSVList", typeof(string)),
        new DataColumn("ItemCount", typeof(int))
      });
                // Add any additional fields that may be needed.
                if (!string.IsNullOrEmpty(pAdditionalFields))
                {
                    foreach (string s in additionalFields)
                    {
                        // An extra column copies its source column's type. An unknown name throws,
                        // which the catch logs, and the table built so far is returned.
                        result.Columns.Add(s, pDataView.Table.Columns[s].DataType);
                    }
                }
                DataRow newRow = result.NewRow();
                DataRowView prevDataRowView = null;
                // An empty view makes this index throw. The catch logs it, and the table comes
                // back with its columns but no rows.
                object prevGroupItemValue = pDataView[0].Row[pGroupByField];
                // prevDataRowView stays on the first row of the current group. The extra field
                // values stored for a group come from that row.
                prevDataRowView = pDataView[0];
                object groupItemValue = null;
                int count = 0;
                int loop = 0;
                foreach (DataRowView dataRowView in pDataView)
                {
                    loop++;
                    groupItemValue = dataRowView.Row[pGroupByField];
                    // For sorted group values A, A, B: rows 1 and 2 take the else branch and build
                    // "a1,a2," with count 2. Row 3 differs and is also last, so lastRowOwnGroup is
                    // true. The A row is stored as "a1,a2" with ItemCount 2, then B is added on
                    // its own as "b1" with ItemCount 1. For A, A, A, the third row enters only
                    // because it is last and is appended before the A row is stored with ItemCount
                    // 3.
                    if (!groupItemValue.Equals(prevGroupItemValue) || (loop == pDataView.Count))
                    {
                        bool lastRowOwnGroup = (loop == pDataView.Count) && !groupItemValue.Equals(prevGroupItemValue);
                        // Last row in DataView?
                        if (loop == pDataView.Count && !lastRowOwnGroup)
                        {
                            // The first += on a fresh row concatenates onto DBNull, whose ToString
                            // is empty, so the list starts cleanly.
                            newRow["CSVList"] += ReplaceMarkersWithFieldValues(dataRowView.Row[pListField].ToString(), pReplaceMarkers, pReplaceFieldNames, dataRowView.Row, pReplaceHTMLEncoded) + pSeparator;
                            count++;
                        }
                        // Store the results
                        newRow["GroupItem"] = prevGroupItemValue.ToString();
                        foreach (string s in additionalFields)
                        {
                            newRow[s] = prevDataRowView.Row[s];
                        }
                        // Removes the single separator left after the last item.
                        if (newRow["CSVList"].ToString().EndsWith(pSeparator))
                            newRow["CSVList"] = newRow["CSVList"].ToString().Substring(0, newRow["CSVList"].ToString().Length - pSeparator.Length);
                        newRow["ItemCount"] = count;
                        result.Rows.Add(newRow);
                        // Reset for next group item
                        newRow = result.NewRow();
                        // The row that closed the previous group opens the next one with a count
                        // of 1. After the last row, this new accumulator is simply discarded.
                        newRow["CSVList"] = ReplaceMarkersWithFieldValues(dataRowView.Row[pListField].ToString(), pReplaceMarkers, pReplaceFieldNames, dataRowView.Row, pReplaceHTMLEncoded) + pSeparator;
                        count = 1;
                        prevDataRowView = dataRowView;
                        prevGroupItemValue = groupItemValue;
                        if (lastRowOwnGroup)
                        {
                            newRow["GroupItem"] = groupItemValue.ToString();
                            foreach (string s in additionalFields)
                            {
                                newRow[s] = dataRowView.Row[s];
                            }
                            // A final one-row group is stored with no trailing separator, so it
                            // needs no trim.
                            newRow["CSVList"] = ReplaceMarkersWithFieldValues(dataRowView.Row[pListField].ToString(), pReplaceMarkers, pReplaceFieldNames, dataRowView.Row, pReplaceHTMLEncoded);
                            newRow["ItemCount"] = count;
                            result.Rows.Add(newRow);
                        }
                    }
                    else
                    {
                        // Add to the list
                        newRow["CSVList"] += ReplaceMarkersWithFieldValues(dataRowView.Row[pListField].ToString(), pReplaceMarkers, pReplaceFieldNames, dataRowView.Row, pReplaceHTMLEncoded) + pSeparator;
                        count++;
                    }
                }

                // Marks every added row as Unchanged, so the table reports no pending changes.
                result.AcceptChanges();
            }
            catch (Exception ex)
            {
                // Errors are logged, and the rows completed so far are returned rather than an
                // exception.
                Log.AddLogMessage(LogInfoType.Exception, "Error in GetCSVListForGroupField(<DataView>," + pGroupByField + ", " + pListField + ", " + pOrderBy + ")", ex);
            }
            return result;
        }

        public static string ReplaceMarkersWithFieldValues(string pString, string pMarkers, string pFieldNames, DataRow pDataRow, bool pReplaceHTMLEncoded)
        {
            string result = pString;
            try
            {
                if (string.IsNullOrEmpty(pString))
                    return "";
                if (string.IsNullOrEmpty(pMarkers))
                    return pString;
                // Markers and field names pair up by position. A field name starting with '!' is
                // never HTML-encoded, even when pReplaceHTMLEncoded is true.
                string[] markerSplit = pMarkers.Split(',');
                string[] fieldSplit = pFieldNames.Split(',');
                for (int i = 0; i < markerSplit.Length; i++)
                {
                    string marker = markerSplit[i].Trim();
                    string fieldName = fieldSplit[i].Trim();
                    bool skipHTMLEncoding = fieldName.StartsWith("!");
                    if (skipHTMLEncoding)
                        fieldName = fieldName.Substring(1);
                    // An unknown field name, or fewer field names than markers, throws. The catch
                    // then returns the untouched pString, dropping replacements already made.
                    object fieldValue = pDataRow[fieldName];
                    if (fieldValue == null)
                        result = result.Replace(marker, "");
                    else
                    {
                        // DBNull cells give an empty string. Example: for "Hi #N#" with marker
                        // "#N#", field "Name" and value <b>, the result is "Hi &lt;b&gt;" when
                        // encoded, and "Hi <b>" with field "!Name".
                        string replaceString = fieldValue.ToString();
                        if (pReplaceHTMLEncoded && !skipHTMLEncoding)
                            replaceString = Htmlencode(replaceString);
                        result = result.Replace(marker, replaceString);
                    }
                }
                return result;
            }
            catch
            {
                return pString;
            }
        }

        public static DataTable StringToDataTable(string pSerializedDataTable)
        {
            return GeneralUtil.StringToDataTable(pSerializedDataTable, "DSTable");
        }

        public static void DataViewToFile(DataView pDataView, string pFileName, string pFieldList, string pSeparator, bool pOpenFile)
        {
            bool errorOccurred = false;
            bool valueFieldCount = true;
            string theFileName = pFileName;
            // An empty name goes to a timestamped CSV in the temp folder.
            if (string.IsNullOrEmpty(theFileName))
                theFileName = Path.Combine(Path.GetTempPath(), GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_DashboardDataExport_{0}.csv"));
            List<string> fieldList = new List<string>();
            // A null pFieldList throws here, before any file is created.
            if (pFieldList.Length > 0)
            {
                string[] split = pFieldList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Names are lowercased on both sides, so field matching ignores case. The output
                // order still follows the table's columns, not the list.
                foreach (string s in split) fieldList.Add(s.Trim().ToLower());
            }
            else
            {
                foreach (DataColumn col in pDataView.Table.Columns)
                    fieldList.Add(col.ColumnName.ToLower());
            }
            StreamWriter SW = File.CreateText(theFileName);
            try
            {
                foreach (DataColumn col in pDataView.Table.Columns)
                {
                    if (fieldList.Contains(col.ColumnName.ToLower()))
                    {
                        // valueFieldCount is true until the first value on a line is written, so
                        // separators appear only between values.
                        if (!valueFieldCount)
                            SW.Write(pSeparator);
                        SW.Write(col.ColumnName);
                        valueFieldCount = false;
                    }
                }

                SW.WriteLine();

                foreach (DataRowView drv in pDataView)
                {
                    valueFieldCount = true;
                    foreach (DataColumn col in pDataView.Table.Columns)
                    {
                        if (fieldList.Contains(col.ColumnName.ToLower()))
                        {
                            if (!valueFieldCount)
                                SW.Write(pSeparator);
                            // Values are written as their plain ToString text, with no quoting.
                            SW.Write(drv[col.ColumnName].ToString());
                            valueFieldCount = false;
                        }
                    }
                    SW.WriteLine();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box, not thrown, so callers never see the
                // exception.
                MessageBox.Show("Error when exporting data to file.\r\nMessage: " + ex.Message, "Error during export");
                errorOccurred = true;
            }
            finally
            {
                // The writer is always closed. The file is opened with its associated program only
                // when nothing failed and pOpenFile is set.
                SW.Close();
                if (!errorOccurred & pOpenFile)
                    System.Diagnostics.Process.Start(theFileName);
            }
        }

        public static string GetXPathValueFromXmlFile(string pXmlFileName, string pXPathQuery)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // File errors and XML or XPath errors all return an empty string here.
                string XmlContent = File.ReadAllText(pXmlFileName); ;
                return GetXPathValue(XmlContent, pXPathQuery);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static List<string> GetXPathValuesFromXmlFile(string pXmlFileName, string[] pXPathQueryArray)
        {
            // Unlike the single-value version, this method catches nothing, so read or parse
            // errors reach the caller.
            XmlDocument xd = new XmlDocument();
            string XmlContent = File.ReadAllText(pXmlFileName);
            return GetXPathValues(XmlContent, pXPathQueryArray);
        }

        public static string GetXPathValue(string pXmlText, string pXPathQuery)
        {
            XmlDocument xd = new XmlDocument();
            // With a null XmlResolver, LoadXml does not fetch external DTDs or entities.
            xd.XmlResolver = null;
            xd.LoadXml(pXmlText);
            // Only element matches count. An XPath that selects an attribute or a text node
            // returns null, just as no match does.
            XmlElement element = xd.SelectSingleNode(pXPathQuery) as XmlElement;
            if (element != null)
            {
                // InnerXml keeps child markup and entity escapes, e.g. &amp; stays as written.
                string result = element.InnerXml;
                // A value wrapped in CDATA is unwrapped: <![CDATA[a<b]]> gives a<b.
                if (result.StartsWith("<![CDATA["))
                {
                    result = result.Replace("<![CDATA[", "");
                    if (result.EndsWith("]]>"))
                        result = result.Remove(result.Length - 3);
                }
                return result;
            }
            return null;
        }

        public static List<string> GetXPathValues(string pXmlText, string[] pXPathQueryArray)
        {
            List<string> result = new List<string>();
            // The XML is parsed again for every query.
            foreach (string s in pXPathQueryArray)
                result.Add(GetXPathValue(pXmlText, s));
            return result;
        }

        public static string Compress(string pText)
        {
            return Base64Compressor.Compress(pText);
        }

        public static string Decompress(string pText)
        {
            return Base64Compressor.Decompress(pText);
        }

        public static string[] GetColumnValuesFormatted(DataTable pDataTable, string pFormatString, string pFilterString, string pOrderBy)
        {
            // Uses square brackets as the placeholder wrappers.
            return GetColumnValuesFormatted(pDataTable, pFormatString, pFilterString, pOrderBy, "[", "]");
        }

        public static string[] GetColumnValuesFormatted(DataTable pDataTable, string pFormatString, string pFilterString, string pOrderBy, string pWrapperLeft, string pWrapperRight)
        {
            // A tripled wrapper produces a literal bracket around a placeholder: "[[[Name]]]"
            // becomes "<<<[Name]>>>", then "<<<{Name}>>>", and finally "[{Name}]". Single wrappers
            // simply become braces.
            string FormatString = pFormatString.Replace(pWrapperLeft + pWrapperLeft + pWrapperLeft, "<<<" + pWrapperLeft).Replace(pWrapperRight + pWrapperRight + pWrapperRight, pWrapperRight + ">>>");
            FormatString = FormatString.Replace(pWrapperLeft, "{").Replace(pWrapperRight, "}");
            FormatString = FormatString.Replace("<<<", "[").Replace(">>>", "]");
            List<string> result = new List<string>();
            try
            {
                // An invalid filter or sort throws, which is swallowed, so the method returns the
                // values collected so far (possibly none).
                DataView dv = new DataView(pDataTable, pFilterString, pOrderBy, DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                    result.Add(GridUtil.GetFormattedString(drv.Row, FormatString));
            }
            catch
            {
            }
            return result.ToArray();
        }

        public static string GuidToShortGuid(Guid pGuid)
        {
            // A Guid's 16 bytes give 24 Base64 characters ending in "==". '/' and '+' are swapped
            // for URL-friendly characters, and the padding is stripped and put back, so the result
            // is always 24 characters long.
            return (System.Convert.ToBase64String(pGuid.ToByteArray()).Replace("/", "-").Replace("+", "_").Replace("=", "") + "==");
        }

        public static Guid ShortGuidToGuid(string pShortGuid)
        {
            Guid result = Guid.NewGuid();
            // Reverses the character swap. The "==" left by GuidToShortGuid keeps the length valid
            // for Base64 decoding.
            pShortGuid = pShortGuid.Replace("-", "/").Replace("_", "+");
            try
            {
                // Any decode failure, or a byte count other than 16, gives Guid.Empty. The NewGuid
                // above is always overwritten.
                result = new Guid(System.Convert.FromBase64String(pShortGuid));
            }
            catch (Exception)
            {
                result = Guid.Empty;
            }
            return result;
        }

        public static string NewShortGuid()
        {
            return GuidToShortGuid(Guid.NewGuid());
        }

        public static double[] StringToDoubleArray(string pNumberString)
        {
            // Defaults: ';' between numbers, '|' to cut off a trailing label, and the flag for dot
            // or comma handling set to true.
            return StringToDoubleArray(pNumberString, ";", true, "|");
        }

        public static double[] StringToDoubleArray(string pNumberString, string pSeparator, bool pUseDotAsCommaSeparator, string pIgnoreAfterThisChar)
        {
            List<double> result = new List<double>();
            string[] splitString = pNumberString.Split(pSeparator.ToCharArray());
            foreach (string s in splitString)
            {
                // Only the text before the cut-off character is converted: "1.5|Jan;2" gives 1.5
                // and 2. 0 is passed as the conversion fallback.
                string data = s.Split(pIgnoreAfterThisChar.ToCharArray())[0];
                result.Add(GeneralUtil.SafeConvertToDouble(data, 0, pUseDotAsCommaSeparator));
            }
            return result.ToArray();
        }

        public static string GetSparklineToolTip(string pNumberString, string pSeparator, bool pUseDotAsCommaSeparator, string pIgnoreAfterThisChar, string pFormatString)
        {
            try
            {
                string result = "";
                string formatString = pFormatString;
                if (string.IsNullOrEmpty(formatString))
                    formatString = "[0] [1]";
                // Brackets become composite-format braces, so "[0] [1]" turns into "{0} {1}".
                formatString = formatString.Replace("[", "{").Replace("]", "}");
                string[] list = pNumberString.Split(pSeparator.ToCharArray());
                foreach (string item in list)
                {
                    // Appending the cut-off character guarantees a second piece: "5|Jan;7" with
                    // ';' and '|' gives "5 Jan" and "7 " lines, each followed by \r\n.
                    string data = (item + pIgnoreAfterThisChar).Split(pIgnoreAfterThisChar.ToCharArray())[0];
                    string descr = (item + pIgnoreAfterThisChar).Split(pIgnoreAfterThisChar.ToCharArray())[1];
                    result = result + string.Format(formatString, data, descr) + "\r\n";
                }
                return result;
            }
            catch
            {
                return "";
            }
        }

        public static PointF GetCenterPoint(PointF[] pPointFArray)
        {
            float totalX = 0;
            float totalY = 0;
            if (pPointFArray.Length == 0)
                return new PointF(0, 0);
            for (int i = 0; i < pPointFArray.Length; i++)
            {
                totalX = totalX + pPointFArray[i].X;
                totalY = totalY + pPointFArray[i].Y;
            }
            // The plain average of the vertices: (0,0), (4,0) and (4,2) give (2.667, 0.667). An
            // empty array returns the origin.
            return new PointF(totalX / pPointFArray.Length, totalY / pPointFArray.Length);
        }

        public static PointF GetCenterPointFromPolygonString(string pPolygonString, PointF pOffset)
        {
            return GetCenterPointFromPolygonString(pPolygonString, pOffset.X, pOffset.Y);
        }
        public static PointF GetCenterPointFromPolygonStringAndOffsetString(string pPolygonString, string pOffsetString)
        {
            // The offset text is parsed with scale 1, e.g. "[3,4]" adds 3 to X and 4 to Y.
            return GetCenterPointFromPolygonString(pPolygonString, GetPointFFromXYPairAsString(pOffsetString, 1, 1));
        }

        public static PointF GetCenterPointFromPolygonString(string pPolygonString, float pXOffs, float pYOffs)
        {
            try
            {
                RectangleF polyBounds;
                // Parsed at origin 0,0 and scale 1. The bounds output is not needed here.
                PointF[] points = GetPointFArrayFromPolygonString(0, 0, 1, 1, pPolygonString, out polyBounds);
                PointF pointF = GetCenterPoint(points);
                return new PointF(pointF.X + pXOffs, pointF.Y + pYOffs);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in GetCenterPointFFromPolygonString()", ex);
                return new PointF();
            }
        }

        public static string GetCenterPointFromPolygonStringFormatted(string pPolygonString, string pOffsetString, string pFormatString, int pDecimals)
        {
            try
            {
                PointF offset = GetPointFFromXYPairAsString(pOffsetString, 1f, 1f);
                PointF pointF = GetCenterPointFromPolygonString(pPolygonString, offset.X, offset.Y);
                double x = Math.Round(pointF.X, pDecimals);
                double y = Math.Round(pointF.Y, pDecimals);
                // Rounds each coordinate and forces a dot as the decimal mark whatever the
                // culture, filling [X] and [Y]: 2.667 and 0.5 with "[X];[Y]" and 1 decimal give
                // "2.7;0.5".
                return pFormatString.Replace("[X]", x.ToString().Replace(",", ".")).Replace("[Y]", y.ToString().Replace(",", "."));
            }
            catch
            {
                // On error the format string goes through string.Format with 0 and 0.
                return string.Format(pFormatString, 0, 0);
            }
        }

        public static PointF[] GetPointFArrayFromPolygonString(float x, float y, float pScaleX, float pScaleY, string pPolygonString, out RectangleF pPolygonBounds)
        {
            try
            {
                // "Polygon:{[1,2], [3,4]}" loses its prefix and braces, then "], [" becomes '|',
                // giving "[1,2|3,4]". This needs exactly one space after the comma between pairs.
                string pointList = pPolygonString.Replace("Polygon:", "").Replace("{", "").Replace("}", "").Trim();
                pointList = pointList.Replace("], [", "|");
                string[] splitList = pointList.Split("|".ToCharArray());
                for (int i = 0; i < splitList.Length; i++)
                    splitList[i] = splitList[i].Replace("[", "").Replace("]", "");
                PointF[] result = new PointF[splitList.Length];
                // Starting extremes of ±10000 are replaced by the first parsed point.
                float XMin = 10000f;
                float XMax = -10000f;
                float YMin = 10000f;
                float YMax = -10000f;
                for (int i = 0; i < splitList.Length; i++)
                {
                    float data_x = 0;
                    float data_y = 0;
                    // Empty entries keep the default point (0,0) and do not affect the bounds.
                    if (!string.IsNullOrEmpty(splitList[i]))
                    {
                        ParseXYPairFromString(splitList[i], out data_x, out data_y, pScaleX, pScaleY);
                        // The x,y origin shifts the returned points but not the bounds, which are
                        // computed from the scaled coordinates alone.
                        result[i].X = x + data_x;
                        result[i].Y = y + data_y;
                        if (data_x < XMin) XMin = data_x;
                        if (data_x > XMax) XMax = data_x;
                        if (data_y < YMin) YMin = data_y;
                        if (data_y > YMax) YMax = data_y;
                    }
                }
                float newW = XMax - XMin;
                float newH = YMax - YMin;
                // A zero or negative extent becomes 1, so a single point or a straight line still
                // gives a usable rectangle. With no points at all, the bounds become (10000,
                // 10000, 1, 1).
                if (newW <= 0) newW = 1;
                if (newH <= 0) newH = 1;
                pPolygonBounds = new RectangleF(XMin, YMin, newW, newH);
                return result;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in GetPointFArrayFromPolygonString()", ex);
                pPolygonBounds = new RectangleF(1, 1, 1, 1);
                return new PointF[0];
            }
        }

        public static PointF GetPointFFromXYPairAsString(string pXYString, float pScaleX, float pScaleY)
        {
            if (string.IsNullOrEmpty(pXYString))
                return new PointF(0, 0);
            string strippedString = pXYString.Replace("[", "").Replace("]", "");
            float pX = GeneralUtil.SafeConvertToSingle(strippedString.Split(",".ToCharArray())[0], 0, true) * pScaleX;
            // Appending a comma guarantees the Y piece exists: "[3]" gives X 3, and Y is converted
            // from an empty string with 0 as the fallback. Commas separate X from Y, so each
            // number must use a dot for decimals.
            float pY = GeneralUtil.SafeConvertToSingle((strippedString + ",").Split(",".ToCharArray())[1], 0, true) * pScaleY;
            return new PointF(pX, pY);
        }

        private static void ParseXYPairFromString(string pXYString, out float pX, out float pY, float pScaleX, float pScaleY)
        {
            pX = GeneralUtil.SafeConvertToSingle(pXYString.Split(",".ToCharArray())[0], 0, true) * pScaleX;
            // The same X/Y parsing as GetPointFFromXYPairAsString, but without bracket stripping
            // or an empty-string check.
            pY = GeneralUtil.SafeConvertToSingle((pXYString + ",").Split(",".ToCharArray())[1], 0, true) * pScaleY;
        }

        public static object GetLocalMachineRegistryValue(string pPath, string pKeyName, object pDefault)
        {
            // Returns pDefault when the key path or the value is missing.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pPath);
            if (rk == null)
                return pDefault;
            object result = rk.GetValue(pKeyName);
            if (result == null)
                return pDefault;
            else
                return result;
        }

        public static bool SetLocalMachineRegistryValue(string pPath, string pKeyName, object pValue)
        {
            try
            {
                // Opens the key writable. Any exception, such as a missing key or denied access,
                // makes the method return false.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pPath, true);
                rk.SetValue(pKeyName, pValue);
                if (rk == null)
                    return false;
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }

        public static object GetCurrentUserRegistryValue(string pPath, string pKeyName, object pDefault)
        {
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pPath);
            if (rk == null)
                return pDefault;

            object result = rk.GetValue(pKeyName);
            if (result == null)
                return pDefault;
            else
                return result;
        }

        public static bool SetCurrentUserRegistryValue(string pPath, string pKeyName, object pValue)
        {
            try
            {
                // Same pattern as SetLocalMachineRegistryValue, but under HKEY_CURRENT_USER.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pPath, true);
                rk.SetValue(pKeyName, pValue);
                if (rk == null)
                    return false;
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ExportGridViewToFile(GridView pGridView, string pFileName, string pSeparator)
        {
            try
            {
                CsvExportOptions opt = new CsvExportOptions();
                opt.Separator = pSeparator;
                // The DevExpress CSV export writes the grid using its current view state. Failures
                // are logged and reported as false.
                pGridView.ExportToCsv(pFileName, opt);
                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in ExportGridViewToFile()", ex);
                return false;
            }
        }

        public static Dictionary<string, string> DictionaryFromString(string pSourceText, string pKeyValueSeparator, string pItemSeparator)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                // Items are split with empty entries removed, then each item is split at its
                // key/value separator: "a=1;b=2" with "=" and ";" gives a→1 and b→2.
                string[] items = pSourceText.Split(pItemSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in items)
                {
                    string key = s.Split(pKeyValueSeparator.ToCharArray())[0];
                    // Only the text up to a second separator is kept, so "a=1=2" stores 1. An item
                    // with no separator throws.
                    string value = s.Split(pKeyValueSeparator.ToCharArray())[1];
                    // A duplicate key throws. The catch then returns the pairs added before it, so
                    // parsing stops early without an error.
                    result.Add(key, value);
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        public static string GetDictionaryValue(Dictionary<string, string> pDictionary, string pKey, string pReturnIfNotFound)
        {
            try
            {
                string result = "";
                // A null dictionary or key throws and is answered with pReturnIfNotFound.
                bool found = pDictionary.TryGetValue(pKey, out result);
                if (found)
                    return result;
                return pReturnIfNotFound;
            }
            catch
            {
                return pReturnIfNotFound;
            }
        }

        public static List<string> DictionaryToListFormatted(Dictionary<string, string> pDictionary, string pFormatString)
        {
            List<string> result = new List<string>();
            try
            {
                string FormatString = pFormatString;
                // Each line replaces [KEY] and [VALUE] in the template, in the dictionary's
                // enumeration order.
                if (string.IsNullOrEmpty(FormatString))
                    FormatString = "[KEY]: [VALUE]";
                foreach (string Key in pDictionary.Keys)
                {
                    string line = FormatString.Replace("[KEY]", Key).Replace("[VALUE]", pDictionary[Key]);
                    result.Add(line);
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        public static string TextToClipBoard(string pText)
        {
            // Clipboard.SetText needs an STA thread and throws on null or empty text. The input is
            // returned unchanged for the caller's use.
            Clipboard.SetText(pText);
            return pText;
        }

        public static string ImageToString(string pPath)
        {
            try
            {
                if (pPath == null || !File.Exists(pPath)) return null;
                Image image = Image.FromFile(pPath);
                MemoryStream mStream = new MemoryStream();
                // Saving in RawFormat keeps the file's original encoding, e.g. a PNG stays PNG, so
                // StringToImage can rebuild it.
                image.Save(mStream, image.RawFormat);
                byte[] data = mStream.ToArray();
                return System.Convert.ToBase64String(data);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in ImageToString()", ex);
                return null;
            }
        }

        public static Image StringToImage(string pImageString)
        {
            try
            {
                if (pImageString == null) return null;
                byte[] bytes = System.Convert.FromBase64String(pImageString);
                // The MemoryStream is not disposed here, because GDI+ needs the source stream for
                // as long as the Image created from it is in use.
                Image image = Image.FromStream(new MemoryStream(bytes));
                return image;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Exception, "Error in StringToImage()", ex);
                return null;
            }
        }
    }
}
