/*
 * Holds a saved grid view setup: the splitter position between grid and Gantt, the selected tab
 * index, one GridLayoutItem per pair of data set index and layout index, and a list of time units.
 * Find looks an item up by that pair. Clone builds a new GridLayout with a fresh PrimKey, the
 * given creator and the current time, and puts new item and time unit objects into it instead of
 * sharing the source's.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class GridLayout : UserData
    {
        public int GridVsGanttSplitterPercent { get; set; }
        public int SelectedPDSTabIndex { get; set; }
        public List<GridLayoutItem> Items { get; set; }
        /// <summary>
        /// Stays null after construction unless it is set. Clone checks it for null, but always
        /// gives the copy a non-null list, which may be empty.
        /// </summary>
        public List<TimeUnit> TimeUnits { get; set; }

        public GridLayout()
        {
            Items = new List<GridLayoutItem>();
        }

        /// <summary>
        /// Scans Items in list order and returns the first item whose DataSetIndex and LayoutIndex
        /// both match, or null when none does. A later item with the same pair is never reached.
        /// </summary>
        public GridLayoutItem Find(int pDataSetIndex, int pLayoutIndex)
        {
            GridLayoutItem lResult = null;
            foreach (GridLayoutItem lItem in Items)
            {
                if (lItem.DataSetIndex == pDataSetIndex && lItem.LayoutIndex == pLayoutIndex)
                {
                    lResult = lItem;
                    break;
                }
            }
            return lResult;
        }

        public override UserData Clone(string pCreatedBy)
        {
            GridLayout lResult = new GridLayout();

            lResult.PrimKey = Guid.NewGuid();
            lResult.Path = this.Path;
            lResult.Public = this.Public;
            lResult.EntityID = this.EntityID;
            lResult.Caption = this.Caption;
            lResult.Description = this.Description;
            lResult.CreatedBy = pCreatedBy;
            lResult.Created = DateTime.Now;
            lResult.GridVsGanttSplitterPercent = this.GridVsGanttSplitterPercent;
            lResult.SelectedPDSTabIndex = this.SelectedPDSTabIndex;
            lResult.TimeUnits = new List<TimeUnit>();


            // Each item becomes a new GridLayoutItem with the listed properties copied. Editing
            // the clone's items leaves the source's items unchanged.
            foreach (GridLayoutItem item in Items)
            {
                lResult.Items.Add(new GridLayoutItem
                {
                    DataSetIndex = item.DataSetIndex,
                    FieldListHeight = item.FieldListHeight,
                    FieldListLocation = item.FieldListLocation,
                    FieldListWidth = item.FieldListWidth,
                    Layout = item.Layout,
                    LayoutIndex = item.LayoutIndex,
                    ShowCard = item.ShowCard,
                    ShowPivot = item.ShowPivot
                });
            }
            if (TimeUnits != null)
            {
                foreach (TimeUnit item in TimeUnits)
                {
                    lResult.TimeUnits.Add(new TimeUnit
                    {
                        Caption = item.Caption,
                        DateFormat = item.DateFormat,
                        IsDefault = item.IsDefault,
                        MeasurementUnit = item.MeasurementUnit
                    });
                }
            }
            return lResult;
        }
    }

    public class GridLayoutItem : UserItem
    {
        public int LayoutIndex { get; set; }
        public string Layout { get; set; }
        public bool ShowCard { get; set; }
        public bool ShowPivot { get; set; }
        public System.Drawing.Point FieldListLocation { get; set; }
        public int FieldListHeight { get; set; }
        public int FieldListWidth { get; set; }

        /// <summary>
        /// Both flags start false. The second constructor sets them the same way after filling in
        /// its three keys.
        /// </summary>
        public GridLayoutItem()
        {
            ShowCard = false;
            ShowPivot = false;
        }
        public GridLayoutItem(int pDataSetIndex, int pLayoutIndex, string pLayout)
        {
            this.DataSetIndex = pDataSetIndex;
            this.LayoutIndex = pLayoutIndex;
            this.Layout = pLayout;
            ShowCard = false;
            ShowPivot = false;
        }
    }
}
