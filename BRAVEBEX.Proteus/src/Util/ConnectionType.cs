/*
 * Connection kinds; the only value, OleDbConnection, is 1, so 0 is unnamed.
 */
namespace BRAVEBEX.Proteus.Util
{
    public enum ConnectionType
    {
        OleDbConnection = 1,
    }
}
