/*
 * Holds the settings of one chart series entry: the data set, column index and PFP it belongs to,
 * its caption and value, and display options such as colour text, transparency, width shrink and
 * line type. It also holds its ID and parent ID, plus the chart Series, z-order and check state,
 * which can be assigned later. The three shorter constructors all chain into the full one, filling
 * unset indices and IDs with -1. ToString writes a comma-separated key that
 * SeriesDataList.Find(String) parses back to locate the same entry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraCharts;

using BRAVEBEX.Proteus.Configuration.Data;

namespace Proteus.Data
  {
  public class SeriesData
    {
    string gEntityID;

    private PFP gPFP;
    private string gCaption;
    private object gValue;
    private SeriesTypeEnum gSeriesTypeEnum;
    private string gColorString;
    /// <summary>
    /// Nothing here derives this from gColorString; it keeps its default until the Color setter is
    /// used.
    /// </summary>
    private Color gColor;
    private int gTransparency;
    private double gWidthShrinkPercent;
    private PFPLineType gCumulatedLineType = PFPLineType.Line;
    private bool gPlotIt = false;
    private int gID = -1;
    private int gParentID = -1;
    private int gZOrder = -1;
    private Series gSeries;
    /// <summary>
    /// -1 means no data column, which is what HasData tests.
    /// </summary>
    private int gDataIndex = -1;
    private int gDataSetIndex = -1;
    private int gPFPIndex = -1;
    private CheckState gCheckState = CheckState.Unchecked;
    private ChartType gChartType = ChartType.Unknown;

    public string EntityID
      {
      get { return gEntityID; }
      private set { gEntityID = value; }
      }
    public PFP PFP
      {
      get { return gPFP; }
      }
    public string Caption
      {
      get { return gCaption; }
      }
    public object Value
      {
      get { return gValue; }
      }
    public SeriesTypeEnum SeriesType
      {
      get { return gSeriesTypeEnum; }
      }
    public string ColorString
      {
      get { return gColorString; }
      }
    public Color Color
      {
      get { return gColor; }
      set { gColor = value; }
      }
    public int Transparency
      {
      get { return gTransparency; }
      }
    public double WidthShrinkPercent
      {
      get { return gWidthShrinkPercent; }
      }
    public PFPLineType CumulatedLineType
      {
      get { return gCumulatedLineType; }
      }
    public bool PlotIt
      {
      get { return gPlotIt; }
      }
    public int ID
      {
      get { return gID; }
      }
    public int ParentID
      {
      get { return gParentID; }
      }
    public Series Series
      {
      get { return gSeries; }
      set { gSeries = value; }
      }
    public int ZOrder
      {
      get { return gZOrder; }
      set { gZOrder = value; }
      }
    public int DataIndex
      {
      get { return gDataIndex; }
      }
    public bool HasData
      {
      get { return (gDataIndex > -1); }
      }
    public int DataSetIndex
      {
      get { return gDataSetIndex; }
      }
    public int PFPIndex
      {
      get { return gPFPIndex; }
      }
    public CheckState CheckState
      {
      get { return gCheckState; }
      set { gCheckState = value; }
      }
    public ChartType ChartType
      {
      get { return gChartType; }
      set { gChartType = value; }
      }
    /// <summary>
    /// PFP-based entry: no value, plotted, and DataIndex -1, so HasData is false; it has no ID or
    /// parent.
    /// </summary>
    public SeriesData(string pEntityID, string pCaption, int pDataSetIndex, int pPFPIndex, SeriesTypeEnum pSeriesTypeEnum, ChartType pChartType, PFP pPFP)
      : this(pEntityID, pCaption, null, pDataSetIndex, pPFPIndex, pSeriesTypeEnum, pChartType, "", 0, 0, PFPLineType.Line, true, -1, null, -1, -1, -1, pPFP)
      {
      }

    /// <summary>
    /// Entry with IDs but no PFP, so ToString writes a blank PFP part and lookups fall back to
    /// PFPIndex matching.
    /// </summary>
    public SeriesData(string pEntityID, string pCaption, int pDataSetIndex, int pPFPIndex, SeriesTypeEnum pSeriesTypeEnum, ChartType pChartType,
      bool pPlotIt, int pID, int pParentID)
      : this(pEntityID, pCaption, null, pDataSetIndex, pPFPIndex, pSeriesTypeEnum, pChartType, "", 0, 0, PFPLineType.Line, pPlotIt, -1, null, -1, pID, pParentID, null)
      {
      }
    
    /// <summary>
    /// Takes the full set of display values but leaves out the parent and the PFP.
    /// </summary>
    public SeriesData(string pEntityID, string pCaption, object pValue, int pDataSetIndex, int pPFPIndex, SeriesTypeEnum pSeriesTypeEnum, ChartType pChartType, 
        string pColor, int pTransparency, double pWidthShrinkPercent, PFPLineType pCumulatedLineType, bool pPlotIt, int pZOrder, Series pSeries, int pDataIndex, int pID)
      : this(pEntityID, pCaption, pValue, pDataSetIndex, pPFPIndex, pSeriesTypeEnum, pChartType, pColor, pTransparency, pWidthShrinkPercent, pCumulatedLineType, pPlotIt, 
        pZOrder, pSeries, pDataIndex, pID, -1, null)
      {
      }

    public SeriesData(string pEntityID, string pCaption, object pValue, int pDataSetIndex, int pPFPIndex, SeriesTypeEnum pSeriesTypeEnum, ChartType pChartType,
      string pColor, int pTransparency, double pWidthShrinkPercent, PFPLineType pCumulatedLineType, bool pPlotIt, int pZOrder, Series pSeries, int pDataIndex, int pID, int pParentID, PFP pPFP)
      {
      gEntityID = pEntityID;
      gDataSetIndex = pDataSetIndex;
      gPFPIndex = pPFPIndex;
      gPFP = pPFP;
      gCaption = pCaption;
      gValue = pValue;
      gSeriesTypeEnum = pSeriesTypeEnum;
      gChartType = pChartType;
      gColorString = pColor;
      gTransparency = pTransparency;
      gWidthShrinkPercent = pWidthShrinkPercent;
      gCumulatedLineType = pCumulatedLineType;
      gPlotIt = pPlotIt;
      gZOrder = pZOrder;
      gSeries = pSeries;
      gDataIndex = pDataIndex;
      gID = pID;
      gParentID = pParentID;
      }
    /// <summary>
    /// The text comes only from Value: null and DBNull give an empty string, and so does a value
    /// whose text is the literal &lt;blank&gt;.
    /// </summary>
    public string GetValue()
      {
      string vStr = this.Caption;
      if (this.Value == null || this.Value is DBNull)
        {
        vStr = "";
        }
      else
        {
        vStr = this.Value.ToString();
        if (vStr == "<blank>")
          vStr = "";
        }

      return vStr;
      }
    /// <summary>
    /// Key of four comma-separated parts: the PFP text (a single space when there is none),
    /// DataSetIndex, PFPIndex and SeriesType. The PFP text may itself contain commas, which
    /// Find(String) rejoins.
    /// </summary>
    public override string ToString()
      {
      if (this.PFP != null)
        return this.PFP.ToString()+","+this.DataSetIndex+","+this.PFPIndex+","+this.SeriesType;
      else
        return " ,"+this.DataSetIndex+","+this.PFPIndex+","+this.SeriesType;
      }
    }
  }
