using System;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Data
{
    /// <summary>
    /// The periodization of one split group (the empty key is the whole data): its engine with the
    /// periodized values and the tables built from them.
    /// </summary>
    public class PeriodizationData
    {
        public PeriodizationEngine PeriodizationEngine { get; private set; }
        public RotatedHistTable RotatedHistTable { get; private set; }
        public HistTable HistTable { get; set; }

        /// <summary>
        /// Builds the engine on the data set's periodizer with the workspace's calendar settings, and
        /// empty tables over the data set's tables. Log messages are tagged with the workspace title.
        /// </summary>
        public void Init(MainDataSet pMainDataSet, Workspace pWorkspace, bool pValidMinMaxDate, ActiveFilterStringList pActiveFilterStrings,
                         CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue)
        {
            PeriodizationEngine = new PeriodizationEngine(pMainDataSet.Periodizer, 0, pWorkspace.Title, pValidMinMaxDate, pMainDataSet.PDSTableList,
                pMainDataSet.PeriodicTableList, pMainDataSet.SpreadProfileCollection, pWorkspace.CultureName, pWorkspace.GetFirstDayOfWeek(),
                pWorkspace.WorkHrsPerDay, pWorkspace.DefaultNonWorkingDays, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime,
                pWorkspace.CutoffRule, pPageIndex, pPageField, pPageValue);
            RotatedHistTable = new RotatedHistTable(pMainDataSet.PDSTableList, pWorkspace.Title);
            HistTable = new HistTable(pMainDataSet.PDSTableList, pWorkspace.Title);
        }
    }
}
