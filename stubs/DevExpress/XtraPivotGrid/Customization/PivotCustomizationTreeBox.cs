// Stand-in for DevExpress PivotCustomizationTreeBox: only the members this code calls.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid.Customization
{
    /// <summary>The list of the field list form; its context menu puts the selected field in an area or hides it.</summary>
    public class PivotCustomizationTreeBox : CustomizationListBoxBase
    {
        public PivotCustomizationTreeBox(CustomizationForm form)
        {
            CustomizationForm = form;
            ContextMenuStrip = new ContextMenuStrip();
            foreach (PivotArea area in Enum.GetValues(typeof(PivotArea))) ContextMenuStrip.Items.Add(area.ToString(), null, (s, e) => MoveSelected(area, true));
            ContextMenuStrip.Items.Add("Hidden", null, (s, e) => MoveSelected(PivotArea.FilterArea, false));
        }
        public CustomizationForm CustomizationForm { get; }
        public PivotGridData Data => CustomizationForm.Data;
        public CustomizationFormFields CustomizationFields => new CustomizationFormFields(Data.PivotGrid.Fields.Where(f => f.Options.ShowInCustomizationForm));
        protected virtual PivotCustomizationFieldsTreeBase CreateFieldsTree() => new PivotCustomizationFieldsTree(CustomizationFields, Data);
        public override void Populate()
        {
            PivotCustomizationFieldsTreeBase tree = CreateFieldsTree();
            tree.Populate();
            Items.BeginUpdate();
            try { Items.Clear(); foreach (PivotCustomizationTreeNodeBase node in tree.Nodes) Items.Add(node); }
            finally { Items.EndUpdate(); }
        }
        void MoveSelected(PivotArea area, bool visible)
        {
            if (!(SelectedItem is PivotCustomizationTreeNodeBase node)) return;
            int index = SelectedIndex;
            PivotGridControl pivot = Data.PivotGrid;
            pivot.BeginUpdate();
            node.Field.AreaIndex = pivot.Fields.Count(f => f.Visible && f.Area == area && f != node.Field);
            node.Field.Visible = visible;
            node.Field.Area = area;
            pivot.EndUpdate();
            Populate();
            SelectedIndex = Math.Min(index, Items.Count - 1);
        }
    }
}
