using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Controls
{
    /// <summary>
    /// A label that is laid out in the designer but not printed, e.g. to hold a value for the report.
    /// </summary>
    public class HiddenLabel : XRLabel
    {
        public HiddenLabel()
        {
            Visible = false;
        }
    }
}
