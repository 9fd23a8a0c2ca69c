/*
 * Shows a modal dialog with one text box, prefilled with a report title, plus OK and Cancel
 * buttons whose DialogResult closes the form. The caller reads ReportTitle after it closes.
 */
using System.Windows.Forms;

namespace Proteus
{
    public class DialogChooseReportTitle : Form
    {
        protected Button gOKButton;
        private Button gCancelButton;
        private DevExpress.XtraEditors.TextEdit cReportNameTextEdit;
        private System.ComponentModel.IContainer components = null;

        public string ReportTitle
        {
            get
            {
                return cReportNameTextEdit.Text;
            }
            // Private, so the title can only be set through the constructor.
            private set
            {
                cReportNameTextEdit.Text = value;
            }
        }

        public DialogChooseReportTitle(string pReportTitle)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the text box this setter writes to.
            ReportTitle = pReportTitle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gOKButton = new System.Windows.Forms.Button();
            this.gCancelButton = new System.Windows.Forms.Button();
            this.cReportNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cReportNameTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gOKButton
            // 
            this.gOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gOKButton.Location = new System.Drawing.Point(150, 74);
            this.gOKButton.Name = "gOKButton";
            this.gOKButton.Size = new System.Drawing.Size(75, 23);
            this.gOKButton.TabIndex = 4;
            this.gOKButton.Text = "OK";
            this.gOKButton.UseVisualStyleBackColor = true;
            // 
            // gCancelButton
            // 
            this.gCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.gCancelButton.Location = new System.Drawing.Point(233, 74);
            this.gCancelButton.Name = "gCancelButton";
            this.gCancelButton.Size = new System.Drawing.Size(75, 23);
            this.gCancelButton.TabIndex = 5;
            this.gCancelButton.Text = "Cancel";
            this.gCancelButton.UseVisualStyleBackColor = true;
            // 
            // cReportNameTextEdit
            // 
            this.cReportNameTextEdit.Location = new System.Drawing.Point(12, 31);
            this.cReportNameTextEdit.Name = "cReportNameTextEdit";
            this.cReportNameTextEdit.Size = new System.Drawing.Size(296, 20);
            this.cReportNameTextEdit.TabIndex = 0;
            // 
            // DialogChooseReportTitle
            // 
            this.AcceptButton = this.gOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gCancelButton;
            this.ClientSize = new System.Drawing.Size(323, 109);
            this.ControlBox = false;
            this.Controls.Add(this.cReportNameTextEdit);
            this.Controls.Add(this.gOKButton);
            this.Controls.Add(this.gCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogChooseReportTitle";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Choose Report Title";
            ((System.ComponentModel.ISupportInitialize)(this.cReportNameTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
