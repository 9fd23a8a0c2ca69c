namespace BRAVEBEX.Proteus.Util {
    partial class QSItemSelectorForm {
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
            this.cCheckedComboEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cCheckedComboEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cCheckedComboEdit
            // 
            this.cCheckedComboEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cCheckedComboEdit.Location = new System.Drawing.Point(12, 12);
            this.cCheckedComboEdit.Name = "cCheckedComboEdit";
            this.cCheckedComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cCheckedComboEdit.Properties.PopupFormMinSize = new System.Drawing.Size(0, 400);
            this.cCheckedComboEdit.Size = new System.Drawing.Size(390, 20);
            this.cCheckedComboEdit.TabIndex = 0;
            this.cCheckedComboEdit.Visible = false;
            // 
            // cComboBoxEdit
            // 
            this.cComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cComboBoxEdit.Location = new System.Drawing.Point(12, 12);
            this.cComboBoxEdit.Name = "cComboBoxEdit";
            this.cComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cComboBoxEdit.Properties.DropDownRows = 20;
            this.cComboBoxEdit.Properties.Sorted = true;
            this.cComboBoxEdit.Size = new System.Drawing.Size(390, 20);
            this.cComboBoxEdit.TabIndex = 1;
            this.cComboBoxEdit.Visible = false;
            // 
            // cCancel
            // 
            this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancel.Location = new System.Drawing.Point(472, 12);
            this.cCancel.Name = "cCancel";
            this.cCancel.Size = new System.Drawing.Size(48, 18);
            this.cCancel.TabIndex = 2;
            this.cCancel.Text = "Cancel";
            // 
            // cOK
            // 
            this.cOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOK.Location = new System.Drawing.Point(419, 12);
            this.cOK.Name = "cOK";
            this.cOK.Size = new System.Drawing.Size(48, 18);
            this.cOK.TabIndex = 3;
            this.cOK.Text = "OK";
            // 
            // QSItemSelectorForm
            // 
            this.AcceptButton = this.cOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cCancel;
            this.ClientSize = new System.Drawing.Size(532, 46);
            this.ControlBox = false;
            this.Controls.Add(this.cOK);
            this.Controls.Add(this.cCancel);
            this.Controls.Add(this.cComboBoxEdit);
            this.Controls.Add(this.cCheckedComboEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "QSItemSelectorForm";
            this.ShowIcon = false;
            this.Text = "Item Selector";
            ((System.ComponentModel.ISupportInitialize)(this.cCheckedComboEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckedComboBoxEdit cCheckedComboEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cComboBoxEdit;
        private DevExpress.XtraEditors.SimpleButton cCancel;
        private DevExpress.XtraEditors.SimpleButton cOK;
    }
}
