// Stand-in for DevExpress InfoCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraGrid.Registrator
{
    public class InfoCollection : Collection<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[string viewName] => this.LastOrDefault(r => r.ViewName == viewName);
    }
}
