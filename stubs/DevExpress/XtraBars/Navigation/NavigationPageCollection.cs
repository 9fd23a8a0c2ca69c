// Stand-in for DevExpress NavigationPageCollection: only the members this code calls.
namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageCollection : System.Collections.ObjectModel.Collection<NavigationPageBase>
    {
        readonly TabPane owner;
        public NavigationPageCollection(TabPane owner) { this.owner = owner; }
        public void AddRange(NavigationPageBase[] pages) { foreach (var p in pages) Add(p); }
        /// <summary>
        /// Removing skips UpdatePages; removed pages stay in the pane.
        /// </summary>
        protected override void InsertItem(int index, NavigationPageBase item) { base.InsertItem(index, item); owner.UpdatePages(); }
    }
}
