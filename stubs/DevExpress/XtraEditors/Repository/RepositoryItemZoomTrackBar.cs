// Stand-in for DevExpress RepositoryItemZoomTrackBar: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public int Middle { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
    }
}
