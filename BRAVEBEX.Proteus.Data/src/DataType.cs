/*
 * Numbered data kinds; the values jump from 3 to 10 for Unknown.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum DataType
    {
        Shadow = 1,
        PickList = 2,
        Union = 3,
        Unknown = 10,
    }
}
