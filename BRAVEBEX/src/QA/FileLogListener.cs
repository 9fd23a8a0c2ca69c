using System;
using System.IO;

namespace BRAVEBEX.QA
{
	/// <summary>
	/// Listener that log data in a specific file
	/// </summary>
	public class FileLogListener
	{
		/// <summary>
		/// Listener that log data in a specific file
		/// </summary>
		/// <param name="pThresholdLevel">Threshold level.</param>
		/// <param name="pPath">Path of the file.</param>
		public FileLogListener(LogInfoType pThresholdLevel, string pPath)
		{
			// Creates or truncates the file at construction, so each listener starts from an empty
			// file; this throws if the path is invalid or not writable.
			File.Create(pPath).Close();
			ThresholdLevel = pThresholdLevel;
			Path = pPath;
			// Subscribes to the static Log event with no matching unsubscribe, so the listener is
			// kept alive and writing for the life of the process.
			Log.Message += Log_Message;
		}

		/// <summary>
		/// Listener that log data in a specific file
		/// </summary>
		/// <param name="pPath">Path of the file.</param>
		public FileLogListener(string pPath) : this(LogInfoType.INFO,pPath) { }

		/// <summary>
		/// Throws Messages in the file that are above threshold level
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Log_Message(object sender, MessageEventArgs e)
		{
			try
			{
				// Comparison relies on the numeric order of LogInfoType: values below the
				// threshold are dropped.
				if (e.Type < ThresholdLevel) return; //filtered

				//NB: very often it's the Excel (so a singleton) that will log
				//so, one nedds to place a lock. Problem: our tasks are asynchronous, thus
				//they can try  to log at the same time =>> need to lock the writing
				lock (gLockObject)
				{
					// The lock is static, so all listeners in the process are serialized, even
					// those writing to different files.
					File.AppendAllText(Path, string.Format("{0:yyyy-MM-dd (HH:mm:ss)} - {1} - {2}\r\n", DateTime.Now, e.Type, e.Message));

					// Indents every line of the exception text with a tab so it stays grouped
					// under its log line.
					if (e.Exception != null) File.AppendAllText(Path, string.Format("EXCEPTION:\r\n\t{0}\r\n\r\n", e.Exception.ToString().Replace("\r\n", "\r\n\t")));
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Path of the log file.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Messages below this level will be ignore.
		/// </summary>
		public LogInfoType ThresholdLevel { get; set; }

		/// <summary>
		/// NB: very often it's the Excel (so a singleton) that will log
		/// so, one nedds to place a lock. Problem: our tasks are asynchronous, thus
		/// they can try  to log at the same time =>> need to lock the writing.
		/// </summary>
		static object gLockObject = new object();
	}
}
