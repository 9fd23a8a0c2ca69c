// Stand-in for DevExpress TextOptions: only the members this code calls.
namespace DevExpress.Utils
{
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public void Assign(TextOptions source) { HAlignment = source.HAlignment; VAlignment = source.VAlignment; WordWrap = source.WordWrap; Trimming = source.Trimming; }
    }
}
