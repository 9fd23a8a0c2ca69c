// Stand-in for DevExpress FilterMode: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public enum FilterMode { Default, Standard, Smart, Extended }
}
