/*
 * Lists the internal kinds of grid column; None comes first and so is the default value.
 */
using BRAVEBEX.Proteus.Evaluator;

namespace BRAVEBEX.Proteus.Configuration
{
    public enum GridColumnTypeInternal
    {
        None,
        SQL,
        Shadow,
        CalcDynamic,
        CalcStatic,
        Internal,
    }
}
