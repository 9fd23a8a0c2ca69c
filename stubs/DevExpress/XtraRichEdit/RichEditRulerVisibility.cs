// Stand-in for DevExpress RichEditRulerVisibility: only the members this code calls.
namespace DevExpress.XtraRichEdit
{
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
}
