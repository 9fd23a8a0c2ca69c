/*
 * Tests for the diagram controls. AreaOverlayControl turns rows of shape text into shapes, finds
 * the shape under a click and moves the binding position along key and parent-key links.
 * DiagramControl lays out a sample tree in several orientations. Shapes are parsed, mapped between
 * world and picture coordinates, snapped and edited with the mouse. Overlay properties are set
 * between BeginInit and EndInit, so they take effect together when EndInit is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BRAVEBEX.Diagrams;
using BRAVEBEX.Diagrams.AreaOverlay;
using Xunit;

namespace Proteus.Tests
{
    public class DiagramsTests
    {
        /// <summary>
        /// Two squares: "left" covers 10 to 40 and "right" covers 60 to 90 on both axes. A click at
        /// 75,75 must hit "right".
        /// </summary>
        [Fact]
        public void AreaOverlayControlHitsTheClickedShape()
        {
            var vTable = new DataTable();
            vTable.Columns.Add("Shape");
            vTable.Columns.Add("Name");
            vTable.Rows.Add("Polygon: {[10,10], [40,10], [40,40], [10,40]}", "left");
            vTable.Rows.Add("Polygon: {[60,60], [90,60], [90,90], [60,90]}", "right");
            var vControl = new AreaOverlayControl { Size = new Size(100, 100) };
            vControl.BeginInit();
            vControl.Image = new Bitmap(100, 100);
            vControl.DataSource = new BindingSource(vTable, null);
            vControl.ShapeDataFieldName = "Shape";
            vControl.ShapeTextFieldName = "Name";
            vControl.EndInit();
            var vForm = new Form { ClientSize = new Size(100, 100) };
            vForm.Controls.Add(vControl);
            vControl.Dock = DockStyle.Fill;
            // The form is shown so the control is created and laid out before the click.
            vForm.Show();
            Shape vClicked = null;
            vControl.ShapeClicked += (s, e) => vClicked = e.Shape;
            PictureBox vPicture = null;
            // Mouse events are raised on the inner PictureBox, not on the overlay control itself.
            foreach (Control c in vControl.Controls) if (c is PictureBox) vPicture = (PictureBox)c;
            // OnMouseClick is protected, so it is called through reflection to simulate a click.
            MethodInfo vOnMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            vOnMouseClick.Invoke(vPicture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 75, 0) });
            Assert.NotNull(vClicked);
            Assert.Equal("right", vClicked.Text);
            vForm.Close();
        }

        /// <summary>
        /// Lays out the sample tree, which has four items, and checks the spacing between nodes and
        /// the centering of the root.
        /// </summary>
        [Fact]
        public void DiagramControlLaysOutATreeBelowItsRoot()
        {
            DiagramObject vRoot = DiagramObject<SampleDiagramPanel>.GetSampleData(2, 3);
            var vDiagram = new DiagramControl { Size = new Size(600, 400), DataSource = vRoot };
            vDiagram.RedrawNow();
            Assert.Equal(4, vDiagram.GetAllItems().Length);
            Assert.Equal(4, vDiagram.Controls.Count);
            Control vFirst = vRoot.Children[0].Control, vSecond = vRoot.Children[1].Control;
            // The first child sits one VerticalSpacing below the root, and siblings follow one
            // HorizontalSpacing apart.
            Assert.Equal(vRoot.Control.Bottom + vRoot.Children[0].VerticalSpacing, vFirst.Top);
            Assert.Equal(vFirst.Right + vRoot.Children[0].HorizontalSpacing, vSecond.Left);
            // The root is centered across the 600-pixel width: its middle is at 600 / 2 = 300.
            Assert.Equal(300, vRoot.Control.Left + vRoot.Control.Width / 2);
            vDiagram.SelectAll();
            Assert.Equal(4, vDiagram.SelectedItems.Length);
        }

        /// <summary>
        /// Covers parsing and printing of shape text, list change events, and world-to-picture
        /// mapping with snapping.
        /// </summary>
        [Fact]
        public void ShapesParseTheirTextAndMapBetweenWorldAndPicture()
        {
            var vPolygon = (Polygon)Shape.FromString("Polygon: {[1.5, 2], [-3,4],[5,6]}");
            Assert.Equal(new[] { new PointF(1.5f, 2), new PointF(-3, 4), new PointF(5, 6) }, vPolygon.Points);
            // ToString writes the same points in one fixed format, with no spaces inside brackets
            // and ", " between them.
            Assert.Equal("Polygon: {[1.5,2], [-3,4], [5,6]}", vPolygon.ToString());
            Assert.Null(Shape.FromString("no shape here"));
            // Text with no shape gives null, while an unknown shape kind throws.
            Assert.Throws<Exception>(() => Shape.FromString("Circle: [1,2]"));
            // PointFromString reads only the first bracketed pair.
            Assert.Equal(new PointF(7, -8), Shape.PointFromString("x [7, -8] [1,1]", PointF.Empty));
            var vShapes = new ShapeCollection();
            var vAdded = new List<int>();
            vShapes.ListChanged += (s, e) => vAdded.Add(e.NewIndex);
            vShapes.Add(vPolygon);
            ((ICollection<Shape>)vShapes).Add(new EmptyShape());
            ((IList<Shape>)vShapes).Insert(1, new EmptyShape());
            // Add, ICollection.Add and IList.Insert all raise ListChanged. The insert at 1 reports
            // index 1.
            Assert.Equal(new[] { 0, 1, 1 }, vAdded);

            // World 100 wide on a 200 pixel image, zoomed 2 and shifted 10: world X 25 is picture X 110.
            var vPadding = new PaddingAndScale { Padding = new PointF(10, 0), Scale = 2, ImageSize = new SizeF(200, 100), WorldSize = new SizeF(100, 100), GridSize = 5 };
            // Picture = world × (image / world) × Scale + Padding. For X: 25 × 2 × 2 + 10 = 110.
            // For Y: 30 × 1 × 2 + 0 = 60.
            Assert.Equal(new PointF(110, 60), vPadding.ToPictureCoordinates(new PointF(25, 30)));
            Assert.Equal(new PointF(25, 30), vPadding.ToWorldCoordinates(new PointF(110, 60)));
            // With snapping off, ApplySnap returns the point unchanged.
            Assert.Equal(new PointF(12.6f, 2), vPadding.ApplySnap(new PointF(12.6f, 2)));
            vPadding.SnapToGrid = true;
            // On a grid of 5, 12.6 rounds to 15 and 2 rounds to 0.
            Assert.Equal(new PointF(15, 0), vPadding.ApplySnap(new PointF(12.6f, 2)));
            // (52 − 10) / 4 = 10.5 snaps to 10, and 1 / 2 = 0.5 snaps to 0.
            Assert.Equal(new PointF(10, 0), vPadding.ToWorldCoordinates(new PointF(52, 1), true));
        }

        /// <summary>
        /// Builds the tree A → B → C with D also under A, and checks that moving up, to the root
        /// and down changes the BindingSource position.
        /// </summary>
        [Fact]
        public void AreaOverlayControlMovesAlongParentKeys()
        {
            var vTable = new DataTable();
            vTable.Columns.Add("Shape");
            vTable.Columns.Add("Key");
            vTable.Columns.Add("Parent");
            vTable.Rows.Add("Polygon: {[0,0], [10,0], [10,10]}", "A", null);
            vTable.Rows.Add("Polygon: {[20,0], [30,0], [30,10]}", "B", "A");
            vTable.Rows.Add("Polygon: {[40,0], [50,0], [50,10]}", "C", "B");
            // An empty shape text gives an EmptyShape, so row positions and shape indexes stay
            // aligned.
            vTable.Rows.Add("", "D", "A");
            var vSource = new BindingSource(vTable, null);
            var vControl = new AreaOverlayControl { Size = new Size(100, 100) };
            vControl.BeginInit();
            vControl.DataSource = vSource;
            vControl.ShapeDataFieldName = "Shape";
            vControl.KeyFieldName = "Key";
            vControl.ParentKeyFieldName = "Parent";
            vControl.EndInit();
            Assert.IsType<EmptyShape>(vControl.Shapes[3]);
            vSource.Position = 2;
            Assert.Same(vControl.Shapes[2], vControl.CurrentShape);
            vControl.MoveUp();
            // From C, MoveUp goes to its parent B at position 1.
            Assert.Equal(1, vSource.Position);
            vControl.MoveRoot();
            Assert.Equal(0, vSource.Position);
            // The root A has no parent, so there is nowhere further up to go.
            Assert.False(vControl.CanMoveUp());
            vControl.MoveDown();
            // From A, MoveDown goes to B, its first child, at position 1.
            Assert.Equal(1, vSource.Position);
            vSource.Position = 2;
            // C has no children.
            Assert.False(vControl.CanMoveDown());
        }

        /// <summary>
        /// Lays out the tree right to left and then bottom to top, and checks that the root sits
        /// against the far edge.
        /// </summary>
        [Fact]
        public void DiagramControlLaysOutReversedOrientationsFromTheFarEdge()
        {
            DiagramObject vRoot = DiagramObject<SampleDiagramPanel>.GetSampleData(2, 2);
            var vDiagram = new DiagramControl { Size = new Size(600, 400), Orientation = DiagramOrientation.RightToLeft, DataSource = vRoot };
            vDiagram.RedrawNow();
            Control vRootControl = vRoot.Control, vFirst = vRoot.Children[0].Control, vSecond = vRoot.Children[1].Control;
            // Right to left puts the root's right edge at the control's width of 600, and the
            // children stack downward to its left.
            Assert.Equal(600, vRootControl.Right);
            Assert.Equal(vRootControl.Left - vRoot.HorizontalSpacing, vFirst.Right);
            Assert.Equal(vFirst.Bottom + vRoot.Children[0].VerticalSpacing, vSecond.Top);
            vDiagram.Orientation = DiagramOrientation.BottomToTop;
            vDiagram.RedrawNow();
            // Bottom to top puts the root's bottom at the height of 400, and the children sit side
            // by side above it.
            Assert.Equal(400, vRootControl.Bottom);
            Assert.Equal(vRootControl.Top - vRoot.VerticalSpacing, vFirst.Bottom);
            Assert.Equal(vFirst.Right + vRoot.Children[0].HorizontalSpacing, vSecond.Left);
            // One expanded level leaves the root open and its children closed.
            vDiagram.SetExpandedLevels(1);
            Assert.True(vRoot.IsExpanded);
            Assert.False(vRoot.Children[0].IsExpanded);
        }

        /// <summary>
        /// Scale 1 with matching image and world sizes makes mouse positions equal to world
        /// coordinates.
        /// </summary>
        [Fact]
        public void PolygonEditingInsertsMovesAndRemovesCorners()
        {
            var vPolygon = (Polygon)Shape.FromString("Polygon: {[0,0], [40,0], [40,40]}");
            var vPadding = new PaddingAndScale { Scale = 1, ImageSize = new SizeF(100, 100), WorldSize = new SizeF(100, 100) };
            Func<MouseButtons, int, int, MouseEventArgs> vMouse = (b, x, y) => new MouseEventArgs(b, 1, x, y, 0);
            vPolygon.Edit();
            // A press on the handle in the middle of the first edge inserts a corner there and drags it.
            vPolygon.OnMouseDown(vMouse(MouseButtons.Left, 20, 0), vPadding);
            vPolygon.OnMouseMove(vMouse(MouseButtons.Left, 25, -10), vPadding);
            vPolygon.OnMouseUp(vMouse(MouseButtons.Left, 25, -10), vPadding);
            Assert.Equal("Polygon: {[0,0], [25,-10], [40,0], [40,40]}", vPolygon.ToString());
            // A right press on the new corner at 25,-10 removes it, which is why the next result
            // has three corners again.
            vPolygon.OnMouseDown(vMouse(MouseButtons.Right, 25, -10), vPadding);
            // A press inside the body, away from the handles, moves the whole shape.
            vPolygon.OnMouseDown(vMouse(MouseButtons.Left, 30, 10), vPadding);
            vPolygon.OnMouseMove(vMouse(MouseButtons.Left, 35, 15), vPadding);
            // Moving the mouse by (5,5) shifts every corner of the triangle by (5,5).
            Assert.Equal("Polygon: {[5,5], [45,5], [45,45]}", vPolygon.ToString());
            Assert.True(vPolygon.HitTest(new Point(35, 15), vPadding));
            // 10,40 lies on the far side of the diagonal from 5,5 to 45,45, so it is outside the
            // triangle.
            Assert.False(vPolygon.HitTest(new Point(10, 40), vPadding));
        }
    }
}
