/*
 * Moves data between worksheets and data tables, and applies sheet and workbook protection, for
 * the spreadsheet control. Header cells carry column types through their fill colour:
 * SetHeaderRowFromDataTable colours headers using GetDataTypeColor, and
 * GetDataTableFromSpreadsheet reads the types back with GetColumnType while scanning a header row
 * up to an <ENDCOLUMN> marker. SetMPPData places each value in a template grid by looking up its
 * row and column keys. It also records shared state (current row and column, value field names,
 * data views) that SetMPPDataRow, GetCurrentCell and the private MPP helpers read afterwards. The
 * upload and sheet-generation methods run SQL once per sheet, replacing |TABLE| with the sheet
 * name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;

using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Evaluator;

using BRAVEBEX.Windows.Utilities;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration;

namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl : XtraUserControl
    {
        /// <summary>
        /// Sets the ActiveWorksheet based on the Sheet variable of a Bookmark
        /// </summary>
        public bool SetActiveWorksheetFromBookMark(string pBookmark)
        {
            try
            {
                // Resolves the bookmark on the current worksheet and activates the sheet that owns
                // the range. An unknown name, or any other failure, returns false.
                Range lPPRange = this.Worksheet.Range[pBookmark] as Range;
                this.Workbook.Worksheets.ActiveWorksheet = this.Workbook.Worksheets[lPPRange.Worksheet.Name];
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the ActiveWorksheet based on the Sheet variable of a Cell
        /// </summary>
        public bool SetActiveWorksheetFromCell(Cell pCell)
        {
            try
            {
                this.Workbook.Worksheets.ActiveWorksheet = this.Workbook.Worksheets[pCell.Worksheet.Name];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the ActiveWorksheet based on the Title variable of a Worksheet
        /// </summary>
        public bool SetActiveWorksheetFromTitle(string pTitle)
        {
            try
            {
                // A missing sheet name throws inside the indexer, and the method then returns
                // false.
                this.Workbook.Worksheets.ActiveWorksheet = this.Workbook.Worksheets[pTitle];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the ActiveWorksheet based on the index of the sheets in the worksheets collection
        /// </summary>
        public bool SetActiveWorksheetFromIndex(int pSheetIndex)
        {
            try
            {
                // An index outside the worksheets collection returns false.
                this.Workbook.Worksheets.ActiveWorksheet = this.Workbook.Worksheets[pSheetIndex];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Updates a whole Row at once for MPP
        /// The DataView provided must contain a single row.  The Row Index is an int and the column index is the field name
        /// </summary>
        public int SetMPPDataRow(DataView pCellsDataView, int pRowIndex, string pColumnFieldName, string pValueFieldName)
        {
            int lCnt = -1;
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the control
                // repaints once even when an exception is logged.
                this.cSpreadsheetControl.BeginUpdate();
                for (int i = 0; i < pCellsDataView.Count; i++)
                {
                    DataRow lCells = pCellsDataView[i].Row;
                    // The column key must match a key in gMPPColumnLookup as built for SetMPPData.
                    // Every matched value goes into the single row pRowIndex.
                    object gObjKey = lCells[pColumnFieldName];
                    object lObj = lCells[pValueFieldName];

                    // Null and DBNull values are skipped and the cell is left untouched.
                    if (!(lObj is System.DBNull) && (lObj != null))
                    {
                        switch (gMPPColumnLookup.ContainsKey(gObjKey))
                        {
                            case true:

                                gCurrentColumnIndex = gMPPColumnLookup[gObjKey];
                                this.SetCellValue(pRowIndex, gCurrentColumnIndex, lObj);
                                // The counter starts at -1, so three matched values leave it at 2.
                                lCnt++;

                                // A companion column named _ToolTip_ followed by the value field
                                // name holds note text. That text is formatted against the same
                                // row and attached to the written cell.
                                if (lCells.Table.Columns.Contains("_ToolTip_" + pValueFieldName))
                                {
                                    string lTooltipName = "_ToolTip_" + pValueFieldName;
                                    this.SetCellNote(pRowIndex, gCurrentColumnIndex, GridUtil.GetFormattedString(lCells, lCells[lTooltipName].ToString()), false);
                                }


                                break;

                            default:
                                // Unmatched keys are logged only when
                                // gShowMPPOutOfRangeErrorsInLog is set; otherwise they are dropped
                                // silently.
                                if (gShowMPPOutOfRangeErrorsInLog) Log.AddLogMessage("", LogInfoType.Error, "Reference to column or row does not exist in Excel Template: Column Value (Date) = " + gObjKey.ToString() + ", Row Index (int) = " + pRowIndex.ToString() + ".");

                                break;
                        }
                    }
                }

                return lCnt;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage("", LogInfoType.Error, "Error in SetMPPDataRow: " + GeneralUtil.GetCustomExceptionMessage(lEx));
                return -1;
            }
            finally
            {
                this.cSpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the .NET Type based on the Cell Fill Color
        /// </summary>
        public static Type GetColumnType(Cell pCell)
        {
            try
            {
                // The type is chosen by comparing the fill colour's Name. That Name is a hex form
                // for a colour built from ARGB values and the colour name for a named colour, so
                // both forms are tested. Anything else, or any exception, gives string.
                Color lColor = pCell.FillColor;

                if ((lColor.Name == "ffffff00") || (lColor.Name.ToLower() == "yellow")) // Yellow = DateTime
                    return typeof(DateTime);
                else if ((lColor.Name == "ffff0000") || (lColor.Name == "ffc00000") || (lColor.Name.ToLower() == "red"))  // Red and Orange = Double
                    return typeof(Double);
                else if ((lColor.Name == "ff00b050") || (lColor.Name == "ff92d050") || (lColor.Name.ToLower() == "lime"))  // Greens = Boolean
                    return typeof(Boolean);
                else
                    return typeof(string);
            }
            catch 
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Returns the Fill Color based on the .NET Type
        /// </summary>
        public static Color GetDataTypeColor(DataColumn pDataColumn)
        {
            // This is the inverse of GetColumnType for headers. An Int32 column is coloured red,
            // so reading that header back yields Double rather than Int32. Other types get
            // Color.Empty, which GetColumnType reads as string.
            if ((pDataColumn.DataType == typeof(Double)) || (pDataColumn.DataType == typeof(Int32)))
                return Color.FromName("red");
            else if (pDataColumn.DataType == typeof(DateTime))
                return Color.FromName("yellow");
            else if (pDataColumn.DataType == typeof(Boolean))
                return Color.FromName("lime");
            else
                return Color.Empty;
        }

        /// <summary>
        /// Returns a list of the ColumnIndex for cells that have values and skips the <Ignore> highlights.
        /// </summary>
        public List<int> GetColumnIndexesInRowForCellsWithValues(string pULBookmark, int pRowOffset, string pIgnoreColor)
        {
            List<int> lColList = new List<int>();

            try
            {
                // Scanning starts at the bookmark's column, in the row pRowOffset below the
                // bookmark, and runs right until an <ENDCOLUMN> cell or column index 1000.
                Cell lCell = this.GetCell(pULBookmark, pRowOffset, 0)[0];

                int lColIndex = lCell.ColumnIndex;
                Cell lCurCell = null;
                bool lOuterDone = false;
                while (((lColIndex < 1000) && (!lOuterDone)))
                {
                    lCurCell = this.Worksheet.Cells[lCell.RowIndex, lColIndex];
                    string lLocalVal = lCurCell.Value.ToString().Trim();
                    if (lLocalVal == "<ENDCOLUMN>") lOuterDone = true;
                    else if (!string.IsNullOrEmpty(lLocalVal))
                    {
                        // A non-empty cell is kept unless its fill colour Name equals pIgnoreColor
                        // exactly, so the colour must be given in the same form that Color.Name
                        // produces.
                        if (lCurCell.FillColor.Name != pIgnoreColor) lColList.Add(lColIndex);
                    }

                    lColIndex++;
                }
            }
            catch (Exception lEx)
            {
                // Any failure is logged, and the indexes gathered so far are returned.
                Log.AddLogMessage(LogInfoType.Error, "Error in GetColumnIndexesInRowForCellsWithValues()", lEx);
            }

            return lColList;
        }

        public int CreateAndPopulateSheetsFromSQLArray(DataConnection pConnection, string pULCellName, string[] pSQLArray, string[] pSheetNames, bool pHideTopHeader, string pMode)
        {
            int lInt = 0;
            try
            {
                // Get all of the parameters from Pattern
                List<string> lParam = GeneralUtil.ParseStringToStringArray(pMode, ";");
                // pMode is a semicolon list of flags and settings: Vertical, Showheader, Clear,
                // Scalar, Insert, Autowidth, Offset:row|col and
                // Rowstyles:rowstyle|fontstyle|alignment.
                string lRowStyle = "", lRowFontStyle = "", lAlignment = "";
                if (lParam.Any(v => v.StartsWith("Rowstyles:")))
                {
                    string lTemp = lParam.First(v => v.StartsWith("Rowstyles:"));
                    // Appending two bars guarantees three parts after Split. Rowstyles:Bold
                    // becomes Bold||, which gives row style Bold with an empty font style and an
                    // empty alignment.
                    lTemp = lTemp.Replace("Rowstyles:", "") + "||";
                    lRowStyle = lTemp.Split('|')[0].Trim();
                    lRowFontStyle = lTemp.Split('|')[1].Trim();
                    lAlignment = lTemp.Split('|')[2].Trim();
                }

                // The start cell is resolved through GetCurrentCell, so pULCellName may be a name,
                // a reference or one of GetCurrentCell's get-type keywords.
                Cell lULCell = GetCurrentCell(pULCellName, 0, 0);
                if (lParam.Contains("Vertical"))
                {
                    if (lParam.Any(v => v.StartsWith("Offset:")))
                    {
                        string lTemp = lParam.First(v => v.StartsWith("Offset:"));
                        // One bar is appended so that a missing column part is empty and converts
                        // to 0. Offset:2 moves the start two rows down and zero columns across.
                        lTemp = lTemp.Replace("Offset:", "") + "|";
                        lULCell = lULCell.Offset(GeneralUtil.SafeConvertToInt(lTemp.Split('|')[0].Trim(), 0), GeneralUtil.SafeConvertToInt(lTemp.Split('|')[1].Trim(), 0))[0];
                    }


                    // In vertical mode every query writes onto the bookmark's sheet, each result
                    // starting below the previous one. With results of 3 and 5 rows, they start at
                    // offsets 0 and 3, and a third would start at 8. The offset counts data rows
                    // only.
                    int lCurOffset = 0;
                    SetActiveWorksheetFromBookMark(pULCellName);
                    for (int i = 0; i < pSQLArray.Length; i++)
                    {
                        string lSQL = Repository.Current.ReplaceFields(pSQLArray[i]);
                        // The connection is cast to SqlDataConnectionBase; any other kind throws,
                        // which is logged and returns -1.
                        DataTable lDataTable = ((SqlDataConnectionBase)pConnection).GetDataTable(lSQL);
                        Cell lCurCell = lULCell.Offset(lCurOffset, 0)[0];

                        // Insert in pMode turns off overwriting, and NoAppendCaption is always
                        // false here.
                        SetCellValuesFromDataTable(lDataTable, lCurCell.GetReferenceA1(), lParam.Contains("Showheader"), lRowStyle, lRowFontStyle, lAlignment, lParam.Contains("Clear"), lParam.Contains("Scalar"), false/*NoAppendCaption*/, !lParam.Contains("Insert")/*Overwrite*/);

                        lCurOffset = lCurOffset + lDataTable.Rows.Count;
                    }
                }
                else
                {
                    for (int i = 0; i < pSQLArray.Length; i++)
                    {
                        string lSQL = Repository.Current.ReplaceFields(pSQLArray[i]);
                        // pSheetNames is indexed in step with pSQLArray, so it needs at least as
                        // many entries. A sheet that does not exist yet is created before it is
                        // activated.
                        string lSheetName = pSheetNames[i].Trim();
                        if (!Workbook.Worksheets.Any(v => v.Name == lSheetName))
                            SpreadsheetControl.Document.Worksheets.Add(lSheetName);

                        SetActiveWorksheetFromTitle(lSheetName);
                        if (lParam.Contains("Clear")) SpreadsheetControl.Document.Worksheets.ActiveWorksheet.Cells.Clear();

                        DataTable lDataTable = ((SqlDataConnectionBase)pConnection).GetDataTable(lSQL);
                        // Data starts one row below the start cell, which leaves the start cell's
                        // row free for the header row written further down.
                        Cell lCurCell = lULCell.Offset(1, 0)[0];

                        SetCellValuesFromDataTable(lDataTable, lCurCell.GetReferenceA1(), lParam.Contains("Showheader"), lRowStyle, lRowFontStyle, lAlignment, lParam.Contains("Clear"), lParam.Contains("Scalar"), false/*NoAppendCaption*/, !lParam.Contains("Insert")/*Overwrite*/);

                        // Autofit spans from the data's first column through one column past its
                        // last.
                        if (lParam.Contains("Autowidth")) this.Worksheet.Columns.AutoFit(lCurCell.ColumnIndex, lCurCell.ColumnIndex + lDataTable.Columns.Count);

                        // The header row is written after the data, with each column's name and
                        // type colour, so that GetDataTableFromSpreadsheet can later read the
                        // sheet back with the same column types.
                        this.SetHeaderRowFromDataTable(lCurCell.Offset(-1, 0)[0], lDataTable);
                        // Hiding the header row removes it from view while its names and colours
                        // stay readable by code.
                        if (pHideTopHeader) this.Worksheet.Rows[lCurCell.RowIndex - 1].Visible = false;
                    }
                }

                // Success returns 0. A failure in any query or sheet step is logged and returns
                // -1, and sheets written before the failure stay written.
                return lInt;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in GenerateSheetsFromSQLArray()", lEx);
                return -1;
            }
        }

        public List<string> ExecuteUploadCommands(DataConnection pConnection, string pULCellName, string pSQLRowPattern, string pFilter, string pWriteSQLtoThisFile, bool pWriteToFileOnly)
        {
            List<string> lRetVal = new List<string>();

            // A pattern beginning with <Data> is an XML block whose Data child elements supply the
            // sheet list, SQL pattern, connection name, ignored fields and log file.
            if (pSQLRowPattern.StartsWith("<Data>"))            // <Data> = Tells program that the SQL was pulled using a specific set of instructions on how to manage SQL properly
            {
                DataConnection lConn = pConnection;
                string lSheetList = TextConverterHelper.GetXPathValue(pSQLRowPattern, "Data/Sheetlist").Trim();
                string lSQL = TextConverterHelper.GetXPathValue(pSQLRowPattern, "Data/SQLPattern").Trim();
                lSQL = Repository.Current.ReplaceFields(lSQL);
                string lConnection = TextConverterHelper.GetXPathValue(pSQLRowPattern, "Data/Connection").Trim();
                string lIgnoreFieldList = TextConverterHelper.GetXPathValue(pSQLRowPattern, "Data/IgnoreFieldList").Trim();
                string lDumpFile = TextConverterHelper.GetXPathValue(pSQLRowPattern, "Data/LogFile").Trim();

                // The <Data> path reads its tables from one row below the named cell, while the
                // other path uses the named cell itself.
                string lULBookMark = this.GetCell(pULCellName, 1, 0)[0].GetReferenceA1();

                if (!string.IsNullOrEmpty(lDumpFile))
                {
                    // A log file of NONE turns off both writing SQL to a file and file-only mode.
                    // Any other value replaces pWriteSQLtoThisFile.
                    if (lDumpFile == "NONE")
                    {
                        pWriteSQLtoThisFile = "";
                        pWriteToFileOnly = false;
                    }
                    else
                    {
                        pWriteSQLtoThisFile = lDumpFile;
                    }
                }

                if (!string.IsNullOrEmpty(lConnection))
                    lConn = Repository.Current.Connections.Find(lConnection);

                // Sheet names are separated by semicolons and trimmed later.
                string[] lSheetNames = lSheetList.Split(';');
                lRetVal = ExecuteSQLsForEachSheetInArray(lConn, lULBookMark, lSQL, lSheetNames, pFilter, pWriteSQLtoThisFile, pWriteToFileOnly, lIgnoreFieldList);
            }
            else      // No <Data> so program should assume multiple SQL Statements by Row with active sheet
            {
                // Without <Data>, only the sheet holding the named cell is processed.
                SetActiveWorksheetFromBookMark(pULCellName);
                lRetVal = ExecuteSQLsForEachSheetInArray(pConnection, pULCellName, pSQLRowPattern, new string[] { this.Worksheet.Name}, pFilter, pWriteSQLtoThisFile, pWriteToFileOnly, "");
                // When the write target starts with <SHEET>, the returned strings are written to a
                // sheet named Trace_ plus the cell name. A trace sheet that already exists is left
                // untouched.
                if (!string.IsNullOrEmpty(pSQLRowPattern) && (pWriteSQLtoThisFile.StartsWith("<SHEET>")))
                {
                    this.SpreadsheetControl.BeginUpdate();
                    string lTraceSheetName = "Trace_" + pULCellName;
                    if (!this.Workbook.Worksheets.Contains(lTraceSheetName))
                    {

                        Workbook.Worksheets.Add(lTraceSheetName);
                        SetActiveWorksheetFromTitle(lTraceSheetName);

                        int lOffSet = 1;
                        foreach (string lStr in lRetVal)
                        {
                            // Each entry goes in column index 1 of row lOffSet, starting from the
                            // second row, with a "Row #" label in the column to its left.
                            Cell lCell = this.Worksheet[lOffSet, 1];
                            SetCellValue(lCell.Offset(0, -1)[0], string.Format("Row #{0}", lOffSet), "");
                            lCell.Offset(0,-1)[0].Alignment.Vertical = SpreadsheetVerticalAlignment.Center;

                            SetCellValue(lCell, lStr, "");
                            lCell.Alignment.WrapText = true;
                            lCell.ColumnWidth = 4000;
                            lOffSet++;
                        }
                    }
                    this.SpreadsheetControl.EndUpdate();
                }

            }

            return lRetVal;
        }

        public List<string> ExecuteSQLsForEachSheetInArray(DataConnection pConnection, string pULCellName, string pSQLRowPattern, string[] pSheetNames, string pFilter, string pWriteSQLtoThisFile, bool pWriteToFileOnly, string pIgnoreFieldList)
        {
            List<string> lRetVal = new List<string>();

            // An empty pattern returns an empty list without touching any sheet.
            if (string.IsNullOrEmpty(pSQLRowPattern)) return lRetVal;

            try
            {
                string lSQL = Repository.Current.ReplaceFields(pSQLRowPattern);

                for (int j = 0; j < pSheetNames.Length; j++)
                {
                    string lSheetName = pSheetNames[j].Trim();
                    SetActiveWorksheetFromTitle(lSheetName);
                    // Each sheet is activated in turn and the same cell name is resolved on it, so
                    // every listed sheet needs that name to locate its own table.
                    Cell lCurCell = GetCell(pULCellName, 0, 0)[0];
                    DataTable lDataTable = GetDataTableFromSpreadsheet(lCurCell.GetReferenceA1());

                    // The |TABLE| placeholder becomes the sheet name in both the command and the
                    // output file name; for sheets A;B, one pattern targets A and then B.
                    string lCommand = lSQL.Replace("|TABLE|", lSheetName).Trim();
                    string lNewWriteFile = pWriteSQLtoThisFile.Replace("|TABLE|", lSheetName);

                    if (!string.IsNullOrEmpty(lCommand))
                        lRetVal = DatabaseHelper.RunRowSQLFromDataView(lDataTable.DefaultView, (SqlDataConnectionBase)pConnection, lCommand, pFilter, lNewWriteFile, pWriteToFileOnly, pIgnoreFieldList);
                }

                return lRetVal;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in GenerateSheetsFromSQLArray()", lEx);
                return lRetVal;
            }
        }

        public bool SetHeaderRowFromDataTable(Cell pULCell, DataTable pDataTable)
        {
            try
            {
                // Update batching ends in the finally block even when a write throws.
                this.SpreadsheetControl.BeginUpdate();
                int lCurColIndex = pULCell.ColumnIndex;
                int lCurRowIndex = pULCell.RowIndex;
                // Headers go left to right from pULCell, one per column, each filled with its type
                // colour.
                foreach (DataColumn lCol in pDataTable.Columns)
                {
                    Color lColor = QSSpreadsheetControl.GetDataTypeColor(lCol);

                    this.Worksheet.Cells[lCurRowIndex, lCurColIndex].SetValue(lCol.ColumnName);
                    this.Worksheet.Cells[lCurRowIndex, lCurColIndex].FillColor = lColor;
                    lCurColIndex++;
                }

                return true;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetHeaderRowFromDataTable()", lEx);
                return false;
            }
            finally
            {
                this.SpreadsheetControl.EndUpdate();
            }
        }

        public DataTable GetDataTableFromSpreadsheet(string pULBookmark)
        {
            Dictionary<string, int> lColIndexList;
            return GetDataTableFromSpreadsheet(pULBookmark, false, out lColIndexList);
        }

        /// <summary>
        /// Moves through each column in the row below the pULBookmark (UpperLeftBookMark).  
        /// Creates DataColumns and records the ColumnIndex in the 
        /// Also, uses the FillColor to determine DataType
        /// </summary>
        public DataTable GetDataTableFromSpreadsheet(string pULBookmark, bool pOnlyReturnColumns, out Dictionary<string, int> pFieldColumnIndexList)
        {
            // Failures are logged, and any columns and rows read so far are still returned,
            // together with an index map that matches them.
            DataTable lRetVal = new DataTable("DSTable");
            Dictionary<string, int> lColIndexList = new Dictionary<string, int>();
            try
            {
                // Establishes ULCell and Active Sheet
                Cell lCell = this.GetCell(pULBookmark, -1, 0)[0];
                // The header row is the row above the bookmark. Its sheet is activated so that the
                // Worksheet reads below come from that sheet.
                this.SetActiveWorksheetFromCell(lCell);
                
                // Here to find the first column that has a value.  
                int lWorryColStart = 999;
                // lWorryColStart ends as the leftmost header column. Data rows are read while the
                // cell under that column is non-empty.
                int lWorryColMax = 0;
                int lColIndex = lCell.ColumnIndex;
                Cell lCurCell = null;
                bool lOuterDone = false;
                while (((lColIndex < 1000) && (!lOuterDone)))  
                {
                    lCurCell = this.Worksheet.Cells[lCell.RowIndex, lColIndex];
                    string lLocalVal = lCurCell.Value.ToString().Trim();
                   if (lLocalVal == "<ENDCOLUMN>") lOuterDone = true;
                    else if (!string.IsNullOrEmpty(lLocalVal))
                    {
                        string lTemp = GetColumnType(lCurCell).ToString();
                        // A repeated header name keeps only its first column.
                        if (!lRetVal.Columns.Contains(lLocalVal))
                        {
                            // The full type name from GetColumnType, such as System.DateTime,
                            // resolves through Type.GetType into the column's data type.
                            lRetVal.Columns.Add(new DataColumn(lLocalVal, Type.GetType(lTemp)));
                            lColIndexList.Add(lLocalVal, lColIndex);

                            lWorryColMax = lColIndex;
                            if (lColIndex < lWorryColStart) lWorryColStart = lColIndex;
                        }
                    }
                    lColIndex++;
                }

                if (!pOnlyReturnColumns)
                {
                    int lRowOffset = 1;
                    // Data starts two rows below the header row, and the row in between is not
                    // read.
                    lCurCell = this.Worksheet.Cells[lCell.RowIndex + 1 + lRowOffset, lWorryColStart];
                    // Reading stops at the first row whose leftmost header column is empty, even
                    // if other columns in that row hold values.
                    while (!string.IsNullOrEmpty(lCurCell.Value.ToString()))
                    {
                        DataRow lRow = lRetVal.NewRow();
                        lRow.BeginEdit();
                        foreach (DataColumn lCol in lRetVal.Columns)
                        {
                            lCurCell = this.Worksheet.Cells[lCell.RowIndex + 1 + lRowOffset, lColIndexList[lCol.ColumnName]];
                            // Empty cells become DBNull. In Double or Int32 columns, non-numeric
                            // text also becomes DBNull instead of failing the row.
                            if (lCurCell.Value.ToObject() == null)
                                lRow[lCol] = System.DBNull.Value;
                            else
                            {
                                //Attempt to keep columns set to doubles but have text values from breaking data upload.
                                if (((lCol.DataType == typeof(Double))|| (lCol.DataType == typeof(Int32))) && !lCurCell.Value.IsNumeric)
                                    lRow[lCol] = System.DBNull.Value;
                                else
                                    lRow[lCol] = lCurCell.Value.ToObject();
                            }
                        }
                        lRow.EndEdit();
                        lRetVal.Rows.Add(lRow);

                        lRowOffset++;
                        lCurCell = this.Worksheet.Cells[lCell.RowIndex + 1 + lRowOffset, lWorryColStart];
                    }
                }
                

            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in GetDataTableFromSpreadsheet()", lEx);
            }

            // The out map gives each column name its worksheet column index.
            pFieldColumnIndexList = lColIndexList;
            return lRetVal;
        }

        #region MPP Methods

        /// <summary>
        /// Sets Data for MPP
        /// </summary>
        public int SetMPPData(string pTemplateFile, PDSTable pCellsDataTable, string pULBookmark, string pRowFieldName,
            string pColumnFieldName, string pValueFieldName, string pProtectPassword)
        {
            // Uses the table's default view and passes no row-values source.
            return this.SetMPPData(pTemplateFile, pCellsDataTable.DefaultView, null, pULBookmark, pRowFieldName,
                pColumnFieldName, pValueFieldName, pProtectPassword);
        }

        public int SetMPPData(string pTemplateFile, object pCellsDataTable, object pRowValuesDataTable, string pULBookmark, string pRowFieldName,
            string pColumnFieldName, string pValueFieldNames, string pProtectPassword)
            
        {
            try
            {
                // The update batch covers the whole fill, including opening the template, and
                // always ends in finally.
                this.cSpreadsheetControl.BeginUpdate();
                SetActiveWorksheetFromBookMark(pULBookmark);
                
                // These fields hold the MPP state that SetMPPDataRow, UpdateMPPRowCell and
                // CountNullValues read later.
                gMPPCellsDataView = GeneralUtil.GetDataViewFromObjectSource(pCellsDataTable);
                gMPPRowValuesDataView = GeneralUtil.GetDataViewFromObjectSource(pRowValuesDataTable);
                // All spaces are removed from the value field names, so "Cost, Hours" becomes Cost
                // and Hours.
                gMPPValueFieldNames = pValueFieldNames.Replace(" ", "").Split(',');
                gMPPValueFieldDataTypes = GetDataTypesForColumnsCSV(gMPPCellsDataView, gMPPValueFieldNames);
                gMPPField_RowIDFieldName = pRowFieldName;
                gMPPField_ColumnFieldName = pColumnFieldName;


                #region Open a temp Template to populate (when set)
                if (!string.IsNullOrEmpty(pTemplateFile))
                {
                    // <TEMPLATE> reopens the path already held in cXlsPath; any other text
                    // replaces that path first.
                    if (pTemplateFile.ToUpper() != "<TEMPLATE>")
                        cXlsPath.Text = pTemplateFile;

                    OpenCurrentFile(false);
                }
                #endregion

                int lCnt = 0;

                #region Initialize and Populate lookups for rows and columns
                // gMPPDataULCell is set before RebuildRowColLookups runs, and GetCurrentCell's
                // top-based get types read it afterwards.
                gMPPDataULCell = Worksheet.Range[pULBookmark][0, 0];
                RebuildRowColLookups();
                // This split keeps spaces, and each name is trimmed inside the loop, so the names
                // match the space-free ones in gMPPValueFieldNames.
                string[] lValueFieldArray = pValueFieldNames.Split(',');
                for (int i = 0; i < gMPPCellsDataView.Count; i++)
                {
                    DataRow lRow = gMPPCellsDataView[i].Row;
                    object lRowObj = lRow[pRowFieldName];

                    for (int j = 0; j < lValueFieldArray.Length; j++)
                    {
                        string lValueFieldName = lValueFieldArray[j].Trim();
                        bool lIsNumeric = IsColumnNumeric(gMPPCellsDataView.Table.Columns[lValueFieldName]);
                        object lObj = lRow[lValueFieldName];

                        // Null values are skipped, so the template's existing cell content stays
                        // as it is.
                        if (!(lObj is System.DBNull) && (lObj != null))
                        {
                            object lColObj = lRow[pColumnFieldName];
                            // Guid row keys are looked up by their string form.
                            if (lRowObj is System.Guid) lRowObj = lRowObj.ToString();

                            switch (gMPPColumnLookup.ContainsKey(lColObj) && gMPPRowLookup.ContainsKey(lRowObj))
                            {
                                case true:

                                    // The j-th value field lands j columns to the right of its
                                    // key's column. With Cost, Hours and a column key at index 5,
                                    // Cost goes to 5 and Hours to 6.
                                    gCurrentColumnIndex = gMPPColumnLookup[lColObj] + j;
                                    gCurrentRowIndex = gMPPRowLookup[lRowObj];
                                    SetCellValue(gCurrentRowIndex, gCurrentColumnIndex, lObj);

                                    // The cell-set expression runs after the raw value is written,
                                    // while gCurrentRowIndex and gCurrentColumnIndex point at this
                                    // cell. Its result replaces the value.
                                    if (!string.IsNullOrEmpty(gCurrentCellSetValueExpression))
                                    {
                                        lObj = Repository.Current.Evaluate(gCurrentCellSetValueExpression);
                                        SetCellValue(gCurrentRowIndex, gCurrentColumnIndex, lObj);
                                    }

                                    if (lRow.Table.Columns.Contains("_ToolTip_" + lValueFieldName))
                                    {
                                        string lTooltipName = "_ToolTip_" + lValueFieldName;
                                        this.SetCellNote(gCurrentRowIndex, gCurrentColumnIndex, GridUtil.GetFormattedString(lRow, lRow[lTooltipName].ToString()), false);
                                    }

                                    lCnt++;

                                    break;

                                default:
                                    if (gShowMPPOutOfRangeErrorsInLog) Log.AddLogMessage("", LogInfoType.Error, "Reference to column or row does not exist in Excel Template: Column Value (Date) = " + lColObj.ToString() + ", Row Value (String) = " + lRowObj + ".");

                                    break;
                            }
                        }
                    }                    
                }
                #endregion

                // The active sheet is protected with default permissions only after all values are
                // written.
                if (!string.IsNullOrEmpty(pProtectPassword)) SetProtectionPassword(pProtectPassword, "");
                gMPPHasBeenInitialized = true;
                return lCnt;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage("", LogInfoType.Error, "Error in SetMPPData: " + GeneralUtil.GetCustomExceptionMessage(lEx));
                return -1;
            }
            finally
            {
                this.cSpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Sets the Password for the workbook's structure and windows
        /// </summary>
        public bool SetWorkbookProtectionPassword(string pPassword, bool pLockStructure, bool pLockWindows)
        {
            try
            {
                // Locks the workbook structure and windows as flagged; on failure it logs and
                // returns false.
                Workbook.Protect(pPassword, pLockStructure, pLockWindows);
                return true;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetWorkbookProtectionPassword", lEx);
                return false;
            }
        }

        /// <summary>
        /// Sets the Password for a sheet.  If <ALL> then loops through all sheets setting passwords
        /// </summary>
        public bool SetSheetProtectionPassword(string pSheetName, string pPassword, string pPermissionType)
        {
            try
            {
                if (pSheetName == "<ALL>")
                {
                    // <ALL> activates each sheet in turn and protects it, which leaves the last
                    // sheet active.
                    foreach (Worksheet lSheet in Workbook.Worksheets)
                    {
                        Workbook.Worksheets.ActiveWorksheet = lSheet;
                        SetProtectionPassword(pPassword, pPermissionType);
                    }
                }
                else
                {
                    // An empty sheet name protects whichever sheet is active.
                    if (!string.IsNullOrEmpty(pSheetName)) SetActiveWorksheetFromTitle(pSheetName);
                    SetProtectionPassword(pPassword, pPermissionType);
                }
                return true;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetSheetProtectionPassword()", lEx);
                return false;
            }
        }

        /// <summary>
        /// Sets Protection password
        /// </summary>
        public bool SetProtectionPassword(string pPassword, string pPermissionType)
        {
            try
            {
                if (!string.IsNullOrEmpty(pPassword))
                {
                    string lPermissionType = pPermissionType;
                    // An empty permission type becomes Default, which is then parsed as a
                    // WorksheetProtectionPermissions name.
                    if (string.IsNullOrEmpty(lPermissionType)) lPermissionType = "Default";
                    WorksheetProtectionPermissions lProtectType;
                    // A name that does not parse leaves the sheet unprotected, yet the method
                    // still returns true.
                    if (Enum.TryParse<WorksheetProtectionPermissions>(lPermissionType, out lProtectType)) Worksheet.Protect(pPassword, lProtectType);
                    return true;
                }

                return false;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetProtectionPassword()", lEx);
                return false;
            }
        }

        /// <summary>
        /// Clears password based on password and workbook
        /// </summary>
        public bool UnProtect(string pPassword)
        {
            try
            {
                // An empty password returns false without calling Unprotect.
                if (!string.IsNullOrEmpty(pPassword))
                {
                    Worksheet.Unprotect(pPassword);
                    return true;
                }

                return false;
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in UnProtect()", lEx);
                return false;
            }
        }

        /// <summary>
        /// Moves off of ULCell to specified offset cell based on RowIndex and ColumnIndex.  pGetType may contain "Cell", "CellAbove" or "ActiveCell"
        /// </summary>
        public Cell GetCurrentCell(string pGetType, int pRowOffset, int pColumnOffset)
        {
            try
            {
                // Keywords are case-insensitive. The cell-based keywords use the last cell written
                // by the MPP methods, and the active-cell keywords use the selection. Any other
                // text is read as a range name or reference and then offset.
                switch ((pGetType.ToLower()))
                {
                    // An empty get type treats the offsets as absolute row and column indexes.
                    case "":
                        return this.Worksheet[pRowOffset, pColumnOffset];
                    case "cell":
                        return this.Worksheet[gCurrentRowIndex + pRowOffset, gCurrentColumnIndex + pColumnOffset];
                    case "celltop":
                        return this.Worksheet[gMPPDataULCell.RowIndex + pRowOffset, gCurrentColumnIndex + pColumnOffset];
                    case "cellleft":
                        // cellleft is one column left of gMPPLeftMostColIndex, so a column offset
                        // of 0 gives the column just before the leftmost MPP column. cellbottom is
                        // likewise one row below gMPPBottomMostRowIndex.
                        return this.Worksheet[gCurrentRowIndex + pRowOffset, gMPPLeftMostColIndex - 1 + pColumnOffset];
                    case "cellbottom":
                        return this.Worksheet[gMPPBottomMostRowIndex + 1 + pRowOffset, gCurrentColumnIndex + pColumnOffset];
                    case "activecell":
                        return this.Worksheet.SelectedCell.Offset(pRowOffset, pColumnOffset)[0];
                    case "activecelltop":
                        return this.Worksheet[gMPPDataULCell.RowIndex + pRowOffset, this.Worksheet.SelectedCell[0].ColumnIndex + pColumnOffset];
                    case "activecellleft":
                        return this.Worksheet[this.Worksheet.SelectedCell[0].RowIndex + pRowOffset, gMPPLeftMostColIndex - 1 + pColumnOffset];
                    case "activecellbottom":
                        return this.Worksheet[gMPPBottomMostRowIndex + 1 + pRowOffset, this.Worksheet.SelectedCell[0].ColumnIndex + pColumnOffset];
                    default:
                        return this.Worksheet[pGetType].Offset(pRowOffset, pColumnOffset)[0];
                }
            }
            catch
	        {
                // Any failure, including an unknown name, returns null, so callers must check the
                // result.
                return null;
	        }
        }

        #endregion

        #region Utility - Private
        /// <summary>
        /// Returns the Spreadsheet CellType for connecting .NET Types to Validation Rules
        /// </summary>
        private string GetCellTypeNameFromColumnDataType(string pColumnDataType)
        {
            // Matches Type.Name values in lower case, so Int32 and Double both map to Numeric.
            switch (pColumnDataType.ToLower())
            {
                case "double":
                case "int32":
                    return "Numeric";
                case "datetime":
                case "date":
                    return "DateTime";
                case "boolean":
                    return "Boolean";
                default:
                    return "Text";
            }
        }

        private string[] GetDataTypesForColumnsCSV(DataView pDataView, string[] pFields)
        {
            List<string> lCustomTypesList = new List<string>();
            try
            {
                // A field missing from the table throws and ends the loop, so only the types
                // gathered before it are returned.
                foreach (string lFieldName in pFields)
                    lCustomTypesList.Add(GetCellTypeNameFromColumnDataType(pDataView.Table.Columns[lFieldName.Trim()].DataType.Name));
            }
            catch 
            {
            }

            return lCustomTypesList.ToArray();
        }

        
        #endregion

        #region MPP Private

        private void UpdateMPPRowCell(string pColumnName, object pRowID, Cell pCell)
        {
            try
            {
                if (gMPPRowValuesDataView != null)
                {
                    //RowID searching is singular, where any MPP table returned column in ValueList is multiple.
                    string lExp = gMPPField_RowIDFieldName + "='" + Convert.ToString(pRowID).Replace("'", "''") + "'";
                    DataRow[] lRowArray = gMPPRowValuesDataView.Table.Select(lExp);
                    if (lRowArray != null)
                        if (lRowArray.Length > 0)
                        {
                            // Only the first matching row receives the cell's value.
                            lRowArray[0][pColumnName] = pCell.Value.ToObject();
                        }
                }
            }
            catch (Exception lEx)
            {
                Log.AddLogMessage("", LogInfoType.Error, "Error in UpdateMPPRowCell: " + GeneralUtil.GetCustomExceptionMessage(lEx));
            }
        }

        /// <summary>
        /// Counts the value fields that are DBNull in the row, using the names that SetMPPData
        /// stored.
        /// </summary>
        private int CountNullValues(DataRow pDataRow)
        {
            int lCnt = 0;
            foreach (string lField in gMPPValueFieldNames)
            {
                if(pDataRow[lField.Trim()] == System.DBNull.Value)
                    lCnt++;
            }
            return lCnt;
        }
        #endregion
    }
}
