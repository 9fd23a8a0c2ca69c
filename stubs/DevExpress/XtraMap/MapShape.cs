// Stand-in for DevExpress MapShape: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapShape : MapItem
    {
        public CoordPointCollection Points { get; set; } = new CoordPointCollection();
    }
}
