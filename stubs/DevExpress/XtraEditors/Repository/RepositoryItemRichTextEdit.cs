// Stand-in for DevExpress RepositoryItemRichTextEdit: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public DevExpress.XtraRichEdit.DocumentFormat DocumentFormat { get; set; }
    }
}
