// Stand-in for DevExpress SubDocument: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraRichEdit.API.Native
{
    public interface SubDocument
    {
    }
}
