// Stand-in for DevExpress FilterControl: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class FilterControl : Control
    {
        public bool UseMenuForOperandsAndOperators { get; set; } = true;
        public object FilterCriteria { get; set; }
        public string FilterString { get; set; } = "";
    }
}
