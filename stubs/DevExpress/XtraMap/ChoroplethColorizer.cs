// Stand-in for DevExpress ChoroplethColorizer: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraMap
{
    public class ChoroplethColorizer : MapColorizer
    {
        public List<ColorizerColorItem> ColorItems { get; } = new List<ColorizerColorItem>();
        public List<double> RangeStops { get; } = new List<double>();
        public ShapeAttributeValueProvider ValueProvider { get; set; }
    }
}
