// Stand-in for DevExpress FunctionOperator: only the members this code calls.
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands.AddRange(operands); }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands) : this(FunctionOperatorType.Custom, new ConstantValue(customFunctionName)) { Operands.AddRange(operands); }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        internal override void Write(StringBuilder sb, bool dataSet)
        {
            int first = 0;
            string name = OperatorType.ToString();
            if (OperatorType == FunctionOperatorType.Custom && Operands.Count > 0) { name = (Operands[0] as OperandValue)?.Value?.ToString(); first = 1; }
            if (dataSet && WriteDataSet(sb)) return;
            sb.Append(name).Append('(');
            for (int i = first; i < Operands.Count; i++) { if (i > first) sb.Append(", "); Operands[i]?.Write(sb, dataSet); }
            sb.Append(')');
        }

        // DataView.RowFilter has no Contains/StartsWith/...: they become Like and friends.
        bool WriteDataSet(StringBuilder sb)
        {
            CriteriaOperator a = Operands.Count > 0 ? Operands[0] : null, b = Operands.Count > 1 ? Operands[1] : null;
            switch (OperatorType)
            {
                case FunctionOperatorType.Contains: case FunctionOperatorType.StartsWith: case FunctionOperatorType.EndsWith:
                    string pre = OperatorType == FunctionOperatorType.StartsWith ? "" : "%", post = OperatorType == FunctionOperatorType.EndsWith ? "" : "%";
                    WriteOperand(sb, a, true); sb.Append(" Like ");
                    if (b is OperandValue v) sb.Append(ValueText(pre + LikeEscape(v.Value?.ToString() ?? "") + post, true));
                    else { sb.Append("'" + pre + "' + "); WriteOperand(sb, b, true); sb.Append(" + '" + post + "'"); }
                    return true;
                case FunctionOperatorType.IsNullOrEmpty:
                    sb.Append('('); WriteOperand(sb, a, true); sb.Append(" Is Null Or "); WriteOperand(sb, a, true); sb.Append(" = '')");
                    return true;
                case FunctionOperatorType.Concat:
                    for (int i = 0; i < Operands.Count; i++) { if (i > 0) sb.Append(" + "); WriteOperand(sb, Operands[i], true); }
                    return true;
                case FunctionOperatorType.ToStr:
                    sb.Append("Convert("); a?.Write(sb, true); sb.Append(", 'System.String')");
                    return true;
                case FunctionOperatorType.Substring when b is OperandValue sv && sv.Value is int start:
                    sb.Append("Substring("); a?.Write(sb, true); sb.Append(", ").Append(start + 1);
                    if (Operands.Count > 2) { sb.Append(", "); Operands[2]?.Write(sb, true); } else { sb.Append(", Len("); a?.Write(sb, true); sb.Append(")"); }
                    sb.Append(')');
                    return true;
            }
            return false;
        }

        static string LikeEscape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s) if (c == '*' || c == '%' || c == '[' || c == ']') sb.Append('[').Append(c).Append(']'); else sb.Append(c);
            return sb.ToString();
        }
    }
}
