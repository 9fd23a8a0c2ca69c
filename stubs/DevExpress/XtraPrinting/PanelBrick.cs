// Stand-in for DevExpress PanelBrick: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PanelBrick : VisualBrick
    {
        public PanelBrick() { }
        public PanelBrick(IBrickOwner brickOwner) : base(brickOwner) { }
    }
}
