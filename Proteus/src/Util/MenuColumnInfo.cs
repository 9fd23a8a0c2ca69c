/*
 * Holds a grid view, one of its columns and an optional value, all read-only after construction.
 * The two-argument constructor leaves the value as an empty string rather than null.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Proteus.Util
{
    public class MenuColumnInfo
    {
        private GridColumn gColumn = null;
        public GridColumn Column
        {
            get { return gColumn; }
        }

        private GridView gGridView = null;
        public GridView GridView
        {
            get { return gGridView; }
        }

        private object gValue = "";
        public object Value
        {
            get { return gValue; }
        }

        public MenuColumnInfo(GridView pGridView, GridColumn pColumn)
        {
            gGridView = pGridView;
            gColumn = pColumn;
        }

        public MenuColumnInfo(GridView pGridView, GridColumn pColumn, object pValue)
        {
            gGridView = pGridView;
            gColumn = pColumn;
            gValue = pValue;
        }
    }
}
