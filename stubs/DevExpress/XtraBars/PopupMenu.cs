// Stand-in for DevExpress PopupMenu: only the members this code calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    // Shows its links as a plain context menu; without links to show it shows nothing.
    public class PopupMenu : PopupControl, ISupportInitialize
    {
        bool linksCreated;
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; } = "";
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarItemLinkCollection ItemLinks { get { if (!linksCreated) { linksCreated = true; LinksPersistInfo.CopyTo(links); } return links; } }
        readonly BarItemLinkCollection links = new BarItemLinkCollection();
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void ClearLinks() => ItemLinks.Clear();
        public void ShowPopup(Point p)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            Popup?.Invoke(this, EventArgs.Empty);
            var menu = new ContextMenuStrip();
            AddLinks(menu.Items, ItemLinks);
            if (menu.Items.Count > 0) menu.Show(p);
        }
        internal static void AddLinks(ToolStripItemCollection target, BarItemLinkCollection source)
        {
            foreach (var link in source)
            {
                var item = link.Item;
                // Edit items are left out of the menu here, though DevExpress shows their editors
                // in popups.
                if (item.Visibility == BarItemVisibility.Never || item.Visibility == BarItemVisibility.OnlyInCustomizing || item is BarEditItem) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                var mi = new ToolStripMenuItem(item.Caption, item.Glyph) { Enabled = item.Enabled, ToolTipText = item.Hint };
                if (item is BarSubItem sub) { var sl = new BarItemLinkCollection(); sub.LinksPersistInfo.CopyTo(sl); AddLinks(mi.DropDownItems, sl); }
                else mi.Click += (s, e) => item.OnClick(link);
                mi.Checked = item is BarCheckItem c ? c.Checked : item is BarToggleSwitchItem t && t.Checked;
                target.Add(mi);
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
