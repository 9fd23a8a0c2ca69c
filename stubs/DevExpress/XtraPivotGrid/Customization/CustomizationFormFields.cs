// Stand-in for DevExpress CustomizationFormFields: only the members this code calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraPivotGrid.Customization
{
    /// <summary>The fields the field list offers.</summary>
    public class CustomizationFormFields : Collection<PivotGridField>
    {
        public CustomizationFormFields(IEnumerable<PivotGridField> fields) : base(fields.ToList()) { }
    }
}
