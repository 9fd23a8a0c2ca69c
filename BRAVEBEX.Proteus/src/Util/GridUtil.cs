/*
 * Static helpers for DevExpress grid views cover several jobs: filling text templates with
 * {Field?Null:Format} markers from a DataRow or a grid row, saving and restoring layouts as
 * compressed XML strings, setting up columns, exporting to Excel, PDF or CSV, clipboard copy and
 * paste, and bulk row updates. Template filling runs Regex.Replace with CURLY_PATTERN. Its
 * callback reads the row, the view and the quote-escaping flag from static fields set just before
 * the call, then passes each value to GetFormattedValue, so one substitution must finish before
 * the next one starts. RestoreGridViewLayout decompresses a string made by GetGridViewLayout,
 * restores it, then aligns columns with the DataTable held in the view's GridInfo Tag. The
 * remaining methods act only on the view passed in.
 */
namespace BRAVEBEX.Proteus.Util
{

	using BRAVEBEX.QA;
	using Configuration;
	using Configuration.Data;
	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Layout;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Xml;

	public class GridUtil
	{
		/// <summary>
		/// Matches {FieldName}, optionally followed by ?NullValue and :FormatString. Field and null
		/// parts allow word characters plus # - . and /, and the format runs up to the closing
		/// brace. Example: "{Fra_Dato?none:yyyy-MM-dd}" gives FieldName "Fra_Dato", NullValue
		/// "none" and FormatString "yyyy-MM-dd". A space inside the braces makes the match fail,
		/// and the text is then left as it is.
		/// </summary>
		public const string CURLY_PATTERN = @"{(?<FieldName>[\w#\-\./]+)(\?(?<NullValue>[\w#\-\./]+))?(:(?<FormatString>[^}]+))?}";
		/// <summary>
		/// Set by GetFormattedString and read by ReplaceCurlyMarkers, because a MatchEvaluator
		/// receives only the Match.
		/// </summary>
		private static GridView gGridView;
		private static int gRowHandle;
		/// <summary>
		/// Row used by ReplaceCurlyMarkers_DataRow; it stays set after the call returns.
		/// </summary>
		private static DataRow gDataRow;
		/// <summary>
		/// Also read by GetFormattedValue, so a direct call to GetFormattedValue uses whatever
		/// value the last GetFormattedString call left here.
		/// </summary>
		private static bool gEscapeQuotes = false;

		#region databinding support methods


		public static string GetFormattedString(DataRow pDataRow, string pInput)
		{
			// Fills the template without escaping double quotes.
			return GetFormattedString(pDataRow, pInput, false);
		}


		public static string GetFormattedString(DataRow pDataRow, string pInput, bool pEscapeQuotes)
		{
			// An empty input gives "" before the row is checked. A null row returns the input
			// untouched, so neither double-curly nor single-curly markers are replaced in that
			// case.
			if (string.IsNullOrEmpty(pInput))
			{
				return "";
			}
			else if (pDataRow == null)
			{
				return pInput;
			}
			else
			{
				// The flag must be set before Regex.Replace because GetFormattedValue reads it for
				// every marker.
				gEscapeQuotes = pEscapeQuotes;
				// Double-curly markers go through GeneralUtil.ReplaceDoubleCurlysWithGlobalValues
				// before any row marker is replaced. A null result from it yields "".
				string Input = GeneralUtil.ReplaceDoubleCurlysWithGlobalValues(pInput);
				gDataRow = pDataRow;
				if (Input == null)
				{
					return "";
				}
				else
				{
					object OutPut = null;
					// Each match is replaced by the callback's return value; text outside markers
					// is copied unchanged.
					OutPut = System.Text.RegularExpressions.Regex.Replace(Input, CURLY_PATTERN, ReplaceCurlyMarkers_DataRow);
					return OutPut.ToString();
				}
			}
		}


		/// <summary>
		/// A field missing from the table leaves Value null and takes the null path: a format
		/// starting with SQL gives "Null", and any other format gives the ?NullValue text, which is
		/// "" when that part is absent. Example: "{Amount?0:SQL}" on a DBNull cell gives "Null",
		/// not "0".
		/// </summary>
		private static string ReplaceCurlyMarkers_DataRow(Match pMatch)
		{
			string FieldName = pMatch.Groups["FieldName"].Value;
			string NullValue = pMatch.Groups["NullValue"].Value;
			string FormatString = pMatch.Groups["FormatString"].Value;
			object Value = null;
			if (gDataRow == null)
			{
				return "";
			}

			try
			{
				// Checking Contains first keeps unknown field names from throwing. Any other
				// failure is logged and the marker is treated as null.
				if (gDataRow.Table.Columns.Contains(FieldName))
				{
					Value = gDataRow[FieldName];
				}
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.LOGERROR, "ReplaceCurlyMarkers_DataRow Failed : " + pMatch.ToString() + " : " + FieldName + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
			}

			// The non-short-circuit | evaluates both sides; "is DBNull" is false for null, so this
			// causes no error.
			if (Value == null | Value is System.DBNull)
			{
				// The prefix test ignores case here, so "sqlora" also yields Null.
				// GetFormattedValue, by contrast, compares format names with exact case.
				if (FormatString.StartsWith("SQL", StringComparison.InvariantCultureIgnoreCase))
				{
					Value = "Null";
				}
				else
				{
					Value = NullValue;
				}
				return Value.ToString();
			}
			else
			{
				return GetFormattedValue(Value, FormatString);
			}
		}
		#endregion



		#region Helper function for Address/Date-Time Replacement in Input
		/// <summary>
		/// Resolves double-curly markers, then fills single markers from the row without a second
		/// pass and without escaping.
		/// </summary>
		public static string GetFormattedString(GridView pGridView, int pRowHandle, string pInput)
		{
			string vsInput = GeneralUtil.ReplaceDoubleCurlysWithGlobalValues(pInput);
			return GetFormattedString(pGridView, pRowHandle, vsInput, false);
		}


		/// <summary>
		/// Forwards with quote escaping turned off.
		/// </summary>
		public static string GetFormattedString(GridView pGridView, int pRowHandle, string pInput, bool pRecursive)
		{
			return GetFormattedString(pGridView, pRowHandle, pInput, pRecursive, false);
		}


		/// <summary>
		/// Example input: AP fra {Fra_Dato:YYYY-MM-dd} Til {Til_Dato:YYYY-MM-dd} 
		/// </summary>
		/// <param name="pRowHandle"></param>
		/// <param name="pInput"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string GetFormattedString(GridView pGridView, int pRowHandle, string pInput, bool pRecursive, bool pEscapeQuotes)
		{
			// The shared fields are set before the null check and keep these values after the
			// call.
			gGridView = pGridView;
			gRowHandle = pRowHandle;
			gEscapeQuotes = pEscapeQuotes;
			if (pInput == null)
			{
				return "";
			}
			else
			{
				object OutPut = null;
				// Each marker is filled by ReplaceCurlyMarkers from the row at gRowHandle.
				OutPut = System.Text.RegularExpressions.Regex.Replace(pInput, CURLY_PATTERN, ReplaceCurlyMarkers);
				// When pRecursive is set and braces remain, one more pass runs, for example when a
				// cell's value itself contains "{Other}". That pass goes through the four-argument
				// overload with pRecursive false, so at most two passes run. It also resets
				// gEscapeQuotes to false and does not resolve double-curly markers again.
				if (OutPut.ToString().Contains("{") && OutPut.ToString().Contains("}") & pRecursive)
				{
					OutPut = GetFormattedString(pGridView, pRowHandle, OutPut.ToString(), false);
				}
				return OutPut.ToString();

			}
		}


		/// <summary>
		/// Any exception while finding the column or reading its value is logged, and the marker
		/// then falls back to the null rules below.
		/// </summary>
		private static string ReplaceCurlyMarkers(Match pMatch)
		{

			string FieldName = pMatch.Groups["FieldName"].Value;
			string NullValue = pMatch.Groups["NullValue"].Value;
			string FormatString = pMatch.Groups["FormatString"].Value;
			object Value = null;
			try
			{
				GridColumn vlColumn = gGridView.Columns[FieldName];
				// With grouping active, a grouping column reads the group row value, because
				// gRowHandle may point at a group row; other columns read the cell value.
				if (gGridView.GroupedColumns.Count == 0)
				{
					Value = gGridView.GetRowCellValue(gRowHandle, vlColumn);
				}
				else
				{
					if (gGridView.GroupedColumns.Contains(vlColumn))
					{
						Value = gGridView.GetGroupRowValue(gRowHandle);
					}
					else
					{
						Value = gGridView.GetRowCellValue(gRowHandle, vlColumn);
					}
				}
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.LOGERROR, "ReplaceCurlyMarkers Failed : " + pMatch.ToString() + " : " + FieldName + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
			}

			if (Value == null | Value is System.DBNull)
			{
				if (FormatString.StartsWith("SQL", StringComparison.InvariantCultureIgnoreCase))
				{
					Value = "Null";
				}
				else
				{
					Value = NullValue;
				}
				return Value.ToString();
			}
			else
			{
				string vsFormattedValue = GetFormattedValue(Value, FormatString);
				return vsFormattedValue;
			}
		}

		/// <summary>
		/// A maximum length of 0 turns truncation off.
		/// </summary>
		public static string GetFormattedValue(object pValue, string pFormat)
		{
			return GetFormattedValue(pValue, pFormat, 0);
		}

