using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The tree list (TREELIST) of dialogs and data layouts: a header label above a QSTreeList over a table with key and
    /// parent fields, the checked nodes being its value. GridView runs over the same data: its focused row follows the
    /// focused node, and the tree's columns are saved and restored as its grid layout.
    /// </summary>
    public class QSTreeListControl : XtraUserControl
    {
        private readonly QSTreeList cTreeList = new QSTreeList { Dock = DockStyle.Fill };
        private readonly PanelControl cHeaderPanel = new PanelControl { Dock = DockStyle.Top, Height = 20 };
        private readonly LabelControl cHeaderTextLabel = new LabelControl { Dock = DockStyle.Fill };
        private readonly GridView cGridView = new GridView();
        private string gReturnField = "";

        public QSTreeListControl(ImageList pImageList)
        {
            cHeaderPanel.Controls.Add(cHeaderTextLabel);
            Controls.Add(cTreeList);
            Controls.Add(cHeaderPanel);
            cTreeList.SelectImageList = pImageList;
            cTreeList.OptionsView.ShowCheckBoxes = true;
            cTreeList.FocusedNodeChanged += (s, e) =>
            {
                if (e.Node != null) cGridView.FocusedRowHandle = cGridView.GetRowHandle(e.Node.Id);
            };
        }

        public QSTreeList TreeListControl
        {
            get { return cTreeList; }
        }

        public LabelControl HeaderTextLabel
        {
            get { return cHeaderTextLabel; }
        }

        public GridView GridView
        {
            get { return cGridView; }
        }

        public string EntityID { get; set; }

        /// <summary>
        /// The file the layout is read from by Init and saved to by SaveLayoutToXml.
        /// </summary>
        public string LayoutFile { get; set; }

        /// <summary>
        /// pAttributes: "KeyField;ParentField;ImageIndexField;ReturnField;ExpandLevel|HeaderText|CanDrag|CanDrop|
        /// ShowSearchBox|ShowAutoFilter|StyleEvenRows" (QSGridColumnEditorBuilder writes it); the return field defaults
        /// to the key field. Nodes are not inserted or deleted here, so the unique-ID type and the insert/delete flags
        /// are not used.
        /// </summary>
        public void Init(object pDataSource, string pAttributes, string pUniqueIDColumnDataType, bool pAllowInsertGroups, bool pAllowDeleteGroups)
        {
            string[] vAttributes = (pAttributes ?? "").Split('|');
            string[] vTree = vAttributes[0].Split(';').Select(v => v.Trim()).ToArray();
            cTreeList.KeyFieldName = vTree[0];
            if (vTree.Length > 1) cTreeList.ParentFieldName = vTree[1];
            if (vTree.Length > 2 && vTree[2].Length > 0) cTreeList.ImageIndexFieldName = vTree[2];
            gReturnField = vTree.Length > 3 && vTree[3].Length > 0 ? vTree[3] : vTree[0];
            cHeaderTextLabel.Text = vAttributes.Length > 1 ? vAttributes[1] : "";
            if (vAttributes.Length > 4 && GeneralUtil.SafeConvertToBoolean(vAttributes[4], false)) cTreeList.ShowFindPanel();
            if (vAttributes.Length > 5) cTreeList.OptionsView.ShowAutoFilterRow = GeneralUtil.SafeConvertToBoolean(vAttributes[5], false);
            if (vAttributes.Length > 6) cTreeList.OptionsView.EnableAppearanceEvenRow = GeneralUtil.SafeConvertToBoolean(vAttributes[6], false);

            cGridView.DataSource = pDataSource;
            cTreeList.DataSource = pDataSource;
            if (!string.IsNullOrEmpty(LayoutFile) && File.Exists(LayoutFile))
                SetTreeListLayoutFromGridViewLayoutFile(LayoutFile, true);
            ExpandToLevelN(vTree.Length > 4 ? GeneralUtil.SafeConvertToInt(vTree[4], 0) : 0);
        }

        #region Selected values
        /// <summary>
        /// The return field values of the checked nodes, top down.
        /// </summary>
        public List<object> GetSelectedValues()
        {
            return AllNodes(cTreeList.Nodes).Where(n => n.Checked).Select(n => n.GetValue(gReturnField)).ToList();
        }

        /// <summary>
        /// Checks the nodes whose return field value is in the list (compared as text) and unchecks the others.
        /// </summary>
        public void SetSelectedValues(List<object> pValues)
        {
            HashSet<string> vValues = new HashSet<string>(pValues.Where(v => v != null).Select(v => v.ToString()));
            foreach (TreeListNode vNode in AllNodes(cTreeList.Nodes))
                vNode.Checked = vValues.Contains(vNode.GetDisplayText(gReturnField));
        }

        public void SetSelectedValuesFromString(string pValues, string pSeparator)
        {
            SetSelectedValues(pValues.Split(new[] { pSeparator }, StringSplitOptions.RemoveEmptyEntries).Select(v => (object)v.Trim()).ToList());
        }
        #endregion

        /// <summary>
        /// As CreateControls.ExpandToLevelN: 0 expands all nodes.
        /// </summary>
        public void ExpandToLevelN(int pLevel)
        {
            CreateControls.ExpandToLevelN(cTreeList, pLevel);
        }

        #region Layout
        /// <summary>
        /// The tree's columns (caption, width, order, visibility) as the layout of GridView, as GridUtil.GetGridViewLayout
        /// gives it; uncompressed it is the layout element without the XML declaration.
        /// </summary>
        public string GetGridViewLayoutFromTreeList(bool pUnCompressed)
        {
            foreach (GridColumn vGridColumn in cGridView.Columns)
            {
                TreeListColumn vColumn = cTreeList.Columns.ColumnByFieldName(vGridColumn.FieldName);
                vGridColumn.VisibleIndex = vColumn == null ? -1 : vColumn.VisibleIndex;
                if (vColumn == null) continue;
                vGridColumn.Caption = vColumn.Caption;
                vGridColumn.Width = vColumn.Width;
            }
            string vLayout = GridUtil.GetGridViewLayout(cGridView, pUnCompressed);
            if (!pUnCompressed || vLayout.Length == 0) return vLayout;
            XmlDocument vDoc = new XmlDocument();
            vDoc.LoadXml(vLayout);
            return vDoc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Restores a grid layout (compressed or not) into GridView and gives the tree's columns its captions, widths, order
        /// and visibility.
        /// </summary>
        public void SetTreeListLayoutFromGridViewLayout(string pLayout, bool pUnCompressed, bool pAddLogMessage)
        {
            if (string.IsNullOrEmpty(pLayout)) return;
            if (!GridUtil.RestoreGridViewLayout(cGridView, pUnCompressed ? Base64Compressor.Compress(pLayout) : pLayout))
            {
                if (pAddLogMessage) Log.AddLogMessage(LogInfoType.Error, string.Format("TreeList {0}: the grid layout could not be restored", Name));
                return;
            }
            cTreeList.BeginUpdate();
            foreach (TreeListColumn vColumn in cTreeList.Columns)
            {
                GridColumn vGridColumn = cGridView.Columns.ColumnByFieldName(vColumn.FieldName);
                if (vGridColumn == null) continue;
                vColumn.Caption = vGridColumn.Caption;
                vColumn.Width = vGridColumn.Width;
                vColumn.VisibleIndex = vGridColumn.VisibleIndex;
            }
            cTreeList.EndUpdate();
        }

        /// <summary>
        /// Reads a layout file as SaveLayoutToXml or GridUtil.SaveSingleLayoutForGridViewToFile write it.
        /// </summary>
        public void SetTreeListLayoutFromGridViewLayoutFile(string pFileName, bool pAddLogMessage)
        {
            if (!File.Exists(pFileName))
            {
                if (pAddLogMessage) Log.AddLogMessage(LogInfoType.Warning, string.Format("TreeList {0}: layout file {1} not found", Name, pFileName));
                return;
            }
            string vLayout = File.ReadAllText(pFileName).Trim();
            SetTreeListLayoutFromGridViewLayout(vLayout, vLayout.StartsWith("<"), pAddLogMessage);
        }

        /// <summary>
        /// Saves the layout to LayoutFile.
        /// </summary>
        public void SaveLayoutToXml()
        {
            if (!string.IsNullOrEmpty(LayoutFile))
                File.WriteAllText(LayoutFile, GetGridViewLayoutFromTreeList(true));
        }
        #endregion

        private static IEnumerable<TreeListNode> AllNodes(TreeListNodes pNodes)
        {
            foreach (TreeListNode vNode in pNodes)
            {
                yield return vNode;
                foreach (TreeListNode vChild in AllNodes(vNode.Nodes)) yield return vChild;
            }
        }
    }
}
