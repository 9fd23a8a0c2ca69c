// Stand-in for DevExpress RatingContextButton: only the members this code calls.
namespace DevExpress.Utils
{
    public class RatingContextButton : ContextItem
    {
        public int ItemCount { get; set; } = 5;
        public DevExpress.XtraEditors.RatingItemFillPrecision FillPrecision { get; set; }
        public decimal Rating { get; set; }
    }
}
