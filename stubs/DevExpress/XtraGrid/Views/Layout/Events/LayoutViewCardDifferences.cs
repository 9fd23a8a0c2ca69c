// Stand-in for DevExpress LayoutViewCardDifferences: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewCardDifferences
    {
        public void AddItemSizeDifference(string itemName, System.Drawing.Size size) { }
        public void AddItemVisibilityDifference(string itemName, bool visible) { }
        public void AddItemTextDifference(string itemName, string text) { }
    }
}
