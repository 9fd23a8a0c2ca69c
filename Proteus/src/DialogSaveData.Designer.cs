namespace Proteus
{
	partial class DialogSaveData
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
			this.gMessageLabel = new System.Windows.Forms.Label();
			this.cXtraTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.cGridXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.gGridControl = new DevExpress.XtraGrid.GridControl();
			this.gGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.cSQLXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.cSqlListGridControl = new DevExpress.XtraGrid.GridControl();
			this.cSqlListGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.cSQLGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.cResultGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemMemoExEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.cInErrorGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cSQLConnectStrigGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemMemoExEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.cSave = new DevExpress.XtraEditors.SimpleButton();
			this.cDontSave = new DevExpress.XtraEditors.SimpleButton();
			this.cCancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.cXtraTabControl)).BeginInit();
			this.cXtraTabControl.SuspendLayout();
			this.cGridXtraTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gGridView)).BeginInit();
			this.cSQLXtraTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cSqlListGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cSqlListGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit2)).BeginInit();
			this.SuspendLayout();
			// 
			// gMessageLabel
			// 
			this.gMessageLabel.AutoSize = true;
			this.gMessageLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gMessageLabel.Location = new System.Drawing.Point(12, 7);
			this.gMessageLabel.Name = "gMessageLabel";
			this.gMessageLabel.Size = new System.Drawing.Size(475, 16);
			this.gMessageLabel.TabIndex = 3;
			this.gMessageLabel.Text = "This dialog shows a list of data that has been changed and are ready to be saved";
			// 
			// cXtraTabControl
			// 
			this.cXtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cXtraTabControl.Location = new System.Drawing.Point(12, 29);
			this.cXtraTabControl.Name = "cXtraTabControl";
			this.cXtraTabControl.SelectedTabPage = this.cGridXtraTabPage;
			this.cXtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
			this.cXtraTabControl.Size = new System.Drawing.Size(822, 429);
			this.cXtraTabControl.TabIndex = 12;
			this.cXtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.cGridXtraTabPage,
			this.cSQLXtraTabPage});
			// 
			// cGridXtraTabPage
			// 
			this.cGridXtraTabPage.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cGridXtraTabPage.Appearance.Header.Options.UseFont = true;
			this.cGridXtraTabPage.Controls.Add(this.gGridControl);
			this.cGridXtraTabPage.Name = "cGridXtraTabPage";
			this.cGridXtraTabPage.Size = new System.Drawing.Size(817, 403);
			this.cGridXtraTabPage.Text = "Rows pending update";
			// 
			// gGridControl
			// 
			this.gGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gGridControl.Location = new System.Drawing.Point(0, 0);
			this.gGridControl.MainView = this.gGridView;
			this.gGridControl.Name = "gGridControl";
			this.gGridControl.Size = new System.Drawing.Size(817, 403);
			this.gGridControl.TabIndex = 11;
			this.gGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gGridView});
			// 
			// gGridView
			// 
			this.gGridView.GridControl = this.gGridControl;
			this.gGridView.Name = "gGridView";
			this.gGridView.OptionsSelection.MultiSelect = true;
			this.gGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			// 
			// cSQLXtraTabPage
			// 
			this.cSQLXtraTabPage.Controls.Add(this.cSqlListGridControl);
			this.cSQLXtraTabPage.Name = "cSQLXtraTabPage";
			this.cSQLXtraTabPage.Size = new System.Drawing.Size(816, 401);
			this.cSQLXtraTabPage.Text = "SQL List";
			// 
			// cSqlListGridControl
			// 
			this.cSqlListGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cSqlListGridControl.Location = new System.Drawing.Point(0, 0);
			this.cSqlListGridControl.MainView = this.cSqlListGridView;
			this.cSqlListGridControl.Name = "cSqlListGridControl";
			this.cSqlListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemMemoExEdit1,
			this.repositoryItemMemoExEdit2,
			this.repositoryItemMemoExEdit3});
			this.cSqlListGridControl.Size = new System.Drawing.Size(816, 401);
			this.cSqlListGridControl.TabIndex = 12;
			this.cSqlListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.cSqlListGridView});
			// 
			// cSqlListGridView
			// 
			this.cSqlListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.cSQLGridColumn,
			this.cResultGridColumn,
			this.cInErrorGridColumn,
			this.cSQLConnectStrigGridColumn});
			this.cSqlListGridView.GridControl = this.cSqlListGridControl;
			this.cSqlListGridView.Name = "cSqlListGridView";
			this.cSqlListGridView.OptionsCustomization.AllowGroup = false;
			this.cSqlListGridView.OptionsSelection.MultiSelect = true;
			this.cSqlListGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			this.cSqlListGridView.OptionsView.ShowGroupPanel = false;
			// 
			// cSQLGridColumn
			// 
			this.cSQLGridColumn.Caption = "SQL";
			this.cSQLGridColumn.ColumnEdit = this.repositoryItemMemoExEdit1;
			this.cSQLGridColumn.FieldName = "SQL";
			this.cSQLGridColumn.Name = "cSQLGridColumn";
			this.cSQLGridColumn.Visible = true;
			this.cSQLGridColumn.VisibleIndex = 0;
			this.cSQLGridColumn.Width = 420;
			// 
			// repositoryItemMemoExEdit1
			// 
			this.repositoryItemMemoExEdit1.AutoHeight = false;
			this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
			this.repositoryItemMemoExEdit1.PopupFormMinSize = new System.Drawing.Size(500, 300);
			this.repositoryItemMemoExEdit1.ShowIcon = false;
			// 
			// cResultGridColumn
			// 
			this.cResultGridColumn.Caption = "Result";
			this.cResultGridColumn.ColumnEdit = this.repositoryItemMemoExEdit3;
			this.cResultGridColumn.FieldName = "Result";
			this.cResultGridColumn.Name = "cResultGridColumn";
			this.cResultGridColumn.OptionsColumn.ReadOnly = true;
			this.cResultGridColumn.Visible = true;
			this.cResultGridColumn.VisibleIndex = 2;
			this.cResultGridColumn.Width = 166;
			// 
			// repositoryItemMemoExEdit3
			// 
			this.repositoryItemMemoExEdit3.AutoHeight = false;
			this.repositoryItemMemoExEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemMemoExEdit3.Name = "repositoryItemMemoExEdit3";
			this.repositoryItemMemoExEdit3.ShowIcon = false;
			// 
			// cInErrorGridColumn
			// 
			this.cInErrorGridColumn.Caption = "InError";
			this.cInErrorGridColumn.FieldName = "InError";
			this.cInErrorGridColumn.Name = "cInErrorGridColumn";
			this.cInErrorGridColumn.OptionsColumn.AllowEdit = false;
			this.cInErrorGridColumn.Visible = true;
			this.cInErrorGridColumn.VisibleIndex = 3;
			this.cInErrorGridColumn.Width = 50;
			// 
			// cSQLConnectStrigGridColumn
			// 
			this.cSQLConnectStrigGridColumn.Caption = "ConnectStr";
			this.cSQLConnectStrigGridColumn.ColumnEdit = this.repositoryItemMemoExEdit2;
			this.cSQLConnectStrigGridColumn.FieldName = "ConnectionStr";
			this.cSQLConnectStrigGridColumn.Name = "cSQLConnectStrigGridColumn";
			this.cSQLConnectStrigGridColumn.Visible = true;
			this.cSQLConnectStrigGridColumn.VisibleIndex = 1;
			this.cSQLConnectStrigGridColumn.Width = 162;
			// 
			// repositoryItemMemoExEdit2
			// 
			this.repositoryItemMemoExEdit2.AutoHeight = false;
			this.repositoryItemMemoExEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemMemoExEdit2.Name = "repositoryItemMemoExEdit2";
			this.repositoryItemMemoExEdit2.PopupFormMinSize = new System.Drawing.Size(300, 100);
			this.repositoryItemMemoExEdit2.ShowIcon = false;
			// 
			// cSave
			// 
			this.cSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cSave.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.cSave.Location = new System.Drawing.Point(597, 469);
			this.cSave.Name = "cSave";
			this.cSave.Size = new System.Drawing.Size(75, 23);
			this.cSave.TabIndex = 14;
			this.cSave.Text = "&Save";
			this.cSave.Click += new System.EventHandler(this.cSave_Click);
			// 
			// cDontSave
			// 
			this.cDontSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cDontSave.DialogResult = System.Windows.Forms.DialogResult.No;
			this.cDontSave.Location = new System.Drawing.Point(678, 469);
			this.cDontSave.Name = "cDontSave";
			this.cDontSave.Size = new System.Drawing.Size(75, 23);
			this.cDontSave.TabIndex = 15;
			this.cDontSave.Text = "Do&n't Save";
			this.cDontSave.Click += new System.EventHandler(this.cDontSave_Click);
			// 
			// cCancel
			// 
			this.cCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cCancel.Location = new System.Drawing.Point(759, 469);
			this.cCancel.Name = "cCancel";
			this.cCancel.Size = new System.Drawing.Size(75, 23);
			this.cCancel.TabIndex = 16;
			this.cCancel.Text = "&Cancel";
			this.cCancel.Click += new System.EventHandler(this.cCancel_Click);
			// 
			// DialogSaveData
			// 
			this.AcceptButton = this.cSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cCancel;
			this.ClientSize = new System.Drawing.Size(846, 497);
			this.Controls.Add(this.cCancel);
			this.Controls.Add(this.cDontSave);
			this.Controls.Add(this.cSave);
			this.Controls.Add(this.cXtraTabControl);
			this.Controls.Add(this.gMessageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DialogSaveData";
			this.ShowIcon = false;
			this.Text = "Confirm saving pending changes";
			((System.ComponentModel.ISupportInitialize)(this.cXtraTabControl)).EndInit();
			this.cXtraTabControl.ResumeLayout(false);
			this.cGridXtraTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gGridView)).EndInit();
			this.cSQLXtraTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cSqlListGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cSqlListGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label gMessageLabel;
		private DevExpress.XtraTab.XtraTabControl cXtraTabControl;
		private DevExpress.XtraTab.XtraTabPage cGridXtraTabPage;
		private DevExpress.XtraGrid.GridControl gGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gGridView;
		private DevExpress.XtraTab.XtraTabPage cSQLXtraTabPage;
		private DevExpress.XtraGrid.GridControl cSqlListGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView cSqlListGridView;
		private DevExpress.XtraGrid.Columns.GridColumn cSQLGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn cResultGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn cInErrorGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn cSQLConnectStrigGridColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit3;
		private DevExpress.XtraEditors.SimpleButton cSave;
		private DevExpress.XtraEditors.SimpleButton cDontSave;
		private DevExpress.XtraEditors.SimpleButton cCancel;
	}
}
