/*
 * Fills worksheet ranges from a DataTable, a DataView or a pivot's drill-down data, anchored at
 * the top-left cell of the range given by a bookmark string. Each fill runs between BeginUpdate
 * and EndUpdate, so the control repaints once at the end. The SetCellValuesFromDataTable overloads
 * default each trailing flag to false and end in the int-returning version. That version takes one
 * of four paths: it builds SQL from metadata columns and hands off to
 * CreateAndPopulateSheetsFromSQLArray, writes one scalar, delegates to
 * SetCellValuesFromDataTableTransposed, or writes data rows under a header row. Columns whose
 * names start with an underscore are never written as data; recognised prefixes instead carry cell
 * formats, notes, captions, row formats or locking. The written bounds are kept in the gMPP*Index
 * fields, and ShowPivotData rebuilds gGridRowIndexLookup, which maps sheet rows to data rows.
 */
namespace Proteus.Tools
{
    using DevExpress.Data;
    using DevExpress.Office.Utils;
    using DevExpress.Spreadsheet;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraPivotGrid;
    using DevExpress.XtraSpreadsheet;
    using BRAVEBEX.Proteus;
    using BRAVEBEX.Proteus.Data;
    using BRAVEBEX.Proteus.Util;
    using BRAVEBEX.QA;
    using BRAVEBEX.Windows;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>A spreadsheet control that optionally can be driven from a Grid and a Pivot </summary>
    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Set/ShowData

        /// <summary>
        /// Shortest overload: passes false for pIsScalarValue and, through the chain below, for
        /// every later flag, so the table is written as horizontal rows with inserted rows and all
        /// visible columns.
        /// </summary>
        public void SetCellValuesFromDataTable(DataTable pDataTable, string pBookmark, bool pShowHeader,
                        string pHeaderAppearanceString, string pEvenRowAppearanceString,
                        string pOddRowAppearanceString, bool pClearBookMarkCurrentRange)
        {
            SetCellValuesFromDataTable(pDataTable, pBookmark, pShowHeader, pHeaderAppearanceString,
                                       pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange, false);
        }

        /// <summary>
        /// Adds pIsScalarValue and forwards false for pIsVertical, pDoNotInsertRows and
        /// pOnlySetMatchingColumns.
        /// </summary>
        public void SetCellValuesFromDataTable(DataTable pDataTable, string pBookmark, bool pShowHeader,
                                               string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                               string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, bool pIsScalarValue)

        {
            SetCellValuesFromDataTable(pDataTable, pBookmark, pShowHeader, pHeaderAppearanceString,
                            pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange, pIsScalarValue, false);                                       
        }
        /// <summary>
        /// Adds pIsVertical and forwards false for pDoNotInsertRows and pOnlySetMatchingColumns.
        /// </summary>
        public void SetCellValuesFromDataTable(DataTable pDataTable, string pBookmark, bool pShowHeader,
                                               string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                               string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, bool pIsScalarValue,
                                               bool pIsVertical)

        {
            SetCellValuesFromDataTable(pDataTable, pBookmark, pShowHeader, pHeaderAppearanceString,
                            pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange, 
                            pIsScalarValue, pIsVertical, false);                                       
        }

        /// <summary>
        /// Adds pDoNotInsertRows and forwards false for pOnlySetMatchingColumns; the int result of
        /// the full overload is dropped here.
        /// </summary>
        public void SetCellValuesFromDataTable(DataTable pDataTable, string pBookmark, bool pShowHeader,
                                               string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                               string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, bool pIsScalarValue,
                                               bool pIsVertical, bool pDoNotInsertRows)
        {
            SetCellValuesFromDataTable(pDataTable, pBookmark, pShowHeader, pHeaderAppearanceString,
                                       pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange,
                                       pIsScalarValue, pIsVertical, pDoNotInsertRows, false);
        }

