// Stand-in for DevExpress BarItems: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarItems : System.Collections.ObjectModel.Collection<BarItem>
    {
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    }
}