		/// <summary>
		/// Picks the conversion by the runtime type of the value. An empty format returns plain
		/// text, with double quotes escaped when gEscapeQuotes is set. Strings treat the format
		/// only as a SQL quoting mode, while dates and numbers pass any non-SQL format to their own
		/// ToString(format).
		/// </summary>
		public static string GetFormattedValue(object pValue, string pFormat, int pMaxLength)
		{
			if (string.IsNullOrEmpty(pFormat))
			{
				if (pValue == null)
				{
					return "";
				}
				else if (gEscapeQuotes)
				{
					return pValue.ToString().Replace("\"", "\\\"");
				}
				else
				{
					return pValue.ToString();
				}
			}
			else if (pValue is string)
			{
				string vsResult = pValue.ToString();
				if (gEscapeQuotes)
				{
					vsResult = vsResult.Replace("\"", "\\\"");
				}

				// Truncation keeps pMaxLength - 3 characters and appends "..."; for example, with
				// limit 10, "Hello World!" (12 characters) becomes "Hello W...".
				if (pMaxLength > 0 && vsResult.Length > pMaxLength)
				{
					vsResult = vsResult.Substring(0, pMaxLength - 3) + "...";
				}

				// Quote escaping has already run, so with escaping on, a double quote appears as
				// \" inside the SQL literal. Example: O'Brien becomes 'O''Brien'.
				if (pFormat == "SQL")
				{
					return "'" + vsResult.Replace("'", "''") + "'";
				}
				else if (pFormat == "SQLMSACCESSGUID")
				{
					// Wraps the value in braces instead of single quotes; embedded single quotes
					// are still doubled.
					return "{" + vsResult.Replace("'", "''") + "}";
				}
				else
				{
					// Any other non-empty format leaves the string unchanged; format strings are
					// not applied to strings.
					return vsResult.ToString();
				}
			}
			else if (pValue is DateTime)
			{
				// Any format that starts with "SQL" (case-sensitive) takes this path. Only exactly
				// "SQLORA" passes true to the converter. An empty converted string becomes Null,
				// and anything else is wrapped in single quotes.
				if (pFormat.StartsWith("SQL"))
				{
					string vsReturnValue = GeneralUtil.Convert_Date_To_Universal_SQL_Date_Format((DateTime)pValue, pFormat == "SQLORA");
					if (string.IsNullOrEmpty(vsReturnValue))
						vsReturnValue = "Null";
					else
						vsReturnValue = "'" + vsReturnValue + "'";
					return vsReturnValue;
				}
				else
				{
					// .NET custom date formats are case-sensitive: yyyy is the year, MM the month
					// and mm the minutes; unrecognised letters are copied through as literal text.
					return ((DateTime)pValue).ToString(pFormat);
				}
			}
			else if (pValue is int)
			{
				if (pFormat == "SQL")
				{
					if (pValue == null)
					{
						return "Null";
					}
					else
					{
						return pValue.ToString();
					}
				}
				else
				{

					// Standard or custom numeric format; for example, "D5" on 42 gives "00042".
					return ((int)pValue).ToString(pFormat);
				}
			}
			else if (pValue is double)
			{
				if (pFormat == "SQL")
				{
					// ToString uses the current culture, so on a culture with a decimal comma 3.5
					// would print as "3,5"; the replace turns that into the "3.5" that SQL
					// expects. The default format adds no group separators, so only the decimal
					// mark is affected.
					return ((double)pValue).ToString().Replace(',', '.');
				}
				else
				{
					return ((double)pValue).ToString(pFormat);
				}
			}
			else if (pValue is float)
			{
				if (pFormat == "SQL")
				{
					// Same decimal-comma handling as for double.
					return ((float)pValue).ToString().Replace(',', '.');
				}
				else
				{
					return ((float)pValue).ToString(pFormat);
				}
			}
			else if (pValue is decimal)
			{
				if (pFormat == "SQL")
				{
					// Same decimal-comma handling as for double.
					return ((decimal)pValue).ToString().Replace(',', '.');
				}
				else
				{
					return ((decimal)pValue).ToString(pFormat);
				}
			}
			else
			{
				if (pFormat == "SQL")
				{
					// Whole numbers not handled above (long, short, byte) are written as their text,
					// a bool as 1 or 0 and a Guid quoted; other types become Null under the SQL
					// format, not their text.
					return pValue is bool ? ((bool)pValue ? "1" : "0") : pValue is Guid ? "'" + pValue + "'" : pValue is long || pValue is short || pValue is byte ? pValue.ToString() : "Null";
				}
				else
				{
					// For a type not handled above, the format string is ignored outside SQL mode.
					return pValue.ToString();
				}
			}
		}

		#endregion

		/// <summary>
		/// RestoreGridViewLayout calls this before restoring a grid view so that expressions left
		/// from the previous layout are cleared.
		/// </summary>
		public static void ClearUnboundExpressions(GridView pGridView)
		{
			for (int i = 0; i < pGridView.Columns.Count; i++)
				pGridView.Columns[i].UnboundExpression = "";
		}

        #region Retrieve and Save Grid Layout to and from String

