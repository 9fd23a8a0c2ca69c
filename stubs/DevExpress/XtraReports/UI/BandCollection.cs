// Stand-in for DevExpress BandCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public class BandCollection : Collection<Band>
    {
        readonly XtraReportBase owner;
        public BandCollection(XtraReportBase owner) { this.owner = owner; }
        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }
        protected override void InsertItem(int index, Band item) { item.Parent = owner; base.InsertItem(index, item); }
        protected override void RemoveItem(int index) { this[index].Parent = null; base.RemoveItem(index); }
        public Band this[BandKind kind] { get { foreach (var b in this) if (b.BandKind == kind) return b; return null; } }
        public Band this[string name] { get { foreach (var b in this) if (b.Name == name) return b; return null; } }
        public Band GetBandByType(System.Type type) { foreach (var b in this) if (type.IsInstanceOfType(b)) return b; return null; }
    }
}
