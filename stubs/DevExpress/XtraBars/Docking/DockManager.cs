// Stand-in for DevExpress DockManager: only the members this code calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    // Creates dock panels on its form.
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { }
        public DockManager(IContainer container) { container.Add(this); }
        public ContainerControl Form { get; set; }
        public List<DockPanel> Panels { get; } = new List<DockPanel>();
        public DockPanel AddPanel(DockingStyle dock)
        {
            // Float gives an undocked panel on the form, not DevExpress's floating window.
            var p = new DockPanel { Dock = dock == DockingStyle.Float ? DockStyle.None : (DockStyle)System.Enum.Parse(typeof(DockStyle), dock.ToString()) };
            Panels.Add(p);
            Form?.Controls.Add(p);
            if (dock == DockingStyle.Fill) p.BringToFront();
            return p;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
