/*
 * Renders a completion table as a printable grid brick. The grid has a titled heading strip across
 * the top, a titled heading strip down the left side, and a block of RowCount by ColumnCount cell
 * panels. When the print layout asks for the control's state, PutStateToBrick sizes the grid to
 * the bound CompletionTable and Create rebuilds every child brick from scratch. Init then fills
 * the headings from column captions and first-column row values and draws each cell. Cells are
 * addressed row-major, as row times ColumnCount plus column, which matches the order Create adds
 * them in. Heading texts live in two lists that outlast each rebuild, so values set earlier are
 * reapplied.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Proteus.Data;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;

#endregion

namespace Proteus.Reporting
{
    /// <summary>
    /// Layout is driven by EdgeSize: the headings take the outer band of that width on the top and
    /// left, and the cells fill the rest of the brick's rectangle.
    /// </summary>
    [ToolboxItem(true)]
    public class CompletionXRControl : DevExpress.XtraReports.UI.XRControl
    {
        /// <summary>
        /// Designer defaults; PutStateToBrick replaces both counts with the table's size whenever a
        /// CompletionTable is bound.
        /// </summary>
        private int gColumnCount = 4;
        private int gRowCount = 3;
        /// <summary>
        /// Keyed by zero-based column index; CreateTopHeadingPanel pads it with 1-based numbers
        /// when it is shorter than ColumnCount.
        /// </summary>
        private List<string> gTopHeadingTextList = new List<string>();  // Index by column
        private List<string> gLeftHeadingTextList = new List<string>();  // Index by row

        /// <summary>
        /// Container of the per-cell CellPanel bricks, replaced on each Create call; AddCellBrick
        /// and SetCellBackColor index into whichever instance is current.
        /// </summary>
        private PanelBrick cCellPanel = new PanelBrick();
        private DevExpress.XtraPrinting.PanelBrick cTopHeadingPanel = new DevExpress.XtraPrinting.PanelBrick();
        private DevExpress.XtraPrinting.PanelBrick cLeftHeadingPanel = new DevExpress.XtraPrinting.PanelBrick();
        /// <summary>
        /// Title bricks for each strip are re-created on every rebuild, so the TopHeadingText and
        /// LeftHeadingText setters only reach the instance currently shown.
        /// </summary>
        private QSTextBrick cTopHeadingText = new QSTextBrick();
        private QSTextBrick cLeftHeadingText = new QSTextBrick();

        /// <summary>
        /// Width of the heading margin: one half holds the strip title and the other half holds the
        /// per-column or per-row labels, so cells start EdgeSize in from the top and the left.
        /// </summary>
        private float gEdgeSize = 80.0f;
        private string gTopHeadingText = "";
        private string gLeftHeadingText = "";

        /// <summary>
        /// When null, PutStateToBrick stops after the base state and the brick stays an empty
        /// panel.
        /// </summary>
        public CompletionTable CompletionTable { get; set; }
        public BlankColumnsAction BlankColumnsAction { get; set; }
        /// <summary>
        /// Supplies the diagonal width and color for cells; Init fills no headings or cells while
        /// this is null.
        /// </summary>
        public CompletionReport CompletionReport { get; set; }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Data")]
        public int ColumnCount
        {
            get { return gColumnCount; }
            set { gColumnCount = value; }
        }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Data")]
        public int RowCount
        {
            get { return gRowCount; }
            set { gRowCount = value; }
        }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Layout")]
        public float EdgeSize
        {
            get { return gEdgeSize; }
            set { gEdgeSize = value; }
        }

        [Browsable(true), Category("Layout")]
        public string TopHeadingText
        {
            get { return gTopHeadingText; }
            // Writes through to the current title brick so the change shows without a rebuild;
            // CreateTopHeadingPanel copies the stored value onto each new title brick.
            set { gTopHeadingText = value; cTopHeadingText.Text = gTopHeadingText; }
        }

        [Browsable(true), Category("Layout")]
        public string LeftHeadingText
        {
            get { return gLeftHeadingText; }
            set { gLeftHeadingText = value; cLeftHeadingText.Text = gLeftHeadingText; }
        }

        // Setters for the panel headings:
        public void SetTopHeadingText(int pColIndex, string pValue)
        {
            // Pads the list up to one past pColIndex, and each padded entry gets its zero-based
            // position as text; for example, an empty list with pColIndex 2 gains entries for
            // positions 0 through 3 before position 2 is overwritten.
            if (pColIndex > gTopHeadingTextList.Count - 1)
                for (int c = gTopHeadingTextList.Count; c <= pColIndex + 1; c++) gTopHeadingTextList.Add(c.ToString());
            // A null value falls back to the 1-based column number.
            if (pValue != null)
                gTopHeadingTextList[pColIndex] = pValue;
            else
                gTopHeadingTextList[pColIndex] = (pColIndex + 1).ToString();
            // Updates the label brick whose Value holds this column index, if the strip has been
            // built; before Create runs, only the list changes.
            foreach (Brick vBrick in cTopHeadingPanel.Bricks)
                if (vBrick is TextBrick && vBrick.Value != null)
                    if (pColIndex == (int)vBrick.Value)
                    {
                        ((TextBrick)vBrick).Text = gTopHeadingTextList[pColIndex];
                        break;
                    }
        }

        /// <summary>
        /// Mirrors SetTopHeadingText for the left strip and its row labels, indexed by row as Init
        /// calls it.
        /// </summary>
        public void SetLeftHeadingText(int pColIndex, string pValue)
        {
            if (pColIndex > gLeftHeadingTextList.Count - 1)
                for (int c = gLeftHeadingTextList.Count; c <= pColIndex + 1; c++) gLeftHeadingTextList.Add(c.ToString());
            if (pValue != null)
                gLeftHeadingTextList[pColIndex] = pValue;
            else
                gLeftHeadingTextList[pColIndex] = (pColIndex + 1).ToString();
            foreach (Brick vBrick in cLeftHeadingPanel.Bricks)
                if (vBrick is TextBrick && vBrick.Value != null)
                    if (pColIndex == (int)vBrick.Value)
                    {
                        ((TextBrick)vBrick).Text = gLeftHeadingTextList[pColIndex];
                        break;
                    }
        }

        /// <summary>
        /// Adds the top title and the column label strip as children of brick, so brick.Rect must
        /// already carry its final size.
        /// </summary>
        public void CreateTopHeadingPanel(PanelBrick brick)
        {
            // Create panel (on top) for top headings:
            cTopHeadingText = new QSTextBrick();
            // With EdgeSize 80 and a brick 480 wide, the title spans x 40 to 480 at height 40, and
            // the label strip starts at x 80, y 40 and is 400 wide, lining up with the cell panel
            // Create adds.
            cTopHeadingText.Rect = new RectangleF(gEdgeSize / 2, 0, brick.Rect.Width - gEdgeSize / 2, gEdgeSize / 2);
            cTopHeadingPanel = new DevExpress.XtraPrinting.PanelBrick();
            cTopHeadingPanel.Rect = new RectangleF(gEdgeSize, gEdgeSize / 2, brick.Rect.Width - gEdgeSize, gEdgeSize / 2);  // One cell high

            // Each label is one cell column wide, for example 400 / 4 = 100.
            SizeF vCellPanelCellSize = new SizeF(cTopHeadingPanel.Rect.Width / ColumnCount, cTopHeadingPanel.Rect.Height);

            cTopHeadingText.Sides = brick.Sides;
            cTopHeadingText.BackColor = brick.BackColor;
            cTopHeadingText.ForeColor = brick.Style.ForeColor;
            cTopHeadingText.Font = brick.Style.Font;
            cTopHeadingText.Padding = new PaddingInfo(1, 0, 0, 0);
            cTopHeadingText.StringFormat = brick.Style.StringFormat;
            cTopHeadingText.Text = TopHeadingText;
            brick.Bricks.Add(cTopHeadingText);

            brick.Bricks.Add(cTopHeadingPanel);

            Debug.WriteLine(string.Format("CreateTopHeadingPanel {0} :  {1} ", brick.Rect, cTopHeadingPanel.Rect));

            // The strip is new at this point, so the loop below is the only source of its labels.
            cTopHeadingPanel.Bricks.Clear();  // Force recreation
            for (int c = 0; c < ColumnCount; c++)
            {
                QSTextBrick horizTextBrick = new QSTextBrick();
                // Columns with no stored heading get their 1-based number.
                if (gTopHeadingTextList.Count <= c) gTopHeadingTextList.Add((c + 1).ToString());
                horizTextBrick.Sides = BorderSide.None;
                horizTextBrick.BackColor = brick.BackColor;
                horizTextBrick.ForeColor = brick.Style.ForeColor;
                horizTextBrick.Font = brick.Style.Font;
                horizTextBrick.Padding = new PaddingInfo(1, 0, 0, 0);
                horizTextBrick.StringFormat = brick.Style.StringFormat;
                horizTextBrick.Text = gTopHeadingTextList[c];
                horizTextBrick.Value = c;  // Used to identify the brick corresponding to this column
                // Labels sit side by side at column offsets measured from the strip's own origin.
                horizTextBrick.Rect = new RectangleF(new PointF { X = vCellPanelCellSize.Width * c }, vCellPanelCellSize);
                Debug.WriteLine(string.Format("{0} :  {1} ", horizTextBrick.Text, horizTextBrick.Rect));
                cTopHeadingPanel.Bricks.Add(horizTextBrick);
            }
        }

        /// <summary>
        /// Mirrors CreateTopHeadingPanel for rows: the title takes the outer half of the left
        /// margin below the top band, and the row labels take the inner half starting at y
        /// EdgeSize, so each label lines up with a cell row.
        /// </summary>
        public void CreateLeftHeadingPanel(PanelBrick brick)
        {
            // Left panel's height is the same as the cell panel by default.
            cLeftHeadingText = new QSTextBrick();
            cLeftHeadingText.Rect = new RectangleF(0, gEdgeSize / 2, gEdgeSize / 2, brick.Rect.Height - gEdgeSize / 2);
            cLeftHeadingPanel = new DevExpress.XtraPrinting.PanelBrick();
            cLeftHeadingPanel.Rect = new RectangleF(gEdgeSize / 2, gEdgeSize, gEdgeSize / 2, brick.Rect.Height - gEdgeSize);

            cLeftHeadingText.Sides = brick.Sides;
            cLeftHeadingText.BackColor = brick.BackColor;
            cLeftHeadingText.ForeColor = brick.Style.ForeColor;
            cLeftHeadingText.Font = brick.Style.Font;
            cLeftHeadingText.Padding = new PaddingInfo(1, 0, 0, 0);
            cLeftHeadingText.StringFormat = brick.Style.StringFormat;
            cLeftHeadingText.Text = LeftHeadingText;
            brick.Bricks.Add(cLeftHeadingText);

            // Each label is one row tall, for example (380 - 80) / 3 = 100 for a brick 380 high.
            SizeF vLeftHeadCellSize = new SizeF(cLeftHeadingPanel.Rect.Width, cLeftHeadingPanel.Rect.Height / RowCount);
            brick.Bricks.Add(cLeftHeadingPanel);

            Debug.WriteLine(string.Format("CreateLeftHeadingPanel {0} :  {1} ", brick.Rect, cLeftHeadingPanel.Rect));

            cLeftHeadingPanel.Bricks.Clear();  // Force recreation
            for (int r = 0; r < RowCount; r++)
            {
                QSTextBrick vertTextBrick = new QSTextBrick();
                // Rows with no stored heading get their 1-based number.
                if (gLeftHeadingTextList.Count <= r) gLeftHeadingTextList.Add((r + 1).ToString());
                vertTextBrick.Sides = BorderSide.None;
                vertTextBrick.BackColor = brick.BackColor;
                vertTextBrick.ForeColor = brick.Style.ForeColor;
                vertTextBrick.Font = brick.Style.Font;
                vertTextBrick.Padding = new PaddingInfo(1, 0, 0, 0);
                vertTextBrick.StringFormat = brick.Style.StringFormat;
                vertTextBrick.Text = gLeftHeadingTextList[r];
                vertTextBrick.Value = r;  // Used to identify the brick corresponding to this row
                vertTextBrick.Rect = new RectangleF(new PointF { Y = vLeftHeadCellSize.Height * r }, vLeftHeadCellSize);
                Debug.WriteLine(string.Format("{0} :  {1} ", vertTextBrick.Text, vertTextBrick.Rect));
                cLeftHeadingPanel.Bricks.Add(vertTextBrick);
            }
        }

        /// <summary>
        /// The heading strips are built first because they create the label bricks that the heading
        /// setters update. The cell panel must exist before AddCellBrick or SetCellBackColor can
        /// find any cell.
        /// </summary>
        public virtual void Create(PanelBrick brick)
        {
            // Drops the previous layout so repeated print passes do not stack duplicate bricks.
            brick.Bricks.Clear();  // Force recreation

            CreateTopHeadingPanel(brick);
            CreateLeftHeadingPanel(brick);

            cCellPanel = new PanelBrick();
            cCellPanel.Rect = new RectangleF(gEdgeSize, gEdgeSize, brick.Rect.Width - gEdgeSize, brick.Rect.Height - gEdgeSize);
            brick.Bricks.Add(cCellPanel);
            // Cells use the same EdgeSize offsets and per-cell sizes as the heading strips, so the
            // grid lines up with its labels.
            SizeF vCellPanelCellSize = new SizeF(cCellPanel.Rect.Width / ColumnCount, cCellPanel.Rect.Height / RowCount);

            // Rows outer, columns inner: the cell for (r, c) lands at index r * ColumnCount + c,
            // which AddCellBrick and SetCellBackColor rely on.
            for (int r = 0; r < RowCount; r++)
            {
                for (int c = 0; c < ColumnCount; c++)
                {
                    CellPanel vCellPanel = new CellPanel(r, c);
                    vCellPanel.Rect = new RectangleF(new PointF { X = c * vCellPanelCellSize.Width, Y = r * vCellPanelCellSize.Height }, vCellPanelCellSize);
                    cCellPanel.Bricks.Add(vCellPanel);
                }
            }
        }

        /// <summary>
        /// Empties each cell's contents but keeps the cell panels and their positions, with layout
        /// suspended around the loop.
        /// </summary>
        public void Clear()
        {
            SuspendLayout();
            foreach (TextBrick vCellPanel in cCellPanel.Bricks)
                vCellPanel.Bricks.Clear();
            ResumeLayout();
        }

        // This needs to handle plain TextBricks and CompletionTextBricks
        public void AddCellBrick(int pRowIndex, int pColumnIndex, VisualBrick pVisualBrick)
        {
            // Row-major offset, for example row 1, column 2 with 4 columns is cell 6; an offset
            // past the last cell is skipped without error.
            int vPanelOffset = pRowIndex * ColumnCount + pColumnIndex;
            if (cCellPanel.Bricks.Count > vPanelOffset)
            {
                CellPanel vCellPanel = (CellPanel)cCellPanel.Bricks[vPanelOffset];
                Console.Out.WriteLine(String.Format("AddCellTextBrick ({0},{1}) {2}", pColumnIndex, pRowIndex, pVisualBrick.Text));
                SizeF vCellPanelCellSize = new SizeF(vCellPanel.Rect.Width, vCellPanel.Rect.Height);
                PointF vCellPanelLocation = new PointF { X = 0, Y = 0 };
                // The brick fills the whole cell and is positioned relative to the cell rather
                // than the grid, so a second brick added to the same cell overlays the first.
                pVisualBrick.Rect = new RectangleF(vCellPanelLocation, vCellPanelCellSize);
                vCellPanel.Bricks.Add(pVisualBrick);
            }
        }

        /// <summary>
        /// Colors one cell and gives it an inset border, using the same offset rule and silent skip
        /// as AddCellBrick.
        /// </summary>
        public void SetCellBackColor(int pRowIndex, int pColumnIndex, Color pBackColor)
        {
            int vPanelOffset = pRowIndex * ColumnCount + pColumnIndex;
            if (cCellPanel.Bricks.Count > vPanelOffset)
            {
                CellPanel vCellPanel = (CellPanel)cCellPanel.Bricks[vPanelOffset];
                vCellPanel.BackColor = pBackColor;
                vCellPanel.BorderStyle = BrickBorderStyle.Inset;
            }
        }

        /// <summary>
        /// Writes each cell's name and its children's texts to the debug output, printing ?? for
        /// empty text.
        /// </summary>
        public void DumpAllTextBricksToConsole()
        {
            Debug.WriteLine(String.Format("DumpAllTextBricksToConsole ({0})", cCellPanel.Bricks.Count));
            for (int c = 0; c < cCellPanel.Bricks.Count; c++)
            {
                CellPanel vCellPanel = (CellPanel)cCellPanel.Bricks[c];
                if (vCellPanel != null)
                {
                    Debug.WriteLine(String.Format("CellPanel ({0})", vCellPanel.Name));
                    foreach (TextBrick vTextBrick in vCellPanel.Bricks)
                    {
                        if (!string.IsNullOrEmpty(vTextBrick.Text))
                            Debug.WriteLine(String.Format("({0}), {1}", vTextBrick.Text, vTextBrick.ToString()));
                        else
                            Debug.WriteLine(String.Format("({0})", "??"));
                    }
                }
            }
        }

        /// <summary>
        /// The panel returned here is the brick PutStateToBrick later receives and casts to
        /// PanelBrick.
        /// </summary>
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            // Starts as an empty panel. Create fills it with headings and cells when
            // PutStateToBrick runs.
            var pBrick = new PanelBrick(this);

            return pBrick;
        }

        /// <summary>
        /// Builds a borderless, transparent text brick centered vertically in its cell; pValue must
        /// be a string or null for the cast to succeed.
        /// </summary>
        private static VisualBrick CreateXControl(object pValue, Font pFont, Color pForeColor, HorzAlignment pHAlignment)
        {
            var vTextBrick = new TextBrick();
            //the specified Value must be the cell value as in grid
            vTextBrick.Text = (string)pValue;
            vTextBrick.HorzAlignment = pHAlignment;
            vTextBrick.VertAlignment = VertAlignment.Center;
            vTextBrick.Font = pFont;
            vTextBrick.BackColor = Color.Transparent;
            vTextBrick.BorderWidth = 0;
            return vTextBrick;
        }

        /// <summary>
        /// Same setup as the plain overload, but returns a CompletionTextBrick that carries the
        /// cell data and the diagonal color and width.
        /// </summary>
        private static VisualBrick CreateXControl(object pValue, CompletionCellData pCompletionCellData, Color pDiagonalColor, int pDiagonalWidth, Font pFont, Color pForeColor, HorzAlignment pHAlignment)
        {
            var vTextBrick = new CompletionTextBrick(pCompletionCellData, pDiagonalColor, pDiagonalWidth);
            //the specified Value must be the cell value as in grid
            vTextBrick.Text = (string)pValue;
            vTextBrick.HorzAlignment = pHAlignment;
            vTextBrick.VertAlignment = VertAlignment.Center;
            vTextBrick.Font = pFont;
            vTextBrick.BackColor = Color.Transparent;
            vTextBrick.BorderWidth = 0;
            return vTextBrick;
        }

        /// <summary>
        /// Fills one cell in two layers. A formatting group on the row's Tag gives the cell a
        /// background and an empty styled brick. Per-cell data, if present, then sets the
        /// background again and adds a CompletionTextBrick on top.
        /// </summary>
        private void CustomDrawCell(CompletionDataRow vCompletionDataRow, int pRow, int pCol)
        {
            var vCompletionCellData = vCompletionDataRow.CompletionCellDataList[pCol];
            var vColumnRowRectangle = new Rectangle();
            vColumnRowRectangle.Offset(-1, -1);
            vColumnRowRectangle.Inflate(2, 2);
            if (vCompletionDataRow.Tag != null)
            {
                // Tag must be a CompletionReportFormattingGroup; missing values default to a white
                // background, Arial 8 regular and black text.
                var vCompletionReportFormattingGroup = (CompletionReportFormattingGroup)vCompletionDataRow.Tag;
                string vBackColor = "white";
                if (vCompletionReportFormattingGroup.BackColor != null) vBackColor = vCompletionReportFormattingGroup.BackColor;
                var vBackColor2 = vCompletionReportFormattingGroup.BackColor2;
                if (string.IsNullOrEmpty(vBackColor2)) vBackColor2 = vBackColor;
                 var vInteriorBrush = new System.Drawing.Drawing2D.LinearGradientBrush(vColumnRowRectangle,
                      ColorHelper.ColorFromString(vBackColor),
                      ColorHelper.ColorFromString(vBackColor2),
                      System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                string vFontFamily = "Arial";
                if (!string.IsNullOrEmpty(vCompletionReportFormattingGroup.FontFamily)) vFontFamily = vCompletionReportFormattingGroup.FontFamily;
                float vFontSize = 8.0F;
                // A size that does not convert falls back to 8 through SafeConvertToDouble.
                if (!string.IsNullOrEmpty(vCompletionReportFormattingGroup.FontSize)) vFontSize = (float)GeneralUtil.SafeConvertToDouble(vCompletionReportFormattingGroup.FontSize, 8.0);
                FontStyle vFontStyle = FontStyle.Regular;
                // The style string must name a FontStyle member such as Bold, because Enum.Parse
                // throws on anything else.
                if (!string.IsNullOrEmpty(vCompletionReportFormattingGroup.FontStyle)) vFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), vCompletionReportFormattingGroup.FontStyle);
                var vFontFamily2 = new FontFamily(vFontFamily);
                Font vFont = new Font(vFontFamily2, vFontSize, vFontStyle);
                string vFontColor = "black";
                if (vCompletionReportFormattingGroup.ForeColor != null) vFontColor = vCompletionReportFormattingGroup.ForeColor;
                Color vForeColor = ColorHelper.ColorFromString(vFontColor);
                HorzAlignment vHorzAlignment = HorzAlignment.Center;
                // The first column is right-aligned and the rest are centered.
                if (pCol == 0)
                    vHorzAlignment = HorzAlignment.Far;
                SetCellBackColor(pRow, pCol, ColorHelper.ColorFromString(vBackColor));
                AddCellBrick(pRow, pCol,
                    CreateXControl("",
                                vFont,
                                vForeColor,
                                vHorzAlignment));
            }
            // A null entry in CompletionCellDataList leaves the cell with only the group
            // formatting, if there is any.
            if (vCompletionCellData != null)
            {
                Font vFont = vCompletionCellData.AppearanceObject.Font;
                Color vForeColor = vCompletionCellData.AppearanceObject.ForeColor;
                HorzAlignment vHorzAlignment = HorzAlignment.Default;
                int vDiagonalWidth = CompletionReport.DiagonalWidth;
                // A configured diagonal width of 0 is raised to 1.
                if (vDiagonalWidth == 0) vDiagonalWidth = 1;
                var vDiagonalColor = CompletionReport.DiagonalColor;
                var vDiagonalForeColor = ColorHelper.ColorFromString(CompletionReport.DiagonalColor);
                // With no diagonal color configured, the complement of the cell's own background
                // color is used.
                if (string.IsNullOrEmpty(vDiagonalColor))
                {
                    vDiagonalForeColor = ColorHelper.ComplementaryColor(vCompletionCellData.AppearanceObject.BackColor);
                }
                else
                    vDiagonalForeColor = ColorHelper.ColorFromString(CompletionReport.DiagonalColor);
                // Applied after the group color, so the cell data's background wins when both are
                // present.
                SetCellBackColor(pRow, pCol, vCompletionCellData.AppearanceObject.BackColor);
                AddCellBrick(pRow, pCol, 
                    CreateXControl(
                                vCompletionDataRow[pCol],
                                vCompletionCellData,
                                vDiagonalForeColor,
                                 vDiagonalWidth,
                                vFont,
                                vForeColor,
                                vHorzAlignment));
            }
        }

        /// <summary>
        /// Fills headings and cells from CompletionTable; it must run after Create because
        /// AddCellBrick and SetCellBackColor skip cells that do not exist yet.
        /// </summary>
        private void Init()
        {
            if (CompletionReport == null) return;
            int vCol = 0;
            // Each table column's caption is the top heading for the grid column of the same
            // index, matching the cells drawn below.
            foreach (System.Data.DataColumn vDataColumn in CompletionTable.Columns)
            {
                SetTopHeadingText(vCol, vDataColumn.Caption);
                vCol++;
            }
            int vRow = 0;
            foreach (System.Data.DataRow vDataRow in CompletionTable.Rows)
            {
                // Row labels come from each row's first column, which must hold strings for this
                // cast.
                SetLeftHeadingText(vRow, (string)vDataRow[0]);
                vRow++;
            }
            // Visits every row of every column, and each row must be a CompletionDataRow for the
            // cast.
            vCol = 0;
            foreach (System.Data.DataColumn vDataColumn in CompletionTable.Columns)
            {
                vRow = 0;
                foreach (System.Data.DataRow vDataRow in CompletionTable.Rows)
                {
                    CustomDrawCell((CompletionDataRow)vDataRow, vRow, vCol);
                    vRow++;
                }
                vCol++;
            }
        }

        /// <summary>
        /// Runs when the control is printed; the brick is the PanelBrick returned by CreateBrick.
        /// </summary>
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
            if (CompletionTable == null) return;
            // Resize the visual Brick according to data available ...
            if (RowCount != CompletionTable.Rows.Count || ColumnCount != CompletionTable.Columns.Count)
            {
                // For example, a table with 5 rows and 6 columns turns the grid into 5 by 6,
                // overriding the designer values.
                RowCount = CompletionTable.Rows.Count;
                ColumnCount = CompletionTable.Columns.Count;
            }
            // Recreate the VisualBrick's Bricks:
            Create((PanelBrick)brick);
            // Init runs last so the heading and cell bricks already exist when it fills them.
            Init();
        }

    }
}
