// Stand-in for DevExpress ObjectState: only the members this code calls (the code names its namespace only).
namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal }
}
