// Stand-in for DevExpress TabbedControlGroup: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraLayout
{
    public class TabbedControlGroup : BaseLayoutItem
    {
        public List<LayoutGroup> TabPages { get; } = new List<LayoutGroup>();
    }
}
