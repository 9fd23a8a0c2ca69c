// Stand-in for DevExpress ReportCommand: only the members this code calls.
namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportCommand { None, NewReport, NewReportWizard, OpenFile, OpenSubreport, SaveFile, SaveFileAs, SaveAll, Close, Closing, Exit, Undo, Redo, Cut, Copy, Paste, Delete, ShowPreviewTab, ShowDesignerTab }
}
