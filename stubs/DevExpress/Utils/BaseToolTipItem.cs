// Stand-in for DevExpress BaseToolTipItem: only the members this code calls.
namespace DevExpress.Utils
{
    public class BaseToolTipItem
    {
    }
}
