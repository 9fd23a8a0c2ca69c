using System;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus
{
	/// <summary>
	/// The chart of one histogram page: periodic and accumulated series per time unit, all from PeriodizationEngineChartControl.
	/// </summary>
	public class HistogramChartControl : PeriodizationEngineChartControl
	{
		public HistogramChartControl(MainDataSet pMainDataSet, Workspace pWorkspace, bool pValidMinMaxDate, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue) : base(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, pPageIndex, pPageField, pPageValue)
		{
		}
	}
}
