/*
 * A list of GanttInfo entries looked up by Index through a linear search. FindOrAdd creates an
 * entry when none is found, and MaxUsedIndex tracks the highest index it has created, starting at
 * -1.
 */
using System;
using System.Collections.Generic;

namespace Proteus.Data
{
	public class GanttInfoList : List<GanttInfo>
	{
		private GanttInfo Find(int pIndex)
		{
			GanttInfo GanttInfo = null;
			foreach (GanttInfo item in this)
			{
				if (item.Index == pIndex)
				{
					GanttInfo = item;
					break;
				}
			}
			return GanttInfo;
		}

		public GanttInfo FindOrAdd(int pIndex)
		{
			GanttInfo ci = Find(pIndex);

			if (ci == null)
			{
				ci = new GanttInfo(pIndex);

				// Only entries created here update the maximum. Items added with List.Add directly
				// bypass it.
				if (pIndex > gMaxUsedIndex)
					gMaxUsedIndex = pIndex;

				Add(ci);
			}
			return ci;
		}
		public int MaxUsedIndex
		{
			get
			{
				return this.gMaxUsedIndex;
			}
		}
		private int gMaxUsedIndex = -1;
	}
}
