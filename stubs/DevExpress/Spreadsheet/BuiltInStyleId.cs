// Stand-in for DevExpress BuiltInStyleId: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum BuiltInStyleId { Normal, Comma, Comma0, Currency, Currency0, Percent, Title, Heading1, Heading2, Heading3, Heading4, Total, Good, Bad, Neutral, Note }
}
