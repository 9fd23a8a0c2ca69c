/*
 * Manages a row of tab pages in which each page hosts one PDSGridControl as its first child
 * control, plus a matching pivot tab control and a Gantt chart that follows the selected grid.
 * Grids are found either by the int stored in each tab's Tag or by the table index held in the
 * top-most GridView's PDSGridInfo Tag. Filter loading and saving walk the tabs, match on that
 * table index, and read or write the grid's ActiveFilterString while the grid's own events are
 * detached. Tab changes, ApplyActivePDS and layout events keep the pivot tab selection in step
 * with the grid tab and restart a short timer. CreateGanttChartControl rebuilds the chart and then
 * restores its visible date range through a one-shot timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraCharts;
using BRAVEBEX.Evaluator;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraGrid.Drawing;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Properties;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Data;
using Proteus.Util;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Columns.Mediators;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace Proteus.Tools
{
	public partial class GridGanttControl : ProteusToolControl
	{

		#region Delegates/Events

		/// <summary>
		/// Fires immediately after a a PDSTable's value has been changed.
		/// </summary>
		[
		Description("Fires immediately after a a PDSTable's value has been changed."),
		Category("Property Changed")
		]
		public event PDSTableRowValueChangedEventHandler PDSTableRowValueChanged;

		#endregion

		#region Fields


		#endregion
		#region Constructors

		#endregion
		#region Destructor

		#endregion

		#region Methods


		#region LoadLayout




		#endregion


		#region SaveLayout




		#endregion

		/// <summary>
		/// Context menu handler: the menu item's Tag carries the GridView to align. A sender that
		/// is not a DXMenuItem, or an item with no Tag, does nothing.
		/// </summary>
		private void vAlignWithParentFinishMenuItem_Click(object sender, EventArgs e)
		{
			if (sender is DXMenuItem)
			{
				DXMenuItem vDXMenuItem = (DXMenuItem)sender;
				if (vDXMenuItem.Tag != null)
				{
					GridView vGridView = (GridView)vDXMenuItem.Tag;
					if (vGridView != null)
					{
						AlignWithParentFinish(vGridView);
					}
				}
			}
		}

		/// <summary>
		/// Switches between grid and card layout and toggles the toolbar button so its checked
		/// state matches the new view mode.
		/// </summary>
		private void vChangeToLayoutViewMenuItem_Click(object sender, EventArgs e)
		{
			ToggleViewMode();
			gCardViewBarButtonItem.Toggle();
		}

		/// <summary>
		/// Used to create the Pop Up Grid Menu
		/// </summary>
		/// <param name="pLayoutView"></param>
		/// <param name="pLayoutViewHitInfo"></param>
		private void vGridView_CreateGridMenu(LayoutView pLayoutView, LayoutViewHitInfo pLayoutViewHitInfo)
		{
			// The switch back to grid view is offered only for a right-click inside a card. The
			// LayoutView is passed through the button's Tag so the button's handler knows which
			// view to change.
			if (pLayoutViewHitInfo.InCard)
			{
				gChangeToGridViewBarButtonItem.Tag = pLayoutView;
				gPopupMenu.AddItem(gChangeToGridViewBarButtonItem);
			}
		}
		private void Export_Progress(object sender, ProgressEventArgs e)
		{
			// Only the Link phase of an export moves the progress bar. Update repaints the control
			// at once so the new position is drawn before control returns to the export.
			if (e.Phase == ExportPhase.Link)
			{
				Progress.SetPos(e.Position);
				Update();
			}
		}

		private void gGanttGridControl_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// Only a right-button release builds and shows the popup menu.
				if (e.Button != MouseButtons.Right)
					return;
				// gPopupMenu is shared across clicks, so its links are cleared first; otherwise
				// items from earlier clicks would pile up.
				gPopupMenu.ClearLinks();
				PDSGridControl vPDSGridControlBackground = (PDSGridControl)sender;
				// The sender is the PDSGridControl wrapper; here its ActiveObject is cast to the
				// GridControl that is asked for the view under the mouse.
				GridControl vGridControl = (GridControl)vPDSGridControlBackground.ActiveObject;
				DevExpress.XtraGrid.Views.Base.BaseView vBaseView = vGridControl.GetViewAt(e.Location);
				// Dispatches on the runtime type name, so a view class with any other name matches
				// no case. Only LayoutView adds an item; for GridView and CardView the menu is
				// shown with the links left after ClearLinks.
				switch (vBaseView.GetType().Name)
				{
					case "GridView":
						break;
					case "CardView":
						break;
					case "LayoutView":
						LayoutViewHitInfo vLayoutViewHitInfo = (LayoutViewHitInfo)vBaseView.CalcHitInfo(e.Location);
						vGridView_CreateGridMenu((LayoutView)vBaseView, vLayoutViewHitInfo);
						break;
				}
					// PointToScreen converts the client-relative mouse position to screen
					// coordinates for the popup.
					gPopupMenu.ShowPopup(vGridControl.PointToScreen(e.Location));
			}
			catch (Exception ex)
			{
				// Any exception, such as a null view or a failed cast, goes to the debugger hook
				// and does not propagate out of the mouse handler.
				Debugger.StopIfDebugging(ex);
			}
		}

		#region Public Functions

		/// <summary>
		/// Returns a PDSGridControl from the PDSGridList ArrayList which should correspond to gPDSTableDesktop.gPDSTableList
		/// </summary>
		/// <param name="pIndex">The gPDSTableList index number and the PDSGridList ArrayList number.</param>
		/// <returns>Returns a PDSGridControl object</returns>
		public PDSGridControl GetPDSGridControl(int pIndex)
		{
			// Linear scan over the tabs that matches the int stored in each tab's Tag, not the
			// tab's position. It returns null when no tab carries pIndex, and every Tag must unbox
			// to int.
			PDSGridControl vPDSGridControl = null;
			foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
			{
				int vXtraTabPageTag = (int)vXtraTabPage.Tag;
				if (vXtraTabPageTag == pIndex)
				{
					vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					break;
				}
			}
			return vPDSGridControl;
		}

		public bool SetHandlingEventStatusForAllPDSGrids(bool pStatus)
		{
			// Returns false if any tab's first control fails the cast; grids on earlier tabs keep
			// the new value in that case.
			try
			{
				foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					vPDSGridControl.HandlingEvent = pStatus;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool SetIgnoreRowChangeEventStatusForAllPDSGrids(bool pStatus)
		{
			// Same pattern as SetHandlingEventStatusForAllPDSGrids: a failed cast returns false
			// after earlier grids have already been updated.
			try
			{
				foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					vPDSGridControl.IgnoreRowChangeEvent = pStatus;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Returns a PivotChartControl from the PivotChartControlList ArrayList which should correspond to gPDSTableDesktop.gPDSTableList
		/// </summary>
		/// <param name="pIndex">The gPDSTable Index number and the PivotChartControlList ArrayList number.</param>
		/// <returns>Returns a PivotChartControl object</returns>
		public PivotChartControl GetPivotChartControl(int pIndex)
		{
			// Mirrors GetPDSGridControl over cTabPivots and returns null when no pivot tab has
			// that Tag.
			PivotChartControl vPivotChartControl = null;
			foreach (XtraTabPage vXtraTabPage in cTabPivots.TabPages)
			{
				int vXtraTabPageTag = (int)vXtraTabPage.Tag;
				if (vXtraTabPageTag == pIndex)
				{
					vPivotChartControl = (PivotChartControl)vXtraTabPage.Controls[0];
					break;
				}
			}
			return vPivotChartControl;
		}

		private void gGanttGridView_Layout(object sender, EventArgs e)
		{
			try
			{
				// Layout events can arrive while the control is being disposed; returning early
				// avoids touching child controls being torn down.
				if (Disposing)
					return;
				PDSGridControl vPDSGridControlBackground = (PDSGridControl)sender;
				if (vPDSGridControlBackground.ActiveObject is GridView)
				{
					DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)vPDSGridControlBackground.ActiveObject;
					DevExpress.XtraGrid.Views.Grid.GridView vTopMostGridView = GetTopMostGridViewInCurrentTab();
					if (vTopMostGridView != null)
					{
						// The column header row is 60 high when the group panel is hidden and 25
						// when it is shown.
						if (!vTopMostGridView.OptionsView.ShowGroupPanel)
						{
							vTopMostGridView.ColumnPanelRowHeight = 60;
						}
						else
							vTopMostGridView.ColumnPanelRowHeight = 25;
						DoLayoutForSubGrids(vPDSGridControlBackground);
						// Only a resize-driven layout sets gRecreateGantt. Every layout of a grid
						// whose current tab has a top-most GridView restarts the timer with 20.
						if (vPDSGridControlBackground.UserInteractiveType == UserInteractiveType.Resize)
							gRecreateGantt = true;
						StartTimer(20);
					}
				}
				else
				{
					// For a card-style LayoutView, the Gantt series are built straight from that
					// view instead of through the timer.
					if (vPDSGridControlBackground.ActiveObject is LayoutView)
					{
						LayoutView vCardView = (LayoutView)vPDSGridControlBackground.ActiveObject;
						CreateGanttSeries(vCardView);
					}
				}
			}
			catch (Exception ex)
			{
				Debugger.StopIfDebugging(ex);
			}
		}
		public void RefreshData()
		{
			XtraTabPage vCurrentXtraTabPage = gXtraTabControl1.SelectedTabPage;
			if (vCurrentXtraTabPage != null)
			{
				// The selected tab's Tag is used later to find the pivot chart with the same
				// index.
				int vCurrentTabTagIndex = (int)vCurrentXtraTabPage.Tag;
				if (vCurrentXtraTabPage.Controls[0] is PDSGridControl)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vCurrentXtraTabPage.Controls[0];
					// Both the control's own layout event and this class's Layout handler are
					// detached during the reload so that refreshing the rows does not re-enter
					// gGanttGridView_Layout and restart the timer. Both are reattached afterwards.
					vPDSGridControl.ClearLayoutEvent();
					vPDSGridControl.Layout -= gGanttGridView_Layout;
					vPDSGridControl.RefreshData();
					vPDSGridControl.SetLayoutEvent();
					vPDSGridControl.Layout += gGanttGridView_Layout;
				}
				// The pivot for the same tab index may not exist, hence the null-conditional call.
				PivotChartControl vPivotChartControl = GetPivotChartControl(vCurrentTabTagIndex);
				vPivotChartControl?.Refresh();
				// Gantt series are rebuilt after the grid data has been refreshed, so they reflect
				// the reloaded rows.
				CreateGanttSeries(false);
			}
			// Tab captions are refreshed even when no tab is selected.
			SetTabCaptions();
		}

		public void StopEvents()
		{
			// StopEvents and StartEvents set HandlingEvent and DoLayoutOnExpand to opposite
			// values, so the two are meant to be called as a pair. Tabs whose first control is not
			// a PDSGridControl are skipped.
			int vTabPageCount = gXtraTabControl1.TabPages.Count;
			for (int vTabPageIndex = 0; vTabPageIndex < vTabPageCount; vTabPageIndex++)
			{
				XtraTabPage vXtraTabPage = gXtraTabControl1.TabPages[vTabPageIndex];
				int vXtraTabPageTag = (int)vXtraTabPage.Tag;
				if (vXtraTabPage.Controls[0] is PDSGridControl)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					vPDSGridControl.HandlingEvent = true;
					vPDSGridControl.DoLayoutOnExpand = false;
				}
			}
		}

		public void StartEvents()
		{
			int vTabPageCount = gXtraTabControl1.TabPages.Count;


			for (int vTabPageIndex = 0; vTabPageIndex < vTabPageCount; vTabPageIndex++)
			{
				XtraTabPage vXtraTabPage = gXtraTabControl1.TabPages[vTabPageIndex];
				// A tab with no Tag ends the whole method, so later tabs keep their previous flags
				// and gStartEventsDone is not set on that pass.
				if (vXtraTabPage.Tag == null)
					return;
				int vXtraTabPageTag = (int)vXtraTabPage.Tag;
				if (vXtraTabPage.Controls[0] is PDSGridControl)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					vPDSGridControl.HandlingEvent = false;
					vPDSGridControl.DoLayoutOnExpand = true;
				}
			}
			// gStartEventsDone is set on the first pass that reaches the end and is never cleared
			// here.
			if (!gStartEventsDone)
			{
				gStartEventsDone = true;
			}
		}


		private void gSaveAsDefaultCardViewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				// Throws, and is caught and reported, when no tab is selected or the selected
				// tab's first control is not a PDSGridControl.
				PDSGridControl vPDSGridControl = (PDSGridControl)gXtraTabControl1.SelectedTabPage.Controls[0];

				vPDSGridControl.SaveAsDefaultLayoutView();
			}
			catch (Exception ex)
			{
				Debugger.StopIfDebugging(ex);
			}
		}

		#endregion

		#region Protected Functions

		#endregion

		#region Private Functions

		/// <summary>
		/// Finds the tab by the table index stored on the top-most GridView's PDSGridInfo, not by
		/// the tab's Tag.
		/// </summary>
		private bool LoadFilter(string pActiveFilterString, int pIndex)
		{
			bool vLoadFilterResult = false;
			foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
			{
				PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
				GridView vGridView = vPDSGridControl.GetTopMostGridView();
				int vTableIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
				if (vTableIndex == pIndex)
				{
					// Filter, layout and row-count events are detached while ActiveFilterString is
					// assigned, so the change does not run those handlers mid-update.
					vPDSGridControl.ClearFilterEvent();
					vPDSGridControl.ClearLayoutEvent();
					vPDSGridControl.ClearRowCountChangedEvent();
					try
					{
						vGridView.ActiveFilterString = pActiveFilterString;
						vLoadFilterResult = true;
					}
					catch (Exception ex)
					{
						Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "LoadFilter Failed : " + pActiveFilterString + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
					}
					// The events are reattached whether or not the assignment threw, because the
					// catch above only logs.
					vPDSGridControl.SetFilterEvent();
					vPDSGridControl.SetLayoutEvent();
					vPDSGridControl.SetRowCountChangedEvent();

					// Stops at the first matching tab. The result is false both when no tab shows
					// the table and when the filter string was rejected.
					break;
				}
			}
			return vLoadFilterResult;
		}
		/// <summary>
		/// Used to set the filters of all tabs in the desktop and of the pivots.
		/// </summary>
		/// <param name="pActiveFilterStrings">The filter strings to apply, per table</param>
		/// <returns>Returns the number of filters applied</returns>
		private int SetFilter(ActiveFilterStringList pActiveFilterStrings)
		{
			// Counts only the tables whose filter was actually applied. With three tables where
			// one has no tab, the result is 2. Null entries in gPDSTableList are skipped.
			int vFilterCount = 0;
			for (int vPDSIndex = 0; vPDSIndex < gPDSTableList.Count; vPDSIndex++)
			{
				PDSTable vPDSTable = gPDSTableList.GetPDSTable(vPDSIndex);
				if (vPDSTable != null)
				{
					string vActiveFilterString = pActiveFilterStrings.GetActiveFilterString(vPDSTable.Index);
					if (LoadFilter(vActiveFilterString, vPDSTable.Index))
						vFilterCount++;
				}
			}
			// Pivots and the per-grid stored filter strings are updated afterwards, whatever the
			// count.
			SetPivotFilter(pActiveFilterStrings);
			SetPDSGridControlFilterStrings(pActiveFilterStrings);
			return vFilterCount;
		}
		public override int ApplyFilter(ActiveFilterStringList pActiveFilterStrings)
		{
			// The stored ActiveFilterStrings are replaced only after the grids have been filtered,
			// so the captions set next reflect the new state.
			int vFilterCount = SetFilter(pActiveFilterStrings);
			System.Diagnostics.Debug.WriteLine("GridGanttControl::ApplyFilter {0}", pActiveFilterStrings);
			ActiveFilterStrings.Set(pActiveFilterStrings);
			SetTabCaptions();
			return vFilterCount;
		}

		private bool SaveFilter(DataFilterItem pDataFilterItem)
		{
			bool vSaveFilterResult = false;
			// The loop does not break. If several tabs show the same table, the last matching
			// tab's filter is the one kept.
			foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
			{
				PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
				GridView vGridView = vPDSGridControl.GetTopMostGridView();
				int vTableIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
				if (vTableIndex == pDataFilterItem.DataSetIndex)
				{
					pDataFilterItem.FilterString = vGridView.ActiveFilterString;
					vSaveFilterResult = true;
				}
			}
			return vSaveFilterResult;
		}

		public int SaveFilters(FolderHierarchyData pFolderHierarchyData, bool pDoSave)
		{
			int vSaveFilterCount = 0;
			DataFilter vDataFilter;
			// A folder node with no UserData gets a new DataFilter holding one item per tab, built
			// from each top-most grid's current filter string.
			if (pFolderHierarchyData.UserData == null)
			{
				vDataFilter = new DataFilter();
				vDataFilter.CreatedBy = this.Login;
				vDataFilter.Created = DateTime.Now;
				vDataFilter.Public = pFolderHierarchyData.IsPublic;
				vDataFilter.PrimKey = pFolderHierarchyData.ID;
				foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					GridView vGridView = vPDSGridControl.GetTopMostGridView();
					int vIndex = ((PDSGridInfo)vGridView.Tag).PDSTable.Index;
					vDataFilter.Items.Add(new DataFilterItem(vIndex, vGridView.ActiveFilterString));
					// In this branch every tab counts, even one whose filter string is empty.
					vSaveFilterCount++;
				}
				pFolderHierarchyData.UserData = vDataFilter;
			}
			else
			{
				// An existing DataFilter only has its existing items refreshed. A table shown in a
				// tab without a matching item gets no new item, and only matched items are
				// counted.
				vDataFilter = (DataFilter)pFolderHierarchyData.UserData;
				if (pFolderHierarchyData.Parent != null) vDataFilter.Path = pFolderHierarchyData.Parent.Name;
				foreach (DataFilterItem vDataFilterItem in vDataFilter.Items)
				{
					if (SaveFilter(vDataFilterItem)) vSaveFilterCount++;
				}
			}
			// Audit fields, caption and description are updated in both branches, even when
			// pDoSave is false.
			vDataFilter.UpdatedBy = this.Login;
			vDataFilter.Updated = DateTime.Now;
			vDataFilter.Caption = pFolderHierarchyData.Name;
			vDataFilter.Description = pFolderHierarchyData.Description;
			// With pDoSave false the filter is only built or updated in memory. InStorage is set
			// only after the store call returns; a failure is logged and the count is still
			// returned.
			if (pDoSave)
			{
				try
				{
					Repository.Current.Storage.SaveFilter(this.Workspace, vDataFilter);
					pFolderHierarchyData.InStorage = true;
				}
				catch (Exception ex)
				{
					Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "SaveFilter Failed : " + vDataFilter.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
				}
			}
			return vSaveFilterCount;
		}
		private void RefreshTopMostGrid()
		{
			// LayoutChanged makes the selected tab's top-most grid recalculate its layout, for
			// example after the splitter has resized it. Nothing happens when the current tab has
			// no grid.
			PDSGridControl vPDSGridControl = GetPDSGridControlInCurrentTab();
			if (vPDSGridControl != null)
			{
				GridView vGridView = vPDSGridControl.GetTopMostGridView();
				vGridView.LayoutChanged();
			}
		}
		private void splitContainer3_SplitterMoved(object sender, SplitterEventArgs e)
		{
			try
			{
				// The splitter can move while the control is being disposed; returning early
				// avoids refreshing grids being torn down.
				if (Disposing)
					return;
				RefreshTopMostGrid();
			}
			catch (Exception ex)
			{
				Debugger.StopIfDebugging(ex);
			}
		}

		/// <summary>
		/// Returns the grid's table index, not the tab's Tag. It returns -1 when the first control
		/// is not a PDSGridControl or has no PDSTable.
		/// </summary>
		private int GetPDSIndex(DevExpress.XtraTab.XtraTabPage pXtraTabPage)
		{
			int vPDSIndex = -1;
			if (pXtraTabPage.Controls[0] is PDSGridControl)
			{
				PDSGridControl vPDSGridControl = (PDSGridControl)(pXtraTabPage.Controls[0]);
				if (vPDSGridControl.PDSTable != null)
					vPDSIndex = vPDSGridControl.PDSTable.Index;
			}
			return vPDSIndex;
		}

		private DevExpress.XtraTab.XtraTabPage GetXtraTabPageByPDSIndex(int pIndex)
		{
			// Returns null when no tab's grid shows a table with that index.
			DevExpress.XtraTab.XtraTabPage vXtraTabPageReturn = null;
			foreach (XtraTabPage vXtraTabPage in gXtraTabControl1.TabPages)
			{
				if (vXtraTabPage.Controls[0] is PDSGridControl)
				{
					PDSGridControl vPDSGridControl = (PDSGridControl)vXtraTabPage.Controls[0];
					if (vPDSGridControl.PDSTable != null && vPDSGridControl.PDSTable.Index == pIndex)
					{
						vXtraTabPageReturn = vXtraTabPage;
						break;
					}
				}
			}
			return vXtraTabPageReturn;
		}

		private void gXtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			try
			{
				// Both pages are required, so a selection with no previous page raises no
				// active-table event.
				if (e.Page != null
					&& e.PrevPage != null)
				{
					// Reports the old and new table indices, with -1 for a tab without a grid
					// table.
					OnActivePDSEvent(new ActivePDSEventArgs(GetPDSIndex(e.PrevPage), GetPDSIndex(e.Page)));
					// The pivot tab control follows by position, which relies on both tab controls
					// holding their pages in the same order.
					PivotChartTabControl.SelectedTabPageIndex = gXtraTabControl1.SelectedTabPageIndex;
					StartTimer(20);
				}
			}
			catch (Exception ex)
			{
				Debugger.StopIfDebugging(ex);
			}
		}
		public override bool ApplyActivePDS(int pOldIndex, int pNewIndex)
		{
			bool vApplyActivePDSResult = false;
			// The handler is detached so that selecting a tab from code does not raise
			// OnActivePDSEvent back to the caller. It is reattached on both paths below.
			this.gXtraTabControl1.SelectedPageChanged -= gXtraTabControl1_SelectedPageChanged;
			DevExpress.XtraTab.XtraTabPage vXtraTabPage = GetXtraTabPageByPDSIndex(pNewIndex);
			if (vXtraTabPage != null)
			{
				gXtraTabControl1.SelectedTabPage = vXtraTabPage;
				PivotChartTabControl.SelectedTabPageIndex = gXtraTabControl1.SelectedTabPageIndex;
				StartTimer(20);
				// The result is false when no tab shows pNewIndex; the selection is left unchanged
				// in that case.
				vApplyActivePDSResult = true;
			}

			this.gXtraTabControl1.SelectedPageChanged += gXtraTabControl1_SelectedPageChanged;
			return vApplyActivePDSResult;

		}
		private void CreateGanttChartControl()
		{
			// The old chart's TimeUnitDefinitions are kept before it is disposed, so the new chart
			// is initialised with the same time units.
			if (gGanttChartControl != null)
			{
				TimeUnitDefinitions = gGanttChartControl.TimeUnitDefinitions;
				gGanttChartControl.SuspendLayout();
				this.cSplitter.Panel2.Controls.Remove(gGanttChartControl);
				gGanttChartControl.Dispose();
				gGanttChartControl = null;
			}
			// The two work-schedule constant lines are created only once and passed to each
			// rebuilt chart.
			if (gConstLineWschLeft == null)
			{
				gConstLineWschLeft = new ConstantLine("WSch Start", gWorkScheduleDateLeft);
			}
			if (gConstLineWschRight == null)
			{
				gConstLineWschRight = new ConstantLine("WSch End", gWorkScheduleDateRight);
			}

			gGanttChartControl = CreateGanttChartControl("", 
				gPDSTableList.ProjectDay_First, 
				gPDSTableList.ProjectDay_Last, 
				Workspace.TimeNowDateEvaluated, 
				gConstLineWschLeft, 
				gConstLineWschRight, 
				Workspace.HideVerticalLines,
				Workspace.AllowGanttLabelOverlap);
			// Layout stays suspended until the one-shot timer below has set the visible range.
			gGanttChartControl.SuspendLayout();
			// Init runs only when gValidMinMaxDate is set; otherwise the chart is added without
			// data.
			if (gValidMinMaxDate)
			{
				// The range control is seeded only while it has no selection, so a user's chosen
				// range survives a rebuild.
				if (cTimelineRangeControl.SelectedRange.Minimum == null)
				{
					// With the 0.00 factor the padding is zero. For a 100-day span, 100 × 0.00 /
					// 100 gives 0 days, so the range is exactly Day_First to Day_Last.
					double vProjectDaysTotal = (gPDSTableList.Day_Last - gPDSTableList.Day_First).TotalDays;
					DateTime vMinEntryDate = gPDSTableList.Day_First.AddDays((-vProjectDaysTotal * 0.00 / 100.00));
					DateTime vMaxEntryDate = gPDSTableList.Day_Last.AddDays((vProjectDaysTotal * 0.00 / 100.00));

					cTimelineRangeControl.SelectedRange = new DevExpress.XtraEditors.RangeControlRange(vMinEntryDate, vMaxEntryDate);
				}
				gGanttChartControl.Init(Workspace, TimeUnitDefinitions,
					gPDSTableList.Day_First, gPDSTableList.Day_Last,
					(DateTime)cTimelineRangeControl.SelectedRange.Minimum, (DateTime)cTimelineRangeControl.SelectedRange.Maximum,
					gGanttDataTable, gUseGridFilter);
			}
			// The legend is hidden and the splitter sized to this control before the chart is
			// added to its second panel.
			gGanttChartControl.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
			cSplitter.Size = this.Size;
			this.cSplitter.Panel2.Controls.Add(gGanttChartControl);
			// The constant lines are hidden when the workspace hides vertical lines.
			gConstLineWschLeft.Visible = !Workspace.HideVerticalLines;
			gConstLineWschRight.Visible = !Workspace.HideVerticalLines;

			// The chart first shows the full project span. The 10 ms timer then narrows it to the
			// range control's selection once the chart is on screen.
			gGanttChartControl.CurrMaxDate = gPDSTableList.Day_Last;
			gGanttChartControl.CurrMinDate = gPDSTableList.Day_First;
			Timer vTimer = new Timer() { Interval = 10, Enabled = true };
			vTimer.Tick +=
				(s, e) =>
				{
					// The timer is one-shot: it is stopped and disposed on its first tick. The
					// lambda reads the gGanttChartControl field at tick time, not the instance
					// created in this call.
					Timer vMyTimer = (Timer)s;
					vMyTimer.Stop();
					vMyTimer.Dispose();
					gGanttChartControl.CurrMaxDate = (DateTime)cTimelineRangeControl.SelectedRange.Maximum;
					gGanttChartControl.CurrMinDate = (DateTime)cTimelineRangeControl.SelectedRange.Minimum;
					gGanttChartControl.ResumeLayout();
				};
		}

		private void CreateGanttSeriesForReport(GanttChartControl pChartControl, DevExpress.XtraGrid.Views.Grid.GridView pGridView, Proteus.Data.GanttDataTable pGanttDataTable)
		{
			// The grid's Tag must hold a PDSGridInfo. Its table gives both the table index and the
			// dataset looked up in the workspace.
			PDSGridInfo vPDSGridInfo = (PDSGridInfo)pGridView.Tag;
			int vPDSTableIndex = vPDSGridInfo.PDSTable.Index;
			ProteusDataSet vProteusDataSet = Workspace.DataSets.Find(vPDSGridInfo.PDSTable.ProteusDataSetIndex);

			CreateSeries(pChartControl, pGanttDataTable, vPDSTableIndex, vProteusDataSet);
			pChartControl.RefreshData();
			pChartControl.Refresh();
			// The chart's Tag keeps the data table used for the series.
			pChartControl.Tag = pGanttDataTable;
			Log.AddTraceMessage(LogInfoType.Information, "CreateGanttSeries End");
		}

		private void SetAllowGanttLabelOverlap(RangeBarSeriesLabel pRangeBarSeriesLabel, bool pAllowGanttLabelOverlap)
		{
			// When overlap is not allowed, labels use default overlap resolution, are limited to
			// one line and capped at a width of 1000. When it is allowed, no overlap resolution is
			// done.
			if (!pAllowGanttLabelOverlap)
			{
				pRangeBarSeriesLabel.ResolveOverlappingMode = ResolveOverlappingMode.Default;
				pRangeBarSeriesLabel.ResolveOverlappingMinIndent = -10;
				pRangeBarSeriesLabel.MaxLineCount = 1;
				pRangeBarSeriesLabel.MaxWidth = 1000;
			}
			else
				pRangeBarSeriesLabel.ResolveOverlappingMode = ResolveOverlappingMode.None;
		}
		#endregion
		#endregion
	}
}
