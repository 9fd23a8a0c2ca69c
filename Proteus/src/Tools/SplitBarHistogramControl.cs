/*
 * Builds split bar histograms, in which each value of a chosen split field becomes one stacked-bar
 * series of a chosen spread field at a chosen data level. When a paging field is set, one chart is
 * built per page value and each chart sits on its own tab. CreateChartControls rebuilds the chart
 * panel and registers every chart in PeriodizationEngineChartControlCollection. The collection's
 * active chart is what the SplitHistogramChartControl property returns, and it is what tab changes
 * switch. GetControlValues copies the toolbar choices into PageIndex, gSpreadField, SplitField and
 * PageField, which the engine setup, split generation and series creation then read. SetLayout and
 * GetLayout move these settings to and from a HistogramLayout, and CreateReport builds separate
 * charts from a layout to print.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Garlevan.Project.Timephasing;
using Garlevan.Reporting.Designer;
using Proteus.Data;
using Proteus.Reporting;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System.Diagnostics;

#endregion

namespace Proteus.Tools
{
  /// <summary>
  /// Summary description for SplitBarHistogramControl.
  /// </summary>
  public class SplitBarHistogramControl : BaseHistogramUserControl
  {
    #region Fields

    /// <summary>
    /// Spread field last read from the toolbar by GetControlValues; the CreateGraphSeries override
    /// and the InitPeriodizationEngine override both take it from here.
    /// </summary>
    private PFP gSpreadField;
    /// <summary>
    /// Stays -1 until GetControlValues finds a non-null spread field, then holds that field's Index
    /// for GenerateSplitValues.
    /// </summary>
    private int gSpreadFieldIndex = -1;

    #endregion

    #region Properties

     /// <summary>
     /// Every chart this control adds to the collection is a SplitHistogramChartControl, so the
     /// cast holds once CreateChartControls has run; with no active chart it yields null.
     /// </summary>
     public SplitHistogramChartControl SplitHistogramChartControl
    {
      get
      {
        return (SplitHistogramChartControl)PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl;
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// SplitBarHistogramControl
    /// </summary>
    public SplitBarHistogramControl()
      : base(true)
    {
      SplitData = true;
      // Paging is offered here through PagingFieldBarEditItem instead, so the page-field histogram
      // item is never shown.
      PageFieldHistBarEditItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Strips only chart and tab controls from the left panel, leaving every other control in
    /// place, and empties the chart collection to match.
    /// </summary>
    protected void RemoveExistingChartControls()
    {
      // The index advances only when a control is kept, because RemoveAt shifts later controls
      // down. For example, with [Chart, Label, Tab] the chart at 0 is removed, the label moves to
      // 0 and is kept so i becomes 1, and then the tab at 1 is removed.
      for (int i = 0; i < SplitContainerControl.Panel1.Controls.Count; )
      {
        var control = SplitContainerControl.Panel1.Controls[i];
        if ((control is ChartControl) || (control is XtraTabControl))
        {
          SplitContainerControl.Panel1.Controls.RemoveAt(i);
        }
        else
        {
          i++;
        }
      }
      // Emptying the collection keeps it in step with the panel, so the later loops over Values
      // only see the charts created in this pass.
      PeriodizationEngineChartControlCollection.Clear();
 
    }

    /// <summary>
    /// Rebuilds all charts for the current settings. Paging values are generated first, and then
    /// the panel is cleared. Next comes either one tab per page value or a single chart, and then
    /// the time unit is applied. Finally controls are initialised and data is loaded into each
    /// chart. Returns false only when paging values could not be generated, and in that case
    /// nothing has been removed yet.
    /// </summary>
    protected override bool CreateChartControls(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime)
    {
      bool vResult = false;
      bool vAnyResult = false;

      // vResult can only become true here, so without a page field the single-chart branch below
      // is taken.
      if (!string.IsNullOrEmpty(PageField))
      {
        vResult = GeneratePagingValues(PageIndex, true);
        if (!vResult)
          vAnyResult = true;
      }

      // Leaving before base.CreateChartControls and RemoveExistingChartControls means a failed
      // paging run keeps the charts already on screen.
      if (vAnyResult) return false;

      // Recording the page field used lets CalculateHistogram and SetLayout rebuild only when it
      // changes.
      LastPageField = PageField;
      
      // Removal runs after the base call, so any chart or tab control in the panel at that point
      // is dropped before the new ones are added.
      base.CreateChartControls(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime);

      RemoveExistingChartControls();

      // Read once and applied to every chart created below.
      bool vLegendVisible = (bool)LegendBarEditItem.EditValue;

      // A page field whose paging list turned out empty also falls through to the single unpaged
      // chart.
      if ((vResult) && (gPagingDataList.Count > 0))
      {
        cXtraTabControl = new XtraTabControl();
        cXtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
          | System.Windows.Forms.AnchorStyles.Left)
          | System.Windows.Forms.AnchorStyles.Right;
        cXtraTabControl.Location = new System.Drawing.Point(12, 29);
        cXtraTabControl.Name = "cXtraTabControl";
        cXtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
        cXtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;

        SplitContainerControl.Panel1.Controls.Add(cXtraTabControl);

        int vIndex = 0;
        foreach (PageData vPageDataDataList in gPagingDataList)
        {
          XtraTabPage vXtraTabPage = new XtraTabPage();
          // Tabs are named vFilterXtraTabPage0, vFilterXtraTabPage1 and so on, while the caption
          // shows the page value's name.
          vXtraTabPage.Name = "vFilterXtraTabPage" + vIndex;
          vXtraTabPage.Text = vPageDataDataList.Name;
          // The constructor and Init receive the same arguments, including this page's value, so
          // each chart covers only its page.
          SplitHistogramChartControl vSplitHistogramChartControl = new SplitHistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, PageIndex, PageField, vPageDataDataList.Value);
          // Diagram, placeholder series and titles are set up before Init loads the chart.
          InitializeComponent(vSplitHistogramChartControl, vLegendVisible);
          vSplitHistogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, PageIndex, PageField, vPageDataDataList.Value);
          // The last argument is true only for the first page, the same page the tab control
          // starts on.
          this.PeriodizationEngineChartControlCollection.AddChart(gPagingDataList.SplitField, vPageDataDataList.Name, vSplitHistogramChartControl, vIndex == 0);

          vXtraTabPage.Controls.Add(vSplitHistogramChartControl);
          vSplitHistogramChartControl.SetFilterText();
          
          cXtraTabControl.TabPages.Add(vXtraTabPage);
          vIndex++;
        }

        // Attached only after every page is added.
        cXtraTabControl.SelectedPageChanged += new TabPageChangedEventHandler(cXtraTabControl_SelectedPageChanged);
      }
      else
      {
        // An empty page field and a null page value give one chart over all rows.
        var vSplitHistogramChartControl = new SplitHistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, PageIndex, "", null);
        InitializeComponent(vSplitHistogramChartControl, vLegendVisible);
        vSplitHistogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, PageIndex, "", null);
        SplitContainerControl.Panel1.Controls.Add(vSplitHistogramChartControl);
        this.PeriodizationEngineChartControlCollection.AddChart("", "", vSplitHistogramChartControl, true);
      }

      // With no time unit chosen yet, charts keep the weekly axis set in InitializeComponent.
      if (TimeUnit != null)
      {
        foreach (PeriodizationEngineChartControl chartControl in this.PeriodizationEngineChartControlCollection.Values)
        {
          chartControl.SetTimeUnit(TimeUnit.DateTimeMeasureUnit, TimeUnit.DateTimeFormat, TimeUnit.GetIsCutOff());
        }
      }

      // Runs after the charts exist; after the first call, InitControls stops right after its base
      // call.
      InitControls();

      // Data loads last, once time units and controls are in place.
      foreach (PeriodizationEngineChartControl chartControl in this.PeriodizationEngineChartControlCollection.Values)
      {
        chartControl.InitData();
      }


      // Past the paging check the result is always true.
      return true;
    }

    /// <summary>
    /// Each tab page's first control is the chart added in CreateChartControls. It is made active
    /// first so that DoRefresh, the SplitHistogramChartControl property and the series and grid
    /// rebuild all act on the newly shown chart.
    /// </summary>
    private void cXtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
      SplitHistogramChartControl vSplitHistogramChartControl = (SplitHistogramChartControl)e.Page.Controls[0];
      this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl = vSplitHistogramChartControl;
      DoRefresh();
      CreateSeriesAndDoGridControl(vSplitHistogramChartControl);
    }

    /// <summary>
    /// Applies the fixed chart setup to one new chart between BeginInit and EndInit: a week-based
    /// date X axis, a numeric Y axis, two placeholder stacked-bar series, a stacked-bar series
    /// template, a footer title and a "No Paging" title, with the legend shown as the caller asks.
    /// CreateGraphSeries later clears and replaces the placeholder series. Each call also resets
    /// this control's Name and Size.
    /// </summary>
    private void InitializeComponent(SplitHistogramChartControl pSplitHistogramChartControl, bool pLegendVisible)
    {
      XYDiagram vXYDiagram1 = new XYDiagram();
      Series vSeries1 = new Series();
      StackedBarSeriesView vStackedBarSeriesView1 = new StackedBarSeriesView();
      Series vSeries2 = new Series();
      StackedBarSeriesView vStackedBarSeriesView2 = new StackedBarSeriesView();
      StackedBarSeriesView vStackedBarSeriesView3 = new StackedBarSeriesView();
      ChartTitle vChartTitle1 = new ChartTitle();
      ChartTitle vChartTitle2 = new ChartTitle();
      ((System.ComponentModel.ISupportInitialize)(pSplitHistogramChartControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vXYDiagram1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vSeries1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vSeries2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView3)).BeginInit();

      this.SuspendLayout();
      // 
      // vXYDiagram
      // 
      vXYDiagram1.AxisX.Title.Text = "Year";
      vXYDiagram1.AxisX.Label.Angle = 90;
      vXYDiagram1.AxisX.VisibleInPanesSerializable = "-1";
      vXYDiagram1.AxisX.GridLines.Visible = true;
      vXYDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Week;
      vXYDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Week;
      vXYDiagram1.AxisY.GridLines.Visible = false;
      vXYDiagram1.AxisY.Interlaced = true;
      vXYDiagram1.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 8F);
      vXYDiagram1.AxisY.Title.Text = "Periodic value";
      vXYDiagram1.AxisY.Label.NumericOptions.Format = NumericFormat.Number;
      vXYDiagram1.AxisY.Label.TextPattern = "{V}";
      vXYDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
      vXYDiagram1.AxisY.VisibleInPanesSerializable = "-1";
      vXYDiagram1.DefaultPane.Shadow.Visible = true;
      pSplitHistogramChartControl.Diagram = vXYDiagram1;
      pSplitHistogramChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
      pSplitHistogramChartControl.Location = new System.Drawing.Point(0, 0);
      pSplitHistogramChartControl.Name = "gSplitHistogramChartControl";
      vSeries1.Name = "Series 1";
      vSeries1.View = vStackedBarSeriesView1;
      vSeries1.ArgumentScaleType = ScaleType.DateTime;
      vSeries2.Name = "Series 2";
      vSeries2.View = vStackedBarSeriesView2;
      vSeries2.ArgumentScaleType = ScaleType.DateTime;
      pSplitHistogramChartControl.SeriesSerializable = new Series[] { vSeries1, vSeries2 };
      pSplitHistogramChartControl.SeriesTemplate.View = vStackedBarSeriesView3;
      pSplitHistogramChartControl.Size = new System.Drawing.Size(1290, 392);
      pSplitHistogramChartControl.TabIndex = 90;
      pSplitHistogramChartControl.ZoomFactor = 100;
      pSplitHistogramChartControl.Legend.Visibility = pLegendVisible ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
      pSplitHistogramChartControl.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.True;
      pSplitHistogramChartControl.CrosshairOptions.ShowCrosshairLabels = true;
      vChartTitle1.Dock = ChartTitleDockStyle.Bottom;
      vChartTitle1.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold);
      vChartTitle1.Text = "<color=gray>Proteus is provided by Garlevan - www.garlevan.example</color>";
      vChartTitle2.Antialiasing = false;
      vChartTitle2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      vChartTitle2.Text = "No Paging";
      pSplitHistogramChartControl.Titles.AddRange(new[] { vChartTitle1, vChartTitle2 });
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "SplitBarHistogramControl_Report";
      this.Size = new System.Drawing.Size(1294, 467);
      ((System.ComponentModel.ISupportInitialize)(vXYDiagram1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView1)).EndInit();

      ((System.ComponentModel.ISupportInitialize)(vSeries1)).EndInit();

      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView2)).EndInit();

      ((System.ComponentModel.ISupportInitialize)(vSeries2)).EndInit();

      ((System.ComponentModel.ISupportInitialize)(vStackedBarSeriesView3)).EndInit();


      ((System.ComponentModel.ISupportInitialize)(pSplitHistogramChartControl)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Entry point that fills the control. The flags and calendars are stored first because
    /// CreateChartControls reads gCalendars. The start-up unit and time resolution are applied only
    /// after the charts exist, and HistogramReady is raised last.
    /// </summary>
    public void Init(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, string pLoginFullName, double pWorkHrsPerDay, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, bool pWorkScheduleExists)
    {
      ExcludeEmptyLists = true;
      gWorkScheduleExists = pWorkScheduleExists;
      gCalendars = pCalendars;
      // The first build spans the whole data set, from its first day to its last.
      CreateChartControls(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, gCalendars, pMainDataSet.PDSTableList.Day_First, pMainDataSet.PDSTableList.Day_Last);
      SetStartUpUnitAndTimeResolution(Workspace, UnitRepositoryItemComboBox, TimeResolutionRepositoryItemComboBox);
      HistogramReady = true;
    }

    /// <summary>
    /// The guard makes sure the handlers below are attached only once; attaching them again would
    /// add duplicate handlers and make every event fire twice.
    /// </summary>
    public override void InitControls()
    {
      base.InitControls();

      if (InitControlsDone)
        return;

      this.PagingFieldBarEditItem.EditValueChanged += new EventHandler(this.PagingFieldBarEditItem_EditValueChanged);

      // The return value is not used here; only the combo filling matters.
      object vObject = Proteus.Util.GeneralUtil.FillComboWithPDSInfo(gMainDataSet.PDSTableList, LevelRepositoryItemComboBox);
      this.LevelBarEditItem.EditValueChanged += new EventHandler(this.LevelBarEditItem_EditValueChanged);
      // The spread and split combos start out for the table returned by GetPDSTable(0). The paging
      // combo is filled only when the level changes.
      PDSTable vPDSTable = gMainDataSet.PDSTableList.GetPDSTable(0);
      vObject = Proteus.Util.GeneralUtil.FillComboWithPFPListForLevelN(vPDSTable.Index, gMainDataSet.PDSTableList, SpreadFieldRepositoryItemComboBox);
      Proteus.Util.GeneralUtil.FillComboWithFieldsForLevelN(vPDSTable.Index, gMainDataSet.PDSTableList, "", SplitFieldRepositoryItemComboBox);
   
      this.PreViewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PreViewBarButtonItem_ItemClick);

      // The legend starts hidden.
      LegendBarEditItem.EditValue = false;
      this.GridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.GridView_RowCellStyle);


      InitControlsDone = true;
    }

    /// <summary>
    /// Colours every grid cell with its row's colour and picks a readable text colour against it.
    /// It then sets the column's display format from the row's field, using the cumulated format
    /// for cumulated rows and the periodic one otherwise.
    /// </summary>
    private void GridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
    {
      // Every row in this grid is expected to be a HistDataRow.
      HistDataRow cHistDataRow = (HistDataRow)GridView.GetDataRow(e.RowHandle);
      e.Appearance.BackColor = cHistDataRow.Color;
      e.Appearance.ForeColor = ColorHelper.ReadableColor(e.Appearance.BackColor);

      // Rows without series data or without a field keep the format the column already had.
      if (cHistDataRow.SeriesData != null && cHistDataRow.SeriesData.PFP != null)
      {
        if (!cHistDataRow.IsCumulated)
        {
          // An empty format string leaves the current format untouched.
          if (!string.IsNullOrEmpty(cHistDataRow.SeriesData.PFP.FormatString))
            e.Column.DisplayFormat.FormatString = cHistDataRow.SeriesData.PFP.FormatString;
        }
        else
        {
          if (!string.IsNullOrEmpty(cHistDataRow.SeriesData.PFP.FormatStringCumulated))
            e.Column.DisplayFormat.FormatString = cHistDataRow.SeriesData.PFP.FormatStringCumulated;
        }
      }
    }

    /// <summary>
    /// Split values are generated on the active chart, and only after GetControlValues confirms
    /// that a level, a spread field and a split field are chosen; otherwise the result is false.
    /// </summary>
    private bool GenerateSplitValues()
    {
      bool vResult = false;

      if (GetControlValues())
      {
        vResult = SplitHistogramChartControl.GenerateSplitValues(PageIndex, SplitField, gSpreadFieldIndex, PageField);
      }

      return vResult;

    }

    private void PreViewBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Previews under the title "Split Histogram".
      Preview("Split Histogram");
    }

    /// <summary>
    /// Reads the toolbar into the shared fields and returns true only when a level, a spread field
    /// and a non-empty split field are all set. Values are assigned step by step, so with a level
    /// but no spread field PageIndex is updated while SplitField and PageField keep their earlier
    /// values.
    /// </summary>
    protected override bool GetControlValues()
    {
      bool vResult = false;

      PDSTable vPDSTable = (PDSTable)LevelBarEditItem.EditValue;
      if (vPDSTable != null)
      {
        PageIndex = vPDSTable.Index;
        gSpreadField = (PFP)SpreadFieldBarEditItem.EditValue;

        if (gSpreadField != null)
        {
          gSpreadFieldIndex = gSpreadField.Index;
          // The paging value may be null or empty, which means no paging.
          SplitField = (string)SplitFieldBarEditItem.EditValue;
          PageField = (string)PagingFieldBarEditItem.EditValue;

          if (!string.IsNullOrEmpty(SplitField))
          {
            vResult = true;
          }
        }
      }

      return vResult;
    }

    /// <summary>
    /// Changing the level refills the spread, split and paging combos for the new table and selects
    /// the spread field that FillComboWithPFPListForLevelN returns, if any.
    /// </summary>
    private void LevelBarEditItem_EditValueChanged(object sender, EventArgs e)
    {
      if (sender is DevExpress.XtraBars.BarEditItem)
      {
        DevExpress.XtraBars.BarEditItem bi = (DevExpress.XtraBars.BarEditItem)sender;
        PDSTable vPDSTable = (PDSTable)bi.EditValue;
        if (vPDSTable != null)
        {
          object vObject = Proteus.Util.GeneralUtil.FillComboWithPFPListForLevelN(vPDSTable.Index, gMainDataSet.PDSTableList, SpreadFieldRepositoryItemComboBox);
          if (vObject != null)
            SpreadFieldBarEditItem.EditValue = vObject;

          Proteus.Util.GeneralUtil.FillComboWithFieldsForLevelN(vPDSTable.Index, gMainDataSet.PDSTableList, "", SplitFieldRepositoryItemComboBox);

          Proteus.Util.GeneralUtil.FillComboWithFieldsForLevelN(vPDSTable.Index, gMainDataSet.PDSTableList, "", PagingFieldRepositoryItemComboBox);
          // The empty entry at the top lets the user switch paging off.
          PagingFieldRepositoryItemComboBox.Items.Insert(0, "");
        }
      }
    }

    /// <summary>
    /// Builds the bar series for one split value and attaches it to pSeriesData. It returns null
    /// when pSeriesData is null or already has a series, so each SeriesData gets at most one.
    /// Points come from GetData for this split value over the chart's current date range. When a
    /// template is used, the first existing series supplies the argument settings, crosshair
    /// pattern, view kind and label visibility.
    /// </summary>
    private Series CreateHistogramSerie(SplitHistogramChartControl pSplitHistogramChartControl, string pSplitField, string pSplitValue, SeriesData pSeriesData, bool pDivideByHoursPerDay, bool pAccumulated, bool pCopyExistingSeries)
    {
      if ((pSeriesData != null) && (pSeriesData.Series == null))
      {
        // The split value serves as both the key and the label of the data request.
        TimephasedDataCollection vTimephasedDataCollection = GetData(pSplitHistogramChartControl, 0, new ActivityKey(pSplitValue, 0, pSplitField), pSplitValue, pSplitHistogramChartControl.CurrMinDate, pSplitHistogramChartControl.CurrMaxDate, pDivideByHoursPerDay, pAccumulated);

        Series vSeries = new Series();
        Series vTemplateSeries = null;

        // A template is used only when the caller asks for one, the chart already holds series and
        // a default chart layout exists.
        if (pCopyExistingSeries && pSplitHistogramChartControl.Series.Count > 0 && !string.IsNullOrEmpty(gDefaultChartLayout))
          vTemplateSeries = pSplitHistogramChartControl.Series[0];

        // Assigned before the points are added; a non-null Series is what marks this SeriesData as
        // done.
        pSeriesData.Series = vSeries;

        if (vTemplateSeries == null)
        {
          vSeries.Tag = pSeriesData.ToString();
          vSeries.Name = pSeriesData.Caption;
          vSeries.ArgumentScaleType = ScaleType.DateTime;
          vSeries.ArgumentDataMember = "Date";
          // The field's format string is placed inside the value placeholder, so a format of N2
          // gives "{S}:  {V:N2}".
          vSeries.CrosshairLabelPattern = "{S}:  {V:" + pSeriesData.PFP.FormatString + "}";
          vSeries.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
          StackedBarSeriesView vStackedBarSeriesView = new StackedBarSeriesView();
          vSeries.View = vStackedBarSeriesView;
          vSeries.ValueDataMembers.AddRange(new string[1] { "Value" });
          vSeries.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
          vSeries.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.True;
        }
        else
        {
          vSeries.Tag = pSeriesData.ToString();
          vSeries.Name = pSeriesData.Caption;

          vSeries.ArgumentScaleType = vTemplateSeries.ArgumentScaleType;
          vSeries.ArgumentDataMember = vTemplateSeries.ArgumentDataMember;
          vSeries.CrosshairLabelPattern = vTemplateSeries.CrosshairLabelPattern;
          vSeries.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.False;
          StackedBarSeriesView vStackedBarSeriesView = new StackedBarSeriesView();
          vSeries.View = vStackedBarSeriesView;
          // ChangeView gives the new series the same view kind as the template.
          ViewType vViewType = DevExpress.XtraCharts.Native.SeriesViewFactory.GetViewType(vTemplateSeries.View);
          vSeries.ChangeView(vViewType);
          vSeries.ValueDataMembers.AddRange(new string[1] { "Value" });
          vSeries.LabelsVisibility = vTemplateSeries.LabelsVisibility;
          vSeries.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.True;
        }

        // Only double values become points; null or other values are skipped and leave gaps in the
        // bars.
        foreach (TimephasedDataItem vTimephasedDataField in vTimephasedDataCollection)
        {
          double[] vSeriesPointValues = new double[1];
          if (
               (vTimephasedDataField.Value != null) &&
               (
                 (vTimephasedDataField.Value is System.Double)
               )
             )
          {
            vSeriesPointValues[0] = (double)(vTimephasedDataField.Value);
            SeriesPoint vSeriesPoint = new SeriesPoint(vTimephasedDataField.Date, vSeriesPointValues);
            vSeries.Points.Add(vSeriesPoint);
          }
        }
        return vSeries;
      }
      else
        return null;

    }


    /// <summary>
    /// Uses the spread field and split field from the last GetControlValues call.
    /// </summary>
    public override bool CreateGraphSeries(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
    {
      return CreateGraphSeries((SplitHistogramChartControl)pPeriodizationEngineChartControl, gSpreadField, SplitField);
    }
   

    /// <summary>
    /// Rebuilds the chart's series, one per split value, inside a BeginUpdate/EndUpdate pair and
    /// with layout suspended. It refills SeriesDataList, gives each split a colour and a stacked
    /// bar, swaps the whole series set in one step and then styles the legend. The time taken is
    /// logged.
    /// </summary>
    private bool CreateGraphSeries(SplitHistogramChartControl pSplitHistogramChartControl, PFP pSpreadField, string pSplitField)
    {
      Stopwatch vHistogramSWContainer = new Stopwatch();
      vHistogramSWContainer.Start();
      
      pSplitHistogramChartControl.Series.BeginUpdate();
    
      // Refilled in the loop below, one entry per split value.
      pSplitHistogramChartControl.SeriesDataList.Clear();

      Series vSeries = null;

      int vCollectionID=0;
      int vSeriesID = 0;
      int vIndex = -1;
      int vPointIndex = 0;
      List<Series> vCreatedSeriesList = new List<Series>();

      pSplitHistogramChartControl.SuspendLayout();

      bool vDoFullReCreation = false;

      // The flag is true only when the chart has as many series as there are split values and
      // every series name matches a split value. For example, splits A and B with series A and B
      // give true, while series A and C give false. It is passed on as the request to copy the
      // first existing series.
      if (pSplitHistogramChartControl.PeriodizationDataDictionary.SplitDataList.Count == pSplitHistogramChartControl.Series.Count && pSplitHistogramChartControl.Series.Count > 0)
      {
        vDoFullReCreation = true;
        foreach (Series vSeries2 in pSplitHistogramChartControl.Series)
        {
          if (pSplitHistogramChartControl.PeriodizationDataDictionary.SplitDataList.FindName(vSeries2.Name) == null)
          {
            vDoFullReCreation = false;
            break;
          }
        }
      }
      
      int vCounter = 1;
      // vCollectionID counts splits from 0 and serves both as the SeriesData collection id and as
      // the palette index.
      foreach (PageData vSplitData in pSplitHistogramChartControl.PeriodizationDataDictionary.SplitDataList)
      {
        // Transparency and shrink come from the spread field and default to 0 when they cannot be
        // converted.
        int vBarTransparency = GeneralUtil.SafeConvertToInt(pSpreadField.BarTransparency, 0);
        double vShrinkPercent = GeneralUtil.SafeConvertToDouble(pSpreadField.ShrinkPercent, 0.0);

        bool vDivideByHoursPerDay = false;
        bool vIsCumulated = false;

        // Values are divided by hours per day unless a value unit is set that does not use the
        // calendar; a null ValueUnit also divides.
        if (pSplitHistogramChartControl.ValueUnit != null && !pSplitHistogramChartControl.ValueUnit.UseCalendar)
        {
          vDivideByHoursPerDay = false;
        }
        else
        {
          vDivideByHoursPerDay = true;
        }

        // vSeries is still null here, so every SeriesData starts without a series and
        // CreateHistogramSerie builds one. The ids run "1", "2" and so on from vCounter.
        Proteus.Data.SeriesData vSeriesData = new Proteus.Data.SeriesData(vCounter.ToString(),vSplitData.Name, vSplitData.GetValue(), vCollectionID, 0, Proteus.Data.SeriesTypeEnum.Periodic, Proteus.Data.ChartType.SplitHistogram, "", vBarTransparency, vShrinkPercent, PFPLineType.Line, true, vPointIndex++, vSeries, vCollectionID, vSeriesID++, vIndex, pSpreadField);
        vCounter++;
        pSplitHistogramChartControl.SeriesDataList.Add(vSeriesData);

        // The colour is set before the series is built so it can be copied onto the series view
        // below.
        vSeriesData.Color = GetCustomBarColor(pSplitHistogramChartControl, vSplitData , pSplitField, vCollectionID);
        Series vHistogramSerie = CreateHistogramSerie(pSplitHistogramChartControl, pSplitField, vSplitData.GetValue(), vSeriesData, vDivideByHoursPerDay, vIsCumulated, vDoFullReCreation);
        if (vHistogramSerie != null)
        {
          // The mapped or palette colour overrides whatever colour a copied template view carried.
          vHistogramSerie.View.Color = vSeriesData.Color;
          if (vHistogramSerie.View is StackedBarSeriesView)
          {
            ((StackedBarSeriesView)vHistogramSerie.View).FillStyle.FillMode = FillMode.Solid;
          }
          vCreatedSeriesList.Add(vHistogramSerie);
        }

        vCollectionID++;
      }

      // Old series are removed only now, after the template series was read during creation.
      pSplitHistogramChartControl.Series.Clear();
      pSplitHistogramChartControl.Series.AddRange(vCreatedSeriesList.ToArray());

      pSplitHistogramChartControl.RuntimeSelection = false;

      pSplitHistogramChartControl.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
      pSplitHistogramChartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
      pSplitHistogramChartControl.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
      pSplitHistogramChartControl.Legend.Shadow.Size = 4;
      pSplitHistogramChartControl.Legend.Shadow.Visible = true;

      // Closes the BeginUpdate opened at the start of the method.
      pSplitHistogramChartControl.Series.EndUpdate();

      pSplitHistogramChartControl.ResumeLayout();
     
      vHistogramSWContainer.Stop();
      Log.AddLogMessage(GetLogSource(), LogInfoType.PERFORMANCE, String.Format("CreateSeries: {0} ms", vHistogramSWContainer.ElapsedMilliseconds));

      // Debug.WriteLine runs only in builds with DEBUG defined.
      foreach (Series vSeries2 in pSplitHistogramChartControl.Series)
      {
        System.Diagnostics.Debug.WriteLine(string.Format(" Series Color {0}", vSeries2.View.Color));
      }

      
      return true;
    }

    /// <summary>
    /// When the workspace names a colour-mapping data source, its table is scanned with column 0 as
    /// split field, column 1 as split value and column 2 as colour text, and the first matching row
    /// wins. Otherwise the colour comes from the chart's palette, wrapping round by index: with 5
    /// palette entries, index 7 takes entry 2.
    /// </summary>
    private Color GetCustomBarColor(SplitHistogramChartControl pSplitHistogramChartControl,  PageData vSplitData, string pSplitField, int pDefaultColorIndex)
    {
      if (!string.IsNullOrEmpty(pSplitHistogramChartControl.Workspace.ColorMappingDataSourceID))
      {
        var vDataSource = Repository.Current.DataSources.FirstOrDefault(v => v.EntityID == pSplitHistogramChartControl.Workspace.ColorMappingDataSourceID);
        if (vDataSource != null)
        {
          DataTable vColorTable = vDataSource.GetDataTable(true);
          // Tables with fewer than three columns are ignored and the palette is used.
          if (vColorTable.Columns.Count >= 3)
          {
            foreach (DataRow vDataRow in vColorTable.Rows)
            {
              // Equals compares the cell as an object, so the cell's type must match the split
              // value's type as well as its value.
              if (vDataRow[0].ToString() == pSplitField && vDataRow[1].Equals(vSplitData.Value))
              {
                string vColor = vDataRow[2].ToString();
                return ColorHelper.ColorFromString(vColor);
              }
            }
          }
        }
      }

      var vPaletteEntry = pSplitHistogramChartControl.PaletteRepository[pSplitHistogramChartControl.PaletteName];
      var vPaletteEntry2 = vPaletteEntry[pDefaultColorIndex % vPaletteEntry.Count];
      return vPaletteEntry2.Color;
    }




    /// <summary>
    /// Prepares the split data of one chart from the toolbar choices. Grid stores are emptied and
    /// HistogramReady is lowered during the work. If AddSplitField yields 0, nothing else is
    /// initialised and the result is false. The current date is the workspace's TimeNowDate
    /// expression when it evaluates to a DateTime, and now otherwise.
    /// </summary>
    public override bool InitPeriodizationEngine(PeriodizationEngineChartControl pPeriodizationEngineChartControl)
    {
      bool vResult = false;

      ZeroDataStores(GridControl);

      HistogramReady = false;
      
      int vSplitFieldIndex = pPeriodizationEngineChartControl.PeriodizationDataDictionary.AddSplitField(PageIndex, SplitField, PageField);

      if (vSplitFieldIndex == 0)
      {

      }
      else
      {
        DateTime vCurrentDate = DateTime.Now;
        if (!string.IsNullOrEmpty(Workspace.TimeNowDate))
        {
          object vTempTimeNowDate = Repository.Current.Evaluate(Workspace.TimeNowDate);
          if (vTempTimeNowDate is DateTime)
            vCurrentDate = (DateTime)vTempTimeNowDate;
        }

        vResult = pPeriodizationEngineChartControl.PeriodizationDataDictionary.InitSplit(PageIndex, gSpreadField, vCurrentDate, gCalendars, pPeriodizationEngineChartControl.ValidMinMaxDate);
      
        pPeriodizationEngineChartControl.SetFilterText();
      }

      // Raised again on both paths.
      HistogramReady = true;

      return vResult;
    }

    /// <summary>
    /// Same setup driven by a layout instead of the toolbar, used for report charts. It also copies
    /// the layout's value unit into this control and logs a warning when there are 0 split values.
    /// The spread field is taken by position in PFPList, while FindPFP matches on PFP.Index.
    /// </summary>
    private bool InitPeriodizationEngine(SplitHistogramChartControl pSplitHistogramChartControl, DevExpress.XtraGrid.GridControl pGridControl, BRAVEBEX.Proteus.Configuration.Layout.HistogramLayout pHistogramLayout, object pPageValue)
    {
      bool vResult = false;

      ZeroDataStores(pGridControl);

      HistogramReady = false;

      ValueUnit = pHistogramLayout.SplitValueUnit;

      int vSplitFieldIndex = pSplitHistogramChartControl.PeriodizationDataDictionary.AddSplitField(pHistogramLayout.SplitDataSetIndex, pHistogramLayout.SplitSplitField, pHistogramLayout.SplitPagingField);

      if (vSplitFieldIndex == 0)
      {
        Log.AddLogMessage(GetLogSource(), LogInfoType.WARNING, "Report failed: There exist 0 split values.");
      }
      else
      {
        DateTime vCurrentDate = DateTime.Now;
        if (!string.IsNullOrEmpty(Workspace.TimeNowDate))
        {
          object vTempTimeNowDate = Repository.Current.Evaluate(Workspace.TimeNowDate);
          if (vTempTimeNowDate is DateTime)
            vCurrentDate = (DateTime)vTempTimeNowDate;
        }
        // With no table for the layout's data set index, vResult stays false.
        PDSTable vPDSTable = pSplitHistogramChartControl.PDSTableList.GetPDSTableByIndex(pHistogramLayout.SplitDataSetIndex);
        if (vPDSTable != null)
        {
          BRAVEBEX.Proteus.Configuration.Data.PFP vSpreadField = vPDSTable.PFPList[pHistogramLayout.SplitPFPIndex];
          vResult = pSplitHistogramChartControl.PeriodizationDataDictionary.InitSplit(pHistogramLayout.SplitDataSetIndex, vSpreadField, vCurrentDate, gCalendars, pSplitHistogramChartControl.ValidMinMaxDate);
        }
      }

      HistogramReady = true;
      
      return vResult;
    }

    /// <summary>
    /// The charts are rebuilt first if the paging field changed since the last build. The base
    /// calculation runs only when split values could be generated, and the default chart layout is
    /// updated only after it succeeds.
    /// </summary>
    public override bool CalculateHistogram(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItems)
    {
      if (LastPageField != PageField)
      {
        CreateChartControls();
      }

      if (GenerateSplitValues())
      {
        bool vResult = base.CalculateHistogram(pPeriodizationEngineChartControl, pPFPVisibilityItems);

        if (vResult)
          UpdateDefaultChartLayout();

        return vResult;
      }
      else
        return false;
      
    }

    /// <summary>
    /// Applies a saved layout to the toolbar and charts. The paging handler is detached while
    /// values are set in code and attached again before the splitter and refresh type are set. The
    /// spread field is chosen after the level because a level change refills the spread combo
    /// through LevelBarEditItem_EditValueChanged.
    /// </summary>
    public void SetLayout(HistogramLayout pHistogramLayout, bool pDoRefresh)
    {
      PagingFieldBarEditItem.EditValueChanged -= new EventHandler(PagingFieldBarEditItem_EditValueChanged);

      PageField = pHistogramLayout.SplitPagingField;

      SplitFieldBarEditItem.EditValue = pHistogramLayout.SplitSplitField;
      PagingFieldBarEditItem.EditValue = pHistogramLayout.SplitPagingField;

      PageIndex = pHistogramLayout.SplitDataSetIndex;

      foreach (PDSTable vPDSTable in LevelRepositoryItemComboBox.Items)
      {
        if (PageIndex == vPDSTable.Index)
        {
          LevelBarEditItem.EditValue = vPDSTable;
          // Spread fields are matched on PFP.Index, not on their position in the combo.
          foreach (PFP vPFP in SpreadFieldRepositoryItemComboBox.Items)
          {
            if (pHistogramLayout.SplitPFPIndex == vPFP.Index)
            {
              SpreadFieldBarEditItem.EditValue = vPFP;
              break;
            }
          }
          break;
        }
      }

      // Charts are rebuilt only when the layout's paging field differs from the one used in the
      // last build.
      if (LastPageField != PageField)
      {
        CreateChartControls();
      }

      AutoRefresh = pHistogramLayout.SplitAutoRefresh;
      AutoRefreshBarEditItem.EditValue = pHistogramLayout.SplitAutoRefresh;

      ValueUnit = pHistogramLayout.SplitValueUnit;
      SetValueUnit(this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.ValueUnit);

      BaseTimeUnit vBaseTimeUnit = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.FindDefaultTimeUnit();

      // The time unit falls back from the layout's unit to the default unit and then to the first
      // unit of the active chart.
      BaseTimeUnit vBaseTimeUnit2 = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits.Find(pHistogramLayout.SplitTimeUnit, pHistogramLayout.SplitTimeUnitFormat, false);

      if (vBaseTimeUnit2 == null)
        vBaseTimeUnit2 = vBaseTimeUnit;

      if (vBaseTimeUnit2 == null)
        vBaseTimeUnit2 = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.TimeUnits[0];

      SetTimeResolution(vBaseTimeUnit2);

      foreach (PeriodizationEngineChartControl chartControl in this.PeriodizationEngineChartControlCollection.Values)
        chartControl.SetTimeUnit(vBaseTimeUnit2.DateTimeMeasureUnit, vBaseTimeUnit2.DateTimeFormat, vBaseTimeUnit2.GetIsCutOff());

      DateTime vCurrDate = pHistogramLayout.SplitCurrentDate;

      // An unset current date (MinValue) falls back to the layout's start date.
      if (vCurrDate == DateTime.MinValue)
        vCurrDate = pHistogramLayout.SplitStartDate;

      SetStartDateTimeControl(pHistogramLayout.SplitStartDate);
      SetCurrentDateTimeControl(vCurrDate);
      SetEndDateTimeControl(pHistogramLayout.SplitEndDate);
      SetZoomFactorControl(pHistogramLayout.SplitZoom);
      LegendBarEditItem.EditValue = pHistogramLayout.SplitLegend;

      PagingFieldBarEditItem.EditValueChanged += new EventHandler(PagingFieldBarEditItem_EditValueChanged);
      SetGraphGridVerticalSplitPercent(pHistogramLayout.SplitChartVsDataGridSplitterPercent);

      // A refresh type of 0 keeps the current one.
      if (pHistogramLayout.SplitRefreshType > 0)
      {
        RefreshTypeBarEditItem.EditValue = pHistogramLayout.SplitRefreshType;
        gHistogramRefreshType = pHistogramLayout.SplitRefreshType;
      }

      // Slot 1 of ChartLayouts holds this histogram's chart XML. Without a default layout the XML
      // is applied only when the layout has one; otherwise the layout's XML wins over
      // gDefaultChartLayout. Legend and range are set after the XML, so the layout's values are
      // the last ones applied.
      if (string.IsNullOrEmpty(gDefaultChartLayout))
      {
        if (pHistogramLayout.ChartLayouts != null && pHistogramLayout.ChartLayouts.Count > 1)
        {
          this.PeriodizationEngineChartControlCollection.LayoutXML = pHistogramLayout.ChartLayouts[1];
          SetChartLegendsAndTimeRange(this.PeriodizationEngineChartControlCollection.Values, pHistogramLayout.SplitLegend, pHistogramLayout.SplitStartDate, pHistogramLayout.SplitEndDate);
        }
      }
      else
      {
        if (pHistogramLayout.ChartLayouts != null && pHistogramLayout.ChartLayouts.Count > 1)
          this.PeriodizationEngineChartControlCollection.LayoutXML = pHistogramLayout.ChartLayouts[1];
        else
          this.PeriodizationEngineChartControlCollection.LayoutXML = gDefaultChartLayout;

        SetChartLegendsAndTimeRange(this.PeriodizationEngineChartControlCollection.Values, pHistogramLayout.SplitLegend, pHistogramLayout.SplitStartDate, pHistogramLayout.SplitEndDate);
      }

      if (pDoRefresh)
        DoRefreshClick();

    }

    /// <summary>
    /// Sets the legend and current date range on each given chart.
    /// </summary>
    void SetChartLegendsAndTimeRange(Dictionary<string, PeriodizationEngineChartControl>.ValueCollection pChartControls, bool pSplitLegend, DateTime pStartDate, DateTime pEndDate)
    {
      foreach (PeriodizationEngineChartControl chartControl in pChartControls)
      {
        chartControl.Legend.Visibility = pSplitLegend ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        chartControl.CurrMinDate = pStartDate;
        chartControl.CurrMaxDate = pEndDate;
      }
    }

    /// <summary>
    /// Writes the current settings into the given layout and returns the same instance. Values
    /// whose editor is null keep what the layout already held. The chart XML goes to slot 1, so an
    /// empty list first gets an empty slot 0. For example, a count of 0 becomes ["", xml], a count
    /// of 1 becomes [old, xml], and a count of 3 has slot 1 overwritten.
    /// </summary>
    public override HistogramLayout GetLayout(HistogramLayout pHistogramLayout)
    {
      HistogramLayout vHistogramLayout = pHistogramLayout;

      vHistogramLayout.SplitAutoRefresh = AutoRefresh;

      vHistogramLayout.SplitValueUnit = (ValueUnit)UnitBarEditItem.EditValue;

      // The time resolution editor must hold a BaseTimeUnit; it is read three times without a null
      // check.
      vHistogramLayout.SplitTimeUnit = ((BaseTimeUnit)TimeResolutionBarEditItem.EditValue).DateTimeMeasureUnit;
      vHistogramLayout.SplitTimeUnitString = ((BaseTimeUnit)TimeResolutionBarEditItem.EditValue).Caption;
      vHistogramLayout.SplitTimeUnitFormat = ((BaseTimeUnit)TimeResolutionBarEditItem.EditValue).DateTimeFormat;

      if (StartDateTimeBarEditItem.EditValue != null)
        vHistogramLayout.SplitStartDate = (DateTime)StartDateTimeBarEditItem.EditValue;

      if (CurrDateTimeBarEditItem.EditValue != null)
        vHistogramLayout.SplitCurrentDate = (DateTime)CurrDateTimeBarEditItem.EditValue;

      if (EndDateTimeBarEditItem.EditValue != null)
        vHistogramLayout.SplitEndDate = (DateTime)EndDateTimeBarEditItem.EditValue;

      if (ZoomFactorBarEditItem.EditValue != null)
        vHistogramLayout.SplitZoom = (int)ZoomFactorBarEditItem.EditValue;

      if (LegendBarEditItem.EditValue != null)
        vHistogramLayout.SplitLegend = (bool)LegendBarEditItem.EditValue;

      if (LevelBarEditItem.EditValue != null)
        vHistogramLayout.SplitDataSetIndex = ((PDSTable)LevelBarEditItem.EditValue).Index;

      if (SpreadFieldBarEditItem.EditValue != null)
        vHistogramLayout.SplitPFPIndex = ((PFP)SpreadFieldBarEditItem.EditValue).Index;

      if (SplitFieldBarEditItem.EditValue != null)
        vHistogramLayout.SplitSplitField = (string)SplitFieldBarEditItem.EditValue;

      if (PagingFieldBarEditItem.EditValue != null)
        vHistogramLayout.SplitPagingField = (string)PagingFieldBarEditItem.EditValue;

      vHistogramLayout.SplitChartVsDataGridSplitterPercent = GetGraphGridVerticalSplitPercent();

      if (RefreshTypeBarEditItem.EditValue != null)
        vHistogramLayout.SplitRefreshType = (HistogramRefreshType)RefreshTypeBarEditItem.EditValue;

      if (vHistogramLayout.ChartLayouts.Count > 1)
      {
        vHistogramLayout.ChartLayouts[1] = GetChartLayout();
      }
      else
      {
        if (vHistogramLayout.ChartLayouts.Count == 0)
          vHistogramLayout.ChartLayouts.Add("");

        vHistogramLayout.ChartLayouts.Add(GetChartLayout());
      }

      return vHistogramLayout;
    }

    /// <summary>
    /// Finds the field whose Index equals pPFPIndex in the table for pDataSetIndex and returns null
    /// when none matches.
    /// </summary>
    PFP FindPFP(int pDataSetIndex, int pPFPIndex, PDSTableList pPDSTableList)
    {
      PFP vResult = null;
      PDSTable vPDSTable = pPDSTableList.GetPDSTableByIndex(pDataSetIndex);
      foreach (PFP vPFP in vPDSTable.PFPList)
      {
        if (vPFP.Index == pPFPIndex)
        {
          vResult = vPFP;
          break;
        }
      }

      return vResult;
    }

    /// <summary>
    /// Sets a report chart's date range by refresh type. WorkSchedule clamps the work schedule to
    /// the first and last day of the active chart's engine. AutoZoom only updates the stored
    /// auto-scale days. EntireProject leaves the range untouched, and every other type takes the
    /// layout's start and end dates.
    /// </summary>
    void UserRangeFromLayout(SplitHistogramChartControl pSplitHistogramChartControl, HistogramLayout pHistogramLayout)
    {
      DateTime vStartDate = pHistogramLayout.SplitStartDate;
      DateTime vEndDate = pHistogramLayout.SplitEndDate;

      if (pHistogramLayout.SplitRefreshType == HistogramRefreshType.WorkSchedule)
      {
        DateTime vWorkScheduleDateLeft = WorkScheduleDateLeft;
        DateTime vWorkScheduleDateRight = WorkScheduleDateRight;

        // For example, a schedule starting before the engine's first day is moved to that first
        // day.
        if (WorkScheduleStart < this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First)
          vWorkScheduleDateLeft = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_First;
        else
          vWorkScheduleDateLeft = WorkScheduleStart;

        if (WorkScheduleFinish > this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last)
          vWorkScheduleDateRight = this.PeriodizationEngineChartControlCollection.ActivePeriodizationEngineChartControl.PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.Day_Last;
        else
          vWorkScheduleDateRight = WorkScheduleFinish;

        pSplitHistogramChartControl.CurrMinDate = vWorkScheduleDateLeft;
        pSplitHistogramChartControl.CurrMaxDate = vWorkScheduleDateRight;
      }

      else if (pHistogramLayout.SplitRefreshType == HistogramRefreshType.AutoZoom)
      {
        // The layout's Items serve as the field visibility list for the range calculation.
        DateTime[] vDateTimeArray = CalcAutoScaleRange(pSplitHistogramChartControl, pHistogramLayout.Items);
        vStartDate = vDateTimeArray[0];
        vEndDate = vDateTimeArray[1];

        if (vStartDate != gAutoScaleDayStart ||  vEndDate != gAutoScaleDayEnd)
        {
          // MaxValue and MinValue are the starting values CalcAutoScaleRange returns when no data
          // narrowed them, so they never overwrite the stored days.
          if (vStartDate != DateTime.MaxValue)
            gAutoScaleDayStart = vStartDate;

          if (vEndDate != DateTime.MinValue)
            gAutoScaleDayEnd = vEndDate;
        }

      }
      else if (pHistogramLayout.SplitRefreshType == HistogramRefreshType.EntireProject)
      {
        return;
      }
      else
      {
        pSplitHistogramChartControl.CurrMinDate = pHistogramLayout.SplitStartDate;
        pSplitHistogramChartControl.CurrMaxDate = pHistogramLayout.SplitEndDate;
      }
    }

    /// <summary>
    /// Builds one standalone chart from a layout for a report, with a fixed 1000 by 600 size. The
    /// order is chart, time unit, value unit, engine, hist table, optional date range from the
    /// layout, then series. The range must be set before the series because CreateHistogramSerie
    /// reads CurrMinDate and CurrMaxDate.
    /// </summary>
    private PeriodizationEngineChartControl CreateSplitHistogram(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, ActiveFilterStringList pActiveFilterStrings, HistogramLayout pHistogramLayout, DateTime pMinDate, DateTime pMaxDate, bool pUseDateRangeFromLayout, object pPageValue)
    {
      DateTime vMinDate = pMinDate;
      DateTime vMaxDate = pMaxDate;

      // The layout's dates replace the caller's range only when asked.
      if (pUseDateRangeFromLayout)
      {
        vMinDate = pHistogramLayout.SplitStartDate;
        vMaxDate = pHistogramLayout.SplitEndDate;
      }

      SplitHistogramChartControl vSplitHistogramChartControl = new SplitHistogramChartControl(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, gCalendars, vMinDate, vMaxDate, pHistogramLayout.SplitDataSetIndex, pHistogramLayout.SplitPagingField, pPageValue);
      InitializeComponent(vSplitHistogramChartControl, pHistogramLayout.SplitLegend);
      vSplitHistogramChartControl.Init(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, gCalendars, vMinDate, vMaxDate, pHistogramLayout.SplitDataSetIndex, pHistogramLayout.SplitPagingField, pPageValue);

      // The layout's time unit string "Cutoff" turns on cut-off mode.
      vSplitHistogramChartControl.SetTimeUnit(pHistogramLayout.SplitTimeUnit, pHistogramLayout.SplitTimeUnitFormat, pHistogramLayout.SplitTimeUnitString == "Cutoff");

      vSplitHistogramChartControl.ValueUnit = pHistogramLayout.SplitValueUnit;

      vSplitHistogramChartControl.Size = new Size(1000, 600);

      // No grid is passed for a report chart.
      InitPeriodizationEngine(vSplitHistogramChartControl, null, pHistogramLayout, pPageValue);

      PFP vPFP = FindPFP(pHistogramLayout.SplitDataSetIndex, pHistogramLayout.SplitPFPIndex, pMainDataSet.PDSTableList);

      vSplitHistogramChartControl.UpDateSelectedHistDataElementList(false);

      vSplitHistogramChartControl.CreateHistTableSplit(true, pHistogramLayout.SplitSplitField, pHistogramLayout.SplitValueUnit, ExcludeEmptyLists, AddGridControlSummaryColumn);

      if (pUseDateRangeFromLayout)
        UserRangeFromLayout(vSplitHistogramChartControl, pHistogramLayout);

      CreateGraphSeries(vSplitHistogramChartControl, vPFP, pHistogramLayout.SplitSplitField);

      vSplitHistogramChartControl.SetFilterText();

      vSplitHistogramChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
      
      // If the chart's unit cannot be applied to the X axis, the axis falls back to days, the
      // chart to "yyyy-MM-dd", and a warning is logged.
      Diagram vDiagram = GetXyDiagram(vSplitHistogramChartControl);
      if (vDiagram != null)
      {
        try
        {
          ((XYDiagram)vDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = vSplitHistogramChartControl.DateTimeMeasurementUnit;
          ((XYDiagram)vDiagram).AxisX.DateTimeScaleOptions.GridAlignment = vSplitHistogramChartControl.DateTimeGridAlignment;
        }
        catch (Exception pException)
        {
          ((XYDiagram)vDiagram).AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
          vSplitHistogramChartControl.SetTimeUnit( DateTimeMeasureUnit.Day, "yyyy-MM-dd", false);

          Log.AddLogMessage(GetLogSource(), LogInfoType.WARNING, "Setting DateTimeMeasureUnit failed : " + vSplitHistogramChartControl.DateTimeMeasurementUnit + " Using : " + ((XYDiagram)vDiagram).AxisX.DateTimeMeasureUnit + " : " + GeneralUtil.GetCustomExceptionMessage(pException));
        }
      }

      // Applied again after the axis setup, so the layout's time unit is the last one set.
      vSplitHistogramChartControl.SetTimeUnit(pHistogramLayout.SplitTimeUnit, pHistogramLayout.SplitTimeUnitFormat, pHistogramLayout.SplitTimeUnitString == "Cutoff");

     SetYAxisTexts(vSplitHistogramChartControl);

     if (vSplitHistogramChartControl.XYDiagram != null)
      vSplitHistogramChartControl.ApplyAxisXCustomLabels(vSplitHistogramChartControl.XYDiagram.AxisX);

      return vSplitHistogramChartControl;
    }

    /// <summary>
    /// Covers every chart in the collection, not only the one passed in, and every split value of
    /// each chart. It takes accumulated data over each chart's full MinDate to MaxDate range and
    /// lets FindStartEnd narrow the shared bounds using the table's percent limits. With no data it
    /// returns {MaxValue, MinValue}.
    /// </summary>
    public override DateTime[] CalcAutoScaleRange(PeriodizationEngineChartControl pPeriodizationEngineChartControl, PFPVisibilityItemCollection pPFPVisibilityItemCollection)
    {
      DateTime vMinStartDate = DateTime.MaxValue;
      DateTime vMaxEndDate = DateTime.MinValue;

      foreach (PeriodizationEngineChartControl vPeriodizationEngineChartControl in this.PeriodizationEngineChartControlCollection.Values)
      {
        var vPDSTable = vPeriodizationEngineChartControl.PeriodizationDataDictionary.PDSTableList.GetPDSTable(PageIndex);
        if (vPDSTable != null)
        {
          for (int vIndex = 0; vIndex < vPeriodizationEngineChartControl.PeriodizationDataDictionary.SplitDataList.Count; vIndex++)
          {
            string vSplitValue = vPeriodizationEngineChartControl.PeriodizationDataDictionary.SplitDataList[vIndex].Name;

            TimephasedDataCollection vTimephasedDataCollection = GetData(vPeriodizationEngineChartControl, 0, new ActivityKey(vSplitValue, 0, SplitField), vSplitValue, vPeriodizationEngineChartControl.MinDate, vPeriodizationEngineChartControl.MaxDate, false, true);

            FindStartEnd(vTimephasedDataCollection, vPDSTable.AutoScaleStartPercent, vPDSTable.AutoScaleEndPercent, ref vMinStartDate, ref vMaxEndDate);
          }
        }
      }

      return new DateTime[] { vMinStartDate, vMaxEndDate };
    }


    /// <summary>
    /// The Y axis title shows the value unit's caption and stays unchanged when there is no diagram
    /// or value unit.
    /// </summary>
    public void SetYAxisTexts(SplitHistogramChartControl pSplitHistogramChartControl)
    {
      Diagram vDiagram = GetXyDiagram(pSplitHistogramChartControl);
      if (vDiagram != null && pSplitHistogramChartControl.ValueUnit != null)
      {
        ((XYDiagram)vDiagram).AxisY.Title.Text = string.Format("{0}", pSplitHistogramChartControl.ValueUnit.Caption);
      }
    }

    /// <summary>
    /// The Y axis title is set after the base refresh and only on the active chart.
    /// </summary>
    public override void DoRefresh()
    {
      base.DoRefresh();
      SetYAxisTexts(SplitHistogramChartControl);
    }


    public override int ApplyFilter(ActiveFilterStringList pActiveFilterStrings)
    {
      return base.ApplyFilter(pActiveFilterStrings);
    }

    /// <summary>
    /// Builds report charts from a layout. Without a paging field there is one chart under empty
    /// keys; with one there is a chart per page value, the first one flagged. An empty page list
    /// gives an empty collection.
    /// </summary>
    public PeriodizationEngineChartControlCollection CreateSplitHistogramCollection(bool pValidMinMaxDate, MainDataSet pMainDataSet, Workspace pWorkspace, ActiveFilterStringList pActiveFilterStrings, HistogramLayout pHistogramLayout, DateTime pMinDate, DateTime pMaxDate, bool pUseDateRangeFromLayout)
    {
      PeriodizationEngineChartControlCollection vPeriodizationEngineChartControlCollection = new PeriodizationEngineChartControlCollection();

      string vPagingField = pHistogramLayout.SplitPagingField;
      if (string.IsNullOrEmpty(vPagingField))
      {
        PeriodizationEngineChartControl vSplitHistogramChartControl = CreateSplitHistogram(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pHistogramLayout, pMinDate, pMaxDate, pUseDateRangeFromLayout, null);
        vPeriodizationEngineChartControlCollection.AddChart("", "", vSplitHistogramChartControl);
      }
      else
      {
        // Page values are regenerated from the layout's data set and paging field under the given
        // filters, not read from the toolbar.
        PageDataDataList vPageDataDataList = GeneratePagingValues(pHistogramLayout.SplitDataSetIndex, pHistogramLayout.SplitPagingField, pActiveFilterStrings);
        if (vPageDataDataList.Count > 0)
        {
          int vIndex = 0;
          foreach (PageData v in vPageDataDataList)
          {
            PeriodizationEngineChartControl vSplitHistogramChartControl = CreateSplitHistogram(pValidMinMaxDate, pMainDataSet, pWorkspace, pActiveFilterStrings, pHistogramLayout, pMinDate, pMaxDate, pUseDateRangeFromLayout, v.Value);
            vPeriodizationEngineChartControlCollection.AddChart(vPageDataDataList.SplitField, v.Name, vSplitHistogramChartControl, vIndex == 0);
            vSplitHistogramChartControl.SetFilterText();
            vIndex++;
          }
        }
      }

      return vPeriodizationEngineChartControlCollection;
    }

    /// <summary>
    /// Builds the printed report. The splitter percent becomes a fraction, so 60 gives 0.6. With
    /// several charts the first page of each chart's report goes into one multi-page report,
    /// stopping at the first chart whose report is null. With one chart that chart's report is
    /// returned as is, and with none the result is null.
    /// </summary>
    public override PSXtraReport CreateReport(ProteusReportSettings pProteusReportSettings, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, string pTitle, ActiveFilterStringList pActiveFilterStringList, HistogramLayout pHistogramLayout, bool pIncludeGraph, bool pIncludeGrid, string pReadableFilterString, bool pUseDateRangeFromLayout)
    {
      PSXtraReport vPSXtraReport = null;

      float vChartVsDataGridSplitterPercent = pHistogramLayout.SplitChartVsDataGridSplitterPercent / 100.0f;

      PeriodizationEngineChartControlCollection vPeriodizationEngineChartControlCollection = CreateSplitHistogramCollection(true, gMainDataSet, Workspace, pActiveFilterStringList, pHistogramLayout, pProteusReportSettings.TimeRangeStart, pProteusReportSettings.TimeRangeEnd, pUseDateRangeFromLayout);

      // More than one chart means paging is active.
      if (vPeriodizationEngineChartControlCollection.Values.Count > 1)
      {
        vPSXtraReport = new PSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings.PrinterPageSettings, "Split Histogram", "", Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
        vPSXtraReport.OnePageOnly = false;

        foreach (PeriodizationEngineChartControl chartControl in vPeriodizationEngineChartControlCollection.Values)
        {
          DevExpress.XtraGrid.GridControl vGridControl = CreateGridControl(chartControl, LoginFullName, chartControl.ValueUnit, true, true);

          HistogramXtraReport vHistogramXtraReport = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, (SplitHistogramChartControl)chartControl, vGridControl, pIncludeGraph, pIncludeGrid, vChartVsDataGridSplitterPercent, pTitle, pReadableFilterString, true, pHistogramLayout.SplitSplitField, true, GetLogSource());
          if (vHistogramXtraReport != null)
            vPSXtraReport.Pages.Add(vHistogramXtraReport.Pages[0]);
          else
            break;
        }

      }
      else
      {
        foreach (PeriodizationEngineChartControl chartControl in vPeriodizationEngineChartControlCollection.Values)
        {
          DevExpress.XtraGrid.GridControl vGridControl = CreateGridControl(chartControl, LoginFullName, chartControl.ValueUnit, true, true);
          vPSXtraReport = CreateReport(pProteusReportSettings, pGenerateReportHeaderFooter, pReportHeaderFooter, (SplitHistogramChartControl)chartControl, vGridControl, pIncludeGraph, pIncludeGrid, vChartVsDataGridSplitterPercent, pTitle, pReadableFilterString, true, pHistogramLayout.SplitSplitField, true, GetLogSource());
          // Only the first chart is reported.
          break;
        }
      }

      return vPSXtraReport;
    }

    #endregion

    #region Dispose function

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Managed components are disposed only when called from Dispose, not from a finaliser.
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
    /// Container for designer components; it is disposed above when not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    #endregion

  }
}
