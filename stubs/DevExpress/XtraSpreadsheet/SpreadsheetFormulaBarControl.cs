// Stand-in for DevExpress SpreadsheetFormulaBarControl: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetFormulaBarControl : Control
    {
        public SpreadsheetControl SpreadsheetControl { get; set; }
    }
}
