// Stand-in for DevExpress BaseChangeableList: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGauges.Core.Base
{
    public class BaseChangeableList<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (T item in items) Add(item); }
    }
}
