// Stand-in for DevExpress DockPanel: only the members this code calls.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    // A panel that holds its controls in ControlContainer; panels inside it are its tabs.
    public class DockPanel : Panel
    {
        public DockPanel() { ControlContainer = new ControlContainer { Dock = DockStyle.Fill }; Controls.Add(ControlContainer); }
        public ControlContainer ControlContainer { get; }
        public int Count => Controls.OfType<DockPanel>().Count();
        public DockPanel this[int index] => Controls.OfType<DockPanel>().ElementAt(index);
        public bool Tabbed { get; set; }
        // Adds a panel inside this one (a tab when Tabbed).
        public DockPanel AddPanel() { var p = new DockPanel { Dock = DockStyle.Fill }; Controls.Add(p); return p; }
        // Brings the panel to the front of its tab group.
        public new void Show() { Visible = true; BringToFront(); }
    }
}
