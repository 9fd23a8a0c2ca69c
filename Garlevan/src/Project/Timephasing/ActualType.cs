/*
 * Two kinds, Time and Value, fixed to the numeric codes 0 and 1.
 */
namespace Garlevan.Project.Timephasing
{
    public enum ActualType
    {
        Time=0,
        Value=1
    }
}
