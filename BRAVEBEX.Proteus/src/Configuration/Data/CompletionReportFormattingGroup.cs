/*
 * Holds one conditional formatting rule for a completion report: a caption, a condition made of
 * CompareField, Operator, Value and Value2, and appearance settings kept as strings.
 * AppearanceObject turns the colour and font strings into a new DevExpress AppearanceObject on
 * each read, using ColorHelper and GeneralUtil. CompareTo ranks rules by OrderIndex alone, so
 * sorting a collection of them puts the lowest OrderIndex first. Clone gives an independent copy.
 * Category and Description attributes group and describe the properties in a property grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using BRAVEBEX.Proteus.Configuration;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using System.Drawing.Design;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [TypeConverter(typeof(PropertySorter))]
    [Description("Defines a set of conditions and a set of visual attributes if condition is met.")]
    public class CompletionReportFormattingGroup : ICloneable, IComparable
    {
        /// <summary>
        /// Backing fields for the properties below. Colours, font size and font style are all
        /// stored as text and only converted when AppearanceObject is read.
        /// </summary>
        string gCaption;
        string gCompareField;
        string gOperator;
        string gValue;
        string gValue2;
        string gDiagonal;
        bool gNoMatch;
        bool gNoSummary;
        int gOrderIndex;
        string gForeColor;
        string gBackColor;
        string gBackColor2;
        string gBackColorExpression;
        string gBackColor2Expression;
        string gForeColorExpression;
        /// <summary>
        /// These defaults let AppearanceObject build a font (Arial, size 8, Regular) for a rule
        /// whose font settings were never set.
        /// </summary>
        string gFontFamily = "Arial";
        string gFontSize = "8";
        string gFontStyle = "Regular";

        /// <summary>
        /// MemberwiseClone makes a shallow copy, but every field is a string, bool or int, so
        /// setting properties on the copy leaves this instance unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public DevExpress.Utils.AppearanceObject AppearanceObject
        {
            get
            {
                // A fresh object is built on every get, so changes a caller makes to the returned
                // appearance are not kept by this rule.
                DevExpress.Utils.AppearanceObject o = new DevExpress.Utils.AppearanceObject();
                o.BackColor = ColorHelper.ColorFromString(BackColor);
                o.BackColor2 = ColorHelper.ColorFromString(BackColor2);
                // The font is only assigned when FontStyle is non-empty. FontSize goes through
                // GeneralUtil.SafeConvertToDouble with 7.0 as its second argument. FontStyle is
                // parsed case-insensitively, so 'bold' gives Bold and 'Bold, Italic' combines both
                // flags. A name that is not a FontStyle member makes Enum.Parse throw.
                if (!string.IsNullOrEmpty(FontStyle))
                    o.Font = new Font(FontFamily,(float)GeneralUtil.SafeConvertToDouble(FontSize,7.0),(System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle),FontStyle,true));
                o.ForeColor = ColorHelper.ColorFromString(ForeColor);
                return o;
            }
        }
        [Description("Caption")]
        [Category("General")]
        [PropertyOrder(0)]
        public string Caption
        {
            get { return gCaption; }
            set { gCaption = value; }
        }
        [Description("CompareField")]
        [Category("Condition")]
        [PropertyOrder(1)]
        public string CompareField
        {
            get { return gCompareField; }
            set { gCompareField = value; }
        }
        [Description("Operator")]
        [Category("Condition")]
        [PropertyOrder(2)]
        public string Operator
        {
            get { return gOperator; }
            set { gOperator = value; }
        }
        [Description("Value")]
        [Category("Condition")]
        [PropertyOrder(3)]
        public string Value
        {
            get { return gValue; }
            set { gValue = value; }
        }
        [Description("Value2")]
        [Category("Condition")]
        [PropertyOrder(4)]
        public string Value2
        {
            get { return gValue2; }
            set { gValue2 = value; }
        }
        [Description("ForeColor")]
        [Category("Appearance")]
        [PropertyOrder(5)]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        public string ForeColor
        {
            get { return gForeColor; }
            set { gForeColor = value; }
        }
        /// <summary>
        /// Read by AppearanceObject through ColorHelper.ColorFromString, together with BackColor2
        /// and ForeColor.
        /// </summary>
        [Description("BackColor")]
        [Category("Appearance")]
        [PropertyOrder(6)]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        public string BackColor
        {
            get { return gBackColor; }
            set { gBackColor = value; }
        }
        [Description("BackColor2")]
        [Category("Appearance")]
        [PropertyOrder(7)]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        public string BackColor2
        {
            get { return gBackColor2; }
            set { gBackColor2 = value; }
        }
        [Description("FontFamily")]
        [Category("Appearance")]
        [PropertyOrder(8)]
        public string FontFamily
        {
            get { return gFontFamily; }
            set { gFontFamily = value; }
        }
        [Description("FontSize")]
        [Category("Appearance")]
        [PropertyOrder(9)]
        public string FontSize
        {
            get { return gFontSize; }
            set { gFontSize = value; }
        }
        [Description("FontStyle")]
        [Category("Appearance")]
        [PropertyOrder(10)]
        [TypeConverter(typeof(EnumFontStyleConverter))]
        public string FontStyle
        {
            get { return gFontStyle; }
            set { gFontStyle = value; }
        }
        [Description("Diagonal")]
        [Category("Appearance")]
        [PropertyOrder(11)]
        public string Diagonal
        {
            get { return gDiagonal; }
            set { gDiagonal = value; }
        }     
        
        [Description("True if this is the formatting to use when no other condition gets a match")]
        [Category("General")]
        [PropertyOrder(11)]
        public bool NoMatch
        {
            get { return gNoMatch; }
            set { gNoMatch = value; }
        }
        [Description("True if this criteria should be exclueded from summary report")]
        [Category("General")]
        [PropertyOrder(12)]
        public bool NoSummary
        {
            get { return gNoSummary; }
            set { gNoSummary = value; }
        }
        /// <summary>
        /// CompareTo reads only this value, so it alone decides a rule's position when a list of
        /// rules is sorted.
        /// </summary>
        [Description("The order (from top to bottom) that these conditions will be shown in report")]
        [Category("General")]
        [PropertyOrder(12)]
        public int OrderIndex
        {
            get { return gOrderIndex; }
            set { gOrderIndex = value; }
        }

        [Description("When a gradual coloring sceme is desired, you may set let the color be dependent on a fieldvalue, e.g likt this: BackColorExpression='Red-Green:{Field}'")]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        [Category("Special")]
        [PropertyOrder(13)]
        public string BackColorExpression
        {
            get { return gBackColorExpression; }
            set { gBackColorExpression = value; }
        }
        [Description("When a gradual coloring sceme is desired, you may set let the color be dependent on a fieldvalue, e.g likt this: BackColorExpression='Red-Green:{Field}'")]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        [Category("Special")]
        [PropertyOrder(14)]
        public string BackColor2Expression
        {
            get { return gBackColor2Expression; }
            set { gBackColor2Expression = value; }
        }
        [Description("When a gradual coloring sceme is desired, you may set let the color be dependent on a fieldvalue, e.g likt this: BackColorExpression='Red-Green:{Field}'")]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(UITypeEditor))]
        [Category("Special")]
        [PropertyOrder(15)]
        public string ForeColorExpression
        {
            get { return gForeColorExpression; }
            set { gForeColorExpression = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Returns -1, 0 or 1 based on OrderIndex only. An argument that is not a
        /// CompletionReportFormattingGroup, null included, raises an exception instead; a null
        /// argument fails on its GetType call.
        /// </summary>
        public int CompareTo(object pOther)
        {
            bool returnValue = false;
            if (!(pOther is CompletionReportFormattingGroup))
                throw new Exception("Can not compare to " + pOther.GetType());
            CompletionReportFormattingGroup other = (CompletionReportFormattingGroup)pOther;
            // Example: OrderIndex 3 against 5 returns -1, 5 against 3 returns 1, and 4 against 4
            // returns 0, so an ascending sort lists 3, 4, 5. Rules with equal indexes compare as
            // equal, which leaves their relative order to the sort.
            if (OrderIndex == other.OrderIndex)
                return 0;
            // returnValue only records whether this index is the larger one; it is turned into 1
            // or -1 below.
            if (OrderIndex > other.OrderIndex)
            {
                returnValue = true;
            }

            if (returnValue)
                return 1;
            else
                return -1;
        }

        #endregion
    }


}
