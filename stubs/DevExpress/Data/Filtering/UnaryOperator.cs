// Stand-in for DevExpress UnaryOperator: only the members this code calls.
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
        internal override void Write(StringBuilder sb, bool dataSet)
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull: WriteOperand(sb, Operand, dataSet); sb.Append(" Is Null"); return;
                case UnaryOperatorType.Not: sb.Append("Not "); break;
                case UnaryOperatorType.Minus: sb.Append('-'); break;
                case UnaryOperatorType.Plus: sb.Append('+'); break;
                default: sb.Append('~'); break;
            }
            WriteOperand(sb, Operand, dataSet);
        }
    }
}
