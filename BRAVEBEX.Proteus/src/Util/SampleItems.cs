/*
 * Holds sample entries, each made of an item, a description and an example, in a list that adds
 * entries from their values and finds one by its description.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// Class that describes an item from a list of sample items.
    /// </summary>
    public class SampleItem
    {
        private int gOrder;
        private string gItem;
        private string gDescription;
        private string gExample;

        /// <summary>
        /// The constructor is internal, so code outside this assembly gets items through
        /// SampleItems.AddItem rather than building them.
        /// </summary>
        internal SampleItem(int Order, string Item, string Description, string Example)
        {
            gOrder = Order;
            this.Item = Item;
            this.Description = Description;
            this.Example = Example;
        }
        #region Accessors

        public string Item
        {
            set { gItem = value; }
            get { return gItem; }
        }
        public string Description
        {
            set { gDescription = value; }
            get { return gDescription; }
        }
        public string Example
        {
            set { gExample = value; }
            get { return gExample; }
        }
        #endregion
    }

    /// <summary>
    /// Class that contains a collection of sample items.
    /// </summary>
    public class SampleItems : List<SampleItem>
    {
        /// <summary>
        /// Appends the new item as given; duplicates are not checked.
        /// </summary>
        public void AddItem(int Order, string Item, string Description, string Example)
        {
            SampleItem lSampleItem = new SampleItem(Order, Item, Description, Example);
            Add(lSampleItem);
        }
        /// <summary>
        /// Scans in list order and returns the first item whose description compares equal under
        /// the current culture, or null when none does; a later duplicate is never returned.
        /// </summary>
        public SampleItem FindByDescription(string pDescription)
        {
            SampleItem lSampleItem = null;
            foreach (SampleItem lItem in this)
            {
                if (lItem.Description.CompareTo(pDescription) == 0)
                {
                    lSampleItem = lItem;
                    break;
                }
            }
            return lSampleItem;
        }
    }
}
