using System;

namespace Proteus.Data
{
	/// <summary>
	/// This object corresponds to a PPM Gantt Chart, Steps chart or Completion Report.
	/// </summary>
	public class GanttInfo
	{
		public int Index
		{
			get
			{
				return this.gIndex;
			}
		}
		private int gIndex = -1;

		/// <summary>
		/// The index is fixed at construction and is the lookup key in GanttInfoList.
		/// </summary>
		public GanttInfo(int pIndex)
		{
			this.gIndex = pIndex;
		}
	}
}
