/*
 * Pairs a GanttSeriesType with an optional caller-supplied tag. Both are fixed at construction and
 * read-only afterwards, and the one-argument constructor leaves the tag null.
 */
namespace Proteus.Data
{
  public class GanttSeriesInfo
  {
    public GanttSeriesType GanttSeriesType
    {
      get
      {
        return gGanttSeriesType;
      }
    }

    public object Tag
    {
      get
      {
        return gTag;
      }
    }

    private GanttSeriesType gGanttSeriesType = GanttSeriesType.Ganttseriestype_Undefined;
    private object gTag = null;

    public GanttSeriesInfo(GanttSeriesType pGanttSeriesType, object pTag)
    {
      gGanttSeriesType = pGanttSeriesType;
      gTag = pTag;
    }

    public GanttSeriesInfo(GanttSeriesType pGanttSeriesType)
    {
      gGanttSeriesType = pGanttSeriesType;
    }
  }
}
