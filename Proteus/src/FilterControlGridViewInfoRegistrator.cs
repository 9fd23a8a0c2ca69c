/*
 * Registers FilterControlGridView with the grid under a name, with factories that pair it with
 * FilterControlGridViewInfo for layout and FilterControlGridHandler for input. The view turns on
 * column auto-width and makes its filter editor show operands and operators without menus.
 * FilterControlHeightChangedEventArgs carries a pair of old and new heights.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base.Handler;
namespace Proteus
{
    public class FilterControlGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            // Must match the view's own ViewName override, which returns the same string.
            get { return "FilterControlGridView"; }
        }

        public override BaseView CreateView(GridControl pGridControl)
        {
            return new FilterControlGridView(pGridControl);
        }

        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView pBaseView)
        {
            return new FilterControlGridViewInfo(pBaseView as FilterControlGridView);
        }

        public override BaseViewHandler CreateHandler(BaseView pBaseView)
        {
            return new FilterControlGridHandler(pBaseView as FilterControlGridView);
        }
    }

    public class FilterControlHeightChangedEventArgs : EventArgs
    {
        public int OldValue
        {
          get{return gOldValue;}
        }

        public int NewValue
        {
          get{return gNewValue;}
        }

        /// <summary>
        /// The -1 defaults are always replaced by the constructor arguments.
        /// </summary>
        private int gOldValue = -1;
        private int gNewValue = -1;        

        public FilterControlHeightChangedEventArgs(int pOldValue, int pNewValue)
        {
        
        gOldValue = pOldValue;
        gNewValue = pNewValue;
        
        }
    }
    

    public class FilterControlGridView : FilterGridView
    {
        /// <summary>
        /// Chains to the main constructor with no grid control.
        /// </summary>
        public FilterControlGridView() : this(null) { }

        public FilterControlGridView(GridControl pGridControl)
          : base(pGridControl, "Filter")
        {
            // Fits columns to the view's width, so the hidden horizontal scroll bar is not needed
            // to reach any column.
            OptionsView.ColumnAutoWidth = true;
        }

        protected override void OnFilterEditorCreated(DevExpress.XtraGrid.Views.Base.FilterControlEventArgs e)
        {
            // Set before the base call runs, so the base handling already sees the non-menu
            // editor.
            e.FilterControl.UseMenuForOperandsAndOperators = false;
            base.OnFilterEditorCreated(e);
        }

        protected override string ViewName
        {
            get
            {
                // Must equal FilterControlGridViewInfoRegistrator.ViewName so the view is tied to
                // that registrator.
                return "FilterControlGridView";
            }
        }
        
    }
}
