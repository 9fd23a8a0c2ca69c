// Stand-in for DevExpress ConstantValue: only the members this code calls.
namespace DevExpress.Data.Filtering
{
    public class ConstantValue : OperandValue
    {
        public ConstantValue() { }
        public ConstantValue(object value) : base(value) { }
    }
}
