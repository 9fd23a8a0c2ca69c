using System;
using System.Linq;

namespace BRAVEBEX.QA
{
	/// <summary>
	/// All base event argument classes inherit from this one.
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		
		/// <summary>
		/// Source of the log (usually the Function), empty if unknown
		/// </summary>
		public string Source { get; set; }

		
		/// <summary>
		/// Type of the message logged
		/// </summary>
		public LogInfoType Type { get; set; }
		
		/// <summary>
		/// Log message
		/// </summary>
		public string Message { get; set; }
		
		/// <summary>
		/// Exception encountered, null if none
		/// </summary>
		public Exception Exception { get; set; }
	}
}
