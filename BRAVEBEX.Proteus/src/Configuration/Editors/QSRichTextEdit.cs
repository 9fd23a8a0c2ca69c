namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The rich text editor that CreateControls makes for RICHTEXTEDIT; its EditValue is the RTF text.
    /// </summary>
    public class QSRichTextEdit : DevExpress.XtraEditors.RichTextEdit
    {
    }
}
