// Stand-in for DevExpress ViewRepositoryCollection: only the members this code calls.
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : CollectionBase
    {
        public BaseView this[int index] => (BaseView)List[index];
        public int Add(BaseView view) => List.Add(view);
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
        public bool Contains(BaseView view) => List.Contains(view);
        public int IndexOf(BaseView view) => List.IndexOf(view);
        public void Insert(int index, BaseView view) => List.Insert(index, view);
        public void Remove(BaseView view) => List.Remove(view);
    }
}
