// Stand-in for DevExpress TextAnnotation: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class TextAnnotation : Annotation
    {
        public TextAnnotation() { }
        public TextAnnotation(string name) : base(name) { }
        public TextAnnotation(string name, string text) : base(name) { Text = text; }
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public Color TextColor { get; set; } = Color.Empty;
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Center;
    }
}
