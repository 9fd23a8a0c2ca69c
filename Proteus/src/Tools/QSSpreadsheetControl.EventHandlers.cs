/*
 * Event handlers for a spreadsheet user control. They route button clicks, double clicks, key
 * presses and the context menu to refresh, load, save, zoom and print helpers, and they push cell
 * edits back into a bound data model. Edits are mapped through one of two sets of lookup
 * dictionaries. The gMPP lookups map sheet rows and columns to keys and fields; the gGrid lookups
 * map sheet rows and columns to rows and columns of gGridView. Double clicks on a generated
 * completion matrix find the clicked item in a completion table kept in the worksheet Tag. Saving
 * and loading use the names or expressions held in gFileNameSave and gFileNameLoad.
 */
namespace Proteus.Tools
{
    using DevExpress.Spreadsheet;
    using DevExpress.XtraSpreadsheet;
    using BRAVEBEX.Proteus.Configuration;
    using BRAVEBEX.Proteus.Data.Data;
    using BRAVEBEX.Proteus.Util;
    using BRAVEBEX.QA;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Use to change the value of a Bookmark cell in a spreadsheet
        /// </summary>
        /// <param name="pBookmark">Bookmark Name</param>
        /// <param name="pValue">New cell value.</param>
        /// <param name="pAppearanceString">null, "number", "currency", "percent", "fraction0", "fraction1", "fraction2", "float0", "float1", "float2", "float3", "float4", "date", "righttwoarrow", "downfourarrow", "currenttwoarrow</param>
        public void SetCellValue(string pBookmark, object pValue, string pAppearanceString)
        {
            // Any failure, such as a bookmark that does not resolve to a range, is swallowed, so
            // the call then does nothing.
            try
            {
                // Only the top-left cell of the bookmarked range is written; [0, 0] is relative to
                // the range, not the sheet.
                Cell lCell = this.Worksheet.Range[pBookmark][0, 0];
                this.SetCellValue(lCell, pValue, pAppearanceString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Show run evaluation on information label double click
        /// </summary>
        private void cInfoLabel_DoubleClick(object sender, System.EventArgs e)
        {
            // The current cursor is kept so it can be put back once evaluation finishes.
            Cursor tempCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            GeneralUtil.EvaluateAllExpressions(this.gActionExpression);
            Cursor.Current = tempCursor;
        }

        private void cBtnRefresh_Click(object sender, EventArgs e)
        {
            this.DoRefreshData();
        }

        private void cBtnLoad_Click(object sender, System.EventArgs e)
        {
            this.OpenCurrentFile(false);
        }

        private void cSpreadsheetControl_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.gCompletionMatrixHasBeenGenerated)
            {
                // The table is read again from Worksheet.Tag on every double click, so it must
                // have been stored there when the matrix was generated.
                this.gCompletionTable = (Proteus.Data.CompletionTable)this.Worksheet.Tag;
                // Clicks on or above the upper-left row, or left of its column, are headers and
                // are ignored.
                if (this.SpreadsheetControl.ActiveCell.RowIndex <= this.gCMDataULCell.RowIndex || this.SpreadsheetControl.ActiveCell.ColumnIndex < this.gCMDataULCell.ColumnIndex)
                {
                    return;
                }
                // Data rows start one row below the upper-left cell. With the upper-left cell at
                // row 3, active row 5 gives table row 1. Columns have no extra offset: with the
                // upper-left column at 4, active column 7 gives list index 3.
                Proteus.Data.CompletionDataRow currentRow = (Proteus.Data.CompletionDataRow)this.gCompletionTable.Rows[this.cSpreadsheetControl.ActiveCell.RowIndex - this.gCMDataULCell.RowIndex - 1];
                Proteus.Data.CompletionCellData currentCell = currentRow.CompletionCellDataList[this.cSpreadsheetControl.ActiveCell.ColumnIndex - this.gCMDataULCell.ColumnIndex];
                if (currentCell != null)
                {
                    string dblClickExpression = currentCell.DblClickExpression;
                    // An empty expression becomes the bare prefix, which shows details using child
                    // relation 0 and the child table's unique ID column.
                    if (string.IsNullOrEmpty(dblClickExpression))
                        dblClickExpression = "ShowDetails:";
                    if (dblClickExpression.StartsWith("ShowDetails:"))
                    {
                        string lUniqueIDColumnName = ((BRAVEBEX.Proteus.Data.Data.QSBaseTable)this.gPDSTable).Column_UniqueID;
                        string lUniqueIDColumnValue = currentCell.UniqueValue.ToString();
                        // The text after the prefix may take the form "index;expression". For
                        // example "ShowDetails: 2; Name" gives relation index 2 and expression
                        // "Name". Without a ';', the whole text is the expression and the index
                        // stays 0.
                        string lUberEntityExpression = dblClickExpression.Substring("ShowDetails:".Length).Trim();
                        int lChildRelationIndex = 0;
                        int pos = lUberEntityExpression.IndexOf(";");
                        if (pos > -1)
                        {
                            lChildRelationIndex = GeneralUtil.SafeConvertToInt(lUberEntityExpression.Substring(0, pos).Trim(), 0);
                            lUberEntityExpression = lUberEntityExpression.Substring(pos + 1).Trim();
                        }

                        // Details are shown only when the table has child relations. The chosen
                        // index must lie within ChildRelations, or the indexer throws.
                        if (((DataTable)this.gPDSTable).ChildRelations.Count > 0)   //there is a child table which describes the dbl-clicked value
                        {
                            BRAVEBEX.Proteus.Data.Data.PDSTable lChildTable = (BRAVEBEX.Proteus.Data.Data.PDSTable)((DataTable)this.gPDSTable).ChildRelations[lChildRelationIndex].ChildTable;
                            if (lChildTable != null)
                            {
                                if (string.IsNullOrEmpty(lUberEntityExpression))
                                    lUberEntityExpression = ((BRAVEBEX.Proteus.Data.Data.QSBaseTable)lChildTable).Column_UniqueID;
                                // The filter selects child rows whose parent ID equals the clicked
                                // cell's unique value. Single quotes are doubled so a value
                                // containing an apostrophe stays inside the quoted literal of the
                                // filter expression.
                                string lFilter = lChildTable.Column_ParentID + "='" + lUniqueIDColumnValue.Replace("'", "''") + "'";
                                // The grid is sorted by the child's unique ID column. Its layout
                                // path combines the repository path with the parent table name, so
                                // each table has its own layout file.
                                BRAVEBEX.Proteus.Util.DataLayoutHelper.GridViewer(
                                    lChildTable.GetFilteredAndSortedDataView(lFilter, ((BRAVEBEX.Proteus.Data.Data.QSBaseTable)lChildTable).Column_UniqueID)
                                    , "Details behind cell: " + currentCell.CellText
                                    , lUberEntityExpression, 700, 600
                                    , System.IO.Path.Combine(BRAVEBEX.Proteus.Configuration.Repository.Current.RepositoryPath
                                    , "Completion_" + this.gPDSTable.Name + ".proteusgridlayout"));
                            }
                        }
                    }
                    else
                        BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(dblClickExpression);
                }
            }
        }

        private void cSpreadsheetControl_PopupMenuShowing(object sender, DevExpress.XtraSpreadsheet.PopupMenuShowingEventArgs e)
        {
            // Items are added every time the menu opens. BeginGroup puts a separator before Save
            // As, setting these entries apart from the items already in the menu.
            DevExpress.Utils.Menu.DXMenuItem lSaveAs = new DevExpress.Utils.Menu.DXMenuItem("Save As..", this.SaveAs);
            lSaveAs.BeginGroup = true;
            e.Menu.Items.Add(lSaveAs);

            // Only Save to File and Open File depend on flags; every other entry is always added.
            if (this.gShowSaveMenu)
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Save to File", this.Save_Click));
            if (this.gShowLoadMenu)
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Open File", this.Open_Click));
            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Refresh", this.RefreshData));
            DevExpress.Utils.Menu.DXMenuItem lOpenInExcel = new DevExpress.Utils.Menu.DXMenuItem("Open in Excel", this.OpenInExcel);
            lOpenInExcel.BeginGroup = true;
            e.Menu.Items.Add(lOpenInExcel);
            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zoom In", this.ZoomIn));
            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zoom Out", this.ZoomOut));
            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Print", this.PrintSheet));
        }

        private void SaveAs(object sender, System.EventArgs e)
        {
            // The parent control is passed as the owner of the save dialog.
            cSpreadsheetControl.SaveDocumentAs(this.Parent);
        }

        private void cBtnSave_Click(object sender, EventArgs e)
        {
            // The toolbar button, the context menu and Ctrl+S all end in Save_Click.
            this.Save_Click(sender, EventArgs.Empty);
        }

        private void Save_Click(object sender, System.EventArgs e)
        {
            try
            {
                string lFileName = "";
                // An "Expression:" setting saves by evaluating an expression instead of writing a
                // file. The expression gets the entity ID as a prefix unless it is empty, contains
                // <NEWEXPR>, or already starts with that prefix. For example, entity "E1" and
                // "Save()" become "E1.Save()".
                if (this.gFileNameSave.StartsWith("Expression:"))
                {
                    string strExpr = this.gFileNameSave.Substring("Expression:".Length);
                    if(!string.IsNullOrEmpty(strExpr) && !strExpr.Contains("<NEWEXPR>") && !strExpr.StartsWith(this.gEntityID + "."))
                    {
                        strExpr = this.gEntityID + "." + strExpr;
                    }
                    // Returning here means no document is written in expression mode.
                    GeneralUtil.EvaluateAllExpressions(strExpr);
                    return;
                }
                else
                {
                    // Any other setting is evaluated; a result that is not a string becomes null
                    // through the as cast.
                    lFileName = Repository.Current.Evaluate(this.gFileNameSave) as string;
                }
                // A null or empty name, or the literal "<ASK>", opens the Save As dialog; any
                // other name is saved directly.
                if (string.IsNullOrEmpty(lFileName) || lFileName == "<ASK>")
                {
                    cSpreadsheetControl.SaveDocumentAs(this.Parent);
                }
                else
                    cSpreadsheetControl.SaveDocument(lFileName);
            }
            catch (System.Exception ex)
            {
                // Errors are logged and not rethrown, so a failed save leaves the control usable.
                Log.AddLogMessage(LogInfoType.ERROR, ex.Message);
            }
        }

        private void Open_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog lFileDlg = new OpenFileDialog();
            lFileDlg.Title = "Open file";
            lFileDlg.Filter = "xlsx Files (*.xlsx)|*.xlsx|All Excel files (*.xl*)|*.xl*";
            // The dialog opens with the last loaded file name filled in.
            lFileDlg.FileName = gFileNameLoad;
            lFileDlg.DefaultExt = "xlsx";
            if (lFileDlg.ShowDialog(this.Parent) != DialogResult.Cancel)
            {
                // CheckFileExists is the dialog's setting, which defaults to true, not a test run
                // on the chosen file. With the default, the selected name is always taken.
                if (lFileDlg.CheckFileExists)
                    gFileNameLoad = lFileDlg.FileName;
                else
                    return;
                if (!string.IsNullOrEmpty(this.gFileNameLoad))
                    cSpreadsheetControl.LoadDocument(gFileNameLoad);
            }

        }

