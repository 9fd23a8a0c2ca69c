/*
 * Produces a profile array from a period count and a starting position percentage.
 */
namespace Garlevan.Project.Timephasing
{
    public interface ISpreadProfile
    {
        double[] GetProfile(int pPeriods,double pStartPostitonPercent);
    }
}
