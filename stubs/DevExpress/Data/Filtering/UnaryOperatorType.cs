// Stand-in for DevExpress UnaryOperatorType: only the members this code calls.
namespace DevExpress.Data.Filtering
{
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
}
