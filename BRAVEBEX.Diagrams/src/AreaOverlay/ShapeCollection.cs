/*
 * A list of shapes that raises ListChanged on insert, replace, remove, add and clear. Insert,
 * RemoveAt, the indexer, Clear and Remove are explicit interface implementations, so they raise
 * the event only when called through IList<Shape> or ICollection<Shape>. Calls on a
 * ShapeCollection variable reach List<Shape> directly without it. Add is redefined with new as
 * well, so both of its paths raise the event.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BRAVEBEX.Diagrams.AreaOverlay {
	public class ShapeCollection : List<Shape>, IList<Shape>, ICollection<Shape> {
		protected void OnListChanged(ListChangedEventArgs e) {
			if (ListChanged != null) ListChanged(this, e);
		}

		public event ListChangedEventHandler ListChanged;

		void System.Collections.Generic.IList<Shape>.Insert(int index, Shape item) {
			base.Insert(index, item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		void System.Collections.Generic.IList<Shape>.RemoveAt(int index) {
			base.RemoveAt(index);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		Shape System.Collections.Generic.IList<Shape>.this[int index] {
			get {
				return base[index];
			}
			set {
				base[index] = value;
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
			}
		}

		public new void Add(Shape item) {
			base.Add(item);
			// The item is appended, so its index is Count - 1.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1));
		}

		void System.Collections.Generic.ICollection<Shape>.Add(Shape item) {
			base.Add(item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1));
		}

		void System.Collections.Generic.ICollection<Shape>.Clear() {
			base.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		bool System.Collections.Generic.ICollection<Shape>.Remove(Shape item) {
			var ret = base.Remove(item);
			// Reports a Reset with no index, and does so even when the item was not found and ret
			// is false.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
			return ret;
		}
	}
}
