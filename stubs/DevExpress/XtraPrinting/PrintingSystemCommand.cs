// Stand-in for DevExpress PrintingSystemCommand: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum PrintingSystemCommand { None, Open, Save, Print, PrintDirect, PageSetup, Find, Parameters, ExportFile, ExportPdf, ExportHtm, ExportMht, ExportRtf, ExportDocx, ExportXls, ExportXlsx, ExportCsv, ExportTxt, ExportGraphic, ExportXps, SendFile, SendPdf, SendMht, SendRtf, SendXls, SendXlsx, SendCsv, SendTxt, SendGraphic, SendXps, ClosePreview }
}
