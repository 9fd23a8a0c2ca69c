// Stand-in for DevExpress EditorButtonImageOptions: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions
    {
    }
}
