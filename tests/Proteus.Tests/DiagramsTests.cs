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
            vForm.Show();
            Shape vClicked = null;
            vControl.ShapeClicked += (s, e) => vClicked = e.Shape;
            PictureBox vPicture = null;
            foreach (Control c in vControl.Controls) if (c is PictureBox) vPicture = (PictureBox)c;
            MethodInfo vOnMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            vOnMouseClick.Invoke(vPicture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 75, 0) });
            Assert.NotNull(vClicked);
            Assert.Equal("right", vClicked.Text);
            vForm.Close();
        }

        [Fact]
        public void DiagramControlLaysOutATreeBelowItsRoot()
        {
            DiagramObject vRoot = DiagramObject<SampleDiagramPanel>.GetSampleData(2, 3);
            var vDiagram = new DiagramControl { Size = new Size(600, 400), DataSource = vRoot };
            vDiagram.RedrawNow();
            Assert.Equal(4, vDiagram.GetAllItems().Length);
            Assert.Equal(4, vDiagram.Controls.Count);
            Control vFirst = vRoot.Children[0].Control, vSecond = vRoot.Children[1].Control;
            Assert.Equal(vRoot.Control.Bottom + vRoot.Children[0].VerticalSpacing, vFirst.Top);
            Assert.Equal(vFirst.Right + vRoot.Children[0].HorizontalSpacing, vSecond.Left);
            Assert.Equal(300, vRoot.Control.Left + vRoot.Control.Width / 2);
            vDiagram.SelectAll();
            Assert.Equal(4, vDiagram.SelectedItems.Length);
        }
    }
}
