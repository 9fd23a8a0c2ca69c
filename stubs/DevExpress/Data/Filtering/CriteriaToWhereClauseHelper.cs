// Stand-in for DevExpress CriteriaToWhereClauseHelper: only the members this code calls.
namespace DevExpress.Data.Filtering
{
    public static class CriteriaToWhereClauseHelper
    {
        // Prints the criteria as DataView.RowFilter / DataTable.Select text.
        public static string GetDataSetWhere(CriteriaOperator op) => op?.ToText(true) ?? "";
    }
}
