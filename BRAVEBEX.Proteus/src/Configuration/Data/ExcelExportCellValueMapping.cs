/*
 * Describes how one value from the current grid row is placed in the template. The text of Value,
 * CellNote and StyleCode may contain {Field} references to that row. The target cell is the named
 * cell BookMarkName shifted RowOffset rows down and ColumnOffset columns to the right. Further
 * members carry shape properties, a macro call with its parameters, and an image path.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [
    Description("Mapping of Cell value in PDSGrid to Cell value in Exccel."),
    TypeConverter(typeof(PropertySorter))
    ]
    public class ExcelExportCellValueMapping
    {
        [Description("Which value should be set in Cell.  Fields in current row can be referenced using curly brackets: {MyField}")]
        public string Value { get; set; }

        [Description("Which Cellnote (Comment) should be set in Cell.  Fields in current row can be referenced using curly brackets: {MyField}")]
        public string CellNote { get; set; }

        [Description("The coded style of the cell.  Fields in current row can be referenced using curly brackets: {MyField}")]
        public string StyleCode { get; set; }

        [Description("The name of the bookmark (named cell) to which the value should be set. Note: The RowOffset and ColumnOffset are used relative this bookmark")]
        public string BookMarkName { get; set; }

        /// <summary>
        /// Example: a bookmark at B2 with RowOffset 1 and ColumnOffset 2 targets D3. Nothing here
        /// rejects negative offsets.
        /// </summary>
        [Description("The Row Offset from bookmark. 0 means no offset, 1 is row below, etc.")]
        public int RowOffset { get; set; }

        [Description("The Column Offset from bookmark. 0 means no offset, 1 is column at right, etc.")]
        public int ColumnOffset { get; set; }

        [Description("A List ('|' separated) or properties to set on a shape")]
        public string ShapeProperties { get; set; }

        [Description("The Name of macro to run and its paratmers (all separated by ';')")]
        public string RunMacro { get; set; }

        [Description("The path to the file to use as backgroud for slide or sheet - cannot be set from configurator.")]
        public string ImagePath { get; set; }

        /// <summary>
        /// A shallow copy, but every member is a string or an int, so the copy does not share any
        /// mutable state with the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
