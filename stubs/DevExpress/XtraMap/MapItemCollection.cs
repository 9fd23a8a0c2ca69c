// Stand-in for DevExpress MapItemCollection: only the members this code calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraMap
{
    public class MapItemCollection : Collection<MapItem>
    {
        readonly MapItemStorage owner;
        internal MapItemCollection(MapItemStorage owner) { this.owner = owner; }
        public void AddRange(IEnumerable<MapItem> items) { foreach (MapItem i in items) Add(i); }
        /// <summary>
        /// Empty in this stub, unlike DevExpress, which defers map updates until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        protected override void InsertItem(int index, MapItem item) { base.InsertItem(index, item); item.Storage = owner; }
        protected override void SetItem(int index, MapItem item) { base.SetItem(index, item); item.Storage = owner; }
    }
}
