// Stand-in for DevExpress DataSourceCollection: only the members this code calls.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.DataAccess;

namespace DevExpress.DashboardCommon
{
    public class DataSourceCollection : Collection<IDashboardDataSource>
    {
        internal event EventHandler<NotifyingCollectionChangedEventArgs<IDashboardDataSource>> Changed;
        public IDashboardDataSource FindFirst(Predicate<IDashboardDataSource> match) => this.FirstOrDefault(d => match(d));
        protected override void InsertItem(int index, IDashboardDataSource item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, new NotifyingCollectionChangedEventArgs<IDashboardDataSource>(new[] { item }, new IDashboardDataSource[0]));
        }
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            Changed?.Invoke(this, new NotifyingCollectionChangedEventArgs<IDashboardDataSource>(new IDashboardDataSource[0], new[] { item }));
        }
    }
}
