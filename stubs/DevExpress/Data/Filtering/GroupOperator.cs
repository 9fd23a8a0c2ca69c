// Stand-in for DevExpress GroupOperator: only the members this code calls.
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands.AddRange(operands); }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public GroupOperatorType OperatorType { get; set; }

        // Joins operands, flattening groups of the same kind and leaving out nulls.
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var g = new GroupOperator { OperatorType = type };
            foreach (var o in operands.Where(o => o != null))
                if (o is GroupOperator og && og.OperatorType == type) g.Operands.AddRange(og.Operands); else g.Operands.Add(o);
            return g.Operands.Count == 0 ? null : g.Operands.Count == 1 ? g.Operands[0] : g;
        }

        internal override void Write(StringBuilder sb, bool dataSet)
        {
            var ops = Operands.Where(o => o != null).ToList();
            for (int i = 0; i < ops.Count; i++)
            {
                if (i > 0) sb.Append(OperatorType == GroupOperatorType.And ? " And " : " Or ");
                bool wrap = ops[i] is GroupOperator;
                if (wrap) sb.Append('(');
                ops[i].Write(sb, dataSet);
                if (wrap) sb.Append(')');
            }
        }
    }
}
