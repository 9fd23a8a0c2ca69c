/*
 * Builds a data-entry panel: Init creates one hidden layout group per non-null active table,
 * holding a color swatch, a record navigator, automatic column editors and a control for each
 * editor mapping, then applies the saved layout file if one exists. All controls of a table share
 * one binding source from FindOrCreateBindingSource, held in gQSBindingSourceList; a child table
 * binds through its parent's source when that source already exists. After a layout loads, mapping
 * captions, tooltips and styles are re-applied, and SetLayout also evaluates '_Properties:'
 * definitions. ApplyFilter rebuilds the sources, and OnBeforeSave commits editors before ending
 * every source's edit. Init fills the fields that AllowEdit, SetLayout and the report list read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Xml;
using DevExpress.XtraPrinting;

namespace Proteus
{
    public partial class ProteusDataLayoutControl : Proteus.Tools.ProteusToolControl
    {
        /// <summary>
        /// Data-entry panel whose controls are all built in Init from the active tables and editor
        /// mappings. Binding sources are kept in gQSBindingSourceList and committed in
        /// OnBeforeSave.
        /// </summary>
        DevExpress.Utils.ImageCollection gDevExImageCollection;
        /// <summary>
        /// Kept from Init so UpdateLayoutCaptionsAndToolTips can match controls to mappings by name
        /// after a layout loads. It is null until Init runs, and that method walks it for every
        /// child control it visits, so it must not be called before Init.
        /// </summary>
        List<BRAVEBEX.Proteus.Configuration.Data.EditorControlMapping> gEdtiorControlMappingList;
        /// <summary>
        /// Holds the binding source of every table FindOrCreateBindingSource has handled. This
        /// includes background, appointment, resource and location list tables pulled in by
        /// overlay, map and schedule controls, not just the active tables. Parent lookups during
        /// binding and the EndEdit in OnBeforeSave both go through this list.
        /// </summary>
        QSBindingSourceList gQSBindingSourceList = new QSBindingSourceList();
        /// <summary>
        /// The main data set's complete table list, not only the tables shown here. Parent filters,
        /// lookups of other data sets by name or index, dashboard sources and pivot charts read it.
        /// ApplyFilter treats null here as not yet initialised and returns 0.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTableList gPDSTableList = null;
        /// <summary>
        /// The tables Init builds groups for, in the caller's order. Entries may be null, and every
        /// loop over this list skips those; ApplyFilter walks it again to rebuild binding sources.
        /// </summary>
        private List<BRAVEBEX.Proteus.Data.Data.PDSTable> gActivePDSTableList = null;
        /// <summary>
        /// GUI images from Init, handed to the editor factory, grids, tile views, tree lists, maps,
        /// buttons and the inner layout control's SetLayout. It is also the source of the HTML
        /// image collection that labels use.
        /// </summary>
        private ImageList gImageList_GUI = null;
        /// <summary>
        /// Layout configuration from Init. AllowEdit, the ignored-relations check in
        /// FindOrCreateBindingSource, FillReportList and cLaunchReport_Click all read it, so each
        /// of them needs Init to have run.
        /// </summary>
        BRAVEBEX.Proteus.Configuration.Data.ProteusDataLayout gProteusDataLayout = null;
        /// <summary>
        /// Path of the saved layout XML. Init applies the file when it exists; cSaveLayout_Click
        /// and cHeaderText_DoubleClick overwrite it with the current layout.
        /// </summary>
        String gLayoutXMLFileName = "";
        
        /// <summary>
        /// Only the designer-made controls exist after construction; tables, bindings, controls and
        /// layout are all added by Init.
        /// </summary>
        public ProteusDataLayoutControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the inner layout control; OnBeforeSave walks its Items through this property to
        /// commit pending editor values.
        /// </summary>
        public Proteus.Tools.QSDataLayoutControl DataLayoutControl
        {
            get { return dataLayoutControl1; }
        }

        /// <summary>
        /// True only for members of one of the comma-separated roles. Names are split without
        /// trimming, and no roles means no edit rights. Reads gProteusDataLayout, so it is only
        /// valid after Init.
        /// </summary>
        public Boolean AllowEdit
        {
            get 
            {
                Boolean vAllow = false;                
                // Computed on every read rather than cached, so each caller, such as Init, the
                // dashboard branch, the grid double-click wiring and cHeaderText_DoubleClick, gets
                // the membership result at that moment. A null role list short-circuits to false
                // without asking access control.
                if (gProteusDataLayout.RolesThatAllowEdit != null)
                {
                    if (BRAVEBEX.Proteus.Configuration.Repository.Current.AccessControl.IsMemberOf(gProteusDataLayout.RolesThatAllowEdit.Split(",".ToCharArray())))
                    {
                        vAllow = true;
                    }
                }
                return vAllow;
            }
        }

        /// <summary>
        /// Visibility follows the raw value, while the text shows it with fields replaced. Null or
        /// empty hides the label.
        /// </summary>
        public String HeaderText
        {
            set 
            { 
                cHeaderText.Visible = String.IsNullOrEmpty(value) == false;
                // Init hides the whole header panel at its end when this label's text is empty and
                // the report folder gave no reports, so a value set before Init takes part in that
                // decision.
                cHeaderText.Text = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(value);
            }
        }
        
        /// <summary>
        /// Images are keyed by position as 'Image0', 'Image1' and so on, so the third image is
        /// 'Image2'. HTML label text refers to them by these keys.
        /// </summary>
        private DevExpress.Utils.ImageCollection ConvertWindowsImageListToDevexpressImageCollection(ImageList pImageList)
        {
            DevExpress.Utils.ImageCollection vImageCollection = new DevExpress.Utils.ImageCollection();
            // Positions are kept, so ImageList index i and key 'Image' + i refer to the same
            // picture. An empty image list yields an empty collection; pImageList itself must not
            // be null, since its Images are read directly.
            for (int i = 0; i < pImageList.Images.Count; i++)
            {
                vImageCollection.AddImage(pImageList.Images[i], "Image" + i.ToString());
            }

            return vImageCollection;
        }

        /// <summary>
        /// Returns a binding source for the table with the current filter applied. It is bound
        /// through the parent's relation when a parent source exists and the relation isn't
        /// ignored, and to a filtered view otherwise. A null table gives null.
        /// </summary>
        public QSBindingSource FindOrCreateBindingSource(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList pActiveFilterStringList)
        {
            // The filter comes from the full table list and this table's place in it. It only
            // takes effect through vDataView, so a source bound through the parent's relation
            // below ignores it and follows the parent's current row instead.
            String vFilterString = pActiveFilterStringList.GetParentFilter(gPDSTableList, pPDSTable);
            
            if (pPDSTable == null) return null;

            DataView vDataView = pPDSTable.GetFilteredDataView(vFilterString);
            // Add is called on every call, including repeated ones from ApplyFilter and from
            // mapping branches that need another table's source. Whatever it returns is given its
            // DataSource below, and a DataMember as well when it is bound through the relation.
            QSBindingSource vQSBindingSource = gQSBindingSourceList.Add(pPDSTable);
            // Only a binding source created earlier can be found as parent. A child table
            // therefore needs its parent ahead of it in the active table list to bind through the
            // relation; otherwise it falls back to its own filtered view.
            QSBindingSource vParentBindingSource = gQSBindingSourceList.Find(pPDSTable.Parent_PDS);
            if (vParentBindingSource == null)
            {
                vQSBindingSource.DataSource = vDataView;
            }
            else
            {
                // Read only on the parent path, so a root table never touches gProteusDataLayout
                // here. A null or empty list means every relation is followed.
                String vIgnoreRelationsList = gProteusDataLayout.IgnoreRelationsList;
                Boolean vIgnoreRelation = false;
                if (!String.IsNullOrEmpty(vIgnoreRelationsList))
                {
                    String[] vIgnoreRelationsArray = vIgnoreRelationsList.Split(",".ToCharArray());
                    // A relation is ignored when its upper-cased name followed by a comma occurs
                    // in the list with a trailing comma added. For example, 'ORDERLINES,ITEMS'
                    // becomes 'ORDERLINES,ITEMS,' and matches ITEMS. Only the relation name is
                    // upper-cased, so list entries must be written in upper case to match.
                    for (int i=0; i < vIgnoreRelationsArray.Length; i++)
                        if((vIgnoreRelationsList+",").IndexOf(pPDSTable.RelationsName.ToUpper()+",") >= 0)
                            vIgnoreRelation = true;
                }

                if (vIgnoreRelation == false)
                {
                    // Binding through the relation name makes this source show only the child rows
                    // of the parent's current row, following it as the parent moves.
                    vQSBindingSource.DataSource = vParentBindingSource;
                    vQSBindingSource.DataMember = pPDSTable.RelationsName;
                }
                else
                {
                    vQSBindingSource.DataSource = vDataView;
                }
            }

            // This is the source Init hands to the table's navigator, automatic editors and
            // mapping controls, so moving its current row moves all of them together.
            return vQSBindingSource;
        }

        /// <summary>
        /// Builds one hidden layout group per active table, with a color swatch, a navigator,
        /// automatic editors for columns and a control for each editor mapping. It then adds the
        /// print button, applies the saved layout file when it exists, and fills the report list.
        /// Null entries in pPDSTableList are skipped.
        /// </summary>
        public void Init(List<BRAVEBEX.Proteus.Data.Data.PDSTable> pPDSTableList, 
            BRAVEBEX.Proteus.Configuration.Workspace pWorkspace,
            BRAVEBEX.Proteus.Data.Data.MainDataSet pMainDataSet,
            BRAVEBEX.Proteus.Configuration.Data.ProteusDataLayout pProteusDataLayout,
            BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList pActiveFilterStringList,
            String pLayoutXMLFileName,
            ImageList pImageList_GUI,
            String pEntityID,
            String pGroupStyleDefinitionString
            ) 
        {
            // Workspace is set first because later steps read it: each table's data set rights,
            // time range annotations for graphs, grid layouts for schedules, and the pivot chart
            // and spreadsheet controls.
            Workspace = pWorkspace;

            gProteusDataLayout = pProteusDataLayout;
            gImageList_GUI = pImageList_GUI;
            // Made once per Init from the same image list and shared by every label's HtmlImages,
            // so label HTML and the GUI image list agree on positions.
            gDevExImageCollection = ConvertWindowsImageListToDevexpressImageCollection(gImageList_GUI);

            // AllowEdit reads gProteusDataLayout, so that field must be assigned before this line.
            dataLayoutControl1.AllowEdit = AllowEdit;
            // String columns without a claiming mapping use this type. The layout's
            // DefaultControlType overrides it when set; for example 'TEXTEDIT' makes every
            // unclaimed string column a text editor instead of a memo editor.
            String vDefaultControlType = "MEMOEDIT";
            if (!String.IsNullOrEmpty(pProteusDataLayout.DefaultControlType))
                vDefaultControlType = pProteusDataLayout.DefaultControlType;

            String vDefaultControlFormatting = "";
            // A non-empty result of this workspace expression becomes the default style for
            // labels, buttons and mapped editors that have no formatting of their own.
            Object vObject = BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_DATALAYOUT_CONTROLFORMATTING");
            if (vObject != null) vDefaultControlFormatting = vObject.ToString();
            // Decided once for the whole build. Labels, buttons and factory editors from mappings
            // consult this flag only when their own formatting is empty, so a non-empty mapping
            // formatting is never replaced by the workspace default.
            Boolean vUseDefaultStyles = vDefaultControlFormatting.Length > 0;

            // Holds the mappings for every table of this layout. Both loops below filter it by
            // DataSetName, compared ignoring case, so one list serves all groups.
            List<BRAVEBEX.Proteus.Configuration.Data.EditorControlMapping> vEditorControlMappingList = pProteusDataLayout.EditorControlMappingList;

            gLayoutXMLFileName = pLayoutXMLFileName;
            dataLayoutControl1.Default_LayoutXMLFileName = gLayoutXMLFileName;
            gEdtiorControlMappingList = vEditorControlMappingList;

            // The full list is stored separately from the active tables; the name and index
            // lookups for background, appointment, resource, location list and relations data sets
            // use it, so those tables need no group of their own.
            gPDSTableList = pMainDataSet.PDSTableList;
            gActivePDSTableList = pPDSTableList;

            // Layout is suspended for the whole build, so adding many items doesn't trigger a
            // relayout after each one. Both are resumed after the saved layout is applied, in the
            // reverse order.
            dataLayoutControl1.SuspendLayout();
            this.SuspendLayout();
            // pPDSTableList itself must not be null, since foreach needs a list. Each table's
            // group, binding source and controls are complete before the next table starts.
            foreach (BRAVEBEX.Proteus.Data.Data.PDSTable vPDSTable in gActivePDSTableList)
            {
                if (vPDSTable != null)
                {
                    DevExpress.XtraLayout.LayoutControlGroup vPDSTableGroup = new DevExpress.XtraLayout.LayoutControlGroup();
                    // Group names follow 'LayoutGroup_' + table name, e.g. 'LayoutGroup_Orders'.
                    // Saved layouts and '_Properties:' definitions address items by such names, so
                    // changing the pattern stops existing layout files from finding the group.
                    vPDSTableGroup.Name = String.Format("LayoutGroup_{0}", vPDSTable.Name);
                    vPDSTableGroup.CustomizationFormText = vPDSTable.Name;
                    vPDSTableGroup.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
                    vPDSTableGroup.ExpandButtonVisible = true;
                    vPDSTableGroup.Text = vPDSTable.Name;

                    DevExpress.XtraEditors.DataNavigator vDataNavigator = new DevExpress.XtraEditors.DataNavigator();
                    vDataNavigator.Name = String.Format("dataNavigator_{0}", vPDSTable.Name);
                    vDataNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(vDataNavigator_ButtonClick);

                    Boolean vAllowGridDeleteGroups = false;
                    // Insert and delete rights come from the workspace data set at the table's
                    // index. A null group list means nobody gets them.
                    BRAVEBEX.Proteus.Configuration.Data.ProteusDataSet vProteusDataSet = Workspace.DataSets.Find(vPDSTable.ProteusDataSetIndex);
                    if (vProteusDataSet.AllowGridDeleteGroups != null)
                        vAllowGridDeleteGroups = BRAVEBEX.Proteus.Configuration.Repository.Current.AccessControl.IsMemberOf(vProteusDataSet.AllowGridDeleteGroups);
                    // The same flag is reused later for grid embedded navigators and tree lists of
                    // this table, so one membership check governs deleting from every control of
                    // the group.
                    vDataNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Remove).Enabled = vAllowGridDeleteGroups;

                    Boolean vAllowGridInsertGroups = false;
                    if (vProteusDataSet.AllowGridInsertGroups != null)
                        vAllowGridInsertGroups = BRAVEBEX.Proteus.Configuration.Repository.Current.AccessControl.IsMemberOf(vProteusDataSet.AllowGridInsertGroups);
                    // Like the delete flag, this one also enables appending in the grids and tree
                    // lists of the same table.
                    vDataNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Append).Enabled = vAllowGridInsertGroups;

                    Boolean vHasImageControl = false;

                    // Built before the column loop, so every automatic editor and every mapping
                    // control of this table shares one source.
                    QSBindingSource vQSBindingSource = FindOrCreateBindingSource(vPDSTable, pActiveFilterStringList);

                    vDataNavigator.DataSource = vQSBindingSource;
                    // Using the layout control as style controller gives the navigator the same
                    // look as the editors around it.
                    vDataNavigator.StyleController = dataLayoutControl1;
                    vDataNavigator.Text = vDataNavigator.Name;
                    vDataNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.Center;
                    // The navigator fills {0} with the current record and {1} with the count, as
                    // in 'Orders 3 of 12'.
                    vDataNavigator.TextStringFormat = vPDSTable.Name + " {0} of {1}";
                    // Every change of current row is remembered on the table; see
                    // vQSBindingSource_CurrentChanged.
                    vQSBindingSource.CurrentChanged += new EventHandler(vQSBindingSource_CurrentChanged);

                    // A caption-less label filled with the table's Color sits at the top of the
                    // group, so the user can tell which data set the fields belong to.
                    DevExpress.XtraLayout.LayoutControlItem vGroupAppearanceLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
                    DevExpress.XtraEditors.LabelControl labelPDSColor = new DevExpress.XtraEditors.LabelControl();
                    labelPDSColor.Name = "labelPDSColor_" + vPDSTable.Name;
                    vGroupAppearanceLayoutControlItem.Name = "layoutLabelPDSColor_" + vPDSTable.Name;
                    vGroupAppearanceLayoutControlItem.CustomizationFormText = vPDSTable.Name + "_DataSetColor";
                    vGroupAppearanceLayoutControlItem.Text = "";
                    vGroupAppearanceLayoutControlItem.FillControlToClientArea = true;
                    labelPDSColor.BackColor = vPDSTable.Color;
                    labelPDSColor.Appearance.BorderColor = System.Drawing.Color.Black;
                    labelPDSColor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
                    labelPDSColor.Appearance.Options.UseBorderColor = true;
                    labelPDSColor.ToolTip = "This is the color associated with this DataSet";
                    vGroupAppearanceLayoutControlItem.Control = labelPDSColor;

                    DevExpress.XtraLayout.LayoutControlItem vDataNavigatorLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
                    vDataNavigatorLayoutControlItem.Control = vDataNavigator;
                    // The group's Tag starts as this navigator, but every control built by the
                    // mapping loop below replaces it. After the loop it holds the last control
                    // created for the table. The navigator's own Tag keeps the table.
                    vPDSTableGroup.Tag = vDataNavigator;
                    vDataNavigator.Tag = vPDSTable;
                    vDataNavigatorLayoutControlItem.Name = String.Format("layoutItemDataNavigator_{0}", vPDSTable.Name);
                    vDataNavigatorLayoutControlItem.Text = String.Format("DataNavigator {0}", vPDSTable.Name);
                    vDataNavigatorLayoutControlItem.TextVisible = false;
                    // The swatch is added before the navigator, so both sit at the top of the
                    // group ahead of every column editor and mapping control.
                    vPDSTableGroup.Add(vGroupAppearanceLayoutControlItem);
                    vPDSTableGroup.Add(vDataNavigatorLayoutControlItem);

                    // With no field types configured, no automatic editors are made. Only the
                    // mapping loop below adds controls for this table.
                    int vColumnCount = vPDSTable.Columns.Count;
                    if (String.IsNullOrEmpty(pProteusDataLayout.IncludeTheseFieldTypes))
                        vColumnCount = 0;

                    for (int i = 0; i < vColumnCount; i++)
                    {
                        DataColumn vDataColumn = vPDSTable.Columns[i];
                        String vColumnName = vDataColumn.ColumnName;
                        // Name pattern is table + '_' + column, e.g. 'Orders_Amount'; a factory
                        // editor then becomes 'ctl_Orders_Amount' and its item
                        // 'layoutItem_Orders_Amount', the names a saved layout refers to.
                        String vControlNameToCreate = String.Format("{0}_{1}", vPDSTable.Name, vColumnName);
                        
                        String vControlType = vDefaultControlType;
                        String vFieldAlignment = "";
                        Boolean vExists = false;
                        foreach (BRAVEBEX.Proteus.Configuration.Data.EditorControlMapping vMappingRow in vEditorControlMappingList)
                        {
                            // Only plain field mappings claim a column. Virtual fields (leading
                            // '<') and whole-view types such as grids, tree lists, maps and gauges
                            // don't, so a column whose only mappings are of those kinds still gets
                            // an automatic editor. The field name is compared up to its first '/',
                            // ignoring case, so 'Amount/Total' claims column AMOUNT.
                            if (vMappingRow.FieldName != null && !vMappingRow.FieldName.StartsWith("<")
                                && vMappingRow.DataSetName.ToUpper() == vPDSTable.Name.ToUpper()
                                && vMappingRow.FieldName.Split("/".ToCharArray())[0].ToUpper() == vColumnName.ToUpper()
                                && vMappingRow.ControlType.ToUpper().Contains("GAUGE") == false
                                && vMappingRow.ControlType.ToUpper() != "GRID"
                                && vMappingRow.ControlType.ToUpper() != "TREELIST"
                                && vMappingRow.ControlType.ToUpper() != "RICHEDITCONTROL"
                                && vMappingRow.ControlType.ToUpper() != "PIVOTCHART"
                                && vMappingRow.ControlType.ToUpper()!= "BROWSER"
                                && vMappingRow.ControlType.ToUpper() != "MAP"
                                && vMappingRow.ControlType.ToUpper() != "TILEVIEW"
                                && vMappingRow.ControlType.ToUpper() != "OVERLAY"
                                )
                            {
                                vExists = true;
                                vControlType = vMappingRow.ControlType;
                                if (!String.IsNullOrEmpty(vMappingRow.ControlAttributes)) vFieldAlignment = vMappingRow.ControlAttributes;
                                break;
                            }
                        }

                        // A column claimed by a mapping is skipped here. The mapping loop below
                        // builds its control from the same mapping.
                        if (!vExists)
                        {
                            // Only include columns matching Field Types given.
                            // First determine FieldType.
                            String vFieldType = "";
                            // The column's own category is lower-cased through its enum name, e.g.
                            // QSColumnDataType.HiddenColumn gives 'hiddencolumn'. Hidden columns
                            // are therefore only included when IncludeTheseFieldTypes contains
                            // that text, and then go to the hidden items below.
                            if (vPDSTable.Columns[i] is BRAVEBEX.Proteus.Data.Data.QSDataColumn)
                                vFieldType = ((BRAVEBEX.Proteus.Data.Data.QSDataColumn)vPDSTable.Columns[i]).ColumnDataType.ToString().ToLower();
                            else
                                vFieldType = "sql";

                            // The type is matched as a substring of the lower-cased list, so any
                            // entry containing the type name includes it. Columns that are not
                            // QSDataColumns count as 'sql'.
                            if (pProteusDataLayout.IncludeTheseFieldTypes.ToLower().IndexOf(vFieldType) < 0)
                                continue;

                            // Starts empty; only the default case below sets an alignment. A
                            // Decimal column therefore gets a right-aligned TEXTEDIT, while a
                            // DateTime column gets a DATEEDIT with no alignment.
                            vFieldAlignment = "";
                            // Array types report their names with brackets, so 'Byte[]' and
                            // 'Double[]' match byte and double arrays. Numbers and every other
                            // type fall to the default, a right-aligned text editor.
                            switch (vPDSTable.Columns[i].DataType.Name)
                            {
                                case "String":
                                    vControlType = vDefaultControlType;
                                    break;
                                case "DateTime":
                                    vControlType = "DATEEDIT";
                                    break;
                                case "Boolean":
                                    vControlType = "CHECKEDIT";
                                    break;
                                case "Byte[]":
                                    vControlType = "PICTUREEDIT";
                                    break;
                                case "Double[]":
                                    vControlType = "SPARKLINE";
                                    break;
                                default:
                                    vControlType = "TEXTEDIT";
                                    vFieldAlignment = "RIGHT";
                                    break;
                            }
                        }
                        else
                            continue;

                        // The factory picks the concrete control from the type string, the
                        // column's .NET type and the alignment. The result is typed as Control;
                        // the steps below test it for BaseEdit before binding or styling it, and
                        // for null before tagging it.
                        Control vControl = BRAVEBEX.Proteus.Controls.CreateControls.CreateBaseControlFromStringDef(
                            vControlType,
                            vPDSTable.Columns[i].DataType,
                            vFieldAlignment,
                            vControlNameToCreate,
                            "",
                            null,
                            pImageList_GUI);
                        
                        // Stays empty here, so item names are just 'layoutItem_' plus the control
                        // name, e.g. 'layoutItem_Orders_Amount'.
                        String vLayoutItemFormatString = "";
                        if (vControlType.ToUpper() == "PICTUREEDIT" && !String.IsNullOrEmpty(vFieldAlignment)) vHasImageControl = true;

                        DevExpress.XtraLayout.LayoutControlItem vLayoutItemControl = new DevExpress.XtraLayout.LayoutControlItem();
                        vLayoutItemControl.Control = vControl;
                        vLayoutItemControl.ShowInCustomizationForm = true;
                        vLayoutItemControl.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.Enable;
                        vLayoutItemControl.Name = String.Format("layoutItem_{0}", vLayoutItemFormatString + vControlNameToCreate); 
                        vLayoutItemControl.CustomizationFormText = vLayoutItemFormatString + vControlNameToCreate;  
                        // Starting size of 486x24 with a 93x13 caption area; a restored layout
                        // file can change both.
                        vLayoutItemControl.Size = new System.Drawing.Size(486, 24);
                        vLayoutItemControl.TextSize = new System.Drawing.Size(93, 13);
                        vLayoutItemControl.Owner = dataLayoutControl1;
                        vLayoutItemControl.Parent = vPDSTableGroup;
                        // The item keeps the plain column name, e.g. 'Amount', while the control's
                        // Tag is set to this item further down.
                        vLayoutItemControl.Tag = vColumnName;

                        // Only editors get data and Enabled bindings; other controls from the
                        // factory are added unbound.
                        if (vControl is DevExpress.XtraEditors.BaseEdit && !vHasImageControl)
                        {
                            // formattingEnabled is true, so values go through the binding's type
                            // conversion between column and EditValue; with the default update
                            // mode the value is written back on validation.
                            vControl.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", vQSBindingSource, vColumnName, true));
                            // DataSourceUpdateMode.Never means the Enabled state is only read from
                            // the source and never written back into it.
                            System.Windows.Forms.Binding vEnableBinding = new System.Windows.Forms.Binding("Enabled", vQSBindingSource, null, false, System.Windows.Forms.DataSourceUpdateMode.Never);
                            vEnableBinding.Format += new ConvertEventHandler(vEnableBinding_Format);
                            vControl.DataBindings.Add(vEnableBinding);
                            vControl.Size = new System.Drawing.Size(131, 20);
                        }

                        if (vControl is DevExpress.XtraEditors.BaseEdit)
                        {
                            // A column marked ReadOnly gives an editor that is both read-only and
                            // disabled. The 'ctl_' prefix is the same one editors built from
                            // mappings get.
                            vControl.Name = String.Format("ctl_{0}", vControlNameToCreate);
                            ((DevExpress.XtraEditors.BaseEdit)vControl).Properties.ReadOnly = vDataColumn.ReadOnly;
                            vControl.Enabled = !vDataColumn.ReadOnly;

                            ((DevExpress.XtraEditors.BaseEdit)vControl).StyleController = dataLayoutControl1;
                        }

                        // UpdateLayoutCaptionsAndToolTips finds the layout item through this Tag.
                        if (vControl != null) vControl.Tag = vLayoutItemControl;

                        // Check if column is hidden...
                        if (vPDSTable.Columns[i] is BRAVEBEX.Proteus.Data.Data.QSDataColumn)
                        {
                            BRAVEBEX.Proteus.Data.Data.QSDataColumn vQSDataColumn = (BRAVEBEX.Proteus.Data.Data.QSDataColumn)vPDSTable.Columns[i];
                            // Hidden columns still get an editor, but it sits among the hidden
                            // items, reachable only from customization.
                            if (vQSDataColumn.ColumnDataType != BRAVEBEX.Proteus.Data.Data.QSColumnDataType.HiddenColumn)
                                vPDSTableGroup.Add(vLayoutItemControl);
                            else
                                dataLayoutControl1.AddToHiddenItems(vLayoutItemControl);
                        }
                        else
                            vPDSTableGroup.Add(vLayoutItemControl);


                    }

                    // Now, process EditorControlMapping items...
                    foreach (BRAVEBEX.Proteus.Configuration.Data.EditorControlMapping vEditorControlMapping in vEditorControlMappingList)
                    {
                        // Every mapping for this data set builds a control, with names compared
                        // ignoring case. This includes the plain field mappings that made the
                        // column loop skip a column.
                        if (vEditorControlMapping.DataSetName.ToUpper() == vPDSTable.Name.ToUpper())
                        {
                            Object vEntityObject = null;
                            // Field-dependent settings start empty. A mapping without a field name
                            // therefore leaves vEvaluateOnChange empty, so its spreadsheet, button
                            // or factory editor runs no change expression even when
                            // EvaluateOnChange is set on the mapping.
                            String vControlType = vEditorControlMapping.ControlType;
                            String vColumnName = "";
                            String vColumnAttributes = "";
                            String vEvaluateOnChange = "";
                            // A mapping without a field name builds with an empty column name, so
                            // its names end in '_'. Some branches trim that below.
                            if (!String.IsNullOrEmpty(vEditorControlMapping.FieldName))
                            {
                                vColumnName = vEditorControlMapping.FieldName;
                                vColumnAttributes = vEditorControlMapping.EntityID;
                                vEvaluateOnChange = vEditorControlMapping.EvaluateOnChange;
                            }

                            // Virtual fields are written with a leading '<' and name no column.
                            // Several branches below leave them unbound.
                            Boolean vIsVirtualField = vColumnName.StartsWith("<");
                            String vControlNameToCreate = vPDSTable.Name + "_" + vColumnName;

                            // Matched with Contains, so any type containing GAUGE in any case
                            // lands here. The full type string goes to the factory, which may
                            // return null, in which case nothing is added to the group.
                            if (vControlType.ToUpper().Contains("GAUGE"))
                            {
                                DevExpress.XtraGauges.Win.GaugeControl vGaugeControl = BRAVEBEX.Proteus.Util.GeneralUtil.CreateGaugeControl(vControlType, vEditorControlMapping.ControlAttributes, vControlNameToCreate, vQSBindingSource, vColumnName);
                                if (vGaugeControl != null)
                                {
                                    DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemGauge = new DevExpress.XtraLayout.LayoutControlItem();
                                    vLayoutControlItemGauge.Control = vGaugeControl;
                                    vLayoutControlItemGauge.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                                    vEntityObject = vGaugeControl;
                                    vLayoutControlItemGauge.TextLocation = DevExpress.Utils.Locations.Top;
                                    vPDSTableGroup.Tag = vGaugeControl;
                                    // 'Circular' and 'State' are dropped from the item name, so
                                    // 'CircularGauge' on Orders_Speed gives
                                    // 'layoutItemGauge_Orders_Speed'.
                                    String vShortName = vControlType.Replace("Circular","").Replace("State","");
                                    vLayoutControlItemGauge.Name = String.Format("layoutItem{0}_{1}", vShortName, vControlNameToCreate);
                                    // The item text keeps the full type, e.g.
                                    // 'CircularGauge_Orders_Speed', while the item name uses the
                                    // shortened one.
                                    vLayoutControlItemGauge.Text = String.Format("{0}_{1}", vControlType, vControlNameToCreate);
                                    vPDSTableGroup.Add(vLayoutControlItemGauge);
                                }
                            }
                            else if(vControlType.ToUpper()=="TEXTPROCESSOR")
                            {
                                BRAVEBEX.Proteus.Configuration.Editors.QSRichTextControl vQSRichTextControl = 
                                    BRAVEBEX.Proteus.Util.GeneralUtil.CreateQSRichTextControl(vColumnName, vQSBindingSource, vEditorControlMapping.ControlAttributes);
                                if (vQSRichTextControl != null)
                                {
                                    // These names become control and layout item names, which
                                    // saved layouts use to find items again. The same field must
                                    // therefore always give the same stripped name.
                                    vControlNameToCreate = vControlNameToCreate.Replace("{", "").Replace("}", "");
                                    vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");
                                    // For a field '{Notes}' on Orders, the raw name
                                    // 'Orders_{Notes}' loses its braces, giving control
                                    // 'RichEditControl_Orders_Notes' and item
                                    // 'layoutItemRichEditControl_Orders_Notes'.
                                    vQSRichTextControl.Name = String.Format("RichEditControl_{0}", vControlNameToCreate);
                                    DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemRichEditControl = new DevExpress.XtraLayout.LayoutControlItem();
                                    vLayoutControlItemRichEditControl.Control = vQSRichTextControl;
                                    vEntityObject = vQSRichTextControl;
                                    vLayoutControlItemRichEditControl.TextLocation = DevExpress.Utils.Locations.Top;
                                    vPDSTableGroup.Tag = vQSRichTextControl;
                                    vLayoutControlItemRichEditControl.Name = String.Format("layoutItemRichEditControl_{0}", vControlNameToCreate);
                                    // Only argument {1} appears in the format, so the text reads
                                    // e.g. "Text Editor 'Orders_Notes'" and the type passed as {0}
                                    // does not show.
                                    vLayoutControlItemRichEditControl.Text = String.Format("Text Editor '{1}'", vControlType, vControlNameToCreate);
                                    vLayoutControlItemRichEditControl.TextVisible = false;
                                    vPDSTableGroup.Add(vLayoutControlItemRichEditControl);
                                }
                            }
                            else if(vControlType.ToUpper()=="RTFVIEWER")
                            {
                                BRAVEBEX.Proteus.Configuration.Editors.QSRtfViewerControl vQSRtfViewerControl =
                                    BRAVEBEX.Proteus.Util.GeneralUtil.CreateQSRtfViewerControl(vColumnName, vQSBindingSource, vEditorControlMapping.ControlAttributes);
                                if (vQSRtfViewerControl != null)
                                {
                                    vControlNameToCreate = vControlNameToCreate.Replace("{", "").Replace("}", "");
                                    vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");
                                    vQSRtfViewerControl.Name = String.Format("RtfViewer_{0}", vControlNameToCreate);
                                    // Unlike the rich text branch, the viewer's own Tag is set,
                                    // and it holds the table's binding source rather than a layout
                                    // item.
                                    vQSRtfViewerControl.Tag = vQSBindingSource;
                                    DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemRtfViewer = new DevExpress.XtraLayout.LayoutControlItem();
                                    vLayoutControlItemRtfViewer.Control = vQSRtfViewerControl;
                                    vEntityObject = vQSRtfViewerControl;
                                    vLayoutControlItemRtfViewer.TextLocation = DevExpress.Utils.Locations.Top;
                                    vPDSTableGroup.Tag = vQSRtfViewerControl;
                                    vLayoutControlItemRtfViewer.Name = String.Format("layoutItemRtfViewer_{0}", vControlNameToCreate);
                                    vLayoutControlItemRtfViewer.Text = String.Format("Rtf Viewer '{1}'", vControlType, vControlNameToCreate);
                                    vLayoutControlItemRtfViewer.TextVisible = false;
                                    vPDSTableGroup.Add(vLayoutControlItemRtfViewer);
                                }
                            }
                            else if (vControlType.ToUpper() == "DASHBOARD")
                            {
                                // A new empty dashboard is created each time; only its data
                                // sources are filled here, and its edit button follows AllowEdit
                                // as read at this point.
                                BRAVEBEX.Proteus.Configuration.Editors.QSDashboardControl vQSDashboardControl = new BRAVEBEX.Proteus.Configuration.Editors.QSDashboardControl();
                                vQSDashboardControl.Dashboard = new DevExpress.DashboardCommon.Dashboard();
                                vQSDashboardControl.EditButtonVisibility = AllowEdit;
                                List<String> vTableNames = new List<string>();
                                // Checked on the unstripped name, before the brackets are removed
                                // below. With <DATASET> in the field, the dashboard gets only this
                                // table; otherwise every non-null active table becomes one of its
                                // data sources.
                                if (vControlNameToCreate.Contains("<DATASET>"))
                                {
                                    // For <DATASET> the object source is looked up again by name
                                    // in the full table list rather than taken from vPDSTable, and
                                    // is named after the table.
                                    vQSDashboardControl.Dashboard.DataSources.Add(new DevExpress.DashboardCommon.DashboardObjectDataSource(vPDSTable.Name, gPDSTableList.GetPDSTableByName(vPDSTable.Name)));
                                    vTableNames.Add(vPDSTable.Name);
                                }
                                else
                                {
                                    foreach (BRAVEBEX.Proteus.Data.Data.PDSTable vTable in gActivePDSTableList)
                                    {
                                        if (vTable != null)
                                        {
                                            vQSDashboardControl.Dashboard.DataSources.Add(
                                                new DevExpress.DashboardCommon.DashboardObjectDataSource(vTable.Name, vTable)
                                                );
                                            vTableNames.Add(vTable.Name);
                                        }
                                    }
                                }
                                // The names list mirrors the sources added above in the same
                                // order, e.g. just 'Orders' for <DATASET>, or every non-null
                                // active table name otherwise.
                                vQSDashboardControl.TableNames = vTableNames;

                                vControlNameToCreate = vControlNameToCreate.Replace("{", "").Replace("}", "");
                                // <DATASET> is removed as a whole before the single brackets;
                                // otherwise the word would stay in the name. 'Orders_<DATASET>'
                                // becomes 'Orders_', not 'Orders_DATASET'.
                                vControlNameToCreate = vControlNameToCreate.Replace("<DATASET>", "");
                                vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");
                                vQSDashboardControl.Name = String.Format("Dashboard_{0}", vControlNameToCreate);
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemDashboard = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemDashboard.Control = vQSDashboardControl;
                                // Item and dashboard point at each other through Tag, the same
                                // two-way link the graph branches use.
                                // UpdateLayoutCaptionsAndToolTips doesn't treat it as a mapped
                                // editor, since its name doesn't start with 'ctl_'.
                                vLayoutControlItemDashboard.Tag = vQSDashboardControl;
                                vQSDashboardControl.Tag = vLayoutControlItemDashboard;
                                vEntityObject = vQSDashboardControl;
                                vLayoutControlItemDashboard.TextLocation = DevExpress.Utils.Locations.Top;
                                vPDSTableGroup.Tag = vQSDashboardControl;
                                vLayoutControlItemDashboard.Name = String.Format("layoutItemDashboard_{0}", vControlNameToCreate);
                                vLayoutControlItemDashboard.Text = String.Format("{0}_{1}", vControlType, vControlNameToCreate);
                                vPDSTableGroup.Add(vLayoutControlItemDashboard);
                            }
                            else if (vControlType.ToUpper() == "GRAPH")
                            {
                                // Formatting is split on '|', with index 1 as the timeline
                                // annotation type and index 2 as the data point flag. The padding
                                // keeps the index in range. Null gives '|', so index 1 is empty.
                                // 'X|Range' gives 'X|Range|', so index 1 is 'Range'.
                                String vTimelineAnnotationType = (vEditorControlMapping.ControlFormatting + "|").Split("|".ToCharArray())[1];
                                // 'X|Range|true' plus '||' splits to ['X', 'Range', 'true', '',
                                // ''], so index 2 is 'true'. 'X' alone gives ['X', '', ''], and
                                // the flag falls back to false.
                                String vDataPointAnnotation = (vEditorControlMapping.ControlFormatting + "||").Split("|".ToCharArray())[2];
                                Boolean vShowDataPointAnnotation = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vDataPointAnnotation, false);
                                DataTable vTimeRangeAnnotationDataTable = null;
                                // The annotation table is fetched only when a timeline type is
                                // named; otherwise null goes to the factory together with the
                                // empty type.
                                if (!String.IsNullOrEmpty(vTimelineAnnotationType)) 
                                    vTimeRangeAnnotationDataTable = Workspace.TimeRangeAnnotations.GetAnnotationsDataTable();
                                Boolean vUseAllData = false;
                                // Either the field name or the formatting starting with <DATASET>
                                // turns vUseAllData on.
                                if (vColumnName.StartsWith("<DATASET>") || (vEditorControlMapping.ControlFormatting != null && vEditorControlMapping.ControlFormatting.StartsWith("<DATASET>")))
                                    vUseAllData = true;

                                try
                                {
                                    // Any exception from building the graph is logged with the raw
                                    // control name and swallowed; the group then gets no graph
                                    // item and vEntityObject stays null.
                                    BRAVEBEX.Proteus.Configuration.Editors.QSGraphControl vQSGraphControl = 
                                        BRAVEBEX.Proteus.Util.GeneralUtil.CreateQSGraphControl(vEditorControlMapping?.ControlAttributes, 
                                        vQSBindingSource, 
                                        vColumnName, 
                                        vTimeRangeAnnotationDataTable, 
                                        vTimelineAnnotationType, 
                                        vShowDataPointAnnotation,
                                        vUseAllData);

                                    if (vQSGraphControl != null)
                                    {
                                        vControlNameToCreate = vControlNameToCreate.Replace("{", "").Replace("}", "");
                                        vControlNameToCreate = vControlNameToCreate.Replace("<DATASET>", "");
                                        vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");
                                        // The trailing '_' is kept here: field '<DATASET>' on
                                        // Orders gives 'Orders_<DATASET>', then 'Orders_', so the
                                        // control is 'Graph_Orders_' and the item
                                        // 'layoutItemGraph_Orders_'.
                                        vQSGraphControl.Name = String.Format("Graph_{0}", vControlNameToCreate);
                                        DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemGraph = new DevExpress.XtraLayout.LayoutControlItem();
                                        vLayoutControlItemGraph.Control = vQSGraphControl;
                                        vLayoutControlItemGraph.Tag = vQSGraphControl;
                                        vQSGraphControl.Tag = vLayoutControlItemGraph;
                                        vEntityObject = vQSGraphControl;
                                        vLayoutControlItemGraph.TextLocation = DevExpress.Utils.Locations.Top;
                                        vPDSTableGroup.Tag = vQSGraphControl;
                                        vLayoutControlItemGraph.Name = String.Format("layoutItemGraph_{0}", vControlNameToCreate);
                                        vLayoutControlItemGraph.Text = String.Format("{0}_{1}", vControlType, vControlNameToCreate);
                                        vPDSTableGroup.Add(vLayoutControlItemGraph);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error when creating Graph Control (" + vControlNameToCreate + ")", exc);
                                }
                            }
                            else if (vControlType.ToUpper() == "TABLEGRAPH")
                            {
                                String vTimelineAnnotationType = (vEditorControlMapping.ControlFormatting + "|").Split("|".ToCharArray())[1];
                                String vDataPointAnnotation = (vEditorControlMapping.ControlFormatting + "||").Split("|".ToCharArray())[2];
                                Boolean vShowDataPointAnnotation = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vDataPointAnnotation, false);
                                DataTable vTimeRangeAnnotationDataTable = null;
                                if (!String.IsNullOrEmpty(vTimelineAnnotationType)) 
                                    vTimeRangeAnnotationDataTable = Workspace.TimeRangeAnnotations.GetAnnotationsDataTable();
                                // Same rule as the GRAPH branch, written as one expression: a
                                // field or formatting beginning with <DATASET> sets vUseAllData.
                                Boolean vUseAllData = vColumnName.StartsWith("<DATASET>") || (vEditorControlMapping.ControlFormatting != null && vEditorControlMapping.ControlFormatting.StartsWith("<DATASET>"));

                                try
                                {
                                    BRAVEBEX.Proteus.Configuration.Editors.ChartWithTable vQSGraphControl =
                                        BRAVEBEX.Proteus.Util.GeneralUtil.CreateTableGraphControl(vEditorControlMapping.ControlAttributes, vQSBindingSource, vColumnName, vTimeRangeAnnotationDataTable, vTimelineAnnotationType, vShowDataPointAnnotation, vUseAllData);

                                    if (vQSGraphControl != null)
                                    {
                                        vControlNameToCreate = vControlNameToCreate.Replace("{", "").Replace("}", "");
                                        vControlNameToCreate = vControlNameToCreate.Replace("<DATASET>", "");
                                        vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");
                                        // Names use the 'Graph_' and 'layoutItemGraph_' prefixes,
                                        // the same as the GRAPH branch; only the factory, the
                                        // control class and the log text differ.
                                        vQSGraphControl.Name = String.Format("Graph_{0}", vControlNameToCreate);
                                        DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemGraph = new DevExpress.XtraLayout.LayoutControlItem();
                                        vLayoutControlItemGraph.Control = vQSGraphControl;
                                        vLayoutControlItemGraph.Tag = vQSGraphControl;
                                        vQSGraphControl.Tag = vLayoutControlItemGraph;
                                        vEntityObject = vQSGraphControl;
                                        vLayoutControlItemGraph.TextLocation = DevExpress.Utils.Locations.Top;
                                        vPDSTableGroup.Tag = vQSGraphControl;
                                        vLayoutControlItemGraph.Name = String.Format("layoutItemGraph_{0}", vControlNameToCreate);
                                        vLayoutControlItemGraph.Text = String.Format("{0}_{1}", vControlType, vControlNameToCreate);
                                        vPDSTableGroup.Add(vLayoutControlItemGraph);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error when creating TableGraph Control (" + vControlNameToCreate + ")", exc);
                                }
                            }
                            else if (vControlType.ToUpper() == "GRID")
                            {

                                // The grid receives the GUI images, the data set's group summary
                                // items, the mapping's formatting, the group style string given to
                                // Init and the table itself.
                                QSGridUserControl vQSGridUserControl = new QSGridUserControl(
                                    gImageList_GUI, 
                                    vProteusDataSet.GroupSummaryItems, 
                                    vEditorControlMapping.ControlFormatting,
                                    pGroupStyleDefinitionString,
                                    vPDSTable);
                                // Both the user control and its inner GridControl carry the table.
                                // GridControl_MouseDoubleClick reads the inner one and returns
                                // early when its Tag isn't a table.
                                vQSGridUserControl.Tag = vPDSTable;
                                vQSGridUserControl.GridControl.Tag = vPDSTable;
                                // Loading and saving a layout by double-click is only offered to
                                // users with edit rights.
                                if (AllowEdit) vQSGridUserControl.GridControl.MouseDoubleClick += new MouseEventHandler(GridControl_MouseDoubleClick);
                                if (!String.IsNullOrEmpty(vEditorControlMapping.EvaluateOnChange))
                                {
                                    // Both a layout change and a new focused row re-run the
                                    // expressions. Each handler captures its own mapping, since a
                                    // foreach variable is fresh per iteration in C# 5 and later.
                                    vQSGridUserControl.GridView.Layout += (s, e) =>
                                    {
                                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vEditorControlMapping.EvaluateOnChange);
                                    };
                                    vQSGridUserControl.GridView.FocusedRowObjectChanged += (s, e) =>
                                    {
                                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vEditorControlMapping.EvaluateOnChange);
                                    };
                                }

                                // The embedded navigator follows the same insert and delete rights
                                // as the table's own navigator above.
                                vQSGridUserControl.GridControl.EmbeddedNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Remove).Enabled = vAllowGridDeleteGroups;
                                vQSGridUserControl.GridControl.EmbeddedNavigator.Buttons.ButtonByButtonType(DevExpress.XtraEditors.NavigatorButtonType.Append).Enabled = vAllowGridInsertGroups;
                                // Reads e.g. 'Orders: 3 of 12', with a colon, unlike the table
                                // navigator's 'Orders 3 of 12'.
                                vQSGridUserControl.GridControl.EmbeddedNavigator.TextStringFormat = vPDSTable.Name + ": {0} of {1}";

                                // Disable the ChildGrid of ChildGrid
                                vQSGridUserControl.GetGridView().OptionsDetail.EnableMasterViewMode = false;
                                
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemGrid.Control = vQSGridUserControl;
                                vLayoutControlItemGrid.Tag = vQSGridUserControl;
                                vEntityObject = vQSGridUserControl;
                                vLayoutControlItemGrid.TextLocation = DevExpress.Utils.Locations.Top;
                                String vControlName = vPDSTable.Name;
                                // A virtual field grid gets no data source here. It is named after
                                // the field without brackets, so '<Summary>' gives 'Grid_Summary'.
                                if (!vIsVirtualField)
                                {
                                    vQSGridUserControl.GridControl.DataSource = vQSBindingSource;
                                    vControlName = vControlNameToCreate;
                                    // A mapping without a field name leaves a trailing underscore:
                                    // table 'Orders' gives 'Orders_', trimmed here to 'Orders'.
                                    if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                }
                                else
                                    vControlName = vColumnName.Replace("<", "").Replace(">", "");
                                vPDSTableGroup.Tag = vQSGridUserControl;
                                // A mapping with field 'Lines' on Orders gives 'Grid_Orders_Lines'
                                // and item 'layoutItemGrid_Orders_Lines'; a field-less mapping
                                // gives 'Grid_Orders'.
                                vQSGridUserControl.Name = String.Format("Grid_{0}", vControlName);
                                vLayoutControlItemGrid.Name = String.Format("layoutItemGrid_{0}", vControlName);
                                vLayoutControlItemGrid.Text = String.Format("Grid {0}", vControlName);
                                vLayoutControlItemGrid.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemGrid);
                            }
                            else if (vControlType.ToUpper() == "TILEVIEW")
                            {
                                // Starts as the table name, which is what the catch logs if the
                                // failure happens before the final name is chosen below.
                                String vControlName = vPDSTable.Name;
                                try
                                {
                                    BRAVEBEX.Proteus.Configuration.Editors.QSTileViewControl vQSTileViewControl = new BRAVEBEX.Proteus.Configuration.Editors.QSTileViewControl();
                                    vQSTileViewControl.ImageList = gImageList_GUI;
                                    DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemTileView = new DevExpress.XtraLayout.LayoutControlItem();
                                    vLayoutControlItemTileView.Control = vQSTileViewControl;
                                    vLayoutControlItemTileView.Tag = vQSTileViewControl;
                                    vEntityObject = vQSTileViewControl;
                                    vLayoutControlItemTileView.TextLocation = DevExpress.Utils.Locations.Top;
                                    if (!vIsVirtualField)
                                    {
                                        vQSTileViewControl.GridControl.DataSource = vQSBindingSource;
                                        vControlName = vControlNameToCreate;
                                        if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                    }
                                    else
                                        vControlName = vColumnName.Replace("<", "").Replace(">", "");

                                    // Attributes must be XML when present: LoadXml throws on
                                    // anything else, the catch logs it, and the tile view is never
                                    // added to the group. Null attributes leave an empty document
                                    // for the value lookups.
                                    System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                    if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);
                                    String vDefTextTop = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cDefTextTop");
                                    String vDefTextBottom = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cDefTextBottom");
                                    // Both tile texts pass through ReplaceFields before setup, so
                                    // field references in the XML values are resolved once, at
                                    // build time.
                                    vQSTileViewControl.SetupTileView(
                                        BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vDefTextTop),
                                        BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vDefTextBottom));

                                    vPDSTableGroup.Tag = vQSTileViewControl;
                                    vQSTileViewControl.Name = String.Format("TileView_{0}", vControlName);
                                    vLayoutControlItemTileView.Name = String.Format("layoutItemTileView_{0}", vControlName);
                                    vLayoutControlItemTileView.Text = String.Format("TileView {0}", vControlName);
                                    vLayoutControlItemTileView.TextVisible = true;
                                    vPDSTableGroup.Add(vLayoutControlItemTileView);
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when creating TileView Control: {0}.  Message: {1}", vControlName, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                            }
                            else if(vControlType.ToUpper()=="PIVOTCHART")
                            {
                                PivotChartControl vPivotChartControl = new PivotChartControl();
                                vPivotChartControl.PDSTableList = gPDSTableList;
                                vPivotChartControl.Workspace = Workspace;

                                // 'HEADER=FALSE' anywhere in the formatting, in any case, hides
                                // the header panel.
                                if (vEditorControlMapping.ControlFormatting != null && vEditorControlMapping.ControlFormatting.ToUpper().Contains("HEADER=FALSE"))
                                    vPivotChartControl.HideHeaderPanel();

                                // No underscore separates table and field here: '<Sales>' on
                                // Orders gives 'PivotChart_OrdersSales', and a field-less mapping
                                // gives 'PivotChart_Orders'.
                                String vControlName = vPDSTable.Name + vColumnName.Replace("<", "").Replace(">", "");
                                vPivotChartControl.Name = String.Format("PivotChart_{0}", vControlName);
                                vPivotChartControl.Tag = vPDSTable;
                                // The mapping's EvaluateOnChange becomes the pivot chart's
                                // double-click expression rather than a change handler.
                                vPivotChartControl.DoubleClickExpression = vEditorControlMapping.EvaluateOnChange;
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemPivotChart = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemPivotChart.Control = vPivotChartControl;
                                vLayoutControlItemPivotChart.Tag = vPivotChartControl;
                                vLayoutControlItemPivotChart.TextLocation = DevExpress.Utils.Locations.Top;
                                vPivotChartControl.PivotGridControl.DataSource = vQSBindingSource;
                                vPivotChartControl.PivotGridControl.PDSTable = vQSBindingSource.PDSTable;
                                vPivotChartControl.SetFieldList(true);
                                vPDSTableGroup.Tag = vPivotChartControl;
                                vEntityObject = vPivotChartControl;
                                vLayoutControlItemPivotChart.Name = String.Format("layoutItemPivotChart_{0}", vControlName);
                                vLayoutControlItemPivotChart.Text = String.Format("PivotChart {0}", vControlName);
                                vLayoutControlItemPivotChart.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemPivotChart);
                            }
                            else if(vControlType.ToUpper()=="TREELIST")
                            {
                                BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl vQSTreeListControl = new BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl(gImageList_GUI);
                                vQSTreeListControl.HeaderTextLabel.DoubleClick += new EventHandler(HeaderTextLabel_DoubleClick);
                                String vEntityID = pEntityID;
                                // Named like the pivot chart, table plus bracket-free field with
                                // no underscore, e.g. 'TreeList_OrdersTree' for '<Tree>'. Its Tag
                                // holds the table, which HeaderTextLabel_DoubleClick reads.
                                String vControlName = vPDSTable.Name + vColumnName.Replace("<", "").Replace(">", "");
                                vQSTreeListControl.Name = String.Format("TreeList_{0}", vControlName);
                                vQSTreeListControl.Tag = vPDSTable;
                                // The entity ID here is Init's pEntityID for the whole panel, not
                                // the mapping's own EntityID.
                                vQSTreeListControl.EntityID = vEntityID;

                                
                                if (!String.IsNullOrEmpty(vEditorControlMapping.EvaluateOnChange))
                                {
                                    vQSTreeListControl.GridView.Layout += (s, e) =>
                                    {
                                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vEditorControlMapping.EvaluateOnChange);
                                    };
                                    // Moving focus to another node re-runs the expressions, as the
                                    // focused row does for grids.
                                    vQSTreeListControl.TreeListControl.AfterFocusNode += (s, e) =>
                                    {
                                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vEditorControlMapping.EvaluateOnChange);
                                    };
                                }

                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemTreeList = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemTreeList.Control = vQSTreeListControl;
                                vLayoutControlItemTreeList.Tag = vQSTreeListControl;
                                vEntityObject = vQSTreeListControl;
                                vLayoutControlItemTreeList.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    // The first ';'-separated attribute names the unique-ID
                                    // column, whose data type goes to Init. A missing attribute
                                    // string or an unknown column lands in the catch, and the tree
                                    // list is still added to the group without Init.
                                    String vUniqueIDColumn = vEditorControlMapping.ControlAttributes.Split(";".ToCharArray())[0];
                                    String vUniqueIDColumnDataType = vPDSTable.Columns[vUniqueIDColumn].DataType.ToString();
                                    vQSTreeListControl.Init(vQSBindingSource, vEditorControlMapping.ControlAttributes, vUniqueIDColumnDataType, vAllowGridInsertGroups, vAllowGridDeleteGroups);
                                }
                                catch
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when setting creating TreeList Control: {0}", vQSTreeListControl.Name));
                                }
                                vPDSTableGroup.Tag = vQSTreeListControl;

                                vLayoutControlItemTreeList.Name = String.Format("layoutItemTreeList_{0}", vControlName);
                                vLayoutControlItemTreeList.Text = String.Format("TreeList {0}", vControlName);
                                vLayoutControlItemTreeList.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemTreeList);
                            }
                            else if (vControlType.ToUpper() == "OVERLAY")
                            {
                                BRAVEBEX.Proteus.Configuration.Editors.QSOverlayControl vQSOverlayControl = new BRAVEBEX.Proteus.Configuration.Editors.QSOverlayControl();
                                vQSOverlayControl.Tag = vPDSTable;
                                String vControlName = String.Format("Overlay_{0}", vControlNameToCreate.Replace("<", "").Replace(">", ""));
                                // The prefix is added before the trailing '_' is trimmed, so
                                // 'Overlay_Orders_' gives 'Overlay_Orders'. Map, spreadsheet and
                                // diagram names work the same way.
                                if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                // A virtual field '<Plan>' on Orders gives 'Overlay_Orders_Plan';
                                // the layout item below becomes
                                // 'layoutItemOverlay_Overlay_Orders_Plan', since vControlName
                                // already carries the prefix.
                                vQSOverlayControl.Name = vControlName;
                                if (!String.IsNullOrEmpty(vEditorControlMapping.EvaluateOnChange))
                                {
                                    vQSOverlayControl.AreaOverLayControl.ShapeClicked += (s, e) =>
                                    {
                                        DataRowView vDataViewShape = e.Shape.Data as DataRowView;
                                        // The clicked shape's row is put into the evaluator as
                                        // ShapeData before the expressions run. It is null when
                                        // the shape's data is not a DataRowView. The key is added
                                        // once and overwritten on later clicks.
                                        if (!BRAVEBEX.Proteus.Configuration.Repository.Current.GetEvaluator().Values.ContainsKey("ShapeData"))
                                            BRAVEBEX.Proteus.Configuration.Repository.Current.GetEvaluator().Values.Add("ShapeData", vDataViewShape);
                                        else
                                            BRAVEBEX.Proteus.Configuration.Repository.Current.GetEvaluator().Values["ShapeData"] = vDataViewShape;
                                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vEditorControlMapping.EvaluateOnChange);
                                    };
                                }
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemOverlay = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemOverlay.Control = vQSOverlayControl;
                                vLayoutControlItemOverlay.Tag = vQSOverlayControl;
                                vEntityObject = vQSOverlayControl;
                                vLayoutControlItemOverlay.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    Object vBackgroundBindingSource = null;
                                    System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                    if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);
                                    String vCImageDataSource = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cImageDataSource");
                                    // An unknown or empty image data set name gives a negative
                                    // index, and the overlay is initialised without a background
                                    // source.
                                    int vImageRelationsPDSIndex = gPDSTableList.GetPDSIndexFromName(vCImageDataSource);
                                    if (vImageRelationsPDSIndex >= 0)
                                    {
                                        BRAVEBEX.Proteus.Data.Data.PDSTable vAreaImageDataSource = gPDSTableList.GetPDSTableByIndex(vImageRelationsPDSIndex);
                                        if (vAreaImageDataSource != null)
                                        {
                                            // The background source goes through the same
                                            // FindOrCreateBindingSource as the table's own, so it
                                            // also passes through gQSBindingSourceList and is
                                            // ended by OnBeforeSave.
                                            QSBindingSource vImageRelationsQSBindingSource = FindOrCreateBindingSource(vAreaImageDataSource, pActiveFilterStringList);
                                            vBackgroundBindingSource = vImageRelationsQSBindingSource;
                                        }
                                    }
                                    // The overlay gets GUI images from the repository rather than
                                    // gImageList_GUI, and whether shapes may be updated comes from
                                    // the table's AllowGridUpdate.
                                    vQSOverlayControl.Init(vQSBindingSource, vBackgroundBindingSource, BRAVEBEX.Proteus.Configuration.Repository.Current.GetGUIImages(), vDoc, vPDSTable.AllowGridUpdate);
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when creating Overlay Control: {0}.  Message: {1}", vQSOverlayControl.Name, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                                vPDSTableGroup.Tag = vQSOverlayControl;
                                vLayoutControlItemOverlay.Name = String.Format("layoutItemOverlay_{0}", vControlName);
                                vLayoutControlItemOverlay.Text = String.Format("Overlay {0}", vControlName);
                                vLayoutControlItemOverlay.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemOverlay);
                            }
                            else if (vControlType.ToUpper() == "MAP")
                            {
                                BRAVEBEX.Proteus.Configuration.Editors.QSMapControl vQSMapControl = new BRAVEBEX.Proteus.Configuration.Editors.QSMapControl();
                                vQSMapControl.Tag = vPDSTable;
                                String vControlName = String.Format("Map_{0}", vControlNameToCreate.Replace("<", "").Replace(">", ""));
                                if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                vQSMapControl.Name = vControlName;
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemMap = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemMap.Control = vQSMapControl;
                                vLayoutControlItemMap.Tag = vQSMapControl;
                                vEntityObject = vQSMapControl;
                                vLayoutControlItemMap.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                    if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);
                                    String vBackgroundDataSet = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cBackgroundDataSet");
                                    
                                    // The background data set is looked up by name; a missing one
                                    // leaves vBackgroundUpdateAllowed false below, and whatever
                                    // FindOrCreateBindingSource gives for it is passed to the map
                                    // as the marker source.
                                    BRAVEBEX.Proteus.Data.Data.PDSTable vBackgroundPDSTable = gPDSTableList.GetPDSTableByName(vBackgroundDataSet);
                                    QSBindingSource vMarkerFileBindingSource = FindOrCreateBindingSource(vBackgroundPDSTable, pActiveFilterStringList);

                                    Boolean vPinUpdateAllowed = false;
                                    Boolean vBackgroundUpdateAllowed = false;
                                    if (vPDSTable != null) vPinUpdateAllowed = vPDSTable.AllowGridUpdate;
                                    if (vBackgroundPDSTable != null) vBackgroundUpdateAllowed = vBackgroundPDSTable.AllowGridUpdate;

                                    vQSMapControl.Init(vQSBindingSource, vMarkerFileBindingSource, vDoc, vPinUpdateAllowed, vBackgroundUpdateAllowed, gImageList_GUI);
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when creating Map Control: {0}.  Message: {1}", vQSMapControl.Name, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                                vPDSTableGroup.Tag = vQSMapControl;
                                vLayoutControlItemMap.Name = String.Format("layoutItemMap_{0}", vControlName);
                                vLayoutControlItemMap.Text = String.Format("Map {0}", vControlName);
                                vLayoutControlItemMap.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemMap);
                            }
                            else if (vControlType.ToUpper() == "SPREADSHEET")
                            {

                                Proteus.Tools.QSSpreadsheetControl vQSSpreadsheetControl = new Proteus.Tools.QSSpreadsheetControl();
                                vQSSpreadsheetControl.Workspace = Workspace;
                                vQSSpreadsheetControl.Tag = vPDSTable;
                                String vControlName = String.Format("Spreadsheet_{0}", vControlNameToCreate.Replace("<", "").Replace(">", ""));
                                if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                vQSSpreadsheetControl.Name = vControlName;
                                if (!String.IsNullOrEmpty(vEvaluateOnChange))
                                {
                                    // The expression is handed to the control, which runs it
                                    // through OnSelectionChangeEvent on each selection change, and
                                    // the local copy is cleared once handed over.
                                    vQSSpreadsheetControl.OnSelectionChangeExpression = vEvaluateOnChange;
                                    vQSSpreadsheetControl.SpreadsheetControl.SelectionChanged += (s, e) =>
                                    {
                                        vQSSpreadsheetControl.OnSelectionChangeEvent();
                                    };
                                    vEvaluateOnChange = "";
                                }
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemSpreadsheet = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemSpreadsheet.Control = vQSSpreadsheetControl;
                                vLayoutControlItemSpreadsheet.Tag = vQSSpreadsheetControl;
                                vEntityObject = vQSSpreadsheetControl;
                                vLayoutControlItemSpreadsheet.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                    if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);
                                    // The spreadsheet is initialised with the mapping's EntityID,
                                    // the attribute XML and the full table list rather than only
                                    // this group's table.
                                    vQSSpreadsheetControl.Init(vEditorControlMapping.EntityID, vDoc, gPDSTableList);
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when creating Spreadsheet Control: {0}.  Message: {1}", vQSSpreadsheetControl.Name, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                                vPDSTableGroup.Tag = vQSSpreadsheetControl;
                                vLayoutControlItemSpreadsheet.Name = String.Format("layoutItemSpreadsheet_{0}", vControlName);
                                vLayoutControlItemSpreadsheet.Text = String.Format("Spreadsheet {0}", vControlName);
                                vLayoutControlItemSpreadsheet.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemSpreadsheet);

                            }
                            else if (vControlType.ToUpper() == "DIAGRAM")
                            {

                                Proteus.Tools.QSDiagramControl vQSDiagramControl = new Proteus.Tools.QSDiagramControl();
                                vQSDiagramControl.Tag = vPDSTable;
                                String vControlName = String.Format("Diagram_{0}", vControlNameToCreate.Replace("<", "").Replace(">", ""));
                                if (vControlName.EndsWith("_")) vControlName = vControlName.Substring(0, vControlName.Length - 1);
                                vQSDiagramControl.Name = vControlName;
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemDiagram = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemDiagram.Control = vQSDiagramControl;
                                vLayoutControlItemDiagram.Tag = vQSDiagramControl;
                                vEntityObject = vQSDiagramControl;
                                vLayoutControlItemDiagram.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                    if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);

                                    // The relations table is looked up by name from the
                                    // cRelationsDataSet value and passed to the diagram directly,
                                    // not through a binding source.
                                    String vDataset = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cRelationsDataSet");
                                    BRAVEBEX.Proteus.Data.Data.PDSTable vRelationsTable = gPDSTableList.GetPDSTableByName(vDataset);

                                    vQSDiagramControl.Init(vQSBindingSource, vRelationsTable, vEditorControlMapping.EntityID, vDoc);
                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when creating Diagram Control: {0}.  Message: {1}", vQSDiagramControl.Name, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                                vPDSTableGroup.Tag = vQSDiagramControl;
                                vLayoutControlItemDiagram.Name = String.Format("layoutItemDiagram_{0}", vControlName);
                                vLayoutControlItemDiagram.Text = String.Format("Diagram {0}", vControlName);
                                vLayoutControlItemDiagram.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemDiagram);

                            }
                            else if(vControlType.ToUpper()=="SCHEDULE")
                            {
                                Proteus.Tools.QSScheduleControl vQSScheduleControl = new Proteus.Tools.QSScheduleControl();
                                vQSScheduleControl.Tag = vPDSTable;
                                vQSScheduleControl.Name = String.Format("Schedule_{0}", vControlNameToCreate);
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemSchedule = new DevExpress.XtraLayout.LayoutControlItem();
                                // LoadXml runs outside the try here, so attributes that are not
                                // XML throw out of Init instead of being logged as in the tile
                                // view, overlay, map, spreadsheet and diagram branches.
                                System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
                                if (vEditorControlMapping.ControlAttributes != null) vDoc.LoadXml(vEditorControlMapping.ControlAttributes);

                                vLayoutControlItemSchedule.Control = vQSScheduleControl;
                                vLayoutControlItemSchedule.Tag = vQSScheduleControl;
                                vEntityObject = vQSScheduleControl;
                                vLayoutControlItemSchedule.TextLocation = DevExpress.Utils.Locations.Top;
                                try
                                {
                                    // The final name uses only the table name, replacing the one
                                    // set above, and matches the layout item names below.
                                    vQSScheduleControl.Name = String.Format("Schedule_{0}"
                                        , vPDSTable.Name
                                        );

                                    Object vAppointmentBindingSource = null;
                                    Object vResourceBindingSource = null;
                                    Object vLocationListBindingSource = null;

                                    String vCAppointmentDataSource = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cAppointmentDataSet");
                                    // Each of the three data sets is optional. An unknown name
                                    // leaves its binding source null for Init.
                                    int vAppointmentRelationsPDSIndex = gPDSTableList.GetPDSIndexFromName(vCAppointmentDataSource);
                                    
                                    if (vAppointmentRelationsPDSIndex >= 0)
                                    {
                                        BRAVEBEX.Proteus.Data.Data.PDSTable vAppointmentPDSTable = gPDSTableList.GetPDSTableByIndex(vAppointmentRelationsPDSIndex);
                                        if (vAppointmentPDSTable != null)
                                        {
                                            QSBindingSource vAppointmentQSBindingSource = FindOrCreateBindingSource(vAppointmentPDSTable, pActiveFilterStringList);
                                            vAppointmentBindingSource = vAppointmentQSBindingSource;
                                        }
                                    }

                                    String vCResourceDataset = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cResourceDataSet");
                                    int vResourceRelationsPDSIndex = gPDSTableList.GetPDSIndexFromName(vCResourceDataset);
                                    
                                    if (vResourceRelationsPDSIndex >= 0)
                                    {
                                        BRAVEBEX.Proteus.Data.Data.PDSTable vResourcePDSTable = gPDSTableList.GetPDSTableByIndex(vResourceRelationsPDSIndex);
                                        if (vResourcePDSTable != null)
                                        {
                                            QSBindingSource vResourceQSBindingSource = FindOrCreateBindingSource(vResourcePDSTable, pActiveFilterStringList);
                                            vResourceBindingSource = vResourceQSBindingSource;
                                        }
                                    }

                                    String vCLocationListDataset = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cLocationListDataSet");
                                    int vLocationListRelationsPDSIndex = gPDSTableList.GetPDSIndexFromName(vCLocationListDataset);
                                    
                                    if (vLocationListRelationsPDSIndex >= 0)
                                    {
                                        BRAVEBEX.Proteus.Data.Data.PDSTable vLocationListPDSTable = gPDSTableList.GetPDSTableByIndex(vLocationListRelationsPDSIndex);
                                        if (vLocationListPDSTable != null)
                                        {
                                            QSBindingSource vLocationListQSBindingSource = FindOrCreateBindingSource(vLocationListPDSTable, pActiveFilterStringList);
                                            vLocationListBindingSource = vLocationListQSBindingSource;
                                        }
                                    }

                                    String vCControlLayout = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(vDoc, "cGridLayout");

                                    String vLayoutResourceGrid = "";
                                    String vLayoutLocationListGrid = "";
                                    
                                    BRAVEBEX.Proteus.Configuration.Layout.GridLayout vGridLayout = null;
                                    // Every public layout with the matching caption is visited and
                                    // the last one wins, since the loop never stops early. A
                                    // caption nobody saved leaves vGridLayout null and both grid
                                    // layout strings empty.
                                    List<BRAVEBEX.Proteus.Configuration.Layout.GridLayout> vGridLayoutList = BRAVEBEX.Proteus.Configuration.Repository.Current.Storage.GetGridLayouts(Workspace);
                                    foreach (BRAVEBEX.Proteus.Configuration.Layout.GridLayout vRecord in vGridLayoutList)
                                        if (vRecord.Caption == vCControlLayout && vRecord.Public == true)
                                            vGridLayout = vRecord;
                                    if(vGridLayout!=null)
                                    {
                                        for (int ix = 0; ix < vGridLayout.Items.Count; ix++)
                                        {
                                            BRAVEBEX.Proteus.Configuration.Layout.GridLayoutItem vGridLayoutItem = vGridLayout.Items[ix];
                                            if (vGridLayoutItem.LayoutIndex < 252)
                                            {
                                                // Only entries whose layout index equals their data
                                                // set index are taken, and only for the resource and
                                                // location list data sets. A data set missing from
                                                // the layout leaves its grid layout empty.
                                                if ((vGridLayoutItem.LayoutIndex == vGridLayoutItem.DataSetIndex)
                                                    && (vGridLayoutItem.DataSetIndex == vResourceRelationsPDSIndex))
                                                    vLayoutResourceGrid = vGridLayoutItem.Layout;
                                                if ((vGridLayoutItem.LayoutIndex == vGridLayoutItem.DataSetIndex)
                                                    && (vGridLayoutItem.DataSetIndex == vLocationListRelationsPDSIndex))
                                                    vLayoutLocationListGrid = vGridLayoutItem.Layout;
                                            }
                                        }
                                    }

                                    // Any of the three sources may still be null here, and both
                                    // layout strings may be empty; the schedule control receives
                                    // them as they are.
                                    vQSScheduleControl.Init(
                                        vAppointmentBindingSource,
                                        vResourceBindingSource,
                                        vLocationListBindingSource,
                                        vDoc, vLayoutResourceGrid, vLayoutLocationListGrid);

                                }
                                catch (Exception exc)
                                {
                                    BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when setting creating Schedule Control: {0}.  Message: {1}", vQSScheduleControl.Name, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                }
                                vPDSTableGroup.Tag = vQSScheduleControl;
                                // Item name and text use only the table, e.g.
                                // 'layoutItemSchedule_Orders' and 'Schedule Orders', matching the
                                // control name set in the try.
                                vLayoutControlItemSchedule.Name = String.Format("layoutItemSchedule_{0}", vPDSTable.Name);
                                vLayoutControlItemSchedule.Text = String.Format("Schedule {0}", vPDSTable.Name);
                                vLayoutControlItemSchedule.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemSchedule);
                            }
                            else if (vControlType.ToUpper()=="BROWSER") 
                            {
                                // Fields in the URL definition are replaced first, and a null
                                // result becomes empty.
                                String vUrlDef = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vEditorControlMapping.ControlAttributes);
                                if (vUrlDef == null) vUrlDef = "";

                                BRAVEBEX.Proteus.Configuration.Editors.QSWebBrowserControl vQSWebBrowser = BRAVEBEX.Proteus.Util.GeneralUtil.CreateQSWebBrowserControl(vUrlDef, vQSBindingSource, vColumnName);
                                // Brackets are kept in browser names: field '<Web>' on Orders
                                // gives 'Browser_Orders_<Web>' and item
                                // 'layoutItemBrowser_Orders_<Web>'.
                                vQSWebBrowser.Name = String.Format("Browser_{0}", vControlNameToCreate);
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemBrowser = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemBrowser.Tag = vQSWebBrowser;
                                vLayoutControlItemBrowser.Control = vQSWebBrowser;
                                vEntityObject = vQSWebBrowser;
                                vLayoutControlItemBrowser.TextLocation = DevExpress.Utils.Locations.Top;
                                vPDSTableGroup.Tag = vQSWebBrowser;
                                vLayoutControlItemBrowser.Name = String.Format("layoutItemBrowser_{0}", vControlNameToCreate);
                                vLayoutControlItemBrowser.Text = String.Format("Browser {0}", vControlNameToCreate);
                                vLayoutControlItemBrowser.TextVisible = true;
                                vPDSTableGroup.Add(vLayoutControlItemBrowser);
                            }
                            else if (vControlType.ToUpper() == "LABEL")
                            {
                                DevExpress.XtraEditors.LabelControl vLabelControl = new DevExpress.XtraEditors.LabelControl();
                                // Labels grow horizontally to fit their text.
                                vLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
                                String vLabelAppearance = "";
                                // The caption is evaluated once here. Labels aren't named 'ctl_',
                                // so UpdateLayoutCaptionsAndToolTips never re-evaluates it; later
                                // changes come only from bound data or from '_Properties:' keys,
                                // which reach the label through its item's Tag.
                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlCaptionExpression))
                                {
                                    Object vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlCaptionExpression);
                                    if (vEvalObject != null) vLabelControl.Text = vEvalObject.ToString();
                                }
                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlToolTipExpression))
                                {
                                    // The shared tooltip controller is attached only when a
                                    // tooltip expression exists; its HyperlinkClick handler then
                                    // deals with links inside the tooltip.
                                    vLabelControl.ToolTipController = toolTipController1;
                                    Object vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlToolTipExpression);
                                    if (vEvalObject != null) vLabelControl.ToolTip = vEvalObject.ToString();
                                }
                                vLabelControl.AllowHtmlString = true;
                                // Recomputed without brackets: '<Title>' on Orders names the label
                                // 'Orders_Title', and a real column 'Amount' gives
                                // 'Orders_Amount'.
                                vControlNameToCreate = vPDSTable.Name + "_" + vColumnName.Replace("<", "").Replace(">", "");
                                
                                vLabelControl.Name = vControlNameToCreate;

                                vLabelAppearance = vEditorControlMapping.ControlFormatting;
                                // '<NONE>' turns off both the mapping's own style and the
                                // workspace default. Empty formatting falls back to the default
                                // only when one is configured.
                                if (!String.IsNullOrEmpty(vLabelAppearance) && vLabelAppearance != "<NONE>")
                                {
                                    try
                                    {
                                        // Fields are replaced before parsing, so formatting can
                                        // depend on repository values. A parse failure is logged
                                        // and the label keeps building.
                                        vLabelAppearance = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vLabelAppearance);
                                        vLabelControl.Appearance.AssignInternal(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vLabelAppearance, null));
                                    }
                                    catch
                                    {
                                        BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when setting styleformatting for Label Control: {0}", vControlNameToCreate));
                                    }
                                }
                                else
                                {
                                    if (vUseDefaultStyles && vLabelAppearance != "<NONE>")
                                    {
                                        vLabelControl.Appearance.AssignInternal(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vDefaultControlFormatting, null));
                                    }
                                }
                                

                                // Only real columns are bound. A virtual field label keeps the
                                // caption from its expression.
                                if (!String.IsNullOrEmpty(vColumnName) && !vColumnName.StartsWith("<")) vLabelControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", vQSBindingSource, vColumnName, true));
                                // HTML in the label can refer to images by the keys made in
                                // ConvertWindowsImageListToDevexpressImageCollection, such as
                                // 'Image2'.
                                vLabelControl.HtmlImages = gDevExImageCollection;
                                // Links in the label's HTML go to vLabel_HyperlinkClick, which
                                // starts them with the shell.
                                vLabelControl.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(vLabel_HyperlinkClick);
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemLabel = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemLabel.Control = vLabelControl;
                                vEntityObject = vLabelControl;
                                vLayoutControlItemLabel.Tag = vLabelControl;
                                vLayoutControlItemLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                                vLayoutControlItemLabel.Name = String.Format("layoutItem_{0}", vControlNameToCreate);
                                vLayoutControlItemLabel.Text = String.Format("{0}", vControlNameToCreate);
                                vLayoutControlItemLabel.TextVisible = false;
                                vPDSTableGroup.Add(vLayoutControlItemLabel);
                            }
                            else if (vControlType.ToUpper() == "PICTUREEDIT")
                            {
                                // Attributes pass through ReplaceFields first. The direct cast
                                // below requires the factory to return a PictureEdit for this
                                // type; anything else throws out of Init.
                                String vPictureEditAttributes = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vEditorControlMapping.ControlAttributes);
                                vControlNameToCreate = vPDSTable.Name + "_" + vColumnName.Replace("<", "").Replace(">", "");
                                DevExpress.XtraEditors.PictureEdit vPictureEdit
                                    = (DevExpress.XtraEditors.PictureEdit)BRAVEBEX.Proteus.Controls.CreateControls.CreateBaseControlFromStringDef(vControlType, 
                                        null, vPictureEditAttributes, vControlNameToCreate, "", null, pImageList_GUI);

                                // Zoom fits the picture into the item while keeping its aspect
                                // ratio.
                                vPictureEdit.AutoSizeInLayoutControl = true;
                                vPictureEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                                vPictureEdit.Name = vControlNameToCreate;
                                
                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemPictureEdit = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemPictureEdit.Control = vPictureEdit;
                                vEntityObject = vPictureEdit;
                                vLayoutControlItemPictureEdit.TextLocation = DevExpress.Utils.Locations.Top;
                                vLayoutControlItemPictureEdit.Text = vColumnName.Replace("<", "").Replace(">", "");
                                vLayoutControlItemPictureEdit.Tag = vPictureEdit;
                                vLayoutControlItemPictureEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                                vLayoutControlItemPictureEdit.Name = String.Format("layoutItem_{0}", vControlNameToCreate);
                                vLayoutControlItemPictureEdit.Text = String.Format("{0}", vControlNameToCreate);
                                // Bound without formatting, so the stored value reaches the
                                // picture editor unconverted.
                                if (!String.IsNullOrEmpty(vColumnName) && !vColumnName.StartsWith("<")) vPictureEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", vQSBindingSource, vColumnName, false));
                                vPDSTableGroup.Add(vLayoutControlItemPictureEdit);
                            }
                            else if (vControlType.ToUpper() == "BUTTON")
                            {
                                DevExpress.XtraEditors.SimpleButton vSimpleButton = new DevExpress.XtraEditors.SimpleButton();
                                // Padding with two separators keeps indexes 0 and 1 in range. Null
                                // gives '||', which splits to three empty entries. 'RunIt' gives
                                // ['RunIt', '', '']. 'RunIt|CanRun' gives ['RunIt', 'CanRun', '',
                                // '']. Slot 0 is the click expression and slot 1 the enabled
                                // expression.
                                String[] vControlSettings = (vEditorControlMapping.ControlAttributes + "||").Split("|".ToCharArray());
                                String[] vExpressionList;
                                QSButtonInfo vQSButtonInfo;

                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlCaptionExpression))
                                {
                                    Object vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlCaptionExpression);
                                    if (vEvalObject != null) vSimpleButton.Text = vEvalObject.ToString();
                                    vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlToolTipExpression);
                                    if (vEvalObject != null)
                                    {
                                        vSimpleButton.ToolTip = vEvalObject.ToString();
                                        vSimpleButton.ToolTipController = toolTipController1;
                                    }
                                    // The button starts enabled; a non-empty second slot can turn
                                    // it off. For 'RunIt|CanRun' the result of 'CanRun' decides,
                                    // and a result that doesn't convert counts as false.
                                    vSimpleButton.Enabled = true;
                                    vEvalObject = null;
                                    // The enabled expression is only applied inside this caption
                                    // branch. Without a caption expression the button keeps its
                                    // default enabled state.
                                    if (!String.IsNullOrEmpty(vControlSettings[1]))
                                        vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vControlSettings[1]);
                                    if (vEvalObject != null)
                                        vSimpleButton.Enabled = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vEvalObject, false);
                                }

                                vSimpleButton.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
                                vSimpleButton.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
                                // Same bracket rule as labels: '<Go>' on Orders names the button
                                // 'Orders_Go' and its item 'layoutItem_Orders_Go'.
                                vControlNameToCreate = vPDSTable.Name + "_" + vColumnName.Replace("<", "").Replace(">", "");
                                vSimpleButton.Name = vControlNameToCreate;
                                // vButton_Click evaluates these in order: first the click
                                // expression from the attributes, then the mapping's
                                // EvaluateOnChange. Empty entries are skipped there.
                                vExpressionList = new String[] { vControlSettings[0], vEvaluateOnChange };
                                vQSButtonInfo = new QSButtonInfo();
                                vQSButtonInfo.ExpressionList = vExpressionList;
                                // The binding source lets vButton_Click fill the expressions from
                                // the row that is current when the button is clicked, not when it
                                // was built.
                                vQSButtonInfo.BindingSource = vQSBindingSource;
                                vSimpleButton.ImageList = gImageList_GUI;
                                // An image tag in the caption picks an entry of gImageList_GUI.
                                // For example, '<image=3;align=left>Save' gives index 3 with the
                                // image left of the text. The number ends at the first '>' or ';',
                                // and a non-number gives -1. Without ALIGN= the image is not
                                // aligned to the text; any value other than LEFT puts it on the
                                // right.
                                if (vSimpleButton.Text.ToUpper().Contains("<IMAGE="))
                                {
                                    int vOffset = vSimpleButton.Text.ToUpper().IndexOf("<IMAGE=");
                                    vOffset = vOffset + "<IMAGE=".Length;
                                    int vOffsetEnd = vSimpleButton.Text.IndexOfAny(">;".ToCharArray(), vOffset);
                                    int vIndex = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(vSimpleButton.Text.Substring(vOffset, vOffsetEnd - vOffset).Trim(), -1);
                                    vSimpleButton.ImageIndex = vIndex;
                                    vSimpleButton.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.None;
                                    vOffset = vSimpleButton.Text.ToUpper().IndexOf("ALIGN=");
                                    if (vOffset >= 0)
                                    {
                                        vOffset = vOffset + "ALIGN=".Length;
                                        vOffsetEnd = vSimpleButton.Text.IndexOfAny(">;".ToCharArray(), vOffset);
                                        String vAlignment = vSimpleButton.Text.Substring(vOffset, vOffsetEnd - vOffset).Trim();
                                        if (vAlignment.ToUpper() == "LEFT")
                                            vSimpleButton.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
                                        else
                                            vSimpleButton.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
                                    }
                                }
                                // The image and text are placed in the middle of the button; the
                                // alignment set above only decides which side of the text the
                                // image sits on.
                                vSimpleButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
                                vSimpleButton.Tag = vQSButtonInfo;
                                vSimpleButton.Click += new EventHandler(vButton_Click);
                                // Button formatting has no '<NONE>' case: any non-empty value goes
                                // through ReplaceFields to the appearance parser, and empty falls
                                // back to the workspace default when one exists.
                                String vLabelAppearance = vEditorControlMapping.ControlFormatting;
                                if (!String.IsNullOrEmpty(vLabelAppearance))
                                {
                                    try
                                    {
                                        vLabelAppearance = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vLabelAppearance);
                                        vSimpleButton.Appearance.Assign(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vLabelAppearance, null));
                                    }
                                    catch
                                    {
                                        BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when setting styleformatting for Button Control: {0}", vControlNameToCreate));
                                    }
                                }
                                else
                                {
                                    if (vUseDefaultStyles) vSimpleButton.Appearance.Assign(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vDefaultControlFormatting, null));
                                }

                                DevExpress.XtraLayout.LayoutControlItem vLayoutControlItemSimpleButton = new DevExpress.XtraLayout.LayoutControlItem();
                                vLayoutControlItemSimpleButton.Control = vSimpleButton;
                                vEntityObject = vSimpleButton;
                                vLayoutControlItemSimpleButton.Tag = vSimpleButton;
                                vLayoutControlItemSimpleButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                                vLayoutControlItemSimpleButton.Name = String.Format("layoutItem_{0}", vControlNameToCreate);
                                vLayoutControlItemSimpleButton.Text = String.Format("{0}", vControlNameToCreate);
                                vLayoutControlItemSimpleButton.TextVisible = false;
                                vPDSTableGroup.Add(vLayoutControlItemSimpleButton);
                            }
                            else
                            {
                                // Any other control type goes through the editor factory. Brackets
                                // are removed so virtual fields get plain names: '<Total>' on
                                // Orders gives 'ctl_Orders_Total'.
                                vColumnName = vColumnName.Replace("<", "").Replace(">", "");
                                vControlNameToCreate = vControlNameToCreate.Replace("<", "").Replace(">", "");

                                DevExpress.XtraEditors.BaseEdit vBaseEdit = null;
                                // The factory gets the bracket-free field name as its name
                                // argument; the control is renamed right after.
                                vBaseEdit = BRAVEBEX.Proteus.Controls.CreateControls.CreateBaseControlFromStringDef(vControlType,
                                    null, vEditorControlMapping.ControlAttributes, vColumnName, "", null, pImageList_GUI);
                                
                                // The 'ctl_' + table + '_' + field name is what
                                // UpdateLayoutCaptionsAndToolTips compares with the mapping as
                                // written. A real column 'Amount' matches; a virtual field
                                // '<Total>' gives 'ctl_Orders_Total' while the mapping builds
                                // 'ctl_Orders_<Total>', so it never matches.
                                vBaseEdit.Name = String.Format("ctl_{0}", vControlNameToCreate);
                                vBaseEdit.StyleController = dataLayoutControl1;
                                // The item is created with its group; Owner and Parent are still
                                // set explicitly below before it is added.
                                Proteus.Tools.QSLayoutControlItem vQSLayoutControlItem = new Proteus.Tools.QSLayoutControlItem(vPDSTableGroup);
                                vQSLayoutControlItem.Control = vBaseEdit;
                                vEntityObject = vBaseEdit;
                                vQSLayoutControlItem.Tag = vBaseEdit;
                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlCaptionExpression))
                                {
                                    Object vEvalObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlCaptionExpression);
                                    if (vEvalObject != null) vQSLayoutControlItem.Text = vEvalObject.ToString();
                                }
                                else
                                    vQSLayoutControlItem.Text = vColumnName;

                                // The tooltip is stored as the expression text, not as its result.
                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlToolTipExpression))
                                    vQSLayoutControlItem.OptionsToolTip.ToolTip = vEditorControlMapping.ControlToolTipExpression;
                                    

                                // Formatting here uses the editor's current font as the base for
                                // the parsed appearance, whereas labels pass no font.
                                if (!String.IsNullOrEmpty(vEditorControlMapping.ControlFormatting) && vEditorControlMapping.ControlFormatting != "<NONE>")
                                {
                                    String vAppearanceInfo = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vEditorControlMapping.ControlFormatting);
                                    vBaseEdit.Properties.Appearance.Assign(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vAppearanceInfo, vBaseEdit.Font));
                                }
                                else
                                {
                                    if (vUseDefaultStyles && vEditorControlMapping.ControlFormatting != "<NONE>")
                                    {
                                        vBaseEdit.Properties.Appearance.Assign(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vDefaultControlFormatting, vBaseEdit.Font));
                                    }
                                }
                                
                                vQSLayoutControlItem.CustomizationFormText = vControlNameToCreate;  
                                vQSLayoutControlItem.Size = new System.Drawing.Size(486, 24);
                                vQSLayoutControlItem.TextSize = new System.Drawing.Size(93, 13);
                                vQSLayoutControlItem.Owner = dataLayoutControl1;
                                vQSLayoutControlItem.Parent = vPDSTableGroup;
                                vBaseEdit.Tag = vQSLayoutControlItem;
                                vQSLayoutControlItem.Text = vColumnName;
                                vQSLayoutControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                                vQSLayoutControlItem.Name = String.Format("layoutItem_{0}", vControlNameToCreate);
                                // This last assignment is the text the item keeps after Init, e.g.
                                // 'Orders_Amount'; a caption expression is applied again only when
                                // UpdateLayoutCaptionsAndToolTips matches this editor.
                                vQSLayoutControlItem.Text = String.Format("{0}", vControlNameToCreate);

                                if (!String.IsNullOrEmpty(vEvaluateOnChange))
                                {
                                    // From here Tag holds the expression rather than the layout
                                    // item, and vBaseEdit_EditValueChanged reads it back from
                                    // there. UpdateLayoutCaptionsAndToolTips only handles editors
                                    // whose Tag is a layout item, so it passes over this editor.
                                    vBaseEdit.Tag = vEvaluateOnChange;
                                    // The editor's Tag now holds the expression, but
                                    // SetContainerProperties still reaches the editor, since it
                                    // goes through the item's Tag, which holds the editor.
                                    vBaseEdit.EditValueChanged += new EventHandler(vBaseEdit_EditValueChanged);
                                }

                                vPDSTableGroup.Add(vQSLayoutControlItem);

                                if (!vIsVirtualField)
                                {
                                    try
                                    {
                                        // An unknown column name throws here. The catch logs it,
                                        // and the editor stays in the group unbound.
                                        vBaseEdit.ReadOnly = vPDSTable.Columns[vColumnName].ReadOnly;
                                        // Image and picture editors bind without formatting; all
                                        // others bind with it. OnPropertyChanged writes each
                                        // change to the row at once rather than on validation.
                                        if (vBaseEdit is DevExpress.XtraEditors.ImageEdit || vBaseEdit is DevExpress.XtraEditors.PictureEdit)
                                            vBaseEdit.DataBindings.Add(
                                                new System.Windows.Forms.Binding("EditValue", vQSBindingSource, vColumnName, false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged)
                                                );
                                        else
                                        {
                                            // Mapped editors on real columns write every change to
                                            // the row at once, whereas the automatic editors built
                                            // in the column loop write back on validation.
                                            vBaseEdit.DataBindings.Add(
                                                new System.Windows.Forms.Binding("EditValue", vQSBindingSource, vColumnName, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged)
                                                );
                                        }
                                        System.Windows.Forms.Binding vEnableBinding = new System.Windows.Forms.Binding("Enabled", vQSBindingSource, null, false, System.Windows.Forms.DataSourceUpdateMode.Never);
                                        // Rich text editors get no Enabled binding, so they stay
                                        // enabled when there is no current row.
                                        if (!(vBaseEdit is BRAVEBEX.Proteus.Configuration.Editors.QSRichTextEdit))
                                        {
                                            vEnableBinding.Format += new ConvertEventHandler(vEnableBinding_Format);
                                            vBaseEdit.DataBindings.Add(vEnableBinding);
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // Two messages are logged, the second naming the table and
                                        // field so the failing mapping can be found; the unbound
                                        // editor stays in the group.
                                        BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when binding control in DataLayout.  Message: {0}", BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                        BRAVEBEX.QA.Log.AddLogMessage(this.GetLogSource(), BRAVEBEX.QA.LogInfoType.Error, String.Format("Error when binding control in DataLayout for PDSTable '{0}', Field '{1}'.\r\nMessage: {2}", vPDSTable.Name, vColumnName, BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(exc)));
                                    }
                                }
                            }

                            // The created control is stored as a global value under the mapping's
                            // EntityID. It is null when the branch created nothing, for example
                            // when the gauge factory returns null.
                            if(vEditorControlMapping.EntityID!=null) BRAVEBEX.Proteus.Configuration.Repository.Current.SetGlobalValue(vEditorControlMapping.EntityID, vEntityObject);
                        }
                    }

                    // The whole table group starts among the hidden items. It shows only once a
                    // saved layout places it or the user drags it out in customization.
                    dataLayoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { vPDSTableGroup });
                }
            }

            // Add Print-Preview Button (so can use in customization window)...
            DevExpress.XtraEditors.SimpleButton vPrintButton = new DevExpress.XtraEditors.SimpleButton();
            vPrintButton.Name = "PrintPreviewButton";
            vPrintButton.Text = "Print Preview";
            vPrintButton.ToolTip = "Print Preview the contents of this page.";
            vPrintButton.Click += new EventHandler(vPrintButton_Click);

            DevExpress.XtraLayout.LayoutControlItem vLayoutItemPrintPreviewButton = new DevExpress.XtraLayout.LayoutControlItem();
            vLayoutItemPrintPreviewButton.Control = vPrintButton;
            vLayoutItemPrintPreviewButton.TextVisible = false;
            vLayoutItemPrintPreviewButton.Name = "layoutItemPrintPreviewButton";
            vLayoutItemPrintPreviewButton.Text = "Print Preview";
            vLayoutItemPrintPreviewButton.TextVisible = false;
            // The button is added to the root and then moved to customization, so a layout file
            // decides whether it shows; a fresh panel keeps it hidden.
            dataLayoutControl1.Root.Add(vLayoutItemPrintPreviewButton);
            vLayoutItemPrintPreviewButton.HideToCustomization();
            dataLayoutControl1.OptionsSerialization.DiscardOldItems = true;
            dataLayoutControl1.OptionsSerialization.RestoreAppearanceItemCaption = true;
            // The layout file is optional. Without it every table group stays hidden.
            if (File.Exists(pLayoutXMLFileName))
            {
                // The XML is read from gLayoutXMLFileName, the same path checked above, and
                // applied with the GUI images and Init's entity ID.
                dataLayoutControl1.SetLayout(File.ReadAllText(gLayoutXMLFileName), gImageList_GUI, pEntityID);
                // Unlike SetLayout, no workspace default style is passed here and
                // SetContainerProperties is not run.
                UpdateLayoutCaptionsAndToolTips(dataLayoutControl1, "");
            }
            // Resumed in reverse order of suspension; false skips an immediate layout pass.
            this.ResumeLayout(false);
            dataLayoutControl1.ResumeLayout(false);
            // Reports are listed after the layout is in place; the count, together with the header
            // text, decides whether the header panel stays.
            int vReportsCount = FillReportList();
            // The header panel disappears only when there are no reports and no header text.
            if (vReportsCount == 0 && cHeaderText.Text == "") cPanelHeader.Visible = false;
        }

        /// <summary>
        /// Opens the link with the shell. Empty links do nothing, and failures are logged, not
        /// thrown.
        /// </summary>
        void vLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(e.Link))
                {
                    System.Diagnostics.Process.Start(e.Link);
                }
            }
            catch (Exception exc)
            {
                // The link text is part of the log message, so a failing target can be traced; the
                // exception does not reach the label.
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error launching link [" + e.Link + "] from label", exc);
            }
        }

        /// <summary>
        /// Runs the expression that Init stored in Tag. Editors whose Tag is a layout item are
        /// ignored.
        /// </summary>
        void vBaseEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is DevExpress.XtraEditors.BaseEdit)
            {
                DevExpress.XtraEditors.BaseEdit vBaseEdit = (DevExpress.XtraEditors.BaseEdit)sender;
                // EditValueChanged fires for any change of EditValue, including values the binding
                // pushes when the current row moves, so the expression also runs on navigation,
                // not only on typing.
                if (vBaseEdit.Tag is String && !String.IsNullOrEmpty(vBaseEdit.Tag.ToString()))
                    BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vBaseEdit.Tag.ToString());
            }
        }

        /// <summary>
        /// Evaluates each non-empty expression in order. When the binding source's current item is
        /// a DataRowView, the expression first goes through GridUtil.GetFormattedString with that
        /// row; otherwise it is evaluated as written.
        /// </summary>
        void vButton_Click(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton vButton = (DevExpress.XtraEditors.SimpleButton)sender;
            if (vButton.Tag != null && vButton.Tag is QSButtonInfo)
            {
                QSButtonInfo vQSButtonInfo = (QSButtonInfo)vButton.Tag;
                String[] vExpressionList = vQSButtonInfo.ExpressionList;
                // Expressions run in array order, each formatted on its own, so the click
                // expression completes before EvaluateOnChange starts; an exception in one stops
                // the rest, since nothing here catches it.
                foreach (String vExpressionString in vExpressionList)
                {
                    String vFormattedExpressionString = vExpressionString;
                    if (!String.IsNullOrEmpty(vFormattedExpressionString))
                    {
                        if (vQSButtonInfo.BindingSource != null)
                        {
                            System.Windows.Forms.BindingSource vBindingSource = vQSButtonInfo.BindingSource;
                            if (vBindingSource != null && vBindingSource.Current != null && vBindingSource.Current is System.Data.DataRowView)
                            {
                                System.Data.DataRow vDataRow = ((System.Data.DataRowView)(vBindingSource.Current)).Row;
                                vFormattedExpressionString = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(vDataRow, vFormattedExpressionString, true);
                            }
                        }
                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(vFormattedExpressionString);
                    }
                }

            }
        }

        /// <summary>
        /// Ctrl+Shift on the group panel sets numeric formats and summaries. Without Shift, a click
        /// on the group panel loads the saved layout. Shift alone saves the layout wherever the
        /// click lands. Every branch asks for confirmation first.
        /// </summary>
        void GridControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.GridControl vGridControl = (DevExpress.XtraGrid.GridControl)sender;
            // The focused view is cast to GridView before the table check, so the grid must have a
            // GridView focused when it is double-clicked.
            DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)vGridControl.FocusedView;
            if (!(vGridControl.Tag is BRAVEBEX.Proteus.Data.Data.PDSTable)) return;
            BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable = (BRAVEBEX.Proteus.Data.Data.PDSTable)vGridControl.Tag;
            // The view's Tag is replaced with fresh grid info on every double-click, before any
            // branch runs.
            vGridView.Tag = new Proteus.Data.PDSGridInfo(pPDSTable);
            // Ctrl+Shift is tested first. Shift alone reaches the save branch; Ctrl alone or no
            // modifier reaches the load branch, which, like Ctrl+Shift, only acts on a click in
            // the group panel.
            if ((ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control))
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo vGridHitInfo = vGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                if (!vGridHitInfo.InGroupPanel) return;
                if (System.Windows.Forms.MessageBox.Show("Do you wish to set default numberformat and summaries to all numeric columns?",
                    "Set Numeric Formats",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    Proteus.Util.PDSGridUtil.SetDefaultNumericSummaryAndNumberformat(vGridView);
                }
            }
            else if ((ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo vGridHitInfo = vGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                if (!vGridHitInfo.InGroupPanel) return;
                if (System.Windows.Forms.MessageBox.Show("Do you wish to load the layout that was last saved to file?",
                    "Load Layout",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    Proteus.Util.PDSGridUtil.RestoreSingleLayoutForGridViewFromFile(vGridView, "", true, true, false);
                    BRAVEBEX.Proteus.Controls.CreateControls.SetGridEditorControls(vGridView, null, null, null);
                    // Column header height is set to the row height after the layout is restored.
                    vGridView.ColumnPanelRowHeight = vGridView.RowHeight;
                }
            }
            else
            {
                if (System.Windows.Forms.MessageBox.Show("Do you wish to save the layout to file?",
                    "Save Layout",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    BRAVEBEX.Proteus.Util.GridUtil.SaveSingleLayoutForGridViewToFile(vGridView, "", true, false, true);
                }
            }
        }

        /// <summary>
        /// Remembers the current row on its table. A current item that is not a PDSTableRow leaves
        /// the previous value, and any exception is swallowed.
        /// </summary>
        void vQSBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            QSBindingSource vQSBindingSource = (QSBindingSource)sender;
            try
            {
                // Both the table and a DataRowView are required; an empty list, where Current is
                // null, records nothing.
                if (vQSBindingSource.PDSTable != null && vQSBindingSource.Current is System.Data.DataRowView)
                {
                    if (((System.Data.DataRowView)vQSBindingSource.Current).Row is BRAVEBEX.Proteus.Data.Data.PDSTableRow)
                        vQSBindingSource.PDSTable.LastCurrPDSTableRow = (BRAVEBEX.Proteus.Data.Data.PDSTableRow)((System.Data.DataRowView)vQSBindingSource.Current).Row;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Applies a layout XML string. It then re-applies mapping captions, tooltips and styles,
        /// and finally the '_Properties:' definitions, so those win over the mappings. Layout
        /// resumes even when a step throws.
        /// </summary>
        public void SetLayout(String pXML, String pEntityID)
        {
            this.dataLayoutControl1.SuspendLayout();
            this.SuspendLayout();
            try
            {
                this.dataLayoutControl1.DataSet = this.MainForm.MainDataSet;
                dataLayoutControl1.SetLayout(pXML, gImageList_GUI, pEntityID);
                String vDefaultControlFormatting = "";
                Object vObject = BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_DATALAYOUT_CONTROLFORMATTING");
                if (vObject != null) vDefaultControlFormatting = vObject.ToString();
                // Unlike Init, the workspace default style is passed, so matched editors and
                // labels without their own formatting receive it after every SetLayout.
                UpdateLayoutCaptionsAndToolTips(dataLayoutControl1, vDefaultControlFormatting);
                SetContainerProperties();
            }
            finally
            {
                this.ResumeLayout(false);
                dataLayoutControl1.ResumeLayout(false);
            }

        }

        void vPrintButton_Click(object sender, EventArgs e)
        {
            // The preview covers the whole inner layout control, not just the group holding the
            // button.
            this.dataLayoutControl1.ShowPrintPreview();
        }

        /// <summary>
        /// With Shift held, this saves the tree list's layout. Otherwise it loads the last grid
        /// layout dumped for the same data set. The label must sit two levels below the tree list
        /// for the cast to hold.
        /// </summary>
        void HeaderTextLabel_DoubleClick(object sender, EventArgs e)
        {
            BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl vQSTreeListControl = 
                (BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl)((DevExpress.XtraEditors.LabelControl)sender).Parent.Parent;
            if (vQSTreeListControl.Tag is BRAVEBEX.Proteus.Data.Data.PDSTable)
            {
                BRAVEBEX.Proteus.Data.Data.PDSTable vPDSTable = (BRAVEBEX.Proteus.Data.Data.PDSTable)vQSTreeListControl.Tag;

                if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                {
                    if (System.Windows.Forms.MessageBox.Show("Do you wish to set TreeList's Layout to last saved Grid for same DataSet?",
                        "Load Layout from Grid",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        String vFileNameFormat = "Proteus_LayoutDump_{0}_{1}.txt";
                        int vDataSetIndex = vPDSTable.Index;
                        int vLayoutIndex = 0;
                        // The layout index is fixed at 0, so data set index 4 reads
                        // 'Proteus_LayoutDump_4_0.txt' from the temp folder.
                        String vFileName = Path.Combine(Path.GetTempPath(), String.Format(vFileNameFormat, vDataSetIndex, vLayoutIndex));
                        vQSTreeListControl.SetTreeListLayoutFromGridViewLayoutFile(vFileName, true);
                    }
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show("Do you wish to save the layout to file?",
                        "Save Layout",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        // The grid info is put on the tree list's GridView before the shared save
                        // helper runs, as GridControl_MouseDoubleClick does for grids.
                        vQSTreeListControl.GridView.Tag = new Proteus.Data.PDSGridInfo(vPDSTable);
                        BRAVEBEX.Proteus.Util.GridUtil.SaveSingleLayoutForGridViewToFile(vQSTreeListControl.GridView, "", true, false, true);
                    }
                }
            }
        }

        void vEnableBinding_Format(object sender, ConvertEventArgs e)
        {
            // The Enabled binding has no data member, so the value arriving here is the current
            // item itself. Editors are enabled only while there is a current DataRowView. An
            // _AllowEdit column, when the table has one, decides per row, with true when its value
            // doesn't convert. An empty list leaves them disabled.
            if (e.DesiredType == typeof(bool))
            {
                bool vEnable = e.Value is System.Data.DataRowView;
                if (vEnable)
                {
                    System.Data.DataRowView vDataRowView = (System.Data.DataRowView)e.Value;
                    if (vDataRowView.DataView.Table.Columns.Contains("_AllowEdit"))
                    {
                        vEnable = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vDataRowView["_AllowEdit"], true);
                    }
                }

                // Only requests for a bool are changed; conversions to any other type leave
                // e.Value as the binding supplied it.
                e.Value = vEnable;
            }
        }

        /// <summary>
        /// Appending resets the repository dialogs. The navigator still performs the append itself.
        /// </summary>
        void vDataNavigator_ButtonClick(object sender, DevExpress.XtraEditors.NavigatorButtonClickEventArgs e)
        {
            if (e.Button.ButtonType == DevExpress.XtraEditors.NavigatorButtonType.Append)
            {
                BRAVEBEX.Proteus.Configuration.Repository.Current.ResetDialogs();
            }

        }

        /// <summary>
        /// Walks all child controls recursively. Controls matching a mapping get caption, tooltip
        /// and style from it; grids, spreadsheets and diagrams are handled by name prefix.
        /// </summary>
        public void UpdateLayoutCaptionsAndToolTips(System.Windows.Forms.Control control, String pDefaultControlFormatting)
        {
            if (control != null)
            {
                // For each control, the mapping loop's else-if branches run once per mapping that
                // doesn't match it. Grids, spreadsheets and diagrams are therefore handled once
                // for each mapping in the list: with three mappings a spreadsheet's initialize
                // expression runs three times, and with none it never runs. A grid shows its
                // embedded navigator only when its view's ChildGridLevelName converts to true.
                foreach (System.Windows.Forms.Control vControl in control.Controls)
                {
                    // A control matches only when it is named 'ctl_' + DataSetName + '_' +
                    // FieldName, with the field exactly as written in the mapping, and holds a
                    // layout item in Tag.
                    foreach (BRAVEBEX.Proteus.Configuration.Data.EditorControlMapping vEditorControlMapping in gEdtiorControlMappingList)
                        if (vControl.Name == "ctl_" + vEditorControlMapping.DataSetName + "_" + vEditorControlMapping.FieldName
                            && vControl.Tag is DevExpress.XtraLayout.BaseLayoutItem)
                        {
                            DevExpress.XtraLayout.BaseLayoutItem vLayoutItem = (DevExpress.XtraLayout.BaseLayoutItem)vControl.Tag;
                            if (!String.IsNullOrEmpty(vEditorControlMapping.ControlToolTipExpression))
                            {
                                Object vCaptionObject;
                                // A tooltip expression that yields null clears the tooltip rather
                                // than keeping the one restored from the layout file.
                                vCaptionObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlToolTipExpression);
                                if (vCaptionObject != null)
                                    vLayoutItem.OptionsToolTip.ToolTip = vCaptionObject.ToString();
                                else
                                    vLayoutItem.OptionsToolTip.ToolTip = "";
                            }

                            // A caption expression that yields null sets two spaces. That trims to
                            // empty, so the item is hidden further down.
                            if (!String.IsNullOrEmpty(vEditorControlMapping.ControlCaptionExpression))
                            {
                                Object vCaptionObject;
                                vCaptionObject = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vEditorControlMapping.ControlCaptionExpression);
                                if (vCaptionObject != null)
                                    vLayoutItem.Text = vCaptionObject.ToString();
                                else
                                    vLayoutItem.Text = "  ";
                            }

                            // The mapping's own formatting overrides the default passed in. A
                            // result of '<NONE>' skips caption sizing, styling and visibility
                            // altogether.
                            String vStyling = pDefaultControlFormatting;
                            if (!String.IsNullOrEmpty(vEditorControlMapping.ControlFormatting)) 
                                vStyling = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(vEditorControlMapping.ControlFormatting);

                            if ((vControl is DevExpress.XtraEditors.BaseEdit || vControl is DevExpress.XtraEditors.LabelControl) && vStyling != "<NONE>")
                            {
                                // An empty caption hides the item. Any other caption forces it
                                // visible, even when the saved layout had hidden it.
                                if (String.IsNullOrEmpty(vLayoutItem.Text.Trim()))
                                {
                                    ((DevExpress.XtraLayout.LayoutControlItem)vControl.Tag).Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                                }
                                else
                                {
                                    ((DevExpress.XtraLayout.LayoutControlItem)vControl.Tag).TextToControlDistance = 1;
                                    ((DevExpress.XtraLayout.LayoutControlItem)vControl.Tag).TextSize = new System.Drawing.Size(1, 1);

                                    if (!String.IsNullOrEmpty(vStyling))
                                    {
                                        if (vControl is DevExpress.XtraEditors.BaseEdit)
                                            ((DevExpress.XtraEditors.BaseEdit)vControl).Properties.Appearance.AssignInternal(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vStyling, null));
                                        else if (vControl is DevExpress.XtraEditors.LabelControl)
                                            ((DevExpress.XtraEditors.LabelControl)vControl).Appearance.AssignInternal(BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vStyling, null));
                                    }

                                    // Attributes are '|'-separated. Padding both ends matches
                                    // RIGHT only as a whole entry: 'BOLD|RIGHT' becomes
                                    // '|BOLD|RIGHT|' and aligns right, while 'BRIGHT' does not.
                                    if (!String.IsNullOrEmpty(vEditorControlMapping.ControlAttributes) && vControl is DevExpress.XtraEditors.BaseEdit)
                                    {
                                        if (("|" + vEditorControlMapping.ControlAttributes.ToUpper() + "|").Contains("|RIGHT|"))
                                            ((DevExpress.XtraEditors.BaseEdit)vControl).Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                                        else
                                            ((DevExpress.XtraEditors.BaseEdit)vControl).Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
                                        ((DevExpress.XtraEditors.BaseEdit)vControl).Properties.Appearance.Options.UseTextOptions = true;
                                    }
                                    ((DevExpress.XtraLayout.LayoutControlItem)vControl.Tag).Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                                }
                            }

                        }
                        else if (vControl.Name.StartsWith("Grid_"))
                        {
                            ((DevExpress.XtraGrid.GridControl)((QSGridUserControl)vControl).GridControl).UseEmbeddedNavigator = 
                                BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(((QSGridUserControl)vControl).GridView.ChildGridLevelName, false);                            
                        }
                        else if (vControl.Name.StartsWith("Spreadsheet_"))
                        {
                            ((Proteus.Tools.QSSpreadsheetControl)vControl).RunInitializeExpression();
                        }
                        else if (vControl.Name.StartsWith("Diagram_"))
                        {
                            ((Proteus.Tools.QSDiagramControl)vControl).RunInitializeExpression();
                        }
                    // Recursion reaches nested containers and the inner controls of user controls,
                    // so an editor inside any container is found; the same default formatting is
                    // passed down.
                    if (vControl.HasChildren) UpdateLayoutCaptionsAndToolTips(vControl, pDefaultControlFormatting);
                }
            }
        }

        /// <summary>
        /// Items whose customization text contains '_Properties:' carry '|'-separated
        /// key=expression pairs after it, as in 'Group1_Properties:visible=ShowIt|caption=Title'.
        /// Every value is evaluated, keys ignore case, and unknown keys do nothing.
        /// </summary>
        private void SetContainerProperties()
        {
            foreach (DevExpress.XtraLayout.BaseLayoutItem vLayoutItem in this.dataLayoutControl1.Items)
            {
                if (vLayoutItem is DevExpress.XtraLayout.LayoutControlGroup || vLayoutItem is DevExpress.XtraLayout.BaseLayoutItem)
                {
                    if (vLayoutItem.CustomizationFormText.Contains("_Properties:"))
                    {
                        // One failing pair, such as an alignment name Enum.Parse rejects, abandons
                        // the remaining pairs of this item. Other items carry on.
                        try
                        {
                            String vDefLayout = vLayoutItem.CustomizationFormText;
                            int vDefLayoutIndex = vDefLayout.IndexOf("_Properties:");
                            vDefLayout = vDefLayout.Substring(vDefLayoutIndex + "_Properties:".Length);
                            String[] vLayoutDefs = vDefLayout.Split(new char[] { '|' });
                            foreach (String vLayoutDef in vLayoutDefs)
                            {
                                // The key is the trimmed text before the first '=', so ' Visible '
                                // becomes 'Visible' and then matches ignoring case.
                                String vLayoutKey = vLayoutDef.Split(new char[] { '=' })[0].Trim();
                                // The value is the text between the first and second '=', so
                                // 'visible=a=b' evaluates 'a'. A pair without '=' evaluates an
                                // empty value.
                                String vLayoutValue = (vLayoutDef + "=").Split(new char[] { '=' })[1].Trim();
                                Object vResult = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vLayoutValue);
                                if (vLayoutKey.ToLower() == "visible")
                                {
                                    // A result that does not convert leaves the item visible.
                                    Boolean vVisible = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vResult, true);
                                    // Visibility is set both ways, so a true result also reveals
                                    // an item the saved layout had hidden.
                                    if (vVisible) vLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                                    else vLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                                }
                                if (vLayoutKey.ToLower() == "enabled")
                                {
                                    if (vResult != null)
                                    {
                                        // A null result leaves the state alone, while a non-null
                                        // result that doesn't convert enables the item.
                                        Boolean vEnable = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vResult, true);
                                        // Groups are enabled as a whole. Other items only reach an
                                        // editor or button held in their Tag; a disabled editor
                                        // also gets the key filter below.
                                        if (!(vLayoutItem is DevExpress.XtraLayout.LayoutControlGroup))
                                        {
                                            if (vLayoutItem.Tag is DevExpress.XtraEditors.BaseEdit)
                                            {
                                                ((DevExpress.XtraEditors.BaseEdit)vLayoutItem.Tag).Enabled = vEnable;
                                                ((DevExpress.XtraEditors.BaseEdit)vLayoutItem.Tag).Enabled = vEnable;
                                                if (!vEnable) ((DevExpress.XtraEditors.BaseEdit)vLayoutItem.Tag).KeyPress += new KeyPressEventHandler(ProteusDataLayoutControl_KeyPress);
                                            }
                                            else if (vLayoutItem.Tag is DevExpress.XtraEditors.SimpleButton)
                                                ((DevExpress.XtraEditors.SimpleButton)vLayoutItem.Tag).Enabled = vEnable;
                                        }
                                        else
                                        {
                                            ((DevExpress.XtraLayout.LayoutGroup)vLayoutItem).Enabled = vEnable;
                                        }
                                    }
                                }
                                if (vLayoutKey.ToLower() == "caption")
                                {
                                    if (vResult != null)
                                    {
                                        String vCaption = vResult.ToString();
                                        // An empty caption result leaves the current text, so a
                                        // caption can't be cleared this way; the tooltip key below
                                        // behaves the same.
                                        if (!String.IsNullOrEmpty(vCaption)) vLayoutItem.Text = vCaption;
                                    }
                                }
                                if (vLayoutKey.ToLower() == "tooltip")
                                {
                                    if (vResult != null)
                                    {
                                        String vToolTip = vResult.ToString();
                                        if (!String.IsNullOrEmpty(vToolTip)) vLayoutItem.OptionsToolTip.ToolTip = vToolTip;
                                    }
                                }
                                if (vLayoutKey.ToLower() == "style")
                                {
                                    if (vResult != null)
                                    {
                                        DevExpress.Utils.AppearanceObject vAppearanceObject = BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(vResult.ToString(), vLayoutItem.AppearanceItemCaption.Font);
                                        vLayoutItem.AppearanceItemCaption.Assign(vAppearanceObject);
                                    }
                                }
                                if (vLayoutKey.ToLower() == "editvalue")
                                {
                                    if (vResult != null)
                                    {
                                        // editvalue and text write to the control held in Tag:
                                        // labels get Text, while editors get EditValue or Text.
                                        if (vLayoutItem.Tag is DevExpress.XtraEditors.LabelControl)
                                            ((DevExpress.XtraEditors.LabelControl)vLayoutItem.Tag).Text = vResult.ToString();
                                        else if (vLayoutItem.Tag is DevExpress.XtraEditors.BaseEdit)
                                            ((DevExpress.XtraEditors.BaseEdit)vLayoutItem.Tag).EditValue = vResult;
                                    }
                                }
                                if (vLayoutKey.ToLower() == "text")
                                {
                                    if (vResult != null)
                                    {
                                        if (vLayoutItem.Tag is DevExpress.XtraEditors.LabelControl)
                                            ((DevExpress.XtraEditors.LabelControl)vLayoutItem.Tag).Text = vResult.ToString();
                                        else if (vLayoutItem.Tag is DevExpress.XtraEditors.BaseEdit)
                                            ((DevExpress.XtraEditors.BaseEdit)vLayoutItem.Tag).Text = vResult.ToString();
                                    }
                                }
                                // Alignment names are parsed ignoring case, so 'center' and
                                // 'Center' both work; only labels held in the item's Tag are
                                // affected.
                                if (vLayoutKey.ToLower() == "valign")
                                {
                                    if (vResult != null && vLayoutItem.Tag is DevExpress.XtraEditors.LabelControl)
                                        ((DevExpress.XtraEditors.LabelControl)(vLayoutItem.Tag)).Appearance.TextOptions.VAlignment = (DevExpress.Utils.VertAlignment)Enum.Parse(typeof(DevExpress.Utils.VertAlignment), vResult.ToString(), true);
                                }
                                if (vLayoutKey.ToLower() == "halign")
                                {
                                    if (vResult != null && vLayoutItem.Tag is DevExpress.XtraEditors.LabelControl)
                                        ((DevExpress.XtraEditors.LabelControl)(vLayoutItem.Tag)).Appearance.TextOptions.HAlignment = (DevExpress.Utils.HorzAlignment)Enum.Parse(typeof(DevExpress.Utils.HorzAlignment), vResult.ToString(), true);
                                }
                            }
                        }
                        catch
                        {
                            // Do nothing...
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blocks typing into editors disabled by SetContainerProperties. Without Ctrl every key is
        /// handled. With Ctrl, only character code 3 passes through.
        /// </summary>
        void ProteusDataLayoutControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.KeyChar == 3) e.Handled = false;
                else e.Handled = true;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Refuses every expansion, whatever the row or relation.
        /// </summary>
        private void GridView_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
        {
            // Disallow expanding rows to make master-detail relations without a PDSTable.
            e.Allow = false;
        }

        /// <summary>
        /// Lists the .repx files of the report folder without their extension and returns how many
        /// were found. A null folder gives 0 and leaves the list untouched.
        /// </summary>
        private int FillReportList()
        {
            int vReportCount = 0;
            if (gProteusDataLayout.ReportFolderPath == null) return vReportCount;
            // The configured path is resolved relative to the repository before checking; a folder
            // that doesn't exist leaves the list and panels untouched and returns 0.
            String vReportFolderPath = BRAVEBEX.Proteus.Util.GeneralUtil.GetRelativeRepositoryFolder(gProteusDataLayout.ReportFolderPath);
            if (Directory.Exists(vReportFolderPath))
            {
                cReportList.Properties.Items.Clear();
                String[] vFileNames = Directory.GetFiles(vReportFolderPath, "*.repx");

                foreach (String vFileName in vFileNames)
                {
                    // Every '.repx' in the file name is removed, so 'Sales.repx' is listed as
                    // 'Sales'; cLaunchReport_Click adds the extension back.
                    cReportList.Properties.Items.Add(Path.GetFileName(vFileName).Replace(".repx", ""));
                    vReportCount++;
                }
                // The report panel shows only when there is at least one report; otherwise the
                // header text fills the header.
                if (vFileNames.Length > 0)
                {
                    // The first report is preselected, so cLaunchReport_Click has a name to launch
                    // straight away.
                    cReportList.SelectedIndex = 0;
                    cPanelReportList.Visible = true;
                }
                else
                    cHeaderText.Dock = DockStyle.Fill;
            }
            return vReportCount;
        }

        private void dataLayoutControl1_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            if (e.AffectedProperty == "Text")
            {
                Control vControl = e.AffectedControl.Parent;
            }
        }

        private void cSaveLayout_Click(object sender, EventArgs e)
        {
            // Writes the current layout without the edit-rights check or the confirmation that
            // cHeaderText_DoubleClick applies.
            File.WriteAllText(gLayoutXMLFileName, dataLayoutControl1.GetLayout());
        }

        public string GetDataLayout()
        {
            // Returns the same XML that the save handlers write to the layout file.
            return this.dataLayoutControl1.GetLayout();
        }

        /// <summary>
        /// Only users with edit rights can overwrite the layout file, and only after confirming.
        /// </summary>
        private void cHeaderText_DoubleClick(object sender, EventArgs e)
        {
            if(AllowEdit)
            { 
                if (System.Windows.Forms.MessageBox.Show("Save Layout?",
                                        "Save Layout",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    File.WriteAllText(gLayoutXMLFileName, dataLayoutControl1.GetLayout());
            }
        }

        /// <summary>
        /// The report is built against the whole main data set and previewed. A folder path without
        /// a trailing backslash gets one, so 'Reports' and 'Sales' give 'Reports\Sales.repx'.
        /// </summary>
        private void cLaunchReport_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(cReportList.Text))
            {
                String vReportFolderPath = BRAVEBEX.Proteus.Util.GeneralUtil.GetRelativeRepositoryFolder(gProteusDataLayout.ReportFolderPath);
                String vReportPath = vReportFolderPath + (vReportFolderPath.EndsWith("\\") ? "" : "\\") + cReportList.Text + ".repx";
                // The report file is loaded afresh on each click, and its data source is replaced
                // by the main form's data set before the document is built.
                DevExpress.XtraReports.UI.XtraReport vXtraReport = DevExpress.XtraReports.UI.XtraReport.FromFile(vReportPath, true);
                vXtraReport.DataSource = this.MainForm.GetDataSet();
                vXtraReport.CreateDocument();
                DevExpress.XtraReports.UI.ReportPrintTool vReportPrintTool = new DevExpress.XtraReports.UI.ReportPrintTool(vXtraReport);
                
                vReportPrintTool.ShowPreview();
            }
        }
        /// <summary>
        /// Visits nested groups and the pages of tabbed groups depth-first.
        /// </summary>
        void DoLayoutControlGroup(DevExpress.XtraLayout.LayoutControlGroup pLayoutControlGroup)
        {
            foreach(Object vControlObject in pLayoutControlGroup.Items)
                if (vControlObject is DevExpress.XtraLayout.LayoutControlGroup)
                {
                    DoLayoutControlGroup((DevExpress.XtraLayout.LayoutControlGroup)vControlObject);
                }
                else if (vControlObject is DevExpress.XtraLayout.TabbedControlGroup)
                {
                    DevExpress.XtraLayout.TabbedControlGroup vTabbedControlGroup = (DevExpress.XtraLayout.TabbedControlGroup)vControlObject;
                    foreach (DevExpress.XtraLayout.LayoutGroup vLayoutGroup in vTabbedControlGroup.TabPages)
                    {
                        if (vLayoutGroup is DevExpress.XtraLayout.LayoutControlGroup) DoLayoutControlGroup((DevExpress.XtraLayout.LayoutControlGroup)vLayoutGroup);
                    }
                }
        }
        

        /// <summary>
        /// Builds binding sources again with the new filter for every non-null active table and
        /// returns the number of such tables.
        /// </summary>
        public override int ApplyFilter(BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList pActiveFilterStrings)
        {
            int vBindingSourcesCreated = 0;
            // Before Init the table list is null, and the method returns 0 without touching
            // anything.
            if (this.gPDSTableList != null)
            {
                Debug.WriteLine(String.Format("ApplyFilter {0}, {1}", this.dataLayoutControl1.HiddenItems.Count, this.EntityID));

                foreach (BRAVEBEX.Proteus.Data.Data.PDSTable vPDSTable in this.gActivePDSTableList)
                {
                    if (vPDSTable != null)
                    {
                        // Each table goes through the same path as in Init, so a child table again
                        // binds through its parent when the parent's source is found, and
                        // otherwise gets a view filtered by the new strings.
                        QSBindingSource vBindingSource = FindOrCreateBindingSource(vPDSTable, pActiveFilterStrings);
                        vBindingSourcesCreated++;
                    }
                }

                foreach (Object vControlObject in this.dataLayoutControl1.Items)
                    if (vControlObject is DevExpress.XtraLayout.LayoutControlGroup)
                    {
                        DoLayoutControlGroup((DevExpress.XtraLayout.LayoutControlGroup)vControlObject);
                    }
                    else if (vControlObject is DevExpress.XtraLayout.LayoutControlItem)
                    {
                        DevExpress.XtraLayout.LayoutControlItem vLayoutControlItem = (DevExpress.XtraLayout.LayoutControlItem)vControlObject;
                        // Tree lists get ExpandToLevelN(0) after the filter changes.
                        if (vLayoutControlItem.Control is BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl)
                        {
                            ((BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl)vLayoutControlItem.Control).ExpandToLevelN(0);
                        }
                    }
                    else if (vControlObject is DevExpress.XtraLayout.TabbedControlGroup)
                    {
                        DevExpress.XtraLayout.TabbedControlGroup vTabbedControlGroup = (DevExpress.XtraLayout.TabbedControlGroup)vControlObject;
                        foreach (DevExpress.XtraLayout.LayoutGroup vLayoutGroup in vTabbedControlGroup.TabPages)
                        {
                            if (vLayoutGroup is DevExpress.XtraLayout.LayoutControlGroup) DoLayoutControlGroup((DevExpress.XtraLayout.LayoutControlGroup)vLayoutGroup);
                        }
                    }
            }
            return vBindingSourcesCreated;
        }

        /// <summary>
        /// Commits a focused editor or grid among the WinForms children of a layout item's control.
        /// Recursion stops below any control that committed and continues into the others.
        /// </summary>
        private void CommitFocusedControls(System.Windows.Forms.Control.ControlCollection pControlCollection)
        {
            foreach (System.Windows.Forms.Control vControl in pControlCollection)
            {
                Boolean vCancel = false;
                if (vControl is DevExpress.XtraEditors.BaseEdit && vControl.ContainsFocus) 
                {
                    DevExpress.XtraEditors.BaseEdit vBaseEdit = ((DevExpress.XtraEditors.BaseEdit)vControl);
                    // DoValidate makes the editor post its value, which a binding in validation
                    // mode then writes to the row.
                    vBaseEdit.DoValidate();
                    vCancel = true;
                }
                else if (vControl is DevExpress.XtraGrid.GridControl && vControl.ContainsFocus)
                {
                    DevExpress.XtraGrid.GridControl vGridControl = (DevExpress.XtraGrid.GridControl)vControl;
                    if(vGridControl.FocusedView is DevExpress.XtraGrid.Views.Grid.GridView)
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView vGridView = (DevExpress.XtraGrid.Views.Grid.GridView)vGridControl.FocusedView;
                        vGridView.CloseEditor();
                        vCancel = true;
                    }
                    // The grid refreshes from its data source only after its editor was closed.
                    if (vCancel) vGridControl.RefreshDataSource();
                }
                if (!vCancel)
                    CommitFocusedControls(vControl.Controls);
            }
        }

        /// <summary>
        /// Writes pending editor values back before a save. A modified editor's bindings are
        /// written whether or not it has focus; grids and tree lists only close their editor when
        /// they contain focus. Recurses into groups and tab pages, and into a control's children
        /// when nothing was committed at its level.
        /// </summary>
        public void CommitFocusedControls(DevExpress.XtraLayout.Utils.BaseItemCollection pBaseItemCollection)
        {
            foreach (DevExpress.XtraLayout.BaseLayoutItem vLayoutItem in pBaseItemCollection)
            {
                if (vLayoutItem is DevExpress.XtraLayout.LayoutControlItem)
                {
                    System.Windows.Forms.Control vControl = (vLayoutItem as DevExpress.XtraLayout.LayoutControlItem).Control;
                    if (vControl != null)
                    {
                        Boolean vCancel = false;
                        // Only editors the user changed are written; an unmodified editor's
                        // bindings are left alone.
                        if (vControl is DevExpress.XtraEditors.BaseEdit && ((DevExpress.XtraEditors.BaseEdit)vControl).IsModified && ((DevExpress.XtraEditors.BaseEdit)vControl).DataBindings != null)
                        {
                            foreach (System.Windows.Forms.Binding vBinding in ((DevExpress.XtraEditors.BaseEdit)vControl).DataBindings)
                            {
                                // EndEdit after WriteValue finishes the row edit the write opened
                                // on the binding source. A binding with no data member (Enabled)
                                // writes nothing; Mono's WriteValue of one throws, where .NET's does nothing.
                                if (!String.IsNullOrEmpty(vBinding.BindingMemberInfo.BindingField)) vBinding.WriteValue();
                                if (vBinding.DataSource is System.Windows.Forms.BindingSource) ((System.Windows.Forms.BindingSource)vBinding.DataSource).EndEdit();
                            }
                            vCancel = true;
                        }
                        else if (vControl is QSGridUserControl)
                        {
                            QSGridUserControl vGridUserControl = (QSGridUserControl)vControl;
                            if (vControl.ContainsFocus)
                            {
                                vGridUserControl.GridView.CloseEditor();
                                vCancel = true;
                            }
                            if (vCancel) vGridUserControl.GridControl.RefreshDataSource();
                        }
                        else if (vControl is BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl)
                        {
                            BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl vTreeListControl = (BRAVEBEX.Proteus.Configuration.Editors.QSTreeListControl)vControl;
                            if (vControl.ContainsFocus)
                            {
                                // Closing the tree list's editor leaves vCancel false, so its
                                // child controls are still searched afterwards.
                                vTreeListControl.TreeListControl.CloseEditor();
                            }
                        }
                        if (!vCancel) CommitFocusedControls(vControl.Controls);
                    }
                }
                else
                {
                    if (vLayoutItem is DevExpress.XtraLayout.LayoutGroup)
                    {
                        // Groups are searched through their items, so editors in nested groups are
                        // committed like top-level ones.
                        CommitFocusedControls(((DevExpress.XtraLayout.LayoutGroup)vLayoutItem).Items);
                    }
                    else if (vLayoutItem is DevExpress.XtraLayout.TabbedControlGroup)
                    {
                        DevExpress.XtraLayout.TabbedControlGroup vTabbedControlGroup = (DevExpress.XtraLayout.TabbedControlGroup)vLayoutItem;
                        foreach (DevExpress.XtraLayout.LayoutGroup vLayoutGroup in vTabbedControlGroup.TabPages)
                        {
                            CommitFocusedControls(vLayoutGroup.Items);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Editors are committed first so their values reach the rows before every binding source
        /// ends its edit. In the other order, a value still held in an editor would miss this save.
        /// Always returns true.
        /// </summary>
        public override bool OnBeforeSave()
        {
            CommitFocusedControls(this.DataLayoutControl.Items);
            // EndEdit reaches every source in the list, including those created for other data
            // sets by map, overlay and schedule controls.
            gQSBindingSourceList.EndEdit();

            return true;
        }

        /// <summary>
        /// Tooltip links go through GeneralUtil.ProcessStartOrEvaluateExpression, whereas label
        /// links are only started as processes.
        /// </summary>
        private void toolTipController1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            BRAVEBEX.Proteus.Util.GeneralUtil.ProcessStartOrEvaluateExpression(e.Link);
        }
    }
}
