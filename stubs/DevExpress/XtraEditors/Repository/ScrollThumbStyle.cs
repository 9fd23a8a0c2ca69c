// Stand-in for DevExpress ScrollThumbStyle: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { Rectangle, ArrowDownRight }
}
