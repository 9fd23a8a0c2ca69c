// Stand-in for DevExpress PivotCustomizationTreeNodeBase: only the members this code calls.
namespace DevExpress.XtraPivotGrid.Customization
{
    public class PivotCustomizationTreeNodeBase
    {
        public PivotCustomizationTreeNodeBase(PivotGridField field) { Field = field; }
        public PivotGridField Field { get; }
        public override string ToString() => Field + " (" + (Field.Visible ? Field.Area.ToString() : "Hidden") + ")";
    }
}
