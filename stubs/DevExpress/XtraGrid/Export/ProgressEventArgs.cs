// Stand-in for DevExpress ProgressEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Export
{
    public class ProgressEventArgs : System.EventArgs
    {
        public ProgressEventArgs(ExportPhase phase, int position) { Phase = phase; Position = position; }
        public ExportPhase Phase { get; }
        public int Position { get; }
    }
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
