// Stand-in for DevExpress DataController: only the members this code calls.
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data
{
    // The bound list's fields, as the view reads them.
    public class DataController
    {
        internal DataController(PropertyDescriptorCollection props)
        {
            IsReady = props != null;
            if (props != null) foreach (PropertyDescriptor p in props) Columns.Add(new DataColumnInfo(p));
        }
        public bool IsReady { get; }
        public List<DataColumnInfo> Columns { get; } = new List<DataColumnInfo>();
    }
}
