/*
 * Gives the handler signature for events that carry a DialogResultEventArgs together with their
 * sender.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    public delegate void DialogResultEventHandler(object sender, DialogResultEventArgs e);
}
