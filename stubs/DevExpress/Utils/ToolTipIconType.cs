// Stand-in for DevExpress ToolTipIconType: only the members this code calls.
namespace DevExpress.Utils
{
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
}