        /// <summary>
        /// Adds hidden layout columns for fields in the associated DataTable
        /// that have no matching column in the view.
        /// </summary>
        /// <param name="pColumnView">GridView or LayoutView to manipulate</param>
        /// <returns>always 0</returns>
        protected static int AddLayoutColumnsInDataSource(ColumnView pColumnView)
        {
            // Matching columns are never changed, and the return value stays 0 whatever is added.
            int res = 0;
            // The Tag must hold a GridInfo; any other non-null Tag makes the cast throw
            // InvalidCastException.
            if (pColumnView.Tag == null)
                return res;
            DataTable dt = ((GridInfo)pColumnView.Tag).DataTable;
            // LayoutView is skipped; only grid views get hidden columns added.
            bool isLayoutView = pColumnView is LayoutView;
            if (!isLayoutView)
            {
                // At least one column must already exist, because new columns copy their filter
                // options from column 0.
                if (dt != null && pColumnView.Columns.Count > 0)
                {
                    GridColumn gc = null;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        gc = null;
                        for (int i = 0; i < pColumnView.Columns.Count; i++)
                        {
                            GridColumn candidate = pColumnView.Columns[i];
                            // A culture-sensitive, case-sensitive comparison, so "Name" and "name"
                            // count as different fields.
                            if (candidate.FieldName.CompareTo(dc.ColumnName) == 0)
                            {
                                gc = candidate;
                                break;
                            }
                        }

                        if (gc == null)
                        {
                            // data table column has no gridview column: add a hidden one.
                            gc = new GridColumn();
                            gc.FieldName = dc.ColumnName;
                            gc.Caption = dc.ColumnName;
                            gc.Visible = false;
                            gc.OptionsColumn.ShowInCustomizationForm = true;
                            // The "col" prefix follows the usual designer naming for grid columns.
                            gc.Name = "col" + dc.ColumnName;
                            // Copying filter options from column 0 keeps added columns consistent
                            // with the others when the user shows them from the customization
                            // form.
                            gc.OptionsFilter.AllowAutoFilter = pColumnView.Columns[0].OptionsFilter.AllowAutoFilter;
                            gc.OptionsFilter.AllowFilter = pColumnView.Columns[0].OptionsFilter.AllowFilter;
                            pColumnView.Columns.Add(gc);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Prunes layout columns that (a) doesn't match any field in the associated DataTable
        /// and (b) aren't unbound.
        /// </summary>
        /// <param name="pColumnView">GridView or LayoutView to manipulate</param>
        /// <returns>number of columns removed</returns>
        protected static int RemoveLayoutColumnsNotInDataSource(ColumnView pColumnView)
        {
            // Returns how many columns or hidden layout items were removed.
            int res = 0;
            if (pColumnView.Tag == null)
                return res;
            DataTable dt = ((GridInfo)pColumnView.Tag).DataTable;
            bool isLayoutView = pColumnView is LayoutView;
            if (!isLayoutView)
            {
                if (dt != null)
                    for (int i = pColumnView.Columns.Count - 1; i >= 0; i--)
                    {
                        GridColumn gc = pColumnView.Columns[i];
                        DataColumn boundColumn = null;
                        if (dt.Columns.Contains(gc.FieldName))
                            boundColumn = dt.Columns[gc.FieldName];

                        // Unbound columns survive even without a data column, because their values
                        // do not come from the table.
                        if (boundColumn == null && gc.UnboundType == UnboundColumnType.Bound)
                        {
                            // gridview column is bound but doesn't exist in data table: remove.
                            pColumnView.Columns.RemoveAt(i);
                            res++;
                        }
                    }
            }

            if (isLayoutView)
            {
                LayoutView lv = (LayoutView)pColumnView;
                // In a LayoutView only hidden items are checked, and each is cast to
                // LayoutViewField; any other item type would throw.
                if (dt != null && lv.HiddenItems.Count > 0)
                {
                    for (int i = lv.HiddenItems.Count - 1; i >= 0; i--)
                    {
                        LayoutViewField field = (LayoutViewField)lv.HiddenItems[i];
                        DataColumn boundColumn = null;
                        if (dt.Columns.Contains(field.FieldName))
                            boundColumn = dt.Columns[field.FieldName];
                        // unbound fields are OK in layout view (no special check here)
                        if (boundColumn == null)
                        {
                            lv.HiddenItems.RemoveAt(i);
                            res++;
                        }
                    }
                }
            }

            return res;
        }



        protected static int SyncLayoutColumnsWithViewSource(ColumnView pColumnView, bool pDeleteNodesNotInSource)
        {
            // The add step returns 0, so the result counts only removed columns. Adding first is
            // safe because the added columns all exist in the table and are never removed by the
            // second step.
            int res = 0;

            res = AddLayoutColumnsInDataSource(pColumnView);

            if (pDeleteNodesNotInSource)
                res += RemoveLayoutColumnsNotInDataSource(pColumnView);

            return res;
        }

        #endregion

		#region PUBLIC Methods - USED EXTERNALLY

		/// <summary>
		/// Tries to restore column and layout properties for the grid, given the CompressedLayout string.
		/// </summary>
		/// <param name="pCompressedLayoutXML">Format is a compressed string as per Base64Compression.Compress(stringresult) . It is the string returned by functions like GetGridViewLayout</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool RestoreGridViewLayout(BaseView pBaseView, string pCompressedLayoutXML)
		{
			// The "is" test is false for null, so computing this before the null check does not
			// throw.
			bool isGridView = pBaseView is GridView;
			bool vbResult = false;
			// A null view returns false without touching anything.
			if (pBaseView == null)
				return vbResult;

			try
			{
				// Paired with EndSelection and EndUpdate in the finally block, so all intermediate
				// changes are batched into one redraw. The empty outer catch means any exception
				// before vbResult is set leaves the result false.
				pBaseView.BeginUpdate();
				pBaseView.BeginSelection();
				// Never set to true anywhere below, so SetNeededGridSettings always runs and auto
				// filters are always treated as non-filter grids.
				bool vbEditable = false;

				string lastActiveFilter = "";
				// Without a layout string, a grid view instead regenerates its columns from the
				// data source, enables the column menu and hides fields beginning with an
				// underscore, and the result stays false.
				if (!string.IsNullOrEmpty(pCompressedLayoutXML))
				{
					// first fix unbound column issue
					if (isGridView)
					{ // remember filter string is removed and restored after layout
						// The current filter is saved here and put back after the restore,
						// overriding whatever filter the layout carries.
						ClearUnboundExpressions((GridView)pBaseView);
						lastActiveFilter = ((GridView)pBaseView).ActiveFilterString;
					}
					// The active filter is remembered and restored after the layout,
					// and layout columns that don't exist in the data source are
					// removed after restoring.
					string lvsDecompressed = Base64Compressor.Decompress(pCompressedLayoutXML);
					// The StreamWriter writes UTF-8 with a byte order mark, which XmlDocument.Load
					// detects; Position is reset so that loading starts at the beginning.
					MemoryStream lostDecompressedGridLayoutStream = new MemoryStream();
					MemoryStream converted_streamLayout = new MemoryStream();
					StreamWriter lostW = new StreamWriter(lostDecompressedGridLayoutStream, Encoding.UTF8);

					lostW.Write(lvsDecompressed);
					lostW.Flush();
					lostDecompressedGridLayoutStream.Position = 0;

					try
					{
						try
						{
							// A malformed layout throws here. It is caught below and returns
							// false, having changed only the cleared unbound expressions.
							XmlDocument xmlLayout = new XmlDocument();
							xmlLayout.Load(lostDecompressedGridLayoutStream); // layout table..

							// Rewrites the parsed XML to a second stream, which is the one
							// actually handed to the view.
							XmlTextWriter writer = new XmlTextWriter(converted_streamLayout, Encoding.UTF8);
							xmlLayout.WriteTo(writer);

							writer.Flush();
							converted_streamLayout.Position = 0;

							try
							{
								// Both column options are turned off, so the restore does not
								// reconcile columns by itself; SyncLayoutColumnsWithViewSource
								// does that against the DataTable afterwards.
								if (pBaseView is ColumnView)
								{
									((ColumnView)pBaseView).OptionsLayout.Columns.RemoveOldColumns = false;
									((ColumnView)pBaseView).OptionsLayout.Columns.AddNewColumns = false;
								}
								// A LayoutView is never restored from the stream, but the later
								// steps still run for it.
								if (!(pBaseView is LayoutView))
									pBaseView.RestoreLayoutFromStream(converted_streamLayout, OptionsLayoutBase.FullLayout);
							}
							catch (Exception ex)
							{
								// A failed restore is only logged: the filter and syncing steps
								// still run, and the method can still report true.
								Log.AddLogMessage(LogInfoType.LOGERROR, "RestoreGridViewLayout Failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
							}
							//Finally restore the Filter   
							if (pBaseView is GridView)
							{
								((GridView)pBaseView).ActiveFilterString = lastActiveFilter;
								// Read-only flags are synced after the restore so that they match
								// the DataTable rather than the saved layout.
								SyncColumnReadWriteWithDataSource((GridView)pBaseView);
							}
							// The true flag removes bound columns that have no data column, after
							// hidden columns have been added for unmatched fields.
							if (pBaseView is ColumnView)
								SyncLayoutColumnsWithViewSource((ColumnView)pBaseView, true);

							if (!vbEditable)
								SetNeededGridSettings(pBaseView);
							// True means the parse succeeded and the follow-up steps completed.
							vbResult = true;
						}
						catch (Exception ex)
						{
							Log.AddLogMessage(LogInfoType.LOGERROR, "Restore Filter Layout Failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
							vbResult = false;
						}
					}
					finally
					{
						lostDecompressedGridLayoutStream.Close();
						converted_streamLayout.Close();
					}
				}
				else if (isGridView)
				{
					((BaseView)(GridView)pBaseView).PopulateColumns();
					((GridView)pBaseView).OptionsMenu.EnableColumnMenu = true;

					// hide columns matching pattern in gridview
					HideColumnsMatchingPattern((GridView)pBaseView, @"^_");
				}

				//Make sure that at least one column is visible...
				if (isGridView)
				{
					// Runs whether or not a layout was given; with true, every column is shown
					// when none is visible.
					EnsureAtLeastOneColumnVisible((GridView)pBaseView, true);
					SetAutoFilterConditionAccToDataType((GridView)pBaseView, vbEditable);
				}


			}
			catch (Exception)
			{
			}
			finally
			{
				// Always runs, even after a swallowed exception, so the update lock opened above
				// is released.
				pBaseView.EndSelection();
				pBaseView.EndUpdate();
			}

			return vbResult;
		}

		/// <summary>
		/// Returns true if at least one column was visible - false if none..
		/// On false result result a first column was selected to be visible.
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool EnsureAtLeastOneColumnVisible(GridView pGridView, bool pShowAllIfNoneVisible)
		{
			// Returns true at once when any column is visible. Otherwise it returns false after
			// making columns visible.
			bool vbResult = false;
			if (pGridView.VisibleColumns.Count > 0)
			{
				return true;
			}

			// There were no Visible columns...
			bool vbFoundOne = false;
			// A second check on each column's Visible flag, made before anything is changed.
			foreach (GridColumn vlColumn in pGridView.Columns)
			{
				if (vlColumn.Visible)
				{
					vbFoundOne = true;
					break;
				}
			}
			vbResult = vbFoundOne;
			// With pShowAllIfNoneVisible false, only column 0 is shown, which throws if the view
			// has no columns. Example: 5 columns, none visible, flag true: all 5 become visible
			// and the result is false.
			if (!vbFoundOne)
			{
				// set the first column to being visible
				if (!pShowAllIfNoneVisible)
					pGridView.Columns[0].Visible = true;
				else
				{
					foreach (GridColumn vlColumn in pGridView.Columns)
					{
						vlColumn.Visible = true;
					}
				}
			}

			return vbResult;
		}

		/// <summary>
		/// Allows hiding of columns by fieldname using regular expression pattern matching..
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pPattern"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool HideColumnsMatchingPattern(GridView pGridView, string pPattern)
		{
			// The result is always true; matching columns are hidden and no other column is
			// changed.
			bool res = false;
			//Hide useless columns
			foreach (GridColumn vlColumn in pGridView.Columns)
			{
				// The match ignores case and tests the field name, not the caption; "^_" hides
				// every field that starts with an underscore.
				if (Regex.Match(vlColumn.FieldName, pPattern, RegexOptions.IgnoreCase).Success)
					vlColumn.Visible = false;
			}
			res = true;

			return res;
		}

		/// <summary>
		/// Uses SBoundFields or the the underlying Data Table to set the readonly
		///  property of datatable..
		/// </summary>
		/// <param name="pGridView"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static int SyncColumnReadWriteWithDataSource(GridView pGridView)
		{
			// Returns how many columns had their ReadOnly flag changed.
			int res = 0;
			DataTable vlDataTable = null;
			// A DataView data source is preferred; otherwise the DataTable stored in a GridInfo
			// Tag is used.
			if (pGridView.DataSource != null && pGridView.DataSource is DataView)
			{
				DataView vlDataView = (DataView)pGridView.DataSource;
				vlDataTable = vlDataView.Table;
			}
			else
			{
				if (pGridView.Tag != null && pGridView.Tag is GridInfo)
				{
					vlDataTable = ((GridInfo)pGridView.Tag).DataTable;
				}
			}
			if (vlDataTable != null)
			{
				// now go through all gridview columns and check against ReadOnlyColumns
				for (int vI = 0; vI < pGridView.Columns.Count; vI++)
				{
					GridColumn vlGridColumn = pGridView.Columns[vI];
					// locate same column in data table..
					DataColumn vlDataColumn = null;
					if (vlDataTable.Columns.Contains(vlGridColumn.FieldName))
						vlDataColumn = vlDataTable.Columns[vlGridColumn.FieldName];
					// Columns without a matching data column are left exactly as they are.
					if (vlDataColumn != null)
					{
						// AllowEdit is set to true for every matched column, including read-only
						// ones. ReadOnly then controls editing, and only a change of ReadOnly is
						// counted.
						vlGridColumn.OptionsColumn.AllowEdit = true;
						if (vlGridColumn.OptionsColumn.ReadOnly != vlDataColumn.ReadOnly)
						{
							vlGridColumn.OptionsColumn.ReadOnly = vlDataColumn.ReadOnly;
							res++;
						}
					}
				}
			}

			return res;
		}


		public static bool SetNeededGridSettings(BaseView pBaseView)
		{
			// Returns true only for a GridView; other view types are left unchanged.
			bool vbResult = false;

			// A missing Tag counts as a detail child, so footer, group panel and find panel are
			// not switched on. A non-GridInfo Tag makes the cast throw.
			bool vbIsDetailChildGrid = true;
			if (pBaseView.Tag != null)
				vbIsDetailChildGrid = ((GridInfo)pBaseView.Tag).ParentGridView != null;

			if (pBaseView is GridView)
			{
				GridView vlGridView = pBaseView as GridView;
				vlGridView.OptionsDetail.AllowZoomDetail = false;

				// set View Caption
				GridInfo vlGridInfo = (GridInfo)pBaseView.Tag;
				// The DataTable name becomes the view caption when one is available.
				if (vlGridInfo != null && vlGridInfo.DataTable != null)
					vlGridView.ViewCaption = vlGridInfo.DataTable.TableName;

				vlGridView.OptionsSelection.MultiSelect = true;
				vlGridView.OptionsMenu.ShowConditionalFormattingItem = true;
				if (vbIsDetailChildGrid)
				{
					// dont touch cell values on child detail grid views in case of master-detail grid view..
				}
				else
				{
					vlGridView.OptionsView.ShowFooter = true;
					vlGridView.OptionsView.ShowGroupPanel = true;
					vlGridView.OptionsFind.FindMode = FindMode.Default;
					vlGridView.OptionsFind.AllowFindPanel = true;
				}
				// Passing true applies the numeric format only to columns that have no format yet.
				SetStandardNumericFormat(vlGridView, "", true);

				vbResult = true;
			}

			return vbResult;

		}

		protected static void SetStandardNumericFormat(ColumnView pColumnView, string pFormatString, bool IgnoreIfExists)
		{
			// An empty format becomes "{0:n0}", a composite format that rounds to whole numbers
			// with group separators; for example, 1234.56 shows as "1,235" under en-US. The same
			// string is used for the column's summary.
			if (pFormatString == "")
				pFormatString = "{0:n0}";

			foreach (GridColumn vlColumn in pColumnView.Columns)
			{
				string vsType = vlColumn.ColumnType.Name;
				// Case-insensitive substring match on the type name: Decimal, Int32 and Double
				// columns qualify, while Int64 and Single do not.
				if (Regex.Match(vsType, "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success)
				{
					// With IgnoreIfExists false, existing formats are overwritten.
					if (!IgnoreIfExists || vlColumn.DisplayFormat.FormatString == "")
					{
						vlColumn.DisplayFormat.FormatString = pFormatString;
						vlColumn.DisplayFormat.FormatType = FormatType.Custom;
						vlColumn.SummaryItem.DisplayFormat = pFormatString;
					}
				}
			}
		}



		/// <summary>
		/// String columns filter with Like and all others with Equals. pIsFilterGrid turns off
		/// immediate auto-filter updates while typing.
		/// </summary>
		protected static void SetAutoFilterConditionAccToDataType(GridView pGridView, bool pIsFilterGrid)
		{
			foreach (GridColumn vlColumn in pGridView.Columns)
			{
				// table.columns(x).datatype.fullname
				if (vlColumn.ColumnType.FullName.CompareTo("System.String") == 0)
				{
					vlColumn.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Like;
				}
				else
					vlColumn.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Equals;
				if (pIsFilterGrid)
					vlColumn.OptionsFilter.ImmediateUpdateAutoFilter = false;
			}
		}

		/// <summary>
		/// ViewCollection includes detail views created at run time, so each GridView among them
		/// gets a copy of the print options.
		/// </summary>
		public static void SetPrintOptions(GridControl pGridControl, GridOptionsPrint vOptionsPrint)
		{
			foreach (BaseView vlView in pGridControl.ViewCollection)
			{
				if (vlView is GridView)
					((GridView)vlView).OptionsPrint.Assign(vOptionsPrint);
			}
		}
		/// <summary>
		/// The loop index is passed as a row handle. Expanding opens each master row and, with
		/// pDoAllLevels, also expands every row of its visible detail view, one level down only.
		/// Collapsing with pDoAllLevels false collapses the rows inside visible detail views and
		/// leaves top rows open; with true, it collapses the top rows themselves.
		/// </summary>
		public static void ExpandCollapseChildRows(GridView pGridView, bool pDoExpand, bool pDoAllLevels)
		{
			pGridView.BeginUpdate();
			pGridView.BeginSelection();
			for (int vI = 0; vI <= pGridView.RowCount - 1; vI++)
			{
				if (pDoExpand)
				{
					pGridView.ExpandMasterRow(vI);
					if (pDoAllLevels)
					{
						// A detail view that is not currently shown gives null and is skipped.
						GridView vGridView = pGridView.GetVisibleDetailView(vI) as GridView;
						if (vGridView != null)
						{
							vGridView.BeginUpdate();
							vGridView.BeginSelection();
							for (int vJ = 0; vJ <= vGridView.DataRowCount - 1; vJ++)
								vGridView.SetMasterRowExpanded(vJ, true);
							vGridView.EndSelection();
							vGridView.EndUpdate();
						}

					}
				}
				else if (!pDoAllLevels)
				{
					GridView vGridView = pGridView.GetVisibleDetailView(vI) as GridView;
					if (vGridView != null)
					{
						vGridView.BeginUpdate();
						vGridView.BeginSelection();
						for (int vJ = 0; vJ <= vGridView.DataRowCount - 1; vJ++)
							vGridView.CollapseMasterRow(vJ);
						vGridView.EndSelection();
						vGridView.EndUpdate();
					}
				}
				else
					pGridView.CollapseMasterRow(vI);
			}
			pGridView.EndSelection();
			pGridView.EndUpdate();
		}
		public static void SetColumnAutoWidth(GridView pGridView)
		{
			SetColumnAutoWidth(pGridView, 0);
		}
		/// <summary>
		/// BestFit sizes each column to its content; a margin of 0 or less adds nothing.
		/// </summary>
		public static void SetColumnAutoWidth(GridView pGridView, int pMarginWidthPixels)
		{
			pGridView.BeginUpdate();
			for (int vI = 0; (vI <= pGridView.Columns.Count - 1); vI++)
			{
				pGridView.Columns[vI].BestFit();
				if (pMarginWidthPixels > 0)
					pGridView.Columns[vI].Width += pMarginWidthPixels;
			}
			pGridView.EndUpdate();
		}



		/// <summary>
		/// Exports the grid content to a specific excel filename.
		/// </summary>
		/// <param name="pGridControl"></param>
		/// <param name="pFilePath"></param>
		/// <remarks></remarks>
		public static void ExportGridToExcel(GridControl pGridControl, string pFilePath)
		{
			// An empty path does nothing. Failures, including a DefaultView that is not a
			// GridView, are shown in a message box and not rethrown.
			if (!string.IsNullOrEmpty(pFilePath))
			{
				// The cursor is restored in the finally block even when export fails.
				Cursor vlCursorCache = Cursor.Current;

				Cursor.Current = Cursors.WaitCursor;
				try
				{
					((GridView)pGridControl.DefaultView).OptionsPrint.UsePrintStyles = false;
					((GridView)pGridControl.DefaultView).ExportToXlsx(pFilePath, new DevExpress.XtraPrinting.XlsxExportOptions(DevExpress.XtraPrinting.TextExportMode.Value));
					// The exported file is opened only after a successful export.
					GeneralUtil.OpenFile(pFilePath);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + ex.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					Cursor.Current = vlCursorCache;
				}
			}
		}

		/// <summary>
		/// Exports the grid content to a specific pdf.
		/// </summary>
		/// <param name="pGridControl"></param>
		/// <param name="pFilePath"></param>
		/// <remarks></remarks>
		public static void ExportGridToPdf(GridControl pGridControl, string pFilePath)
		{
			// An empty path does nothing; errors are shown to the user and not rethrown.
			if (!string.IsNullOrEmpty(pFilePath))
			{
				Cursor vlCursorCache = Cursor.Current;

				Cursor.Current = Cursors.WaitCursor;
				try
				{
					((GridView)pGridControl.DefaultView).OptionsPrint.UsePrintStyles = false;
					((GridView)pGridControl.DefaultView).OptionsPrint.PrintDetails = true;
					((GridView)pGridControl.DefaultView).ExportToPdf(pFilePath);
					GeneralUtil.OpenFile(pFilePath);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + ex.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					Cursor.Current = vlCursorCache;
				}
			}
		}

		/// <summary>
		/// Exports the whole control through a printable link. The extension test is
		/// case-sensitive, so only a lowercase ".xlsx" path gets XLSX, and any other path is
		/// written as XLS.
		/// </summary>
		public static void ExportToExcel(GridControl pGridControl, string pFilePath)
		{
			Cursor vlCursorCache = Cursor.Current;

			Cursor.Current = Cursors.WaitCursor;
			DevExpress.XtraPrinting.PrintingSystem vlPrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();
			DevExpress.XtraPrinting.PrintableComponentLink vlLink1 = new DevExpress.XtraPrinting.PrintableComponentLink(vlPrintingSystem);
			vlLink1.Component = pGridControl;
			vlLink1.CreateDocument();

			int vsExcelVersion = ExcelHelper.GetMajorVersion();
			try
			{
				// DefaultExportType is a global DevExpress setting, so WYSIWYG mode stays in
				// effect for later exports in the process.
				DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
				if (pFilePath.EndsWith(".xlsx"))
				{
					vlLink1.PrintingSystem.ExportToXlsx(pFilePath);
				}
				else
				{
					vlLink1.PrintingSystem.ExportToXls(pFilePath);
				}
			}
			catch (Exception ex)
			{
				// Cancel is the default button. Choosing OK writes a semicolon-separated CSV named
				// Recovery_Export.csv to the temp folder and opens it.
				DialogResult vlResult = MessageBox.Show("Error during export to Excel. Do you wish to attempt dumping grid to csv-file instead?.\r\n Error Message: " + ex.Message, "Error during Export - try alternative method?", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
				if (vlResult == DialogResult.OK)
				{
					string vsFileName = Path.Combine(Path.GetTempPath(), "Recovery_Export.csv");
					ExportGridViewToFile((GridView)pGridControl.DefaultView, vsFileName, ";", true);
					GeneralUtil.OpenFile(vsFileName);
				}
			}
			Cursor.Current = vlCursorCache;
		}

		/// <summary>
		/// Writes one CSV line per visible row, including group rows. When grouping is active, only
		/// the grouped columns plus one column per group summary are written; otherwise all visible
		/// columns are. Errors after the file opens are logged, not rethrown.
		/// </summary>
		public static void ExportGridViewToFile(GridView pGridView, string pFileName, string pSeparator, bool pAvoidExcelDateAmbiguity)
		{
			try
			{
				// first open file
				TextWriter vlOutFile = null;
				try
				{
					// A file that cannot be opened, for example because it is in use, gives a
					// message and an early return.
					vlOutFile = new StreamWriter(pFileName);
				}
				catch
				{
					MessageBox.Show("File is already open.  Please close and try again!", "Export to Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// first set headers
				string vsRowContent = "";
				GridColumnReadOnlyCollection vlColumns;
				if (pGridView.GroupCount > 0)
					vlColumns = pGridView.GroupedColumns;
				else
					vlColumns = pGridView.VisibleColumns;

				foreach (GridColumn vlColumn in vlColumns)
				{
					string vsCaption = vlColumn.GetTextCaption();
					// Excel replaces lots of data for --> Dates.. therefore, replace '-' with '_';
					// or leave it out.. 
					if (pAvoidExcelDateAmbiguity)
						vsCaption = vsCaption.Replace("-", "_");
					// Captions are quoted; cell values further down are not.
					vsRowContent += "\"" + vsCaption + "\"" + pSeparator;
				}

				if (pGridView.GroupCount > 0)
				{
					for (int vI = 0; vI < pGridView.GroupSummary.Count; vI++)
					{
						GridGroupSummaryItem vsItem = (GridGroupSummaryItem)pGridView.GroupSummary[vI];
						// Summary headers read as SummaryType_FieldName, for example "Sum_Amount".
						vsRowContent += "\"" + vsItem.SummaryType + "_" + vsItem.FieldName + "\"" + pSeparator;
					}
				}

				// Only one trailing character is cut, so pSeparator is expected to be a single
				// character.
				vsRowContent = vsRowContent.Substring(0, vsRowContent.Length - 1);
				vlOutFile.WriteLine(vsRowContent);

				// now go through all rows.. 
				for (int vI = 0; vI < pGridView.RowCount; vI++)
				{
					// Converts the visible index into a row handle, which is negative for group
					// rows.
					int vsRowHandle = pGridView.GetVisibleRowHandle(vI);

					vsRowContent = "";
					// run through columns..
					for (int vsColumn = 0; vsColumn < vlColumns.Count; vsColumn++)
					{
						GridColumn vlColumn = vlColumns[vsColumn];
						// A group row puts its value in the slot whose index equals its level and
						// "---" in the others. Example, grouped by Country then City: a level-0
						// row gives "DK;---;" and a level-1 row gives "---;Aarhus;".
						if (pGridView.IsGroupRow(vsRowHandle))
						{
							// assumption : groups are ordered ( 0 - 1 - 2 or 2 - 1 - 0 ), not mixed..
							if (pGridView.GetRowLevel(vsRowHandle) == vsColumn)
								vsRowContent += pGridView.GetGroupRowValue(vsRowHandle) + pSeparator;
							else
								vsRowContent += "---" + pSeparator;
						}
						else
						{
							object vsValue = pGridView.GetRowCellValue(vsRowHandle, vlColumn);

							if (vsValue != null)
							{
								string vElementString = vsValue.ToString();

								// conversion prearangements
								vElementString = vElementString.Replace(pSeparator, " ");

								vsRowContent += vElementString + pSeparator;
							}
							else
							{
								vsRowContent += pSeparator;
							}
						}
					}

					// add possible summary values
					for (int vI2 = 0; vI2 < pGridView.GroupSummary.Count; vI2++)
					{
						GridGroupSummaryItem vsItem = (GridGroupSummaryItem)pGridView.GroupSummary[vI2];
						string vsAddOn = "";
						// Summary values appear only on group rows; data rows get empty slots so
						// that their columns still line up.
						if (pGridView.IsGroupRow(vsRowHandle))
							vsAddOn = pGridView.GetGroupSummaryValue(vsRowHandle, vsItem).ToString();
						vsRowContent += vsAddOn + pSeparator;
					}

					vsRowContent = vsRowContent.Substring(0, vsRowContent.Length - 1);
					vlOutFile.WriteLine(vsRowContent);
				}
				// finally close the file 
				vlOutFile.Close();
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.LOGERROR, "Error in ExportGridViewToFile()", ex);

			}
		}


		/// <summary>
		/// Writes one line per column, hidden ones included: the quoted caption followed by that
		/// column's value in each row. The loop index is used as a row handle, and exceptions are
		/// not caught here.
		/// </summary>
		public static void ExportGridViewTransposedToFile(GridView pGridView, string pFileName, string pSeparator, bool pAvoidExcelDateAmbiguity)
		{
			// first open file
			TextWriter vlOutFile = new StreamWriter(pFileName);

			// set total lines to be written..
			int n = pGridView.RowCount;

			// first set header for columns..
			foreach (GridColumn vlColumn in pGridView.Columns)
			{
				// With no rows, the line holds only the caption, with no trailing separator.
				string vsContent = "\"" + vlColumn.GetCaption() + "\"" + (n == 0 ? "" : pSeparator);
				// Runs before any values are appended, so only the caption has its dashes
				// replaced.
				if (pAvoidExcelDateAmbiguity)
					vsContent = vsContent.Replace("-", "_");
				for (int vJ = 0; (vJ <= (n - 1)); vJ++)
				{
					string vElementString = pGridView.GetRowCellValue(vJ, vlColumn).ToString();
					// do the conversion to text
					vElementString = vElementString.Replace(pSeparator, " ");
					// No separator follows the last value.
					vsContent += vElementString + (vJ == (n - 1) ? "" : pSeparator);
				}
				vlOutFile.WriteLine(vsContent);
			}

			// finally close the file 
			vlOutFile.Close();
		}

		/// <summary>
		/// Joins cells in selection order, using a tab when the next cell has the same row handle
		/// and a newline when it does not. Example, cells (r0,A), (r0,B), (r1,A) with values a, b,
		/// c: i=0 sees next row 0 and adds a tab; i=1 sees next row 1 and adds "\n"; i=2 is last
		/// and adds nothing, giving "a\tb\nc".
		/// </summary>
		public static void CopySelectedCellsToClipBoard(GridView pGridView)
		{
			GridCell[] cellArray = pGridView.GetSelectedCells();
			String clipboardText = "";
			int lastRow = -1;

			for (int i = 0; i < cellArray.Length; ++i)
			{
				clipboardText += pGridView.GetRowCellValue(cellArray[i].RowHandle, cellArray[i].Column).ToString();
				if (i < cellArray.Length - 1)
					lastRow = cellArray[i + 1].RowHandle;
				if (cellArray[i].RowHandle == lastRow)
				{
					if (i < cellArray.Length - 1)
						clipboardText += "\t";
				}
				else
					clipboardText += "\n";
			}
			Clipboard.SetData(DataFormats.Text, clipboardText);
		}

		///  <summary>
		/// Returns number of rows that was pasted.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static int PasteDataFromClipboard(GridView pGridView)
		{
			// Clipboard line k goes to the k-th selected row, in the order GetSelectedRows
			// returns. Values map to columns by index in Columns, not by visible order, and extra
			// values are dropped.
			string text = "";
			IDataObject dataObject = Clipboard.GetDataObject();
			if (dataObject == null)
				return 0;
			// Pasting stops when the selected rows run out, so nothing is pasted when no row is
			// selected.
			int[] rows = pGridView.GetSelectedRows();
			if (dataObject.GetDataPresent(DataFormats.Text))
				text = (string)dataObject.GetData(DataFormats.Text);

			// Windows clipboard text uses CRLF. Splitting on '\n' leaves a '\r', which is trimmed
			// from each line before the inner split.
			string[] lines = text.Split('\n');
			if (lines.Length < 1)
				return 0;

			int x = 0;
			pGridView.BeginUpdate();
			foreach (string s in lines)
			{
				if (x >= rows.Length)
				{
					break;
				}
				if (!String.IsNullOrEmpty(s))
				{
					// Splitting on '\r' as well as '\t' also breaks a line at any carriage return
					// left inside it.
					string[] vals = s.TrimEnd('\r').Split('\r', '\t');
					for (int i = 0; i < vals.Length; i++)
					{
						object val = vals[i];
						if (i >= pGridView.Columns.Count)
						{
							break;
						}
						// Values are passed as strings; any conversion to the column type happens
						// in the grid and data layer.
						pGridView.SetRowCellValue(rows[x], pGridView.Columns[i], val);
					}
					pGridView.UpdateCurrentRow();
				}
				// Empty lines still use up a selected row, so the returned count includes them and
				// never exceeds the number of selected rows.
				x++;
			}
			pGridView.EndUpdate();
			// Selection is cleared after pasting.
			pGridView.ClearSelection();
			return x;
		}
		/// <summary>
		/// Returns a string in which the values of the selected row are returned.  If
		/// no row is currently selected then an empty string is returned.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pCopyHiddenColumns">If true columns that are currently invisible are copied - otherwise if false - they will not be copied to clipboard.</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string GetSelectedValues(GridView pGridView, bool pCopyHiddenColumns, bool pCopyTopmostRowOnly)
		{
			// Rows are read from the last selected index down to index 0, so the text lists them
			// in reverse selection order. With pCopyTopmostRowOnly, only index 0 is copied. Cells
			// use display text separated by tabs, rows are separated by CRLF, and no line break
			// follows the final row.
			if (pGridView.SelectedRowsCount == 0)
				return "";
			string vsResult = "";

			// go through selected rows in grid
			int vJLast = (pGridView.SelectedRowsCount - 1);
			if (pCopyTopmostRowOnly)
				vJLast = 0;
			for (int vJ = vJLast; vJ >= 0; vJ--)
			{
				int vI = pGridView.GetSelectedRows()[vJ];
				if (pCopyHiddenColumns)
				{
					// copy all columns - visible and not
					for (int vJ2 = 0; vJ2 <= pGridView.Columns.Count - 1; vJ2++)
					{
						vsResult += pGridView.GetRowCellDisplayText(vI, pGridView.Columns[vJ2]);
						if (vJ2 != (pGridView.Columns.Count - 1))
							vsResult += "\t";
					}
				}
				else
				{
					for (int vJ2 = 0; vJ2 <= pGridView.VisibleColumns.Count - 1; vJ2++)
					{
						vsResult += pGridView.GetRowCellDisplayText(vI, pGridView.VisibleColumns[vJ2]);
						if (vJ2 != (pGridView.VisibleColumns.Count - 1))
							vsResult += "\t";
					}
				}
				if (vJ != 0)
					vsResult += "\r\n";
			}
			return vsResult;
		}

		public static string GetFieldsInList(string pFieldNameList, DataRow pDataRow, string vReturnItemSeparator, string pRFieldList, Dictionary<string, int> pLookupTable)
		{
			string vsResult = "";
			// Splits a comma-separated list of field names. Each value has the separator and CRLF
			// replaced by spaces and double quotes turned into single quotes. Fields named in
			// pRFieldList are replaced by their id from pLookupTable, keyed "value|field".
			// Example: fields "Name,Dept", pRFieldList "Dept", lookup {"Sales|Dept": 7}, separator
			// ";", row Ann/Sales gives "Ann;7".
			string[] vsItemList = pFieldNameList.Split(',');
			for (int vI = 0; vI <= vsItemList.Length - 1; vI++)
			{
				string vsFieldName = vsItemList[vI].Trim();
				if (pDataRow.Table.Columns.Contains(vsFieldName))
				{
					string vsCandidate = pDataRow[vsFieldName].ToString();
					vsCandidate = vsCandidate.Replace(vReturnItemSeparator, " ");
					vsCandidate = vsCandidate.Replace("\r\n", " ");
					vsCandidate = vsCandidate.Replace("\"", "'");
					// Wrapping both sides in commas forces an exact name match, so pRFieldList
					// must not have spaces around its commas.
					if (("," + pRFieldList + ",").Contains("," + vsFieldName + ","))
					{
						// replace with r-field..
						string vsLookupstring = vsCandidate + "|" + vsFieldName;
						int vlRelationID = -9999;
						// A missing lookup key adds nothing, leaving an empty slot between
						// separators.
						if (pLookupTable.TryGetValue(vsLookupstring, out vlRelationID))
							vsResult = vsResult + vlRelationID.ToString();
						else
							vsResult = (vsResult ?? "");
					}
					else
						vsResult = vsResult + vsCandidate;
				}
				else
					vsResult = (vsResult ?? "");
				// A separator follows every item except the last, even when the item is missing,
				// so positions stay aligned.
				if (vI < (vsItemList.Length - 1))
					vsResult = vsResult + vReturnItemSeparator;
			}
			return vsResult;
		}

		public static string GetFieldsInList(List<string> pFieldNameList, DataRow pDataRow, string vItemSeparator, int ItemsToReturn)
		{
			string vsResult = "";
			// Always produces ItemsToReturn slots: names past the end of the list or missing from
			// the table leave the slot empty. Example: ["A","B"], ItemsToReturn 3, separator ","
			// gives "a,b,". A value of 0 or less gives "". Values are not cleaned.
			for (int vI = 0; (vI <= (ItemsToReturn - 1)); vI++)
			{
				if (vI < pFieldNameList.Count)
					if (pDataRow.Table.Columns.Contains(pFieldNameList[vI]))
						vsResult = vsResult + pDataRow[pFieldNameList[vI]];
					else
						vsResult = (vsResult ?? "");
				if (vI < (ItemsToReturn - 1))
					vsResult = vsResult + vItemSeparator;
			}

			return vsResult;
		}

		public static List<GridColumn> GetGroupAndVisibleColumns(GridView pGridView)
		{
			// Grouped columns come first, in grouping order, followed by visible columns in
			// visible order.
			List<GridColumn> vlResultList = new List<GridColumn>();
			foreach (GridColumn vlColumn in pGridView.GroupedColumns)
			{
				vlResultList.Add(vlColumn);
			}
			foreach (GridColumn vlColumn in pGridView.VisibleColumns)
			{
				vlResultList.Add(vlColumn);
			}
			return vlResultList;
		}

		/// <summary>
		/// Returns an 2 dimensional array of double values.  First rows, then columns.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static double[,] GetGridValuesAsDoubleArray(GridView pGridView, bool pIncludeHiddenColumns)
		{
			// The array always has one slot per column. When pIncludeHiddenColumns is false,
			// hidden columns keep the default 0. Rows are taken by visible index and converted to
			// handles, and values that fail to convert fall back to 0.
			double[,] res = new double[pGridView.RowCount, pGridView.Columns.Count];

			for (int vI = 0; vI <= pGridView.RowCount - 1; vI++)
			{
				int vicorrectedhandle = pGridView.GetVisibleRowHandle(vI);
				for (int vJ = 0; vJ <= pGridView.Columns.Count - 1; vJ++)
				{
					GridColumn vlColumn = pGridView.Columns[vJ];
					if (vlColumn.Visible | pIncludeHiddenColumns)
						res[vI, vJ] = GeneralUtil.SafeConvertToDouble(pGridView.GetRowCellValue(vicorrectedhandle, vlColumn), 0);
				}
			}
			return res;
		}

		protected static int GetVisibleColumnsCount(GridView pGridView, int pStartColumnIndex)
		{
			int res = 0;
			foreach (GridColumn vlColumn in pGridView.Columns)
			{
				// AbsoluteIndex is the column's position in Columns, so hidden columns before the
				// start index are not counted either way.
				if (vlColumn.Visible && (vlColumn.AbsoluteIndex >= pStartColumnIndex))
					res++;
			}
			return res;
		}

		public static void SaveSingleLayoutForGridViewToFile(GridView pGridView, string pFileNamePattern, bool pSaveDecompressed, bool pOpenFile, bool pAddLogMessage)
		{
			// Views without a Tag are skipped; a non-GridInfo Tag makes the cast throw.
			if (pGridView.Tag != null)
			{
				GridInfo vlGridInfo = (GridInfo)pGridView.Tag;
				string vsPattern = pFileNamePattern;
				if (string.IsNullOrEmpty(vsPattern))
					vsPattern = "Proteus_LayoutDump_{0}_{1}.txt";
				// The pattern is a composite format string in which {0} receives ConfigLevel and
				// {1} receives ConfigIndex. The file goes to the temp folder.
				string vsFileName = Path.Combine(Path.GetTempPath(), string.Format(vsPattern, vlGridInfo.ConfigLevel, vlGridInfo.ConfigIndex));
				string vsLayoutString = GetGridViewLayout(pGridView, pSaveDecompressed);
				File.WriteAllText(vsFileName, vsLayoutString, Encoding.Default);
				// Process.Start opens the file with its associated application.
				if (pOpenFile)
					Process.Start(vsFileName);

				if (pAddLogMessage)
					Log.AddLogMessage(LogInfoType.Information, string.Format("Layout file saved: {0}", vsFileName));
			}
		}

		public static string GetGridViewLayout(BaseView pBaseView, bool pUnCompressed)
		{
			// The decompressed form is obtained by compressing and then decompressing.
			string res = GetGridViewLayout(pBaseView);
			if (pUnCompressed)
				res = Base64Compressor.Decompress(res);
			return res;

		}
		public static string GetGridViewLayout(BaseView pBaseView)
		{
			string res = "";
			MemoryStream vlLayoutStream = new MemoryStream();
			try
			{
				// FullLayout saves every layout option group. The result is compressed with
				// Base64Compressor, which is the format RestoreGridViewLayout reads.
				pBaseView.SaveLayoutToStream(vlLayoutStream, OptionsLayoutBase.FullLayout);
				vlLayoutStream.Seek(0, SeekOrigin.Begin);
				StreamReader vlReader = new StreamReader(vlLayoutStream);
				string vlLayoutString = vlReader.ReadToEnd();
				vlLayoutStream.Close();
				res = Base64Compressor.Compress(vlLayoutString);
			}
			catch (Exception ex)
			{
				// Failures are logged and give an empty string.
				Log.AddLogMessage(LogInfoType.LOGERROR, "Error in GetGridViewLayout.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
				res = "";
			}
			return res;
		}

		public static void SaveAllLayoutsForGridViewToFile(GridView pGridView, string pFileNamePattern, bool pSaveDecompressed, bool pOpenFile, bool pAddLogMessage)
		{
			GridView vlGridView = pGridView;
			// Saves the top view, then for each root level node follows only the first child at
			// each depth, so sibling levels below the root are not visited. Each level template is
			// cast to GridView.
			SaveSingleLayoutForGridViewToFile(vlGridView, "", pSaveDecompressed, pOpenFile, pAddLogMessage);

			// only traverse one level at a time..
			if ((pGridView.GridControl.LevelTree != null) && (pGridView.GridControl.LevelTree.Nodes != null) && (pGridView.GridControl.LevelTree.Nodes.Count > 0))
			{
				for (int i = 0; i < vlGridView.GridControl.LevelTree.Nodes.Count; i++)
				{
					GridLevelNode node = vlGridView.GridControl.LevelTree.Nodes[i];
					while (node != null)
					{
						vlGridView = (GridView)node.LevelTemplate;
						string vsLayout = GetGridViewLayout(vlGridView, pSaveDecompressed);
						SaveSingleLayoutForGridViewToFile(vlGridView, "", pSaveDecompressed, pOpenFile, pAddLogMessage);
						if (node.Nodes != null && node.Nodes.Count > 0)
							node = node.Nodes[0];
						else
							node = null;
					}
				}
			}


		}

		/// <summary>
		/// Lists the FieldName of each column entry that has both VisibleIndex and Caption
		/// properties, each followed by ", ". An empty input gives "No Layout info...". A parse
		/// error is logged and leaves whatever was collected so far.
		/// </summary>
		public static string GetLayoutInfoText(string pCompressedLayoutXML, int pTruncateLength)
		{
			string res = "";

			if (!string.IsNullOrEmpty(pCompressedLayoutXML))
			{
				string vsDecompressed = Base64Compressor.Decompress(pCompressedLayoutXML);
				try
				{
					XmlDocument vlLayoutXML = new XmlDocument();
					vlLayoutXML.LoadXml(vsDecompressed);

					XmlNode n = vlLayoutXML.DocumentElement.SelectSingleNode(".//property[@name='Columns']");

					foreach (XmlNode vlChildNode in n.ChildNodes)
					{
						XmlElement vlItem = vlChildNode.SelectSingleNode(".//property [@name='VisibleIndex']") as XmlElement;
						if (vlItem != null)
						{
							XmlElement vlDataMember = vlChildNode.SelectSingleNode(".//property[@name='Caption']") as XmlElement;
							if (vlDataMember != null)
							{
								vlDataMember = vlChildNode.SelectSingleNode(".//property[@name='FieldName']") as XmlElement;
								if (vlDataMember != null)
									res += vlDataMember.InnerText + ", ";
							}
						}
					}
				}
				catch (Exception ex)
				{
					Log.AddLogMessage(LogInfoType.LOGERROR, "Error in GetLayoutInfoText.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
				}

			}
			else
				res = "No Layout info...";

			// Truncation keeps pTruncateLength - 1 characters plus "..."; for example, limit 20 on
			// a 30-character text gives 19 characters and "...". A limit of 0 disables it.
			if (pTruncateLength != 0 && res.Length > pTruncateLength)
				res = res.Substring(0, pTruncateLength - 1) + "...";

			return res;
		}

		/// <summary>
		/// Lists "Area: Caption, " for each pivot field with an Area other than ColumnArea, for
		/// example "RowArea: Country, DataArea: Sales, ". Empty input and truncation behave as in
		/// GetLayoutInfoText.
		/// </summary>
		public static string GetLayoutInfoTextPivot(string pCompressedLayoutXML, int pTruncateLength)
		{
			string res = "";

			if (!string.IsNullOrEmpty(pCompressedLayoutXML))
			{
				string vsDecompressed = Base64Compressor.Decompress(pCompressedLayoutXML);
				try
				{
					XmlDocument vlLayoutXML = new XmlDocument();
					vlLayoutXML.LoadXml(vsDecompressed);

					XmlNode n = vlLayoutXML.DocumentElement.SelectSingleNode(".//property [@name='Fields']");

					foreach (XmlNode vlChildNode in n.ChildNodes)
					{
						XmlElement vlItem = vlChildNode.SelectSingleNode(".//property [@name='Area']") as XmlElement;
						if (vlItem != null)
						{
							string vsArea = vlItem.InnerText;
							if (vsArea != "ColumnArea")
							{
								XmlElement vlDataMember = vlChildNode.SelectSingleNode(".//property[@name='Caption']") as XmlElement;
								if (vlDataMember != null)
								{
									res += string.Format("{0}: {1}", vsArea, vlDataMember.InnerText) + ", ";
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					Log.AddLogMessage(LogInfoType.LOGERROR, "Error in GetLayoutInfoText.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
				}
			}
			else
				res = "No Layout info...";

			if (pTruncateLength != 0 && res.Length > pTruncateLength)
				res = res.Substring(0, pTruncateLength - 1) + "...";

			return res;
		}

		#region Default Column Properties


		/// <summary>
		/// Called right before a grid is shown on screen - sets column properties.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <remarks></remarks>
		public static void SetDefaultColumnProperties(GridView pGridView, bool pUseGridFilter)
		{

			// Each column can be adjusted by helper columns whose names are a prefix plus its
			// field name, read from the first row (handle 0): _ColumnHidden_, _ColumnCaption_,
			// _ColumnToolTip_ and _ColumnDisplayFormat_. Empty values change nothing.
			foreach (GridColumn vlColumn in pGridView.Columns)
			{

				vlColumn.OptionsFilter.AllowAutoFilter = pUseGridFilter;
				vlColumn.OptionsFilter.AllowFilter = true;
				vlColumn.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.None;

				try
				{
					string vsColumnHiddenField = "_ColumnHidden_" + vlColumn.FieldName;
					string vsPropertyValue = "";
					// Columns[name] gives null for an unknown name, and Contains(null) is false,
					// so a missing helper column is skipped.
					if (pGridView.Columns.Contains(pGridView.Columns[vsColumnHiddenField]))
					{
						vsPropertyValue = pGridView.GetRowCellDisplayText(0, pGridView.Columns[vsColumnHiddenField]);
						// Only visible columns are affected, so this can hide a column but never
						// show one. Unparsable text counts as true and hides it; for example,
						// "False" keeps the column visible.
						if (vlColumn.Visible && vsPropertyValue.Length > 0)
							vlColumn.Visible = !GeneralUtil.SafeConvertToBoolean(vsPropertyValue, true);
					}
					vsColumnHiddenField = "_ColumnCaption_" + vlColumn.FieldName;
					if (pGridView.Columns.Contains(pGridView.Columns[vsColumnHiddenField]))
					{
						vsPropertyValue = pGridView.GetRowCellDisplayText(0, pGridView.Columns[vsColumnHiddenField]);
						if (vsPropertyValue.Length > 0)
							vlColumn.Caption = vsPropertyValue;
					}
					vsColumnHiddenField = "_ColumnToolTip_" + vlColumn.FieldName;
					if (pGridView.Columns.Contains(pGridView.Columns[vsColumnHiddenField]))
					{
						vsPropertyValue = pGridView.GetRowCellDisplayText(0, pGridView.Columns[vsColumnHiddenField]);
						if (vsPropertyValue.Length > 0)
							vlColumn.ToolTip = vsPropertyValue;
					}
					vsColumnHiddenField = "_ColumnDisplayFormat_" + vlColumn.FieldName;
					if (pGridView.Columns.Contains(pGridView.Columns[vsColumnHiddenField]))
					{
						vsPropertyValue = pGridView.GetRowCellDisplayText(0, pGridView.Columns[vsColumnHiddenField]);
						if (vsPropertyValue.Length > 0)
						{
							vlColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
							vlColumn.DisplayFormat.FormatString = vsPropertyValue;
						}
					}

					// A column named _ColumnProperty_<Property>_<Field> sets that property on
					// column <Field> by reflection, using the first row's raw value. Example:
					// "_ColumnProperty_Width_Price" with value 120 sets Price.Width to 120.
					if (vlColumn.FieldName.StartsWith("_ColumnProperty_"))
					{
						object vlValue = pGridView.GetRowCellValue(0, pGridView.Columns[vlColumn.FieldName]);
						// 16 is the length of "_ColumnProperty_".
						string vsPropertyName = vlColumn.FieldName.Substring(16);
						// The split happens at the first underscore, so the property name cannot
						// contain one while the field name can.
						int vlPos = vsPropertyName.IndexOf("_");
						if (vlPos > -1)
						{
							if (vlValue != null)
							{
								string vsColumnProperty = vsPropertyName.Substring(0, vlPos);
								string vsColumnFieldName = vsPropertyName.Substring(vlPos + 1);
								try
								{
									GridColumn vlColumnToAlterPropertiesFor = pGridView.Columns[vsColumnFieldName];
									// A value of the wrong type or an unknown property throws, and
									// the exception is swallowed so that the remaining columns are
									// still processed.
									vlColumnToAlterPropertiesFor.GetType().InvokeMember(vsColumnProperty, System.Reflection.BindingFlags.SetProperty, null, vlColumnToAlterPropertiesFor, new object[] {vlValue});
								}
								catch
								{
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}

			}

		}

		public static void RemoveAllButThisColumn(GridView pGridView, GridColumn pGridColumnToKeep)
		{
			// Columns are hidden, not removed, and the kept column's own visibility is not
			// changed.
			if (pGridView != null && pGridColumnToKeep != null)
			{
				pGridView.BeginUpdate();
				int vsIndex = 0;
				while (vsIndex < pGridView.Columns.Count)
				{
					GridColumn vlGridColumn = pGridView.Columns[vsIndex++];
					// When the kept column has a caption, columns are compared by Caption against
					// its GetCaption(); otherwise they are compared by FieldName.
					if (!string.IsNullOrEmpty(pGridColumnToKeep.Caption))
					{
						if (vlGridColumn.Caption != pGridColumnToKeep.GetCaption())
							vlGridColumn.Visible = false;
					}
					else
					{
						if (vlGridColumn.FieldName != pGridColumnToKeep.FieldName)
							vlGridColumn.Visible = false;
					}
				}
				pGridView.EndUpdate();
			}
		}



		#endregion




		/// <summary>
		/// Evaluates means of pSetfields with values of pFromFields - filter is 
		/// an operation to skip to operate (e.g. skip all but selected, or filter is empty or random proteus filter expresion)
		/// Example of multiple args call:
		/// dim vsResult as integer = GridviewSetGridViewRowValues(sender,"Tilskudssats,BevFraDato,BevTilDato","Tilskudssats,FraDato,TilDato","FILTER|PERSON.VIRKSOMHED.VIRKEMIDDELKODE|=|IN(13)|TEST")
		/// 
		/// use single value mode:
		/// dim vsResult as integer = GridviewSetGridViewRowValues(sender,"Tilskudssats","EVAL('21.3')","ALL")
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pSetFieldNameList"></param>
		/// <param name="pFromFieldNameList"></param>
		/// <param name="pMode"></param>
		/// <param name="pAcceptChanges"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static int SetFilteredGridRowValues(GridView pGridView, string pSetFieldNameList, string pFromFieldNameList, string pMode)
		{
			// Forwards without calling AcceptChanges on updated rows.
			return SetFilteredGridRowValues(pGridView, pSetFieldNameList, pFromFieldNameList, pMode, false);
		}
		public static int SetFilteredGridRowValues(GridView pGridView, string pSetFieldNameList, string pFromFieldNameList, string pMode, bool pAcceptChanges)
		{
			// Copies, within each chosen row, every from-field into the set-field at the same list
			// position. Returns -1 for empty or mismatched lists, -2 after an exception, and
			// otherwise the number of rows updated. The loop index is used as the row handle, and
			// the new-item row is skipped.
			GridView vlGridView = pGridView;
			Cursor vlCursorCache = Cursor.Current;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (string.IsNullOrEmpty(pSetFieldNameList) || string.IsNullOrEmpty(pFromFieldNameList))
					return -1;

				string[] vlSetFieldNameArray = pSetFieldNameList.Split(",".ToCharArray());
				string[] vlFromFieldNameArray = pFromFieldNameList.Split(",".ToCharArray());

				// structure of pMode is (mode)|(mode params)
				string[] vlModeParamArray = (pMode + "|||||").Split("|".ToCharArray());
				object vlFieldValue = null;
				// ALL, VISIBLE and SELECTED are compared against the whole mode string, so
				// EVALUATE in slot 5 takes effect only in FILTER mode.
				bool vbEvaluateBeforeSavingSingleValue = vlModeParamArray[5].ToUpper() == "EVALUATE";

				if (vlSetFieldNameArray.Length != vlFromFieldNameArray.Length)
					return -1;

				int result = 0;
				vlGridView.BeginUpdate();
				for (int i = 0; (i <= vlGridView.RowCount - 1); i++)
				{
					bool vbUpdateValues = false;
					if (pMode.ToUpper() == "ALL")
						vbUpdateValues = true;
					else if (pMode.ToUpper() == "VISIBLE" && vlGridView.IsRowVisible(i) == RowVisibleState.Visible)
						vbUpdateValues = true;
					else if (pMode.ToUpper() == "SELECTED" && vlGridView.IsRowSelected(i))
						vbUpdateValues = true;
					else if (vlModeParamArray[0].ToUpper() == "FILTER")
					{
						vlFieldValue = pGridView.GetRowCellValue(i, vlModeParamArray[1]);
						// The filter field is read from the row and passed, together with slots 3,
						// 4 and 2, to GeneralUtil.Return_Boolean_From_Operator_Action.
						vbUpdateValues = GeneralUtil.Return_Boolean_From_Operator_Action(vlFieldValue, vlModeParamArray[3], vlModeParamArray[4], vlModeParamArray[2]);
					}
					if (vbUpdateValues)
					{
						if (!vlGridView.IsNewItemRow(i))
						{
							for (int j = 0; j <= vlSetFieldNameArray.Length - 1; j++)
							{
								string vsSetFieldName = vlSetFieldNameArray[j].Trim();
								string vsFromFieldName = vlFromFieldNameArray[j].Trim();
								object vlFromValue = vlGridView.GetRowCellValue(i, vsFromFieldName);
								if (vbEvaluateBeforeSavingSingleValue)
									vlFromValue = Configuration.Repository.Current.Evaluate(vlFromValue.ToString());
								vlGridView.SetRowCellValue(i, vsSetFieldName.Trim(), vlFromValue);
								if (pAcceptChanges)
									vlGridView.GetDataRow(i).AcceptChanges();
							}
							result++;
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.LOGERROR, "Error in QSGridUserControl." + "SetFilteredGridRowValues()", ex);
				return -2;
			}
			finally
			{
				vlGridView.EndUpdate();
				Cursor.Current = vlCursorCache;
			}
		}




		/// <summary>
		/// pValueList string will be split into valued by 'pSeparator'
		/// and all rows in grid will be selected when one of the values in pValueList equals
		/// the given column value of a specific grid row.
		/// <pre>
		/// Example: column 'Text' contains ['Hans','Peter','Karen'], valuelist is "Peter,Bo"
		/// with comma as separator -> result is row with 'Peter' will be selected.
		/// </pre>
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pColumnFieldName"></param>
		/// <param name="pValueList"></param>
		/// <param name="pSeparator"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool SelectRowsFromValueList(GridView pGridView, string pColumnFieldName
				, string pValueList, string pSeparator)
		{

			if (pGridView == null || string.IsNullOrEmpty(pColumnFieldName)
							|| string.IsNullOrEmpty(pValueList))
				return false;

			try
			{
				// Clears the selection first, so only matching rows end up selected.
				pGridView.ClearSelection();
				string vlSplitString = pSeparator;
				if (string.IsNullOrEmpty(vlSplitString))
					vlSplitString = ",";

				pGridView.BeginUpdate();
				for (int vI = 0; (vI <= pGridView.RowCount - 1); vI++)
				{
					string vsValue = pGridView.GetRowCellDisplayText(vI, pColumnFieldName).Trim();
					// Each row's trimmed display text must equal one list item exactly, tested by
					// wrapping both in separators. Only the whole list is trimmed, so "Peter, Bo"
					// does not select a row showing "Bo". Display text is compared, so formatted
					// values must match as shown. The loop index is used as the row handle.
					if ((vlSplitString + pValueList.Trim() + vlSplitString)
									.IndexOf(vlSplitString + vsValue + vlSplitString) > -1)
						pGridView.SelectRow(vI);
				}
				pGridView.EndUpdate();
				return true;
			}
			catch
			{
				// Any exception gives false.
				return false;
			}
		}

		/// <summary>
		/// Returns -1 if not found.. or -2 if failed.. otherwise the rowhandle.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pColumnName"></param>
		/// <param name="pValue"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static int GetRowHandleByValue(GridView pGridView, string pColumnName, object pValue)
		{
			try
			{
				int vlResult = pGridView.LocateByValue(pColumnName, pValue);
				// LocateByValue returns int.MinValue when no row matches, and that is mapped to
				// -1.
				if (vlResult == int.MinValue)
					return -1;
				return vlResult;
			}
			catch
			{
				return -2;
			}
		}
		#endregion

		/// <summary>
		/// Possible to set to default size by setting pResetFont true - in this case pFontSize is ignored (can be 0)..
		/// Sets the font size of the Grid View. Either absolute (pRelativeCurrent=false) and then sets the font size
		/// to the font size parameter as provided = or relatively by passing true.  In this case if pRelativeCurrent is
		/// true the current font size is incremented or decremented by the pFontSize parameter.  This allows for instance pFontSize=+1 for
		/// bigger or pFontSize=-1 for smaller text.
		/// To set autosize to a column you need to use bestfit (a separate grid utility method for this is provided).
		/// This is requested whenever a grid is changing orientation from horizontal Dock.Top/Dock.Bottom to horizontal Dock.Left/Dock.Right.
		/// </summary>
		/// <param name="pGridView"></param>
		/// <param name="pFontSize"></param>
		/// <param name="pRelativeCurrent"></param>
		/// <param name="pResetFont"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static float SetFontSize(GridView pGridView, float pFontSize, bool pRelativeCurrent, bool pResetFont)
		{
			try
			{
				// Resetting restores the row appearance to its defaults and ignores pFontSize.
				if (pResetFont)
				{
					pGridView.Appearance.Row.Reset();
				}
				else
				{
					// Relative mode adds pFontSize to the current size; for example, 10 with -1
					// gives 9. The result must be above 5 and at most 70. Outside that range the
					// method returns 5 without changing anything; an absolute 4 therefore gives 5
					// while the font stays as it was.
					float vlNewSize = pFontSize + (pRelativeCurrent ? pGridView.Appearance.Row.Font.Size : 0);
					if (vlNewSize <= 5 || vlNewSize > 70)
						return 5;
					// Closing the editor first ends any in-place edit before the font changes.
					pGridView.CloseEditor();
					pGridView.Appearance.Row.Font = new System.Drawing.Font(pGridView.Appearance.Row.Font.FontFamily, vlNewSize, pGridView.Appearance.Row.Font.Style);

					pGridView.CloseEditor();
				}
			}
			catch
			{
			}
			// Returns the font size now in effect; exceptions above are swallowed.
			return pGridView.Appearance.Row.Font.Size;
		}
	}
}
