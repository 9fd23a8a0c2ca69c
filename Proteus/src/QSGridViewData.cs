using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;

namespace Proteus
{
    /// <summary>
    /// Grid view of the data tools. Its column chooser is MyCustomizationFormData, titled with the
    /// usage type the view was created for ("Grid", "Filter").
    /// </summary>
    public class QSGridViewData : GridView
    {
        private string gUsageType;

        public QSGridViewData() : this(null, "Grid") { }

        public QSGridViewData(GridControl pGridControl, string pUsageType) : base(pGridControl)
        {
            gUsageType = pUsageType;
        }

        public string LogSource { get; set; }

        protected override string ViewName => "QSGridViewData";

        protected override CustomizationForm CreateCustomizationForm() => new MyCustomizationFormData(this, gUsageType);
    }
}
