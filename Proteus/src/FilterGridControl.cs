/*
 * Puts a grid control in place whose default view is a custom grid view. The control registers an
 * extra view registrator next to the stock ones, and then builds its default view by name from
 * that registry. The view-info and handler classes only pass the view through to the stock grid
 * bases.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Proteus
{
    /// <summary>
    /// Grid control of the PDS tabs; its default view is FilterGridView.
    /// </summary>
    public class FilterGridControl : QSGridControlData
    {
        /// <summary>
        /// CreateView looks the view up by name among the registrators added in
        /// RegisterAvailableViewsCore, so the name depends on FilterGridViewInfoRegistrator being
        /// registered there.
        /// </summary>
        protected override BaseView CreateDefaultView() => CreateView("FilterGridView");

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // The base registrations run first, so the stock views stay available next to the
            // added one.
            collection.Add(new FilterGridViewInfoRegistrator());
        }
    }

    public class FilterGridViewInfo : GridViewInfo
    {
        public FilterGridViewInfo(FilterGridView pFilterGridView) : base(pFilterGridView) { }
    }

    public class FilterGridHandler : GridHandler
    {
        public FilterGridHandler(FilterGridView pFilterGridView) : base(pFilterGridView) { }
    }
}
