// Stand-in for DevExpress PrintControl: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    public class PrintControl : System.Windows.Forms.Control
    {
        public PrintingSystemBase PrintingSystem { get; set; }
        public int PageColumns { get; private set; } = 1;
        public int PageRows { get; private set; } = 1;
        public void SetPageView(int columns, int rows) { PageColumns = columns; PageRows = rows; }
    }
}
