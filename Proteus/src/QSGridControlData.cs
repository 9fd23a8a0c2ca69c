using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace Proteus
{
    /// <summary>
    /// Grid control whose default view is QSGridViewData; it keeps the column chooser's place and
    /// size from the loaded layout.
    /// </summary>
    public class QSGridControlData : GridControl
    {
        public Point FieldListLocation { get; set; }
        public int FieldListHeight { get; set; }
        public int FieldListWidth { get; set; }

        protected override BaseView CreateDefaultView() => CreateView("QSGridViewData");

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new QSGridViewDataInfoRegistrator());
        }
    }
}
