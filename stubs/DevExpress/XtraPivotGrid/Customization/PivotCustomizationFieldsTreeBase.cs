// Stand-in for DevExpress PivotCustomizationFieldsTreeBase: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraPivotGrid.Customization
{
    public class PivotCustomizationFieldsTreeBase
    {
        internal List<PivotCustomizationTreeNodeBase> Nodes { get; } = new List<PivotCustomizationTreeNodeBase>();
        internal virtual void Populate() { }
    }
}
