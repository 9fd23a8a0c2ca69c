namespace BRAVEBEX.Proteus.Configuration.Editors
{
  partial class ExpressionOverviewGrid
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      this.cExpressionGrid = new DevExpress.XtraGrid.GridControl();
      this.expressionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.cGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colEntityID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colValueExpression = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
      this.colComments = new DevExpress.XtraGrid.Columns.GridColumn();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.cBtnExportToExcel = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.cExpressionGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.expressionsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
      this.SuspendLayout();
      // 
      // cExpressionGrid
      // 
      this.cExpressionGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cExpressionGrid.DataSource = this.expressionsBindingSource;
      this.cExpressionGrid.Location = new System.Drawing.Point(1, 26);
      this.cExpressionGrid.MainView = this.cGridView;
      this.cExpressionGrid.Name = "cExpressionGrid";
      this.cExpressionGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoExEdit1});
      this.cExpressionGrid.Size = new System.Drawing.Size(983, 437);
      this.cExpressionGrid.TabIndex = 0;
      this.cExpressionGrid.ToolTipController = this.toolTipController1;
      this.cExpressionGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cGridView});
      // 
      // expressionsBindingSource
      // 
      this.expressionsBindingSource.DataSource = typeof(BRAVEBEX.Proteus.Configuration.Expressions);
      // 
      // cGridView
      // 
      this.cGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntityID,
            this.colValueExpression,
            this.colComments});
      this.cGridView.CustomizationFormBounds = new System.Drawing.Rectangle(901, 508, 216, 185);
      this.cGridView.GridControl = this.cExpressionGrid;
      this.cGridView.Name = "cGridView";
      this.cGridView.OptionsFind.AlwaysVisible = true;
      this.cGridView.OptionsView.ShowGroupPanel = false;
      // 
      // colEntityID
      // 
      this.colEntityID.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.colEntityID.AppearanceCell.Options.UseFont = true;
      this.colEntityID.FieldName = "EntityID";
      this.colEntityID.Name = "colEntityID";
      this.colEntityID.Visible = true;
      this.colEntityID.VisibleIndex = 0;
      this.colEntityID.Width = 163;
      // 
      // colValueExpression
      // 
      this.colValueExpression.ColumnEdit = this.repositoryItemMemoExEdit1;
      this.colValueExpression.FieldName = "ValueExpression";
      this.colValueExpression.Name = "colValueExpression";
      this.colValueExpression.Visible = true;
      this.colValueExpression.VisibleIndex = 1;
      this.colValueExpression.Width = 625;
      // 
      // repositoryItemMemoExEdit1
      // 
      this.repositoryItemMemoExEdit1.AutoHeight = false;
      this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
      this.repositoryItemMemoExEdit1.ShowIcon = false;
      // 
      // colComments
      // 
      this.colComments.ColumnEdit = this.repositoryItemMemoExEdit1;
      this.colComments.FieldName = "Comments";
      this.colComments.Name = "colComments";
      this.colComments.Visible = true;
      this.colComments.VisibleIndex = 2;
      this.colComments.Width = 177;
      // 
      // toolTipController1
      // 
      this.toolTipController1.AllowHtmlText = true;
      // 
      // cBtnExportToExcel
      // 
      this.cBtnExportToExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cBtnExportToExcel.Location = new System.Drawing.Point(886, 0);
      this.cBtnExportToExcel.Name = "cBtnExportToExcel";
      this.cBtnExportToExcel.Size = new System.Drawing.Size(98, 20);
      this.cBtnExportToExcel.TabIndex = 1;
      this.cBtnExportToExcel.Text = "Export to Excel";
      this.cBtnExportToExcel.ToolTip = "Transfer content of grid to <b>Excel</b>.";
      this.cBtnExportToExcel.ToolTipController = this.toolTipController1;
      this.cBtnExportToExcel.Click += new System.EventHandler(this.cBtnExportToExcel_Click);
      // 
      // ExpressionOverviewGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(985, 463);
      this.Controls.Add(this.cBtnExportToExcel);
      this.Controls.Add(this.cExpressionGrid);
      this.Name = "ExpressionOverviewGrid";
      this.ShowIcon = false;
      this.Text = "Expressions Overview";
      ((System.ComponentModel.ISupportInitialize)(this.cExpressionGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.expressionsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    private DevExpress.XtraGrid.GridControl cExpressionGrid;
    private DevExpress.XtraGrid.Views.Grid.GridView cGridView;
    private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private DevExpress.XtraEditors.SimpleButton cBtnExportToExcel;
    private System.Windows.Forms.BindingSource expressionsBindingSource;
    private DevExpress.XtraGrid.Columns.GridColumn colEntityID;
    private DevExpress.XtraGrid.Columns.GridColumn colValueExpression;
    private DevExpress.XtraGrid.Columns.GridColumn colComments;
  }
}
