/*
 * A DataTable of CompletionDataRow rows whose columns are runs of equal labels from the first time
 * unit of a date range, led by a "-" summary column. AddColumns must run first, because AddObject,
 * AddSummaryObject and BuildSummaryRows read the gTimeUnits and gSummaryColumn it sets. AddObject
 * drops each object into the column for its date's label and stacks objects down the rows through
 * that column's NumberOfObjects counter. It also counts formatting-group captions in both that
 * column and the summary column. BuildSummaryRows then adds a blank row and one row per counted
 * caption, holding counts or formula results.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data;
using DevExpress.Utils;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration;

namespace Proteus.Data {

	public class CompletionTable : DataTable
	{
		/// <summary>
		/// Matches {Field}, {Field?null}, {Field:format} and {Field?null:format}. FieldName
		/// excludes }, ? and :, and NullValue allows word characters, #, -, . and /.
		/// ReplaceCurlyMarkers reads only FieldName.
		/// </summary>
		public const string CURLY_PATTERN = @"{(?<FieldName>[^}\?:]+)(\?(?<NullValue>[\w#\-\./]+))?(:(?<FormatString>[^}]+))?}";

		private TimeUnits gTimeUnits;
		CompletionDataColumn gSummaryColumn;
		string gLogSource;
		/// <summary>
		/// GetFormattedString sets this just before Regex.Replace, so ReplaceCurlyMarkers knows
		/// which column's tallies to read.
		/// </summary>
		CompletionDataColumn gCompletionDataColumn;		// used for callback routine, not thread safe!

		public CompletionTable(string pLogSource)
		{
			this.gLogSource = pLogSource;
		}

		/// <summary>
		/// This override and GetRowType make Rows.Add build CompletionDataRow objects, which the
		/// casts in AddObject and BuildSummaryRows depend on.
		/// </summary>
		protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
		{
			return new CompletionDataRow(pBuilder);
		}

		protected override Type GetRowType()
		{
			return typeof(CompletionDataRow);
		}

		public void ClearColumns()
		{
			Columns.Clear();
		}

		/// <summary>
		/// If a column with this name already exists, the new object is returned without being
		/// added to Columns. If Add throws, the error is logged and the column already stored under
		/// that name is returned instead, or null when that lookup also fails.
		/// </summary>
		public CompletionDataColumn AddDataColumn(string pColumnName, Type pDataType, BaseTimeUnit pTimeUnit)
		{
			CompletionDataColumn completionDataColumn = new CompletionDataColumn(pColumnName, pDataType, pTimeUnit);
			try
			{
				if (!Columns.Contains(pColumnName))
				{
					Columns.Add(completionDataColumn);
				}
				return completionDataColumn;
			}
			catch(Exception pISOEx)
			{
				Log.AddLogMessage(this.gLogSource, LogInfoType.Error, "Add Column Failed : " + pColumnName + ";" + pDataType + " : " + GeneralUtil.GetCustomExceptionMessage(pISOEx));
				try
				{
					return (CompletionDataColumn)Columns[pColumnName];
				}
				catch (Exception pAEx)
				{
					Log.AddLogMessage(this.gLogSource, LogInfoType.Error, "Add Column Failed : " + pColumnName + ";" + pDataType + " : " + GeneralUtil.GetCustomExceptionMessage(pAEx));
				}
				return null;
			}
		}

		/// <summary>
		/// Only the first time unit defines columns. Trace with entries d1 "W1", d2 "W1", d3 "W2"
		/// marked Changed, d4 "W2": d2 keeps label W1, so nothing closes. At d3, minDateTime is
		/// still d2, so W1 closes with range pMinDateTime to d2, and the next column starts at d2
		/// plus one day, which is d3. After d4 the list ends, so W2 closes with range d3 to d4.
		/// </summary>
		public int AddColumns(DateTime pMinDateTime, DateTime pMaxDateTime, string pTimeUnit_DateFormat, string pCultureName, DayOfWeek pFirstDayOfWeek)
		{
			int iCount = 0;
			ClearColumns();

			TimeSpan tsDay = new TimeSpan(1, 0, 0, 0);

			this.gTimeUnits = new TimeUnits(pMinDateTime, pMaxDateTime);
			this.gTimeUnits.AddTimeUnits(pTimeUnit_DateFormat, pCultureName, pFirstDayOfWeek, this.gLogSource);

			CompletionDataColumn newDataColumn = null;
				if (this.gTimeUnits.Count > 0)
				{
					BaseTimeUnit basetimeunit = this.gTimeUnits[0];
					this.gSummaryColumn = AddDataColumn("-", typeof(string), basetimeunit);

					if (basetimeunit != null)
					if (basetimeunit.Count > 0)
					{
						DateTime minDateTime = pMinDateTime;
						DateTime dateTime1 = pMinDateTime;
						DateTime dateTime2 = pMinDateTime;
						DateTime dateTime3 = pMinDateTime;
						String strCurrent = "";
						String strNext = "";
						Boolean bAdd = false;
						int iCount2 = 0;

						while (minDateTime <= pMaxDateTime && iCount2 < basetimeunit.Count)
						{
							TimeData data = basetimeunit[iCount2];
							strCurrent = data.Value;
							// The first entry cannot close a column. Later, a Changed entry with a
							// new label closes the previous run under its label, which is held in
							// strNext. A general time unit also marks the last day of its first run
							// Changed; that day stays in its run.
							if (iCount2 == 0)
								bAdd = false;
							else
								bAdd = data.Changed && strCurrent != strNext;

							if (bAdd)
							{
								newDataColumn = AddDataColumn(strNext, typeof(string), basetimeunit);
								newDataColumn.MinDateTime = dateTime1;
								newDataColumn.MaxDateTime = minDateTime;
								dateTime1 = minDateTime + tsDay;
							}
							strNext = strCurrent;
							iCount2++;
							if (iCount2 == basetimeunit.Count)
							{
								newDataColumn = AddDataColumn(strCurrent, typeof(string), basetimeunit);
								newDataColumn.MinDateTime = dateTime1;
								newDataColumn.MaxDateTime = data.Date;
							}
							// minDateTime lags one entry behind, so a column closed by a change has
							// as MaxDateTime the date of the previous entry. The loop also stops once that
							// date passes pMaxDateTime.
							minDateTime = data.Date;
						}
					}
				}
			
			return iCount;
		}


		/// <summary>
		/// This method is not efficient, it should only be used for relatively small completion reports.
		/// </summary>
		/// <returns>result to calling routine</returns>
		public CompletionDataRow AddObject(DateTime pDateTime, int pValue, string pText, string pTooltip, string pDblClickExpression,
			AppearanceObject pAppearanceObject, CellDiagonals pDiagonals, List<CompletionReportFormattingGroup> pCriteriaHitList, object pUniqueValue)
		{
			CompletionDataRow completionDataRow = null;
			// Requires AddColumns to have run. When no column carries the label GetUnitStr gives
			// for pDateTime, the object is dropped and null is returned.
			if (this.gTimeUnits.Count > 0)
			{
				BaseTimeUnit timeunit = this.gTimeUnits[0];
				string strColumnName = timeunit.GetUnitStr(pDateTime);
				CompletionDataColumn completionDataColumn = (CompletionDataColumn)Columns[strColumnName];
				if (completionDataColumn != null)
				{
					// NumberOfObjects is the column's next free row. With 2 objects already in the
					// column and 5 rows, the text goes into row 2. With only 2 rows, a new row is
					// added with "" in column 0.
					if (Rows.Count > completionDataColumn.NumberOfObjects)
						completionDataRow = (CompletionDataRow)Rows[completionDataColumn.NumberOfObjects];
					else
						completionDataRow = (CompletionDataRow)Rows.Add(new object[] { "" });
					completionDataRow[completionDataColumn] = pText;
					completionDataRow.CompletionCellDataList[completionDataColumn.Ordinal] =
						new CompletionCellData(pValue, pTooltip, pDblClickExpression, pAppearanceObject, pDiagonals, pUniqueValue, pText);
					completionDataColumn.NumberOfObjects++;

					// Each hit counts once in the date column and once in the summary column, with
					// a null caption counted under "".
					if (pCriteriaHitList.Count > 0)
					{
						foreach (CompletionReportFormattingGroup item in pCriteriaHitList)
						{
							string caption = item.Caption == null ? "" : item.Caption;
							completionDataColumn.IncSummary(caption);
							this.gSummaryColumn.IncSummary(caption);
						}
					}
				}
			}
			return completionDataRow;
		}

		/// <summary>
		/// Counts a caption in the summary column only, so the caption gets a summary row without
		/// adding to any date column's tally.
		/// </summary>
		public void AddSummaryObject(String pCaption)
		{
			string caption = pCaption == null ? "" : pCaption;
			gSummaryColumn.IncSummary(caption);
		}

		/// <summary>
		/// Returns the first group whose caption, with null read as "", matches under
		/// String.CompareTo, which is culture-sensitive. Returns null when none matches.
		/// </summary>
		private CompletionReportFormattingGroup Find(List<CompletionReportFormattingGroup> pFormattingGroupList, string pCaption)
		{
			CompletionReportFormattingGroup completionReportFormattingGroup = null;
			foreach (CompletionReportFormattingGroup item in pFormattingGroupList)
			{
				if ((item.Caption ?? "").CompareTo(pCaption) == 0)
				{
					completionReportFormattingGroup = item;
					break;
				}
			}
			return completionReportFormattingGroup;
		}

		/// <summary>
		/// After the double-curly pass, each single-curly marker becomes the column's tally for its
		/// field. With Late=3 and no Done entry, "{Late}+{Done}" becomes "3+0".
		/// </summary>
		public string GetFormattedString(CompletionDataColumn pCompletionDataColumn, string pInput)
		{
			this.gCompletionDataColumn = pCompletionDataColumn;
			string input = GeneralUtil.ReplaceDoubleCurlysWithGlobalValues(pInput);

			if (input == null)
				return "";
			else
			{
				return Regex.Replace(input, CURLY_PATTERN, new MatchEvaluator(this.ReplaceCurlyMarkers));
			}
		}
		/// <summary>
		/// The null-value and format groups are ignored. A missing or null tally, or any exception
		/// (which is logged), yields "0".
		/// </summary>
		private string ReplaceCurlyMarkers(Match pMatch)
		{
			string strFieldName = pMatch.Groups["FieldName"].Value;
			string strNullValue = pMatch.Groups["NullValue"].Value;
			string strFormatString = pMatch.Groups["FormatString"].Value;

			try
			{
				object obj = gCompletionDataColumn.SummaryHashtable[strFieldName];
				if (obj == null)
					return "0";
				return obj.ToString();
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, "ReplaceCurlyMarkers Failed : " + pMatch + " : " + strFieldName + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
				return "0";
			}
		}
		/// <summary>
		/// The first row added is blank and is not counted in the return value. A caption gets a
		/// row only if it is in the summary tallies and also has a group in pFormattingGroupList.
		/// </summary>
		public int BuildSummaryRows(List<CompletionReportFormattingGroup> pFormattingGroupList)
		{
			int iCount = 0;
			Rows.Add(new object[] { "" });
			
			List<CompletionReportFormattingGroup> summaryGroupList = new List<CompletionReportFormattingGroup>();

			System.Collections.IDictionaryEnumerator enumerator = gSummaryColumn.SummaryHashtable.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string strCaption = enumerator.Key.ToString();

				CompletionReportFormattingGroup formattingGroup = Find(pFormattingGroupList, strCaption);
				if (formattingGroup != null)
				{
					summaryGroupList.Add(formattingGroup);
				}
			}


			summaryGroupList.Sort();		// this uses the group priority to sort.

			for (int i = 0; i < summaryGroupList.Count; i++)
			{  
				CompletionReportFormattingGroup cReportData = summaryGroupList[i];

				Boolean bIsFormula = (cReportData.Operator == "<FORMULA>");

				string strCaption = cReportData.Caption;



				CompletionDataRow completionDataRow = (CompletionDataRow)Rows.Add(new object[] { strCaption });
				int iCount2 = 0;

				// The first column is skipped. Because AddColumns adds it first, it is the "-"
				// summary column, and it holds the caption.
				foreach (CompletionDataColumn completionDataColumn in Columns)
				{
					if (iCount2 > 0)
					{
						// A formula runs only where the column has no entry under its caption.
						// NaN, positive infinity or a failed evaluation leave the cell null.
						if (!completionDataColumn.SummaryHashtable.ContainsKey(strCaption) &  bIsFormula)
						{
							object obj = GetFormattedString(completionDataColumn, cReportData.Value);
							if ((obj as String) != null && !String.IsNullOrEmpty((String)obj))
							{
								object result = null;
								try
								{
									result = Repository.Current.Evaluate((string)obj);
									if (result.Equals(Double.NaN) || result.Equals(Double.PositiveInfinity))
										result = null;
								}
								catch
								{
								}
								// path that doesn't aggregate all objects so it looks like a blank row
								completionDataRow[completionDataColumn] = result;
								// Storing the result under the caption lets groups sorted later
								// reference it as {caption}. A stored null reads back as "0".
								completionDataColumn.SummaryHashtable.Add(strCaption, result);
							}
						}
						// Non-formula rows show the column's tally as text. Columns that lack the
						// caption stay empty.
						if (completionDataColumn.SummaryHashtable.ContainsKey(strCaption) && !bIsFormula)
						{
							int objects = (int)completionDataColumn.SummaryHashtable[strCaption];
							completionDataRow[completionDataColumn] = Convert.ToString(objects);
						}
					}
					iCount2++;
				}
				completionDataRow.Tag = Find(pFormattingGroupList, strCaption);
				iCount++;
			}
			return iCount;
		}

	}
}
