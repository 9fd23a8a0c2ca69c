// Stand-in for DevExpress CheckContextButton: only the members this code calls.
namespace DevExpress.Utils
{
    public class CheckContextButton : ContextItem
    {
        public string Caption { get; set; }
        public bool Checked { get; set; }
    }
}
