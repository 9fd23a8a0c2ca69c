// Stand-in for DevExpress InOperator: only the members this code calls.
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator leftOperand, params CriteriaOperator[] operands) { LeftOperand = leftOperand; Operands.AddRange(operands); }
        public InOperator(string propertyName, System.Collections.IEnumerable values) : this(new OperandProperty(propertyName)) { foreach (var v in values) Operands.Add(new OperandValue(v)); }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        internal override void Write(StringBuilder sb, bool dataSet)
        {
            WriteOperand(sb, LeftOperand, dataSet);
            sb.Append(" In (");
            for (int i = 0; i < Operands.Count; i++) { if (i > 0) sb.Append(", "); WriteOperand(sb, Operands[i], dataSet); }
            sb.Append(')');
        }
    }
}
