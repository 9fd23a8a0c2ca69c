/*
 * Keeps, for each ActivityKey, the activities fed to a periodizer and the merged periodized data
 * they produce. Periodize appends activities and merges their results, widening the periodizer's
 * date range. PartialPeriodize later merges results for selected table rows into a key's existing
 * data. GetData reads a key's data back as timephased values. Periodize must run for a key before
 * PartialPeriodize or GetData can return anything for it.
 */
using System;
using System.Collections.Generic;

using Garlevan.Project.Timephasing;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Data
{
	public class PeriodizerEngine
	{
		public int MaxValueCount { get; set; }

		public PSPeriodizer Periodizer { get; private set; }
		public Dictionary<ActivityKey, ActivityCollection> Activities { get; private set; }

		public Dictionary<ActivityKey, PeriodizedDataCollection> PeriodizedDataCollections { get; private set; }

		public PeriodizerEngine()
			: base()
		{
			this.Activities = new Dictionary<ActivityKey, ActivityCollection>();
			this.PeriodizedDataCollections = new Dictionary<ActivityKey, PeriodizedDataCollection>();
		}

		/// <summary>
		/// Periodizer is only assigned here. The parameterless constructor leaves it unset, and its
		/// setter is private.
		/// </summary>
		public PeriodizerEngine(PSPeriodizer pPeriodizer, int pMaxValueCount)
			: base()
		{
			this.Periodizer = pPeriodizer;
			this.MaxValueCount = pMaxValueCount;
			this.Activities = new Dictionary<ActivityKey, ActivityCollection>();
			this.PeriodizedDataCollections = new Dictionary<ActivityKey, PeriodizedDataCollection>();
		}

		/// <summary>
		/// Activities are appended with AddRange, so a second call with the same activities stores
		/// them twice. A new collection is sized by the periodizer's calendar count. Results merge
		/// only when non-empty. The date range then widens, so an earlier StartDate lowers
		/// MinDateTime and a later EndDate raises MaxDateTime.
		/// </summary>
		public void Periodize(ActivityKey pKey, ActivityCollection pActivities, DateTime pMinDate, DateTime pMaxDate)
		{
			if (!this.Activities.ContainsKey(pKey))
				this.Activities[pKey] = new ActivityCollection();
			this.Activities[pKey].AddRange(pActivities);

			PeriodizedDataCollection periodizeddatacollection = this.Periodizer.Periodize(pActivities, pKey.StringKey);
			if (!this.PeriodizedDataCollections.ContainsKey(pKey))
				this.PeriodizedDataCollections[pKey] = new PeriodizedDataCollection(this.Periodizer.Calendars.Keys.Count);
			if (periodizeddatacollection.Length > 0)
				this.PeriodizedDataCollections[pKey].Merge(periodizeddatacollection);

			if (this.Periodizer.MinDateTime > periodizeddatacollection.StartDate)
				this.Periodizer.MinDateTime = periodizeddatacollection.StartDate;
			if (this.Periodizer.MaxDateTime < periodizeddatacollection.EndDate)
				this.Periodizer.MaxDateTime = periodizeddatacollection.EndDate;
		}

		/// <summary>
		/// Returns null for a key that Periodize has never seen.
		/// </summary>
		public PeriodizedDataCollection GetPeriodizedDataCollection(ActivityKey pAvtivityKey)
		{
			PeriodizedDataCollection periodizeddatacollection = null;
			if (this.PeriodizedDataCollections.ContainsKey(pAvtivityKey))
				periodizeddatacollection = this.PeriodizedDataCollections[pAvtivityKey];
			return periodizeddatacollection;
		}

		/// <summary>
		/// Rows without a LastUsedPeriodizableRow are skipped. Each remaining row adds two
		/// periodizable rows: one from its last used periodizable row's values and one from the
		/// row's current dates and progress, both sharing that row's index and profile.
		/// </summary>
		public void PartialPeriodize(ActivityKey pAvtivityKey, int pMaxValueCount, List<PDSTableRow> pPDSTableRowList, String pLogSource)
		{
			ActivityCollection activitycollection = new ActivityCollection();
			foreach (PDSTableRow pdstablerow in pPDSTableRowList)
				if (pdstablerow.LastUsedPeriodizableRow != null)
				{
					DateTime dtStart = pdstablerow.Start;
					DateTime dtFinish = pdstablerow.Finish;

					// this happens in a steps chart with a row with no dates
					if (dtStart == DateTime.MaxValue || dtFinish == DateTime.MinValue)
					{
						// Both dates are set to the range start, so the row covers a single point
						// there instead of an open range.
						dtStart = this.Periodizer.MinDateTime;
						dtFinish = this.Periodizer.MinDateTime;
					}

					PeriodizableRow periodizablerow1 = new PeriodizableRow(pdstablerow.LastUsedPeriodizableRow, pdstablerow.LastUsedPeriodizableRow.Start, pdstablerow.LastUsedPeriodizableRow.Finish, pdstablerow.LastUsedPeriodizableRow.Progress, pdstablerow.LastUsedPeriodizableRow.Index, pMaxValueCount, true, pdstablerow.LastUsedPeriodizableRow.ProfileId, pdstablerow.GetPDSTable.SpreadProfileCollection, pLogSource);
					PeriodizableRow periodizablerow2 = new PeriodizableRow(pdstablerow, dtStart, dtFinish, pdstablerow.Progress, pdstablerow.LastUsedPeriodizableRow.Index, pdstablerow.LastUsedPeriodizableRow.Index2, pMaxValueCount, pdstablerow.LastUsedPeriodizableRow.ProfileId, pdstablerow.GetPDSTable.SpreadProfileCollection, pLogSource);
					activitycollection.Add((IPeriodizable)periodizablerow1);
					activitycollection.Add((IPeriodizable)periodizablerow2);
					if (this.Activities.ContainsKey(pAvtivityKey))
					{
						ActivityCollection activitycollection1 = this.Activities[pAvtivityKey];
						// Replaces the stored activity at Index2 with the new one, but only when
						// the key already has activities.
						activitycollection1[pdstablerow.LastUsedPeriodizableRow.Index2] = (IPeriodizable)periodizablerow2;
					}
				}
			// When the key was never periodized, the activities built above are discarded.
			PeriodizedDataCollection periodizeddatacollection = this.GetPeriodizedDataCollection(pAvtivityKey);
			if (periodizeddatacollection != null)
				periodizeddatacollection.Merge(this.Periodizer.Periodize(activitycollection, pAvtivityKey.StringKey));
		}

		/// <summary>
		/// Returns an empty collection when the key has no data. pTimeUnit.GetFirstDayInPeriod is
		/// passed as the delegate for period start dates.
		/// </summary>
		public TimephasedDataCollection GetData(int pIndex, ActivityKey pAvtivityKey, string pSplitValue, bool pDivideByHoursPerDay, bool pAccumulated, BaseTimeUnit pTimeUnit)
		{
			TimephasedDataCollection timephaseddatacollection = new TimephasedDataCollection();
			PeriodizedDataCollection periodizeddatacollection = this.GetPeriodizedDataCollection(pAvtivityKey);
			if (periodizeddatacollection != null && periodizeddatacollection.Length > 0)
				timephaseddatacollection = this.Periodizer.GetData(periodizeddatacollection, pIndex, pSplitValue, pDivideByHoursPerDay, pAccumulated, new Garlevan.Project.Timephasing.Periodizer.CalculatePeriodStartDelegate(pTimeUnit.GetFirstDayInPeriod));
			return timephaseddatacollection;
		}
	}
}
