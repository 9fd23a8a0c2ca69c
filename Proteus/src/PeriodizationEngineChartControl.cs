/*
 * Chart control that shows periodized values for one split page. It forwards calculations to a
 * PeriodizationDataDictionary and builds a rotated histogram table from every PFP with valid data.
 * From that it derives a histogram table for the selected series over the visible date range, and
 * it keeps the X axis in step with the stored dates. Construction builds the dictionary, Init sets
 * up the chart and page, and DoCalculation recalculates and rebuilds the rotated table.
 * CreateHistTable uses whatever SelectedSeriesDataList holds, so UpDateSelectedHistDataElementList
 * has to run first when the chart's series change. A red constant line tagged "$$TimeNow" marks
 * the current time.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

using BRAVEBEX.Proteus.Data.Data;

using BRAVEBEX.Proteus.Configuration;

using Proteus.Data;

using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration.Data;


using BRAVEBEX.QA;

using System.Windows.Forms;

using Proteus.Tools;


using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Util;

#endregion

namespace Proteus
{
    public class PeriodizationEngineChartControl : QSChartControl
    {
        #region * * FIELDS * *

        /// <summary>
        /// Updated by UpDatePDSValues from the histogram column that matches a chosen date.
        /// </summary>
        private PDSValueList gPDSValueList = new PDSValueList();
        private PDSTableList gPDSTableList = null;
        /// <summary>
        /// Read by CreateHistTableSplitCopy and DoCalculation; CreateRotatedHistTable and
        /// CreateHistTableSplit take their unit as an argument instead.
        /// </summary>
        private ValueUnit gValueUnit = null;
        private SeriesDataList gSeriesDataList = new SeriesDataList();
        /// <summary>
        /// ArrayList of SeriesData, sorted with the non-generic SeriesDataComparer by
        /// UpDateSelectedHistDataElementList.
        /// </summary>
        private ArrayList gSelectedSeriesDataList = new ArrayList();
        private bool gCalculatingHistogram = false;
        private bool gHistogramInitDone = false;

        private PeriodizationDataDictionary gPeriodizationDataDictionary;
        /// <summary>
        /// Set by CreateRotatedHistTable and reused by DoCalculation when it rebuilds the rotated
        /// table; it is null until the first CreateRotatedHistTable call.
        /// </summary>
        private BRAVEBEX.Proteus.Configuration.Layout.PFPVisibilityItemCollection gPFPVisibilityItemCollection;

        /// <summary>
        /// Time  now marker line
        /// </summary>
        public ConstantLine ConstLineX
        {
            // Finds or creates the time-now marker in three steps. First it looks for a line whose
            // legend text is "$$TimeNow". Failing that, it takes the first red line with empty
            // legend text and ShowInLegend off, and tags it "$$TimeNow" in place. Failing that, it
            // adds a new red line at 0 to the X axis. Reading the property can therefore change
            // the diagram, and it returns null only when there is no XY diagram.
            get
            {
                ConstantLine lConstantLine = null;
                XYDiagram lDiagram = GetXyDiagram();
                if (lDiagram != null)
                {
                    bool lTimeNow_Found = false;
                    foreach (ConstantLine lConstLine in lDiagram.AxisX.ConstantLines)
                    {
                        if (lConstLine.LegendText == "$$TimeNow")
                        {
                            lTimeNow_Found = true;
                            lConstantLine = lConstLine;
                            break;
                        }
                    }
                    ///---Check if any red line existe, then correct this line instead
                    if (!lTimeNow_Found)
                    {
                        // Adopting an untagged red line means a second red marker is not added
                        // next to it.
                        foreach (ConstantLine lConstLine in lDiagram.AxisX.ConstantLines)
                        {
                            if (string.IsNullOrEmpty(lConstLine.LegendText)
                                && lConstLine.Color == System.Drawing.Color.Red
                                && !lConstLine.ShowInLegend)
                            {
                                lTimeNow_Found = true;
                                lConstantLine = lConstLine;
                                lConstantLine.LegendText = "$$TimeNow";
                                break;
                            }
                        }

                    }

                    if (!lTimeNow_Found)
                    {
                        // A new marker starts at axis value 0, hidden from the legend.
                        lConstantLine = new ConstantLine("", 0);
                        lConstantLine.LegendText = "$$TimeNow";
                        lConstantLine.ShowInLegend = false;
                        lConstantLine.Color = System.Drawing.Color.Red;
                        lDiagram.AxisX.ConstantLines.Add(lConstantLine);
                    }

                }

                return lConstantLine;
            }
        }

        public PDSValueList PDSValueList
        {
            get { return gPDSValueList; }
        }

        public PDSTableList PDSTableList
        {
            get { return gPDSTableList; }
        }

        public ValueUnit ValueUnit
        {
            get { return gValueUnit; }
            set { gValueUnit = value; }
        }

        public override DateTime MinDate
        {
            get
            {
                return base.MinDate;
            }
            set
            {
                // Stores the date in the base. When the diagram is an XY diagram, it also sets the
                // X axis whole range minimum; with any other diagram only the stored date changes.
                base.MinDate = value;
                if (Diagram != null && Diagram is XYDiagram) ((XYDiagram)Diagram).AxisX.WholeRange.MinValue = value;
            }
        }

        public override DateTime MaxDate
        {
            get
            {
                return base.MaxDate;
            }
            set
            {
                // Same as MinDate, but for the maximum of the X axis whole range.
                base.MaxDate = value;
                if (Diagram != null && Diagram is XYDiagram) ((XYDiagram)Diagram).AxisX.WholeRange.MaxValue = value;
            }
        }

        public override DateTime CurrMinDate
        {
            get
            {
                return base.CurrMinDate;
            }
            set
            {
                try
                {
                    // Changes the start of the visual range, the shown part of the whole range. An
                    // exception from either assignment is caught here and not passed on.
                    System.Diagnostics.Debug.WriteLine(string.Format(" CurrMinDate WholeRange {0}, {1} = {2} ", MinDate, base.CurrMinDate, value));
                    base.CurrMinDate = value;
                    if (Diagram != null && Diagram is XYDiagram) ((XYDiagram)Diagram).AxisX.VisualRange.MinValue = value;
                }
                catch { }
            }
        }

        public override DateTime CurrMaxDate
        {
            get
            {
                return base.CurrMaxDate;
            }
            set
            {
                try
                {
                    // Mirrors the CurrMinDate setter for the end of the visual range, with the
                    // same catch.
                    base.CurrMaxDate = value;
                    if (Diagram != null && Diagram is XYDiagram) ((XYDiagram)Diagram).AxisX.VisualRange.MaxValue = value;
                }
                catch { }
            }
        }

        public override void SetCurrMinMaxDate(DateTime pCurrMinDate, DateTime pCurrMaxDate)
        {
            // Sets both visual bounds in one SetMinMaxValues call. Setting CurrMinDate and then
            // CurrMaxDate separately would pass through a range made of the new minimum and the
            // old maximum.
            base.SetCurrMinMaxDate(pCurrMinDate, pCurrMaxDate);
            if (Diagram != null && Diagram is XYDiagram)
            {
                ((XYDiagram)Diagram).AxisX.VisualRange.SetMinMaxValues(pCurrMinDate, pCurrMaxDate);
            }
        }

        /// <summary>
        /// Updates the Min and Maxdates to make them equal with the time data
        /// </summary>
        public void RefreshMinMaxDates()
        {
            // Writes each stored base date back through the overriding setters, which pushes them
            // onto the current diagram's axis: whole range first, then visual range.
            MinDate = base.MinDate;
            MaxDate = base.MaxDate;

            CurrMinDate = base.CurrMinDate;
            CurrMaxDate = base.CurrMaxDate;
        }

        public SeriesDataList SeriesDataList
        {
            get { return gSeriesDataList; }
        }

        public ArrayList SelectedSeriesDataList
        {
            get { return gSelectedSeriesDataList; }
        }

        public CalendarList Calendars
        {
            // Reaches through the dictionary's active periodization data, so both the dictionary
            // and its active data must be present.
            get { return gPeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Calendars; }
        }

        public bool CalculatingHistogram
        {
            get { return gCalculatingHistogram; }
            set { gCalculatingHistogram = value; }
        }

        public bool HistogramInitDone
        {
            get { return gHistogramInitDone; }
            set { gHistogramInitDone = value; }
        }

        public int PageIndex { get; private set; }

        public string PageField { get; private set; }

        /// <summary>
        /// Display text used by SetFilterText. It is separate from PageValueObject, which Init
        /// fills, and changes only through this setter.
        /// </summary>
        public string PageValue { get; set; }

        public object PageValueObject { get; private set; }

        /// <summary>
        /// Controls if we shall backup minmax dates
        /// 
        /// It is a bug fix to get correct min max dates in the histogram.
        /// 
        /// </summary>
        public bool ValidMinMaxDate { get; set; }

        private List<Series> gBackUpSeriesCollection = new List<Series>();
        public List<Series> BackUpSeriesCollection
        {
            get { return gBackUpSeriesCollection; }
        }

        public PeriodizationDataDictionary PeriodizationDataDictionary
        {
            get { return gPeriodizationDataDictionary; }
            set { gPeriodizationDataDictionary = value; }
        }

        #endregion

        public PeriodizationEngineChartControl(MainDataSet pMainDataSet, Workspace pWorkspace, bool pValidMinMaxDate, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue)
        {
            // The constructor only builds the dictionary from its arguments; chart setup, page
            // data and the table list are set later by Init.
            gPeriodizationDataDictionary = new PeriodizationDataDictionary(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, pPageIndex, pPageField, pPageValue);
        }

        public void Init(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue)
        {
            // The base initialisation runs first, before this control's own settings and the
            // marker setup in Init().
            Init(pWorkspace, pMinDateTime, pMaxDateTime, pMainDataSet, false);

            // The page value is kept as an object here; the PageValue text used for the title is
            // left untouched.
            PageIndex = pPageIndex; PageField = pPageField; PageValueObject = pPageValue;

            ValidMinMaxDate = pValidMinMaxDate;

            RuntimeHitTesting = false;
            RefreshDataOnRepaint = false;

            CacheToMemory = true;

            // CreateRotatedHistTable iterates PDSTableList, so this assignment must happen before
            // the first rotated table is built.
            gPDSTableList = pMainDataSet.PDSTableList;

            Init();
        }

        public void InitData()
        {
            gPeriodizationDataDictionary.InitDefaultData();
        }

        public Series FindSeriesByTag(SeriesData pSeriesData)
        {
            // Returns the first series whose string Tag equals pSeriesData.ToString(), or null.
            // Series without a string tag are skipped.
            Series lSeries = null;
            string lTag = pSeriesData.ToString();

            foreach (Series lSeriesCurr in Series)
            {
                if (lSeriesCurr.Tag != null && lSeriesCurr.Tag is string)
                {
                    if ((string)lSeriesCurr.Tag == lTag)
                    {
                        lSeries = lSeriesCurr;
                        break;
                    }
                }
            }

            return lSeries;
        }

        public override void  SetTimeUnit(DateTimeMeasureUnit pDateTimeMeasurementUnit, string pDateTimeFormatString, bool pIsCutOff)
        {
 	 	     base.SetTimeUnit(pDateTimeMeasurementUnit, pDateTimeFormatString,pIsCutOff);
             // Copies the time unit the base has just set into the dictionary, so the dictionary
             // and the chart hold the same unit.
             gPeriodizationDataDictionary.TimeUnit = TimeUnit;
        }

        protected virtual void Init()
        {
            // Adds a red "$$TimeNow" marker at 0, hidden from the legend, when no line carries
            // that tag. Unlike ConstLineX, it does not adopt an untagged red line, so such a line
            // stays and a tagged one is added beside it.
            XYDiagram lDiagram = GetXyDiagram();
            if (lDiagram != null)
            {
                #region - - - - Time marker line - - - -
                bool lTimeNow_Found = false;
                foreach (ConstantLine lConstLine in lDiagram.AxisX.ConstantLines)
                {
                    if (lConstLine.LegendText == "$$TimeNow")
                    {
                        lTimeNow_Found = true;
                        break;
                    }
                }
                if (!lTimeNow_Found)
                {
                    ConstantLine lConstantLine = new ConstantLine("", 0);
                    lConstantLine.ShowInLegend = false;
                    lConstantLine.Color = System.Drawing.Color.Red;
                    lConstantLine.LegendText = "$$TimeNow";
                    lDiagram.AxisX.ConstantLines.Add(lConstantLine);
                }

                #endregion
            }
        }

        public virtual int UpDateSelectedHistDataElementList(bool pFromSeries)
        {
            // Rebuilds SelectedSeriesDataList from the chart's series. It keeps each series whose
            // string Tag names a SeriesData in SeriesDataList that has data, then sorts by data
            // set index, series type and data index. Returns the number kept; when Series is null,
            // the list is left unchanged and 0 is returned.
            int lCount = 0;

            if (Series != null)
            {
                SelectedSeriesDataList.Clear();

                foreach (Series lSeries in Series)
                {
                    if (lSeries.Tag != null && lSeries.Tag is string)
                    {
                        SeriesData lSeriesData = SeriesDataList.Find((string)lSeries.Tag);
                        if (lSeriesData != null && lSeriesData.HasData)
                        {
                            SelectedSeriesDataList.Add(lSeriesData);
                            lCount++;
                        }
                    }
                }

                SelectedSeriesDataList.Sort(new SeriesDataComparer());

            }
            return lCount;
        }

        public bool CreateHistTableSplit(bool pCreateHistTable, string pSplitField, ValueUnit pValueUnit, bool pExcludeEmptyLists, bool pAddSummaryColumn)
        {

            // The time data spans all series data, while the histogram is limited to the visual
            // range from CurrMinDate to CurrMaxDate and to the selected series.
            return gPeriodizationDataDictionary.CreateHistTableSplit(GetTimeData(), SelectedSeriesDataList,  DateTimeMeasurementUnit,   DateTimeFormatString, IsCutOff, CurrMinDate, CurrMaxDate, pCreateHistTable, pSplitField, pValueUnit,  pExcludeEmptyLists, pAddSummaryColumn);
        }

        public HistTable CreateHistTableSplitCopy(ActivityKey pAvtivityKey, string pSplitField, bool pExcludeEmptyLists, bool pAddSummaryColumn)
        {
            // Same inputs as CreateHistTableSplit, but it uses the control's ValueUnit property
            // and returns the table to the caller.
            return gPeriodizationDataDictionary.CreateHistTableSplitCopy(GetTimeData(), SelectedSeriesDataList, DateTimeMeasurementUnit, DateTimeFormatString, IsCutOff, CurrMinDate, CurrMaxDate, pSplitField, ValueUnit, pExcludeEmptyLists, pAddSummaryColumn);
        }
        

        private void AddRotatedHistTableData()
        {
            // Fills the rotated table with time data over the whole MinDate to MaxDate range, not
            // just the visible part, and logs the elapsed milliseconds. When the table has no
            // columns yet, nothing is added and only a debug message is logged.
            System.Diagnostics.Stopwatch lStopWatch = new System.Diagnostics.Stopwatch();
            lStopWatch.Start();

            if (gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.Columns.Count > 0)
            {
                gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.AddObjects(GetTimeData(MinDate, MaxDate));

                Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("FillHistTable: {0} ms", lStopWatch.ElapsedMilliseconds));
            }
            else
                Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("FillHistTable Failed. No data"));

            lStopWatch.Stop();
        }

        public bool CreateRotatedHistTable(ValueUnit pValueUnit, BRAVEBEX.Proteus.Configuration.Layout.PFPVisibilityItemCollection pPFPVisibilityItemCollection)
        {
            bool lRet = false;
            gPFPVisibilityItemCollection = pPFPVisibilityItemCollection;
            ///----Iterate all PFP's----
            List<SeriesData> lSeriesDataList = new List<SeriesData>();
            // Each PFP with valid data gets a periodic and an accumulated SeriesData that share
            // one id, numbered from 1 across all tables. Say table 0 holds valid A, invalid B and
            // valid C, and table 1 holds valid D. The ids are "1" for A, "2" for C and "3" for D,
            // and i and j record the table and position, so D gets 1 and 0.
            int lIndexFloat = 1;
            for (int i = 0; i < PDSTableList.Count; i++)
            {
                PDSTable lPDSTables = PDSTableList.GetPDSTable(i);

                if (lPDSTables != null)
                {
                    if (lPDSTables.PFPList.Count > 0)
                    {
                        for (int j = 0; j < lPDSTables.PFPList.Count; j++)
                        {
                            if (lPDSTables.PFPList[j].HasValidData)
                            {
                                PFP lPFP = lPDSTables.PFPList[j];
                                string lCaption = lPFP.Caption;

                                SeriesData lSeriesDataPeriodicValue = new SeriesData((lIndexFloat).ToString(), lCaption, i, j, SeriesTypeEnum.Periodic, ChartType.Histogram, lPFP);
                                SeriesData lSeriesDataAccumulatedValue = new SeriesData((lIndexFloat).ToString(), lCaption, i, j, SeriesTypeEnum.Accumulated, ChartType.Histogram, lPFP);
                                lIndexFloat++;
                                lSeriesDataList.Add(lSeriesDataPeriodicValue);
                                lSeriesDataList.Add(lSeriesDataAccumulatedValue);
                            }
                        }
                    }
                }

            }


            // The chart's current time unit is copied to the rotated table before its columns and
            // data are added.
            gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.TimeUnit = TimeUnit;
            gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.AddColumns(pPFPVisibilityItemCollection, lSeriesDataList, pValueUnit, gPeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine);
            AddRotatedHistTableData();

            return lRet;
        }


        public bool CreateHistTable(bool pExcludeEmptyLists, bool pAddSummaryColumn, bool pExcludeNonVisibleSeries)
        {
            if (gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable != null)
            {
                // The range passed runs from TimeUnit.GetFirstDayInPeriod(CurrMinDate) to
                // TimeUnit.GetLastDayInPeriod(CurrMaxDate), so TimeUnit must be set. The result
                // replaces the active HistTable; the method returns true only when that table is
                // not null, and false when there is no rotated table.
                gPeriodizationDataDictionary.ActivePeriodizationData.HistTable = gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.CreateHistTable(gPeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine, SelectedSeriesDataList, pExcludeEmptyLists, pAddSummaryColumn, pExcludeNonVisibleSeries, TimeUnit.GetFirstDayInPeriod(CurrMinDate), TimeUnit.GetLastDayInPeriod(CurrMaxDate), TimeUnit);
                return gPeriodizationDataDictionary.ActivePeriodizationData.HistTable != null;
            }
            else
                return false;
        }

        public HistTable CreateHistTableCopy(bool pExcludeEmptyLists, bool pAddSummaryColumn, bool pExcludeNonVisibleSeries)
        {
            // Builds the same table as CreateHistTable but returns it without storing it.
            // RotatedHistTable and TimeUnit must both be set before this call.
            HistTable lHistTable = gPeriodizationDataDictionary.ActivePeriodizationData.RotatedHistTable.CreateHistTable(gPeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine, SelectedSeriesDataList, pExcludeEmptyLists, pAddSummaryColumn, pExcludeNonVisibleSeries, TimeUnit.GetFirstDayInPeriod(CurrMinDate), TimeUnit.GetLastDayInPeriod(CurrMaxDate), TimeUnit);
            return lHistTable;
        }

        public void DoXAxisCalculations()
        {
            // Runs only with an XY diagram: the zoom factor first, then the custom X labels, then
            // the axis range for the visible dates.
            if (XYDiagram != null)
            {
                ///----Get Min and Max dates for diagram----
                ///
                CalcZoomFactor(CurrMinDate, CurrMaxDate);

                ///--Change datestring with month etc--
                this.ApplyAxisXCustomLabels((Axis2D)XYDiagram.AxisX);

                ApplyMinMaxRangeToAxisXUponZooming(CurrMinDate, CurrMaxDate, false);
            }
        }

        public bool UpDatePDSValues(DateTime pDateTime)
        {
            bool lUpdated = false;

            // Needs a histogram table from CreateHistTable. Returns false when there is none or
            // when no column matches pDateTime.
            if (PeriodizationDataDictionary.ActivePeriodizationData.HistTable != null)
            {
                string lStr = "N/A";
                string lFormatStr = "";
                // Without a time unit, the label passed to the values list is "N/A" and the format
                // string stays empty.
                if (TimeUnit != null)
                {
                    lStr = TimeUnit.GetUnitStr(pDateTime);
                    lFormatStr = TimeUnit.DateTimeFormat;
                }
                HistDataColumn lHistDataColumn = gPeriodizationDataDictionary.ActivePeriodizationData.HistTable.FindDataColumn(pDateTime);
                if (lHistDataColumn != null)
                    lUpdated = PDSValueList.UpdateData(gPeriodizationDataDictionary.ActivePeriodizationData.HistTable, lHistDataColumn, lStr);
            }

            return lUpdated;
        }

        #region - - - -Do calculation and Create Histogram Table RotatedHistTable - - - -

        public void DoCalculation(List<BRAVEBEX.Proteus.Data.Data.PDSTableRow> pPDSTableRowList, DateTime pDateTimeNow)
        {
            // Recalculates through the dictionary for the given rows and the current unit. It then
            // rebuilds the rotated table with ValueUnit and the visibility collection from the
            // last CreateRotatedHistTable call.
            gPeriodizationDataDictionary.DoCalculation(pPDSTableRowList, DateTimeMeasurementUnit, Workspace.TimeUnits, CultureName, pDateTimeNow);
            CreateRotatedHistTable(ValueUnit, gPFPVisibilityItemCollection);
        }

        #endregion



        public void SetFilterText()
        {
            // Shows PageValue in the second chart title, or an empty string when it is null or
            // empty; the chart must have at least two titles.
            string lFilter = "";
            if (!string.IsNullOrEmpty(PageValue))
                lFilter = PageValue;

            ((Title)Titles[1]).Text = lFilter;
        }

        #region - - - -Private methods - - - -



        public List<TimeData> GetTimeData()
        {
            // Starts from inverted bounds, so the first series date narrows both ends. Each series
            // bound to a TimephasedDataCollection adds its earliest and latest date from the
            // sorted collection. With one series spanning days 3 to 9 and another days 5 to 12,
            // the range is days 3 to 12. Without such data, each end falls back to the visual
            // range.
            DateTime lMinDateTime = DateTime.MaxValue;
            DateTime lMaxDateTime = DateTime.MinValue;
            foreach (Series lSeries in Series)
            {
                if (lSeries.DataSource != null && lSeries.DataSource is TimephasedDataCollection)
                {
                    TimephasedDataCollection lTimePhasedData = (TimephasedDataCollection)lSeries.DataSource;
                    var lSorted = lTimePhasedData.GetSortedTimephasedDataCollection();
                    if (lTimePhasedData.Count > 0)
                    {
                        if (lMinDateTime > lSorted[0].Date) lMinDateTime = lSorted[0].Date;
                        if (lMaxDateTime < lSorted[lSorted.Count - 1].Date) lMaxDateTime = lSorted[lSorted.Count - 1].Date;
                    }
                }
            }

            if (lMinDateTime == DateTime.MaxValue) lMinDateTime = CurrMinDate;
            if (lMaxDateTime == DateTime.MinValue) lMaxDateTime = CurrMaxDate;

            return GetTimeData(lMinDateTime, lMaxDateTime);
        }

        #endregion

        #region - - - - ArrayListSorter - SeriesDataComparer - - - -

        protected class SeriesDataComparer : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                // Orders SeriesData by data set index, then series type, then data index. Both
                // arguments must be SeriesData, or the casts throw.
                SeriesData lSeriesData1 = (SeriesData)a;
                SeriesData lSeriesData2 = (SeriesData)b;

                int lResult = Comparer.Default.Compare(lSeriesData1.DataSetIndex, lSeriesData2.DataSetIndex);
                if (lResult == 0)
                {
                    lResult = Comparer.Default.Compare(lSeriesData1.SeriesType, lSeriesData2.SeriesType);
                    if (lResult == 0)
                    {
                        lResult = Comparer.Default.Compare(lSeriesData1.DataIndex, lSeriesData2.DataIndex);
                    }
                }
                return lResult;
            }
        }

        #endregion
    }
}
