/*
 * Holds one calculated-column definition (field name, data type, expression, calculation type and
 * comments) as XML attributes that a property grid can edit. Each property setter raises
 * PropertyChanged only when the stored value really changes, so bound editors refresh without
 * redundant events. Data types can arrive as text; they are mapped to ColumnDataType by substring
 * matching and turned back into names by GetColumnDataAsString. Clone makes a detached copy under
 * a prefixed name. HasBeenAdded is a runtime-only flag kept out of both the XML and the grid.
 */
using System;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public class CalculatedColumn : ICloneable, System.ComponentModel.INotifyPropertyChanged
    {
        private const CalculatedColumnType DEFAULT_CALCTYPE = CalculatedColumnType.Dynamic;
        private const ColumnDataType DEFAULT_DATATYPE = ColumnDataType.String;
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. An instance built here, or by
        /// deserialization before attributes are read, starts as Dynamic and String, the same
        /// values as the field initializers.
        /// </summary>
        public CalculatedColumn()
        {
            this.Type = CalculatedColumnType.Dynamic;
            this.DataType = ColumnDataType.String;

        }

        /// <summary>
        /// A null pDataType throws inside GetColumnDataType, because Contains is called on it. The
        /// calculation type is always Dynamic for this overload.
        /// </summary>
        public CalculatedColumn(string pFieldName, string pDataType, string pExpression)
        {
            this.FieldName = pFieldName;
            this.DataType = GetColumnDataType(pDataType);
            this.Expression = pExpression;
            this.Type = CalculatedColumnType.Dynamic;
        }

        /// <summary>
        /// Same as the three-argument form, but the caller chooses the calculation type instead of
        /// getting Dynamic.
        /// </summary>
        public CalculatedColumn(string pFieldName, string pDataType, string pExpression, CalculatedColumnType vCalcType)
        {
            this.FieldName = pFieldName;
            this.DataType = GetColumnDataType(pDataType);
            this.Expression = pExpression;
            this.Type = vCalcType;
        }

        /// <summary>
        /// Adds developer comments; the calculation type is fixed to Dynamic, as in the
        /// three-argument form.
        /// </summary>
        public CalculatedColumn(string pFieldName, string pDataType, string pExpression, string pComments )
        {
            this.FieldName = pFieldName;
            this.DataType = GetColumnDataType(pDataType);
            this.Expression = pExpression;
            this.Type = CalculatedColumnType.Dynamic;
            this.Comments = pComments;
         }





        #region Fieldname
        private string gFieldName;
        [System.ComponentModel.Description("The name of the field to create.  Recommendation: Start with '_' to distinguish from fields from SQL source.")]
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.Category("Calculated Column")]
        [PropertyOrder(1)]
        [System.ComponentModel.DisplayName("FieldName")]
        public string FieldName
        {
            get { return gFieldName; }
            set
            {
                // String != compares by value, so assigning an equal name raises no event.
                if (gFieldName != value)
                {
                    gFieldName = value;
                    OnPropertyChanged("FieldName");
                }
            }
        }

        #endregion

        #region Datatype
        private ColumnDataType gDataType = ColumnDataType.String;
        [System.ComponentModel.Description("Data type of field")]
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.Category("Calculated Column")]
        [PropertyOrder(2)]
        [System.ComponentModel.DisplayName("DataType")]
        public ColumnDataType DataType
        {
            get { return gDataType; }
            set
            {
                if (gDataType != value)
                {
                    gDataType = value;
                    OnPropertyChanged("DataType");
                }
            }
        }


        /// <summary>
        /// Round-trips the current enum through its name and the substring matcher. A value whose
        /// name contains none of the five listed names comes back as String.
        /// </summary>
        public ColumnDataType GetColumnDataType()
        {
            return GetColumnDataType(this.DataType.ToString());
        }

        /// <summary>
        /// Matching is case-sensitive and goes in this order, with the first hit winning. For
        /// example, "System.Int32" yields Int32, "int" yields String, and any text matching nothing
        /// stays String.
        /// </summary>
        private ColumnDataType GetColumnDataType(string pInput)
        {
            ColumnDataType vOutput = ColumnDataType.String;

            if (pInput.Contains("DateTime")) vOutput = ColumnDataType.DateTime;
            else if (pInput.Contains("Int32")) vOutput = ColumnDataType.Int32;
            else if (pInput.Contains("Decimal")) vOutput = ColumnDataType.Decimal;
            else if (pInput.Contains("Boolean")) vOutput = ColumnDataType.Boolean;
            else if (pInput.Contains("Double")) vOutput = ColumnDataType.Double;

            return vOutput;

        }

        /// <summary>
        /// Spells the current DataType as a type name; any enum value outside the five cases falls
        /// to the default and reads as "String".
        /// </summary>
        public string GetColumnDataAsString()
        {
            string vOutput = "String";
            switch (this.DataType)
            {
                case ColumnDataType.String:
                    vOutput = "String";
                    break;
                case ColumnDataType.DateTime:
                    vOutput = "DateTime";
                    break;
                case ColumnDataType.Int32:
                    vOutput = "Int32";
                    break;
                case ColumnDataType.Decimal:
                    vOutput = "Decimal";
                    break;
                case ColumnDataType.Double:
                    vOutput = "Double";
                    break;
                case ColumnDataType.Boolean:
                    vOutput = "Boolean";
                    break;
                default:
                    vOutput = "String";
                    break;
            }
            return vOutput;
        }

        #endregion

        #region Expression
        private string gExpression;
        [System.ComponentModel.Description("The expression to use for this field.")]
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.Category("Calculated Column")]
        [PropertyOrder(3)]
        [System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.DynamicCalcColumnEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression
        {
            get { return gExpression; }
            set
            {
                if (gExpression != value)
                {
                    gExpression = value;
                    OnPropertyChanged("Expression");
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// The field initializer and every constructor set Dynamic, so Dynamic is what an instance
        /// holds unless a value is assigned.
        /// </summary>
        private CalculatedColumnType gType = CalculatedColumnType.Dynamic;
        [System.ComponentModel.Description("If Static, the value is calculated at loadtime and is not changed after that.  The expression syntax is not the same as for Dynamic expressions.  If omitted, Static is used.")]
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.Category("Calculated Column")]
        [PropertyOrder(4)]
        [System.ComponentModel.DisplayName("Calculation Type")]
        public CalculatedColumnType Type
        {
            get { return gType; }
            set
            {
                if (gType != value)
                {
                    gType = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        #endregion

        #region Comments
        private String gComments;
        [System.ComponentModel.Description("Allows comments for documenting thoughts or background for this calculated column expression. Used for internal (developer) documentation")]
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.Category("Calculated Column")]
        [PropertyOrder(5)]
        public string Comments
        {
            get { return gComments; }
            set
            {
                if (gComments != value)
                {
                    gComments = value;
                    OnPropertyChanged("Comments");
                }
            }
        }
        #endregion

        #region "ToString"
        /// <summary>
        /// Lists and the property grid show a column by its field name; a column with no name shows
        /// as null.
        /// </summary>
        public override string ToString()
        {
            return this.FieldName;
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// The copy starts from the parameterless constructor, so HasBeenAdded stays false and no
        /// PropertyChanged subscribers carry over. The assignments below raise events only on the
        /// clone, which has no listeners yet.
        /// </summary>
        public object Clone()
        {
            CalculatedColumn vClone = new CalculatedColumn();
            vClone.DataType = this.DataType;
            vClone.Expression = this.Expression;
            vClone.Comments = this.Comments;
            // The "Copy of " prefix keeps the clone's name distinct from the source. For example,
            // "_Total" becomes "Copy of _Total".
            vClone.FieldName = "Copy of " + this.FieldName;
            vClone.Type = this.Type;
            return vClone;

        }

        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Wraps the name in event args so every setter can raise the event with one call.
        /// </summary>
        protected void OnPropertyChanged(string pPropertyName)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(pPropertyName));
        }

        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The delegate is null while nobody has subscribed, so raising is skipped in that
            // case.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }


        #endregion

       
       

        #region "HasBeenAdded" ( Internal use)
        /// <summary>
        /// A plain auto-property, outside the change-notification pattern; it is false on a new or
        /// cloned instance and is never written to XML.
        /// </summary>
        [System.ComponentModel.Description("Internal, should not be exposed to the user")]
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool HasBeenAdded
        {
            get;set;
        }

        #endregion
    }
}
