// Stand-in for DevExpress SpreadsheetNameBoxControl: only the members this code calls.
using DevExpress.XtraEditors;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetNameBoxControl : ComboBoxEdit
    {
        public SpreadsheetControl SpreadsheetControl { get; set; }
    }
}
