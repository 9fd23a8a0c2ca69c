// Stand-in for DevExpress LayoutGroup: only the members this code calls.
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutGroup : BaseLayoutItem
    {
        bool enabled = true;
        public LayoutGroup() { Items = new BaseItemCollection(this); }
        public BaseItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get; set; } = true;
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        // Enables or disables the controls of all items inside.
        public bool Enabled
        {
            get => enabled;
            set { enabled = value; foreach (var i in LayoutControl.Flatten(Items).OfType<LayoutControlItem>()) if (i.Control != null) i.Control.Enabled = value; }
        }
        // Items placed by Location (designer layouts); otherwise the items stack in their order.
        internal bool Placed => Items.Any(i => !i.Location.IsEmpty);
        // In a group of placed items a new item without a place goes below them.
        public BaseLayoutItem Add(BaseLayoutItem item)
        {
            if (Items.Contains(item)) return item;
            if (item.Location.IsEmpty && Placed) item.Location = new System.Drawing.Point(0, Items.Where(i => i.Visibility != LayoutVisibility.Never).Select(i => i.Location.Y + LayoutControl.ItemHeight(i)).DefaultIfEmpty(0).Max());
            Items.Add(item);
            return item;
        }
    }
}
