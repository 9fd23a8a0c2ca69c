// Stand-in for DevExpress IBrickOwner: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public interface IBrickOwner
    {
        string Name { get; }
    }
}
