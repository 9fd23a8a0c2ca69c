using System;

namespace BRAVEBEX.QA
{
	/// <summary>
	/// Level of a logged message, ordered from the least to the most severe
	/// (FileLogListener drops the messages below its threshold).
	/// Each level is spelled in several ways by the callers; the spellings of one level share its value.
	/// </summary>
	public enum LogInfoType
	{
		Trace = 0, Verbose = Trace,
		Debug = 1, DEBUG = Debug, PERFORMANCE = Debug, DRILLDOWN = Debug,
		Info = 2, INFO = Info, Information = Info, INFORM = Info, infoTopic = Info, infoBlue = Info, infoGreen = Info,
		Notification = Info, Message = Info, Hint = Info, Success = Info, Workflow = Info,
		Warning = 3, WARNING = Warning, WarningMessage = Warning,
		Error = 4, ERROR = Error, eError = Error, ERR = Error, LOGERROR = Error, ERRORINFO = Error, ERROR_MSGBOX = Error,
		DATABASE_ERROR = Error, Exception = Error, Fail = Error, infoRedError = Error,
		Fatal = 5
	}

	public delegate void MessageEventHandler(object sender, MessageEventArgs e);

	public delegate void StatusEventHandler(object sender, StatusMessageEventArgs e);
}
