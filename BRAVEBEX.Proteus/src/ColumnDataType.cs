/*
 * Lists eight value kinds a column can take, ending with a general Object kind.
 */
namespace BRAVEBEX.Proteus
{
    public enum ColumnDataType
    {
        String,
        DateTime,
        Int32,
        Decimal,
        Double,
        Boolean,
        Guid,
        Object
    }
}
