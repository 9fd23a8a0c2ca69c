/*
 * Callback that receives one DiagramObject plus caller-supplied state of type T.
 */
namespace BRAVEBEX.Diagrams
{
	public delegate void TraverseCallback<T>(DiagramObject pObject, T pState);
}
