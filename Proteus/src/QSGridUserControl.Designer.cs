namespace Proteus
{
    partial class QSGridUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private QSGridControlData cGridControl;
        private QSGridViewData cGridView;
        private DevExpress.Utils.ToolTipController toolTipController1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cGridControl = new QSGridControlData();
            this.cGridView = new QSGridViewData();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // cGridControl
            // 
            this.cGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridControl.FieldListHeight = 0;
            this.cGridControl.FieldListLocation = new System.Drawing.Point(0, 0);
            this.cGridControl.FieldListWidth = 0;
            this.cGridControl.Location = new System.Drawing.Point(0, 0);
            this.cGridControl.MainView = this.cGridView;
            this.cGridControl.Name = "cGridControl";
            this.cGridControl.Size = new System.Drawing.Size(534, 328);
            this.cGridControl.TabIndex = 0;
            this.cGridControl.ToolTipController = this.toolTipController1;
            this.cGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cGridView});
            // 
            // cGridView
            // 
            this.cGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.cGridView.GridControl = this.cGridControl;
            this.cGridView.LogSource = null;
            this.cGridView.Name = "cGridView";
            this.cGridView.OptionsFilter.ColumnFilterPopupRowCount = 50;
            this.cGridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.cGridView.OptionsView.HeaderFilterButtonShowMode = DevExpress.XtraEditors.Controls.FilterButtonShowMode.Button;
            this.cGridView.GroupLevelStyle += new DevExpress.XtraGrid.Views.Grid.GroupLevelStyleEventHandler(this.cGridView_GroupLevelStyle);
            this.cGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.cGridView_RowCellStyle);
            this.cGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.cGridView_RowStyle);
            this.cGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.cGridView_PopupMenuShowing);
            this.cGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.cGridView_ShowingEditor);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // QSGridUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cGridControl);
            this.Name = "QSGridUserControl";
            this.Size = new System.Drawing.Size(534, 328);
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
