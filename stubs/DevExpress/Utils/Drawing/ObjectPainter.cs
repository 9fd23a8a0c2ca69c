// Stand-in for DevExpress ObjectPainter: only the members this code calls.
namespace DevExpress.Utils.Drawing
{
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
    }
}
