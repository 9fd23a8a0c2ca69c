// Stand-in for DevExpress DocumentSettings: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class DocumentSettings
    {
        // Formulas given while this is on are read in R1C1 style.
        public bool R1C1ReferenceStyle { get; set; }
    }
}
