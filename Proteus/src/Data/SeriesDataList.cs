/*
 * Chart series list bound through BindingList. It can look entries up by data column and PFP
 * index, by a full key, or by the text key that SeriesData.ToString produces, and it can check
 * whether a column should be shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraCharts.Native;

namespace Proteus.Data
  {
  public class SeriesDataList : BindingList<SeriesData>
    {

    /// <summary>
    /// Matches on DataIndex, not DataSetIndex, and returns every match, possibly none.
    /// </summary>
    public List<SeriesData> Find(int pDataIndex, int pPFPIndex)
      {
      List<SeriesData> vList = new List<SeriesData>();
      foreach (SeriesData vSeriesData in this)
        {
        if (vSeriesData.DataIndex == pDataIndex && vSeriesData.PFPIndex== pPFPIndex)
          {
          vList.Add(vSeriesData);
          }
        }
      return vList;
      }
    /// <summary>
    /// Returns the first match, or null. The PFP is compared by its text when the entry has one and
    /// by PFPIndex otherwise, so pPFPEntityID is ignored for entries without a PFP.
    /// </summary>
    public SeriesData Find(String pPFPEntityID, int pSetDataIndex, int pPFPIndex, SeriesTypeEnum pSeriesTypeEnum)
      {
      SeriesData vSeriesData = null;
      foreach (SeriesData vSD in this)
        {
        bool vIsSamePFP = false;
        if (vSD.PFP != null)
          vIsSamePFP = vSD.PFP.ToString() == pPFPEntityID;
        else
          vIsSamePFP = vSD.PFPIndex == pPFPIndex;
          
        if (vSD.DataSetIndex == pSetDataIndex && vIsSamePFP && vSD.SeriesType == pSeriesTypeEnum)
          {
          vSeriesData = vSD;
          break;
          }
        }
      return vSeriesData;
      }
    /// <summary>
    /// Needs at least four comma-separated parts, otherwise returns null. The last three parts are
    /// DataSetIndex, PFPIndex and the SeriesType name; everything before them is rejoined with
    /// commas as the PFP text. Example: "A,B,2,5,T" gives PFP text "A,B", 2, 5 and type T.
    /// Convert.ToInt16 and Enum.Parse throw on text they cannot read.
    /// </summary>
    public SeriesData Find(String pInputStr)
      {
      SeriesData vSeriesData = null;
      
      String[] vArr = pInputStr.Split(new Char[] { ',' });
      if (vArr.Length > 3)
        {
        String vPFPEntityIDStr = vArr[0];
        int vSetDataIndex;
        int vPFPIndex;
        SeriesTypeEnum vSeriesType;
        if (vArr.Length > 4)
          {
          for (int vPos = 0; vPos < (vArr.Length-4); vPos++)
            vPFPEntityIDStr += (","+vArr[1+vPos]);
          }
        vSetDataIndex = Convert.ToInt16( vArr[vArr.Length - 3] );
        vPFPIndex = Convert.ToInt16(vArr[vArr.Length - 2]);
        vSeriesType = (SeriesTypeEnum)Enum.Parse(typeof(SeriesTypeEnum), vArr[vArr.Length - 1]);
        vSeriesData = this.Find(vPFPEntityIDStr, vSetDataIndex, vPFPIndex, vSeriesType);
        }
      return vSeriesData;
      }
    public bool IsChoosen(int pDataIndex, int pPFPIndex)
      {
      List<SeriesData> vSDList = this.Find(pDataIndex, pPFPIndex);
      bool vIsChoosen = (vSDList.Count == 0);//-- when there is no SeriesData for the DataIndex and PFPIndex, the Column should be shown
      // Otherwise the column is shown only if at least one matching entry is Checked; Unchecked
      // and Indeterminate entries do not count.
      foreach (SeriesData vSeriesData in vSDList)
        {
        if (vSeriesData.CheckState == CheckState.Checked)
          {
          vIsChoosen = true;
          break;
          }
        }
      return vIsChoosen;
      }
    }
  }
