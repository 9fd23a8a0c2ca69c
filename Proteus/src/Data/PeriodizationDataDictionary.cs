/*
 * Holds one PeriodizationData per group name. The empty key is the unsplit default group, and each
 * other key is a split group built from a page of SplitDataList. Init and InitSplit fill the
 * groups: they clear the old periodization, filter each PDSTable's rows through
 * ActiveFilterStrings and the page selection, turn rows of non-periodic PFPs into activities for
 * an engine's Periodize, and load periodic PFPs straight from the table's PeriodicTables into
 * PeriodizedDataCollections keyed by ActivityKey. CreateHistTableSplit and its copy read every
 * group's engine into one HistTable, while GetData, DoCalculation and CalcCurrMinMaxDates work on
 * the active group alone. Day_First, Day_Last, the calendar list and the filter strings are shared
 * by all groups, and a valid min/max date flag gates Init, InitSplit and DoCalculation, which
 * otherwise log an error and return false.
 */
using DevExpress.XtraCharts;
using Garlevan.Project.Timephasing;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace Proteus.Data
{
    /// <summary>
    /// Keys are group names: AddPeriodizationData folds "&lt;blank&gt;" into "", and
    /// InitSplitHistData empties the dictionary before adding one entry per page.
    /// </summary>
    public class PeriodizationDataDictionary: Dictionary<string, PeriodizationData>
    {
        /// <summary>
        /// The group most recently added through AddPeriodizationData; after a split init with
        /// pages, that is the last page group added. When none is set yet, the getter creates an
        /// empty group and adds it under "", so reading this before InitDefaultData or a split init
        /// already puts a default group into the dictionary.
        /// </summary>
        public PeriodizationData ActivePeriodizationData
        {
            get
            {
                if (gActivePeriodizationData == null)
                {
                    gActivePeriodizationData = new PeriodizationData();

                    // Dictionary.Add throws if an entry under "" already exists, so this path
                    // assumes none was added while no active group was set.
                    this.Add("", gActivePeriodizationData);

                }
                return (gActivePeriodizationData);
            }
            private set { gActivePeriodizationData = value; }
        }

        private PeriodizationData gActivePeriodizationData;
        public PDSTableList PDSTableList { get; private set; }
        /// <summary>
        /// Pages of rows to split by, filled by AddSplitField; InitSplitHistData makes one group
        /// per page, named after the page.
        /// </summary>
        private PageDataDataList gSplitDataList = new PageDataDataList();

        public PageDataDataList SplitDataList
        {
            get { return (gSplitDataList); }
        }

        private ActiveFilterStringList gActiveFilterStrings;

        public ActiveFilterStringList ActiveFilterStrings
        {
            get { return (gActiveFilterStrings); }
            set { gActiveFilterStrings = value; }
        }

        private List<bool> gActiveDays = new List<bool>();

        private BaseTimeUnit gTimeUnit;

        public BaseTimeUnit TimeUnit
        {
            get
            {
                return gTimeUnit;
            }
            set
            {
                gTimeUnit = value;
                // Groups added after this setter ran are not touched here; CreateHistTableSplit
                // and CreateHistTableSplitCopy set the unit on every group again before reading
                // them.
                foreach (KeyValuePair<string, PeriodizationData> pair in this)
                {
                    pair.Value.RotatedHistTable.TimeUnit = value;
                    // HistTable is null-checked here but RotatedHistTable is not, so every group
                    // is expected to carry a RotatedHistTable.
                    if (pair.Value.HistTable != null) pair.Value.HistTable.TimeUnit = value;
                }
            }
        }

        public CalendarCollection CalendarCollection { get; private set; }

        private DateTime gDay_First = DateTime.MaxValue;
        private DateTime gDay_Last = System.DateTime.MinValue;

        /// <summary>
        /// Lower bound passed to every Periodize call, and the day that rows lacking a start or
        /// finish are moved to in InitHistData.
        /// </summary>
        public DateTime Day_First
        {
            get { return (gDay_First); }
        }

        /// <summary>
        /// Upper bound passed to every Periodize call.
        /// </summary>
        public DateTime Day_Last
        {
            get
            {
                return (gDay_Last);
            }
        }

        /// <summary>
        /// Whether the caller's min and max dates are usable; DoCalculation checks this stored
        /// flag, while Init and InitSplit check their own argument instead.
        /// </summary>
        private bool gValidMinMaxDate = false;

        public bool ValidMinMaxDate
        {
            get { return (gValidMinMaxDate); }
        }

        private List<PDSValue> gPDSValues = new List<PDSValue>();
        public List<PDSValue> PDSValues { get { return gPDSValues; } }

        /// <summary>
        /// Calendar list searched by ID when a periodic row's calendar is resolved. InitSplit
        /// replaces it, and its Count sizes each new PeriodizedDataCollection and the day entries
        /// made by the plain loader.
        /// </summary>
        private CalendarList gCalendars = new CalendarList();

        public CalendarList Calendars
        {
            get { return gCalendars; }
        }

        /// <summary>
        /// PageIndex, PageField and PageValue are handed to GetParentFilter, GetFilterText and each
        /// new group's Init, narrowing the rows to the current page.
        /// </summary>
        public int PageIndex { get; set; }
        public string PageField { get; private set; }
        public object PageValue { get; private set; }
        public MainDataSet MainDataSet { get; private set; }
        public Workspace Workspace { get; private set; }

        /// <summary>
        /// Only stores settings; no group exists until InitDefaultData, a split init or the first
        /// read of ActivePeriodizationData. gWorkSpaceName is set before the filter list receives
        /// its log source, because GetLogSource returns that field. The periodizer of pMainDataSet
        /// must be a Periodizer, or the cast throws InvalidCastException.
        /// </summary>
        public PeriodizationDataDictionary(MainDataSet pMainDataSet, Workspace pWorkspace, bool pValidMinMaxDate, ActiveFilterStringList pActiveFilterStrings,
                                           CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue)
        {
            MainDataSet = pMainDataSet;
            Workspace = pWorkspace;
            gWorkSpaceName = pWorkspace.Title;
            gValidMinMaxDate = pValidMinMaxDate;
            gDay_First = pMinDateTime;
            gDay_Last = pMaxDateTime;
            gActiveFilterStrings = pActiveFilterStrings;
            gActiveFilterStrings.LogSource = GetLogSource();
            gCalendars = pCalendars;
            PageIndex = pPageIndex;
            PageField = pPageField;
            PageValue = pPageValue;
            PDSTableList = pMainDataSet.PDSTableList;
            ActiveFilterStrings = pActiveFilterStrings;
            CalendarCollection = ((Periodizer)pMainDataSet.Periodizer).Calendars;
        }

        /// <summary>
        /// Creates the default group under "" from the stored settings and makes it active; if a
        /// group already sits under "", AddPeriodizationData keeps that one and this new one is
        /// dropped.
        /// </summary>
        public void InitDefaultData()
        {
            PeriodizationData lPeriodizationData = new PeriodizationData();

            lPeriodizationData.Init(MainDataSet, Workspace, ValidMinMaxDate, ActiveFilterStrings, Calendars, gDay_First, gDay_Last, PageIndex, PageField, PageValue);

            this.AddPeriodizationData("", lPeriodizationData);
        }

        /// <summary>
        /// Adds a group only under a new key and only then makes it active; a duplicate key is
        /// ignored and the active group stays as it was. For example a page named "&lt;blank&gt;"
        /// is stored under "", the default group's key.
        /// </summary>
        public void AddPeriodizationData(string pKey, PeriodizationData pPeriodizationData)
        {
            if (pKey == "<blank>") pKey = "";
            if (!this.ContainsKey(pKey))
            {
                this.Add(pKey, pPeriodizationData);
                ActivePeriodizationData = pPeriodizationData;
            }
        }

        /// <summary>
        /// Each group's engine gets the new list, and it is kept here for the GetParentFilter calls
        /// of later inits and of AddSplitField.
        /// </summary>
        public void ApplyFilter(ActiveFilterStringList pActiveFilterStrings)
        {
            foreach (KeyValuePair<string, PeriodizationData> pair in this)
            {
                pair.Value.PeriodizationEngine.ActiveFilterStrings = pActiveFilterStrings;
            }
            ActiveFilterStrings = pActiveFilterStrings;
        }
        
        /// <summary>
        /// Adds the rows of table pIndex that pass the active filters and the page selection as a
        /// split source on pSplitField, and returns the number of entries now in SplitDataList, or
        /// 0 when no table has that index. If building the filter or view throws, the error is
        /// logged with the filter string and the current count is returned anyway.
        /// </summary>
        public int AddSplitField(int pIndex, string pSplitField, string pPageField)
        {
            PDSTable lPDSTable = PDSTableList.GetPDSTableByIndex(pIndex);
            if (lPDSTable != null)
            {
                string lFilterString = "";
                //remove filter if we are splitting on a field in the same DataSet as the page filter is in
                try
                {
                    lFilterString = ActiveFilterStrings.GetParentFilter(PDSTableList, lPDSTable, pIndex, pPageField, PageValue);
                    DataView lDataView = lPDSTable.GetFilteredDataView(lFilterString);
                    gSplitDataList.Add(pIndex, lDataView, pSplitField, GetLogSource());
                }
                catch (Exception e)
                {
                    Log.AddLogMessage(GetLogSource(),LogInfoType.Error,"Add splitfield failed : " + lFilterString + " : " + e.GetCustomExceptionMessage());
                }
                return gSplitDataList.Count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Rebuilds the dictionary with one group per SplitDataList page: ClearPeriodization
        /// empties the old engines, then Clear drops every group. Each page's group is added before
        /// its data is loaded, because AddPeriodizedDataCollection stores a periodic collection
        /// only under a group already present. Non-periodic PFPs become one PeriodizableRowSplit
        /// per page row; a periodic PFP loads from the PeriodicTables and leaves the activity list
        /// empty. Returns true.
        /// </summary>
        private bool InitSplitHistData(int pIndex, PFP pPFP, DateTime pDateTimeNow)
        {
            ClearPeriodization();

            System.Diagnostics.Debug.WriteLine(string.Format("InitSplitHistData Trunk {0}, {1}, {2}, {3} ", pIndex, pPFP.DataSetIndex, pDateTimeNow, SplitDataList.Count));
            PDSTable lPDSTable = PDSTableList.GetPDSTableByIndex(pIndex);

            int lSplitFieldIndex = 0;
            Clear();
            foreach (PageData lPageData in SplitDataList)
            {
                ActivityCollection lActivities = new ActivityCollection();

                PeriodizationData lPeriodizationData = new PeriodizationData();

                lPeriodizationData.Init(MainDataSet, Workspace, gValidMinMaxDate, this.ActiveFilterStrings, this.Calendars, gDay_First, gDay_Last, PageIndex, PageField, PageValue);

                this.AddPeriodizationData(lPageData.Name, lPeriodizationData);

                if (pPFP != null)
                {
                    if (pPFP.SpreadType != PFPSpreadType.Periodic)
                    {
                        foreach (PDSTableRow lPDSTableRow in lPageData.PDSTableRowList)
                        {
                            lPDSTableRow.CalcStartAndFinishTimes(Day_First);
                            lActivities.Add(new PeriodizableRowSplit(lPDSTableRow, pPFP.Index, lPDSTableRow.ProfileId, lPDSTable.SpreadProfileCollection, GetLogSource()));
                        }

                        // Set once per page, so with no pages the PFP's flag is left as it was.
                        pPFP.HasValidData = true;
                    }
                    else
                    {
                        // Maps each page row's lower-cased UniqueID to its Calendar_ID; the
                        // loaders match PeriodicTable column 0 against these keys and use the
                        // calendar when the table has no calendar column. A duplicate UniqueID
                        // makes Add throw, and this method does not catch it.
                        SortedDictionary<string, string> lRowIncludedInView = new SortedDictionary<string, string>();
                        for (int lColumnPos = 0; lColumnPos < lPageData.PDSTableRowList.Count; lColumnPos++)
                        {
                            PDSTableRow row = lPageData.PDSTableRowList[lColumnPos];
                            lRowIncludedInView.Add(row.UniqueID.ToString().ToLower(), row.Calendar_ID);
                        }

                        //Init Periodic data
                        // Slot 0: a split group holds its one PFP there, as PeriodizableRowSplit
                        // does above, and the split readers ask for data index 0.
                        InitPeriodicHistData(lPDSTable, new ActivityKey(lPageData.Name, 0, this.SplitDataList.SplitField), lRowIncludedInView, pPFP, 0, pDateTimeNow);
                    }
                }
                lSplitFieldIndex++;
                // Runs for every page, with an empty activity list when pPFP is null or periodic.
                lPeriodizationData.PeriodizationEngine.Periodize(new ActivityKey(lPageData.Name, 0, SplitDataList.SplitField), lActivities, Day_First, Day_Last);
            }
            return true;
        }
        /// <summary>
        /// Per-day total for the cumulated loader, with the calendar ID of the first row met on
        /// that day.
        /// </summary>
        internal class CumulatedDataInfo
        {
            public double Value { get; set; }
            public string CalendarID { get; set; }
        }

        /// <summary>
        /// Loads a PeriodicTable whose values are running totals and stores day-to-day differences
        /// instead. Rows count when column 1 holds a DateTime and column 0, lower-cased, is a key
        /// of pRowIncludedInView; times are cut to the day, and same-day values are summed with
        /// DBNull taken as 0.
        /// </summary>
        public void InitPeriodicHistDataCumulated(PeriodicTable pPeriodicTable, PeriodizedDataCollection pPeriodizedDataCollection, ActivityKey pKey, SortedDictionary<string, string> pRowIncludedInView, PFP pPFP, int pIndex, DateTime pDateTimeNow, string pColumn_CalendarID, int pPFPCount)
        {
            System.Diagnostics.Debug.WriteLine("InitPeriodicHistDataCumulated: " + pRowIncludedInView.Count);


            SortedDictionary<DateTime, CumulatedDataInfo> lValues = new SortedDictionary<DateTime, CumulatedDataInfo>();//calculate cumulated values here
            foreach (QSDataRow lRow in pPeriodicTable.Rows)
            {
                if (lRow[1] is DateTime) //skip different calendars
                {
                    string lUniqueID = (lRow[0].ToString().ToLower());
                    if (pRowIncludedInView.ContainsKey(lUniqueID))
                    {
                        DateTime lDateTime = (DateTime)lRow[1];
                        DateTime lDay = new DateTime(lDateTime.Year, lDateTime.Month, lDateTime.Day);
                        double lValue = 0;
                        if (!(lRow[pPFP.FieldName] is DBNull))
                            lValue = Convert.ToDouble(lRow[pPFP.FieldName]);

                        string lActualCalendarID = pRowIncludedInView[lUniqueID];
                        // A per-row calendar column, when the table has it, takes priority over
                        // the calendar of the matching view row.
                        if (!string.IsNullOrEmpty(pColumn_CalendarID) && pPeriodicTable.Columns.Contains(pColumn_CalendarID)) lActualCalendarID = (string)lRow[pColumn_CalendarID];

                        // Only the first row of a day sets its calendar; later rows on that day
                        // add just their value.
                        if (lValues.ContainsKey(lDay))
                        {
                            lValues[lDay].Value += lValue;
                        }
                        else
                            lValues.Add(lDay, new CumulatedDataInfo { CalendarID = lActualCalendarID, Value = lValue });
                    }
                }
            }
            // Turns running totals into increments, walking the days in ascending order. The first
            // day keeps its total; each later day stores its total minus the last kept total. A
            // day whose total is exactly 0 after a larger one is dropped and does not move the
            // baseline: totals 10, 25, 0, 40 give 10, 15, nothing, 15. A fall to a non-zero total
            // is kept as a negative step, e.g. 25 then 20 gives -5.
            int lCounter = 0;
            double lSumValue = 0;
            double lPreviousSumValue = 0;
            foreach (KeyValuePair<DateTime, CumulatedDataInfo> pair in lValues)
            {
                bool lAdd = true;
                if (lCounter++ == 0)
                    lSumValue = pair.Value.Value;
                else
                {
                    lSumValue = pair.Value.Value - lPreviousSumValue;
                    if ((lSumValue < 0) && (pair.Value.Value == 0))
                        lAdd = false;
                }
                if (lAdd)
                {

                    lPreviousSumValue = pair.Value.Value;

                    pPeriodizedDataCollection.AdjustArraySize(pair.Key, 1);
                    int lIndex = pPeriodizedDataCollection.GetIndex(pair.Key);
                    if (pPeriodizedDataCollection[lIndex] == null)
                    {
                        // New day entries here are sized by the collection's NoCalendars.
                        pPeriodizedDataCollection[lIndex] = new PeriodizedData(pair.Key, pPeriodizedDataCollection.NoCalendars);
                    }

                    // Calendar slot 0 is used when the day has no calendar ID, or when Calendars
                    // has no calendar with that ID.
                    int lCalendarIndex = 0;
                    if (!string.IsNullOrEmpty(pair.Value.CalendarID))
                    {
                        Calendar lCalendar = Calendars.Find(pair.Value.CalendarID, true);
                        if (lCalendar != null)
                            lCalendarIndex = CalendarCollection.FindIndex(lCalendar.ID.ToString());
                    }

                    // pIndex is the PFP index the caller passes (lPFP.Index, or 0 for a split
                    // group) and pPFPCount is the table's PFP count.
                    pPeriodizedDataCollection[lIndex].Merge(lCalendarIndex, pIndex, lSumValue, pPFPCount);

                }
            }
        }

        /// <summary>
        /// Loads a PeriodicTable of per-period values as they stand, provided the table has the
        /// PFP's field column; a table without it adds nothing. Rows are chosen as in the cumulated
        /// loader, but each row is merged on its own rather than summed per day first.
        /// </summary>
        public void InitPeriodicHistData(PeriodicTable pPeriodicTable, PeriodizedDataCollection pPeriodizedDataCollection, ActivityKey pKey, SortedDictionary<string, string> pRowIncludedInView, PFP pPFP, int pIndex, DateTime pDateTimeNow, string pColumn_CalendarID, int pPFPCount)
        {
            if (pPeriodicTable.Columns.Contains(pPFP.FieldName))
            {
                foreach (QSDataRow lRow in pPeriodicTable.Rows)
                {
                    if (lRow[1] is DateTime) //skip different calendars
                    {
                        string lUniqueID = (lRow[0].ToString().ToLower());
                        if (pRowIncludedInView.ContainsKey(lUniqueID))
                        {
                            DateTime lDateTime = (DateTime)lRow[1];
                            DateTime lDay = new DateTime(lDateTime.Year, lDateTime.Month, lDateTime.Day);
                            int lIndex = pPeriodizedDataCollection.GetIndex(lDay);
                            // A day past EndDate, or an index past the collection's length, grows
                            // the collection to cover the day. An index of -1 for a day on or
                            // before EndDate is not adjusted, so the row is skipped by the check
                            // below.
                            if ((lIndex == -1 && lDay > pPeriodizedDataCollection.EndDate) || (lIndex >= pPeriodizedDataCollection.Length))
                            {
                                pPeriodizedDataCollection.AdjustArraySize(lDay, 1);
                                lIndex = pPeriodizedDataCollection.GetIndex(lDay);
                            }

                            if (lIndex >= 0)
                            {
                                if (pPeriodizedDataCollection[lIndex] == null)
                                {
                                    // New day entries here are sized by Calendars.Count.
                                    pPeriodizedDataCollection[lIndex] = new PeriodizedData(lDay, Calendars.Count);
                                }

                                double lValue = 0;
                                if (!(lRow[pPFP.FieldName] is DBNull))
                                    lValue = Convert.ToDouble(lRow[pPFP.FieldName]);

                                int lCalendarIndex = 0;
                                // With a per-row calendar column, the cell goes straight to
                                // CalendarCollection.FindIndex; otherwise the view row's
                                // Calendar_ID is first resolved through Calendars, falling back to
                                // slot 0 when not found.
                                if (!string.IsNullOrEmpty(pColumn_CalendarID) && pPeriodicTable.Columns.Contains(pColumn_CalendarID))
                                    lCalendarIndex = CalendarCollection.FindIndex((string)lRow[pColumn_CalendarID]);
                                else
                                {
                                    Calendar lCalendar = Calendars.Find(pRowIncludedInView[lUniqueID], true);
                                    if (lCalendar != null)
                                        lCalendarIndex = CalendarCollection.FindIndex(lCalendar.ID.ToString());
                                }

                                pPeriodizedDataCollection[lIndex].Merge(lCalendarIndex, pIndex, lValue, pPFPCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or creates the collection for pKey and fills it from every PeriodicTable of
        /// pPDSTable, choosing the cumulated or plain loader per table. A new collection is sized
        /// by Calendars.Count and registered under pKey.GroupKey, which must already be a group,
        /// since AddPeriodizedDataCollection skips unknown groups and GetPeriodizedDataCollection
        /// would then not find it. Any exception is logged and gives false; a null pPFP gives true
        /// with nothing loaded.
        /// </summary>
        public bool InitPeriodicHistData(PDSTable pPDSTable, ActivityKey pKey, SortedDictionary<string, string> pRowIncludedInView, PFP pPFP, int pIndex, DateTime pDateTimeNow)
        {
            bool lReturn = true;
            try
            {
                if (pPFP != null)
                {
                    PeriodizedDataCollection lPeriodizedDataCollection = GetPeriodizedDataCollection(pKey);
                    if (lPeriodizedDataCollection == null)
                    {
                        lPeriodizedDataCollection = new PeriodizedDataCollection(Calendars.Count);
                        AddPeriodizedDataCollection(pKey, lPeriodizedDataCollection);
                    }
                    // Names the per-row calendar column, if any; each loader uses it only where
                    // the periodic table has that column.
                    string lColumn_CalendarID = pPDSTable.Column_CalendarID;
                    foreach (PeriodicTable lPeriodicTable in pPDSTable.PeriodicTables)
                    {
                        if (lPeriodicTable.HasCumulatedValues)
                        {
                            InitPeriodicHistDataCumulated(lPeriodicTable, lPeriodizedDataCollection, pKey, pRowIncludedInView, pPFP, pIndex, pDateTimeNow, lColumn_CalendarID, pPDSTable.PFPList.Count);
                        }
                        else
                            InitPeriodicHistData(lPeriodicTable, lPeriodizedDataCollection, pKey, pRowIncludedInView, pPFP, pIndex, pDateTimeNow, lColumn_CalendarID, pPDSTable.PFPList.Count);
                    }

                    // Reached only when every periodic table loaded without throwing.
                    pPFP.HasValidData = true;
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("Error in PeriodizationEngine.InitPeriodicHistData(). Message: {0}",
                                                                                   e.GetCustomExceptionMessage()));
                lReturn = false;
            }
            return lReturn;
        }

        /// <summary>
        /// Returns the collection stored under the full key in the engine of group
        /// pAvtivityKey.GroupKey, or null when either the group or the key is missing.
        /// </summary>
        public PeriodizedDataCollection GetPeriodizedDataCollection(ActivityKey pAvtivityKey)
        {
            PeriodizedDataCollection lPeriodizedDataCollection = null;
            if (this.ContainsKey(pAvtivityKey.GroupKey))
            {
                if (this[pAvtivityKey.GroupKey].PeriodizationEngine.PeriodizedDataCollections.ContainsKey(pAvtivityKey))
                    lPeriodizedDataCollection = this[pAvtivityKey.GroupKey].PeriodizationEngine.PeriodizedDataCollections[pAvtivityKey];
            }

            return lPeriodizedDataCollection;
        }

        /// <summary>
        /// No-op when the group is unknown or the key is already taken, so the first collection
        /// registered under a key stays.
        /// </summary>
        public void AddPeriodizedDataCollection(ActivityKey pAvtivityKey, PeriodizedDataCollection pPeriodizedDataCollection)
        {
            if (this.ContainsKey(pAvtivityKey.GroupKey))
            {
                if (!this[pAvtivityKey.GroupKey].PeriodizationEngine.PeriodizedDataCollections.ContainsKey(pAvtivityKey))
                    this[pAvtivityKey.GroupKey].PeriodizationEngine.PeriodizedDataCollections.Add(pAvtivityKey, pPeriodizedDataCollection);
            }
        }

        /// <summary>
        /// Empties each group's activities and periodized collections but keeps the groups
        /// themselves and their tables.
        /// </summary>
        public void ClearPeriodization()
        {
            foreach (KeyValuePair<string, PeriodizationData> pair in this)
            {
                pair.Value.PeriodizationEngine.Activities.Clear();
                pair.Value.PeriodizationEngine.PeriodizedDataCollections.Clear();
            }
        }

        /// <summary>
        /// Entry point for the unsplit periodization; it checks pValidMinMaxDate rather than the
        /// stored ValidMinMaxDate, times InitHistData and logs the elapsed milliseconds at debug
        /// level.
        /// </summary>
        public bool Init(string pSplitField, DateTime pDateTimeNow, bool pValidMinMaxDate)
        {
            if (pValidMinMaxDate)
            {
                var lSW = new Stopwatch();
                lSW.Start();
                var lResult = InitHistData(pSplitField, pDateTimeNow);
                lSW.Stop();

                Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("PeriodizationEngine.Init: {0} ms", lSW.ElapsedMilliseconds));

                return (lResult);
            }
            else
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("PeriodizationEngine.Init failed: No valid Min and Max date"));
                return (false);
            }
        }

        /// <summary>
        /// Split counterpart of Init: the calendar list is replaced before InitSplitHistData runs,
        /// so the new groups and their calendar lookups use pCalendars.
        /// </summary>
        public bool InitSplit(int pIndex, PFP pPFP, DateTime pDateTimeNow, CalendarList pCalendars, bool pValidMinMaxDate)
        {
            if (pValidMinMaxDate)
            {
                var lSW = new Stopwatch();
                lSW.Start();
                gCalendars = pCalendars;
                var lResult = InitSplitHistData(pIndex, pPFP, pDateTimeNow);
                lSW.Stop();

                Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("PeriodizationEngine.Init: {0} ms", lSW.ElapsedMilliseconds));

                return (lResult);
            }
            else
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("PeriodizationEngine.Init failed: No valid Min and Max date"));
                return (false);
            }
        }

        /// <summary>
        /// Reads only from the active group's engine, with an empty string part in the key and no
        /// extra field name.
        /// </summary>
        public TimephasedDataCollection GetData(string pGroupName, int pDataIndex,int pPFPIndex, bool pDivideByHoursPerDay, bool pAccumulated, BaseTimeUnit pTimeUnit)
        {
            return ActivePeriodizationData.PeriodizationEngine.GetData(pPFPIndex, new ActivityKey(pGroupName,pDataIndex , ""), "", pDivideByHoursPerDay, pAccumulated, pTimeUnit);
        }

        /// <summary>
        /// Fills the active group from every PDSTable that has at least one PFP, in PDSTableList
        /// order. Per table it builds the filter, takes the filtered view, marks the view's rows,
        /// periodizes the non-periodic PFPs as one activity list and loads each periodic PFP. If
        /// building the filter throws, the view is requested with ""; if the view throws, the table
        /// is skipped. Rows lacking dates are counted for one warning at the end. Always returns
        /// true.
        /// </summary>
        private bool InitHistData(string pSplitField, DateTime pDateTimeNow)
        {
            int lCounter = 0;
            ClearPeriodization();
            for (int lTablePos = 0; lTablePos < PDSTableList.Count; lTablePos++)
            {
                ActivityCollection lActivities = new ActivityCollection();

                PDSTable lParentTable = null;

                PDSTable lSelectedTable = PDSTableList.GetPDSTable(lTablePos);

                if (lSelectedTable.PFPList.Count > 0)
                {
                    DataView lDataView = null;
                    string lFilterString = "";
                    try
                    {
                        lFilterString = ActiveFilterStrings.GetParentFilter(PDSTableList, lSelectedTable, this.PageIndex, PageField, PageValue);
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "DoHistData filters failed : " + lFilterString + " : " + e.GetCustomExceptionMessage());
                    }

                    try
                    {
                        lDataView = lSelectedTable.GetFilteredDataView(lFilterString);
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "DoHistData filters failed : " + lFilterString + " : " + e.GetCustomExceptionMessage());
                    }

                    // Only tables after the first with a Parent_PDS of 0 or more get a parent;
                    // their rows are then valid only while the parent row passed the filter.
                    if (lTablePos > 0 && lSelectedTable.Parent_PDS > -1)
                        lParentTable = PDSTableList.GetPDSTableByIndex(lSelectedTable.Parent_PDS);

                    // Marks are reset before the null-view skip, so a table whose view failed ends
                    // with no rows marked. A child reads its parent's marks through
                    // GetRowsWithOutFilter, so it sees this pass's marks only when the parent sits
                    // earlier in PDSTableList.
                    lSelectedTable.ResetAllRowsWithOutFilter();
                    if (lDataView == null)
                        continue;
                    SetRowsWithOutFilter(lSelectedTable, lDataView);
                    // ValidData is reset for the whole table and set again below only for rows in
                    // the view, and only when the table has a non-periodic PFP.
                    lSelectedTable.ResetValidData();

                    // The activity list is built once per table, for the first non-periodic PFP;
                    // each PeriodizableRow gets the table's PFP count and that PFP's index, and
                    // later non-periodic PFPs only get HasValidData.
                    bool lSetPeriodizer = false;

                    //Init Period setting
                    for (int lSpreadDataIndex = 0; lSpreadDataIndex < lSelectedTable.PFPList.Count; lSpreadDataIndex++)
                    {
                        PFP lPFP = lSelectedTable.PFPList[lSpreadDataIndex];
                        if (lPFP.SpreadType != PFPSpreadType.Periodic)
                        {
                            if (!lSetPeriodizer)
                            {
                                
                                foreach (DataRowView lDataRowView in lDataView)
                                {
                                    bool lValidData = true;
                                    PDSTableRow lPDSTableRow = (PDSTableRow)lDataRowView.Row;
                                    if (lParentTable != null)
                                    {
                                        lValidData = lParentTable.GetRowsWithOutFilter(lPDSTableRow.ParentID);
                                    }
                                    lPDSTableRow.ValidData = lValidData;

                                    DateTime lStart = lPDSTableRow.Start;
                                    DateTime lFinish = lPDSTableRow.Finish;

                                    // A start of MaxValue or a finish of MinValue marks a missing
                                    // date; both are then set to Day_First, so the row is
                                    // periodized with start equal to finish on Day_First rather
                                    // than dropped.
                                    if (lStart == DateTime.MaxValue || lFinish == DateTime.MinValue)
                                    {
                                        lStart = lFinish = Day_First;
                                        lCounter++;
                                    }

                                    // lActivities.Count, read before the Add, is the position the
                                    // new activity takes in the list.
                                    lActivities.Add(new PeriodizableRow(lPDSTableRow, lStart, lFinish, lPDSTableRow.Progress, lSelectedTable.PFPList.Count,
                                                                        lSpreadDataIndex, lActivities.Count, lPDSTableRow.ProfileId,
                                                                        lPDSTableRow.GetPDSTable.SpreadProfileCollection, GetLogSource()));

                                    lPDSTableRow.CalcStartAndFinishTimes(Day_First);
                                }
                                lSetPeriodizer = true;
                            }

                            lPFP.HasValidData = true;
                        }
                    }

                    // Periodize runs even with an empty list, as when every PFP is periodic; the
                    // periodic loads below reuse this key.
                    ActivityKey lKey = new ActivityKey(lSelectedTable.Index, pSplitField);
                    ActivePeriodizationData.PeriodizationEngine.Periodize(lKey, lActivities, Day_First, Day_Last);

                    PFP lCurrentPFP = null;
                    string currentKey = "";

                    // Any exception here is logged as a duplicate key, naming the last UniqueID
                    // read and the current PFP, and ends the periodic loading of this table only.
                    try
                    {
                        //Create default periodized data for cost/time/none
                        for (int lPFPIndex = 0; lPFPIndex < lSelectedTable.PFPList.Count; lPFPIndex++)
                        {
                            PFP lPFP = lSelectedTable.PFPList[lPFPIndex];

                            lCurrentPFP = lPFP;

                            if (lPFP.SpreadType == PFPSpreadType.Periodic)
                            {
                                // Rebuilt for each periodic PFP from the same view; a duplicate
                                // UniqueID throws on Add and lands in the catch below.
                                SortedDictionary<string, string> lRowIncludedInView = new SortedDictionary<string, string>();
                                for (int lColumnPos = 0; lColumnPos < lDataView.Count; lColumnPos++)
                                {
                                    currentKey = ((PDSTableRow)lDataView[lColumnPos].Row).UniqueID.ToString().ToLower();
                                    lRowIncludedInView.Add(currentKey, ((PDSTableRow)lDataView[lColumnPos].Row).Calendar_ID);
                                }

                                //Init Periodic data
                                InitPeriodicHistData(lSelectedTable, lKey, lRowIncludedInView, lPFP, lPFP.Index, pDateTimeNow);

                                lPFP.HasValidData = true;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(LogInfoType.Error, "Duplicate key ('" + currentKey + "') found in InitHistData() for DataSet '" + lSelectedTable.Name + "', PFP '" + lCurrentPFP.Caption + "'. ", e);
                    }
                }
            }
            // One warning covers all rows whose missing dates were moved to Day_First.
            if (lCounter > 0)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Warning, String.Format("Periodization: {0} data rows has had start and finsh dates set to {1}", lCounter, Day_First.ToShortDateString()));
            }

            return true;
        }


        /// <summary>
        /// Repeats InitHistData's steps with the same key and the active group. It differs in two
        /// ways: the view is passed on without a null check, and exceptions in the periodic step,
        /// such as a duplicate UniqueID, are not caught here.
        /// </summary>
        private bool InitHistDataSplit(string pSplitField, DateTime pDateTimeNow)
        {
            int lCounter = 0;
            ClearPeriodization();

            for (int lTablePos = 0; lTablePos < PDSTableList.Count; lTablePos++)
            {
                ActivityCollection lActivities = new ActivityCollection();

                PDSTable lParentTable = null;

                PDSTable lSelectedTable = PDSTableList.GetPDSTable(lTablePos);

                if (lSelectedTable.PFPList.Count > 0)
                {
                    DataView lDataView = null;
                    string lFilterString = "";
                    try
                    {
                        lFilterString = ActiveFilterStrings.GetParentFilter(PDSTableList, lSelectedTable, this.PageIndex, PageField, PageValue);
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "DoHistData filters failed : " + lFilterString + " : " + e.GetCustomExceptionMessage());
                    }

                    try
                    {
                        lDataView = lSelectedTable.GetFilteredDataView(lFilterString);
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "DoHistData filters failed : " + lFilterString + " : " + e.GetCustomExceptionMessage());
                    }

                    if (lTablePos > 0 && lSelectedTable.Parent_PDS > -1)
                        lParentTable = PDSTableList.GetPDSTableByIndex(lSelectedTable.Parent_PDS);

                    lSelectedTable.ResetAllRowsWithOutFilter();
                    SetRowsWithOutFilter(lSelectedTable, lDataView);
                    lSelectedTable.ResetValidData();

                    bool lSetPeriodizer = false;

                    //Init Period setting
                    for (int lSpreadDataIndex = 0; lSpreadDataIndex < lSelectedTable.PFPList.Count; lSpreadDataIndex++)
                    {
                        PFP lPFP = lSelectedTable.PFPList[lSpreadDataIndex];
                        if (lPFP.SpreadType != PFPSpreadType.Periodic)
                        {
                            if (!lSetPeriodizer)
                            {

                                foreach (DataRowView lDataRowView in lDataView)
                                {
                                    bool lValidData = true;
                                    PDSTableRow lPDSTableRow = (PDSTableRow)lDataRowView.Row;
                                    if (lParentTable != null)
                                    {
                                        lValidData = lParentTable.GetRowsWithOutFilter(lPDSTableRow.ParentID);
                                    }
                                    lPDSTableRow.ValidData = lValidData;

                                    DateTime lStart = lPDSTableRow.Start;
                                    DateTime lFinish = lPDSTableRow.Finish;

                                    if (lStart == DateTime.MaxValue || lFinish == DateTime.MinValue)
                                    {
                                        lStart = lFinish = Day_First;
                                        lCounter++;
                                    }

                                    lActivities.Add(new PeriodizableRow(lPDSTableRow, lStart, lFinish, lPDSTableRow.Progress, lSelectedTable.PFPList.Count,
                                                                        lSpreadDataIndex, lActivities.Count, lPDSTableRow.ProfileId,
                                                                        lPDSTableRow.GetPDSTable.SpreadProfileCollection, GetLogSource()));

                                    lPDSTableRow.CalcStartAndFinishTimes(Day_First);
                                }
                                lSetPeriodizer = true;
                            }

                            lPFP.HasValidData = true;
                        }
                    }

                    // Same key form as InitHistData, so both write into the active group's engine
                    // under it.
                    ActivityKey lKey = new ActivityKey(lSelectedTable.Index, pSplitField);
                    ActivePeriodizationData.PeriodizationEngine.Periodize(lKey, lActivities, Day_First, Day_Last);

                    //Create default periodized data for cost/time/none
                    for (int lPFPIndex = 0; lPFPIndex < lSelectedTable.PFPList.Count; lPFPIndex++)
                    {
                        PFP lPFP = lSelectedTable.PFPList[lPFPIndex];

                        if (lPFP.SpreadType == PFPSpreadType.Periodic)
                        {
                            SortedDictionary<string, string> lRowIncludedInView = new SortedDictionary<string, string>();
                            for (int lColumnPos = 0; lColumnPos < lDataView.Count; lColumnPos++)
                                lRowIncludedInView.Add(((PDSTableRow)lDataView[lColumnPos].Row).UniqueID.ToString().ToLower(), ((PDSTableRow)lDataView[lColumnPos].Row).Calendar_ID);

                            //Init Periodic data
                            InitPeriodicHistData(lSelectedTable, lKey, lRowIncludedInView, lPFP, lPFP.Index, pDateTimeNow);

                            lPFP.HasValidData = true;
                        }
                    }
                }
            }
            if (lCounter > 0)
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Warning, String.Format("Periodization: {0} data rows has had start and finsh dates set to {1}", lCounter, Day_First.ToShortDateString()));
            }

            return true;
        }

        /// <summary>
        /// Marks every row of the view on the table by ID, for the GetRowsWithOutFilter lookups
        /// made by child tables. The value returned is false on every path.
        /// </summary>
        private bool SetRowsWithOutFilter(PDSTable pPDSTable, DataView pDataView)
        {
            bool lReturn = false;
            foreach (DataRowView lDataRowView in pDataView)
            {
                PDSTableRow lSelectedPDSRow = (PDSTableRow)lDataRowView.Row;
                pPDSTable.SetRowsWithOutFilter(lSelectedPDSRow.ID);
            }
            return lReturn;
        }

        /// <summary>
        /// Re-periodizes only the given rows in the active group, under key ("", table index, ""),
        /// taking the table from the first row; all rows are expected to belong to that table. A
        /// null or empty list does nothing and still gives true. Without the stored ValidMinMaxDate
        /// it logs an error and gives false.
        /// </summary>
        public bool DoCalculation(List<PDSTableRow> pPDSTableRowList, DateTimeMeasureUnit pDateTimeMeasurementUnit, List<TimeUnit> pTimeUnits
            , string pCultureName, DateTime pDateTimeNow)
        {
            if (ValidMinMaxDate)
            {
                bool lResult = true;
                Stopwatch lSW = new Stopwatch();
                lSW.Start();

                if (pPDSTableRowList != null && pPDSTableRowList.Count > 0)
                {
                    PDSTable lPDSTable = pPDSTableRowList[0].GetPDSTable;
                    ActivePeriodizationData.PeriodizationEngine.PartialPeriodize(new ActivityKey("", lPDSTable.Index, ""),
                                                                                 lPDSTable.PFPList.Count, pPDSTableRowList, GetLogSource());
                }

                lSW.Stop();

                Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("DoCalculation: {0}, {1} ms", pDateTimeMeasurementUnit, lSW.ElapsedMilliseconds));

                return (lResult);
            }
            else
            {
                Log.AddLogMessage(GetLogSource(), LogInfoType.Error, string.Format("PeriodizationEngine.DoCalculation failed: No valid Min and Max date"));
                return (false);
            }
        }

        /// <summary>
        /// Fills ActivePeriodizationData.HistTable with rows from every group: its rows are cleared
        /// first, its columns are rebuilt from pTimeDate only when pCreateHistTable is set, and
        /// each group is added under key (group name, 0, pSplitField). When columns are not
        /// rebuilt, the existing ones are kept; with none, nothing is added and a debug message is
        /// logged per group. The bool returned is false on every path.
        /// </summary>
        public bool CreateHistTableSplit(List<TimeData> pTimeDate, ArrayList pSeriesDataList, DateTimeMeasureUnit pDateTimeMeasurementUnit, string pDateTimeFormatString,
                                         bool pIsCutOff, DateTime pCurrMinDate, DateTime pCurrMaxDate, bool pCreateHistTable,
                                         string pSplitField, ValueUnit pValueUnit, bool pExcludeEmptyLists, bool pAddSummaryColumn)
        {
            bool lResult = false;

            var lSW = new Stopwatch();
            lSW.Start();

            ActivePeriodizationData.HistTable.Rows.Clear();

            if (pCreateHistTable)
            {
                ActivePeriodizationData.HistTable.TimeUnit = TimeUnit;
                ActivePeriodizationData.RotatedHistTable.TimeUnit = TimeUnit;
                ActivePeriodizationData.HistTable.AddColumns(ActivePeriodizationData.PeriodizationEngine, pTimeDate, TimeUnit);
            }

            foreach (KeyValuePair<string, PeriodizationData> pair in this)
            {
                pair.Value.RotatedHistTable.TimeUnit = TimeUnit;
                pair.Value.HistTable.TimeUnit = TimeUnit;

                if (ActivePeriodizationData.HistTable.Columns.Count > 0)
                {
                    ActivePeriodizationData.HistTable.AddObjects(pair.Value.PeriodizationEngine, pSeriesDataList
                                            , new ActivityKey(pair.Key, 0, pSplitField), pDateTimeMeasurementUnit, pDateTimeFormatString,
                                            pIsCutOff, pValueUnit, pExcludeEmptyLists, pCurrMinDate, pCurrMaxDate, false);
                    // The logged time is the total since the method started, not the time for this
                    // group.
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("FillHistTable: {0} ms", lSW.ElapsedMilliseconds));
                }
                else
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Debug, string.Format("FillHistTable Failed. No data"));
            }

            if (pAddSummaryColumn)
                ActivePeriodizationData.HistTable.AddSummaryColumn();

            return (lResult);
        }

        /// <summary>
        /// Same fill as CreateHistTableSplit but into a new HistTable whose columns are always
        /// built; the active group's HistTable keeps its rows, though every group's tables still
        /// get TimeUnit set.
        /// </summary>
        public HistTable CreateHistTableSplitCopy(List<TimeData> pTimeDate, ArrayList pSeriesDataList, DateTimeMeasureUnit pDateTimeMeasurementUnit, string pDateTimeFormatString,
                                                  bool pIsCutOff, DateTime pCurrMinDate, DateTime pCurrMaxDate,
                                                  string pSplitField, ValueUnit pValueUnit, bool pExcludeEmptyLists, bool pAddSummaryColumn)
        {
            HistTable lHistTable = new HistTable(PDSTableList, GetLogSource());
            lHistTable.TimeUnit = TimeUnit;
            lHistTable.AddColumns(ActivePeriodizationData.PeriodizationEngine, pTimeDate, TimeUnit);
            foreach (KeyValuePair<string, PeriodizationData> pair in this)
            {
                pair.Value.RotatedHistTable.TimeUnit = TimeUnit;
                pair.Value.HistTable.TimeUnit = TimeUnit;

                if (lHistTable.Columns.Count > 0)
                    lHistTable.AddObjects(pair.Value.PeriodizationEngine, pSeriesDataList
                                             , new ActivityKey(pair.Key, 0, pSplitField), pDateTimeMeasurementUnit, pDateTimeFormatString,
                                             pIsCutOff, pValueUnit, pExcludeEmptyLists, pCurrMinDate, pCurrMaxDate, false);
            }

            if (pAddSummaryColumn)
                lHistTable.AddSummaryColumn();
            return lHistTable;
        }

        /// <summary>
        /// Looks in the active group's engine for each table's collection under key (table index,
        /// "") and widens the range by each one's min and max dates.
        /// </summary>
        public void CalcCurrMinMaxDates(out DateTime pMinDate, out DateTime pMaxDate)
        {
            DateTime lMinDate = DateTime.MaxValue;
            DateTime lMaxDate = DateTime.MinValue;

            for (int lTablePos = 0; lTablePos < PDSTableList.Count; lTablePos++)
            {
                PDSTable lSelectedTable = PDSTableList.GetPDSTable(lTablePos);
                if (lSelectedTable != null)
                {
                    ActivityKey lActivityKey = new ActivityKey(lSelectedTable.Index, "");
                    // When a split field is set, it becomes the key's StringKey in place of "".
                    if (this.SplitDataList != null && this.SplitDataList.SplitField != null)
                        lActivityKey.StringKey = this.SplitDataList.SplitField;        

                    // Each collection with data widens the range, so the range returned spans all
                    // tables with data (an empty collection has no dates). With none, MaxValue and
                    // MinValue come back.
                    if (ActivePeriodizationData.PeriodizationEngine.PeriodizedDataCollections.ContainsKey(lActivityKey)
                        && ActivePeriodizationData.PeriodizationEngine.PeriodizedDataCollections[lActivityKey].Length > 0)
                    {
                        DateTime lTableMinDate, lTableMaxDate;
                        ActivePeriodizationData.PeriodizationEngine.PeriodizedDataCollections[lActivityKey].FindMinMaxDates(out lTableMinDate, out lTableMaxDate);
                        if (lTableMinDate < lMinDate) lMinDate = lTableMinDate;
                        if (lTableMaxDate > lMaxDate) lMaxDate = lTableMaxDate;
                    }
                }
            }

            pMinDate = lMinDate;
            pMaxDate = lMaxDate;
        }

        /// <summary>
        /// Describes the active filters together with the page selection.
        /// </summary>
        public string GetFilterText()
        {
            return ActiveFilterStrings.GetFilterText(PDSTableList, PageIndex, PageField, PageValue);
        }

        /// <summary>
        /// Workspace title captured by the constructor; GetLogSource returns it as the source of
        /// every log entry here except the duplicate-key message in InitHistData.
        /// </summary>
        private string gWorkSpaceName = "";

        private string GetLogSource()
        {
            return (gWorkSpaceName);
        }
    }
}
