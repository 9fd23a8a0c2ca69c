/*
 * Keeps a data grid and a Gantt chart in step, sets the chart's visible time window, and builds
 * the grid's right-click menus. Grid edits, validation and selection changes are copied into the
 * Gantt data table by row ID, and the chart is then refreshed. Chart double-clicks are hit-tested
 * back to the grid row behind the clicked bar. The visible window comes from a center day and a
 * width in days, clamped to the chart's date span, or from a work-schedule range applied once the
 * Gantt series is rebuilt. Two one-shot timers defer the series rebuild and the grid refresh, and
 * restarting a timer before it fires pushes that work later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Data.Util;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraTab;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraSpellChecker;
using BRAVEBEX.Licensing;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Windows;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraSpellChecker.Native;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraReports.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraEditors.ViewInfo;
using Proteus.Data;
using Proteus.Util;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        #region event handler methods

        /// <summary>
        /// Toolbar handler that switches between pivot and Gantt modes; any exception stays inside
        /// the handler and is passed only to StopIfDebugging.
        /// </summary>
        void gTogglePivotGanttModeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // All mode-switch logic lives in TogglePivotGanttMode; this handler only wraps it.
                TogglePivotGanttMode();
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Runs when the grid validates a row and asks the row to check its own data before the
        /// grid commits it.
        /// </summary>
        void gGanttGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            try
            {
                BaseView vBaseView = (GridView)sender;

                // The grid's row object must be a DataRowView whose underlying DataRow is a
                // PDSTableRow; any other type throws InvalidCastException, which the catch
                // absorbs.
                PDSTableRow vPDSTableRow = (PDSTableRow)((DataRowView)e.Row).Row;

                if (vPDSTableRow != null)
                    vPDSTableRow.ValidateData();
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// After a cell edit, this marks the source row modified, revalidates it, copies its values
        /// into the Gantt data table, notifies listeners and redraws the chart.
        /// </summary>
        void gGanttGridView_CellValueChanged(object sender, QSDataRowChangeEventArgs e)
        {
            try
            {
                PDSGridControl vGrid = (PDSGridControl)sender;

                PDSTableRow vPDSTableRow = (PDSTableRow)e.Row;

                if (vPDSTableRow != null)
                {
                    // Setting the modified flag before ValidateData means validation sees the row
                    // as edited.
                    vPDSTableRow.SetModified(true);
                    vPDSTableRow.ValidateData();

                    bool vRedrawDurations = false;

                    // Every stored column is copied across by name, so a change in any column
                    // reaches the chart, not only the edited one.
                    foreach (DataColumn vColumn in vPDSTableRow.Table.Columns)
                    {
                        // Columns with an Expression are computed by the DataTable itself, so only
                        // plain columns are pushed into the Gantt table by RowID and column name.
                        if (string.IsNullOrEmpty(vColumn.Expression))
                            if (gGanttDataTable.SetDataRowValue(vPDSTableRow.RowID, vColumn.ColumnName))
                                vRedrawDurations = true;
                    }

                    // The per-row event is raised only while MultiPDSTableRowValueChanged is false
                    // and someone has subscribed to it.
                    if (!MultiPDSTableRowValueChanged && PDSTableRowValueChanged != null)
                    {
                        PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(vPDSTableRow));
                    }

                    // RefreshData reloads the chart's series from the Gantt table, and Invalidate
                    // then forces a repaint so the changed bars show at once.
                    gGanttChartControl.RefreshData();
                    gGanttChartControl.Invalidate();
                }
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Hit-tests a double-click on the chart and resolves the clicked bar back to its Gantt row
        /// and source table row.
        /// </summary>
        void gGanttChartControl_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GanttChartControl vGanttChartControl = (GanttChartControl)sender;
                // The cast throws if the event arguments are not mouse arguments, and the catch
                // below absorbs that.
                MouseEventArgs vMouseEventArgs = (MouseEventArgs)e;

                // CalcHitInfo turns the client mouse coordinates into a description of what lies
                // under the pointer.
                ChartHitInfo vChartHITInfo = vGanttChartControl.CalcHitInfo(vMouseEventArgs.X, vMouseEventArgs.Y);

                if (vChartHITInfo != null)
                {
                    if (vChartHITInfo.InSeries)
                    {
                        // Each series point's Tag holds the DataRowView of the GanttDataRow it was
                        // built from, which is how a bar leads back to its data.
                        GanttDataRow vGanttDataRow = (GanttDataRow)((DataRowView)vChartHITInfo.SeriesPoint.Tag).Row;

                        if (vGanttDataRow != null && vGanttDataRow.PDSTableRow != null)
                        {
                            string vActionFormatString = ((PDSTable)vGanttDataRow.PDSTableRow.QSBaseTable).DblClickActionFormatString;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }


        }

        #endregion

        #region general methods

        /// <summary>
        /// Works out the visible day window [IndexLeft, IndexRight) from gVisibleCenterDay and
        /// gVisibleDays, keeps it inside the chart's day span, then relabels the X axis.
        /// </summary>
        private void SetCorrectVisibleRange(bool pUpdateRangeScroll)
        {
            // Integer division centers the window: with center 10 and 7 visible days, IndexRight =
            // 10 + 3 = 13 and IndexLeft = 6.
            IndexRight = gVisibleCenterDay + gVisibleDays / 2;
            IndexLeft = IndexRight - gVisibleDays;

            // Pushes the window back when it runs past the end. With 12 total days, 13 becomes
            // IndexRight 12 and IndexLeft 5, keeping the width at 7.
            if (IndexRight > gGanttChartControl.GetTotalNoDays())
            {
                IndexRight = gGanttChartControl.GetTotalNoDays();
                IndexLeft = gGanttChartControl.GetTotalNoDays() - gVisibleDays;
            }

            // Pushes the window forward when it starts before day 0. Center 2 with 7 days gives
            // -2..5, which becomes 0..7. If the chart has fewer days than gVisibleDays, this clamp
            // runs last, so IndexRight ends at gVisibleDays.
            if (IndexLeft < 0)
            {
                IndexRight = gVisibleDays;
                IndexLeft = 0;
            }

            // Writes the clamped center back, so later scrolls start from a valid position. The
            // 0..7 case stores center 3.
            gVisibleCenterDay = (IndexRight + IndexLeft) / 2;

            // Labels are applied only once MinDate holds a real date. The end label uses
            // IndexRight - 1 because IndexRight is exclusive.
            if (gGanttChartControl.MinDate > DateTime.MinValue)
                this.ApplyAxisXCustomLabels(gGanttChartControl,
                    gGanttChartControl.MinDate.AddDays(IndexLeft),
                    gGanttChartControl.MinDate.AddDays(IndexRight - 1), IndexLeft, IndexRight);
        }

        /// <summary>
        /// Hides the apply-work-schedule button and moves the show-full-range button into its
        /// place, so no gap is left in the layout.
        /// </summary>
        public void HideWorkScheduleButton()
        {
            this.cBtnApplyWorkSchedule.Visible = false;
            this.cBtnShowFullRange.Left = this.cBtnApplyWorkSchedule.Left;
        }

        /// <summary>
        /// Records a work-schedule date range, clamps it to the chart's date span for the marker
        /// lines, and can apply it at once as the visible range.
        /// </summary>
        public void SetWorkScheduleRange(DateTime pLeftDate, DateTime pRightDate, bool pApplyRange)
        {
            // gWorkScheduleExists is the flag that ApplyWorkScheduleRange checks;
            // gApplyWorkSchedule asks gTimer_Tick to apply the range once after the series is
            // rebuilt.
            gWorkScheduleExists = true;
            gApplyWorkSchedule = pApplyRange;

            // The unclamped start and finish are kept here, while the clamped values below drive
            // the axis lines and the visible range.
            gWorkScheduleStart = pLeftDate;
            gWorkScheduleFinish = pRightDate;

            // A start before the chart's MinDate is clamped to MinDate, and its marker line is
            // hidden because it would mark a clamped date, not the real start.
            if (pLeftDate < gGanttChartControl.MinDate)
            {
                gWorkScheduleDateLeft = gGanttChartControl.MinDate;
                gConstLineWschLeft.Visible = false;
            }
            else
            {
                gWorkScheduleDateLeft = pLeftDate;
            }

            // The finish is treated the same way: anything after MaxDate is clamped to MaxDate and
            // its marker line is hidden.
            if (pRightDate > gGanttChartControl.MaxDate)
            {
                gWorkScheduleDateRight = gGanttChartControl.MaxDate;
                gConstLineWschRight.Visible = false;
            }
            else
            {
                gWorkScheduleDateRight = pRightDate;
            }

            // The constant lines are placed at the clamped dates, so they always sit inside the
            // chart's span.
            gConstLineWschLeft.AxisValue = gWorkScheduleDateLeft;
            gConstLineWschRight.AxisValue = gWorkScheduleDateRight;

            // When pApplyRange is true the range is applied now, and gApplyWorkSchedule also stays
            // true, so gTimer_Tick applies it again after the next rebuild.
            if (pApplyRange)
            {
                this.ApplyWorkScheduleRange();
            }
        }

        /// <summary>
        /// Sets the visible time range to the clamped work-schedule range; it does nothing until
        /// SetWorkScheduleRange has run.
        /// </summary>
        public void ApplyWorkScheduleRange()
        {
            if (gWorkScheduleExists)
            {
                SetVisibleTimeRange(gWorkScheduleDateLeft, gWorkScheduleDateRight);
                // Line visibility is set here only from Workspace.HideVerticalLines, so a line
                // hidden by the clamping in SetWorkScheduleRange becomes visible again after this
                // call.
                gConstLineWschLeft.Visible = !Workspace.HideVerticalLines;
                gConstLineWschRight.Visible = !Workspace.HideVerticalLines;
            }
        }

        /// <summary>
        /// Sets the chart's current date window and the timeline range control to the same range,
        /// keeping the two in step.
        /// </summary>
        public void SetVisibleTimeRange(DateTime pLeftDate, DateTime pRightDate)
        {
            gGanttChartControl.CurrMinDate = pLeftDate;
            gGanttChartControl.CurrMaxDate = pRightDate;

            this.cTimelineRangeControl.SelectedRange = new RangeControlRange(pLeftDate, pRightDate);
        }
        #endregion

        #region event handler methods

        /// <summary>
        /// On scroll, the window is recomputed from the current center day and width; the argument
        /// passed in does not change the result.
        /// </summary>
        private void gTimeRangeScrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                SetCorrectVisibleRange(false);
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Copies the grid's current multi-row selection into the Gantt data table, then repaints
        /// the chart so the selected bars are highlighted.
        /// </summary>
        private void gGanttGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                PDSGridControl vPDSGridControl = (PDSGridControl)sender;
                // The sender is the PDSGridControl, and its ActiveObject is taken to be the
                // GridView that raised the change; the cast throws otherwise.
                GridView vGridView = (GridView)vPDSGridControl.ActiveObject;
                // Debug.WriteLine calls are compiled only in DEBUG builds and time this handler
                // from start to end.
                System.Diagnostics.Debug.WriteLine(string.Format("gGanttGridView_SelectionChanged {0}.{1}", DateTime.Now, DateTime.Now.Millisecond));

                int[] vSelectedRows = vGridView.GetSelectedRows();

                // With an empty selection nothing changes, so bars stay highlighted from the
                // previous selection.
                if (vSelectedRows != null && vSelectedRows.Length > 0)
                {
                    // All Gantt rows are cleared first, so after the loop exactly the rows
                    // selected in the grid are marked.
                    gGanttDataTable.SetSelected(false);

                    int vSelectedRowHandle = -1;

                    // The counter is advanced inside the body, when the handle is read.
                    for (int i = 0; i < vSelectedRows.Length; )
                    {
                        vSelectedRowHandle = vSelectedRows[i++];

                        // Negative handles in a DevExpress grid stand for group or special rows
                        // that have no data row, so they are skipped.
                        if (vSelectedRowHandle >= 0)
                        {
                            PDSTableRow vSelectedPDSTableRow = (PDSTableRow)vGridView.GetDataRow(vSelectedRowHandle);

                            if (vSelectedPDSTableRow != null)
                                gGanttDataTable.SetSelected(vSelectedPDSTableRow.RowID, true);
                        }
                    }

                    gGanttChartControl.Refresh();
                }

                System.Diagnostics.Debug.WriteLine(string.Format("gGanttGridView_SelectionChanged b {0}.{1}", DateTime.Now, DateTime.Now.Millisecond));
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Marks the newly focused row as selected in the Gantt table and repaints the chart.
        /// </summary>
        private void gGanttGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                GridView vGridView = (GridView)sender;

                PDSTableRow vSelectedPDSTableRow = (PDSTableRow)vGridView.GetDataRow(e.FocusedRowHandle);

                // Unlike the selection handler, this one clears nothing, so the focused row is
                // added to any rows already marked.
                if (vSelectedPDSTableRow != null)
                    gGanttDataTable.SetSelected(vSelectedPDSTableRow.RowID, true);

                gGanttChartControl.Refresh();
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Starts a one-shot timer that rebuilds the Gantt series after pTime milliseconds. Calling
        /// it again before it fires restarts the countdown, so quick calls lead to one rebuild.
        /// </summary>
        public void StartTimer(int pTime)
        {
            if (gTimer == null)
            {
                // This is the WinForms timer, so Tick runs on the UI thread and may touch the
                // controls directly.
                gTimer = new Timer();

                gTimer.Tick += new EventHandler(gTimer_Tick);
                // The interval is set only when the timer is created; a restart keeps the old
                // interval and ignores a new pTime.
                gTimer.Interval = pTime;
                gTimer.Start();
            }
            else
            {
                gTimer.Stop();
                gTimer.Start();
            }
        }

        /// <summary>
        /// Rebuilds the Gantt series from the current tab's main view, applies a pending
        /// work-schedule range once, refreshes the control and chart, and then drops the timer.
        /// </summary>
        private void gTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (gTimer != null)
                {
                    BaseView vBaseView = this.GetMainViewInCurrentTab();

                    // With no main view the method returns before stopping the timer, so the timer
                    // stays alive and ticks again after another interval.
                    if (vBaseView == null)
                        return;

                    // A result of -1 skips applying the schedule and refreshing; the timer is
                    // still stopped afterward.
                    int vResult = CreateGanttSeries(vBaseView);

                    if (vResult != -1)
                    {
                        if (gApplyWorkSchedule)
                        {
                            // The pending range is applied only after the series exist, and the
                            // flag is cleared so later rebuilds keep the user's current window.
                            this.ApplyWorkScheduleRange();
                            gApplyWorkSchedule = false;
                        }

                        this.Refresh();
                        gGanttChartControl.Refresh();
                    }

                    if (gTimer != null)
                        gTimer.Stop();

                    // Setting the field to null makes the next StartTimer create a fresh timer
                    // rather than restart this one.
                    gTimer = null;
                }

            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Same deferral pattern as StartTimer, but the timer refreshes the top-most grid. Repeat
        /// calls restart the countdown, and the interval is fixed when the timer is created.
        /// </summary>
        public void StartInitTimer(int pTime)
        {
            if (gInitTimer == null)
            {
                gInitTimer = new Timer();

                gInitTimer.Tick += new EventHandler(gInitTimer_Tick);
                gInitTimer.Interval = pTime;
                gInitTimer.Start();
            }
            else
            {
                gInitTimer.Stop();
                gInitTimer.Start();
            }
        }

        /// <summary>
        /// Refreshes the top-most grid once, then stops the init timer and drops it, so the next
        /// StartInitTimer creates a new one.
        /// </summary>
        private void gInitTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (gInitTimer != null)
                {
                    this.RefreshTopMostGrid();

                    if (gInitTimer != null)
                        gInitTimer.Stop();

                    gInitTimer = null;
                }
            }
            catch (Exception ex)
            {
                ex.StopIfDebugging();
            }
        }

        /// <summary>
        /// Adds this tool's items to the grid's context menu. Column header menus and row menus get
        /// different items, followed by level expand and collapse, export, layout and, for
        /// updatable tables, date-move items.
        /// </summary>
        private void vGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            try
            {
                if (sender is GridView && e.Menu != null)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
                    vGridView.FocusedRowHandle = -1; //make sure no row is focussed so as to avoid redrawing unnecessarily, the blue inside and border only.

                    if (!this.gUseGridFilter)
                    {
                        // Items are found by their English caption text, so only menu items whose
                        // captions match these strings exactly are hidden.
                        foreach (DXMenuItem vMenu in e.Menu.Items)
                            if (vMenu.Caption == "Filter Editor..." || vMenu.Caption == "Show Auto Filter Row")
                                vMenu.Visible = false;
                    }

                    #region MenuItems

                        //distinct menu items for header
                        if (e.Menu is GridViewColumnMenu)
                        {
                            // A column header menu gives the column under the pointer; each item's
                            // Tag carries a MenuColumnInfo so its click handler knows the view and
                            // column.
                            GridViewColumnMenu vColumnMenu = (GridViewColumnMenu)e.Menu as GridViewColumnMenu;

                            DXMenuItem vRemoveAllButThisFieldMenuItem = new DXMenuItem("Remove all but this column");
                            vRemoveAllButThisFieldMenuItem.Click += new EventHandler(vRemoveAllButThisFieldMenuItem_Click);
                            vRemoveAllButThisFieldMenuItem.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                            e.Menu.Items.Add(vRemoveAllButThisFieldMenuItem);
                        }

                        DXMenuCheckItem vMenu_ToggleShowColumnHeaders = new DXMenuCheckItem("Show Column Headers");
                        vMenu_ToggleShowColumnHeaders.Checked = vGridView.OptionsView.ShowColumnHeaders;
                        // A separator is drawn only in header menus, where this item follows the
                        // header-specific entry added above.
                        vMenu_ToggleShowColumnHeaders.BeginGroup = e.Menu is GridViewColumnMenu; //header is not a row indicator object
                        vMenu_ToggleShowColumnHeaders.CheckedChanged += new EventHandler(vToggleShowColumnHeadersMenuCheckItem_CheckedChanged);
                        vMenu_ToggleShowColumnHeaders.Tag = vGridView;
                        e.Menu.Items.Add(vMenu_ToggleShowColumnHeaders);

                        DXMenuCheckItem vMenu_ToggleShowColumnFooters = new DXMenuCheckItem("Show Column Footers");
                        vMenu_ToggleShowColumnFooters.Checked = vGridView.OptionsView.ShowFooter;
                        vMenu_ToggleShowColumnFooters.CheckedChanged += new EventHandler(vToggleShowColumnFootersMenuCheckItem_CheckedChanged);
                        vMenu_ToggleShowColumnFooters.Tag = vGridView;
                        e.Menu.Items.Add(vMenu_ToggleShowColumnFooters);

                        DXMenuCheckItem vMenu_ToggleColumnsAutoWidth = new DXMenuCheckItem("Columns Auto Width");
                        vMenu_ToggleColumnsAutoWidth.Checked = vGridView.OptionsView.ColumnAutoWidth;
                        vMenu_ToggleColumnsAutoWidth.CheckedChanged += new EventHandler(vToggleColumnAutoWidthMenuCheckItem_CheckedChanged);
                        vMenu_ToggleColumnsAutoWidth.Tag = vGridView;
                        e.Menu.Items.Add(vMenu_ToggleColumnsAutoWidth);

                        DXMenuCheckItem vMenu_ToggleShowDetailTabs = new DXMenuCheckItem("Show Detail Tabs");
                        vMenu_ToggleShowDetailTabs.Checked = vGridView.OptionsDetail.ShowDetailTabs;
                        vMenu_ToggleShowDetailTabs.CheckedChanged += new EventHandler(vToggleShowDetailTabsMenuCheckItem_CheckedChanged);
                        vMenu_ToggleShowDetailTabs.Tag = vGridView;
                        e.Menu.Items.Add(vMenu_ToggleShowDetailTabs);

                        //distinct menu items for header
                        if (e.Menu is GridViewColumnMenu)
                        {
                            GridViewColumnMenu vColumnMenu = (GridViewColumnMenu)e.Menu as GridViewColumnMenu;

                            DXMenuItem vPropertiesMenuItem = new DXMenuItem("Properties");
                            vPropertiesMenuItem.BeginGroup = true;
                            vPropertiesMenuItem.Click += new EventHandler(vPropertiesMenuItemMenuItem_Click);
                            vPropertiesMenuItem.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                            e.Menu.Items.Add(vPropertiesMenuItem);

                            // The two conditional formatting items appear only when the menu
                            // belongs to the top-most grid view of the current tab, not to detail
                            // views.
                            if (vGridView == this.GetTopMostGridViewInCurrentTab())//only on top most grid
                            {
                                DXMenuItem vConditionalFormattingMenuItem = new DXMenuItem("Conditional Formatting - Simple");
                                vConditionalFormattingMenuItem.Click += new EventHandler(vCondFormatMenuItemMenuItem_Click);
                                vConditionalFormattingMenuItem.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                e.Menu.Items.Add(vConditionalFormattingMenuItem);

                                DXMenuItem vExprCondFormattingMenuItem = new DXMenuItem("Conditional Formatting - Advanced");
                                vExprCondFormattingMenuItem.Click += new EventHandler(vExprCondMenuItem_Click);
                                vExprCondFormattingMenuItem.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                e.Menu.Items.Add(vExprCondFormattingMenuItem);
                            }

                            if (vColumnMenu.Column != null)
                            {
                                DXMenuItem vChangeColumnEditor = new DXMenuItem("Build Custom Editor");
                                vChangeColumnEditor.Click += new EventHandler(vColumnEditorMenuItem_Click);
                                vChangeColumnEditor.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                e.Menu.Items.Add(vChangeColumnEditor);
                            }

                            // The selected-only filter items are offered only when rows are picked
                            // with check boxes.
                            if (vGridView.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect)
                            {
                                // Applying the filter makes sense only when at least one row is
                                // checked; the handler sets the shared flag and reloads the view's
                                // data.
                                if (vGridView.GetSelectedRows().Length > 0)
                                {
                                    DXMenuItem vApplyFilterToSelectedOnlyMenuItem = new DXMenuItem("Apply 'Selected Only' Filter");
                                    vApplyFilterToSelectedOnlyMenuItem.BeginGroup = true;
                                    vApplyFilterToSelectedOnlyMenuItem.Click += (s, eq) =>
                                    {
                                        try
                                        {
                                            gFilterSelectedOnly = true;
                                            vGridView.RefreshData();
                                        }
                                        catch { }
                                    };

                                    e.Menu.Items.Add(vApplyFilterToSelectedOnlyMenuItem);
                                }
                                // The remove item appears only while the flag is set.
                                // gFilterSelectedOnly is a single field, so it covers every view
                                // of this control.
                                if (gFilterSelectedOnly)
                                {
                                    DXMenuItem vRemoveFilterToSelectedOnlyMenuItem = new DXMenuItem("Remove 'Selected Only' Filter");
                                    vRemoveFilterToSelectedOnlyMenuItem.BeginGroup = false;
                                    vRemoveFilterToSelectedOnlyMenuItem.Click += (s, eq) =>
                                    {
                                        try
                                        {
                                            gFilterSelectedOnly = false;
                                            vGridView.RefreshData();
                                        }
                                        catch { }
                                    };

                                    e.Menu.Items.Add(vRemoveFilterToSelectedOnlyMenuItem);
                                }
                            }

                            // Copy-to-all-rows is offered only for writable columns, and the
                            // header menu's column may be null.
                            if (vColumnMenu.Column != null && !vColumnMenu.Column.ReadOnly)
                            {
                                DXMenuItem vPastetoAllRows = new DXMenuItem("Copy to all rows");
                                vPastetoAllRows.Click += new EventHandler(vPasteToAllRowsMenuItem_Click);
                                vPastetoAllRows.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                e.Menu.Items.Add(vPastetoAllRows);
                            }

                            if (vColumnMenu.Column != null)
                            {
                                DXMenuItem vMenu_CopyColumnFormatting = new DXMenuItem("Copy Column Formatting");
                                vMenu_CopyColumnFormatting.BeginGroup = true;
                                vMenu_CopyColumnFormatting.Click += new EventHandler(vColumnCopyFormattingMenuItem_Click);
                                vMenu_CopyColumnFormatting.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                e.Menu.Items.Add(vMenu_CopyColumnFormatting);
                            }

                            if (vColumnMenu.Column != null)
                            {
                                DXMenuItem vMenu_PasteColumnFormatting = new DXMenuItem("Paste Column Formatting");
                                vMenu_PasteColumnFormatting.Click += new EventHandler(vColumnPasteFormattingMenuItem_Click);
                                vMenu_PasteColumnFormatting.Tag = new MenuColumnInfo(vGridView, vColumnMenu.Column);
                                // Paste is enabled only after a column's formatting has been
                                // copied into gCopyFormatFromColumn.
                                vMenu_PasteColumnFormatting.Enabled = gCopyFormatFromColumn != null;
                                e.Menu.Items.Add(vMenu_PasteColumnFormatting);
                            }
                        }
                        else
                        {
                            // For row menus, the cell value is read when the menu opens and stored
                            // in the Tag, so the click copies that value even if the cell changes
                            // later. The && guards against a null Column outside row cells.
                            if (e.HitInfo.InRowCell && !e.HitInfo.Column.ReadOnly)
                            {
                                DXMenuItem vPastetoAllRows = new DXMenuItem("Copy cell value to all rows");
                                vPastetoAllRows.Click += new EventHandler(vPasteCellValueToAllRowsMenuItem_Click);
                                object vCellValue = vGridView.GetRowCellValue(e.HitInfo.RowHandle, e.HitInfo.Column);
                                vPastetoAllRows.Tag = new MenuColumnInfo(vGridView, e.HitInfo.Column, vCellValue);
                                e.Menu.Items.Add(vPastetoAllRows);
                            }
                        }

                        GridView vTopMostGridView = GetTopMostGridViewInCurrentTab();

                        // Views without a PDSGridInfo tag stop here, so they get none of the
                        // level, export, layout or date items below.
                        if (vGridView.Tag == null)
                            return;

                        PDSTable vPDSTable = ((PDSGridInfo)vGridView.Tag).PDSTable;
                        // Child tables are searched one level deeper than the clicked view's
                        // table.
                        int vNextLevel = vPDSTable.Level + 1;
                        List<PDSTable> vPDSTableList = gPDSTableList.GetChildenPDSTables(vPDSTable.Index, vNextLevel);
                        int vVisibleTabPageIndex = gXtraTabControl1.SelectedTabPageIndex;
                        //SYSTEM_SKIPGRIDMENUBUILD is used by report control to skip this section following,
                        //property 'IsErrorReportLine' returns valid only after row is initialized<?
                        //Set the expression for ErrorReports => SYSTEM_SKIPGPRIDMENUBUILD = ErrorReports.IsErrorReportLine
                        //Only available levels will be displayed as menuitems.
                        object vResult = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_SKIPGRIDMENUBUILD");
                        bool vSkipGridMenuBuild = GeneralUtil.SafeConvertToBoolean(vResult, false);
                        if (!vSkipGridMenuBuild)
                        {
                            // Expand items carry a positive tab-based index and collapse items its
                            // negative. With tab 0 selected, the first child level gets Tag 1 and
                            // -1, the next 2 and -2, and so on.
                            int vIndex = vVisibleTabPageIndex + 1;
                            // The loop runs while a level has child tables, so the first level
                            // with none ends the listing even if deeper levels exist.
                            while (vPDSTableList != null && vPDSTableList.Count > 0)
                            {
                                string vPDSTableNames = "";
                                int vCount = 0;
                                foreach (PDSTable p in vPDSTableList)
                                {
                                    if (vCount == 0)
                                        vPDSTableNames = p.Name;
                                    else
                                        vPDSTableNames += "," + p.Name;
                                    ++vCount;
                                }

                                // Long name lists are cut to 20 characters and end with "...". For
                                // example, "Orders,OrderLines,Res" plus "..." is then wrapped as
                                // "(Orders,OrderLines,Res...)".
                                if (vPDSTableNames.Length > 20)
                                    vPDSTableNames = vPDSTableNames.Substring(0, 20) + "...";

                                vPDSTableNames = "(" + vPDSTableNames + ")";

                                DXMenuItem vExpandLevelMenuItem = new DXMenuItem("Expand All Level " + vNextLevel + " " + vPDSTableNames);
                                // A separator is drawn only when the index starts at 1, that is,
                                // when the first tab is selected.
                                vExpandLevelMenuItem.BeginGroup = vIndex == 1;
                                vExpandLevelMenuItem.Click += new EventHandler(vExpandCollapseLevelMenuItem_Click);
                                vExpandLevelMenuItem.Tag = vIndex;
                                e.Menu.Items.Add(vExpandLevelMenuItem);

                                DXMenuItem vCollapseLevelMenuItem = new DXMenuItem("Collapse All Level " + vNextLevel + " " + vPDSTableNames);
                                vCollapseLevelMenuItem.Click += new EventHandler(vExpandCollapseLevelMenuItem_Click);
                                vCollapseLevelMenuItem.Tag = -vIndex;
                                e.Menu.Items.Add(vCollapseLevelMenuItem);

                                ++vIndex;
                                vPDSTableList = gPDSTableList.GetChildenPDSTables(vPDSTable.Index, ++vNextLevel);
                            }
                        }

                        DXMenuItem vExportToExcelMenuItem = new DXMenuItem("Export to Excel");
                        vExportToExcelMenuItem.BeginGroup = true;
                        vExportToExcelMenuItem.Click += new EventHandler(vExportToXLSMenuItemMenuItem_Click);
                        vExportToExcelMenuItem.Tag = vGridView;
                        e.Menu.Items.Add(vExportToExcelMenuItem);

                        DXMenuItem vExportToExcelMenuItemFormatted = new DXMenuItem("Export to Excel w Formatting");
                        vExportToExcelMenuItemFormatted.BeginGroup = false;
                        vExportToExcelMenuItemFormatted.Click += new EventHandler(vExportToXLSMenuItemFormatted_Click);
                        vExportToExcelMenuItemFormatted.Tag = vGridView;
                        e.Menu.Items.Add(vExportToExcelMenuItemFormatted);

                        // Custom exports come from the dataset's configured ExcelExportItems list
                        // and are shown only for items whose role list passes the current user's
                        // access-control group check.
                        foreach (ExcelExport pXlsExportIem in Workspace.DataSets[vPDSTable.Index].ExcelExportItems)
                        {
                            string[] vRoles = GeneralUtil.DeSerializeStringToArrayOfStrings(pXlsExportIem.VisibleForTheseRoles);

                            if (Repository.Current.AccessControl.Groups.Contains(vRoles))
                            {
                                DXMenuItem vCustomExportToExcelMenuItem = new DXMenuItem("Custom Export: " + pXlsExportIem.MenuCaption);
                                vCustomExportToExcelMenuItem.Click += new EventHandler(vCustomExcelExportMenuItem_Click);
                                // The export item object itself is used as the Tag, with its
                                // SourceControl pointed at this view, so the click handler reads
                                // both the settings and the view from it.
                                pXlsExportIem.SourceControl = vGridView;
                                vCustomExportToExcelMenuItem.Tag = pXlsExportIem;
                                e.Menu.Items.Add(vCustomExportToExcelMenuItem);
                            }
                        }

                        //The Export to Safran Planner Format menu is shown only when the workspace system variable
                        //SYSTEM_SHOWSPEXPORTMENU evaluates to true.
                        object vShowSpExportMenu = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_SHOWSPEXPORTMENU");
                        // Equals(true) passes only for a boxed boolean true; a string such as
                        // "true" does not show the item.
                        if (vShowSpExportMenu != null && vShowSpExportMenu.Equals(true))
                        {
                            DXMenuItem vMenu_ExportToSPPMenuItem = new DXMenuItem("Export to Safran Planner (spp format)");
                            vMenu_ExportToSPPMenuItem.Click += new EventHandler(vExportToSPPMenuItem_Click);
                            vMenu_ExportToSPPMenuItem.Tag = vGridView;
                            e.Menu.Items.Add(vMenu_ExportToSPPMenuItem);
                        }

                        DXMenuItem vExportGridGanttItem = new DXMenuItem("Export GridGantt");
                        vExportGridGanttItem.Click += new EventHandler(vExportToGridGanttMenuItem_Click);
                        vExportGridGanttItem.Tag = vGridView;
                        e.Menu.Items.Add(vExportGridGanttItem);

                        DXMenuItem vCopyTopLevelToLowerLevelsMenuItem = new DXMenuItem("Copy top level layout to detail view(s)");
                        vCopyTopLevelToLowerLevelsMenuItem.BeginGroup = true;
                        vCopyTopLevelToLowerLevelsMenuItem.Click += new EventHandler(vCopyTopLevelLayoutMenuItem_Click);
                        vCopyTopLevelToLowerLevelsMenuItem.Tag = vGridView;
                        e.Menu.Items.Add(vCopyTopLevelToLowerLevelsMenuItem);

                        DXMenuItem vMenu_GridViewColumnProperties = new DXMenuItem("GridView Properties");
                        vMenu_GridViewColumnProperties.Tag = new MenuColumnInfo(vGridView, null);
                        vMenu_GridViewColumnProperties.Click += new EventHandler(vGridViewPropertiesMenuItem_Click);
                        e.Menu.Items.Add(vMenu_GridViewColumnProperties);


                        bool vAllowUpdate = false;
                        int vDSIndex = 0;

                        // The table is looked up again by index in gPDSTableList, and its
                        // Gantt_AllowUpdate setting decides whether the date-editing items appear.
                        if (vGridView.Tag != null)
                        {
                            vDSIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
                            vPDSTable = gPDSTableList.GetPDSTableByIndex(vDSIndex);

                            if (vPDSTable != null)
                                vAllowUpdate = vPDSTable.Gantt_AllowUpdate;
                        }

                        if (vAllowUpdate)
                        {
                            bool vShowMoveMenu = true;

                            // The parent-alignment items apply only to tables that have a parent;
                            // the first one starts a new menu group.
                            if (vPDSTable != null && vPDSTable.HasParent)
                            {
                                DXMenuItem vAlignWithParentStartMenuItem = new DXMenuItem("Align with Parent Start");
                                vAlignWithParentStartMenuItem.BeginGroup = vShowMoveMenu;
                                vAlignWithParentStartMenuItem.Click += new EventHandler(vAlignWithParentStartMenuItem_Click);
                                vAlignWithParentStartMenuItem.Tag = vGridView;
                                e.Menu.Items.Add(vAlignWithParentStartMenuItem);


                                DXMenuItem vAlignWithParentFinishMenuItem = new DXMenuItem("Align with Parent Finish");
                                vAlignWithParentFinishMenuItem.Click += new EventHandler(vAlignWithParentFinishMenuItem_Click);
                                vAlignWithParentFinishMenuItem.Tag = vGridView;
                                e.Menu.Items.Add(vAlignWithParentFinishMenuItem);

                                DXMenuItem vSetAsParentRangeMenuItem = new DXMenuItem("Set to Parent's Range");
                                vSetAsParentRangeMenuItem.Click += new EventHandler(vSetAsParentRangeMenuItem_Click);
                                vSetAsParentRangeMenuItem.Tag = vGridView;
                                e.Menu.Items.Add(vSetAsParentRangeMenuItem);

                                vShowMoveMenu = false;
                            }


                            // Move and restore items are shown for every updatable table, whether
                            // or not it has a parent.
                            DXMenuItem vMoveXDaysMenuItem = new DXMenuItem("Move X Days");
                            vMoveXDaysMenuItem.Click += new EventHandler(vMoveXDaysMenuItem_Click);
                            vMoveXDaysMenuItem.Tag = vGridView;
                            e.Menu.Items.Add(vMoveXDaysMenuItem);

                            DXMenuItem vRestoreOriginalDatesMenuItem = new DXMenuItem("Restore Original Dates");
                            vRestoreOriginalDatesMenuItem.Click += new EventHandler(vRestoreOriginalDaysMenuItem_Click);
                            vRestoreOriginalDatesMenuItem.Tag = vGridView;
                            e.Menu.Items.Add(vRestoreOriginalDatesMenuItem);
                        }

                        //distinct menu items for header
                        if (e.Menu is GridViewColumnMenu)
                        {
                            DevExpress.XtraGrid.Columns.GridColumn vColumn = ((GridViewColumnMenu)e.Menu).Column;

                            DXMenuItem vAddUnBoundColumnMenuItem = new DXMenuItem("Add unbound column");
                            // The Tag holds the header's column, which can be null when the menu
                            // opened on an empty header area.
                            vAddUnBoundColumnMenuItem.Tag = vColumn;
                            vAddUnBoundColumnMenuItem.BeginGroup = true;
                            vAddUnBoundColumnMenuItem.Click += new EventHandler(vAddUnboundColumnMenuItem_Click);
                            e.Menu.Items.Add(vAddUnBoundColumnMenuItem);

                            // Only unbound columns can be removed. The lambda keeps the view and
                            // column from this menu, so the click removes exactly that column.
                            if (vColumn != null && vColumn.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
                            {
                                DXMenuItem vRemoveColMenuItem = new DXMenuItem("Remove unbound column");
                                vRemoveColMenuItem.Click += (object pObject, EventArgs pArgs) =>
                                {
                                    vGridView.Columns.Remove(vColumn);
                                };
                                e.Menu.Items.Add(vRemoveColMenuItem);
                            }
                        }

                        #endregion

                }
            }
            catch (Exception ex)
            {
                // Any failure while building the menu is logged as an error; the menu still opens
                // with whatever items were already added.
                Log.AddLogMessage(LogInfoType.Error, "Error in GridView_PopUpMenuShowing()", ex);
            }
        }

        #endregion


    }
}
