// Stand-in for DevExpress ProgressBarControl: only the members this code calls.
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() => SetEditValueSilently(0);
        internal override RepositoryItem CreateProperties() => new RepositoryItemProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        public UserLookAndFeel LookAndFeel => Properties.LookAndFeel;
    }
}
