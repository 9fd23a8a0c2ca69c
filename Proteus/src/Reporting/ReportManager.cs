/*
 * Builds and delivers reports from saved report layouts. Control values stored as XML in a layout
 * are read into a ProteusReportSettings object, covering output target, file path, mail fields,
 * watermark and time range. The built-in report types (tabular, histogram, pivot, completion) are
 * tried first. When none of them yields a report, the layout's stored report definitions are each
 * loaded, bound to the main data set and merged page by page into one document. Either path then
 * prints, mails, exports to file or opens a preview. ReportLayout must be assigned before the
 * private CreateReport overloads run, because they read its filter and header/footer settings.
 */
using System;
using System.Collections.Generic;

using System.Globalization;
using System.Linq;

using System.Windows.Forms;
using System.Xml;
using DevExpress.Export;
using DevExpress.XtraPrinting;

using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrintingLinks;
using Garlevan.Reporting;
using Garlevan.Reporting.Designer;
using BRAVEBEX;
using BRAVEBEX.Windows.Mail;
using Proteus.Tools;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Data.Data;


using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Windows;

using DevExpress.XtraReports.UI;
using BRAVEBEX.Proteus.Configuration.Layout;

namespace Proteus.Reporting
{
	/// <summary>
	/// Holds the data set, workspace, grid/Gantt control and image collection given to the
	/// constructor. Entry points are RunWizard, its preview handler and the public CreateReport,
	/// and each sets ReportLayout before any report is built.
	/// </summary>
	public class ReportManager
	{		
		QSImageCollection gQSImageCollection;

		/// <summary>
		/// The layout passed to RunWizard, kept as given. ReportLayout gets the wizard's result
		/// instead.
		/// </summary>
		public BRAVEBEX.Proteus.Configuration.Layout.ReportLayout OriginalReportLayout { get; set; }		
		/// <summary>
		/// The layout currently being reported on. The private CreateReport overloads and
		/// CreateHistogramReport read UseActiveFilter, GetDataFilter, GetLayout and the
		/// header/footer settings from it.
		/// </summary>
		public BRAVEBEX.Proteus.Configuration.Layout.ReportLayout ReportLayout { get; set; }		
		/// <summary>
		/// Passed to GridGanttXtraReportHelper when a tabular report is previewed or rendered.
		/// </summary>
		private Proteus.Tools.GridGanttControl GridGanttControl { get; set; }
		MainDataSet gMainDataSet = null;
		/// <summary>
		/// Not assigned by the constructor. CreateHistogramReport reads its HistogramControl and
		/// SplitBarHistogramControl, so it has to be set before a histogram report is requested.
		/// </summary>
		public MainForm gMainForm;

		/// <summary>
		/// Wraps gMainDataSet. The methods below use the property and the field interchangeably, so
		/// both always refer to the same data set.
		/// </summary>
		public MainDataSet MainDataSet
		{
			get
			{
				return gMainDataSet;
			}
			set
			{
				gMainDataSet = value;

			}
		}		

		public Workspace Workspace { get; set; } 
		/// <summary>
		/// Set by RunWizard from its pLoginFullName argument.
		/// </summary>
		public string LoginFullName { get; set; } 


		/// <summary>
		/// Stores the collaborators only. Nothing is loaded or built until a wizard run or a
		/// CreateReport call.
		/// </summary>
		public ReportManager(GridGanttControl pGridGanttControl, MainDataSet pMainDataSet, Workspace pWorkSpace,QSImageCollection pQSImageCollection)
		{
			GridGanttControl = pGridGanttControl;
			Workspace = pWorkSpace;
			gMainDataSet = pMainDataSet;
			gQSImageCollection = pQSImageCollection;
		}

		/// <summary>
		/// Copies custom report definitions out of the wizard into the layout. The copy happens
		/// only when the wizard holds at least one report and its ReportType is "custom" in any
		/// letter case. Otherwise the layout comes back unchanged, or as a new empty ReportLayout
		/// when null was passed.
		/// </summary>
		public static ReportLayout GetReportLayout(ReportWizard pReportWizard, ReportLayout pReportLayout)
		{
			if (pReportLayout == null)
				pReportLayout = new ReportLayout();

			if (pReportWizard.Reports != null && pReportWizard.Reports.Count>0 && pReportWizard.ReportType.ToLower().CompareTo("custom") == 0)
			{				
				// Clearing first means the layout's definitions are replaced, not appended to. Two
				// wizard reports always leave exactly two strings.
				pReportLayout.Reports.Clear();
				foreach (XtraReport r in pReportWizard.Reports)
				{
					// The layout caption is stamped onto PSXtraReport titles before serialization,
					// so the stored definition carries the title.
					if(r is PSXtraReport)
						((PSXtraReport)r).Title = pReportLayout.Caption;
					string reportDefinitionStr = Designer.CreateStringFromReport(r);
					
					pReportLayout.Reports.Add(reportDefinitionStr);
				}
				

			}
			return pReportLayout;
		}



