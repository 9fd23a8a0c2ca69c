// Stand-in for DevExpress PivotCustomizationFieldsTree: only the members this code calls.
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid.Customization
{
    public class PivotCustomizationFieldsTree : PivotCustomizationFieldsTreeBase
    {
        readonly CustomizationFormFields fields;
        /// <summary>
        /// The data argument is ignored in this stub.
        /// </summary>
        public PivotCustomizationFieldsTree(CustomizationFormFields fields, PivotGridData data) { this.fields = fields; }
        protected virtual void AddNode(PivotCustomizationTreeNodeBase node) => Nodes.Add(node);
        internal override void Populate()
        {
            Nodes.Clear();
            foreach (PivotGridField field in fields) AddNode(new PivotCustomizationTreeNodeBase(field));
        }
    }
}
