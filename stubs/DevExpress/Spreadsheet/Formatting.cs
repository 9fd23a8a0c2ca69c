// Stand-in for DevExpress Formatting: only the members this code calls.
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class Formatting
    {
        public FormattingFont Font { get; } = new FormattingFont();
        public FormattingFill Fill { get; } = new FormattingFill();
    }
    public class FormattingFont
    {
        public string Name { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikethrough { get; set; }
        public Color Color { get; set; }
    }
    public class FormattingFill
    {
        public Color BackgroundColor { get; set; }
    }
}
