// Stand-in for DevExpress SeriesCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>The chart's series; each added series learns its chart (for the chart's DataSource); a change redraws the chart.</summary>
    public class SeriesCollection : NamedChartCollection<Series>
    {
        readonly Native.Chart owner;
        public SeriesCollection(Native.Chart owner) { this.owner = owner; }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void Swap(int index1, int index2) { Series s = this[index1]; SetItem(index1, this[index2]); SetItem(index2, s); }
        protected override void InsertItem(int index, Series item) { base.InsertItem(index, item); item.Owner = owner; item.dirty = true; owner.Invalidate(); }
        protected override void SetItem(int index, Series item) { base.SetItem(index, item); item.Owner = owner; item.dirty = true; owner.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); owner.Invalidate(); }
    }
}
