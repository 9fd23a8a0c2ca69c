/*
 * Supplies a DevExpress grid control whose default view is a custom view created by name, together
 * with a grid handler that passes its view straight to GridHandler. RegisterAvailableViewsCore
 * adds FilterControlGridViewInfoRegistrator after the base registrations, and CreateDefaultView
 * then asks CreateView for "FilterControlGridView", so that registration has to be in place before
 * the default view is built.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using System;

namespace Proteus
{
    // *****************************************************************************************
    /// <summary>
    /// This class is part of:  FilterControl Custom Grid
    /// </summary>
    // *****************************************************************************************
    internal class FilterControlGridHandler : GridHandler
    {
        // *************************************************************************************
        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="pFilterControlGridView">The ColumnView.</param>
        // *************************************************************************************
        public FilterControlGridHandler(GridView pFilterControlGridView) : base(pFilterControlGridView)
        {
        }
    }

    // *****************************************************************************************
    /// <summary>
    /// This class is part of:  FilterControl Custom Grid
    /// </summary>
    // *****************************************************************************************
    public class FilterControlGridControl : FilterGridControl
    {
        // *************************************************************************************
        /// <summary>
        /// Class Constructor.
        /// </summary>
        // *************************************************************************************
        public FilterControlGridControl()
        {
        }

        /// <summary>
        /// Adds no behaviour of its own: resizing is handled entirely by the base control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override BaseView CreateDefaultView()
        {
            // The name has to match the view name of a registrator added in
            // RegisterAvailableViewsCore, or no view of this kind can be found.
            return (CreateView("FilterControlGridView"));  // This method looks-up in the registrator.
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // Added after the base call, so the base views stay registered alongside the custom
            // one.
            collection.Add(new FilterControlGridViewInfoRegistrator());
        }
    }
}
