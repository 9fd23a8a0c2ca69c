/*
 * Kinds of start and finish date problems, with OK meaning none found.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public enum DateInconsistencies
    {
        OK,
        BlankStart,
        BlankFinish,
        BlankStartAndFinish,
        FinishBeforeStart,
    }
}