        /// <summary>
        /// Returns 1 for the vertical and scalar paths, the result of
        /// CreateAndPopulateSheetsFromSQLArray for the table-list path, -1 after a logged
        /// exception, and otherwise the sheet row index just below the last data row written.
        /// </summary>
        public int SetCellValuesFromDataTable(DataTable pDataTable, string pBookmark, bool pShowHeader,
                                    string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                    string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, bool pIsScalarValue,
                                    bool pIsVertical, bool pDoNotInsertRows, bool pOnlySetMatchingColumns)
        {
            try
            {
                if (pIsVertical)
                {
                    // The vertical path passes the header appearance as the row-header appearance
                    // and an empty column-header appearance, so the first transposed row gets no
                    // header style. It returns 1 whatever the table size.
                    SetCellValuesFromDataTableTransposed(pDataTable, pBookmark, pShowHeader, pHeaderAppearanceString,
                                                         "", pEvenRowAppearanceString,
                                                         pOddRowAppearanceString, pClearBookMarkCurrentRange);
                    return 1;
                }

                cSpreadsheetControl.BeginUpdate();

                // A _TABLELIST_ column switches the method from writing cells to building one SQL
                // query per table; all settings come from row 0 only, so an empty table throws
                // here and the catch returns -1.
                if (pDataTable.Columns.Contains("_TABLELIST_"))
                {
                    string lTableList = pDataTable.Rows[0]["_TABLELIST_"].ToString();

                    string lWhereClauseRegexPattern = "";
                    if (pDataTable.Columns.Contains("_APPLYSQLPATTERN_")) lWhereClauseRegexPattern = pDataTable.Rows[0]["_APPLYSQLPATTERN_"].ToString();

                    string lWhereList = "";
                    if (pDataTable.Columns.Contains("_WHERELIST_")) lWhereList = pDataTable.Rows[0]["_WHERELIST_"].ToString();

                    string lAliases = "";
                    if (pDataTable.Columns.Contains("_ALIASLIST_")) lAliases = pDataTable.Rows[0]["_ALIASLIST_"].ToString();

                    string lConnectionEntityId = "";
                    if (pDataTable.Columns.Contains("_CONNECTIONENTITYID_")) lConnectionEntityId = pDataTable.Rows[0]["_CONNECTIONENTITYID_"].ToString();

                    string lMode = "";
                    if (pDataTable.Columns.Contains("_MODE_")) lMode = pDataTable.Rows[0]["_MODE_"].ToString();

                    // Each list is split on ';' and matched to tables by position; an empty list
                    // splits to one empty entry.
                    string[] lSQLPatternParts = lWhereClauseRegexPattern.Split(';');
                    string[] lTableListPatterns = lTableList.Split(';');
                    string[] lWherePatterns = lWhereList.Split(';');

                    // Alias entries have the form "value§key", and the lookup maps key to value;
                    // entries without § are skipped. A repeated key makes Add throw, which ends
                    // the method with -1.
                    string[] lAliasParts = lAliases.Split(';');
                    Dictionary<string, string> lTableAliasAndColumns = new Dictionary<string, string>();
                    for (int i = 0; i < lAliasParts.Length; i++)
                    {
                        if (lAliasParts[i].Contains("§")) lTableAliasAndColumns.Add(lAliasParts[i].Split('§')[1].Trim(), lAliasParts[i].Split('§')[0].Trim()); //name, alias lookup dictionary
                    }

                    string[] lSQLQueries = new string[lTableListPatterns.Length];
                    for (int i = 0; i < lTableListPatterns.Length; i++)
                    {
                        // When there are fewer patterns than tables, the last pattern is reused.
                        // With tables "A;B;C" and patterns "P1;P2", table C gets P2.
                        int lSQLPatternPartIndex = i >= lSQLPatternParts.Length ? lSQLPatternParts.Length - 1 : i;
                        string lSQLPattern = lSQLPatternParts[lSQLPatternPartIndex].Trim();

                        // With a pattern, |TABLE| and every |key| alias token are substituted in
                        // text; otherwise a plain Select * From ... Where ... query is built from
                        // the where list.
                        if (!string.IsNullOrEmpty(lWhereClauseRegexPattern))
                        {   //tack an as alias onto the supplied where clause

                            lSQLQueries[i] = lSQLPattern.Replace("|TABLE|", lTableListPatterns[i]);
                            foreach (string lAliasKey in lTableAliasAndColumns.Keys) lSQLQueries[i] = lSQLQueries[i].Replace("|" + lAliasKey + "|", lTableAliasAndColumns[lAliasKey]).Replace("|TABLE|", lTableListPatterns[i]); //otherwise you could have aliases applied that are longer than the alias code and invalidate it by rolling over to partial letters will pick it up on the next go
                            // The second pass resolves |key| tokens that were introduced by values
                            // substituted in the first pass; tokens introduced in the second pass
                            // stay as they are.
                            foreach (string lAliasKey in lTableAliasAndColumns.Keys) lSQLQueries[i] = lSQLQueries[i].Replace("|" + lAliasKey + "|", lTableAliasAndColumns[lAliasKey]).Replace("|TABLE|", lTableListPatterns[i]); //run twice because the first pass might have resulted in something else being replaced that happens to fit the code for a replacement candidate
                        }
                        else
                        {
                            // Where entries are reused the same way as patterns. A where entry
                            // that exactly matches an alias key is replaced by that key's value.
                            int lWhereClausePartIndex = i >= lWherePatterns.Length ? lWherePatterns.Length - 1 : i;
                            string lWherePattern = lWherePatterns[lWhereClausePartIndex].Trim();
                            if (lTableAliasAndColumns.ContainsKey(lWherePattern)) lWherePattern = lTableAliasAndColumns[lWherePattern];

                            lSQLQueries[i] = "Select * From " + lTableListPatterns[i] + " Where " + lWherePattern;

                        }
                    }

                    // The connection is looked up by the id from _CONNECTIONENTITYID_. The table
                    // names and _MODE_ go with the queries, and the return value becomes this
                    // method's result.
                    return CreateAndPopulateSheetsFromSQLArray(BRAVEBEX.Proteus.Configuration.Repository.Current.Connections.Find(lConnectionEntityId), pBookmark, lSQLQueries, lTableListPatterns, true, lMode);

                } else
                {
                SetActiveWorksheetFromBookMark(pBookmark);
                // The bookmark's top-left cell is the header row and left edge; data starts on the
                // row below it.
                Cell lStartCell = Worksheet.Range[pBookmark][0, 0];

                int lCurrentTopRow = lStartCell.RowIndex + 1;

                // The gMPP fields record the filled block. Starting at sheet row 4 with 3 data
                // rows gives top 5 and bottom 7. The right edge is taken from the contiguous
                // region around the start cell before any clearing or row insertion.
                gMPPTopMostRowIndex = lCurrentTopRow;
                gMPPBottomMostRowIndex = lCurrentTopRow + pDataTable.Rows.Count - 1;
                gMPPLeftMostColIndex = lStartCell.ColumnIndex;
                gMPPRightMostColIndex = lStartCell.CurrentRegion.RightColumnIndex; //This is not bulletproof, a formatted Irregular range might not work out.

                // A scalar takes only Rows[0][0], written into the start cell itself, and the
                // bounds collapse to that single cell.
                if (pIsScalarValue)
                {
                    SetCellValue(lStartCell, pDataTable.Rows[0][0], "");
                    gMPPTopMostRowIndex = lStartCell.RowIndex;
                    gMPPBottomMostRowIndex = lStartCell.RowIndex;
                    gMPPLeftMostColIndex = lStartCell.ColumnIndex;
                    gMPPRightMostColIndex = lStartCell.ColumnIndex;
                    return 1;
                }
                else
                {
                    // Clearing runs after the right edge was measured, so later inserts and
                    // styling still span the old region's width.
                    if (pClearBookMarkCurrentRange) lStartCell.CurrentRegion.Clear();
                }

                Dictionary<string, int> lMatchingColumns = null;
                DataTable lBuildingDataTable = null;
                // Only lMatchingColumns is used below. It maps a column name to an absolute sheet
                // column, which is why the start column is subtracted wherever it is read.
                if (pOnlySetMatchingColumns) lBuildingDataTable = GetDataTableFromSpreadsheet(pBookmark, true, out lMatchingColumns);

                // Gives each non-underscore column an offset from the start column, in table
                // order. If the header cell at the current offset is merged, the next offset jumps
                // past the merge. Starting at column 2 with cells 2 to 4 merged, the next column
                // gets offset 4 - 2 + 1 = 3.
                Dictionary<string, int> lColumnIndexHash = new Dictionary<string, int>();
                int lColumnIndex = 0;
                foreach (DataColumn lDataColumn in pDataTable.Columns)
                {
                    if (!lDataColumn.ColumnName.StartsWith("_"))
                    {
                        lColumnIndexHash.Add(lDataColumn.ColumnName, lColumnIndex);
                        if (lStartCell.Offset(0, lColumnIndex).GetMergedRanges().Count > 0)
                        {
                            lColumnIndex = lStartCell.Offset(0, lColumnIndex).GetMergedRanges()[0].RightColumnIndex - lStartCell.ColumnIndex + 1;
                        }
                        else lColumnIndex++;
                    }
                }
                string lHeaderString = pHeaderAppearanceString;
                string lEvenRowString = pEvenRowAppearanceString;
                string lOddRowString = pOddRowAppearanceString;
                // An empty odd-row style falls back to the even style, and an empty even style
                // means rows get no row appearance.
                if (string.IsNullOrEmpty(lHeaderString)) lHeaderString = "Bold§black§silver§§10§Arial";
                if (string.IsNullOrEmpty(lEvenRowString)) lEvenRowString = "";
                if (string.IsNullOrEmpty(pOddRowAppearanceString)) lOddRowString = lEvenRowString;


                // Inserts one row fewer than the data has, because the existing row under the
                // header is reused. Cells shift down from one column left of the start (never
                // below column 0) through the right edge; columns outside that span do not move.
                if (!pDoNotInsertRows)
                {
                    for (int lRowIndex = 0; lRowIndex < pDataTable.Rows.Count - 1; lRowIndex++)
                    {
                        Worksheet.InsertCells(Worksheet.Range.FromLTRB(Math.Max(0, lStartCell.ColumnIndex - 1), lCurrentTopRow, gMPPRightMostColIndex, lCurrentTopRow),
                                                                        InsertCellsMode.ShiftCellsDown);

                        // Each insert at the same row pushes the template row down, so the
                        // template sits lRowIndex + 1 rows below the insert point. Its formats,
                        // without borders, are copied into the new row, and every inserted row
                        // matches the template.
                        Worksheet.Range.FromLTRB(lStartCell.ColumnIndex, lCurrentTopRow,
                                    gMPPRightMostColIndex, lCurrentTopRow).CopyFrom(
                                    Worksheet.Range.FromLTRB(lStartCell.ColumnIndex, lCurrentTopRow + lRowIndex + 1,
                                    gMPPRightMostColIndex, lCurrentTopRow + lRowIndex + 1),
                                        PasteSpecial.Formats | PasteSpecial.WithoutBorders);
                    }
                }

                foreach (DataRow lDataRow in pDataTable.Rows)
                {
                    // Even or odd is decided by the absolute sheet row, not by the data row's
                    // position. A first data row at sheet row 5 takes the odd style.
                    string lRowStyle = lCurrentTopRow % 2 == 0 ? lEvenRowString : lOddRowString;
                    if (!string.IsNullOrEmpty(lRowStyle)) SetCellAppearance(lRowStyle, Worksheet.Range.FromLTRB(lStartCell.ColumnIndex, lCurrentTopRow,
                              gMPPRightMostColIndex, lCurrentTopRow));

                    foreach (DataColumn lDataColumn in pDataTable.Columns)
                    {
                            string lDynamicRegexMatchString = "DONOTSET_";
                            // Any column whose upper-cased name begins with DONOTSET_ is never
                            // written and carries no metadata.
                            if (!lDataColumn.ColumnName.ToUpper().StartsWith(lDynamicRegexMatchString))
                            {
                                // Data columns are those without an underscore prefix, plus
                                // underscore columns that the matching map names in matching mode.
                                // In matching mode a column absent from the map gets index -1 and
                                // its value is skipped.
                                if (!lDataColumn.ColumnName.StartsWith("_") || (pOnlySetMatchingColumns && lMatchingColumns.ContainsKey(lDataColumn.ColumnName)))
                                {
                                    if (pOnlySetMatchingColumns)
                                    {
                                        if (lMatchingColumns.ContainsKey(lDataColumn.ColumnName))
                                            lColumnIndex = lMatchingColumns[lDataColumn.ColumnName] - lStartCell.ColumnIndex;
                                        else lColumnIndex = -1;
                                    }
                                    else lColumnIndex = lColumnIndexHash[lDataColumn.ColumnName];

                                    // The header is written only while the first data row is
                                    // processed, into the row above it, with the header
                                    // appearance.
                                    if (lCurrentTopRow == lStartCell.RowIndex + 1 & pShowHeader)
                                        SetCellValue(lCurrentTopRow - 1, lStartCell.ColumnIndex + lColumnIndex, lDataColumn.ColumnName, lHeaderString);
                                    object objValueCell = lDataRow[lDataColumn];
                                    // A cell whose text is "<DONOTSET>" keeps its existing sheet
                                    // value.
                                    if ((objValueCell.ToString() != "<DONOTSET>" && lColumnIndex > -1))
                                        SetCellValue(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, objValueCell);
                                }
                                else if (lDataColumn.ColumnName.StartsWith("_CellFormat_") || lDataColumn.ColumnName.StartsWith("_RowLocked_") || lDataColumn.ColumnName.StartsWith("_ToolTip_") || lDataColumn.ColumnName.StartsWith("_ColumnToolTip_") || lDataColumn.ColumnName.StartsWith("_ColumnCaption_"))
                                {
                                    // The separator is the underscore that ends the keyword, so
                                    // everything after it is the target column name. For
                                    // "_ToolTip_Price" the separator is at 8, the target is
                                    // "Price" and the keyword is Substring(1, 7) = "ToolTip".
                                    int lColumnNameSeperator = lDataColumn.ColumnName.IndexOf('_', 2);
                                    if (lColumnNameSeperator > 0)
                                    {
                                        string lMatchingColumnName = lDataColumn.ColumnName.Substring(lColumnNameSeperator + 1);
                                        if (pOnlySetMatchingColumns)
                                        {
                                            if (lMatchingColumns.ContainsKey(lMatchingColumnName))
                                                lColumnIndex = lMatchingColumns[lMatchingColumnName] - lStartCell.ColumnIndex;
                                            else lColumnIndex = -1;
                                        }
                                        else
                                        {
                                            // A target column that has no slot gets -1, and the
                                            // metadata value is then ignored.
                                            if (lColumnIndexHash.ContainsKey(lMatchingColumnName)) lColumnIndex = lColumnIndexHash[lMatchingColumnName];
                                            else lColumnIndex = -1;
                                        }

                                        if (lColumnIndex > -1)
                                        {
                                            switch (lDataColumn.ColumnName.Substring(1, lColumnNameSeperator - 1)) //minus one because the check is for _CellFormat_, _RowLocked_, _ToolTip_ ...
                                            {
                                                case "CellFormat":
                                                    // A null value with a parsed appearance applies only
                                                    // the format, built over the spreadsheet's normal
                                                    // font.
                                                    SetCellValue(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, null,
                                                       GeneralUtil.GetAppearanceFromSerializedString(lDataRow[lDataColumn].ToString(), GetSpreadsheetNormalFont()));
                                                    break;
                                                case "RowLocked":
                                                    // This sets the Locked flag of one cell, true or
                                                    // false; a value that cannot be converted counts as
                                                    // false, so the cell is unlocked.
                                                    bool lIsLocked = GeneralUtil.SafeConvertToBoolean(lDataRow[lDataColumn], false);
                                                    Worksheet.Cells[lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex].Protection.Locked = lIsLocked;
                                                    break;
                                                case "ToolTip":
                                                    // The note text is passed through
                                                    // GridUtil.GetFormattedString together with the
                                                    // whole data row.
                                                    SetCellNote(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, GridUtil.GetFormattedString(lDataRow, lDataRow[lDataColumn].ToString()), false);
                                                    break;
                                                // Column notes go on the header row and are
                                                // rewritten for every data row, so the last row's
                                                // value remains.
                                                case "ColumnToolTip": SetCellNote(lStartCell.RowIndex, lStartCell.ColumnIndex + lColumnIndex, lDataRow[lDataColumn].ToString(), false);
                                                    break;
                                                // The caption replaces the header cell and is
                                                // rewritten on every data row. For a one-row table
                                                // whose caption column comes before its target
                                                // column, the column-name header written afterwards
                                                // wins.
                                                case "ColumnCaption": SetCellValue(lStartCell.RowIndex, lStartCell.ColumnIndex + lColumnIndex, lDataRow[lDataColumn].ToString());
                                                    break;
                                            }
                                        }
                                    }

                                }
                                else if (lDataColumn.ColumnName.StartsWith("_RowFormat"))
                                {
                                    string lFormatAppearanceString = lDataRow[lDataColumn].ToString();
                                    DevExpress.Spreadsheet.Range lRawCells =
                                             Worksheet.Range.FromLTRB(gMPPLeftMostColIndex, lCurrentTopRow,
                                                                        gMPPRightMostColIndex, lCurrentTopRow);

                                    if (!string.IsNullOrEmpty(lFormatAppearanceString))
                                        SetCellAppearance(GeneralUtil.GetAppearanceFromSerializedString(lFormatAppearanceString,
                                                                                                        GetSpreadsheetNormalFont()), lRawCells);

                                }
                                else if (lDataColumn.ColumnName.StartsWith("_RowLocked"))
                                {
                                    bool lIsLocked = GeneralUtil.SafeConvertToBoolean(lDataRow[lDataColumn], false);
                                    DevExpress.Spreadsheet.Range lRawCells =
                                             Worksheet.Range.FromLTRB(gMPPLeftMostColIndex, lCurrentTopRow,
                                                                        gMPPRightMostColIndex, lCurrentTopRow);

                                    if (lIsLocked) lRawCells.Protection.Locked = true;

                                }
                            }
                    }

                    lCurrentTopRow++;
                }
                // Starting at sheet row 4 with 3 data rows, this returns 8.
                return lCurrentTopRow;
            }
            }
            catch (Exception lException)
            {
                Log.AddLogMessage(LogInfoType.Fail,
                                  "Error in SetCellValuesFromDataTable()",
                                  lException);
                return -1;
            }
            finally
            {
                // Runs on every path, including the early returns, and leaves the workbook in A1
                // reference style.
                this.Workbook.DocumentSettings.R1C1ReferenceStyle = false;
                cSpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Passes an empty column list, which the full overload takes to mean every table column in
        /// table order.
        /// </summary>
        public void SetCellValuesFromDataTableTransposed(DataTable pDataTable, string pBookmark, bool pShowRowHeaders,
                                                         string pRowHeaderAppearanceString,
                                                         string pColumnHeaderAppearanceString,
                                                         string pEvenRowAppearanceString, string pOddRowAppearanceString,
                                                         bool pClearBookMarkCurrentRange)
        {
            SetCellValuesFromDataTableTransposed(pDataTable, pBookmark, pShowRowHeaders, pRowHeaderAppearanceString, pColumnHeaderAppearanceString,
                                                            pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange, new string[0]);
        }
        /// <summary>
        /// Spaces are removed and the list is split on commas, so " A, B ,C" becomes A, B and C.
        /// </summary>
        public void SetCellValuesFromDataTableTransposed(DataTable pDataTable, string pBookmark, bool pShowRowHeaders,
                                                         string pRowHeaderAppearanceString, string pColumnHeaderAppearanceString, string pEvenRowAppearanceString,
                                                         string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, string pIncludeColumnNameList)
        {
            SetCellValuesFromDataTableTransposed(pDataTable, pBookmark, pShowRowHeaders, pRowHeaderAppearanceString, pColumnHeaderAppearanceString,
                                                 pEvenRowAppearanceString, pOddRowAppearanceString, pClearBookMarkCurrentRange, 
                                                 pIncludeColumnNameList.Replace(" ", "").Split(','));
        }

        /// <summary>
        /// Writes each listed column as a sheet row and each data row as a sheet column. Any
        /// exception ends the fill without logging, leaving whatever cells were already written.
        /// </summary>
        public void SetCellValuesFromDataTableTransposed(DataTable pDataTable, string pBookmark, bool pShowRowHeaders,
                                                         string pRowHeaderAppearanceString, string pColumnHeaderAppearanceString, string pEvenRowAppearanceString,
                                                         string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, string[] pIncludeColumnNames)
        {
            try
            {
                cSpreadsheetControl.BeginUpdate();
                SetActiveWorksheetFromBookMark(pBookmark);
                Cell lStartCell = Worksheet.Range[pBookmark][0, 0];
                int lColumnIndex = 0;
                int lRowIndex = 0;
                // When row headers are shown, values shift one column right so that column names
                // can sit in the start column.
                int lRowIndexOffset = pShowRowHeaders ? 1 : 0;

                if (pClearBookMarkCurrentRange) lStartCell.CurrentRegion.Clear();
                string lColumnHeaderString = pColumnHeaderAppearanceString;
                string lEvenRowString = pEvenRowAppearanceString;
                string lOddRowString = pOddRowAppearanceString;
                // Only the literal "<default>", in any case, selects the built-in header
                // appearance; an empty value leaves the first row unstyled.
                if (lColumnHeaderString.ToLower() == "<default>") lColumnHeaderString = "Bold§black§silver§§10§Arial";
                if (string.IsNullOrEmpty(lEvenRowString)) lEvenRowString = "";
                if (string.IsNullOrEmpty(pOddRowAppearanceString)) lOddRowString = lEvenRowString;
                if (pIncludeColumnNames.Length == 0)
                {
                    List<string> lColumnNames = new List<string>();
                    foreach (DataColumn lColumn in pDataTable.Columns) lColumnNames.Add(lColumn.ColumnName);
                    pIncludeColumnNames = lColumnNames.ToArray();
                }


                foreach (string lColumnToMatch in pIncludeColumnNames)
                {
                    // A name not found in the table yields a null column; using it throws, and the
                    // fill stops there.
                    DataColumn lDataColumn = pDataTable.Columns[lColumnToMatch];
                    lColumnIndex = 0;
                    if (pIncludeColumnNames.Length == 0 || pIncludeColumnNames.Contains(lDataColumn.ColumnName))
                    {
                        foreach (DataRow lDataRow in pDataTable.Rows)
                        {

                            // Parity follows the output row counter, and output row 0 always takes
                            // the column-header style instead.
                            string lRowStyle = lRowIndex % 2 == 0 ? lEvenRowString : lOddRowString;
                            if (lRowIndex == 0) lRowStyle = lColumnHeaderString;

                            // The styled span covers one cell per data row. With 3 data rows, row
                            // headers shown and a start column of 1, it covers columns 2 to 4.
                            if (!string.IsNullOrEmpty(lRowStyle)) SetCellAppearance(lRowStyle, Worksheet.Range.FromLTRB(lStartCell.ColumnIndex + lRowIndexOffset, lStartCell.RowIndex + lRowIndex,
                                      lStartCell.ColumnIndex + pDataTable.Rows.Count - 1 + lRowIndexOffset, lStartCell.RowIndex + lRowIndex));

                            SetCellValue(lStartCell.RowIndex + lRowIndex, lStartCell.ColumnIndex + lColumnIndex + lRowIndexOffset, lDataRow[lDataColumn]);
                            // The row header is written once per output row, when the first data
                            // row is processed, using the row-header appearance.
                            if (lColumnIndex == 0 & pShowRowHeaders) SetCellValue(lStartCell.RowIndex + lRowIndex, lStartCell.ColumnIndex, lDataColumn.ColumnName, pRowHeaderAppearanceString);

                            lColumnIndex++;
                        }
                        lRowIndex++;
                    }
                }
            }
            catch { }
            finally
            {
                cSpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Writes the view's rows in the view's own order and filter, always overwriting the cells
        /// below the header without inserting rows. It uses whichever worksheet is active, and a
        /// failure is logged and stops the fill.
        /// </summary>
        public void SetCellValuesFromDataView(DataView pDataView, string pBookmark, bool pShowHeader,
                                    string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                    string pOddRowAppearanceString, bool pClearBookMarkCurrentRange,
                                    string pIgnoreColumnsCsv, string pCsvSeparator, bool pInvertIgnoreList)
        {
            try
            {
                cSpreadsheetControl.BeginUpdate();
                Cell lStartCell = Worksheet.Range[pBookmark][0, 0];
                int lCurrentTopRow = lStartCell.RowIndex + 1;
                if (pClearBookMarkCurrentRange) lStartCell.CurrentRegion.Clear();
                Dictionary<string, int> lColumnIndexHash = new Dictionary<string, int>();
                // Any character of pCsvSeparator splits the ignore list.
                string[] lIgnoreColumns = pIgnoreColumnsCsv.Split(pCsvSeparator.ToCharArray());
                int lColumnIndex = 0;
                foreach (DataColumn lDataColumn in pDataView.Table.Columns)
                {
                    // Without inversion, listed columns are dropped; with pInvertIgnoreList, only
                    // listed columns are kept. Underscore columns never get a slot, and offsets
                    // are consecutive, with no merged-cell handling.
                    if (!lDataColumn.ColumnName.StartsWith("_") && (!(lIgnoreColumns.Contains(lDataColumn.ColumnName) || pInvertIgnoreList) || (lIgnoreColumns.Contains(lDataColumn.ColumnName) & pInvertIgnoreList)))
                    {
                        lColumnIndexHash.Add(lDataColumn.ColumnName, lColumnIndex);
                        lColumnIndex++;
                    }
                }
                string lHeaderString = pHeaderAppearanceString;
                string lEvenRowString = pEvenRowAppearanceString;
                string lOddRowString = pOddRowAppearanceString;
                if (string.IsNullOrEmpty(lHeaderString)) lHeaderString = "Bold§black§silver§§10§Arial"; 
                if (string.IsNullOrEmpty(lEvenRowString)) lEvenRowString = "";
                if (string.IsNullOrEmpty(pOddRowAppearanceString)) lOddRowString = lEvenRowString;
                foreach (DataRowView lDataRowView in pDataView)
                {
                    string lRowStyle = lCurrentTopRow % 2 == 0 ? lEvenRowString : lOddRowString;
                    // Row styling spans exactly as many columns as received slots.
                    if (!string.IsNullOrEmpty(lRowStyle)) SetCellAppearance(lRowStyle, Worksheet.Range.FromLTRB(lStartCell.ColumnIndex, lCurrentTopRow,
                              lStartCell.ColumnIndex + lColumnIndexHash.Count - 1, lCurrentTopRow));
                    foreach (DataColumn lDataColumn in pDataView.Table.Columns)
                    {
                        // The same include rule applies to metadata columns, so an ignored
                        // _ToolTip_X column has no effect.
                        if (!(lIgnoreColumns.Contains(lDataColumn.ColumnName) || pInvertIgnoreList) || (lIgnoreColumns.Contains(lDataColumn.ColumnName) & pInvertIgnoreList))
                        {
                            if (!lDataColumn.ColumnName.StartsWith("_"))
                            {
                                lColumnIndex = lColumnIndexHash[lDataColumn.ColumnName];
                                if (lCurrentTopRow == lStartCell.RowIndex + 1 & pShowHeader)
                                    SetCellValue(lCurrentTopRow - 1, lStartCell.ColumnIndex + lColumnIndex, lDataColumn.ColumnName, lHeaderString);
                                SetCellValue(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, lDataRowView.Row[lDataColumn]);
                            }
                            else if (lDataColumn.ColumnName.StartsWith("_CellFormat_"))
                            {
                                // The fixed lengths 12, 9 and 15 are the lengths of the prefixes
                                // _CellFormat_, _ToolTip_, _ColumnToolTip_ and _ColumnCaption_. A
                                // target column without a slot throws here, and the catch logs it.
                                string lMatchingColumnName = lDataColumn.ColumnName.Substring(12);
                                lColumnIndex = lColumnIndexHash[lMatchingColumnName];
                                SetCellValue(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, null, GeneralUtil.GetAppearanceFromSerializedString(lDataRowView.Row[lDataColumn].ToString(), GetSpreadsheetNormalFont()));
                            }
                            else if (lDataColumn.ColumnName.StartsWith("_ToolTip_"))
                            {
                                string lMatchingColumnName = lDataColumn.ColumnName.Substring(9);
                                lColumnIndex = lColumnIndexHash[lMatchingColumnName];
                                SetCellNote(lCurrentTopRow, lStartCell.ColumnIndex + lColumnIndex, GridUtil.GetFormattedString(lDataRowView.Row, lDataRowView.Row[lDataColumn].ToString()), false);
                            }
                            else if (lDataColumn.ColumnName.StartsWith("_ColumnToolTip_"))
                            {
                                string lMatchingColumnName = lDataColumn.ColumnName.Substring(15);
                                lColumnIndex = lColumnIndexHash[lMatchingColumnName];
                                SetCellNote(lStartCell.RowIndex, lStartCell.ColumnIndex + lColumnIndex, lDataRowView.Row[lDataColumn].ToString(), false);
                            }
                            else if (lDataColumn.ColumnName.StartsWith("_ColumnCaption_"))
                            {
                                string lMatchingColumnName = lDataColumn.ColumnName.Substring(15);
                                lColumnIndex = lColumnIndexHash[lMatchingColumnName];
                                SetCellValue(lStartCell.RowIndex, lStartCell.ColumnIndex + lColumnIndex, lDataRowView.Row[lDataColumn].ToString());
                            }
                        }
                    }
                    lCurrentTopRow++;
                }
            }
            catch (Exception lException)
            {
                Log.AddLogMessage(LogInfoType.Fail, "Error in SetCellValuesFromDataView()", lException);
            }
            finally
            {
                cSpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Writes a value into the bound grid view; a failure is logged and not rethrown, so the
        /// caller continues.
        /// </summary>
        private void UpdateGridCell(int pGridRowIndex, GridColumn pGridColumn, object pValue)
        {
            try
            {
                gGridView.SetRowCellValue(pGridRowIndex, pGridColumn, pValue);
            }
            catch (Exception lException)
            {
                Log.AddLogMessage("", LogInfoType.Fail, "Error in UpdateGridCell: " + GeneralUtil.GetCustomExceptionMessage(lException), lException);
            }
        }

        /// <summary>
        /// Starts a pivot-driven fill: it takes the pivot's drill-down data source, marks the grid
        /// as not initialised and rebuilds the row lookup from scratch.
        /// </summary>
        public void ShowPivotData(QSPivotGridControl pQSPivotGridControl, string pBookmark, bool pShowHeader,
                                    string pHeaderAppearanceString, string pEvenRowAppearanceString,
                                    string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, string pProtectPassword)
        {
            cSpreadsheetControl.BeginUpdate();
            gGridHasBeenInitialized = false;
            PivotGridControl lPivotGridControl = pQSPivotGridControl;
            PivotDrillDownDataSource lPivotDataSource = lPivotGridControl.CreateDrillDownDataSource();

            try {
            gGridRowIndexLookup.Clear();
            gGridColumnLookup.Clear();

            // The sheet is unprotected only when it is protected and a password was supplied;
            // otherwise its protection state is left as it is.
            if (Worksheet.IsProtected && !string.IsNullOrEmpty(pProtectPassword)) Worksheet.Unprotect(pProtectPassword);
            Cell lStartCellForPopulation = Worksheet.Range[pBookmark][0, 0];

            int lCurrentTopRowIndex = lStartCellForPopulation.RowIndex;
            int lOffsetColumnForPopulation;
            int lHasHeaderRow = pShowHeader ? 1 : 0;

                if (pClearBookMarkCurrentRange) lStartCellForPopulation.CurrentRegion.Clear();
            string lHeaderString = pHeaderAppearanceString;
            string lEvenRowString = pEvenRowAppearanceString;
            string lOddRowString = pOddRowAppearanceString;
            if (string.IsNullOrEmpty(lHeaderString)) lHeaderString = "Bold§black§silver§§10§Arial";

            // When the grid view shows its new-item row at the bottom, one fewer drill-down row is
            // processed.
            for (int lRowIndex = 0; lRowIndex < lPivotDataSource.RowCount + (gGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom ? -1 : 0); lRowIndex++)
            {
                // With a header row, data starts one row below the bookmark's start cell; each
                // sheet row is recorded against its drill-down row index.
                lCurrentTopRowIndex = lStartCellForPopulation.RowIndex + lRowIndex + lHasHeaderRow;
                gGridRowIndexLookup.Add(lCurrentTopRowIndex, lRowIndex);
                int lColumnFactor = 0;
                for (int lVisibleColumnIndex = 0; lVisibleColumnIndex < 5; lVisibleColumnIndex++)
                {
                    lOffsetColumnForPopulation = lStartCellForPopulation.ColumnIndex + lColumnFactor;
                    Cell lCell = Worksheet.Cells[lCurrentTopRowIndex, lOffsetColumnForPopulation];
                }
            }
            }
            catch (Exception lException)
            {
                Log.AddLogMessage(LogInfoType.Fail, "Error in ShowGridData. Message: " + GeneralUtil.GetCustomExceptionMessage(lException));

            }
            finally {SpreadsheetControl.EndUpdate();}
        }

        #endregion

    }
}
