// Stand-in for DevExpress RichEditControlOptions: only the members this code calls.
namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// These values are only stored, and the control here never reads them, unlike DevExpress,
    /// which applies them to the editor.
    /// </summary>
    public class RichEditControlOptions
    {
        public AutoCorrectOptions AutoCorrect { get; } = new AutoCorrectOptions();
        public FieldOptions Fields { get; } = new FieldOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
    }
    public class AutoCorrectOptions { public bool ReplaceTextAsYouType { get; set; } = true; }
    public class FieldOptions { public bool UseCurrentCultureDateTimeFormat { get; set; } = true; }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } }
    public class MailMergeOptions { public bool KeepLastParagraph { get; set; } = true; }
}
