using System;
using System.Linq;

namespace BRAVEBEX.QA
{
	/// <summary>
	/// Class responsible to log messages anywhere in the program.
	/// It also raises events so listeners can track the messages logged.
	/// </summary>
	public class Log
	{
		/// <summary>
		/// Lazily created by Current on first use; the check-then-create is not locked, so two
		/// threads racing here could each build an instance and one set of subscriptions would be
		/// lost.
		/// </summary>
		private static Log gLog;

		private event MessageEventHandler PrivateLogMessage;
		private event MessageEventHandler PrivateTraceMessage;
		private event StatusEventHandler PrivateStatusMessage;

		/// <summary>
		/// All static subscribe/raise calls go through this single instance, so subscribers and
		/// senders meet on the same private events.
		/// </summary>
		private static Log Current
		{
			get
			{
				if (gLog == null) gLog = new Log();
				return gLog;
			}
		}
		
		/// <summary>
		/// Event raised when a message is logged.
		/// (Only message passed to the "AddLogMessage" are catch (not trace ones)
		/// </summary>
		public static event MessageEventHandler Message
		{
			// Subscribing creates the shared instance if needed; handlers stay attached for the
			// process lifetime unless removed.
			add { Current.PrivateLogMessage += value; }
			remove { Current.PrivateLogMessage -= value; }
		}
		
		/// <summary>
		/// Event raised when a trace message is sent
		/// (w/o exception though)
		/// </summary>
		public static event MessageEventHandler TraceMessage
		{
			add { Current.PrivateTraceMessage += value; }
			remove { Current.PrivateTraceMessage -= value; }
		}
		
		/// <summary>
		/// Event raised whan user wants to show information on the status bar
		/// </summary>
		public static event StatusEventHandler StatusMessage
		{
			add { Current.PrivateStatusMessage += value; }
			remove { Current.PrivateStatusMessage -= value; }
		}

		/// <summary>
		/// Use this method to add a message to our log files.
		/// Its type default to "Info" and no exception generated (for trace or debug, one need to use the other methods)
		/// </summary>
		/// <param name="pMessage">Content of the message to log.</param>
		public static void AddLogMessage(string pMessage)
		{
			// Delegates with a null exception and, further down, an empty source, so every
			// overload ends in the four-argument version.
			AddLogMessage(LogInfoType.INFO, pMessage, null);
		}

		/// <summary>
		/// Adds the log message.
		/// </summary>
		/// <param name="pType">Type of the p.</param>
		/// <param name="pMessage">The p message.</param>
		public static void AddLogMessage(LogInfoType pType, string pMessage)
		{
			AddLogMessage(pType, pMessage, null);
		}

		/// <summary>
		/// Use this method to add a message from a specific source to our log files.
		/// Its type default to "Info" and no exception generated (for trace or debug, one need to use the other methods)
		/// </summary>
		/// <param name="pSource">Source.</param>
		/// <param name="pMessage">Content of the message to log.</param>
		public static void AddLogMessage(string pSource, LogInfoType pType, string pMessage)
		{
			AddLogMessage(pSource, pType, pMessage, null);
		}

		/// <summary>
		/// Adds the log message.
		/// </summary>
		/// <param name="pType">Type of the p.</param>
		/// <param name="pMessage">The p message.</param>
		/// <param name="pException">The p exception.</param>
		public static void AddLogMessage(LogInfoType pType, string pMessage, Exception pException)
		{
			AddLogMessage("", pType, pMessage, pException);
		}

		
		/// <summary>
		/// Adds the log message.
		/// </summary>
		/// <param name="pSource">Source.</param>
		/// <param name="pType">Type of the p.</param>
		/// <param name="pMessage">The p message.</param>
		/// <param name="pException">The p exception.</param>
		public static void AddLogMessage(string pSource, LogInfoType pType, string pMessage, Exception pException)
		{
			// Raised synchronously on the caller's thread; a handler that throws propagates back
			// into the logging call.
			Current.OnMessage( new MessageEventArgs() { Source = pSource, Type = pType , Message = pMessage, Exception = pException} );
		}

		/// <summary>
		/// Adds the trace message.
		/// </summary>
		/// <param name="pType">Type of the p.</param>
		/// <param name="pMessage">The p message.</param>
		public static void AddTraceMessage(LogInfoType pType, string pMessage)
		{
			AddTraceMessage(pType,pMessage,null);
		}

		/// <summary>
		/// Adds the trace message.
		/// </summary>
		/// <param name="pType">Type of the p.</param>
		/// <param name="pMessage">The p message.</param>
		/// <param name="pException">The p exception.</param>
		public static void AddTraceMessage(LogInfoType pType, string pMessage, Exception pException)
		{
			// Trace arguments carry no Source, so listeners see it as null here rather than the
			// empty string used for log messages.
			Current.OnTraceMessage( new MessageEventArgs() { Type = pType, Message = pMessage, Exception = pException } );
		}

		/// <summary>
		/// Sets the status bar text.
		/// </summary>
		/// <param name="pStatus">Content of the text (can be empty to clean the field).</param>
		public static void SetStatusBarText(string pStatus)
		{
			// -1 is passed as the timeout, the same value StatusMessageEventArgs uses by default.
			SetStatusBarText(pStatus, -1);
		}

		/// <summary>
		/// Sets the status bar text.
		/// </summary>
		/// <param name="pStatus">The p status.</param>
		/// <param name="pTimeout">The p timeout.</param>
		public static void SetStatusBarText(string pStatus, int pTimeout)
		{
			Current.OnStatusMessage(new StatusMessageEventArgs() { Message = pStatus, Timeout = pTimeout });
		}

		/// <summary>
		/// Triggers Message event
		/// </summary>
		/// <param name="pArgs"></param>
		protected virtual void OnMessage(MessageEventArgs pArgs)
		{
			// The null check covers the case of no subscribers; the field is read twice, so an
			// unsubscribe on another thread between the check and the call is not guarded.
			if (PrivateLogMessage != null) PrivateLogMessage(this, pArgs);
		}

		/// <summary>
		/// Triggers trace message event
		/// </summary>
		/// <param name="pArgs"></param>
		protected virtual void OnTraceMessage(MessageEventArgs pArgs)
		{
			if (PrivateTraceMessage != null) PrivateTraceMessage(this, pArgs);
		}

		/// <summary>
		/// Triggers message event
		/// </summary>
		/// <param name="pArgs"></param>
		protected virtual void OnStatusMessage(StatusMessageEventArgs pArgs)
		{
			if (PrivateStatusMessage != null) PrivateStatusMessage(this, pArgs);
		}

		/// <summary>
		/// Method called to get the name of the default log file.
		/// </summary>
		/// <returns></returns>
		public static string GetLogFile()
		{
			return GetLogFile(System.Windows.Forms.Application.ProductName);
		}

		/// <summary>
		/// Method called to get the name of the default log file.
		/// </summary>
		/// <param name="pProductName">Name of the product.</param>
		/// <returns></returns>
		public static string GetLogFile(string pProductName)
		{
			// Both date and time are formatted from the same DateTime.Now, so a call at 14:03:07
			// on a given day yields a name like Product_Log_yyyyMMdd_140307.txt in the temp
			// folder; two calls in the same second give the same name.
			return System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("{0}_Log_{1:yyyyMMdd}_{1:HHmmss}.txt", pProductName, DateTime.Now));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Log"/> class.
		/// </summary>
		public Log()
		{
		}
	}
}
