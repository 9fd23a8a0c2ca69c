/*
 * Base grid-editor extension that turns a grid column into a read-only, unbound picture column
 * whose cell images are drawn in code. CreateGridEditorControl must run first: it stores the view,
 * column and parameters, hooks the view's events and returns the picture editor. Each time the
 * grid asks for a cell value, a bitmap the width of the column is created and handed to
 * CustomDrawBitmap, which subclasses override to paint it. The column header is drawn without its
 * caption.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BRAVEBEX.Proteus.Configuration.CodeExtensions;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.QA;
using System;
using System.Drawing;

namespace BRAVEBEX.Proteus.Configuration.CodeExtensions.GridEditors
{
    public class BitmapColumn : IGridEditorExtension
    {
        /// <summary>
        /// A position in the last loaded workspace's data set list, taken from the view's tag; it
        /// stays 0 when the tag gives no index.
        /// </summary>
        private int gPDSIndex = 0;

        protected GridView View { get; private set; }
        protected GridColumn Column { get; private set; }
        protected string[] Parameters { get; private set; }

        /// <summary>
        /// Any failure, such as no current repository, no loaded workspace or an out-of-range
        /// position, yields null instead of an exception.
        /// </summary>
        protected ProteusDataSet ProteusDataSet
        {
            get
            {
                try
                {
                    return Repository.Current.LastLoadedWorkspace.DataSets[gPDSIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        public virtual RepositoryItem CreateGridEditorControl(BaseView pView, GridColumn pColumn, string[] pParameters)
        {
            try
            {
                View = pView as GridView;
                Column = pColumn;
                Parameters = pParameters;
                // The tag is read dynamically. A null tag gives 0, but a tag without a PDSTable
                // member throws, and the catch below then returns null.
                gPDSIndex = (pView.Tag as dynamic)?.PDSTable.Index ?? 0;
                pColumn.UnboundType = UnboundColumnType.Object;
                pColumn.OptionsColumn.ReadOnly = true;
                pColumn.OptionsColumn.AllowEdit = false;
                BindViewEvents();
                return CreateBitmapEditor();
            }
            catch(Exception vEx)
            {
                Log.AddLogMessage(LogInfoType.Error, vEx.Message, vEx);
                return null;
            }
        }

        protected virtual void BindViewEvents()
        {
            if (View != null)
            {
                // The handlers check the column so that several such columns can share one view.
                View.CustomUnboundColumnData += (o,e) => { if (e.IsGetData && e.Column == Column) CustomUnboundColumnData(o, e); };
                View.CustomDrawColumnHeader += (o, e) => { if (e.Column == Column) CustomDrawColumnHeader(o, e); };
                View.CustomDrawGroupRow += (o, e) => { CustomDrawGroupRow(o, e); };
            }
        }

        protected virtual void CustomDrawGroupRow(object o, RowObjectCustomDrawEventArgs e)
        {

        }

        protected virtual void CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column.Visible)
            {
                // Blanking the caption before calling the default painter keeps the header's
                // background and borders but drops the text. Setting Handled stops the grid from
                // drawing the header again.
                e.Info.Caption = "";
                e.Painter.DrawObject(e.Info);
                e.Handled = true;
            }
        }

        protected virtual void CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            GridViewInfo vViewInfo = View.GetViewInfo() as GridViewInfo;
            // Each bitmap is as wide as the column's visible width and a fixed 25 pixels high. A
            // column with zero visible width gets no bitmap.
            int vHeight = 25;
            if (e.Column.VisibleWidth <= 0)
            {
                e.Value = null;
                return;
            }
            // A new bitmap is created for every request, and it passes to the grid through
            // e.Value.
            Bitmap vBitmap = new Bitmap(e.Column.VisibleWidth, vHeight);
            using (Graphics vGraphics = Graphics.FromImage(vBitmap))
            {
                vGraphics.FillRectangle(Brushes.Transparent, vGraphics.ClipBounds);
                try
                {
                    // Drawing errors are logged and the bitmap is still returned, so a failing row
                    // shows a blank or partial image instead of breaking the grid.
                    CustomDrawBitmap(vGraphics, e.Row);
                }
                catch(Exception vEx)
                {
                    Log.AddLogMessage(LogInfoType.Error, vEx.Message, vEx);
                }
            }

            e.Value = vBitmap;
        }

        /// <summary>
        /// Override point for painting one cell; pRow is the data-source row the grid supplied.
        /// </summary>
        protected virtual void CustomDrawBitmap(Graphics pGraphics, object pRow)
        {
        }

        /// <summary>
        /// Clip mode with top-left alignment shows the bitmap at its natural size from the cell's
        /// corner and crops anything that overflows.
        /// </summary>
        protected virtual RepositoryItem CreateBitmapEditor()
        {
            return new RepositoryItemPictureEdit()
            {
                PictureAlignment = ContentAlignment.TopLeft,
                PictureStoreMode = PictureStoreMode.Image,
                SizeMode = PictureSizeMode.Clip,
            };
        }
    }
}
