// Stand-in for DevExpress ExportPhase: only the members this code calls.
namespace DevExpress.XtraGrid.Export
{
    public enum ExportPhase { None, Link, Export }
}
