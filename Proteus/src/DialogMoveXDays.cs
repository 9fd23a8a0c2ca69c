/*
 * Shows a fixed-size dialog that asks for a whole number and a unit, Days or Weeks, and reports
 * the amount as a count of days. Enter in either editor, or the OK button, closes the dialog with
 * OK. The Cancel button or Escape closes it with Cancel. Callers read GetMoveDays after the dialog
 * returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Proteus
{
    public class DialogMoveXDays : System.Windows.Forms.Form
    {
        protected System.Windows.Forms.Button gOKButton;
        private System.Windows.Forms.Button gCancelButton;
        /// <summary>
        /// Designer setup starts this editor at 0 and sets IsFloatValue to false, so it holds a
        /// whole number.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit gMoveXDaysSpinEdit;
        private DevExpress.XtraEditors.ComboBoxEdit gMoveXUnit;
        private System.Windows.Forms.Label label1;

        public DevExpress.XtraEditors.SpinEdit MoveXDaysSpinEdit
        {
            get { return gMoveXDaysSpinEdit; }
        }

        public int GetMoveDays
        {
            get
            {
                int move = Convert.ToInt32(gMoveXDaysSpinEdit.EditValue);
                // Any unit text other than "Days" counts as weeks, so a value of 3 with "Weeks"
                // gives 21.
                if (gMoveXUnit.Text == "Days")
                    return move;
                else
                    return move * 7;
            }
        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DialogMoveXDays()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            gMoveXDaysSpinEdit.Focus();
        }

        private void gMoveXDaysSpinEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 13 is Enter. Setting DialogResult before Close makes the dialog report OK,
            // the same as pressing the OK button.
            if (e.KeyChar == Convert.ToChar(13))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void gMoveXUnit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(13))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gOKButton = new System.Windows.Forms.Button();
            this.gCancelButton = new System.Windows.Forms.Button();
            this.gMoveXDaysSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.gMoveXUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gMoveXDaysSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMoveXUnit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gOKButton
            // 
            this.gOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gOKButton.Location = new System.Drawing.Point(74, 70);
            this.gOKButton.Name = "gOKButton";
            this.gOKButton.Size = new System.Drawing.Size(75, 23);
            this.gOKButton.TabIndex = 2;
            this.gOKButton.Text = "OK";
            this.gOKButton.UseVisualStyleBackColor = true;
            // 
            // gCancelButton
            // 
            this.gCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.gCancelButton.Location = new System.Drawing.Point(157, 70);
            this.gCancelButton.Name = "gCancelButton";
            this.gCancelButton.Size = new System.Drawing.Size(75, 23);
            this.gCancelButton.TabIndex = 3;
            this.gCancelButton.Text = "Cancel";
            this.gCancelButton.UseVisualStyleBackColor = true;
            // 
            // gMoveXDaysSpinEdit
            // 
            this.gMoveXDaysSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.gMoveXDaysSpinEdit.Location = new System.Drawing.Point(97, 22);
            this.gMoveXDaysSpinEdit.Name = "gMoveXDaysSpinEdit";
            this.gMoveXDaysSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.gMoveXDaysSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gMoveXDaysSpinEdit.Properties.IsFloatValue = false;
            this.gMoveXDaysSpinEdit.Properties.Mask.EditMask = "N00";
            this.gMoveXDaysSpinEdit.Size = new System.Drawing.Size(52, 20);
            this.gMoveXDaysSpinEdit.TabIndex = 0;
            this.gMoveXDaysSpinEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gMoveXDaysSpinEdit_KeyPress);
            // 
            // gMoveXUnit
            // 
            this.gMoveXUnit.EditValue = "Days";
            this.gMoveXUnit.Location = new System.Drawing.Point(157, 22);
            this.gMoveXUnit.Name = "gMoveXUnit";
            this.gMoveXUnit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gMoveXUnit.Properties.Appearance.Options.UseFont = true;
            this.gMoveXUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gMoveXUnit.Properties.Items.AddRange(new object[] {
            "Days",
            "Weeks"});
            this.gMoveXUnit.Size = new System.Drawing.Size(75, 20);
            this.gMoveXUnit.TabIndex = 1;
            this.gMoveXUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gMoveXUnit_KeyPress);
            // 
            // label1
            // 
            this.label1.Enabled = false;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "Move:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DialogMoveXDays
            // 
            this.AcceptButton = this.gOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gCancelButton;
            this.ClientSize = new System.Drawing.Size(253, 105);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gMoveXUnit);
            this.Controls.Add(this.gMoveXDaysSpinEdit);
            this.Controls.Add(this.gOKButton);
            this.Controls.Add(this.gCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DialogMoveXDays";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Move Selected Item(s)";
            ((System.ComponentModel.ISupportInitialize)(this.gMoveXDaysSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMoveXUnit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
