// Stand-in for DevExpress RatingItemFillPrecision: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum RatingItemFillPrecision { Full, Half, Exact }
}
