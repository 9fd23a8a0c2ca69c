using DevExpress.XtraPivotGrid;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The pivot field properties window: the pivot grid's fields, pField picked first.
    /// </summary>
    public class PivotGridPropertyForm : PropertyListForm
    {
        public PivotGridPropertyForm(PivotGridFieldCollection pFields, PivotGridField pField)
            : base("Field Properties", pFields, pField)
        {
        }
    }
}
