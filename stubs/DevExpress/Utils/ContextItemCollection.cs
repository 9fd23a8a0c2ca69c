// Stand-in for DevExpress ContextItemCollection: only the members this code calls.
namespace DevExpress.Utils
{
    public class ContextItemCollection : System.Collections.ObjectModel.Collection<ContextItem>
    {
    }
}
