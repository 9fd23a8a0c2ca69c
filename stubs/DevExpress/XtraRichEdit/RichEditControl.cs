// Stand-in for DevExpress RichEditControl: only the members this code calls.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    // A RichTextBox: RTF and plain text as the box has them; HTML is kept as given and shown as its text in its font colours.
    public class RichEditControl : RichTextBox
    {
        string html;
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public string RtfText { get => Rtf; set { html = null; Rtf = value; } }
        public string HtmlText
        {
            // After HtmlText is set, edits typed into the box do not change what this returns,
            // whereas DevExpress builds the HTML from the current document.
            get => html ?? "<html><body>" + System.Net.WebUtility.HtmlEncode(Text).Replace("\n", "<br>") + "</body></html>";
            set
            {
                // shown as its text (a line per <br> or </p>), each run in the colour of the <font color> around it
                var runs = new List<KeyValuePair<string, Color>>(); var colors = new Stack<Color>(); colors.Push(ForeColor);
                foreach (string t in Regex.Split(value ?? "", "(<[^>]*>)"))
                {
                    Match m = Regex.Match(t, @"^<font\b[^>]*\bcolor\s*=\s*['""]?([#\w]+)", RegexOptions.IgnoreCase);
                    if (m.Success) colors.Push(ColorTranslator.FromHtml(m.Groups[1].Value));
                    else if (Regex.IsMatch(t, "^</font", RegexOptions.IgnoreCase)) { if (colors.Count > 1) colors.Pop(); }
                    else if (Regex.IsMatch(t, @"^(<br\s*/?>|</p>)$", RegexOptions.IgnoreCase)) runs.Add(new KeyValuePair<string, Color>("\n", colors.Peek()));
                    else if (!t.StartsWith("<")) runs.Add(new KeyValuePair<string, Color>(System.Net.WebUtility.HtmlDecode(t).Replace("\r\n", "\n"), colors.Peek()));
                }
                var table = runs.Select(r => r.Value).Distinct().ToList();
                Rtf = @"{\rtf1{\colortbl;" + string.Concat(table.Select(c => $@"\red{c.R}\green{c.G}\blue{c.B};")) + "}" + string.Concat(runs.Select(r => $@"\cf{table.IndexOf(r.Value) + 1} " +
                    string.Concat(r.Key.Select(ch => ch == '\n' ? @"\par " : ch == '\\' || ch == '{' || ch == '}' ? @"\" + ch : ch > 127 ? $@"\u{(int)ch}?" : ch.ToString())))) + "}";
                html = value;
            }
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
            // Every other extension, .docx and .doc among them, is read as plain text here,
            // whereas DevExpress loads those formats as documents.
            return ext == ".rtf" ? DocumentFormat.Rtf : ext == ".htm" || ext == ".html" ? DocumentFormat.Html : DocumentFormat.PlainText;
        }
    }
}
