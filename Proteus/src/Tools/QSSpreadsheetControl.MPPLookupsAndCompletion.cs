/*
 * Keeps a worksheet region in step with a backing cell table, and draws completion matrix reports
 * onto worksheets. In that region, key headers and row keys are marked by an opaque red fill.
 * BuildColLookup must run before BuildRowLookup, because the row scan reads gMPPLeftMostColIndex,
 * which the column scan sets. Together they fill the key-to-index and index-to-key dictionaries
 * that UpdateMPPCell uses to find a cell's worksheet position. UpdateMPPCell then compares one
 * worksheet cell with its stored value, adds, updates or deletes the data row, and reports the
 * outcome as an integer code. GenerateCompletionMatrix sorts filtered records into the date
 * columns of a CompletionTable, trims the edge columns, writes the header, summary rows and body
 * through the show helpers, and leaves the table in the worksheet's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Writes one edited worksheet cell back to its data row and returns a code: 2 for a new
        /// row, 1 for an update, 0 for no change, -1 when the row was deleted, -2 when the value
        /// was rejected, and -99 for any other exception, which is logged. pColumnID and pRowID
        /// must be keys in gMPPColumnLookup and gMPPRowLookup, because the worksheet position of
        /// the cell's value is found through them.
        /// </summary>
        private int UpdateMPPCell(object pColumnID, object pRowID, DevExpress.Spreadsheet.Cell pCell)
        {
            try
            {
                object mLookup = null;
                string serializedColumnID;
                // Date column keys become yyyy-MM-dd text, so the select filter compares them as
                // strings. Every other key uses its ToString form.
                if (pColumnID is DateTime)
                    serializedColumnID = ((DateTime)pColumnID).ToString("yyyy-MM-dd");
                else
                    serializedColumnID = pColumnID.ToString();

                string lFilter = "";
                System.Data.DataView loDataView;
                string lRowIDFilterAndSortExpression = "";
                // Only for an integer row key, this reads the text of the row-key cell at
                // worksheet row pRowID, one column left of the first key column. A non-integer key
                // leaves the expression empty and takes the single-table branch. The appended '|'
                // makes sure Split('|')[1] below exists even when the cell holds no filter part.
                if (pRowID is int)
                    lRowIDFilterAndSortExpression = Worksheet.Range.FromLTRB(gMPPLeftMostColIndex - 1, (int)pRowID, gMPPLeftMostColIndex - 1, (int)pRowID).Value.TextValue + "|";
                // A row-key cell of the form 'TABLE:name|filter' sends the lookup to another named
                // table, restricted by its own filter and the column key. For example,
                // 'TABLE:Costs|Kind=2' gives table Costs and the filter ColumnField='key' and
                // Kind=2, using the configured column field name.
                if (lRowIDFilterAndSortExpression.StartsWith("TABLE:"))
                {
                    //Get record from TABLE
                    string lTableName = lRowIDFilterAndSortExpression.Split('|')[0];
                    lTableName = lTableName.Replace("TABLE:", "").Trim();
                    lFilter = lRowIDFilterAndSortExpression.Split('|')[1].Trim();
                    lFilter = gMPPField_ColumnFieldName + "='" + serializedColumnID + "'" + (!string.IsNullOrEmpty(lFilter) ? " and " + lFilter : "");
                    loDataView = ((System.Data.DataTable)gPDSTableList.GetPDSTableByName(lTableName)).DefaultView;
                }
                else
                {
                    //Get record from single table
                    lFilter = gMPPField_RowIDFieldName + "='" + pRowID + "' and " + gMPPField_ColumnFieldName + "='" + serializedColumnID + "'";
                    loDataView = gMPPCellsDataView;
                }
                // Select runs on the view's underlying DataTable, so the DataView's own row filter
                // does not narrow the match. Only the first matching row is used.
                System.Data.DataRow[] loDataRow = loDataView.Table.Select(lFilter);
                if (loDataRow != null && loDataRow.Length != 0)
                {
                    mLookup = loDataRow[0][gMPPField_ValueFieldName];
                }
                // mOldValue is the value now in the worksheet cell. It is found by row key and
                // column key, with gMPPColumnKeyOffset added to the key column's index.
                object mOldValue = Worksheet.Cells[gMPPRowLookup[pRowID], gMPPColumnLookup[pColumnID] + gMPPColumnKeyOffset].Value.ToObject();

                int lNullValueCount = 0;
                if (loDataRow.Length != 0)
                    lNullValueCount = CountNullValues(loDataRow[0]);
                // A cleared worksheet cell over a stored value deletes the data row in two cases:
                // the table has a single value field, or CountNullValues reports exactly one fewer
                // null than there are value fields. The caller is told that no save is needed.
                if (mOldValue == null && mLookup != null)
                {
                    if (lNullValueCount == gMPPValueFieldNames.Length - 1 || gMPPValueFieldNames.Length == 1)
                    {
                        loDataRow[0].Delete();
                        return -1;  //Value deleted - no save required
                    }
                }

                // These indices are recorded before the type check, so they point at this cell
                // even when the value is rejected.
                gCurrentColumnIndex = pCell.ColumnIndex;
                gCurrentRowIndex = pCell.RowIndex;
                // The name of the cell's DevExpress value type must equal the configured type
                // name. Anything else falls through to the rejected branch.
                bool lValueIsCorrectDataType = gMPPValueFieldDataType == pCell.Value.Type.ToString();
                if (lValueIsCorrectDataType)
                {
                    // A non-empty cell with no stored value and no null value fields becomes a new
                    // row. The table's first column receives a new Guid, so that column must
                    // accept a Guid.
                    if (lNullValueCount == 0 && mOldValue != null && mLookup == null)
                    {
                        //Add a new row to the MPP
                        System.Data.DataRow loTempRow = loDataView.Table.Rows.Add(new object[] { Guid.NewGuid() });
                        loTempRow[gMPPField_ColumnFieldName] = pColumnID;
                        // Tables reached through a TABLE: row key may lack the row ID column, so
                        // that field is set only when the column exists.
                        if (loTempRow.Table.Columns.Contains(gMPPField_RowIDFieldName))
                            loTempRow[gMPPField_RowIDFieldName] = pRowID;
                        try
                        {
                            // When gCurrentCellSaveValueExpression is set, the repository's
                            // evaluation result is stored instead of the typed value. A failure
                            // during evaluation or assignment is shown to the user and reported as
                            // -2.
                            if (!string.IsNullOrEmpty(gCurrentCellSaveValueExpression))
                                mOldValue = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(gCurrentCellSaveValueExpression);
                            loTempRow[gMPPField_ValueFieldName] = mOldValue;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this.FindForm(), ex.Message, "Error when setting cell value", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return -2; //data rejected
                        }
                        return 2;  //New record
                    }
                    else
                    {
                        // When both values are empty there is nothing to save. Otherwise the
                        // values are compared with Equals, which is type-sensitive: a stored boxed
                        // int 5 and a cell double 5 are unequal and cause an update.
                        if (mOldValue == null && mLookup == null)
                            return 0; //No change
                        else if (!mLookup.Equals(mOldValue))
                        {
                            if (!string.IsNullOrEmpty(gCurrentCellSaveValueExpression))
                                mOldValue = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(gCurrentCellSaveValueExpression);
                            // The found row is updated in place, with the same save expression
                            // that new rows use.
                            loDataRow[0][gMPPField_ValueFieldName] = mOldValue;
                            return 1; //UPDATED
                        }
                        else
                            return 0; //No change
                    }
                }
                else
                {
                    //Invalid datatype
                    BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.ERROR, "Non-numeric value (" + mOldValue + ") was added to Spreadsheet cell - change ignored.");
                    return -2;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, such as a key that is not in the lookups, is
                // logged here and returned as -99 instead of being thrown.
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.DATABASE_ERROR, "Error in UpdateMPPCell: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
                return -99;
            }
        }

        /// <summary>
        /// Scans right from gMPPDataULCell along its row for the first cell filled with opaque red,
        /// and returns that cell's absolute column index. For example, a UL cell in column 2 with
        /// red at offset 3 gives 5. Returns -1 when offsets 0 to 99 hold no red cell.
        /// </summary>
        private int DetectStartOfKeyColums()
        {
            int iOffset = 0;
            while(gMPPDataULCell.Offset(0, iOffset).FillColor != Color.FromArgb(255, Color.Red) && iOffset < 100)
                iOffset++;
            if (iOffset > 99)
                return -1;
            else
                return gMPPDataULCell.ColumnIndex + iOffset;
        }

        /// <summary>
        /// Counts the consecutive red header cells in the UL row, starting at pStartColumnIndex, up
        /// to 100. The count is returned only when one of those headers is empty or starts with
        /// '&lt;-'; otherwise the block counts as one column. For example, headers 'Qty', '&lt;-1',
        /// '&lt;-2' give 3, and 'A', 'B' give 1.
        /// </summary>
        private int DetectNumberOfMPPColumns(int pStartColumnIndex)
        {
            bool lFoundKeyField = false;

            int lCol = 0;
            while (Worksheet[gMPPDataULCell.RowIndex, pStartColumnIndex + lCol].FillColor == Color.FromArgb(255, Color.Red) && lCol < 100)
            {
                string lHeader = Worksheet[gMPPDataULCell.RowIndex, pStartColumnIndex + lCol].Value.ToString();
                if (string.IsNullOrEmpty(lHeader) || lHeader.StartsWith("<-"))
                    lFoundKeyField = true;
                lCol++;
            }

            if (lFoundKeyField)
                return lCol;
            else
                return 1;
        }

        /// <summary>
        /// Column lookups come first because BuildRowLookup reads row keys one column left of
        /// gMPPLeftMostColIndex, which BuildColLookup sets.
        /// </summary>
        public void RebuildRowColLookups()
        {
            BuildColLookup();
            BuildRowLookup();
        }

        /// <summary>
        /// Registers a text column at pColumnIndex in the index lookup only, with offset 0 and an
        /// empty key. The column is not added to gMPPColumnLookup, so UpdateMPPCell cannot find it
        /// by key.
        /// </summary>
        public void AddMPPColumnToLookUp(string pFieldName, int pColumnIndex)
        {
            ColumnFieldInfo loColumnFieldInfo = new ColumnFieldInfo { FieldName = pFieldName.Trim(), KeyColumnOffset = 0, ColumnDataType = "Text", KeyValue = "" };
            gMPPColumnIndexLookup.Add(pColumnIndex, loColumnFieldInfo);
        }
        /// <summary>
        /// Maps the worksheet row index to itself in both row dictionaries, so the index also
        /// serves as the row key.
        /// </summary>
        public void AddMPPRowToLookUp(int pRowIndex)
        {
            gMPPRowIndexLookup.Add(pRowIndex, pRowIndex);
            gMPPRowLookup.Add(pRowIndex, pRowIndex);
        }

        /// <summary>
        /// Rebuilds both column dictionaries from the red header cells in the UL row. Dates stay
        /// DateTime, numbers become Int32, and 38-character text in braces becomes a Guid. A
        /// '&lt;-n' header ties value field n to the key before it and goes only into the index
        /// lookup. For example, headers 10, '&lt;-1', 11 in columns 5 to 7 give gMPPColumnLookup
        /// {10:5, 11:7} and index entries 5 (field 0, key 10), 6 (field 1, key 10) and 7 (field 0,
        /// key 11). Returns the start column, or -1 after logging an exception.
        /// </summary>
        private int BuildColLookup()
        {
            try
            {
                gMPPColumnLookup.Clear();
                gMPPColumnIndexLookup.Clear();
                // The first red column becomes gMPPLeftMostColIndex. BuildRowLookup and
                // UpdateMPPCell both use it to locate the row-key column just to its left.
                int lStartCol = DetectStartOfKeyColums();
                gMPPLeftMostColIndex = lStartCol;
                int lCol = 0;
                object lLeadingKey = null;
                // The scan stops at the first header without the opaque red fill, or after 10000
                // columns. Empty red headers still advance the column but add no key.
                while (Worksheet[gMPPDataULCell.RowIndex, gMPPLeftMostColIndex + lCol].FillColor == Color.FromArgb(255, Color.Red) && lCol < 10000)
                {
                    object lKey = null;
                    DevExpress.Spreadsheet.Cell cell = Worksheet.Cells[gMPPDataULCell.RowIndex, gMPPLeftMostColIndex + lCol];
                    DevExpress.Spreadsheet.CellValueType t = cell.Value.Type;
                    if (t == DevExpress.Spreadsheet.CellValueType.DateTime)
                        lKey = cell.Value?.DateTimeValue;
                    else
                    {
                        lKey = cell.Value?.ToObject();
                        if (lKey != null)
                        {
                            if (lKey.ToString().StartsWith("<-"))
                            {
                                // The text after '<-' is the value-field index, and non-numeric
                                // text falls back to 0. The index must be valid for both
                                // gMPPValueFieldNames and gMPPValueFieldDataTypes, or the lookup
                                // throws and the whole build is logged as failed.
                                int lColOffset = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(lKey.ToString().Substring(2), 0);
                                ColumnFieldInfo loColumnFieldInfo = new ColumnFieldInfo { FieldName = gMPPValueFieldNames[lColOffset].Trim(), KeyColumnOffset = lColOffset, ColumnDataType = gMPPValueFieldDataTypes[lColOffset], KeyValue = lLeadingKey };
                                gMPPColumnIndexLookup.Add(gMPPLeftMostColIndex + lCol, loColumnFieldInfo);
                                lKey = null; //Don't add to lookup
                            }
                            else if (lKey.GetType().Name == "Double")
                                lKey = Convert.ToInt32(lKey);
                            else if (lKey.ToString().Length == 38 && lKey.ToString().StartsWith("{") && lKey.ToString().EndsWith("}"))
                                lKey = new Guid(lKey.ToString());
                        }
                    }
                    // Each real key maps to its column, and that column is recorded as value field
                    // 0 with this key.
                    if (lKey != null)
                    {
                        gMPPColumnLookup.Add(lKey, gMPPLeftMostColIndex + lCol);
                        ColumnFieldInfo loColumnFieldInfo = new ColumnFieldInfo { FieldName = gMPPValueFieldNames[0], KeyColumnOffset = 0, ColumnDataType = gMPPValueFieldDataTypes[0], KeyValue = lKey };
                        gMPPColumnIndexLookup.Add(gMPPLeftMostColIndex + lCol, loColumnFieldInfo);
                        // lLeadingKey remembers this key so that any following '<-n' sub-columns
                        // are tied to it.
                        lLeadingKey = lKey;
                    }

                    lCol++;
                }
                // lCol has already been incremented past the last red column, hence the -1. For
                // example, left-most 5 with three red headers ends with lCol 3 and right-most 7.
                gMPPRightMostColIndex = gMPPLeftMostColIndex + lCol - 1;
                return lStartCol;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.DATABASE_ERROR, "Error in BuildColLookup: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
                return -1;
            }
        }
        /// <summary>
        /// Rebuilds the row dictionaries from red cells in the column just left of
        /// gMPPLeftMostColIndex, starting one row below gMPPDataULCell. Red cells come in blocks
        /// separated by gaps of non-red rows, and the header rows count as the first gap. Keys
        /// convert as column headers do, except that a cell is read as a date when its number
        /// format contains 'yy'. Exceptions are logged, and the dictionaries keep whatever was
        /// added before the failure.
        /// </summary>
        private void BuildRowLookup()
        {
            try
            {
                gMPPRowLookup.Clear();
                gMPPRowIndexLookup.Clear();
                int lRow = 1;

                //From cell below the top left cell (gFirstDataRow) skip the header rows until we find the first key value
                int lSafetyNet = 0;
                // Traced gap rule: lSafetyNet counts the non-red rows of the current gap. A gap of
                // up to 9 rows resets it to 0, so scanning continues after the next block. After a
                // gap of 10 or 11 rows, the next block is still read, but the outer loop then
                // ends. A gap of 12 or more rows ends the scan without reading anything further.
                do
                {
                    //Skip the non-key cells 
                    while (Worksheet[gMPPDataULCell.RowIndex + lRow, gMPPLeftMostColIndex - 1].FillColor != Color.FromArgb(255, Color.Red) && lSafetyNet <= 10)
                    {
                        lRow++;
                        lSafetyNet++;
                    }
                    if (lSafetyNet < 10) //Ensure finds all rows 
                        lSafetyNet = 0;
                    //We found the first key value, now read all the keys (ints or guids) down until an empty cell is found.
                    while (Worksheet[gMPPDataULCell.RowIndex + lRow, gMPPLeftMostColIndex - 1].FillColor == Color.FromArgb(255, Color.Red) && lRow < 10000)
                    {
                        object lKey = null;
                        // A number format containing 'yy' means the cell holds a date, so its
                        // DateTime value is used as the key.
                        if (Worksheet[gMPPDataULCell.RowIndex + lRow, gMPPLeftMostColIndex - 1].NumberFormat.Contains("yy"))
                            lKey = Worksheet[gMPPDataULCell.RowIndex + lRow, gMPPLeftMostColIndex - 1].Value.DateTimeValue;
                        else
                        {
                            lKey = Worksheet[gMPPDataULCell.RowIndex + lRow, gMPPLeftMostColIndex - 1].Value.ToObject();
                            // Sheet numbers arrive as doubles and are converted to Int32 to match
                            // integer row IDs. Convert.ToInt32 rounds a fractional value to the
                            // nearest integer, with ties going to even.
                            if (lKey != null && lKey.GetType().Name == "Double")
                                lKey = Convert.ToInt32(lKey);
                            else if (lKey != null && lKey.ToString().Length == 38 && lKey.ToString().StartsWith("{") && lKey.ToString().EndsWith("}"))
                                lKey = new Guid(lKey.ToString());
                        }
                        if (lKey != null)
                        {
                            // Both directions are kept: key to worksheet row, which UpdateMPPCell
                            // uses, and worksheet row to key.
                            gMPPRowLookup.Add(lKey, gMPPDataULCell.RowIndex + lRow);
                            gMPPRowIndexLookup.Add(gMPPDataULCell.RowIndex + lRow, lKey);
                        }
                        lRow++;
                    }
                } while (lSafetyNet == 0);
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.DATABASE_ERROR, "Error in BuildRowLookup: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }
        /// <summary>
        /// Same as the full overload, but passes false for pPreserveHTMLFormatting, which controls
        /// how cell notes and comments are written.
        /// </summary>
        public bool GenerateCompletionMatrix(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, BRAVEBEX.Proteus.Configuration.Data.CompletionReport pCompletionReport, DateTime pRangeStart, DateTime pRangeEnd, string pDateFormatString, string pTabTitleAndFilterList, bool pShowSummaryAtTop, bool pAutoSize, string pTrimWhat, bool pFreezePane,
            bool pHeaderToolTips, string pTitleFormatString, string pTitleAppearanceString, string pHeaderAppearanceString, string pHeaderTimeNowAppearanceString, string pULCell)
        {
            return GenerateCompletionMatrix(pPDSTable, pCompletionReport, pRangeStart, pRangeEnd, pDateFormatString, pTabTitleAndFilterList, pShowSummaryAtTop, pAutoSize, pTrimWhat, pFreezePane,
                                            pHeaderToolTips, pTitleFormatString, pTitleAppearanceString, pHeaderAppearanceString, pHeaderTimeNowAppearanceString, pULCell, false);
        }
        /// <summary>
        /// Builds one completion matrix sheet per entry of pTabTitleAndFilterList, whose entries
        /// have the form 'title|filter' and are separated by '§'. Dated records in range are sorted
        /// into date columns and styled by matching formatting groups. Summary rows are then built,
        /// the edge columns are trimmed, and the header, summary and body are written from pULCell.
        /// Returns false after logging an exception. The finally block always ends the spreadsheet
        /// update and sets gCompletionMatrixHasBeenGenerated to true, even on failure.
        /// </summary>
        public bool GenerateCompletionMatrix(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, BRAVEBEX.Proteus.Configuration.Data.CompletionReport pCompletionReport, DateTime pRangeStart, DateTime pRangeEnd, string pDateFormatString, string pTabTitleAndFilterList, bool pShowSummaryAtTop, bool pAutoSize, string pTrimWhat, bool pFreezePane,
            bool pHeaderToolTips, string pTitleFormatString, string pTitleAppearanceString, string pHeaderAppearanceString, string pHeaderTimeNowAppearanceString, string pULCell, bool pPreserveHTMLFormatting)
        {
            try
            {
                // The UL cell is the first cell of the range that pULCell addresses, and its row
                // becomes the header row.
                gCMDataULCell = Worksheet.Range[pULCell][0, 0];
                int lTopRow = gCMDataULCell.RowIndex;
                
                // Equal start and end dates mean no range was given, so the whole span of the
                // table list, from Day_First to Day_Last, is used.
                DateTime lRangeStart = pRangeStart == pRangeEnd ? pPDSTable.PDSTableList.Day_First : pRangeStart;
                DateTime lRangeEnd = pRangeEnd == pRangeStart ? pPDSTable.PDSTableList.Day_Last : pRangeEnd;
                int lCol = 0;
                Clear();
                gCompletionReport = pCompletionReport;
                gPDSTable = pPDSTable;
                // The flag stays false while the sheets are rebuilt and is set true only in the
                // finally block.
                gCompletionMatrixHasBeenGenerated = false;
                // This BeginUpdate pairs with the EndUpdate in the finally block, so redraws stay
                // suspended across all tabs.
                cSpreadsheetControl.BeginUpdate();
                foreach (string lTabTitleAndFilter in pTabTitleAndFilterList.Split("§".ToCharArray()))
                {
                    gCompletionTable = new Data.CompletionTable("");
                    string lTabTitle = lTabTitleAndFilter.Split("|".ToCharArray())[0];
                    // Appending '|' lets an entry without a filter, such as 'Open', yield an empty
                    // filter instead of an index error.
                    string lFilter = (lTabTitleAndFilter + "|").Split("|".ToCharArray())[1];
                    // lCol counts the tabs processed so far. The first entry renames the current
                    // sheet, but only when a title is given; each later entry adds a new sheet.
                    if (lCol > 0)
                        Workbook.Worksheets.Add().Name = lTabTitle;
                    else if (!string.IsNullOrEmpty(lTabTitle))
                        Worksheet.Name = lTabTitle;
                    Worksheet.ActiveView.ShowGridlines = gShowGrid;
                    lCol++;
                    //Clear down any pre-existing tables in this class.
                    gCompletionTable.Rows.Clear();

                    // Records for this tab are restricted by the tab's filter and sorted by the
                    // report's OrderBy.
                    System.Data.DataView lAppropriateDataView = pPDSTable.GetFilteredAndSortedDataView(lFilter, pCompletionReport.OrderBy);

                    //Set up Column headers first, so that when rows are added out of order we can lookup
                    //the correct column quickly using a dbDictionary
                    gCompletionTable.AddColumns(pPDSTable.PDSTableList.Day_First, pPDSTable.PDSTableList.Day_Last, pDateFormatString, Workspace.CultureName, Workspace.GetFirstDayOfWeek());

                    //Identify "no match" group
                    BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup lNoMatchGroup = null;
                    // Sorting fixes the order in which summary objects are added, and the order in
                    // which groups are tried and merged for each record.
                    pCompletionReport.FormattingGroupList.Sort();
                    foreach (BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup lFormattingGroup in pCompletionReport.FormattingGroupList)
                    {
                        gCompletionTable.AddSummaryObject(lFormattingGroup.Caption);
                        if (lFormattingGroup.NoMatch)
                            lNoMatchGroup = lFormattingGroup;
                    }
                    //Set up a blank NoMatchGroup  if there's not one configured in the completion report
                    if (lNoMatchGroup == null)
                    {
                        // When no NoMatch group is configured, a silver 'Other' group is created.
                        // It is not added to FormattingGroupList, so it gets no summary object
                        // here.
                        lNoMatchGroup = new BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup();
                        lNoMatchGroup.Caption = "Other";
                        lNoMatchGroup.BackColor = Color.Silver.ToString();
                        lNoMatchGroup.NoMatch = true;
                        lNoMatchGroup.OrderIndex = pCompletionReport.FormattingGroupList.Count;
                    }

                    DevExpress.Utils.AppearanceObject lNoMatchAppearanceObject = CreateAppearance(lNoMatchGroup);

                    foreach (System.Data.DataRowView lRowView in lAppropriateDataView)
                    {
                        BRAVEBEX.Proteus.Data.Data.PDSTableRow lRow = (BRAVEBEX.Proteus.Data.Data.PDSTableRow)lRowView.Row;
                        object lDate = lRow[pCompletionReport.DateField];
                        object lRowUniqueID = lRow[pPDSTable.Column_UniqueID];
                        // Only records with a DateTime in the report's date field, inside the
                        // inclusive range, are placed. All other records are left out without
                        // notice.
                        if (lDate != null && !(lDate.Equals(DBNull.Value)) && lDate is DateTime)
                        {
                            DateTime lActualDate = Convert.ToDateTime(lDate);
                            if (lActualDate >= lRangeStart && lActualDate <= lRangeEnd)
                            {
                                BRAVEBEX.Proteus.Configuration.Data.CellDiagonals lCellDiagonals = BRAVEBEX.Proteus.Configuration.Data.CellDiagonals.None;
                                //A record falls to the completion matrix, but must go into at least one cell (where applicable) in the resultant summary table.
                                string celltext = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(lRow, pCompletionReport.CellTextFormatString);
                                string lToolTip = pCompletionReport.ToolTipFormatString;
                                // A tooltip format starting with '{' is formatted once on its own,
                                // and that output is then formatted again against the row. Any
                                // other tooltip is formatted once.
                                if (lToolTip.StartsWith("{"))
                                    lToolTip = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(lRow, pCompletionReport.ToolTipFormatString);
                                lToolTip = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(lRow, lToolTip);
                                string lNavigatorModule = "";
                                if (pCompletionReport.DblClickExpression !=  null)
                                   lNavigatorModule = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(lRow, pCompletionReport.DblClickExpression);
                                DevExpress.Utils.AppearanceObject lAppearance = new DevExpress.Utils.AppearanceObject();
                                List<BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup> lFormattingGroups = new List<BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup>();
                                bool lAtLeastOneConditionWasApplied = false;
                                //Conditional matching of other groups
                                foreach (BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup lFormattingGroup in pCompletionReport.FormattingGroupList)
                                {
                                    // '<FORMULA>' groups and NoMatch groups are never tested per
                                    // record in this loop.
                                    if (lFormattingGroup.Operator != "<FORMULA>")
                                    {
                                        if (!lFormattingGroup.NoMatch)
                                        {
                                            bool lRecordApplies = false;
                                            // A group without an operator can only match through
                                            // one of the colour expressions below.
                                            if (!string.IsNullOrEmpty(lFormattingGroup.Operator))
                                                lRecordApplies = BRAVEBEX.Proteus.Util.GeneralUtil.Return_Boolean_From_Operator_Action(lRow[lFormattingGroup.CompareField], lFormattingGroup.Value, lFormattingGroup.Value2, lFormattingGroup.Operator);
                                            // A colour expression forces a match and writes a
                                            // per-record colour into the shared group object.
                                            // '{Field}' is replaced by the compare field as an
                                            // integer, or 0 if it cannot be converted; for
                                            // example, 'C{Field}' with a field of 7 gives 'C7'.
                                            // The colour then stays on the group for later
                                            // records.
                                            if (!string.IsNullOrEmpty(lFormattingGroup.BackColorExpression))
                                            {
                                                lRecordApplies = true;
                                                lFormattingGroup.BackColor = lFormattingGroup.BackColorExpression.Replace("{Field}", BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(lRow[lFormattingGroup.CompareField], 0).ToString());
                                                // Without a second back colour expression,
                                                // BackColor2 is set equal to BackColor.
                                                if (string.IsNullOrEmpty(lFormattingGroup.BackColor2Expression))
                                                    lFormattingGroup.BackColor2 = lFormattingGroup.BackColor;
                                            }
                                            if (!string.IsNullOrEmpty(lFormattingGroup.BackColor2Expression))
                                            {
                                                lRecordApplies = true;
                                                lFormattingGroup.BackColor2 = lFormattingGroup.BackColor2Expression.Replace("{Field}", BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(lRow[lFormattingGroup.CompareField], 0).ToString());
                                            }
                                            if (!string.IsNullOrEmpty(lFormattingGroup.ForeColorExpression))
                                            {
                                                lRecordApplies = true;
                                                lFormattingGroup.ForeColor = lFormattingGroup.ForeColorExpression.Replace("{Field}", BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(lRow[lFormattingGroup.CompareField], 0).ToString());
                                            }
                                            DevExpress.Utils.AppearanceObject lFormattingGroupAppearance = CreateAppearance(lFormattingGroup, lRow);
                                            if (lRecordApplies)
                                            {
                                                // Groups without a diagonal decide the fill: the
                                                // first one sets the appearance, and each later one
                                                // is merged into it. Groups with a diagonal add a
                                                // Down flag for '\\' or an Up flag for any other
                                                // value instead. Every matching group, of either
                                                // kind, is added to lFormattingGroups.
                                                if (string.IsNullOrEmpty(lFormattingGroup.Diagonal))
                                                {
                                                    if (!lAtLeastOneConditionWasApplied)
                                                        lAppearance.AssignInternal(lFormattingGroupAppearance);
                                                    else
                                                    {
                                                        lAppearance.Assign(BRAVEBEX.Proteus.Util.ColorHelper.MergeAppearanceObjects(lAppearance, lFormattingGroupAppearance));
                                                    }
                                                    lAtLeastOneConditionWasApplied = true;
                                                }
                                                else
                                                    lCellDiagonals = lCellDiagonals | (lFormattingGroup.Diagonal == "\\" ? BRAVEBEX.Proteus.Configuration.Data.CellDiagonals.Down : BRAVEBEX.Proteus.Configuration.Data.CellDiagonals.Up);
                                                lFormattingGroups.Add(lFormattingGroup);
                                            }
                                        }
                                    }
                                }
                                // When no group set the fill, the no-match appearance and group
                                // are used, even if diagonal groups matched.
                                if (!lAtLeastOneConditionWasApplied)
                                {
                                    lAppearance.AssignInternal(lNoMatchAppearanceObject);
                                    lFormattingGroups.Add(lNoMatchGroup);
                                }
                                lAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                gCompletionTable.AddObject(lActualDate, 0, celltext, lToolTip, lNavigatorModule, lAppearance, lCellDiagonals, lFormattingGroups, lRowUniqueID);
                            }
                        }
                    }

                    // From here on, the layout code treats the trailing rows with a non-null Tag
                    // as the summary rows.
                    gCompletionTable.BuildSummaryRows(pCompletionReport.FormattingGroupList);

                    //Identify columns that fall within every time period ... eg. 1-Jan-2010 to 30-Sep-2010 could  
                    //settings indicate left trim, right trim, or both left and right trim 
                    IdentifyLeftAndRightStartColumns(lRangeStart, lRangeEnd, pTrimWhat);
                    //Another managed data table option: Remove left/right columns  
                    RemoveLeftRightColumns(gColumnIndexLeft, gColumnIndexRight);
                    //Regular Completion Matrix: header is first row in CM, body starts after skipping one blank row
                    int lRowIndex = lTopRow + 1;
                    // Traced layout with header row T. With the summary on top, the summary starts
                    // at T+1 and the body starts at the row ShowCompletionSummary returns, e.g.
                    // T+4 for three summary rows. With the summary at the bottom, the body starts
                    // at T+1. For five data rows and three summary rows, lRowIndex is 4+3 = 7, so
                    // the summary starts at T+6, just below the body.
                    if (!pShowSummaryAtTop)  //If the summary is at the bottom, recalculate rowIndex
                    {
                        lRowIndex = gCompletionTable.Rows.Count - 1;
                        while (((Data.CompletionDataRow)gCompletionTable.Rows[lRowIndex]).Tag != null)
                            lRowIndex--;
                        lRowIndex = lRowIndex + 3;
                    }
                    // The header lands on lTopRow in both layouts, because lRowIndex-1 equals
                    // lTopRow when the summary is on top.
                    showHeaderRow(pShowSummaryAtTop ? lRowIndex - 1 : lTopRow, gCMDataULCell.ColumnIndex, pHeaderAppearanceString, pHeaderTimeNowAppearanceString, pHeaderToolTips, pPreserveHTMLFormatting);
                    int finalRowIndex = 0;
                    finalRowIndex = ShowCompletionSummary(pShowSummaryAtTop ? lRowIndex : lRowIndex + gCMDataULCell.RowIndex - 1, gCMDataULCell.ColumnIndex);
                    ShowCompletionMatrix(pShowSummaryAtTop ? finalRowIndex : lTopRow + 1, gCMDataULCell.ColumnIndex, pPreserveHTMLFormatting);
                    //Title
                    if (lTopRow > 0 && !string.IsNullOrEmpty(pTitleFormatString))
                    {
                        // Square brackets become braces, so the title format uses [0] for the
                        // report title, [1] for its description and [2] for the tab title. The
                        // title goes in the row above the header, which is why lTopRow must be
                        // above 0.
                        string fs = pTitleFormatString.Replace("[", "{").Replace("]", "}");
                        SetCellValue(lTopRow - 1, gCMDataULCell.ColumnIndex, string.Format(fs, gCompletionReport.Title, gCompletionReport.Description, lTabTitle), BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(pTitleAppearanceString, GetSpreadsheetNormalFont()));
                        Worksheet.Rows[lTopRow - 1].RowHeight = 100;
                    }
                    if (pFreezePane)
                        Worksheet.FreezeRows(lTopRow);

                    // AutoFit covers the range from the UL column across as many columns as the
                    // table has.
                    if (pAutoSize)
                        Worksheet.Columns.AutoFit(gCMDataULCell.ColumnIndex, gCMDataULCell.ColumnIndex + gCompletionTable.Columns.Count);

                    Worksheet.Tag = gCompletionTable;
                }
                return true;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.DATABASE_ERROR, "Error in CompletionReport.BuildReport. Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
                return false;
            }
            finally
            {
                cSpreadsheetControl.EndUpdate();
                gCompletionMatrixHasBeenGenerated = true;
            }
        }
        /// <summary>
        /// Sets gColumnIndexLeft and gColumnIndexRight for RemoveLeftRightColumns; column 0 is
        /// never a left candidate. Without 'L' in pTrimWhat, left is the first column starting on
        /// or after pStartDate; with 'L', it is the first column holding any record. Without 'R',
        /// right is one column left of the last column starting before pFinishDate; with 'R', it is
        /// the last column holding a record. A field with no match keeps its earlier value. For
        /// example, if only columns 1 to 7 start before the finish, right is 6.
        /// </summary>
        private void IdentifyLeftAndRightStartColumns(DateTime pStartDate, DateTime pFinishDate, string pTrimWhat)
        {
            //find the column index for the first column with a week after pStartDate
            for (int lCol = 1; lCol < gCompletionTable.Columns.Count; lCol++)
            {
                System.Data.DataColumn lColumn = gCompletionTable.Columns[lCol];
                Data.CompletionDataColumn lDBColumn = (Data.CompletionDataColumn)lColumn;
                if (!pTrimWhat.Contains("L"))
                {
                    if (lDBColumn.MinDateTime >= pStartDate)
                    {
                        gColumnIndexLeft = lCol;
                        break;
                    }
                }
                else
                {
                    if (lDBColumn.NumberOfObjects > 0)
                    {
                        gColumnIndexLeft = lCol;
                        break;
                    }
                }
            }
            //find the column index for the last column with a week end BEFORE pFinishDate
            for (int lCol = gCompletionTable.Columns.Count - 1; lCol >= 0; lCol--)
            {
                System.Data.DataColumn lColumn = gCompletionTable.Columns[lCol];
                Data.CompletionDataColumn lDBColumn = (Data.CompletionDataColumn)lColumn;
                if (!pTrimWhat.Contains("R"))
                {
                    if (lDBColumn.MinDateTime < pFinishDate)
                    {
                        gColumnIndexRight = lCol - 1;
                        break;
                    }
                }
                else
                {
                    if (lDBColumn.NumberOfObjects > 0)
                    {
                        gColumnIndexRight = lCol;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Removes columns 1 to pColumnIndexLeft-1 and every column after pColumnIndexRight, from
        /// both the table and each row's cell list; column 0 always stays. Left removal runs first
        /// and shifts the indices, so the right bound is lowered by the number of columns removed.
        /// For example, with ten columns, left 3 and right 7: columns 2 and 1 go, old column 7
        /// becomes index 5, then indices 7 and 6 go, leaving old columns 0 and 3 to 7.
        /// </summary>
        private void RemoveLeftRightColumns(int pColumnIndexLeft, int pColumnIndexRight)
        {
            //Iterating through the column descriptions backwards, if a column lies to the left of lColumnIndexLeft or right of lColumnIndexRight
            //remove the corresponding dataitem in each row and then remove the column description from the datatable's columns collection.
            int lColumnsRemoved = 0;
            for (int lCol = pColumnIndexLeft - 1; lCol > 0; lCol--)
            {
                if (lCol > 0)
                {
                    // Each row's cell list is cut at the same index as the column, so cells stay
                    // aligned with their columns.
                    for (int lRow = 0; lRow < gCompletionTable.Rows.Count; lRow++)
                    {
                        Data.CompletionDataRow lDataRow = (Data.CompletionDataRow)gCompletionTable.Rows[lRow];
                        lDataRow.CompletionCellDataList.RemoveAt(lCol);
                    }
                    gCompletionTable.Columns.RemoveAt(lCol);
                    lColumnsRemoved++;
                }
            }
            for (int lCol = gCompletionTable.Columns.Count - 1; lCol > pColumnIndexRight - lColumnsRemoved; lCol--)
            {
                for (int lRow = 0; lRow < gCompletionTable.Rows.Count; lRow++)
                {
                    Data.CompletionDataRow lDataRow = (Data.CompletionDataRow)gCompletionTable.Rows[lRow];
                    lDataRow.CompletionCellDataList.RemoveAt(lCol);

                }
                gCompletionTable.Columns.RemoveAt(lCol);
            }
        }
        /// <summary>
        /// Writes one header cell per table column along pTopRow, starting at pLeftCol, with the
        /// column caption as text. A column whose period contains the workspace's current time gets
        /// the time-now appearance. MaxDateTime counts as a whole day here, so the test is
        /// MinDateTime &lt;= now &lt; MaxDateTime + 1 day. With tooltips on, every column except
        /// the first gets a note showing its date range.
        /// </summary>
        private void showHeaderRow(int pTopRow, int pLeftCol, string pHeaderAppearanceString, string pTimeNowHighliteAppearanceString, bool pShowHeaderToolTips, bool pPreserveHTMLFormatting)
        {
            DateTime lTimeNow = Workspace.TimeNowDateEvaluated;
            int lRightColIndex = 1;

            foreach (System.Data.DataColumn lHeading in gCompletionTable.Columns)
            {
                Data.CompletionDataColumn lDBHeading = (Data.CompletionDataColumn)lHeading;
                DevExpress.Utils.AppearanceObject loAppearanceObject;
                if (lDBHeading.MinDateTime <= lTimeNow && lDBHeading.MaxDateTime.AddDays(1) > lTimeNow)
                    loAppearanceObject = BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(pTimeNowHighliteAppearanceString, GetSpreadsheetNormalFont());
                else
                    loAppearanceObject = BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(pHeaderAppearanceString, GetSpreadsheetNormalFont());
                if (pShowHeaderToolTips && lRightColIndex > 1)
                    SetCellNote(pTopRow, lRightColIndex + pLeftCol - 1, string.Format("DateRange for '{0}': {1:d}-{2:d}", lDBHeading.ColumnName, lDBHeading.MinDateTime, lDBHeading.MaxDateTime.AddDays(0)), pPreserveHTMLFormatting);

                loAppearanceObject.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                SetCellValue(pTopRow, lRightColIndex + pLeftCol - 1, lHeading.Caption, loAppearanceObject);
                lRightColIndex++;
            }
        }
        /// <summary>
        /// Writes the body. For each table column, the first NumberOfObjects table rows are written
        /// downward from pTopRow, so table column n lands in sheet column pLeftCol+n. Null cell
        /// data leaves the sheet cell untouched but still advances the row.
        /// </summary>
        private void ShowCompletionMatrix(int pTopRow, int pLeftCol, bool pPreserveHTMLFormatting)
        {
            int lRow;
            int lCol = 1;

            //Write the cell values as per layout
            foreach (System.Data.DataColumn lColumn in gCompletionTable.Columns)
            {
                Data.CompletionDataColumn lCompletionDataColumn = (Data.CompletionDataColumn)lColumn;
                lRow = pTopRow;

                for (int lCounter = 1; lCounter <= lCompletionDataColumn.NumberOfObjects; lCounter++)
                {
                    DevExpress.Spreadsheet.Cell lCell = Workbook.Worksheets[0].Cells[lRow, lCol + pLeftCol - 1];
                    Data.CompletionDataRow lCompletionDataRow = (Data.CompletionDataRow)gCompletionTable.Rows[lCounter - 1];
                    Data.CompletionCellData lCompletionCellData = lCompletionDataRow.CompletionCellDataList[lCol - 1];
                    if (lCompletionCellData != null)
                    {
                        // Bit 1 of CellDiagonals gives an up diagonal and bit 2 a down diagonal;
                        // both together give UpAndDown.
                        bool lFrontHasBorder = (((int)lCompletionCellData.CellDiagonals & 1) != 0);
                        bool lRearHasBorder = (((int)lCompletionCellData.CellDiagonals & 2) != 0);

                        DevExpress.Spreadsheet.DiagonalBorderType lDiagonal = DevExpress.Spreadsheet.DiagonalBorderType.None;
                        if (lFrontHasBorder & lRearHasBorder)
                        {
                            lDiagonal = DevExpress.Spreadsheet.DiagonalBorderType.UpAndDown;
                        }
                        else if (lFrontHasBorder)
                        {
                            lDiagonal = DevExpress.Spreadsheet.DiagonalBorderType.Up;
                        }
                        else if (lRearHasBorder)
                        {
                            lDiagonal = DevExpress.Spreadsheet.DiagonalBorderType.Down;
                        }

                        SetCellValue(lRow, lCol + pLeftCol - 1, lCompletionDataRow[lCol - 1], lCompletionCellData.AppearanceObject);
                        SetComment(lRow, lCol + pLeftCol - 1, lCompletionCellData.Tooltip, pPreserveHTMLFormatting);
                        // Diagonal borders are set only when a diagonal bit is present, as a thin
                        // line in the report's DiagonalColor.
                        if ((int)lCompletionCellData.CellDiagonals > 0)
                        {
                            lCell = Worksheet.Cells[lCell.RowIndex, lCell.ColumnIndex];
                            lCell.Borders.SetDiagonalBorders(BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(gCompletionReport.DiagonalColor), DevExpress.Spreadsheet.BorderLineStyle.Thin, lDiagonal);
                        }
                    }
                    lRow++;
                }
                lCol++;
            }
        }
        /// <summary>
        /// Writes the summary rows, meaning the trailing rows with a non-null Tag, from pDestTopRow
        /// downward, one sheet column per table column. Only rows tagged with a formatting group
        /// are written, using that group's appearance, with the first column right-aligned and the
        /// rest centred. Any other tagged row leaves a blank sheet row. Returns the row just below
        /// the summary, e.g. pDestTopRow + 3 for three summary rows.
        /// </summary>
        private int ShowCompletionSummary(int pDestTopRow, int pLeftCol)
        {
            int lRightColIndex = 0;
            int lDestRow1 = 0;
            int lSourceRow1 = gCompletionTable.Rows.Count - 1;
            // Walks back from the last row past all tagged rows, then steps forward one to reach
            // the first summary row.
            while (((Data.CompletionDataRow)gCompletionTable.Rows[lSourceRow1]).Tag != null)
                lSourceRow1--;
            lSourceRow1++;
            int lRightColIndex1 = 1;


            foreach (System.Data.DataColumn lColumn in gCompletionTable.Columns)
            {
                lDestRow1 = 0;
                for (int lCounter = lSourceRow1; lCounter < gCompletionTable.Rows.Count; lCounter++)
                {
                    Data.CompletionDataRow lCDataRow = (Data.CompletionDataRow)gCompletionTable.Rows[lCounter];
                    if (lCDataRow.Tag != null && lCDataRow.Tag is BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup)
                    {
                        BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup lObj = (BRAVEBEX.Proteus.Configuration.Data.CompletionReportFormattingGroup)lCDataRow.Tag;
                        DevExpress.Utils.AppearanceObject lAppearance = new DevExpress.Utils.AppearanceObject();
                        lAppearance.AssignInternal(lObj.AppearanceObject);
                        if (lRightColIndex1 == 1)
                            lAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        else
                            lAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        object hex = lCDataRow[lRightColIndex1 - 1];
                        SetCellValue(pDestTopRow + lDestRow1, lRightColIndex1 + pLeftCol - 1, hex, lAppearance);


                    }
                    lDestRow1++;
                }
                lRightColIndex = lDestRow1;
                lRightColIndex1++;
            }
            return pDestTopRow + lRightColIndex;
        }
        /// <summary>
        /// Refreshes the cache of every pivot table on every worksheet. It returns false after
        /// logging the first exception, and pivot tables after that point are not refreshed.
        /// </summary>
        public bool RefreshPivotTables()
        {
            try
            {
                foreach (DevExpress.Spreadsheet.Worksheet lWorksheet in Workbook.Worksheets)
                {
                    foreach (DevExpress.Spreadsheet.PivotTable lPivotTable in lWorksheet.PivotTables)
                    {
                        lPivotTable.Cache.Refresh();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.DATABASE_ERROR, "Error in RefreshPivotTables()", ex);
                return false;
            }
        }
        /// <summary>
        /// Converts the workbook's Normal style font into a new System.Drawing.Font, which is used
        /// as the base for the appearances parsed in this control. Bold and italic map directly,
        /// strikethrough adds Strikeout, and any underline type becomes a plain Underline. Each
        /// call creates a new Font, which is IDisposable and owned by the caller.
        /// </summary>
        public System.Drawing.Font GetSpreadsheetNormalFont()
        {
            DevExpress.Spreadsheet.Style loStyle = SpreadsheetControl.Document.Styles[DevExpress.Spreadsheet.BuiltInStyleId.Normal];
            string lFontName = loStyle.Font.Name;
            float lFontSize = (float)loStyle.Font.Size;
            System.Drawing.FontStyle lFontStyle = System.Drawing.FontStyle.Regular;
            switch (loStyle.Font.FontStyle)
            {
                case DevExpress.Spreadsheet.SpreadsheetFontStyle.Regular:
                    lFontStyle = System.Drawing.FontStyle.Regular;
                    break;
                case DevExpress.Spreadsheet.SpreadsheetFontStyle.Italic:
                    lFontStyle = System.Drawing.FontStyle.Italic;
                    break;
                case DevExpress.Spreadsheet.SpreadsheetFontStyle.Bold:
                    lFontStyle = System.Drawing.FontStyle.Bold;
                    break;
                case DevExpress.Spreadsheet.SpreadsheetFontStyle.BoldItalic:
                    lFontStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
                    break;
                default:
                    break;
            }
            if (loStyle.Font.Strikethrough)
                lFontStyle = lFontStyle | System.Drawing.FontStyle.Strikeout;
            if (loStyle.Font.UnderlineType != DevExpress.Spreadsheet.UnderlineType.None)
                lFontStyle = lFontStyle | System.Drawing.FontStyle.Underline;

            System.Drawing.Font loFont = new System.Drawing.Font(lFontName, lFontSize, lFontStyle);
            return loFont;
        }
    }
}
