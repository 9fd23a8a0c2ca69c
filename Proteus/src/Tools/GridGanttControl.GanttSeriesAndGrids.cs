/*
 * Builds the Gantt side of a tab control that pairs data grids with a Gantt chart. The visible
 * rows of the active grid or layout view are copied into gGanttDataTable, series are created from
 * that table, axis labels are applied and the chart is sized to the grid. Task links are drawn
 * last, because they find bars by series point ID in that same table. Hovering over the chart
 * shows a tooltip built from the hovered row's format strings, or the date under the mouse.
 * AddGrids builds one grid tab and one pivot tab per table and wires grid events back so that
 * row-count or focus changes rebuild the series; the selection, filter and key handlers share
 * gSelectedRows, gFilterSelectedOnly and gKeyPressHandled.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using Proteus.Data;
using BRAVEBEX.Proteus.Util;
using Proteus.Util;

using CollectionBase = System.Collections.CollectionBase;
using Stream = System.IO.Stream;
using FileStream = System.IO.FileStream;
using Enum = System.Enum;
using Debug = System.Diagnostics.Debug;
using GanttSeriesView = DevExpress.XtraCharts.GanttSeriesView;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutView;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;


namespace Proteus.Tools
{
//************************************************************************
/// <summary>Manages Tab Views of DataSet Grids and Graphs (Charts and Gantts).
/// </summary>
//注----------------------------------------------------------------------
public partial class GridGanttControl : ProteusToolControl
{
    //************************************************************************
    /// <summary>
    /// Creates the task links between the Gantt bars.
    /// </summary>
    /// <param name="pGridView">Linked PDSTable BaseView.</param>
    //注----------------------------------------------------------------------
    private void CreateTaskLinks(GridView pGridView)
	{
		// The index stays -1 unless the view's Tag is a PDSGridInfo, and such views get no links.
		int vPDSTableIndex = -1;
		if (pGridView.Tag != null && pGridView.Tag is PDSGridInfo)
            vPDSTableIndex = ((PDSGridInfo)pGridView.Tag).PDSTable.Index;
		if (vPDSTableIndex == -1) return;

		// Without a link-info table for this view, the link options of the series are left as they
		// were.
		BRAVEBEX.Proteus.Data.Data.PDSTable vLinkInfoPDSTable     = GetLinkInfoPDSTable(pGridView);
		if (vLinkInfoPDSTable == null) return;
		// Links are attached only to the points of the second series (index 1) of the chart.
		Series vSeries          = gGanttChartControl.Series[1];
        var hDataSet            = Workspace.DataSets.Find(((PDSGridInfo)pGridView.Tag).PDSTable.ProteusDataSetIndex);
		// The arrow height comes from the dataset, with 5 passed as the default; a result of zero
		// or below is raised to 1.
		int hLinkArrowHeight    = GeneralUtil.SafeConvertToInt(hDataSet.LinkArrowHeight, 5);
		if (hLinkArrowHeight <= 0) hLinkArrowHeight = 1;
		((GanttSeriesView)vSeries.View).LinkOptions.ArrowHeight = hLinkArrowHeight;
		int hLinkArrowWidth     = GeneralUtil.SafeConvertToInt(hDataSet.LinkArrowWidth, 7);
		// An even width is raised by one, e.g. 6 becomes 7, while 7 stays 7.
		if (hLinkArrowWidth % 2 == 0) hLinkArrowWidth++; // must be an odd number, we don't want rounded corner at tip of arrow
		((GanttSeriesView)vSeries.View).LinkOptions.ArrowWidth = hLinkArrowWidth;
		// Thickness follows the same pattern as height: 3 is the default passed in, and values of
		// zero or below become 1.
		int hLinkThickness      = GeneralUtil.SafeConvertToInt(hDataSet.LinkThickness, 3);
		if (hLinkThickness <= 0) hLinkThickness = 1;
		((GanttSeriesView)vSeries.View).LinkOptions.Thickness = hLinkThickness;
		((GanttSeriesView)vSeries.View).LinkOptions.ColorSource = TaskLinkColorSource.Specified;
		((GanttSeriesView)vSeries.View).LinkOptions.Color = ColorHelper.ColorFromString(hDataSet.LinkColor);
		((GanttSeriesView)vSeries.View).LinkOptions.Visible = true;

		GridColumn vUniqueIDColumn = pGridView.Columns.ColumnByFieldName(vLinkInfoPDSTable.Column_UniqueID);
		// Each point is matched to its Gantt row through its SeriesPointID, which is used as a row
		// index into gGanttDataTable.
		for (int vP = 0; vP < vSeries.Points.Count; vP++)
		{
			SeriesPoint vSeriesPoint = vSeries.Points[vP];
            GanttDataRow vGanttDataRow = null;
            // Points whose ID is past the last row are skipped; e.g. with 10 rows, ID 10 gets no
            // row and no links.
            if(gGanttDataTable.Rows.Count > vSeriesPoint.SeriesPointID)
                vGanttDataRow = (GanttDataRow)gGanttDataTable.Rows[(int)vSeriesPoint.SeriesPointID];
			if (vGanttDataRow != null)
			{
				// Only child rows from a table flagged as link data describe links; other children
				// are ignored.
				foreach (PDSTableRow vPDSTableRow in vGanttDataRow.PDSTableRow.Children)
				{
					if (vPDSTableRow.Table.IsLinkData)
					{
						object vPredecessorID = null;
                        // The value in the table's successor column is used as the ID of the point
                        // the link starts from. A missing column or a null value adds no link.
                        string vColumnName = vPDSTableRow.Table.ColumnSuccessor;
                        if (vPDSTableRow.Table.Columns.Contains(vColumnName))
                            vPredecessorID = vPDSTableRow.GetObjectValue(vColumnName);
						if (vPredecessorID == null) continue;

						// With no link-type column, the link type stays FinishToStart.
						string vLinkTypeVal = "FinishToStart";
                        vColumnName = vPDSTableRow.Table.ColumnLinkType;
                        if (vColumnName != null && vPDSTableRow.Table.Columns.Contains(vColumnName))
                            vLinkTypeVal = vPDSTableRow.GetStringValue(vColumnName);
                        // The two-letter codes SF, SS, FS and FF are mapped to enum names; any
                        // other value is passed on unchanged and parsed as a name.
                        switch (vLinkTypeVal.ToUpper())
						{
							case "SF":
								vLinkTypeVal = "StartToFinish";
								break;
							case "SS":
								vLinkTypeVal = "StartToStart";
								break;
							case "FS":
								vLinkTypeVal = "FinishToStart";
								break;
							case "FF":
								vLinkTypeVal = "FinishToFinish";
								break;
						}
						TaskLinkType vLinkType = TaskLinkType.FinishToStart;
						try
						{
							// Enum.Parse is case-sensitive here, so "StartToStart" parses but
							// "starttostart" or "XY" fails. A failure is logged and FinishToStart
							// is kept.
							vLinkType = (TaskLinkType)Enum.Parse(typeof(TaskLinkType), vLinkTypeVal);
						}
						catch(Exception e)
						{
                            BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Warning, String.Format("Invalid TaskLinkType {0}, Using default FinishToStart : ", vLinkTypeVal) + GeneralUtil.GetCustomExceptionMessage(e));
						}

						// Looks up the predecessor's point in the same series from its ID and the
						// current row's table index; if nothing is found, no link is made.
						SeriesPoint vPredecessorSeriesPoint = FindSeriesPoint(vSeries, vPredecessorID, vGanttDataRow.PDSTableRow.Index);
						if (vPredecessorSeriesPoint != null)
						{
							// The link targets the current point and is added to the predecessor's
							// Relations, so the arrow runs from predecessor to this bar.
							TaskLink vTaskLink = new TaskLink(vSeries.Points[vP], vLinkType);
							try
							{
								// Any exception while adding the relation is ignored, so the
								// remaining links are still processed.
								vPredecessorSeriesPoint.Relations.Add(vTaskLink);
							}
							catch
							{
                            }
						}
					}
				}
			}
		}
	}   //CreateTaskLinks

    /// <summary>
    /// Splitter position as a fraction of the splitter's width, e.g. a distance of 980 with a width
    /// of 1000 gives 0.98.
    /// </summary>
    public double GetHorizontalSplitPercent()
	{
		return (double)cSplitter.SplitterDistance / cSplitter.Width;
	}   //GetHorizontalSplitPercent

	/// <summary>
	/// The Gantt counts as collapsed only above 0.98: 985/1000 is collapsed, but 980/1000 is not.
	/// </summary>
	public bool IsGanttCollapsed()
	{
		return GetHorizontalSplitPercent() > 0.98;
	}   //IsGanttCollapsed

	/// <summary>
	/// Dispatches on the view type and returns 0 for any other type. While the Gantt is collapsed,
	/// the first call sets gResizeCompleted and goes on, and later calls return 1 without
	/// rebuilding.
	/// </summary>
	private int CreateGanttSeries(DevExpress.XtraGrid.Views.Base.BaseView pBaseView)
	{
		// avoid repeated execution of GanttView_Layout by resizing splitter in GridGantt_Resize
		if (IsGanttCollapsed())
		{
			if (gResizeCompleted)
				return 1;
			else
				gResizeCompleted = true;
		}

		int vReturn = 0;

		if (pBaseView is GridView)
		{
			vReturn = CreateGanttSeries((GridView)pBaseView);
		}
        else if(pBaseView is LayoutView)
		{
			vReturn = CreateGanttSeries((LayoutView)pBaseView);
		}
		return vReturn;
	}   //CreateGanttSeries

    //************************************************************************
    /// <summary>
    /// Creates the Gantt series for the rows of the grid view.
    /// </summary>
    //注----------------------------------------------------------------------
    private int CreateGanttSeries(GridView pGridView)
	{
        // Any failed precondition clears the chart and returns -1, which callers can tell apart
        // from 0 points.
        if (!ValidMinMaxDate || pGridView == null 
                             || pGridView.Tag == null || gHide_GanttChart 
                             || GetGanttDiagram(gGanttChartControl) == null || gPDSTableList == null)
        {
            // Picks the first condition that failed, so the log names it.
            string _message = !ValidMinMaxDate             ? "Invalid Min Max Date"
                      : pGridView == null                  ? "pGridView is null"
                      : pGridView.Tag == null              ? "pGridView.Tag is null"
                      : gHide_GanttChart                   ? "gHideGAnttChart is true"
                      : GetGanttDiagram(gGanttChartControl) == null ? "Unable to get Diagram from gGanttChartControl"
                      : gPDSTableList == null              ? "gPDSTableList is null"
                      : GetGanttDiagram(gGanttChartControl).DefaultPane.SizeInPixels == 0 ? "Size of diagram's DefaultPane is empty"
                      : "";

            BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Hint, "Can not create Gantt series. Details: " + _message);
            // Clears the series, disables the time range panel and resizes the splitter to the
            // whole control.
            gGanttChartControl.Series.Clear();
            cTimeRangePanel.Enabled = false;
            cSplitter.Size = base.Size;
			return -1;
        }

        cTimeRangePanel.Enabled = true;
        int vLinkedDataSetIndex = -1;

		// The flag is cleared before and again after CreateGanttChartControl, so it stays off once
		// the chart has been rebuilt.
		if (gRecreateGantt)
		{
			gRecreateGantt = false;
            CreateGanttChartControl();
            gRecreateGantt = false;
        }

        // The date columns of gGanttDataTable are set up from MinDate and MaxDate only once, until
        // gCreatedXAxis is reset elsewhere.
        if (gCreatedXAxis == false)
        {
            gGanttDataTable.InitDates(gGanttChartControl.MinDate, gGanttChartControl.MaxDate);
            gCreatedXAxis = true;
        }

        vLinkedDataSetIndex = ((PDSGridInfo)pGridView.Tag).PDSTable.Index;
        var hDataSet = Workspace.DataSets.Find(((PDSGridInfo)pGridView.Tag).PDSTable.ProteusDataSetIndex);
		// Int16.MaxValue (32767) marks "not yet set" for the top and left values, which
		// GenerateGanttDataTable lowers through ref; the width starts at 0.
		int vMinTop = Int16.MaxValue;
		int vMinLeft = Int16.MaxValue;
		int vWidth = 0;

        // reset all series DataSource to make sure they are update for 
        // different dataset calling CreateGanttSeries 
        for (int vS = 0; vS < gGanttChartControl.Series.Count; vS++)
            gGanttChartControl.Series[vS].DataSource = null;

        // Fills gGanttDataTable from the grid's rows and returns the number of points. When it
        // returns 0, the series keep the null data sources set above.
        int vPointsCount = GenerateGanttDataTable(pGridView, ref gGanttDataTable, ref vMinTop, ref vMinLeft, ref vWidth, false);
		if (vPointsCount > 0)
		{
            // The order matters: the series must exist and the chart must be sized before
            // CreateTaskLinks reads the series points and the table rows.
            CreateSeries(gGanttChartControl, gGanttDataTable, vLinkedDataSetIndex, hDataSet);

            // The dates passed are MinDate plus IndexLeft and MinDate plus IndexRight - 1; e.g.
            // IndexLeft 3 and IndexRight 10 give MinDate+3 days and MinDate+9 days.
            ApplyAxisXCustomLabels(gGanttChartControl,
                gGanttChartControl.MinDate.AddDays(IndexLeft),
                gGanttChartControl.MinDate.AddDays(IndexRight - 1),
                IndexLeft, IndexRight);

            gGanttChartControl.RefreshData();
            gGanttChartControl.Refresh();

            // Aligns the chart with the grid rows using the top, left and width values, the row
            // count and the row height; gTopXAxisRect is updated through ref.
            gGanttChartControl.SetGanttSize(pGridView, vMinTop, vMinLeft, vWidth, gGanttDataTable.Rows.Count, GetGanttGridRowHeight(), ref gTopXAxisRect);
			CreateTaskLinks(pGridView);
		}
		return vPointsCount;
	}   //CreateGanttSeries


	/// <summary>
	/// Layout-view variant: a failed check returns 0 instead of -1, there is no date-range check,
	/// and the dates are reset on every call.
	/// </summary>
	private int CreateGanttSeries(LayoutView pLayoutView)
	{
        if (pLayoutView == null || pLayoutView.Tag == null || gHide_GanttChart
            || GetGanttDiagram(gGanttChartControl) == null || gPDSTableList == null)
            return 0;

        gGanttDataTable.InitDates(gGanttChartControl.MinDate, gGanttChartControl.MaxDate);

		// This cast assumes the Tag is a PDSGridInfo; a null table returns 0.
		PDSTable vPDSTable = ((PDSGridInfo)pLayoutView.Tag).PDSTable;
		if (vPDSTable == null) return 0;
		int vLinkedDataSetIndex = vPDSTable.Index;

		// vCurrentMonth counts the cards added to the Gantt table and is the return value.
		int vCurrentMonth = 0;
		int vMinTop = Int16.MaxValue;

        // reset all series DataSource to make sure they are update for 
        // different dataset calling CreateGanttSeries 
        for (int vS = 0; vS < gGanttChartControl.Series.Count; vS++)
            gGanttChartControl.Series[vS].DataSource = null;

        gGanttDataTable.Rows.Clear();
		gGanttDataTable.Init(vPDSTable, gPDSTableList, true);
		GridColumn vUniqueIDColumn = pLayoutView.Columns.ColumnByFieldName(vPDSTable.Column_UniqueID);
		int vRowHandle = int.MinValue;
		// Visible positions are mapped to row handles; negative handles, such as group rows, are
		// skipped.
		for (int vC = 0; vC < pLayoutView.RowCount; vC++)
		{
			vRowHandle = pLayoutView.GetVisibleRowHandle(vC);
			if (vRowHandle >= 0)
			{
				bool vIsCardVisible = pLayoutView.IsCardVisible(vRowHandle);

				if (vIsCardVisible)
				{
					object vID = pLayoutView.GetRowCellValue(vRowHandle, vUniqueIDColumn);
					// Cards are matched to table rows by unique ID. A card without a matching row
					// adds nothing, but can still set vMinTop.
					PDSTableRow vPDSTableRow = (PDSTableRow)vPDSTable.Rows.Find(vID);
					if (vPDSTableRow != null)
					{
						gGanttDataTable.Add(vLinkedDataSetIndex, vPDSTableRow, GanttDataType.Normal);
						vCurrentMonth++;
					}
					// Keeps the handle of the first visible card.
					if (vMinTop == Int16.MaxValue)
					{
						vMinTop = vRowHandle;
					}
				}
			}

            // This runs inside the row loop, so the series are rebuilt after every position once
            // at least one card has been added.
            if (vCurrentMonth > 0)
		    {
			    var vDataSet = Workspace.DataSets.Find(vPDSTable.ProteusDataSetIndex);
                CreateSeries(gGanttChartControl, gGanttDataTable, vLinkedDataSetIndex, vDataSet);
		    }
		}

		return vCurrentMonth;
	}   //CreateGanttSeries

    /// <summary>
    /// Does nothing when the current range is under one day. The labels are computed from
    /// CurrMinDate and CurrMaxDate, not from the start, end or index arguments.
    /// </summary>
    private void ApplyAxisXCustomLabels(GanttChartControl pChartControl, DateTime pStart, DateTime pEnd, double? pIndexLeft, double? pIndexRight)
	{
        if ((pChartControl.CurrMaxDate - pChartControl.CurrMinDate).TotalDays < 1)
            return;

        // AxisY carries the dates in this chart; the custom-draw handler also reads its
        // VisualRange as DateTime.
        AxisY vAxisY = pChartControl.XYDiagram.AxisY;
        if (pChartControl.TimeUnit != null)
        {
            // With no TimeUnit set, no custom labels are applied.
            GanttChartControl.ApplyAxisXCustomLabels(vAxisY,
                pChartControl.TimeUnit.GetChanged(pChartControl.CurrMinDate, pChartControl.CurrMaxDate),
                100,
                GetLogSource());
        }
	}   //ApplyAxisXCustomLabels!0

    //************************************************************************
    /// <summary>Custom-draws the series points of the Gantt chart.
    /// </summary>
    /// <param name="sender">e.g.: gGanttChartControl</param>
    //注----------------------------------------------------------------------
    private void gGanttChartControl_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        // Any exception is passed to Debugger.StopIfDebugging and goes no further, so a drawing
        // failure does not break painting.
        try
        {
            var vGanttChartControl = (GanttChartControl)sender;
            // Custom drawing only happens once the Gantt table has a source table.
            if (gGanttDataTable.PDSTable != null)
            {
                // The visible date range and the control width are passed on so that
                // DoCustomDrawSeriesPoint can relate dates to pixels.
                var vMinDate = (DateTime)vGanttChartControl.XYDiagram.AxisY.VisualRange.MinValue;
                var vMaxDate = (DateTime)vGanttChartControl.XYDiagram.AxisY.VisualRange.MaxValue;

                GanttChartControl.DoCustomDrawSeriesPoint( 
                    Workspace.DataSets, e, gGanttDataTable,
                    vMinDate, vMaxDate, vGanttChartControl.Width, GetLogSource());
            }
        }
        catch (Exception _exception)
        {
            Debugger.StopIfDebugging(_exception);
        }
    }   //gGanttChartControl_CustomDrawSeriesPoint!1

    /// <summary>
    /// While dragging, the drag format string is applied in a single pass. Otherwise only Normal
    /// rows get text, and an empty result shows nothing but does not hide an open hint.
    /// </summary>
    private void ShowToolTipHint(GanttDataRow pGanttDataRow, GanttSeriesInfo pGanttSeriesInfo, int pXpos, int pYpos)
    {
        string vToolTipFormatString = "";
        var hDataSet = Workspace.DataSets.Find(pGanttDataRow.PDSTableRow.Table.ProteusDataSetIndex);
		// Converts the chart-relative position to screen coordinates for the hint.
		Point vPoint = gGanttChartControl.PointToScreen(new Point(pXpos, pYpos));

		vToolTipFormatString = hDataSet.BarToolTipFormatString;
		if (gGanttChartControlDragging)
		{
			vToolTipFormatString = hDataSet.DragToolTipFormatString;
			string vFormattedString = pGanttDataRow.GetFormattedString(vToolTipFormatString);
			this.gToolTipController.ShowHint(vFormattedString, vPoint);
		}
		else
		{
			string vFormattedString = "";
			if (pGanttDataRow.GanttDataType == GanttDataType.Normal)
			{
				// A marker uses its own tooltip format and falls back to the dataset's bar format
				// when its own is empty.
				if (pGanttSeriesInfo.GanttSeriesType == GanttSeriesType.Ganttseriestype_Marker)
				{
					GanttMarker vGanttMarker = (GanttMarker)pGanttSeriesInfo.Tag;
					vToolTipFormatString = vGanttMarker.ToolTipFormatString;
					if (string.IsNullOrEmpty(vToolTipFormatString))
						vToolTipFormatString = hDataSet.BarToolTipFormatString;
				}

				// Global values are substituted first. If the formatted text still contains "{",
				// for example a global value holding a field placeholder, it is formatted a second
				// time against the row.
				if (vToolTipFormatString.Contains("{{"))
					vToolTipFormatString = GeneralUtil.ReplaceDoubleCurlysWithGlobalValues(vToolTipFormatString);
				vFormattedString = pGanttDataRow.GetFormattedString(vToolTipFormatString);
				if (vFormattedString.Contains("{")) // second pass to replace global variables with local field variables
					vFormattedString = pGanttDataRow.GetFormattedString(vFormattedString);
			}
			else
			{
				vFormattedString = "";
			}
			gToolTipController.Rounded = true;
			if (!string.IsNullOrEmpty(vFormattedString)) gToolTipController.ShowHint(vFormattedString, vPoint);

		}
    }   //ShowToolTipHint

	private void HideToolTipHint()
	{
		gToolTipController.HideHint();
    }   //HideToolTipHint

    private void gGanttChartControl_ObjectHotTracked(object sender, HotTrackEventArgs e)
    {
        try
        {
            // With no series, this returns before any hint is shown or hidden.
            if (gGanttChartControl.Series.Count == 0)
                return;

            if (e.HitInfo.InDiagram)
            {
                bool vValidValue = false;
                GanttDataRow vGDRow = null;
                // Stays 1 for label hits, where no series info is read.
                int vIntForGanttSeriesType = 1; // default is Ganttseriestype_Bar
                GanttSeriesInfo vGanttSeriesInfo = new GanttSeriesInfo(GanttSeriesType.Ganttseriestype_Undefined);
                // A constant line shows its title and its axis value as a short date, e.g. "Line
                // indicates Today (…)".
                if (e.HitInfo.InConstantLine)
                {
                    ConstantLine vConstantLine = e.HitInfo.ConstantLine;

                    Point vPoint = gGanttChartControl.PointToScreen(new Point(e.HitInfo.HitPoint.X, e.HitInfo.HitPoint.Y));
                    string vValue = "Line indicates " + vConstantLine.Title.Text + " (" + String.Format("{0:d}", vConstantLine.AxisValue) + ")";

                    gToolTipController.ShowHint(vValue, vPoint);
                    return;
                }

                // On a label, the row comes from the point's Tag as a DataRowView. The series info
                // stays Undefined, so ShowToolTipHint does not treat it as a marker.
                if (e.HitInfo.InSeriesLabel)
                {
                    if (((SeriesPoint)e.AdditionalObject).Tag != null)
                    {
                        vGDRow = (GanttDataRow)((System.Data.DataRowView)((SeriesPoint)e.AdditionalObject).Tag).Row;
                        vValidValue = true;
                    }
                }
                else
                {
                    // On a bar, the series Tag must be a GanttSeriesInfo, and only types whose
                    // numeric value is above 0 show a tooltip.
                    if (e.HitInfo.InSeries)
                    {
                        if (e.AdditionalObject != null)
                        {
                            if (((SeriesPoint)e.AdditionalObject).Tag != null)
                            {
                                vGDRow = (GanttDataRow)((System.Data.DataRowView)((SeriesPoint)e.AdditionalObject).Tag).Row;
                                vGanttSeriesInfo = (GanttSeriesInfo)((Series)e.HitInfo.Series).Tag;
                                vIntForGanttSeriesType = (int)vGanttSeriesInfo.GanttSeriesType;
                                vValidValue = (vIntForGanttSeriesType > 0);
                            }
                        }
                    }
                }
                if (vValidValue)
                    ShowToolTipHint(vGDRow, vGanttSeriesInfo, e.HitInfo.HitPoint.X - 10, e.HitInfo.HitPoint.Y);
                else
                    HideToolTipHint();
            }
            else
            {
                // Over an axis, the date is read at the point 30 pixels above the mouse; a null
                // coordinate shows no hint.
                if (e.HitInfo.InAxis)
                {
                    Point vPoint = gGanttChartControl.PointToScreen(new Point(e.HitInfo.HitPoint.X, e.HitInfo.HitPoint.Y));
                    DiagramCoordinates vDiagramCoordinates = GetDiagramCoordinates(new Point(e.HitInfo.HitPoint.X, e.HitInfo.HitPoint.Y - 30));
                    if (vDiagramCoordinates != null)
                    {
                        string vValue = String.Format("Date: {0:d}", vDiagramCoordinates.DateTimeValue);

                        gToolTipController.ShowHint(vValue, vPoint);
                    }
                }
                else
                {
                    // Over the chart but outside the diagram and above Y = 200, the date under the
                    // mouse's X position is shown.
                    if (e.HitInfo.InChart && e.HitInfo.HitPoint.Y < 200)
                    {
                        Point vPoint = gGanttChartControl.PointToScreen(new Point(e.HitInfo.HitPoint.X, e.HitInfo.HitPoint.Y));
                        DevExpress.XtraCharts.Axis2D vAxisY = gGanttChartControl.XYDiagram.AxisY;
                        Point vAppPointLast = Point.Empty;

                        try
                        {
                            // Uses the Y position of the last row at the maximum visible date. If
                            // the conversion throws, the point stays Point.Empty and Y = 0 is
                            // used.
                            vAppPointLast = ((DevExpress.XtraCharts.XYDiagram2D)gGanttChartControl.XYDiagram).DiagramToPoint(
                                                    (gGanttDataTable.Rows.Count - 1).ToString(),
                                                    ((DateTime)vAxisY.VisualRange.MaxValue)).Point;
                        }
                        catch (Exception)
                        {
                        }
                        DiagramCoordinates vDiagramCoordinates = GetDiagramCoordinates(new Point(e.HitInfo.HitPoint.X, vAppPointLast.Y));
                        if (vDiagramCoordinates != null)
                        {
                            string vValue = String.Format("Date: {0:d}", vDiagramCoordinates.DateTimeValue);

                            gToolTipController.ShowHint(vValue, vPoint);
                        }
                    }
                    else
                    {
                        HideToolTipHint();
                    }
                }
            }
        }
        catch (Exception _exception)
        {
            Debugger.StopIfDebugging(_exception);
        }
    }   //gGanttChartControl_ObjectHotTracked

    /// <summary>
    /// Rebuilds every grid tab and pivot tab from gPDSTableList; returns 0 in every shown path,
    /// including an empty list.
    /// </summary>
    private int AddGrids(string pGroupStyleDefinitionString)
	{
		if(gPDSTableList.Count < 1)
			return 0;

		PDSTable vPDSTable          = null;
		int vReturn = 0;
		DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler vPopupHandler = new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(vGridView_PopupMenuShowing);

		//----------------------------------------------------------------------
		// Clear Tab Pages
		//----------------------------------------------------------------------
		gXtraTabControl1.TabPages.Clear();
		// Both tab controls are cleared and refilled together; pages at the same position share a
		// name suffix and Tag, which is the table index.
		cTabPivots.TabPages.Clear();

        // hide tabs for given datasets
        string hHiddenTabs = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_HIDEDATASETTABS") as string ?? "";
        // The workspace expression gives a comma-separated list of table names whose tabs are
        // hidden; a null result is treated as "".
        var vHiddenTabsColl = GeneralUtil.ParseStringToStringArray(hHiddenTabs, ",");

        for (int vT = 0; vT < gPDSTableList.Count; vT++)
		{
			// Null tables are skipped, but the suffix still uses the list position plus one, e.g.
			// position 2 gives "…3", so names stay aligned with the list.
			vPDSTable = gPDSTableList.GetPDSTable(vT);
			if(vPDSTable != null)
			{
				int hIndex = vT + 1;
                string vXtraTabPageNameSuffix = hIndex.ToString();
				XtraTabPage vXtraTabPage    = new XtraTabPage();

				// Create PDSGrid
				PDSGridControl vPDSGrid          = new PDSGridControl(gPDSTableList, vPDSTable, gUseGridFilter);
                vPDSGrid.Init(Workspace, gDefaultGridLayouts,
                    BRAVEBEX.Proteus.Configuration.QSImageCollection.CurrentImages.SortedIconImageList, ActiveFilterStrings, vPopupHandler, false, pGroupStyleDefinitionString);

                // Associate PDSGrid to xTabPage
				vXtraTabPage.Controls.Add(vPDSGrid);
				vXtraTabPage.Name           = "vXXGanttXtraTabPage" + vXtraTabPageNameSuffix;
				// The fixed size only applies until the grid is docked to fill the page.
				vXtraTabPage.Size           = new Size(968, 574);
				vXtraTabPage.Tag            = vPDSTable.Index;
				vPDSGrid.Dock               = DockStyle.Fill;
				vPDSGrid.Location           = new Point(0, 0);

				// Add Events
				vPDSGrid.TopRowChanged      += new System.EventHandler(this.gGanttGridView_TopRowChanged);
				vPDSGrid.CellValueChanged   += new QSCellValueChangedEventHandler(this.gGanttGridView_CellValueChanged);
				vPDSGrid.SelectionChanged   += new DevExpress.Data.SelectionChangedEventHandler(this.gGanttGridView_SelectionChanged);
				vPDSGrid.Layout             += new EventHandler(this.gGanttGridView_Layout);
				vPDSGrid.MouseUp            += new MouseEventHandler(this.gGanttGridControl_MouseUp);
				vPDSGrid.GroupRowExpanded   += new RowEventHandler(this.gGanttGridView_GroupRowExpanded);
				vPDSGrid.GroupRowCollapsed  += new RowEventHandler(this.gGanttGridView_GroupRowCollapsed);
				vPDSGrid.KeyDown            += new System.Windows.Forms.KeyEventHandler(this.vPDSGridControl_KeyDown);
				vPDSGrid.ColumnFilterChanged += new EventHandler(this.vPDSGridControl_ColumnFilterChanged);
				vPDSGrid.FocusedRowChanged   += new FocusedRowChangedEventHandler(this.vPDSGridControl_FocusedRowChanged);
				vPDSGrid.RowCountChanged     += new EventHandler(vPDSGridControl_RowCountChanged);
				vPDSGrid.GridView.CustomRowFilter += new RowFilterEventHandler(this.CGridView_CustomRowFilter);
                vPDSGrid.GridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.CGridView_SelectionChanged);
                vPDSGrid.GridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
                vPDSGrid.GridView.KeyPress += new KeyPressEventHandler(GridView_KeyPress);

                // Apply delete grid group access
                bool hAllowDelete = false;
                bool hAllowInsert = false;
                var hDataSet = Workspace.DataSets.Find(vPDSTable.ProteusDataSetIndex);
                if (hDataSet.AllowGridDeleteGroups != null)
                    hAllowDelete = BRAVEBEX.Proteus.Configuration.Repository.Current.AccessControl.IsMemberOf(hDataSet.AllowGridDeleteGroups);
                if (hDataSet.AllowGridInsertGroups != null)
                    hAllowInsert = BRAVEBEX.Proteus.Configuration.Repository.Current.AccessControl.IsMemberOf(hDataSet.AllowGridInsertGroups);

                // The navigator's Remove and Append buttons follow the delete and insert rights.
                vPDSGrid.GridControl.EmbeddedNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Remove).Enabled = hAllowDelete;
                vPDSGrid.GridControl.EmbeddedNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Append).Enabled = hAllowInsert;

                // Append Pages
                this.gXtraTabControl1.TabPages.Add(vXtraTabPage);

                //-- Pivot Table
                DevExpress.XtraTab.XtraTabPage vXtraTabPivotChart = new DevExpress.XtraTab.XtraTabPage();
                // The grid's own pivot chart control is placed in the matching pivot tab.
                vXtraTabPivotChart.Controls.Add(vPDSGrid.PivotChartControl);
                vPDSGrid.PivotChartControl.Dock = DockStyle.Fill;
                vXtraTabPivotChart.Name = "vPivotXtraTabPage" + vXtraTabPageNameSuffix;
                vXtraTabPivotChart.Tag = vPDSTable.Index;

                cTabPivots.TabPages.Add(vXtraTabPivotChart);

                // A hidden tab keeps its page, just made invisible, so grid and pivot pages stay
                // aligned with the table list.
                if (vPDSTable.HideTab || vHiddenTabsColl.Contains(vPDSTable.Name))
                {
                    vXtraTabPage.PageVisible = false;
                    vXtraTabPivotChart.PageVisible = false;
                }

                // Writes a trace line to the console for each table added.
                Console.Out.WriteLine("SetXtraTabPageText: " + (vT + 1));
            }
		}

        // Captions are set only after all pages exist.
        SetTabCaptions();

        return vReturn;
	}   //AddGrids

    private void GridView_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Swallows the KeyPress whenever the preceding KeyDown was handled, so handled shortcuts
        // do not also type into the grid.
        e.Handled = gKeyPressHandled; 
    }   //GridView_KeyPress!1

    private void GridView_KeyDown(object sender, KeyEventArgs e)
    {
        if (!(sender is GridView))
            return;
        GridView vGridView = (GridView)sender;
        // Marked handled up front and cleared in the final else, so only the listed keys are
        // consumed. Ctrl+Shift+E is tested before Ctrl+E because the Ctrl+E test also matches it.
        e.Handled = true;
        gKeyPressHandled = true;
        if (e.KeyCode == Keys.E 
            && e.Control
            && e.Shift)
            SetFontSize(vGridView, -1, true, false);
        else if(e.KeyCode == Keys.E && e.Control)
            SetFontSize(vGridView, 1, true, false);
        else if (e.KeyCode == Keys.OemPeriod)
            SetFontSize(vGridView, 10, false, true);
        else if (e.KeyCode == Keys.Oemcomma)
            vGridView.ClearSelection();
        else
        {
            e.Handled = false;
            gKeyPressHandled = false;
        }
    }   //GridView_KeyDown!1

    /// <summary>
    /// Ctrl+Shift+E shrinks the font by 1 point, Ctrl+E grows it by 1, and the period key resets
    /// the appearance.
    /// </summary>
    public void SetFontSize(GridView pGridView, float pFontSize, bool pRelativeCurrent, bool pResetFont)
    {
        try
        {
            // In relative mode the value is added to the current size, e.g. 8.25 + 1 = 9.25;
            // otherwise it is the new size. For a reset, 0 + 10 = 10 passes the check. Results of
            // 5 or less, or above 70, change nothing.
            float hFontSize = (pRelativeCurrent ? pGridView.Appearance.Row.Font.Size : 0) + pFontSize;
            if (hFontSize <= 5 || hFontSize > 70)
                return;
            // Every GridView in the grid control is changed, not just the sender, so detail views
            // keep the same size. Exceptions are ignored.
            foreach (var hView in pGridView.GridControl.ViewCollection)
            {
                if (hView is GridView)
                {
                    var hGridview = (GridView)hView;
                    if(pResetFont == false)
                    {
                        // Open editors are closed before and after the font is replaced.
                        hGridview.CloseEditor();
                        hGridview.Appearance.Row.Font = new System.Drawing.Font(hGridview.Appearance.Row.Font.FontFamily, hFontSize, hGridview.Appearance.Row.Font.Style);
                        hGridview.CloseEditor();
                    }
                    else
                    {
                        hGridview.Appearance.Row.Reset();
                    }
                }
            }
        }
        catch
        { }
    }   //SetFontSize




    //************************************************************************
    /// <summary>Remembers the selected rows of the grid view.
    /// </summary>
    /// <param name="sender">gGridView</param>
    /// <param name="e">e.Action switches between Refresh 
    /// ("when something has been changed to the original collection which the client cannot apply to the current view...")
    /// and Add, Remove, Clear, etc., ...
    /// </param>
    //注----------------------------------------------------------------------
    private void CGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
    {
        // Refresh actions keep the stored selection; any other change stores the new selection (as
        // data source rows, which the row filter compares) and turns off selected-only filtering.
        if(e.Action != System.ComponentModel.CollectionChangeAction.Refresh)
        {
            GridView vGridView = (GridView)sender;
            // Handles depend on sorting: in a sorted view, row handle 0 may be data source row 5,
            // so the source index is what gets stored.
            gSelectedRows = vGridView.GetSelectedRows().Select(vGridView.GetDataSourceRowIndex).ToArray();
            gFilterSelectedOnly = false;
        }
    }   //CGridView_SelectionChanged!1

    //************************************************************************
    /// <summary>Shows only the selected rows when filtering on the selection.
    /// </summary>
    /// <param name="sender">gGridView</param>
    /// <param name="e">e.ListSourceRow is the index in the data source.</param>
    //注----------------------------------------------------------------------
    private void CGridView_CustomRowFilter(object sender, RowFilterEventArgs e)
	{
        // Applies only while selected-only filtering is on and a selection was stored. For
        // example, stored rows {5, 2} leave only source rows 5 and 2 visible; otherwise the normal
        // filters decide.
        if (gFilterSelectedOnly && gSelectedRows != null)
        {
            e.Visible = gSelectedRows.Contains<Int32>(e.ListSourceRow);
            e.Handled = true;
        }
    }   //CGridView_CustomRowFilter!1

    /// <summary>
    /// The sender is cast to GridView. Detail views with a parent get their layout refreshed, the
    /// top-most view of the current tab always does, and then the Gantt series are rebuilt.
    /// </summary>
    void vPDSGridControl_RowCountChanged(object sender, EventArgs e)
    {
        GridView hGridView = (GridView)sender;
        GridView hTopMostGridView = GetTopMostGridViewInCurrentTab();
        PDSGridInfo hPDSGridInfo = (PDSGridInfo)hGridView.Tag;
        if (hPDSGridInfo != null
            && hPDSGridInfo.ParentGridView != null)
        {
            hGridView.LayoutChanged();
        }
        hTopMostGridView.LayoutChanged();
        CreateGanttSeries();
    }   //vPDSGridControl_RowCountChanged

    void vPDSGridControl_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
        // The sender is cast to LayoutView, so focus changes rebuild the series through the
        // layout-view path.
        CreateGanttSeries((LayoutView)sender);
    }   //vPDSGridControl_FocusedRowChanged!1
}   //GridGanttControl
}
