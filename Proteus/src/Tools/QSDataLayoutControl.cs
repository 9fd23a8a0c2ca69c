/*
 * Saves and restores a composite layout document for a DevExpress data layout control: a
 * DataLayout root holding the base control's own serialized layout plus per-control sections for
 * grids, tree lists, dashboards, graphs and pivot charts, each keyed by the hosted control's Name.
 * GetLayout builds that document by walking Items once per section, while SetLayout parses it,
 * restores the base layout first and then walks Items again to push each matching section into its
 * control. LoadQSLayout and SaveQSLayout connect the two to the file path held in
 * Default_LayoutXMLFileName, and reuse the ImageList that the last SetLayout call stored.
 * AllowEdit mirrors its value into the base AllowCustomization flag.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraGrid.Views.Base;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.QA;

namespace Proteus.Tools
{
    /// <summary>
    /// Layout host whose Items are scanned for grid, tree list, dashboard, graph, chart and pivot
    /// controls when saving or restoring the composite layout XML.
    /// </summary>
    public class QSDataLayoutControl : DevExpress.XtraDataLayout.DataLayoutControl
    {
        /// <summary>
        /// Copied onto the LogSource of every hosted grid view during SetLayout, whether or not
        /// that grid has a saved section.
        /// </summary>
        public string LogSource { get; set; }
        /// <summary>
        /// When set, SetLayout uses its tables, looked up by name, as the data sources of restored
        /// dashboards; when null, dashboards keep whatever data sources their layout brought.
        /// </summary>
        public DataSet DataSet { get; set; }
        /// <summary>
        /// Null until the first SetLayout call; LoadQSLayout passes this stored list back into
        /// SetLayout when it re-reads a file.
        /// </summary>
        ImageList gImageList = null;
        /// <summary>
        /// Holds the path after GetRelativeRepositoryFolder has converted it, never the raw value
        /// that was assigned.
        /// </summary>
        string gDefault_LayoutXMLFileName = "";
        bool gAllowEdit = false;

        public QSDataLayoutControl()
        {
            InitializeComponent();
            // The base control uses CustomDataLayoutForm as its user customization form.
            RegisterUserCustomizationForm(typeof(CustomDataLayoutForm));

            // Item icons come from the shared icon image list.
            Images = BRAVEBEX.Proteus.Configuration.QSImageCollection.CurrentIconImageList;
            // Hidden items in the customization list are ordered by their caption text through
            // HiddenItemsComparer.
            HiddenItemsSortComparer = new HiddenItemsComparer();
        }

        /// <summary>
        /// Stores the XML file location which stores the layout for this control
        /// </summary>
        public string Default_LayoutXMLFileName
        {
            get { return gDefault_LayoutXMLFileName; }
            set
            {
                gDefault_LayoutXMLFileName = value;
                // Every later use (the dialog default, File.Exists, the read and the write) sees
                // this converted path, so reading the property back can return something different
                // from what was assigned.
                gDefault_LayoutXMLFileName = GeneralUtil.GetRelativeRepositoryFolder(gDefault_LayoutXMLFileName);
            }
        }

        /// <summary>
        /// Specifies whether the layout of this Control is to be permitted
        /// </summary>
        public bool AllowEdit
        {
            get { return gAllowEdit; }
            set
            {
                gAllowEdit = value;
                // The base AllowCustomization flag follows this value, so turning AllowEdit off
                // also stops the user from opening layout customization.
                AllowCustomization = gAllowEdit;
            }
        }

        /// <summary>
        /// Supplies the BRAVEBEX-specific layout implementor to the base control.
        /// </summary>
        protected override DevExpress.XtraLayout.LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            // The base control calls this factory to obtain its implementor, so the layout engine
            // works through QSLayoutControlImplementer.
            return new QSLayoutControlImplementer(this);
        }

        /// <summary>
        /// Invoked from the Start Menu to dynamically return and load a Layout int 
        /// </summary>
        public void LoadQSLayout(bool pSelectFile)
        {
            // True lets the user pick a file; false skips the dialog and goes to the
            // confirmation-only overload, which reads the current default path.
            if (pSelectFile)
            {
                try
                {
                    OpenFileDialog file = new OpenFileDialog();
                    file.Filter = "Proteus DataLayout|*.xml";
                    file.FileName = Default_LayoutXMLFileName;
                    if (file.ShowDialog(this) == DialogResult.OK)
                    {
                        // The chosen file becomes the new default (after path conversion), so a
                        // later SaveQSLayout writes back to that same file.
                        Default_LayoutXMLFileName = file.FileName;
                        // An empty entity id is passed, so any restore error is logged with an
                        // empty name in quotes.
                        SetLayout(File.ReadAllText(Default_LayoutXMLFileName), gImageList, "");
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the dialog, the file read or the XML parse are logged here
                    // instead of reaching the caller.
                    Log.AddLogMessage(LogInfoType.Error, string.Format("LoadQSLayout failed: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
                }
            }
            else
                LoadQSLayout();
        }

        /// <summary>
        /// Invoked from the Start Menu to dynamically return and load a Layout int 
        /// </summary>
        public void LoadQSLayout()
        {
            // There is no try/catch on this path, so a missing file or malformed XML raises to the
            // caller instead of being logged.
            if (MessageBox.Show("Load Layout?", "Load Layout",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1) == DialogResult.OK)

                SetLayout(File.ReadAllText(Default_LayoutXMLFileName), gImageList, "");
        }

        /// <summary>
        /// Invoked from the Save Menu to dynamically return and store a Layout in 
        /// </summary>
        public void SaveQSLayout()
        {
            // OK is the starting value so that a path with no file yet is written without asking.
            DialogResult qDlgResult = DialogResult.OK;

            if (File.Exists(Default_LayoutXMLFileName))
            {
                qDlgResult = MessageBox.Show("Do you really wish to permanently overwrite the current layout?\r\n" +
                                               "Filename: " + Default_LayoutXMLFileName, "Confirm Layout Overwrite",
                                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button1);
            }

            // Choosing Cancel in the overwrite prompt leaves the existing file untouched.
            if (qDlgResult == DialogResult.OK)
                File.WriteAllText(Default_LayoutXMLFileName, GetLayout());
        }

        /// <summary>
        /// Returns the Layout XML Stored in the control
        /// </summary>
        /// <returns></returns>
        public string GetLayout()
        {
            //parent of all the content in the file
            XmlDocument layoutDocument = new XmlDocument();
            // The skeleton fixes the six section elements up front; SetLayout finds sections by
            // these same DataLayout/... paths, so renaming one breaks loading of files already
            // saved.
            layoutDocument.LoadXml(@"
<DataLayout>
    <LayoutControl />
    <Grids />
    <TreeLists />
    <PivotCharts />
    <Dashboards />
    <Graphs />
</DataLayout>
");

            XmlElement layoutElement;

            using (MemoryStream s = new MemoryStream())
            {
                // The base control writes its layout into memory, and the stream has to be rewound
                // before the reader can get that text back and place it inside LayoutControl.
                SaveLayoutToStream(s);
                s.Position = 0;
                StreamReader reader = new StreamReader(s);

                layoutElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/LayoutControl");
                layoutElement.InnerXml = reader.ReadToEnd();

                s.Close();
            }

            XmlElement gridsElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/Grids");

            // Each section makes its own full pass over Items, so a control type is collected in
            // only one section.
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSGridUserControl)
                {
                    QSGridUserControl gridControl = (item as LayoutControlItem).Control as QSGridUserControl;

                    GridView gridView = gridControl.GridView;
                    // Only grids whose Name starts with "Grid_" are saved, and that Name becomes
                    // the attribute SetLayout matches on; renaming a grid orphans its saved
                    // section.
                    if (gridControl.Name.StartsWith("Grid_"))
                    {
                        string gridViewLayout = GridUtil.GetGridViewLayout(gridView, true);

                        XmlElement gridElement = layoutDocument.CreateElement("Grid");
                        gridElement.SetAttribute("Name", gridControl.Name);
                        gridElement.InnerXml = gridViewLayout;
                        gridsElement.AppendChild(gridElement);
                    }
                }
            }

            XmlElement treeListsElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/TreeLists");

            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSTreeListControl)
                {
                    QSTreeListControl control = (item as LayoutControlItem).Control as QSTreeListControl;

                    if (control.Name.StartsWith("TreeList_"))
                    {
                        // The tree list hands over its layout in grid view layout form, which
                        // SetTreeListLayoutFromGridViewLayout accepts again on load.
                        string gridViewLayout = control.GetGridViewLayoutFromTreeList(true);

                        XmlElement gridElement = layoutDocument.CreateElement("TreeList");
                        gridElement.SetAttribute("Name", control.Name);
                        gridElement.InnerXml = gridViewLayout;
                        treeListsElement.AppendChild(gridElement);
                    }
                }
            }

            XmlElement dashboardsElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/Dashboards");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSDashboardControl)
                {
                    QSDashboardControl control = (item as LayoutControlItem).Control as QSDashboardControl;

                    if (control.Name.StartsWith("Dashboard_"))
                    {
                        // The dashboard layout text is placed as inner XML, so it has to be
                        // well-formed XML for the assignment to succeed.
                        string dashboardLayout = control.GetLayout(true);

                        XmlElement dashboardElement = layoutDocument.CreateElement("Dashboard");
                        dashboardElement.SetAttribute("Name", control.Name);
                        dashboardElement.InnerXml = dashboardLayout;
                        dashboardsElement.AppendChild(dashboardElement);
                    }
                }
            }

            XmlElement graphsElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/Graphs");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSGraphControl)
                {
                    QSGraphControl control = (item as LayoutControlItem).Control as QSGraphControl;

                    if (control.Name.StartsWith("Graph_"))
                    {
                        // use the graph layout
                        string tmpGraphLayout = control.GraphLayout;

                        XmlElement graphElement = layoutDocument.CreateElement("Graph");
                        graphElement.SetAttribute("Name", control.Name);

                        // The graph layout goes into a CDATA section, which keeps the string as-is
                        // instead of parsing it; SetLayout reads it back only from the element's
                        // first child when that child is CDATA.
                        XmlCDataSection cdata = layoutDocument.CreateCDataSection(tmpGraphLayout);
                        graphElement.AppendChild(cdata);

                        graphsElement.AppendChild(graphElement);
                    }
                }
                else if (item is LayoutControlItem && (item as LayoutControlItem).Control is ChartWithTable)
                {
                    // A ChartWithTable is saved in the same Graphs section and under the same
                    // "Graph_" prefix as QSGraphControl, with its table settings added as
                    // attributes.
                    ChartWithTable control = (item as LayoutControlItem).Control as ChartWithTable;

                    if (control.Name.StartsWith("Graph_"))
                    {
                        // use the graph layout
                        string tmpGraphLayout = control.GetChartLayout();

                        XmlElement graphElement = layoutDocument.CreateElement("Graph");
                        graphElement.SetAttribute("Name", control.Name);
                        float tmpTablePercentageHeight = control.TablePercentageHeight;
                        // Table heights below 0.03 are stored as 0, so for example 0.02 is written
                        // as "0" while 0.25 is written unchanged.
                        if (tmpTablePercentageHeight < 0.03f)
                            tmpTablePercentageHeight = 0f;
                        // Commas are changed to dots so that a culture writing "0,25" still
                        // produces "0.25" in the file.
                        graphElement.SetAttribute("TablePercentageHeight", tmpTablePercentageHeight.ToString().Replace(",", "."));
                        graphElement.SetAttribute("ShowColumnHeaders", control.ShowColumnHeaders.ToString());
                        // Font sizes get the same comma-to-dot change, e.g. "9,5" becomes "9.5".
                        graphElement.SetAttribute("TableFontSize", control.TableFontSize.ToString().Replace(",", "."));
                        

                        XmlCDataSection cdata = layoutDocument.CreateCDataSection(tmpGraphLayout);
                        graphElement.AppendChild(cdata);

                        graphsElement.AppendChild(graphElement);
                    }
                }
            }

            XmlElement pivotsElement = (XmlElement)layoutDocument.SelectSingleNode("DataLayout/PivotCharts");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is PivotChartControl)
                {
                    PivotChartControl control = (item as LayoutControlItem).Control as PivotChartControl;

                    if (control.Name.StartsWith("PivotChart_"))
                    {
                        // use the PivotChart layout
                        string tmpPivotLayout = control.GetPivotGridLayout();

                        XmlElement pivotElement = layoutDocument.CreateElement("PivotChart");
                        pivotElement.SetAttribute("Name", control.Name);
                        // Unlike the other sections, a pivot chart keeps everything in attributes:
                        // its serialized control values, the splitter percent and the grid layout
                        // string.
                        pivotElement.SetAttribute("ControlSettings", control.GetSerializedControlValues());
                        pivotElement.SetAttribute("GridVsChartSplitterPercent", control.GetSplitPercent().ToString());
                        pivotElement.SetAttribute("Layout", tmpPivotLayout);

                        pivotsElement.AppendChild(pivotElement);
                    }
                }
            }

            // Returns the whole document, root element included, in the form SetLayout expects as
            // input.
            return layoutDocument.OuterXml;
        }

        /// <summary>
        /// Sets the Layout XML in the control
        /// </summary>
        /// <param name="pXml">Layout XML</param>
        /// <param name="pImageList">Layout ImageList</param>
        /// <param name="pEntityID">Entity being edited (if there is one)</param>
        public void SetLayout(string pXml, ImageList pImageList, string pEntityID)
        {
            // Stored for later LoadQSLayout calls and also passed to every grid's editor controls
            // further down.
            gImageList = pImageList;

            string tmpXml = pXml;

            // A layout whose application attribute names DataLayoutControl is rewritten to name
            // QSDataLayoutControl before anything is parsed.
            if (tmpXml.Contains("application=\"DataLayoutControl\""))
                tmpXml = tmpXml.Replace("application=\"DataLayoutControl\"", "application=\"QSDataLayoutControl\"");

            XmlDocument layout = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched.
            layout.XmlResolver = null;
            layout.LoadXml(tmpXml);

            using (MemoryStream s = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(s))
                {
                    // The LayoutControl section is required: if it is missing, SelectSingleNode
                    // returns null and this line throws outside the try below.
                    string layoutControlXml = ((XmlElement)layout.SelectSingleNode("DataLayout/LayoutControl")).InnerXml;

                    writer.Write(layoutControlXml);
                    writer.Flush();
                    // The stream is rewound after the flush so RestoreLayoutFromStream reads from
                    // the first byte.
                    s.Position = 0;

                    try
                    {
                        // If the base layout cannot be restored, the error is logged with the
                        // entity id and the per-control sections are still applied to the current
                        // Items.
                        RestoreLayoutFromStream(s);
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(LogInfoType.Error, "Error Setting DataLayout for '" + pEntityID + "'", ex);
                    }
                    finally
                    {
                        s.Close();
                    }
                }
            }

            XmlElement gridsElement = (XmlElement)layout.SelectSingleNode("DataLayout/Grids");

            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSGridUserControl)
                {
                    QSGridUserControl userControl = (item as LayoutControlItem).Control as QSGridUserControl;
                    QSGridViewData gridView = userControl.GridView;

                    // Every grid gets the log source, including grids that have no "Grid_" prefix
                    // or no saved section.
                    gridView.LogSource = LogSource;

                    if (userControl.Name.StartsWith("Grid_"))
                    {
                        XmlElement gridElement = gridsElement.SelectSingleNode("Grid[@Name='" + userControl.Name + "']") as XmlElement;

                        if (gridElement != null)
                        {
                            string tmpGridViewLayout = gridElement.InnerXml;
                            // The section's inner XML is compressed with Base64Compressor before
                            // restore, as RestoreGridViewLayout is handed the compressed form
                            // rather than raw XML.
                            tmpGridViewLayout = Base64Compressor.Compress(tmpGridViewLayout);

                            DataTable tmpTable = (DataTable)userControl.Tag;
                            Proteus.Data.PDSGridInfo tmpGridInfo = gridView.Tag as Proteus.Data.PDSGridInfo;
                            // A grid view without a PDSGridInfo tag gets one built from the user
                            // control's Tag, so that ConfigLevel is available for the restore
                            // call.
                            if (gridView.Tag == null)
                            {
                                object tmpTableOrSme = userControl.Tag;
                                tmpGridInfo = new Proteus.Data.PDSGridInfo(tmpTableOrSme);
                                gridView.Tag = tmpGridInfo;
                            }

                            object tmpSaveGridViewTag = gridView.Tag;
                            userControl.RestoreGridViewLayout(tmpGridViewLayout, tmpTable, tmpGridInfo.ConfigLevel);
                            // Restoring a layout xml can end up giving us a new GridView object, so we preserve the original grid view.Tag info 
                            if (gridView.Tag == null) gridView.Tag = tmpSaveGridViewTag;

                            // Once re-created, we can update it's RegistryPostFix
                            if (gridView.CustomizationForm != null)
                                ((MyCustomizationForm)gridView.CustomizationForm).RegistryKeyPostFix = pEntityID;

                            // Group summary items are rebuilt once the restored layout is in
                            // place.
                            userControl.CreateGroupSummaryItems();
                        }
                    }

                    // Editor controls are set up for each hosted grid, whether or not a saved
                    // section matched it.
                    CreateControls.SetGridEditorControls(gridView, pImageList, null, null);
                }
            }

            XmlElement treeListsElement = (XmlElement)layout.SelectSingleNode("DataLayout/TreeLists");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSTreeListControl)
                {
                    QSTreeListControl userControl = (item as LayoutControlItem).Control as QSTreeListControl;

                    // Tree lists are matched by Name alone; unlike grids, there is no prefix check
                    // on load.
                    XmlElement gridElement = treeListsElement.SelectSingleNode("TreeList[@Name='" + userControl.Name + "']") as XmlElement;

                    if (gridElement != null)
                    {
                        string tmpGridViewLayout = gridElement.InnerXml;
                        // The stored text is the grid view form produced by
                        // GetGridViewLayoutFromTreeList, converted back into a tree list layout
                        // here.
                        userControl.SetTreeListLayoutFromGridViewLayout(tmpGridViewLayout, true, true);
                    }

                }
            }

            XmlElement dashboardsElement = (XmlElement)layout.SelectSingleNode("DataLayout/Dashboards");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSDashboardControl)
                {
                    QSDashboardControl userControl = (item as LayoutControlItem).Control as QSDashboardControl;

                    // A document without a Dashboards section leaves dashboards unchanged instead
                    // of failing.
                    if (dashboardsElement != null)
                    {
                        XmlElement dashboardElement = dashboardsElement.SelectSingleNode("Dashboard[@Name='" + userControl.Name + "']") as XmlElement;

                        if (dashboardElement != null)
                        {
                            string tmpDashboardLayout = dashboardElement.InnerXml;
                            userControl.SetLayout(tmpDashboardLayout, true);
                            // For each table name the dashboard uses, an existing data source with
                            // that name gets the DataSet table, and otherwise a new DataSource is
                            // added; if the DataSet has no table by that name, the indexer gives
                            // null.
                            if (DataSet != null)
                            {
                                foreach (string vTableName in userControl.TableNames)
                                {
                                    var vSource = userControl.Dashboard.DataSources.FindFirst(ds => ds.Name == vTableName);

                                    if (vSource != null)
                                        vSource.Data = DataSet.Tables[vTableName];
                                    else
                                        userControl.Dashboard.DataSources.Add(new DevExpress.DashboardCommon.DataSource(vTableName,
                                                DataSet.Tables[vTableName]));
                                }
                            }
                        }
                    }
                }
            }

            XmlElement graphsElement = (XmlElement)layout.SelectSingleNode("DataLayout/Graphs");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is QSGraphControl)
                {
                    QSGraphControl control = (item as LayoutControlItem).Control as QSGraphControl;

                    if (graphsElement != null)
                    {
                        XmlElement graphElement = (graphsElement.SelectSingleNode("Graph[@Name='" + control.Name + "']")) as XmlElement;

                        if (graphElement != null)
                        {
                            // Only a CDATA first child is used, matching what GetLayout writes;
                            // any other content leaves the graph unchanged.
                            XmlCDataSection cdata = graphElement.FirstChild as XmlCDataSection;

                            if (cdata != null)
                            {
                                // store the graph layout
                                control.GraphLayout = cdata.Data;

                                try
                                {
                                    // DataSource is assigned to itself so its setter runs again
                                    // with the new layout in place; any exception from that is
                                    // discarded so the remaining items still load.
                                    control.DataSource = control.DataSource;
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
                else if (item is LayoutControlItem && (item as LayoutControlItem).Control is ChartWithTable)
                {
                    ChartWithTable control = (item as LayoutControlItem).Control as ChartWithTable;

                    if (graphsElement != null)
                    {
                        XmlElement graphElement = (graphsElement.SelectSingleNode("Graph[@Name='" + control.Name + "']")) as XmlElement;

                        if (graphElement != null)
                        {
                            XmlCDataSection cdata = graphElement.FirstChild as XmlCDataSection;

                            if (cdata != null)
                            {
                                // store the graph layout
                                control.LoadChartLayout(cdata.Data);
                                // The loaded layout string is also kept on the control as its
                                // initial layout.
                                control.InitialLayoutXML = cdata.Data;

                                try
                                {
                                    control.DataSource = control.DataSource;

                                    string attr = graphElement.GetAttribute("TablePercentageHeight");
                                    // Missing or unparsable attributes fall back to defaults:
                                    // height 0.1, headers hidden, font size 10. These lines sit
                                    // inside the same try as the rebind, so an exception there
                                    // skips them and the earlier values stay.
                                    float tablePercentageHeight = (float)BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(attr, 0.1f, true);
                                    control.TablePercentageHeight = tablePercentageHeight;
                                    attr = graphElement.GetAttribute("ShowColumnHeaders");
                                    bool showColumnHeaders = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(attr, false);
                                    control.ShowColumnHeaders = showColumnHeaders;
                                    attr = graphElement.GetAttribute("TableFontSize");
                                    float tableFontSize =(float) BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(attr, 10d, true);
                                    control.TableFontSize = tableFontSize;
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
            }

            XmlElement pivotsElement = (XmlElement)layout.SelectSingleNode("DataLayout/PivotCharts");
            foreach (BaseLayoutItem item in Items)
            {
                if (item is LayoutControlItem && (item as LayoutControlItem).Control is PivotChartControl)
                {
                    PivotChartControl control = (item as LayoutControlItem).Control as PivotChartControl;

                    XmlElement pivotElement = (pivotsElement.SelectSingleNode("PivotChart[@Name='" + control.Name + "']")) as XmlElement;

                    if (pivotElement != null)
                    {
                        string tmpPivotGridViewLayout = pivotElement.GetAttribute("Layout");

                        control.RestorePivotGridLayout(tmpPivotGridViewLayout);

                        control.SetControlValuesFromSerializedString(pivotElement.GetAttribute("ControlSettings"));
                        // A missing or invalid splitter value falls back to 50, which
                        // SetSplitPercent treats as a percent.
                        int tmpSplitPercent = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(pivotElement.GetAttribute("GridVsChartSplitterPercent"), 50);
                        control.SetSplitPercent(tmpSplitPercent);
                        // The pivot fields are synced with the DataTable held in the control's
                        // Tag, and this runs only after the layout and control settings have been
                        // restored.
                        control.SyncFieldsWithDataSource(((DataTable)control.Tag).DefaultView);
                    }
                }
            }
        }


        private void GridView_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; hosted controls are left to the base
            // Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // QSDataLayoutControl
            // 
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary>
        /// Orders hidden layout items by caption: items and groups compare by their Text, and any
        /// other element counts as an empty string, so it sorts ahead of named ones.
        /// </summary>
        class HiddenItemsComparer : IComparer
        {
            int IComparer.Compare(Object a, Object b)
            {
                string tmpAField = "";
                string tmpBField = "";

                if (a is LayoutControlItem)
                    tmpAField = ((LayoutControlItem)a).Text;
                else if(a is LayoutControlGroup)
                    tmpAField = ((LayoutControlGroup)a).Text;

                if (b is LayoutControlItem)
                    tmpBField = ((LayoutControlItem)b).Text;
                else if (b is LayoutControlGroup)
                    tmpBField = ((LayoutControlGroup)b).Text;

                // Default string comparison, so "Amount" sorts before "Date", and "" sorts before
                // both.
                int result = Comparer.Default.Compare(tmpAField, tmpBField);
                return result;
            }
        }
    }
}
