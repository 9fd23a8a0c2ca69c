namespace BRAVEBEX.Proteus.Configuration.Editors
{
    partial class PFPOverviewGrid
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
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cPFPGrid = new DevExpress.XtraGrid.GridControl();
            this.pFPBindingSource = new System.Windows.Forms.BindingSource();
            this.cGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cColColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSpreadType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShrinkPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarTransparency = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShowAsPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFormatString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFormatStringCumulated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHideFromUI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarShow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineTransparency = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineShow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineWeight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAltStartField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAltFinishField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZorder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValueExpression = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.colCumulated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGenerateTheOtherValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.cBtnExportToExcel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cPFPGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pFPBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // colType
            // 
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 56;
            // 
            // colCaption
            // 
            this.colCaption.FieldName = "Caption";
            this.colCaption.Name = "colCaption";
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 2;
            this.colCaption.Width = 77;
            // 
            // cPFPGrid
            // 
            this.cPFPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cPFPGrid.DataSource = this.pFPBindingSource;
            this.cPFPGrid.Location = new System.Drawing.Point(1, 26);
            this.cPFPGrid.MainView = this.cGridView;
            this.cPFPGrid.Name = "cPFPGrid";
            this.cPFPGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoExEdit1});
            this.cPFPGrid.Size = new System.Drawing.Size(983, 437);
            this.cPFPGrid.TabIndex = 0;
            this.cPFPGrid.ToolTipController = this.toolTipController1;
            this.cPFPGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cGridView});
            // 
            // pFPBindingSource
            // 
            this.pFPBindingSource.DataSource = typeof(BRAVEBEX.Proteus.Configuration.Data.PFP);
            // 
            // cGridView
            // 
            this.cGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cColColor,
            this.colEntityID,
            this.colType,
            this.colFieldName,
            this.colCaption,
            this.colSpreadType,
            this.colShrinkPercent,
            this.colBarColor,
            this.colBarTransparency,
            this.colShowAsPercent,
            this.colFormatString,
            this.colFormatStringCumulated,
            this.colHideFromUI,
            this.colBarShow,
            this.colLineColor,
            this.colLineTransparency,
            this.colLineShow,
            this.colLineType,
            this.colLineWeight,
            this.colAltStartField,
            this.colAltFinishField,
            this.colZorder,
            this.colValueExpression,
            this.colCumulated,
            this.colGenerateTheOtherValue});
            this.cGridView.CustomizationFormBounds = new System.Drawing.Rectangle(901, 508, 216, 185);
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.colType;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition1.Expression = "len([ValueExpression]) > 0";
            styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.Silver;
            styleFormatCondition2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            styleFormatCondition2.Appearance.Options.UseBackColor = true;
            styleFormatCondition2.Appearance.Options.UseFont = true;
            styleFormatCondition2.Column = this.colCaption;
            styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition2.Expression = "[HideFromUI]";
            this.cGridView.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2});
            this.cGridView.GridControl = this.cPFPGrid;
            this.cGridView.Name = "cGridView";
            this.cGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.cGridView_RowCellStyle);
            // 
            // cColColor
            // 
            this.cColColor.MaxWidth = 20;
            this.cColColor.Name = "cColColor";
            this.cColColor.ToolTip = "The color of the row at runtime.";
            this.cColColor.Visible = true;
            this.cColColor.VisibleIndex = 0;
            this.cColColor.Width = 20;
            // 
            // colEntityID
            // 
            this.colEntityID.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colEntityID.AppearanceCell.Options.UseFont = true;
            this.colEntityID.FieldName = "EntityID";
            this.colEntityID.Name = "colEntityID";
            this.colEntityID.ToolTip = "This ID can be used in formulas for other rows (in Value Expression).";
            this.colEntityID.Visible = true;
            this.colEntityID.VisibleIndex = 1;
            this.colEntityID.Width = 70;
            // 
            // colFieldName
            // 
            this.colFieldName.FieldName = "FieldName";
            this.colFieldName.Name = "colFieldName";
            this.colFieldName.Visible = true;
            this.colFieldName.VisibleIndex = 4;
            this.colFieldName.Width = 56;
            // 
            // colSpreadType
            // 
            this.colSpreadType.FieldName = "SpreadType";
            this.colSpreadType.Name = "colSpreadType";
            this.colSpreadType.Visible = true;
            this.colSpreadType.VisibleIndex = 5;
            this.colSpreadType.Width = 56;
            // 
            // colShrinkPercent
            // 
            this.colShrinkPercent.FieldName = "ShrinkPercent";
            this.colShrinkPercent.Name = "colShrinkPercent";
            // 
            // colBarColor
            // 
            this.colBarColor.FieldName = "BarColor";
            this.colBarColor.Name = "colBarColor";
            this.colBarColor.Visible = true;
            this.colBarColor.VisibleIndex = 8;
            this.colBarColor.Width = 56;
            // 
            // colBarTransparency
            // 
            this.colBarTransparency.FieldName = "BarTransparency";
            this.colBarTransparency.Name = "colBarTransparency";
            // 
            // colShowAsPercent
            // 
            this.colShowAsPercent.FieldName = "ShowAsPercent";
            this.colShowAsPercent.Name = "colShowAsPercent";
            // 
            // colFormatString
            // 
            this.colFormatString.Caption = "Format";
            this.colFormatString.FieldName = "FormatString";
            this.colFormatString.Name = "colFormatString";
            this.colFormatString.ToolTip = "Format String - controls number format (desimals, percentage, etc)";
            this.colFormatString.Visible = true;
            this.colFormatString.VisibleIndex = 9;
            this.colFormatString.Width = 56;
            // 
            // colFormatStringCumulated
            // 
            this.colFormatStringCumulated.Caption = "FormatCum";
            this.colFormatStringCumulated.FieldName = "FormatStringCumulated";
            this.colFormatStringCumulated.Name = "colFormatStringCumulated";
            this.colFormatStringCumulated.ToolTip = "Format String for cumulated value";
            this.colFormatStringCumulated.Width = 56;
            // 
            // colHideFromUI
            // 
            this.colHideFromUI.FieldName = "HideFromUI";
            this.colHideFromUI.Name = "colHideFromUI";
            this.colHideFromUI.Visible = true;
            this.colHideFromUI.VisibleIndex = 11;
            this.colHideFromUI.Width = 56;
            // 
            // colBarShow
            // 
            this.colBarShow.FieldName = "BarShow";
            this.colBarShow.Name = "colBarShow";
            // 
            // colLineColor
            // 
            this.colLineColor.FieldName = "LineColor";
            this.colLineColor.Name = "colLineColor";
            this.colLineColor.Width = 56;
            // 
            // colLineTransparency
            // 
            this.colLineTransparency.FieldName = "LineTransparency";
            this.colLineTransparency.Name = "colLineTransparency";
            // 
            // colLineShow
            // 
            this.colLineShow.FieldName = "LineShow";
            this.colLineShow.Name = "colLineShow";
            // 
            // colLineType
            // 
            this.colLineType.FieldName = "LineType";
            this.colLineType.Name = "colLineType";
            // 
            // colLineWeight
            // 
            this.colLineWeight.FieldName = "LineWeight";
            this.colLineWeight.Name = "colLineWeight";
            // 
            // colAltStartField
            // 
            this.colAltStartField.FieldName = "AltStartField";
            this.colAltStartField.Name = "colAltStartField";
            this.colAltStartField.Visible = true;
            this.colAltStartField.VisibleIndex = 6;
            this.colAltStartField.Width = 56;
            // 
            // colAltFinishField
            // 
            this.colAltFinishField.FieldName = "AltFinishField";
            this.colAltFinishField.Name = "colAltFinishField";
            this.colAltFinishField.Visible = true;
            this.colAltFinishField.VisibleIndex = 7;
            this.colAltFinishField.Width = 56;
            // 
            // colZorder
            // 
            this.colZorder.FieldName = "Zorder";
            this.colZorder.Name = "colZorder";
            // 
            // colValueExpression
            // 
            this.colValueExpression.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.colValueExpression.FieldName = "ValueExpression";
            this.colValueExpression.Name = "colValueExpression";
            this.colValueExpression.Visible = true;
            this.colValueExpression.VisibleIndex = 10;
            this.colValueExpression.Width = 99;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.AutoHeight = false;
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            this.repositoryItemMemoExEdit1.ShowIcon = false;
            // 
            // colCumulated
            // 
            this.colCumulated.Caption = "Cum";
            this.colCumulated.FieldName = "Cumulated";
            this.colCumulated.Name = "colCumulated";
            this.colCumulated.ToolTip = "If checked, the calculated value represents a <b>cumulated</b> value.";
            this.colCumulated.Visible = true;
            this.colCumulated.VisibleIndex = 12;
            this.colCumulated.Width = 36;
            // 
            // colGenerateTheOtherValue
            // 
            this.colGenerateTheOtherValue.Caption = "GenOther";
            this.colGenerateTheOtherValue.FieldName = "GenerateTheOtherValue";
            this.colGenerateTheOtherValue.Name = "colGenerateTheOtherValue";
            this.colGenerateTheOtherValue.ToolTip = "If checked, the \"other\" value will be generated, i.e if calculated value represen" +
    "ts a cumulated value, the periodic will be calculated as well, and vice versa.";
            this.colGenerateTheOtherValue.Visible = true;
            this.colGenerateTheOtherValue.VisibleIndex = 13;
            this.colGenerateTheOtherValue.Width = 45;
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
            // PFPOverviewGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(985, 463);
            this.Controls.Add(this.cBtnExportToExcel);
            this.Controls.Add(this.cPFPGrid);
            this.Name = "PFPOverviewGrid";
            this.ShowIcon = false;
            this.Text = "Overview over Periodized Fields for DataSet";
            ((System.ComponentModel.ISupportInitialize)(this.cPFPGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pFPBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl cPFPGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView cGridView;
        private System.Windows.Forms.BindingSource pFPBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityID;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colFieldName;
        private DevExpress.XtraGrid.Columns.GridColumn colCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colSpreadType;
        private DevExpress.XtraGrid.Columns.GridColumn colShrinkPercent;
        private DevExpress.XtraGrid.Columns.GridColumn colBarColor;
        private DevExpress.XtraGrid.Columns.GridColumn colBarTransparency;
        private DevExpress.XtraGrid.Columns.GridColumn colShowAsPercent;
        private DevExpress.XtraGrid.Columns.GridColumn colFormatString;
        private DevExpress.XtraGrid.Columns.GridColumn colFormatStringCumulated;
        private DevExpress.XtraGrid.Columns.GridColumn colHideFromUI;
        private DevExpress.XtraGrid.Columns.GridColumn colBarShow;
        private DevExpress.XtraGrid.Columns.GridColumn colLineColor;
        private DevExpress.XtraGrid.Columns.GridColumn colLineTransparency;
        private DevExpress.XtraGrid.Columns.GridColumn colLineShow;
        private DevExpress.XtraGrid.Columns.GridColumn colLineType;
        private DevExpress.XtraGrid.Columns.GridColumn colLineWeight;
        private DevExpress.XtraGrid.Columns.GridColumn colAltStartField;
        private DevExpress.XtraGrid.Columns.GridColumn colAltFinishField;
        private DevExpress.XtraGrid.Columns.GridColumn colZorder;
        private DevExpress.XtraGrid.Columns.GridColumn colValueExpression;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colCumulated;
        private DevExpress.XtraGrid.Columns.GridColumn colGenerateTheOtherValue;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.SimpleButton cBtnExportToExcel;
        private DevExpress.XtraGrid.Columns.GridColumn cColColor;
    }
}
