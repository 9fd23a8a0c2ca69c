// Stand-in for DevExpress ConfigureDataConnectionEventArgs: only the members this code calls.
using System;
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DashboardCommon
{
    public class ConfigureDataConnectionEventArgs : EventArgs
    {
        public ConfigureDataConnectionEventArgs(string connectionName, DataConnectionParametersBase connectionParameters) { ConnectionName = connectionName; ConnectionParameters = connectionParameters; }
        public string ConnectionName { get; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }
}
