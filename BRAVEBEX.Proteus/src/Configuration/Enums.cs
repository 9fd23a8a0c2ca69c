/*
 * Workspace access rights and the names of system expressions, both numbered implicitly from zero
 * in declared order.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// Implicit values run from 0 for AdminMenues to 9 for SaveHelpInfoContent. Inserting a member
    /// shifts every later value. Adding one at the end leaves the existing values unchanged.
    /// </summary>
    public enum WorkspaceAccessFlag //***do not re-organise - this is the current order supported in the save-xml**
    {
        AdminMenues,
        SavePublicFilter,
        SavePublicGridGanttLayout,
        SavePublicScreenLayout,
        SavePublicHistogramLayout,
        SavePublicCompletionLayout,
        SavePublicPivotLayout,
        SavePublicReportLayout,
        SavePublicDataLayout,
        SaveHelpInfoContent,
    }

    /// <summary>
    /// Enum.ToString gives these upper-case identifiers exactly. Renaming a member therefore
    /// changes its text form as well as its name.
    /// </summary>
    public enum SystemExpressionName
    {
        SYSTEM_HISTOGRAM_FORCETIMEUNIT,
        SYSTEM_HISTOGRAM_DISABLETIMEUNIT,
        SYSTEM_TABCAPTION,
        SYSTEM_STATUSTEXT,
        SYSTEM_STARTUPCONDITION,
        SYSTEM_STARTUPEXPRESSION,
        SYSTEM_TIMEREXPRESSION,
        SYSTEM_TIMEREXPRESSION_SECONDS,
        SYSTEM_SPLASH_HIDELOG,
        SYSTEM_SPLASH_HIDETIMEREMAINING,
        SYSTEM_SPLASH_SETLARGELOGWINDOW,
        SYSTEM_PROJECTSTARTDATE,
        SYSTEM_PROJECTFINISHDATE,
        SYSTEM_WORKSCHEDULESTARTDATE,
        SYSTEM_WORKSCHEDULEFINISHDATE,
        SYSTEM_SPLASHIMAGEFILE,
        SYSTEM_DATALAYOUT_CONTROLFORMATTING,
        SYSTEM_GRID_GROUPLEVELSTYLES,
        SYSTEM_HIDEDATASETTABS,
        SYSTEM_HIDEMDITABS,
        SYSTEM_SKIPALERTS,
        SYSTEM_SKIP_INTERNALFIELDS,
        SYSTEM_FORCEGANTTLINKCOLOR,
        SYSTEM_REPORTING_POWERPOINTTEMPLATE,
        SYSTEM_HIDERELOADMENU,
        SYSTEM_HIDESAVEBUTTON,
        SYSTEM_HIDEPIVOTTOGGLEBUTTON,
    }
}
