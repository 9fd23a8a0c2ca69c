// Stand-in for DevExpress IStyleController: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
    }
}
