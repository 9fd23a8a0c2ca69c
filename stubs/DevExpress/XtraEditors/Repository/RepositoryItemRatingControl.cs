// Stand-in for DevExpress RepositoryItemRatingControl: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRatingControl : RepositoryItem
    {
        public RatingItemFillPrecision FillPrecision { get; set; }
        public decimal FirstItemValue { get; set; } = 1;
        public int ItemCount { get; set; } = 5;
        public decimal ValueInterval { get; set; } = 1;
    }
}
