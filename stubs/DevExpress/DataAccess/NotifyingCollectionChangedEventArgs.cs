// Stand-in for DevExpress NotifyingCollectionChangedEventArgs: only the members this code calls.
using System;
using System.Collections.Generic;

namespace DevExpress.DataAccess
{
    public class NotifyingCollectionChangedEventArgs<T> : EventArgs
    {
        public NotifyingCollectionChangedEventArgs(IEnumerable<T> addedItems, IEnumerable<T> removedItems) { AddedItems = addedItems; RemovedItems = removedItems; }
        public IEnumerable<T> AddedItems { get; }
        public IEnumerable<T> RemovedItems { get; }
    }
}
