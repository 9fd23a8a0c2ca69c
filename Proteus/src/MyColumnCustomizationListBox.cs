/*
 * Fills a grid's column chooser with the hidden columns that the owning MyCustomizationFormData
 * accepts, sorted by display caption. Populate clears and rebuilds the items between BeginUpdate
 * and EndUpdate. GetCustomizationCaption supplies the caption that is used both for the filter and
 * for the sort. ColumnComparer breaks ties between equal captions by AbsoluteIndex.
 */
using System.Collections;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;

namespace Proteus
{
    public class MyColumnCustomizationListBox : ColumnCustomizationListBox
    {
        public MyColumnCustomizationListBox(CustomizationForm form) : base(form)
        {
        }

        /// <summary>
        /// Takes the first non-empty value from CustomizationCaption, Caption, FieldName and then
        /// GetCaption. For example, a column with no captions but FieldName "Qty" yields "Qty".
        /// </summary>
        private static string GetCustomizationCaption(GridColumn col)
        {
            string s = col.CustomizationCaption;
            if (string.IsNullOrEmpty(s))
                s = col.Caption;
            if (string.IsNullOrEmpty(s))
                s = col.FieldName;
            if (string.IsNullOrEmpty(s))
                s = col.GetCaption();
            return s;
        }

        private class ColumnComparer : IComparer
        {
            // ReSharper disable RedundantBaseQualifier
            int System.Collections.IComparer.Compare(object a, object b)
            {
                GridColumn ca = ((GridColumn)a);
                GridColumn cb = ((GridColumn)b);
                var r = Comparer.Default.Compare(GetCustomizationCaption(ca), GetCustomizationCaption(cb));
                if (r == 0)
                {
                    // Equal captions are ordered by AbsoluteIndex. Two columns both captioned
                    // "Total" therefore keep their grid order instead of an arbitrary one.
                    r = Comparer.Default.Compare(ca.AbsoluteIndex, cb.AbsoluteIndex);
                }
                return r;
            }
            // ReSharper restore RedundantBaseQualifier
        }

        public override void Populate()
        {
		        var lMyCustomizationFormData = CustomizationForm as MyCustomizationFormData;
            Items.BeginUpdate();
            try
            {
                Items.Clear();
                ArrayList colList = new ArrayList();

				foreach (GridColumn avCurrent in View.Columns)
				{
					// The form decides whether each column is offered, based on its hidden state,
					// its caption and its data type.
					if (lMyCustomizationFormData.ShouldColumnBeVisible(avCurrent,GetCustomizationCaption(avCurrent))) 
						{
						colList.Add(avCurrent);
						}
				}
                colList.Sort(new ColumnComparer());
                foreach (GridColumn colActual in colList)
                {
                    Items.Add(colActual);
                }
            }
            finally
            {
                // EndUpdate runs even if filtering throws, so the list never stays in update mode.
                Items.EndUpdate();
            }
        }
    }
}
