// Stand-in for DevExpress ConditionalFormattingDataBarAxisPosition: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum ConditionalFormattingDataBarAxisPosition { Automatic, Middle, None }
}
