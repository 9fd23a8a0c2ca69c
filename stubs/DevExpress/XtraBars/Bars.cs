// Stand-in for DevExpress Bars: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class Bars : System.Collections.ObjectModel.Collection<Bar>
    {
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
    }
}
