// Stand-in for DevExpress LayoutViewMode: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout
{
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }
}
