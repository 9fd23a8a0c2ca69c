/*
 * Keeps saved pivot view settings as one PivotLayoutItem per data set index, each with its layout
 * text, control settings, grid-versus-chart splitter position and field list placement. FindItem
 * returns the first item for a data set index, or null. Clone makes a new PivotLayout with a fresh
 * PrimKey, the given creator and the current time, and builds a new item for each source item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class PivotLayout : UserData
    {
        public List<PivotLayoutItem> Items { get; set; }

        public PivotLayout()
        {
            Items = new List<PivotLayoutItem>();
        }

        /// <summary>
        /// Linear scan in list order. If two items share a data set index, only the first one can
        /// be found.
        /// </summary>
        public PivotLayoutItem FindItem(int pDataSetIndex)
        {
            PivotLayoutItem lResult = null;
            foreach (PivotLayoutItem lItem in Items)
            {
                if (lItem.DataSetIndex == pDataSetIndex)
                {
                    lResult = lItem;
                    break;
                }
            }
            return lResult;
        }

        public override UserData Clone(string pCreatedBy)
        {
            PivotLayout lResult = new PivotLayout();

            lResult.PrimKey = Guid.NewGuid();
            lResult.Path = this.Path;
            lResult.Public = this.Public;
            lResult.EntityID = this.EntityID;
            lResult.Caption = this.Caption;
            lResult.Description = this.Description;
            lResult.CreatedBy = pCreatedBy;
            lResult.Created = DateTime.Now;

            foreach (PivotLayoutItem item in Items)
            {
                // Strings and the Point value go into a new item, so later edits to the copy's
                // items do not reach the source items.
                lResult.Items.Add(new PivotLayoutItem
                {
                    ControlSettings = item.ControlSettings,
                    DataSetIndex = item.DataSetIndex,
                    FieldListHeight = item.FieldListHeight,
                    FieldListLocation = item.FieldListLocation,
                    FieldListWidth = item.FieldListWidth,
                    GridVsChartSplitterPercent = item.GridVsChartSplitterPercent,
                    Layout = item.Layout
                });
            }

            return lResult;
        }
    }

    public class PivotLayoutItem : UserItem
    {
        public string Layout { get; set; }
        public string ControlSettings { get; set; }
        public int GridVsChartSplitterPercent { get; set; }
        public Point FieldListLocation { get; set; }
        public int FieldListHeight { get; set; }
        public int FieldListWidth { get; set; }

        public PivotLayoutItem() { }

        public PivotLayoutItem(int pDataSetIndex)
        {
            this.DataSetIndex = pDataSetIndex;
        }
    }
}
