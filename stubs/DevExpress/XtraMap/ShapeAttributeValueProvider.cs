// Stand-in for DevExpress ShapeAttributeValueProvider: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class ShapeAttributeValueProvider
    {
        public string AttributeName { get; set; } = "";
    }
}
