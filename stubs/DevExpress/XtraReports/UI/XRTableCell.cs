// Stand-in for DevExpress XRTableCell: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class XRTableCell : XRLabel
    {
        public XRTableRow Row => Parent as XRTableRow;
    }
}
