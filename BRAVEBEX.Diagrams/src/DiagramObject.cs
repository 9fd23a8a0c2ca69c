using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BRAVEBEX.Diagrams
{
	/// <summary>
	/// A node of a diagram: the control that shows it, its children, and its expanded and selected state.
	/// Width and Height are the node's step along the main axis (control plus spacing); GetSize gives its whole subtree.
	/// </summary>
	public class DiagramObject
	{
		public event ObjectSelectedEventHandler Selected;
		public event EventHandler Expanded;
		public event EventHandler SizeChanged;

		private bool gIsExpanded = true;
		private Control gControl;

		public DiagramObject()
		{
			Children = new List<DiagramObject>();
			HorizontalSpacing = 20;
			VerticalSpacing = 40;
		}

		public DiagramObject Parent { get; private set; }
		public List<DiagramObject> Children { get; private set; }
		public int HorizontalSpacing { get; set; }
		public int VerticalSpacing { get; set; }
		public bool IsSelected { get; private set; }

		public Control Control
		{
			get { return gControl; }
			set
			{
				if (gControl != null) gControl.SizeChanged -= Control_SizeChanged;
				gControl = value;
				if (gControl != null) gControl.SizeChanged += Control_SizeChanged;
			}
		}

		public int Width { get { return Control.Width + HorizontalSpacing; } }
		public int Height { get { return Control.Height + VerticalSpacing; } }

		public bool IsExpanded
		{
			get { return gIsExpanded; }
			set
			{
				if (gIsExpanded == value) return;
				gIsExpanded = value;
				if (Expanded != null) Expanded(this, EventArgs.Empty);
			}
		}

		public DiagramObject AddChild(DiagramObject pChild)
		{
			pChild.Parent = this;
			Children.Add(pChild);
			pChild.SizeChanged += (s, e) => OnSizeChanged();
			return pChild;
		}

		public void Select(bool pSelected, bool pRecursive)
		{
			SetSelected(pSelected, pRecursive);
			if (Selected != null) Selected(this, new ObjectSelectedEventArgs() { Selected = pSelected, Recursive = pRecursive });
		}

		private void SetSelected(bool pSelected, bool pRecursive)
		{
			IsSelected = pSelected;
			if (pRecursive)
				foreach (DiagramObject o in Children) o.SetSelected(pSelected, true);
		}

		/// <summary>
		/// Size of the subtree: along the main axis the node's step plus its deepest expanded child subtree,
		/// across it the wider of the control and its children's subtrees laid side by side.
		/// </summary>
		public Size GetSize(DiagramOrientation pOrientation)
		{
			bool vVertical = pOrientation == DiagramOrientation.TopToBottom || pOrientation == DiagramOrientation.BottomToTop;
			int vMain = vVertical ? Height : Width;
			int vCross = vVertical ? Control.Width : Control.Height;
			if (IsExpanded && Children.Count > 0)
			{
				int vChildrenCross = 0, vChildrenMain = 0;
				foreach (DiagramObject o in Children)
				{
					Size vSize = o.GetSize(pOrientation);
					vChildrenCross += vVertical ? vSize.Width + o.HorizontalSpacing : vSize.Height + o.VerticalSpacing;
					vChildrenMain = Math.Max(vChildrenMain, vVertical ? vSize.Height : vSize.Width);
				}
				vCross = Math.Max(vCross, vChildrenCross);
				vMain += vChildrenMain;
			}
			return vVertical ? new Size(vCross, vMain) : new Size(vMain, vCross);
		}

		/// <summary>
		/// Position of the node in the tree, e.g. "0.2.1" for the second child of the third child of the root.
		/// </summary>
		public string GetIndexString()
		{
			return Parent == null ? "0" : Parent.GetIndexString() + "." + Parent.Children.IndexOf(this);
		}

		private void Control_SizeChanged(object sender, EventArgs e)
		{
			OnSizeChanged();
		}

		protected void OnSizeChanged()
		{
			if (SizeChanged != null) SizeChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A node whose control is a new T; a T that is an IDiagramControl is told its node.
	/// </summary>
	public class DiagramObject<T> : DiagramObject where T : Control, new()
	{
		public DiagramObject()
		{
			Control = new T();
			if (Control is IDiagramControl) ((IDiagramControl)Control).DiagramObject = this;
		}

		/// <summary>
		/// A sample tree pLevels deep where each node has pChildren children.
		/// </summary>
		public static DiagramObject<T> GetSampleData(int pLevels, int pChildren)
		{
			DiagramObject<T> vRoot = new DiagramObject<T>();
			if (pLevels > 1)
				for (int i = 0; i < pChildren; i++) vRoot.AddChild(GetSampleData(pLevels - 1, pChildren));
			return vRoot;
		}
	}
}
