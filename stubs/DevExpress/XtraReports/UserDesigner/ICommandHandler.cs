// Stand-in for DevExpress ICommandHandler: only the members this code calls.
namespace DevExpress.XtraReports.UserDesigner
{
    public interface ICommandHandler
    {
        void HandleCommand(ReportCommand command, object[] args);
        bool CanHandleCommand(ReportCommand command, ref bool useNextHandler);
    }
}
