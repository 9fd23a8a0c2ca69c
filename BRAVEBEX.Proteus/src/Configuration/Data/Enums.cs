/*
 * Shadow data kinds, Snapshot or Advanced, and calculated columns, Dynamic or Static.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum ShadowType
    {
        Snapshot,
        Advanced
    }

    public enum CalculatedColumnType
    {
        Dynamic,
        Static
    }
}
