using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;

namespace Proteus.Editors
{
	partial class ExpressionTester : XtraForm
	{
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpressionTester));
			this.cCloseForm = new System.Windows.Forms.Button();
			this.xtraTabPage1 = new XtraTabPage();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.cPropertyGrid = new PropertyGridControl();
			this.cBtnResetDialog = new SimpleButton();
			this.cResult = new MemoExEdit();
			this.cBtnTestExpression = new SimpleButton();
			this.labelControl1 = new LabelControl();
			this.cExpression = new MemoEdit();
			this.splitContainerControl1 = new SplitContainerControl();
			this.cExpressionList = new LookUpEdit();
			this.labelControl2 = new LabelControl();
			this.cSplitContainerOuter = new SplitContainerControl();
			this.cRemakeCodeExtensionsButton = new SimpleButton();
			((System.ComponentModel.ISupportInitialize)this.cPropertyGrid).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.cResult.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.cExpression.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.splitContainerControl1).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.cExpressionList.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.cSplitContainerOuter).BeginInit();
			this.cSplitContainerOuter.SuspendLayout();
			this.SuspendLayout();
			//
			//cCloseForm
			//
			this.cCloseForm.Location = new System.Drawing.Point(979, 677);
			this.cCloseForm.Name = "cCloseForm";
			this.cCloseForm.Size = new System.Drawing.Size(87, 31);
			this.cCloseForm.TabIndex = 17;
			this.cCloseForm.Text = "Close";
			this.cCloseForm.UseVisualStyleBackColor = true;
			this.cCloseForm.Click += new System.EventHandler(this.cCloseForm_Click);
			//
			//xtraTabPage1
			//
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(971, 506);
			//
			//cPropertyGrid
			//
			this.cPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.cPropertyGrid.Name = "cPropertyGrid";
			this.cPropertyGrid.Size = new System.Drawing.Size(300, 320);
			this.cPropertyGrid.TabIndex = 110;
			//
			//cBtnResetDialog
			//
			this.cBtnResetDialog.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cBtnResetDialog.Location = new System.Drawing.Point(20, 135);
			this.cBtnResetDialog.Name = "cBtnResetDialog";
			this.cBtnResetDialog.Size = new System.Drawing.Size(77, 22);
			this.cBtnResetDialog.TabIndex = 107;
			this.cBtnResetDialog.Text = "Reset Dialog";
			this.cBtnResetDialog.ToolTip = "Relevant only if expression refers to a dialog (such as: dlg#SomeDialogID#SomeCo" + "ntrolID): Resets the chosen values from last dialog and launches dialog when pre" + "ssing \"Test\" below.";
			this.cBtnResetDialog.Click += new System.EventHandler(this.cBtnResetDialog_Click);
			//
			//cResult
			//
			this.cResult.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cResult.Location = new System.Drawing.Point(103, 165);
			this.cResult.Name = "cResult";
			this.cResult.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cResult.Properties.PopupFormMinSize = new System.Drawing.Size(500, 0);
			this.cResult.Properties.ShowIcon = false;
			this.cResult.Size = new System.Drawing.Size(724, 20);
			this.cResult.TabIndex = 106;
			//
			//cBtnTestExpression
			//
			this.cBtnTestExpression.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cBtnTestExpression.Location = new System.Drawing.Point(21, 163);
			this.cBtnTestExpression.Name = "cBtnTestExpression";
			this.cBtnTestExpression.Size = new System.Drawing.Size(76, 22);
			this.cBtnTestExpression.TabIndex = 105;
			this.cBtnTestExpression.Text = "Test ->";
			this.cBtnTestExpression.ToolTip = "Evaluate the expression above and show result at right.  Result spanning more th" + "an one line can be seen by pressing down arrow at right.";
			this.cBtnTestExpression.Click += new System.EventHandler(this.cBtnTestExpression_Click);
			//
			//labelControl1
			//
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl1.Location = new System.Drawing.Point(9, 40);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(89, 13);
			this.labelControl1.TabIndex = 104;
			this.labelControl1.Text = "Expression";
			this.labelControl1.DoubleClick += new System.EventHandler(this.labelControl1_DoubleClick);
			//
			//cExpression
			//
			this.cExpression.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cExpression.Location = new System.Drawing.Point(104, 38);
			this.cExpression.Name = "cExpression";
			this.cExpression.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cExpression.Properties.Appearance.Options.UseFont = true;
			this.cExpression.Properties.HideSelection = false;
			this.cExpression.Size = new System.Drawing.Size(724, 119);
			this.cExpression.TabIndex = 103;
			//
			//splitContainerControl1
			//
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			//
			//splitContainerControl1.Panel1
			//
			this.splitContainerControl1.Panel1.Controls.Add(this.cPropertyGrid);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new System.Drawing.Size(839, 320);
			this.splitContainerControl1.SplitterPosition = 300;
			this.splitContainerControl1.TabIndex = 113;
			this.splitContainerControl1.Text = "splitContainerControl1";
			//
			//cExpressionList
			//
			this.cExpressionList.AllowDrop = true;
			this.cExpressionList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cExpressionList.Location = new System.Drawing.Point(104, 12);
			this.cExpressionList.Name = "cExpressionList";
			this.cExpressionList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), "Insert the example text in the editor area.")});
			this.cExpressionList.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {new DevExpress.XtraEditors.Controls.LookUpColumnInfo("EntityID", "EntityID", 90, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending), new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ExpressionText", 120, "Expression"), new DevExpress.XtraEditors.Controls.LookUpColumnInfo("EvaluatedValue", "Value", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default)});
			this.cExpressionList.Properties.DisplayMember = "EntityID";
			this.cExpressionList.Properties.DropDownRows = 25;
			this.cExpressionList.Properties.NullText = "...Pick from existing Expressions here";
			this.cExpressionList.Properties.PopupFormMinSize = new System.Drawing.Size(500, 200);
			this.cExpressionList.Properties.ValueMember = "ExpressionText";
			this.cExpressionList.Size = new System.Drawing.Size(724, 20);
			this.cExpressionList.TabIndex = 115;
			this.cExpressionList.EditValueChanged += new System.EventHandler(this.cExpressionList_EditValueChanged);
			//
			//labelControl2
			//
			this.labelControl2.Location = new System.Drawing.Point(31, 15);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(67, 13);
			this.labelControl2.TabIndex = 114;
			this.labelControl2.Text = "Existing Items";
			//
			//cSplitContainerOuter
			//
			this.cSplitContainerOuter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cSplitContainerOuter.Horizontal = false;
			this.cSplitContainerOuter.Location = new System.Drawing.Point(0, 0);
			this.cSplitContainerOuter.Name = "cSplitContainerOuter";
			//
			//cSplitContainerOuter.Panel1
			//
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cRemakeCodeExtensionsButton);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cExpression);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cExpressionList);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.labelControl1);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.labelControl2);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cBtnTestExpression);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cBtnResetDialog);
			this.cSplitContainerOuter.Panel1.Controls.Add(this.cResult);
			this.cSplitContainerOuter.Panel1.MinSize = 130;
			this.cSplitContainerOuter.Panel1.Text = "Panel1";
			//
			//cSplitContainerOuter.Panel2
			//
			this.cSplitContainerOuter.Panel2.Controls.Add(this.splitContainerControl1);
			this.cSplitContainerOuter.Panel2.Text = "Panel2";
			this.cSplitContainerOuter.Size = new System.Drawing.Size(839, 520);
			this.cSplitContainerOuter.SplitterPosition = 195;
			this.cSplitContainerOuter.TabIndex = 116;
			this.cSplitContainerOuter.Text = "splitContainerControl2";
			//
			//cRemakeCodeExtensionsButton
			//
			this.cRemakeCodeExtensionsButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cRemakeCodeExtensionsButton.Location = new System.Drawing.Point(21, 107);
			this.cRemakeCodeExtensionsButton.Name = "cRemakeCodeExtensionsButton";
			this.cRemakeCodeExtensionsButton.Size = new System.Drawing.Size(77, 22);
			this.cRemakeCodeExtensionsButton.TabIndex = 116;
			this.cRemakeCodeExtensionsButton.Text = "Remake Code";
			this.cRemakeCodeExtensionsButton.ToolTip = "Relevant only you have defined classes using \"Code Extensions\", and have made ch" + "anges to this since loading the workspace (and need to have it recompiled).";
			this.cRemakeCodeExtensionsButton.Click += new System.EventHandler(this.cRemakeCodeExtensionsButton_Click);
			//
			//ExpressionTester
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(839, 520);
			this.Controls.Add(this.cSplitContainerOuter);
			this.Controls.Add(this.cCloseForm);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "ExpressionTester";
			this.Text = "Proteus' Expression Tester";
			((System.ComponentModel.ISupportInitialize)this.cPropertyGrid).EndInit();
			((System.ComponentModel.ISupportInitialize)this.cResult.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.cExpression.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.splitContainerControl1).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.cExpressionList.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.cSplitContainerOuter).EndInit();
			this.cSplitContainerOuter.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button cCloseForm;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.Utils.ToolTipController toolTipController1;
		private DevExpress.XtraVerticalGrid.PropertyGridControl cPropertyGrid;
		private DevExpress.XtraEditors.SimpleButton cBtnResetDialog;
		private DevExpress.XtraEditors.MemoExEdit cResult;
		private DevExpress.XtraEditors.SimpleButton cBtnTestExpression;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.MemoEdit cExpression;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraEditors.LookUpEdit cExpressionList;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SplitContainerControl cSplitContainerOuter;
		private DevExpress.XtraEditors.SimpleButton cRemakeCodeExtensionsButton;
	}
}
