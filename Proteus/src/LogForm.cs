/*
 * Shows log entries in a grid with Source, Type, Log Text and Log Time columns, sorted by log time
 * ascending, inside the MDI parent given to the constructor, which is set only after
 * InitializeComponent has run. Each time the grid's context menu opens, three export items are
 * appended whose Tag holds the grid view. Their click handlers read that view back, write it to a
 * timestamped file as .csv, .xlsx or .pdf, and open the file. The Type column shows the values 1
 * to 4 as the four icons of imgListLogInfo.
 */
using DevExpress.Export;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.IO;
using System.Windows.Forms;

namespace Proteus
{
    // *****************************************************************************************
    /// <summary>
    /// Summary description for LogForm.
    /// </summary>
    // *****************************************************************************************
    public class LogForm : XtraForm
    {
        #region Form Designer
        private LogInfoGrid gLogInfoGrid;
        private LogInfoGridView gLogInfoGridView;
        private GridColumn colType;
        /// <summary>
        /// Editor for the Type column: it maps the stored values 1, 2, 3 and 4 to Information,
        /// Warning, Error and Splash and to image indices 0 to 3, and never shows its drop-down.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private GridColumn ColLogInfoText;
        private GridColumn ColLogTime;
        private GridColumn ColSource;
        /// <summary>
        /// Holds icons 0 to 3 loaded from the form's resources; their order has to stay in step
        /// with the image indices used by repositoryItemImageComboBox3.
        /// </summary>
        private System.Windows.Forms.ImageList imgListLogInfo;
        /// <summary>
        /// Popup memo editor for the Log Text column, with a popup 700 pixels wide.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        /// <summary>
        /// Released in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Form Designer

        // *************************************************************************************
        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="pMdiParent"></param>
        // *************************************************************************************
        public LogForm(Form pMdiParent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // We need to set the MDIParent after forms initialization...
            this.MdiParent = pMdiParent;
        }

        // *************************************************************************************
        private void gLogInfoGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        // *************************************************************************************
        {
            // Items are added only when the sender is a GridView and the event carries a menu,
            // since the cast to DXSubMenuItem below needs a real menu.
            if ((sender is GridView) && (e.Menu != null))
            {
                GridView vGridView = (GridView)sender;
                    
                // New items are built every time the menu opens, and each one keeps in Tag the
                // view that raised the event, for the click handler to read back.
                DXMenuItem vExportMenuItem = new DXMenuItem("Export To text file");
                vExportMenuItem.Click += new EventHandler(vExportToTextFileMenuItem_Click);
                vExportMenuItem.Tag = vGridView;
                ((DXSubMenuItem)e.Menu).Items.Add(vExportMenuItem);

                DXMenuItem vExportToExcelMenuItem = new DXMenuItem("Export To Excel");
                vExportToExcelMenuItem.Click += new EventHandler(vExportToExcelMenuItem_Click);
                vExportToExcelMenuItem.Tag = vGridView;
                ((DXSubMenuItem)e.Menu).Items.Add(vExportToExcelMenuItem);

                DXMenuItem vExportToPdf = new DXMenuItem("Export To Pdf");
                vExportToPdf.Click += new EventHandler(vExportToPdfMenuItem_Click);
                vExportToPdf.Tag = vGridView;
                ((DXSubMenuItem)e.Menu).Items.Add(vExportToPdf);
            }
        }

