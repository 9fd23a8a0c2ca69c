namespace BRAVEBEX.Proteus.Configuration.Editors
{
  partial class DialogLayoutEditorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if ( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.cLayoutControl = new DevExpress.XtraDataLayout.DataLayoutControl();
      this.cRememberThis = new DevExpress.XtraEditors.CheckEdit();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.cOKButton = new DevExpress.XtraEditors.SimpleButton();
      this.cCancelButton = new DevExpress.XtraEditors.SimpleButton();
      this.cMainGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      this.OK = new DevExpress.XtraLayout.LayoutControlItem();
      this.Cancel = new DevExpress.XtraLayout.LayoutControlItem();
      this.cMainArea = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.RememberThis = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.cLayoutControl)).BeginInit();
      this.cLayoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cRememberThis.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cMainGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.OK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Cancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cMainArea)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RememberThis)).BeginInit();
      this.SuspendLayout();
      // 
      // cLayoutControl
      // 
      this.cLayoutControl.Controls.Add(this.cRememberThis);
      this.cLayoutControl.Controls.Add(this.cOKButton);
      this.cLayoutControl.Controls.Add(this.cCancelButton);
      this.cLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cLayoutControl.Location = new System.Drawing.Point(0, 0);
      this.cLayoutControl.Name = "cLayoutControl";
      this.cLayoutControl.OptionsSerialization.RestoreAppearanceItemCaption = true;
      this.cLayoutControl.OptionsSerialization.RestoreAppearanceTabPage = true;
      this.cLayoutControl.Root = this.cMainGroup;
      this.cLayoutControl.Size = new System.Drawing.Size(447, 273);
      this.cLayoutControl.TabIndex = 0;
      this.cLayoutControl.Text = "dataLayoutControl1";
      this.cLayoutControl.ToolTipController = this.toolTipController1;
      // 
      // cRememberThis
      // 
      this.cRememberThis.EditValue = true;
      this.cRememberThis.Location = new System.Drawing.Point(12, 239);
      this.cRememberThis.Name = "cRememberThis";
      this.cRememberThis.Properties.Caption = "Remember This";
      this.cRememberThis.Size = new System.Drawing.Size(98, 19);
      this.cRememberThis.StyleController = this.cLayoutControl;
      this.cRememberThis.TabIndex = 6;
      this.cRememberThis.ToolTip = "Remember the settings in the dialog next time it is opened";
      this.cRememberThis.ToolTipController = this.toolTipController1;
      this.cRememberThis.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
      this.cRememberThis.ToolTipTitle = "Remember This";
      // 
      // toolTipController1
      // 
      this.toolTipController1.AllowHtmlText = true;
      // 
      // cOKButton
      // 
      this.cOKButton.Location = new System.Drawing.Point(349, 239);
      this.cOKButton.Name = "cOKButton";
      this.cOKButton.Size = new System.Drawing.Size(32, 22);
      this.cOKButton.StyleController = this.cLayoutControl;
      this.cOKButton.TabIndex = 4;
      this.cOKButton.Text = "OK";
      this.cOKButton.ToolTipController = this.toolTipController1;
      this.cOKButton.Click += new System.EventHandler(this.cOKButton_Click);
      // 
      // cCancelButton
      // 
      this.cCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cCancelButton.Location = new System.Drawing.Point(385, 239);
      this.cCancelButton.Name = "cCancelButton";
      this.cCancelButton.Size = new System.Drawing.Size(50, 22);
      this.cCancelButton.StyleController = this.cLayoutControl;
      this.cCancelButton.TabIndex = 5;
      this.cCancelButton.Text = "Cancel";
      this.cCancelButton.ToolTipController = this.toolTipController1;
      this.cCancelButton.Click += new System.EventHandler(this.cCancelButton_Click);
      // 
      // cMainGroup
      // 
      this.cMainGroup.CustomizationFormText = "Root";
      this.cMainGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.OK,
            this.Cancel,
            this.cMainArea,
            this.emptySpaceItem2,
            this.RememberThis});
      this.cMainGroup.Location = new System.Drawing.Point(0, 0);
      this.cMainGroup.Name = "cMainGroup";
      this.cMainGroup.Size = new System.Drawing.Size(447, 273);
      this.cMainGroup.Text = "cMainGroup";
      this.cMainGroup.TextVisible = false;
      // 
      // OK
      // 
      this.OK.Control = this.cOKButton;
      this.OK.CustomizationFormText = "OK";
      this.OK.Location = new System.Drawing.Point(337, 227);
      this.OK.Name = "OK";
      this.OK.Size = new System.Drawing.Size(36, 26);
      this.OK.Text = "OK";
      this.OK.TextSize = new System.Drawing.Size(0, 0);
      this.OK.TextVisible = false;
      // 
      // Cancel
      // 
      this.Cancel.Control = this.cCancelButton;
      this.Cancel.CustomizationFormText = "Cancel";
      this.Cancel.Location = new System.Drawing.Point(373, 227);
      this.Cancel.Name = "Cancel";
      this.Cancel.Size = new System.Drawing.Size(54, 26);
      this.Cancel.Text = "Cancel";
      this.Cancel.TextSize = new System.Drawing.Size(0, 0);
      this.Cancel.TextVisible = false;
      // 
      // cMainArea
      // 
      this.cMainArea.AllowHotTrack = false;
      this.cMainArea.CustomizationFormText = "cMainArea";
      this.cMainArea.Location = new System.Drawing.Point(0, 0);
      this.cMainArea.Name = "cMainArea";
      this.cMainArea.Size = new System.Drawing.Size(427, 227);
      this.cMainArea.Text = "cMainArea";
      this.cMainArea.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
      this.emptySpaceItem2.Location = new System.Drawing.Point(102, 227);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(235, 26);
      this.emptySpaceItem2.Text = "emptySpaceItem2";
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // RememberThis
      // 
      this.RememberThis.Control = this.cRememberThis;
      this.RememberThis.CustomizationFormText = "RememberThis";
      this.RememberThis.Location = new System.Drawing.Point(0, 227);
      this.RememberThis.Name = "RememberThis";
      this.RememberThis.Size = new System.Drawing.Size(102, 26);
      this.RememberThis.Text = "RememberThis";
      this.RememberThis.TextSize = new System.Drawing.Size(0, 0);
      this.RememberThis.TextVisible = false;
      // 
      // DialogLayoutEditorForm
      // 
      this.AcceptButton = this.cOKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.CancelButton = this.cCancelButton;
      this.ClientSize = new System.Drawing.Size(447, 273);
      this.ControlBox = false;
      this.Controls.Add(this.cLayoutControl);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DialogLayoutEditorForm";
      this.ShowIcon = false;
      this.Text = "Dialog Layout";
      ((System.ComponentModel.ISupportInitialize)(this.cLayoutControl)).EndInit();
      this.cLayoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cRememberThis.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cMainGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.OK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Cancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cMainArea)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RememberThis)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraDataLayout.DataLayoutControl cLayoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup cMainGroup;
    private DevExpress.XtraEditors.CheckEdit cRememberThis;
    private DevExpress.XtraEditors.SimpleButton cOKButton;
    private DevExpress.XtraEditors.SimpleButton cCancelButton;
    private DevExpress.XtraLayout.LayoutControlItem OK;
    private DevExpress.XtraLayout.LayoutControlItem Cancel;
    private DevExpress.XtraLayout.EmptySpaceItem cMainArea;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.LayoutControlItem RememberThis;
    private DevExpress.Utils.ToolTipController toolTipController1;
  }
}
