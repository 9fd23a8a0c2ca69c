/*
 * Edits a color string of the form base-blend:factor,opacity% through two color pickers, sliders
 * mirrored into text boxes, and a preview box. The ColorString setter parses a string into the
 * controls. Each change rebuilds the string with GetColorString and repaints the preview. OK
 * stores the rebuilt string back into ColorString for the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using DevExpress.Utils;
using DevExpress.XtraBars;

using BRAVEBEX.Proteus.Util;

using BRAVEBEX.Windows;

namespace BRAVEBEX.Proteus.Configuration.Editors {
  public partial class ColorEditorForm : DevExpress.XtraEditors.XtraForm {
    /// <summary>
    /// Separates the color part from the opacity part; both building and parsing rely on it, so
    /// changing it changes stored strings.
    /// </summary>
    private const string TRANSPARENCY_SEPCHAR = ",";
    private string gColorString = "";
    private bool gValuesLoaded = false;

    public ColorEditorForm() {
      InitializeComponent();
    }

    public bool ValuesLoaded {
      get {
        return gValuesLoaded;
      }
      set {
        gValuesLoaded = value;
      }
    }

    public string ColorString {
      get {
        return gColorString;
      }
      set {
        gColorString = value;
        // Each percentage goes to both its slider and its text box; e.g. Red-Blue:40,30% loads
        // Red, Blue, 30 and 40.
        object[] lValues = GetControlValuesFromString(gColorString);
        cColorEdit1.EditValue = lValues[0];
        cColorEdit2.EditValue = lValues[1];
        cTrackTransparency.EditValue = lValues[2];
        cTransparencyPercent.EditValue = lValues[2];
        cTrackBlend.EditValue = lValues[3];
        cBlendFactor.EditValue = lValues[3];
        UpdatePreview();
      }
    }

    private string GetColorString(object pColorObject1, object pColorObject2, object pTransparencyPercent, object pBlendPercent) {
      // Returns an empty string only when no color is set and both percentages are null.
      if ((pColorObject1 == null || Color.Empty.Equals(pColorObject1)) && (pColorObject2 == null || Color.Empty.Equals(pColorObject2)) && pTransparencyPercent == null && pBlendPercent == null) return "";
      string lColorStr1 = "";
      string lColorStr2 = "";
      string lBaseColor = "";
      string lResult = "";
      if (pColorObject1 is Color) {
        Color lColor = (Color)pColorObject1;
        if (lColor.IsNamedColor) lColorStr1 = lColor.Name;
        else lColorStr1 = ColorHelper.GetHexColor(lColor);
        lBaseColor = lColorStr1;
      }
      if (pColorObject2 is Color) {
        Color lColor = (Color)pColorObject2;
        // The blend color is written only when it is set and a blend factor is given, e.g.
        // Red-Blue:40; otherwise the base color stands alone.
        if (!lColor.IsEmpty && pBlendPercent.ToString().Length>0) {
          if (lColor.IsNamedColor) lColorStr2 = lColor.Name;
          else lColorStr2 = ColorHelper.GetHexColor(lColor);
          lBaseColor = String.Format("{0}-{1}:{2}", lColorStr1, lColorStr2, pBlendPercent.ToString());
        }
      }
      lResult = lBaseColor;
      // The opacity suffix comes from the text box's current text, not from pTransparencyPercent;
      // with 30, Red-Blue:40 becomes Red-Blue:40,30%.
      if (cTransparencyPercent.Text.Length > 0)  lResult = String.Format("{0}{1}{2}%", lResult, TRANSPARENCY_SEPCHAR, cTransparencyPercent.Text);
      return lResult;
    }

    private void cOK_Click(object sender, EventArgs e) {
      // Proteus color will just be a combination of the two color strings and the transparency percent
      string lPColor = GetColorString(cColorEdit1.EditValue, cColorEdit2.EditValue, cTransparencyPercent.EditValue, cBlendFactor.EditValue);
      // Going through the setter reparses the string into the controls, and the caller reads
      // ColorString after the OK button's DialogResult closes the dialog.
      ColorString = lPColor;
    }

    /// <summary>
    /// Returns base color, blend color, opacity text and blend text in that order, with nulls and
    /// empty texts for absent parts or empty input.
    /// </summary>
    public object[] GetControlValuesFromString(string pProteusColorString) {
      if (String.IsNullOrEmpty(pProteusColorString)) return new object[] { null, null, "", "" };
      Object lBaseColor = null;
      Object lBlendColor = null;
      string lTransparencyPercent = "";
      string lBlendPercent = "";
      string lBaseColorString = "";
      string lBase = "";
      string lGrad = "";
      int lTpos = pProteusColorString.IndexOf(TRANSPARENCY_SEPCHAR);
      // strip off % if it exists
      if (lTpos >= 0) {
        // Only the text before and after the first comma is used; e.g. Red-Blue:40,30% yields
        // Red-Blue:40 and 30.
        lBaseColorString = pProteusColorString.Split(TRANSPARENCY_SEPCHAR.ToCharArray())[0];
        lTransparencyPercent = pProteusColorString.Split(TRANSPARENCY_SEPCHAR.ToCharArray())[1];
        lTransparencyPercent = lTransparencyPercent.Replace("%","").Trim();
      }
      else {
        lBaseColorString = pProteusColorString;
      }
      // might have gradient for non-transparent color
      int lpos = lBaseColorString.IndexOf(":");
      if (lpos >= 0) {
        // Red-Blue:40 splits into blend text 40 and Red-Blue, and the hyphen then separates the
        // base color from the blend color.
        lBlendPercent = lBaseColorString.Split(":".ToCharArray())[1];
        string lBasePart = lBaseColorString.Split(":".ToCharArray())[0];
          int lpos2 = lBasePart.IndexOf("-");
          if (lpos2 >= 0) {
            lBase = lBasePart.Split("-".ToCharArray())[0];
            lGrad = lBasePart.Split("-".ToCharArray())[1];
          lBaseColor = ColorHelper.ColorFromString(lBase);
          lBlendColor = ColorHelper.ColorFromString(lGrad);
          } else {
          }
      }
      else {
        // Without a colon, the whole remainder is read as the base color and the blend color stays
        // null.
        lBaseColor = ColorHelper.ColorFromString(lBaseColorString);
      }
      return new object[] { lBaseColor, lBlendColor, lTransparencyPercent, lBlendPercent };
    }

    private void cCancel_Click(object sender, EventArgs e) {
    }

    private void cClear_Click(object sender, EventArgs e) {
      cColorEdit1.EditValue = null;
      cColorEdit2.EditValue = null;
      cTrackTransparency.EditValue = "";
      cTrackBlend.EditValue = "";
      cTransparencyPercent.EditValue = "";
      cBlendFactor.EditValue = "";
      cResultColor.Text = "";
      cResultColor.BackColor = Color.Empty;
    }

    private void UpdatePreview() {
      // Proteus color will just be a combination of the two color strings and the transparency percent
      string lPColor = GetColorString(cColorEdit1.EditValue, cColorEdit2.EditValue, cTransparencyPercent.EditValue, cBlendFactor.EditValue);
      cResultColor.Text = lPColor;
      cResultColor.BackColor = ColorHelper.ColorFromString(lPColor);
    }

    private void cColorEdit1_EditValueChanged(object sender, EventArgs e) {
      // Skipped during loading, because the setter refreshes the preview itself once all controls
      // are filled.
      if (!gValuesLoaded) return;
      UpdatePreview();
    }

    private void cTransparencyPercent_EditValueChanged(object sender, EventArgs e) {
      if (!gValuesLoaded) return;
      UpdatePreview();
    }

    private void cColorEdit2_EditValueChanged(object sender, EventArgs e) {
      if (!gValuesLoaded) return;
      UpdatePreview();
    }

    private void cBlendFactor_EditValueChanged(object sender, EventArgs e) {
      if (!gValuesLoaded) return;
      UpdatePreview();
    }

    private void cTrackBlend_EditValueChanged(object sender, EventArgs e) {
      // A slider at 0 clears the blend text, so zero blend is stored as no blend; the text box's
      // own handler then refreshes the preview.
      if (cTrackBlend.EditValue.ToString() == "0") cBlendFactor.Text = "";
      else cBlendFactor.Text = cTrackBlend.EditValue.ToString();
    }

    private void cTrackTransparency_EditValueChanged(object sender, EventArgs e) {
      // Likewise, 0 opacity clears the text, so GetColorString writes no opacity suffix.
      if (cTrackTransparency.EditValue.ToString() == "0") cTransparencyPercent.Text = "";
      else cTransparencyPercent.Text = cTrackTransparency.EditValue.ToString();
    }

    private void ColorEditorForm_FormClosed(object sender, FormClosedEventArgs e) {
    }
  }
}
