namespace BRAVEBEX.Proteus.Configuration.Editors {
	partial class ColorEditorForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorEditorForm));
      this.cColorEdit1 = new DevExpress.XtraEditors.ColorEdit();
      this.cTransparencyPercent = new DevExpress.XtraEditors.TextEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.cColorEdit2 = new DevExpress.XtraEditors.ColorEdit();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.cBlendFactor = new DevExpress.XtraEditors.TextEdit();
      this.cResultColor = new DevExpress.XtraEditors.TextEdit();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.cOK = new System.Windows.Forms.Button();
      this.cCancel = new System.Windows.Forms.Button();
      this.cClear = new System.Windows.Forms.Button();
      this.cTrackBlend = new DevExpress.XtraEditors.TrackBarControl();
      this.cTrackTransparency = new DevExpress.XtraEditors.TrackBarControl();
      ((System.ComponentModel.ISupportInitialize)(this.cColorEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTransparencyPercent.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cColorEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cBlendFactor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cResultColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackBlend)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackBlend.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackTransparency)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackTransparency.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // cColorEdit1
      // 
      this.cColorEdit1.EditValue = System.Drawing.Color.Empty;
      this.cColorEdit1.Location = new System.Drawing.Point(82, 10);
      this.cColorEdit1.Name = "cColorEdit1";
      this.cColorEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cColorEdit1.Size = new System.Drawing.Size(141, 20);
      this.cColorEdit1.TabIndex = 0;
      this.cColorEdit1.EditValueChanged += new System.EventHandler(this.cColorEdit1_EditValueChanged);
      // 
      // cTransparencyPercent
      // 
      this.cTransparencyPercent.Location = new System.Drawing.Point(82, 36);
      this.cTransparencyPercent.Name = "cTransparencyPercent";
      this.cTransparencyPercent.Size = new System.Drawing.Size(141, 20);
      this.cTransparencyPercent.TabIndex = 1;
      this.cTransparencyPercent.EditValueChanged += new System.EventHandler(this.cTransparencyPercent_EditValueChanged);
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(24, 13);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(51, 13);
      this.labelControl1.TabIndex = 2;
      this.labelControl1.Text = "Base Color";
      // 
      // labelControl2
      // 
      this.labelControl2.Location = new System.Drawing.Point(38, 39);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(37, 13);
      this.labelControl2.TabIndex = 3;
      this.labelControl2.Text = "Opacity";
      this.labelControl2.ToolTip = "Fully transparent when 0.";
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(229, 39);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(11, 13);
      this.labelControl3.TabIndex = 4;
      this.labelControl3.Text = "%";
      // 
      // labelControl4
      // 
      this.labelControl4.Location = new System.Drawing.Point(21, 73);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(54, 13);
      this.labelControl4.TabIndex = 6;
      this.labelControl4.Text = "Blend Color";
      this.labelControl4.ToolTip = "Allows for a gradual transition from one color to another, controlled by Blend Factor.";
      // 
      // cColorEdit2
      // 
      this.cColorEdit2.EditValue = System.Drawing.Color.Empty;
      this.cColorEdit2.Location = new System.Drawing.Point(82, 70);
      this.cColorEdit2.Name = "cColorEdit2";
      this.cColorEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cColorEdit2.Size = new System.Drawing.Size(141, 20);
      this.cColorEdit2.TabIndex = 2;
      this.cColorEdit2.EditValueChanged += new System.EventHandler(this.cColorEdit2_EditValueChanged);
      // 
      // labelControl5
      // 
      this.labelControl5.Location = new System.Drawing.Point(229, 100);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(11, 13);
      this.labelControl5.TabIndex = 10;
      this.labelControl5.Text = "%";
      // 
      // labelControl6
      // 
      this.labelControl6.Location = new System.Drawing.Point(15, 100);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(60, 13);
      this.labelControl6.TabIndex = 9;
      this.labelControl6.Text = "Blend Factor";
      this.labelControl6.ToolTip = "When 0, the Base Color is showing, when 100 the Blend Color will show.  This would normally be a reference to a field valur (using the {} syntax).";
      // 
      // cBlendFactor
      // 
      this.cBlendFactor.Location = new System.Drawing.Point(82, 97);
      this.cBlendFactor.Name = "cBlendFactor";
      this.cBlendFactor.Size = new System.Drawing.Size(141, 20);
      this.cBlendFactor.TabIndex = 3;
      this.cBlendFactor.EditValueChanged += new System.EventHandler(this.cBlendFactor_EditValueChanged);
      // 
      // cResultColor
      // 
      this.cResultColor.Enabled = false;
      this.cResultColor.Location = new System.Drawing.Point(82, 133);
      this.cResultColor.Name = "cResultColor";
      this.cResultColor.Properties.AutoHeight = false;
      this.cResultColor.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
      this.cResultColor.Size = new System.Drawing.Size(141, 21);
      this.cResultColor.TabIndex = 4;
      // 
      // labelControl7
      // 
      this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelControl7.Appearance.Options.UseFont = true;
      this.labelControl7.Location = new System.Drawing.Point(41, 136);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(39, 13);
      this.labelControl7.TabIndex = 12;
      this.labelControl7.Text = "Result:";
      // 
      // cOK
      // 
      this.cOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cOK.Location = new System.Drawing.Point(82, 166);
      this.cOK.Name = "cOK";
      this.cOK.Size = new System.Drawing.Size(62, 20);
      this.cOK.TabIndex = 5;
      this.cOK.Text = "OK";
      this.cOK.UseVisualStyleBackColor = true;
      this.cOK.Click += new System.EventHandler(this.cOK_Click);
      // 
      // cCancel
      // 
      this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cCancel.Location = new System.Drawing.Point(159, 166);
      this.cCancel.Name = "cCancel";
      this.cCancel.Size = new System.Drawing.Size(64, 20);
      this.cCancel.TabIndex = 7;
      this.cCancel.Text = "Cancel";
      this.cCancel.UseVisualStyleBackColor = true;
      this.cCancel.Click += new System.EventHandler(this.cCancel_Click);
      // 
      // cClear
      // 
      this.cClear.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cClear.Location = new System.Drawing.Point(231, 10);
      this.cClear.Name = "cClear";
      this.cClear.Size = new System.Drawing.Size(20, 21);
      this.cClear.TabIndex = 6;
      this.cClear.Text = "C";
      this.cClear.UseVisualStyleBackColor = true;
      this.cClear.Click += new System.EventHandler(this.cClear_Click);
      // 
      // cTrackBlend
      // 
      this.cTrackBlend.EditValue = null;
      this.cTrackBlend.Location = new System.Drawing.Point(78, 115);
      this.cTrackBlend.Name = "cTrackBlend";
      this.cTrackBlend.Properties.AutoSize = false;
      this.cTrackBlend.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.cTrackBlend.Properties.Maximum = 100;
      this.cTrackBlend.Properties.ShowValueToolTip = true;
      this.cTrackBlend.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
      this.cTrackBlend.Properties.UseParentBackground = true;
      this.cTrackBlend.Size = new System.Drawing.Size(150, 20);
      this.cTrackBlend.TabIndex = 16;
      this.cTrackBlend.EditValueChanged += new System.EventHandler(this.cTrackBlend_EditValueChanged);
      // 
      // cTrackTransparency
      // 
      this.cTrackTransparency.EditValue = null;
      this.cTrackTransparency.Location = new System.Drawing.Point(78, 54);
      this.cTrackTransparency.Name = "cTrackTransparency";
      this.cTrackTransparency.Properties.AutoSize = false;
      this.cTrackTransparency.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.cTrackTransparency.Properties.Maximum = 100;
      this.cTrackTransparency.Properties.ShowValueToolTip = true;
      this.cTrackTransparency.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
      this.cTrackTransparency.Properties.UseParentBackground = true;
      this.cTrackTransparency.Size = new System.Drawing.Size(150, 20);
      this.cTrackTransparency.TabIndex = 17;
      this.cTrackTransparency.EditValueChanged += new System.EventHandler(this.cTrackTransparency_EditValueChanged);
      // 
      // ColorEditorForm
      // 
      this.AcceptButton = this.cOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cCancel;
      this.ClientSize = new System.Drawing.Size(255, 195);
      this.Controls.Add(this.cClear);
      this.Controls.Add(this.cCancel);
      this.Controls.Add(this.cOK);
      this.Controls.Add(this.labelControl7);
      this.Controls.Add(this.cResultColor);
      this.Controls.Add(this.labelControl5);
      this.Controls.Add(this.labelControl6);
      this.Controls.Add(this.cBlendFactor);
      this.Controls.Add(this.labelControl4);
      this.Controls.Add(this.cColorEdit2);
      this.Controls.Add(this.labelControl3);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.cTransparencyPercent);
      this.Controls.Add(this.cColorEdit1);
      this.Controls.Add(this.cTrackBlend);
      this.Controls.Add(this.cTrackTransparency);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ColorEditorForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Proteus Color Editor";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ColorEditorForm_FormClosed);
      ((System.ComponentModel.ISupportInitialize)(this.cColorEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTransparencyPercent.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cColorEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cBlendFactor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cResultColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackBlend.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackBlend)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackTransparency.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cTrackTransparency)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion

    private DevExpress.XtraEditors.ColorEdit cColorEdit1;
    private DevExpress.XtraEditors.TextEdit cTransparencyPercent;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.ColorEdit cColorEdit2;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.TextEdit cBlendFactor;
    private DevExpress.XtraEditors.TextEdit cResultColor;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private System.Windows.Forms.Button cOK;
    private System.Windows.Forms.Button cCancel;
    private System.Windows.Forms.Button cClear;
    private DevExpress.XtraEditors.TrackBarControl cTrackBlend;
    private DevExpress.XtraEditors.TrackBarControl cTrackTransparency;
	}
}
