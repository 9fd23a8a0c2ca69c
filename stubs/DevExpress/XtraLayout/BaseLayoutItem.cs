// Stand-in for DevExpress BaseLayoutItem: only the members this code calls.
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component
    {
        internal LayoutGroup parent;
        internal HiddenItemsCollection hiddenIn;
        LayoutControl owner;
        LayoutVisibility visibility;
        string text = "";
        bool textVisible = true;
        public string Name { get; set; } = "";
        public string Text { get => text; set { text = value; Changed(); } }
        public string CustomizationFormText { get; set; } = "";
        public object Tag { get; set; }
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Changed(); } }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get => textVisible; set { textVisible = value; Changed(); } }
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public Padding Padding { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get; } = new BaseLayoutItemOptionsToolTip();
        public BaseLayoutItemCustomizationOptions OptionsCustomization { get; } = new BaseLayoutItemCustomizationOptions();
        public LayoutControl Owner { get => owner ?? parent?.Owner; set => owner = value; }
        // Setting the parent puts the item into that group.
        public LayoutGroup Parent { get => parent; set { if (value == null) Detach(); else if (!value.Items.Contains(this)) value.Add(this); } }
        public void HideToCustomization() => Owner?.HiddenItems.Add(this);
        internal void Detach() { parent?.Items.Remove(this); hiddenIn?.Remove(this); }
        internal void Changed() => Owner?.Changed();
    }
}
