namespace Proteus.Data
{
    /// <summary>Whether PDS values show per period or summed up to the period.</summary>
    public enum ValueType { Periodic, Accumulated }

    /// <summary>Kind of histogram series; the NoSerie_* entries are the tree headings of the series chooser.</summary>
    public enum SeriesTypeEnum { Periodic, Accumulated, NoSerie_Level_1, NoSerie_Level_2_Per, NoSerie_Level_2_Acc }

    public enum ChartType { Unknown, Histogram, SplitHistogram }

    /// <summary>A PDS value line is a data set heading (Category) or one periodized field (Data).</summary>
    public enum RecordType { Data, Category }

    public enum GanttDataType { Undefined, Normal, GroupHeader, ColumnHeader, ColumnFooter, ShowDetailTabs }

    public enum GanttDragType { Undefined, Move, AdjustStart, AdjustFinish }

    /// <summary>
    /// Values follow the order of the chart's series: 0 overlay (tinted band), 1 planned bar, 2 progress bar,
    /// 3 group level, 4 markers; the custom draw treats 0 and below as a tint and above 2 as no plain bar.
    /// </summary>
    public enum GanttSeriesType
    {
        Ganttseriestype_Undefined = -1, Ganttseriestype_Overlay = 0, Ganttseriestype_Planned = 1,
        Ganttseriestype_Progress = 2, Ganttseriestype_Grouping = 3, Ganttseriestype_Marker = 4
    }

    public enum ColumnMatchRule { MatchColCaption, MatchColIndex }
}
