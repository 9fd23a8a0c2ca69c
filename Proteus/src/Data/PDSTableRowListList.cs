/*
 * Builds one PDSTableRowList per visible group row of a grouped DevExpress GridView, from that
 * view. Each list holds the data rows under its group at any depth. Create walks the visible rows
 * and passes each group handle to Add. Add numbers a new list from NextID and fills it through
 * GetChildRows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Proteus.Data {
	public class PDSTableRowListList : List<PDSTableRowList> {
		int gNextID = 0;
		/// <summary>
		/// Pre-increments, so the first read returns 1 and every read uses up an ID. Setting the
		/// value to n makes the next read return n+1.
		/// </summary>
		public int NextID {
			get { return ++gNextID; }
			set { gNextID = value; }
		}

		#region GetGroupedRows

		/// <summary>
		/// Recurses through nested group rows and collects each leaf DataRowView into pChildRows,
		/// skipping any already present. A handle that is not a group row adds nothing.
		/// </summary>
		private static void GetChildRows(GridView pGridView, int pGroupRowHandle, ref List<DataRowView> pChildRows) {
			if(!pGridView.IsGroupRow(pGroupRowHandle)) return;
			int count = pGridView.GetChildRowCount(pGroupRowHandle);
			for(int i = 0; i < count; i++) {
				int childRowHandle = pGridView.GetChildRowHandle(pGroupRowHandle, i);
				if(pGridView.IsGroupRow(childRowHandle)) GetChildRows(pGridView, childRowHandle, ref pChildRows);
				else {
					DataRowView dataRowView = (DataRowView)pGridView.GetRow(childRowHandle);
					if(!pChildRows.Contains(dataRowView)) pChildRows.Add(dataRowView);
				}
			}
		}

		#endregion

		#region AddRowList

		public PDSTableRowList Add(GridView pGridView, int pCurrRowHandle) {
			// The ID is taken before the row check, so it is consumed even when no list is added.
			PDSTableRowList sel = new PDSTableRowList(NextID);
			DataRowView dataRowView = (DataRowView)pGridView.GetRow(pCurrRowHandle);
			// A group handle has no row object, so the IsGroupRow check lets group rows through. A
			// plain data row passes too, but GetChildRows adds nothing for it, so an empty list is
			// added.
			if(dataRowView != null || pGridView.IsGroupRow(pCurrRowHandle)) {
				List<DataRowView> childRows = new List<DataRowView>();
				GetChildRows(pGridView, pCurrRowHandle, ref childRows);
				PDSTableRow pRow = null;
				foreach(DataRowView childRow in childRows) {
					pRow = (PDSTableRow)childRow.Row;
					if(pRow != null) {
						sel.Add(pRow);
					}
				}
				Add(sel);
			}
			return sel;
		}

		#endregion
		// create
		public static PDSTableRowListList Create(GridView pGridView) {
			PDSTableRowListList rowList = new PDSTableRowListList();
			// The view's Tag must hold a PDSGridInfo. When that info has no PDSTable, an empty
			// collection is returned.
			PDSTable pds = ((PDSGridInfo)pGridView.Tag).PDSTable;
			if(pds == null) return rowList;
			GridColumn gdrUniqueID = pGridView.Columns.ColumnByFieldName(pds.Column_UniqueID);
			int currRowHandle = int.MinValue;
			for(int i = 0; i < pGridView.RowCount; i++) {
				currRowHandle = pGridView.GetVisibleRowHandle(i);
				// DevExpress gives group rows negative handles, so only group rows produce lists.
				// With nested grouping, each visible group level gets its own list.
				if(currRowHandle < 0) {
					rowList.Add(pGridView, currRowHandle);
				}
			}
			return rowList;
		}
	}
}
