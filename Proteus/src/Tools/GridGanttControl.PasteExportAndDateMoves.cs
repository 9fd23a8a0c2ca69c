/*
 * Handles the context-menu commands of the grid/Gantt control: column formatting, pasting one
 * value into a whole column, expanding or collapsing levels, exporting the grid, and moving the
 * dates of selected rows. Each handler reads its context from the clicked DXMenuItem's Tag, which
 * may be a MenuColumnInfo, a GridView, a signed int or an ExcelExport object, and then passes it
 * to a worker method. Copy and paste of formatting share the gCopyFormatFromColumn field, so a
 * copy must come before a paste. The date commands all set MultiPDSTableRowValueChanged, change
 * each selected row through SetNewStartFinish, raise PDSTableRowValueChanged once with the changed
 * rows, clear the flag and then redraw the Gantt. SetNewStartFinish keeps gGanttDataTable in step
 * with the PDS rows, and gCalendars supplies each row's calendar for the workday arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Charts;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Base;
using System.Data;

using System.Linq;
using DevExpress.Spreadsheet;
using DevExpress.Utils.Menu;
using Proteus.Util;
using Proteus.Data;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using DevExpress.Office.Utils;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        /// <summary>
        /// Opens a ConditionsEditor modally for the column named in the menu item's MenuColumnInfo
        /// tag, owned by this control. The GridView must be non-null, but the column itself is
        /// passed on unchecked.
        /// </summary>
        private void vCondFormatMenuItemMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    // The tag must be a MenuColumnInfo; any other non-null tag makes this cast
                    // throw InvalidCastException.
                    MenuColumnInfo MenuColumnInfo = (MenuColumnInfo)MenuItem.Tag;
                    GridColumn vColumn = MenuColumnInfo.Column;
                    GridView vView = MenuColumnInfo.GridView;
                    if ((vView != null))
                    {
                        ConditionsEditor aConditionsEditor = new ConditionsEditor(vColumn, this.FindForm());
                        aConditionsEditor.ShowDialog(this);
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed explicitly once the dialog returns.
                        aConditionsEditor.Dispose();
                    }
                }
            }
        }

        

        /// <summary>
        /// Writes pValue into pGridColumn on every row the view lists, validates each row and
        /// mirrors the change into gGanttDataTable. It acts only when the grid's DataSource is a
        /// DataView over a PDSTable and the view has at least one row; otherwise only the two
        /// timing lines are written.
        /// </summary>
        private void PasteValue(GridView pGridView, GridColumn pGridColumn, Object pValue)
        {
            // The stopwatch only feeds the Debug output at start and end; it does not change
            // behaviour.
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            System.Diagnostics.Debug.WriteLine(string.Format("PasteValue Start: {0} ms", sw.ElapsedMilliseconds));

            if (pGridView.GridControl.DataSource is DataView)
            {
                DataView aDataView = (DataView)pGridView.GridControl.DataSource;

                // loop through all rows - regardless of visiblilty
                if (pGridView.RowCount > 0)
                {
                    SetProgressCursor();
                    // Events are stopped for the whole bulk edit, so per-row change handling does
                    // not run once per row; StartEvents is called after the loop.
                    StopEvents();
                    PDSTable aPDSTable = (PDSTable)aDataView.Table;

                    // The grid column's FieldName is looked up as a caption in the PDSTable, and
                    // the DataColumn found is passed to SetModified for every row.
                    DataColumn aDataColumn = aPDSTable.FindColumnByCaption(pGridColumn.FieldName); 

                    for (int v = 0; v < pGridView.RowCount; v++)
                    {
                        // The loop index runs over the view's rows from 0 to RowCount-1 and is
                        // converted to a row handle, so the rows follow the view's current order.
                        int aRowHandle = pGridView.GetVisibleRowHandle(v);

                        // skip over invalid rows
                        if (aRowHandle != GridControl.InvalidRowHandle)
                        {
                            // A handle that has no data row behind it yields null here and is
                            // skipped by the next check.
                            PDSTableRow aPDSTableRow = (PDSTableRow) pGridView.GetDataRow(aRowHandle);

                            if (aPDSTableRow != null)
                            {
                                //set value in PDS data view
                                aPDSTableRow.SetValue(pGridColumn.FieldName, pValue);
                                // Marks the row modified for this field, passing the column and
                                // the value that were just set.
                                aPDSTableRow.SetModified(true, pGridColumn.FieldName, aDataColumn, pValue );

                                // this will check also if the dates have to be adjusted to the calendar attached to this activity
                                aPDSTableRow.ValidateData();
                                // Keeps the Gantt data table's copy of this row and field in step;
                                // this is skipped when no Gantt table exists.
                                if (gGanttDataTable != null) gGanttDataTable.SetDataRowValue(aPDSTableRow.RowID, pGridColumn.FieldName);
                            }
                        }
                    }
                    StartEvents();
                    RestoreProgressCursor();
                    // The Gantt series are rebuilt once, after all rows are written, instead of
                    // once per row.
                    CreateGanttSeries(pGridView);
                }
            }
            sw.Stop();
            System.Diagnostics.Debug.WriteLine(string.Format("PasteValue End: {0} ms", sw.ElapsedMilliseconds));

        }

        /// <summary>
        /// Copy-formatting only stores a reference to the source column in gCopyFormatFromColumn.
        /// Nothing is copied yet, so the paste later uses whatever settings that column has at
        /// paste time.
        /// </summary>
        private void vColumnCopyFormattingMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    MenuColumnInfo MenuColumnInfo = (MenuColumnInfo)MenuItem.Tag;
                    GridColumn vColumn = MenuColumnInfo.Column;
                    GridView vView = MenuColumnInfo.GridView;
                    if ((vView != null))
                    {
                        gCopyFormatFromColumn = vColumn;
                    }
                }
            }
        }

        /// <summary>
        /// Pastes the stored column's editing options, footer summary type and format, display
        /// format, and cell and header appearance onto the clicked column. It does nothing until
        /// copy-formatting has set gCopyFormatFromColumn. That field is not cleared afterwards, so
        /// the same source can be pasted onto several columns.
        /// </summary>
        private void vColumnPasteFormattingMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    MenuColumnInfo MenuColumnInfo = (MenuColumnInfo)MenuItem.Tag;
                    GridColumn vColumn = MenuColumnInfo.Column;
                    GridView vView = MenuColumnInfo.GridView;
                    if ((vView != null) && (gCopyFormatFromColumn != null))
                    {
                        // Paste Column Editing settings
                        vColumn.OptionsColumn.Assign(gCopyFormatFromColumn.OptionsColumn);

                        // Paste footer summary item settings
                        vColumn.SummaryItem.SummaryType = gCopyFormatFromColumn.SummaryItem.SummaryType;
                        vColumn.SummaryItem.DisplayFormat = gCopyFormatFromColumn.SummaryItem.DisplayFormat;

                        vColumn.DisplayFormat.Assign(gCopyFormatFromColumn.DisplayFormat);

                        vColumn.AppearanceCell.Assign(gCopyFormatFromColumn.AppearanceCell);
                        vColumn.AppearanceHeader.Assign(gCopyFormatFromColumn.AppearanceHeader);
                    }
                }
            }
        }

        /// <summary>
        /// Pastes the clipboard's text into the clicked column on all rows through PasteValue. The
        /// text is passed as a string, so any conversion to the column's type is left to
        /// PDSTableRow.SetValue.
        /// </summary>
        private void vPasteToAllRowsMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    MenuColumnInfo MenuColumnInfo = (MenuColumnInfo)MenuItem.Tag;
                    GridColumn vColumn = MenuColumnInfo.Column;
                    GridView vView = MenuColumnInfo.GridView;
                    
                    if ((vView != null))
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        // Only text content is accepted; any other clipboard format logs a warning
                        // and changes nothing.
                        if (data.GetDataPresent(DataFormats.Text))
                        {
                            string value = (string)data.GetData(DataFormats.Text);
                            PasteValue(vView, vColumn, value);
                        }
                        else
                        {
                            Log.AddLogMessage(GetLogSource(), LogInfoType.Warning, "PasteToAllRows: Could not retrieve data off the clipboard (not text).");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as pasting from the clipboard, except that the value comes from the MenuColumnInfo
        /// in the menu item's tag instead of from the clipboard.
        /// </summary>
        private void vPasteCellValueToAllRowsMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    MenuColumnInfo MenuColumnInfo = (MenuColumnInfo)MenuItem.Tag;
                    GridColumn vColumn = MenuColumnInfo.Column;
                    GridView vView = MenuColumnInfo.GridView;
                    Object vValue = MenuColumnInfo.Value;
                    if ((vView != null))
                    {
                        PasteValue(vView, vColumn, vValue);

                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the Gantt series from the top-most grid view of the current tab; when there is
        /// no such view, nothing happens.
        /// </summary>
        private void CreateGanttSeries()
        {
            GridView aGridView = GetTopMostGridViewInCurrentTab();
            if (aGridView != null)
            {
                CreateGanttSeries(aGridView);
            }
        }

        /// <summary>
        /// Expands or collapses the grid's child rows. The tag is a signed int: a positive value
        /// expands, a negative value collapses, and its absolute value minus one is the level.
        /// </summary>
        private void vExpandCollapseLevelMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    // Any exception is swallowed after the wait cursor is reset.
                    try
                    {
                        this.UseWaitCursor = true;

                        // The tag must be a boxed int for this unboxing cast.
                        int aLevel = (int)MenuItem.Tag;

                        bool expand = aLevel > 0;
                        // Example: a tag of 3 gives expand with level 2; a tag of -2 gives
                        // collapse with level 1.
                        int level = Math.Abs(aLevel) - 1;

                        GridView aGridView = GetTopMostGridViewInCurrentTab();
                        int aDataTabPage = gXtraTabControl1.SelectedTabPageIndex;
                        // The selected tab index is compared with the level. With tab index 1, a
                        // tag of 3 expands with aFinal true (2 > 1), and a tag of -2 collapses
                        // with aFinal true (1 == 1).
                        bool aFinal = expand ? level > aDataTabPage : level == aDataTabPage;
                        StopEvents();
                        GridUtil.ExpandCollapseChildRows(aGridView, expand, aFinal);
                        StartEvents();
                        // The series are rebuilt from the current tab's top-most view, the same
                        // view that was just expanded or collapsed.
                        CreateGanttSeries();
                        this.UseWaitCursor = false;
                    }
                    catch
                    {
                        this.UseWaitCursor = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a preconfigured custom export: the menu item's tag is an ExcelExport object, and
        /// its CreateReport does the work. Any error resets the wait cursor and is shown in an
        /// error message box.
        /// </summary>
        private void vCustomExcelExportMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sender is DXMenuItem)
                {
                    DXMenuItem MenuItem = (DXMenuItem)sender;

                    if (MenuItem.Tag != null)
                    {
                        ExcelExport aExcelExport = (ExcelExport)MenuItem.Tag;
               
                        if (aExcelExport != null)
                        {
                            this.UseWaitCursor = true;
                            aExcelExport.CreateReport();
                            this.UseWaitCursor = false;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                this.UseWaitCursor = false;
                MessageBox.Show("Error when Custom Export.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Exports the GridControl of the GridView in the menu item's tag to a temporary Excel file
        /// in data-aware mode.
        /// </summary>
        private void vExportToXLSMenuItemMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sender is DXMenuItem)
                {
                    DXMenuItem MenuItem = (DXMenuItem)sender;

                    if (MenuItem.Tag != null)
                    {

                        GridView aGrid = (GridView)MenuItem.Tag;

                        if (aGrid != null)
                        {
                            // The file name pattern is handed to
                            // GeneralUtil.GetTempFileNameWithTimeStamp; an empty result skips the
                            // export.
                            string s = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_{0}.[XLSEXT]");
                            if (s != "")
                            {
                                // DefaultExportType is a process-wide static setting, so it stays
                                // DataAware for later exports until another handler, such as the
                                // formatted export, sets WYSIWYG.
                                DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.DataAware;
                                GridUtil.ExportGridToExcel(aGrid.GridControl, s);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show("Error when exporting to Excel.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Exports the tagged grid in WYSIWYG mode to a timestamped .xlsx temporary file whose name
        /// includes this control's Name. The inner catch reports export failures as a warning. The
        /// outer catch reports anything else, including a sender or tag that is not of the expected
        /// type.
        /// </summary>
        private void vExportToXLSMenuItemFormatted_Click(object sender, System.EventArgs e)
        {
            try
            {
                string FileName = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_" + Name + "_{0}.xlsx");
                if (FileName != "")
                {
                    DXMenuItem aMenuItem = (DXMenuItem)sender;
                    
                    // The current cursor is saved so that the finally block can restore it whether
                    // or not the export throws.
                    Cursor curSor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    try
                    {
                        GridView aGrid = (GridView) aMenuItem.Tag;
                        DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
                        // This path uses GridHelper.ExportToExcel, whereas the data-aware export
                        // uses GridUtil.ExportGridToExcel.
                        GridHelper.ExportToExcel(aGrid.GridControl, FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error occurred during export to Excel." 
                                       + "\r\nMessage: " + ex.Message, "Export to Excel failed",
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {                      
                        Cursor.Current = curSor;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error when exporting to Excel.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the tagged GridView to a timestamped .csv temporary file with ";" as the
        /// separator and then opens that file through GeneralUtil.OpenFile.
        /// </summary>
        private void vExportToCSVMenuItemMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sender is DXMenuItem)
                {
                    DXMenuItem MenuItem = (DXMenuItem)sender;

                    if (MenuItem.Tag != null)
                    {
                        GridView aGrid = (GridView)MenuItem.Tag;

                        if (aGrid != null)
                        {
                            string s = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_{0}.csv");
                            if (s != "")
                            {
                                GridUtil.ExportGridViewToFile(aGrid, s, ";", true);
                                GeneralUtil.OpenFile(s);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show("Error when exporting to Excel.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The tag only has to be non-null; the grid that is exported is the current tab's top-most
        /// view, not the tag. The progress cursor is shown while ExportToMPXFile runs.
        /// </summary>
        private void vExportToMpxMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {

                    GridView aGridView = GetTopMostGridViewInCurrentTab();
                    if (aGridView != null)
                    {
                        SetProgressCursor();
                        ExportToMPXFile(aGridView, true);
                        RestoreProgressCursor();
                    }
                }
            }
        }

        /// <summary>
        /// Exports the current tab's top-most view with ExportToSPPFile. That view's Tag must be a
        /// PDSGridInfo.
        /// </summary>
        private void vExportToSPPMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    GridView aGridView = GetTopMostGridViewInCurrentTab();
                    if (aGridView != null)
                    {
                        PDSTable aPDSTable = ((PDSGridInfo)aGridView.Tag).PDSTable;
                        // The export needs both Column_Start and Column_Finish on the PDSTable; if
                        // either is null, an error box is shown instead.
                        if ((aPDSTable.Column_Start == null) || (aPDSTable.Column_Finish == null))
                            MessageBox.Show("Cannot be exported to Safran Planner, because no date fields have been set up for this DataSet...", "Sorry - Not possible", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            ExportToSPPFile(aGridView, true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes new Start and Finish values to a row with DoAdjustInvalidStartAndFinish switched
        /// off and switches it back on afterwards. Between the two writes, it pushes the row's
        /// start, finish and progress columns into gGanttDataTable. Unlike PasteValue, it does not
        /// check gGanttDataTable for null, so the Gantt table must exist. The result is always
        /// true.
        /// </summary>
        private bool SetNewStartFinish(PDSTableRow pPDSTableRow, DateTime pNewStart, DateTime pNewFinish)
        {
            bool Result = true;

            pPDSTableRow.DoAdjustInvalidStartAndFinish = false;
            pPDSTableRow.Start = pNewStart;
            pPDSTableRow.Finish = pNewFinish;

            //the data in the gannt datatable must also be synchronized with the pdstables, because
            //the gantt table is refreshing its data from the gantt chart facility

            gGanttDataTable.SetDataRowValue(pPDSTableRow.RowID, pPDSTableRow.Column_Start);
            gGanttDataTable.SetDataRowValue(pPDSTableRow.RowID, pPDSTableRow.Column_Finish);
            gGanttDataTable.SetDataRowValue(pPDSTableRow.RowID, pPDSTableRow.Column_Progress); 

            pPDSTableRow.DoAdjustInvalidStartAndFinish = true;

            return Result;
        }

        /// <summary>
        /// Moves the dates of the selected rows by pDays, forward or backward, using each row's
        /// calendar. It does nothing when pDays is 0 or the view is null. Rows whose Start is
        /// DateTime.MaxValue, whose Finish is DateTime.MinValue, or whose calendar is not found in
        /// gCalendars are left untouched and are not reported.
        /// </summary>
        public Boolean MoveXDays(GridView pGridView, Int32 pDays)
        {
            Boolean Result = false;

            if ((pDays != 0) && (pGridView != null))
            {
                List<PDSTableRow> aList = new List<PDSTableRow>();

                int[] a = pGridView.GetSelectedRows();
                // The RowIDs of moved rows are collected so that related tasks can be processed
                // after the loop.
                List<object> aRowIDs = new List<object>();

                if ((a != null) && (a.Length > 0))
                {
                    // we expect multi changes
                    MultiPDSTableRowValueChanged = true;
                    int aRowHandle = -(1);

                    for (int i = 0; i < a.Length; i++)
                    {
                        aRowHandle = a[i];
                        PDSTableRow aPDSTableRow = (PDSTableRow)pGridView.GetDataRow(aRowHandle);
                        if (aPDSTableRow != null)
                        {

                            DateTime aStart = aPDSTableRow.Start;
                            DateTime aFinish = aPDSTableRow.Finish;

                            // These starting values are replaced in both branches before they are
                            // used.
                            DateTime aNewStart = DateTime.MaxValue;
                            DateTime aNewFinish = DateTime.MinValue;

                            Calendar aCalendar = gCalendars.Find(aPDSTableRow.CalendarID, true);

                            if (aStart != DateTime.MaxValue && aFinish != DateTime.MinValue && aCalendar != null)
                            {
                                if (pDays > 0)
                                {
                                    // Forward move: the start goes pDays ahead on the calendar.
                                    // The size of that shift, measured by GetWorkingDays, is then
                                    // applied to the finish, so both ends move by the same amount.
                                    aNewStart = aCalendar.FindFirstWorkdayXDaysAhead(aStart, pDays);
                                    //Needed: Nr of workdays between New Start and Original Finish
                                    int aNrWorkDays = GetWorkingDays(aStart, aNewStart, aCalendar);
                                    aNewFinish = aCalendar.FindDateXWorkdaysFromDateY(aFinish, aNrWorkDays);

                                    //now calculate the number of days between NewStart and NewFinish 
                                    //We must be sure, that the number of nrworkdays is not less than the original number
                                    int aNewWorkDays = GetWorkingDays(aNewStart, aNewFinish, aCalendar);
                                    // If the new start-to-finish span measures less than the
                                    // shift, the start is recomputed back from the new finish by
                                    // the row's original start-to-finish span. Example: shift = 5,
                                    // new span = 3, original span = 8, so the start is set 8 back
                                    // from the new finish.
                                    if (aNewWorkDays < aNrWorkDays)
                                    {
                                        // the new finish is before the original finish !
                                        int aOrgTime = GetWorkingDays(aStart, aFinish, aCalendar);
                                        aNewStart = aCalendar.GetStartDateXWorkDaysFromDateY(aNewFinish, aOrgTime);
                                    }
                                }
                                else
                                {
                                    // Backward move: pDays is negative here. The shift is still
                                    // non-negative, because GetWorkingDays orders its two dates,
                                    // and the finish is moved back by that shift with
                                    // GetStartDateXWorkDaysFromDateY.
                                    aNewStart = aCalendar.FindFirstWorkdayXDaysAhead(aStart, pDays);
                                    int aNrWorkDays = GetWorkingDays(aStart, aNewStart, aCalendar);

                                    //Needed: Nr of workdays between New Start and Original Finish
                                    aNewFinish = aCalendar.GetStartDateXWorkDaysFromDateY(aFinish, aNrWorkDays);
                                    int aNewWorkDays = GetWorkingDays(aNewStart, aNewFinish, aCalendar);

                                    //now calculate the number of days between NewStart and NewFinish 
                                    //We must be sure, that the number of nrworkdays is not less than the original number
                                    if (aNewWorkDays < aNrWorkDays)
                                    {
                                        // the new finish is before the original finish !
                                        int aOrgTime = GetWorkingDays(aStart, aFinish, aCalendar);
                                        // In the backward case the start is kept and the finish is
                                        // recomputed forward from it by the original span.
                                        aNewFinish = aCalendar.FindDateXWorkdaysFromDateY(aNewStart, aOrgTime);
                                    }

                                }

                                SetNewStartFinish(aPDSTableRow, aNewStart, aNewFinish);

                                aList.Add(aPDSTableRow);
                                aRowIDs.Add(aPDSTableRow.RowID);
                            }
                            
                        }
                    }
                }

                // GetRelatedTasksFromTask runs only when at least one row moved, with the moved
                // rows' IDs and the shared calendars.
                if (aRowIDs.Count > 0) GetRelatedTasksFromTask(((PDSGridInfo)pGridView.Tag).PDSTable, aRowIDs, gCalendars);
                // The change event is raised once for the whole batch, even when the list is
                // empty, and before the multi-change flag is cleared.
                if (PDSTableRowValueChanged != null) { PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(aList)); }

                MultiPDSTableRowValueChanged = false;

                // The series are rebuilt from the current tab's top-most view, not necessarily
                // from pGridView.
                CreateGanttSeries();

            }
            return Result;
        }

        /// <summary>
        /// Asks for the number of days in a DialogMoveXDays and calls the public MoveXDays only
        /// when the dialog returns OK with a non-zero value.
        /// </summary>
        private Boolean MoveXDays(GridView pGridView)
        {
            Boolean Result = false;

            DialogMoveXDays dlg = new DialogMoveXDays();

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                int aDays = dlg.GetMoveDays;
                if (aDays != 0) Result = this.MoveXDays(pGridView, aDays);
            }
            return Result;
        }

        private void vMoveXDaysMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    // For the date commands, the menu item's tag is the GridView itself; any other
                    // non-null tag makes the cast throw.
                    GridView aGridView = (GridView)MenuItem.Tag;
                    if (aGridView != null)
                    {
                        this.MoveXDays(aGridView);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the selected rows to their stored _Original_Start and _Original_Finish. Rows
        /// whose ValidOriginalDates is false are skipped and are not included in the event list.
        /// </summary>
        public Boolean RestoreOriginalDays(GridView pGridView)
        {
            Boolean Result = false;

            if (pGridView != null)
            {
                List<PDSTableRow> aList = new List<PDSTableRow>();

                int[] a = pGridView.GetSelectedRows();

                if ((a != null) && (a.Length > 0))
                {
                    // we expect multi changes
                    MultiPDSTableRowValueChanged = true;
                    int aRowHandle = -(1);

                    for (int i = 0; i < a.Length; i++)
                    {
                        aRowHandle = a[i];
                        PDSTableRow aPDSTableRow = (PDSTableRow)pGridView.GetDataRow(aRowHandle);
                        if (aPDSTableRow != null)
                        {
                            if (aPDSTableRow.ValidOriginalDates)
                            {
                                DateTime NewStart = aPDSTableRow._Original_Start;
                                DateTime NewFinish = aPDSTableRow._Original_Finish;

                                SetNewStartFinish(aPDSTableRow, NewStart, NewFinish);
                                // SetModified(false) clears the row's modified state after the
                                // restore, so a restored row is not reported as changed by the
                                // move.
                                aPDSTableRow.SetModified(false);
                                System.Diagnostics.Debug.WriteLine("RestoreOriginalDays: " + aPDSTableRow.UniqueID + ":" + aPDSTableRow.RowState);
                                aList.Add(aPDSTableRow);
                            }                          
                        }
                    }

                    if (PDSTableRowValueChanged != null) PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(aList));

                    MultiPDSTableRowValueChanged = false;

                    // Here the chart is refreshed with RefreshData instead of rebuilding the
                    // series through CreateGanttSeries.
                    gGanttChartControl.RefreshData();
                }

            }
            return Result;
        }

        private void vRestoreOriginalDaysMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    GridView aGridView = (GridView)MenuItem.Tag;
                    if (aGridView != null)
                    {
                        this.RestoreOriginalDays(aGridView);
                    }
                }
            }
        }

        /// <summary>
        /// Sets each selected row's start and finish to a bounding range and returns how many rows
        /// were written. Each non-null selected row is written and counted, even when its dates do
        /// not change. No calendar is used, so the row's own span is not preserved. pGridView.Tag
        /// must be a PDSGridInfo.
        /// </summary>
        public int SetAsParentRange(GridView pGridView)
        {
            int Result = 0;

            if (pGridView != null)
            {
                PDSTable aPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

                int[] a = pGridView.GetSelectedRows();

                if (a != null && a.Length > 0 && aPDSTable != null)
                {
                    // we expect multi changes
                    MultiPDSTableRowValueChanged = true;

                    List<PDSTableRow> aList = new List<PDSTableRow>();

                    int aRowHandle = -(1);

                    for (int i = 0; i < a.Length; i++)
                    {
                        aRowHandle = a[i];
                        PDSTableRow aPDSTableRow = (PDSTableRow)pGridView.GetDataRow(aRowHandle);
                        if (aPDSTableRow != null)
                        {

                            DateTime aNewStart = aPDSTableRow.Start;
                            DateTime aNewFinish = aPDSTableRow.Finish;

                            // The start comes from the configured earliest-start column when one
                            // is named, otherwise from the parent row's Start. It stays unchanged
                            // when there is neither. A missing value in that column yields
                            // DateTime.MaxValue.
                            if (!String.IsNullOrEmpty(aPDSTable.Gantt_Column_EarliestStart))
                                aNewStart = aPDSTableRow.GetDateTimeValue(aPDSTable.Gantt_Column_EarliestStart, DateTime.MaxValue);
                            else
                                if (aPDSTableRow.ParentPDSTableRow != null)
                                    aNewStart = aPDSTableRow.ParentPDSTableRow.Start;

                            // The finish follows the same rule with the latest-finish column or
                            // the parent's Finish. A missing value yields DateTime.MinValue.
                            if (!String.IsNullOrEmpty(aPDSTable.Gantt_Column_LatestFinish))
                                aNewFinish = aPDSTableRow.GetDateTimeValue(aPDSTable.Gantt_Column_LatestFinish, DateTime.MinValue);
                            else
                                if (aPDSTableRow.ParentPDSTableRow != null)
                                    aNewFinish = aPDSTableRow.ParentPDSTableRow.Finish;


                            this.SetNewStartFinish(aPDSTableRow, aNewStart, aNewFinish);

                            aList.Add(aPDSTableRow);
                            Result++;

                        }
                    }

                    if (PDSTableRowValueChanged != null) { PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(aList)); }

                    MultiPDSTableRowValueChanged = false;

                    gGanttChartControl.RefreshData();
                }
            }
            return Result;
        }

        private void vSetAsParentRangeMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    GridView aGridView = (GridView)MenuItem.Tag;
                    if (aGridView != null)
                    {
                        this.SetAsParentRange(aGridView);
                    }
                }
            }
        }

        /// <summary>
        /// Returns pCalendar.GetWorkdayHours for the two dates with the earlier one passed first,
        /// so the result does not depend on argument order. Example: (Mar 5, Mar 2) is evaluated as
        /// (Mar 2, Mar 5).
        /// </summary>
        private int GetWorkingDays(DateTime pFromDate, DateTime pToDate, Calendar pCalendar)
        {
            if (pToDate > pFromDate)
            {
                return pCalendar.GetWorkdayHours(pFromDate, pToDate);
            }
            else
            {
                return pCalendar.GetWorkdayHours(pToDate, pFromDate);
            } 
        }

        /// <summary>
        /// Moves each selected row so that it starts at the parent's start, or at the configured
        /// earliest start, while keeping its calendar span. It returns the number of rows moved.
        /// Rows without a calendar, and rows whose current span measures 0, are skipped.
        /// </summary>
        public int AlignWithParentStart(GridView pGridView)
        {
            int Result = 0;

            if (pGridView != null)
            {
                PDSTable aPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

                int[] a = pGridView.GetSelectedRows();

                if (a != null && a.Length > 0 && aPDSTable != null)
                {

                    List<PDSTableRow> aList = new List<PDSTableRow>();
                    int aRowHandle = -(1);

                    DateTime aNewStart = DateTime.MaxValue;

                    // we expect multi changes
                    MultiPDSTableRowValueChanged = true;

                    for (int i = 0; i < a.Length; i++)
                    {

                        aRowHandle = a[i];
                        PDSTableRow aPDSTableRow = (PDSTableRow)pGridView.GetDataRow(aRowHandle);
                        Calendar aCalendar = aPDSTableRow != null ? gCalendars.Find(aPDSTableRow.CalendarID, true) : null;

                        if (aPDSTableRow != null && aCalendar != null)
                        {
                            // aNewStart is reset for every row from that row's own Start, so a
                            // value from the previous row is never carried over.
                            aNewStart = aPDSTableRow.Start;

                            if (!String.IsNullOrEmpty(aPDSTable.Gantt_Column_EarliestStart))
                                aNewStart = aPDSTableRow.GetDateTimeValue(aPDSTable.Gantt_Column_EarliestStart, DateTime.MaxValue);
                            else
                                if (aPDSTableRow.ParentPDSTableRow != null)
                                    aNewStart = aPDSTableRow.ParentPDSTableRow.Start;

                            // The span is measured from the row's current dates before they are
                            // overwritten, then laid out forward from the new start with
                            // FindDateXWorkdaysFromDateY.
                            int aNrWorkDays = GetWorkingDays(aPDSTableRow.Start, aPDSTableRow.Finish, aCalendar);

                            if (aNrWorkDays != 0 && aCalendar != null)
                            {
                                DateTime aNewFinish = aCalendar.FindDateXWorkdaysFromDateY(aNewStart, aNrWorkDays);

                                this.SetNewStartFinish(aPDSTableRow, aNewStart, aNewFinish);

                                aList.Add(aPDSTableRow);
                                Result++;
                            }                        
                        }
                    }

                    if (PDSTableRowValueChanged != null) { PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(aList)); }

                    MultiPDSTableRowValueChanged = false;

                    gGanttChartControl.RefreshData();
                }
            }
            return Result;
        }

        private void vAlignWithParentStartMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem MenuItem = (DXMenuItem)sender;

                if (MenuItem.Tag != null)
                {
                    GridView aGridView = (GridView)MenuItem.Tag;
                    if (aGridView != null)
                    {
                        this.AlignWithParentStart(aGridView);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AlignWithParentStart: it pins each selected row's finish to the parent's
        /// finish, or to the configured latest finish, and computes the start backwards by the
        /// row's current span with GetStartDateXWorkDaysFromDateY. It returns the number of rows
        /// moved.
        /// </summary>
        private int AlignWithParentFinish(GridView pGridView)
        {
            int Result = 0;

            if (pGridView != null)
            {
                PDSTable aPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

                int[] a = pGridView.GetSelectedRows();

                if (a != null && a.Length > 0 && aPDSTable != null)
                {
                    // we expect multi changes
                    MultiPDSTableRowValueChanged = true;

                    List<PDSTableRow> aList = new List<PDSTableRow>();

                    int aRowHandle = -(1);
                    DateTime aNewFinish = DateTime.MinValue;

                    for (int i = 0; i < a.Length; i++)
                    {
                        aRowHandle = a[i];
                        PDSTableRow aPDSTableRow = (PDSTableRow)pGridView.GetDataRow(aRowHandle);
                        Calendar aCalendar = aPDSTableRow != null ? gCalendars.Find(aPDSTableRow.CalendarID, true) : null;
                        if (aPDSTableRow != null && aCalendar != null)
                        {

                            aNewFinish = aPDSTableRow.Finish;
                            if (!String.IsNullOrEmpty(aPDSTable.Gantt_Column_LatestFinish))
                                aNewFinish = aPDSTableRow.GetDateTimeValue(aPDSTable.Gantt_Column_LatestFinish, DateTime.MinValue);
                            else
                                if (aPDSTableRow.ParentPDSTableRow != null)
                                    aNewFinish = aPDSTableRow.ParentPDSTableRow.Finish;


                            // The span is taken from the row's dates before SetNewStartFinish
                            // replaces them. A span of 0 leaves the row unchanged and uncounted.
                            int aNrWorkDays = GetWorkingDays(aPDSTableRow.Start, aPDSTableRow.Finish, aCalendar);

                            if (aNrWorkDays != 0 && aCalendar != null)
                            {
                                DateTime aNewStart = aCalendar.GetStartDateXWorkDaysFromDateY(aNewFinish, aNrWorkDays);

                                this.SetNewStartFinish(aPDSTableRow, aNewStart, aNewFinish);

                                aList.Add(aPDSTableRow);
                                Result++;
                            }
                        }
                    }

                    if (PDSTableRowValueChanged != null) { PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(aList)); }

                    MultiPDSTableRowValueChanged = false;

                    gGanttChartControl.RefreshData();

                }
            }

            return Result;
        }

      
    }
}
