/*
 * Describes one bulk column update: the field to write, the value to put there, and an optional
 * filter that limits which rows are changed. The value may be a constant or a bracketed field
 * reference, as the descriptions state. Edited in a property grid and saved as XML attributes, the
 * item is listed by its target field and can be cloned.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data {
    [TypeConverter(typeof(PropertySorter))]
    [Description ( "You may set values in a column by specifying which field it is, and which value to set.  In addition, you may specify a filter so that only this subset of rows are affected." )]
    public class SetColumnValue : System.ICloneable {
        /// <summary>
        /// Also serves as the item's display text through ToString.
        /// </summary>
        [Description ( "The name of the field to update" )]
        [XmlAttribute ( )]
        [Category ( "Set ColumnValue" )]
        [PropertyOrder ( 1 )]
        [DisplayName ( "FieldToUpdate" )]
        public string FieldToUpdate { get; set; }

        /// <summary>
        /// Held as raw text; how a bracketed reference is resolved is left to the code that applies
        /// this item.
        /// </summary>
        [Description ( "The value to set to all columns passing filter (below).  May be either a constant value or a reference to another field's value using square brackets around field." )]
        [XmlAttribute ( )]
        [Category ( "Set ColumnValue" )]
        [PropertyOrder ( 2 )]
        [DisplayName ( "SetValue" )]
        public string SetValue { get; set; }

        /// <summary>
        /// An empty filter is described as applying the value to every row.
        /// </summary>
        [Description ( "The filter (if any) to apply before setting value (above)" )]
        [XmlAttribute ( )]
        [Category ( "Set ColumnValue" )]
        [PropertyOrder ( 3 )]
        [DisplayName ( "Filter" )]
        public string Filter { get; set; }

        public override string ToString() {
            return FieldToUpdate;
        }

        /// <summary>
        /// The "Copy of " prefix lands on FieldToUpdate, which is the column name itself, so a
        /// clone names a different column ("Amount" becomes "Copy of Amount") until it is edited.
        /// Filter and SetValue are copied unchanged.
        /// </summary>
        public object Clone() {
            var x = new SetColumnValue();
            x.FieldToUpdate = "Copy of " + FieldToUpdate;
            x.Filter = this.Filter;
            x.SetValue = SetValue;
            return x;
        }
    }
}
