// Stand-in for DevExpress IRangeProvider: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public interface IRangeProvider
    {
        Range this[string reference] { get; }
        Range FromLTRB(int leftColumnIndex, int topRowIndex, int rightColumnIndex, int bottomRowIndex);
    }
}
