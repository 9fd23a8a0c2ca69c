using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration.Filter {
    /// <summary>
    /// A dataset based filter
    /// </summary>
    public class DataFilter:UserData {
        /// <summary>
        /// Containers in dataframe containing settings for filter
        /// </summary>
        /// <returns></returns>
        public List<DataFilterItem> Items { get; set; }
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public DataFilter() {
            Items = new List<DataFilterItem>();            
        }

        /// <summary>
        /// Clone a dataframe based filter to new user.
        /// </summary>
        /// <param name="pCreatedBy"></param>
        /// <returns></returns>
        public override UserData Clone(string pCreatedBy) {
            DataFilter lNew = new DataFilter();
            // The copy gets a new key and a new owner and creation time, so it is stored as a
            // separate record rather than replacing the original.
            lNew.PrimKey = Guid.NewGuid();
            // Path, visibility and EntityID are copied as they are, so the copy may share its
            // EntityID with the source.
            lNew.Path = Path; lNew.Public = Public; lNew.EntityID = EntityID; lNew.Caption = Caption; lNew.Description = Description;
            lNew.CreatedBy = pCreatedBy;
            lNew.Created = DateTime.Now;

            foreach (DataFilterItem lItem in Items)
                lNew.Items.Add(new DataFilterItem() { DataSetIndex = lItem.DataSetIndex, FilterString = lItem.FilterString });
            return lNew;
        }

    }

    /// <summary>
    /// Defines settings for each container in dataset.
    /// </summary>
    public class DataFilterItem: UserItem {
        /// <summary>
        /// Default empty constructor
        /// </summary>
        public DataFilterItem() { }
        /// <summary>
        /// Constructor setting values.
        /// </summary>
        /// <param name="pDataSetIndex"></param>
        /// <param name="pFilterString"></param>
        public DataFilterItem(int pDataSetIndex, string pFilterString) {
            // DataSetIndex is declared on UserItem; this filter only adds the filter string.
            DataSetIndex = pDataSetIndex;
            FilterString = pFilterString;
        }
        /// <summary>
        /// Applies evaluation on DataSet container on evaluation.
        /// </summary>
        public string FilterString { get; set; }
    }

}
