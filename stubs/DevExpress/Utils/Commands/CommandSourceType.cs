// Stand-in for DevExpress CommandSourceType: only the members this code calls (the code names its namespace only).
namespace DevExpress.Utils.Commands
{
    public enum CommandSourceType { Unknown }
}
