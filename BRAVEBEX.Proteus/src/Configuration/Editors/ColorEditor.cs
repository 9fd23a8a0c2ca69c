/*
 * Lets a property grid edit a color string by showing a modal color dialog and returning the
 * dialog's string when the user presses OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors {
  /// <summary>
  /// Summary description for ColorEditor.
  /// </summary>
  public class ColorEditor : UITypeEditor {
    public ColorEditor() { }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      ColorEditorForm lForm = new ColorEditorForm();
      lForm.ColorString = (value as string);
      // This is set only after ColorString, so the change handlers fired during loading skip the
      // preview until every control holds its value. Cancel leaves value as passed in.
      lForm.ValuesLoaded = true;
      if (lForm.ShowDialog() == DialogResult.OK) value = lForm.ColorString;
      return base.EditValue(context, provider, value);
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.DropDown;
    }
  }
}
