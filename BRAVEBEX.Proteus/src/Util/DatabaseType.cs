/*
 * Database engines are numbered 1 to 4 in declared order, and Undefined is explicitly 0.
 */
namespace BRAVEBEX.Proteus.Util
{
    public enum DatabaseType
    {
        MSSQL = 1,
        MSAccess,
        Oracle,
        MySQL,
        Undefined = 0
    }
}
