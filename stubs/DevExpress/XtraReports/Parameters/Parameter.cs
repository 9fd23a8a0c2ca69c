// Stand-in for DevExpress Parameter: only the members this code calls.
using System;
using System.ComponentModel;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public Type Type { get; set; } = typeof(string);
    }
}
