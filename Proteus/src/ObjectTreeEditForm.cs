/*
 * Implements a dialog that collects a name, description and public flag for an item, and keeps OK
 * disabled while the name clashes with one already in the supplied folder hierarchy list. The full
 * constructor fills the editors, then hands over the list and runs the first check. Later edits to
 * the name or the flag rerun that check through their change handlers. The caller reads the
 * entered values back through the three read-only properties, which return the editors' current
 * contents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Windows;
using BRAVEBEX.Windows.Data;

namespace Proteus
{
    public class ObjectTreeEditForm : Form
    {
        /// <summary>
        /// Returns the editor's live text rather than a value captured when OK is pressed, so
        /// reading it after Cancel gives whatever was typed.
        /// </summary>
        public string ObjectTreeName
        {
            get
            {
                return cNameTextEdit.Text;
            }
        }
        public string ObjectTreeDescription
        {
            get
            {
                return cDescriptionTextEdit.Text;
            }
        }
        public bool IsPublic
        {
            get
            {
                return cIsPublicCheckEdit.Checked;
            }
        }
        /// <summary>
        /// With a DialogResult of OK and its role as the form's AcceptButton, this button closes
        /// the dialog with OK; CheckName toggles its Enabled state to block a clashing name.
        /// </summary>
        protected Button gOKButton;
        private Button gCancelButton;
        private DevExpress.XtraEditors.TextEdit cNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit cDescriptionTextEdit;
        private DevExpress.XtraEditors.LabelControl cErrorTestLabelControl;
        private DevExpress.XtraEditors.CheckEdit cIsPublicCheckEdit;
        private DevExpress.XtraEditors.LabelControl cIsPublicLabelControl;

        FolderHierarchyDataList gFolderHierarchyDataList = null;
        /// <summary>
        /// Passed unchanged to CheckIfNameExists; the -1 default is replaced only by the full
        /// constructor.
        /// </summary>
        int gLevel = -1;

        #region Создание и настройка формы

        private System.ComponentModel.IContainer components = null;

        public ObjectTreeEditForm()
        {
            InitializeComponent();
        }

        public ObjectTreeEditForm(string pDialogTitle, FolderHierarchyDataList pFolderHierarchyDataList,
                                  string pName, string pDescription, int pLevel, bool pIsPublic, bool pShowIsPublic)
        {
            InitializeComponent();
            Text = pDialogTitle;
            cNameTextEdit.Text = pName;
            cDescriptionTextEdit.Text = pDescription;
            gLevel = pLevel;
            cIsPublicCheckEdit.Checked = pIsPublic;
            // Hiding the check box and its label does not clear the flag set just above, which
            // still takes part in the check.
            cIsPublicCheckEdit.Visible = pShowIsPublic;
            cIsPublicLabelControl.Visible = pShowIsPublic;
            // Assigned after the name and flag are set, so the change events those assignments
            // raise find a null list and skip the check. The call below then checks once with
            // every value in place.
            gFolderHierarchyDataList = pFolderHierarchyDataList;
            CheckName();
        }

        /// <summary>
        /// Disables OK and shows the warning while the name already exists at gLevel with the
        /// current public flag; otherwise clears both. With no list, as after the parameterless
        /// constructor, nothing is checked and OK keeps its current state.
        /// </summary>
        void CheckName()
        {
            if (gFolderHierarchyDataList != null)
            {
                // IsPublic is read even when the check box is hidden, so the flag passed in still
                // scopes the lookup.
                if (gFolderHierarchyDataList.CheckIfNameExists(cNameTextEdit.Text, gLevel, IsPublic))
                {
                    // The warning echoes the typed name, so typing "Main" when that name exists
                    // shows "Main is already in use.".
                    cErrorTestLabelControl.Text = cNameTextEdit.Text + " is already in use.";
                    gOKButton.Enabled = false;
                }
                else
                {
                    cErrorTestLabelControl.Text = "";
                    gOKButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs on every change to the name editor's value, so the warning and the OK state follow
        /// the text as it is edited.
        /// </summary>
        private void cNameTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            CheckName();
        }

        /// <summary>
        /// The public flag is part of what makes a name unique, so toggling it can start or end a
        /// clash.
        /// </summary>
        private void cIsPublicCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            CheckName();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not on the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.cNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cDescriptionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.cErrorTestLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.cIsPublicCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cIsPublicLabelControl = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDescriptionTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cIsPublicCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gOKButton
            // 
            this.gOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gOKButton.Location = new System.Drawing.Point(264, 87);
            this.gOKButton.Name = "gOKButton";
            this.gOKButton.Size = new System.Drawing.Size(75, 23);
            this.gOKButton.TabIndex = 3;
            this.gOKButton.Text = "OK";
            this.gOKButton.UseVisualStyleBackColor = true;
            // 
            // gCancelButton
            // 
            this.gCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.gCancelButton.Location = new System.Drawing.Point(345, 87);
            this.gCancelButton.Name = "gCancelButton";
            this.gCancelButton.Size = new System.Drawing.Size(75, 23);
            this.gCancelButton.TabIndex = 4;
            this.gCancelButton.Text = "Cancel";
            this.gCancelButton.UseVisualStyleBackColor = true;
            // 
            // cNameTextEdit
            // 
            this.cNameTextEdit.Location = new System.Drawing.Point(96, 21);
            this.cNameTextEdit.Name = "cNameTextEdit";
            this.cNameTextEdit.Size = new System.Drawing.Size(324, 20);
            this.cNameTextEdit.TabIndex = 0;
            this.cNameTextEdit.EditValueChanged += new System.EventHandler(this.cNameTextEdit_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(52, 24);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(38, 13);
            this.labelControl1.TabIndex = 13;
            this.labelControl1.Text = "Name: ";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Location = new System.Drawing.Point(20, 50);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(70, 13);
            this.labelControl2.TabIndex = 15;
            this.labelControl2.Text = "Description: ";
            // 
            // cDescriptionTextEdit
            // 
            this.cDescriptionTextEdit.Location = new System.Drawing.Point(96, 47);
            this.cDescriptionTextEdit.Name = "cDescriptionTextEdit";
            this.cDescriptionTextEdit.Size = new System.Drawing.Size(324, 20);
            this.cDescriptionTextEdit.TabIndex = 1;
            // 
            // cErrorTestLabelControl
            // 
            this.cErrorTestLabelControl.Appearance.ForeColor = System.Drawing.Color.Red;
            this.cErrorTestLabelControl.Location = new System.Drawing.Point(142, 73);
            this.cErrorTestLabelControl.Name = "cErrorTestLabelControl";
            this.cErrorTestLabelControl.Size = new System.Drawing.Size(0, 13);
            this.cErrorTestLabelControl.TabIndex = 16;
            // 
            // cIsPublicCheckEdit
            // 
            this.cIsPublicCheckEdit.Location = new System.Drawing.Point(94, 73);
            this.cIsPublicCheckEdit.Name = "cIsPublicCheckEdit";
            this.cIsPublicCheckEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cIsPublicCheckEdit.Properties.Appearance.Options.UseFont = true;
            this.cIsPublicCheckEdit.Properties.Caption = "";
            this.cIsPublicCheckEdit.Size = new System.Drawing.Size(26, 19);
            this.cIsPublicCheckEdit.TabIndex = 17;
            this.cIsPublicCheckEdit.CheckedChanged += new System.EventHandler(this.cIsPublicCheckEdit_CheckedChanged);
            // 
            // cIsPublicLabelControl
            // 
            this.cIsPublicLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cIsPublicLabelControl.Location = new System.Drawing.Point(38, 76);
            this.cIsPublicLabelControl.Name = "cIsPublicLabelControl";
            this.cIsPublicLabelControl.Size = new System.Drawing.Size(50, 13);
            this.cIsPublicLabelControl.TabIndex = 18;
            this.cIsPublicLabelControl.Text = "IsPublic: ";
            // 
            // ObjectTreeEditForm
            // 
            this.AcceptButton = this.gOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gCancelButton;
            this.ClientSize = new System.Drawing.Size(432, 122);
            this.Controls.Add(this.cIsPublicLabelControl);
            this.Controls.Add(this.cIsPublicCheckEdit);
            this.Controls.Add(this.cErrorTestLabelControl);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.cDescriptionTextEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cNameTextEdit);
            this.Controls.Add(this.gOKButton);
            this.Controls.Add(this.gCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ObjectTreeEditForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Name and Description of item";
            ((System.ComponentModel.ISupportInitialize)(this.cNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDescriptionTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cIsPublicCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
