// Stand-in for DevExpress GroupElementLocation: only the members this code calls.
namespace DevExpress.Utils
{
    public enum GroupElementLocation { Default, BeforeText, AfterText }
}
