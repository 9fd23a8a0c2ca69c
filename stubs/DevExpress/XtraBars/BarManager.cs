// Stand-in for DevExpress BarManager: only the members this code calls.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    // Keeps its bars and items; each bar is drawn on the form, docked at its side.
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowHtmlText { get; set; }
        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public System.Windows.Forms.Control Form { get; set; }
        public BarItems Items { get; } = new BarItems();
        public int MaxItemId { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ToolTipController ToolTipController { get; set; }
        public void ForceLinkCreate() { }
        public void BeginInit() { }
        public void EndInit() { if (Form != null) foreach (var b in Bars) Form.Controls.Add(b.CreateToolStrip()); }
    }
}
