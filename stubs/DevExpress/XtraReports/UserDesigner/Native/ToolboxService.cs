// Stand-in for DevExpress ToolboxService: only the members this code calls.
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner.Native
{
    // The design panel's toolbox: a list of items (GetToolboxItems hands out a copy).
    public class ToolboxService : IToolboxService
    {
        readonly ArrayList items = new ArrayList { new ToolboxItem(typeof(XRLabel)), new ToolboxItem(typeof(XRTable)), new ToolboxItem(typeof(XRPictureBox)), new ToolboxItem(typeof(XRPageInfo)), new ToolboxItem(typeof(XRSubreport)) };
        public CategoryNameCollection CategoryNames => new CategoryNameCollection(new[] { "Standard Controls" });
        public string SelectedCategory { get; set; } = "Standard Controls";
        public ToolboxItemCollection GetToolboxItems() => new ToolboxItemCollection(items.Cast<ToolboxItem>().ToArray());
        /// <summary>
        /// The category and host arguments are ignored here, so every item comes back whatever
        /// category is asked for, whereas IToolboxService returns only the items of that category.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems(string category) => GetToolboxItems();
        public ToolboxItemCollection GetToolboxItems(IDesignerHost host) => GetToolboxItems();
        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) => GetToolboxItems();
        public void AddToolboxItem(ToolboxItem toolboxItem) => items.Add(toolboxItem);
        public void AddToolboxItem(ToolboxItem toolboxItem, string category) => items.Add(toolboxItem);
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) => items.Add(toolboxItem);
        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) => items.Add(toolboxItem);
        public void RemoveToolboxItem(ToolboxItem toolboxItem) => items.Remove(toolboxItem);
        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category) => items.Remove(toolboxItem);
        /// <summary>
        /// Creators are not registered in this stub, so these calls have no effect, unlike
        /// IToolboxService, which keeps them for the given data format.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format) { }
        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { }
        public void RemoveCreator(string format) { }
        public void RemoveCreator(string format, IDesignerHost host) { }
        public ToolboxItem DeserializeToolboxItem(object serializedObject) => serializedObject as ToolboxItem;
        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) => serializedObject as ToolboxItem;
        public object SerializeToolboxItem(ToolboxItem toolboxItem) => toolboxItem;
        /// <summary>
        /// Nothing is ever selected in this stub: SetSelectedToolboxItem is ignored and this always
        /// gives null, whereas IToolboxService returns the item last selected.
        /// </summary>
        public ToolboxItem GetSelectedToolboxItem() => null;
        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host) => null;
        public void SetSelectedToolboxItem(ToolboxItem toolboxItem) { }
        public void SelectedToolboxItemUsed() { }
        public bool IsSupported(object serializedObject, IDesignerHost host) => serializedObject is ToolboxItem;
        public bool IsSupported(object serializedObject, ICollection filterAttributes) => serializedObject is ToolboxItem;
        public bool IsToolboxItem(object serializedObject) => serializedObject is ToolboxItem;
        public bool IsToolboxItem(object serializedObject, IDesignerHost host) => serializedObject is ToolboxItem;
        public void Refresh() { }
        public bool SetCursor() => false;
    }
}
