// Stand-in for DevExpress TileItemAppearances: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class TileItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Selected { get; } = new AppearanceObject();
    }
}
