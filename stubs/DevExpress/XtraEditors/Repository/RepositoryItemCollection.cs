// Stand-in for DevExpress RepositoryItemCollection: only the members this code calls.
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }
}
