// Stand-in for DevExpress BinaryOperator: only the members this code calls.
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class BinaryOperator : CriteriaOperator
    {
        static readonly string[] Signs = { "=", "<>", ">", "<", "<=", ">=", "Like", "&", "|", "^", "/", "%", "*", "+", "-" };
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) { LeftOperand = left; RightOperand = right; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        internal override void Write(StringBuilder sb, bool dataSet)
        {
            WriteOperand(sb, LeftOperand, dataSet);
            sb.Append(' ').Append(Signs[(int)OperatorType]).Append(' ');
            WriteOperand(sb, RightOperand, dataSet);
        }
    }
}
