/*
 * Wraps a DevExpress grid control and its main view for PDS table data. Callers get helpers to
 * bind data, read column values, add, move, clone and paste rows, and save or restore layouts,
 * including the child views built for related tables. The view's events drive cell, row and group
 * styling from companion columns and style strings, as well as tooltips, editor locking, and the
 * context menus whose items open editors and exports. The selected-only filter is shared state:
 * selection changes store data source row indexes, a flag turns the filter on, and each flag
 * change is followed by RefreshData so CGridView_CustomRowFilter reruns. InitChildren and
 * RestoreGridViewLayout rely on views tagged with PDSGridInfo.
 */
using BRAVEBEX.QA;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Proteus.Util;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data.Data;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;


namespace Proteus
{
    public partial class QSGridUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Inside this class, GridView used as a value, as in GridView.RowCount or
        /// GridView.AddNewRow(), names the property below and not the DevExpress type, so both
        /// refer to cGridView.
        /// </summary>
        public QSGridControlData GridControl { get { return cGridControl; } }
        public QSGridViewData GridView { get { return cGridView; } }

        /// <summary>
        /// One serialized appearance per group level, with index 0 for the outermost level. It is
        /// null when the constructor received "&lt;NONE&gt;", which turns the GroupLevelStyle
        /// handler off.
        /// </summary>
        private string[] gGroupLevelStyles;
        /// <summary>
        /// Table description from the constructor. SetGridRowValues reads its Column_UniqueID to
        /// find a row again after committing it, so it must be set before that method is called
        /// with pUpdateRow true.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTable gPDSTable = null;
        /// <summary>
        /// Cursor in effect before SetProgressCursor ran; null whenever no progress cursor is
        /// active.
        /// </summary>
        private Cursor gDefaultCursor;
        /// <summary>
        /// Data source row indexes, not row handles, of the last selection. They still match after
        /// the view is sorted, grouped or refiltered, and CGridView_CustomRowFilter compares them
        /// with ListSourceRow.
        /// </summary>
        private int[] gSelectedRows = null;
        /// <summary>
        /// When true and gSelectedRows is set, CGridView_CustomRowFilter shows only the stored
        /// rows. Each change of this flag goes with a RefreshData call so that the filter is rerun.
        /// </summary>
        private bool gFilterSelectedOnly = false;
        private System.Windows.Forms.ImageList gImageList = null;
        private List<BRAVEBEX.Proteus.Configuration.Data.GroupSummaryItem> gGroupSummaryItems = null;

        /// <summary>
        /// Stores the image list, summary definitions and table before InitializeComponent builds
        /// the grid, then turns on column adding and removing for later layout restores. The group
        /// style definition chooses the level styles. Null counts as "&lt;GRIDGANTT&gt;", which
        /// splits pGridGanttGroupStyleDefinitionString on '|', so that string must not be null in
        /// that case. "&lt;NONE&gt;" leaves no styles. Any other text is split itself, so "A|B"
        /// styles level 0 with A and level 1 with B.
        /// </summary>
        public QSGridUserControl(System.Windows.Forms.ImageList pImageList,
                                  List<BRAVEBEX.Proteus.Configuration.Data.GroupSummaryItem> pGroupSummaryItems,
                                  string pGroupLevelStyleDef, string pGridGanttGroupStyleDefinitionString, BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable)
        {
            gPDSTable = pPDSTable;
            gImageList = pImageList;
            gGroupSummaryItems = pGroupSummaryItems;
            InitializeComponent();
            cGridView.OptionsLayout.Columns.AddNewColumns = true;
            cGridView.OptionsLayout.Columns.RemoveOldColumns = true;

            string leStyleDef = pGroupLevelStyleDef;
            if (leStyleDef == null) leStyleDef = "<GRIDGANTT>";
            if (leStyleDef != "<NONE>")
                if (leStyleDef == "<GRIDGANTT>")
                    gGroupLevelStyles = pGridGanttGroupStyleDefinitionString.Split('|');
                else
                    gGroupLevelStyles = leStyleDef.Split('|');

            // These handlers are attached here and not with the designer-wired ones, and they must
            // come after InitializeComponent because cGridView only exists from then on.
            cGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(CGridView_CustomRowFilter);
            cGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(CGridView_SelectionChanged);
            cGridView.KeyDown += new KeyEventHandler(CGridView_KeyDown);
        }

