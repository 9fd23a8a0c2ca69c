// Stand-in for DevExpress Diagram3D: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class Diagram3D : Diagram
    {
        public bool RuntimeRotation { get; set; }
        public bool RuntimeScrolling { get; set; }
        public bool RuntimeZooming { get; set; }
    }
}
