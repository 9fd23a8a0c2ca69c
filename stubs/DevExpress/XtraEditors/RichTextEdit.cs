// Stand-in for DevExpress RichTextEdit: only the members this code calls.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    // shows its text in a read-only RichEditControl: HTML as RichEditControl.HtmlText shows it, RTF as RTF
    public class RichTextEdit : BaseEdit
    {
        readonly XtraRichEdit.RichEditControl box = new XtraRichEdit.RichEditControl { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window };
        public RichTextEdit() => Controls.Add(box);
        internal override RepositoryItem CreateProperties() => new RepositoryItemRichTextEdit();
        public new RepositoryItemRichTextEdit Properties => (RepositoryItemRichTextEdit)base.Properties;
        public void LoadText(string text) => EditValue = text;
        public override string Text { get => EditValue?.ToString() ?? ""; set => EditValue = value; }
        internal override void OnEditValueChanged()
        {
            if (Properties.DocumentFormat == XtraRichEdit.DocumentFormat.Html) box.HtmlText = Text; else if (Text.StartsWith(@"{\rtf")) box.RtfText = Text; else box.Text = Text;
            base.OnEditValueChanged();
        }
    }
}
