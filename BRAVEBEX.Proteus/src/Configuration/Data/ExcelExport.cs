/*
 * Defines a custom export that fills an Excel or PowerPoint template. It holds identity and menu
 * settings, the template path, a source control that is set only at run time, and two mapping
 * lists: sheet-level expressions written to named cells, and per-row cell values written relative
 * to named cells. CreateReport chooses the output by testing the template path for an .xls or .xlt
 * style extension. It then passes this whole object to ExcelHelper or PowerPointHelper, so
 * everything the export needs must be set on it beforehand. Clone rebuilds both mapping lists so
 * that a copy can be edited without changing the original.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Globalization;
using DevExpress.XtraPivotGrid;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [
    Description("The Properties required to define a Proteus Custom Excel/PowerPoint Export"),
    TypeConverter(typeof(PropertySorter))
    ]
    public class ExcelExport : ICloneable
    {
        private List<ExcelExportSheetValueMapping> gExcelExportSheetValueMappingList = new List<ExcelExportSheetValueMapping>();
        private List<ExcelExportCellValueMapping> gExcelExportCellValueMappingList = new List<ExcelExportCellValueMapping>();
        /// <summary>
        /// Not serialized, because the property is marked XmlIgnore. It is assigned at run time and
        /// stays null unless a caller sets it or uses the GridView overload of CreateReport.
        /// </summary>
        private object gSourceControl = null;

        /// <summary>
        /// XmlAttribute makes each scalar setting serialize as an attribute of the export element.
        /// The two lists carry no such attribute and serialize as child elements.
        /// </summary>
        [
        Description("The ID used to refer to the Custom Excel/PowerPoint Export definition"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(0)
        ]
        public string EntityID {get; set;}

        [
        Description("The Description of Custom Excel/PowerPoint Export for user documentation purposes"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(1)
        ]
        public string Description { get; set; }

        [
        Description("The Menu caption"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(2)
        ]
        public string MenuCaption { get; set; }

        [
        Description("The caption for resulting office (Excel or PowerPoint) document"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(2)
        ]
        public string DocumentCaption { get; set; }

        [
        Description("The Tooltip to show for menu item"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(3)
        ]
        public string MenuToolTip { get; set; }

        [
        Description("The ',' separated list of Roles that can see the menu item"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(4)
        ]
        public string VisibleForTheseRoles { get; set; }


        [
        Description("The full path to the Excel template to use"),
        Category("General"),
        XmlAttribute,
        PropertyOrder(5)
        ]
        public string ExcelTemplatePath { get; set; }

        [
        Description("This is internally used for passing the Source Control from which to take data.  GridView and PivotGrid are currently supported."),
        XmlIgnore
        ]
        public object SourceControl
        {
            get { return gSourceControl; }
            set { gSourceControl = value; }
        }

        [
        Description("The List of ExcelExportSheetValueMapping items that maps Sheet-level values to bookmarks."),
        TypeConverter(typeof(ListCountConverter))
        ]
        public List<ExcelExportSheetValueMapping> ExcelExportSheetValueMappingList
        {
            get { return gExcelExportSheetValueMappingList; }
            set { gExcelExportSheetValueMappingList = value; }
        }

        [
        Description("The List of ExcelExportCellValueMapping items controlling how cell values in grid are mapped to cell values in Excel"),
        TypeConverter(typeof(ListCountConverter))
        ]
        public List<ExcelExportCellValueMapping> ExcelExportCellValueMappingList
        {
            get { return gExcelExportCellValueMappingList; }
            set { gExcelExportCellValueMappingList = value; }
        }

        public override string ToString()
        {
            return EntityID;
        }


        /// <summary>
        /// Chooses Excel when ".xls" or ".xlt" appears anywhere in the path, ignoring case, because
        /// the pattern is not anchored. For example, "C:\T\Plan.XLSX" and "Plan.xltm" go to Excel,
        /// while "Deck.potx" goes to PowerPoint. A null path makes Regex.IsMatch throw
        /// ArgumentNullException. SourceControl is used as it stands.
        /// </summary>
        public void CreateReport()
        {

            if (System.Text.RegularExpressions.Regex.IsMatch(ExcelTemplatePath, @"\.xl[st]", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Both helpers receive the current culture's decimal separator, for example ","
                // under a culture that writes 1,5.
                ExcelHelper lExcelHelper = new ExcelHelper(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                lExcelHelper.CreateCustomExcelExport(this);
            }
            else
            {
                PowerPointHelper lPPTHelper = new PowerPointHelper(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                lPPTHelper.CreateCustomPPTExport(this);
            }
        }

        /// <summary>
        /// Stores the grid in SourceControl before exporting, and the assignment remains on this
        /// object after the call. This pattern also needs a non-backslash character directly before
        /// ".xl": "C:\T\Plan.xls" matches, but "C:\T\.xls" does not and goes to PowerPoint.
        /// </summary>
        public void CreateReport(GridView pGridView)
        {
            SourceControl = pGridView;

            if (System.Text.RegularExpressions.Regex.IsMatch(ExcelTemplatePath, @"[^\\]+\.xl[st]", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                ExcelHelper lExcelHelper = new ExcelHelper(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                lExcelHelper.CreateCustomExcelExport(this);
            }
            else
            {
                PowerPointHelper lPPTHelper = new PowerPointHelper(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                lPPTHelper.CreateCustomPPTExport(this);
            }
        }

        /// <summary>
        /// EntityID gets the "Copy of " prefix. SourceControl is copied as the same reference, so
        /// the clone exports from the same control as the source.
        /// </summary>
        public object Clone()
        {
            ExcelExport newMap = new ExcelExport();
            newMap.Description = this.Description;
            newMap.DocumentCaption = this.DocumentCaption;
            newMap.EntityID = "Copy of " + EntityID; //does not make too much sense to copy EntityID
            newMap.ExcelTemplatePath = this.ExcelTemplatePath;
            newMap.MenuCaption = this.MenuCaption;
            newMap.MenuToolTip = this.MenuToolTip;
            newMap.SourceControl = this.SourceControl;
            newMap.VisibleForTheseRoles = this.VisibleForTheseRoles;

            // Cell mappings are rebuilt as new objects, property by property, so edits on the copy
            // do not reach the source's mappings. The sheet mappings below are rebuilt the same
            // way.
            List<ExcelExportCellValueMapping> lList = new List<ExcelExportCellValueMapping>();
            foreach (ExcelExportCellValueMapping lDataFieldCaptionMap in this.ExcelExportCellValueMappingList)
            {
                ExcelExportCellValueMapping lNewMap = new ExcelExportCellValueMapping();
                lNewMap.BookMarkName = lDataFieldCaptionMap.BookMarkName;
                lNewMap.CellNote = lDataFieldCaptionMap.CellNote;
                lNewMap.ColumnOffset = lDataFieldCaptionMap.ColumnOffset;
                lNewMap.RowOffset = lDataFieldCaptionMap.RowOffset;
                lNewMap.StyleCode = lDataFieldCaptionMap.StyleCode;
                lNewMap.ShapeProperties = lDataFieldCaptionMap.ShapeProperties;
                lNewMap.RunMacro = lDataFieldCaptionMap.RunMacro;
                lNewMap.Value = lDataFieldCaptionMap.Value;
                lList.Add(lNewMap);
            }
            newMap.ExcelExportCellValueMappingList = lList;

            List<ExcelExportSheetValueMapping> lSheetValueMapList = new List<ExcelExportSheetValueMapping>();
            foreach (ExcelExportSheetValueMapping lSheetValueMap in this.ExcelExportSheetValueMappingList)
            {
                ExcelExportSheetValueMapping lNewMap = new ExcelExportSheetValueMapping();
                lNewMap.BookMarkName = lSheetValueMap.BookMarkName;
                lNewMap.CellNoteExpression = lSheetValueMap.CellNoteExpression;
                lNewMap.StyleCodeExpression = lSheetValueMap.StyleCodeExpression;
                lNewMap.ValueExpression = lSheetValueMap.ValueExpression;
                lSheetValueMapList.Add(lNewMap);
            }
            newMap.ExcelExportSheetValueMappingList = lSheetValueMapList;
            return newMap;
        }
    }

    [
    Description("Mapping of Sheet-level values to bookmarks."),
    TypeConverter(typeof(PropertySorter))
    ]
    public class ExcelExportSheetValueMapping
    {
        [Description("Which value should be set.  Defined as a QAF expression (possibly referring to a custom dialog)")]
        public string ValueExpression { get; set; }

        [Description("Expression that controls text of cell note (Comment)")]
        public string CellNoteExpression { get; set; }

        [Description("The name of the bookmark (named cell) to which the value should be set")]
        public string BookMarkName { get; set; }

        [Description("Expression that controls the coded style of the cell.")]
        public string StyleCodeExpression { get; set; }

        /// <summary>
        /// MemberwiseClone is enough here because every member is an immutable string, so the copy
        /// cannot be changed through the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