		/// <summary>
		/// Shows the wizard modally over the main form. It returns true and stores the resulting
		/// layout only when the user finished the wizard. A cancelled wizard leaves ReportLayout as
		/// it was.
		/// </summary>
		public bool RunWizard(ReportLayout pReportLayout, string pLogin, string pLoginFullName,FolderHierarchyDataList pObjectDataList)			
		{
			bool ret = false;			

			this.LoginFullName = pLoginFullName;
			
			this.OriginalReportLayout = pReportLayout;

			ReportWizard gReportWizard = new ReportWizard(gMainDataSet, this.Workspace, pLogin, pReportLayout,  pObjectDataList);
			
			// Lets the wizard's preview button build a report from its current, unsaved layout
			// through gReportWizard_PreviewClick.
			gReportWizard.PreviewClick += new ReportWizard.ReportWizardPreviewClickEventHandler(gReportWizard_PreviewClick);
			
			gReportWizard.ShowDialog(frmMain.Current);
			
			if (gReportWizard.FinishedClicked)
			{
				// Passes the wizard's own layout, so custom definitions are written into that
				// object before it becomes ReportLayout.
				this.ReportLayout = Proteus.Reporting.ReportManager.GetReportLayout(gReportWizard, gReportWizard.ReportLayout);
				
				ret = true;
			}

			return ret;
		}

		


