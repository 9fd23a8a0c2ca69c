using System;

namespace BRAVEBEX.QA
{
	/// <summary>
	/// Class used to put a message on the status bar
	/// </summary>
	public class StatusMessageEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StatusMessageEventArgs"/> class.
		/// </summary>
		public StatusMessageEventArgs()
		{
			// Default of -1 so arguments created without setting Timeout behave like the
			// no-timeout overload of SetStatusBarText.
			Timeout = -1;
		}
		
		/// <summary>
		/// Content of the message
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Timeout to put a message on the status bar (-1 to prevent restauration, but don't clean the field after).
		/// </summary>
		public int Timeout { get; set; }
	}
}
