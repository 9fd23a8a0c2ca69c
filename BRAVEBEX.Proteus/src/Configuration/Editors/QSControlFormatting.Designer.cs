namespace BRAVEBEX.Proteus.Configuration.Editors
{
    partial class QSControlFormatting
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
            this.cCancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.cOKButton = new DevExpress.XtraEditors.SimpleButton();
            this.cFontStyle = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cPreviewLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.cLabelColor2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.cFontFamily = new DevExpress.XtraEditors.FontEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.cFontSize = new DevExpress.XtraEditors.TextEdit();
            this.cBackColor2 = new Configuration.Editors.QSColorPicker();
            this.cBackColor = new Configuration.Editors.QSColorPicker();
            this.cForeColor = new Configuration.Editors.QSColorPicker();
            ((System.ComponentModel.ISupportInitialize)(this.cFontStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFontFamily.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFontSize.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cCancelButton
            // 
            this.cCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancelButton.Location = new System.Drawing.Point(237, 232);
            this.cCancelButton.Name = "cCancelButton";
            this.cCancelButton.Size = new System.Drawing.Size(77, 23);
            this.cCancelButton.TabIndex = 7;
            this.cCancelButton.Text = "Cancel";
            // 
            // cOKButton
            // 
            this.cOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOKButton.Location = new System.Drawing.Point(143, 232);
            this.cOKButton.Name = "cOKButton";
            this.cOKButton.Size = new System.Drawing.Size(77, 23);
            this.cOKButton.TabIndex = 6;
            this.cOKButton.Text = "OK";
            // 
            // cFontStyle
            // 
            this.cFontStyle.EditValue = "";
            this.cFontStyle.Location = new System.Drawing.Point(118, 134);
            this.cFontStyle.Name = "cFontStyle";
            this.cFontStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.cFontStyle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Regular"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Bold"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Italic"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Underline"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Strikeout")});
            this.cFontStyle.Size = new System.Drawing.Size(196, 20);
            this.cFontStyle.TabIndex = 8;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(59, 137);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(53, 13);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "Font Style:";
            // 
            // cPreviewLabel
            // 
            this.cPreviewLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.cPreviewLabel.Location = new System.Drawing.Point(118, 24);
            this.cPreviewLabel.Name = "cPreviewLabel";
            this.cPreviewLabel.Size = new System.Drawing.Size(133, 16);
            this.cPreviewLabel.TabIndex = 11;
            this.cPreviewLabel.Text = "Click here for preview..";
            this.cPreviewLabel.Click += new System.EventHandler(this.cPreviewLabel_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(58, 57);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(54, 13);
            this.labelControl3.TabIndex = 61;
            this.labelControl3.Text = "Text Color:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(24, 83);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(88, 13);
            this.labelControl4.TabIndex = 63;
            this.labelControl4.Text = "Background Color:";
            // 
            // cLabelColor2
            // 
            this.cLabelColor2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cLabelColor2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.cLabelColor2.Location = new System.Drawing.Point(3, 108);
            this.cLabelColor2.Name = "cLabelColor2";
            this.cLabelColor2.Size = new System.Drawing.Size(109, 18);
            this.cLabelColor2.TabIndex = 65;
            this.cLabelColor2.Text = " Background Color2:";
            this.cLabelColor2.ToolTip = "Use this for gradient transition from above color";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(64, 163);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 66;
            this.labelControl6.Text = "Font Size:";
            // 
            // cFontFamily
            // 
            this.cFontFamily.Location = new System.Drawing.Point(118, 186);
            this.cFontFamily.Name = "cFontFamily";
            this.cFontFamily.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.cFontFamily.Size = new System.Drawing.Size(196, 20);
            this.cFontFamily.TabIndex = 67;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(56, 189);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(56, 13);
            this.labelControl7.TabIndex = 71;
            this.labelControl7.Text = "Font Name:";
            // 
            // cFontSize
            // 
            this.cFontSize.EditValue = "";
            this.cFontSize.Location = new System.Drawing.Point(118, 160);
            this.cFontSize.Name = "cFontSize";
            this.cFontSize.Properties.Appearance.Options.UseTextOptions = true;
            this.cFontSize.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cFontSize.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.cFontSize.Properties.Mask.IgnoreMaskBlank = false;
            this.cFontSize.Size = new System.Drawing.Size(196, 20);
            this.cFontSize.TabIndex = 10;
            // 
            // cBackColor2
            // 
            this.cBackColor2.EditValue = "";
            this.cBackColor2.Location = new System.Drawing.Point(118, 107);
            this.cBackColor2.Name = "cBackColor2";
            this.cBackColor2.Size = new System.Drawing.Size(196, 21);
            this.cBackColor2.TabIndex = 70;
            // 
            // cBackColor
            // 
            this.cBackColor.EditValue = "";
            this.cBackColor.Location = new System.Drawing.Point(118, 80);
            this.cBackColor.Name = "cBackColor";
            this.cBackColor.Size = new System.Drawing.Size(196, 21);
            this.cBackColor.TabIndex = 69;
            // 
            // cForeColor
            // 
            this.cForeColor.EditValue = "";
            this.cForeColor.Location = new System.Drawing.Point(118, 55);
            this.cForeColor.Name = "cForeColor";
            this.cForeColor.Size = new System.Drawing.Size(196, 21);
            this.cForeColor.TabIndex = 68;
            // 
            // QSControlFormatting
            // 
            this.AcceptButton = this.cOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cCancelButton;
            this.ClientSize = new System.Drawing.Size(336, 276);
            this.ControlBox = false;
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.cBackColor2);
            this.Controls.Add(this.cBackColor);
            this.Controls.Add(this.cForeColor);
            this.Controls.Add(this.cFontFamily);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.cLabelColor2);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.cPreviewLabel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cFontStyle);
            this.Controls.Add(this.cCancelButton);
            this.Controls.Add(this.cOKButton);
            this.Controls.Add(this.cFontSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QSControlFormatting";
            this.ShowIcon = false;
            this.Text = "Control formatting editor";
            ((System.ComponentModel.ISupportInitialize)(this.cFontStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFontFamily.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFontSize.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton cCancelButton;
        private DevExpress.XtraEditors.SimpleButton cOKButton;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cFontStyle;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl cPreviewLabel;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl cLabelColor2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.FontEdit cFontFamily;
        private QSColorPicker cForeColor;
        private QSColorPicker cBackColor;
        private QSColorPicker cBackColor2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit cFontSize;
    }
}
