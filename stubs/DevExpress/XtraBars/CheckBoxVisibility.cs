// Stand-in for DevExpress CheckBoxVisibility: only the members this code calls.
namespace DevExpress.XtraBars
{
    public enum CheckBoxVisibility { None, BeforeText, AfterText }
}
