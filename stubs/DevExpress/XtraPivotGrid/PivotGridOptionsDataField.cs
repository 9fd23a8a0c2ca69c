// Stand-in for DevExpress PivotGridOptionsDataField: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotGridOptionsDataField
    {
        readonly PivotGridControl owner;
        PivotDataArea area = PivotDataArea.None;
        internal PivotGridOptionsDataField(PivotGridControl owner) { this.owner = owner; }
        public PivotDataArea Area { get => area; set { area = value; owner.LayoutChanged(); } }
    }
}
