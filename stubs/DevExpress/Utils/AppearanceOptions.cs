// Stand-in for DevExpress AppearanceOptions: only the members this code calls.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
        public void Assign(AppearanceOptions s) { UseBackColor = s.UseBackColor; UseForeColor = s.UseForeColor; UseBorderColor = s.UseBorderColor; UseFont = s.UseFont; UseImage = s.UseImage; UseTextOptions = s.UseTextOptions; }
    }
}
