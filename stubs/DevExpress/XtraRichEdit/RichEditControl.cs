// Stand-in for DevExpress RichEditControl: only the members this code calls.
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    // A RichTextBox: RTF and plain text as the box has them; HTML is kept as given and shown as its text.
    public class RichEditControl : RichTextBox
    {
        string html;
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public string RtfText { get => Rtf; set { html = null; Rtf = value; } }
        public string HtmlText
        {
            get => html ?? "<html><body>" + System.Net.WebUtility.HtmlEncode(Text).Replace("\n", "<br>") + "</body></html>";
            set { Text = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(value ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")); html = value; }
        }
        public void LoadDocument(string fileName) => LoadDocument(fileName, GetFormat(fileName));
        public void LoadDocument(string fileName, DocumentFormat format)
        {
            if (format == DocumentFormat.Rtf) RtfText = File.ReadAllText(fileName);
            else if (format == DocumentFormat.Html) HtmlText = File.ReadAllText(fileName);
            else { html = null; Text = File.ReadAllText(fileName); }
        }
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            if (format == DocumentFormat.Rtf) File.WriteAllText(fileName, RtfText);
            else if (format == DocumentFormat.Html) File.WriteAllText(fileName, HtmlText);
            else File.WriteAllText(fileName, Text);
        }
        static DocumentFormat GetFormat(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            return ext == ".rtf" ? DocumentFormat.Rtf : ext == ".htm" || ext == ".html" ? DocumentFormat.Html : DocumentFormat.PlainText;
        }
    }
}
