/*
 * Exports a DevExpress GridView into the worksheet named by a bookmark (a named range), driven by
 * a '|'-separated settings string. The settings are parsed first, then listed columns are hidden,
 * custom summary formulas are keyed by field name, and the bookmark's worksheet is activated,
 * unprotected and cleared. Captions go in the row above the bookmark cell, and data rows, group
 * labels and row-type driven subtotal, total and formula rows follow downward. While writing,
 * gGridRowIndexLookup and gGridColumnLookup record which grid row and column each sheet cell came
 * from. Widths, collapsed columns, borders and protection are applied last, and the finally block
 * re-shows hidden columns, resets R1C1 style and ends the spreadsheet update on every exit path.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraEditors;
using DevExpress.Docs;
using DevExpress.XtraSpellChecker;
using DevExpress.Data;
using DevExpress.Spreadsheet;
using DevExpress.Office.Utils;
using DevExpress.XtraGrid.Views.Grid;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus;
using DevExpress.XtraGrid.Views.Layout;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl : XtraUserControl
    {
        /// <summary>
        /// Writes the grid's visible columns and rows starting at the top-left cell of pBookmark
        /// and returns the number of data rows written, or -1 after logging if any step throws.
        /// </summary>
        public int ShowGridData(GridView pGridView, string pBookmark, string pSettings)
        {
            // Appearance strings use § between their fields and are applied through
            // SetCellAppearance.
            string lHeaderAppearanceString = "§§Silver";
            string lGroupAppearanceString = "bold§black§Silver§§12";
            string lEvenRowAppearanceString = "";
            string lOddRowAppearanceString = "";
            string lBorderColorString = "";
            // Outline and type defaults pair up by position with the colour list below: the first
            // pass draws Hair borders on All edges, the second draws Thick borders on the Outside.
            string lBorderOutlineString = "All§Outside";
            string lBorderTypeString = "Hair§Thick";
            string lProtectPassword = "";
            string lBookmarkColumn = "";
            string lRowTypeColumn = "";
            string lRowFormulaColumn = "";
            string lCustomFormula = "";
            string lColumnWidths = "";
            string lRowGrouping = "";
            string lHideColumns = "";
            string lCollapseColumns = "";
            int lBorderTopRows = 0;
            // Never changed in this method, so the bookmark's current region is cleared on every
            // call.
            bool lClearBookMarkCurrentRange = true;
            bool lShowHeader = true;
            bool lShowFooter = false;
            bool lGroupAtBottom = false;
            bool lUseCellFormatting = true;
            bool lUseCellTooltips = false;

            // Settings look like "showheader=false|columnwidths=AUTO|rowstyle_S=bold§black"; an
            // empty or unknown option is ignored.
            string[] lSettings = pSettings.Split(new char[] { '|' });
            Dictionary<string, string> lRowStyleLookup = new Dictionary<string, string>();
            Dictionary<string, double> lRowHeightLookup = new Dictionary<string, double>();
            int lExcelRow = 0;
            int lGridRowIndex = 0;
            try
            {
                foreach (string lSetting in lSettings)
                {
                    // The option name is the text before the first '=', trimmed and lower-cased,
                    // so option names match in any case.
                    string lOption = lSetting.Split(new char[] { '=' })[0].Trim().ToLower();
                    // Appending "=" guarantees a second element, so a setting without '=' gets an
                    // empty value; text after a second '=' is dropped, e.g. "customformula=a=b"
                    // yields "a".
                    string lValueString = (lSetting + "=").Split(new char[] { '=' })[1].Trim();
                    object lValue = lValueString;
                    // The boolean options below pass true as the fallback, so an unreadable value
                    // such as "yes?" leaves the flag on.
                    if (lOption == "bordercolor") lBorderColorString = lValue.ToString();
                    else if (lOption == "bordertoprows") lBorderTopRows = GeneralUtil.SafeConvertToInt(lValue, 0);
                    else if (lOption == "borderstyle") lBorderOutlineString = lValue.ToString();
                    else if (lOption == "bordertype") lBorderTypeString = lValue.ToString();
                    else if (lOption == "headerappearance") lHeaderAppearanceString = lValue.ToString();
                    else if (lOption == "groupappearance") lGroupAppearanceString = lValue.ToString();
                    else if (lOption == "evenappearance") lEvenRowAppearanceString = lValue.ToString();
                    else if (lOption == "oddappearance") lOddRowAppearanceString = lValue.ToString();
                    else if (lOption == "protectpassword") lProtectPassword = lValue.ToString();
                    else if (lOption == "bookmarkcolumn") lBookmarkColumn = lValue.ToString();
                    else if (lOption == "rowtypecolumn") lRowTypeColumn = lValue.ToString();
                    else if (lOption == "rowformulacolumn") lRowFormulaColumn = lValue.ToString();
                    else if (lOption == "customformula") lCustomFormula = lValue.ToString();
                    else if (lOption == "columnwidths") lColumnWidths = lValue.ToString();
                    else if (lOption == "rowgrouping") lRowGrouping = lValue.ToString();
                    else if (lOption == "hidecolumns") lHideColumns = lValue.ToString();
                    else if (lOption == "collapsecolumns") lCollapseColumns = lValue.ToString();
                    else if (lOption == "showheader") lShowHeader = GeneralUtil.SafeConvertToBoolean(lValue, true);
                    else if (lOption == "showfooter") lShowFooter = GeneralUtil.SafeConvertToBoolean(lValue, true);
                    else if (lOption == "usecellformat") lUseCellFormatting = GeneralUtil.SafeConvertToBoolean(lValue, true);
                    else if (lOption == "usectooltips") lUseCellTooltips = GeneralUtil.SafeConvertToBoolean(lValue, true);
                    else if (lOption == "groupatbottom") lGroupAtBottom = GeneralUtil.SafeConvertToBoolean(lValue, true);
                    else if (lOption.StartsWith("rowstyle_")) lRowStyleLookup.Add(lOption.ToUpper().Substring(9), lValueString.Replace("¶", "§"));
                    else if (lOption.StartsWith("rowheight_")) lRowHeightLookup.Add(lOption.ToUpper().Substring(10), GeneralUtil.SafeConvertToDouble(lValue, 0d));
                }

                // A bookmark or row-type column that the grid does not contain is switched off
                // here instead of failing on each row later.
                if (!string.IsNullOrEmpty(lBookmarkColumn) && pGridView.Columns.ColumnByFieldName(lBookmarkColumn) == null) lBookmarkColumn = "";
                if (!string.IsNullOrEmpty(lRowTypeColumn) && pGridView.Columns.ColumnByFieldName(lRowTypeColumn) == null) lRowTypeColumn = "";

                // Batches sheet changes into one update; the matching EndUpdate sits in the
                // finally block so it runs even after an exception.
                cSpreadsheetControl.BeginUpdate();
                // Stays false while the sheet is being rebuilt and becomes true only on a
                // successful run.
                gGridHasBeenInitialized = false;
                gGridView = pGridView;
                // lGroupRowIndex holds the sheet row of the latest "G" row, and lGroupRowIndexes
                // gathers "S" rows until the next "T" row consumes them.
                int lGroupRowIndex = 0;
                List<int> lGroupRowIndexes = new List<int>();
                Dictionary<string, string> lCustomFormulaDictionary = new Dictionary<string, string>();
                // Hidden columns drop out of VisibleColumns for the whole export and are shown
                // again in the finally block.
                if (!string.IsNullOrEmpty(lHideColumns))
                {
                    foreach (string lColumnName in lHideColumns.Split(new char[] { ',' }))
                    {
                        try
                        {
                            // A name the collection cannot resolve throws and is skipped by the
                            // empty catch.
                            pGridView.Columns[lColumnName.Trim()].Visible = false;
                        }
                        catch { }
                    }
                }
                // Each '#'-separated line reads "columns§formulas", both comma lists; columns
                // beyond the formula list reuse its last formula, so "A,B,C§F1,F2" gives C the
                // formula F2.
                if (!string.IsNullOrEmpty(lCustomFormula))
                    foreach (string lFormulaLine in lCustomFormula.Split(new char[] { '#' }))
                    {
                        // A line without '§' throws at the next statement and ends the export
                        // through the outer catch.
                        string lColumns = lFormulaLine.Split(new char[] { '§' })[0];
                        string lFormulas = lFormulaLine.Split(new char[] { '§' })[1];
                        string[] lColumnNames = lColumns.Split(new char[] { ',' });
                        string[] lFormulaArray = lFormulas.Split(new char[] { ',' });
                        for (int i = 0; i < lColumnNames.Length; i++)
                        {
                            string lColumnName = lColumnNames[i].Trim();
                            string lFormula = "";
                            if (i < lFormulaArray.Length) lFormula = lFormulaArray[i];
                            else lFormula = lFormulaArray[lFormulaArray.Length - 1];
                            // "%x%" matches column Names containing x, "%x" Names ending with x,
                            // "x%" Names starting with x; matches are stored under FieldName, and
                            // a field matched twice throws on Add.
                            if (lColumnName.EndsWith("%") && lColumnName.StartsWith("%"))
                            {
                                foreach (GridColumn lColumn in pGridView.Columns)
                                    if (lColumn.Name.Contains(lColumnName.Trim('%'))) lCustomFormulaDictionary.Add(lColumn.FieldName, lFormula);
                            }
                            else if (lColumnName.StartsWith("%"))
                            {
                                foreach (GridColumn lColumn in pGridView.Columns)
                                    if (lColumn.Name.EndsWith(lColumnName.Substring(1))) lCustomFormulaDictionary.Add(lColumn.FieldName, lFormula);
                            }
                            else if (lColumnName.EndsWith("%"))
                            {
                                foreach (GridColumn lColumn in pGridView.Columns)
                                    if (lColumn.Name.StartsWith(lColumnName.TrimEnd('%'))) lCustomFormulaDictionary.Add(lColumn.FieldName, lFormula);
                            }
                            else lCustomFormulaDictionary.Add(lColumnNames[i].Trim(), lFormula);
                        }
                    }

                // Must run before any Worksheet access, since Worksheet refers to the sheet this
                // call activates.
                SetActiveWorksheetFromBookMark(pBookmark);
                // Both lookups are rebuilt from scratch so they describe only the rows written by
                // this call.
                gGridRowIndexLookup.Clear();
                gGridColumnLookup.Clear();
                // Unprotects only when a password was supplied; it is reapplied with the same
                // password at the end.
                if (Worksheet.IsProtected && !string.IsNullOrEmpty(lProtectPassword)) Worksheet.Unprotect(lProtectPassword);
                // The first cell of the bookmark range anchors the whole export: its row is the
                // first data row and its column the first grid column.
                DevExpress.Spreadsheet.Cell lSheetBookmarCell = Worksheet.Range[pBookmark][0, 0];
                lExcelRow = lSheetBookmarCell.RowIndex;
                int lCol = lSheetBookmarCell.ColumnIndex;
                // Used only for the new-item row mapping near the end.
                int lHeaderIndentCorrectionRows = lShowHeader ? 1 : 0;
                if (lClearBookMarkCurrentRange)
                {
                    lSheetBookmarCell.CurrentRegion.Clear();
                }

                List<GridColumn> lGroupedColumns = new List<GridColumn>();
                foreach (GridColumn lColumn in pGridView.GroupedColumns) lGroupedColumns.Add(lColumn);
                int lColOffset = 0;

                // The column offset advances even with headers off, keeping sheet columns aligned
                // with VisibleColumns positions.
                foreach (GridColumn lColumn in pGridView.VisibleColumns)
                {
                    if (lShowHeader)
                    {
                        lCol = lSheetBookmarCell.ColumnIndex + lColOffset;
                        Cell lExcelHeaderCell = Worksheet.Cells[lSheetBookmarCell.RowIndex, lCol];
                        // Captions occupy the row directly above the bookmark cell, so the
                        // bookmark row itself receives the first data row.
                        SetCellAppearance(lHeaderAppearanceString, lExcelHeaderCell.Offset(-1, 0));
                        if (lColumn.AppearanceHeader.ForeColor != Color.Empty)
                            lExcelHeaderCell.Offset(-1, 0).Font.Color = lColumn.AppearanceHeader.ForeColor;
                        if (lColumn.AppearanceHeader.BackColor != Color.Empty)
                            lExcelHeaderCell.Offset(-1, 0).FillColor = lColumn.AppearanceHeader.BackColor;
                        // The grid's header font size is used only when it exceeds the size in the
                        // configured header appearance.
                        if (lColumn.AppearanceHeader.Font.Size > GeneralUtil.GetAppearanceFromSerializedString(lHeaderAppearanceString, lColumn.AppearanceHeader.Font).Font.Size)
                            lExcelHeaderCell.Offset(-1, 0).Font.Size = lColumn.AppearanceHeader.Font.Size;
                        lExcelHeaderCell.Offset(-1, 0).Value = lColumn.GetCaption();
                        lExcelHeaderCell.Offset(-1, 0).Protection.Locked = true;
                        // Sets the sheet column width to four times the grid column width, capped
                        // at 5000, e.g. 100 gives 400 and 1500 gives 5000; the columnwidths
                        // setting can override this later.
                        lExcelHeaderCell.ColumnWidth = lColumn.Width * 4 > 5000 ? 5000 : lColumn.Width * 4;
                        if (lColumn.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Center) lExcelHeaderCell.Offset(-1, 0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                        if (lColumn.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Far) lExcelHeaderCell.Offset(-1, 0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Right;
                        if (lColumn.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Near) lExcelHeaderCell.Offset(-1, 0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
                        // A column tooltip becomes a note on its caption cell.
                        if (lColumn.ToolTip.Length > 0) SetCellNote(lExcelHeaderCell.Offset(-1, 0)[0], lColumn.ToolTip, true);
                    }
                    lColOffset++;
                }

                bool lHasGrouping = pGridView.GroupedColumns.Count > 0;
                // Group rows have negative handles, so with grouping the walk starts at -1 and
                // counts down; without grouping it starts at data handle 0 and stops at -1, so the
                // body runs once when there are data rows.
                int lStartGroupRow = lHasGrouping ? -1 : 0;
                int lChildRowHandle = 0;

                for (int lGroupRow = lStartGroupRow; pGridView.IsValidRowHandle(lGroupRow); lGroupRow--)
                {
                    // For a group this is its direct child count; without grouping it is every
                    // data row.
                    int lChildRows = lHasGrouping ? pGridView.GetChildRowCount(lGroupRow) : pGridView.DataRowCount;
                    if (lHasGrouping)
                    {
                        string lGroupText = pGridView.GetGroupRowDisplayText(lGroupRow);
                        // With groupatbottom the label cell sits lChildRows rows below the current
                        // row, after the group's data; otherwise it takes the current row and
                        // pushes the data one row down.
                        Cell lExcelGroupCell = Worksheet.Cells[lExcelRow + (lGroupAtBottom ? lChildRows : 0), lSheetBookmarCell.ColumnIndex];
                        lExcelGroupCell.SetValue(lGroupText);
                        SetCellAppearance(lGroupAppearanceString, lExcelGroupCell);
                        // The label is merged across as many columns as the grid shows.
                        Worksheet.Range.FromLTRB(lExcelGroupCell.ColumnIndex, lExcelGroupCell.RowIndex, lExcelGroupCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lExcelGroupCell.RowIndex).Merge();
                        if (!lGroupAtBottom) lExcelRow++;
                    }
                    // Data rows are written only when the group's first child is a data row
                    // (non-negative handle); a group holding subgroups writes just its label, and
                    // the subgroups are reached by the decrementing loop.
                    if (pGridView.GetChildRowHandle(lGroupRow, 0) > -1 || !lHasGrouping)
                    {
                        for (int lChildRow = 0; lChildRow < lChildRows; lChildRow++)
                        {
                            lChildRowHandle = lChildRow;
                            if (lHasGrouping) lChildRowHandle = pGridView.GetChildRowHandle(lGroupRow, lChildRow);
                            // Records the grid row handle behind each sheet row, keyed by sheet
                            // row index.
                            gGridRowIndexLookup.Add(lExcelRow, lChildRowHandle);
                            bool lForceExcelInsert = true;
                            lColOffset = 0;
                            foreach (GridColumn lColumn in pGridView.VisibleColumns)
                            {
                                lCol = lSheetBookmarCell.ColumnIndex + lColOffset;
                                // Columns are the same for every row, so the sheet column to grid
                                // column map is filled on the first data row only.
                                if (lGridRowIndex == 0) gGridColumnLookup.Add(lCol, lColumn);
                                object lValue = pGridView.GetRowCellValue(lChildRowHandle, lColumn);
                                Cell lExcelCell = Worksheet.Cells[lExcelRow, lCol];
                                string lValueAsString = "";
                                if (lValue != null) lValueAsString = lValue.ToString();

                                GridCellToSpreadSheetCell(pGridView, lChildRowHandle, lColumn, lExcelCell, lUseCellFormatting);
                                if (lUseCellTooltips)
                                {
                                    // A per-cell tooltip comes from a companion column named
                                    // "_ToolTip_" plus the field name, when the grid has one.
                                    GridColumn lToolTipColumn = pGridView.Columns.ColumnByFieldName("_ToolTip_" + lColumn.FieldName);
                                    if (lToolTipColumn != null)
                                    {
                                        string lToolTip = pGridView.GetRowCellValue(lChildRowHandle, lToolTipColumn) as string;
                                        if (lToolTip != null) SetCellNote(lExcelCell, lToolTip, false);
                                    }
                                }
                                lColOffset++;
                            }
                            // Each non-empty value in the bookmark column becomes a workbook
                            // defined name pointing at that row's first exported cell; a name that
                            // already exists is left pointing where it did.
                            if (lBookmarkColumn.Length > 0 && pGridView.IsValidRowHandle(lChildRowHandle))
                            {
                                string lBookmarkName = pGridView.GetRowCellValue(lChildRowHandle, lBookmarkColumn).ToString();
                                if (!string.IsNullOrEmpty(lBookmarkName))
                                {
                                    if (!Workbook.DefinedNames.Contains(lBookmarkName))
                                    {
                                        // Absolute and sheet-qualified, so the name keeps pointing
                                        // at this cell wherever it is used.
                                        string lReference = "=" + Worksheet.Cells[lExcelRow, lSheetBookmarCell.ColumnIndex].GetReferenceA1(ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute | ReferenceElement.IncludeSheetName);
                                        Workbook.DefinedNames.Add(lBookmarkName, lReference);
                                    }
                                }
                            }
                            // Banding follows the sheet row index, not the grid row: with the
                            // bookmark at row index 5 the first data row is odd and gets the odd
                            // appearance.
                            if (lExcelRow % 2 == 0 && !string.IsNullOrEmpty(lEvenRowAppearanceString))
                                SetCellAppearance(lEvenRowAppearanceString,
                                    Worksheet.Range.FromLTRB(lSheetBookmarCell.ColumnIndex, lExcelRow, lSheetBookmarCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lExcelRow));
                            if (lExcelRow % 2 == 1 && !string.IsNullOrEmpty(lOddRowAppearanceString))
                                SetCellAppearance(lOddRowAppearanceString,
                                    Worksheet.Range.FromLTRB(lSheetBookmarCell.ColumnIndex, lExcelRow, lSheetBookmarCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lExcelRow));
                            if (!string.IsNullOrEmpty(lRowTypeColumn))
                            {
                                // The row type is compared as written, while rowstyle_ and
                                // rowheight_ keys were upper-cased, so "rowstyle_s" matches only a
                                // row type of "S".
                                string lRowType = pGridView.GetRowCellValue(lChildRowHandle, lRowTypeColumn).ToString();
                                if (lRowStyleLookup.Keys.Contains(lRowType))
                                    SetCellAppearance(lRowStyleLookup[lRowType],
                                        Worksheet.Range.FromLTRB(lSheetBookmarCell.ColumnIndex, lExcelRow, lSheetBookmarCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lExcelRow));
                                if (lRowHeightLookup.Keys.Contains(lRowType) && lRowHeightLookup[lRowType] > 0)
                                    Worksheet.Rows[lExcelRow].RowHeight = lRowHeightLookup[lRowType];
                                // A "G" row marks where a block starts; the next "S" row sums
                                // everything between them.
                                if (lRowType == "G")
                                {
                                    lGroupRowIndex = lExcelRow;
                                }
                                // "S" rows get per-block formulas, "T" rows combine the preceding
                                // "S" rows, and "R" rows take a formula from the row formula
                                // column.
                                if (lRowType == "S" || lRowType == "T" || lRowType == "R")
                                {
                                    if (lRowType == "S") lGroupRowIndexes.Add(lExcelRow);
                                    lColOffset = 0;
                                    for (int i = 0; i < pGridView.VisibleColumns.Count; i++)
                                    {
                                        GridColumn lColumn = pGridView.VisibleColumns[i];
                                        lCol = lSheetBookmarCell.ColumnIndex + lColOffset;
                                        Cell lExcelCell = Worksheet.Cells[lExcelRow, lCol];
                                        if (lRowType == "R")
                                        {
                                            // Only non-text columns receive a row formula; string
                                            // and object columns keep the value copied from the
                                            // grid.
                                            if (!string.IsNullOrEmpty(lRowFormulaColumn) && (lColumn.ColumnType != typeof (string) && lColumn.ColumnType != typeof (object)))
                                            {
                                                string lFormula = pGridView.GetRowCellValue(lChildRowHandle, lRowFormulaColumn)?.ToString();
                                                if (!string.IsNullOrEmpty(lFormula))
                                                {
                                                    // Formulas here are written in R1C1 notation, so the
                                                    // workbook must parse them in that style while they
                                                    // are assigned.
                                                    Workbook.DocumentSettings.R1C1ReferenceStyle = true;
                                                    // The cell reads "formula|numberformat"; appending
                                                    // "|" lets a value without a format still yield an
                                                    // empty second part.
                                                    string lF1C1 = lFormula.Split('|')[0];
                                                    string lFormat = (lFormula + "|").Split('|')[1];
                                                    int lPosStart = 0;
                                                    int lPosEnd = 0;
                                                    string lCellId = "";
                                                    if (!lF1C1.StartsWith("=")) lF1C1 = "=" + lF1C1;
                                                    // Each "<<name>>" is replaced by "-" plus the
                                                    // distance up to that range's top row, e.g.
                                                    // "=SUM(R[<<Start>>]C:R[-1]C)" with Start at row 10
                                                    // and this row at 20 becomes "=SUM(R[-10]C:R[-1]C)".
                                                    lPosStart = lF1C1.IndexOf("<<");
                                                    while (lPosStart >= 0)
                                                    {
                                                        lPosEnd = lF1C1.IndexOf(">>");
                                                        if (lPosEnd >= 0)
                                                        {
                                                            lCellId = lF1C1.Substring(lPosStart + 2, lPosEnd - lPosStart - 2);
                                                            int lRow = Worksheet.Range[lCellId].TopRowIndex;
                                                            if (lRow >= 0)
                                                                lF1C1 = lF1C1.Substring(0, lPosStart) + "-" + (lExcelRow - lRow).ToString() + lF1C1.Substring(lPosEnd + 2);
                                                        }
                                                        // Scanning resumes one character past the last
                                                        // match, so an unresolved placeholder is stepped
                                                        // over instead of looping forever.
                                                        lPosStart = lF1C1.IndexOf("<<", lPosStart+1);
                                                    }
                                                    // A formula the sheet rejects is logged as a warning
                                                    // and the export carries on with the next cell.
                                                    try
                                                    {
                                                        lExcelCell.Formula = lF1C1;
                                                        if (!string.IsNullOrEmpty(lFormat)) lExcelCell.NumberFormat = lFormat;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Log.AddLogMessage(LogInfoType.Warning, "Error in formula: " + lF1C1, ex);
                                                    }
                                                    Workbook.DocumentSettings.R1C1ReferenceStyle = false;
                                                }
                                            }
                                        }
                                        else if (lColumn.SummaryItem.SummaryType != SummaryItemType.None || lCustomFormulaDictionary.Keys.Contains(lColumn.FieldName))
                                        {
                                            Workbook.DocumentSettings.R1C1ReferenceStyle = true;
                                            // The function name is the summary type upper-cased;
                                            // with "G" at row 10 and "S" at row 15 the offset is
                                            // 10-15+1 = -4, giving "=SUM(R[-1]C:R[-4]C)" over rows
                                            // 11 to 14.
                                            string lFormula = "=" + lColumn.SummaryItem.SummaryType.ToString().ToUpper() +
                                                "(R[-1]C:R[" + (lGroupRowIndex - lExcelRow + 1).ToString() + "]C)";
                                            if (lRowType == "S")
                                            {
                                                if (lCustomFormulaDictionary.Keys.Contains(lColumn.FieldName))
                                                {
                                                    // A custom formula replaces the default on "S" rows,
                                                    // with "[ROWS]" set to the same offset, -4 in the
                                                    // example above.
                                                    lFormula = lCustomFormulaDictionary[lColumn.FieldName].Replace("[ROWS]", (lGroupRowIndex - lExcelRow + 1).ToString());
                                                    if (!lFormula.StartsWith("=")) lFormula = "=" + lFormula;
                                                }
                                                lExcelCell.Formula = lFormula;
                                            }
                                            else if (lRowType == "T" && lColumn.SummaryItem.SummaryType != SummaryItemType.None)
                                            {
                                                string lFormulaItem = "";
                                                // Lists every collected "S" row as a relative
                                                // reference, newest first: "S" rows 15 and 25 with
                                                // "T" at 30 give "=SUM(R[-5]C;R[-15]C;)".
                                                for (int i2 = lGroupRowIndexes.Count - 1; i2 >= 0; i2--)
                                                    lFormulaItem += String.Format("R[{0}]C;", lGroupRowIndexes[i2] - lExcelRow);
                                                lFormula = "=" + lColumn.SummaryItem.SummaryType.ToString().ToUpper() + "(" + lFormulaItem + ")";
                                                lExcelCell.Formula = lFormula;
                                            }
                                            Workbook.DocumentSettings.R1C1ReferenceStyle = false;
                                        }
                                        lColOffset++;
                                    }
                                    // Clearing after a total lets the next block of subtotals
                                    // start a fresh total.
                                    if (lRowType == "T") lGroupRowIndexes.Clear();
                                    else if (lRowType == "S")
                                    {
                                        if (!string.IsNullOrEmpty(lRowGrouping))
                                        {
                                            // Outlines the rows strictly between the "G" and "S"
                                            // rows; only the value "collapsed", in any case, folds
                                            // them, and any other non-empty value leaves them
                                            // expanded.
                                            Worksheet.Rows.Group(lGroupRowIndex + 1, lExcelRow - 1, lRowGrouping.ToLower() == "collapsed");
                                        }
                                    }
                                }
                            }
                            // The sheet row advances once per data row; lGridRowIndex also counts
                            // the rows written and becomes the return value.
                            lExcelRow++;
                            lGridRowIndex++;
                        }
                    }
                }
                // When the grid places its new-item row at the bottom, a sheet row is mapped to
                // handle -1, and the rows from there down to 100 past the grid's row count are
                // unlocked so they stay editable after protection.
                if (gGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom)
                {
                    gGridRowIndexLookup.Add(lSheetBookmarCell.RowIndex + gGridView.RowCount-1 + lHeaderIndentCorrectionRows, -1);
                    Worksheet.Range.FromLTRB(lSheetBookmarCell.ColumnIndex, lSheetBookmarCell.RowIndex + gGridView.RowCount - 1, lSheetBookmarCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lSheetBookmarCell.RowIndex + gGridView.RowCount + 100).Protection.Locked = false;
                }
                if (!string.IsNullOrEmpty(lColumnWidths))
                {
                    // Widths are '§'-separated in visible-column order; later columns reuse the
                    // last entry, "AUTO" fits content and an unreadable number falls back to 150.
                    string[] lColumnWidthList = lColumnWidths.Split(new char[] { '§' });
                    for (int i = 0; i < pGridView.VisibleColumns.Count; i++)
                    {
                        string lColumnWidth = "";
                        if (i < lColumnWidthList.Length) lColumnWidth = lColumnWidthList[i];
                        else lColumnWidth = lColumnWidthList[lColumnWidthList.Length - 1];
                        if (lColumnWidth.ToUpper() == "AUTO") Worksheet.Columns[lSheetBookmarCell.ColumnIndex + i].AutoFitColumns();
                        else Worksheet.Columns[lSheetBookmarCell.ColumnIndex + i].ColumnWidth = GeneralUtil.SafeConvertToDouble(lColumnWidth, 150d);
                    }
                }
                if (!string.IsNullOrEmpty(lCollapseColumns))
                {
                    // Entries are matched exactly against field names without trimming, so "A, B"
                    // collapses A but not B; a matched column is set to width 0.
                    string[] lColumnsToCollapse = lCollapseColumns.Split(new char[] { ',' });
                    for (int i = 0; i < pGridView.VisibleColumns.Count; i++)
                    {
                        int j = Array.IndexOf(lColumnsToCollapse, pGridView.VisibleColumns[i].FieldName);
                        if (j > -1) Worksheet.Columns[lSheetBookmarCell.ColumnIndex + i].Width = 0;
                    }
                }
                if (!string.IsNullOrEmpty(lBorderColorString))
                {
                    // Borders span from the caption row, extended upward by bordertoprows, down to
                    // the last written row and across all visible columns.
                    Range lRange = Worksheet.Range.FromLTRB(lSheetBookmarCell.ColumnIndex, lSheetBookmarCell.RowIndex - 1 - lBorderTopRows, lSheetBookmarCell.ColumnIndex + pGridView.VisibleColumns.Count - 1, lExcelRow - 1);
                    string[] lBorderTypeList = lBorderTypeString.Split(new char[] { '§' });
                    // One pass is drawn per border type; the outline list gains a trailing empty
                    // entry, and the colour list is doubled, so a single colour serves both
                    // default passes.
                    string[] lBorderOutlineList = (lBorderOutlineString + '§').Split(new char[] { '§' });
                    string[] lBorderColorList = (lBorderColorString + '§' + lBorderColorString).Split(new char[] { '§' });
                    for (int i = 0; i < lBorderTypeList.Length; i++)
                        SetBorders(lRange, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(lBorderColorList[i]), lBorderTypeList[i], lBorderOutlineList[i]);
                }

                // Reprotects with default permissions only when a password was given.
                if (!string.IsNullOrEmpty(lProtectPassword)) Worksheet.Protect(lProtectPassword, WorksheetProtectionPermissions.Default);
                gGridHasBeenInitialized = true;
                // Counts data rows only; captions, group labels and the new-item mapping are not
                // included.
                return lGridRowIndex;
            }
            catch (Exception ex)
            {
                // The logged row is the number of data rows written before the failure.
                Log.AddLogMessage(LogInfoType.Warning, string.Format("Error in ShowGridData (Bookmark: {0}, Row: {1}). Message: ", pBookmark, lGridRowIndex) + GeneralUtil.GetCustomExceptionMessage(ex));
                return -1;
            }
            finally
            {
                // Every listed column is made visible again, on success and after failure alike.
                if (!string.IsNullOrEmpty(lHideColumns))
                {
                    foreach (string lColumnName in lHideColumns.Split(new char[] { ',' }))
                    {
                        try
                        {
                            pGridView.Columns[lColumnName.Trim()].Visible = true;
                        }
                        catch { }
                    }
                }
                // Also resets R1C1 style in case an exception left it on in the middle of a
                // formula step.
                Workbook.DocumentSettings.R1C1ReferenceStyle = false;
                SpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Returns number of inserted rows
        /// in Bookmark. Clears range in Bookmark first. Bookmark is excel range name.
        /// pShowheader: true=grid column captions will be shown on top of spreadsheet
        /// </summary>
        /// <param name="pGridView"></param>
        /// <param name="pBookmark"></param>
        /// <param name="pShowHeader"></param>
        /// <param name="pHeaderAppearanceString"></param>
        /// <param name="pEvenRowAppearanceString"></param>
        /// <param name="pOddRowAppearanceString"></param>
        /// <param name="pClearBookMarkCurrentRange"></param>
        /// <param name="pProtectPassword"></param>
        /// <returns></returns>
        public int ShowGridData(GridView pGridView, string pBookmark, bool pShowHeader, string pHeaderAppearanceString, string pEvenRowAppearanceString,
            string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, string pProtectPassword)
        {
            // Passes every argument through unchanged, adds an empty string as the final argument
            // and returns whatever that nine-argument overload returns.
            return ShowGridData(pGridView, pBookmark, pShowHeader, pHeaderAppearanceString, pEvenRowAppearanceString, pOddRowAppearanceString,
                pClearBookMarkCurrentRange, pProtectPassword, "");
        }
    }
}
