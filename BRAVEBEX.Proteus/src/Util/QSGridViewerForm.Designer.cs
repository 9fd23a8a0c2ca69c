namespace BRAVEBEX.Proteus.Util
{
    partial class QSGridViewerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cGridControl = new DevExpress.XtraGrid.GridControl();
            this.cGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cOK = new DevExpress.XtraEditors.SimpleButton();
            this.cCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cExportToExcel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // cGridControl
            // 
            this.cGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cGridControl.Location = new System.Drawing.Point(0, 0);
            this.cGridControl.MainView = this.cGridView;
            this.cGridControl.Name = "cGridControl";
            this.cGridControl.Size = new System.Drawing.Size(315, 371);
            this.cGridControl.TabIndex = 0;
            this.cGridControl.ToolTipController = this.toolTipController1;
            this.cGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cGridView});
            // 
            // cGridView
            // 
            this.cGridView.GridControl = this.cGridControl;
            this.cGridView.Name = "cGridView";
            this.cGridView.OptionsSelection.MultiSelect = true;
            this.cGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.cGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.cGridView.OptionsView.ShowFooter = true;
            this.cGridView.OptionsView.ShowGroupPanel = false;
            this.cGridView.Click += new System.EventHandler(this.cGridView_Click);
            this.cGridView.DoubleClick += new System.EventHandler(this.cGridView_DoubleClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // cOK
            // 
            this.cOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOK.Location = new System.Drawing.Point(131, 384);
            this.cOK.Name = "cOK";
            this.cOK.Size = new System.Drawing.Size(83, 21);
            this.cOK.TabIndex = 5;
            this.cOK.Text = "OK";
            this.cOK.Visible = false;
            // 
            // cCancel
            // 
            this.cCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancel.Location = new System.Drawing.Point(234, 384);
            this.cCancel.Name = "cCancel";
            this.cCancel.Size = new System.Drawing.Size(68, 21);
            this.cCancel.TabIndex = 6;
            this.cCancel.Text = "Close";
            // 
            // cExportToExcel
            // 
            this.cExportToExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cExportToExcel.Location = new System.Drawing.Point(12, 384);
            this.cExportToExcel.Name = "cExportToExcel";
            this.cExportToExcel.Size = new System.Drawing.Size(83, 21);
            this.cExportToExcel.TabIndex = 7;
            this.cExportToExcel.Text = "Export to Excel";
            this.cExportToExcel.Click += new System.EventHandler(this.cExportToExcel_Click);
            // 
            // QSGridViewerForm
            // 
            this.AcceptButton = this.cOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cCancel;
            this.ClientSize = new System.Drawing.Size(314, 414);
            this.Controls.Add(this.cExportToExcel);
            this.Controls.Add(this.cCancel);
            this.Controls.Add(this.cOK);
            this.Controls.Add(this.cGridControl);
            this.MinimizeBox = false;
            this.Name = "QSGridViewerForm";
            this.ShowIcon = false;
            this.Text = "Detail Item Viewer";
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl cGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView cGridView;
        private DevExpress.XtraEditors.SimpleButton cOK;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.SimpleButton cCancel;
        private DevExpress.XtraEditors.SimpleButton cExportToExcel;
    }
}
