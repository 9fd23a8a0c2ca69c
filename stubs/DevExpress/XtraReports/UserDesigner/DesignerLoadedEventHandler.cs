// Stand-in for DevExpress DesignerLoadedEventHandler: only the members this code calls.
namespace DevExpress.XtraReports.UserDesigner
{
    public delegate void DesignerLoadedEventHandler(object sender, DesignerLoadedEventArgs e);
}
