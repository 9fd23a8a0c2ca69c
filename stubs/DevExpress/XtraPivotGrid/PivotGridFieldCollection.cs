// Stand-in for DevExpress PivotGridFieldCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraPivotGrid
{
    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        readonly PivotGridControl owner;
        internal PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }
        /// <summary>The field with this field name, else the one with this name.</summary>
        public PivotGridField this[string fieldName] => this.FirstOrDefault(f => f.FieldName == fieldName) ?? this.FirstOrDefault(f => f.Name == fieldName);
        protected override void InsertItem(int index, PivotGridField item) { base.InsertItem(index, item); item.PivotGrid = owner; owner.LayoutChanged(); }
        protected override void RemoveItem(int index) { this[index].PivotGrid = null; base.RemoveItem(index); owner.LayoutChanged(); }
        protected override void ClearItems() { foreach (PivotGridField f in this) f.PivotGrid = null; base.ClearItems(); owner.LayoutChanged(); }
    }
}
