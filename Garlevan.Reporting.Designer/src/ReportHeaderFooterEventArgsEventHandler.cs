/*
 * Declares the handler signature for ReportHeaderFooterChangedEventArgs notifications.
 */
namespace Garlevan.Reporting.Designer
{
    public delegate void ReportHeaderFooterChangedEventArgsEventHandler(object sender, ReportHeaderFooterChangedEventArgs e);
}