        private void cSpreadsheetControl_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes the modifier keys, so only these exact combinations match;
            // Ctrl+Shift+plus, for example, does not.
            if (e.KeyData == (Keys.Oemplus | Keys.Control))
            {
                ZoomIn(null, EventArgs.Empty);
                e.Handled = true;
            }
            else if (e.KeyData == (Keys.OemMinus | Keys.Control))
            {
                ZoomOut(null, EventArgs.Empty);
                e.Handled = true;
            }
            else if (e.KeyData == (Keys.S | Keys.Control))
            {
                this.Save_Click(null, EventArgs.Empty);
                e.Handled = true;
            }
            else
                e.Handled = false;
        }



        /// <summary>
        /// Spreadsheet cell has been altered
        /// </summary>
        private void cSpreadsheetControl_CellValueChanged(object sender, DevExpress.XtraSpreadsheet.SpreadsheetCellEventArgs e)
        {
            try
            {
                // MPP mode is checked first. When both flags are set, edits never reach the grid.
                if (this.gMPPHasBeenInitialized)
                {
                    // Edits to cells missing from either lookup are ignored.
                    if (this.gMPPColumnIndexLookup.ContainsKey(e.Cell.ColumnIndex) && this.gMPPRowIndexLookup.ContainsKey(e.Cell.RowIndex))
                    {
                        // Columns at or right of gMPPLeftMostColIndex are value columns. Their
                        // field name, key offset and data type are stored in fields before
                        // UpdateMPPCell runs, so those fields describe the edited column. Columns
                        // to the left go to UpdateMPPRowCell with their field name.
                        if (e.Cell.ColumnIndex >= this.gMPPLeftMostColIndex)
                        {
                            this.gMPPField_ValueFieldName = this.gMPPColumnIndexLookup[e.Cell.ColumnIndex].FieldName.Trim();
                            this.gMPPColumnKeyOffset = this.gMPPColumnIndexLookup[e.Cell.ColumnIndex].KeyColumnOffset;
                            this.gMPPValueFieldDataType = this.gMPPColumnIndexLookup[e.Cell.ColumnIndex].ColumnDataType;
                            this.UpdateMPPCell(gMPPColumnIndexLookup[e.Cell.ColumnIndex].KeyValue, gMPPRowIndexLookup[e.Cell.RowIndex], e.Cell);
                        }
                        else
                            this.UpdateMPPRowCell(this.gMPPColumnIndexLookup[e.Cell.ColumnIndex].FieldName, gMPPRowIndexLookup[e.Cell.RowIndex], e.Cell);
                    }
                }
                else if (this.gGridHasBeenInitialized)
                {
                    // Rows that were never indexed are ignored.
                    if (this.gGridRowIndexLookup.ContainsKey(e.Cell.RowIndex))//check if row number has been previously indexed
                    {
                        if (this.gGridColumnLookup.ContainsKey(e.Cell.ColumnIndex)) //check is column number has been previously indexed
                        {
                            // A row mapped to -1 is the placeholder for a new row, so typing there
                            // appends one. The row index is read before AddNewRow: with RowCount 5
                            // and sheet row 10 as placeholder, row 10 maps to 4 and row 11 becomes
                            // the new -1 placeholder.
                            if (gGridRowIndexLookup[e.Cell.RowIndex] == -1) // check if row needs to be added
                            {
                                gGridRowIndexLookup.Remove(e.Cell.RowIndex);
                                gGridRowIndexLookup.Add(e.Cell.RowIndex,gGridView.RowCount - 1);
                                gGridRowIndexLookup.Add(e.Cell.RowIndex + 1, -1);
                                gGridView.AddNewRow();
                                // Only the edited column is set on the new row before it is
                                // committed.
                                gGridView.SetFocusedRowCellValue(gGridColumnLookup[e.Cell.ColumnIndex],e.Cell.Value.ToObject());
                                gGridView.UpdateCurrentRow();
                            }
                            else
                                this.UpdateGridCell(gGridRowIndexLookup[e.Cell.RowIndex], gGridColumnLookup[e.Cell.ColumnIndex], e.Value.ToObject()); // push data into cell content
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception object is logged along with the message, so the edit handler never
                // throws back into the spreadsheet control.
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.ERROR, "Error in Spreadsheet_CellValueChanged: " + ex.Message, ex);

            }
        }

        /// <summary>
        /// Allow changes to a cell (just a small part of the grid displayed);
        /// </summary>
        private void cSpreadsheetControl_CellBeginEdit(object sender, DevExpress.XtraSpreadsheet.SpreadsheetCellCancelEventArgs e)
        {
            // Edits are blocked only in MPP mode, and only outside indexed cells; in every other
            // mode any cell may be edited.
            if (this.gMPPHasBeenInitialized)
            {
                bool tempChangeCanBeMade = this.gMPPColumnIndexLookup.ContainsKey(e.Cell.ColumnIndex) && this.gMPPRowIndexLookup.ContainsKey(e.Cell.RowIndex);
                e.Cancel = !(tempChangeCanBeMade);
            }
        }

        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
