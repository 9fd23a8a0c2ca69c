// Stand-in for DevExpress LookUpColumnInfoCollection: only the members this code calls.
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public new int Add(LookUpColumnInfo column) { base.Add(column); return Count - 1; }
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
    }
}
