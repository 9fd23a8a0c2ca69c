/*
 * A WinForms user control that shows a DevExpress pivot grid in the top split panel and a chart in
 * the bottom panel, with the chart drawing on the pivot grid's chart data. Pivot fields are built
 * from the columns of a DataView taken from a grid view, a PDSTable, a binding source or a
 * PDSGridInfo. Date columns can gain hidden year, quarter, month and week interval fields, and
 * numeric columns get a thousands-separated format. SaveLayout and LoadLayout round-trip a
 * PivotLayoutItem holding the compressed pivot layout, the serialized header-panel values, the
 * splitter percent and the field list geometry. LoadLayout detaches the chart first, restores
 * those parts, syncs the fields with the current source, then lets the splitter check bind the
 * chart again. Double-clicking a cell either runs a configured expression or opens a drill-down
 * viewer filtered by the cell's field values, and editing a cell writes back to the source table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data.Util;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using System.Text.RegularExpressions;

namespace Proteus
{
	public class PivotChartControl : DevExpress.XtraEditors.XtraUserControl
	{
        /// <summary>
        /// Stored split percentage for the chart and grid panels; -1 means SetSplitPercent has not
        /// been called, and in that case a resize leaves the splitter alone.
        /// </summary>
        private int gSplitPercentage = -1;
        /// <summary>
        /// Grid view whose data source supplies the pivot fields and captions; the GridViewSource
        /// setter ignores null, so once set it cannot be cleared through the property.
        /// </summary>
        private GridView gGridViewSource;
        /// <summary>
        /// Object handed to the chart's DataSource whenever the chart panel is tall enough; the
        /// constructor sets it to the pivot grid.
        /// </summary>
        private Object gChartSource;
        /// <summary>
        /// Cursor saved by SetWaitCursor; null means no wait cursor is pending.
        /// </summary>
        private Cursor gDefaultCursor;

        /// <summary>
        /// Semicolon-separated PivotGroupInterval names, matched by position with the captions in
        /// the next field; AddGroupIntervalFieldsForDateField indexes the caption list with the
        /// interval index, so the caption list needs at least as many entries.
        /// </summary>
        private String gPivotGroupIntervalTypes;
        private String gPivotGroupIntervalTypeCaptions;

        /// <summary>
        /// Expression run on a cell double click after its [ROWINDEX] and [COLUMNINDEX]
        /// placeholders are replaced; when empty, the double click opens a drill-down viewer
        /// instead.
        /// </summary>
        private string gDoubleClickExpression;

        #region private Controls
        private DevExpress.XtraEditors.CheckEdit ceShowRowGrandTotals;
        private QSPivotGridControl pivotGridControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraCharts.ChartControl cChart;
        private DevExpress.XtraEditors.CheckEdit ceShowColumnGrandTotals;
        private DevExpress.XtraEditors.PanelControl paddingPanel;
        private DevExpress.XtraEditors.CheckEdit ceSelectionOnly;
        private DevExpress.XtraEditors.CheckEdit ceChartDataVertical;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit checkShowPointLabels;
        private DevExpress.XtraEditors.PanelControl cPanelControl;
        private DevExpress.XtraEditors.ComboBoxEdit comboChartType;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem gChangeToGridViewBarButtonItem;
        private BarButtonItem gTogglePivotGanttModeBarButtonItem;
        private PopupMenu gPopupMenu;
        private Button gBtnExportToXls;
        private DevExpress.Utils.ToolTipController cToolTip;
        private Button gBtnExportChart;
        private PrintingSystem printingSystem1;
        private DevExpress.XtraEditors.CheckEdit checkShowAllFields;
        private ImageList imgListButtons;

        private System.ComponentModel.IContainer components;
		#endregion private Controls


        public PivotChartControl()
        {
            InitializeComponent();
            gChartSource = pivotGridControl1;
            // Date fields get these interval fields, paired by position with their captions; the chart type combo offers every view type.
            gPivotGroupIntervalTypes = "DateYear;DateQuarter;DateMonth;DateWeekOfYear";
            gPivotGroupIntervalTypeCaptions = "Year;Quarter;Month;Week";
            // The combo holds boxed ViewType values, so comboChartType_SelectedIndexChanged can
            // cast SelectedItem straight back to ViewType; this selection replaces the "Bar" text
            // set by the designer with the enum value.
            comboChartType.Properties.Items.AddRange(Enum.GetValues(typeof(ViewType)));
            comboChartType.SelectedItem = ViewType.Bar;
        }

        #region Properties
        public BRAVEBEX.Proteus.Configuration.Workspace Workspace { get; set; }
        /// <summary>
        /// Read by pivotGridControl1_CellDoubleClick on every double click, so a change takes
        /// effect on the next click.
        /// </summary>
        public string DoubleClickExpression { get { return gDoubleClickExpression; } set { gDoubleClickExpression = value;} }
        public BRAVEBEX.Proteus.Data.Data.PDSTableList PDSTableList { get; set; }
        /// <summary>
        /// Only Init sets this.
        /// </summary>
        public BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList ActiveFilterStrings { get; private set; }
        /// <summary>
        /// Kept so RestorePivotGridLayout can assign it to the pivot grid's header and value images
        /// again after a layout restore.
        /// </summary>
        public ImageList ImageList { get; set; }

        public QSPivotGridControl PivotGridControl { get { return this.pivotGridControl1; } }
        public Object GetCellValue(Object pColumnValue, Object pRowValue, String pValueField, Object pValueIfNotFound)
        {
            // Forwards to the pivot grid's five-argument GetCellValue, passing true as the last
            // argument.
            return PivotGridControl.GetCellValue(pColumnValue, pRowValue, pValueField, pValueIfNotFound, true);
        }
        public ChartControl ChartControl { get { return this.cChart; } }
        /// <summary>
        /// A null assignment is ignored, so the previous grid view stays in use.
        /// </summary>
        public GridView GridViewSource { get { return gGridViewSource; } set { if( value != null) gGridViewSource = value; } }
        #endregion Properties



        //************************************************
        #region Wait Cursors
        //************************************************
        protected void SetWaitCursor()
        {
            // Only the first call records the cursor, so repeated calls keep the original and a
            // single RestoreWaitCursor returns to it.
            if (gDefaultCursor == null)
                gDefaultCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        protected void RestoreWaitCursor()
        {
            // Does nothing when no cursor was saved; clearing the field lets the next
            // SetWaitCursor capture a fresh cursor.
            if (gDefaultCursor != null)
            {
                Cursor.Current = gDefaultCursor;
                gDefaultCursor = null;
            }
        }
        #endregion Wait Cursors

        #region Header Panel
        public void HideHeaderPanel()
        {           
            // The padding strip is hidden together with the header so no empty gap is left above
            // the grid.
            this.cPanelControl.Visible = false;
            this.paddingPanel.Visible = false;
        }
        public void ShowHeaderPanel()
		{
			this.cPanelControl.Visible = true;
            this.paddingPanel.Visible = true;
		}
        #endregion Header Panel

        //************************************************
        #region Control Creation
		//************************************************
        private void AddGroupIntervalFieldsForDateField(PivotGridField pPivotGridField)
        {
            // For each interval name i, a hidden column-area field is added on the same FieldName
            // with the GroupInterval parsed case-insensitively. For a base caption "Order Date",
            // this yields captions such as "Order Date_Year" and names such as "Pivot_Order
            // Date_Year". Because those names end with the interval caption and not with
            // FieldName, GetFieldFilterList and GetPivotCellRawValueList can tell interval fields
            // from base fields.
            String[] avarGroupIntervals = gPivotGroupIntervalTypes.Split(';');
            String[] avarIntervalCaptions = gPivotGroupIntervalTypeCaptions.Split(';');
            for (int i = 0; i < avarGroupIntervals.Length; i++)
            {
                String pivotGroupIntervalType = avarGroupIntervals[i];
                String caption = pPivotGridField.Caption;
                // Falls back to the column name so the interval caption and name are never just
                // "_Year" and "Pivot__Year".
                if (string.IsNullOrEmpty(caption))
                    caption = pPivotGridField.FieldName;
                PivotGridField pivotGridField = new PivotGridField(pPivotGridField.FieldName, PivotArea.ColumnArea);
                // Enum.Parse throws ArgumentException for a name that is not a PivotGroupInterval
                // member, and that stops the whole field build.
                pivotGridField.GroupInterval = (PivotGroupInterval)System.Enum.Parse(typeof(PivotGroupInterval), pivotGroupIntervalType, true);
                pivotGridField.Caption = caption + "_" + avarIntervalCaptions[i];
                pivotGridField.Name = "Pivot_" + pivotGridField.Caption;
                pivotGridField.Visible = false;

                pivotGridControl1.Fields.Add(pivotGridField);
            }
        }
		public String GetPivotGridLayout()
		{
         // Saves the full pivot layout, including data settings, to a memory stream, reads it back
         // as text and compresses it with Base64Compressor. Any failure is logged and "" is
         // returned, and RestorePivotGridLayout treats "" as nothing to restore.
         String layout = "";
         System.IO.MemoryStream stream = new System.IO.MemoryStream(); 

         // Options and data settings are stored along with field placement, so a FullLayout
         // restore can bring them back.
         PivotGridControl.OptionsLayout.StoreAllOptions = true;
         PivotGridControl.OptionsLayout.StoreDataSettings = true;
         try
         {
             PivotGridControl.SaveLayoutToStream(stream);
             // SaveLayoutToStream leaves the position at the end, so the stream is rewound before
             // the reader reads it; without this, ReadToEnd would return an empty string.
             stream.Seek(0, SeekOrigin.Begin);
             StreamReader reader = new System.IO.StreamReader(stream);
             String tmpLayout = reader.ReadToEnd();
             stream.Close();
             layout = Base64Compressor.Compress(tmpLayout);
         }
         catch( Exception ex )
         {
             string target = GetLogSource();
             Log.AddLogMessage(target, LogInfoType.ERROR, "GetPivotGridLayout Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
             layout = "";
         }

         return layout;
      }

      /// <summary>
      /// Returns true if it worked
      /// </summary>
      public bool RestorePivotGridLayout(string pCompressedLayoutXML)
      {
          bool restored = false;
          // Null or empty input returns false without touching the grid.
          if (string.IsNullOrEmpty(pCompressedLayoutXML) == false)
          {
             // Reverses the compression done in GetPivotGridLayout; this runs before the try, so a
             // decompression exception reaches the caller instead of being logged.
             string layoutWithoutCompression = Base64Compressor.Decompress(pCompressedLayoutXML);
             MemoryStream stream = new MemoryStream();
             StreamWriter writer = new StreamWriter(stream, System.Text.UTF8Encoding.UTF8);
             writer.Write(layoutWithoutCompression);
             // The flush pushes the buffered text into the stream, and the rewind on the next line
             // lets RestoreLayoutFromStream read it from the start.
             writer.Flush();

             stream.Position = 0;


             try
             {
                 // The inner finally always ends the update and resumes layout, even when the
                 // restore throws; the outer catch then logs the error and the method returns
                 // false.
                 this.PivotGridControl.SuspendLayout();
                 this.PivotGridControl.BeginUpdate();
                 try
                 {
                     PivotGridControl.RestoreLayoutFromStream(stream, DevExpress.Utils.OptionsLayoutBase.FullLayout);

                     // Image lists are assigned again after the restore so header and value images
                     // keep using the list passed to Init.
                     if (ImageList != null)
                     {
                         this.PivotGridControl.HeaderImages = ImageList;
                         this.PivotGridControl.ValueImages = ImageList;
                     }
                 }
                 finally
                 {
                     this.PivotGridControl.EndUpdate();
                     this.PivotGridControl.ResumeLayout();
                 }
                 // Runs only after a successful restore, so editors are attached to the fields the
                 // restored layout defines.
                 SetColumnEditorControls();
                 restored = true;
             }
             catch (Exception ex)
             {
                 Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.ERROR, "Restore Pivot Layout Failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
             }
             finally
             {
                 stream.Close();
             }
          }
          return restored;
      }

      #region Pivot Grid specific behaviors
      private void SetNumericCustomFormat(PivotGridField pPivotFld, String pFormatString)
      {
         // Cell values and total values get the same custom format, so totals display like the
         // cells; for example, "{0:n0}" shows 1234.5 as "1,235" under an English culture.
         pPivotFld.CellFormat.FormatString = pFormatString;
         pPivotFld.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;     // Change to Custom Format

         pPivotFld.TotalValueFormat.FormatString = pFormatString;
         pPivotFld.TotalValueFormat.FormatType = DevExpress.Utils.FormatType.Custom;     // Change to Custom Format
      }

      private void checkShowAllFields_CheckedChanged(object sender, EventArgs e)
      {
          // Rebuilds all fields from the stored grid view using the workspace's date setting;
          // Workspace must be set before the check box changes.
          SetFieldList(gGridViewSource, Workspace.PivotMultiplyDateFields);
      }

      public void SetFieldList(GridView pGridView)
      {
		  // Interval fields are always added for date columns in this overload.
		  SetFieldList(pGridView, true);
      }

      private DataView GetTopLevelDataView(GridView pGridView)
      {
          // Only a DataView or a PDSTable data source produces a view; any other source, such as a
          // binding source, returns null.
          DataView result = null;

          if (pGridView.GridControl.DataSource is DataView)
              result = (DataView)pGridView.GridControl.DataSource;
          else if (pGridView.GridControl.DataSource is PDSTable )
              result = ((PDSTable)pGridView.GridControl.DataSource).DefaultView;

          return result;
      }

      public void SetFieldList(GridView pGridView, bool pMultiplyDateFields)
		{
         // Clears every existing field and adds one hidden column-area field per table column,
         // with AreaIndex numbered 0, 1, 2 and so on in column order. The pivot grid takes the
         // grid's data source only when it has none yet.
         if( pGridView == null )
            return;

         if( pivotGridControl1.DataSource == null )
            pivotGridControl1.DataSource = pGridView.GridControl.DataSource;

         DataView pDataView = GetTopLevelDataView(pGridView);
         // When no DataView can be found, the method returns without changing the fields, though
         // the pivot grid may already have taken the grid's data source.
         if( pDataView == null ) 
            return;

         this.pivotGridControl1.SuspendLayout();
	      // Keep the control invisible till this loop is running.
	      pivotGridControl1.BeginUpdate();

         // Remove the Wizard created fields
         pivotGridControl1.Fields.Clear();

         int areaIndex = 0;
         foreach( DataColumn pDCol in pDataView.Table.Columns )
         {

            PivotGridField pPivotFld = new PivotGridField();
            pPivotFld.Area = PivotArea.ColumnArea;
            pPivotFld.AreaIndex = areaIndex++;
            pPivotFld.Caption = pDCol.Caption;
            if (string.IsNullOrEmpty(pPivotFld.Caption))
                pPivotFld.Caption = pDCol.ColumnName;
            pPivotFld.FieldName = pDCol.ColumnName;
            pPivotFld.Name = "Pivot_" + pDCol.ColumnName;
            pPivotFld.UnboundFieldName = pDCol.ColumnName;
            pPivotFld.Visible = false;

            // A matching grid column supplies its display caption, which takes precedence over the
            // DataTable caption.
            GridColumn gridColumn = pGridView.Columns.ColumnByFieldName(pDCol.ColumnName);
            if (gridColumn != null)
            {
                pPivotFld.Caption = gridColumn.GetTextCaption();
            }

            // The & operator evaluates both sides, but with bool operands the result equals &&. A
            // DateTime column gets interval fields only when pMultiplyDateFields is true, and then
            // no numeric format. The numeric test matches type names such as "System.Decimal",
            // "System.Int32" and "System.Double"; Int64 or Single columns keep the default format.
            // The interval fields go into the collection before their base field.
            if (pDCol.DataType == typeof(System.DateTime) & pMultiplyDateFields)
               AddGroupIntervalFieldsForDateField(pPivotFld);
            else if (Regex.Match(pDCol.DataType.ToString(), "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success )
               SetNumericCustomFormat(pPivotFld, "{0:n0}");

            pPivotFld.Options.ShowInCustomizationForm = true;

            PivotGridControl.Fields.Add(pPivotFld);
         }

		   pivotGridControl1.EndUpdate();
         this.pivotGridControl1.ResumeLayout();
      }

      public void SetFieldList(bool pMultiplyDateFields)
      {
         // Works from the pivot grid's own data source, so it also accepts a QSBindingSource,
         // whose PDSTable view is used; any other source leaves the fields unchanged. No grid view
         // is involved, so captions come only from the DataTable.
         object pDataSource = pivotGridControl1.DataSource;
         DataView dataView = null; 
         if( pDataSource is DataView )
            dataView = (DataView)pDataSource;
         else if( pDataSource is PDSTable )
            dataView = ((PDSTable)pDataSource).DefaultView;
         else if( pDataSource is QSBindingSource )
            dataView = ((QSBindingSource)pDataSource).PDSTable.DefaultView;
         else
            return;


         this.pivotGridControl1.SuspendLayout();
         // Keep the control invisible till this loop is running.
         pivotGridControl1.BeginUpdate();

         // Remove the Wizard created fields
         pivotGridControl1.Fields.Clear();

         int areaIndex = 0;
         foreach( DataColumn pDCol in dataView.Table.Columns )
         {
            PivotGridField pPivotFld = new PivotGridField();
            pPivotFld.Area = PivotArea.ColumnArea;
            pPivotFld.AreaIndex = areaIndex++;
            pPivotFld.Caption = pDCol.Caption;
            if (string.IsNullOrEmpty(pPivotFld.Caption))
                pPivotFld.Caption = pDCol.ColumnName;
            pPivotFld.FieldName = pDCol.ColumnName;
            pPivotFld.Name = "Pivot_" + pDCol.ColumnName;
            pPivotFld.UnboundFieldName = pDCol.ColumnName;
            pPivotFld.Visible = false;

            if (pDCol.DataType == typeof(System.DateTime) & pMultiplyDateFields)
               AddGroupIntervalFieldsForDateField(pPivotFld);
            else if (Regex.Match(pDCol.DataType.ToString(), "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success)
               SetNumericCustomFormat(pPivotFld, "{0:n0}");

            pPivotFld.Options.ShowInCustomizationForm = true;

            PivotGridControl.Fields.Add(pPivotFld);
         }

         pivotGridControl1.EndUpdate();
         this.pivotGridControl1.ResumeLayout();
      }

      /// <summary>
      /// ImageList is passed to Pivot's HeaderImages Property.  This is used for 
      ///    displaying chosen images based on data that is bound to Pivot.
      /// </summary>
      public void Init(PDSTableList pPDSTableList, ActiveFilterStringList pActiveFilterStrings, ImageList pImageList)
      {
          // Stores the tables, filter strings and image list. The image lists are applied at once
          // and again after each layout restore.
          this.PDSTableList = pPDSTableList;
          this.ActiveFilterStrings = pActiveFilterStrings;
          this.ImageList = pImageList;

          if (ImageList != null)
          {
              this.PivotGridControl.HeaderImages = ImageList;
              this.PivotGridControl.ValueImages = ImageList;
          }
      }
      private void SyncPivotChartToPivotControls()
      {
         // Copies all four chart-option check boxes onto the pivot grid's chart data options in
         // one step; each check box handler below sets just its own option.
         pivotGridControl1.OptionsChartDataSource.ProvideDataByColumns = ceChartDataVertical.Checked;
         pivotGridControl1.OptionsChartDataSource.SelectionOnly = ceSelectionOnly.Checked;
         pivotGridControl1.OptionsChartDataSource.ProvideColumnGrandTotals = ceShowColumnGrandTotals.Checked;
         pivotGridControl1.OptionsChartDataSource.ProvideRowGrandTotals = ceShowRowGrandTotals.Checked;
      }

      public void SetChartToGridSplitPercent(int pSplitPercent)
      {
         // Converts a percentage into a splitter position using integer division; for example, a
         // height of 622 and 50 percent gives 311.
         splitContainerControl1.SplitterPosition =(splitContainerControl1.Height * pSplitPercent)/100;        
      }

      public string GetSerializedControlValues()
      {
          // The "x" passed here is the same value set as Tag on the chart-option check boxes and
          // the chart type combo.
          return XMLSerialization.SerializeFormToXML(this, "x").InnerXml;
      }

      public bool SetControlValuesFromSerializedString(String pConttrolValuesXml)
      {
          // Returns false for empty input and for any parse or apply error, which is logged as a
          // warning. The chart type handler runs in every case, so the series view follows
          // whatever the combo holds afterwards.
          bool success = false;

          try
          {
              if (!string.IsNullOrEmpty(pConttrolValuesXml))
              {
                  XmlDocument doc = new XmlDocument();
                  doc.LoadXml(pConttrolValuesXml);
                  XMLSerialization.SetFormControlsFromXML(this, doc);
                  success = true;
              }
          }
          catch (Exception ex)
          {
              Log.AddLogMessage(GetLogSource(), LogInfoType.WARNING, "Pivot, SetControlValuesFromSerializedString Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
              
          }

          comboChartType_SelectedIndexChanged(null, null);

          return success;
      }
      #endregion Pivot Grid specific behaviors




      //******************
      #region Chart related control behaviors
      private void comboChartType_SelectedIndexChanged(object sender, EventArgs e)
      {
          // The cast expects SelectedItem to be a ViewType value; ChangeView replaces the view of
          // the series template used for every generated series.
          this.cChart.SeriesTemplate.ChangeView((DevExpress.XtraCharts.ViewType)comboChartType.SelectedItem);

          // Only 3D diagrams get mouse rotation, zooming and scrolling.
          if (cChart.Diagram is Diagram3D)
          {
              Diagram3D diagram = (Diagram3D)cChart.Diagram;
              diagram.RuntimeRotation = true;
              diagram.RuntimeZooming = true;
              diagram.RuntimeScrolling = true;
          }
      }

      private void checkShowPointLabels_CheckedChanged(object sender, EventArgs e)
      {
         // Maps the check box onto DefaultBoolean explicitly, so labels are never left at Default.
         cChart.SeriesTemplate.LabelsVisibility = checkShowPointLabels.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
      }

      private void ceChartDataVertical_CheckedChanged(object sender, EventArgs e)
      {
		   // Each of these check box handlers sets one OptionsChartDataSource property of the
		   // pivot grid; the chart picks up the change through its data source.
		   this.pivotGridControl1.OptionsChartDataSource.ProvideDataByColumns = ceChartDataVertical.Checked;
      }

      private void ceSelectionOnly_CheckedChanged(object sender, EventArgs e)
      {
		   this.pivotGridControl1.OptionsChartDataSource.SelectionOnly = ceSelectionOnly.Checked;
      }

      private void ceShowColumnGrandTotals_CheckedChanged(object sender, EventArgs e)
      {
		   this.pivotGridControl1.OptionsChartDataSource.ProvideColumnGrandTotals = ceShowColumnGrandTotals.Checked;
      }

      private void ceShowRowGrandTotals_CheckedChanged(object sender, EventArgs e)
      {
		   this.pivotGridControl1.OptionsChartDataSource.ProvideRowGrandTotals = ceShowRowGrandTotals.Checked;
      }
      

      private void vExportToXLSMenuItem_Click(object sender, EventArgs e)
      {
          // An empty temp file name skips the export without any message. DefaultExportType is a
          // static setting, so each export handler sets it just before exporting; this button uses
          // WYSIWYG.
          string tempFileName = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_PivotExport_{0}.xlsx");
         try
         {
            if (tempFileName != "")
            {
                DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
                pivotGridControl1.ExportToXlsx(tempFileName, TextExportMode.Value );
                GeneralUtil.OpenFile(tempFileName, true);
            }
         }
         catch( Exception ex)
         {
             System.Windows.Forms.MessageBox.Show("Error occurred when exporting file to Excel.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex), "Error when exporting to Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }
      private void ExportGridToPdf(string pTitle)
      {
          // Two Yes/No/Cancel prompts: Cancel on either returns before the wait cursor is set, and
          // No leaves that part out of the preview.
          DialogResult dialogResult = MessageBox.Show(this, "Include Grid?", "Include what in Preview?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
          if (dialogResult == DialogResult.Cancel)
              return;

          DialogResult dialogResultChart = MessageBox.Show(this, "Include Chart?", "Include what in Preview?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
          if (dialogResultChart == DialogResult.Cancel)
              return;

          bool includeGrid = dialogResult == DialogResult.Yes;
          bool includeChart = dialogResultChart == DialogResult.Yes;


          SetWaitCursor();

          string filterString = "";
          // Only a DataView source supplies its RowFilter; other sources pass "", and the same
          // string is given twice to ShowPreview.
          if (this.PivotGridControl.DataSource is DataView)
          {
              filterString = ((DataView)this.PivotGridControl.DataSource).RowFilter;
          }

          // Workspace must be set, since its printer settings and header/footer feed the report.
          Proteus.Reporting.ProteusReportSettings settings = new Proteus.Reporting.ProteusReportSettings(Workspace.PrinterPageSettings);
         Proteus.Reporting.PivotXtraReportHelper.ShowPreview(this, true, Workspace.ReportHeaderFooter, settings, pTitle,
             filterString, filterString, includeGrid, includeChart, GetLogSource());

         RestoreWaitCursor();
      }

      private void vExportChartMenuItem_Click(object sender, EventArgs e)
      {
         // Pivot has built-in 'chart' meaning graph.  This is why the word 'Chart' is used
         ExportGridToPdf("Pivot Chart");
      }

      #endregion Chart related control behaviors



      //****************************************
      #region Resize/Areas
      //****************************************
      private void PivotChartControl_Resize(object sender, EventArgs e)
      {
          // Reapplies the stored percentage so the split keeps its proportion as the control grows
          // or shrinks.
          if (gSplitPercentage != -1)
              Proteus.Util.GeneralUtil.SetSplitPercentVertical(splitContainerControl1, gSplitPercentage);
          this.PivotGridControl.Refresh();
      }

      public int GetSplitPercent()
      {
         // GetSplitPercent is also read by SetDataSource() to decide whether the chart stays
         // bound.
         int result = Proteus.Util.GeneralUtil.GetSplitPercentVertical(splitContainerControl1);
         return result;
      }

      public void SetSplitPercent(int pSplitPercentage)
      {
         // The value is stored so later resizes keep applying it.
         gSplitPercentage = pSplitPercentage;
         Proteus.Util.GeneralUtil.SetSplitPercentVertical( splitContainerControl1, pSplitPercentage );
      }

      public void SetColumnEditorControls()
      {
          foreach (PivotGridField pivotField in PivotGridControl.Fields)
          {
              // A field takes part only when its UnboundExpression starts with "'CONTROLTYPE:".
              // The text between the first and second colon, with quotes removed and trimmed,
              // becomes the editor argument; "'CONTROLTYPE:Combo'" gives "Combo", and anything
              // after a second colon is dropped. Only the assignment is inside the try, so an
              // exception from creating the editor leaves this method.
              if (pivotField.UnboundExpression.StartsWith("'CONTROLTYPE:"))
              {
                  string unboundExpression = pivotField.UnboundExpression.Split(":".ToCharArray())[1].Replace("'", "").Trim();


                  DevExpress.XtraEditors.Repository.RepositoryItem repositoryItem = BRAVEBEX.Proteus.Controls.CreateControls.CreateRepositoryItemEditorControl(pivotField, unboundExpression, null, null, null);

                  try
                  {
                      pivotField.FieldEdit = repositoryItem;
                  }
                  catch (Exception ex)
                  {
                      Log.AddLogMessage(LogInfoType.ERROR, string.Format("Error when creating editor in Pivot Control for column '{0}' (Attributes: '{1}'. Error Message: {2}",
                          pivotField.FieldName, unboundExpression, GeneralUtil.GetCustomExceptionMessage(ex)));
                  }
              }
          }
      }

      public bool LoadLayout(PivotLayoutItem pPivotLayoutItem)
      {
          bool success = false;
          bool pivotGridLayoutRestored = false;

          // Unbinding the chart first means it does not redraw while the layout and fields change;
          // the splitter handler at the end binds it again if the chart panel is large enough.
          SetDataSource(null);

          // Control values and the pivot layout are restored independently, and the split, the
          // field sync and the field list geometry are applied even when either fails.
          success = SetControlValuesFromSerializedString(pPivotLayoutItem.ControlSettings);
          pivotGridLayoutRestored = RestorePivotGridLayout(pPivotLayoutItem.Layout);
          this.SetSplitPercent(pPivotLayoutItem.GridVsChartSplitterPercent);
          // Adds fields for new source columns and drops fields whose column is gone, so a layout
          // saved against an older table still matches the current one.
          SyncFieldsWithDataSource();

          this.PivotGridControl.FieldListLocation = pPivotLayoutItem.FieldListLocation;
          this.PivotGridControl.FieldListHeight = pPivotLayoutItem.FieldListHeight;
          this.PivotGridControl.FieldListWidth = pPivotLayoutItem.FieldListWidth;
          // Caps the chart at 100 generated series whatever the loaded layout held.
          this.PivotGridControl.OptionsChartDataSource.MaxAllowedSeriesCount = 100;
          splitContainerControl1_SplitterPositionChanged(null, null);
          // True only when both the control values and the pivot layout were restored.
          return (success && pivotGridLayoutRestored);
      }

      public bool SaveLayout(PivotLayoutItem pPivotLayoutItem)
      {
          // Always returns true. Empty layout text from a failed GetPivotGridLayout is still
          // stored.
          bool success = true;
          pPivotLayoutItem.Layout = GetPivotGridLayout(); 
          pPivotLayoutItem.ControlSettings = GetSerializedControlValues();
          pPivotLayoutItem.GridVsChartSplitterPercent = GetSplitPercent();
          // Field list size and location are saved only while the customization form exists;
          // otherwise the item keeps its earlier values.
          if (PivotGridControl.CustomizationForm != null)
          {
              pPivotLayoutItem.FieldListHeight = PivotGridControl.CustomizationForm.Height;
              pPivotLayoutItem.FieldListWidth = PivotGridControl.CustomizationForm.Width;
              pPivotLayoutItem.FieldListLocation = PivotGridControl.CustomizationForm.Location;
          }

          // The dataset index comes from the grid source's PDSTable when a grid view is set.
          // Otherwise it is read from the chart's data source, which holds the pivot grid only
          // while the chart is bound, so with the chart panel collapsed the item's index is left
          // as it was.
          if (gGridViewSource != null)
          {
              DataView dataView = GetTopLevelDataView(gGridViewSource);
              if (dataView != null && dataView.Table is BRAVEBEX.Proteus.Data.Data.PDSTable)
              {
                  pPivotLayoutItem.DataSetIndex = ((PDSTable)dataView.Table).Index;                  
              }
          }
          else if (ChartControl != null && ChartControl.DataSource is QSPivotGridControl )
          {
              QSPivotGridControl control = ((QSPivotGridControl)ChartControl.DataSource);
              pPivotLayoutItem.DataSetIndex = control.PDSTable.Index;
          }

          return success;
      }

      /// <returns>Returns the number of fields added to the DataSource</returns>
      public int AddFieldsInDataSource(GridView pGridView, bool pMultiplyDateFields)
      {
          int fieldCount = 0;

          // The pivot grid takes the grid's data source only when it has none. The view is taken
          // first from a PDSGridInfo in the grid view's Tag, then from a DataView or PDSTable data
          // source; anything else returns 0.
          if (pGridView == null)
              return 0;

          if (pivotGridControl1.DataSource == null)
              pivotGridControl1.DataSource = pGridView.GridControl.DataSource;

          DataView dataView = null;

          if (pGridView.Tag is Proteus.Data.PDSGridInfo)
              dataView = ((Proteus.Data.PDSGridInfo)pGridView.Tag).DataTable.DefaultView;

          else if (pGridView.GridControl.DataSource is DataView)
              dataView = (DataView)pGridView.GridControl.DataSource;

          else if (pGridView.GridControl.DataSource is PDSTable)
              dataView = ((PDSTable)pGridView.GridControl.DataSource).DefaultView;

          else
              return 0;

          fieldCount = AddFieldsFromDataView(dataView, pGridView, pMultiplyDateFields);

          return fieldCount;
      }

      /// <returns>Returns the number of fields added to the DataSource</returns>
      public int AddFieldsFromDataView(DataView pDataView, GridView pGridView, bool pMultiplyDateFields)
      {
          int fieldCount = 0;

          // Unlike SetFieldList, nothing is cleared: only columns without an existing field are
          // added, so fields from a restored layout keep their areas and settings.
          this.pivotGridControl1.SuspendLayout();
          // Keep the control invisible till this loop is running.
          pivotGridControl1.BeginUpdate();


          foreach (DataColumn pDCol in pDataView.Table.Columns)
          {
              string fieldName = "Pivot_" + pDCol.ColumnName;
              // The lookup uses the column name, which every field built here also gets as
              // FieldName.
              if (pivotGridControl1.Fields[pDCol.ColumnName] == null) //  Since ColumnName == FieldName, it must be unique.
              {
                  PivotGridField pPivotFld = new PivotGridField();
                  pPivotFld.Area = PivotArea.ColumnArea;
                  // New fields are placed after all existing ones by using the current field count
                  // as AreaIndex.
                  pPivotFld.AreaIndex = pivotGridControl1.Fields.Count;
                  pPivotFld.Caption = pDCol.Caption;
                  if (string.IsNullOrEmpty(pPivotFld.Caption))
                      pPivotFld.Caption = pDCol.ColumnName;
                  pPivotFld.FieldName = pDCol.ColumnName;
                  pPivotFld.Name = fieldName;
                  pPivotFld.UnboundFieldName = pDCol.ColumnName;
                  pPivotFld.Visible = false;

                  // pGridView may be null, as when called from SyncFieldsWithDataSource(object);
                  // captions then come only from the DataTable.
                  if (pGridView != null)
                  {
                      GridColumn gridColumn = pGridView.Columns.ColumnByFieldName(pDCol.ColumnName);
                      if (gridColumn != null)
                      {
                          pPivotFld.Caption = gridColumn.GetTextCaption();
                      }
                  }

                  if (pDCol.DataType == typeof(System.DateTime) & pMultiplyDateFields)
                      AddGroupIntervalFieldsForDateField(pPivotFld);
                  else if (Regex.Match(pDCol.DataType.ToString(), "Decimal|Int32|Double", RegexOptions.IgnoreCase).Success)
                      SetNumericCustomFormat(pPivotFld, "{0:n0}");

                  pPivotFld.Options.ShowInCustomizationForm = true;

                  PivotGridControl.Fields.Add(pPivotFld);
                  // Only base fields are counted; for example, a table with three columns, one
                  // already present and one a DateTime with multiplying on, returns 2 while adding
                  // 6 fields.
                  fieldCount++;
              }
          }

          pivotGridControl1.EndUpdate();
          this.pivotGridControl1.ResumeLayout();

          return fieldCount;
      }

      public int RemoveFieldsNotInDataSource(GridView pGridView)
      {
          int fieldCount = 0;

          if (pGridView == null)
              return 0;

          DataView dataView = null;

          // The view is picked in the same order as in AddFieldsInDataSource: the Tag's
          // PDSGridInfo, then a DataView, then a PDSTable.
          if (pGridView.Tag is Proteus.Data.PDSGridInfo)
              dataView = ((Proteus.Data.PDSGridInfo)pGridView.Tag).DataTable.DefaultView;

          else if (pGridView.GridControl.DataSource is DataView)
              dataView = (DataView)pGridView.GridControl.DataSource;

          else if (pGridView.GridControl.DataSource is PDSTable)
              dataView = ((PDSTable)pGridView.GridControl.DataSource).DefaultView;

          else
              return 0;

          RemoveFieldsNotInDataView(dataView);
          return fieldCount;
      }

      public int RemoveFieldsNotInDataView(DataView pDataView)
      {
          int fieldCount = 0;

          this.pivotGridControl1.SuspendLayout();
          // Keep the control invisible till this loop is running.
          pivotGridControl1.BeginUpdate();

          // Walks backwards so RemoveAt does not shift the fields not yet visited. Interval fields
          // share their date column's FieldName, so they are kept or removed with it.
          for (int i = pivotGridControl1.Fields.Count - 1; i >= 0; i--)
          {
              PivotGridField pivotField = pivotGridControl1.Fields[i];
              if (QSSQL.FindColumnByFieldName(pDataView.Table.Columns, pivotField.FieldName) == null)
                  pivotGridControl1.Fields.RemoveAt(i);
          }

          pivotGridControl1.EndUpdate();
          this.pivotGridControl1.ResumeLayout();

          return fieldCount;
      }

      public int SyncFieldsWithDataSource(object pDataSource)
      {
          int fieldCount = 0;

          DataView dataView = null;

          // Accepts a PDSGridInfo, a DataView or a PDSTable; any other object, or a missing
          // Workspace, leaves the fields unchanged and returns 0.
          if (pDataSource is Proteus.Data.PDSGridInfo)
              dataView = ((Proteus.Data.PDSGridInfo)pDataSource).DataTable.DefaultView;

          else if (pDataSource is DataView)
              dataView = (DataView)pDataSource;

          else if (pDataSource is PDSTable)
              dataView = ((PDSTable)pDataSource).DefaultView;

          else
              return 0;


          if (dataView != null && Workspace != null)
          {
              // No grid view is passed, so new fields get DataTable captions rather than grid
              // column captions.
              fieldCount = AddFieldsFromDataView(dataView, null, Workspace.PivotMultiplyDateFields);
              fieldCount += RemoveFieldsNotInDataView(dataView);
          }
          return fieldCount;
      }

      public int SyncFieldsWithDataSource()
      {
          int fieldCount = 0;

          // Both gGridViewSource and Workspace must be set, otherwise nothing happens and 0 is
          // returned.
          if (gGridViewSource != null && Workspace != null)
          {
              fieldCount = AddFieldsInDataSource(gGridViewSource, Workspace.PivotMultiplyDateFields);
              fieldCount += RemoveFieldsNotInDataSource(gGridViewSource);
          }

          return fieldCount;
      }
      

      #endregion Resize/Areas


      #region ExportToXLS
      private void pivotGridControl1_PopupMenuShowing(object sender, DevExpress.XtraPivotGrid.PopupMenuShowingEventArgs e)
      {
         // The three items are created and wired on every menu opening and added to that opening's
         // menu.
         DevExpress.Utils.Menu.DXMenuItem exportToXLSMenuItem = new DevExpress.Utils.Menu.DXMenuItem("Export to Excel");
         exportToXLSMenuItem.BeginGroup = true;
         exportToXLSMenuItem.Click += new EventHandler(vExportToXLSMenuItemMenuItem_Click);
         e.Menu.Items.Add(exportToXLSMenuItem);

         DevExpress.Utils.Menu.DXMenuItem exportToXLSFormattedMenuItem = new DevExpress.Utils.Menu.DXMenuItem("Export to Excel w Formatting");
         exportToXLSFormattedMenuItem.BeginGroup = false;
         exportToXLSFormattedMenuItem.Click += new EventHandler(vExportToXLSMenuItemFormatted_Click);
         e.Menu.Items.Add( exportToXLSFormattedMenuItem  );

         DevExpress.Utils.Menu.DXMenuItem propertiesMenuItem = new DevExpress.Utils.Menu.DXMenuItem("Properties");
         propertiesMenuItem.Click += new EventHandler(vShowPropertiesMenuItem_Click);
         // The field under the mouse travels in Tag to vShowPropertiesMenuItem_Click, which casts
         // it back to PivotGridField.
         propertiesMenuItem.Tag = e.Field;
         e.Menu.Items.Add(propertiesMenuItem);
      }

      private void vShowPropertiesMenuItem_Click(object sender, EventArgs e)
      {
         if( sender is DevExpress.Utils.Menu.DXMenuItem )
         {
            DevExpress.Utils.Menu.DXMenuItem menuItem = (DevExpress.Utils.Menu.DXMenuItem) sender;
            PivotGridField pivotField = (PivotGridField) menuItem.Tag;

            // The dialog gets the whole field collection plus the field that was clicked; it is
            // shown modally and disposed once closed.
            BRAVEBEX.Proteus.Configuration.Editors.PivotGridPropertyForm frmPropertyForm = new BRAVEBEX.Proteus.Configuration.Editors.PivotGridPropertyForm(this.pivotGridControl1.Fields, pivotField);
            frmPropertyForm.ShowDialog(this);
            frmPropertyForm.Dispose();
         }
      }

      /// <summary>
      /// Exports an Excel spreadhseet using the settings used by the user when he/she examined the pivot grid
      /// 
      /// This is used when doing things like 'Drilling Down', and exporting this current pivot grid view
      /// </summary>
      private void vExportToXLSMenuItemMenuItem_Click(object sender, EventArgs e)
      {
         string tempFileName = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_PivotGrid_{0}.xlsx");
         try
         {
            if( tempFileName != "" )
            {
                // DataAware export writes data values rather than the on-screen appearance; any
                // exception, whatever its cause, is reported as the export file already being open
                // in Excel.
                DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.DataAware;
                pivotGridControl1.ExportToXlsx(tempFileName, TextExportMode.Value);
                GeneralUtil.OpenFile(tempFileName, true);
            }
         }
         catch( Exception )
         {
            DialogResult dlgWarningOpenFile = MessageBox.Show("You already have another Export file open in Excel.  Please close and try again...", "Excel file is open",MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }

      private void vExportToXLSMenuItemFormatted_Click(object sender, EventArgs e)
      {
         try
         {            
            // The control's Name is part of the file name, so exports from different pivot
            // controls get different files. The cursor is restored in the finally; the inner catch
            // reports export and open errors, and the outer catch reports failures in building the
            // temp name.
            string tempFile = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_PivotGridFormatted_" + this.Name + "_{0}.xlsx");
            if (tempFile != "")
            {
               Cursor prevCursor = Cursor.Current;
               Cursor.Current = Cursors.WaitCursor;
               try
               {
                  try
                  {
                     DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;                     
                     pivotGridControl1.ExportToXlsx(tempFile, TextExportMode.Value);
                     GeneralUtil.OpenFile(tempFile, true);
                  }
                  catch (Exception ex)
                  {
                     MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + ex.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
               }
               finally
               {
                  Cursor.Current = prevCursor;
               }
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show("Error when exporting to Excel.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
      #endregion ExportToXLS
      //************************************************
      // IMPORTANT: Sets Data Source of pDatasource
      //************************************************
      private void SetDataSource()
      {
          // This to support sizing all the way down
          if (cChart.DataSource == null && GetSplitPercent() > 1)
              SetDataSource(gChartSource);
          else if (cChart.DataSource != null && GetSplitPercent() <= 1  )
              SetDataSource(null);
      }

      /// <summary>
      /// Calls SetDataSource(), which binds the chart to gChartSource when it has no source and the
      /// split percent is above 1, and unbinds it when bound and the percent is 1 or below; a chart
      /// panel dragged almost shut therefore stops drawing until it is opened again.
      /// </summary>
      private void splitContainerControl1_SplitterPositionChanged(object sender, EventArgs e)
      {
          SetDataSource();
      }


      //************************************************
      // IMPORTANT: Sets Data Source of pDatasource
      //************************************************
      private void SetDataSource(object pDatasource)
      {
         // Every chart binding and unbinding in this control goes through this assignment.
         cChart.DataSource = pDatasource;
      }
      #endregion Control Creation

      //*************************
      #region Logging
      //*************************
      public string GetLogSource()
      {
          // Without a workspace, log entries get an empty source.
          if (Workspace != null)
              return Workspace.Title;
          else
              return "";

      }
      #endregion Logging

      #region Filter/Chart
      private void pivotGridControl1_FieldAreaChanged(object sender, PivotFieldEventArgs e)
      {
         // A field moved between areas runs the same bind-or-unbind check as a splitter move.
         SetDataSource();
      }
        
      /// <summary>
      /// Version that enables filters on virtual/unbound columns
      /// </summary>
      private string GetFieldFilter(PivotGridField[] pFields, PivotCellEventArgs cell)
      {
         // Builds "Field='value'" pairs joined by " and ", quoting every value as text; for
         // example, Region='West' and Year='2020'.
         string filterString = "";
         for(int i=0; i<pFields.Length; i++)
         {
            PivotGridField pivotField = pFields[i];

            filterString += pivotField.FieldName + "='" + cell.GetFieldValue(pivotField) + "'";
            if (i < pFields.Length - 1)
               filterString += " and ";
         }


         return filterString;
      }

        /// <summary>
        /// Version that enables filters on virtual/unbound columns
        /// </summary>
        private List<FieldNameAndValue> GetFieldFilterList(PivotGridField[] pFields, PivotCellEventArgs cell, string pDBFormat)
        {
            // The format is compared upper-cased. For "ORACLE" the field name is wrapped in double
            // quotes; other formats use it bare.
            string upperDBFormat = pDBFormat.ToUpper();
            string ident = upperDBFormat == "ORACLE" ? "\"" : "";
            string modID = upperDBFormat == "ORACLE" ? "\"" : "";

            List<FieldNameAndValue> filterString = new List<FieldNameAndValue>();

            for (int i = 0; i < pFields.Length; i++)
            {

                string breakDownConstruct = "D";

                PivotGridField pivotField = pFields[i];
                string fName = ident + pivotField.FieldName + modID;
                // A name not ending with FieldName marks an interval field from
                // AddGroupIntervalFieldsForDateField. The _Month, _Year and _Week suffixes turn
                // the column into a date-part expression for the format, such as Month(OrderDate)
                // for "SQL". Other suffixes, such as the quarter field's, and formats missing from
                // a switch keep the plain name and construct "D".
                if (!pivotField.Name.EndsWith(pivotField.FieldName))
                {
                    if (pivotField.Name.EndsWith("_Month"))
                    {
                        breakDownConstruct = "M";
                        switch (upperDBFormat)
                        {
                            case "SQL":
                            case "MSACCESS":
                                fName = "Month(" + fName + ")";
                                break;
                            case "ORACLE":
                                fName = "EXTRACT(month FROM \"" + pivotField.FieldName + "\")"; 
                                    break;
                        }
                    }
                    else if (pivotField.Name.EndsWith("_Year"))
                    {
                        breakDownConstruct = "Y";
                        switch (upperDBFormat)
                        {
                            case "SQL":
                            case "MSACCESS":
                                fName = "Year(" + fName + ")";
                                break;
                            case "ORACLE":
                                fName = "EXTRACT(year FROM \"" + pivotField.FieldName + "\")";
                                break;
                        }
                    }
                    else if (pivotField.Name.EndsWith("_Week"))
                    {
                        breakDownConstruct = "W";
                        switch (upperDBFormat)
                        {
                            case "SQL":
                                // ISO_WEEK numbers weeks from Monday with week 1 holding the first
                                // Thursday; the "MSACCESS" branch passes 2, 2 to DatePart, asking
                                // for the same Monday start and first-four-day-week rule.
                                fName = "DATEPART(ISO_WEEK, " + fName + ")";
                                break;
                            case "MSACCESS":
                                fName = "DatePart('ww', " + fName + ", 2, 2)";
                                break;
                            case "ORACLE":
                                fName = "to_number(to_char(to_date(\"" + pivotField.FieldName + "\"), 'WW'))"; break;
                        }

                    }
                }
                

                // A DateTime field with construct "D" is formatted yyyy-MM-dd and wrapped per
                // format. For 5 March 2020, "SQL" gives '2020-03-05', "MSACCESS" gives
                // #2020-03-05#, and "ORACLE" gives to_date('2020-03-05', 'yyyy-MM-dd'); other
                // formats leave it unwrapped. The cast needs the cell's field value to be a
                // DateTime.
                if( pivotField.DataType == typeof(DateTime) && breakDownConstruct == "D")
               {
                  string dVal = ((DateTime)cell.GetFieldValue(pivotField)).ToString("yyyy-MM-dd");
                  switch (upperDBFormat)
                  {
                      case "SQL":
                          dVal = "'" + dVal + "'";  break;

                      case "MSACCESS":
                          dVal = "#" + dVal + "#";
                          break;

                      case "ORACLE":
                          dVal = "to_date('" + dVal + "', 'yyyy-MM-dd')";
                          break;
                  }
                  filterString.Add( new FieldNameAndValue(){FieldName = fName, FieldValue = dVal} );
               }
               else if( pivotField.DataType == typeof(string) )
                  filterString.Add(new FieldNameAndValue{FieldName = fName, FieldValue = "'" + cell.GetFieldValue(pivotField).ToString().Replace("'", "''") + "'"});
               else
                  filterString.Add(new FieldNameAndValue { FieldName = fName, FieldValue = cell.GetFieldValue(pivotField) });
            }


            return filterString;
        }


      public string GetPivotCellFilter(int pColumnIndex, int pRowIndex)
      {
          // Uses "SQL" formatting and returns "" when the cell yields no fields.
          return GetPivotCellFilter(pColumnIndex, pRowIndex, "SQL", "");
      }

      public string GetPivotCellFilter(int pColumnIndex, int pRowIndex, string pDBFormat, string pBlankFilter)
      {
         string filterString = "";
         // i starts at 1, so " and " follows every entry except the last. For example, two entries
         // give Region='West' and Month(OrderDate)=3. An empty list, from a missing cell or a cell
         // with no row or column fields, returns pBlankFilter.
         int i = 1;
          List<FieldNameAndValue> fieldList = GetPivotCellFilterList(pColumnIndex, pRowIndex, pDBFormat);
          foreach (FieldNameAndValue fieldNameValue in fieldList)
          {
              filterString += fieldNameValue.FieldName + "=" + fieldNameValue.FieldValue;
              if(i++ < fieldList.Count)
                  filterString += " and ";
          }

          if (filterString == "")
              filterString = pBlankFilter;

         return filterString;
      }

        private List<FieldNameAndValue> GetPivotCellFilterList(int pColumnIndex, int pRowIndex, string pDBFormat)
        {
            // Row-field conditions come before column-field conditions; both are built for the
            // same cell.
            List<FieldNameAndValue> finalList = new List<FieldNameAndValue>();
            PivotCellEventArgs cell = PivotGridControl.Cells.GetCellInfo(pColumnIndex, pRowIndex);
            if (cell != null)
            {
                finalList.AddRange(GetFieldFilterList(cell.GetRowFields(), cell, pDBFormat));
                finalList.AddRange(GetFieldFilterList(cell.GetColumnFields(), cell, pDBFormat));
            }

            return finalList;            
        }


        private List<FieldNameAndValue> GetPivotCellRawValueList(int pColumnIndex, int pRowIndex)
        {
            List<FieldNameAndValue> finalList = new List<FieldNameAndValue>();
            // Unlike GetPivotCellFilterList, values stay raw and unformatted, for assigning
            // straight into a DataRow.
            PivotCellEventArgs cell = PivotGridControl.Cells.GetCellInfo(pColumnIndex, pRowIndex);
            if (cell != null)
            {
                List<PivotGridField> fields = new List<PivotGridField>(cell.GetRowFields());
                fields.AddRange(cell.GetColumnFields());
                foreach (PivotGridField pivotField in fields)
                {
                    // Interval fields have no column of their own, so only base fields are used.
                    if (pivotField.Name.EndsWith(pivotField.FieldName))
                        finalList.Add(new FieldNameAndValue { FieldName = pivotField.FieldName, FieldValue = cell.GetFieldValue(pivotField) });
                }
            }

            return finalList;
        }

      private void pivotGridControl1_CellDoubleClick(object sender, PivotCellEventArgs e)
      {
         try
         {
            // The sender is expected to be a PivotGridControl; any exception, including a null
            // cast result, is caught and logged below.
            PivotGridControl control = sender as PivotGridControl;
            if (!String.IsNullOrEmpty(gDoubleClickExpression))
            {
                // Indices are substituted as plain integers; for example, "[ROWINDEX]" in a cell
                // at row 4 becomes "4".
                string expression = gDoubleClickExpression
                    .Replace("[ROWINDEX]", e.RowIndex.ToString())
                    .Replace("[COLUMNINDEX]", e.ColumnIndex.ToString());
                GeneralUtil.EvaluateAllExpressions(expression);
            }
            else
            {
                PivotGridField[] pFields = e.GetColumnFields();

                PivotCellEventArgs cell = control.Cells.GetCellInfo(e.ColumnIndex, e.RowIndex);
                if (cell != null)
                {
                    PivotDrillDownDataSource source = cell.CreateDrillDownDataSource();

                    string sFilter = GetPivotCellFilter(e.ColumnIndex, e.RowIndex);
                    // Drill-down opens only when the cell value converts to an int greater than 0,
                    // so empty, zero or non-numeric cells do nothing.
                    int sCellValue = GeneralUtil.SafeConvertToInt(e.GetCellValue(e.ColumnIndex, e.RowIndex), 0);

                    if (sCellValue > 0)
                    {
                        string tableName = "";
                        PDSTable pdsTable = null;
                        // A QSBindingSource source uses this control's Name for the saved viewer
                        // layout; a DataView source uses the workspace title plus the table name
                        // and needs the view's Table to be a PDSTable, otherwise the cast throws
                        // and the error is logged.
                        if (control.DataSource is QSBindingSource)
                        {
                            pdsTable = ((QSBindingSource)control.DataSource).PDSTable;
                            tableName = this.Name;
                        }
                        else if (control.DataSource is DataView)
                        {
                            pdsTable = (PDSTable)((DataView)control.DataSource).Table;
                            tableName = Workspace.Title + "_Pivot_" + pdsTable.Name;
                        }

                        if (pdsTable != null)
                        {
                            // The viewer's column layout is stored per table in the repository
                            // folder with the .proteusgridlayout extension.
                            string layoutPathAndFileName = Path.Combine(Repository.Current.RepositoryPath, tableName + ".proteusgridlayout");
                            DataLayoutHelper.GridViewer(source, string.Format("Details for {0} ({1} items)", sFilter, source.RowCount),
                                pdsTable.Column_Description, 700, 600, layoutPathAndFileName );
                        }
                    }
                }
            }
         }
         catch( Exception ex )
         {
            Log.AddLogMessage(LogInfoType.ERROR, "Error in PivotGridControl's CellDoubleClick", ex);
         }
      }
      #endregion Filter/Chart

      
      private void cPanelControl_DoubleClick(object sender, EventArgs e)
      {
         // Double-clicking the header panel toggles the data field area: RowArea becomes
         // ColumnArea, and any other area becomes RowArea.
         if( this.PivotGridControl.OptionsDataField.Area == PivotDataArea.RowArea )
            this.PivotGridControl.OptionsDataField.Area = PivotDataArea.ColumnArea;
         else
            this.PivotGridControl.OptionsDataField.Area = PivotDataArea.RowArea;
      }

        private void pivotGridControl_EditorValueChanged(object sender, DevExpress.XtraPivotGrid.EditValueChangedEventArgs e)
        {
            try
            {
                PDSTable sourceTable = null;
                // Edits reach the source only for a QSBindingSource or a DataView over a PDSTable;
                // with any other source the grid is just refreshed.
                if (PivotGridControl.DataSource is QSBindingSource)
                    sourceTable = ((QSBindingSource)PivotGridControl.DataSource).PDSTable;
                else if (PivotGridControl.DataSource is DataView)
                    sourceTable = (PDSTable)((DataView)PivotGridControl.DataSource).Table;

                if (sourceTable != null)
                {
                    PivotDrillDownDataSource source = e.CreateDrillDownDataSource();
                    if (source.RowCount > 0)
                    {
                        double oldQty = Convert.ToDouble(e.Value);
                        double valueEntered = Convert.ToDouble(e.Editor.EditValue);
                        double diffQty = valueEntered - oldQty;
                        // If original value is zero, [could be divide by zero] then assume a ratio of one row to valueEntered
                        // Otherwise, use the valueEntered / Oldvalue
                        double ratio = oldQty == 0
                            ? valueEntered / source.RowCount
                            : valueEntered / oldQty;

                        // Each underlying row is found through the table's unique ID column.
                        // Example: old total 100 over rows 60 and 40, entered 150, ratio 1.5, rows
                        // become 90 and 60. With an old total of 0 over 4 rows and 20 entered, the
                        // ratio is 5 and every row is set to 5 rather than scaled.
                        for (int rowIndex = 0; rowIndex < source.RowCount; rowIndex++)
                        {
                            double rowValue = Convert.ToDouble(source[rowIndex][e.DataField.FieldName]);
                            sourceTable.SetColumnValueFromUniqueID(source[rowIndex][sourceTable.Column_UniqueID],
                                e.DataField.FieldName, oldQty == 0 ? ratio : rowValue * ratio, false);
                        }
                    }
                    else
                    {
                        // With no rows behind the cell, a new source row is added instead. It
                        // takes the edited value plus the row and column field values that
                        // identify the cell, as raw values of its row and column fields.
                        List<FieldNameAndValue> nameAndValue =  GetPivotCellRawValueList(e.ColumnIndex, e.RowIndex);
                        // The new row gets the edited data field value and the base-field values;
                        // interval fields have no column of their own and are left out by
                        // GetPivotCellRawValueList.
                        DataRow newRow = sourceTable.NewRow();
                        newRow.BeginEdit();
                        newRow[e.DataField.FieldName] = e.Editor.EditValue;
                        foreach (FieldNameAndValue fieldAndValue in nameAndValue)
                            newRow[fieldAndValue.FieldName] = fieldAndValue.FieldValue;
                        newRow.EndEdit();
                        sourceTable.Rows.Add(newRow);
                    }

                }
                // Refreshing makes the pivot aggregate again from the changed table, so the cell
                // shows the written values.
                PivotGridControl.RefreshData();
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.ERROR, "Error in Pivot's ChangeCellValue(): " + ex.Message, ex);
            }
        }

      /// <summary>
      /// Builds a DataTable from the rows and properties of a PivotDrillDownDataSource.
      /// </summary>
      private DataTable ConvertPivotDrillDownDataSourceToDataTable(PivotDrillDownDataSource source)
      {
         DataTable table = new DataTable(); 
         // Table columns come from the ITypedList property names and types, then each row is
         // filled by reading every column by name; a source with no rows gives a table with
         // columns only.
         System.ComponentModel.ITypedList list = source; 
         if (list == null) 
            return table;

         // create table columns in advance 
         foreach (System.ComponentModel.PropertyDescriptor descriptor in list.GetItemProperties(null)) 
            table.Columns.Add(descriptor.Name, descriptor.PropertyType);

         for (int i = 0; i < source.RowCount; i++)
         {
            List<object> objList = new List<object>();
            foreach (DataColumn column in table.Columns)
               objList.Add(source.GetValue(i, column.ColumnName));
            table.Rows.Add(objList.ToArray());
         }

         return table;
      }
      #region Windows Code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Only a managed dispose releases the components container, which holds the tooltip
         // controller, image list, bar manager, popup menu and printing system.
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PivotChartControl));
          DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
          DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
          this.ceShowRowGrandTotals = new DevExpress.XtraEditors.CheckEdit();
          this.pivotGridControl1 = new QSPivotGridControl();
          this.cToolTip = new DevExpress.Utils.ToolTipController(this.components);
          this.gBtnExportChart = new System.Windows.Forms.Button();
          this.imgListButtons = new System.Windows.Forms.ImageList(this.components);
          this.gBtnExportToXls = new System.Windows.Forms.Button();
          this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
          this.cChart = new DevExpress.XtraCharts.ChartControl();
          this.ceShowColumnGrandTotals = new DevExpress.XtraEditors.CheckEdit();
          this.paddingPanel = new DevExpress.XtraEditors.PanelControl();
          this.ceSelectionOnly = new DevExpress.XtraEditors.CheckEdit();
          this.ceChartDataVertical = new DevExpress.XtraEditors.CheckEdit();
          this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
          this.checkShowPointLabels = new DevExpress.XtraEditors.CheckEdit();
          this.cPanelControl = new DevExpress.XtraEditors.PanelControl();
          this.checkShowAllFields = new DevExpress.XtraEditors.CheckEdit();
          this.comboChartType = new DevExpress.XtraEditors.ComboBoxEdit();
          this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
          this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
          this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
          this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
          this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
          this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
          this.gChangeToGridViewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
          this.gTogglePivotGanttModeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
          this.gPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
          this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
          ((System.ComponentModel.ISupportInitialize)(this.ceShowRowGrandTotals.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
          this.splitContainerControl1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.cChart)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceShowColumnGrandTotals.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.paddingPanel)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceSelectionOnly.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceChartDataVertical.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkShowPointLabels.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).BeginInit();
          this.cPanelControl.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.checkShowAllFields.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.comboChartType.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.gPopupMenu)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
          this.SuspendLayout();
          // 
          // ceShowRowGrandTotals
          // 
          this.ceShowRowGrandTotals.Location = new System.Drawing.Point(381, 3);
          this.ceShowRowGrandTotals.Name = "ceShowRowGrandTotals";
          this.ceShowRowGrandTotals.Properties.Caption = "RemoveLater: Show Row Grand Totals";
          this.ceShowRowGrandTotals.Size = new System.Drawing.Size(180, 19);
          this.ceShowRowGrandTotals.TabIndex = 12;
          this.ceShowRowGrandTotals.Tag = "x";
          this.ceShowRowGrandTotals.ToolTip = "Include Row grand total in chart presentation.";
          this.ceShowRowGrandTotals.Visible = false;
          this.ceShowRowGrandTotals.CheckedChanged += new System.EventHandler(this.ceShowRowGrandTotals_CheckedChanged);
          // 
          // pivotGridControl1
          // 
          this.pivotGridControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.pivotGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
          this.pivotGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.pivotGridControl1.FieldListHeight = 0;
          this.pivotGridControl1.FieldListLocation = new System.Drawing.Point(0, 0);
          this.pivotGridControl1.FieldListWidth = 0;
          this.pivotGridControl1.Location = new System.Drawing.Point(0, 0);
          this.pivotGridControl1.Name = "pivotGridControl1";
          this.pivotGridControl1.OptionsChartDataSource.ProvideDataByColumns = false;
          this.pivotGridControl1.OptionsDataField.Area = DevExpress.XtraPivotGrid.PivotDataArea.ColumnArea;
          this.pivotGridControl1.OptionsView.ShowFilterHeaders = false;
          this.pivotGridControl1.PDSTable = null;
          this.pivotGridControl1.Size = new System.Drawing.Size(687, 286);
          this.pivotGridControl1.TabIndex = 2;
          this.pivotGridControl1.ToolTipController = this.cToolTip;
          this.pivotGridControl1.FieldAreaChanged += new DevExpress.XtraPivotGrid.PivotFieldEventHandler(this.pivotGridControl1_FieldAreaChanged);
          this.pivotGridControl1.CellDoubleClick += new DevExpress.XtraPivotGrid.PivotCellEventHandler(this.pivotGridControl1_CellDoubleClick);
          this.pivotGridControl1.PopupMenuShowing += new DevExpress.XtraPivotGrid.PopupMenuShowingEventHandler(this.pivotGridControl1_PopupMenuShowing);
          this.pivotGridControl1.EditValueChanged += new DevExpress.XtraPivotGrid.EditValueChangedEventHandler(this.pivotGridControl_EditorValueChanged);
          // 
          // cToolTip
          // 
          this.cToolTip.AllowHtmlText = true;
          // 
          // gBtnExportChart
          // 
          this.gBtnExportChart.FlatAppearance.BorderSize = 0;
          this.gBtnExportChart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.gBtnExportChart.ImageIndex = 1;
          this.gBtnExportChart.ImageList = this.imgListButtons;
          this.gBtnExportChart.Location = new System.Drawing.Point(281, 6);
          this.gBtnExportChart.Name = "gBtnExportChart";
          this.gBtnExportChart.Size = new System.Drawing.Size(27, 24);
          this.gBtnExportChart.TabIndex = 14;
          this.cToolTip.SetToolTip(this.gBtnExportChart, "Export chart and/or grid to pdf.");
          this.gBtnExportChart.UseVisualStyleBackColor = true;
          this.gBtnExportChart.Click += new System.EventHandler(this.vExportChartMenuItem_Click);
          // 
          // imgListButtons
          // 
          this.imgListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListButtons.ImageStream")));
          this.imgListButtons.TransparentColor = System.Drawing.Color.Transparent;
          this.imgListButtons.Images.SetKeyName(0, "excel_icon.gif");
          this.imgListButtons.Images.SetKeyName(1, "pdf_icon.gif");
          this.imgListButtons.Images.SetKeyName(2, "pdf.gif");
          this.imgListButtons.Images.SetKeyName(3, "refresh.gif");
          // 
          // gBtnExportToXls
          // 
          this.gBtnExportToXls.FlatAppearance.BorderSize = 0;
          this.gBtnExportToXls.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.gBtnExportToXls.Image = global::Proteus.Properties.Resources.xls;
          this.gBtnExportToXls.Location = new System.Drawing.Point(314, 6);
          this.gBtnExportToXls.Name = "gBtnExportToXls";
          this.gBtnExportToXls.Size = new System.Drawing.Size(27, 24);
          this.gBtnExportToXls.TabIndex = 13;
          this.cToolTip.SetToolTip(this.gBtnExportToXls, "Export data in grid to Excel.");
          this.gBtnExportToXls.UseVisualStyleBackColor = true;
          this.gBtnExportToXls.Click += new System.EventHandler(this.vExportToXLSMenuItem_Click);
          // 
          // splitContainerControl1
          // 
          this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
          this.splitContainerControl1.Horizontal = false;
          this.splitContainerControl1.Location = new System.Drawing.Point(0, 73);
          this.splitContainerControl1.Name = "splitContainerControl1";
          this.splitContainerControl1.Panel1.Controls.Add(this.pivotGridControl1);
          this.splitContainerControl1.Panel1.Text = "Panel1";
          this.splitContainerControl1.Panel2.Controls.Add(this.cChart);
          this.splitContainerControl1.Panel2.Text = "Panel2";
          this.splitContainerControl1.Size = new System.Drawing.Size(687, 622);
          this.splitContainerControl1.SplitterPosition = 331;
          this.splitContainerControl1.TabIndex = 8;
          this.splitContainerControl1.Text = "splitContainerControl1";
          this.splitContainerControl1.SplitterPositionChanged += new System.EventHandler(this.splitContainerControl1_SplitterPositionChanged);
          // 
          // cChart
          // 
          this.cChart.DataBindings = null;
          this.cChart.Dock = System.Windows.Forms.DockStyle.Fill;
          this.cChart.Legend.Name = "Default Legend";
          this.cChart.Location = new System.Drawing.Point(0, 0);
          this.cChart.Name = "cChart";
          this.cChart.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
          pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
          this.cChart.SeriesTemplate.Label = pointSeriesLabel1;
          this.cChart.SeriesTemplate.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
          this.cChart.SeriesTemplate.View = lineSeriesView1;
          this.cChart.Size = new System.Drawing.Size(687, 331);
          this.cChart.TabIndex = 3;
          this.cChart.ToolTipController = this.cToolTip;
          // 
          // ceShowColumnGrandTotals
          // 
          this.ceShowColumnGrandTotals.Location = new System.Drawing.Point(438, 11);
          this.ceShowColumnGrandTotals.Name = "ceShowColumnGrandTotals";
          this.ceShowColumnGrandTotals.Properties.Caption = "RemoveLater: Show Column Grand Totals";
          this.ceShowColumnGrandTotals.Size = new System.Drawing.Size(161, 19);
          this.ceShowColumnGrandTotals.TabIndex = 11;
          this.ceShowColumnGrandTotals.Tag = "x";
          this.ceShowColumnGrandTotals.ToolTip = "Include Column grand total in chart presentation.";
          this.ceShowColumnGrandTotals.Visible = false;
          this.ceShowColumnGrandTotals.CheckedChanged += new System.EventHandler(this.ceShowColumnGrandTotals_CheckedChanged);
          // 
          // paddingPanel
          // 
          this.paddingPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Top;
          this.paddingPanel.Location = new System.Drawing.Point(0, 65);
          this.paddingPanel.Name = "paddingPanel";
          this.paddingPanel.Size = new System.Drawing.Size(687, 8);
          this.paddingPanel.TabIndex = 7;
          // 
          // ceSelectionOnly
          // 
          this.ceSelectionOnly.Location = new System.Drawing.Point(288, 36);
          this.ceSelectionOnly.Name = "ceSelectionOnly";
          this.ceSelectionOnly.Properties.Caption = "Chart Selection Only";
          this.ceSelectionOnly.Size = new System.Drawing.Size(132, 19);
          this.ceSelectionOnly.TabIndex = 9;
          this.ceSelectionOnly.Tag = "x";
          this.ceSelectionOnly.ToolTip = "If checked, only the selected cells will be reflected in chart.";
          this.ceSelectionOnly.CheckedChanged += new System.EventHandler(this.ceSelectionOnly_CheckedChanged);
          // 
          // ceChartDataVertical
          // 
          this.ceChartDataVertical.EditValue = true;
          this.ceChartDataVertical.Location = new System.Drawing.Point(87, 37);
          this.ceChartDataVertical.Name = "ceChartDataVertical";
          this.ceChartDataVertical.Properties.Caption = "Generate Series From Rows";
          this.ceChartDataVertical.Size = new System.Drawing.Size(180, 19);
          this.ceChartDataVertical.TabIndex = 7;
          this.ceChartDataVertical.Tag = "x";
          this.ceChartDataVertical.ToolTip = "This has the effect of swapping axes in chart";
          this.ceChartDataVertical.CheckedChanged += new System.EventHandler(this.ceChartDataVertical_CheckedChanged);
          // 
          // labelControl1
          // 
          this.labelControl1.Location = new System.Drawing.Point(14, 39);
          this.labelControl1.Name = "labelControl1";
          this.labelControl1.Size = new System.Drawing.Size(69, 13);
          this.labelControl1.TabIndex = 6;
          this.labelControl1.Text = "Chart options:";
          // 
          // checkShowPointLabels
          // 
          this.checkShowPointLabels.Location = new System.Drawing.Point(444, 30);
          this.checkShowPointLabels.Name = "checkShowPointLabels";
          this.checkShowPointLabels.Properties.Caption = "RemoveLater: Point Labels";
          this.checkShowPointLabels.Size = new System.Drawing.Size(167, 19);
          this.checkShowPointLabels.TabIndex = 4;
          this.checkShowPointLabels.Tag = "x";
          this.checkShowPointLabels.ToolTip = "Show labels for each data-point in chart.";
          this.checkShowPointLabels.Visible = false;
          this.checkShowPointLabels.CheckedChanged += new System.EventHandler(this.checkShowPointLabels_CheckedChanged);
          // 
          // cPanelControl
          // 
          this.cPanelControl.Controls.Add(this.checkShowAllFields);
          this.cPanelControl.Controls.Add(this.gBtnExportChart);
          this.cPanelControl.Controls.Add(this.gBtnExportToXls);
          this.cPanelControl.Controls.Add(this.ceShowRowGrandTotals);
          this.cPanelControl.Controls.Add(this.ceShowColumnGrandTotals);
          this.cPanelControl.Controls.Add(this.ceSelectionOnly);
          this.cPanelControl.Controls.Add(this.ceChartDataVertical);
          this.cPanelControl.Controls.Add(this.labelControl1);
          this.cPanelControl.Controls.Add(this.checkShowPointLabels);
          this.cPanelControl.Controls.Add(this.comboChartType);
          this.cPanelControl.Controls.Add(this.labelControl2);
          this.cPanelControl.Dock = System.Windows.Forms.DockStyle.Top;
          this.cPanelControl.Location = new System.Drawing.Point(0, 0);
          this.cPanelControl.Name = "cPanelControl";
          this.cPanelControl.Size = new System.Drawing.Size(687, 65);
          this.cPanelControl.TabIndex = 6;
          this.cPanelControl.DoubleClick += new System.EventHandler(this.cPanelControl_DoubleClick);
          // 
          // checkShowAllFields
          // 
          this.checkShowAllFields.Location = new System.Drawing.Point(444, 55);
          this.checkShowAllFields.Name = "checkShowAllFields";
          this.checkShowAllFields.Properties.Caption = "Remove later: All fields";
          this.checkShowAllFields.Size = new System.Drawing.Size(155, 19);
          this.checkShowAllFields.TabIndex = 15;
          this.checkShowAllFields.Tag = "x";
          this.checkShowAllFields.ToolTip = "Allow using all fields in grid.  If unchecked, only the visible fields in grid ca" +
    "n be used.";
          this.checkShowAllFields.Visible = false;
          this.checkShowAllFields.CheckedChanged += new System.EventHandler(this.checkShowAllFields_CheckedChanged);
          // 
          // comboChartType
          // 
          this.comboChartType.EditValue = "Bar";
          this.comboChartType.Location = new System.Drawing.Point(89, 10);
          this.comboChartType.Name = "comboChartType";
          this.comboChartType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.comboChartType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.comboChartType.Size = new System.Drawing.Size(178, 20);
          this.comboChartType.TabIndex = 3;
          this.comboChartType.Tag = "x";
          this.comboChartType.SelectedIndexChanged += new System.EventHandler(this.comboChartType_SelectedIndexChanged);
          // 
          // labelControl2
          // 
          this.labelControl2.Location = new System.Drawing.Point(14, 13);
          this.labelControl2.Name = "labelControl2";
          this.labelControl2.Size = new System.Drawing.Size(56, 13);
          this.labelControl2.TabIndex = 2;
          this.labelControl2.Text = "Chart type:";
          // 
          // barManager1
          // 
          this.barManager1.DockControls.Add(this.barDockControlTop);
          this.barManager1.DockControls.Add(this.barDockControlBottom);
          this.barManager1.DockControls.Add(this.barDockControlLeft);
          this.barManager1.DockControls.Add(this.barDockControlRight);
          this.barManager1.Form = this;
          this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.gChangeToGridViewBarButtonItem,
            this.gTogglePivotGanttModeBarButtonItem});
          this.barManager1.MaxItemId = 4;
          // 
          // barDockControlTop
          // 
          this.barDockControlTop.CausesValidation = false;
          this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
          this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
          this.barDockControlTop.Size = new System.Drawing.Size(687, 0);
          // 
          // barDockControlBottom
          // 
          this.barDockControlBottom.CausesValidation = false;
          this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.barDockControlBottom.Location = new System.Drawing.Point(0, 695);
          this.barDockControlBottom.Size = new System.Drawing.Size(687, 0);
          // 
          // barDockControlLeft
          // 
          this.barDockControlLeft.CausesValidation = false;
          this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
          this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
          this.barDockControlLeft.Size = new System.Drawing.Size(0, 695);
          // 
          // barDockControlRight
          // 
          this.barDockControlRight.CausesValidation = false;
          this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
          this.barDockControlRight.Location = new System.Drawing.Point(687, 0);
          this.barDockControlRight.Size = new System.Drawing.Size(0, 695);
          // 
          // gChangeToGridViewBarButtonItem
          // 
          this.gChangeToGridViewBarButtonItem.Id = 2;
          this.gChangeToGridViewBarButtonItem.Name = "gChangeToGridViewBarButtonItem";
          // 
          // gTogglePivotGanttModeBarButtonItem
          // 
          this.gTogglePivotGanttModeBarButtonItem.Id = 3;
          this.gTogglePivotGanttModeBarButtonItem.Name = "gTogglePivotGanttModeBarButtonItem";
          // 
          // gPopupMenu
          // 
          this.gPopupMenu.Name = "gPopupMenu";
          // 
          // printingSystem1
          // 
          this.printingSystem1.ExportOptions.Csv.Separator = ",";
          // 
          // PivotChartControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.splitContainerControl1);
          this.Controls.Add(this.paddingPanel);
          this.Controls.Add(this.cPanelControl);
          this.Controls.Add(this.barDockControlLeft);
          this.Controls.Add(this.barDockControlRight);
          this.Controls.Add(this.barDockControlBottom);
          this.Controls.Add(this.barDockControlTop);
          this.Name = "PivotChartControl";
          this.Size = new System.Drawing.Size(687, 695);
          this.Resize += new System.EventHandler(this.PivotChartControl_Resize);
          ((System.ComponentModel.ISupportInitialize)(this.ceShowRowGrandTotals.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
          this.splitContainerControl1.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cChart)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceShowColumnGrandTotals.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.paddingPanel)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceSelectionOnly.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.ceChartDataVertical.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkShowPointLabels.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).EndInit();
          this.cPanelControl.ResumeLayout(false);
          this.cPanelControl.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.checkShowAllFields.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.comboChartType.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.gPopupMenu)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
          this.ResumeLayout(false);
          this.PerformLayout();

      }
      #endregion
      #endregion

        /// <summary>
        /// FieldValue holds either SQL literal text for dates and strings, or the raw cell value
        /// for other types. When filling a new row it holds the raw cell value for every type.
        /// </summary>
        private class FieldNameAndValue
        {
            /// <summary>
            /// Filter lists store either the column name, quoted for "ORACLE", or a date-part
            /// expression such as Month(OrderDate); raw value lists store the plain column name.
            /// </summary>
            public string FieldName {get; set;}
            /// <summary>
            /// Typed as object so a raw value, such as a number or DateTime, can be assigned
            /// straight into a DataRow.
            /// </summary>
            public object FieldValue { get; set; }
        }

}
}
