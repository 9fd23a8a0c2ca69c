// Stand-in for DevExpress OperandProperty: only the members this code calls.
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        internal override void Write(StringBuilder sb, bool dataSet)
            => sb.Append('[').Append(dataSet ? PropertyName.Replace("\\", "\\\\").Replace("]", "\\]") : PropertyName).Append(']');
    }
}
