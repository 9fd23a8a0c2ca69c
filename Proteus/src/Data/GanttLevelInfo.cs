/*
 * Holds the settings for one level, identified by the index passed to the constructor. The string
 * settings start as empty strings rather than null. Gantt_AllowUpdate and CreatedColumns start
 * false. The limitation action and type default to Stopsign and LimitToStartAndFinishBounds.
 * Nothing in this class sets or checks these values.
 */
using System;

namespace Proteus.Data
{
	/// <summary>
	/// This object corresponds to a grid level of a Completion Report column
	/// or an editable column of a Gantt Chart or Steps Chart.
	/// </summary>
	public class GanttLevelInfo
	{
		public int Index
		{
			get
			{
				return this.gIndex;
			}
		}
		/// <summary>
		/// Pass in the index from the database.
		/// </summary>
		/// <param name="pIndex"></param>
		public GanttLevelInfo(int pIndex)
		{
			this.gIndex = pIndex;
		}
		/// <summary>
		/// The -1 initializer is always replaced by the constructor, and Index has no setter, so a
		/// level's index never changes after creation.
		/// </summary>
		private int gIndex = -1;



		/// <summary>
		/// These string settings default to "", so readers can compare them or test their length
		/// without a null check.
		/// </summary>
		public String Column_UniqueID
		{
			get { return this.gColumn_UniqueID; }
			set { this.gColumn_UniqueID = value; }
		}
		private String gColumn_UniqueID = "";

		public String Column_Start
		{
			get { return this.gColumn_Start; }
			set { this.gColumn_Start = value; }
		}
		private String gColumn_Start = "";

		public String Column_Finish
		{
			get { return this.gColumn_Finish; }
			set { this.gColumn_Finish = value; }
		}
		private String gColumn_Finish = "";

		public String Column_Progress
		{
			get { return this.gColumn_Progress; }
			set { this.gColumn_Progress = value; }
		}
		private String gColumn_Progress = "";

		public String Column_Description
		{
			get { return this.gColumn_Description; }
			set { this.gColumn_Description = value; }
		}
		private String gColumn_Description = "";


		/// <summary>
		/// Off unless a caller turns it on.
		/// </summary>
		public Boolean Gantt_AllowUpdate
		{
			get { return this.gGantt_AllowUpdate; }
			set { this.gGantt_AllowUpdate = value; }
		}
		private Boolean gGantt_AllowUpdate = false;

		public String Gantt_Column_EarliestStart
		{
			get { return this.gGantt_Column_EarliestStart; }
			set { this.gGantt_Column_EarliestStart = value; }
		}
		private String gGantt_Column_EarliestStart = "";

		public String Gantt_Column_LatestFinish
		{
			get { return this.gGantt_Column_LatestFinish; }
			set { this.gGantt_Column_LatestFinish = value; }
		}
		private String gGantt_Column_LatestFinish = "";

		public String Gantt_Column_ExecuteSQL
		{
			get { return this.gGantt_Column_ExecuteSQL; }
			set { this.gGantt_Column_ExecuteSQL = value; }
		}
		private String gGantt_Column_ExecuteSQL = "";

		public BRAVEBEX.Proteus.Configuration.Data.UpdateLimitationActionType GanttLimitationAction
		{
			get { return this.gGantt_LimitationAction; }
			set { this.gGantt_LimitationAction = value; }
		}
		/// <summary>
		/// An instance keeps Stopsign unless the setter is called.
		/// </summary>
		private BRAVEBEX.Proteus.Configuration.Data.UpdateLimitationActionType gGantt_LimitationAction = BRAVEBEX.Proteus.Configuration.Data.UpdateLimitationActionType.Stopsign;

		public BRAVEBEX.Proteus.Configuration.Data.UpdateLimitiationType GanttLimitationType
		{
			get { return this.gGantt_LimitationType; }
			set { this.gGantt_LimitationType = value; }
		}
		/// <summary>
		/// An instance keeps LimitToStartAndFinishBounds unless the setter is called.
		/// </summary>
		private BRAVEBEX.Proteus.Configuration.Data.UpdateLimitiationType gGantt_LimitationType = BRAVEBEX.Proteus.Configuration.Data.UpdateLimitiationType.LimitToStartAndFinishBounds;

		/// <summary>
		/// A flag for callers to record that something has been done for this level. Nothing in
		/// this class sets it.
		/// </summary>
		public Boolean CreatedColumns
		{
			get { return this.bCreatedColumns; }
			set { this.bCreatedColumns = value; }
		}
		private Boolean bCreatedColumns = false;


	}
}
