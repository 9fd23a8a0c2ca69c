/*
 * A pivot grid that carries its source table and a preferred position for its field list. It
 * offers a cell lookup that falls back to a caller value, and it swaps in its own field-list form.
 * CreateData returns a QSPivotGridViewInfoData, which creates a QSCustomizationForm. That form's
 * list box, a QSPivotCustomizationTreeBox, builds a QSPivotCustomizationFieldsTree that drops
 * fields whose names start with '§'. The form saves its bounds on closing and restores them under
 * a key that carries the table index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPivotGrid.Handler;
using DevExpress.XtraPivotGrid.ViewInfo;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus
{
    public class QSPivotGridControl : PivotGridControl
    {
        /// <summary>
        /// When set, its Index is appended to the field-list registry keys, so each table's form
        /// remembers its own bounds.
        /// </summary>
        public PDSTable PDSTable { get; set; }

        /// <summary>
        /// When non-empty, CalcLocation places the field list at this point instead of the default
        /// position.
        /// </summary>
        public Point FieldListLocation
        {
            get;
            set;
        }

        public int FieldListHeight
        {
            get;
            set;
        }

        public int FieldListWidth
        {
            get;
            set;
        }

        protected override PivotGridViewInfoData CreateData()
        {
            QSPivotGridViewInfoData toReturn = new QSPivotGridViewInfoData(this);
            return toReturn;
        }

        /// <summary>
        /// Convenience overload that always converts found values to double.
        /// </summary>
        public object GetCellValue(object pColumnValue, object pRowValue, string pValueField, object pValueIfNotFound) { return GetCellValue(pColumnValue, pRowValue, pValueField, pValueIfNotFound, true); }
        public object GetCellValue(object pColumnValue, object pRowValue, string pValueField, object pValueIfNotFound, bool pCastToDouble)
        {
            try
            {
                object[] lToSearchForColumns = new object[0];
                object[] lToSearchForRows = new object[0];
                // "Grand Total" or an empty value means no filter on that axis, so the lookup
                // reads the total along it. For example, column "Grand Total" with row "North"
                // gives the row total for "North".
                if ((pColumnValue.ToString() == "Grand Total") || (pColumnValue.ToString() == "")) lToSearchForColumns = new object[0];
                else lToSearchForColumns = new object[] { pColumnValue };
                if ((pRowValue.ToString() == "Grand Total") || (pRowValue.ToString() == "")) lToSearchForRows = new object[0];
                else lToSearchForRows = new object[] { pRowValue };

                // Any exception, including a null column or row value failing on ToString or a
                // value that cannot be converted to double, ends in the catch and returns
                // pValueIfNotFound.
                object lReturn = base.GetCellValue(lToSearchForColumns, lToSearchForRows, base.Fields[pValueField]);
                if (lReturn == null)
                {
                    lReturn = pValueIfNotFound;
                }
                else if (pCastToDouble) //Cast to Double wegen Darstellung
                    lReturn = Convert.ToDouble(lReturn);
                return lReturn;

            }
            catch { return pValueIfNotFound; }
        }

    }

    public class QSPivotGridViewInfoData : PivotGridViewInfoData
    {
        public QSPivotGridViewInfoData(QSPivotGridControl pivot)
            : base(pivot)
        {
        }
        /// <summary>
        /// Always false, so the customization tree option is off for this grid's field list.
        /// </summary>
        public override bool ShowCustomizationTree
        {
            get { return false; }
        }
        /// <summary>
        /// Creates the form that restores saved bounds and uses the filtered tree box.
        /// </summary>
        protected override CustomizationForm CreateCustomizationForm(CustomizationFormStyle style)
        {
            return new QSCustomizationForm(this, style);
        }
    }

    public class QSCustomizationForm : CustomizationForm
    {
        public QSCustomizationForm(PivotGridViewInfoData data, CustomizationFormStyle style)
            : base(data, style)
        {
            this.FormClosing += QSCustomizationForm_FormClosing;
        }

        /// <summary>
        /// Saves the bounds as "X,Y,Width,Height" under the per-table key that
        /// CustomizationFormBounds reads back.
        /// </summary>
        private void QSCustomizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var b = Bounds;
            BRAVEBEX.Windows.RegistrySettings.SetValue(RegistryKeyColumnChooserSize(), String.Format("{0},{1},{2},{3}", b.X, b.Y, b.Width, b.Height));
        }

        /// <summary>
        /// Uses the saved bounds only if all four parts parse and height is over 100 and width over
        /// 50. For example, "10,20,300,400" is used, but "10,20,40,400" falls back. The fallback
        /// places the form just right of its current screen origin, with its current height and the
        /// default width.
        /// </summary>
        protected override Rectangle CustomizationFormBounds
        {
            get
            {
                var x = 0;
                var y = 0;
                var width = 0;
                var height = 0;

                var mDefaultBounds = base.CustomizationFormBounds;
                var mBoundsStr = BRAVEBEX.Windows.RegistrySettings.GetStringValue(RegistryKeyColumnChooserSize(),"");
                var lReturn = false;
                if (!string.IsNullOrEmpty(mBoundsStr))
                {
                    var vals = mBoundsStr.Split(',');
                    try
                    {
                        if (vals.Length >= 4)
                        {
                            // Non-numeric text or a value outside the Int16 range throws before
                            // height is assigned. The exception is swallowed and height stays
                            // zero, so the fallback applies.
                            x = Convert.ToInt16(vals[0]);
                            y = Convert.ToInt16(vals[1]);
                            width = Convert.ToInt16(vals[2]);
                            height = Convert.ToInt16(vals[3]);
                        }
                    }
                    catch (Exception) { }
                }

                if ((height > 100) && (width > 50))
                {
                    mDefaultBounds.X = x;
                    mDefaultBounds.Y = y;
                    mDefaultBounds.Height = height;
                    mDefaultBounds.Width = width;
                    lReturn = true;
                }

                if (!lReturn)
                {
                    // PointToScreen(0,0) gives the screen position of this form's client origin,
                    // and the fallback X adds the form's width to it.
                    Point lP = this.PointToScreen(new Point(0, 0));
                    mDefaultBounds.X = lP.X + this.Width;
                    mDefaultBounds.Y = lP.Y;
                    mDefaultBounds.Height = Height;
                }

                return mDefaultBounds;

            }
        }

        protected override Point CalcLocation(Point location)
        {
            Point lP = ((QSPivotGridControl)Data.PivotGrid).FieldListLocation;
            // An empty point (0,0) counts as unset, so the field list cannot be placed at the
            // screen's top-left corner through FieldListLocation.
            if (!lP.IsEmpty) return lP;
            else return base.CalcLocation(location);
        }

        /// <summary>
        /// Appends the table index when a table is set, for example
        /// "RegistryKeyColumnChooserSize_7". Without a table, every pivot grid shares the bare
        /// prefix.
        /// </summary>
        private string RegistryKeyColumnChooserSize()
        {
            string r = @"RegistryKeyColumnChooserSize_";

            PDSTable gPDSTable = ((QSPivotGridControl)Data.PivotGrid).PDSTable;
            if (gPDSTable != null) r += gPDSTable.Index;
            return r;
        }

        private string RegistryKeyPivotFieldListCheckedList()
        {
            string r = @"PivotFieldListCheckedList_";
            PDSTable gPDSTable = ((QSPivotGridControl)Data.PivotGrid).PDSTable;
            if (gPDSTable != null) r += gPDSTable.Index;
            return r;
        }

        private string RegistryKeyPivotFieldListFilter()
        {
            string r = "RegistryKeyPivotFieldListFilter_";
            PDSTable gPDSTable = ((QSPivotGridControl)Data.PivotGrid).PDSTable;
            if (gPDSTable != null) r += gPDSTable.Index;
            return r;
        }

        protected override DevExpress.XtraEditors.Customization.CustomizationListBoxBase CreateCustomizationListBox()
        {
            PivotCustomizationTreeBox box = new QSPivotCustomizationTreeBox(this);
            return box;
        }
    }

    public class QSPivotCustomizationTreeBox : PivotCustomizationTreeBox
    {
        public QSPivotCustomizationTreeBox(CustomizationForm form) : base(form) { }
        /// <summary>
        /// Replaces the default fields tree so that the '§' name filter applies.
        /// </summary>
        protected override PivotCustomizationFieldsTreeBase CreateFieldsTree()
        {
            return new QSPivotCustomizationFieldsTree(CustomizationFields, Data);
        }
    }

    public class QSPivotCustomizationFieldsTree : PivotCustomizationFieldsTree
    {
        PivotGridData Data { get; set; }

        public QSPivotCustomizationFieldsTree(CustomizationFormFields fields, PivotGridData data) : base(fields, data)
        {
            Data = data;
        }

        protected override void AddNode(PivotCustomizationTreeNodeBase node)
        {
            // Fields whose names start with '§' never get a node, so they are hidden from the
            // field list, much as the grid chooser hides captions that start with '§'.
            if (!node.Field.FieldName.StartsWith("§")) base.AddNode(node);
        }
    }
}
