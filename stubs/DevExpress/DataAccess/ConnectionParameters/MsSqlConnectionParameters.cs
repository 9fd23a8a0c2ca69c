// Stand-in for DevExpress MsSqlConnectionParameters: only the members this code calls.
namespace DevExpress.DataAccess.ConnectionParameters
{
    public class MsSqlConnectionParameters : DataConnectionParametersBase
    {
        public string ServerName { get; set; } = "";
        public string DatabaseName { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
    }
}
