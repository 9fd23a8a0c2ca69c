/*
 * Hosts a ribbon-based report designer and prepares each report before it opens in the MDI
 * designer. The constructor wires the load and closing handlers, two per-panel DesignPanelLoaded
 * handlers, an optional command handler, a header/footer ribbon button and a tab context-menu
 * item, then records the form in a static list that Dispose removes it from. Reports passed to
 * LoadReport get a header/footer, images and a title filled in from the defaults set by Init.
 * Newly created panels also get the shared parameters and BindingSource. Copying a report
 * round-trips its layout through a string, and on closing the open top-level reports are captured
 * in Reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.UserDesigner.Native;

using Garlevan.Reporting.Controls;

namespace Garlevan.Reporting.Designer
{
	public class Designer : XRDesignRibbonForm
	{
		/// <summary>
		/// Unlike Designer(bool), this constructor wires no handlers, adds no ribbon button and
		/// does not register the form in ActiveDesigner.
		/// </summary>
		public Designer()
		{
		}

		/// <summary>
		/// Replaced by a new instance in the constructor and again on each DesignPanelLoaded when
		/// gUseHandler is true, and every instance created is added to the controller.
		/// </summary>
		QSCommandHandler gQSCommandHandler;

		//Use this to set the parameters and data source in XtraReports
        public DevExpress.XtraReports.Parameters.ParameterCollection ParameterCollection { get; set; }
        /// <summary>
        /// This is used for binding a data source.
        /// </summary>
		public BindingSource BindingSource
		{
			// The instance is created when the field initialises and there is no setter, so
			// callers change its DataSource rather than replace it.
			get { return gBindingSource; }

		}
		/// <summary>
		/// Stays null until DoFormClosing fills it from GetReports.
		/// </summary>
		public List<XtraReport> Reports { get; private set; }

		public ReportHeaderFooter ReportHeaderFooter { get; set; }

		public PrinterPageSettings PrinterPageSettings { get; set; }

		/// <summary>
		/// Set only through Init, and used by LoadReport and LoadDefaultReport as the default
		/// report title.
		/// </summary>
		public string Title { get; private set; }

		public Image[] Images { get; private set; }


		#region Designer forms that are currently open
		/// <summary>
		/// Shared by all Designer instances: Designer(bool) adds each new form and Dispose removes
		/// it.
		/// </summary>
		public static Collection<IDesignForm> ActiveDesigner
		{
			get
			{
				return activeDesigner;
			}
		}


		static Collection<IDesignForm> activeDesigner = new Collection<IDesignForm>();

		#endregion


		BindingSource gBindingSource = new BindingSource();

		bool gUseHandler = true;

		bool gIsClosing = false;
		public Designer(bool pUseHandler)
		{
			gUseHandler = pUseHandler;
			Load += new EventHandler(Designer_Load);
			FormClosing += new FormClosingEventHandler(Designer_FormClosing);
			// This handler gives newly created reports the parameters and data source and hooks
			// tab changes; the one added below adjusts the toolbox, and both run for every panel
			// loaded.
			DesignMdiController.DesignPanelLoaded += new
				DevExpress.XtraReports.UserDesigner.DesignerLoadedEventHandler(cXrDesignMdiController_DesignPanelLoaded);
			if (gUseHandler)
			{
				gQSCommandHandler = new QSCommandHandler(this, gUseHandler);
				DesignMdiController.AddCommandHandler(gQSCommandHandler);
			}

			cReportHeaderFooterCommandBarItem = new BarButtonItem();

			// Supplies the button glyph from the form's resources under the
			// "$this.EditHeaderFooter" key.
			System.ComponentModel.ComponentResourceManager resources = new
				System.ComponentModel.ComponentResourceManager(typeof(Designer));
			this.cReportHeaderFooterCommandBarItem.Caption = "Edit header and footer";
			this.cReportHeaderFooterCommandBarItem.Enabled = true;
			this.cReportHeaderFooterCommandBarItem.Glyph =
				((System.Drawing.Image)(resources.GetObject("$this.EditHeaderFooter")));
			this.cReportHeaderFooterCommandBarItem.Hint = "Edit header and footer";
			this.cReportHeaderFooterCommandBarItem.Id = 80;
			this.cReportHeaderFooterCommandBarItem.Name = "cReportHeaderFooterCommandBarItem";
			this.cReportHeaderFooterCommandBarItem.ItemClick += new
				ItemClickEventHandler(this.gReportHeaderFooterCommandBarItem_ItemClick);
			// The button is registered with the ribbon's bar manager and then linked into the
			// group named "Edit" on the first ribbon page, which this code assumes exists.
			RibbonControl.Manager.Items.Add(this.cReportHeaderFooterCommandBarItem);

			RibbonPageGroup vEditGroup = RibbonControl.Pages[0].GetGroupByName("Edit");
			vEditGroup.ItemLinks.Add(this.cReportHeaderFooterCommandBarItem);
			DesignMdiController.DesignPanelLoaded += new
				DevExpress.XtraReports.UserDesigner.DesignerLoadedEventHandler(OnDesignPanelLoaded);

			// Change the Report Editor Tabs
			DesignMdiController.XtraTabbedMdiManager.View.PopupMenuShowing += new
				DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler(View_PopupMenuShowing);
			// Registration happens only here, so only forms built with Designer(bool) appear in
			// ActiveDesigner.
			activeDesigner.Add(this);
			
		}

		#region Code for new Report send from right mouse button. It creates a copy of the existing report but with 'Copy' before its name

		/// <summary>
		/// For a tabbed view with a menu, appends "Copy Report" only when the tab's document hosts
		/// a PSXtraReport; the item's Tag carries the XRDesignPanelForm that
		/// vCopyReportEditorMenuItem_Click reads back.
		/// </summary>
		void View_PopupMenuShowing(object sender, DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventArgs e)
		{
			if ((sender is DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView) && (e.Menu != null))
			{ 
				if (((XRDesignPanelForm)e.HitInfo.Document.Control).DesignPanel.Report is PSXtraReport)
				{
					// If you don't want to add a separator between items - set the BeginGroup property to false.
					DXMenuItem vMenuItem = new DXMenuItem("Copy Report");
					vMenuItem.BeginGroup = true;
					vMenuItem.Tag = e.HitInfo.Document.Control;
					vMenuItem.Click += new EventHandler(vCopyReportEditorMenuItem_Click) ;
					((DXSubMenuItem)e.Menu).Items.Add(vMenuItem);
				}
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			ActiveDesigner.Remove(this);
		}

		#region This routine closes the Designer form if there are currently no open reports.
		/// <summary>
		/// Closes the designer when MdiChildren holds exactly one form at the time this event runs.
		/// </summary>
		private void ActiveMdiChild_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (MdiChildren.Length == 1)
			{
				Close();
			}
		} 
		#endregion

		#region This adjusts the Report Designer toolbox.
		protected void OnDesignPanelLoaded(object sender,
			DevExpress.XtraReports.UserDesigner.DesignerLoadedEventArgs e)
		{
			XRDesignPanel vDesignPanel = sender as XRDesignPanel;
			initializeDesignPanel(vDesignPanel, e.DesignerHost);
		}

		/// <summary>
		/// Replaces every stock XRSubreport toolbox entry with PSSubreportEx and adds HiddenLabel,
		/// so each panel's toolbox offers the custom subreport control instead of the stock one.
		/// </summary>
		private void initializeDesignPanel(XRDesignPanel designPanel, IDesignerHost designerHost)
		{
			IToolboxService toolboxService = designerHost.GetService(typeof(IToolboxService)) as IToolboxService;
			ToolboxItemCollection toolboxItemCollection = toolboxService.GetToolboxItems();
			foreach (ToolboxItem v in toolboxItemCollection)
			{
				if (v.TypeName == typeof(DevExpress.XtraReports.UI.XRSubreport).FullName)
				{
					toolboxService.RemoveToolboxItem(v);
				}
			}
			toolboxService.AddToolboxItem(new LocalizableToolboxItem(typeof(PSSubreportEx)));
			toolboxService.AddToolboxItem(new LocalizableToolboxItem(typeof(Garlevan.Reporting.Controls.HiddenLabel)));
		} 
		#endregion

		private void vManager_PageAdded(object sender, DevExpress.XtraTabbedMdi.MdiTabPageEventArgs e)
		{
		}

		/// <summary>
		/// Sets the defaults that LoadReport and LoadDefaultReport copy into reports; call it
		/// before loading reports, or those defaults stay null.
		/// </summary>
		public void Init( ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, string pTitle, Image[] pImages)
		{
			ReportHeaderFooter = pReportHeaderFooter;
			PrinterPageSettings = pPrinterPageSettings;
			Title = pTitle;
			Images = pImages;
		}


		private void cXrDesignMdiController_DesignPanelLoaded(object sender, DevExpress.XtraReports.UserDesigner.DesignerLoadedEventArgs e)
		{
			XRDesignPanel vXRDesignPanel = (XRDesignPanel)sender;
			// Only reports in the New state get parameters and the data source; reports opened
			// from elsewhere keep their own.
			if (vXRDesignPanel.ReportState == DevExpress.XtraReports.UserDesigner.ReportState.New)
			{
				AddParametersAndDataSource(vXRDesignPanel.Report);
			}
			if (gUseHandler)
			{
				gQSCommandHandler = new QSCommandHandler(this, gUseHandler);
				DesignMdiController.AddCommandHandler(gQSCommandHandler);
			}
			vXRDesignPanel.SelectedTabIndexChanged += new EventHandler(vXRDesignPanel_SelectedTabIndexChanged);
		}

		/// <summary>
		/// Rebuilds the header and footer of a PSXtraReport that generates them whenever the
		/// panel's tab changes, passing true for any tab other than index 0.
		/// </summary>
		private void vXRDesignPanel_SelectedTabIndexChanged(object sender, EventArgs e)
		{
			XRDesignPanel vXRDesignPanel = (XRDesignPanel)sender;
			if (vXRDesignPanel.Report is PSXtraReport)
			{
				if (((PSXtraReport)vXRDesignPanel.Report).GenerateHeaderFooter)
				{
					((PSXtraReport)vXRDesignPanel.Report).CreateHeaderFooter(vXRDesignPanel.SelectedTabIndex > 0);
				}
			}

		}

		private void Designer_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs only when no earlier handler has cancelled the close, so Reports is not
			// overwritten when the form stays open.
			if (!e.Cancel) DoFormClosing();
		}

		public virtual void DoFormClosing()
		{
			// The snapshot is taken while closing is under way and the MDI children are still
			// reachable.
			Reports = GetReports();
		}


		private void Designer_Load(object sender, EventArgs e)
		{

		}
		#region  CreateNewReport etc, are now in QSCommandHandler

		public void OpenReport(XtraReport newReport)
		{
			DesignMdiController.OpenReport(newReport);
		}

		public void CreateNewReport()
		{
			DesignMdiController.CreateNewReport();
		}
		#endregion

		#region adding binding source in handler
		public XRDesignPanel ActiveXRDesignPanel
		{
			get
			{
				// Null when there is no controller or no active panel.
				return DesignMdiController?.ActiveDesignPanel;
			}
		}

		/// <summary>
		/// Assigns the same BindingSource to the report and then walks its bands recursively.
		/// </summary>
		public static void SetDataSource(XtraReportBase pXtraReportBase, BindingSource pBindingSource)
		{
			pXtraReportBase.DataSource = pBindingSource;
			foreach (Band band in pXtraReportBase.Bands)
			{
				if (band is DetailReportBand)
				{
                    DetailReportBand detailReportBand = (DetailReportBand)band;
                    if (string.IsNullOrEmpty(detailReportBand.DataMember)) detailReportBand.DataSource = null;
				}

				// Detail report bands are XtraReportBase too, so the recursion reaches nested
				// detail bands at any depth and gives each one pBindingSource.
				if (band is XtraReportBase)
				{
					SetDataSource((XtraReportBase)band, pBindingSource);
					System.Console.WriteLine(string.Format("SetDataSource2a {0} -> {1}", ((XtraReportBase)band).DataSource, ((XtraReportBase)band).DataMember));
				}
			}
		}

		/// <summary>
		/// Adds each parameter from ParameterCollection whose name the report does not already
		/// have, e.g. with "From" and "To" in the collection and "From" already in the report, only
		/// "To" is added.
		/// </summary>
		public virtual void AddParametersAndDataSource(XtraReport pXtraReport)
		{
			if (ParameterCollection != null)
			{
				foreach (Parameter v in ParameterCollection)
				{
					if (pXtraReport.Parameters[v.Name] == null) pXtraReport.Parameters.Add(v);
				}
			}
			if (BindingSource != null)
			{
				SetDataSource(pXtraReport, BindingSource);
			}
		}
		#endregion

		/// <summary>
		/// For a PSXtraReport, fills only the properties it lacks; an empty title falls back to
		/// Title or else to "Report" plus the open view count plus one, e.g. two open views give
		/// "Report3".
		/// </summary>
		public virtual void LoadReport(XtraReport pXtraReport)
		{
			PSXtraReport vPSXtraReport = null;
			if (pXtraReport is PSXtraReport) vPSXtraReport = (PSXtraReport)pXtraReport;
			if (vPSXtraReport != null)
			{
				if (ReportHeaderFooter != null && vPSXtraReport.ReportHeaderFooter == null)
				{
					vPSXtraReport.ReportHeaderFooter = ReportHeaderFooter;
				}
				if (Images != null && vPSXtraReport.Images == null)
				{
					vPSXtraReport.Images = Images;
				}
				if (String.IsNullOrEmpty(vPSXtraReport.Title))
				{
					if (!String.IsNullOrEmpty(Title))
						vPSXtraReport.Title = Title;
					else
						vPSXtraReport.Title = "Report" + (DesignMdiController.XtraTabbedMdiManager.ViewCollection.Count + 1).ToString();
				}


			}
			if (pXtraReport is PSXtraReport)
			{
				// The header/footer is built and the report recreated before opening, so the
				// designer shows the generated bands from the start.
				if (vPSXtraReport.GenerateHeaderFooter)
				{
					vPSXtraReport.CreateHeaderFooter(false);
					vPSXtraReport.RecreateReport();
				}
				DesignMdiController.OpenReport(vPSXtraReport);
				// Lets the header/footer button follow this report's GenerateHeaderFooter setting.
				vPSXtraReport.PropertyChanged += new PropertyChangedEventHandler(vPSXtraReport_PropertyChanged);
			}
			else
			{
				DesignMdiController.OpenReport(pXtraReport);
			}
		}

        /// <summary>
        /// Shows or hides the header and footer command when GenerateHeaderFooter changes.
        /// </summary>
        protected void vPSXtraReport_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PSXtraReport vPSXtraReport = sender as PSXtraReport;
			if (vPSXtraReport != null && e.PropertyName == "GenerateHeaderFooter")
			{
				if (vPSXtraReport.GenerateHeaderFooter)
				{
					cReportHeaderFooterCommandBarItem.Enabled = true;
					cReportHeaderFooterCommandBarItem.Visibility = BarItemVisibility.Always;
				}
				else
				{
					cReportHeaderFooterCommandBarItem.Enabled = false;
					cReportHeaderFooterCommandBarItem.Visibility = BarItemVisibility.Never;
				}
			}
		}

		public PSXtraReport LoadDefaultReport()
		{
			// The new report is named from the count of top-level reports, e.g. one open report
			// gives "Report2", and LoadReport then opens it.
			PSXtraReport vReport = new PSXtraReport(true, ReportHeaderFooter, PrinterPageSettings, Title, "", Images);
			vReport.Name = String.Format("Report{0}", GetReports().Count + 1);
			LoadReport(vReport);
			return vReport;
		}

		/// <summary>
		/// Returns the top-level reports open in the Designer.
		/// </summary>
		/// <returns>List of reports being designed by the Designer.</returns>
		public List<XtraReport> GetReports()
		{
			List<XtraReport> vReports = new List<XtraReport>();
			// Only design-panel forms are inspected, and reports with a MasterReport are skipped,
			// so subreports are not listed.
			foreach (Form vForm in DesignMdiController.XtraTabbedMdiManager.MdiParent.MdiChildren)
			{
				if (vForm is XRDesignPanelForm)
				{
					XtraReport vReport = ((XRDesignPanelForm)vForm).DesignPanel.Report;
					if (vReport.MasterReport == null) vReports.Add(vReport);
				}
			}
			return vReports;
		}

		/// <summary>
		/// Writes the layout string as UTF-8 into a memory stream and rewinds it, so
		/// XtraReport.FromStream reads from the first byte.
		/// </summary>
		public static XtraReport CreateReportFromString(string pReport)
		{
			XtraReport vReport = null;
			MemoryStream vStream = new MemoryStream();
			StreamWriter vStreamWriter = new StreamWriter(vStream, System.Text.Encoding.UTF8);
			vStreamWriter.Write(pReport);
			vStreamWriter.Flush();
			vStream.Position = 0;
			vReport = XtraReport.FromStream(vStream, true);
			vStream.Close();
            return vReport;
		}

		/// <summary>
		/// If the report's BindingSource wraps a DataSet, the DataSet is swapped for its Clone,
		/// which holds the schema without rows, while SaveLayout runs, and the original is put back
		/// afterwards.
		/// </summary>
		public static string CreateStringFromReport(XtraReport pXtraReport)
		{
			string vReportLayout = "";
			MemoryStream vMemoryStream = new MemoryStream();
			System.Data.DataSet vDataSet = null;
			if (pXtraReport.DataSource is BindingSource)
			{
				BindingSource vBindingSource = (BindingSource)pXtraReport.DataSource;
				if (vBindingSource.DataSource is System.Data.DataSet)
				{
					vDataSet = vBindingSource.DataSource as System.Data.DataSet;
					vBindingSource.DataSource = vDataSet.Clone();
				}
			}
			pXtraReport.SaveLayout(vMemoryStream);
			if (pXtraReport.DataSource is BindingSource)
			{
				BindingSource vBindingSource = (BindingSource)pXtraReport.DataSource;
				if (vBindingSource.DataSource is System.Data.DataSet)
				{
					vBindingSource.DataSource = vDataSet;
				}
			}
			// Rewinds after SaveLayout has written, so the reader returns the whole layout.
			vMemoryStream.Seek(0, SeekOrigin.Begin);
			StreamReader sr = new StreamReader(vMemoryStream);
			vReportLayout = sr.ReadToEnd();
			vMemoryStream.Close();
			return vReportLayout;
		}

		/// <summary>
		/// Builds an A4 report with a page header, a detail band and a page footer.
		/// </summary>
		public static XtraReport CreateDefaultReport()
		{
			XtraReport vReport = new XtraReport();
			PageHeaderBand vPageHeaderBand1 = new PageHeaderBand();
			DetailBand vDetailBand1 = new DetailBand();
			PageFooterBand vPageFooterBand1 = new PageFooterBand();
			vReport.PaperKind = System.Drawing.Printing.PaperKind.A4;
			vReport.Bands.AddRange(new Band[] { vPageHeaderBand1, vDetailBand1, vPageFooterBand1 });
			return vReport;
		}

		public virtual void NewReport()
		{
			this.LoadDefaultReport();
		}

		public virtual void OpenReport()
		{
			this.ActiveXRDesignPanel.OpenReportFile();
			// After OpenReportFile, the panel is marked Opened if it is not already in that state.
			if (this.ActiveXRDesignPanel.ReportState != ReportState.Opened)
			{
				this.ActiveXRDesignPanel.ReportState = DevExpress.XtraReports.UserDesigner.ReportState.Opened;
			}
		}
		public virtual void OpenSubReport()
		{

		}

		public virtual void NewReportWizard()
		{
			// Expects BindingSource.DataSource to be a DataSet or null, because the cast fails for
			// any other type.
			PSCustomWizard _Wizard = new PSCustomWizard(this.ActiveXRDesignPanel.Report, (System.Data.DataSet)BindingSource.DataSource);
			_Wizard.Run();
		}


		public virtual void SaveReport()
		{
			// Only marks the active panel as Saved.
			this.ActiveXRDesignPanel.ReportState = ReportState.Saved;
		}

		public virtual void SaveReportAs()
		{
			// The Saved state is set only when the Save As dialog returns OK.
			if (this.ActiveXRDesignPanel.SaveReportAs() == DialogResult.OK)
				this.ActiveXRDesignPanel.ReportState = ReportState.Saved;
		}

		public virtual void Exit()
		{
			this.Close();
		}


		/// <summary>
		/// QSCommandHandler sets Cancel to the negation of this result on the Closing command, so
		/// an override that returns false keeps the designer open.
		/// </summary>
		public virtual bool Closing()
		{
			return true;
		}


		#region ReportHeaderFooter custom handling
		/// <summary>
		/// Returns null when there is no active panel or its report is not a PSXtraReport.
		/// </summary>
		private PSXtraReport GetCurrentPSXtraReport()
		{
			PSXtraReport vReport = null;
			if (ActiveXRDesignPanel != null && ActiveXRDesignPanel.Report is PSXtraReport)
				vReport = (PSXtraReport)ActiveXRDesignPanel.Report;
			return vReport;
		}
		BarButtonItem cReportHeaderFooterCommandBarItem;
		/// <summary>
		/// Edits the header/footer of the active PSXtraReport through HeaderFooterForm; the
		/// designer default is replaced by the report's own before use.
		/// </summary>
		private void gReportHeaderFooterCommandBarItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ReportHeaderFooter vReportHeaderFooter = ReportHeaderFooter;
			PSXtraReport vPSXtraReport = GetCurrentPSXtraReport();
			if (vPSXtraReport != null)
			{
				vReportHeaderFooter = vPSXtraReport.ReportHeaderFooter;

				try
				{
					// The six lock flags, one for each header and footer slot, go to the form
					// along with the current content converted by ToDXHeaderFooter.
					HeaderFooterForm f = new HeaderFooterForm(vReportHeaderFooter.HeaderLeftLock, vReportHeaderFooter.HeaderMiddleLock, vReportHeaderFooter.HeaderRightLock, vReportHeaderFooter.FooterLeftLock, vReportHeaderFooter.FooterMiddleLock, vReportHeaderFooter.FooterRightLock);
					f.EditValue = vReportHeaderFooter.ToDXHeaderFooter();
					f.Images = Images;
					if (f.ShowDialog() == DialogResult.OK)
					{
						// On OK, the edited value is converted back, stored on the report, and the
						// report is rebuilt so the change shows at once.
						vReportHeaderFooter = Garlevan.Reporting.Designer.ReportHeaderFooter.FromDXHeaderFooter((PageHeaderFooter)f.EditValue);
						if (vPSXtraReport != null)
						{
							vPSXtraReport.ReportHeaderFooter = vReportHeaderFooter;
							vPSXtraReport.CreateHeaderFooter(false);
							vPSXtraReport.RecreateReport();
						}
					}
				}
				catch (System.Exception exc)
				{
					// Any failure, including a report with no header/footer, is logged and shown
					// rather than thrown.
					BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.ERRORINFO, "Error showing Report Header Footer form:\r\n" + exc.ToString());
					MessageBox.Show(exc.Message);
				}
			}
			else MessageBox.Show("No window containing a report is open", "No Report");
		}
		#endregion

		#region  Copy Report Right Mouse activity

        /// <summary>
        /// Makes an independent copy of the tab's report by saving its layout to a string and
        /// loading that string back.
        /// </summary>
        private void vCopyReportEditorMenuItem_Click(object sender, EventArgs e)
		{
			if (sender is DXMenuItem)
			{
				DXMenuItem vMenuItem = (DXMenuItem)sender;
				if (vMenuItem.Tag != null)
				{
					if (vMenuItem.Tag is XRDesignPanelForm)
					{
						// The cast holds because View_PopupMenuShowing adds this item only for
						// tabs hosting a PSXtraReport.
						XtraReport vReport = (PSXtraReport)((XRDesignPanelForm)vMenuItem.Tag).DesignPanel.Report;
						try
						{
							string vReportLayout = CreateStringFromReport(vReport);
							XtraReport vNewReport = CreateReportFromString(vReportLayout);
							if (vNewReport is PSXtraReport)
							{
                                PSXtraReport vNewReportPS = (PSXtraReport)vNewReport;
                                // Prefixes the name, e.g. "Report1" becomes "CopyReport1";
                                // LoadReport then fills any missing defaults and opens the copy in
                                // a new tab.
                                vNewReportPS.Name = "Copy" + vNewReportPS.Name;

                                LoadReport(vNewReportPS);

							}

						}
						catch (Exception exc)
						{
							MessageBox.Show("An error occurred when copying the report: " + exc.Message.ToString(), "Error in Report Definition", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		} 
		#endregion
	}
}
