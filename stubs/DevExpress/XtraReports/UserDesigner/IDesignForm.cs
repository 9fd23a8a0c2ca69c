// Stand-in for DevExpress IDesignForm: only the members this code calls.
namespace DevExpress.XtraReports.UserDesigner
{
    public interface IDesignForm
    {
        XRDesignMdiController DesignMdiController { get; }
    }
}
