/*
 * Numbered folder kinds, with a few special entries placed apart at 995 to 997.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum FolderType
    {
        Undefined = 0,
        Filter = 1,
        GridLayout = 2,
        ScreenLayout = 3,
        Report = 4,
        Action = 5,
        PivotLayout = 6,
        HistogramLayout = 7,
        CompletionReportLayout = 8,
        DataLayout = 9,
        HierarchyData = 995,
        /// <summary>
        /// Alias of Action, so both names share value 5 and compare equal.
        /// </summary>
        Actions = Action,
        TopTreeNode = 996,
        Dummy = 997,
    }
}
