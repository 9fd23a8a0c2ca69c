// Stand-in for DevExpress RulerInfoArgs: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public class RulerInfoArgs
    {
    }
}
