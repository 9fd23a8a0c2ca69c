using System.Threading;
using BRAVEBEX.QA;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Proteus.Data;

namespace Proteus
{
    /// <summary>
    /// The grid of the log window: shows the messages logged (Log.Message) from the first use of this
    /// class on, kept in one list for the whole program. ColType is 1 information, 2 warning, 3 error.
    /// </summary>
    public class LogInfoGrid : GridControl
    {
        public static LogInfoDataList LogInfoDataList { get; } = new LogInfoDataList();
        static readonly SynchronizationContext gContext = SynchronizationContext.Current;
        static readonly int gThreadId = Thread.CurrentThread.ManagedThreadId;

        static LogInfoGrid()
        {
            Log.Message += (sender, e) =>
            {
                var vData = new LogInfoData(e.Source, e.Type >= LogInfoType.Error ? 3 : e.Type == LogInfoType.Warning ? 2 : 1, e.Exception == null ? e.Message : e.Message + "\r\n" + e.Exception);
                // The list is bound to grids, so entries logged on other threads are added on the UI thread.
                if (gContext != null && Thread.CurrentThread.ManagedThreadId != gThreadId)
                    gContext.Post(v => LogInfoDataList.Add(vData), null);
                else
                    LogInfoDataList.Add(vData);
            };
        }

        public LogInfoGrid()
        {
            DataSource = LogInfoDataList;
        }
    }

    public class LogInfoGridView : GridView
    {
    }
}
