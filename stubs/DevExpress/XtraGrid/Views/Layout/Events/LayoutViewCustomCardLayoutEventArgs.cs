// Stand-in for DevExpress LayoutViewCustomCardLayoutEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewCustomCardLayoutEventArgs : System.EventArgs
    {
        public LayoutViewCustomCardLayoutEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        /// <summary>
        /// Differences added here are dropped by empty stub methods; DevExpress applies them to the
        /// card.
        /// </summary>
        public LayoutViewCardDifferences CardDifferences { get; } = new LayoutViewCardDifferences();
    }
    public delegate void LayoutViewCustomCardLayoutEventHandler(object sender, LayoutViewCustomCardLayoutEventArgs e);
}
