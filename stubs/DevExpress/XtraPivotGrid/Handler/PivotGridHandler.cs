// Stand-in for DevExpress PivotGridHandler: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraPivotGrid.Handler
{
    /// <summary>Placeholder: the code only imports this namespace.</summary>
    public class PivotGridHandler { }
}
