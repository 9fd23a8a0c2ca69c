/*
 * Gives the handler signature for events that carry a DialogEventArgs together with their sender.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    public delegate void DialogEventHandler(object sender, DialogEventArgs e);
}
