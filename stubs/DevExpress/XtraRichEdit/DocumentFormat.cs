// Stand-in for DevExpress DocumentFormat: only the members this code calls.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html }
}
