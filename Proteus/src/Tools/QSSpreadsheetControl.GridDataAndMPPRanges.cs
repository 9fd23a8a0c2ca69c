/*
 * Copies a DevExpress GridView into a worksheet at a bookmark and builds a dynamic block from
 * column and row data sources, here called the MPP block. While copying the grid, it records which
 * sheet row maps to which grid row handle and which sheet column maps to which grid column.
 * CreateDynamicColumnsAndRows grows a template by copying columns and rows, writes column records
 * upward above an anchor cell and row records leftward, and stores the block's bounds in the gMPP
 * fields. GetMPPRange, the border, subtotal, appearance and chart methods all read those fields,
 * so they only give meaningful ranges after that method has run. Subtotalling can move the stored
 * bottom row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSpreadsheet;
using DevExpress.Spreadsheet;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSpreadsheet.Commands;
using DevExpress.XtraSpreadsheet.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraSpreadsheet.Localization;
using DevExpress.Utils;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraCharts;
using DevExpress.Spreadsheet.Charts;
using Proteus.Tools;
using DevExpress.Data.Browsing;
using BRAVEBEX.Proteus;

namespace Proteus.Tools
{
	public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl

	{
		/// <summary>
		/// Returns the number of grid rows written, or -1 if an exception was logged. With a
		/// header, the bookmark's top-left cell holds the captions and data starts one row lower.
		/// For example, with the top-left cell at row 4, the header goes in row 4, handle 0 in row
		/// 5 and handle 1 in row 6. Without a header, handle 0 lands in row 4.
		/// </summary>
		public int ShowGridData (GridView pGridView, string pBookmark, bool pShowHeader, string pHeaderAppearanceString, string pEvenRowAppearanceString, string pOddRowAppearanceString, bool pClearBookMarkCurrentRange, string pProtectPassword, string pBookmarkColumnName) 
		{
			cSpreadsheetControl.BeginUpdate ();
			// Stays false until the whole copy finishes, so an exception leaves it false.
			gGridHasBeenInitialized = false;
			gGridView = pGridView;
			int CountOfRowCopiedTotal = 0;
			int CurrentGridRow = 0;
			int CurrentSSRow = 0;
			try
			{
				// Set active worksheet
				SetActiveWorksheetFromBookMark (pBookmark);
				// Remove old Grid Data if available
				gGridRowIndexLookup.Clear ();
				gGridColumnLookup.Clear ();
				// Protection is only lifted when a password is passed; the same password
				// re-protects the sheet at the end.
				if (Worksheet.IsProtected == true && string.IsNullOrEmpty(pProtectPassword) == false)
					Worksheet.Unprotect (pProtectPassword);
				// Get bounding cells
				DevExpress.Spreadsheet.Cell ULCell = Worksheet.Range [pBookmark] [0,0];
				CurrentSSRow = ULCell.RowIndex;
				int CurrentSSColumn = ULCell.ColumnIndex;
				int HeaderRowCount = pShowHeader == true ? 1:0;
				// Clear table range
				if (pClearBookMarkCurrentRange == true) ULCell.CurrentRegion.Clear ();
				string HeaderAppearanceString = pHeaderAppearanceString;
				if (string.IsNullOrEmpty(HeaderAppearanceString) == true) 
					HeaderAppearanceString = "Bold§black§silver§§10§Arial";
				string EvenRowAppearanceString = pEvenRowAppearanceString;
				string OddRowAppearanceString = pOddRowAppearanceString;
				// With a bottom new-item row, the loop stops one short of RowCount. For example,
				// RowCount 11 copies handles 0 to 9, and the last slot is mapped to handle -1
				// after the loop.
				for (int CurrentGridRowHandle = 0; CurrentGridRowHandle < pGridView.RowCount + (gGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom ? - 1 : 0); CurrentGridRowHandle++)
				{
					CurrentSSRow = ULCell.RowIndex + CurrentGridRowHandle + HeaderRowCount;
					// Maps sheet row to grid row handle. Both lookups are cleared above, so each
					// call starts with fresh keys.
					gGridRowIndexLookup.Add (CurrentSSRow, CurrentGridRowHandle);
					CountOfRowCopiedTotal++;
					int CurrentColumnOrdinal = 0;
					foreach (GridColumn CurrentGridColumn in pGridView.VisibleColumns)
					{
						CurrentSSColumn = ULCell.ColumnIndex + CurrentColumnOrdinal;
						// Filled only while writing the first grid row, so each sheet column is
						// added once.
						if (CurrentGridRowHandle == 0) 
							gGridColumnLookup.Add (CurrentSSColumn, CurrentGridColumn);
						object CellValue = pGridView.GetRowCellValue(CurrentGridRowHandle, CurrentGridColumn);
						DevExpress.Spreadsheet.Cell CurrentSSCell = Worksheet.Cells [CurrentSSRow,CurrentSSColumn];
						//Set header appearance
						if (CurrentGridRowHandle == 0 & pShowHeader == true) 
						{
							// The header cell is one row above the first data cell. Column
							// overrides are applied on top of the serialized header style.
							SetCellAppearance (HeaderAppearanceString, CurrentSSCell.Offset(-1,0)); // Set appearance from cell
							if (CurrentGridColumn.AppearanceHeader.ForeColor != System.Drawing.Color.Empty)
								CurrentSSCell.Offset(-1,0).Font.Color = CurrentGridColumn.AppearanceHeader.ForeColor;
							if (CurrentGridColumn.AppearanceHeader.BackColor != System.Drawing.Color.Empty) 
								CurrentSSCell.Offset(-1,0).FillColor = CurrentGridColumn.AppearanceHeader.BackColor;
							// The grid header font size is used only when it is larger than the
							// size in the serialized header appearance.
							if (CurrentGridColumn.AppearanceHeader.Font.Size > GeneralUtil.GetAppearanceFromSerializedString (HeaderAppearanceString, CurrentGridColumn.AppearanceHeader.Font).Font.Size)
								CurrentSSCell.Offset(-1,0).Font.Size = CurrentGridColumn.AppearanceHeader.Font.Size;
							CurrentSSCell.Offset(-1,0).Value = CurrentGridColumn.GetCaption ();
							CurrentSSCell.Offset(-1,0).Protection.Locked = true;
							// Sets the width of the whole sheet column from the grid column width
							// times 4.
							CurrentSSCell.ColumnWidth = CurrentGridColumn.Width * 4;
							if (CurrentGridColumn.AppearanceHeader.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Center)
								CurrentSSCell.Offset(-1,0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
							if (CurrentGridColumn.AppearanceHeader.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Far)
								CurrentSSCell.Offset(-1,0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Right;
							if (CurrentGridColumn.AppearanceHeader.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Near)
								CurrentSSCell.Offset(-1,0).Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
							if (CurrentGridColumn.ToolTip.Length > 0)
							{
								SetCellNote (CurrentSSCell.Offset(-1,0)[0], CurrentGridColumn.ToolTip, true);
							}
						}
						// Check for formula object
						string CellString = "";
						// A null grid value becomes an empty string, so it never matches the
						// formula prefix.
						if (CellValue != null) CellString = CellValue.ToString();
						// Check if cell value contains formula
						if (CellString.ToLower().StartsWith("formula:") == true)
						{
							// Drops the 8-character prefix. For example, "Formula:=A1+B1" becomes
							// "=A1+B1".
							CellString = CellString.Substring(8);
							CurrentSSCell.Formula = CellString;
						}
						else 
							GridCellToSpreadSheetCell (pGridView, CurrentGridRowHandle, CurrentGridColumn, CurrentSSCell, true);
						CurrentColumnOrdinal++;
					}
					// Set Bookmark name per row from specified column
					if (pBookmarkColumnName.Length > 0 && pGridView.IsValidRowHandle(CurrentGridRowHandle) == true)
					{
						// The value in the bookmark column names the row's first block cell and is
						// also registered as a workbook defined name pointing at that cell.
						string BookMarkName = pGridView.GetRowCellValue(CurrentGridRowHandle, pBookmarkColumnName).ToString();
						if (string.IsNullOrEmpty(BookMarkName) == false)
						{
							Worksheet.Cells [CurrentSSRow,ULCell.ColumnIndex].Name = BookMarkName;
							Workbook.DefinedNames.Add (BookMarkName, Worksheet.Cells [CurrentSSRow,ULCell.ColumnIndex].GetReferenceA1 ());
						}
					}
					// Handle the apperance custom style ODD or EVEN
					if (CurrentSSRow % 2 == 0 && string.IsNullOrEmpty(EvenRowAppearanceString) == false) 
						SetCellAppearance (EvenRowAppearanceString, Worksheet.Range.FromLTRB(ULCell.ColumnIndex,CurrentSSRow,ULCell.ColumnIndex + pGridView.VisibleColumns.Count -1, CurrentSSRow));
					if (CurrentSSRow % 2 == 1 && string.IsNullOrEmpty(OddRowAppearanceString) == false) 
						SetCellAppearance (OddRowAppearanceString, Worksheet.Range.FromLTRB(ULCell.ColumnIndex,CurrentSSRow,ULCell.ColumnIndex + pGridView.VisibleColumns.Count -1, CurrentSSRow));
				}
				// Handle the grid add new row, if any
				if (gGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom)
				{
					// The new-item row sits right after the last copied row and maps to handle -1.
					// From there, a block of about 100 rows is unlocked, so entries can be typed
					// below the data while the sheet is protected.
					gGridRowIndexLookup.Add (ULCell.RowIndex + gGridView.RowCount - 1 + HeaderRowCount, -1);
					Worksheet.Range.FromLTRB(ULCell.ColumnIndex,ULCell.RowIndex + gGridView.RowCount - 1 + HeaderRowCount,ULCell.ColumnIndex + pGridView.VisibleColumns.Count -1, ULCell.RowIndex + gGridView.RowCount + 100 + HeaderRowCount).Protection.Locked = false;
				}
				if (string.IsNullOrEmpty(pProtectPassword) == false) 
					Worksheet.Protect (pProtectPassword, WorksheetProtectionPermissions.Default);
				// Set only after every row, the new-item row and protection have been handled.
				gGridHasBeenInitialized = true;
				return CountOfRowCopiedTotal;
			}
			catch (Exception e)
			{
				// CurrentSSRow in the message shows the last sheet row reached before the failure.
				Log.AddLogMessage (LogInfoType.Error, string.Format ("Error in ShowGridData (Row {0}). Message: ", CurrentSSRow) + GeneralUtil.GetCustomExceptionMessage(e)); 
				return -1;
			}
			finally
			{
				// Runs in finally, so the update batch ends whether the copy succeeded or failed.
				SpreadsheetControl.EndUpdate ();
			}
		}

		/// <summary>
		/// Maps a column's type or display format string to a spreadsheet number format. String
		/// gives text "@", DateTime gives the current culture's short date, and Int32 gives "0".
		/// Other types go through the display format string.
		/// </summary>
		private string GetNumberFormatFromColumnDataType (GridColumn pGridColumn)
		{
			string Result = "";
			if (pGridColumn.ColumnType.Name == "String") 
				Result = "@";
			else if  (pGridColumn.ColumnType.Name == "DateTime") 
				Result = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
			else if  (pGridColumn.ColumnType.Name == "Int32") 
				Result = "0";
			else 
			{
				if (string.IsNullOrEmpty(pGridColumn.DisplayFormat.FormatString) == true)
					Result = "General";   
				else if (pGridColumn.DisplayFormat.FormatString == "p0")
					Result = "0%";
				else if (pGridColumn.DisplayFormat.FormatString == "p1")
					Result = "0.0%";
				else if (pGridColumn.DisplayFormat.FormatString == "p2")
					Result = "0.00%";
				else
				{
					// Strips composite-format wrapping. For example, "{0:n1}" becomes "0:n1" and
					// then "n1".
					string ParsedFormatString = pGridColumn.DisplayFormat.FormatString.Replace ("{", "").Replace ("}", "").Replace ("0:", "");
					// The second character is read as the number of decimals. "n2" gives 2. A
					// one-character format such as "c", or a non-digit, gives 0.
					int Decimals = GeneralUtil.SafeConvertToInt (ParsedFormatString.Length > 1 ? ParsedFormatString.Substring(1,1) : "0",0);
					// For example, 2 decimals gives "#,##0.00", and 0 gives "#,##0".
					Result = "#,##0" + (Decimals > 0 ? ".".PadRight (Decimals + 1, '0') : "");
				}
			}
			return Result;
		}

		/// <summary>
		/// Applies the column's number format and font, then, when pUseFormatting is set, colors,
		/// alignment and wrapping. It then writes the value or formula and finally the lock state.
		/// </summary>
		private void GridCellToSpreadSheetCell (GridView pGridView, int pRow, GridColumn pGridColumn, Cell pCell, bool pUseFormatting)
		{
			pCell.NumberFormat = GetNumberFormatFromColumnDataType (pGridColumn);
			pCell.Font.Size = pGridColumn.AppearanceCell.Font.Size;
			pCell.Font.Name = pGridColumn.AppearanceCell.Font.Name;
			if (pUseFormatting == true) 
			{
				// Handle Cell appearance if cell format field is found. This way HTML cell format can overwrite any default style. Good for Risk for instance.
				GridColumn _CellFormatColumn = pGridView.Columns.ColumnByFieldName ("_CellFormat_" + pGridColumn.FieldName);
				string CellStyleString = "";
				if (_CellFormatColumn != null) CellStyleString = pGridView.GetRowCellValue (pRow, _CellFormatColumn) as string;
				if (string.IsNullOrEmpty (CellStyleString) == false)
					SetCellAppearance (CellStyleString, pCell); 
				else
				{
					pCell.Font.Color = pGridColumn.AppearanceCell.ForeColor;
					pCell.FillColor = pGridColumn.AppearanceCell.BackColor;
					pCell.Font.Bold = pGridColumn.AppearanceCell.Font.Bold;
				}
				if (pGridColumn.AppearanceCell.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Center)
					pCell.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
				if (pGridColumn.AppearanceCell.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Far)
					pCell.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Right;
				if (pGridColumn.AppearanceCell.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Near)
					pCell.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
				pCell.Alignment.WrapText = pGridColumn.AppearanceCell.TextOptions.WordWrap == DevExpress.Utils.WordWrap.NoWrap;
			}
			object CellValue = pGridView.GetRowCellValue(pRow, pGridColumn);
			// Check if cell value contains formula
			if (CellValue != null && CellValue.ToString().ToLower().StartsWith("formula:") == true)
			{
				// Removes the 8-character "formula:" prefix, matched case-insensitively.
				string FormulaString = CellValue.ToString().Substring(8);
				try
				{
					// Set formula in R1C1 format
					Workbook.DocumentSettings.R1C1ReferenceStyle = true;
					pCell.Formula = FormulaString;
					Workbook.DocumentSettings.R1C1ReferenceStyle = false;
				}
				catch (Exception) 
				{  
				} // Formula had probably an error in it -> ignore
				finally
				{
					Workbook.DocumentSettings.R1C1ReferenceStyle = false;
				}
			}
			else 
			{
				// Check for Guid as cell value
				if (CellValue is Guid) CellValue = CellValue.ToString();
				// Set value to default
				pCell.SetValue (CellValue);
			}
			// Set the read only property so we can reload data into the spreadsheet when data has changed.
			pCell.Protection.Locked = pGridColumn.OptionsColumn.ReadOnly;
		}

		// MPP Data Range Functions

		public DevExpress.Spreadsheet.Range GetMPPRange (string pType)
		{
			// Type names are case-insensitive, and a null type throws. "input" is columns
			// Left..Right over rows Top..Bottom. "graph" adds the row above Top. "rows" is the
			// label section, which ends at Left-2 because Left-1 is the zero-width helper column.
			// For example, with Left 10 and 2 section columns, "rows" spans columns 7 to 8 and
			// "all" spans 7 to Right. Any other text is used directly as a range reference or
			// defined name.
			switch (pType.ToLower ()) 
			{
			case "graph":
				return Worksheet.Range.FromLTRB(gMPPLeftMostColIndex,gMPPTopMostRowIndex - 1, gMPPRightMostColIndex, gMPPBottomMostRowIndex);
			case "input":
				return Worksheet.Range.FromLTRB(gMPPLeftMostColIndex,gMPPTopMostRowIndex, gMPPRightMostColIndex, gMPPBottomMostRowIndex);
			case "rows":
				return Worksheet.Range.FromLTRB(gMPPLeftMostColIndex - gMPPRowSectionColumns - 1,gMPPTopMostRowIndex, gMPPLeftMostColIndex - 2, gMPPBottomMostRowIndex);
			case "all":
			case "":
				return Worksheet.Range.FromLTRB(gMPPLeftMostColIndex - gMPPRowSectionColumns - 1,gMPPTopMostRowIndex, gMPPRightMostColIndex, gMPPBottomMostRowIndex);
			default:
				return Worksheet.Range [pType];
			}
		}

		/// <summary>
		/// Applies SetBorders to one of the named MPP ranges.
		/// </summary>
		public void SetMPPBorders (string pRangeType, Color pColor, string pBorderStyle, string pBorderType)
		{
			SetBorders (GetMPPRange(pRangeType), pColor, pBorderStyle, pBorderType);
		}

		public void SetBorders (DevExpress.Spreadsheet.Range pRange, Color pColor, string pBorderStyle, string pBorderType)
		{
			try
			{
				string BorderStyle = pBorderStyle;
				if (string.IsNullOrEmpty (BorderStyle)) BorderStyle = "Thin";
				// Enum.Parse is case-sensitive. An unknown style name throws, and the exception is
				// caught and logged below, leaving the borders unchanged.
				DevExpress.Spreadsheet.BorderLineStyle BorderStyleEnum = (BorderLineStyle)Enum.Parse(typeof(BorderLineStyle), BorderStyle);
				switch (pBorderType.ToLower())
				{
				case "all":
					pRange.Borders.SetAllBorders(pColor, BorderStyleEnum);
					break;
				case "outside":
					pRange.Borders.SetOutsideBorders (pColor, BorderStyleEnum);
					break;
				// Any type other than "all" or "outside", including an empty string, sets only
				// inside borders.
				default:
					pRange.SetInsideBorders (pColor, BorderStyleEnum);
					break;
				}
			}
			catch (Exception e)
			{
				Log.AddLogMessage (LogInfoType.Error, "Error in SetInsideBorders()", e);
			}
		}

		/// <summary>
		/// Column list entries use two different bases. Exclude entries are offsets from Left,
		/// while additional entries and GroupByColumnIndex are offsets from the first label column,
		/// Left-RowSection-1. For example, with Left 10, 2 section columns and Right 14, exclude
		/// "0,3" sums columns 11, 12 and 14, additional "1" adds column 8, and group 0 is column 7.
		/// </summary>
		public void SetMPPSubTotals (int GroupByColumnIndex, string pAdditionalColumnList, string pExcludeColumnList, string pSubTotalText, string pSubtotalStyle)
		{
			try
			{
				string SubtotalText = pSubTotalText;
				if (string.IsNullOrEmpty (SubtotalText)) 
					SubtotalText = "Total";
				List<int> SubTotalColumnIndexes = new List<int>();
				for (int i = 0; i <= gMPPRightMostColIndex - gMPPLeftMostColIndex; i++)
				{
					if (GeneralUtil.DeSerializeStringToListOfStrings (pExcludeColumnList,",").Contains (i.ToString ()) == false)
						SubTotalColumnIndexes.Add (gMPPLeftMostColIndex + i);
				}
				foreach (string CurrentIndex in GeneralUtil.DeSerializeStringToListOfStrings (pAdditionalColumnList,","))
					SubTotalColumnIndexes.Add (gMPPLeftMostColIndex - gMPPRowSectionColumns -1 + GeneralUtil.SafeConvertToInt (CurrentIndex, 0));
				int GroupByColumn = gMPPLeftMostColIndex - gMPPRowSectionColumns -1 + GroupByColumnIndex;
				// Function code 9 = SUM
				Worksheet.Subtotal(GetMPPRange ("All"), GroupByColumn, SubTotalColumnIndexes, 9, SubtotalText);
				int CountOfRowsAffected = 0;
				// Find layouted data range
				while (Worksheet[gMPPTopMostRowIndex + CountOfRowsAffected, GroupByColumn].DisplayText.Length > 0)
				{
					if (Worksheet[gMPPTopMostRowIndex + CountOfRowsAffected, GroupByColumn].DisplayText.Trim().EndsWith(SubtotalText) == true)
						SetCellAppearance (GeneralUtil.GetAppearanceFromSerializedString (pSubtotalStyle, GetSpreadsheetNormalFont ()), Worksheet.Range.FromLTRB(gMPPLeftMostColIndex - gMPPRowSectionColumns - 1,gMPPTopMostRowIndex + CountOfRowsAffected, gMPPRightMostColIndex, gMPPTopMostRowIndex + CountOfRowsAffected));
					CountOfRowsAffected++;
				}
				// Subtotal inserts rows, so the stored bottom becomes the last non-empty row found
				// by the scan.
				gMPPBottomMostRowIndex = gMPPTopMostRowIndex + CountOfRowsAffected - 1;
			}
			catch (Exception e)
			{
				Log.AddLogMessage (LogInfoType.Error, "Error in SetMPPSubTotals()", e);
			}
		}

		/// <summary>
		/// Case-insensitive lookup of the stored bounds. Unknown names give -1.
		/// </summary>
		public int GetMPPRowColBoundaries (string pType)
		{
			if (pType.ToLower () == "toprow") return gMPPTopMostRowIndex;
			if (pType.ToLower () == "bottomrow") return gMPPBottomMostRowIndex;
			if (pType.ToLower () == "leftcolumn") return gMPPLeftMostColIndex;
			if (pType.ToLower () == "rightcolumn") return gMPPRightMostColIndex;
			if (pType.ToLower () == "rowsectioncolumns") return gMPPRowSectionColumns;
			return -1;
		}

		/// <summary>
		/// Samples styles from the first two block rows. Top is treated as even and Top+1 as odd,
		/// for both the first label column and the first input column. Any other text is used as a
		/// cell reference, and any exception gives EmptyAppearance.
		/// </summary>
		public DevExpress.Utils.AppearanceObject GetMPPRowAppearance (string pType)
		{
			try
			{
				if (pType.ToLower () == "evenrow") 
					return GetCellAppearance (Worksheet.Cells [gMPPTopMostRowIndex, gMPPLeftMostColIndex - gMPPRowSectionColumns - 1]);
				if (pType.ToLower () == "oddrow") 
					return GetCellAppearance (Worksheet.Cells [gMPPTopMostRowIndex + 1, gMPPLeftMostColIndex - gMPPRowSectionColumns - 1]);
				if (pType.ToLower () == "eveninput") 
					return GetCellAppearance (Worksheet.Cells [gMPPTopMostRowIndex, gMPPLeftMostColIndex]);
				if (pType.ToLower () == "oddinput") 
					return GetCellAppearance (Worksheet.Cells [gMPPTopMostRowIndex + 1, gMPPLeftMostColIndex]);
				return GetCellAppearance (Worksheet.Cells [pType]);
			}
			catch
			{
				return DevExpress.Utils.AppearanceObject.EmptyAppearance;
			}
		}

		/// <summary>
		/// Passes an empty limit list, so every row data column is used.
		/// </summary>
		public bool CreateDynamicColumnsAndRows (object pColumnData, object pRowData, string pULCell, int pColumnWidth, int pRowHeight, string pRowStyleMode)
		{
			return CreateDynamicColumnsAndRows(pColumnData, pRowData, pULCell, pColumnWidth, pRowHeight, pRowStyleMode, "");
		}

		/// <summary>
		/// Expands a template anchored at the bookmark and returns false on failure. Column records
		/// are written upward from the anchor row, one field per row. A red-filled cell in the
		/// helper column Left-1 marks the first data row. Row records fill rows downward, and each
		/// record's fields run leftward starting in the helper column. Finally the stored bounds
		/// and the label section width are set and the charts are re-pointed.
		/// </summary>
		public bool CreateDynamicColumnsAndRows (object pColumnData, object pRowData, string pULBookmark, int pColumnWidth, int pRowHeight, string pRowStyleMode, string pLimitRowDataColumnsCSV)
		{
			try
			{
				DataView RowDataView = GeneralUtil.GetDataViewFromObjectSource (pRowData);
				DataView ColumnDataView = GeneralUtil.GetDataViewFromObjectSource (pColumnData);
				SetActiveWorksheetFromBookMark (pULBookmark);
				List <string> RowDataLimitColumnList = new List<string>();
				if (string.IsNullOrEmpty (pLimitRowDataColumnsCSV) == false)
				{
					foreach (string CurrentString in pLimitRowDataColumnsCSV.Split (new Char[] {','}))
						RowDataLimitColumnList.Add (CurrentString.Trim ());
				} 
				else 
				{
					if (RowDataView != null)
						foreach (DataColumn CurrentColumn in RowDataView.Table.Columns)
							RowDataLimitColumnList.Add (CurrentColumn.ColumnName);
				}
				Worksheet ws = Worksheet;
				cSpreadsheetControl.BeginUpdate ();
				// Find upper left corner of the range 
				gMPPDataULCell = Worksheet.Range[pULBookmark][0,0];
				// Set row calulation values decoded from string
				string RowStyleModeColumn = (pRowStyleMode + ":").Split (new Char[] {':'})[1].Trim ();
				bool RowStyleModeColumnExists = false;
				if (RowDataView != null) 
					RowStyleModeColumnExists = RowDataView.Table.Columns.Contains (RowStyleModeColumn); 
				// Get bottom cell appearance object = base appearance
				DevExpress.Utils.AppearanceObject BottomCellAppearance = GetCellAppearance (gMPPDataULCell);
				// Find till column
				gMPPLeftMostColIndex = DetectStartOfKeyColums ();
				int CountOfMPPColumns = DetectNumberOfMPPColumns (gMPPLeftMostColIndex);
				// One sheet column per column record. For example, with Left 10 and 5 records,
				// Right is 14.
				gMPPRightMostColIndex = gMPPLeftMostColIndex + ColumnDataView.Count -1;
				// Move data here !!
				bool OddColumn = ws.GetCellValue(gMPPLeftMostColIndex - 1, gMPPDataULCell.RowIndex).NumericValue == 1;
				// Adds Count-2 copies, so a template that already holds two columns ends with one
				// column per record. With fewer than 3 records, nothing is copied.
				for (int CurrentColumnIndex = 0; CurrentColumnIndex < ColumnDataView.Count -2; CurrentColumnIndex++)
				{
					if (CountOfMPPColumns > 1) 
					{
						// We have an expanded column module -> for now only insert one set
						for (int CSColIndex = 0; CSColIndex < CountOfMPPColumns; CSColIndex++)
						{
							// In multi-column mode each record's set is pasted over existing
							// columns to the right, without inserting.
							ws.Columns [gMPPLeftMostColIndex + (CurrentColumnIndex + 1) * CountOfMPPColumns + CSColIndex].CopyFrom (ws.Columns [gMPPLeftMostColIndex + CSColIndex], PasteSpecial.All, false);
						}
					} 
					else 
					{
						// Each insert at Left+1 pushes earlier copies right, and the new column
						// copies the first template column.
						ws.Columns [gMPPLeftMostColIndex + 1].Insert (InsertCellsMode.EntireColumn);
						ws.Columns [gMPPLeftMostColIndex + 1].CopyFrom (ws.Columns[gMPPLeftMostColIndex], PasteSpecial.All, false);
					}
				}
				int CurrentSSColumnIndex = gMPPLeftMostColIndex;
				foreach (DataRowView CurrentDataView in ColumnDataView)
				{
					int Row = 0;
					// Each non-tooltip field goes one row higher than the previous one, starting
					// at the anchor row. For example, with anchor row 5, the fields land in rows
					// 5, 4, 3 and so on.
					foreach (System.Data.DataColumn CurrentColumn in ColumnDataView.Table.Columns)
					{
						if (CurrentColumn.ColumnName.StartsWith ("_ToolTip_") == false) 
						{
							DevExpress.Spreadsheet.Cell CurrentSSColumnCell = Worksheet.Cells [gMPPDataULCell.RowIndex- Row,CurrentSSColumnIndex];
							SetCellValue (CurrentSSColumnCell, CurrentDataView.Row [CurrentColumn],"");
							Row++;
						}
						// Check for ToolTip
						if (ColumnDataView.Table.Columns.Contains ("_ToolTip_" + CurrentColumn.ColumnName)) 
							SetCellNote (gMPPDataULCell.RowIndex - Row, CurrentSSColumnIndex, CurrentDataView["_ToolTip_" + CurrentColumn.ColumnName].ToString (), false);
					}
					// Moves to the next record's first sheet column.
					CurrentSSColumnIndex += CountOfMPPColumns;
				}
				// The width is only set when each record spans a single sheet column.
				if (CountOfMPPColumns == 1) SetColumnWidth (ws, gMPPLeftMostColIndex, gMPPRightMostColIndex, pColumnWidth);
				// Find lower right corner by detecting "Validation Color" -> Bottom/First validation color
				int NumberOfValidationRows = 1;
				// Scans down the helper column for a fully opaque red fill, for up to 99 rows. If
				// none is found, the method returns false, and finally still ends the update.
				while (ws [gMPPDataULCell.RowIndex + NumberOfValidationRows, gMPPLeftMostColIndex -1].FillColor != Color.FromArgb(255, Color.Red) && NumberOfValidationRows < 100)
					NumberOfValidationRows++;
				if (NumberOfValidationRows > 99) return false;
				
				// Now copy rows
				int Irow = gMPPDataULCell.RowIndex + NumberOfValidationRows + 1;
				// The red-marked row becomes Top. For example, with anchor 5 and the marker at row
				// 8, N is 3, Top is 8 and insertion starts at row 9.
				gMPPTopMostRowIndex = Irow -1;
				// Bottom covers one row per row record. With no row data, it is Top plus the
				// validation row count.
				if (RowDataView != null) 
					gMPPBottomMostRowIndex = gMPPTopMostRowIndex + RowDataView.Count -1;
				else 
					gMPPBottomMostRowIndex = gMPPTopMostRowIndex + NumberOfValidationRows;
				if (RowDataView != null) 
				{
					// Appearances are read from the first two template rows before any values
					// overwrite them.
					DevExpress.Utils.AppearanceObject RowNodeAppearance_Even = GetCellAppearance (ws.Cells [gMPPTopMostRowIndex, gMPPLeftMostColIndex - 2]);
					DevExpress.Utils.AppearanceObject RowNodeAppearance_Odd = GetCellAppearance (ws.Cells [gMPPTopMostRowIndex + 1, gMPPLeftMostColIndex - 2]);
					// Get output appearance style
					DevExpress.Utils.AppearanceObject OutputAppearance_Even = GetCellAppearance(ws.Cells[gMPPTopMostRowIndex, gMPPLeftMostColIndex]);
					DevExpress.Utils.AppearanceObject OutputAppearance_Odd = GetCellAppearance(ws.Cells[gMPPTopMostRowIndex + 1, gMPPLeftMostColIndex]);
					// Add blank space already here
					for (int CurrentRowCountWithoutFixRow = 0; CurrentRowCountWithoutFixRow < RowDataView.Count-2; CurrentRowCountWithoutFixRow++)
					{
						ws.Rows [Irow].Insert(InsertCellsMode.EntireRow);
						ws.Rows [Irow].CopyFrom(ws.Rows [Irow - 1], PasteSpecial.All, false);
					}
					Irow = gMPPTopMostRowIndex;
					foreach (DataRowView CurrentDataView in RowDataView)
					{
						int Column = 0;  
						foreach (string CurrentColumnName in RowDataLimitColumnList)
						{
							// Names starting with "_" get no value, but the output styling and
							// tooltip steps below still run for them.
							if (CurrentColumnName.StartsWith ("_") == false)
							{
								// The first written field lands in the helper column Left-1, and
								// each later field one column further left.
								SetCellValue (Irow, gMPPLeftMostColIndex - 1 - Column, CurrentDataView.Row [CurrentColumnName]);
								// The helper column (Column 0) gets no row style.
								if (Column != 0 && pRowStyleMode.Length > 0) 
								{     
									// Set Row Level Appearance only for > 0 Columns
									Cell rc = Worksheet.Cells [Irow, gMPPLeftMostColIndex - 1 - Column];
									if (pRowStyleMode.ToUpper () == "EVENODD") 
										// Even odd mode only
										SetCellAppearance (Irow % 2 == 0 ? RowNodeAppearance_Even : RowNodeAppearance_Odd, rc);
									else if (RowStyleModeColumnExists)
										// Row appearance column mode
										SetCellAppearance (CurrentDataView[RowStyleModeColumn].ToString(), rc);
								}
								Column++; // Show all row data columns
							}
							// Set Row Input data if found
							Range OutputRange = ws.Range.FromLTRB(gMPPLeftMostColIndex, Irow, gMPPRightMostColIndex, Irow);
							// With the anchor flag set, the input row takes the label styles or
							// the per-row style column. Otherwise only EvenOdd mode restyles it,
							// using the sampled input styles.
							if (OddColumn == true)
							{
								// Handle Row appearance by row type "EvenOdd" => Row zebra, "RowAppearanceColumn" => Color in column with column name
								if (pRowStyleMode.ToUpper () == "EVENODD") SetCellAppearance (Irow % 2 == 0 ? RowNodeAppearance_Even : RowNodeAppearance_Odd, OutputRange); else
									if (RowStyleModeColumnExists)
										SetCellAppearance (CurrentDataView[RowStyleModeColumn].ToString(),OutputRange);              
							}
							else
							{
								//Set even/odd style
								if (pRowStyleMode.ToUpper () == "EVENODD") 
									// Set Zebra pattern on new line so it overwrites the first ones.
									SetCellAppearance (Irow % 2 == 0 ? OutputAppearance_Even : OutputAppearance_Odd, OutputRange);
							}
							// Handle ToolTip
							if (RowDataView.Table.Columns.Contains ("_ToolTip_" + CurrentColumnName)) 
								SetCellNote (Irow,gMPPLeftMostColIndex - 1 - Column, CurrentDataView["_ToolTip_" + CurrentColumnName].ToString (), false);
						}
						Irow++;
						// Written fields minus the helper column. For example, 3 written fields
						// give 2 label columns, spanning Left-3 to Left-2.
						gMPPRowSectionColumns = Column - 1;
					}   
					// Set row height
					SetRowHeights (ws, gMPPTopMostRowIndex, gMPPBottomMostRowIndex, pRowHeight);
					// Passes height 0 for the anchor row.
					SetRowHeights (ws, gMPPDataULCell.RowIndex, gMPPDataULCell.RowIndex, 0);
				}
				// Set first column width = 0
				SetColumnWidth (ws, gMPPLeftMostColIndex-1, gMPPLeftMostColIndex-1, 0);
				// Check Chart source columns
				if (ws.Charts.Count > 0) AdjustChartSourceColumns (-1);
				return true;
			}
			catch (Exception e)
			{
				Log.AddLogMessage (LogInfoType.Error, "Error in Spreadsheet's CreateDynamicColumnsAndRows() method.", e);
				return false;
			}
			finally
			{
				cSpreadsheetControl.EndUpdate ();
			}
		}

		/// <summary>
		/// Turns on each chart's data table and selects the "graph" range, which is the
		/// column-label row above Top plus all input rows.
		/// </summary>
		public void SetChartSources ()
		{
			try
			{
				DevExpress.Spreadsheet.Worksheet ws = Worksheet;
				foreach (DevExpress.Spreadsheet.Charts.Chart diagram in ws.Charts)
				{
					diagram.DataTable.Visible = true;
					diagram.SelectData(GetMPPRange("Graph"));
				}
			}
			catch (Exception e)
			{
				Log.AddLogMessage (LogInfoType.Error, "Error in SetChartSources", e);
			}
		}

		/// <summary>
		/// Uses the stored block span on the active worksheet.
		/// </summary>
		public void AdjustChartSourceColumns(int pChartIndex)
		{
			AdjustChartSourceColumns (pChartIndex, gMPPLeftMostColIndex, gMPPRightMostColIndex, "");
		}

		/// <summary>
		/// -1 means all charts on the sheet. An empty sheet name keeps the active worksheet.
		/// </summary>
		public void AdjustChartSourceColumns (int pChartIndex, int pLeftColumnIndex, int pRightColumnIndex, string pSheetName)
		{
			try
			{
				try
				{
					if (!string.IsNullOrEmpty (pSheetName)) SetActiveWorksheetFromTitle (pSheetName);
					DevExpress.Spreadsheet.Worksheet ws = Worksheet;
					int FirstChart = pChartIndex;
					int LastChart = pChartIndex;
					if (pChartIndex == -1)
					{
						FirstChart = 0;
						LastChart = ws.Charts.Count - 1;
					}
					cSpreadsheetControl.BeginUpdate ();
					for (int CurrentChartIndex = FirstChart; CurrentChartIndex <= LastChart; CurrentChartIndex++)
					{
						DevExpress.Spreadsheet.Charts.Chart diagram = ws.Charts[CurrentChartIndex];
						foreach (DevExpress.Spreadsheet.Charts.Series CurrentSeries in diagram.Series)
						{
							string ArgumentReference = CurrentSeries.Arguments.RangeValue == null ? "" : (CurrentSeries.Arguments.RangeValue.Worksheet.Name != Worksheet.Name ? "'" + CurrentSeries.Arguments.RangeValue.Worksheet.Name + "'" : "") + CurrentSeries.Arguments.RangeValue.GetReferenceA1();
							Range ValueRange = CurrentSeries.Values.RangeValue;
							Range ArgumentRange = CurrentSeries.Arguments.RangeValue;
							// Keeps each series' top row and reshapes it to a single row from
							// pLeftColumnIndex to pRightColumnIndex. For example, values on
							// B12:D12 with columns 10 to 14 become K12:O12. The argument range's
							// sheet is used when present, otherwise the values' sheet.
							CurrentSeries.Values = ChartData.FromRange((ArgumentRange != null ? ArgumentRange.Worksheet : ValueRange.Worksheet).Range.FromLTRB(pLeftColumnIndex, ValueRange.TopRowIndex, pRightColumnIndex, ValueRange.TopRowIndex));
							// Arguments are reshaped the same way only when they reference a
							// range.
							if (CurrentSeries.Arguments.RangeValue != null)
								CurrentSeries.Arguments = ChartData.FromRange(CurrentSeries.Arguments.RangeValue.Worksheet.Range.FromLTRB(pLeftColumnIndex, CurrentSeries.Arguments.RangeValue.TopRowIndex, pRightColumnIndex, CurrentSeries.Arguments.RangeValue.TopRowIndex));
						}
						// An exception in any series is logged below, and the remaining series and
						// charts are skipped.
						diagram.DataTable.Visible = true;
					}
				}
				catch (Exception e)
				{
					Log.AddLogMessage (LogInfoType.Error, "Error in AdjustChartSourceColumns", e);
				} 
			}
			finally
			{
				// Runs even when the inner catch has already logged an error.
				cSpreadsheetControl.EndUpdate ();
			}
		}
	}
}
