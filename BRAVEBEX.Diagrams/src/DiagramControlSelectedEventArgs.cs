using System;

namespace BRAVEBEX.Diagrams
{
	/// <summary>
	/// The items selected in a DiagramControl after a change of the selection.
	/// </summary>
	public class DiagramControlSelectedEventArgs : EventArgs
	{
		public DiagramObject[] Items { get; set; }
	}

	/// <summary>
	/// An object was selected or unselected, alone or with its whole subtree.
	/// </summary>
	public class ObjectSelectedEventArgs : EventArgs
	{
		public bool Selected { get; set; }
		public bool Recursive { get; set; }
	}
}
