/*
 * Describes a data set's fields as triples of name, data type and field type strings. The triples
 * are collected in a list that adds a three-string Add overload and a helper returning the names
 * in order. An attribute carries a caption, tooltip and editor type for annotating properties. No
 * value is checked, so null or duplicate strings are stored as given.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration.Data {
    public class DataSetField {
        private string gFieldname;
        public string FieldName {
            get { return gFieldname; }
            set { gFieldname = value; }
        }
        private string gDataType;
        public string DataType {
            get { return gDataType; }
            set { gDataType = value; }
        }
        private string gFieldType;
        public string FieldType {
            get { return gFieldType; }
            set { gFieldType = value; }
        }
        public DataSetField(string pFieldName, string pDataType, string pFieldType) {
            gFieldname = pFieldName;
            gDataType = pDataType;
            gFieldType = pFieldType;
        }

        /// <summary>
        /// Returning the name lets lists and drop-downs show the field by name; a null name yields
        /// null.
        /// </summary>
        public override string ToString() {
            return FieldName;
        }
    }
    public class DataSetFields : List<DataSetField> {
        /// <summary>
        /// Wraps the three strings in a new DataSetField so callers need not build one; the
        /// inherited Add(DataSetField) is still available beside this overload.
        /// </summary>
        public void Add(string pFieldName, string pDataType, string pFieldType) {
            base.Add(new DataSetField(pFieldName, pDataType, pFieldType));
        }
        // Special extraction functions:

        public List<string> GetFieldNames() {
            // Builds a new list in collection order, keeping duplicates and nulls; an empty
            // collection yields an empty list.
            var r = new List<string>();
            foreach (var x in this) r.Add(x.FieldName);
            return r;
        }



    }
    public class DataSetPropertyAttribute : Attribute {
        private string gCaption;
        public string Caption {
            get { return gCaption; }
            set { gCaption = value; }
        }
        private string gToolTip;
        public string ToolTip {
            get { return gToolTip; }
            set { gToolTip = value; }
        }
        private Type gEditor;

        /// <summary>Gets or sets the custom editor</summary>
        public Type Editor {
            get { return gEditor; }
            set { gEditor = value; }
        }
        /// <summary>
        /// All three values are stored as passed; the editor is kept as a Type, not an instance.
        /// </summary>
        public DataSetPropertyAttribute(string pCaption, string pTooltip, Type pEditor) {
            gCaption = pCaption;
            gToolTip = pTooltip;
            gEditor = pEditor;
        }
    }
}
