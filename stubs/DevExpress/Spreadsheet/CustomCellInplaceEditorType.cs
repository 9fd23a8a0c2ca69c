// Stand-in for DevExpress CustomCellInplaceEditorType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum CustomCellInplaceEditorType { CheckBox, ComboBox, DateEdit, Custom }
}
