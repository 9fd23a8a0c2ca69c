// Stand-in for DevExpress DataColumnInfo: only the members this code calls.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public class DataColumnInfo
    {
        internal DataColumnInfo(PropertyDescriptor p) { Name = p.Name; Caption = p.DisplayName; ReadOnly = p.IsReadOnly; Visible = p.IsBrowsable; Type = p.PropertyType; }
        public string Name { get; }
        public string Caption { get; }
        public bool ReadOnly { get; }
        public bool Visible { get; }
        public bool Browsable => Visible;
        public Type Type { get; }
    }
}
