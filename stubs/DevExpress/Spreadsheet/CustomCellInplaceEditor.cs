// Stand-in for DevExpress CustomCellInplaceEditor: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class CustomCellInplaceEditor
    {
        internal CustomCellInplaceEditor(Range range, CustomCellInplaceEditorType editorType, ValueObject value) { Range = range; EditorType = editorType; Value = value; }
        public Range Range { get; }
        public CustomCellInplaceEditorType EditorType { get; }
        public ValueObject Value { get; }
    }
}
