/*
 * Blank-column handling: Undefined is -1, NoAction is 0, TrimBothEnds 1, HideAll 2.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum BlankColumnsAction
    {
        Undefined = -1,
        NoAction = 0,
        TrimBothEnds,
        HideAll
    }
}
