/*
 * Keeps a list of layout entries, each tying a data set index and an entity ID to a layout string.
 * Callers can look an entry up by either key, and Clone copies the list entry by entry into a new
 * layout with a new key.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class DataLayout : UserData
    {
        public List<DataLayoutItem> Items { get; set; }

		public DataLayout()
		{
			Items = new List<DataLayoutItem>();
		}

        public DataLayoutItem FindItem(int pDataSetIndex)
        {
			DataLayoutItem vDataLayoutItem = null;
			foreach (DataLayoutItem item in Items)
			{
				// Returns the first entry with this index, or null when none has it.
				if (item.DataSetIndex == pDataSetIndex)
				{
					vDataLayoutItem = item;
					break;
				}
			}
			return vDataLayoutItem;
        }

        public DataLayoutItem FindItem(string pEntityID)
        {
			DataLayoutItem vDataLayoutItem = null;
			foreach (DataLayoutItem item in Items)
			{
				// The match ignores case. A null pEntityID or a null item EntityID throws
				// NullReferenceException.
				if (item.EntityID.ToLower().CompareTo(pEntityID.ToLower()) == 0)
				{
					vDataLayoutItem = item;
					break;
				}
			}
			return vDataLayoutItem;
		}

		public override UserData  Clone(string pCreatedBy)
		{
			DataLayout vNewLayout = new DataLayout();
			vNewLayout.PrimKey = Guid.NewGuid();
			vNewLayout.Path = Path;
			vNewLayout.Public = Public;
			vNewLayout.EntityID = EntityID;
			vNewLayout.Caption = Caption;
			vNewLayout.Description = Description;
			vNewLayout.CreatedBy = pCreatedBy;
			vNewLayout.Created = DateTime.Now;

			foreach (DataLayoutItem vItem in Items)
			{
				// Only DataSetIndex, EntityID and Layout carry over into each new item.
				vNewLayout.Items.Add(new DataLayoutItem { DataSetIndex = vItem.DataSetIndex, EntityID = vItem.EntityID, Layout = vItem.Layout});
			}

			return vNewLayout;
		}
    }
}
