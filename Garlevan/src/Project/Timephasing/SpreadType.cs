/*
 * Six spread choices; the default value 0 is StartToFinish, not None.
 */
namespace Garlevan.Project.Timephasing
{
    public enum SpreadType
    {
        StartToFinish,
        None,
        StartToTimeNow,
        TimeNowToFinish,
        FinishToFinish,
        StartToStart
    }
}
