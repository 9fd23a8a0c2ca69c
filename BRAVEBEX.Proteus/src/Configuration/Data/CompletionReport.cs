/*
 * Holds the settings for a completion matrix report: which date field places each object in a
 * time-unit column, format strings for cell text and tooltips, a double-click expression, the
 * diagonal line's appearance, and a list of formatting groups that color cells. The Category,
 * Description and Browsable attributes shape how the properties appear in a property grid. Clone
 * produces a copy whose formatting groups are rebuilt one by one. CompletionReportList looks
 * reports up by index and title, by title alone, or by EntityID, and returns null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [
    Description("Allows showing objects to be 'completed' at a certain time, colored acc. to an arbitrary number of criteria."),
    TypeConverter(typeof(PropertySorter))
    ]
    public class CompletionReport:ICloneable
	{
        /// <summary>
        /// Starts as an empty list, so Clone and other callers can enumerate the groups of a new
        /// report without a null check. The public setter replaces the whole list reference.
        /// </summary>
        private List<CompletionReportFormattingGroup> gFormattingGroupList = new List<CompletionReportFormattingGroup>();
        private string gEntityID;
        private string gTitle;
        private string gDescription;
        private string gDateField;
        private string gCellTextFormatString;
        private string gToolTipFormatString;
        private string gDblClickExpression;
        private string gOrderBy;
        private string gDiagonalColor;
        private int gDiagonalWidth;

        [
        Description("The technical id used to reference the Completion Matrix"),
        Category("General"),
        PropertyOrder(1)
        ]
        public string EntityID
        {
            get { return gEntityID; }
            set { gEntityID = value; }
        }

        [
        Description("The title of the report used in listings"),
        Category("General"),
        PropertyOrder(2)
        ]
        public string Title
        {
            get { return gTitle; }
            set { gTitle = value; }
        }

        [
        Description("The description of the Completion Matrix"),
        Category("General"),
        PropertyOrder(3)
        ]
        public string Description
        {
            get { return gDescription; }
            set { gDescription = value; }
        }

        [
        Description("The field in DataSet for controlling which time-unit column the object should appear in"),
        Category("General"),
        PropertyOrder(4)
        ]
        public string DateField
        {
            get { return gDateField; }
            set { gDateField = value; }
        }


        [
        Description("Controls which text to show in cell.  Example: {an}"),
        Category("Formatting"),
        PropertyOrder(5)
        ]
        public string CellTextFormatString
        {
            get { return gCellTextFormatString; }
            set { gCellTextFormatString = value; }
        }
        
        [
        Description("Controls which ToolTip text to show for cell.  Example: Activity: {an} ({Progr:0}%"),
        Category("Formatting"),
        PropertyOrder(6)
        ]
        public string ToolTipFormatString
        {
            get { return gToolTipFormatString; }
            set { gToolTipFormatString = value; }
        }

        [
        Description("Controls which expression to evaluate when cell is double-clicked."),
        Category("Action"),
        PropertyOrder(7)
        ]
        public string DblClickExpression
        {
            get { return gDblClickExpression; }
            set { gDblClickExpression = value; }
        }

        [
        Description("The order by which the Completion Matrices for DataSet are listed"),
        Category("General"),
        PropertyOrder(5)
        ]
        public string OrderBy
        {
            get { return gOrderBy; }
            set { gOrderBy = value; }
        }

        /// <summary>
        /// The color is stored as text rather than as a Color. The editor is named by a type-name
        /// string, so it is resolved from that name and not through a compile-time reference.
        /// </summary>
        [
        Description("The color of the diagonal line in cell (if showing)"),
        Category("Appearance"),
        Editor(@"BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor)),
        PropertyOrder(1)
        ]
        public string DiagonalColor
        {
            get { return gDiagonalColor; }
            set { gDiagonalColor = value; }
        }

        [
        Description("The thickness of the diagonal line in cell (if showing)"),
        Category("Appearance"),
        PropertyOrder(2)
        ]
        public int DiagonalWidth
        {
            get { return gDiagonalWidth; }
            set { gDiagonalWidth = value; }
        }



    
        /// <summary>
        /// Clone rebuilds these groups instead of sharing them, so editing a clone's groups leaves
        /// the source report's groups unchanged.
        /// </summary>
        [
        Description("The formatting conditions and appearances for the Completion Matrix"),
        TypeConverter(typeof(ListCountConverter))
        ]
        public List<CompletionReportFormattingGroup> FormattingGroupList
        {
            get { return gFormattingGroupList; }
            set { gFormattingGroupList = value; }
        }

        /// <summary>
        /// Internal, should not be exposed to the user
        /// </summary>
        [
        Description("Internal, should not be exposed to the user"),
        Browsable(false)
        ]
        public int Index { get; set; }

		/// <summary>
		/// Gives every new report a default tooltip and cell text. The tooltip is a verbatim
		/// string, so its line breaks and inline tags such as &lt;b&gt; and &lt;color=blue&gt; are
		/// part of the value, next to brace placeholders like {Column_Start:d}. Clone runs this
		/// constructor and then overwrites both strings with the source's values.
		/// </summary>
		public CompletionReport()
		{
            ToolTipFormatString =
@"<b>Item:</b> <size=12><color=blue>{Column_UniqueID}</color></size>
<b>Description:</b> {Column_Description}
<b>Range:</b> {Column_Start:d} - {Column_Finish:d}";

            CellTextFormatString =
@"{Column_UniqueID}";
		}

        /// <summary>
        /// EntityID wins when it is non-empty, otherwise Title is returned, and Title may itself be
        /// null. Example: an EntityID of "" and a Title of "Weekly" gives "Weekly".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(EntityID))
                return EntityID;
            else
                return Title;
        }

        /// <summary>
        /// Copies every scalar setting, including Index, but prefixes EntityID: "M1" becomes "Copy
        /// of M1", and a null EntityID becomes "Copy of ". Because Index and Title are kept, a
        /// clone and its source match the same Find(int, string) call, and the one earlier in the
        /// list is returned.
        /// </summary>
        public object Clone()
        {
            CompletionReport lReport = new CompletionReport();
            lReport.CellTextFormatString = this.CellTextFormatString;
            lReport.DateField = this.DateField;
            lReport.DblClickExpression = this.DblClickExpression;
            lReport.Description = this.Description;
            lReport.DiagonalColor = this.DiagonalColor;
            lReport.DiagonalWidth = this.DiagonalWidth;
            lReport.Index = this.Index;
            lReport.OrderBy = this.OrderBy;
            lReport.Title = this.Title;
            lReport.ToolTipFormatString = this.ToolTipFormatString;
            lReport.EntityID = "Copy of " + EntityID;

            // The groups are rebuilt field by field into a new list, so the copy can be edited on
            // its own. AppearanceObject is filled through Assign on the new group's own object
            // rather than by sharing the source's object.
            List<CompletionReportFormattingGroup> lList = new List<CompletionReportFormattingGroup>();
            foreach (CompletionReportFormattingGroup lFormattingGroup in this.FormattingGroupList)
            {
                CompletionReportFormattingGroup lGroup = new CompletionReportFormattingGroup();
                lGroup.AppearanceObject.Assign(lFormattingGroup.AppearanceObject);
                lGroup.BackColor = lFormattingGroup.BackColor;
                lGroup.BackColor2 = lFormattingGroup.BackColor2;
                lGroup.BackColor2Expression = lFormattingGroup.BackColor2Expression;
                lGroup.BackColorExpression = lFormattingGroup.BackColorExpression;
                lGroup.Caption = lFormattingGroup.Caption;
                lGroup.CompareField = lFormattingGroup.CompareField;
                lGroup.Diagonal = lFormattingGroup.Diagonal;
                lGroup.FontFamily = lFormattingGroup.FontFamily;
                lGroup.FontSize = lFormattingGroup.FontSize;
                lGroup.FontStyle = lFormattingGroup.FontStyle;
                lGroup.ForeColor = lFormattingGroup.ForeColor;
                lGroup.ForeColorExpression = lFormattingGroup.ForeColorExpression;
                lGroup.NoMatch = lFormattingGroup.NoMatch;
                lGroup.NoSummary = lFormattingGroup.NoSummary;
                lGroup.Operator = lFormattingGroup.Operator;
                lGroup.OrderIndex = lFormattingGroup.OrderIndex;
                lGroup.Value = lFormattingGroup.Value;
                lGroup.Value2 = lFormattingGroup.Value2;
                lList.Add(lGroup);
            }
            lReport.FormattingGroupList = lList;

            return lReport;
        }

    }

    /// <summary>
    /// Every lookup is a linear scan that returns the first match in list order, or null.
    /// </summary>
    public class CompletionReportList : List<CompletionReport>
    {

        /// <summary>
        /// Both Index and Title must match. String == compares by value, so a null title matches
        /// only reports whose Title is null.
        /// </summary>
        public CompletionReport Find(int pIndex, string pReportTitle)
        {
            CompletionReport lResult = null;
            foreach (CompletionReport i in this)
            {
                if (pIndex == i.Index && i.Title == pReportTitle)
                {
                    lResult = i;
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Matches on Title alone. With duplicate titles, for example after a Clone, the earlier
        /// report is returned.
        /// </summary>
        public CompletionReport Find(string pReportTitle)
        {
            CompletionReport lResult = null;
            foreach (CompletionReport i in this)
            {
                if (i.Title == pReportTitle)
                {
                    lResult = i;
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// This string indexer sits beside List's int indexer, and overload resolution picks it for
        /// string arguments. It returns null when no EntityID matches, whereas the int indexer
        /// throws for an index out of range.
        /// </summary>
        public CompletionReport this[string pEntityID]
        {
            get { return this.FirstOrDefault(v => v.EntityID == pEntityID); }
        }
    }
}
