using System.Data;

namespace Proteus
{
    /// <summary>
    /// A changed table row passed on by a PDS grid; RedrawGantt tells whether the change moves Gantt bars.
    /// </summary>
    public class QSDataRowChangeEventArgs : DataRowChangeEventArgs
    {
        public bool RedrawGantt { get; private set; }

        public QSDataRowChangeEventArgs(DataRowChangeEventArgs pArgs, bool pRedrawGantt)
            : base(pArgs.Row, pArgs.Action)
        {
            RedrawGantt = pRedrawGantt;
        }
    }

    public delegate void QSCellValueChangedEventHandler(object sender, QSDataRowChangeEventArgs e);
}
