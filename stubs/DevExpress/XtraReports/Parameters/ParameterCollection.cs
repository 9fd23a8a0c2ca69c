// Stand-in for DevExpress ParameterCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.Parameters
{
    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] { get { foreach (var p in this) if (p.Name == name) return p; return null; } }
        public void AddRange(Parameter[] parameters) { foreach (var p in parameters) Add(p); }
    }
}
