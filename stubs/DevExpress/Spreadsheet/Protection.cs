// Stand-in for DevExpress Protection: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class Protection
    {
        readonly Range range;
        internal Protection(Range range) { this.range = range; }
        public bool Locked { get => range.First.Style.Protection.Locked; set => range.X.Style.Protection.Locked = value; }
        public bool Hidden { get => range.First.Style.Protection.Hidden; set => range.X.Style.Protection.Hidden = value; }
    }
}
