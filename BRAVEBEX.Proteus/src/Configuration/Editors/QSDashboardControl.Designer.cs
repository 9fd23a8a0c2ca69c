namespace BRAVEBEX.Proteus.Configuration.Editors {
    partial class QSDashboardControl {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QSDashboardControl));
            this.cDashboardViewer = new DevExpress.DashboardWin.DashboardViewer(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cBtnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cAutoReloadData = new DevExpress.XtraEditors.CheckEdit();
            this.cReloadButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cDashboardViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cAutoReloadData.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cDashboardViewer
            // 
            this.cDashboardViewer.AllowPrintDashboardItems = true;
            this.cDashboardViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cDashboardViewer.Location = new System.Drawing.Point(0, 32);
            this.cDashboardViewer.Name = "cDashboardViewer";
            this.cDashboardViewer.PrintingOptions.DocumentContentOptions.FilterState = DevExpress.DashboardWin.DashboardPrintingFilterState.SeparatePage;
            this.cDashboardViewer.PrintingOptions.FontInfo.GdiCharSet = ((byte)(0));
            this.cDashboardViewer.PrintingOptions.FontInfo.Name = null;
            this.cDashboardViewer.Size = new System.Drawing.Size(643, 403);
            this.cDashboardViewer.TabIndex = 0;
            this.cDashboardViewer.DoubleClick += new System.EventHandler(this.cDashboardViewer_DoubleClick);
            this.cDashboardViewer.ConfigureDataConnection += new System.EventHandler<DevExpress.DashboardCommon.ConfigureDataConnectionEventArgs>(this.cDashboardViewer_ConfigureDataConnection);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // cBtnEdit
            // 
            this.cBtnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnEdit.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBtnEdit.Appearance.Options.UseFont = true;
            this.cBtnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.cBtnEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.cBtnEdit.Image = ((System.Drawing.Image)(resources.GetObject("cBtnEdit.Image")));
            this.cBtnEdit.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.cBtnEdit.Location = new System.Drawing.Point(623, 2);
            this.cBtnEdit.Margin = new System.Windows.Forms.Padding(0);
            this.cBtnEdit.Name = "cBtnEdit";
            this.cBtnEdit.Size = new System.Drawing.Size(18, 18);
            this.cBtnEdit.TabIndex = 1;
            this.cBtnEdit.ToolTip = "Click to open Dashboard Designer window.";
            this.cBtnEdit.ToolTipController = this.toolTipController1;
            this.cBtnEdit.Click += new System.EventHandler(this.cBtnEdit_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cAutoReloadData);
            this.panelControl1.Controls.Add(this.cReloadButton);
            this.panelControl1.Controls.Add(this.cBtnEdit);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(643, 32);
            this.panelControl1.TabIndex = 2;
            // 
            // cAutoReloadData
            // 
            this.cAutoReloadData.Location = new System.Drawing.Point(84, 6);
            this.cAutoReloadData.Name = "cAutoReloadData";
            this.cAutoReloadData.Properties.Caption = "Auto";
            this.cAutoReloadData.Size = new System.Drawing.Size(51, 19);
            this.cAutoReloadData.TabIndex = 3;
            this.cAutoReloadData.CheckedChanged += new System.EventHandler(this.cAutoReloadData_CheckedChanged);
            // 
            // cReloadButton
            // 
            this.cReloadButton.Location = new System.Drawing.Point(3, 4);
            this.cReloadButton.Name = "cReloadButton";
            this.cReloadButton.Size = new System.Drawing.Size(75, 23);
            this.cReloadButton.TabIndex = 2;
            this.cReloadButton.Text = "Reload Data";
            this.cReloadButton.Click += new System.EventHandler(this.cReloadButton_Click);
            // 
            // QSDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cDashboardViewer);
            this.Controls.Add(this.panelControl1);
            this.Name = "QSDashboardControl";
            this.Size = new System.Drawing.Size(643, 435);
            this.Load += new System.EventHandler(this.QSDashboardControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cDashboardViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cAutoReloadData.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.DashboardWin.DashboardViewer cDashboardViewer;
        private DevExpress.XtraEditors.SimpleButton cBtnEdit;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton cReloadButton;
        private System.Windows.Forms.Timer gReloadDataTimer = new System.Windows.Forms.Timer();
        private DevExpress.XtraEditors.CheckEdit cAutoReloadData;


    }
    }
