// Stand-in for DevExpress RepositoryItemTextEdit: only the members this code calls.
using DevExpress.XtraEditors.Mask;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
        public char PasswordChar { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
    }
}
