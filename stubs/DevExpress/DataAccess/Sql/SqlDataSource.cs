// Stand-in for DevExpress SqlDataSource: only the members this code calls (placeholder for the namespace the code imports).
using System.ComponentModel;

namespace DevExpress.DataAccess.Sql
{
    public class SqlDataSource : Component
    {
        public string ConnectionName { get; set; } = "";
    }
}
