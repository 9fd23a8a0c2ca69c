/*
 * A list of GanttLevelInfo looked up by Index through a linear search. FindOrAdd returns an
 * existing level or appends a new one, so each index appears only once as long as levels are added
 * only through FindOrAdd.
 */
using System;
using System.Collections.Generic;

namespace Proteus.Data
{
	public class GanttLevelInfoList : List<GanttLevelInfo>
	{
		private GanttLevelInfo Find(int pIndex)
		{
			GanttLevelInfo GanttLevelInfo = null;
			foreach (GanttLevelInfo item in this)
			{
				if (item.Index == pIndex)
				{
					GanttLevelInfo = item;
					break;
				}
			}
			return GanttLevelInfo;
		}

		public GanttLevelInfo FindOrAdd(int pIndex)
		{
			GanttLevelInfo ci = Find(pIndex);

			if (ci == null)
			{
				ci = new GanttLevelInfo(pIndex);

				Add(ci);
			}
			return ci;
		}
	}
}
