// Stand-in for DevExpress CompareNodeValuesEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);
}
