namespace Proteus
{
    partial class PDSGridControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gPDSGrid = new Proteus.FilterGridControl();
            this.gGanttGridView = new Proteus.FilterGridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.gGanttLayoutView = new QSLayoutView();
            this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            ((System.ComponentModel.ISupportInitialize)(this.gPDSGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gGanttGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gGanttLayoutView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
            this.SuspendLayout();
            // 
            // gPDSGrid
            // 
            this.gPDSGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPDSGrid.FieldListHeight = 0;
            this.gPDSGrid.FieldListLocation = new System.Drawing.Point(0, 0);
            this.gPDSGrid.FieldListWidth = 0;
            this.gPDSGrid.Location = new System.Drawing.Point(0, 0);
            this.gPDSGrid.MainView = this.gGanttGridView;
            this.gPDSGrid.Name = "gPDSGrid";
            this.gPDSGrid.Size = new System.Drawing.Size(902, 747);
            this.gPDSGrid.TabIndex = 0;
            this.gPDSGrid.ToolTipController = this.toolTipController1;
            this.gPDSGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gGanttGridView,
            this.gGanttLayoutView});
            // 
            // gGanttGridView
            // 
            this.gGanttGridView.GanttPercent = 0;
            this.gGanttGridView.GridControl = this.gPDSGrid;
            this.gGanttGridView.LogSource = null;
            this.gGanttGridView.Name = "gGanttGridView";
            this.gGanttGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.gGanttGridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.gGanttGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.ShowAlways;
            this.gGanttGridView.OptionsView.ShowFooter = true;
            this.gGanttGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gGanttGridView_RowCellStyle);
            this.gGanttGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gGanttGridView_RowStyle);
            this.gGanttGridView.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.gGanttGridView_MasterRowExpanding);
            this.gGanttGridView.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gGanttGridView_MasterRowExpanded);
            this.gGanttGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gGanttGridView_FocusedRowChanged);
            this.gGanttGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gGanttGridView_CustomColumnSort);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            this.toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.toolTipController1.Rounded = true;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // gGanttLayoutView
            // 
            this.gGanttLayoutView.GridControl = this.gPDSGrid;
            this.gGanttLayoutView.Name = "gGanttLayoutView";
            this.gGanttLayoutView.TemplateCard = this.layoutViewCard1;
            this.gGanttLayoutView.CustomCardLayout += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomCardLayoutEventHandler(this.gGanttLayoutView_CustomCardLayout);
            this.gGanttLayoutView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gGanttLayoutView_FocusedRowChanged);
            this.gGanttLayoutView.Layout += new System.EventHandler(this.gGanttLayoutView_Layout);
            // 
            // layoutViewCard1
            // 
            this.layoutViewCard1.CustomizationFormText = "layoutViewCard1";
            this.layoutViewCard1.Name = "layoutViewCard1";
            this.layoutViewCard1.Text = "layoutViewCard1";
            // 
            // PDSGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gPDSGrid);
            this.Name = "PDSGridControl";
            this.Size = new System.Drawing.Size(902, 747);
            ((System.ComponentModel.ISupportInitialize)(this.gPDSGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gGanttGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gGanttLayoutView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
