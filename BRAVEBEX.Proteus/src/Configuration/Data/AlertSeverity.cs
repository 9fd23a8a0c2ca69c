/*
 * Alert severity levels: NotSet is -1, so Warning, Serious and Critical are 0, 1 and 2.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum AlertSeverity
    {
        NotSet = -1,
        Warning,
        Serious,
        Critical,
    }
}
