/*
 * Holds one node of the network, with four computed dates (early and late start and finish), two
 * target dates, forward and reverse link lists and flags for whether each pass is complete.
 * UseLateDates picks which pair of dates StartDate and FinishDate report. A separate comparer
 * orders nodes by start date for untyped sorts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Network
{
	internal class QSNetworkNode
	{
		public object Key = null;
		public double WorkDays = 0.0;
		public DateTime StartDate
		{
			get
			{
				if(UseLateDates)
					return dtLateStart;
				else
					return dtEarlyStart;
			}
		}
		public DateTime FinishDate
		{
			get
			{
				if(UseLateDates)
					return dtLateFinish;
				else
					return dtEarlyFinish;
			}
		}
		public DateTime dtEarlyStart, dtEarlyFinish, dtLateStart, dtLateFinish, dtTargetEarlyStart, dtTargetLateFinish;
		public List<QSNetworkLink> Links_Forw = new List<QSNetworkLink>();
		public List<QSNetworkLink> Links_Rev = new List<QSNetworkLink>();
		public bool ForwardPassComplete = false;
		public bool BackwardPassComplete = false;
		public bool IsInTargetPath = false;
		public bool HasTargetDates = false;
		public bool UseLateDates = false;
		/// <summary>
		/// Both flags start as true, so ToString shows a new node as "Initiator Terminator".
		/// </summary>
		public bool Terminator = true;
		public bool Initiator = true;
		public PDSTableRow SourceRow = null;

		public override string ToString()
		{
			return String.Format("Node '{0}' -  Early: ({1:d}-{2:d}), Late: ({3:d} - {4:d}), Type: {5}, InTargetPath: {6}, UseLateDates: {7}",
				Key, dtEarlyStart, dtEarlyFinish, dtLateStart, dtLateFinish,
				(Initiator ? "Initiator " : "") + (Terminator ? "Terminator" : ""),
				IsInTargetPath.ToString(), UseLateDates.ToString());
		}
	}
	public class QSNetworkNodeComparer : System.Collections.IComparer
	{
		int IComparer.Compare( Object pFirst, Object pSecond )
		{
			QSNetworkNode lFirstNode = (QSNetworkNode) pFirst;
			QSNetworkNode lSecondNode = (QSNetworkNode) pSecond;
			// Each node is ranked by its early start unless that is still DateTime.MinValue or
			// UseLateDates is set; in those cases its late start is used. For example, a node with
			// no early start sorts by its late start. Both arguments must be QSNetworkNode, or the
			// casts throw.
			int retval = System.Collections.Comparer.Default.Compare(!lFirstNode.dtEarlyStart.Equals(DateTime.MinValue) && !lFirstNode.UseLateDates ? lFirstNode.dtEarlyStart : lFirstNode.dtLateStart, !lSecondNode.dtEarlyStart.Equals(DateTime.MinValue) && !lSecondNode.UseLateDates ? lSecondNode.dtEarlyStart : lSecondNode.dtLateStart);
			return retval;
		}
	}
}
