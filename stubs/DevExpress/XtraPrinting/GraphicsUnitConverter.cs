// Stand-in for DevExpress GraphicsUnitConverter: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public static class GraphicsUnitConverter
    {
        public static float GetDpi(GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Document: return 300f;
                case GraphicsUnit.Inch: return 1f;
                case GraphicsUnit.Millimeter: return 25.4f;
                case GraphicsUnit.Point: return 72f;
                case GraphicsUnit.Display: return 100f;
                default: return 96f;
            }
        }
        public static float Convert(float val, GraphicsUnit fromUnit, GraphicsUnit toUnit) => Convert(val, GetDpi(fromUnit), GetDpi(toUnit));
        public static float Convert(float val, float fromDpi, float toDpi) => val * toDpi / fromDpi;
        public static RectangleF Convert(RectangleF val, float fromDpi, float toDpi) => new RectangleF(Convert(val.X, fromDpi, toDpi), Convert(val.Y, fromDpi, toDpi), Convert(val.Width, fromDpi, toDpi), Convert(val.Height, fromDpi, toDpi));
    }
}
