// Stand-in for DevExpress MapItemAttribute: only the members this code calls.
using System;

namespace DevExpress.XtraMap
{
    public class MapItemAttribute
    {
        public string Name { get; set; } = "";
        public Type Type { get; set; } = typeof(object);
        public object Value { get; set; }
    }
}
