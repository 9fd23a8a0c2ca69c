// Stand-in for DevExpress CoordPointCollection: only the members this code calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class CoordPointCollection : Collection<CoordPoint>
    {
        public void AddRange(IEnumerable<CoordPoint> points) { foreach (CoordPoint p in points) Add(p); }
    }
}
