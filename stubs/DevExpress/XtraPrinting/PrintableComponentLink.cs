// Stand-in for DevExpress PrintableComponentLink: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraPrinting
{
    public class PrintableComponentLink : LinkBase
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystemBase ps) : base(ps) { }
        public object Component { get; set; }
        internal override IEnumerable<PageBuilder.Block> GetBlocks(float width) => CreateBlocks(Component, width, 100f);

        // The component as blocks of bricks at its own size but at most width wide (dpi units per inch): a
        // grid's visible columns and rows as a table of text bricks, any other control as its picture.
        internal static List<PageBuilder.Block> CreateBlocks(object component, float width, float dpi)
        {
            var blocks = new List<PageBuilder.Block>();
            var control = component as System.Windows.Forms.Control;
            var grid = control == null ? null : FindGrid(control);
            if (grid != null)
            {
                var cols = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
                var widths = cols.Select(c => (float)c.Width).ToList();
                var view = (control as XtraGrid.GridControl)?.MainView as XtraGrid.Views.Grid.GridView;
                // With its view's OptionsPrint.AutoWidth off a grid prints as wide as it shows: no wider than its control,
                // and as wide as it where its columns fill it (OptionsView.ColumnAutoWidth).
                if (view?.OptionsPrint.AutoWidth == false) width = Math.Min(width, control.Width * dpi / 96f);
                if (view?.OptionsPrint.AutoWidth != false || !view.OptionsView.ColumnAutoWidth) width = Math.Min(width, widths.Sum() * dpi / 96f);
                // The header row is the view's ColumnPanelRowHeight high and the rows RowHeight (pixels) where one is set.
                blocks.Add(CreateRow(cols.Select(c => c.HeaderText).ToList(), widths, width, view?.ColumnPanelRowHeight > 0 ? view.ColumnPanelRowHeight * dpi / 96f : dpi / 5f, true));
                foreach (DataGridViewRow r in grid.Rows)
                    if (!r.IsNewRow && r.Visible) blocks.Add(CreateRow(cols.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue)).ToList(), widths, width, view?.RowHeight > 0 ? view.RowHeight * dpi / 96f : dpi / 5f, false));
            }
            else if (control != null && control.Width > 0 && control.Height > 0)
            {
                var bmp = new Bitmap(control.Width, control.Height);
                control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
                float k = Math.Min(dpi / 96f, width / control.Width);
                blocks.Add(new PageBuilder.Block { Height = control.Height * k, Bricks = { new ImageBrick { Image = bmp, Rect = new RectangleF(0, 0, control.Width * k, control.Height * k) } } });
            }
            return blocks;
        }
        // One table row of the given height: the texts side by side over width, in proportion to the given column widths.
        internal static PageBuilder.Block CreateRow(List<string> texts, List<float> widths, float width, float height, bool header)
        {
            var block = new PageBuilder.Block { Height = height };
            float total = Math.Max(1f, widths.Sum()), x = 0;
            for (int i = 0; i < texts.Count; i++)
            {
                float w = widths[i] / total * width;
                block.Bricks.Add(new TextBrick { Text = texts[i] ?? "", Rect = new RectangleF(x, 0, w, block.Height), Sides = BorderSide.All, BackColor = header ? Color.LightGray : Color.Transparent, Font = new Font("Arial", 8f, header ? FontStyle.Bold : FontStyle.Regular) });
                x += w;
            }
            return block;
        }
        static DataGridView FindGrid(System.Windows.Forms.Control control) => control as DataGridView ?? control.Controls.Cast<System.Windows.Forms.Control>().Select(FindGrid).FirstOrDefault(g => g != null);
    }
}
