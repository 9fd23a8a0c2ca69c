// Stand-in for DevExpress BaseHitInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseHitInfo
    {
        public Point HitPoint { get; set; }
        public BaseView View { get; set; }
        public bool IsValid => View != null;
    }
}
