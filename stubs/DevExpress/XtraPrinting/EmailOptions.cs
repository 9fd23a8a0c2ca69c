// Stand-in for DevExpress EmailOptions: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class EmailOptions
    {
        public string Body { get; set; } = "";
        public string Subject { get; set; } = "";
        public string RecipientAddress { get; set; } = "";
        public string RecipientName { get; set; } = "";
    }
}
