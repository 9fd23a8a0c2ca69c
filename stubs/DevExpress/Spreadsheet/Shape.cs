// Stand-in for DevExpress Shape: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class Shape
    {
        public string Name { get; set; } = "";
    }
}
