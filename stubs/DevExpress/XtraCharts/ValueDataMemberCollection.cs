// Stand-in for DevExpress ValueDataMemberCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraCharts
{
    /// <summary>The data members a bound series reads its point values from.</summary>
    public class ValueDataMemberCollection : Collection<string>
    {
        readonly SeriesBase owner;
        internal ValueDataMemberCollection(SeriesBase owner) { this.owner = owner; }
        /// <summary>The members, in place of those set before (a rebuilt series names its value columns again).</summary>
        public void AddRange(string[] members) { Clear(); foreach (string m in members) Add(m); }
        protected override void InsertItem(int index, string item) { base.InsertItem(index, item); owner.dirty = true; }
        protected override void SetItem(int index, string item) { base.SetItem(index, item); owner.dirty = true; }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.dirty = true; }
        protected override void ClearItems() { base.ClearItems(); owner.dirty = true; }
    }
}
