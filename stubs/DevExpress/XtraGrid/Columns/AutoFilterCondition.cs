// Stand-in for DevExpress AutoFilterCondition: only the members this code calls.
namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }
}
