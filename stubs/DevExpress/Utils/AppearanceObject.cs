// Stand-in for DevExpress AppearanceObject: only the members this code calls.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public static readonly AppearanceObject EmptyAppearance = new AppearanceObject();
        Font font;
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackColor2 { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public Font Font { get => font ?? System.Windows.Forms.Control.DefaultFont; set => font = value; }
        public Image Image { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public virtual void Assign(AppearanceObject source) => AssignInternal(source);
        /// <summary>
        /// Font and Image are not copied here, unlike DevExpress, where Assign copies every
        /// appearance setting. Reset therefore leaves a font that was set earlier.
        /// </summary>
        public void AssignInternal(AppearanceObject source)
        {
            if (source == null) return;
            BackColor = source.BackColor; BackColor2 = source.BackColor2; ForeColor = source.ForeColor; BorderColor = source.BorderColor;
            TextOptions.Assign(source.TextOptions); Options.Assign(source.Options);
        }
        // Takes over what the given appearance sets.
        public void Combine(AppearanceObject appearance)
        {
            if (appearance == null) return;
            if (!appearance.BackColor.IsEmpty) BackColor = appearance.BackColor;
            if (!appearance.BackColor2.IsEmpty) BackColor2 = appearance.BackColor2;
            if (!appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
            if (appearance.font != null) font = appearance.font;
        }
        public void Reset() => AssignInternal(new AppearanceObject());
    }
}
