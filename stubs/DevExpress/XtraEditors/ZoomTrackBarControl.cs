// Stand-in for DevExpress ZoomTrackBarControl: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ZoomTrackBarControl : TrackBarControl
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemZoomTrackBar();
        public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)base.Properties;
    }
}
