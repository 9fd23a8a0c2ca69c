using System;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    using DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat;
    /// <summary>
    /// The text processor (TEXTPROCESSOR) of data layouts: a rich edit control whose RTF text can be bound to a field.
    /// </summary>
    public class QSRichTextControl : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly RichEditControl richEditControl1 = new RichEditControl { Dock = DockStyle.Fill };

        public QSRichTextControl()
        {
            Controls.Add(richEditControl1);
            richEditControl1.TextChanged += (s, e) => RtfTextChanged?.Invoke(this, EventArgs.Empty);
        }

        public RichEditControl RichTextControl
        {
            get { return richEditControl1; }
        }

        /// <summary>
        /// The document as RTF; bindings write it back to their field.
        /// </summary>
        public string RtfText
        {
            get { return richEditControl1.RtfText; }
            set { if (string.IsNullOrEmpty(value)) richEditControl1.ResetText(); else richEditControl1.RtfText = value; }
        }

        public event EventHandler RtfTextChanged;

        public bool AllowEdit
        {
            get { return !richEditControl1.ReadOnly; }
            set { richEditControl1.ReadOnly = !value; }
        }

        /// <summary>
        /// Whether the editing ribbon shows; this control has no ribbon, so the value is only kept.
        /// </summary>
        public bool RibbonVisibility { get; set; }

        /// <summary>
        /// Saves the document; pFormat names a DocumentFormat ("Rtf", "Html", "PlainText").
        /// </summary>
        public void SaveToFile(string pFileName, string pFormat)
        {
            richEditControl1.SaveDocument(pFileName, (DocumentFormat)Enum.Parse(typeof(DocumentFormat), pFormat, true));
        }
    }
}
