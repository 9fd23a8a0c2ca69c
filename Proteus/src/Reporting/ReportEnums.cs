namespace Proteus.Reporting
{
    /// <summary>The report types of the wizard (cReportType values); minus one is the report's image index in the report tree.</summary>
    public enum ReportType { Tabular = 1, Histogram, Pivot, Completion, Custom }

    /// <summary>Where a report goes (cOutputTo values); minus one is the output tab and the destination image index.</summary>
    public enum ReportDestination { Screen = 1, Printer, Mail, File }

    /// <summary>Whether the wizard creates a report or edits a saved one.</summary>
    public enum ReportEditMode { New, Edit }
}
