// Stand-in for DevExpress RichTextEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class RichTextEdit : BaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemRichTextEdit();
        public new RepositoryItemRichTextEdit Properties => (RepositoryItemRichTextEdit)base.Properties;
        public void LoadText(string text) => EditValue = text;
        public override string Text { get => EditValue?.ToString() ?? ""; set => EditValue = value; }
    }
}
