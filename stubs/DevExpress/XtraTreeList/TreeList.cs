// Stand-in for DevExpress TreeList: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    // Nodes over the bound list (KeyFieldName/ParentFieldName) or appended by hand, shown in a plain TreeView.
    public class TreeList : Control, ISupportInitialize
    {
        /// <summary>
        /// Rows are plain TreeView nodes whose text joins the visible columns' display texts with
        /// four spaces. So there are no column headers, cells or in-place editors, unlike the
        /// DevExpress control, which draws a grid of columns.
        /// </summary>
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        object dataSource;
        IList list;
        int nextId, updateCount;
        bool syncing;
        TreeListNode focused;
        TreeListHandler handler;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Controls.Add(view);
            view.AfterSelect += (s, e) => { if (!syncing) FocusedNode = e.Node?.Tag as TreeListNode; };
            view.BeforeCheck += (s, e) =>
            {
                if (syncing) return;
                var n = (TreeListNode)e.Node.Tag;
                var a = new CheckNodeEventArgs(n, n.CheckState, n.Checked ? CheckState.Unchecked : CheckState.Checked);
                BeforeCheckNode?.Invoke(this, a);
                e.Cancel = !a.CanCheck;
            };
            view.AfterCheck += (s, e) =>
            {
                if (syncing) return;
                var n = (TreeListNode)e.Node.Tag;
                n.SetCheckStateFromView(e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
                AfterCheckNode?.Invoke(this, new NodeEventArgs(n));
            };
            view.AfterExpand += (s, e) => ((TreeListNode)e.Node.Tag).SetExpandedFromView(true);
            // the view collapses the nodes it clears when it is rebuilt: they stay expanded
            view.AfterCollapse += (s, e) => { if (!syncing) ((TreeListNode)e.Node.Tag).SetExpandedFromView(false); };
            view.MouseDown += (s, e) => OnMouseDown(e);
            view.MouseUp += (s, e) => OnMouseUp(e);
            view.MouseMove += (s, e) => OnMouseMove(e);
            view.MouseClick += (s, e) => OnMouseClick(e);
            view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            view.Click += (s, e) => OnClick(e);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
            view.KeyPress += (s, e) => OnKeyPress(e);
            view.KeyUp += (s, e) => OnKeyUp(e);
        }

        public TreeListColumnCollection Columns { get; }
        public List<TreeListColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public TreeListNodes Nodes { get; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string ImageIndexFieldName { get; set; } = "ImageIndex";
        public object SelectImageList { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ToolTipController ToolTipController { get; set; }
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        /// <summary>
        /// Always Regular in this stub; DevExpress reports the control's current state, such as
        /// while a cell editor is open.
        /// </summary>
        public TreeListState State => TreeListState.Regular;
        /// <summary>
        /// Only stored: setting it does not scroll the view, unlike DevExpress, which scrolls so
        /// that the node at this index becomes the top one.
        /// </summary>
        public int TopVisibleNodeIndex { get; set; }
        public TreeListHandler Handler => handler ?? (handler = new TreeListHandler(this));

        public event NodeEventHandler AfterCheckNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// This stub never raises CompareNodeValues, CustomDrawNodeCell, CustomDrawNodeImages or
        /// HiddenEditor, while DevExpress raises them when it sorts, paints node cells and images,
        /// and closes an editor.
        /// </summary>
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterFocusNode;
        public event EventHandler HiddenEditor;

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (list is IBindingList old) old.ListChanged -= List_ListChanged;
                dataSource = value;
                list = value == null ? null : ListBindingHelper.GetList(value) as IList;
                if (list is IBindingList bl) bl.ListChanged += List_ListChanged;
                if (Columns.Count == 0 && value != null)
                    foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(value))
                        if (p.Name != KeyFieldName && p.Name != ParentFieldName) Columns.Add(new TreeListColumn { FieldName = p.Name, Caption = p.Name, Name = "col" + p.Name, VisibleIndex = Columns.Count });
                if (list == null) ClearNodes(); else RefreshDataSource();
            }
        }

        void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            var n = e.ListChangedType == ListChangedType.ItemChanged ? FindNodeByID(e.NewIndex) : null;
            if (n != null) n.view.Text = NodeText(n); else RefreshDataSource();
        }

        public TreeListNode FocusedNode
        {
            get => focused;
            set
            {
                if (focused == value) return;
                var old = focused;
                focused = value;
                syncing = true;
                view.SelectedNode = value?.view;
                syncing = false;
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
                AfterFocusNode?.Invoke(this, new NodeEventArgs(value));
            }
        }

        // Builds the nodes again from the bound list; expanded and focused nodes keep their state by key.
        public void RefreshDataSource()
        {
            if (list == null) return;
            var expandedKeys = new HashSet<object>(AllNodes().Where(n => n.Expanded).Select(n => Key(n)).Where(k => k != null));
            var focusedKey = focused == null ? null : Key(focused);
            Nodes.Clear();
            focused = null;
            var byKey = new Dictionary<object, TreeListNode>();
            var all = new List<TreeListNode>();
            for (int i = 0; i < list.Count; i++)
            {
                var n = new TreeListNode(this, i, null) { record = list[i] };
                all.Add(n);
                var k = Key(n);
                if (k != null && !byKey.ContainsKey(k)) byKey.Add(k, n);
            }
            foreach (var n in all)
            {
                var pk = GetNodeValue(n, ParentFieldName);
                if (pk != null && pk != DBNull.Value && byKey.TryGetValue(pk, out var p) && p != n) { n.ParentNode = p; p.Nodes.Add(n); }
                else Nodes.Add(n);
            }
            nextId = list.Count;
            foreach (var n in all) if (expandedKeys.Contains(Key(n) ?? "")) n.SetExpandedFromView(true);
            RebuildView();
            var f = focusedKey == null ? null : all.FirstOrDefault(n => Equals(Key(n), focusedKey));
            FocusedNode = f ?? Nodes.FirstNode;
        }

        object Key(TreeListNode n) { var k = GetNodeValue(n, KeyFieldName); return k == DBNull.Value ? null : k; }

        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId));
        public TreeListNode AppendNode(object nodeData, int parentNodeId, CheckState checkState) { var n = AppendNode(nodeData, parentNodeId); n.CheckState = checkState; return n; }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var n = new TreeListNode(this, nextId++, parentNode) { values = nodeData as object[] };
            if (n.values == null) n.record = nodeData;
            (parentNode?.Nodes ?? Nodes).Add(n);
            n.view.Text = NodeText(n);
            (parentNode?.view.Nodes ?? view.Nodes).Add(n.view);
            return n;
        }

        public void ClearNodes() { Nodes.Clear(); view.Nodes.Clear(); nextId = 0; focused = null; }

        // A bound node's record is removed from the list; an appended node only from the tree.
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            if (node.record != null && list != null && !list.IsReadOnly && !list.IsFixedSize)
            {
                list.Remove(node.record);
                if (!(list is IBindingList)) RefreshDataSource();
                return;
            }
            var next = node.NextNode ?? node.ParentNode;
            (node.ParentNode?.Nodes ?? Nodes).Remove(node);
            node.view.Remove();
            if (focused == node) FocusedNode = next;
        }

        IEnumerable<TreeListNode> AllNodes() => Flatten(Nodes);
        static IEnumerable<TreeListNode> Flatten(TreeListNodes nodes) { foreach (var n in nodes) { yield return n; foreach (var c in Flatten(n.Nodes)) yield return c; } }
        public TreeListNode FindNodeByKeyID(object keyID) => AllNodes().FirstOrDefault(n => Equals(GetNodeValue(n, KeyFieldName), keyID));
        public TreeListNode FindNodeByID(int nodeID) => AllNodes().FirstOrDefault(n => n.Id == nodeID);

        internal TreeListColumn FindColumn(object column) =>
            column is TreeListColumn c ? c : column is string s ? Columns[s] : column is int i && i >= 0 && i < Columns.Count ? Columns[i] : null;

        internal object GetNodeValue(TreeListNode node, object column)
        {
            var c = FindColumn(column);
            if (node.values != null) { int i = c?.AbsoluteIndex ?? -1; return i >= 0 && i < node.values.Length ? node.values[i] : null; }
            string field = c?.FieldName ?? column as string;
            switch (node.record)
            {
                case null: return null;
                case DataRowView v: return v.Row.Table.Columns.Contains(field) ? v[field] : null;
                case DataRow r: return r.Table.Columns.Contains(field) ? r[field] : null;
                default: return field == null ? null : TypeDescriptor.GetProperties(node.record)[field]?.GetValue(node.record);
            }
        }

        internal void SetNodeValue(TreeListNode node, object column, object value)
        {
            var c = FindColumn(column);
            if (node.values != null) { int i = c?.AbsoluteIndex ?? -1; if (i >= 0 && i < node.values.Length) node.values[i] = value; }
            else
            {
                string field = c?.FieldName ?? column as string;
                if (node.record is DataRowView v) v[field] = value;
                else if (node.record is DataRow r) r[field] = value;
                else if (node.record != null) TypeDescriptor.GetProperties(node.record)[field]?.SetValue(node.record, value);
            }
            node.view.Text = NodeText(node);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(c, node, value));
        }

        // The tree shows the texts of the visible columns in column order (else of the first column).
        string NodeText(TreeListNode n)
        {
            var cols = VisibleColumns.Count > 0 ? VisibleColumns : Columns.Take(1).ToList();
            if (cols.Count > 0) return string.Join("    ", cols.Select(c => n.GetDisplayText(c))).TrimEnd();
            return (n.values != null && n.values.Length > 0 ? n.values[0] : n.record)?.ToString() ?? "";
        }

        void RebuildView()
        {
            if (updateCount > 0) return;
            syncing = true;
            view.BeginUpdate();
            view.CheckBoxes = OptionsView.ShowCheckBoxes;
            view.Nodes.Clear();
            void Add(TreeNodeCollection target, TreeListNodes nodes)
            {
                foreach (var n in nodes)
                {
                    n.view.Nodes.Clear();
                    n.view.Text = NodeText(n);
                    n.view.Checked = n.Checked;
                    target.Add(n.view);
                    Add(n.view.Nodes, n.Nodes);
                    if (n.Expanded) n.view.Expand();
                }
            }
            Add(view.Nodes, Nodes);
            view.SelectedNode = focused?.view;
            view.EndUpdate();
            syncing = false;
        }

        internal void RefreshView() { if (updateCount == 0 && IsHandleCreated) RebuildView(); }

        internal void SyncNode(TreeListNode n)
        {
            if (syncing) return;
            syncing = true;
            view.CheckBoxes = OptionsView.ShowCheckBoxes;
            n.view.Checked = n.Checked;
            if (n.Expanded) n.view.Expand(); else n.view.Collapse();
            syncing = false;
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); RebuildView(); }

        public void ExpandAll() { foreach (var n in AllNodes()) n.SetExpandedFromView(true); syncing = true; view.ExpandAll(); syncing = false; }
        public void CollapseAll() { foreach (var n in AllNodes()) n.SetExpandedFromView(false); syncing = true; view.CollapseAll(); syncing = false; }
        public void MakeNodeVisible(TreeListNode node) => node?.view.EnsureVisible();
        /// <summary>
        /// BestFitColumns, ShowFindPanel, HideFindPanel, CloseEditor and ForceInitialize do nothing
        /// here. In DevExpress they resize columns to their content, show or hide the find panel,
        /// close the active cell editor and finish the control's initialization.
        /// </summary>
        public void BestFitColumns() { }
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public void CloseEditor() { }
        public void ForceInitialize() { }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RebuildView(); }
        public void BeginInit() => updateCount++;
        public void EndInit() => EndUpdate();

        /// <summary>
        /// Column is always the first visible column, and the type is only Empty or Cell, whatever
        /// part of the row is hit. DevExpress reports the column under the point and tells headers,
        /// buttons, indicators and other areas apart.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var tn = view.GetNodeAt(pt);
            return new TreeListHitInfo
            {
                Node = tn?.Tag as TreeListNode,
                HitInfoType = tn == null ? HitInfoType.Empty : HitInfoType.Cell,
                Column = tn == null ? null : VisibleColumns.FirstOrDefault(),
                Bounds = tn?.Bounds ?? Rectangle.Empty
            };
        }

        // Shows the column chooser at the given screen point.
        public virtual void ColumnsCustomization(Point location)
        {
            var f = CreateCustomizationForm();
            f.Location = location;
            f.Show(FindForm());
        }
        protected virtual TreeListCustomizationForm CreateCustomizationForm() => new TreeListCustomizationForm(this, Handler);

        // Writes the visible columns of every node, depth first, through the printing system.
        public void ExportToXlsx(string filePath)
        {
            var ps = new DevExpress.XtraPrinting.PrintingSystem();
            var page = new DevExpress.XtraPrinting.Page();
            ps.Pages.Add(page);
            var cols = VisibleColumns;
            var lines = new List<string[]> { cols.Select(c => c.Caption).ToArray() };
            lines.AddRange(AllNodes().Select(n => cols.Select(c => n.GetDisplayText(c)).ToArray()));
            for (int r = 0; r < lines.Count; r++)
                for (int c = 0; c < lines[r].Length; c++)
                    page.Bricks.Add(new DevExpress.XtraPrinting.TextBrick { Text = lines[r][c], Rect = new RectangleF(20 + c * 100, 40 + r * 20, 100, 20) });
            ps.ExportToXlsx(filePath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && list is IBindingList bl) bl.ListChanged -= List_ListChanged;
            base.Dispose(disposing);
        }
    }
}
