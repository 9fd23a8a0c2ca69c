// Stand-in for DevExpress PivotGridNativeHelper: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraPivotGrid.Native
{
    /// <summary>Placeholder: the code only imports this namespace.</summary>
    public class PivotGridNativeHelper { }
}
