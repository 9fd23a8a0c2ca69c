/*
 * Builds a grid of time-period columns with one row per series, for charting and display.
 * AddColumns lays out a caption column and then one Double column per period, and each column's Id
 * is its position plus one. The AddObjects overloads fill the rows in one of two ways: from a
 * periodizer engine per activity, placing each value by date through FindDataColumn, or from a
 * RotatedHistTable, placing values by position. Either path can append a "Total Sum" row, and the
 * rotated path can also trim empty columns at both ends. TimeUnit must be set before the engine
 * path runs.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Proteus.Data
{
    public partial class HistTable : DataTable
    {
        /// <summary>
        /// Both row-building paths put this in front of the caption of each accumulated series row,
        /// so a periodic row and a cumulated row for the same series can be told apart.
        /// </summary>
        private const string CUMULATEDROWPREFIX = "Cum. ";

        private string gLogSource;
        /// <summary>
        /// Used only to look up a data set's name when building row captions in the rotated path.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTableList gPDSTableList;

        /// <summary>
        /// Passed to the periodizer engine when rows are built from it; the constructor does not
        /// set it.
        /// </summary>
        public BaseTimeUnit TimeUnit { get; set; }

        public HistTable(BRAVEBEX.Proteus.Data.Data.PDSTableList pPDSTableList, String pLogSource)
        {
            gPDSTableList = pPDSTableList;
            gLogSource = pLogSource;
        }

        /// <summary>
        /// DataTable calls this for each new row, which is what makes the HistDataRow casts after
        /// Rows.Add valid.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new HistDataRow(pBuilder);
        }

        protected override Type GetRowType()
        {
            return typeof(HistDataRow);
        }

        #region Columns

        public void ClearColumns()
        {
            this.Columns.Clear();
        }

        /// <summary>
        /// Adds a column that covers the inclusive date range from pFromDate to pToDate. If adding
        /// it throws, the error is logged and null is returned instead of an exception.
        /// </summary>
        public HistDataColumn AddDataColumn(int pId, String pCaption, Type pDataType, DateTime pFromDate, DateTime pToDate)
        {
            HistDataColumn lColumn = new HistDataColumn(pId, pCaption, pDataType, pFromDate, pToDate);
            try
            {
                this.Columns.Add(lColumn);
                return lColumn;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add Column Failed : " + pCaption + ";" + pDataType + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                return null;// No need to display. It is already handled.
            }
        }

        /// <summary>
        /// Scans the columns in order and returns the first one whose inclusive range holds the
        /// date, or null. The caption column from AddColumns has From = MaxValue and To = MinValue,
        /// so no date can match it.
        /// </summary>
        public HistDataColumn FindDataColumn(DateTime pDateTime)
        {
            HistDataColumn lResult = null;

            foreach (DataColumn lDataColumn in this.Columns)
            {
                HistDataColumn lHistColumn = (HistDataColumn)lDataColumn;
                if (pDateTime >= lHistColumn.FromDate && pDateTime <= lHistColumn.ToDate)
                {
                    lResult = lHistColumn;
                    break;
                }
            }

            return lResult;
        }
        /// <summary>
        /// Rebuilds the columns only when there is time data; an empty list leaves the existing
        /// columns alone and returns 0. Otherwise the caption column gets Id 1 and each period gets
        /// the next Id, so three periods give Ids 1 to 4 and a return value of 3. The count leaves
        /// out the caption column but still includes a period whose AddDataColumn returned null.
        /// </summary>
        public Int32 AddColumns(PeriodizationEngine pPeriodizationEngine, List<TimeData> pTimeData, BaseTimeUnit pTimeUnit)
        {
            Int32 addedColumnCount = 0;

            if (pTimeData.Count > 0)
            {
                Int32 lIndex = 1;

                ClearColumns();
                AddDataColumn(lIndex++, "-", typeof(String), DateTime.MaxValue, DateTime.MinValue);

                foreach (TimeData pTimeDataValue in pTimeData)
                {


                    // A column starts on the first day of the period that holds the item's start
                    // date and ends at the item's Date, so FindDataColumn can match any date
                    // inside the period.
                    var FromDate = pTimeUnit.GetFirstDayInPeriod(pTimeDataValue.StartDate);
                    AddDataColumn(lIndex++, pTimeDataValue.Value, typeof(double), FromDate, pTimeDataValue.Date);
                    addedColumnCount++;
                }
            }

            return addedColumnCount;
        }


        /// <summary>
        /// Fetches one series' timephased values for the activity from the engine, puts each value
        /// in the column whose date range holds it, and adds the row. Returns null when the series
        /// is skipped as all zero or when the add fails.
        /// </summary>
        private HistDataRow AddRow(SeriesData pSeriesData, PeriodizerEngine pPeriodizerEngine, ActivityKey pAvtivityKey, DateTimeMeasureUnit pDateTimeMeasurementUnit, Boolean pIsCutOff, String pFormatString, ValueUnit pValueUnit, Boolean pExcludeEmptyLists, string pCollectionName)
        {
            var lResult = default(HistDataRow);

            bool lIsDivideByNumberOfHoursPerDay = false;
            bool lIsCumulated = false;


            // The unit alone decides the divide flag: it is off only when a unit is given and
            // UseCalendar is false, and on when the unit is null or uses the calendar. Accumulated
            // series also ask for cumulated data. For example, an accumulated series with a null
            // unit requests divided, cumulated values.
            if (pSeriesData.SeriesType == SeriesTypeEnum.Accumulated)
            {
                if (pValueUnit != null && pValueUnit.UseCalendar == false)
                {
                    lIsDivideByNumberOfHoursPerDay = false;
                    lIsCumulated = true;
                }
                else
                {
                    lIsDivideByNumberOfHoursPerDay = true;
                    lIsCumulated = true;
                }
            }
            else
            {
                if (pValueUnit != null && pValueUnit.UseCalendar == false)
                    lIsDivideByNumberOfHoursPerDay = false;
                else
                    lIsDivideByNumberOfHoursPerDay = true;
            }





            int lPFPIndex = pSeriesData.DataIndex;

            TimephasedDataCollection lTimephasedDataCollection = pPeriodizerEngine.GetData(
                0,
                pAvtivityKey,
                pSeriesData.GetValue(),
                lIsDivideByNumberOfHoursPerDay,
                lIsCumulated,
                TimeUnit);

            // The caption comes from the caller and replaces whatever name the engine set; it
            // becomes the row's first cell.
            lTimephasedDataCollection.Name = pCollectionName;

            bool shouldAdd = true;

            // Empty series are dropped only when exclusion is requested and the series reports
            // HasData; a series without HasData is added even if every value is zero.
            if (pExcludeEmptyLists && pSeriesData.HasData)
            {
                shouldAdd = !lTimephasedDataCollection.IsAllDataZero();
            }

            if (shouldAdd)
            {
                // Cells left null here stay empty in the new row.
                Object[] lValues = new Object[Columns.Count];

                if (pSeriesData.SeriesType == SeriesTypeEnum.Accumulated)
                    lValues[0] = CUMULATEDROWPREFIX + lTimephasedDataCollection.Name;
                else
                    lValues[0] = lTimephasedDataCollection.Name;

                foreach (TimephasedDataItem lTimephasedDataItem in lTimephasedDataCollection)
                {
                    // Drops the time of day, so only the calendar date is compared with the column
                    // bounds.
                    var cleanDate = new DateTime(lTimephasedDataItem.Date.Year, lTimephasedDataItem.Date.Month, lTimephasedDataItem.Date.Day);
                    HistDataColumn lHistDataColumn = FindDataColumn(cleanDate);

                    // Column Ids start at 1 for the caption column, so Id - 1 is the array
                    // position; the first period column, Id 2, writes position 1. Items that fall
                    // outside every column are dropped, and a later item landing in the same
                    // column overwrites an earlier one.
                    if (lHistDataColumn != null)
                        lValues[lHistDataColumn.Id - 1] = lTimephasedDataItem.Value;
                }

                try
                {
                    // If Rows.Add throws, the error is logged and lResult stays null, so the
                    // caller does not count the row.
                    lResult = (HistDataRow)Rows.Add(lValues);

                    lResult.SeriesData = pSeriesData;
                    lResult.IsCumulated = (pSeriesData.SeriesType == SeriesTypeEnum.Accumulated);
                    lResult.ColorString = pSeriesData.ColorString;
                    lResult.Color = pSeriesData.Color;
                    lResult.ChartType = pSeriesData.ChartType;

                    lResult.DivideByHoursPerDay = lIsDivideByNumberOfHoursPerDay;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add HistTableRow Failed : " + lTimephasedDataCollection.Name + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }

            return lResult;
        }
        /// <summary>
        /// Builds a row for one series by copying the cells of one RotatedHistTable column, in row
        /// order, into consecutive period columns after the caption cell.
        /// </summary>
        private HistDataRow AddRow(PeriodizationEngine pPeriodizationEngine, SeriesData pSeriesData, String pRowCaption, RotatedHistDataColumn pRotatedHistDataColumn, RotatedHistTable pRotatedHistTable, Boolean pExcludeEmptyLists, DateTime pFromDate, DateTime pToDate, BaseTimeUnit pTimeUnit)
        {
            var lResult = default(HistDataRow);

            int lPFPIndex = pSeriesData.PFPIndex;

            if (true)
            {
                Object[] lValues = new Object[Columns.Count];
                lValues[0] = pRowCaption;
                Int32 lIndex = 1;

                foreach (RotatedHistDataRow lRotatedHistDataRow in pRotatedHistTable.Rows)
                {
                    // This is the first day of the period that holds pFromDate. A rotated row
                    // whose Date equals it is taken even when it fails the range test.
                    var flightlistDateFix = pTimeUnit.GetFirstDayInPeriod(pFromDate);
                    // && binds tighter than ||, so this reads as (StartDate >= from and Date <=
                    // to) or (Date equals the period start above).
                    if (lRotatedHistDataRow.TimeData.StartDate >= pFromDate && lRotatedHistDataRow.TimeData.Date <= pToDate || lRotatedHistDataRow.TimeData.Date == flightlistDateFix)
                    {
                        // Only Double values are copied, and anything else leaves the cell empty.
                        // lIndex still advances, so later values stay lined up with their period
                        // columns.
                        Object lObject = lRotatedHistDataRow[pRotatedHistDataColumn];

                        if (lObject is Double)
                            lValues[lIndex] = lObject;

                        lIndex++;
                    }
                }

                try
                {
                    lResult = (HistDataRow)Rows.Add(lValues);

                    lResult.SeriesData = pSeriesData;
                    lResult.IsCumulated = (pSeriesData.SeriesType == SeriesTypeEnum.Accumulated);
                    lResult.ColorString = pSeriesData.ColorString;
                    lResult.Color = pSeriesData.Color;
                    lResult.ChartType = pSeriesData.ChartType;
                    // In this path the divide flag comes from the rotated column, not from the
                    // value unit.
                    lResult.DivideByHoursPerDay = pRotatedHistDataColumn.DivideByHoursPerDay;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add HistTableRow Failed : " + pRowCaption + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }

            }

            return lResult;
        }

        /// <summary>
        /// Returns the first row whose series has the given data set index, PFPIndex and cumulated
        /// flag, or null. Rows without SeriesData, such as the Total Sum row, never match.
        /// </summary>
        public HistDataRow FindRow(int pDataSetIndex, int pPFPIndex, Boolean pAccumulated)
        {
            HistDataRow lResultRow = null;

            foreach (HistDataRow lHistDataRow in Rows)
            {
                if (lHistDataRow.SeriesData != null && lHistDataRow.SeriesData.DataSetIndex == pDataSetIndex && lHistDataRow.SeriesData.PFPIndex == pPFPIndex && lHistDataRow.IsCumulated == pAccumulated)
                {
                    lResultRow = lHistDataRow;
                    break;
                }
            }

            return lResultRow;
        }


        /// <summary>
        /// Adds a row, in SeriesDataComparer order, for each series whose caption matches the
        /// activity's GroupKey, then optionally a total row. Rows already in the table are kept.
        /// Returns the number of series rows added, not counting the total.
        /// </summary>
        public int AddObjects(PeriodizerEngine pPeriodizerEngine, ArrayList pSeriesDataList, ActivityKey pAvtivityKey, DateTimeMeasureUnit pDateTimeMeasurementUnit, String pFormatString, Boolean pIsCutOff, ValueUnit pValueUnit, Boolean pExcludeEmptyLists, DateTime pFromDate, DateTime pToDate, Boolean pAddSummaryColumn)
        {
            int lResult = 0;

            // Sorting a copy leaves the caller's list in its original order.
            var lSortedList = new ArrayList();
            lSortedList.AddRange(pSeriesDataList);
            lSortedList.Sort(new SeriesDataComparer());

            int index = 0;
            while (index < lSortedList.Count)
            {
                var lSeriesData = (SeriesData)lSortedList[index];

                var foundMatch = false;

                string encodedKey = lSeriesData.Caption;

                // A series captioned "<blank>" is matched against an empty GroupKey.
                if (encodedKey == "<blank>")
                    encodedKey = "";

                foundMatch = (encodedKey == pAvtivityKey.GroupKey);

                if (foundMatch)
                {
                    string seriesCaption = lSeriesData.Caption;
                    if (lSeriesData != null)
                    {
                        // Without an engine no series rows are built, though the total row can
                        // still be added.
                        if (pPeriodizerEngine != null)
                        {
                            if (AddRow(lSeriesData, pPeriodizerEngine, pAvtivityKey, pDateTimeMeasurementUnit, pIsCutOff, pFormatString, pValueUnit, pExcludeEmptyLists, seriesCaption) != null)
                                lResult++;
                        }
                    }
                }

                index++;
            }

            // The total covers every row now in the table, including rows added before this call.
            // For each column, the first row's cell seeds the sum, a seed that is not a Double is
            // replaced by the next Double, and Doubles are added. Cells 3, empty and 4 give a
            // total of 7. A column with no Double anywhere keeps the first row's cell.
            if (pAddSummaryColumn && Columns.Count > 0)
            {
                // Add a Total Row
                Object[] lValues = new Object[Columns.Count];
                lValues[0] = "Total Sum";

                // Sum up values from the previously added histtable row
                foreach (HistDataRow lHistDataRow in Rows)
                {
                    for (int lIndex = 1; lIndex < lValues.Length; lIndex++)
                    {
                        if (lValues[lIndex] == null)
                            lValues[lIndex] = lHistDataRow[lIndex];
                        else
                        {
                            if ((lValues[lIndex] is Double) && (lHistDataRow[lIndex] is Double))
                            {
                                Double lValue = (Double)lValues[lIndex] + (Double)lHistDataRow[lIndex];
                                lValues[lIndex] = lValue;
                            }
                            else if (lHistDataRow[lIndex] is Double)
                            {
                                lValues[lIndex] = lHistDataRow[lIndex];
                            }
                        }
                    }
                }

                try
                {
                    HistDataRow lHistDataRow = (HistDataRow)Rows.Add(lValues);
                    // The total row has no SeriesData, so FindRow never returns it.
                    lHistDataRow.Color = Color.LightGray;
                }

                catch (Exception ex)
                {
                    Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add HistTableRow Failed : Total Sum : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }

            return lResult;
        }

        /// <summary>
        /// Rebuilds all rows from a RotatedHistTable. Each non-null series, or each visible one
        /// when non-visible series are excluded, gets a row from the rotated column that matches
        /// its key. Returns the number of series rows added.
        /// </summary>
        public int AddObjects(
            PeriodizationEngine pPeriodizationEngine,
            RotatedHistTable pRotatedHistTable,
            ArrayList pSeriesDataList,
            bool pExcludeEmptyLists,
            bool pAddSummaryColumn,
            bool pExcludeNonVisibleSeries,
            DateTime pFromDate,
            DateTime pToDate,
            BaseTimeUnit pTimeUnit)
        {
            int lResult = 0;

            int lIndex = 0;

            // Only the rows are cleared; the period columns already laid out are reused.
            Rows.Clear();

            while (lIndex < pSeriesDataList.Count)
            {
                SeriesData lSeriesData = (SeriesData)pSeriesDataList[lIndex];
                if (lSeriesData != null)
                {
                    var addSeriesData = true;
                    // A series with no chart Series attached is kept even when non-visible series
                    // are excluded.
                    if (pExcludeNonVisibleSeries && lSeriesData.Series != null)
                        addSeriesData = lSeriesData.Series.Visible;

                    if (addSeriesData)
                    {
                        // The PFP's EntityID wins over the series' own EntityID when it is set; a
                        // series with neither is skipped.
                        String lKey = lSeriesData.EntityID;
                        if (lSeriesData.PFP != null && !String.IsNullOrEmpty(lSeriesData.PFP.EntityID))
                            lKey = lSeriesData.PFP.EntityID;

                        if (!String.IsNullOrEmpty(lKey))
                        {
                            // Field PFPs always get a suffix (#Cumulated or #Periodic), Calculated
                            // PFPs get one only for cumulated series, and any other series uses
                            // the bare key. For example, key K on a periodic Field series looks up
                            // column K#Periodic.
                            String lColumnKey = lKey;
                            if (lSeriesData.PFP != null && lSeriesData.PFP.Type == BRAVEBEX.Proteus.Configuration.Data.PFPType.Field)
                            {
                                var cumulated = lSeriesData.SeriesType == SeriesTypeEnum.Accumulated;
                                lColumnKey = lKey + (cumulated ? "#Cumulated" : "#Periodic");
                            }
                            else if (lSeriesData.PFP != null && lSeriesData.PFP.Type == BRAVEBEX.Proteus.Configuration.Data.PFPType.Calculated)
                            {
                                var cumulated = lSeriesData.SeriesType == SeriesTypeEnum.Accumulated;
                                lColumnKey = lKey + (cumulated ? "#Cumulated" : "");
                            }

                            // The string indexer of DataColumnCollection returns null when no
                            // column has that name.
                            var lRotatedHistDataColumn = (RotatedHistDataColumn)pRotatedHistTable.Columns[lColumnKey];

                            String lRowCaption = lSeriesData.Caption;
                            // When the data set is found, the caption becomes table name and
                            // caption joined by gRowCaptionFormatString. Accumulated series then
                            // get the prefix, so table A with caption B gives "Cum. A - B".
                            BRAVEBEX.Proteus.Data.Data.PDSTable lPDSTable = gPDSTableList.GetPDSTableByIndex(lSeriesData.DataSetIndex);
                            if (lPDSTable != null)
                                lRowCaption = String.Format(gRowCaptionFormatString, lPDSTable.Name, lSeriesData.Caption);

                            if (lSeriesData.SeriesType == SeriesTypeEnum.Accumulated)
                                lRowCaption = CUMULATEDROWPREFIX + lRowCaption;

                            if (AddRow(pPeriodizationEngine, lSeriesData, lRowCaption, lRotatedHistDataColumn, pRotatedHistTable, pExcludeEmptyLists, pFromDate, pToDate, pTimeUnit) != null)
                                lResult++;
                        }
                    }
                }

                lIndex++;
            }

            // The total row is added before empty columns are trimmed, so its cells count in the
            // emptiness check.
            if (pAddSummaryColumn)
                AddSummaryColumn();

            if (pExcludeEmptyLists)
                RemoveEmptyColumns();

            return lResult;
        }
        #endregion

        /// <summary>
        /// Appends a "Total Sum" row that sums each period column over all current rows, with the
        /// same seeding and adding rules as the total in the engine-path AddObjects. It does
        /// nothing when the table has no columns.
        /// </summary>
        public void AddSummaryColumn()
        {
            if (Columns.Count < 1)
                return;

            // Add a Total Row
            Object[] lValues = new Object[Columns.Count];
            lValues[0] = "Total Sum";

            // Sum up values from the previously added histtable row
            foreach (HistDataRow lHistDataRow in Rows)
            {
                for (int lIndex = 1; lIndex < lValues.Length; lIndex++)
                {
                    if (lValues[lIndex] == null)
                        lValues[lIndex] = lHistDataRow[lIndex];
                    else
                    {
                        if ((lValues[lIndex] is Double) && (lHistDataRow[lIndex] is Double))
                        {
                            Double lValue = (Double)lValues[lIndex] + (Double)lHistDataRow[lIndex];
                            lValues[lIndex] = lValue;
                        }
                        else if (lHistDataRow[lIndex] is Double)
                        {
                            lValues[lIndex] = lHistDataRow[lIndex];
                        }
                    }
                }
            }

            try
            {
                HistDataRow lHistDataRow = (HistDataRow)Rows.Add(lValues);
                lHistDataRow.Color = Color.LightGray;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(gLogSource, LogInfoType.Error, "Add HistTableRow Failed : Total Sum : " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        /// <summary>
        /// A column counts as non-empty as soon as one row holds a Double above zero, or any other
        /// value whose text is not empty. Zero or negative Doubles and cells with empty text count
        /// as empty, and caption cells make column 0 non-empty whenever a row exists.
        /// </summary>
        private bool IsColumnEmpty(int pColIndex)
        {
            bool lIsEmpty = true;

            foreach (HistDataRow lRow in Rows)
            {
                Object lItemValue = lRow.ItemArray[pColIndex];

                if (lItemValue != null && !string.IsNullOrEmpty(lItemValue.ToString()))
                {
                    if (lItemValue is Double)
                    {
                        if ((Double)lItemValue > 0)
                        {
                            lIsEmpty = false;
                            break;
                        }
                    }
                    else
                    {
                        lIsEmpty = false;
                        break;
                    }
                }
            }

            return lIsEmpty;
        }
        /// <summary>
        /// Trims empty columns from the front, starting after the caption column, and then from the
        /// back. Empty columns between non-empty ones are kept.
        /// </summary>
        private int RemoveEmptyColumns()
        {
            int lRemovedCount = 0;

            // Leading empty columns:
            Int32 lIndex = 1;
            // lIndex stays at 1 because RemoveAt shifts the next column into that position.
            while (lIndex < Columns.Count && IsColumnEmpty(lIndex))
            {
                Columns.RemoveAt(lIndex);
            }

            // Trailing empty columns, in reverse order:
            lIndex = Columns.Count - 1;
            while (lIndex >= 0 && IsColumnEmpty(lIndex))
            {
                Columns.RemoveAt(lIndex);
                // Re-reads the last position after each removal.
                lIndex = Columns.Count - 1;
            }

            return lRemovedCount;
        }
    }
}
