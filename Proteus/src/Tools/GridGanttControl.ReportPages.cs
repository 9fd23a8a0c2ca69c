/*
 * Turns the grid-and-Gantt tool's current view into a printable report. ExportToGridGantt builds a
 * fresh grid control from the layout. When a Gantt chart is wanted it produces the report one page
 * at a time: each ExportToGridGanttOnePage call renders trial documents to measure how many rows
 * or groups fit on a page. It then filters the grid down to exactly those rows, draws the matching
 * chart, and removes the consumed rows from the shared list so the caller's loop advances. Row
 * filters come from GenerateReportFilter as an OR of unique-ID comparisons ANDed onto the grid's
 * existing filter, and without a chart the whole grid goes into one report instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Rows;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Localization;

using DevExpress.XtraCharts;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.UI;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using Garlevan.Reporting.Designer;
using Proteus;
using Proteus.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using Proteus.Reporting;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.QA;

namespace Proteus.Tools
{
	public partial class GridGanttControl : ProteusToolControl
	{
		/// <summary>
		/// Adds the expanded detail view under pCurrRowHandle to pGanttDataTable. It writes
		/// optional tab and column headers, one Normal entry per collected detail row, each row's
		/// own expanded details through recursion, and then an optional footer. pGanttHeight grows
		/// by the detail RowHeight for each row. The return value counts the rows added at this
		/// level plus all nested ones, and is 0 when no detail view is visible or its grid info has
		/// no table.
		/// </summary>
		private int CreateDetailGanttSeries(GridView pGridView, int pCurrRowHandle, ref GanttDataTable pGanttDataTable, ref int pGanttHeight, bool pMPXMode)
		{
			int retVal = 0;

			// GetVisibleDetailView gives null for a row whose detail is not open, and that ends
			// the recursion.
			GridView detailView = (GridView)pGridView.GetVisibleDetailView(pCurrRowHandle);

			if (detailView != null)
			{
				// The detail view's Tag must hold a PDSGridInfo, or this cast throws.
				PDSTable pPDSTable = ((PDSGridInfo)detailView.Tag).PDSTable;

				if (pPDSTable == null)
					return 0;

				//  Create new gantt list data table
				pGanttDataTable.Init(pPDSTable, gPDSTableList, false);

				//  Add Rows
				GridColumn uniqueIDCol = detailView.Columns.ColumnByFieldName(pPDSTable.Column_UniqueID);
				object objValue;
				List<PDSTableRow> pdsTableRowList = new List<PDSTableRow>();

				int currentRowHandle = detailView.GetVisibleRowHandle(0);
				List<int> rowHandleList = new List<int>();

				if (detailView.RowCount > 0)
				{
					for (int row = 0; row < detailView.RowCount; row++)
					{
						currentRowHandle = detailView.GetVisibleRowHandle(row);

						// A handle of -1 is skipped and adds nothing to either list.
						if (currentRowHandle != -1)
						{
							RowVisibleState rvs = detailView.IsRowVisible(currentRowHandle);

							// In MPX mode every row is taken, whether or not it is scrolled into
							// view; otherwise only rows that IsRowVisible reports as Visible are
							// taken. The single | evaluates both sides but gives the same result
							// as ||.
							if (rvs == RowVisibleState.Visible | pMPXMode)
							{
								rowHandleList.Add(currentRowHandle);

								objValue = detailView.GetRowCellValue(currentRowHandle, uniqueIDCol);

								// Grid rows are matched back to table rows through the unique-ID
								// column, and a value that Find cannot match adds no table row.
								if (pPDSTable.Rows != null && objValue != null)
								{
									PDSTableRow pdsTableRow = (PDSTableRow)pPDSTable.Rows.Find(objValue);

									if (pdsTableRow != null)
										pdsTableRowList.Add(pdsTableRow);
								}
							}
						}
					}

					int rowCount = 0;

					// The tab header depends on the parent view's option, while the column header
					// depends on the detail view's own option.
					if (pGridView.OptionsDetail.ShowDetailTabs)
						pGanttDataTable.AddChildHeader(pdsTableRowList, GanttDataType.ShowDetailTabs);

					if (detailView.OptionsView.ShowColumnHeaders)
						pGanttDataTable.AddChildHeader(pdsTableRowList, GanttDataType.ColumnHeader);

					foreach (PDSTableRow pdsTableRow in pdsTableRowList)
					{
						pGanttDataTable.Add(pPDSTable.Index, pdsTableRow, GanttDataType.Normal);
						pGanttHeight = pGanttHeight + detailView.RowHeight;
						retVal++;

						// rowCount walks rowHandleList, so the recursion opens the detail of the
						// next recorded handle. As a result, nested entries land in the table
						// directly after the row added above.
						retVal += CreateDetailGanttSeries(detailView, rowHandleList[rowCount++], ref pGanttDataTable, ref pGanttHeight, pMPXMode);
					}

					// The footer follows all rows of this level, including their nested details.
					if (detailView.OptionsView.ShowFooter)
						pGanttDataTable.AddChildFooter(pdsTableRowList);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Collects the data rows beneath a group row into pChildRows, descending through nested
		/// group rows. A handle that is not a group row leaves the list untouched. Rows already in
		/// the list are not added again, so filling the same list twice does not duplicate entries.
		/// </summary>
		public void GetChildRows(GridView pGridView, int pGroupRowHandle, ref List<DataRowView> pChildRows, bool pOnlyVisible)
		{
			if (!pGridView.IsGroupRow(pGroupRowHandle))
				return;

			int pRowCount = pGridView.GetChildRowCount(pGroupRowHandle);

			for (int row = 0; row < pRowCount; row++)
			{
				int rowHandle = pGridView.GetChildRowHandle(pGroupRowHandle, row);

				// Nested groups are always walked with pOnlyVisible set to false.
				if (pGridView.IsGroupRow(rowHandle))
					GetChildRows(pGridView, rowHandle, ref pChildRows, false);
				else
				{
					bool pAddRow = !pOnlyVisible;
					if (!pAddRow)
						pAddRow = pGridView.IsRowVisible(rowHandle) == RowVisibleState.Visible ? true : false;

					// GetRow is cast to DataRowView, so the grid must be bound to a DataView.
					DataRowView dataRowView = (DataRowView)pGridView.GetRow(rowHandle);

					if (!pChildRows.Contains(dataRowView))
						pChildRows.Add(dataRowView);
				}
			}
		}

		/// <summary>
		/// Adds one group header entry for the group row at pCurrRowHandle, carrying its data rows
		/// and the date span they cover. It also adds the column panel row height to pGanttHeight,
		/// and returns 1 when a header was added and 0 otherwise.
		/// </summary>
		private int CreateGroupGanttSeries(GridView pGridView, int pCurrRowHandle, ref Proteus.Data.GanttDataTable pGanttDataTable, ref int pGanttHeight)
		{
			int retVal = 0;
			DataRowView dataRowView = (DataRowView)pGridView.GetRow(pCurrRowHandle);

			if (dataRowView != null || pGridView.IsGroupRow(pCurrRowHandle))
			{
				List<DataRowView> childRows = new List<DataRowView>();
				// The first pass fills the row list handed to AddGroupHeader. The list is then
				// cleared, and the second pass, with pOnlyVisible true, supplies the rows used for
				// the date span.
				GetChildRows(pGridView, pCurrRowHandle, ref childRows, false);

				List<PDSTableRow> pdsTableRowList = new List<PDSTableRow>();
				PDSTableRow pdsTableRow = null;

				foreach (DataRowView drv in childRows)
				{
					pdsTableRow = (PDSTableRow)drv.Row;
					pdsTableRowList.Add(pdsTableRow);
				}

				childRows.Clear();

				GetChildRows(pGridView, pCurrRowHandle, ref childRows, true);

				// Starting from the opposite extremes lets the first row set both bounds. For rows
				// running day 3 to 8 and day 5 to 12, the span becomes day 3 to day 12. With no
				// rows, MaxValue and MinValue are passed on unchanged.
				DateTime minDate = DateTime.MaxValue;
				DateTime maxDate = DateTime.MinValue;

				if (childRows.Count > 0)
				{
					foreach (DataRowView drv in childRows)
					{
						pdsTableRow = (PDSTableRow)drv.Row;

						if (minDate > pdsTableRow.Start)
							minDate = pdsTableRow.Start;

						if (maxDate < pdsTableRow.Finish)
							maxDate = pdsTableRow.Finish;
					}
				}

				string header;
				string description;

				// The header text is the grouped column value of this group row, converted with
				// ToString.
				header = pGridView.GetGroupRowValue(pCurrRowHandle).ToString();
				description = header + " description later...";

				pGanttDataTable.AddGroupHeader(pdsTableRowList, header, description, minDate, maxDate);
				retVal++;
				pGanttHeight = pGanttHeight + pGridView.ColumnPanelRowHeight;
			}

			return retVal;
		}


		/// <summary>
		/// Builds a DataView row filter that keeps only the first pMaxDataRows rows of
		/// vPDSTableRowList, or fewer if the list is shorter, and ANDs it with pRowFilter. Each row
		/// is matched by its unique-ID column. With pUpdatePDSTableRowList true, the same rows are
		/// removed from the caller's list, which is how successive pages consume rows; with false,
		/// the list stays as it is for trial renders.
		/// </summary>
		private string GenerateReportFilter(int pMaxDataRows, ref List<PDSTableRow> vPDSTableRowList, string pRowFilter, bool pUpdatePDSTableRowList)
		{
			string retVal = "";
			List<PDSTableRow> foundPDSTableRowList = new List<PDSTableRow>();

			GroupOperator g = new GroupOperator();
			g.OperatorType = GroupOperatorType.Or;

			int row = 0;
			bool needQuoteChange = false;

			// For example, pMaxDataRows of 40 with 25 rows left gives 25 OR'ed comparisons.
			while (row < pMaxDataRows && row < vPDSTableRowList.Count)
			{
				PDSTableRow pdsTableRow = vPDSTableRowList[row];

				if (pUpdatePDSTableRowList)
					foundPDSTableRowList.Add(pdsTableRow);

				// Each row contributes one equality comparison on its own unique-ID column, and
				// the group joins them with Or.
				g.Operands.Add(new BinaryOperator(pdsTableRow.Column_UniqueID, pdsTableRow.UniqueID));
				// Only the last row's table decides this, so all rows are expected to share one
				// unique-ID column type.
				needQuoteChange = pdsTableRow.Table.Columns[pdsTableRow.Column_UniqueID].DataType == typeof(Guid);
				row++;
			}

			string aFilter = g.ToString();

			// DevExpress criteria text writes Guid values inside braces; the braces are turned
			// into single quotes so the value reads as a quoted literal in the DataView filter.
			if (needQuoteChange)
			{
				aFilter = aFilter.Replace("{", "'");
				aFilter = aFilter.Replace("}", "'");
			}

			// With no base filter the ID list stands alone; otherwise both parts must hold. For
			// example, a base of [Status] = 1 gives ([Status] = 1) AND (ID list).
			if (string.IsNullOrEmpty(pRowFilter))
			{
				retVal = "(" + aFilter + ")";
			}
			else
			{
				retVal = "(" + pRowFilter + ") AND (" + aFilter + ")";
			}

			// Removal happens after the string is built, so the returned filter still selects the
			// removed rows.
			if (pUpdatePDSTableRowList)
			{
				foreach (PDSTableRow pdsTableRow in foundPDSTableRowList)
					vPDSTableRowList.Remove(pdsTableRow);
			}

			return retVal;
		}

		/// <summary>
		/// Renders one report for the next run of ungrouped rows. Its first page holds as many
		/// leading rows of pPDSTableRowList as fit, and those rows are removed from the list. It
		/// returns null, with an error logged, when not even one row fits. vGanttDataTable and
		/// pChartControl are shared with the other page calls and are refilled from this page's
		/// rows.
		/// </summary>
		private XtraReport ExportToGridGanttOnePage(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings,
																								GridControl pGridControl, GanttChartControl pChartControl, float pGanttPercent, PDSTable pPDSTable, ref Proteus.Data.GanttDataTable vGanttDataTable,
																								ref List<PDSTableRow> pPDSTableRowList, string pRowFilter, string pTitle, string pReadableFilter, double? pIndexLeft, double? pIndexRight)
		{
			// Creating temp report to estimate the number of data rows on the first page

			Image[] repositoryReportImages = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray<Image>();

			// The false argument here is where the grouped overload passes true.
			GridGanttXtraReport pGridGanttReport = new GridGanttXtraReport(Workspace.DataSets, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pReadableFilter,
																																			repositoryReportImages, false, pGanttPercent, GetLogSource());

			pGridGanttReport.AddGridControl(pGridControl);
			pGridGanttReport.ShowGrid = false;
			pGridGanttReport.ShowGraph = false;

			// The first trial uses at most 40 leading rows and leaves the list untouched. It is
			// rendered only to read NumberOfDataRowsOnFirstPage.
			string rowFilter = GenerateReportFilter(40, ref pPDSTableRowList, pRowFilter, false);
			pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);
			pGridGanttReport.CreateDocument();

			// Changing filter to include the number of datarows needed to fill up the first page
			int maxDataNum = pGridGanttReport.NumberOfDataRowsOnFirstPage;
			// Capping keeps the count within the remaining rows; for example, a measured 32 with
			// 20 rows left becomes 20.
			if (maxDataNum > pPDSTableRowList.Count)
				maxDataNum = pPDSTableRowList.Count;

			// The second trial uses exactly the measured count. The grid is refreshed and the
			// report Reset before rendering again, so the next measurement reflects the narrower
			// data.
			rowFilter = GenerateReportFilter(maxDataNum, ref pPDSTableRowList, pRowFilter, false);
			pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);

			GridView pGridView = (GridView)pGridControl.MainView;

			pGridView.RefreshData();

			// Making real report with correct amunt of rows
			pGridGanttReport.Reset();
			pGridGanttReport.CreateDocument();

			maxDataNum = pGridGanttReport.NumberOfDataRowsOnFirstPage;

			// Zero means not even one row fit. The list is left untouched and null is returned, so
			// the caller must stop rather than loop forever.
			if (maxDataNum > 0)
			{
				if (maxDataNum > pPDSTableRowList.Count)
					maxDataNum = pPDSTableRowList.Count;

				// In this final pass, true removes these rows from the caller's list, which is
				// what moves the paging loop forward.
				rowFilter = GenerateReportFilter(maxDataNum, ref pPDSTableRowList, pRowFilter, true);

				pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);
				pGridView.RefreshData();

				// The Gantt data table and series are rebuilt from the filtered grid view, so the
				// bars line up with the rows on this page.
				if (pChartControl != null)
				{
					int ganttHeight = 32767;
					int ganttHeaderHeight = 32767;
					int rowCount = 0;
					int retVal = this.GenerateGanttDataTable(pGridView, ref vGanttDataTable, ref ganttHeight, ref ganttHeaderHeight, ref rowCount, true);

					this.CreateGanttSeriesForReport(pChartControl, pGridView, vGanttDataTable);

					DateTime pGanttMin_x = pChartControl.CurrMinDate;
					DateTime pGanttMax_x = pChartControl.CurrMaxDate;

					// Given indexes are day offsets from CurrMinDate. For example, left 0 and
					// right 30 show CurrMinDate through CurrMinDate plus 29 days.
					if (pIndexLeft != null && pIndexRight != null)
					{
						pGanttMin_x = pChartControl.CurrMinDate.AddDays((double)pIndexLeft);
						pGanttMax_x = pChartControl.CurrMinDate.AddDays((double)pIndexRight - 1);
					}
					else
					{
						// Without indexes, the range stays CurrMinDate to CurrMaxDate, and the
						// indexes become their day offsets from MinDate. For example, they become
						// 10 and 40 when those dates lie 10 and 40 days after MinDate. These are
						// value parameters, so this recomputation happens on every page call.
						pIndexLeft = (pChartControl.CurrMinDate - pChartControl.MinDate).TotalDays;
						pIndexRight = (pChartControl.CurrMaxDate - pChartControl.MinDate).TotalDays;
					}

					pChartControl.InitTimeUnits(true);

					this.ApplyAxisXCustomLabels(pChartControl, pGanttMin_x, pGanttMax_x, pIndexLeft, pIndexRight);

					pGridGanttReport.AddChartControl(pChartControl, vGanttDataTable);
				}
				else
					pGridGanttReport.RemoveGraph();

				// This is the final render with the chart and the filtered grid; the caller keeps
				// only its first page.
				pGridGanttReport.CreateDocument();

				return pGridGanttReport;
			}
			else
			{
				Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Creating GridGantt Report failed, No data on page"));
				return null;
			}
		}

		/// <summary>
		/// Group variant of the filter builder: it takes the first pMaxGroups groups and adds an ID
		/// comparison for every row inside each, so a group is never split. Two groups of 3 and 4
		/// rows, for example, give 7 comparisons. When asked, removal drops whole groups from the
		/// caller's list. The quoting and the AND with pRowFilter work as in the row variant.
		/// </summary>
		private string GenerateReportFilter(int pMaxGroups, ref PDSTableRowListList vPDSTableRowListList, string pRowFilter, bool pUpdatePDSTableRowList)
		{
			string retVal = "";
			List<PDSTableRowList> foundPDSTableRowListList = new List<PDSTableRowList>();

			GroupOperator g = new GroupOperator();
			g.OperatorType = GroupOperatorType.Or;

			int groupIndex = 0;
			bool needQuoteChange = false;

			while (groupIndex < pMaxGroups && groupIndex < vPDSTableRowListList.Count)
			{
				PDSTableRowList pdsTableRowList = vPDSTableRowListList[groupIndex];

				// needQuoteChange is overwritten on every row, so the last row seen decides it.
				foreach (PDSTableRow pdsTableRow in pdsTableRowList)
				{
					g.Operands.Add(new BinaryOperator(pdsTableRow.Column_UniqueID, pdsTableRow.UniqueID));
					needQuoteChange = pdsTableRow.Table.Columns[pdsTableRow.Column_UniqueID].DataType == typeof(Guid);
				}

				if (pUpdatePDSTableRowList)
					foundPDSTableRowListList.Add(pdsTableRowList);

				groupIndex++;
			}

			string aFilter = g.ToString();

			if (needQuoteChange)
			{
				aFilter = aFilter.Replace("{", "'");
				aFilter = aFilter.Replace("}", "'");
			}

			if (string.IsNullOrEmpty(pRowFilter))
			{
				retVal = "(" + aFilter + ")";
			}
			else
			{
				retVal = "(" + pRowFilter + ") AND (" + aFilter + ")";
			}

			if (pUpdatePDSTableRowList)
			{
				foreach (PDSTableRowList pdsTableRowList in foundPDSTableRowListList)
					vPDSTableRowListList.Remove(pdsTableRowList);
			}

			return retVal;
		}

		/// <summary>
		/// Same three-render paging as the row overload, but the unit is a whole group.
		/// NumberOfDataRowsOnFirstPage is capped by the number of groups and used as a group count.
		/// </summary>
		private XtraReport ExportToGridGanttOnePage(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings,
																								GridControl pGridControl, GanttChartControl pChartControl, float pGanttPercent, PDSTable pPDSTable, ref GanttDataTable vGanttDataTable,
																								ref PDSTableRowListList vPDSTableRowListList, string pRowFilter, string pTitle, string pReadableFilter, double? pIndexLeft, double? pIndexRight)
		{
			// Creating temp report to estimate the number of data rows on the first page

			Image[] repositoryReportImages = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray<Image>();

			GridGanttXtraReport pGridGanttReport = new GridGanttXtraReport(Workspace.DataSets, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pReadableFilter,
																																			repositoryReportImages, true, pGanttPercent, GetLogSource());

			pGridGanttReport.AddGridControl(pGridControl);
			pGridGanttReport.ShowGrid = false;
			pGridGanttReport.ShowGraph = false;

			// The first trial takes at most 40 groups, whatever their row counts.
			string rowFilter = GenerateReportFilter(40, ref vPDSTableRowListList, pRowFilter, false);
			pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);
			pGridGanttReport.CreateDocument();

			// Changing filter to include the number of groups needed to fill up the first page
			int maxDataNum = pGridGanttReport.NumberOfDataRowsOnFirstPage;
			if (maxDataNum > vPDSTableRowListList.Count)
				maxDataNum = vPDSTableRowListList.Count;

			rowFilter = GenerateReportFilter(maxDataNum, ref vPDSTableRowListList, pRowFilter, false);
			pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);

			GridView pGridView = (GridView)pGridControl.MainView;

			pGridView.RefreshData();

			// Making real report with correct amunt of rows
			pGridGanttReport.Reset();
			pGridGanttReport.CreateDocument();

			maxDataNum = pGridGanttReport.NumberOfDataRowsOnFirstPage;

			if (maxDataNum > 0)
			{
				if (maxDataNum > vPDSTableRowListList.Count)
					maxDataNum = vPDSTableRowListList.Count;

				// Whole groups are removed from the caller's list here.
				rowFilter = GenerateReportFilter(maxDataNum, ref vPDSTableRowListList, pRowFilter, true);

				pGridControl.DataSource = pPDSTable.GetFilteredDataView(rowFilter);
				pGridView.RefreshData();

				if (pChartControl != null)
				{
					int ganttHeight = 32767;
					int ganttHeaderHeight = 32767;
					int rowCount = 0;
					int retVal = this.GenerateGanttDataTable(pGridView, ref vGanttDataTable, ref ganttHeight, ref ganttHeaderHeight, ref rowCount, true);

					this.CreateGanttSeriesForReport(pChartControl, pGridView, vGanttDataTable);

					DateTime pGanttMin_x = pChartControl.CurrMinDate;
					DateTime pGanttMax_x = pChartControl.CurrMaxDate;

					if (pIndexLeft != null && pIndexRight != null)
					{
						pGanttMin_x = pChartControl.CurrMinDate.AddDays((double)pIndexLeft);
						pGanttMax_x = pChartControl.CurrMinDate.AddDays((double)pIndexRight - 1);
					}
					else
					{
						pIndexLeft = (pChartControl.CurrMinDate - pChartControl.MinDate).TotalDays;
						pIndexRight = (pChartControl.CurrMaxDate - pChartControl.MinDate).TotalDays;
					}

					pChartControl.InitTimeUnits(true);

					this.ApplyAxisXCustomLabels(pChartControl, pGanttMin_x, pGanttMax_x, pIndexLeft, pIndexRight);

					pGridGanttReport.AddChartControl(pChartControl, vGanttDataTable);
				}
				else
					pGridGanttReport.RemoveGraph();

				pGridGanttReport.CreateDocument();

				return pGridGanttReport;
			}
			else
			{
				Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Creating GridGantt Report failed, No data on page"));
				return null;
			}
		}

		/// <summary>
		/// Builds a single report with the whole grid shown and no chart; ExportToGridGantt uses it
		/// when no Gantt chart is included.
		/// </summary>
		private PSXtraReport ExportToGridGanttAllPages(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings,
																								GridControl pGridControl, string pTitle, string pFilter, float pGanttPercent)
		{
			Image[] repositoryReportImages = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray<Image>();

			GridGanttXtraReport pGridGanttReport = new GridGanttXtraReport(Workspace.DataSets, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter,
																																			repositoryReportImages, false, pGanttPercent, GetLogSource());

			pGridGanttReport.AddGridControl(pGridControl);
			// The graph is removed and ShowGraph turned off, so only grid content is rendered.
			pGridGanttReport.RemoveGraph();
			pGridGanttReport.ShowGrid = true;
			pGridGanttReport.ShowGraph = false;

			pGridGanttReport.CreateDocument();
			return pGridGanttReport;
		}

		/// <summary>
		/// Lists the table rows behind the view's rows, in display order. Group rows, which have
		/// negative handles, are skipped, and rows whose unique ID is not found are left out. It
		/// returns an empty list when the view's grid info has no table.
		/// </summary>
		private List<PDSTableRow> GetPDSTableRowList(GridView pGridView)
		{
			List<PDSTableRow> retVal = new List<PDSTableRow>();
			PDSTable pPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

			if (pPDSTable == null)
				return retVal;

			GridColumn uniqueIDCol = pGridView.Columns.ColumnByFieldName(pPDSTable.Column_UniqueID);
			int currentRowHandle = Int32.MinValue;
			object pObject;

			for (int row = 0; row < pGridView.RowCount; row++)
			{
				currentRowHandle = pGridView.GetVisibleRowHandle(row);

				if (currentRowHandle >= 0)
				{
					pObject = pGridView.GetRowCellValue(currentRowHandle, uniqueIDCol);
					PDSTableRow pdsTableRow = (PDSTableRow)pPDSTable.Rows.Find(pObject);
					if (pdsTableRow != null)
						retVal.Add(pdsTableRow);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Public entry point. It creates a new grid control from pGridLayout and copies the
		/// on-screen sort order to it. With a chart, it pages through rows or groups and collects
		/// the first page of each per-page report. Without a chart, it returns the all-pages grid
		/// report. Tag and Title are set last, on whichever report results.
		/// </summary>
		public PSXtraReport ExportToGridGantt(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings,
																						GridLayout pGridLayout, PDSTable pPDSTable, DateTime pProjectDay_First, DateTime pProjectDay_Last,
																						DateTime pMinDate, DateTime pMaxDate, DateTime pCurrMinDate, DateTime pCurrMaxDate, DateTime pWorkScheduleDateLeft,
																						DateTime pWorkScheduleDateRight, float pGanttPercent, bool pExpandDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList,
																						string pTitle, string pReadableFilter, double? pIndexLeft, double? pIndexRight, bool pIncludeGanttChart)
		{
			// Starts as an empty container whose Pages receive one page per loop pass. It is
			// replaced entirely when no chart is built.
			PSXtraReport retVal = new PSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings.PrinterPageSettings, "GridGantt", pReadableFilter, BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray<Image>());

			// The topmost on-screen view is read only for its column sort orders.
			GridView pGridView = GetTopMostGridView(pPDSTable.Index);

			// Expanded details cannot be combined with the chart, so the option is switched off
			// and an information message is logged.
			if (pIncludeGanttChart & pExpandDetails)
			{
				pExpandDetails = false;
				Log.AddLogMessage(GetLogSource(), LogInfoType.Information, "ExportToGridGantt Ajusted: ExpandDetails has to be turned off when creating GridGantt Report");
			}

			PDSGridControl gridGanttPDSGridControl = PDSGridControl.Create(pGridLayout, Workspace, gPDSTableList, pPDSTable, pActiveFilterStringList,
																																			pExpandDetails, pExpandGroups, pIncludeGanttChart, 25,
																																			BRAVEBEX.Proteus.Configuration.QSImageCollection.CurrentImages.SortedIconImageList);

			// Sorting is copied by field name, so each sorted column must also exist in the new
			// grid's main view.
			foreach (GridColumn gridColumn in pGridView.Columns)
			{
				if (gridColumn.SortOrder != ColumnSortOrder.None)
				{
					((GridView)gridGanttPDSGridControl.GridControl.MainView).Columns[gridColumn.FieldName].SortOrder = gridColumn.SortOrder;
				}
			}

			GanttChartControl pChartControl = null;

			GanttDataTable pGanttDataTable = new GanttDataTable(Workspace.UniqueGanttFieldNames, GetLogSource());

			if (pIncludeGanttChart)
			{
				ConstantLine constLineStart = null;
				ConstantLine constLineFinish = null;

				// DateTime.MinValue marks an unset work schedule date, and no line is created for
				// it.
				if (pWorkScheduleDateLeft != DateTime.MinValue)
					constLineStart = new ConstantLine("WSch Start Report", pWorkScheduleDateLeft);

				if (pWorkScheduleDateRight != DateTime.MinValue)
					constLineFinish = new ConstantLine("WSch End Report", pWorkScheduleDateRight);

				pChartControl = this.CreateGanttChartControl("Report", pProjectDay_First, pProjectDay_Last, Workspace.TimeNowDateEvaluated, constLineStart, constLineFinish, Workspace.HideVerticalLines, Workspace.AllowGanttLabelOverlap);
				pChartControl.XYDiagram.AxisY.Visibility = DefaultBoolean.False;

				if (gWorkScheduleExists)
				{
					constLineStart.Visible = true;
					constLineFinish.Visible = true;
				}

				// The chart gets the date window only when gValidMinMaxDate is set, while the data
				// table gets the min and max dates either way.
				if (gValidMinMaxDate)
				{
					pChartControl.Init(Workspace, pGridLayout.TimeUnits, pMinDate, pMaxDate, pCurrMinDate, pCurrMaxDate, pGanttDataTable, gUseGridFilter);
				}

				pGanttDataTable.InitDates(pMinDate, pMaxDate);

				gridGanttPDSGridControl.GridView.ColumnPanelRowHeight = 60;
			}

			if (pChartControl != null)
			{
				retVal.OnePageOnly = false;
				// Grouping is used only when the new grid has group columns and groups are not
				// expanded; otherwise rows are paged one by one.
				bool pUseGrouping = gridGanttPDSGridControl.GridView.GroupCount > 0 && !pExpandGroups;

				if (!pUseGrouping)
				{
					List<PDSTableRow> pdsTableRowList = GetPDSTableRowList(gridGanttPDSGridControl.GridView);
					DataView pDataView = (DataView)gridGanttPDSGridControl.GridControl.DataSource;

					// Each call removes the rows it printed from pdsTableRowList, so the loop ends
					// once the list is empty. A null result means nothing fit and the list would
					// not shrink, so the loop breaks. Every pass gets a new clean grid control,
					// while the chart control, data table and base filter are reused.
					while (pdsTableRowList.Count > 0)
					{
						XtraReport retImage = ExportToGridGanttOnePage(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, gridGanttPDSGridControl.GetCleanGridControl(pGridLayout), pChartControl,
																														 pGanttPercent, pPDSTable, ref pGanttDataTable, ref pdsTableRowList, pDataView.RowFilter, pTitle, pReadableFilter, pIndexLeft, pIndexRight);
						// Only the first page of each per-page report is kept.
						if (retImage != null)
							retVal.Pages.Add(retImage.Pages[0]);
						else
						{
							// Error
							break;
						}

					}
				}
				else
				{
					// Groups are read from the new grid view and consumed whole, page by page, in
					// the same way.
					PDSTableRowListList pdsTableRowListList = PDSTableRowListList.Create(gridGanttPDSGridControl.GridView);
					DataView pDataView = (DataView)gridGanttPDSGridControl.GridControl.DataSource;

					while (pdsTableRowListList.Count > 0)
					{
						XtraReport retImage = ExportToGridGanttOnePage(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, gridGanttPDSGridControl.GetCleanGridControl(pGridLayout), pChartControl,
																														 pGanttPercent, pPDSTable, ref pGanttDataTable, ref pdsTableRowListList, pDataView.RowFilter, pTitle, pReadableFilter, pIndexLeft, pIndexRight);
						if (retImage != null)
							retVal.Pages.Add(retImage.Pages[0]);
						else
						{
							// Error
							break;
						}

					}
				}
			}
			else
				retVal = ExportToGridGanttAllPages(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, gridGanttPDSGridControl.GridControl, pTitle, pReadableFilter, pGanttPercent);

			// Tag and Title are set on whichever report is returned, whether paged or all-pages.
			retVal.Tag = ActiveFilterStrings;
			retVal.Title = pTitle;

			return retVal;
		}
	}
}
