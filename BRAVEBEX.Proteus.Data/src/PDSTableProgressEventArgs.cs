/*
 * Carries a numeric progress value and status text as event arguments.
 */
using System;

namespace BRAVEBEX.Proteus.Data.Data
{
	public class PDSTableProgressEventArgs : EventArgs
	{
		public double Progress { get; set; }
		public string Status { get; set; }

		public PDSTableProgressEventArgs()
		{
		}
	}
}
