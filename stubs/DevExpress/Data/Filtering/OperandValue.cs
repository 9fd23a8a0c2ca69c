// Stand-in for DevExpress OperandValue: only the members this code calls.
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        internal override void Write(StringBuilder sb, bool dataSet) => sb.Append(ValueText(Value, dataSet));
    }
}
