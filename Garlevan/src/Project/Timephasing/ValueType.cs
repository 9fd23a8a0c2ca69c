/*
 * Three value kinds: work hours, counts or values; the default 0 is WorkHours.
 */
namespace Garlevan.Project.Timephasing
{
    public enum ValueType
    {
        WorkHours,
        Count,
        Value
    }
}
