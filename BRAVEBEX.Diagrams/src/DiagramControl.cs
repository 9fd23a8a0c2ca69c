/*
 * Lays out a tree of DiagramObject nodes inside a scrolling panel and draws curved connector lines
 * between each parent and child, in one of four orientations. Orientation, pen, zoom, resize,
 * expand and DataSource changes all call Redraw, which restarts a 250 ms timer so that a burst of
 * changes gives one layout pass. On the tick, RedrawNow places the root's rectangle and DrawItem
 * positions every node recursively, adding each control the first time it appears and hooking its
 * events. Paint then draws connectors from the controls' current locations. The selection lives in
 * gSelectedItems, and each path that changes it raises ControlSelected with a snapshot array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Drawing2D;
using BRAVEBEX.QA;

namespace BRAVEBEX.Diagrams
{

	public class DiagramControl : Panel
	{
		/// <summary>
		/// Root of the tree; it is null when DataSource is set to anything that is not a
		/// DiagramObject.
		/// </summary>
		private DiagramObject gDataSource;
		/// <summary>
		/// Incremented each time a node's control is first added, and written to the console.
		/// </summary>
		int vControlCount = 0;
		/// <summary>
		/// Debounce timer that Redraw restarts.
		/// </summary>
		private Timer gRedrawTimer;
		/// <summary>
		/// Selected nodes in the order they were added; DoSelect never adds a node twice, but
		/// Select copies the given items as they are.
		/// </summary>
		private List<DiagramObject> gSelectedItems;
		private Pen gConnectionLinePen;
		private DiagramOrientation gOrientation;

		public event DiagramControlSelected ControlSelected;

		public DiagramControl()
		{
			gRedrawTimer = new Timer();
			gRedrawTimer.Tick += gRedrawTimer_Tick;
			gSelectedItems = new List<DiagramObject>();
			ConnectionLinePen = new Pen(Color.Black, 1.5f);
			Orientation = DiagramOrientation.TopToBottom;
			this.AutoScroll = true;
			InitializeComponent();

			this.Resize += DiagramControl_Resize;
			this.Paint += DiagramControl_Paint;
		}
		
		/// <summary>
		/// Zooms every child that implements IDiagramControl inside one suspend/resume, then
		/// schedules a relayout because the control sizes may have changed.
		/// </summary>
		public void Zoom(float pZoomLevel)
		{
			this.SuspendLayout();
			foreach (Control Ctl in this.Controls)
				if (Ctl is IDiagramControl) ((IDiagramControl)Ctl).Zoom(pZoomLevel);
			this.ResumeLayout();
			Redraw();
		}

		public DiagramObject[] SelectedItems
		{
			get
			{
				// Returns a copy, so callers cannot change the internal list.
				return gSelectedItems.ToArray();
			}
		}

		/// <summary>
		/// Return a flat-list of all known DiagramObjects (Even ones not visible due to collapsed nodes)
		/// </summary>
		/// <returns></returns>
		public DiagramObject[] GetAllItems()
		{
			List<DiagramObject> Items = new List<DiagramObject>();
			AddItemToList(gDataSource, Items);
			return Items.ToArray();
		}

		/// <summary>
		/// Pre-order and depth-first, parent before children, and it ignores IsExpanded.
		/// </summary>
		private void AddItemToList(DiagramObject pObject, List<DiagramObject> pItems)
		{
			if (pObject != null)
			{
				pItems.Add(pObject);
				foreach (DiagramObject o in pObject.Children)
					AddItemToList(o, pItems);
			}
		}

		/// <summary>
		/// Example: with 2, the root gets 2 and is expanded, its children get 1 and are expanded,
		/// grandchildren get 0 and deeper nodes go negative, so they are collapsed. Does nothing
		/// when there is no data source.
		/// </summary>
		public void SetExpandedLevels(int pLevels)
		{
			if (gDataSource != null)
			{
				SetExpandedLevels(gDataSource, pLevels);
				Redraw();
			}
		}

		private void SetExpandedLevels(DiagramObject pObject, int pLevels)
		{
			foreach (DiagramObject o in pObject.Children)
				SetExpandedLevels(o, pLevels - 1);
			pObject.IsExpanded = (pLevels > 0);
		}

		/// <summary>
		/// Lets a property grid expand the Pen's own properties.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Pen ConnectionLinePen
		{
			get
			{
				return gConnectionLinePen;
			}
			set
			{
				gConnectionLinePen = value;
				// Redraw schedules the relayout; Invalidate repaints the lines now with the new
				// pen.
				Redraw();
				Invalidate();
			}
		}

		public DiagramOrientation Orientation
		{
			get
			{
				return gOrientation;
			}
			set
			{
				gOrientation = value;
				Redraw();
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Loads sample data so the designer shows a populated diagram.
			if (this.DesignMode)
			{
				DataSource = DiagramObject<SampleDiagramPanel>.GetSampleData(4, 4);
			}
		}
	

		/// <summary>
		/// Only the connector lines are painted here; the nodes themselves are child controls.
		/// </summary>
		private void DiagramControl_Paint(object sender, PaintEventArgs e)
		{
			DrawConnections(e, null, gDataSource);
		}

		/// <summary>
		/// Returns when the child is null or its parent is collapsed, so a collapsed node's subtree
		/// gets no lines; the root has no parent and is always visited.
		/// </summary>
		private void DrawConnections(PaintEventArgs e, DiagramObject pParent, DiagramObject pChild)
		{
			if (pChild == null || (pParent != null && !pParent.IsExpanded))
				return;

			foreach (DiagramObject o in pChild.Children)
				DrawConnections(e, pChild, o);

			if (pParent != null)
			{
				// P anchors on the parent and R on the child; Q and S are pushed half the spacing
				// into the gap; T and U are Q and S moved toward each other across it.
				Point P = new Point(pParent.Control.Location.X, pParent.Control.Location.Y);
				Point Q = Point.Empty;

				Point R = new Point(pChild.Control.Location.X, pChild.Control.Location.Y);
				Point S = Point.Empty;

				Point T = Point.Empty;
				Point U = Point.Empty;

				switch (Orientation)
				{
					case DiagramOrientation.TopToBottom:
						// Example: parent at (100,0) sized 80x40, child at (20,100) sized 60x40,
						// VerticalSpacing 20 and HorizontalSpacing 30 give P=(140,40), Q=(140,50),
						// R=(50,100) and S=(50,90).
						P.Offset(pParent.Control.Width / 2, pParent.Control.Height);
						Q = P;
						Q.Offset(0, pChild.VerticalSpacing / 2);

						R.Offset(pChild.Control.Width / 2, 0);
						S = R;
						S.Offset(0, -(pChild.VerticalSpacing / 2));

						T = Q;
						U = S;
						// Continuing the example, min(90/2, 15)=15 and the child lies left, so
						// T=(125,50) and U=(65,90). When the X values are equal, T=Q and U=S and
						// the line runs straight.
						int vMidPoint = Math.Min(Math.Abs(R.X - P.X) / 2, (pChild.HorizontalSpacing / 2));
						if (R.X > P.X)
						{
							T.Offset(vMidPoint, 0);
							U.Offset(-vMidPoint, 0);
						}
						else if (R.X < P.X)
						{
							T.Offset(-vMidPoint, 0);
							U.Offset(vMidPoint, 0);
						}
						break;
					case DiagramOrientation.BottomToTop:
						// Mirror of top-to-bottom: the anchors sit on the parent's top edge and
						// the child's bottom edge.
						P.Offset(pParent.Control.Width / 2, 0);
						Q = P;
						Q.Offset(0, -(pChild.VerticalSpacing / 2));

						R.Offset(pChild.Control.Width / 2, pChild.Control.Height);
						S = R;
						S.Offset(0, (pChild.VerticalSpacing / 2));

						T = Q;
						U = S;
						vMidPoint = Math.Min(Math.Abs(R.X - P.X) / 2, (pChild.HorizontalSpacing / 2));
						if (R.X > P.X)
						{
							T.Offset(vMidPoint, 0);
							U.Offset(-vMidPoint, 0);
						}
						else if (R.X < P.X)
						{
							T.Offset(-vMidPoint, 0);
							U.Offset(vMidPoint, 0);
						}
						break;
					case DiagramOrientation.LeftToRight:
						// Same scheme turned sideways: it uses Y differences and the vertical
						// spacing to cap the offset.
						P.Offset(pParent.Control.Width, pParent.Control.Height / 2);
						Q = P;
						Q.Offset(pChild.HorizontalSpacing / 2, 0);

						R.Offset(0, pChild.Control.Height / 2);
						S = R;
						S.Offset(-(pChild.HorizontalSpacing / 2), 0);

						T = Q;
						U = S;
						vMidPoint = Math.Min(Math.Abs(R.Y - P.Y) / 2, (pChild.VerticalSpacing / 2));
						if (R.Y > P.Y)
						{
							T.Offset(0, vMidPoint);
							U.Offset(0, -vMidPoint);
						}
						else if (R.Y < P.Y)
						{
							T.Offset(0, -vMidPoint);
							U.Offset(0, vMidPoint);
						}
						break;
					case DiagramOrientation.RightToLeft:
						// Anchors on the parent's left edge and the child's right edge.
						P.Offset(0, pParent.Control.Height / 2);
						Q = P;
						Q.Offset(-pChild.HorizontalSpacing / 2, 0);

						R.Offset(pChild.Control.Width, pChild.Control.Height / 2);
						S = R;
						S.Offset((pChild.HorizontalSpacing / 2), 0);

						T = Q;
						U = S;
						vMidPoint = Math.Min(Math.Abs(R.Y - P.Y) / 2, (pChild.VerticalSpacing / 2));
						if (R.Y > P.Y)
						{
							T.Offset(0, vMidPoint);
							U.Offset(0, -vMidPoint);
						}
						else if (R.Y < P.Y)
						{
							T.Offset(0, -vMidPoint);
							U.Offset(0, vMidPoint);
						}
						break;
				}

				e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
				e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
				// Three pieces: a curve from P bending into T, a straight run from T to U, and a
				// curve from U into R; repeating a control point makes each bend one-sided.
				e.Graphics.DrawBezier(ConnectionLinePen, P, Q, T, T);
				e.Graphics.DrawLine(ConnectionLinePen, T, U);
				e.Graphics.DrawBezier(ConnectionLinePen, U, U, S, R);
			}
		}

		void DiagramControl_Resize(object sender, EventArgs e)
		{
			Redraw();
		}

		/// <summary>
		/// Pre-order console dump of each node's index string.
		/// </summary>
		private void WriteNodeAndChildren(DiagramObject pObject)
		{
			if (pObject != null)
			{
				Console.WriteLine(pObject.GetIndexString());
				foreach (DiagramObject o in pObject.Children)
					WriteNodeAndChildren(o);
			}
		}

		public object DataSource
		{
			get
			{
				return gDataSource;
			}
			set
			{
				// Clearing the controls leaves every new node's control without a parent, so
				// DrawItem adds and hooks it.
				Controls.Clear();
				gDataSource = value as DiagramObject;
				if (gDataSource != null)
				{
					// Only the root's SizeChanged is subscribed here.
					gDataSource.SizeChanged += gDataSource_SizeChanged;
				}
				// Write the nodes to the console. 
				WriteNodeAndChildren(gDataSource);
				BindEvents(gDataSource);
				// The selection is rebuilt from the nodes' own IsSelected flags, including nodes
				// under collapsed parents.
				gSelectedItems.Clear();
				InitSelected(gDataSource);
				OnControlSelected(new DiagramControlSelectedEventArgs() { Items = SelectedItems });
				Redraw();
			}
		}

		private void InitSelected(DiagramObject pObject)
		{
			if (pObject != null)
			{
				if (pObject.IsSelected)
					gSelectedItems.Add(pObject);
				foreach (DiagramObject o in pObject.Children)
					InitSelected(o);
			}
		}

		private void BindEvents(DiagramObject pObject)
		{

		}

		void gDataSource_Selected(object sender, ObjectSelectedEventArgs e)
		{
			// The sender must be a DiagramObject, or the cast throws InvalidCastException.
			DiagramObject vItem = (DiagramObject)sender;
			DoSelect(vItem, e.Selected, e.Recursive);
			OnControlSelected(new DiagramControlSelectedEventArgs() { Items = SelectedItems });
		}

		/// <summary>
		/// Adds only if absent and removes only if present; with pRecursive it applies the same
		/// flag to the whole subtree, whether or not it is expanded.
		/// </summary>
		private void DoSelect(DiagramObject vItem, bool pSelected, bool pRecursive)
		{
			if (!pSelected)
			{
				if (gSelectedItems.Contains(vItem))
					gSelectedItems.Remove(vItem);
			}
			else
			{
				if (!gSelectedItems.Contains(vItem)) 
					gSelectedItems.Add(vItem);
			}

			if (pRecursive)
			{
				foreach (DiagramObject o in vItem.Children)
					DoSelect(o, pSelected, pRecursive);
			}
		}

		private void gDataSource_SizeChanged(object sender, EventArgs e)
		{
			Redraw();
		}

		/// <summary>
		/// Example: three calls within 100 ms give one RedrawNow about 250 ms after the last call.
		/// </summary>
		public void Redraw()
		{
			gRedrawTimer.Stop();
			gRedrawTimer.Interval = 250;
			gRedrawTimer.Start();
		}

		void gRedrawTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so the timer fires once per burst.
			gRedrawTimer.Stop();
			RedrawNow();
		}

		public void RedrawNow()
		{
			if (gDataSource != null)
			{
				// Example top-to-bottom: Width 500, tree width 300 and Padding.Top 10 give
				// P=(100,10).
				Size vSize = gDataSource.GetSize(Orientation);
				Point P = new Point(0, 0);

				switch (Orientation)
				{
					case DiagramOrientation.TopToBottom:
						P.Offset((Width - vSize.Width) / 2, 0);
						P.Offset(0, Padding.Top);
						break;
					case DiagramOrientation.BottomToTop:
						P.Offset((Width - vSize.Width) / 2, Height);
						P.Offset(0, -Padding.Bottom);
						// The anchor is the bottom edge; it is pushed down to at least the tree
						// height so the top of the tree stays at or below 0.
						if (P.Y < vSize.Height) P.Offset(0, vSize.Height - P.Y);
						break;
					case DiagramOrientation.LeftToRight:
						P.Offset(0, (Height - vSize.Height) / 2);
						P.Offset(Padding.Left, 0);
						break;
					case DiagramOrientation.RightToLeft:
						P.Offset(Width, (Height - vSize.Height) / 2);
						P.Offset(-Padding.Right, 0);
						if (P.X < vSize.Width) P.Offset(vSize.Width - P.X, 0);
						break;
				}

				// When the tree is wider or taller than the control, the negative start is clamped
				// to 0 so every node stays reachable by scrolling.
				if (P.X < 0) P.Offset(-P.X, 0);
				if (P.Y < 0) P.Offset(0, -P.Y);

				DrawItem(gDataSource, new Rectangle(P, vSize));
			}
			this.AutoScroll = true;
			Invalidate();
		}

		/// <summary>
		/// pRectangle is the slot reserved for the subtree; for bottom-to-top and right-to-left its
		/// location is the far edge, so the offsets go negative.
		/// </summary>
		private void DrawItem(DiagramObject pObject, Rectangle pRectangle)
		{
			Point P = pRectangle.Location;
			switch (Orientation)
			{
				case DiagramOrientation.TopToBottom:
					P.Offset((pRectangle.Width - pObject.Control.Width) / 2, 0);
					break;
				case DiagramOrientation.BottomToTop:
					P.Offset((pRectangle.Width - pObject.Control.Width) / 2, -pObject.Control.Height);
					break;
				case DiagramOrientation.LeftToRight:
					P.Offset(0, (pRectangle.Height - pObject.Control.Height) / 2);
					break;
				case DiagramOrientation.RightToLeft:
					P.Offset(-pObject.Control.Width, (pRectangle.Height - pObject.Control.Height) / 2);
					break;
			}
		
			pObject.Control.Location = P;

			// Running position of the next child along the cross axis: each child's extent plus
			// that child's spacing.
			int vOffset = 0;
			if (pObject.IsExpanded)
			{
				foreach (DiagramObject o in pObject.Children)
				{
					Size vSize = o.GetSize(Orientation);

					Rectangle R = new Rectangle(pRectangle.Left, pRectangle.Top, vSize.Width, vSize.Height);

					switch (Orientation)
					{
						case DiagramOrientation.TopToBottom:
							// Children start pObject.Height past the slot's top and advance left
							// to right.
							R.Offset(vOffset, pObject.Height);
							vOffset += vSize.Width + o.HorizontalSpacing;
							break;
						case DiagramOrientation.BottomToTop:
							R.Offset(vOffset, -pObject.Height);
							vOffset += vSize.Width + o.HorizontalSpacing;
							break;
						case DiagramOrientation.LeftToRight:
							R.Offset(pObject.Width, vOffset);
							vOffset += vSize.Height + o.VerticalSpacing;
							break;
						case DiagramOrientation.RightToLeft:
							R.Offset(-pObject.Width, vOffset);
							vOffset += vSize.Height + o.VerticalSpacing;
							break;
					}
					DrawItem(o, R);
				}
			}

			// A control with no parent is new here, so it is added and its events are hooked at
			// that point.
			if (pObject.Control.Parent == null)
			{
				Console.WriteLine("ControlCount: {0}", vControlCount++);
				Controls.Add(pObject.Control);
				pObject.Selected += gDataSource_Selected;
				pObject.Expanded += pObject_Expand;
				pObject.Control.Click += Control_Click;
			}
		}

		void pObject_Expand(object sender, EventArgs e)
		{
			Redraw();
		}

		private void Control_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender is IDiagramControl)
				{
					DiagramObject vItem = ((IDiagramControl)sender).DiagramObject;

					// Needs exactly Ctrl, which toggles the node; any other modifier combination
					// replaces the selection with the single node.
					if (ModifierKeys == Keys.Control)
					{
						if (gSelectedItems.Contains(vItem))
							gSelectedItems.Remove(vItem);
						else
							gSelectedItems.Add(vItem);
					}
					else
					{
						gSelectedItems.Clear();
						gSelectedItems.Add(vItem);
					}
				}
				// Raised even when the sender is not an IDiagramControl.
				OnControlSelected(new DiagramControlSelectedEventArgs() { Items = SelectedItems });
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown.
				Log.AddLogMessage(LogInfoType.Error, "Error handling diagram control click", ex);
			}
		}

		protected void OnControlSelected(DiagramControlSelectedEventArgs e)
		{
			if (ControlSelected != null)
				ControlSelected(this, e);
		}

		/// <summary>
		/// Replaces the list with the given items, in the given order.
		/// </summary>
		public void Select(IEnumerable<DiagramObject> pItems)
		{
			gSelectedItems.Clear();
			gSelectedItems.AddRange(pItems);
			OnControlSelected(new DiagramControlSelectedEventArgs() { Items = SelectedItems });
		}

		public void SelectAll()
		{
			// Tells the root to select its subtree, then mirrors that into the list; DoSelect
			// skips nodes already present, so a Selected event raised by the first call does not
			// double them.
			if (gDataSource != null)
				gDataSource.Select(true, true);
			if (gDataSource != null)
				DoSelect(gDataSource, true, true);
			OnControlSelected(new DiagramControlSelectedEventArgs() { Items = SelectedItems });
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when present.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
	}
}
