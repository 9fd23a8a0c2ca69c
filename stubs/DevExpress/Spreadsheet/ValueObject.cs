// Stand-in for DevExpress ValueObject: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class ValueObject
    {
        ValueObject(Range range) { Range = range; }
        public Range Range { get; }
        public static ValueObject FromRange(Range range) => new ValueObject(range);
    }
}
