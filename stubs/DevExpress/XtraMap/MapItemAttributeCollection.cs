// Stand-in for DevExpress MapItemAttributeCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraMap
{
    public class MapItemAttributeCollection : Collection<MapItemAttribute>
    {
        public MapItemAttribute this[string name] => this.FirstOrDefault(a => a.Name == name);
    }
}
