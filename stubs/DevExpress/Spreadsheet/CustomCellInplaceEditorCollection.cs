// Stand-in for DevExpress CustomCellInplaceEditorCollection: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.Spreadsheet
{
    // The editors are kept as given; the plain control opens none.
    public class CustomCellInplaceEditorCollection : List<CustomCellInplaceEditor>
    {
        public CustomCellInplaceEditor Add(Range range, CustomCellInplaceEditorType editorType) => Add(range, editorType, null);
        public CustomCellInplaceEditor Add(Range range, CustomCellInplaceEditorType editorType, ValueObject value) { var e = new CustomCellInplaceEditor(range, editorType, value); Add(e); return e; }
    }
}
