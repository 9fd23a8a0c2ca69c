/*
 * Holds one link between two network nodes, with a lag and a flag for the reverse pass, plus two
 * dictionary types keyed by object whose ToString writes one line per stored node or link.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Network
{
	internal class QSNetworkLink
	{
		public string Key = null;
		public QSNetworkNode Nd1 = null;
		public QSNetworkNode Nd2 = null;
		public double Lag = 0.0;
		public bool IgnoreOnReversePass = false;
		public PDSTableRow SourceRow = null;

		private void Clear()
		{
			Nd1 = null;
			Nd2 = null;
		}
		public override string ToString()
		{
			return String.Format("Link '{0}' - Lag: {1}, IgnoreOnReversePass: {2}",
				Key, Lag, IgnoreOnReversePass);
		}
	}
	internal class QSNetworkNodes : Dictionary<Object, QSNetworkNode>
	{
		public override string ToString()
		{
			string lString = "";
			// Lines follow the dictionary's enumeration order, and an empty dictionary gives an
			// empty string.
			foreach(QSNetworkNode lNetworkNode in Values)
				lString += lNetworkNode.ToString() + "\r\n";
			return lString;
		}
	}
	internal class QSNetworkLinks : Dictionary<Object, QSNetworkLink>
	{
		public override string ToString()
		{
			string lString = "";
			foreach(QSNetworkLink lNetworkLink in Values)
				lString += lNetworkLink.ToString() + "\r\n";
			return lString;
		}
	}
}
