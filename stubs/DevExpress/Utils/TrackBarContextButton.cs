// Stand-in for DevExpress TrackBarContextButton: only the members this code calls.
namespace DevExpress.Utils
{
    public class TrackBarContextButton : ContextItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public bool ShowZoomButtons { get; set; }
        public int Value { get; set; }
    }
}
