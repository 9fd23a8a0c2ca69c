/*
 * Delegate for handlers that receive a sender and ObjectSelectedEventArgs.
 */
namespace BRAVEBEX.Diagrams
{
	public delegate void ObjectSelectedEventHandler(object sender, ObjectSelectedEventArgs e);
}
