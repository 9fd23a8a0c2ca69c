/*
 * A grid column chooser that narrows the list of hidden columns by a typed caption prefix and by
 * data types checked in a combo box. It keeps both settings and its own bounds in the registry.
 * CreateListBox builds the list, the type combo at the bottom and the prefix box at the top. It
 * then binds the text box to Pattern and restores the saved settings. Each change to Pattern or to
 * the combo repopulates the list, which calls back into ShouldColumnBeVisible for every column. On
 * closing, the checked types, the pattern and the bounds are written back under keys that carry
 * the type name and the table index.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Proteus;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraEditors;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Windows;

namespace Proteus
{
	public class MyCustomizationFormData : MyCustomizationForm
    {
        private TextEdit fPatternEdit;
        private string _pattern;
        private ColumnDataTypeCheckedComboBoxEdit gCheckedComboBoxEdit = null;

        /// <summary>
        /// pType is used both as the title prefix and as the registry key suffix. For example,
        /// "Orders" gives the title "Orders: Column Chooser".
        /// </summary>
        public MyCustomizationFormData(GridView view, string pType) : base(view)
        {
            if (!String.IsNullOrEmpty(pType))
                Text = pType + @": Column Chooser";
            else
                Text = "Column Chooser";
            RegistryKeyPostFix = pType;
			FormClosing += MyCustomizationForm_FormClosing;
        }

        private void MyCustomizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Settings are saved while the form is closing, so anything changed while it is open
			// is restored the next time a form opens with the same key suffix.
			RegistrySettings.SetValue(RegistryKeyGridFieldListCheckedList(), gCheckedComboBoxEdit.GetColumnDataTypeCheckedList());
            // While Pattern is still null (never typed or restored), the stored filter is left as
            // it was.
            if (Pattern != null)
                RegistrySettings.SetValue(RegistryKeyGridFieldListFilter(), Pattern);
            var b = Bounds;
            // Bounds are stored as "X,Y,Width,Height", for example "10,20,300,400".
            RegistrySettings.SetValue(RegistryKeyColumnChooserSize(), String.Format("{0},{1},{2},{3}", b.X, b.Y, b.Width, b.Height));
        }

        public string Pattern
        {
            get{return _pattern;}
            // Setting the pattern immediately refills the list, so typing in the bound text box
            // filters as you type.
            set { _pattern = value; ActiveListBox.Populate(); }
        }

        protected override void CreateListBox()
        {
            base.CreateListBox();
            ActiveListBox.Font = new Font("Arial",8f);
            ActiveListBox.Dock = DockStyle.Fill;
            Controls.Add(ActiveListBox);
		
            gCheckedComboBoxEdit = ColumnDataTypeCheckedComboBoxEdit.CreateCheckedComboBoxEdit();
			gCheckedComboBoxEdit.Dock = DockStyle.Bottom;
			gCheckedComboBoxEdit.EditValueChanged += vCheckedComboBoxEdit_EditValueChanged;
			Controls.Add(gCheckedComboBoxEdit);

            fPatternEdit = new TextEdit();
            fPatternEdit.Dock = DockStyle.Top;
            Controls.Add(fPatternEdit);
            // The list is populated before the binding is added and before saved settings are
            // applied. Restoring a non-empty pattern then populates it again.
            ActiveListBox.Populate();
            // OnPropertyChanged pushes every keystroke into Pattern instead of waiting for the
            // editor to lose focus.
            fPatternEdit.DataBindings.Add("EditValue", this, "Pattern", true, DataSourceUpdateMode.OnPropertyChanged);
			
            string lCheckedList = RegistrySettings.GetStringValue(RegistryKeyGridFieldListCheckedList(), "");
            string lPattern = RegistrySettings.GetStringValue(RegistryKeyGridFieldListFilter(), ""); ;
            gCheckedComboBoxEdit.SetColumnDataTypeCheckedList(lCheckedList);
            // An empty stored filter is not applied, so Pattern keeps its current value.
            if (!String.IsNullOrEmpty(lPattern))
                Pattern = lPattern;

        }

        /// <summary>
        /// Supplies the sorting and filtering list box, whose Populate consults this form's
        /// ShouldColumnBeVisible.
        /// </summary>
        protected override CustomizationListBoxBase CreateCustomizationListBox()
        {
            MyColumnCustomizationListBox box = new MyColumnCustomizationListBox(this);
            return box;
        }

        public override string RegistryKeyPostFix
        {
            get
            {
                return base.RegistryKeyPostFix;
            }
            set
            {
                // When the grid is bound to a DataView over a QSBaseTable, the table's Index is
                // appended to the suffix. For example, "Orders" with index 3 becomes "Orders3", so
                // each table keeps its own settings.
                string r = value;
                if (View.DataSource != null && View.DataSource is DataView)
                {
                    DataView dv = (DataView)View.DataSource;
                    if (dv.Table != null && dv.Table is QSBaseTable)
                    {
                        QSBaseTable qstab = (QSBaseTable)dv.Table;
                        r += qstab.Index.ToString();
                    }
                }
                base.RegistryKeyPostFix = r;
            }
        }

		private void vCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
		{
			CheckedComboBoxEdit lCheckedComboBoxEdit = (CheckedComboBoxEdit)sender;
            ActiveListBox.Populate();
        }

        /// <summary>
        /// A column is offered only when all of these hold: it is currently hidden, its caption
        /// does not start with '§', and its caption starts with Pattern, ignoring case (any caption
        /// passes when Pattern is empty). For a QSBaseTable reached through a DataView or a
        /// QSBindingSource, its data column's type must also be checked in the combo. Other data
        /// sources skip the type check.
        /// </summary>
        public bool ShouldColumnBeVisible(GridColumn pGridColumn, string pColCaption)
        {
        		var lVisible = false;
            if (!pGridColumn.Visible)
            {
			        lVisible = !pColCaption.StartsWith("§")  &&
			                          (String.IsNullOrEmpty(Pattern) ||
			                           pColCaption.StartsWith(Pattern, StringComparison.CurrentCultureIgnoreCase));
			        if (lVisible)
			        {
                    if (View.DataSource != null)
                    {
                        if (View.DataSource is DataView)
                        {
                            DataView mDV = (DataView)View.DataSource;
                            if (mDV.Table != null && mDV.Table is QSBaseTable)
                            {
                                QSBaseTable lQSBaseTable = (QSBaseTable)mDV.Table;
                                DataColumn mDC = lQSBaseTable.FindColumnByFieldName(pGridColumn.FieldName);
                                // Before the combo exists, the type check is skipped and the
                                // prefix result stands.
                                if (gCheckedComboBoxEdit != null)
					                lVisible = gCheckedComboBoxEdit.IsChecked(mDC);
                            }

                        }
                        else if(View.DataSource is QSBindingSource)
                        {
                            QSBindingSource qSBindingSource = (QSBindingSource)View.DataSource;
                            if (qSBindingSource.PDSTable != null)
                            {
                                DataColumn mDC = ((QSBaseTable)qSBindingSource.PDSTable).FindColumnByFieldName(pGridColumn.FieldName);
                                if (gCheckedComboBoxEdit != null)
                                    lVisible = gCheckedComboBoxEdit.IsChecked(mDC);
                            }
                        }
                    }
                }
            }
            return lVisible ;
        }
    }
}
