/*
 * Four direction values describing a diagram's orientation.
 */
namespace BRAVEBEX.Diagrams {
	public enum DiagramOrientation { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
}
