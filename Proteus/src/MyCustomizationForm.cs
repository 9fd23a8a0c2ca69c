using System;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using BRAVEBEX.Windows;

namespace Proteus
{
    /// <summary>
    /// Column chooser that remembers its bounds, type filter and prefix per RegistryKeyPostFix, and
    /// opens where the grid's layout placed it.
    /// </summary>
    public class MyCustomizationForm : CustomizationForm
    {
        public MyCustomizationForm(GridView view) : base(view)
        {
        }

        public virtual string RegistryKeyPostFix { get; set; }

        protected string RegistryKeyColumnChooserSize() => "RegistryKeyColumnChooserSize_" + RegistryKeyPostFix;
        protected string RegistryKeyGridFieldListCheckedList() => "GridFieldListCheckedList_" + RegistryKeyPostFix;
        protected string RegistryKeyGridFieldListFilter() => "RegistryKeyGridFieldListFilter_" + RegistryKeyPostFix;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Stored bounds "X,Y,Width,Height" win; else the place the grid's layout gave.
            string[] lBounds = RegistrySettings.GetStringValue(RegistryKeyColumnChooserSize(), "").Split(',');
            int x, y, w, h;
            if (lBounds.Length >= 4 && int.TryParse(lBounds[0], out x) && int.TryParse(lBounds[1], out y) && int.TryParse(lBounds[2], out w) && int.TryParse(lBounds[3], out h) && h > 100 && w > 50)
                Bounds = new Rectangle(x, y, w, h);
            else if (View.GridControl is QSGridControlData lGrid && !lGrid.FieldListLocation.IsEmpty)
            {
                Location = lGrid.FieldListLocation;
                if (lGrid.FieldListHeight > 100 && lGrid.FieldListWidth > 50) Size = new Size(lGrid.FieldListWidth, lGrid.FieldListHeight);
            }
        }
    }
}
