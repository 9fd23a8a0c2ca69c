// Stand-in for DevExpress SparklineEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class SparklineEdit : BaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemSparklineEdit();
        public new RepositoryItemSparklineEdit Properties => (RepositoryItemSparklineEdit)base.Properties;
    }
}
