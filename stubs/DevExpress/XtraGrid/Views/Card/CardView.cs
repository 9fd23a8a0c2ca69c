// Stand-in for DevExpress CardView: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl ownerGrid) : base(ownerGrid) { }
        public string CardCaptionFormat { get; set; } = "";
        public int CardWidth { get; set; } = 200;
    }
}
