// Stand-in for DevExpress ContextButton: only the members this code calls.
namespace DevExpress.Utils
{
    public class ContextButton : ContextItem
    {
        public string Caption { get; set; }
    }
}
