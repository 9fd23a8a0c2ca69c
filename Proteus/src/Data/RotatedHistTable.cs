/*
 * Builds a time-rotated table in which each row is one period and each column one periodized value
 * series, then evaluates calculated formulas row by row. AddColumns clears the columns and
 * recreates them from the series data and a PeriodizerEngine. AddObjects replaces the rows, one
 * per TimeData through AddRow, compiles each calculated column's expression, evaluates it per row
 * in a shared evaluator, and then derives the paired generated columns. AddColumns must run before
 * AddObjects, because AddRow reads each column's source collection. GetData and CreateHistTable
 * read the filled table back out by date range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Garlevan.Project.Timephasing;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using Expression = BRAVEBEX.Evaluator.Expression;

namespace Proteus.Data {
	public class RotatedHistTable : DataTable {
		/// <summary>
		/// Pre-increments, so the first row created gets ID 1.
		/// </summary>
		public int NextID {
			get { return ++gNextID; }
			set { gNextID = value; }
		}
		int gNextID = 0;

		/// <summary>
		/// Must be set before AddColumns and CreateHistTable: it is passed to the periodizer and
		/// used to find a period's first day.
		/// </summary>
		public BaseTimeUnit TimeUnit { get; set; }

		/// <summary>
		/// Caption pattern "table name - item caption", used to name Field series collections.
		/// </summary>
		string gRowCaptionFormatString = "{0} - {1}";
		string gLogSource;

		PDSTableList gPDSTableList;

		const string CUMULATEDROWPREFIX = "Cum. ";

		/// <summary>
		/// pLogSource tags every log message. pPDSTableList supplies table names for captions and
		/// is handed to any HistTable created.
		/// </summary>
		public RotatedHistTable(PDSTableList pPDSTableList, string pLogSource) {
			this.gPDSTableList = pPDSTableList;
			gLogSource = pLogSource;
		}

		/// <summary>
		/// Makes the DataTable create RotatedHistDataRow instances numbered from NextID, so the row
		/// casts elsewhere in this class hold.
		/// </summary>
		protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder) {
			return new RotatedHistDataRow(pBuilder, NextID);
		}

		protected override Type GetRowType() {
			return typeof(RotatedHistDataRow);
		}

		public void ClearColumns() {
			Columns.Clear();
		}

		/// <summary>
		/// Logs the failure and returns null instead of throwing when the column cannot be added,
		/// for example on a duplicate column name. Callers check for null before setting flags on
		/// the result.
		/// </summary>
		public RotatedHistDataColumn AddDataColumn(int pId, string pColumnName, string pCaption, Type pDataType, PFP pPFP, bool pDivideByHoursPerDay, bool pAccumulated, bool pGenerateAsTheOtherValue, bool pIsSelected, TimephasedDataCollection pTimephasedDataCollection) {
			RotatedHistDataColumn col = new RotatedHistDataColumn(pId, pColumnName, pCaption, pDataType, pPFP, pDivideByHoursPerDay, pAccumulated, pGenerateAsTheOtherValue, pIsSelected, pTimephasedDataCollection);
			try {
				Columns.Add(col);
				return col;
			}
			catch(Exception ex) {
				Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add Column Failed : " + pCaption + ";" + pDataType + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
				return null;
			}
		}

		public RotatedHistDataRow FindDataRow(DateTime pDateTime) {
			RotatedHistDataRow findRow = null;
			foreach(DataRow row in Rows) {
				RotatedHistDataRow rotatedRow = (RotatedHistDataRow)row;
				// A row matches when the date lies within its period, with both ends inclusive.
				// The first match wins, and every row must have TimeData set.
				if(pDateTime >= rotatedRow.TimeData.StartDate && pDateTime <= rotatedRow.TimeData.Date) {
					findRow = rotatedRow;
					break;
				}
			}
			return findRow;
		}

		public RotatedHistDataColumn FindDataColumn(int pDataSetIndex, int pPFPIndex, bool pAccumulated) {
			RotatedHistDataColumn findHistDataColumn = null;
			foreach(DataColumn col in Columns) {
				RotatedHistDataColumn rotatedCol = (RotatedHistDataColumn)col;
				// For a Field item this finds the plain #Periodic or #Cumulated column, because it
				// is added before its percent and max siblings, which share the same PFP and
				// accumulated flag.
				if(rotatedCol.PFP != null && rotatedCol.PFP.DataSetIndex == pDataSetIndex && rotatedCol.PFP.Index == pPFPIndex && rotatedCol.Accumulated == pAccumulated) {
					findHistDataColumn = rotatedCol;
					break;
				}
			}
			return findHistDataColumn;
		}

		/// <summary>
		/// Ids below 0 mean no partner and return null without scanning.
		/// </summary>
		public RotatedHistDataColumn FindOtherDataColumn(int pOtherId) {
			RotatedHistDataColumn findHistDataColumn = null;
			if(pOtherId > -1) {
				foreach(DataColumn col in Columns) {
					RotatedHistDataColumn rotatedCol = (RotatedHistDataColumn)col;
					if(rotatedCol.OtherId == pOtherId) {
						findHistDataColumn = rotatedCol;
						break;
					}
				}
			}
			return findHistDataColumn;
		}

		/// <summary>
		/// Returns an empty collection when no column matches. Otherwise each matching item is
		/// dated by its row's period start.
		/// </summary>
		public TimephasedDataCollection GetData(int pDataIndex, int pIndex, DateTime pFromDate, DateTime pToDate, bool pAccumulated) {
			TimephasedDataCollection pTimephasedDataCollection = new TimephasedDataCollection();
			RotatedHistDataColumn rotatedHistDataColumn = FindDataColumn(pDataIndex, pIndex, pAccumulated);
			if(rotatedHistDataColumn != null) {
				foreach(DataRow row in Rows) {
					RotatedHistDataRow rotatedHistDataRow = (RotatedHistDataRow)row;
					// Only rows lying fully inside the range are taken, so a period straddling
					// pFromDate or pToDate is left out.
					if(rotatedHistDataRow.TimeData.StartDate >= pFromDate && rotatedHistDataRow.TimeData.Date <= pToDate) {
						double? aValue = null;
						if(rotatedHistDataRow[rotatedHistDataColumn] is double)
							aValue = (double)rotatedHistDataRow[rotatedHistDataColumn];
						// Non-double cells, NaN and infinities all become null items.
						if(aValue != null && (double.IsNaN(aValue.Value) || double.IsInfinity(aValue.Value))) aValue = null;
						pTimephasedDataCollection.Add(new TimephasedDataItem() { Date = rotatedHistDataRow.TimeData.StartDate, Value = aValue });
					}
				}
			}
			System.Diagnostics.Debug.WriteLine(String.Format("--------GetData {0},{1},{2},{3},{4} = {5}", pDataIndex, pIndex, pFromDate, pToDate, pAccumulated, pTimephasedDataCollection.Count));
			foreach(TimephasedDataItem item in pTimephasedDataCollection) System.Diagnostics.Debug.WriteLine(String.Format("{0} = {1} ", item.Date, item.Value));
			return pTimephasedDataCollection;
		}
		/// <summary>
		/// Add periodized columns considering also periodic and cumulated options
		/// </summary>
		/// <param name="pStartIndex">Column index</param>
		/// <param name="pEntityID">Entity ID</param>
		/// <param name="pItem">PFP item definition</param>
		/// <param name="pAvtivityKey">Datasource information</param>
		/// <param name="pTimeUnit">Periodization unit</param>
		private int AddColumns(int pStartIndex, string pEntityID, PFP pItem, ActivityKey pAvtivityKey, bool vDivideByHoursPerDay, PeriodizerEngine pPeriodizerEngine, BaseTimeUnit pTimeUnit, bool pIsSelected) {
			// Returns the next free column index. A Field item adds six columns, a Calculated item
			// one or two, and none are added when no entity ID is known. The item's own EntityID
			// overrides pEntityID.
			int colIndex = pStartIndex;
			if(!string.IsNullOrEmpty(pItem.EntityID)) pEntityID = pItem.EntityID;

			if(!string.IsNullOrEmpty(pEntityID)) {
				if(pItem.Type == PFPType.Field) {
					int regularIndex = 0;
					// regularIndex stays 0 when the item's data set has no PDSTable, so the
					// periodizer is then queried with index 0.
					PDSTable aTable = gPDSTableList.GetPDSTableByIndex(pItem.DataSetIndex);
					if(aTable != null)
						regularIndex = pItem.Index;
					TimephasedDataCollection pPeriodicValues = pPeriodizerEngine.GetData(regularIndex, pAvtivityKey, "", vDivideByHoursPerDay, false, pTimeUnit);
					TimephasedDataCollection pCumulatedValues = pPeriodizerEngine.GetData(regularIndex, pAvtivityKey, "", vDivideByHoursPerDay, true, pTimeUnit);
					pPeriodicValues.Name = pItem.Caption;
					pCumulatedValues.Name = pItem.Caption;
					if(aTable != null) {
						pPeriodicValues.Name = String.Format(gRowCaptionFormatString, aTable.Name, pItem.Caption);
						pCumulatedValues.Name = String.Format(gRowCaptionFormatString, aTable.Name, pItem.Caption);
					}
					// The largest cumulated value is the finish value: the percent columns divide
					// by it, and the cumulated max column shows it. For example, cumulated values
					// 10, 25, 40 give 40, so a periodic value of 10 shows as 0.25.
					double? aFinishValue = pCumulatedValues.GetMaxValue();
					// Column names must be unique in the table. A repeated entity ID, or the same
					// item under a second activity key, makes AddDataColumn log and return null,
					// which is why the flags below are guarded.
					AddDataColumn(colIndex++, pEntityID + "#Periodic", pItem.Caption, typeof(double), pItem, vDivideByHoursPerDay, false, false, pIsSelected, pPeriodicValues);
					RotatedHistDataColumn percentCol = AddDataColumn(colIndex++, pEntityID + "#PeriodicPercent", pItem.Caption + "#Per%", typeof(double), pItem, vDivideByHoursPerDay, false, false, pIsSelected, pPeriodicValues);
					if(percentCol != null) {
						percentCol.FinishValue = aFinishValue;
						percentCol.IsPercentage = true;
					}
					RotatedHistDataColumn maxCol = AddDataColumn(colIndex++, pEntityID + "#PeriodicMax", pItem.Caption + "#Max", typeof(double), pItem, vDivideByHoursPerDay, false, false, pIsSelected, pPeriodicValues);
					if(maxCol != null) {
						// The periodic max column shows the largest periodic value, not the
						// cumulated finish value.
						maxCol.FinishValue = pPeriodicValues.GetMaxValue();
						maxCol.IsMaximum = true;
					}
					AddDataColumn(colIndex++, pEntityID + "#Cumulated", pItem.Caption + "#Cum", typeof(double), pItem, vDivideByHoursPerDay, true, false, pIsSelected, pCumulatedValues);
					RotatedHistDataColumn cumPercentCol = AddDataColumn(colIndex++, pEntityID + "#CumulatedPercent", pItem.Caption + "#Cum%", typeof(double), pItem, vDivideByHoursPerDay, true, false, pIsSelected, pCumulatedValues);
					if(cumPercentCol != null) {
						cumPercentCol.FinishValue = aFinishValue;
						cumPercentCol.IsPercentage = true;
					}
					RotatedHistDataColumn cumMaxCol = AddDataColumn(colIndex++, pEntityID + "#CumulatedMax", pItem.Caption + "#CumMax", typeof(double), pItem, vDivideByHoursPerDay, true, false, pIsSelected, pCumulatedValues);
					if(cumMaxCol != null) {
						cumMaxCol.FinishValue = aFinishValue;
						cumMaxCol.IsMaximum = true;
					}
				}
				else if(pItem.Type == PFPType.Calculated) {
					// A Calculated item gets a column of its own kind, periodic or cumulated. When
					// GenerateTheOtherValue is set it also gets the opposite kind, flagged
					// GenerateAsTheOtherValue so that AddObjects fills it from its partner.
					bool isPeriodic = !pItem.Cumulated;
					bool isCumulated = pItem.Cumulated;
					bool isGenerateTheOtherValue = pItem.GenerateTheOtherValue;
					RotatedHistDataColumn periodicCol = null;
					RotatedHistDataColumn cumulatedCol = null;

					int periodicIndex = -1;
					int comulatedIndex = -1;

					if(isPeriodic || (isCumulated && isGenerateTheOtherValue)) {
						periodicIndex = colIndex++;
						periodicCol = AddDataColumn(periodicIndex, pEntityID, pItem.Caption, typeof(double), pItem, false, false, (isCumulated && isGenerateTheOtherValue), pIsSelected, null);
					}

					if(isCumulated || (isPeriodic && isGenerateTheOtherValue)) {
						comulatedIndex = colIndex++;
						cumulatedCol = AddDataColumn(comulatedIndex, pEntityID + "#Cumulated", pItem.Caption + "#Cum", typeof(double), pItem, false, true, (isPeriodic && isGenerateTheOtherValue), pIsSelected, null);
					}
					// OtherId points a generated column at the column it is derived from. For
					// example, a periodic item with columns 5 (periodic) and 6 (cumulated) sets
					// column 6's OtherId to 5.
					if(periodicCol != null && cumulatedCol != null) {
						if(isCumulated && isGenerateTheOtherValue)
							periodicCol.OtherId = cumulatedCol.Id;
						if(isPeriodic && isGenerateTheOtherValue)
							cumulatedCol.OtherId = periodicCol.Id;
					}
				}
			}
			return colIndex;
		}

		/// <summary>
		/// Rebuilds all columns, but does nothing when pSeriesDataList is empty, so the old columns
		/// stay. Column 0 is a string column that AddRow fills with each period's value. Each
		/// periodic series with a PFP then gets one column set per activity key of its data set.
		/// </summary>
		public int AddColumns(PFPVisibilityItemCollection pPFPVisibilityItemCollection, List<SeriesData> pSeriesDataList, ValueUnit pValueUnit, PeriodizerEngine pPeriodizerEngine) {
			int ret = 0;
			if(pSeriesDataList.Count > 0) {
				int colIndex = 1;
				ClearColumns();
				bool vDivideByHoursPerDay = false;
				// Values are divided by hours per day unless a ValueUnit is given with UseCalendar
				// false; a null unit also divides.
				if(pValueUnit != null && pValueUnit.UseCalendar == false) vDivideByHoursPerDay = false;
				else vDivideByHoursPerDay = true;
				AddDataColumn(colIndex++, "-", "-", typeof(string), null, false, false, false, false, null);
				foreach(SeriesData seriesData in pSeriesDataList) {
					System.Diagnostics.Debug.WriteLine("AddColumns : " + seriesData.ToString());
					if(seriesData.PFP != null) {
						if(seriesData.SeriesType == SeriesTypeEnum.Periodic) {
							foreach(ActivityKey pActivityKey in pPeriodizerEngine.PeriodizedDataCollections.Keys) {
								if(pActivityKey.DataIndex == seriesData.DataSetIndex) {
									// Visibility only sets IsSelected. Hidden series still get
									// columns, but AddObjects neither evaluates nor generates
									// them.
									bool isVisible = pPFPVisibilityItemCollection.IsVisible(
										seriesData.DataSetIndex,
										seriesData.PFPIndex,
										seriesData.PFP.EntityID,
										pPFPVisibilityItemCollection.ContainsEntityID()
										);
									colIndex = AddColumns(colIndex, seriesData.EntityID, seriesData.PFP, pActivityKey, vDivideByHoursPerDay, pPeriodizerEngine, TimeUnit, isVisible);
								}
							}
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Column 0 gets the period's value. Each Field column gets its collection's item at the
		/// period start. Percent columns divide that item by FinishValue, giving 0 when FinishValue
		/// is null or not positive; for example, 10 with FinishValue 40 stores 0.25. Max columns
		/// store FinishValue itself. Calculated columns stay empty here.
		/// </summary>
		private RotatedHistDataRow AddRow(TimeData pTimeData, int pRowIndex, string pCollectionName) {
			RotatedHistDataRow row = null;
			object[] rowContent = new object[Columns.Count];
			bool allNullData = true;
			rowContent[0] = pTimeData.Value;
			int i = 0;
			foreach(RotatedHistDataColumn aHistDataColumn in Columns) {
				if(i > 0) {
					// Relies on every column after the first having a PFP, as AddColumns sets up.
					if(aHistDataColumn.PFP.Type == PFPType.Field) {
						TimephasedDataItem value = aHistDataColumn.TimephasedDataCollection.GetItem(pTimeData.StartDate);
						if(value != null) {
							if(aHistDataColumn.IsPercentage) {
								if(aHistDataColumn.FinishValue > 0)
									rowContent[i] = value.Value / aHistDataColumn.FinishValue;
								else
									rowContent[i] = 0d;
							}
							else if(aHistDataColumn.IsMaximum) {
								rowContent[i] = aHistDataColumn.FinishValue;
							}
							else
								rowContent[i] = value.Value;
							// allNullData turns false at the first non-null value written and then
							// stays false. Calculated columns never count, so a row with only
							// calculated data is flagged empty.
							if(allNullData) allNullData = rowContent[i] == null || rowContent[i] is DBNull;
						}
						else {
							// A cumulated Field column with no item for this period repeats the
							// previous row's value; a periodic one stays null.
							if(aHistDataColumn.Accumulated) {
								if(Rows.Count > 0) {
									DataRow prevRow = Rows[Rows.Count - 1];
									rowContent[i] = prevRow[i];
									if(allNullData) allNullData = rowContent[i] == null || rowContent[i] is DBNull;
								}
							}
						}
					}
				}
				i++;
			}
			try {
				// TimeData is attached only after a successful add. On failure the error is logged
				// and null is returned.
				row = (RotatedHistDataRow)Rows.Add(rowContent);
				row.HasOnlyNullData = allNullData;
				row.TimeData = pTimeData;
			}
			catch(Exception ex) {
				Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add RotatedHistTableRow Failed : " + pTimeData.Value + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
			}
			return row;
		}

		/// <summary>
		/// Returns how many rows were added; null TimeData entries are skipped.
		/// </summary>
		public int AddObjects(List<TimeData> pTimeData) {
			int ret = 0;
			int cont = 0;
			Rows.Clear();
			while(cont < pTimeData.Count) {
				TimeData aTimeData = pTimeData[cont];
				string rowCaption = cont.ToString();
				if(aTimeData != null)
					if(AddRow(aTimeData, cont, rowCaption) != null)
						ret++;
				cont++;
			}
			//Evaluate all free expression
			ExpressionCollectionEvaluator evaluator = Repository.Current.GetEvaluator();
			// Each Calculated column's formula is compiled once into the shared evaluator under
			// the column name, and an existing expression of that name is reused. Before
			// compiling, doubled braces are reduced to single ones and the text is passed through
			// Repository.Current.ReplaceFields.
			foreach(RotatedHistDataColumn aRotatedHistDataColumn in Columns) {
				if(aRotatedHistDataColumn.PFP != null) {
					if(aRotatedHistDataColumn.PFP.Type == PFPType.Calculated) {
						//If not previously compiled
						Expression aExpression = evaluator.GetExpression(aRotatedHistDataColumn.ColumnName);

						if(aExpression == null) {
							string lValueExpression = aRotatedHistDataColumn.PFP.ValueExpression;

							if(lValueExpression.Contains("{{")) {
								lValueExpression = lValueExpression.Replace("{{", "{");
								lValueExpression = lValueExpression.Replace("}}", "}");

								lValueExpression = Repository.Current.ReplaceFields(lValueExpression);
							}

							aExpression = evaluator.AddExpression(lValueExpression, aRotatedHistDataColumn.ColumnName);
						}
					}
				}
			}
			int evaluationErrorCont = 0;
			int emptyColumnsRemoved = 0;
			// Just for Debugging
			DateTime startTime = DateTime.Now;
			Dictionary<String, Double> times = new Dictionary<String, Double>();
			BRAVEBEX.Evaluator.Diagnostic.EvaluationTracer tracer = evaluator.GetEvaluationTracer();

			// Caches the expressions that depend on each calculated column, looked up on first
			// use, so every row can reset them without a new lookup.
			Dictionary<string, List<Expression>> aDependentExpressionDictionary = null;
			foreach(RotatedHistDataRow row in Rows) {
				// Rows flagged HasOnlyNullData are skipped entirely, so their calculated cells
				// stay empty; they are counted for the skipped-data message.
				if(!row.HasOnlyNullData) {
					TimeData aTimeData = row.TimeData;
					if(aTimeData != null) {
						// The period bounds are loaded before the cells so formulas evaluated for
						// this row can read them.
						evaluator.Values["Period#Start"] = aTimeData.StartDate.Date;
						evaluator.Values["Period#Finish"] = aTimeData.Date;
					}
					foreach(RotatedHistDataColumn col in Columns) {
						if(col.PFP != null) {
							if(col.PFP.Type == PFPType.Field) {
								// Field cells, DBNull included, are loaded into the evaluator
								// under their column names.
								evaluator.Values[col.ColumnName] = row[col];
							}
							else if(col.PFP.Type == PFPType.Calculated) {
								Expression exp = evaluator.GetExpression(col.ColumnName);
								//Calculate and persist the dependent expressions like #Per% plus #Cum% and #Max#Cum#Max
								if(aDependentExpressionDictionary == null) {
									aDependentExpressionDictionary = new Dictionary<string, List<Expression>>();
								}
								if(!aDependentExpressionDictionary.ContainsKey(col.ColumnName)) {
									aDependentExpressionDictionary[col.ColumnName] = new List<Expression>();
									foreach(Expression exp1 in evaluator.GetDependentExpressions(exp).Values) aDependentExpressionDictionary[col.ColumnName].Add(exp1);
								}
								//Reset status
								exp.Status = Expression.ExpressionStatus.NotEvaluated;
								foreach(Expression exp2 in aDependentExpressionDictionary[col.ColumnName]) exp2.Status = Expression.ExpressionStatus.NotEvaluated;
							}
						}
					}
					//Calculate free days #Cumulated after free expression
					foreach(RotatedHistDataColumn col in Columns) {
						if(col.IsSelected && col.PFP != null) {
							if(col.PFP.Type == PFPType.Calculated) {
								//Reevaluate free of days and days and other expressions
								Expression exp = evaluator.GetExpression(col.ColumnName);
								object value = evaluator.EvaluateExpression(exp);
								if(exp.Status == Expression.ExpressionStatus.Error) {
									Log.AddLogMessage(gLogSource, LogInfoType.Fail, String.Format("The calculated periodized field '{0}' resulted in error.\r\nFormula: {1}\r\nError Message: {2}", exp.EntityID, exp.ValueExpression, exp.Exception.Message));
									evaluationErrorCont++;
								}
								else if(exp.Status == Expression.ExpressionStatus.Evaluated) {
									row[col] = (value != null) ? value : DBNull.Value;
									if(!times.ContainsKey(exp.EntityID)) times[exp.EntityID] = exp.EvaluationTime.TotalSeconds;
									else times[exp.EntityID] = times[exp.EntityID] + exp.EvaluationTime.TotalSeconds;
								}
							}
						}
					}
				}
				else emptyColumnsRemoved++;
			}
			System.TimeSpan totalTime = DateTime.Now.Subtract(startTime);
			Log.AddLogMessage(gLogSource, LogInfoType.Information, String.Format("Periodized formulas evaluated in {0:0} seconds", totalTime.TotalSeconds));
			// Just for debugging
			foreach(KeyValuePair<string, double> entry in times)
				Log.AddLogMessage(gLogSource, LogInfoType.Information, String.Format("{0} evaluated in {1:0.000} seconds", entry.Key, entry.Value));

			// Lists traced expressions slowest first, then turns the tracer off.
			foreach(KeyValuePair<string, BRAVEBEX.Evaluator.Diagnostic.EvaluationTimer> entry in tracer.ExpressionTimers.OrderByDescending(v => v.Value.TotalEvaluationTime)) {
				Expression exp = evaluator.GetExpression(entry.Key);
				Log.AddLogMessage(gLogSource, LogInfoType.Information, String.Format("Expression '{0}' called {1} time(s) and evaluated in totally {2:0.000} seconds\r\n{3}", entry.Key, entry.Value.Calls, entry.Value.TotalEvaluationTime.TotalSeconds, exp != null ? exp.ValueExpression : "<i>unknown expression</i>"));
			}

			evaluator.DisableEvaluationTracer(tracer);
			//Finalize resulting data
			if(evaluationErrorCont >= 10)
				Log.AddLogMessage(gLogSource, LogInfoType.Fail, String.Format("The calculated periodized fields resulted in {0} errors", evaluationErrorCont));
			if(emptyColumnsRemoved > 0)
				Log.AddLogMessage(gLogSource, LogInfoType.Fail, String.Format("The periodization engine skipped {0} columns containing only null data", emptyColumnsRemoved));

			// Generated columns are overwritten from their partner after all formulas have run,
			// replacing anything the formula pass wrote. A periodic partner gives a running sum:
			// 3, 5, 2 becomes 3, 8, 10. A cumulated partner gives differences: 3, 8, 10 becomes 3,
			// 5, 2. A non-double partner cell adds 0 to the sum, or repeats the previous cumulated
			// value so that its difference is 0.
			foreach(RotatedHistDataColumn aRotatedHistDataColumn in Columns) {
				//Calculate the non generated column
				if(aRotatedHistDataColumn.IsSelected && aRotatedHistDataColumn.PFP != null) {
					if(aRotatedHistDataColumn.PFP.Type == PFPType.Calculated && aRotatedHistDataColumn.GenerateAsTheOtherValue) {
						//Fetch dependent column
						RotatedHistDataColumn aDependentRotatedHistDataColumn = FindOtherDataColumn(aRotatedHistDataColumn.OtherId);
						//Apply cumulated or periodic rule
						if(!aRotatedHistDataColumn.PFP.Cumulated) {
							double acumValue = 0;
							foreach(DataRow row in Rows) {
								if(row[aDependentRotatedHistDataColumn] is double)
									acumValue += (double)row[aDependentRotatedHistDataColumn];
								row[aRotatedHistDataColumn] = acumValue;
							}
						}
						else {
							//Cumulated value
							double aPeriodicValue = 0;
							bool firstTime = true;
							double currentValue = 0;
							double nextValue = 0;
							foreach(DataRow row in Rows) {
								if(firstTime) {
									if(row[aDependentRotatedHistDataColumn] is double) {
										currentValue = (double)row[aDependentRotatedHistDataColumn];
									}
									aPeriodicValue = currentValue;
									firstTime = false;
								}
								else {
									nextValue = currentValue;
									if(row[aDependentRotatedHistDataColumn] is double) {
										currentValue = (double)row[aDependentRotatedHistDataColumn];
									}

									aPeriodicValue = currentValue - nextValue;
								}
								row[aRotatedHistDataColumn] = aPeriodicValue;
							}
						}

					}
				}
			}
			return ret;
		}

		/// <summary>
		/// A column is empty when every cell is null or prints as an empty string. DBNull prints as
		/// empty, and a table with no rows counts as empty.
		/// </summary>
		private bool IsColumnEmpty(int pColIndex) {
			bool ret = true;
			foreach(DataRow row in Rows) {
				object val = row.ItemArray[pColIndex];
				if(val != null && !String.IsNullOrEmpty(val.ToString())) {
					ret = false;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Removes empty columns from the front, starting after column 0, and then from the end,
		/// stopping at the first non-empty column on each side.
		/// </summary>
		private int RemoveEmptyColumns() {
			int ret = 0;
			//do not delete first column because it was used as row name, just delte empty from the middle
			int Idx = 1;
			while(Idx < Columns.Count) {
				if(IsColumnEmpty(Idx)) {
					Columns.RemoveAt(Idx);
					//row not increase because the columns was removed
				}
				else
					break;
			}
			//Delete empty from the end, to begging
			Idx = this.Columns.Count - 1;
			while(Idx >= 0) {
				if(IsColumnEmpty(Idx)) {
					Columns.RemoveAt(Idx);
					Idx = this.Columns.Count - 1;
				}
				else
					break;
			}
			return ret;
		}

		/// <summary>
		/// Returns null when no series are selected. The rows taken are those whose period lies
		/// inside the range, plus any row whose period end equals the first day of the period
		/// containing pFromDate. The table's own TimeUnit finds that day and goes to AddColumns,
		/// while pTimeUnit goes only to AddObjects. AddObjects runs only if AddColumns created
		/// columns.
		/// </summary>
		public HistTable CreateHistTable(PeriodizationEngine pPeriodizationEngine, System.Collections.ArrayList pSelectedSeriesDataList, bool pExcludeEmptyLists, bool pAddSummaryColumn, bool pExcludeNonVisibleSeries, DateTime pFromDate, DateTime pToDate, BaseTimeUnit pTimeUnit) {
			HistTable pHistTable = null;
			if(pSelectedSeriesDataList.Count > 0) {
				pHistTable = new HistTable(gPDSTableList, gLogSource);
				List<TimeData> aTimeData = new List<TimeData>();
				foreach(RotatedHistDataRow row in Rows) {
					DateTime firstDayInPeriod = TimeUnit.GetFirstDayInPeriod(pFromDate);
					if((row.TimeData.StartDate >= pFromDate && row.TimeData.Date <= pToDate) || row.TimeData.Date == firstDayInPeriod) {
						aTimeData.Add(row.TimeData);
					}
				}
				pHistTable.AddColumns(pPeriodizationEngine, aTimeData, TimeUnit);
				if(pHistTable.Columns.Count > 0) {
					pHistTable.AddObjects(pPeriodizationEngine, this, pSelectedSeriesDataList, pExcludeEmptyLists, pAddSummaryColumn, pExcludeNonVisibleSeries, pFromDate, pToDate, pTimeUnit);
				}
			}
			return pHistTable;
		}
	}
}
