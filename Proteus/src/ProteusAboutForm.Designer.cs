namespace Proteus
{
	partial class ProteusAboutForm
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label cVersionNumber;
		private System.Windows.Forms.Label cVersionNumberLabel;
		private System.Windows.Forms.Label cSerialNumberLabel;
		private System.Windows.Forms.LinkLabel cSerialNumber;
		private System.Windows.Forms.Label cVisitUsLabel;
		private System.Windows.Forms.LinkLabel cHomePageLink;
		private System.Windows.Forms.Label cInfoText;
		private System.Windows.Forms.Label cCopyrightInfo;
		private System.Windows.Forms.Label cLicensedToCompany;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label cExpirationDate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label cLicenseType;
		private System.Windows.Forms.Label label4;
		private DevExpress.Utils.ToolTipController toolTipController1;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProteusAboutForm));
			this.cVersionNumber = new System.Windows.Forms.Label();
			this.cVersionNumberLabel = new System.Windows.Forms.Label();
			this.cSerialNumberLabel = new System.Windows.Forms.Label();
			this.cSerialNumber = new System.Windows.Forms.LinkLabel();
			this.cVisitUsLabel = new System.Windows.Forms.Label();
			this.cHomePageLink = new System.Windows.Forms.LinkLabel();
			this.cInfoText = new System.Windows.Forms.Label();
			this.cCopyrightInfo = new System.Windows.Forms.Label();
			this.cLicensedToCompany = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cExpirationDate = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cLicenseType = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cVersionNumber
			// 
			this.cVersionNumber.AutoSize = true;
			this.cVersionNumber.Location = new System.Drawing.Point(120, 18);
			this.cVersionNumber.Name = "cVersionNumber";
			this.cVersionNumber.Size = new System.Drawing.Size(43, 13);
			this.cVersionNumber.TabIndex = 1;
			this.cVersionNumber.Text = "0.0.0.0";
			// 
			// cVersionNumberLabel
			// 
			this.cVersionNumberLabel.AutoSize = true;
			this.cVersionNumberLabel.Location = new System.Drawing.Point(15, 18);
			this.cVersionNumberLabel.Name = "cVersionNumberLabel";
			this.cVersionNumberLabel.Size = new System.Drawing.Size(81, 13);
			this.cVersionNumberLabel.TabIndex = 2;
			this.cVersionNumberLabel.Text = "version number";
			// 
			// cSerialNumberLabel
			// 
			this.cSerialNumberLabel.AutoSize = true;
			this.cSerialNumberLabel.Location = new System.Drawing.Point(15, 106);
			this.cSerialNumberLabel.Name = "cSerialNumberLabel";
			this.cSerialNumberLabel.Size = new System.Drawing.Size(63, 13);
			this.cSerialNumberLabel.TabIndex = 3;
			this.cSerialNumberLabel.Text = "License Key";
			// 
			// cSerialNumber
			// 
			this.cSerialNumber.AutoSize = true;
			this.cSerialNumber.Location = new System.Drawing.Point(120, 106);
			this.cSerialNumber.Name = "cSerialNumber";
			this.cSerialNumber.Size = new System.Drawing.Size(219, 13);
			this.cSerialNumber.TabIndex = 4;
			this.cSerialNumber.TabStop = true;
			this.cSerialNumber.Text = "XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX";
			this.toolTipController1.SetToolTip(this.cSerialNumber, "Click to validate or change your license key");
			this.cSerialNumber.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cSerialNumber_LinkClicked);
			this.cSerialNumber.DoubleClick += new System.EventHandler(this.cSerialNumber_DoubleClick);
			// 
			// cVisitUsLabel
			// 
			this.cVisitUsLabel.AutoSize = true;
			this.cVisitUsLabel.Location = new System.Drawing.Point(15, 128);
			this.cVisitUsLabel.Name = "cVisitUsLabel";
			this.cVisitUsLabel.Size = new System.Drawing.Size(88, 13);
			this.cVisitUsLabel.TabIndex = 5;
			this.cVisitUsLabel.Text = "Visit us online at:";
			// 
			// cHomePageLink
			// 
			this.cHomePageLink.AutoSize = true;
			this.cHomePageLink.Location = new System.Drawing.Point(120, 128);
			this.cHomePageLink.Name = "cHomePageLink";
			this.cHomePageLink.Size = new System.Drawing.Size(95, 13);
			this.cHomePageLink.TabIndex = 6;
			this.cHomePageLink.TabStop = true;
			this.cHomePageLink.Text = "www.vendor.example";
			this.cHomePageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cHomePageLink_LinkClicked);
			// 
			// cInfoText
			// 
			this.cInfoText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cInfoText.Location = new System.Drawing.Point(15, 155);
			this.cInfoText.Name = "cInfoText";
			this.cInfoText.Size = new System.Drawing.Size(547, 59);
			this.cInfoText.TabIndex = 7;
			this.cInfoText.Text = "Info....";
			// 
			// cCopyrightInfo
			// 
			this.cCopyrightInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cCopyrightInfo.AutoSize = true;
			this.cCopyrightInfo.Location = new System.Drawing.Point(15, 214);
			this.cCopyrightInfo.Name = "cCopyrightInfo";
			this.cCopyrightInfo.Size = new System.Drawing.Size(120, 13);
			this.cCopyrightInfo.TabIndex = 8;
			this.cCopyrightInfo.Text = "CopyRight Garlevan AS";
			// 
			// cLicensedToCompany
			// 
			this.cLicensedToCompany.AutoSize = true;
			this.cLicensedToCompany.Location = new System.Drawing.Point(120, 40);
			this.cLicensedToCompany.Name = "cLicensedToCompany";
			this.cLicensedToCompany.Size = new System.Drawing.Size(61, 13);
			this.cLicensedToCompany.TabIndex = 11;
			this.cLicensedToCompany.Text = "Company X";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Licenced to";
			// 
			// cExpirationDate
			// 
			this.cExpirationDate.AutoSize = true;
			this.cExpirationDate.Location = new System.Drawing.Point(120, 84);
			this.cExpirationDate.Name = "cExpirationDate";
			this.cExpirationDate.Size = new System.Drawing.Size(117, 13);
			this.cExpirationDate.TabIndex = 13;
			this.cExpirationDate.Text = "Expiration date here...";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "Expiration date";
			// 
			// cLicenseType
			// 
			this.cLicenseType.AutoSize = true;
			this.cLicenseType.Location = new System.Drawing.Point(120, 62);
			this.cLicenseType.Name = "cLicenseType";
			this.cLicenseType.Size = new System.Drawing.Size(106, 13);
			this.cLicenseType.TabIndex = 15;
			this.cLicenseType.Text = "Licence Type here...";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 13);
			this.label4.TabIndex = 14;
			this.label4.Text = "License type";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(600, 389);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cVersionNumberLabel);
			this.panel1.Controls.Add(this.cLicenseType);
			this.panel1.Controls.Add(this.cVersionNumber);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.cSerialNumberLabel);
			this.panel1.Controls.Add(this.cExpirationDate);
			this.panel1.Controls.Add(this.cSerialNumber);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.cVisitUsLabel);
			this.panel1.Controls.Add(this.cLicensedToCompany);
			this.panel1.Controls.Add(this.cHomePageLink);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.cInfoText);
			this.panel1.Controls.Add(this.cCopyrightInfo);
			this.panel1.Location = new System.Drawing.Point(12, 108);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(576, 267);
			this.panel1.TabIndex = 16;
			// 
			// ProteusAboutForm
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 387);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.LookAndFeel.SkinName = "Black";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.LookAndFeel.UseWindowsXPTheme = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProteusAboutForm";
			this.ShowIcon = false;
			this.Text = "About Proteus";
			this.Load += new System.EventHandler(this.ProteusAboutForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
