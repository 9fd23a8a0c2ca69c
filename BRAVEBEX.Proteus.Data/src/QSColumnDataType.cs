/*
 * Column kinds numbered 1 to 10, with Undefined set apart at -1.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum QSColumnDataType
    {
        Undefined = -1,
        SQL = 1,
        Shadow = 2,
        CalcDynamic = 3,
        CalcStatic = 4,
        Internal = 5,
        InheritFields = 6,
        Binary = 7,
        CalcInternal = 8,
        SQLMSACCESSGUID = 9,
        HiddenColumn = 10
    }
}
