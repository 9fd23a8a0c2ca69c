// Stand-in for DevExpress SeriesPointCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>A series' points; a change redraws the chart of the series.</summary>
    public class SeriesPointCollection : ChartCollectionBase<SeriesPoint>
    {
        readonly Series owner;
        internal SeriesPointCollection(Series owner) { this.owner = owner; }
        protected override void InsertItem(int index, SeriesPoint item) { base.InsertItem(index, item); owner.Owner?.Invalidate(); }
        protected override void SetItem(int index, SeriesPoint item) { base.SetItem(index, item); owner.Owner?.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Owner?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); owner.Owner?.Invalidate(); }
    }
}
