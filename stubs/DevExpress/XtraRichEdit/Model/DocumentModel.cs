// Stand-in for DevExpress DocumentModel: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraRichEdit.Model
{
    public class DocumentModel
    {
    }
}
