/*
 * Connects the grid views, the card (layout) view, the pivot tab and the Gantt chart of this
 * control, and turns saved layouts and mouse drags into changes on them. Grid events copy filters
 * into ActiveFilterStrings, map Ctrl shortcuts to date commands, and rebuild Gantt series when
 * groups open or close. Layout code builds or reuses a GridLayout or PivotLayout held in a
 * FolderHierarchyData, fills its items from the live controls and can write it to the repository;
 * loading goes the other way. Dragging is spread over MouseDown, MouseMove and MouseUp, which
 * share CurrentGanttDataRow, gGanttChartControlDragging and gDefaultCursor, so they must run in
 * that order.
 */
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using Proteus.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        /// <summary>
        /// Handles a filter change in any grid view whose Tag carries a PDSGridInfo, and ignores
        /// every other sender.
        /// </summary>
        private void vPDSGridControl_ColumnFilterChanged(object sender, EventArgs e)
        {
            if (sender is GridView)
            {
                if (((GridView)sender).Tag != null)
                {
                    GridView vGridView = (GridView)sender;
                    int vVertigoIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
                    // A disabled filter is stored as an empty string, so turning the filter off
                    // clears the stored filter for that table instead of keeping the old text.
                    string vActiveFilter = "";
                    if (vGridView.ActiveFilterEnabled) vActiveFilter = vGridView.ActiveFilterString;
                    // The filter is saved under the table's index before SetFilter, SetTabCaptions
                    // and the FilterEvent use the updated ActiveFilterStrings.
                    ActiveFilterStrings.SetActiveFilterString(vActiveFilter, vVertigoIndex);
                    SetFilter(ActiveFilterStrings);
                    SetTabCaptions();
                    OnFilterEvent(new FilterEventArgs(ActiveFilterStrings, FilterSource.ProtesTool));
                }
            }
        }

        /// <summary>
        /// Maps Ctrl shortcuts on the active grid view to Gantt date commands.
        /// </summary>
        private void vPDSGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            PDSGridControl vPDSGridControl = (PDSGridControl)sender;
            GridView vGridView = (GridView)vPDSGridControl.ActiveObject;
            // vHandled starts as true, so a recognised shortcut is swallowed even when vUpdate is
            // false and the command is skipped.
            bool vHandled = true;
            bool vUpdate = false;
            int vPDSTableIndex = 0;
            PDSTable vPDSTable = null;

            // Without a PDSGridInfo tag or a matching table, vUpdate stays false and only Ctrl+A
            // has any effect.
            if (vGridView.Tag != null)
            {
                vPDSTableIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
                vPDSTable = gPDSTableList.GetPDSTableByIndex(vPDSTableIndex);
                if (vPDSTable != null) vUpdate = vPDSTable.Gantt_AllowUpdate;
            }

            if (e.KeyData == (Keys.M | Keys.Control))
            {
                if (vUpdate) MoveXDays(vGridView);
            }
            else if (e.KeyData == (Keys.R | Keys.Control))
            {
                if (vUpdate) RestoreOriginalDays(vGridView);
            }
            else if (e.KeyData == (Keys.Left | Keys.Control))
            {
                if (vUpdate) AlignWithParentStart(vGridView);
            }
            else if (e.KeyData == (Keys.Right | Keys.Control))
            {
                if (vUpdate) AlignWithParentFinish(vGridView);
            }
            else if (e.KeyData == (Keys.Up | Keys.Control))
            {
                if (vUpdate) SetAsParentRange(vGridView);
            }
            else if (e.KeyData == (Keys.A | Keys.Control))
            {
                // Ctrl+A does not depend on Gantt_AllowUpdate, so it works on read-only tables
                // too.
                vGridView.SelectAll();
            }
            else vHandled = false;

            if (vHandled)
            {
                // Setting both flags keeps the key from reaching the grid's own handling, for
                // example Ctrl+A or Ctrl+arrow navigation.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Collapsing a group changes which rows are visible, so the view is refreshed first and
        /// the Gantt series are then rebuilt from it.
        /// </summary>
        private void gGanttGridView_GroupRowCollapsed(object sender, DevExpress.XtraGrid.Views.Base.RowEventArgs e)
        {
            try
            {
                GridView vGridView = ((PDSGridControl)sender).GridView;
                vGridView.LayoutChanged();
                CreateGanttSeries(vGridView as GridView);
            }
            catch (Exception ex)
            {
                // Errors are only passed to the debugger helper; the user sees nothing and the
                // chart may keep its old series.
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        /// <summary>
        /// Mirrors the collapse handler: refresh the view, then rebuild the series for the rows now
        /// shown.
        /// </summary>
        private void gGanttGridView_GroupRowExpanded(object sender, DevExpress.XtraGrid.Views.Base.RowEventArgs e)
        {
            try
            {
                GridView vGridView = ((PDSGridControl)sender).GridView;
                vGridView.LayoutChanged();
                CreateGanttSeries(vGridView as GridView);
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        /// <summary>
        /// Switches the grid control's main view to its layout (card) view and carries over the
        /// first selected row, if any.
        /// </summary>
        private bool ShowCardMode(PDSGridControl pPDSGridControl) 
        {
            GridControl vGridControl = pPDSGridControl.GridControl;
            GridView vGridView = (GridView)vGridControl.MainView;
            LayoutView vLayoutView = pPDSGridControl.GetLayoutView();
            try
            {
                vGridControl.MainView = vLayoutView;
                // Selected rows are read from the old grid view after the switch; that view object
                // is still alive, so its selection is kept.
                int[] vRows = vGridView.GetSelectedRows();
                if (vRows != null && vRows.Length > 0)
                {
                    vLayoutView.SelectRow(vRows[0]);
                }
                CreateGanttSeries(vLayoutView);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the method still returns true, so ToggleViewMode
                // reports a toggle even when the switch failed part way.
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("GridGanttControl.ShowCardMode Failed", new object[0]) + GeneralUtil.GetCustomExceptionMessage(ex));
            }
            return true;
        }

        /// <summary>
        /// Switches back to the top-most grid view and returns false only when the control or that
        /// view is missing.
        /// </summary>
        private bool ShowGridMode(PDSGridControl pPDSGridControl,bool pCreateGanttSeries) 
        {
            bool vShownInGridMode = false;
            if (pPDSGridControl != null)
            {
                GridControl vGridControl = pPDSGridControl.GridControl;
                GridView vGridView = pPDSGridControl.GetTopMostGridView();
                if (vGridView != null)
                {
                    vGridControl.MainView = vGridView;
                    // Callers that load layouts pass false and leave series building to later
                    // code, while a user toggle passes true to redraw at once.
                    if (pCreateGanttSeries) CreateGanttSeries(vGridView);
                    vShownInGridMode = true;
                }
            }
            return vShownInGridMode;
        }

        /// <summary>
        /// Flips the selected tab between grid and card view, based on the type of the current
        /// MainView; with no tab selected, or a MainView of another type, nothing happens and false
        /// is returned.
        /// </summary>
        public bool ToggleViewMode()
        {
            bool vToggled = false;
            XtraTabPage vXtraTabPage = gXtraTabControl1.SelectedTabPage;
            if (vXtraTabPage != null)
            {
                // The first control on each tab page is taken to be its PDSGridControl; any other
                // control there makes this cast throw.
                PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
                GridControl vGridControl = vPDSGridControl.GridControl;

                if ((vGridControl.MainView as GridView) != null) 
                {
                    vToggled = ShowCardMode(vPDSGridControl);
                }
                else
                {
                    if ((vGridControl.MainView as LayoutView) != null)
                    {
                        vToggled = ShowGridMode(vPDSGridControl,true);
                    }
                }
            }
            return vToggled;
        }

        /// <summary>
        /// Only the strings PIVOT and GANTT, in any letter case, are checked; if the pivot tab
        /// already matches the request nothing changes, and any other string simply toggles the
        /// mode. A null pMode throws.
        /// </summary>
        public void SetPivotGanttMode(string pMode)
        {
            if ((pMode.ToUpper() == "PIVOT") && (cTabPivots.Visible == true)) return;
            if ((pMode.ToUpper() == "GANTT") && (cTabPivots.Visible == false)) return;
            TogglePivotGanttMode();
        }

        /// <summary>
        /// Pivot mode shows the pivot tabs and hides both the time range panel and the Gantt chart;
        /// it always returns true.
        /// </summary>
        private bool ShowPivot()
        {
            bool vToggled = false;
            cTabPivots.Visible = true;
            cTimeRangePanel.Visible = false;
            gGanttChartControl.Visible = false;
            vToggled = true;
            return vToggled;
        }

        /// <summary>
        /// Gantt mode shows the chart and the time range panel again; series are rebuilt only when
        /// pCreateGanttSeries is true.
        /// </summary>
        private bool HidePivot(bool pCreateGanttSeries)
        {
            bool vToggled = false;
            gGanttChartControl.Visible = true;
            cTabPivots.Visible = false;
            cTimeRangePanel.Visible = true;
            if (pCreateGanttSeries) CreateGanttSeries(false);
            vToggled = true;
            return vToggled;
        }

        /// <summary>
        /// Requires a selected tab page, though the pivot/Gantt switch itself applies to the whole
        /// control and not only to that tab.
        /// </summary>
        public bool TogglePivotGanttMode()
        {
            bool vToggled = false;
            XtraTabPage vXtraTabPage = gXtraTabControl1.SelectedTabPage;
            if (vXtraTabPage != null)
            {
                if (cTabPivots.Visible)
                {
                    HidePivot(true);
                }
                else
                {
                    ShowPivot();
                }
                vToggled = true;
            }
            return vToggled;
        }

        /// <summary>
        /// Applies one GridLayoutItem to the grid control for its DataSetIndex and returns whatever
        /// the grid control's LoadLayout returns.
        /// </summary>
        public bool LoadLayout(GridLayoutItem pGridLayoutItem,string pName)
        {
            bool vLoaded = false;
            try
            {
                PDSGridControl vPDSGridControl = GetPDSGridControl(pGridLayoutItem.DataSetIndex);
                if (vPDSGridControl != null)
                {
                    PivotChartControl vPivotChartControl = GetPivotChartControl(pGridLayoutItem.DataSetIndex);
                    // Only the item whose DataSetIndex equals its LayoutIndex (the table's own
                    // entry, not a child entry) sets the pivot and card mode, so these
                    // whole-control settings are applied once per table.
                    if (pGridLayoutItem.DataSetIndex == pGridLayoutItem.LayoutIndex)
                    {
                        if (pGridLayoutItem.ShowPivot) ShowPivot(); else HidePivot(false);
                        if (pGridLayoutItem.ShowCard) ShowCardMode(vPDSGridControl); else ShowGridMode(vPDSGridControl, false);
                    }

                    // The filter handler is detached while the layout loads, so filters restored
                    // from the layout are not pushed through SetFilter and the FilterEvent one by
                    // one; it is attached again right after.
                    vPDSGridControl.ColumnFilterChanged -= vPDSGridControl_ColumnFilterChanged;
                    vLoaded = vPDSGridControl.LoadLayout(pGridLayoutItem, pName, QSImageCollection.CurrentImages.SortedIconImageList);
                    vPDSGridControl.ColumnFilterChanged += vPDSGridControl_ColumnFilterChanged;
                    // Series are not built here (HidePivot and ShowGridMode get false);
                    // StartTimer(20) follows every successful call to the grid control instead.
                    StartTimer(20);
                }
            }
            catch (Exception ex)
            {
                // On an exception the handler may stay detached if the failure came from the grid
                // control's LoadLayout, and false is returned.
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GridGanttControl.LoadLayout Failed : " + pName + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
            return vLoaded;
        }

        /// <summary>
        /// Hide parent ID columns in child grids
        /// </summary>
        /// <returns></returns>
        public int RemoveUnNeededCoulmnsFromSubGrids()
        {
            // Counts child grids that were processed; parent grids are hidden too but are not
            // counted.
            int vCount = 0;
            for (int i = 0; i < gPDSTableList.Count; i++)
            {
                List<PDSTable> vPDSTables = gPDSTableList.GetChildenPDSTables(i, true);
                PDSGridControl vParentPDSGridControl = GetPDSGridControl(i);
                if ((vParentPDSGridControl != null) && (vPDSTables.Count > 0))
                {
                    // The pattern ^_ hides every column whose name starts with an underscore; a
                    // parent grid is only touched when it has at least one child table.
                    GridUtil.HideColumnsMatchingPattern(vParentPDSGridControl.GridView, "^_");

                    foreach(PDSTable vPDSTable in vPDSTables)
                    {
                        int vVertigoTableIndex = vPDSTable.Index;
                        PDSGridControl vChildernPDSGridControl = GetPDSGridControl(vVertigoTableIndex);
                        if ((vChildernPDSGridControl != null) && (vChildernPDSGridControl.GridView != null))
                        {
                            GridUtil.HideColumnsMatchingPattern(vChildernPDSGridControl.GridView, "^_");
                            vCount++;
                        }                    
                    }
                }
            }
            return vCount;
        }

        /// <summary>
        /// Loads each item of the layout and returns how many loaded; items whose LayoutIndex is
        /// 0xFF are skipped.
        /// </summary>
        public int LoadGridLayouts(GridLayout pGridLayout)
        {
            int vCount = 0;

            foreach (GridLayoutItem vGridLayoutItem in pGridLayout.Items)
            {
                if (vGridLayoutItem.LayoutIndex != 0xFF) 
                {
                    if (LoadLayout(vGridLayoutItem, pGridLayout.Caption)) vCount++;
                }
            }

            // Time units are applied only when the layout has some, so an empty list keeps the
            // chart's current units.
            if (pGridLayout.TimeUnits != null && pGridLayout.TimeUnits.Count > 0)
            {
                TimeUnitDefinitions = pGridLayout.TimeUnits;
                gGanttChartControl.AddTimeUnits(pGridLayout.TimeUnits,Workspace.CutoffRule,GetLogSource());
            }

            // The grid/Gantt splitter is restored last, from the percentage stored by
            // SaveGridLayouts.
            Proteus.Util.GeneralUtil.SetSplitPercenHorizontal(cSplitter, pGridLayout.GridVsGanttSplitterPercent);
            return vCount;
        }

        /// <summary>
        /// Copies the live state of one grid control into pGridLayoutItem; for a table's own item
        /// this includes the pivot visibility and whether the card view is the main view.
        /// </summary>
        public bool SaveGridLayout(GridLayoutItem pGridLayoutItem, string pName)
        {
            bool vSaved = false;

            PDSGridControl vPDSGridControl = GetPDSGridControl(pGridLayoutItem.DataSetIndex);
            if (vPDSGridControl != null)
            {
                PivotChartControl vPivotChartControl = GetPivotChartControl(pGridLayoutItem.DataSetIndex);
                if (pGridLayoutItem.DataSetIndex == pGridLayoutItem.LayoutIndex)
                {
                    pGridLayoutItem.ShowPivot = cTabPivots.Visible;
                    GridControl vGridControl = vPDSGridControl.GridControl;
                    LayoutView vLayoutView = vPDSGridControl.GetLayoutView();
                    pGridLayoutItem.ShowCard = (vGridControl.MainView == vLayoutView) ? true : false;
                }
                vPDSGridControl.SaveGridLayout(pGridLayoutItem, pName);
            }
            return vSaved;
        }

        /// <summary>
        /// Returns false when no pivot control exists for the item's DataSetIndex, otherwise the
        /// pivot control's own result.
        /// </summary>
        private bool SavePivotLayout(PivotLayoutItem pPivotLayoutItem)
        {
            bool vSaved = true;
            PivotChartControl vPivotChartControl = GetPivotChartControl(pPivotLayoutItem.DataSetIndex);
            if (vPivotChartControl != null)
                vSaved = vPivotChartControl.SaveLayout(pPivotLayoutItem);
            else
                vSaved = false;
            return vSaved;
        }

        /// <summary>
        /// Loads one pivot layout item, but only when a grid control exists for the same
        /// DataSetIndex; errors are logged with the layout name.
        /// </summary>
        public bool LoadPivotLayout(PivotLayoutItem pPivotLayoutItem, string pName)
        {
            bool vLoaded = false;
            try
            {
                PDSGridControl vPDSGridControl = GetPDSGridControl(pPivotLayoutItem.DataSetIndex);
                if (vPDSGridControl != null)
                {
                    PivotChartControl vPivotChartControl = GetPivotChartControl(pPivotLayoutItem.DataSetIndex);
                    vLoaded = vPivotChartControl.LoadLayout(pPivotLayoutItem);
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "GridGanttControl.LoadPivotLayout Failed : " + pName + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
            return vLoaded;
        }

        /// <summary>
        /// Returns how many pivot items loaded; unlike grid layouts, no item index is skipped.
        /// </summary>
        public int LoadPivotLayouts(PivotLayout pPivotLayout)
        {
            int vCount = 0;

            foreach (PivotLayoutItem vPivotLayoutItem in pPivotLayout.Items)
            {
                if (LoadPivotLayout(vPivotLayoutItem, pPivotLayout.Caption)) vCount++;
            }
            return vCount;
        }

        /// <summary>
        /// Find-or-create: an item for the pair (pTopIndex, pIndex) is added only when Find returns
        /// null, so repeated calls never add a duplicate.
        /// </summary>
        private GridLayoutItem CreateDefinition(ref GridLayout pGridLayout, int pTopIndex,int pIndex, string pValue)
        {
            GridLayoutItem vGridLayoutItem = pGridLayout.Find(pTopIndex, pIndex);
            if (vGridLayoutItem == null)
            {
                vGridLayoutItem = new GridLayoutItem(pTopIndex,pIndex,pValue);
                pGridLayout.Items.Add(vGridLayoutItem);
            }
            return vGridLayoutItem;
        }

        /// <summary>
        /// Walks the child tables of pParentPDSTable depth first and adds one item per descendant,
        /// all keyed under the same pTopIndex. For a table with two children, one of which has a
        /// child of its own, three items are created and 3 is returned.
        /// </summary>
        private int InitChildren(ref GridLayout pGridLayout, int pTopIndex, PDSTable pParentPDSTable, string pValue)
        {
            int vCount = 0;

            // false is passed here and grandchildren are reached through the recursive call below
            // instead.
            List<PDSTable> vPDSTables = gPDSTableList.GetChildenPDSTables(pParentPDSTable.Index, false);
            if ((vPDSTables != null) && (vPDSTables.Count > 0))
            {
                foreach (PDSTable vPDSTable in vPDSTables)
                {
                    if (CreateDefinition(ref pGridLayout, pTopIndex, vPDSTable.Index, pValue) != null)
                        vCount++;

                    vCount += InitChildren(ref pGridLayout, pTopIndex, vPDSTable, pValue);
                }
            }
            return vCount;
        }

        /// <summary>
        /// Builds or updates the GridLayout kept in pFolderHierarchyData.UserData, fills it from
        /// the live controls and, when pDoSave is true, writes it to the repository.
        /// </summary>
        public int SaveGridLayouts(FolderHierarchyData pFolderHierarchyData, bool pAddNonExistingGridTypes, bool pDoSave)
        {
            int vCount = 0;
            string vValue = "";

            GridLayout vGridLayout;
            // A new layout gets, for each table, its own item, items for all descendants, and two
            // extra items with LayoutIndex 252 and 255. These are added without a Find check
            // because the layout starts empty.
            if (pFolderHierarchyData.UserData == null)
            {
                vGridLayout = new GridLayout();
                vGridLayout.CreatedBy = Login;
                vGridLayout.Created = DateTime.Now;
                vGridLayout.Public = pFolderHierarchyData.IsPublic;
                vGridLayout.PrimKey = pFolderHierarchyData.ID;
                for (int i = 0; i < gPDSTableList.Count; i++)
                {
                    PDSTable vPDSTable = gPDSTableList.GetPDSTable(i);
                    
                    CreateDefinition(ref vGridLayout, vPDSTable.Index, vPDSTable.Index, vValue);
                    vCount += InitChildren(ref vGridLayout, vPDSTable.Index, vPDSTable, vValue);
                    vGridLayout.Items.Add(new GridLayoutItem(vPDSTable.Index, 252, vValue));
                    vGridLayout.Items.Add(new GridLayoutItem(vPDSTable.Index, 255, vValue));
                    // Each table adds one to the count beyond its descendants; one table without
                    // children therefore counts 1 here.
                    vCount++;
                }
                pFolderHierarchyData.UserData = vGridLayout;
            }
            else
            {
                vGridLayout = (GridLayout)pFolderHierarchyData.UserData;
                // An existing layout gets items for tables added since it was saved only when
                // pAddNonExistingGridTypes is true; here the 252 and 255 items are checked with
                // Find first so they are not duplicated.
                if (pAddNonExistingGridTypes)
                {
                    for (int i = 0; i < gPDSTableList.Count; i++)
                    {
                        PDSTable vPDSTable = gPDSTableList.GetPDSTable(i);

                        CreateDefinition(ref vGridLayout, vPDSTable.Index, vPDSTable.Index, vValue);
                        vCount += InitChildren(ref vGridLayout, vPDSTable.Index, vPDSTable, vValue);
                        if (vGridLayout.Find(vPDSTable.Index, 252) == null) vGridLayout.Items.Add(new GridLayoutItem(vPDSTable.Index, 252, vValue));
                        if (vGridLayout.Find(vPDSTable.Index, 255) == null) vGridLayout.Items.Add(new GridLayoutItem(vPDSTable.Index, 255, vValue));
                        vCount++;
                    }
                }
            }
            // Metadata is refreshed on every call, for new and existing layouts alike, so renaming
            // the folder entry renames the layout.
            vGridLayout.Caption = pFolderHierarchyData.Name;
            vGridLayout.Description = pFolderHierarchyData.Description;
            vGridLayout.UpdatedBy = Login;
            vGridLayout.Updated = DateTime.Now;
            // The splitter percent and time units saved here are what LoadGridLayouts restores.
            vGridLayout.GridVsGanttSplitterPercent = Proteus.Util.GeneralUtil.GetSplitPercentHorizontal(cSplitter);
            vGridLayout.TimeUnits = gGanttChartControl.TimeUnitDefinitions;
            if (pFolderHierarchyData.Parent != null) vGridLayout.Path = pFolderHierarchyData.Parent.Name;

            foreach (GridLayoutItem vGridLayoutItem in vGridLayout.Items)
            {
                // 0xFF equals 255, so the 255 items added above are skipped here and in
                // LoadGridLayouts alike.
                if (vGridLayoutItem.LayoutIndex != 0xFF)
                {
                    if (SaveGridLayout(vGridLayoutItem, vGridLayout.Caption)) vCount++;
                }
            }

            if (pDoSave)
            {
                try
                {
                    // InStorage is set only after a successful save; on failure the error is
                    // logged and the flag keeps its previous value.
                    Repository.Current.Storage.SaveGridLayout(Workspace, vGridLayout);
                    pFolderHierarchyData.InStorage = true;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "SaveGridLayout Failed : " + vGridLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }
            return vCount;
        }

        /// <summary>
        /// Pivot counterpart of SaveGridLayouts: a new layout gets one PivotLayoutItem per table,
        /// and an existing one is reused as is, with no items added for new tables.
        /// </summary>
        public int SavePivotLayouts(FolderHierarchyData pFolderHierarchyData, bool pDoSave)
        {
            int vCount = 0;

            PivotLayout vPivotLayout;
            if (pFolderHierarchyData.UserData == null)
            {
                vPivotLayout = new PivotLayout();
                vPivotLayout.CreatedBy = Login;
                vPivotLayout.Created = DateTime.Now;
                vPivotLayout.Public = pFolderHierarchyData.IsPublic;
                vPivotLayout.PrimKey = pFolderHierarchyData.ID;
                for (int i = 0; i < gPDSTableList.Count; i++)
                {
                    PDSTable vPDSTable = gPDSTableList.GetPDSTable(i);
                    vPivotLayout.Items.Add(new PivotLayoutItem(vPDSTable.Index));
                    // The count has one per new item plus one per successful save, so two tables
                    // in a new layout that both save give 4.
                    vCount++;
                }
                pFolderHierarchyData.UserData = vPivotLayout;
            }
            else vPivotLayout = (PivotLayout)pFolderHierarchyData.UserData;
            vPivotLayout.Caption = pFolderHierarchyData.Name;
            vPivotLayout.Description = pFolderHierarchyData.Description;
            vPivotLayout.UpdatedBy = Login;
            vPivotLayout.Updated = DateTime.Now;
            if (pFolderHierarchyData.Parent != null) vPivotLayout.Path = pFolderHierarchyData.Parent.Name;

            foreach (PivotLayoutItem vPivotLayoutItem in vPivotLayout.Items)
            {
                if (SavePivotLayout(vPivotLayoutItem)) vCount++;
            }

            if (pDoSave)
            {
                try
                {
                    Repository.Current.Storage.SavePivotLayout(Workspace, vPivotLayout);
                    pFolderHierarchyData.InStorage = true;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "SavePivotLayout Failed : " + vPivotLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }
            return vCount;
        }

        /// <summary>
        /// Clears any sort on the start and finish columns of the table's top-most grid view; a
        /// missing column is ignored.
        /// </summary>
        private void DisableStartAndFinsishColumnSorting(PDSTable pPDSTable)
        {
            GridView vGridView = GetTopMostGridView(pPDSTable.Index);

            DevExpress.XtraGrid.Columns.GridColumn vGridColumn;
            vGridColumn = vGridView.Columns.ColumnByFieldName(pPDSTable.Column_Start);
            if (vGridColumn != null && vGridColumn.SortOrder != DevExpress.Data.ColumnSortOrder.None) vGridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            vGridColumn = vGridView.Columns.ColumnByFieldName(pPDSTable.Column_Finish);
            if (vGridColumn != null && vGridColumn.SortOrder != DevExpress.Data.ColumnSortOrder.None) vGridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
        }

        /// <summary>
        /// Moves the dragged bar's selected date while the mouse moves, then checks, redraws and
        /// shows the tooltip.
        /// </summary>
        private void SetProgressState(DateTime pDateTime, string pDataID, int pXpos, int pYpos)
        {
            if (CurrentGanttDataRow != null)
            {
                // Snaps to whole days: a time after 12:59 moves to midnight of the next day, and
                // 12:00 to 12:59 stays on the same day. So 14:00 becomes the following midnight.
                DateTime vDateTime = (pDateTime.Hour > 12) ? pDateTime.Date.AddDays(1) : pDateTime.Date;

                // Work is done only when the snapped day changes, so mouse moves within the same
                // day cost nothing.
                if (CurrentGanttDataRow.SelectedDate != vDateTime)
                {
                    CurrentGanttDataRow.SelectedDate = vDateTime;
                    if (!Workspace.UpdateGridOnDrop) // Not updated automatically when dragging
                    {
                        // Update grid each time date changes, when dragging
                        PDSGridControl vPDSGridControl = GetPDSGridControlInCurrentTab();
                        // The row-count-changed event is detached while the row is written back,
                        // so this grid update does not trigger that event's handling during the
                        // drag.
                        vPDSGridControl.ClearRowCountChangedEvent();
                        CurrentGanttDataRow.UpDatePDSTableRow();
                        vPDSGridControl.SetRowCountChangedEvent();
                    }

                    // The row is validated against the calendar found by its CalendarID before the
                    // chart is refreshed.
                    Calendar vCalendar = gCalendars.Find(CurrentGanttDataRow.PDSTableRow.CalendarID, true);
                    CurrentGanttDataRow.ValidateData(vCalendar);

                    gGanttChartControl.RefreshData();

                    // The row's Index is cast straight to GanttSeriesType to pick the tooltip's
                    // series info.
                    GanttSeriesInfo vGanttSeriesInfo = new GanttSeriesInfo((GanttSeriesType)CurrentGanttDataRow.Index);
                    ShowToolTipHint(CurrentGanttDataRow, vGanttSeriesInfo, pXpos, pYpos);
                }
            }
        }

        /// <summary>
        /// Remembers the cursor that was current before the first change, so later calls do not
        /// overwrite it; Hand marks a whole-bar move and VSplit marks a start or finish edge.
        /// </summary>
        private void SetGanttCursor(bool pMoveWholeGantt)
        {
            if (gDefaultCursor == null) gDefaultCursor = Cursor.Current;
            if (pMoveWholeGantt)
            {
                Cursor.Current = Cursors.Hand;
            }
            else Cursor.Current = Cursors.VSplit;
        }

        /// <summary>
        /// Restores the remembered cursor and clears it, so the next SetGanttCursor or
        /// SetProgressCursor records a fresh one.
        /// </summary>
        private void RestoreGanttCursor()
        {
            if (gDefaultCursor != null)
            {
                Cursor.Current = gDefaultCursor;
                gDefaultCursor = null;
            }
        }

        /// <summary>
        /// Shares gDefaultCursor with the Gantt cursor methods, so either restore method brings
        /// back the cursor saved by whichever set call came first.
        /// </summary>
        private void SetProgressCursor()
        {
            if (gDefaultCursor == null) gDefaultCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void RestoreProgressCursor()
        {
            if (gDefaultCursor != null)
            {
                Cursor.Current = gDefaultCursor;
                gDefaultCursor = null;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the point is outside the diagram.
        /// </summary>
        private DateTime GetDateTime(Point pPoint)
        {
            DateTime vDateTime = DateTime.MinValue;

            DiagramCoordinates vDiagramCoordinates = GetDiagramCoordinates(pPoint);
            if (vDiagramCoordinates != null && !vDiagramCoordinates.IsEmpty)
            {
                vDateTime = vDiagramCoordinates.DateTimeValue;
            }
            return vDateTime;
        }

        /// <summary>
        /// Finds the Gantt row from the diagram's numerical argument at the point, or null outside
        /// the diagram.
        /// </summary>
        private GanttDataRow GetGanttDataRow(Point pPoint)
        {
            GanttDataRow vGanttDataRow = null;
            DiagramCoordinates vDiagramCoordinates = GetDiagramCoordinates(pPoint);
            if (vDiagramCoordinates != null && !vDiagramCoordinates.IsEmpty)
            {
                vGanttDataRow = gGanttDataTable.FindDataRow(vDiagramCoordinates.NumericalArgument);
            }
            return vGanttDataRow;
        }

        /// <summary>
        /// Starts a drag on MouseDown: sets CurrentGanttDataRow for the point, and on an updatable
        /// row picks the drag type from the date under the mouse.
        /// </summary>
        private bool DoGanttHitTest(Point pPoint, bool bSaveStartDate)
        {
            bool vHit = false;

            // CurrentGanttDataRow is overwritten on every press, with null when no row is hit, and
            // MouseMove and MouseUp work on this value.
            CurrentGanttDataRow = GetGanttDataRow(pPoint);

            if (CurrentGanttDataRow != null && CurrentGanttDataRow.AllowUpdate)
            {
                int vDays = (CurrentGanttDataRow.Finish - CurrentGanttDataRow.Start).Days;
                // Integer division: a 35-day bar gives 3-day edge zones, and any bar under 10 days
                // gives 0, which is raised to 1 below.
                int vPerCenDays = vDays / 10;  // Width of bars at each end of bar for adjusting start- or end-date
                if (vPerCenDays < 1) vPerCenDays = 1;

                GanttDragType vGanttDragType = CurrentGanttDataRow.GetGanttDragtype(GetDateTime(pPoint), vPerCenDays, true);
                if (vGanttDragType != GanttDragType.Undefined)
                {
                    gGanttChartControlDragging = true;
                    // Capturing the mouse keeps move and up events coming to the chart even when
                    // the pointer leaves it during the drag.
                    gGanttChartControl.Capture = true;
                    if (vGanttDragType == GanttDragType.Move)
                    {
                        SetGanttCursor(true);
                    }
                    else SetGanttCursor(false);
                }
                else RestoreGanttCursor();
            }
            return vHit;
        }

        private void gGanttChartControl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Hit tests run only when the chart has series, since an empty chart has no rows
                // to find.
                if (gGanttChartControl.Series.Count > 0) DoGanttHitTest(e.Location, true);
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        /// <summary>
        /// Ends a drag: writes the row back if the workspace updates on drop, raises the
        /// value-changed event and updates related tasks, then redraws.
        /// </summary>
        private void gGanttChartControl_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                GanttDataRow vGanttDataRow = CurrentGanttDataRow;
                if (vGanttDataRow != null)
                {
                    // Runs for whatever row the last MouseDown hit, whether or not it was dragged.
                    if (Workspace.UpdateGridOnDrop) vGanttDataRow.UpDatePDSTableRow();

                    // The event and the related-task update run only after a real drag and only
                    // when someone listens to PDSTableRowValueChanged.
                    if (PDSTableRowValueChanged != null && gGanttChartControlDragging)
                    {
                        PDSTableRowValueChanged(this, new PDSTableRowValueChangedEventArgs(vGanttDataRow.PDSTableRow));
                        // The list starts with the moved row's ID and is passed with the calendars
                        // to GetRelatedTasksFromTask.
                        List<object> vList = new List<object>();
                        vList.Add(vGanttDataRow.RowID);
                        GetRelatedTasksFromTask(vGanttDataRow.PDSTableRow.GetPDSTable, vList, gCalendars);
                    }
                }

                // The drag flag is read before it is cleared: after a drag the whole series set is
                // rebuilt, and after a plain click the chart is only refreshed.
                bool vSetGanttProperties = gGanttChartControlDragging;
                gGanttChartControlDragging = false;
                gGanttChartControl.Capture = false;

                if (vSetGanttProperties)
                {
                    CreateGanttSeries();
                }
                else
                {
                    gGanttChartControl.RefreshData();
                    gGanttChartControl.Refresh();
                }
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        private DiagramCoordinates GetDiagramCoordinates(Point pPoint)
        {
            GanttDiagram vGanttDiagram = GetGanttDiagram(gGanttChartControl);
            if (vGanttDiagram != null)
            {
                DiagramCoordinates vDiagramCoordinates = vGanttDiagram.PointToDiagram(pPoint);
                return vDiagramCoordinates;
            }
            else return null;
        }

        private void gGanttChartControl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (gGanttChartControl.Series.Count == 0) return;
                // If the left button is no longer down, for example after a release that no
                // MouseUp handled, the drag is ended here without writing back or raising events.
                if (gGanttChartControlDragging && (e.Button & MouseButtons.Left) == 0)
                {
                    gGanttChartControlDragging = false;
                    gGanttChartControl.Capture = false;
                }

                DiagramCoordinates vDiagramCoordinates = GetDiagramCoordinates(e.Location);
                if (vDiagramCoordinates == null || vDiagramCoordinates.IsEmpty)
                {
                    RestoreGanttCursor();
                }
                else
                {
                    // While dragging, each move updates the bar's date; otherwise the cursor only
                    // shows what a press at this spot would do.
                    if (gGanttChartControlDragging) SetProgressState(vDiagramCoordinates.DateTimeValue, vDiagramCoordinates.QualitativeArgument, e.X, e.Y);
                    else
                    {
                        GanttDataRow vGanttDataRow = GetGanttDataRow(e.Location);
                        if (vGanttDataRow != null && vGanttDataRow.AllowUpdate)
                        {
                            // Same edge-zone width as DoGanttHitTest, so the hover cursor matches
                            // the drag type a press would start.
                            int vDays = (vGanttDataRow.Finish - vGanttDataRow.Start).Days;
                            int vPerCenDays = vDays / 10;  // Width of bars at each end of bar for adjusting start- or end-date
                            if (vPerCenDays < 1) vPerCenDays = 1;

                            GanttDragType vGanttDragType = vGanttDataRow.GetGanttDragtype(vDiagramCoordinates.DateTimeValue, vPerCenDays, false);
                            if (vGanttDragType != GanttDragType.Undefined)
                            {
                                if (vGanttDragType == GanttDragType.Move)
                                {
                                    SetGanttCursor(true);
                                }
                                else SetGanttCursor(false);
                            }
                            else RestoreGanttCursor();
                        }
                        else RestoreGanttCursor();
                    }
                }
            }
            catch (Exception ex)
            {
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        /// <summary>
        /// Toggles grid/card view and then the bar button state, even when ToggleViewMode returns
        /// false.
        /// </summary>
        private void gChangeToGridViewBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ToggleViewMode();
            gCardViewBarButtonItem.Toggle();
        }
    }
}