		/// <summary>
		/// Reads each control value by its control id into a fresh settings object. Any exception
		/// is logged and the partly filled object is still returned. For example, a cPreviewRows
		/// value that doesn't parse leaves FilterRef, LayoutRef, ReportType and the time range at
		/// their defaults.
		/// </summary>
		public ProteusReportSettings GetProteusReportSettings(XmlDocument pXmlControlValues, PrinterPageSettings pPrinterPageSettings)
		{
			ProteusReportSettings ret = new ProteusReportSettings();

			try
			{				
				String watermarkText = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWaterMarkText");
				// Example of the conversion below: "40" gives 40*255/100 = 102. "50" gives 127.5,
				// which Convert.ToInt32 rounds to the even 128. An empty string leaves the default
				// transparency.
				String watermarkTransparency = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWatermarkTransparency");
				
	
				// Convert TransPercent (0 - 100) to Transparency from 0 (opaque) to 255 (invisible)
				ret.WaterMark.Text = GeneralUtil.WidenText(watermarkText,1,true);
				// for every percentage x, result = x*255/100				
				if (watermarkTransparency.Length > 0)
					ret.WaterMark.TextTransparency = Convert.ToInt32(Convert.ToDouble(watermarkTransparency) * 255 / 100);

				ret.PrinterName = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cPrinterName");
								
				ret.OutputTo = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cOutputTo");				
				ret.OutputType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cOutputType");
				// Mail body, subject and recipients go through Repository.Current.ReplaceFields
				// when the settings are read, so embedded fields are resolved at that moment.
				ret.MailBody = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cMailBody"));
				ret.MailSubject = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cMailSubject"));
				ret.MailRecipientList = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cMailRecipientList"));


				String saveFileFolder = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cOutputToFilePath"));
				String saveFileName = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cOutputToFileName"));
				String saveFileDatePattern = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cOutputToFilePattern");
				// Derives the file extension from the output type. "ExportPdf" gives "pdf" and
				// "ExportXlsx" gives "xlsx".
				String extension = ret.OutputType.Replace("Export", "").ToLower();
				// The date pattern is applied here with the current time. The path therefore
				// reflects when the settings were read, not when the file is written.
				ret.SaveFileFullPath = GetFullPathFromPattern(saveFileFolder, saveFileName, saveFileDatePattern, extension);
			
				ret.ScaleToPageWidth = Convert.ToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cScaleToPageWidth"));

				ret.PreviewRows = Convert.ToInt32(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cPreviewRows"));
				ret.PreviewColumns = Convert.ToInt32(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cPreviewColumns"));								
				ret.FilterRef = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cFilterRef");
				ret.LayoutRef = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cLayoutRef");
				// The cReportPDSLevel control picks the data set table a report starts from.
				// Negative values are treated as 0 when the report is built.
				ret.ReportStartIndex = Convert.ToInt32(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cReportPDSLevel"));
				ret.ReportType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cReportType");
				// The settings get a clone instead of the layout's own page settings object.
				ret.PrinterPageSettings = (PrinterPageSettings)pPrinterPageSettings.Clone();

				// Only "completion" reads an extra value. ReportDefinitionName appears in the
				// CreateReport failure log messages.
				switch (ret.ReportType)
				{
					case "tabular":
						break;
					case "histogram":
						break;
					case "pivot":
						break;
					case "completion":
				
						ret.ReportDefinitionName = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "textBox2");
						break;
				}



				String rangeType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cTimeRangeType");
				// Dynamic ranges are offsets from Workspace.TimeNowDateEvaluated, with the data
				// set's first and last day passed in as bounds. A null start or end leaves that
				// end of the range at its default.
				if (rangeType == "dynamic")
				{
					String windowStartTNUnit = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWindowStartTNUnit");
					String windowEndTNUnit = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWindowEndTNUnit");
					String windowStartOffset = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWindowStartOffset");
					String windowEndOffset = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cWindowEndOffset");

					DynamicTimeRangeDefinition dtrd = new DynamicTimeRangeDefinition(windowStartTNUnit, windowStartOffset, windowEndTNUnit, windowEndOffset);
					DateTime? start = dtrd.GetStartDate(Workspace.TimeNowDateEvaluated, this.gMainDataSet.PDSTableList.Day_First);
					DateTime? end = dtrd.GetEndDate(Workspace.TimeNowDateEvaluated, this.gMainDataSet.PDSTableList.Day_Last);

					if (start.HasValue)
						ret.TimeRangeStart = start.Value;
					if (end.HasValue)
						ret.TimeRangeEnd = end.Value;
				}
				else
				{
					// Static range. Both dates start at MinValue and are assigned to the settings
					// only if both parse.
					DateTime rangeStart = DateTime.MinValue;
					DateTime rangeEnd = DateTime.MinValue;
					bool startResult = false;
					bool endResult = false;
					String rangeStartDate = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cRangeStartDate");
					String rangeEndDate = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlControlValues, "cRangeEndDate");
					
					// In 2017 we switched to Universal Strings, and using TryParse is ok
					startResult = DateTime.TryParse(rangeStartDate, out rangeStart);
					// A first attempt with DateTime.TryParse in the current culture.
					endResult = DateTime.TryParse(rangeEndDate, out rangeEnd);
					// If either date fails, both strings are parsed again by
					// XMLSerialization.DetectDateTimeValuesFromString using the workspace culture.
					// Both success flags are overwritten by that call.
					if (!startResult || !endResult)
					{
						// if the universal date/time format failed, then we are likely to have a date string
						// before the switch.  The current logic is not optimal, but worked well enough
						// for supporting a single format/timezone.
						
						// Now we want to read the date without conversion to a local date time, but also
						// maintain the date readers after the switch to universal strings.
						String cultureName = Workspace.CultureName;
						// A workspace without a culture name falls back to the current thread
						// culture.
						if (String.IsNullOrEmpty(cultureName))
							cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
						BRAVEBEX.Proteus.Util.XMLSerialization.DetectDateTimeValuesFromString(cultureName, rangeStartDate, rangeEndDate, out rangeStart, out rangeEnd, out startResult, out endResult);
					}
					// The range is taken as a pair. If only the end date is valid, neither value
					// is assigned and only the end date's error is logged.
					if( startResult & endResult)
					{
						ret.TimeRangeStart = rangeStart;
						ret.TimeRangeEnd = rangeEnd;
					}
					else
					{
						if (!startResult)
							BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, $"Error in GetProteusReportSettings. Invalid RangeStartDate: {rangeStartDate} ");
						if (!endResult)
							BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, $"Error in GetProteusReportSettings. Invalid RangeEndDate: {rangeEndDate} ");
					}
				}
			}
			catch (Exception ex)
			{
				// if something went wrong, it will need to be fixed in the report definition
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "Error in GetProteusReportSettings.  Message: " + ex.GetCustomExceptionMessage());
			}
			return ret;
		}

	
		/// <summary>
		/// Handles the wizard's preview button. It shows a wait screen, reads the layout's control
		/// XML into settings and forces the output target chosen in the wizard. It then tries a
		/// built-in report, and falls back to the layout's custom definitions. The finally block
		/// hides the wait screen even when report creation throws.
		/// </summary>
		void gReportWizard_PreviewClick(object sender, ref ReportWizard.ReportWizardPreviewClickEventArgs e)
		{
			frmMain.Current.ShowSmallWaitScreen("Launching Report");
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(e.ReportLayout.ControlXML);
				
				ProteusReportSettings reportSettings = GetProteusReportSettings(doc, e.ReportLayout.PrinterPageSettings);
				// The target from the event replaces the one stored in the control values.
				reportSettings.OutputTo = e.OutputTo;				
				// Set before CreateReport, because the private overloads read filter and
				// header/footer settings from this.ReportLayout.
				this.ReportLayout = e.ReportLayout;
				
				

				// An empty cReportTitle falls back to the layout caption.
				String title = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(doc, "cReportTitle");
				if (String.IsNullOrEmpty(title))
					title = this.ReportLayout.Caption;

				// The XML overload returns false when no built-in report type produced a report,
				// including custom layouts. The custom definitions are tried next.
				if (!CreateReport(doc, reportSettings, title))
				{
					if(!CreateReport(reportSettings, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, this.ReportLayout.PrinterPageSettings, title, e.ReportLayout.Reports))
						BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "Error in gReportWizard_PreviewClick.  ReportControl is null.");	
				}					
			}
			catch (Exception ex)
			{
				BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error launching report", ex);
				frmMain.Current.ShowMessageBox("Error launching report. See log for details", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				frmMain.Current.HideSmallWaitScreen();
			}
		}

		/// <summary>
		/// Worked example: folder "C:\Out", pattern "Plan_[Pattern]" and extension "pdf" give
		/// "C:\Out\Plan_" followed by the formatted current time and ".pdf". A folder ending in a
		/// backslash gets no extra separator, and an empty folder yields the bare file name. The
		/// extension check is case-sensitive, so "x.PDF" with "pdf" becomes "x.PDF.pdf".
		/// </summary>
		public static string GetFullPathFromPattern(string pFolder, string pFileNamePattern, string pDateFormat, string pExtention)
		{
			string dateStr = GeneralUtil.GetFormattedDateTime(DateTime.Now, pDateFormat);
			string resolvedFileName = pFileNamePattern.Replace("[Pattern]",dateStr);

			if (!(resolvedFileName.EndsWith("."+ pExtention)))
				resolvedFileName = resolvedFileName + "."+pExtention;

			resolvedFileName = pFolder + ((pFolder.Length == 0 || pFolder.EndsWith("\\"))?"":"\\") + resolvedFileName;

			return resolvedFileName;			
		}

		/// <summary>
		/// Exports the report as a PDF into the temp folder under pDocName, overwriting any file of
		/// that name. It then opens a MAPI mail dialog with the file attached. MAPI errors and
		/// exceptions are logged, not thrown.
		/// </summary>
		private void SendEmail(XtraReport pQSXtraReport, string pDocName, string pMailSubject,string pMailRecipientList, string pMailBody)
		{
			try
			{				
				string docPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), pDocName);
				
				pQSXtraReport.ExportToPdf(docPath);

				MapiMailMessage mapi = new MapiMailMessage(pMailSubject, pMailBody);
				// The whole recipient list string is added as one recipient entry.
				mapi.Recipients.Add(pMailRecipientList);
				mapi.Files.Add(docPath);
				// The user sends or cancels from this dialog. Only mapi.Error is checked
				// afterwards.
				mapi.ShowDialog();

				if (!string.IsNullOrEmpty(mapi.Error))
					BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Error sending a report: {0} : {1}", pDocName, mapi.Error));

			}
			catch (Exception ex)
			{
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Error sending a report: {0} : {1}", pDocName, ex.GetCustomExceptionMessage()));				
			}
		}


		/// <summary>
		/// Does the same as the XtraReport overload, but exports through the composite link's
		/// printing system.
		/// </summary>
		private void SendEmail(CompositeLink pCompositeLink, string pDocName, string pMailSubject, string pMailRecipientList, string pMailBody)
		{
			try
			{
				string docPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), pDocName);

				pCompositeLink.PrintingSystem.ExportToPdf(docPath);

				MapiMailMessage mapi = new MapiMailMessage(pMailSubject, pMailBody);
				mapi.Recipients.Add(pMailRecipientList);
				mapi.Files.Add(docPath);
				mapi.ShowDialog();

				if (!string.IsNullOrEmpty(mapi.Error))
					BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Error sending a report: {0} : {1}", pDocName, mapi.Error));
			}
			catch (Exception ex)
			{
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Error sending a report: {0} : {1}", pDocName, ex.GetCustomExceptionMessage()));				
			}
		}

		
		/// <summary>
		/// Builds one report from one serialized definition. It loads the definition, binds it to
		/// the main data set with the filter list, fills known parameters and applies page
		/// settings. A failed load is not reported upward: the unbound report object is still
		/// returned.
		/// </summary>
		private QSXtraReport CreateReport(ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, string pTitle, String pReport, ActiveFilterStringList pActiveFilterStringList)
		{
			bool noError = false;
			// Square brackets are removed from the filter text. For example, "[Status] = 'Open'"
			// becomes "Status = 'Open'".
			string filterText = pActiveFilterStringList.GetFilterText(this.gMainDataSet.PDSTableList).Replace("[", "").Replace("]", "");
			QSXtraReport rpt;

			if (pProteusReportSettings.IsCustomReport)
			{
				// Custom reports are built without page settings, so the definition's own page
				// setup stays in force. Other reports get pPrinterPageSettings here and again at
				// the end.
				rpt = new QSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, "", filterText, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
			}
			else
				rpt = new QSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings, "", filterText, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());

			noError =  rpt.LoadReport(pReport, pTitle);			

			if (noError)
			{
				
				// Binding is skipped when LoadReport fails.
				ReportWizard.SetDataSource(this.MainDataSet, rpt.Report, pActiveFilterStringList);
				

				PageHeaderFooter phf = this.ReportLayout.ReportHeaderFooter.ToDXHeaderFooter(pTitle);
				ParameterCollection parameters = rpt.Report.Parameters;
				// Named parameters get the title, workspace title or filter text. Any other
				// parameter, except ReportHeaderFooter, has its current value's text evaluated by
				// Repository.Current.Evaluate. Every parameter is hidden, so preview doesn't
				// prompt for values.
				foreach (Parameter parameter in parameters)
				{
					if (parameter.Name == "ReportTitle")
					{
						parameter.Value = pTitle;
					}
					else if (parameter.Name == "WorkspaceName")
					{						
						parameter.Value = Workspace.Title;
					}
					else if (parameter.Name == "FilterText" || parameter.Name == "FilterString")
					{						
						parameter.Value = filterText;
					}
					else if (parameter.Name != "ReportHeaderFooter")
					{
						parameter.Value = Repository.Current.Evaluate(parameter.Value.ToString());
					}						
					parameter.Visible = false;
				}

				if (!pProteusReportSettings.IsCustomReport)
					rpt.Report.SetPrinterPageSettings(pPrinterPageSettings);
			}
			return rpt;
		}

		/// <summary>
		/// Create a Garlevan Based report.
		/// This is a centralized report manger for Proteus
		/// </summary>
		/// <param name="pReportLayout">ReportLayout containing the report definition(s)</param>
		/// <param name="pPreview">Flag indicating preview</param>
		public void CreateReport(ReportLayout pReportLayout, string pReportDefinition, bool pPreview)
		{			
			// Assigned first, because every path below reads this.ReportLayout.
			this.ReportLayout = pReportLayout;
			// A null or empty definition logs an error, and nothing is built or shown.
			if (!string.IsNullOrEmpty(pReportDefinition))
			{								
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(pReportDefinition);
					
				ProteusReportSettings reportSettings = GetProteusReportSettings(doc, pReportLayout.PrinterPageSettings);
				// Preview forces on-screen output regardless of the stored target.
				if (pPreview)
					reportSettings.OutputTo = "screen";
				
				String title = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(doc, "cReportTitle");
				if (string.IsNullOrEmpty(title))				
					title = pReportLayout.Caption;				

				// Header and footer tokens are resolved only on the custom-definition path. They
				// are written back into the layout object itself, so later calls with the same
				// layout see already-resolved text.
				if (!CreateReport(doc, reportSettings, title))
				{
					// New design allows for embedding date variables in layout header/footer fields
					this.ReportLayout.ReportHeaderFooter.HeaderLeft = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.HeaderLeft);
					this.ReportLayout.ReportHeaderFooter.HeaderMiddle = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.HeaderMiddle);
					this.ReportLayout.ReportHeaderFooter.HeaderRight = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.HeaderRight);
					this.ReportLayout.ReportHeaderFooter.FooterLeft = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.FooterLeft);
					this.ReportLayout.ReportHeaderFooter.FooterMiddle = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.FooterMiddle);
					this.ReportLayout.ReportHeaderFooter.FooterRight = Repository.Current.ReplaceFields(this.ReportLayout.ReportHeaderFooter.FooterRight);

					if (!CreateReport(reportSettings, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, this.ReportLayout.PrinterPageSettings, title, pReportLayout.Reports))
						BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "Error in CreateReport.  ReportControl is null.");
				}
			}
			else			
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, "Error in CreateReport.  The report was blank.");
			
		}


		/// <summary>
		/// Merges every stored definition into a single report and sends it to the chosen target.
		/// It returns false, after logging, when anything throws.
		/// </summary>
		private bool CreateReport(ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, string pTitle, List<string> pReports)
		{
			bool noError = true;
			// Sets DevExpress's process-wide PrintingSettings.UseNewPdfExport to false before any
			// export, affecting every later export in the process.
			DevExpress.XtraPrinting.Native.PrintingSettings.UseNewPdfExport = false;

			List<DataFilter> dataFilterList = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetFilters(this.Workspace);
			ActiveFilterStringList activeFilterStringList = null;
			// Get the filter string(s)
			if (!ReportLayout.UseActiveFilter)
			{
				// The layout's own saved filter, picked from the workspace's filters. The active
				// filter from the main data set is used only when UseActiveFilter is set.
				DataFilter df = ReportLayout.GetDataFilter(dataFilterList);
				activeFilterStringList = ActiveFilterStringList.Create(df, GetLogSource());
			}
			else // It depends on user modifying the global filter's values in the GUI, user can choose a different filter later
			{				
				activeFilterStringList = this.MainDataSet.ActiveFilterStrings;
			}

			try
			{
				// Create Custom Report for multiple layouts
				QSXtraReport gQSXtraReport;
				if (pProteusReportSettings.IsCustomReport)
				{					
					// The container report. Its initial Report is replaced by the first
					// definition's report in the loop, and kept only when pReports is empty.
					gQSXtraReport = new QSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, "", "", Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
				}
				else				
					gQSXtraReport = new QSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings,"","", Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());

				int iReport=0;
				foreach(string report in pReports)
				{
					QSXtraReport rep = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings, pTitle, report, activeFilterStringList);
					// Generates the pages now so they can be copied. With definitions of 2, 3 and
					// 1 pages, the first report ends up holding all 6.
					rep.Report.CreateDocuments(false);
					if(iReport == 0)
						gQSXtraReport.Report = rep.Report;
					else
						gQSXtraReport.Report.Pages.AddRange(rep.Report.Pages);
					iReport++;
				}
				

				// Save the reports

				// Setting the save path ahead of time
				string path = pProteusReportSettings.SaveFileFullPath;
				// A non-empty save path is resolved through
				// GeneralUtil.GetRelativeRepositoryFolder before use.
				if (! string.IsNullOrEmpty(path) )
					path = GeneralUtil.GetRelativeRepositoryFolder(path);

				string outputTo = pProteusReportSettings.OutputTo;
				if (string.IsNullOrEmpty(outputTo))
					outputTo = "screen";


				switch (outputTo)
				{
					case "printer":
						PrintTool tool = new ReportPrintTool(gQSXtraReport.Report);
						tool.Print(pProteusReportSettings.PrinterName);
						break;
					case "mail":
						// The email export options are set on the report, and the PDF is also
						// attached through the MAPI dialog in SendEmail.
						gQSXtraReport.Report.PrintingSystem.ExportOptions.Email.Body = pProteusReportSettings.MailBody;
						gQSXtraReport.Report.ExportOptions.Email.RecipientAddress = pProteusReportSettings.MailRecipientList;
						gQSXtraReport.Report.ExportOptions.Email.Subject = pProteusReportSettings.MailSubject;					
						SendEmail(gQSXtraReport.Report, pTitle + ".pdf", pProteusReportSettings.MailSubject,pProteusReportSettings.MailRecipientList, pProteusReportSettings.MailBody);
						break;
					case "file":						
						// Builds the final file path. "[TITLE]" or "[Title]" becomes the title,
						// and "[Parameter:Name]" becomes that report parameter's value. Characters
						// not allowed in file names are then stripped while backslashes are kept.
						path = path.Replace("[TITLE]", pTitle).Replace("[Title]", pTitle);
						path = ReplaceParameters(path, gQSXtraReport.Report);
						path = GeneralUtil.StripIllegalCharsFromFileName(path, false /*don't strip backslashes */);
						
						String folder = System.IO.Path.GetDirectoryName(path);
						String type = pProteusReportSettings.OutputType;

						try
						{
							// If the folder can't be created, type becomes "NoSuchType". The
							// default case below then shows a preview instead of exporting.
							System.IO.Directory.CreateDirectory(folder);
						}
						catch (Exception ex)
						{
							BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, $"Could not create path ({folder}).  You may not have sufficient rights.", ex);
							type = "NoSuchType";
						}

						try
						{
							// Deletes any existing file first. A file that can't be deleted, for
							// example one held open, also switches to the preview fallback.
							System.IO.File.Delete(path);
						}
						catch (Exception ex)
						{
							BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, $"Could not save report to the dedicated file location ({path}).  File may be opened already.", ex);
							type = "NoSuchType";
						}
						switch (type)
						{
							case "ExportPdf":
								gQSXtraReport.Report.ExportToPdf(path);
								BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(path);
								break;
							case "ExportXls":
								// Sets the process-wide DevExpress export mode to WYSIWYG before
								// the Excel export.
								DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
								gQSXtraReport.Report.ExportToXls(path);
								BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(path);
								break;
							case "ExportXlsx":
								DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
								gQSXtraReport.Report.ExportToXlsx(path);
								BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(path);
								break;
							default:
								gQSXtraReport.Report.ShowPreview();
								break;
						}
						break;
					case "screen":						
						// The preview's save dialog starts in the resolved folder with the
						// resolved file name.
						gQSXtraReport.Report.PrintingSystem.ExportOptions.PrintPreview.DefaultDirectory = System.IO.Path.GetDirectoryName(path);
						gQSXtraReport.Report.PrintingSystem.ExportOptions.PrintPreview.DefaultFileName = System.IO.Path.GetFileName(path);

						var printTool = new PSReportPrintTool(gQSXtraReport.Report, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
						
						// Lays the preview out as PreviewColumns by PreviewRows pages.
						printTool.PreviewForm.PrintControl.SetPageView(pProteusReportSettings.PreviewColumns, pProteusReportSettings.PreviewRows);
						// Adds the PowerPoint export and send commands to this preview form before
						// it is shown.
						PowerpointExportHelper pe = new PowerpointExportHelper(printTool);
						pe.RegisterExportToPowerpoint();
						pe.RegisterSendToPowerepoint();
						printTool.ShowPreview(frmMain.Current , frmMain.Current.LookAndFeel);
						break;
					default:
						gQSXtraReport.Report.ShowPreview();
						break;
				}
			}
			catch (Exception ex)
			{		
				// Logged with the stack trace. The false result makes callers log "ReportControl
				// is null".
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("CreateReport Failed {0}.  Message:{1} ", pProteusReportSettings.ReportDefinitionName, ex.GetCustomExceptionMessage()), ex);
				noError = false;		
			}
			return noError;
		}

		// Report paths are acting funny, therefore, I wrote this replacement method
		private string ReplaceParameters(string pString, PSXtraReport pReport)
		{
			// Lookups scan the unchanged original string, while replacements accumulate in ret.
			// Repeated tokens are all replaced at the first match, and later matches of the same
			// token change nothing.
			string ret = pString;
			string orig = pString;

			int fieldStart = orig.IndexOf("[Parameter:",0);
			int fieldEnd = -1;

			if (fieldStart >= 0)
				fieldEnd = orig.IndexOf("]", fieldStart);

			while (fieldStart >= 0 && fieldEnd>=0)
			{
				// "[Parameter:" is 11 characters long. In "[Parameter:Region]" at index 0, the
				// name starts at 11 and the "]" is at 17, giving Substring(11, 6) = "Region". With
				// Region set to "East", "Out_[Parameter:Region].pdf" becomes "Out_East.pdf".
				string paramToken = orig.Substring(fieldStart+ "[Parameter:".Length ,fieldEnd-(fieldStart + "[Parameter:".Length));
				object param = pReport.Parameters[paramToken].Value;
				// A parameter with a null value is replaced by an empty string.
				if (param == null)
					param = "";
				ret = ret.Replace("[Parameter:"+paramToken+"]", param.ToString());
				
				
				// look for more parameters
				fieldStart = orig.IndexOf("[Parameter:",fieldStart+1);

				// When no further token exists, fieldStart is -1 and the loop ends even though
				// fieldEnd keeps its old value.
				if (fieldStart >= 0)
					fieldEnd = orig.IndexOf("]", fieldStart);

			}
			return ret;
		}
		
		
		/// <summary>
		/// Create a Proteus Based report
		/// </summary>
		/// <param name="pControlValuesXML"></param>
		/// <param name="pProteusReportSettings"></param>
		/// <param name="pTitle"></param>
		private bool CreateReport(XmlDocument pControlValuesXML,ProteusReportSettings pProteusReportSettings, string pTitle)
		{			
			bool noError = true;
			// Set when the tabular helper shows the preview itself and gReport stays null, so the
			// result still counts as success.
			bool clientSidePrintExportErrorNotAppliciable = false;
			

			String reportType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cReportType");
			String graphType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cHistogramType");
			ActiveFilterStringList activeFilterStringList = null;
			try
			{
				List<DataFilter> dataFilterList = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetFilters(this.Workspace);
				// Get the filter string(s)
				if (!ReportLayout.UseActiveFilter)
				{
					DataFilter df = ReportLayout.GetDataFilter(dataFilterList);
					activeFilterStringList = ActiveFilterStringList.Create(df, GetLogSource());
				}
				else // It depends on user modifying the global filter's values in the GUI, user can choose a different filter later
				{				
					activeFilterStringList = this.MainDataSet.ActiveFilterStrings;
				}
					
					

				int pdsTableIndex = pProteusReportSettings.ReportStartIndex;

				// A negative start index falls back to the first table.
				if (pdsTableIndex < 0)
				{
					pdsTableIndex = 0;
				}
							
				PDSTable pdsTable = gMainDataSet.PDSTableList.GetPDSTableByIndex(pdsTableIndex);

				// Collects the workspace's layouts of the report's type so ReportLayout.GetLayout
				// can select the one this layout refers to.
				BRAVEBEX.Proteus.Configuration.UserDataList uds = new BRAVEBEX.Proteus.Configuration.UserDataList();
				PSXtraReport gReport = null;
				
				// Defaults the target on the settings object itself, so callers see "screen"
				// afterwards.
				if (string.IsNullOrEmpty(pProteusReportSettings.OutputTo))
					pProteusReportSettings.OutputTo = "screen";

				string parentFilterText = activeFilterStringList.GetParentFilter(this.gMainDataSet.PDSTableList, pdsTable);
				string filterText = activeFilterStringList.GetFilterText(this.MainDataSet.PDSTableList).Replace("[", "").Replace("]", "");
				bool ganttExpandSubLevels = false;
				bool ganttExpandGroups = false;
				switch (reportType)
				{
					case "tabular":
						
						// A missing value is read as "False", so the Gantt expansion flags default
						// to off.
						ganttExpandSubLevels = Convert.ToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cGanttExpandSubLevels", "False"));
						ganttExpandGroups = Convert.ToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cGanttExpandGroups", "False"));

						List<GridLayout> gridLayouts = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetGridLayouts(Workspace);
						foreach (GridLayout gridLayout in gridLayouts)
							uds.AddUserData(gridLayout);

						
						break;
					case "histogram":
						gReport = CreateHistogramReport(pControlValuesXML, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, pProteusReportSettings, pTitle, activeFilterStringList);
						break;
					case "pivot":
						List<PivotLayout> pivotLayouts = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetPivotLayouts(Workspace);
						foreach (PivotLayout gridLayout in pivotLayouts)
							uds.AddUserData(gridLayout);
						break;
					case "completion":
						List<CompletionReportLayout> completionLayouts = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetCompletionReportLayouts(this.Workspace);
						foreach (CompletionReportLayout compLayout in completionLayouts)
							uds.AddUserData(compLayout);
						break;

				}
				
				switch (reportType)
				{					
					case "tabular":
						GridLayout gridLayout = (GridLayout)ReportLayout.GetLayout(uds);

						if (gridLayout != null)						
						{
							// Screen output for tabular reports is compared case-insensitively.
							// The helper then shows its own preview, and the output switch below
							// is skipped.
							if (pProteusReportSettings.OutputTo.ToLower().CompareTo("screen")== 0)
							{
								GridGanttXtraReportHelper.ShowPreview(GridGanttControl, pdsTable, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, pProteusReportSettings,gridLayout ,pProteusReportSettings.TimeRangeStart, pProteusReportSettings.TimeRangeEnd,ganttExpandSubLevels, ganttExpandGroups,  activeFilterStringList ,pTitle, filterText);
								clientSidePrintExportErrorNotAppliciable = true;
							}
							else
							{								
								gReport = GridGanttXtraReportHelper.CreateReport(GridGanttControl, pdsTable, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, pProteusReportSettings, gridLayout, pProteusReportSettings.TimeRangeStart, pProteusReportSettings.TimeRangeEnd, ganttExpandSubLevels, ganttExpandGroups, activeFilterStringList, pTitle, filterText);
							}							
							
																					
						}
						else
							BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Cannot create Tabular Report {0}.  Missing/Invalid Layout",ReportLayout.Caption));
						break;
					case "pivot":
						
						PivotLayout pivotLayout = (PivotLayout)ReportLayout.GetLayout(uds);
						if (pivotLayout != null)
						{
							// Looks up the pivot layout item for the start table. If there is
							// none, gReport stays null and the method returns false.
							PivotLayoutItem pvli = pivotLayout.FindItem(pdsTableIndex);
							if (pvli != null)
							{
								pdsTable = gMainDataSet.PDSTableList.GetPDSTableByIndex(pdsTableIndex);
								parentFilterText = activeFilterStringList.GetActiveFilterString(pdsTableIndex);
								parentFilterText = activeFilterStringList.GetParentFilter(this.gMainDataSet.PDSTableList, pdsTable);
								// A missing cPivotShowChart value is read as "False".
								bool showChart = Convert.ToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cPivotShowChart", "False"));
								gReport = Proteus.Reporting.PivotXtraReportHelper.CreateReport(pvli, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, this.Workspace, pProteusReportSettings, gMainDataSet.PDSTableList, activeFilterStringList, pTitle, parentFilterText, filterText, true, showChart, GetLogSource());						
							}
						}						
						break;
					case "completion":
						CompletionReportLayout completionLayout = (CompletionReportLayout)ReportLayout.GetLayout(uds);
						if (completionLayout != null)
						{
							// The completion layout's own DataSetIndex replaces the start index
							// from the settings, and a negative value becomes 0.
							pdsTableIndex = completionLayout.DataSetIndex;
							if (pdsTableIndex < 0)
								pdsTableIndex = 0;
							pdsTable = gMainDataSet.PDSTableList.GetPDSTableByIndex(pdsTableIndex);
							parentFilterText = activeFilterStringList.GetParentFilter(this.gMainDataSet.PDSTableList, pdsTable);
							filterText = activeFilterStringList.GetFilterText(this.MainDataSet.PDSTableList).Replace("[", "").Replace("]", ""); // Remove the [ and ] for string comparison
							BlankColumnsAction bca = BlankColumnsAction.NoAction;
							
							try
							{
								// An unknown BlankColumnsAction name is logged, and NoAction is
								// kept.
								bca = (BlankColumnsAction)Enum.Parse(typeof(BlankColumnsAction), completionLayout.BlankColumnsAction);
							}
							catch (Exception)
							{
								BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Completion Report {0}.  Invalid BlankColumnsAction, Using NoAction", ReportLayout.Caption));
							}
							gReport = CompletionXtraReportHelper.CreateReport(completionLayout, this.ReportLayout.GenerateReportHeaderFooter, this.ReportLayout.ReportHeaderFooter, this.Workspace, pProteusReportSettings, gMainDataSet.PDSTableList, activeFilterStringList, pTitle, parentFilterText, filterText, bca, pdsTableIndex);
						}
						break;
				}

				if (gReport != null)
				{

					// Cases here are matched by exact case. Unlike the custom-definition path,
					// file exports write directly to SaveFileFullPath without creating the folder
					// or replacing title and parameter tokens.
					switch (pProteusReportSettings.OutputTo)
					{
						case "printer":
							PrintTool tool = new ReportPrintTool(gReport);
							tool.Print(pProteusReportSettings.PrinterName);
							break;
						case "mail":
							gReport.PrintingSystem.ExportOptions.Email.Body = pProteusReportSettings.MailBody;
							gReport.ExportOptions.Email.RecipientAddress = pProteusReportSettings.MailRecipientList;
							gReport.ExportOptions.Email.Subject = pProteusReportSettings.MailSubject;
							SendEmail(gReport, pTitle + ".pdf", pProteusReportSettings.MailSubject,pProteusReportSettings.MailRecipientList, pProteusReportSettings.MailBody);
							break;
						case "file":
							switch (pProteusReportSettings.OutputType)
							{
								case "ExportPdf":
									gReport.ExportToPdf(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportXls":
									ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
									gReport.ExportToXls(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportXlsx":
									ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
									gReport.ExportToXlsx(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportGraphic":
									gReport.ExportToImage(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportTxt":
									gReport.ExportToText(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportCsv":
									gReport.ExportToCsv(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportMht":
									gReport.ExportToMht(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportRtf":
									gReport.ExportToRtf(pProteusReportSettings.SaveFileFullPath);
									break;
								case "ExportHtm":
									gReport.ExportToHtml(pProteusReportSettings.SaveFileFullPath);
									break;
								default:
									gReport.ShowPreview();
									break;
							}
							break;
						case "screen":
							// On this path the preview's default file name is the full save path.
							gReport.PrintingSystem.ExportOptions.PrintPreview.DefaultFileName = pProteusReportSettings.SaveFileFullPath;
							var printTool = new PSReportPrintTool(gReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
							printTool.PreviewForm.PrintControl.SetPageView(pProteusReportSettings.PreviewColumns, pProteusReportSettings.PreviewRows);
							PowerpointExportHelper pe = new PowerpointExportHelper(printTool);
							pe.RegisterExportToPowerpoint();
							pe.RegisterSendToPowerepoint();
							printTool.ShowPreview();
							break;
						default:
							gReport.ShowPreview();
							break;
					}						
					
				}
				else 
					noError = false;
			}
			catch (Exception ex)
			{
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("CreateReport Failed {0}.  Message:{1} ", pProteusReportSettings.ReportDefinitionName, ex.GetCustomExceptionMessage()));
				noError = false;
			}				

			// Non-short-circuit OR. A handled tabular preview returns true even when gReport was
			// null.
			return noError | clientSidePrintExportErrorNotAppliciable;
		}


		/// <summary>
		/// Selects the histogram layout this report layout refers to and delegates to the main
		/// form's histogram or split-bar control. It returns null and logs when no layout matches.
		/// </summary>
		private Garlevan.Reporting.Designer.PSXtraReport CreateHistogramReport (XmlDocument pControlValuesXML,bool pGenerateReportHeaderFooter, Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, ActiveFilterStringList pActiveFilterStringList)
		{
			BRAVEBEX.Proteus.Configuration.UserDataList uds = new BRAVEBEX.Proteus.Configuration.UserDataList();
			Garlevan.Reporting.Designer.PSXtraReport ret = null;

			string includeRadioSetting = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cHistogramIncludeRadioGroup", "");

			
			List<HistogramLayout> histogramLayouts = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetHistogramLayouts(this.Workspace);
			foreach (HistogramLayout histoLayout in histogramLayouts)
				uds.AddUserData(histoLayout);

			
			HistogramLayout histogramLayout = (HistogramLayout)ReportLayout.GetLayout(uds);
			string filterText = pActiveFilterStringList.GetFilterText(this.MainDataSet.PDSTableList).Replace("[", "").Replace("]", "");
			if (histogramLayout != null)
			{
				// Plain substring checks on the radio setting, so a value containing both words
				// sets both flags.
				bool includeGraph = includeRadioSetting.Contains("Graph");
				bool includeGrid = includeRadioSetting.Contains("Grid");
				String rangeType = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pControlValuesXML, "cTimeRangeType");

				// Only the exact text "Histogram" selects HistogramControl. Any other value uses
				// SplitBarHistogramControl.
				if (histogramLayout.HistogramOrSplit.CompareTo("Histogram") == 0)
				{
					// The last argument is true for every range type except "dynamic".
					ret = this.gMainForm.HistogramControl.CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, pTitle, pActiveFilterStringList, histogramLayout, includeGraph, includeGrid, filterText, rangeType != "dynamic");
				}
				else
				{
					ret = this.gMainForm.SplitBarHistogramControl.CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, pTitle, pActiveFilterStringList, histogramLayout, includeGraph, includeGrid, filterText, rangeType != "dynamic");
				}
			}
			else
				BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, string.Format("Cannot create Histogram Report {0}.  Missing/Invalid Layout", ReportLayout.Caption));
			
			return ret;
		}
		
		/// <summary>
		/// Used as the source for log messages. It returns an empty string when no workspace is
		/// set.
		/// </summary>
		public string GetLogSource()
		{
			if (Workspace != null)
				return Workspace.Title;
			else
				return "";
		}		
	}
}
