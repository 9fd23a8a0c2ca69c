/*
 * Stores the saved state of a histogram chart and a split chart, plus per-data-set visibility
 * entries for PFP series. PFPVisibilityItemCollection keys each entry either by a numeric PFPIndex
 * or by a PFPEntityID string. The four-argument Find chooses between the two lookups through
 * pUseEntityID, and IsVisible and Delete both go through it. ContainsEntityID tells whether the
 * entity ID lookup can be used for the whole list. HistogramLayout.Clone copies the settings into
 * a new object with a fresh PrimKey and new visibility entries.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraCharts;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class PFPVisibilityItemCollection : List<PFPVisibilityItem>
    {
        //looks at each item to see if it contains an EntityID
        //if all items with a non-negative index contain entities IDs then return true
        //this is here for backwwards comatibilty   no EntityIDs equal old layout so we need to use PFPIndex
        public bool ContainsEntityID()
        {
            // An empty list returns false, so it falls back to index lookups. For example, entries
            // (index 0, ID set) and (index -1, no ID) give true, and adding (index 2, no ID) turns
            // the result to false.
            bool lResult = Count > 0;
            foreach (PFPVisibilityItem lItem in this)
            {
                if (string.IsNullOrEmpty(lItem.PFPEntityID) && lItem.PFPIndex >= 0)
                {
                    lResult = false;
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Returns the first entry that matches both the data set and the PFP index, or null.
        /// </summary>
        public PFPVisibilityItem Find(int pDataSetIndex,  int pPFPIndex)
        {
            PFPVisibilityItem lResult = null;
            foreach (PFPVisibilityItem lItem in this)
            {
                if (lItem.DataSetIndex == pDataSetIndex && lItem.PFPIndex == pPFPIndex)
                {
                    lResult = lItem;
                    break;
                }
            }
            return lResult;
        }

        public PFPVisibilityItem Find(int pDataSetIndex, string pPFPEntityID)
        {
            PFPVisibilityItem lResult = null;
            foreach (PFPVisibilityItem lItem in this)
            {
                // A null or empty ID on either side never matches. Both IDs are lower-cased before
                // comparing, so "AbC" and "abc" find the same entry.
                if (!string.IsNullOrEmpty(pPFPEntityID) && !string.IsNullOrEmpty(lItem.PFPEntityID) && lItem.DataSetIndex==pDataSetIndex && lItem.PFPEntityID.ToLower() == pPFPEntityID.ToLower())
                {
                    lResult = lItem;
                    break;
                }
            }
            return lResult;
        }

        public PFPVisibilityItem Find(int pDataSetIndex, int pPFPIndex, string pPFPEntityID, bool pUseEntityID)
        {
            PFPVisibilityItem lResult = null;

            if (pUseEntityID)
            {
                // pUseEntityID alone picks the lookup. The other key argument is ignored, so an
                // entry is found only if it carries the chosen kind of key.
                lResult = Find(pDataSetIndex, pPFPEntityID);
            }
            else lResult = Find(pDataSetIndex, pPFPIndex);
            return lResult;
        }

        public bool IsVisible(int pDataSetIndex, int pPFPIndex, string pPFPEntityID, bool pUseEntityID)
        {
            bool lResult = true;

            // With no entries at all, every series counts as visible. Once any entry exists, a
            // series is visible only if its own entry is found and shows periodic or cumulated
            // values. For example, with one entry (data set 0, index 2, periodic off, cumulated
            // on), index 2 is visible and index 3 is hidden because it has no entry.
            if (Count > 0)
            {
                PFPVisibilityItem lVisItem = Find(pDataSetIndex, pPFPIndex, pPFPEntityID, pUseEntityID);
                if (lVisItem != null)
                    lResult = (lVisItem.ShowPeriodic || lVisItem.ShowCumulated);
                else
                    lResult = false;
            }

            return lResult;
        }

        public bool Delete(int pDataSetIndex, int pPFPIndex, string pPFPEntityID, bool pUseEntityID)
        {
            bool lResult = false;
            if (Count > 0)
            {
                // Only the first entry that the chosen lookup finds is removed. The method returns
                // false when the list is empty or nothing matches.
                PFPVisibilityItem lVisItem = Find(pDataSetIndex, pPFPIndex, pPFPEntityID, pUseEntityID);
                if (lVisItem != null)
                {
                    lResult = Remove(lVisItem);
                    lResult = true;
                }
            }
            
            return lResult;
        }

        public PFPVisibilityItemCollection Clone()
        {
            // Builds a new list of new entries, so changing visibility in the copy does not touch
            // the source.
            PFPVisibilityItemCollection lResult = new PFPVisibilityItemCollection();
            foreach (PFPVisibilityItem item in this)
            {
                // Like HistogramLayout.Clone, this copy keeps PFPEntityID.
                lResult.Add(new PFPVisibilityItem(item.DataSetIndex, item.PFPIndex,item.PFPEntityID, item.ShowPeriodic, item.ShowCumulated));
            }
            return lResult;
        }
    }

    public class HistogramLayout : UserData
    {
        //PFP Visibility info
        public PFPVisibilityItemCollection Items { get; set; }

        //histogram
        public int ChartVsControlTreeSplitterPercent { get; set; }
        /// <summary>
        /// The Histogram-prefixed properties and the Split-prefixed ones below describe the two
        /// charts separately, each with its own refresh flag and type, value and time unit, date
        /// range, zoom, legend, data set and paging field.
        /// </summary>
        public int ChartVsDataGridSplitterPercent { get; set; }
        public int SplitChartVsDataGridSplitterPercent { get; set; }
        public bool HistogramAutoRefresh { get; set; }
        public ValueUnit HistogramValueUnit { get; set; }
        public DevExpress.XtraCharts.DateTimeMeasureUnit HistogramTimeUnit { get; set; }
        public String HistogramTimeUnitString { get; set; }
        public String HistogramTimeUnitFormat { get; set; }
        public DateTime HistogramStartDate { get; set; }
        public DateTime HistogramCurrentDate { get; set; }
        public DateTime HistogramEndDate { get; set; }
        public int HistogramZoom { get; set; }
        public bool HistogramLegend { get; set; }
        public int DataSetIndex { get; set; }
        public string PagingField { get; set; }

        //split chart
        public bool SplitAutoRefresh { get; set; }
        public ValueUnit SplitValueUnit { get; set; }
        public DevExpress.XtraCharts.DateTimeMeasureUnit SplitTimeUnit { get; set; }
        public String SplitTimeUnitString { get; set; }
        public String SplitTimeUnitFormat { get; set; }
        public DateTime SplitStartDate { get; set; }
        public DateTime SplitCurrentDate { get; set; }
        public DateTime SplitEndDate { get; set; }
        public int SplitZoom { get; set; }
        public bool SplitLegend { get; set; }
        public int SplitDataSetIndex { get; set; }
        public int SplitPFPIndex { get; set; }
        public String SplitSplitField { get; set; }
        public string HistogramOrSplit { get; set; }
        public HistogramRefreshType HistogramRefreshType { get; set; }
        public HistogramRefreshType SplitRefreshType { get; set; }
        public string SplitPagingField { get; set; }
        /// <summary>
        /// Created with the object and exposed only through the read-only ChartLayouts getter.
        /// Callers therefore add to or clear this same list and cannot replace it.
        /// </summary>
        private List<string> gChartLayouts = new List<string>();

        public HistogramLayout()
        {
            // Items starts empty, so IsVisible treats every series as visible until entries are
            // added.
            Items = new PFPVisibilityItemCollection();
        }

        public List<string> ChartLayouts
        {
            get { return gChartLayouts; }
        }

        public override UserData Clone(string pCreatedBy)
        {
            HistogramLayout lResult = new HistogramLayout();

            // The copy gets a fresh PrimKey, the given creator and the current local time. The
            // scalar settings listed below are copied value by value.
            lResult.PrimKey = Guid.NewGuid();
            lResult.Path = this.Path;
            lResult.Public = this.Public;
            lResult.EntityID = this.EntityID;
            lResult.Caption = this.Caption;
            lResult.Description = this.Description;
            lResult.CreatedBy = pCreatedBy;
            lResult.Created = DateTime.Now;
            lResult.ChartVsControlTreeSplitterPercent = this.ChartVsControlTreeSplitterPercent;
            lResult.ChartVsDataGridSplitterPercent = this.ChartVsDataGridSplitterPercent;
            lResult.SplitChartVsDataGridSplitterPercent = this.SplitChartVsDataGridSplitterPercent;
            lResult.HistogramAutoRefresh = this.HistogramAutoRefresh;
            lResult.HistogramValueUnit = this.HistogramValueUnit;
            lResult.HistogramTimeUnit = this.HistogramTimeUnit;
            lResult.HistogramTimeUnitFormat = this.HistogramTimeUnitFormat;
            lResult.HistogramStartDate = this.HistogramStartDate;
            lResult.HistogramCurrentDate = this.HistogramCurrentDate;
            lResult.HistogramEndDate = this.HistogramEndDate;
            lResult.HistogramZoom = this.HistogramZoom;
            lResult.HistogramLegend = this.HistogramLegend;
            lResult.DataSetIndex = this.DataSetIndex;
            lResult.PagingField = this.PagingField;
            lResult.SplitAutoRefresh = this.SplitAutoRefresh;
            lResult.SplitValueUnit = this.SplitValueUnit;
            lResult.SplitTimeUnit = this.SplitTimeUnit;
            lResult.SplitTimeUnitFormat = this.SplitTimeUnitFormat;
            lResult.SplitStartDate = this.SplitStartDate;
            lResult.SplitCurrentDate = this.SplitCurrentDate;
            lResult.SplitEndDate = this.SplitEndDate;
            lResult.SplitZoom = this.SplitZoom;
            lResult.SplitLegend = this.SplitLegend;
            lResult.SplitDataSetIndex = this.SplitDataSetIndex;
            lResult.SplitPFPIndex = this.SplitPFPIndex;
            lResult.SplitSplitField = this.SplitSplitField;
            lResult.HistogramOrSplit = this.HistogramOrSplit;
            lResult.HistogramRefreshType = this.HistogramRefreshType;
            lResult.SplitRefreshType = this.SplitRefreshType;
            lResult.SplitPagingField = this.SplitPagingField;

            // Entity IDs are copied here, so the clone keeps the same lookup mode as the original.
            foreach (PFPVisibilityItem item in Items)
            {
                lResult.Items.Add(new PFPVisibilityItem(item.DataSetIndex, item.PFPIndex, item.PFPEntityID, item.ShowPeriodic, item.ShowCumulated));
            }

            return lResult;
        }
    }
}
