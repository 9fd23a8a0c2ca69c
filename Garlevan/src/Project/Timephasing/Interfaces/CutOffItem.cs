/*
 * Holds a serializable pair of start and end dates, which are set in the constructor and can be
 * changed afterwards.
 */
using System;

namespace Garlevan.Project.Timephasing.Interfaces 
{
	[Serializable]
	public class CutOffItem : ICutOffItemInterface
	{
		public CutOffItem(DateTime pStart, DateTime pEnd) 
		{
			Start = pStart;
			End = pEnd;
		}

		public DateTime Start { get; set; }
		public DateTime End { get; set; }
	}
}