        // *************************************************************************************
        private void vExportToTextFileMenuItem_Click(object sender, EventArgs e)
        // *************************************************************************************
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem vDXMenuItem = (DXMenuItem)sender;
                if (vDXMenuItem.Tag != null)
                {
                    // This direct cast relies on gLogInfoGridView_PopupMenuShowing having put a
                    // GridView in Tag; any other object there would throw InvalidCastException.
                    GridView vGridView = (GridView)vDXMenuItem.Tag;
                    if (vGridView != null)
                    {                        
                        // Get a path and a file...                        
                        string vPathAndFile = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_LogGridExport_{0}.csv");
                        // Writes the view to the .csv file, passing ';' as the delimiter, and then
                        // opens it. Unlike the Excel export, this path catches no exception.
                        BRAVEBEX.Proteus.Util.GridUtil.ExportGridViewToFile(vGridView, vPathAndFile, ";", false);
                        BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(vPathAndFile);
                    }
                }
            }
        }

        // *************************************************************************************
        private void vExportToExcelMenuItem_Click(object sender, EventArgs e)
        // *************************************************************************************
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem vDXMenuItem = (DXMenuItem)sender;
                if (vDXMenuItem.Tag != null)
                {
                    GridView vGridView = (GridView)vDXMenuItem.Tag;
                    if (vGridView != null)
                    {
                        // Any exception from building the path, exporting or opening the file ends
                        // up in the catch below and is reported as an Excel file already being
                        // open, whatever its cause.
                        try
                        {
                            // Get a path and a file...                        
                            string vPathAndFile = Path.Combine(System.IO.Path.GetTempPath(), BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_LogGridExport_{0}.xlsx"));
                            // DefaultExportType is a static setting, so WYSIWYG mode stays in
                            // effect for later exports in the process that read it, not only for
                            // this one.
                            DevExpress.Export.ExportSettings.DefaultExportType = ExportType.WYSIWYG;
                            vGridView.ExportToXlsx(vPathAndFile);
                            BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(vPathAndFile);
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show("You already have another Export file open in Excel.  Please close and try again...", "Excel file is open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        // *************************************************************************************
        private void vExportToPdfMenuItem_Click(object sender, EventArgs e)
        // *************************************************************************************
        {
            if (sender is DXMenuItem)
            {
                DXMenuItem vDXMenuItem = (DXMenuItem)sender;
                if (vDXMenuItem.Tag != null)
                {
                    GridView vGridView = (GridView)vDXMenuItem.Tag;
                    if (vGridView != null)
                    {
                        // Get a path and a file...                        
                        string vPathAndFile = Path.Combine(System.IO.Path.GetTempPath(), BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_LogGridExport_{0}.pdf"));
                        // There is no try block here, so a failure while writing or opening the
                        // PDF escapes to the menu click.
                        vGridView.ExportToPdf(vPathAndFile);
                        BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(vPathAndFile);
                    }
                }
            }
        }

        #region Windows Form Designer generated code
        // *************************************************************************************
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        // *************************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer container is disposed only when it exists; base.Dispose then
                // disposes the form and its child controls, such as gLogInfoGrid.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // *************************************************************************************
        /// <summary>
        /// Method for InitializeComponent.
        /// </summary>
        // *************************************************************************************
        private void InitializeComponent()
        // *************************************************************************************
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogForm));
            this.gLogInfoGrid = new Proteus.LogInfoGrid();
            this.gLogInfoGridView = new Proteus.LogInfoGridView();
            this.ColSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgListLogInfo = new System.Windows.Forms.ImageList();
            this.ColLogInfoText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.ColLogTime = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gLogInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gLogInfoGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // gLogInfoGrid
            // 
            this.gLogInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gLogInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.gLogInfoGrid.MainView = this.gLogInfoGridView;
            this.gLogInfoGrid.Name = "gLogInfoGrid";
            this.gLogInfoGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox3,
            this.repositoryItemMemoExEdit1});
            this.gLogInfoGrid.Size = new System.Drawing.Size(725, 269);
            this.gLogInfoGrid.TabIndex = 3;
            this.gLogInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gLogInfoGridView});
            // 
            // gLogInfoGridView
            // 
            this.gLogInfoGridView.Appearance.OddRow.BackColor = System.Drawing.Color.OldLace;
            this.gLogInfoGridView.Appearance.OddRow.Options.UseBackColor = true;
            this.gLogInfoGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColSource,
            this.colType,
            this.ColLogInfoText,
            this.ColLogTime});
            this.gLogInfoGridView.GridControl = this.gLogInfoGrid;
            this.gLogInfoGridView.Name = "gLogInfoGridView";
            this.gLogInfoGridView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gLogInfoGridView.OptionsCustomization.AllowRowSizing = true;
            this.gLogInfoGridView.OptionsView.EnableAppearanceOddRow = true;
            this.gLogInfoGridView.OptionsView.ShowAutoFilterRow = true;
            this.gLogInfoGridView.OptionsView.ShowGroupPanel = false;
            this.gLogInfoGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ColLogTime, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gLogInfoGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gLogInfoGridView_PopupMenuShowing);
            // 
            // ColSource
            // 
            this.ColSource.Caption = "Source";
            this.ColSource.FieldName = "ColSource";
            this.ColSource.Name = "ColSource";
            this.ColSource.Visible = true;
            this.ColSource.VisibleIndex = 0;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.ColumnEdit = this.repositoryItemImageComboBox3;
            this.colType.FieldName = "ColType";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.ToolTip = "The type of alert: Warning, Serious, Very Serious";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 1;
            this.colType.Width = 108;
            // 
            // repositoryItemImageComboBox3
            // 
            this.repositoryItemImageComboBox3.AutoHeight = false;
            this.repositoryItemImageComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox3.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Information", 1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Warning", 2, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Error", 3, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Splash", 4, 3)});
            this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
            this.repositoryItemImageComboBox3.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemImageComboBox3.SmallImages = this.imgListLogInfo;
            // 
            // imgListLogInfo
            // 
            this.imgListLogInfo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListLogInfo.ImageStream")));
            this.imgListLogInfo.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListLogInfo.Images.SetKeyName(0, "information_16.gif");
            this.imgListLogInfo.Images.SetKeyName(1, "Warning.gif");
            this.imgListLogInfo.Images.SetKeyName(2, "stop16.gif");
            this.imgListLogInfo.Images.SetKeyName(3, "flag_toFollow.gif");
            // 
            // ColLogInfoText
            // 
            this.ColLogInfoText.Caption = "Log Text";
            this.ColLogInfoText.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.ColLogInfoText.FieldName = "ColLogInfoText";
            this.ColLogInfoText.Name = "ColLogInfoText";
            this.ColLogInfoText.Visible = true;
            this.ColLogInfoText.VisibleIndex = 2;
            this.ColLogInfoText.Width = 1010;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.AutoHeight = false;
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            this.repositoryItemMemoExEdit1.PopupFormSize = new System.Drawing.Size(700, 0);
            this.repositoryItemMemoExEdit1.ShowIcon = false;
            // 
            // ColLogTime
            // 
            this.ColLogTime.Caption = "Log Time";
            this.ColLogTime.DisplayFormat.FormatString = "hh:mm:ss";
            this.ColLogTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ColLogTime.FieldName = "ColLogTime";
            this.ColLogTime.Name = "ColLogTime";
            this.ColLogTime.OptionsColumn.AllowEdit = false;
            this.ColLogTime.ToolTip = "The time that the entry was logged.";
            this.ColLogTime.Visible = true;
            this.ColLogTime.VisibleIndex = 3;
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 269);
            this.Controls.Add(this.gLogInfoGrid);
            this.Name = "LogForm";
            this.Text = "Information Log";
            ((System.ComponentModel.ISupportInitialize)(this.gLogInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gLogInfoGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code
    }
}
