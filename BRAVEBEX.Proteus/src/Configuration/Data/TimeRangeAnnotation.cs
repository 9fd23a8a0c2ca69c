/*
 * Configures chart annotations over time ranges and turns a list of them into a single DataTable.
 * A Static annotation contributes one row built from its own properties. Any other type pulls rows
 * from a named data source whose columns must carry the same names as the table's columns. Most
 * settings are stored as strings and are passed through Repository.Current's ReplaceFields or
 * Evaluate only when GetAnnotationsDataTable runs. Row names are numbered in sequence across all
 * annotations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [
    Description("Controls the properties for how Time Range Annotations (Strips, Lines, Callouts) are shown in graph."),
    TypeConverter(typeof(PropertySorter))
    ]
    public class TimeRangeAnnotation : ICloneable
    {
        /// <summary>
        /// Sets the defaults: solid fill, a width of "1", the Static type and the Histogram
        /// context. Because a non-empty Context overrides the Context of every row from a dynamic
        /// source, this default has to be cleared if source rows are to keep their own context.
        /// </summary>
        public TimeRangeAnnotation()
        {
            FillMode = "Solid";
            LineWidth = "1";
            Type = TimeRangeAnnotationType.Static;
            Context = "Histogram";
        }


        [
        Description("The EntityID for this item"),
        XmlAttribute]
        public string EntityID { get; set; }

        [
        Description("The Type of Annotation (Static or Dynamic)"),
        XmlAttribute
        ]
        public TimeRangeAnnotationType Type { get; set; }

        [
        Description("The name of the DataSource, in case the type of annotation is Dynamic"),
        XmlAttribute
        ]
        public string DataSourceName { get; set; }

        [
        Description("The Text shown next to Line"),
        XmlAttribute
        ]
        public string Caption { get; set; }

        [
        Description("The Text shown in Legend"),
        XmlAttribute
        ]
        public string LegendText { get; set; }

        [
        Description("The Font Style and color.  Syntax same as in _CellStyle: Style§ForeColor§§§FontSize§FontFamily  E.g:Bold,Italic§Green§§§14§Arial"),
        XmlAttribute
        ]
        public string FontStyle { get; set; }

        [
        Description("The Text shown in callout"),
        XmlAttribute
        ]
        public string AnnotationText { get; set; }

        [
        Description("The YValue (or Argument value if not numeric) to show the callout for"),
        XmlAttribute
        ]
        public string AnnotationYValue { get; set; }

        [
        Description("The length of the Callout's arrow"),
        XmlAttribute
        ]
        public string AnnotationLength { get; set; }

        [
        Description("The angle of the Callout's arrow"),
        XmlAttribute
        ]
        public string AnnotationAngle { get; set; }

        [
        Description("The font style and color(s) for the Callout"),
        XmlAttribute
        ]
        public string AnnotationFontStyle { get; set; }

        [
        Description("Expression controlling Date of line or start of range"),
        XmlAttribute
        ]
        public string StartDate { get; set; }

        [
        Description("Expression controlling Date of end of range"),
        XmlAttribute
        ]
        public string EndDate { get; set; }

        [
        Description("Gradient, Hatch, Solid"),
        XmlAttribute
        ]
        public string FillMode { get; set; }

        [
        Description("The Gradient or HatchStyle (e.g: LeftToRight or BackwardDiagonal)"),
        XmlAttribute
        ]
        public string GradientMode { get; set; }

        [
        Description("The color of the range (for gradient or hatch - Color2 is used as well)"),
        XmlAttribute
        ]
        public string Color { get; set; }

        [
        Description("Used for range on gradient or hatch modes to control end color"),
        XmlAttribute
        ]
        public string Color2 { get; set; }

        [
        Description("The color of the line"),
        XmlAttribute
        ]
        public string LineColor { get; set; }

        /// <summary>
        /// Kept as text even though the generated table stores LineWidth as an int.
        /// </summary>
        [
        Description("The line width"),
        XmlAttribute
        ]
        public string LineWidth { get; set; }

        [
        Description("The line style (Dot, Dash, etc)"),
        XmlAttribute
        ]
        public string LineStyle { get; set; }

        [
        Description("Controls where the annotation is shown (Histogram, Gantt)"),
        XmlAttribute
        ]
        public string Context { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// MemberwiseClone is enough because every property is a string or an enum. Only EntityID
        /// changes: "Deadline" becomes "Copy of Deadline".
        /// </summary>
        public object Clone()
        {
            TimeRangeAnnotation lAnnotation = (TimeRangeAnnotation)this.MemberwiseClone();
            lAnnotation.EntityID = "Copy of " + EntityID;
            return lAnnotation;
        }
    }

    public class TimeRangeAnnotations : List<TimeRangeAnnotation>
    {
        /// <summary>
        /// Builds a new table of 19 columns on each call. StartDate and EndDate are DateTime,
        /// LineWidth is int, and the rest are strings. The column names are also the names read
        /// from dynamic sources, so the two must stay in step.
        /// </summary>
        public System.Data.DataTable GetAnnotationsDataTable()
        {
            System.Data.DataTable lResult = new System.Data.DataTable();
            lResult.Columns.Add("Name", typeof(string));
            lResult.Columns.Add("Caption", typeof(string));
            lResult.Columns.Add("LegendText", typeof(string));
            lResult.Columns.Add("FontStyle", typeof(string));
            lResult.Columns.Add("AnnotationText", typeof(string));
            lResult.Columns.Add("AnnotationYValue", typeof(string));
            lResult.Columns.Add("AnnotationLength", typeof(string));
            lResult.Columns.Add("AnnotationAngle", typeof(string));
            lResult.Columns.Add("AnnotationFontStyle", typeof(string));
            lResult.Columns.Add("StartDate", typeof(DateTime));
            lResult.Columns.Add("EndDate", typeof(DateTime));
            lResult.Columns.Add("FillMode", typeof(string));
            lResult.Columns.Add("GradientMode", typeof(string));
            lResult.Columns.Add("Color", typeof(string));
            lResult.Columns.Add("Color2", typeof(string));
            lResult.Columns.Add("LineColor", typeof(string));
            lResult.Columns.Add("LineWidth", typeof(int));
            lResult.Columns.Add("LineStyle", typeof(string));
            lResult.Columns.Add("Context", typeof(string));

            // The counter is shared by the static and dynamic branches, so names stay unique
            // across the whole table. A static annotation followed by a source with two rows gives
            // Generated_1, Generated_2 and Generated_3, because the post-increment uses the value
            // before adding one.
            int lCounter = 1;
            foreach (TimeRangeAnnotation i in this)
            {
                // Any type other than Static takes the data-source branch.
                if (i.Type == TimeRangeAnnotationType.Static)
                {
                    // Rows.Add() with no arguments appends the row at once, so it is already in
                    // the table before its fields are filled.
                    System.Data.DataRow lRow = lResult.Rows.Add();

                    lRow["Name"] = "Generated_" + lCounter++;
                    lRow["Caption"] = Repository.Current.ReplaceFields(i.Caption);
                    lRow["LegendText"] = Repository.Current.ReplaceFields(i.LegendText);
                    lRow["FontStyle"] = Repository.Current.ReplaceFields(i.FontStyle);
                    lRow["AnnotationText"] = Repository.Current.ReplaceFields(i.AnnotationText);
                    lRow["AnnotationYValue"] = Repository.Current.ReplaceFields(i.AnnotationYValue);
                    lRow["AnnotationLength"] = Repository.Current.ReplaceFields(i.AnnotationLength);
                    lRow["AnnotationAngle"] = Repository.Current.ReplaceFields(i.AnnotationAngle);
                    lRow["AnnotationFontStyle"] = Repository.Current.ReplaceFields(i.AnnotationFontStyle);
                    // Dates are evaluated only when an expression is given, and an empty
                    // expression leaves the cell DBNull. Any exception is swallowed, so a failing
                    // StartDate also skips EndDate and the row keeps null dates instead of
                    // stopping the whole table.
                    try
                    {
                        if (!string.IsNullOrEmpty(i.StartDate))
                            lRow["StartDate"] = Repository.Current.Evaluate(i.StartDate);

                        if (!string.IsNullOrEmpty(i.EndDate))
                            lRow["EndDate"] = Repository.Current.Evaluate(i.EndDate);
                    }
                    catch{}
                    lRow["FillMode"] = Repository.Current.ReplaceFields(i.FillMode);
                    lRow["GradientMode"] = Repository.Current.ReplaceFields(i.GradientMode);
                    lRow["Color"] = Repository.Current.ReplaceFields(i.Color);
                    lRow["Color2"] = Repository.Current.ReplaceFields(i.Color2);
                    lRow["LineColor"] = Repository.Current.ReplaceFields(i.LineColor);
                    // The int column receives text here, so the DataRow converts it: "2" is stored
                    // as 2. Text that cannot be converted throws out of this method, because this
                    // line sits outside the try block.
                    lRow["LineWidth"] = Repository.Current.ReplaceFields(i.LineWidth);
                    lRow["LineStyle"] = Repository.Current.ReplaceFields(i.LineStyle);
                    lRow["Context"] = Repository.Current.ReplaceFields(i.Context);
                }
                else
                {
                    // A data source that cannot be found is skipped without any message and adds
                    // no rows.
                    DataSourceBase lDataProvider = Repository.Current.DataSources.Find(i.DataSourceName);
                    if (lDataProvider != null)
                    {
                        System.Data.DataTable lTempDT = new System.Data.DataTable();
                        try
                        {
                            // The empty table created above is replaced by the provider's result.
                            // Columns are read by name, so a source missing one of them, such as
                            // Color2, throws. The error is logged and that source's remaining rows
                            // are dropped, while the row already added stays partly filled and
                            // earlier rows remain.
                            lTempDT = lDataProvider.GetDataTable(0, 0);
                            foreach (System.Data.DataRow lRow in lTempDT.Rows)
                            {
                                System.Data.DataRow lNewRow = lResult.Rows.Add();
                                lNewRow["Name"] = "Generated_" + lCounter++;
                                lNewRow["Caption"] = lRow["Caption"];
                                lNewRow["LegendText"] = lRow["LegendText"];
                                lNewRow["FontStyle"] = lRow["FontStyle"];
                                lNewRow["AnnotationText"] = lRow["AnnotationText"];
                                lNewRow["AnnotationYValue"] = lRow["AnnotationYValue"];
                                lNewRow["AnnotationLength"] = lRow["AnnotationLength"];
                                lNewRow["AnnotationAngle"] = lRow["AnnotationAngle"];
                                lNewRow["AnnotationFontStyle"] = lRow["AnnotationFontStyle"];
                                lNewRow["StartDate"] = lRow["StartDate"];
                                lNewRow["EndDate"] = lRow["EndDate"];
                                lNewRow["FillMode"] = lRow["FillMode"];
                                lNewRow["GradientMode"] = lRow["GradientMode"];
                                lNewRow["Color"] = lRow["Color"];
                                lNewRow["Color2"] = lRow["Color2"];
                                lNewRow["LineColor"] = lRow["LineColor"];
                                lNewRow["LineWidth"] = lRow["LineWidth"];
                                lNewRow["LineStyle"] = lRow["LineStyle"];
                                // The annotation's own Context takes precedence over the source
                                // row's value whenever it is non-empty.
                                lNewRow["Context"] = string.IsNullOrEmpty(i.Context) ? lRow["Context"] : i.Context;  
                            }
                        }
                        catch (Exception ex)
                        {
                            QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error loading TimeRangeAnnotations:\r\n" + ex.ToString());
                        }
                    }

                }
            }

            // Rows appear in list order of the annotations, and a source's rows appear in that
            // source's row order.
            return lResult;
            
        }
    }

    
    
}
