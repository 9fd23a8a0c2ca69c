/*
 * Access levels for values, split into read-only, calculated read-only and writable.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum ValueAccessType
    {
        ReadOnly = 1,
        ReadOnlyCalculated = 2,
        ReadWrite = 3
    }
}
