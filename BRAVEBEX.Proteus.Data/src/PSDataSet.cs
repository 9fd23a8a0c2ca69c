/*
 * A serializable DataSet that also supplies display names to DevExpress. The data source is shown
 * by its DataSetName, and each field is shown by the last part of its accessor path.
 */
using System;
using System.Data;
using BRAVEBEX.QA;
using DevExpress.Data.Filtering;
using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Configuration.Data;
using System.Runtime.Serialization;
using DevExpress.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    [Serializable]
    public class PSDataSet : DataSet, IDisplayNameProvider
    {
        public PSDataSet()
        {
        }

        public PSDataSet(string dataSetName)
            : base(dataSetName)
        {
        }

        /// <summary>
        /// DataSet's ISerializable deserialization calls this constructor to rebuild the set.
        /// </summary>
        protected PSDataSet(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return DataSetName;
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // If the first part of the path begins with "§", null is returned instead of a name;
            // otherwise, for example, {"Task", "Cost"} yields "Cost".
            if (fieldAccessors[0].StartsWith("§"))
                return null;
            else
                return fieldAccessors[fieldAccessors.Length - 1];
        }
    }
}
