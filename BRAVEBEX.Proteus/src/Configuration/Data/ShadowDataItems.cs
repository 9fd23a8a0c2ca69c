/*
 * Collects shadow-data definitions in a BindingList, which raises change notifications as items
 * are added or removed. From them it derives the extra fields a data set gains: snapshot shadows
 * add prefixed copies plus Delta_ fields, and advanced shadows add prefixed copies of their
 * selected fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Drawing.Design;
using BRAVEBEX.Windows;
using DevExpress.XtraEditors.Repository;
using BRAVEBEX.Evaluator;


namespace BRAVEBEX.Proteus.Configuration.Data
{
    public class ShadowDataItems : BindingList<ShadowDataItem>
    {
        /// <summary>
        /// Each derived field is added with the type text 'Unavailable' and a tag that separates
        /// snapshot, snapshot-internal and advanced fields. Example: a Snapshot item with no prefix
        /// and a SnapshotLastFieldList entry 'Amount|X' yields 'Last_Amount' and 'Delta_Amount'.
        /// Items of any other Type add nothing.
        /// </summary>
        public DataSetFields GetDataSetFields(string pFieldDataTypeRegExPattern)
        {
			DataSetFields lDataSetFields = new DataSetFields();
			foreach (ShadowDataItem lShadowDataItem in this)
			{	
			    string lShadowPrefix = lShadowDataItem.FieldNamePrefix;
			    // A blank prefix falls back to 'Last_' only for Snapshot items; other types then
			    // use the bare field name.
			    if (string.IsNullOrEmpty(lShadowPrefix))
			        lShadowPrefix = (lShadowDataItem.Type == ShadowType.Snapshot) ? "Last_" : "";
                switch (lShadowDataItem.Type)
                {
                    case ShadowType.Snapshot:
                        foreach (string lFieldName in lShadowDataItem.SnapshotLastFieldList)
                        {
                            // Only the text before the first '|' is the field name, so 'Amount|X'
                            // gives 'Amount'; a name without '|' is used whole.
                            string lFieldNameProper = lFieldName.Split("|".ToCharArray())[0];
                            lDataSetFields.Add(lShadowPrefix + lFieldNameProper, "Unavailable", "Shadow_Snapshot");
                            lDataSetFields.Add("Delta_" + lFieldNameProper, "Unavailable", "Snapshot_Internal");
                        }
                        foreach (string lFieldName in lShadowDataItem.FieldListSelect)
                        {
                            string lFieldNameProper = lFieldName.Split("|".ToCharArray())[0];
                            lDataSetFields.Add(lShadowPrefix + lFieldNameProper, "Unavailable", "Shadow_Snapshot");
                        }
                        break;
                    case ShadowType.Advanced:
                        // Advanced names are used without splitting, so any '|' stays in the field
                        // name.
                        foreach (string lFieldName in lShadowDataItem.FieldListSelect)
                        {
                            lDataSetFields.Add(lShadowPrefix + lFieldName, "Unavailable", "Shadow_Advanced");
                        }
                        break;
                }
			}
			return lDataSetFields;
		}
    }
}