        /// <summary>
        /// Control.ModifierKeys reads the live keyboard state. The Ctrl+Shift+E test must come
        /// before plain Ctrl+E because e.Control is also true while Shift is held. Ctrl+Shift+E
        /// shrinks the font by 1, Ctrl+E grows it by 1, Ctrl+Period resets it to size 10, and
        /// Ctrl+Comma clears the selection. Any other Ctrl combination sets Handled back to false
        /// so the grid still processes it.
        /// </summary>
        private void CGridView_KeyDown(object sender, KeyEventArgs e)
        {     
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                e.Handled = true;
                if (e.KeyCode == Keys.E && e.Control && e.Shift) SetFontSize(-1f, true, false);
                else if (e.KeyCode == Keys.E && e.Control) SetFontSize(1F, true, false);
                else if (e.KeyCode == Keys.OemPeriod) SetFontSize(10f, false, true);
                else if (e.KeyCode == Keys.Oemcomma) cGridView.ClearSelection();
                else e.Handled = false;
            }
        }

        /// <summary>
        /// A Refresh notification leaves the stored selection and the selected-only flag alone. Any
        /// other selection change stores the data source rows of the selection and turns the
        /// selected-only filter off again.
        /// </summary>
        private void CGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (e.Action != System.ComponentModel.CollectionChangeAction.Refresh)
            {
                gSelectedRows = cGridView.GetSelectedRows().Select(cGridView.GetDataSourceRowIndex).ToArray();
                gFilterSelectedOnly = false;
            }
        }

        /// <summary>
        /// Acts only while the selected-only flag is on and rows have been stored; otherwise
        /// Handled stays false and the grid applies its normal filter. With the flag on, rows are
        /// kept by data source index, so a row stored as index 7 stays visible whatever its current
        /// handle is. Contains scans the whole array once for each row.
        /// </summary>
        private void CGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            if (gFilterSelectedOnly && gSelectedRows != null)
            {
                e.Visible = gSelectedRows.Contains(e.ListSourceRow);
                e.Handled = true;
            }
        }

        #region Public Methods

        /// <summary>
        /// Turns the selected-only filter on and reruns the filter so the grid holds just the
        /// stored rows. It then exports through the same handler as the context menu and turns the
        /// filter off again. Export errors are shown by the handler's own message box and never
        /// reach this catch. An exception before the reset leaves gFilterSelectedOnly true.
        /// </summary>
        public bool ExportSelectedRowsToExcel()
        {
            try
            {
                gFilterSelectedOnly = true;
                cGridView.RefreshData();
                vExportToXLSMenuItem_Click(null, EventArgs.Empty);
                gFilterSelectedOnly = false;
                cGridView.RefreshData();
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Swaps the sort order values of the focused row and the row above it, then moves focus
        /// up; the DataRows themselves stay where they are in the table. Returns the original
        /// handle, or -1 when focus is on the first row (0), on a group row or on no row
        /// (negative). Example: with focus on 3 and order values 30 in row 3 and 20 in row 2, row 3
        /// gets 20, row 2 gets 30, focus moves to 2 and the result is 3.
        /// </summary>
        public int MoveRowUp(string pSortOrderFieldName)
        {
            int vIndex = cGridView.FocusedRowHandle;
            if (vIndex <= 0) return -1;

            DataRow thisRow = cGridView.GetDataRow(vIndex);
            DataRow prevRow = cGridView.GetDataRow(vIndex - 1);
            object thisSortOrderValue = thisRow[pSortOrderFieldName];
            object prevSortOrderValue = prevRow[pSortOrderFieldName];

            thisRow[pSortOrderFieldName] = prevSortOrderValue;
            prevRow[pSortOrderFieldName] = thisSortOrderValue;

            cGridView.FocusedRowHandle = vIndex - 1;
            return vIndex;
        }

        /// <summary>
        /// Mirror of MoveRowUp: swaps the field values with the next data row, moves focus down and
        /// returns the original handle or -1. DataRowCount - 1 is the handle of the last data row,
        /// so with 5 rows, focus 4 returns -1 while focus 3 swaps with row 4.
        /// </summary>
        public int MoveRowDown(string pSortOrderFieldName)
        {
            int vIndex = cGridView.FocusedRowHandle;
            // -1 when focus is already on the last data row, on a group row or on no row.
            if (vIndex < 0 || vIndex >= cGridView.DataRowCount - 1) return -1;

            DataRow thisRow = cGridView.GetDataRow(vIndex);
            DataRow nextRow = cGridView.GetDataRow(vIndex + 1);
            object thisSortOrderValue = thisRow[pSortOrderFieldName];
            object nextSortOrderValue = nextRow[pSortOrderFieldName];

            thisRow[pSortOrderFieldName] = nextSortOrderValue;
            nextRow[pSortOrderFieldName] = thisSortOrderValue;

            cGridView.FocusedRowHandle = vIndex + 1;
            return vIndex;
        }

        /// <summary>
        /// Finds the first row whose pLookInColumn equals pLookForValue and returns its
        /// pReturnValueFromColumn value. A miss returns the text "#Invalid Row#" and an exception
        /// returns its message. Both are plain strings, so callers cannot tell them from a real
        /// string cell value by type alone.
        /// </summary>
        public object LookupCellValue(string pLookInColumn, object pLookForValue, string pReturnValueFromColumn)
        {
            try
            {
                int vIndex = cGridView.LocateByValue(pLookInColumn, pLookForValue);
                if (cGridView.IsValidRowHandle(vIndex)) return cGridView.GetRowCellValue(vIndex, pReturnValueFromColumn);
                return "#Invalid Row#";
            }
            catch (Exception vException)
            {
                return vException.Message;
            }
        }

        /// <summary>
        /// Reduces the data source shapes the grid may hold to one DataView. A DataTable gives its
        /// DefaultView, a DataView is returned as it is, and a BindingSource counts only when its
        /// SyncRoot is a DataView. Anything else, including null or a BindingSource over some other
        /// list, yields null, which callers treat as no data.
        /// </summary>
        public DataView GetGridViewDataSource(object pDataSource)
        {
            if (pDataSource is BindingSource)
            {
                if (((BindingSource)pDataSource).SyncRoot is DataView) return (DataView)((BindingSource)pDataSource).SyncRoot;
                else return null;
            }
            else if (pDataSource is DataTable)
                return ((DataTable)pDataSource).DefaultView;
            else if (pDataSource is DataView)
                return (DataView)pDataSource;
            else return null;
        }

        /// <summary>
        /// Reads the view's DataSource, whereas PasteValue and ExportToXml pass the control's
        /// DataSource instead.
        /// </summary>
        public DataView GetGridViewDataSource()
        {
            return GetGridViewDataSource(GridView.DataSource);
        }

        public object[] GetColumnValuesForSelectedRows(string pColumnNameOrFormatString)
        {
            return GetColumnValuesForSelectedRows(pColumnNameOrFormatString, false);
        }

        /// <summary>
        /// Shorthand for GetColumnValues in "SELECTED" mode.
        /// </summary>
        public object[] GetColumnValuesForSelectedRows(string pColumnNameOrFormatString, bool pAllowNullValues)
        {
            return GetColumnValues(pColumnNameOrFormatString, pAllowNullValues, "SELECTED");
        }

        /// <summary>
        /// Walks row handles 0 to RowCount - 1 and collects one value for each row that pMode
        /// chooses. The modes are "ALL", "VISIBLE", "SELECTED", or "FILTER|field|a|b|c", where the
        /// field's cell value and the three other parts go to Return_Boolean_From_Operator_Action.
        /// A null value is dropped unless pAllowNullValues is true; DBNull.Value is not null and is
        /// always kept. Any exception returns null rather than a partial array.
        /// </summary>
        public object[] GetColumnValues(string pColumnNameOrFormatString, bool pAllowNullValues, string pMode)
        {
            try
            {
                List<object> vList = new List<object>();

                string vFormatStr = pColumnNameOrFormatString;
                bool vColumnNameUsedAsExpr = false;
                // Without a '[' the argument is a plain column name and the raw cell value is
                // returned. With one it is a template: "[First] [Last]" becomes "{First} {Last}"
                // for GridUtil.GetFormattedString, and the formatted string is returned.
                if (!vFormatStr.Contains("["))
                {
                    vColumnNameUsedAsExpr = true;
                    vFormatStr = "[" + pColumnNameOrFormatString + "]";
                }
                vFormatStr = vFormatStr.Replace("[", "{").Replace("]", "}");

                // The padding guarantees at least six parts, so indexes 1 to 4 exist for every
                // mode. For example, "ALL" splits into "ALL" and five empty strings.
                string[] vModeParts = (pMode + "|||||").Split("|".ToCharArray());

                object vValue = null;
                object vFilterFieldValue = null;
                bool vRowSelected = false;

                for (int vRow = 0; vRow < cGridView.RowCount; vRow++)
                {
                    vRowSelected = false;
                    // These three branches compare the whole mode text, ignoring case, so a FILTER
                    // mode with its extra parts never matches them and falls through to the last
                    // branch.
                    if (pMode.ToUpper() == "ALL") vRowSelected = true;
                    else if (pMode.ToUpper() == "VISIBLE" && cGridView.IsRowVisible(vRow) == RowVisibleState.Visible) vRowSelected = true;
                    else if (pMode.ToUpper() == "SELECTED" && cGridView.IsRowSelected(vRow)) vRowSelected = true;
                    else if (vModeParts[0].ToUpper() == "FILTER")
                    {
                        vFilterFieldValue = cGridView.GetRowCellValue(vRow, vModeParts[1]);
                        vRowSelected = BRAVEBEX.Proteus.Util.GeneralUtil.Return_Boolean_From_Operator_Action(vFilterFieldValue, vModeParts[3], vModeParts[4], vModeParts[2]);
                    }

                    // The value is read for every row, chosen or not, and only afterwards does
                    // vRowSelected decide whether it is kept.
                    if (vColumnNameUsedAsExpr) vValue = cGridView.GetRowCellValue(vRow, pColumnNameOrFormatString);
                    else vValue = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(cGridView, vRow, vFormatStr, false, false);

                    if (vRowSelected && (vValue != null || pAllowNullValues))
                        vList.Add(vValue);
                }
                return vList.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the column straight from the DataView in the DataView's own sort and row filter
        /// order, ignoring grid filtering and sorting. Having no DataView gives an empty array; a
        /// missing column throws inside the loop and gives null.
        /// </summary>
        public object[] GetDataSourceColumnValues(string pColumnName)
        {
            try
            {
                List<object> vList = new List<object>();
                DataView vDataView = GetGridViewDataSource();
                if (vDataView != null)
                {
                    foreach (DataRowView vDataRowView in vDataView)
                        vList.Add(vDataRowView[pColumnName]);
                }
                return vList.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SetDataSource(object pDataSource)
        {
            SetDataSource(pDataSource, false);
        }

        /// <summary>
        /// A string is treated as a source definition and turned into a data source by
        /// GeneralUtil.GetMultiColumnControlSource; any other object is bound directly.
        /// PopulateColumns rebuilds the view's columns from the new source only when
        /// pPopulateColumns is true.
        /// </summary>
        public void SetDataSource(object pDataSource, bool pPopulateColumns)
        {
            if (pDataSource is string) GridControl.DataSource = BRAVEBEX.Proteus.Util.GeneralUtil.GetMultiColumnControlSource(pDataSource.ToString());
            else GridControl.DataSource = pDataSource;
            if (pPopulateColumns) cGridView.PopulateColumns();
        }

        /// <summary>
        /// Returns the control's current MainView cast to GridView; the cast throws if MainView is
        /// some other kind of view.
        /// </summary>
        public GridView GetGridView()
        {
            return (GridView)GridControl.MainView;
        }

        /// <summary>
        /// Creates or updates one unbound column for each comma-separated name, with the field name
        /// being pFieldNamePrefix plus the trimmed name. Expressions are separated by '|' and
        /// paired with names by position; when there are fewer expressions than names, the last
        /// expression is reused. On any failure it logs and returns false, and the columns already
        /// handled stay as they are.
        /// </summary>
        public bool AddUnboundColumns(string pColumnNameList, string pUnboundExpressions, string pFieldNamePrefix, string pUnboundType)
        {
            try
            {
                string[] vColArray = pColumnNameList.Split(",".ToCharArray());
                string[] vExpArray = pUnboundExpressions.Split("|".ToCharArray());
                int vIdx = 0;
                string vExpr = "";
                foreach (string vAtt in vColArray)
                {
                    if (vIdx < vExpArray.Length) vExpr = vExpArray[vIdx];
                    else vExpr = vExpArray[vExpArray.Length - 1];        // just use the same expression as the last one...
                    // [FIELD] is replaced first, then doubled brackets become braces. Example:
                    // name "Qty" with "[[[FIELD]]]*2" gives "[[Qty]]*2" and then "{Qty}*2".
                    vExpr = vExpr.Replace("[FIELD]", vAtt.Trim()).Replace("[[", "{").Replace("]]", "}");
                    string vFieldName = pFieldNamePrefix + vAtt.Trim();

                    // An existing column only gets its expression replaced and keeps its
                    // UnboundType. pUnboundType is parsed, case-sensitively, only when a new
                    // column is built, so an unknown type name fails only at that point.
                    if (cGridView.Columns.ColumnByFieldName(vFieldName) == null)
                    {
                        DevExpress.XtraGrid.Columns.GridColumn vColumn = new DevExpress.XtraGrid.Columns.GridColumn()
                        {
                            UnboundType = (DevExpress.Data.UnboundColumnType)Enum.Parse(typeof(DevExpress.Data.UnboundColumnType), pUnboundType),
                            Name = vFieldName,
                            Caption = vFieldName,
                            FieldName = vFieldName,
                            UnboundExpression = vExpr,
                        };
                        cGridView.Columns.Add(vColumn);
                    }
                    else
                        cGridView.Columns.ColumnByFieldName(vFieldName).UnboundExpression = vExpr;
                    vIdx++;
                }
                return true;
            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in AddUnboundColumns(\"" + pColumnNameList + "\", \"" + pUnboundExpressions + "\"", vException);
                return false;
            }
        }

        /// <summary>
        /// BeginUpdate inside the try is paired with EndUpdate in finally, so the view is unlocked
        /// even when GridUtil throws. Errors are logged and not rethrown.
        /// </summary>
        public void HideColumnsMatchingPattern(string pPattern)
        {
            try
            {
                cGridView.BeginUpdate();
                BRAVEBEX.Proteus.Util.GridUtil.HideColumnsMatchingPattern(cGridView, pPattern);
            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in HideColumnsMatchingPattern(). Pattern='" + pPattern + "'", vException);
            }
            finally
            {
                cGridView.EndUpdate();
            }
        }

        /// <summary>
        /// Calls GridUtil.HideColumnsMatchingPattern with an empty pattern, then gives each listed
        /// column that exists the next visible index and a caption, in list order. Names that are
        /// not found are logged and skipped. The index advances only for found columns, so the
        /// visible indexes run 0, 1, 2 without gaps. An exception is logged and returns false;
        /// EndUpdate always runs.
        /// </summary>
        public bool SetVisibleGridColumnsFromCSV(string pColumnNamesString, string pColumnCaptionsString, string pSepChar, bool pSetSummaryOnNumericColumns)
        {
            try
            {
                cGridView.BeginUpdate();

                BRAVEBEX.Proteus.Util.GridUtil.HideColumnsMatchingPattern(cGridView, "");

                // The caption list is padded with one separator plus 100 more, so indexing stays
                // in range when fewer captions than names are given. With names "A;B" and captions
                // "Alpha", A gets "Alpha" and B, whose caption entry is empty, gets its own name.
                // Only pSepChar[0] is used for the padding, although every character of pSepChar
                // splits.
                string[] vCaptArray = (pColumnCaptionsString + pSepChar + "".PadRight(100, pSepChar[0])).Split(pSepChar.ToCharArray());
                int vIdx = 0;
                foreach (string vColName in pColumnNamesString.Split(pSepChar.ToCharArray()))
                {
                    DevExpress.XtraGrid.Columns.GridColumn vGridColumn = cGridView.Columns.ColumnByFieldName(vColName.Trim());
                    if (vGridColumn != null)
                    {
                        vGridColumn.VisibleIndex = vIdx;
                        if (vCaptArray[vIdx].Trim().Length > 0)
                            vGridColumn.Caption = vCaptArray[vIdx].Trim();
                        else
                            vGridColumn.Caption = vColName;

                        if (pSetSummaryOnNumericColumns)
                        {
                            // The type name is matched as a pattern, so Decimal, Int32 and Double
                            // columns get a thousands-separated whole-number format and a Sum
                            // summary; under an en-US culture, 1234.4 shows as "1,234". Other
                            // types, such as Int64 or Single, are left unformatted.
                            if (System.Text.RegularExpressions.Regex.Match(vGridColumn.ColumnType.Name, "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success)
                            {
                                vGridColumn.DisplayFormat.FormatString = "{0:n0}";
                                vGridColumn.DisplayFormat.FormatType = FormatType.Custom;
                                vGridColumn.SummaryItem.DisplayFormat = "{0:n0}";
                                vGridColumn.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n0}");
                            }
                        }
                        vIdx++;
                    }
                    else
                        BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in SetVisibleGridColumnsFromCSV(): ColumnName '" + vColName.Trim() + "' not found.");
                }
                return true;

            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in SetVisibleGridColumnsFromCSV()", vException);
                return false;
            }
            finally
            {
                cGridView.EndUpdate();
            }
        }

        /// <summary>
        /// Passes straight through to GridUtil.SetFilteredGridRowValues on this control's view and
        /// returns its result.
        /// </summary>
        public int SetFilteredGridRowValues(string pSetFieldNameList, string pFromFieldNameList, string pMode)
        {
            return BRAVEBEX.Proteus.Util.GridUtil.SetFilteredGridRowValues(cGridView, pSetFieldNameList, pFromFieldNameList, pMode);
        }

        /// <summary>
        /// The grid's data rows, filtered and in its order, are taken before any row is added, so
        /// rows added during the loop are not cloned. Clone fields copy from the source row, and
        /// set fields take values by position. Rows added before a failure remain, and the error
        /// is logged.
        /// </summary>
        public void CloneGridRowValues(string pCloneFieldNameList, string pSetFieldNameList, object[] pSetValueArray)
        {
            try
            {
                QSGridViewData vGridView = cGridView;
                DataView vDataView = GetGridViewDataSource();

                DataRow[] vGridRows = Enumerable.Range(0, vGridView.DataRowCount).Select(vGridView.GetDataRow).ToArray();
                for (int vRow = 0, vRowCount = vGridRows.Length; vRow < vRowCount; vRow++)
                {
                    // New rows come from the table behind the grid's DataView. A grid without a
                    // DataView source makes vDataView null, so the first NewRow throws, and that
                    // exception is logged.
                    DataRow vNewRow = vDataView.Table.NewRow();
                    DataRow vCurDataRow = vGridRows[vRow];
                    string[] vColNames;
                    foreach (string vColName in pCloneFieldNameList.Split(",".ToCharArray()))
                    {
                        vNewRow[vColName.Trim()] = vCurDataRow[vColName.Trim()];
                    }
                    vColNames = pSetFieldNameList.Split(",".ToCharArray());

                    int vIdx = 0;
                    foreach (string vColName in vColNames)
                    {
                        // pSetValueArray needs at least as many items as pSetFieldNameList has
                        // names, because value i goes to name i. Example: "Status, Owner" with
                        // {"New", 5} sets Status to "New" and Owner to 5 on every clone.
                        vNewRow[vColName.Trim()] = pSetValueArray[vIdx++];
                    }
                    // Rows.Add appends to the table directly, so each clone reaches the grid
                    // through the DataView, subject to its filter and sort.
                    vNewRow.Table.Rows.Add(vNewRow);
                }
            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in QSGridUserControl.CloneGridRowValues()", vException);
            }
        }

        /// <summary>
        /// Reads the clipboard text as rows split on "\r\n" and cells split on tabs, dropping empty
        /// lines, and adds one grid row per line. Cell i goes to the i-th visible column, so the
        /// pasted columns must follow the grid's current visible order. Returns the number of rows
        /// added, or -1 on an error outside the per-cell handling; rows added before that error
        /// stay.
        /// </summary>
        public int AppendGridRowsFromClipboard()
        {
            int vRowCount = 0;
            try
            {
                string vClipboardText = Clipboard.GetText();
                string[] vRows = vClipboardText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string vRow in vRows)
                {
                    string[] vCells = vRow.Split('\t');
                    GridView.AddNewRow();
                    for (int vCell = 0; vCell < vCells.Length; vCell++)
                    {
                        GridColumn vGridColumn = GridView.VisibleColumns[vCell];
                        try
                        {
                            string vCellValue = vCells[vCell].Trim();

                            // Check edits map the text "checked", in any case, to the editor's
                            // ValueChecked and everything else to ValueUnchecked, so a column
                            // whose checked values are, say, 1 and 0 receives those values.
                            if (vGridColumn.ColumnEdit != null && vGridColumn.ColumnEdit.GetType().Name == "RepositoryItemCheckEdit")
                            {
                                RepositoryItemCheckEdit vCheckEdit = (RepositoryItemCheckEdit)vGridColumn.ColumnEdit;
                                GridView.SetRowCellValue(GridView.FocusedRowHandle, vGridColumn, vCellValue.ToLower() == "checked" ? vCheckEdit.ValueChecked : vCheckEdit.ValueUnchecked);
                            }
                            else if (vGridColumn.FieldName == "DX$CheckboxSelectorColumn" || vGridColumn.ColumnType.Name == "Boolean")
                                GridView.SetRowCellValue(GridView.FocusedRowHandle, vGridColumn, vCellValue.ToLower() == "checked");
                            else if (vCellValue != null && vCellValue.StartsWith("\"") && vCellValue.EndsWith("\""))
                                GridView.SetRowCellValue(GridView.FocusedRowHandle, vGridColumn, vCellValue.Substring(1, vCellValue.Length - 2).Replace("\n", "\r\n"));
                            else
                                GridView.SetRowCellValue(GridView.FocusedRowHandle, vGridColumn, Proteus.Util.GridHelper.GetEditorValueFromText(vGridColumn, vCellValue));
                        }
                        catch (Exception vEx)
                        {
                            // A failing cell is logged as a warning and skipped; the rest of the
                            // row is still filled and committed.
                            BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Warning, "Error during paste", vEx);
                        }
                    }

                    // UpdateCurrentRow commits the new row before the next AddNewRow starts
                    // another one.
                    GridView.UpdateCurrentRow();
                    vRowCount++;
                }
                return vRowCount;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Adds one grid row for each row of pDataView, in its order, through SetGridRowValues with
        /// a new row each time; the nth source entry feeds the nth name in pSetFieldNameList. A
        /// source entry of the form "VALUE:text" supplies a constant instead of a column value.
        /// Returns the row count, or -1 if reading a source column fails, and rows already appended
        /// stay. The split runs before the try, so a null source list throws to the caller.
        /// </summary>
        public int AppendGridRowsFromDataView(DataView pDataView, string pSetFieldNameList, string pSourceFieldNameList)
        {
            int vRowCount = 0;
            List<object> vValueList = new List<object>();
            string[] vSourceColNames = pSourceFieldNameList.Split(",".ToCharArray());
            try
            {
                foreach (DataRowView vDataRowView in pDataView)
                {
                    vValueList.Clear();
                    foreach (string vSrcColName in vSourceColNames)
                    {
                        object vValue = null;
                        // Substring(7) drops the six-character prefix and the character after it,
                        // so the entry "VALUE: 5" gives "5".
                        if (vSrcColName.Trim().StartsWith("VALUE:")) vValue = vSrcColName.Substring(7).Trim();
                        else vValue = vDataRowView[vSrcColName.Trim()];
                        vValueList.Add(vValue);
                    }
                    SetGridRowValues(pSetFieldNameList, vValueList.ToArray(), true);
                    vRowCount++;
                }
                return vRowCount;
            }
            catch
            {
                return -1;
            }
        }


        /// <summary>
        /// Defaults: no commit after writing and no row to copy from.
        /// </summary>
        public void SetGridRowValues(string pSetFieldNameList, object[] pSetValueArray, bool pCreateNewRow)
        {
            SetGridRowValues(pSetFieldNameList, pSetValueArray, pCreateNewRow, false);
        }

        public void SetGridRowValues(string pSetFieldNameList, object[] pSetValueArray, bool pCreateNewRow, bool pUpdateRow)
        {
            SetGridRowValues(pSetFieldNameList, pSetValueArray, pCreateNewRow, pUpdateRow, -1);
        }

        /// <summary>
        /// Optionally adds a new row, then writes into the BindingSource's Current row. First, when
        /// pCopyFromRowHandle is 0 or more, every table column is copied from that row. Then the
        /// listed fields get pSetValueArray items by position, so listed values win over copied
        /// ones. The view's DataSource must be a BindingSource whose Current is a DataRowView;
        /// otherwise the cast fails and the error is only logged.
        /// </summary>
        public void SetGridRowValues(string pSetFieldNameList, object[] pSetValueArray, bool pCreateNewRow, bool pUpdateRow, int pCopyFromRowHandle)
        {
            try
            {
                QSGridViewData vGridView = (QSGridViewData)GridControl.MainView;

                if (pCreateNewRow) vGridView.AddNewRow();
                BindingSource vBindingSource = (BindingSource)vGridView.DataSource;
                DataRowView vRowView = (DataRowView)vBindingSource.Current;
                string[] vColNames = pSetFieldNameList.Split(",".ToCharArray());

                if (pCopyFromRowHandle >= 0)
                    foreach (DataColumn vDataColumn in vRowView.DataView.Table.Columns)
                        vRowView[vDataColumn.ColumnName] = GridView.GetDataRow(pCopyFromRowHandle)[vDataColumn];

                int vIdx = 0;
                foreach (string vColName in vColNames) vRowView[vColName.Trim()] = pSetValueArray[vIdx++];

                if (pUpdateRow)
                {
                    // The unique ID is read before UpdateCurrentRow, while vRowView still refers
                    // to the edited row.
                    object vSavedUniqueID = vRowView[gPDSTable.Column_UniqueID];
                    vGridView.UpdateCurrentRow();
                    // After updating the current row, the dataview is re-sorted, and the rows are no longer in the same order... so lets relocate our new entered row by its unique id value.
                    int vNewFocusedRowHandle = vGridView.LocateByValue(gPDSTable.Column_UniqueID, vSavedUniqueID);
                    // LocateByValue returns Int32.MinValue when no row has that ID, and focus is
                    // then left where the commit put it.
                    if (vNewFocusedRowHandle != Int32.MinValue)
                    {
                        vGridView.FocusedRowHandle = vNewFocusedRowHandle;    // Note: this should create an event to put focus on their new row.
                        vGridView.MakeRowVisible(vNewFocusedRowHandle);       // and then ensure it's visible.
                    }
                }
            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in QSGridUserControl.SetGridRowValues()", vException);
            }

        }

        /// <summary>
        /// Adds and commits an empty row inside one BeginUpdate/EndUpdate pair, scrolls to it and
        /// returns the value of the focused cell. On failure it returns "ERROR: " plus the message
        /// instead of throwing.
        /// </summary>
        public object AddRowToGrid()
        {
            QSGridViewData vGridView = (QSGridViewData)GridControl.MainView;

            try
            {
                vGridView.BeginUpdate();
                vGridView.AddNewRow();
                vGridView.UpdateCurrentRow();
                vGridView.MakeRowVisible(vGridView.FocusedRowHandle);
                return vGridView.GetFocusedValue();
            }
            catch (Exception vException)
            {
                return "ERROR: " + vException.Message;
            }
            finally
            {
                vGridView.EndUpdate();
            }
        }

        public int SelectRowByColumnValue(string pColumnFieldName, object pValue, bool pSelect)
        {
            return SelectRowByColumnValue(pColumnFieldName, pValue, pSelect, true);
        }

        /// <summary>
        /// Finds the first row handle, counting up from 0, whose cell text equals pValue's text, so
        /// 5 matches "5" and an empty string matches a DBNull cell. Returns that handle; -1 when
        /// nothing matches or on an exception such as an unknown column; and -99 for a null pValue.
        /// pSelect moves the focus rather than adding to the selection.
        /// </summary>
        public int SelectRowByColumnValue(string pColumnFieldName, object pValue, bool pSelect, bool pEnsureRowVisible)
        {
            try
            {
                int vRow = -1;
                if (pValue == null) return -99;
                for (int vIdx = 0; vIdx < GridView.RowCount; vIdx++)
                    if (GridView.GetDataRow(vIdx)[pColumnFieldName].ToString() == pValue.ToString())
                    {
                        vRow = vIdx;
                        break;
                    }
                if (pSelect) GridView.FocusedRowHandle = vRow;
                if (pEnsureRowVisible) GridView.MakeRowVisible(vRow);
                return vRow;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Selects rows through GridUtil, then stores their data source indexes at once, so that
        /// the selected-only filter applied when pApplyFilter is true uses exactly this selection.
        /// Returns false on any exception.
        /// </summary>
        public bool SelectRowsFromValueList(string pColumnFieldName, string pValueList, string pSeparator, bool pApplyFilter)
        {
            try
            {
                BRAVEBEX.Proteus.Util.GridUtil.SelectRowsFromValueList(cGridView, pColumnFieldName, pValueList, pSeparator);
                gSelectedRows = cGridView.GetSelectedRows().Select(cGridView.GetDataSourceRowIndex).ToArray();
                if (pApplyFilter) FilterSelectedRows(true);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Makes the view's columns match the DataTable in two passes. First, each table column
        /// without a grid column gets a new hidden column, named "col" plus the column name and
        /// offered in the customization form. Then bound grid columns without a table column are
        /// removed, while unbound columns are always kept. Nothing happens unless the argument is a
        /// DataTable and cGridView has at least one column.
        /// </summary>
        private void SyncColumnsToDataSource(object pDataTable, GridView pGridView)
        {
            if (!(pDataTable is DataTable)) return;
            DataTable vDataTable = (DataTable)pDataTable;

            if (pDataTable != null && cGridView.Columns.Count > 0)
            {
                GridColumn vGridColumn = null;

                // Add or resync the columns that are in the data table to the columns in the grid
                foreach (DataColumn dc in vDataTable.Columns)
                {
                    vGridColumn = null;
                    for (int j = 0; j < pGridView.Columns.Count; j++)
                    {
                        GridColumn vGridColumn1 = pGridView.Columns[j];
                        // Field names are matched with string.CompareTo, which is case-sensitive,
                        // so "Name" and "NAME" count as different here.
                        if (vGridColumn1.FieldName.CompareTo(dc.ColumnName) == 0)
                        {
                            vGridColumn = vGridColumn1;
                            break;
                        }
                    }

                    if (vGridColumn == null)
                    {
                        vGridColumn = new GridColumn();
                        vGridColumn.FieldName = dc.ColumnName;
                        vGridColumn.Caption = dc.ColumnName;
                        vGridColumn.Visible = false;
                        vGridColumn.OptionsColumn.ShowInCustomizationForm = true;
                        vGridColumn.Name = "col" + dc.ColumnName;
                        pGridView.Columns.Add(vGridColumn);
                    }
                }

                // Remove the columns that are in the grid if they do not exist in the datatable
                for (int j = pGridView.Columns.Count - 1; j >= 0; j--)
                {
                    // The loop runs backward so that RemoveAt does not shift columns that have not
                    // been checked yet.
                    GridColumn vGridColumn1 = pGridView.Columns[j];
                    DataColumn vDataColumn = null;
                    if (vDataTable.Columns.Contains(vGridColumn1.FieldName)) vDataColumn = vDataTable.Columns[vGridColumn1.FieldName];
                    if (vDataColumn == null && vGridColumn1.UnboundType == DevExpress.Data.UnboundColumnType.Bound)
                        pGridView.Columns.RemoveAt(j);
                }
            }
        }

        /// <summary>
        /// Returns true without changing anything when the file does not exist. Otherwise the file
        /// text goes through Base64Compressor.Compress and then to GridUtil.RestoreGridViewLayout.
        /// The view is then set to show the footer and to allow filtering and the find panel, and
        /// editors, default column properties and read-only flags are reapplied. Errors are logged
        /// and return false.
        /// </summary>
        public bool SetGridLayoutFromFile(string pLayoutFileName)
        {
            try
            {
                if (File.Exists(pLayoutFileName))
                {
                    string vLayoutXML = File.ReadAllText(pLayoutFileName);
                    vLayoutXML = Base64Compressor.Compress(vLayoutXML);
                    GridUtil.RestoreGridViewLayout(cGridView, vLayoutXML);
                    cGridView.OptionsView.ShowFooter = true;
                    cGridView.OptionsCustomization.AllowFilter = true;
                    BRAVEBEX.Proteus.Controls.CreateControls.SetGridEditorControls(cGridView, null, null, null);
                    BRAVEBEX.Proteus.Util.GridUtil.SetDefaultColumnProperties(cGridView, true);
                    BRAVEBEX.Proteus.Util.GridUtil.SyncColumnReadWriteWithDataSource(cGridView);
                    cGridView.OptionsFind.AllowFindPanel = true;
                }
                return true;
            }
            catch (Exception vEx)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in SetGridLayoutFromFile().  Exception: " + vEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes GetGridViewLayout(true) as text. GetGridViewLayout returns "" after its own
        /// logged failure, in which case an empty file is written and this method still returns
        /// true.
        /// </summary>
        public bool SetGridLayoutToFile(string pLayoutFileName)
        {
            try
            {
                string vLayoutXML = GetGridViewLayout(true);
                File.WriteAllText(pLayoutFileName, vLayoutXML);
                return true;
            }
            catch (Exception vEx)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in SetGridLayoutToFile().  Exception: " + vEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Searches the control's views for a GridView whose Tag is a PDSGridInfo with that table
        /// Index, and returns the first one or null. Views without such a Tag are never found.
        /// CreatedChildGrid tags every child view this way, and InitChildren() expects cGridView to
        /// carry such a Tag too.
        /// </summary>
        public static GridView GetGridView(DevExpress.XtraGrid.GridControl pGridControl, int pIndex)
        {
            GridView vGridView = null;

            // ViewCollection is cast to CollectionBase so it can be enumerated as BaseView items.
            foreach (BaseView vChildBaseView in (System.Collections.CollectionBase)pGridControl.ViewCollection)
            {
                if (vChildBaseView is DevExpress.XtraGrid.Views.Grid.GridView && vChildBaseView.Tag is Proteus.Data.PDSGridInfo)
                {
                    Proteus.Data.PDSGridInfo vPDSGridInfo = (Proteus.Data.PDSGridInfo)vChildBaseView.Tag;
                    int vIndex = vPDSGridInfo.PDSTable.Index;
                    if (pIndex == vIndex)
                    {
                        vGridView = (GridView)vChildBaseView;
                        break;
                    }
                }
            }
            return vGridView;
        }

        /// <summary>
        /// Builds a child GridView on the parent's grid control and tags it with a PDSGridInfo
        /// holding the table, the parent view, the top index and the table index. It registers the
        /// view in ViewCollection so that GetGridView can find it by that index. The view takes the
        /// parent's horizontal line setting and default column properties, and its caption is the
        /// table name.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView CreatedChildGrid(int pTopIndex, BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, DevExpress.XtraGrid.Views.Grid.GridView pParentGridView)
        {
            DevExpress.XtraGrid.Views.Grid.GridView vChildGridView = new DevExpress.XtraGrid.Views.Grid.GridView(pParentGridView.GridControl);
            vChildGridView.Name = "ChildGrid_" + pPDSTable.RelationsName;
            vChildGridView.OptionsView.ShowGroupPanel = false;
            vChildGridView.Tag = new Proteus.Data.PDSGridInfo(pPDSTable, pParentGridView, pTopIndex, pPDSTable.Index);
            vChildGridView.OptionsView.ShowHorizontalLines = pParentGridView.OptionsView.ShowHorizontalLines;
            BRAVEBEX.Proteus.Util.GridUtil.SetDefaultColumnProperties(vChildGridView, false);

            pParentGridView.GridControl.ViewCollection.Add(vChildGridView);
            vChildGridView.ViewCaption = pPDSTable.Name;
            return vChildGridView;
        }

        /// <summary>
        /// Starts the recursive build from the table in cGridView's Tag. If the Tag is not a
        /// PDSGridInfo, the as cast gives null and the next line throws.
        /// </summary>
        public void InitChildren()
        {
            Proteus.Data.PDSGridInfo vPDSGridInfo = cGridView.Tag as Proteus.Data.PDSGridInfo;
            PDSTable vPDSTable = vPDSGridInfo.PDSTable;
            InitChildren(0, vPDSTable, cGridView, null);
        }

        /// <summary>
        /// Creates a child view for each child table of pParentPDSTable, depth first, with each
        /// child's own children built under it. A level node is added only while the LevelTree is
        /// empty, so only the first view created gets a root node, keyed by its table's
        /// RelationsName.
        /// </summary>
        public int InitChildren(int pTopIndex, BRAVEBEX.Proteus.Data.Data.PDSTable pParentPDSTable, DevExpress.XtraGrid.Views.Grid.GridView pParentGridView, DevExpress.XtraGrid.GridLevelNode pGridLevelNode)
        {
            int vChildCount = 0;
            List<BRAVEBEX.Proteus.Data.Data.PDSTable> vPDSTableList = pParentPDSTable.PDSTableList.GetChildenPDSTables(pParentPDSTable.Index, false);

            if (vPDSTableList != null && vPDSTableList.Count > 0)
            {
                foreach (PDSTable vPDSTable in vPDSTableList)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView vChildGridView = CreatedChildGrid(0, vPDSTable, pParentGridView);
                    DevExpress.XtraGrid.GridLevelNode vGridLevelNode = null;
                    if (GridControl.LevelTree.Nodes.Count == 0)
                    {
                        vGridLevelNode = GridControl.LevelTree.Nodes.Add(vPDSTable.RelationsName, vChildGridView);
                    }
                    vChildCount += InitChildren(pTopIndex, vPDSTable, vChildGridView, vGridLevelNode);
                }
            }
            return vChildCount;
        }

        /// <summary>
        /// Finds the view for pLevel by table index and returns false if there is none. Inside one
        /// BeginUpdate/BeginSelection pair, closed in finally, it sets the image list. For a
        /// non-empty layout it then decompresses the text, restores the full layout and, for a
        /// DataTable, syncs the columns to it. Default column properties, the conditional
        /// formatting menu item and the find panel are set even when the restore failed and was
        /// logged. An empty layout returns false with only the images set.
        /// </summary>
        public bool RestoreGridViewLayout(string pCompressedLayoutXML, object pDataTable, int pLevel)
        {
            bool vResult = false;
            DevExpress.XtraGrid.Views.Grid.GridView vGridView = GetGridView(cGridControl, pLevel);
            if (vGridView == null) return vResult;

            try
            {
                vGridView.BeginUpdate();
                vGridView.BeginSelection();

                #region Restore saved formatting
                vGridView.Images = gImageList;
                if (!string.IsNullOrEmpty(pCompressedLayoutXML))
                {
                    string vLayoutXML = Base64Compressor.Decompress(pCompressedLayoutXML);
                    MemoryStream vLayoutStream = new MemoryStream();
                    StreamWriter vLayoutStreamWriter = new StreamWriter(vLayoutStream, Encoding.UTF8);
                    vLayoutStreamWriter.Write(vLayoutXML);
                    vLayoutStreamWriter.Flush();
                    // The stream must be rewound after writing, or RestoreLayoutFromStream would
                    // start reading at its end.
                    vLayoutStream.Position = 0;
                    try
                    {
                        // Set again on the chosen view, which may be a child view: layout columns
                        // the view lacks are discarded, and view columns missing from the layout
                        // are kept.
                        vGridView.OptionsLayout.Columns.RemoveOldColumns = true;
                        vGridView.OptionsLayout.Columns.AddNewColumns = true;
                        vGridView.RestoreLayoutFromStream(vLayoutStream, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        // SyncColumnsToDataSource then adds hidden columns for new table fields
                        // and removes bound columns that the table no longer has.
                        if (pDataTable is DataTable) SyncColumnsToDataSource(pDataTable, vGridView);
                        vResult = true;
                    }
                    catch (Exception vEx)
                    {
                        BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "QSGridControl.RestoreGridViewLayout Failed: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vEx));
                    }
                    finally
                    {
                        vLayoutStream.Close();
                    }

                    BRAVEBEX.Proteus.Util.GridUtil.SetDefaultColumnProperties(vGridView, true);

                    vGridView.OptionsMenu.ShowConditionalFormattingItem = true;
                    vGridView.OptionsFind.AllowFindPanel = true;

                    // Returning here still runs the finally block, so EndSelection and EndUpdate
                    // always pair with the Begin calls.
                    return vResult;
                }
                #endregion
            }
            catch (Exception vEx)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in RestoreGridViewLayout()", vEx);
            }
            finally
            {
                vGridView.EndSelection();
                vGridView.EndUpdate();
            }
            return vResult;
        }

        /// <summary>
        /// Saves the full layout of cGridView, the main view only, into a memory stream, rewinds
        /// the stream and reads it back as text. Whether Base64Compressor.Compress is applied
        /// depends on pCompressLayout. Failures are logged and give "".
        /// </summary>
        public string GetGridViewLayout(bool pCompressLayout)
        {
            string vLayoutXML = "";
            MemoryStream vLayoutStream = new MemoryStream();
            try
            {
                cGridView.SaveLayoutToStream(vLayoutStream, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                // Seeking back to the start is needed before reading, since saving leaves the
                // position at the end of the stream.
                vLayoutStream.Seek(0, SeekOrigin.Begin);
                StreamReader vLayoutStreamReader = new StreamReader(vLayoutStream);
                vLayoutXML = vLayoutStreamReader.ReadToEnd();

                vLayoutStream.Close();

                if (!pCompressLayout) vLayoutXML = Base64Compressor.Compress(vLayoutXML);
            }
            catch (Exception vException)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error in QSGridUserControl.GetGridViewLayout.  Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vException));
                vLayoutXML = "";
            }
            return vLayoutXML;
        }
        #endregion

        // *******************
        // Private Routines
        // *******************
        private void cGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Builds the context menu according to the menu type. A column header menu gets the
            // column tools, with each item's Tag holding the column so the click handlers know
            // their target, plus the selected-only filter items in checkbox row selection mode. A
            // cell menu gets the export items and, for columns that are not read-only, the
            // copy-to-all item. Every non-null menu then gets GridView Properties, and column
            // header menus also get the unbound column items.
            if (sender is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                if (e.Menu != null)
                {
                    if (e.Menu is DevExpress.XtraGrid.Menu.GridViewColumnMenu)
                    {
                        #region Add column header menu items

                        DevExpress.XtraGrid.Menu.GridViewColumnMenu gridMenu = e.Menu as DevExpress.XtraGrid.Menu.GridViewColumnMenu;
                        DevExpress.Utils.Menu.DXMenuItem ri = new DevExpress.Utils.Menu.DXMenuItem("Remove all but this column");
                        ri.Click += new EventHandler(vRemoveAllButThisFieldMenuItem_Click);
                        ri.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(ri);

                        DevExpress.Utils.Menu.DXMenuItem pi = new DevExpress.Utils.Menu.DXMenuItem("Properties");
                        pi.BeginGroup = true;
                        pi.Click += new EventHandler(vPropertiesMenuItem_Click);
                        pi.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(pi);

                        DevExpress.Utils.Menu.DXMenuItem fi1 = new DevExpress.Utils.Menu.DXMenuItem("Conditional Formatting - Simple");
                        fi1.Click += new EventHandler(vCondFormatMenuItemMenuItem_Click);
                        fi1.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(fi1);

                        DevExpress.Utils.Menu.DXMenuItem fi2 = new DevExpress.Utils.Menu.DXMenuItem("Conditional Formatting - Advanced");
                        fi2.Click += new EventHandler(vExprCondMenuItem_Click);
                        fi2.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(fi2);
                        DevExpress.Utils.Menu.DXMenuItem mci3 = new DevExpress.Utils.Menu.DXMenuItem("Conditional Formatting - Clear All");
                        mci3.Click += new EventHandler(vRemoveCondFormatingMenuItem_Click);
                        mci3.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mci3);

                        DevExpress.Utils.Menu.DXMenuItem eci = new DevExpress.Utils.Menu.DXMenuItem("Build Custom Editor");
                        eci.Click += new EventHandler(vColumnEditorMenuItem_Click);
                        eci.Tag = gridMenu.Column;
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(eci);
                        // --- Multi-Select Mode ---
                        if (cGridView.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect)
                        {
                            // Apply needs at least one selected row; Remove is offered while the
                            // filter flag is on or while rows are selected.
                            if (cGridView.GetSelectedRows().Length > 0)
                            {
                                DevExpress.Utils.Menu.DXMenuItem mi = new DevExpress.Utils.Menu.DXMenuItem("Apply 'Selected Only' Filter");
                                mi.BeginGroup = true;
                                mi.Click += new EventHandler(vFilterSelectedRows_Click);
                                ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mi);
                            }
                            if (gFilterSelectedOnly || cGridView.GetSelectedRows().Length > 0)
                            {
                                DevExpress.Utils.Menu.DXMenuItem mi = new DevExpress.Utils.Menu.DXMenuItem("Remove 'Selected Only' Filter");
                                mi.BeginGroup = false;
                                mi.Click += new EventHandler(vFilterSelectedRowsReset_Click);
                                ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(mi);
                            }
                        }
                        // ---------------
                        #endregion
                    }
                    else if (e.HitInfo.InRowCell)
                    {
                        #region Add column-specific menus here (for column-specific copy options)

                        // -----------------
                        DevExpress.Utils.Menu.DXMenuItem xi = new DevExpress.Utils.Menu.DXMenuItem("Export to Excel");
                        xi.BeginGroup = true;
                        xi.Click += new EventHandler(vExportToXLSMenuItem_Click);
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(xi);
                        // -----------------
                        DevExpress.Utils.Menu.DXMenuItem xi2 = new DevExpress.Utils.Menu.DXMenuItem("Export to Excel w Formatting");
                        xi2.BeginGroup = false;
                        xi2.Click += new EventHandler(vExportToXLSMenuItemFormatted_Click);
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(xi2);
                        // -----------------
                        DevExpress.Utils.Menu.DXMenuItem xi3 = new DevExpress.Utils.Menu.DXMenuItem("Export to pdf");
                        xi3.Click += new EventHandler(vExportToPdfMenuItem_Click);
                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(xi3);
                        // -----------------
                        if (!e.HitInfo.Column.ReadOnly)
                        {
                            DevExpress.Utils.Menu.DXMenuItem sami = new DevExpress.Utils.Menu.DXMenuItem("Copy cell value to all (filtered) rows");
                            sami.Click += new EventHandler(vPasteCellValueToAllRowsMenuItem_Click);
                            // The cell value is captured now, in the MenuColumnInfo, so the value
                            // pasted is the one under the mouse when the menu opened, even if the
                            // cell changes before the click.
                            object vCellValue = cGridView.GetRowCellValue(e.HitInfo.RowHandle, e.HitInfo.Column);
                            sami.Tag = new Proteus.Util.MenuColumnInfo(cGridView, e.HitInfo.Column, vCellValue);
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(sami);
                        }
                        // -----------------
                        #endregion
                    }

                    DevExpress.Utils.Menu.DXMenuItem gvpmi = new DevExpress.Utils.Menu.DXMenuItem("GridView Properties");
                    gvpmi.BeginGroup = true;
                    gvpmi.Click += new EventHandler(vGridViewPropertiesMenuItem_Click);
                    ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(gvpmi);

                    // Add unbound columns ------
                    #region Add unbound column menu items here
                    if (e.Menu is DevExpress.XtraGrid.Menu.GridViewColumnMenu)
                    {
                        GridColumn vColumn = ((DevExpress.XtraGrid.Menu.GridViewColumnMenu)e.Menu).Column;
                        DevExpress.Utils.Menu.DXMenuItem gvaubi = new DevExpress.Utils.Menu.DXMenuItem("Add unbound column");
                        gvaubi.Tag = vColumn;
                        gvaubi.BeginGroup = true;
                        gvaubi.Click += new EventHandler(vAddUnboundColumnMenuItem_Click);

                        ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(gvaubi);

                        // Removal is offered only for unbound columns; the lambda removes the
                        // captured column from the view that raised the menu.
                        if (vColumn != null && vColumn.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
                        {
                            DevExpress.Utils.Menu.DXMenuItem gvrubi = new DevExpress.Utils.Menu.DXMenuItem("Remove unbound column");
                            gvrubi.Click += new EventHandler((object pObject, EventArgs pArgs) =>
                            {
                                ((GridView)sender).Columns.Remove(vColumn);
                            });
                            ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(gvrubi);
                        }
                    }
                    #endregion
                    // ---------------
                }
            }
        }

        /// <summary>
        /// Adds an Object-typed unbound column at the clicked column's visible index. It then
        /// points the menu item's Tag at the new column and calls vColumnEditorMenuItem_Click, so
        /// the editor dialog opens for the new column. Any exception is swallowed.
        /// </summary>
        private void vAddUnboundColumnMenuItem_Click(object sender, EventArgs e)
        {
            #region Add unbound column
            try
            {
                if (sender is DevExpress.Utils.Menu.DXMenuItem)
                {
                    DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                    if (dxMenuItem.Tag != null)
                    {
                        GridColumn vParentColumn = (GridColumn)dxMenuItem.Tag;
                        if (vParentColumn != null)
                        {
                            GridView gridView = (GridView)vParentColumn.View;
                            if (gridView != null)
                            {
                                // The suffix is one more than the number of columns whose Name
                                // starts with "Unbound_", counted before the Add, so Name, Caption
                                // and FieldName all get the same value. With Unbound_1 and
                                // Unbound_2 present, the new column is Unbound_3.
                                GridColumn vColumn = new GridColumn()
                                {
                                    UnboundType = DevExpress.Data.UnboundColumnType.Object,
                                    Name = "Unbound_" + (gridView.Columns.Where(v => v.Name.StartsWith("Unbound_")).Count() + 1).ToString(),
                                    Caption = "Unbound_" + (gridView.Columns.Where(v => v.Name.StartsWith("Unbound_")).Count() + 1).ToString(),
                                    FieldName = "Unbound_" + (gridView.Columns.Where(v => v.Name.StartsWith("Unbound_")).Count() + 1).ToString(),
                                    VisibleIndex = vParentColumn.VisibleIndex
                                };
                                gridView.Columns.Add(vColumn);
                                dxMenuItem.Tag = vColumn;
                                vColumnEditorMenuItem_Click(sender, e);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            #endregion
        }

        private void vPasteCellValueToAllRowsMenuItem_Click(object sender, EventArgs e)
        {
            // Paste the specified cell value into every row in the (sorted/filtered) view

            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    Proteus.Util.MenuColumnInfo mnuColInfo = (Proteus.Util.MenuColumnInfo)dxMenuItem.Tag;
                    GridColumn vGridColumn = mnuColInfo.Column;
                    GridView vMasterGridView = mnuColInfo.GridView;
                    object vSourceCellValue = mnuColInfo.Value;
                    if (vMasterGridView != null)
                    {
                        PasteValue(vMasterGridView, vGridColumn, vSourceCellValue);
                    }
                }
            }
        }

        /// <summary>
        /// Writes pValue into the column of every row currently shown, in display order, so rows
        /// hidden by a filter are left alone. It needs a DataView behind the control, at least one
        /// row, and a column that exists in the table; otherwise nothing happens. Each data row
        /// must be a PDSTableRow, which gets the value, a modified mark for the field and a
        /// validation pass.
        /// </summary>
        private void PasteValue(DevExpress.XtraGrid.Views.Grid.GridView pGridView, GridColumn pGridColumn, object pValue)
        {
            // Returns root data table
            DataView vDataView = GetGridViewDataSource(pGridView.GridControl.DataSource);

            if (vDataView != null)
            {
                if (pGridView.RowCount > 0 && pGridColumn != null && vDataView.Table.Columns.Contains(pGridColumn.FieldName))
                {
                    SetProgressCursor();
                    DataColumn vDataColumn = vDataView.Table.Columns[pGridColumn.FieldName];
                    // This is done to bypass the slow DataView sort that is triggerred when using the methods in the QSGridView
                    for (int vRowNum = 0; vRowNum < pGridView.RowCount; vRowNum++)
                    {
                        // Visible indexes are turned into row handles. Group rows have no data
                        // row, so GetDataRow gives null for them and the null check skips them.
                        int vRow = pGridView.GetVisibleRowHandle(vRowNum);
                        if (vRow != -1)
                        {
                            PDSTableRow vDataRow = (PDSTableRow)pGridView.GetDataRow(vRow);
                            if (vDataRow != null)
                            {
                                vDataRow.SetValue(pGridColumn.FieldName, pValue);
                                vDataRow.SetModified(true, pGridColumn.FieldName, vDataColumn, pValue);
                                vDataRow.ValidateData();
                            }
                        }
                    }
                    RestoreProgressCursor();
                }
            }
        }

        /// <summary>
        /// Saves the cursor only when none is saved yet, so a second call before
        /// RestoreProgressCursor keeps the first original cursor instead of saving the wait cursor.
        /// </summary>
        private void SetProgressCursor()
        {
            if (gDefaultCursor == null)
                gDefaultCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Restores the saved cursor once and clears it, so the next SetProgressCursor saves
        /// afresh; without a saved cursor it does nothing.
        /// </summary>
        private void RestoreProgressCursor()
        {
            if (gDefaultCursor != null)
            {
                Cursor.Current = gDefaultCursor;
                gDefaultCursor = null;
            }
        }

        /// <summary>
        /// Asks for confirmation, then clears every format condition of the column's view, not only
        /// those of the clicked column.
        /// </summary>
        private void vRemoveCondFormatingMenuItem_Click(object sender, EventArgs e)
        {
            #region Delete conditional formats
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    DevExpress.XtraGrid.Columns.GridColumn vColumn = (DevExpress.XtraGrid.Columns.GridColumn)dxMenuItem.Tag;
                    if (vColumn != null)
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)vColumn.View;
                        if (gridView != null)
                        {
                            if (MessageBox.Show("Please confirm clearing all conditional formatting for grid", "Confirm Delete?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                                return;
                            gridView.FormatConditions.Clear();
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Opens the expression-based condition editor for the whole view of the clicked column,
        /// modal to this control, and disposes it after it closes.
        /// </summary>
        private void vExprCondMenuItem_Click(object sender, EventArgs e)
        {
            #region Expression-based conditional formats
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    DevExpress.XtraGrid.Columns.GridColumn vColumn = (DevExpress.XtraGrid.Columns.GridColumn)dxMenuItem.Tag;
                    if (vColumn != null)
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)vColumn.View;
                        if (vGridView != null)
                        {
                            BRAVEBEX.Proteus.Configuration.Editors.StyleConditions v = new BRAVEBEX.Proteus.Configuration.Editors.StyleConditions(vGridView);
                            v.ShowDialog(this);
                            v.Dispose();
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Opens the editor builder filled with the column's current UnboundExpression and, on OK,
        /// stores the new definition string there. A definition starting with "'CONTROLTYPE:" also
        /// gets a repository editor from CreateControls; any other definition removes the column's
        /// custom editor.
        /// </summary>
        private void vColumnEditorMenuItem_Click(object sender, EventArgs e)
        {
            #region Edit Column Editor
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                BRAVEBEX.Proteus.Configuration.Editors.QSGridColumnEditorBuilder v = new BRAVEBEX.Proteus.Configuration.Editors.QSGridColumnEditorBuilder();
                GridColumn vColumn = (GridColumn)dxMenuItem.Tag;
                v.SetControlValues(vColumn.UnboundExpression);
                DialogResult vResult = v.ShowDialog(this);
                if (vResult == System.Windows.Forms.DialogResult.OK)
                {
                    vColumn.UnboundExpression = v.GetControlDefString(true);
                    if (vColumn.UnboundExpression.StartsWith("'CONTROLTYPE:"))
                    {
                        // The control type is the text between the first and second colons,
                        // trimmed, with single quotes removed unless it holds "<EXPR>". Example:
                        // "'CONTROLTYPE: X'" gives " X'", then "X'", then "X".
                        string vControlType = vColumn.UnboundExpression.Split(":".ToCharArray())[1].Trim();
                        if (!vControlType.Contains("<EXPR>")) vControlType = vControlType.Replace("'", "");
                        DevExpress.XtraEditors.Repository.RepositoryItem vRepItem = BRAVEBEX.Proteus.Controls.CreateControls.CreateRepositoryItemEditorControl(vColumn, vControlType, gImageList, null, null);
                        vColumn.ColumnEdit = vRepItem;
                    }
                    else
                        vColumn.ColumnEdit = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Hides every column except those that match the clicked one: by caption when the clicked
        /// column has a caption, otherwise by field name. Matching columns, including other columns
        /// with the same caption, keep their current visibility, and no column is made visible.
        /// </summary>
        private void vRemoveAllButThisFieldMenuItem_Click(object sender, EventArgs e)
        {
            #region Remove all but this field
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    DevExpress.XtraGrid.Columns.GridColumn vColumn = (DevExpress.XtraGrid.Columns.GridColumn)dxMenuItem.Tag;
                    DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)vColumn.View;

                    if (vGridView != null && vColumn != null)
                    {
                        vGridView.BeginUpdate();
                        int vIndex = 0;
                        while (vIndex < vGridView.Columns.Count)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn vGridViewColumn = vGridView.Columns[vIndex++];
                            if (!string.IsNullOrEmpty(vColumn.Caption))
                            {
                                if (vGridViewColumn.Caption != vColumn.GetCaption())
                                    vGridViewColumn.Visible = false;
                            }
                            else
                            {
                                if (vGridViewColumn.FieldName != vColumn.FieldName)
                                    vGridViewColumn.Visible = false;
                            }
                        }
                        vGridView.EndUpdate();
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// After the modal property form closes, the customization caption is rebuilt from the
        /// possibly changed caption. Caption "Amount" on field "AMT" gives "Amount [AMT]", while a
        /// caption equal to the field name is shown alone.
        /// </summary>
        private void vPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            #region Properties
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    DevExpress.XtraGrid.Columns.GridColumn vColumn = (DevExpress.XtraGrid.Columns.GridColumn)dxMenuItem.Tag;
                    if (vColumn != null)
                    {
                        BRAVEBEX.Proteus.Configuration.Editors.GridColumnPropertyForm v = new BRAVEBEX.Proteus.Configuration.Editors.GridColumnPropertyForm(cGridView.Columns, vColumn);
                        v.ShowDialog(this);
                        v.Dispose();
                        // Reset the column customization caption after ( [FIELDNAME] is only displayed in customization window)
                        vColumn.CustomizationCaption = vColumn.GetCaption() + (vColumn.GetCaption() != vColumn.FieldName ? " [" + vColumn.FieldName + "]" : "");
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Opens the simple conditions editor for the clicked column, passing the owning form, and
        /// disposes it afterwards.
        /// </summary>
        private void vCondFormatMenuItemMenuItem_Click(object sender, EventArgs e)
        {
            #region Conditional Formats
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                if (dxMenuItem.Tag != null)
                {
                    DevExpress.XtraGrid.Columns.GridColumn vColumn = (DevExpress.XtraGrid.Columns.GridColumn)dxMenuItem.Tag;
                    if (vColumn != null)
                    {
                        BRAVEBEX.Proteus.Configuration.Editors.ConditionsEditor v = new BRAVEBEX.Proteus.Configuration.Editors.ConditionsEditor(vColumn, base.FindForm());
                        v.ShowDialog(this);
                        v.Dispose();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// RefreshData reruns CustomRowFilter, so the flag takes effect at once. It uses the
        /// data source rows stored at the last selection change. Errors are ignored.
        /// </summary>
        public void FilterSelectedRows(bool pFilterState)
        {
            try
            {
                gFilterSelectedOnly = pFilterState;
                cGridView.RefreshData();
            }
            catch { }
        }

        private void vFilterSelectedRows_Click(object sender, EventArgs e)
        {
            FilterSelectedRows(true);
        }

        private void vFilterSelectedRowsReset_Click(object sender, EventArgs e)
        {
            FilterSelectedRows(false);
        }

        /// <summary>
        /// Exports the control to a time-stamped temporary .xlsx file through
        /// GridUtil.ExportGridToExcel in data-aware mode, under a wait cursor that the finally
        /// block restores. Export errors are shown as a warning; earlier errors, such as in
        /// building the file name, are shown in an error box. There is no sender check, so
        /// ExportSelectedRowsToExcel can call it with null.
        /// </summary>
        private void vExportToXLSMenuItem_Click(object sender, EventArgs e)
        {
            #region Export to Excel
            try
            {
                string fileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_" + this.Name + "_{0}.xlsx");
                if (fileName != "")
                {
                    Cursor vCurrentCursor = Cursor.Current;
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        try
                        {
                            // DefaultExportType is a static setting shared by every export in the
                            // process, so each export handler sets the mode it needs right before
                            // exporting.
                            DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.DataAware;
                            GridUtil.ExportGridToExcel(GridControl, fileName);
                        }
                        catch (Exception vException)
                        {
                            MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + vException.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    finally
                    {
                        Cursor.Current = vCurrentCursor;
                    }
                }
            }
            catch (Exception vException)
            {
                System.Windows.Forms.MessageBox.Show("Error when exporting to Excel.  Error message: " + vException.Message,
                     "Error during Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            #endregion
        }

        /// <summary>
        /// Same flow as the data-aware export, but in WYSIWYG mode and through
        /// GridHelper.ExportToExcel.
        /// </summary>
        private void vExportToXLSMenuItemFormatted_Click(object sender, EventArgs e)
        {
            #region Export to Excel formatted
            try
            {
                string fileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_" + this.Name + "_{0}.xlsx");
                if (fileName != "")
                {
                    Cursor vCurrentCursor = Cursor.Current;
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        try
                        {
                            DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
                            GridHelper.ExportToExcel(GridControl, fileName);
                        }
                        catch (Exception vException)
                        {
                            MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + vException.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    finally
                    {
                        Cursor.Current = vCurrentCursor;
                    }
                }
            }
            catch (Exception vException)
            {
                System.Windows.Forms.MessageBox.Show("Error when exporting to Excel.  Error message: " + vException.Message,
                     "Error during Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            #endregion
        }

        /// <summary>
        /// Writes a time-stamped temporary .pdf file through GridUtil.ExportGridToPdf. It runs only
        /// when raised by a menu item and has no error handling of its own.
        /// </summary>
        private void vExportToPdfMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem dxMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                string fileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_" + this.Name + "_{0}.pdf");
                GridUtil.ExportGridToPdf(cGridControl, fileName);
            }
        }

        /// <summary>
        /// Opens the grid editor form for cGridView as a modal dialog and disposes it afterwards.
        /// </summary>
        private void vGridViewPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                BRAVEBEX.Proteus.Configuration.Editors.GridEditorForm vPdsGridEditorForm = new BRAVEBEX.Proteus.Configuration.Editors.GridEditorForm(cGridView, true);
                vPdsGridEditorForm.ShowDialog(this);
                vPdsGridEditorForm.Dispose();
            }
        }

        /// <summary>
        /// Styles a data cell from a companion column named "_CellFormat_" plus the cell's field
        /// name. For field Price, the display text of _CellFormat_Price in the same row is parsed
        /// as a serialized appearance, based on the current font, and combined into the cell's
        /// appearance. A missing companion column or empty text leaves the cell as it is, and
        /// errors are logged. Group rows and other negative handles are skipped.
        /// </summary>
        private void cGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                try
                {
                    DevExpress.XtraGrid.Views.Grid.GridView vGrid = (sender as DevExpress.XtraGrid.Views.Grid.GridView);
                    GridColumn vColumn = e.Column;
                    string vColumnName = "_CellFormat_" + vColumn.FieldName;
                    // The indexer gives null for an unknown name and Contains(null) is false, so
                    // this tests whether the companion column exists.
                    if (vGrid.Columns.Contains(vGrid.Columns[vColumnName]))
                    {
                        string vCellFormat = vGrid.GetRowCellDisplayText(e.RowHandle, vGrid.Columns[vColumnName]);
                        if (vCellFormat.Length > 0)
                            e.Appearance.Combine(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vCellFormat, e.Appearance.Font));
                    }
                }
                catch (Exception vEx)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "GridView_RowCellStyle Failed : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vEx));
                }
            }
        }

        /// <summary>
        /// Applies the same scheme to whole data rows, using a single "_RowFormat" column.
        /// </summary>
        private void cGridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // here we have the opportunity to override the row-based style with cell-based style for a specific column.
                try
                {
                    DevExpress.XtraGrid.Views.Grid.GridView vGrid = (sender as DevExpress.XtraGrid.Views.Grid.GridView);
                    if (vGrid.Columns.Contains(vGrid.Columns["_RowFormat"]))
                    {
                        string vRowFormat = vGrid.GetRowCellDisplayText(e.RowHandle, vGrid.Columns["_RowFormat"]);
                        if (vRowFormat.Length > 0)
                            e.Appearance.Combine(GeneralUtil.GetAppearanceFromSerializedString(vRowFormat, e.Appearance.Font));
                    }
                }
                catch (Exception vEx)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "GridView_RowStyle Failed : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vEx));
                }
            }
        }

        /// <summary>
        /// Supplies tooltips for cGridControl only. Over a data cell, a companion column named
        /// "_ToolTip_" plus the field name holds a format string that GridUtil.GetFormattedString
        /// fills from the row. The result becomes an HTML tooltip titled with the column caption.
        /// Cells without a companion column, and group rows, get no tooltip. Over a row outside a
        /// cell, the tooltip shows the row number, the group row text or "Filter Row".
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != cGridControl) return;
            ToolTipControlInfo info = null;
            try
            {
                QSGridViewData view = cGridView;
                if (view == null) return;
                GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell)
                {
                    if (hitInfo.RowHandle >= 0)
                    {
                        #region Tooltip - override on cell data
                        // Override tooltip on column with the tooltip held in another field in the datasource
                        try
                        {
                            int vRow = hitInfo.RowHandle;
                            GridColumn vColumn = hitInfo.Column;
                            GridColumn vToolTipColumn = view.Columns.ColumnByFieldName("_ToolTip_" + vColumn.FieldName);
                            string vToolTipText = "";
                            string vFormatStr = "";
                            if (vToolTipColumn != null)
                            {
                                vFormatStr = view.GetRowCellValue(vRow, vToolTipColumn).ToString();
                                vToolTipText = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(view, vRow, vFormatStr);
                                // Once the text ends with " 00:00:00", Replace removes every
                                // occurrence, so midnight times are dropped from all date values
                                // in the text.
                                if (vToolTipText.EndsWith(" 00:00:00")) vToolTipText = vToolTipText.Replace(" 00:00:00", "");
                                if (!string.IsNullOrEmpty(vToolTipText))
                                {
                                    info = new ToolTipControlInfo(hitInfo.Column, vToolTipText, "<b>Tooltip for column: " + vColumn.GetCaption() + "</b>", false, ToolTipIconType.Information, DefaultBoolean.True);
                                    e.Info = info;
                                }
                                // With a companion column present, the handler ends here even when
                                // the text came out empty.
                                return;
                            }
                        }
                        // ---------------
                        catch (Exception)
                        {
                        }

                        #endregion
                    }
                    return;
                }

                // === Standard tool tips ===
                // These are still controlled via the regular ways
                if (hitInfo.Column != null)
                {
                    info = new ToolTipControlInfo(hitInfo.Column, "Column tooltip");
                    return;
                }
                if (hitInfo.HitTest == GridHitTest.GroupPanel)
                {
                    info = new ToolTipControlInfo(hitInfo.HitTest, "Group panel");
                    return;
                }
                if (hitInfo.HitTest == GridHitTest.Row)
                {
                    // The row number is the handle plus 1, so handle 0 shows "Row number: 1".
                    string vHitText = "Row number: " + (hitInfo.RowHandle + 1).ToString();
                    if (hitInfo.RowHandle < 0)
                    {
                        // In a grouped view a negative handle is a group row, numbered by its
                        // absolute handle, so -3 shows "Group Row 3: " plus its text. Without
                        // grouping, the row is taken to be the filter row.
                        if (view.GroupCount > 0)
                            vHitText = string.Format("Group Row {0}: {1}", Math.Abs(hitInfo.RowHandle).ToString(), view.GetGroupRowDisplayText(hitInfo.RowHandle));
                        else
                            vHitText = "Filter Row";
                    }
                    // The object key, "Row" plus the handle, differs for each row, so the
                    // controller treats each row as a new tooltip target.
                    info = new ToolTipControlInfo(GridHitTest.Row.ToString() + hitInfo.RowHandle.ToString(), vHitText);
                    e.Info = info;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Rebuilds the group summaries from the constructor's definitions. With none defined, it
        /// returns before clearing, so the existing summaries stay. SummaryType is parsed by name,
        /// ignoring case. An item whose type name is unknown is logged and skipped while the rest
        /// are still added.
        /// </summary>
        public void CreateGroupSummaryItems()
        {
            if (gGroupSummaryItems.Count == 0) return;
            cGridView.GroupSummary.Clear();
            foreach (BRAVEBEX.Proteus.Configuration.Data.GroupSummaryItem vSummaryItem in gGroupSummaryItems)
            {
                try
                {
                    GridGroupSummaryItem vGridGroupSummaryItem = new GridGroupSummaryItem()
                    {
                        FieldName = vSummaryItem.FieldName,
                        Tag = vSummaryItem.FieldName,
                        SummaryType = (DevExpress.Data.SummaryItemType)Enum.Parse(typeof(DevExpress.Data.SummaryItemType), vSummaryItem.SummaryType.ToString(), true),
                        DisplayFormat = vSummaryItem.DisplayFormat
                    };
                    cGridView.GroupSummary.Add(vGridGroupSummaryItem);
                }
                catch (Exception vEx)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "CreateGroupSummaryItems Failed : " + vSummaryItem.DisplayFormat + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vEx));
                }
            }
        }

        /// <summary>
        /// Writes the whole DataTable behind the grid, with its schema, to pPath, or to the temp
        /// folder when pPath is empty. ".xml" is appended when missing, and the name without it
        /// becomes the table name, so "orders" writes orders.xml with table name orders; the rename
        /// stays on the DataTable. Grid filtering does not apply. Returns false when there is no
        /// DataView or on an error, and shows messages only when pShowMessage is true.
        /// </summary>
        public bool ExportToXml(string pPath, string pFileName, bool pShowMessage)
        {
            try
            {
                string vPath = pPath;
                string vFileName = pFileName;
                if (!vFileName.EndsWith(".xml")) vFileName = vFileName + ".xml";
                string vTableName = Path.GetFileNameWithoutExtension(vFileName);

                if (string.IsNullOrEmpty(vPath)) vPath = Path.GetTempPath();
                string vFullPath = Path.Combine(vPath, vFileName);

                DataView vDataView = GetGridViewDataSource(cGridControl.DataSource);
                if (vDataView != null)
                {
                    DataTable vDataTable = vDataView.Table;
                    vDataTable.TableName = vTableName;
                    // WriteSchema puts the schema inline in the file, and false for hierarchy
                    // writes this table only, without related child tables.
                    vDataTable.WriteXml(vFullPath, XmlWriteMode.WriteSchema, false);
                    if (pShowMessage)
                        MessageBox.Show("Xml file created successfully:" + "\r\n" + vFullPath, "Export succeeded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                {
                    if (pShowMessage)
                        MessageBox.Show("No data in grid to export!", "No data to export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch (Exception vException)
            {
                if (pShowMessage)
                    MessageBox.Show("Error message: " + vException.Message, "Export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Exports the view to CSV, writes Schema.ini for it into the same folder, replacing any
        /// Schema.ini already there, and optionally opens the CSV with its default program. Any
        /// failure returns false without saying which step failed, and a CSV written before the
        /// failure stays.
        /// </summary>
        public bool ExportToCsvWithSchemaINI(string pPath, string pFileName, bool pOpenFile)
        {
            try
            {
                string vPath = pPath;
                if (string.IsNullOrEmpty(vPath)) vPath = Path.GetTempPath();
                string vFullFilename = Path.Combine(vPath, pFileName);
                cGridView.ExportToCsv(vFullFilename);
                WriteSchemaINIFromGridView(vPath, pFileName);
                if (pOpenFile) System.Diagnostics.Process.Start(vFullFilename);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The file is always named Schema.ini in the target folder, and its section names
        /// pFileName, which must be the CSV's file name for the two to belong together.
        /// </summary>
        public bool WriteSchemaINIFromGridView(string pPath, string pFileName)
        {
            try
            {
                string vPath = pPath;
                if (string.IsNullOrEmpty(vPath)) vPath = Path.GetTempPath();
                string vFullFilename = Path.Combine(vPath, "Schema.ini");
                File.WriteAllText(vFullFilename, GetSchemaINIContentFromGridView(pFileName));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The header "[[FILENAME]]" becomes "[out.csv]" for pFileName "out.csv". Columns are
        /// numbered from 1 in visible order, as the CSV export writes them. Types other than
        /// those listed, such as Decimal or Int64, are written as Text.
        /// </summary>
        public string GetSchemaINIContentFromGridView(string pFileName)
        {
            // The ini states that the first line holds column names and that fields are separated
            // by ';'.
            string vResult = "[[FILENAME]]" +
                             "\r\nColNameHeader=True" +
                             "\r\nFormat=Delimited(;)";

            for (int i = 0; i < cGridView.VisibleColumns.Count; i++)
            {
                GridColumn vColumn = cGridView.VisibleColumns[i];
                string vColumnType = "Text";
                // Types are mapped by exact type name, with Int32 written as Long and DateTime as
                // Date. Example: visible columns Name of type String and Qty of type Int32 give
                // "Col1=Name Text" and "Col2=Qty Long".
                if (vColumn.ColumnType.Name == "String") vColumnType = "Text";
                if (vColumn.ColumnType.Name == "Int32") vColumnType = "Long";
                if (vColumn.ColumnType.Name == "Double") vColumnType = "Double";
                if (vColumn.ColumnType.Name == "Single") vColumnType = "Single";
                if (vColumn.ColumnType.Name == "DateTime") vColumnType = "Date";
                if (vColumn.ColumnType.Name == "Boolean") vColumnType = "Boolean";

                vResult = vResult + "\r\nCol" + (i + 1).ToString() + "=" + vColumn.FieldName + " " + vColumnType;
            }
            vResult = vResult.Replace("[FILENAME]", pFileName);

            return vResult;
        }

        /// <summary>
        /// Blocks editing of locked cells in PDSTableRow rows; rows of other types are never
        /// blocked. A true bool in the table's RowLocked_Column locks the whole row. Otherwise, a
        /// cell-lock column named "_rowlocked_" plus the focused field, compared ignoring case,
        /// decides: for field Price, a column _RowLocked_Price holding true cancels the editor.
        /// Values that are not bool, such as DBNull, count as unlocked.
        /// </summary>
        private void cGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            if (vGridView.GetFocusedDataRow() is PDSTableRow)
            {
                PDSTableRow vPDSTableRow = (PDSTableRow)vGridView.GetFocusedDataRow();
                if (vPDSTableRow == null)
                    return;
                bool vIsRowLocked = false;

                if (vPDSTableRow.GetPDSTable.RowLocked_Column != null)
                {
                    object vVal = vPDSTableRow[vPDSTableRow.GetPDSTable.RowLocked_Column];
                    if (vVal is bool) vIsRowLocked = (bool)vVal;
                }
                if (!vIsRowLocked && vGridView.FocusedColumn != null && vPDSTableRow.GetPDSTable.CellLocked_Columns.Count > 0)
                {
                    string vFieldLower = vGridView.FocusedColumn.FieldName.ToLower();
                    foreach (DataColumn vDataColumn in vPDSTableRow.GetPDSTable.CellLocked_Columns)
                    {
                        string vDataColumnLower = vDataColumn.ColumnName.ToLower();
                        string vSearchStr = "_rowlocked_" + vFieldLower;
                        if (vDataColumnLower == vSearchStr)
                        {
                            object vVal = vPDSTableRow[vDataColumn];
                            if (vVal is bool) vIsRowLocked = (bool)vVal;
                            break;
                        }
                    }
                }
                e.Cancel = vIsRowLocked;
            }
        }

        /// <summary>
        /// Level 0, the outermost group, uses the first style, and levels past the end of the array
        /// keep their default look. Each style is parsed against the footer panel font and combined
        /// into the level appearance; parse errors are logged.
        /// </summary>
        private void cGridView_GroupLevelStyle(object sender, DevExpress.XtraGrid.Views.Grid.GroupLevelStyleEventArgs e)
        {
            if (gGroupLevelStyles == null || gGroupLevelStyles.Length == 0) return;
            try
            {
                if (e.Level < gGroupLevelStyles.Length)
                    e.LevelAppearance.Combine(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(gGroupLevelStyles[e.Level], ((DevExpress.XtraGrid.Views.Grid.GridView)sender).Appearance.FooterPanel.Font));
            }
            catch (Exception vEx)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", LogInfoType.Error, "GroupLevelStyle Failed. Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vEx));
            }
        }

        /// <summary>
        /// Delegates to GridUtil.SetFontSize; the keyboard shortcuts in CGridView_KeyDown call it
        /// with a relative step of 1 or with a reset to 10.
        /// </summary>
        public void SetFontSize(float pFontSize, bool pRelativeCurrent, bool pResetFont)
        {
            QSGridViewData vGridView = cGridView;
            BRAVEBEX.Proteus.Util.GridUtil.SetFontSize(vGridView, pFontSize, pRelativeCurrent, pResetFont);
        }

        /// <summary>
        /// Changes the display format of the first group summary item for pFieldName. Returns false
        /// when the view has no such column, when no summary exists for it, or on an error.
        /// Brackets become braces, so "[0:n2]" is stored as "{0:n2}".
        /// </summary>
        public bool SetGroupSummaryDisplayFormat(string pFieldName, string pDisplayFormat)
        {
            try
            {
                GridColumn vGridColumn = cGridView.Columns.ColumnByFieldName(pFieldName);
                if (vGridColumn == null)
                    return false;
                var v = cGridView.GroupSummary.Where((mv) => mv.FieldName == pFieldName).Select((mv)=>mv).FirstOrDefault();
                if (v == null)
                    return false;
                v.DisplayFormat = pDisplayFormat.Replace("[", "{").Replace("]", "}");
                return true;
            }
            catch { return false; }
        }

    }
}
