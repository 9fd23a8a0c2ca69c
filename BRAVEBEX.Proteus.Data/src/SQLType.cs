/*
 * SQL statement kinds; ConnectionString is 20 and UnKnown is 99.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum SQLType
    {
        UpDate = 1,
        Gantt = 2,
        Shadow = 3,
        ConnectionString = 20,
        UnKnown = 99
    }



}
