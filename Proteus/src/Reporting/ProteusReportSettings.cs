/*
 * Holds the settings for one report output: page settings and watermark, printer and output
 * choices, mail subject, body and recipients, time range, save path, filter and layout references
 * with their objects, and preview grid shape. Both constructors give the watermark the same gray
 * look. The parameterless one creates fresh PrinterPageSettings, while the other stores whatever
 * instance it is given. Apart from IsCustomReport, every property stores and returns its value
 * without checks.
 */
using System;

using DevExpress.XtraLayout;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

using BRAVEBEX.QA;

using Garlevan.Reporting.Designer;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;


namespace Proteus.Reporting
{
	public class ProteusReportSettings
	{
        public PrinterPageSettings PrinterPageSettings { get; set; }

        /// <summary>
        /// The field initializer runs before either constructor body, so both constructors can set
        /// watermark properties straight away. Assigning WaterMark replaces the object and its
        /// styling with it.
        /// </summary>
        private Watermark gWaterMark = new Watermark();

        public Watermark WaterMark
        {
            get { return gWaterMark; }
            set { gWaterMark = value; }
        }

        #region multi-options printer settings
        private string gPrinterName;

        public string PrinterName
        {
            get { return gPrinterName; }
            set { gPrinterName = value; }
        }
        
        private string gOutputTo;

        public string OutputTo
        {
            get { return gOutputTo; }
            set { gOutputTo = value; }
        }

        private string gOutputType;

        public string OutputType
        {
            get { return gOutputType; }
            set { gOutputType = value; }
        }
        #endregion

		private string gReportType;
        public string ReportType
		{
			get { return gReportType; }
			set { gReportType = value; }
		}

        /// <summary>
        /// Is this a custom data printout defined by the user in the Report Designer,
        /// instead of a report written by the software developer?
        /// </summary>
        public bool IsCustomReport
        {
            get 
            {
                // The test ignores case: "Custom" and "CUSTOM" give true, "customized" gives
                // false, and a null or empty report type gives false.
                if (!string.IsNullOrEmpty(gReportType))
                    return gReportType.ToLower().CompareTo("custom") == 0;
                else
                    return false;
            }
        }

        private string gMailBody;
        public string MailBody
        {
            get { return gMailBody; }
            set { gMailBody = value; }
        }

        private string gMailSubject;
        public string MailSubject
        {
            get { return gMailSubject; }
            set { gMailSubject = value; }
        }
        
        private string gMailRecipientList;
        public string MailRecipientList
        {
            get { return gMailRecipientList; }
            set { gMailRecipientList = value; }
        }

        /// <summary>
        /// If this is never assigned, it stays DateTime.MinValue, and so does TimeRangeEnd.
        /// </summary>
        private DateTime gTimeRangeStart;
        public DateTime TimeRangeStart
        {
            get { return gTimeRangeStart; }
            set { gTimeRangeStart = value; }
        }
        
        private DateTime gTimeRangeEnd;
        public DateTime TimeRangeEnd
		{
            get { return gTimeRangeEnd; }
            set { gTimeRangeEnd = value; }
		} 

		private string gSaveFileFullPath;
		public string SaveFileFullPath
		{
			get { return gSaveFileFullPath; }
			set { gSaveFileFullPath = value; }
		}

		private string gFilterRef;
		public string FilterRef
		{
			get { return gFilterRef; }
			set { gFilterRef = value; }
		}

		private string gLayoutRef;
		public string LayoutRef
		{
			get { return gLayoutRef; }
			set { gLayoutRef = value; }
		}

		public int ReportStartIndex { get; set; }

        public DataFilter DataFilter { get; set; }

        public GridLayout GridLayout { get; set; }

		public ProteusReportSettings()
		{
			// The two constructors repeat these watermark values, so a change here must also be
			// made in the other constructor to keep them alike.
			gWaterMark.Text = "P r o t e u s";
			gWaterMark.Font = new System.Drawing.Font("Arial", 32);
            gWaterMark.ForeColor = System.Drawing.Color.Gray;
			gWaterMark.TextTransparency = 150;
			// With ShowBehind false, the watermark is drawn in front of the report content instead
			// of behind it.
			gWaterMark.ShowBehind = false;

            this.PrinterPageSettings = new PrinterPageSettings();
		}

        /// <summary>
        /// The given page settings are stored as they are, with no copy and no null check.
        /// </summary>
        public ProteusReportSettings(PrinterPageSettings pPrinterPageSettings)
        {
            gWaterMark.Text = "P r o t e u s";
            gWaterMark.Font = new System.Drawing.Font("Arial", 32);
            gWaterMark.ForeColor = System.Drawing.Color.Gray;
            gWaterMark.TextTransparency = 150;
            gWaterMark.ShowBehind = false;

            this.PrinterPageSettings = pPrinterPageSettings;
        }
      
        string gReportDefinitionName;
        public string ReportDefinitionName
        {
            get { return gReportDefinitionName; }
            set { gReportDefinitionName = value; }
        }

        /// <summary>
        /// Preview defaults to a grid of one column by one row until the caller sets other values.
        /// </summary>
        int gPreviewColumns = 1;
        public int PreviewColumns
        {
            get { return gPreviewColumns; }
            set { gPreviewColumns = value; }
        }

        int gPreviewRows = 1;
        public int PreviewRows
        {
            get { return gPreviewRows; }
            set { gPreviewRows = value; }
        }

        bool gScaleToPageWidth;
        public bool ScaleToPageWidth
        {
            get { return gScaleToPageWidth; }
            set { gScaleToPageWidth = value; }
        }
	}
}
