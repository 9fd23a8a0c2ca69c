/*
 * Shows a UserDialog's configured controls in a DevExpress layout control, where the user can fill
 * them in or, through the type editor below, rearrange them. The constructor hooks the
 * repository's global-value lookup, so expressions can read live control values by ID. On load,
 * the form restores remembered values from the registry, evaluates defaults and builds the layout.
 * OK copies editor values into Dialog.Values, may write them to an INI file, and then saves or
 * clears the registry entry depending on Remember This. Cancel only records the cancellation.
 * DialogLayoutEditor opens the form in customization mode and returns the saved layout string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraDataLayout;
using Microsoft.Win32;
using BRAVEBEX.Windows;
using BRAVEBEX.QA;
using BRAVEBEX.Evaluator;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using static BRAVEBEX.Evaluator.Helpers.GeneralHelper;

namespace BRAVEBEX.Proteus.Configuration.Editors {
  /// <summary>Summary description for DialogLayoutEditor.</summary>
  public partial class DialogLayoutEditorForm : XtraForm {
    /// <summary>
    /// Must be set before Load or any repository lookup, because both dereference it.
    /// </summary>
    public UserDialog Dialog { get; set; }
    /// <summary>
    /// Set only by ShowDesigner, and makes Load open the layout customization window.
    /// </summary>
    bool gShowDesigner = false;
    Repository gRepository = null;


    public DialogLayoutEditorForm() {
      InitializeComponent();
      // Normal runs are fill-in only; ShowDesigner re-enables customization.
      cLayoutControl.AllowCustomization = false;
      this.Load += new EventHandler(DialogLayoutEditorForm_Load);

      // While this handler stays attached, the evaluator can resolve IDs against this form's
      // current controls.
      Repository.Current.GetGlobalValue += new BRAVEBEX.Evaluator.GetGlobalValueDelegate(Repository_GetGlobalValue);
    }

    void Repository_GetGlobalValue(object sender, BRAVEBEX.Evaluator.GetGlobalValueEventArgs e) {
      // The item name is the last '#' segment, so "dlg#D1#Name" looks up the layout item named
      // "Name".
      if (e.ID.StartsWith("dlg#" + Dialog.EntityID + "#")) {
        String itemID = e.ID.Split('#').Last();
        BaseLayoutItem i = cLayoutControl.Items.FindByName(itemID);

        // Once OK or Cancel has stored "Cancelled", Cancelled and DialogResult answer from Values.
        // After a cancel, every other item resolves to null instead of its control's value.
        if ( Dialog.Values.ContainsKey("Cancelled") ) {
          if ( itemID == "Cancelled" ) {
            e.Value = Dialog.Values["Cancelled"];
            e.Handled = true;
            return;
          }
          else if ( itemID == "DialogResult" ) {
            e.Value = (Dialog.Values["Cancelled"].Equals(true) ? DialogResult.Cancel : DialogResult.OK);
            e.Handled = true;
            return;
          }
          else if ( Dialog.Values["Cancelled"].Equals(true) ) {
            e.Value = null;
            e.Handled = true;
            return;
          }
        }

        // Only BaseEdit controls answer. Other items leave e.Handled false.
        if ( i is LayoutControlItem ) {
          Control c = ((LayoutControlItem)i).Control;
          if ( c is DevExpress.XtraEditors.BaseEdit ) {
            e.Value = ((DevExpress.XtraEditors.BaseEdit)((LayoutControlItem)i).Control).EditValue;
            e.Handled = true;
          }
        }
      }
      else if ( e.ID.StartsWith("DLG#" + Dialog.EntityID + "#") ) {
        String itemID = e.ID.Split('#').Last();
        BaseLayoutItem i = cLayoutControl.Items.FindByName(itemID);
        if ( i is LayoutControlItem ) {
          Control c = ((LayoutControlItem)i).Control;
          if ( c is DevExpress.XtraEditors.BaseEdit ) {
            e.Value = (DevExpress.XtraEditors.BaseEdit)((LayoutControlItem)i).Control;
            e.Handled = true;
          }
        }
      }
    }
    public DialogLayoutEditorForm(UserDialog pDialog)
      : this() {
      this.Dialog = pDialog;
    }
    public DialogLayoutEditorForm(UserDialog pDialog, Repository pRepository)
      : this(pDialog) {
      this.gRepository = pRepository;
    }
    /// <summary>
    /// Restored values are put in place before defaults are evaluated and before LoadLayout builds
    /// the controls.
    /// </summary>
    private void DialogLayoutEditorForm_Load(object sender, EventArgs e) {
      this.LoadValuesFromRegistry(this.Dialog.Workspace);
      this.Dialog.ForceDefaultValueEvaluation();
      this.LoadLayout();
      if ( gShowDesigner ) 
        cLayoutControl.ShowCustomizationForm();
      BringToFront();
      Focus();
    }
    /// <summary>
    /// Controls are loaded, laid out and shown or hidden in that order, and then the form takes the
    /// dialog's stored size.
    /// </summary>
    private void LoadLayout() {
      if ( Dialog == null )
        return;
      this.Dialog.LoadControls(cLayoutControl);
      this.Dialog.ApplyLayout(cLayoutControl);
      this.Dialog.SetControlVisibility(cLayoutControl);
      this.MinimumSize = new Size(150, 100);
      this.Size = this.Dialog.Size;

      if ( !string.IsNullOrEmpty(this.Dialog.Caption) )
        this.Text = this.Dialog.Caption;

      this.cLayoutControl.Images = QSImageCollection.CurrentIconImageList;
    }

    #region Buttons
    /// <summary>
    /// Add-or-set keeps Add from throwing on a repeated key. Nothing is persisted on cancel.
    /// </summary>
    private void cCancelButton_Click(object sender, EventArgs e) {
      if ( !Dialog.Values.ContainsKey("Cancelled") )
        Dialog.Values.Add("Cancelled", true);
      else Dialog.Values["Cancelled"] = true;

      if ( !Dialog.Values.ContainsKey("DialogResult") )
        Dialog.Values.Add("DialogResult", (object)DialogResult.Cancel);
      else Dialog.Values["DialogResult"] = DialogResult.Cancel;

      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void cOKButton_Click(object sender, EventArgs e) {
      if ( !Dialog.Values.ContainsKey("Cancelled") )
        Dialog.Values.Add("Cancelled", false);
      else Dialog.Values["Cancelled"] = false;

      if ( !Dialog.Values.ContainsKey("DialogResult") )
        Dialog.Values.Add("DialogResult", DialogResult.OK);
      else Dialog.Values["DialogResult"] = DialogResult.OK;

      // PersistFile has its fields replaced and has the form "file|section".
      string persistFile = "";
      if ( !String.IsNullOrEmpty(this.Dialog.PersistFile) )
        persistFile = Repository.Current.ReplaceFields(this.Dialog.PersistFile);
 
      //Split in IniFile addition and embedded in registry
      string iniFile = persistFile.Split('|')[0].Trim();
      // Appending "|" guarantees a second element: "app.ini|Opts" gives section "Opts", while
      // "app.ini" gives "" and so falls back to "Settings".
      string iniSection = (persistFile + "|").Split('|')[1].Trim();
      if ( string.IsNullOrEmpty(iniSection) ) iniSection = "Settings";

      IniParser iniParser = null;
      // With no file part there is no parser, so values go only to the registry.
      if ( iniFile.Length > 0 ) {
        iniParser = new IniParser(iniFile);
      }

      foreach ( UserDialogItem i in Dialog.Items ) {
        // The layout item is matched by the dialog item's EntityID.
        DevExpress.XtraLayout.BaseLayoutItem li = cLayoutControl.Items.FindByName(i.EntityID);
        if ( li is LayoutControlItem ) {
          Control c = ((LayoutControlItem)li).Control;
          if ( c is DevExpress.XtraEditors.BaseEdit ) {
            // Controls that are neither BaseEdit nor QSTreeListControl keep whatever value Values
            // already holds.
            Dialog.Values[i.EntityID] = ((DevExpress.XtraEditors.BaseEdit)((LayoutControlItem)li).Control).EditValue;
          } else if ( c is QSTreeListControl ) {
            Dialog.Values[i.EntityID] = ((QSTreeListControl)((LayoutControlItem)li).Control).GetSelectedValues();
          }

          //Save in iniFile when applicable
          if ( iniParser != null ) {
            // Missing or null values write no setting.
            if ( Dialog.Values.ContainsKey(i.EntityID) && Dialog.Values[i.EntityID] != null ) {
              object val = Dialog.Values[i.EntityID];
              String setting = val.ToString();
              // Collections are joined with commas, and the trailing separator is cut off: [a,b]
              // becomes "a,b+," and then "a,b". An empty collection gives "".
              if ( val is ICollection<object> ) {
                string sep = ",";
                setting = "";
                foreach ( object p in (ICollection<object>)val ) {
                  setting += p + sep;
                }
                if ( setting.Length > 0)
                  setting = setting.Substring(0, setting.Length - sep.Length);
              }
              iniParser.AddSetting(iniSection, i.EntityID, setting);
            }
          }
        }
      }

      // Settings are added to the parser in every case, but the INI file is written only when
      // Remember This is checked. When it is unchecked, the registry entry is deleted and any INI
      // file is left as it was.
      if ( cRememberThis.Checked ) {
        this.SaveValuesToRegistry(this.Dialog.Workspace);
        if ( iniParser != null )
          iniParser.SaveSettings();
      }
      else {
        this.ClearValuesFromRegistry();
      }

      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    /// <summary>
    /// '/' in the title becomes '_': workspace "Sales/Q1" with entity "D1" gives
    /// "UserDialog_Sales_Q1_D1". A null workspace gives "UserDialog_D1".
    /// </summary>
    private String RegistryKeyUserDialog(Workspace pWorkspace, string pEntityID) {
      if ( pWorkspace == null  ) { 
        return "UserDialog_" + pEntityID;
      }
      return "UserDialog_" + pWorkspace.Title.Replace("/","_") + "_" + pEntityID;
    }
    #endregion

    #region Registry helpers
    /// <summary>
    /// Finding an entry also ticks Remember This. A failure is logged, and the dialog keeps its
    /// current values.
    /// </summary>
    private void LoadValuesFromRegistry(Workspace pWorkspace) {
      try {
        byte[] s = RegistrySettings.GetByteArray(RegistryKeyUserDialog(pWorkspace, Dialog.EntityID), null);
        if ( s != null ) {
          cRememberThis.Checked = true;
          MemoryStream ms = new MemoryStream(s);
          BinaryFormatter formatter = new BinaryFormatter();
          // A result that is not UserDialogValues is ignored.
          UserDialogValues v = formatter.Deserialize(ms) as UserDialogValues;
          if ( v != null )
            Dialog.Values = v;
        }
      }
      catch ( Exception e ) {
        Log.AddLogMessage(LogInfoType.Exception, String.Format("Error loading dialog values for dialog [{0}]: {1}", Dialog.EntityID, e));
      }
    }

    private void ClearValuesFromRegistry() {
      RegistrySettings.DeleteValue(RegistryKeyUserDialog(Dialog.Workspace, Dialog.EntityID));
    }

    /// <summary>
    /// The whole Values map is stored, including the Cancelled and DialogResult keys.
    /// </summary>
    private void SaveValuesToRegistry(Workspace pWorkspace) {
      try {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(ms, Dialog.Values);
        RegistrySettings.SetValue(RegistryKeyUserDialog(pWorkspace, Dialog.EntityID), ms.ToArray());
      }
      catch ( Exception e ) {
        Log.AddLogMessage(LogInfoType.Exception, String.Format("Error saving dialog values for dialog [{0}]: {1}", Dialog.EntityID, e));
      }
    }
    #endregion

    #region Layout helpers

    /// <summary>
    /// The flag is set before ShowDialog so that Load opens the customization window. The call
    /// blocks until the form closes.
    /// </summary>
    internal void ShowDesigner() {
      gShowDesigner = true;
      cLayoutControl.AllowCustomization = true;
      ShowDialog();
    }

    internal string GetLayout() {
      MemoryStream ms = new MemoryStream();
      StreamReader rs = new StreamReader(ms, Encoding.UTF8);
      cLayoutControl.SaveLayoutToStream(ms);
      // SaveLayoutToStream leaves the position at the end, so the stream is rewound before the
      // UTF-8 reader reads it back.
      ms.Position = 0;
      return rs.ReadToEnd();
    }
    #endregion

  }


  public class DialogLayoutEditor : System.Drawing.Design.UITypeEditor {
    /// <summary>
    /// Only UserDialog instances get the designer. After the modal form closes, its layout string
    /// becomes the property's new value.
    /// </summary>
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value) {
      UserDialog d = context.Instance as UserDialog;
      if ( d != null ) {
        DialogLayoutEditorForm ef = new DialogLayoutEditorForm(d);
        ef.Text = d.Caption;
        ef.ShowDesigner();
        return ef.GetLayout();
      }
      else return base.EditValue(context, provider, value);
    }
    /// <summary>
    /// Modal makes the property grid show an ellipsis button that calls EditValue.
    /// </summary>
    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
      return System.Drawing.Design.UITypeEditorEditStyle.Modal;
    }
  }

}
