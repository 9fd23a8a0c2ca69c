// Stand-in for DevExpress DXPopupMenu: only the members this code calls.
namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        // The menu as a context menu strip: groups become separators, sub menus drop-downs.
        internal System.Windows.Forms.ContextMenuStrip CreateStrip()
        {
            var strip = new System.Windows.Forms.ContextMenuStrip();
            Fill(strip.Items, Items);
            return strip;
        }
        static void Fill(System.Windows.Forms.ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem item in items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new System.Windows.Forms.ToolStripSeparator());
                var mi = new System.Windows.Forms.ToolStripMenuItem(item.Caption, item.Image) { Enabled = item.Enabled, Checked = (item as DXMenuCheckItem)?.Checked ?? false };
                if (item is DXSubMenuItem sub) Fill(mi.DropDownItems, sub.Items); else mi.Click += (s, e) => item.OnClick();
                target.Add(mi);
            }
        }
    }
}
