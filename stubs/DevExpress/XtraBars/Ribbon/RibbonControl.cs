// Stand-in for DevExpress RibbonControl: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Ribbon
{
    // Keeps its pages and items; the ribbon is not drawn.
    public class RibbonControl : System.Windows.Forms.Control
    {
        public BarManager Manager { get; } = new BarManager();
        public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
    }
}
