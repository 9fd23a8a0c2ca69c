// Stand-in for DevExpress RepositoryItemSparklineEdit: only the members this code calls.
using DevExpress.Sparkline;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSparklineEdit : RepositoryItem
    {
        public SparklineViewBase View { get; set; }
    }
}
