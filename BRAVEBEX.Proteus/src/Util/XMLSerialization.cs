/*
 * Saves the values of a form's controls into an XML document and writes them back later, matching
 * controls by Name. The saved document has a "Controls" root holding one "Control" element per
 * control, with Name, Value and full Type name attributes. On restore, the stored Type name
 * chooses how Value is applied. Both directions walk the whole nested control tree through
 * GetControls and findControls. The GetControlValue and GetXML*Value helpers read single
 * attributes and fall back to a caller-supplied default. DetectDateTimeValuesFromString parses a
 * start and end date by trying a list of cultures.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QA = BRAVEBEX.QA;
using System.Drawing;
using System.Xml;

namespace BRAVEBEX.Proteus.Util {
    //=========================================================================
    /// <summary>
    /// Handles serialization of common windows forms controls using XML
    /// strings.
    /// </summary>
    public static class XMLSerialization {

        //---------------------------------------------------------------------
        public static XmlDocument SerializeFormToXML(ContainerControl pForm) {
            // An empty pattern matches every tag, so this overload saves every control whose Tag
            // is not null.
            return SerializeFormToXML(pForm, "");
        }
        //---------------------------------------------------------------------
        private static string ConvertToString(object pObject) {
            // A null object becomes "", so a missing value is stored as an empty attribute rather
            // than being omitted.
            string retVal = "";
            if (pObject != null) {
                if (pObject is System.DateTime) {
                    // The "o" round-trip format keeps full precision and the DateTime Kind. It
                    // reads back the same way on any culture, unlike the culture-dependent
                    // ToString().
                    retVal = ((DateTime)pObject).ToString("o"); 
                } else retVal = pObject.ToString();
            }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static XmlDocument SerializeFormToXML(ContainerControl pForm,
            string pTagPatternMatch) {
            try {
                XmlDocument myDoc = new XmlDocument();
                // The root has no namespace so that the ".//Controls" and "Control[@Name=...]"
                // queries in the readers match it.
                XmlElement root = myDoc.CreateElement("", "Controls", "");
                myDoc.AppendChild(root);
                // Nested controls inside panels and group boxes are included, because GetControls
                // recurses through every container.
                List<Control> lControls = GetControls<Control>(pForm);
                foreach (Control vCtrl in lControls) {
                    // Tag works as an opt-in marker. Controls with no Tag are never saved, and
                    // pTagPatternMatch further filters by regular expression on the Tag text.
                    if ((vCtrl.Tag != null) && (System.Text.RegularExpressions.Regex.IsMatch(
                        vCtrl.Tag.ToString(), pTagPatternMatch))) {
                        XmlElement Ctrl = myDoc.CreateElement("Control");
                        Ctrl.SetAttribute("Name", vCtrl.Name);
                        // Only these control kinds get a Value attribute. Any other tagged control
                        // is still written with Name and Type, and on restore GetAttribute returns
                        // "" for it.
                        if ((vCtrl is TextBox) || (vCtrl is ComboBox))
                            Ctrl.SetAttribute("Value", vCtrl.Text);
                        else if (vCtrl is CheckBox)
                            Ctrl.SetAttribute("Value", ((CheckBox)vCtrl).Checked.ToString());
                        else if (vCtrl is BaseEdit) {
                            object val = null;
                            string strVal = "";
                            if (((BaseEdit)vCtrl).EditValue!=null) {
                                val = ((BaseEdit)vCtrl).EditValue;
                                strVal = ConvertToString(val);
                            }
                            Ctrl.SetAttribute("Value",strVal);
                        }else if(vCtrl is BRAVEBEX.Proteus.Configuration.Editors.QSColorPicker) {
                            // The color picker's EditValue is already a string and is stored as
                            // is.
                            string val = ((BRAVEBEX.Proteus.Configuration.Editors.QSColorPicker)vCtrl).EditValue;
                            Ctrl.SetAttribute("Value", val);
                        }

                        // GetType().ToString() yields the full type name, for example
                        // "System.Windows.Forms.TextBox". This is the exact key the restore switch
                        // compares against.
                        Ctrl.SetAttribute("Type", vCtrl.GetType().ToString());
                        root.AppendChild(Ctrl);
                    }
                }
                return myDoc;
            } catch (System.Exception ex) {
                QA.Log.AddLogMessage(QA.LogInfoType.Error,
                    "Error in SerializeFormToXML: "
                    + GeneralUtil.GetCustomExceptionMessage(ex));
                // Any failure is logged and gives null instead of a partial document, so callers
                // must check for null.
                return null;
            }
        }
        //---------------------------------------------------------------------
        public static void SetFormControlsFromXML(ContainerControl pForm,
            string pValuesXml) {

            try {
                XmlDocument myDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources, such as DTDs,
                // that the XML text refers to.
                myDoc.XmlResolver = null;
                myDoc.LoadXml(pValuesXml);

                // The parsed document is handed to the XmlDocument overload. Parse errors are
                // logged here and leave the form unchanged.
                SetFormControlsFromXML(pForm, myDoc);
            } catch (System.Exception ex) {
                QA.Log.AddLogMessage(QA.LogInfoType.Error,
                    "Error in SetFormControlsFromXML: "
                    + GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        //---------------------------------------------------------------------
        public static void DetectDateTimeValuesFromString(string vCurrCultureName, string vStrDateStart,
            string vStrDateEnd, out DateTime vDateStart, out DateTime vDateEnd, out bool vDateStartOK,
            out bool vDateEndOK) {
            // With no styles, TryParse uses each culture's default date and time patterns without
            // extra leniency.
            System.Globalization.DateTimeStyles Styles = System.Globalization.DateTimeStyles.None;

            // Prioritize formats to try to interpret using the CurrentCulture:
            List<string> Cultures = new List<string>();
            // The caller's culture is tried first. The fixed fallback cultures follow, and each is
            // added only if not already in the list.
            Cultures.Add(vCurrCultureName);
            if (!Cultures.Contains("en-US")) Cultures.Add("en-US");
            if (!Cultures.Contains("nb-NO")) Cultures.Add("nb-NO");
            if (!Cultures.Contains("nn-NO")) Cultures.Add("nn-NO");
            if (!Cultures.Contains("nn-NO")) Cultures.Add("nn-NO");
            if (!Cultures.Contains("en-GB")) Cultures.Add("en-GB");

            // Both outputs start as failed with DateTime.MinValue, so an empty culture list or
            // unparsable input leaves them this way.
            vDateStartOK = false; 
            vDateEndOK = false;

            vDateStart = DateTime.MinValue;
            vDateEnd = DateTime.MinValue;

            int iCtr = 0;
            // Each pass parses both strings again with the next culture and overwrites both
            // results. The loop stops at the first culture where both succeed, or when every
            // culture has been tried. For example, "13/05/..." fails under en-US, because there is
            // no month 13, and then succeeds under nb-NO.
            while (((!vDateStartOK || !vDateEndOK) && (iCtr < Cultures.Count))) {
                string sCulture = Cultures[iCtr++];

                System.Globalization.CultureInfo ci
                    = System.Globalization.CultureInfo.CreateSpecificCulture(sCulture);
                vDateStartOK = DateTime.TryParse(vStrDateStart, ci,
                    Styles, out vDateStart);
                vDateEndOK = DateTime.TryParse(vStrDateEnd, ci,
                    Styles, out vDateEnd);
            }
        }

        //---------------------------------------------------------------------
        public static void SetFormControlsFromXML(ContainerControl pForm, XmlDocument pValuesXml) {
            string lastControl = "", lastType = "", lastValue = "";
            try {
                // The ".//" prefix finds the Controls element at any depth, not only as the root.
                XmlNode valuesNode = pValuesXml.SelectSingleNode(".//Controls");
                if (valuesNode != null) {
                    // The walk is driven by the form's controls, not by the XML. Elements naming
                    // controls that no longer exist are ignored, and controls missing from the XML
                    // keep their current values.
                    List<Control> lControls = GetControls<Control>(pForm);
                    foreach (Control vCtrl in lControls) {
                        XmlElement ctrlElement = valuesNode.SelectSingleNode(
                            "Control[@Name='" + vCtrl.Name + "']") as XmlElement;
                        if (ctrlElement != null) {
                            // These values are kept outside the try so that the error log can name
                            // the control and type being handled when an exception occurred.
                            lastControl = ctrlElement.GetAttribute("Name");
                            lastType = ctrlElement.GetAttribute("Type");
                            lastValue = ctrlElement.GetAttribute("Value");
                            // The switch uses the saved type name, not the control's current type.
                            // If a control with the same name now has a different type, the cast
                            // throws. The catch then ends the whole restore, so controls visited
                            // later keep their values.
                            switch (lastType) {
                                case "System.Windows.Forms.TextBox":
                                    ((TextBox)vCtrl).Text = lastValue;
                                    break;
                                case "System.Windows.Forms.ComboBox":
                                    ((ComboBox)vCtrl).Text = lastValue;
                                    break;
                                case "DevExpress.XtraEditors.RadioGroup":
                                    ((RadioGroup)vCtrl).EditValue = lastValue;
                                    break;
                                case "DevExpress.XtraEditors.SpinEdit":
                                    ((SpinEdit)vCtrl).EditValue = lastValue;
                                    break;
                                case "DevExpress.XtraEditors.DateEdit":
                                    ((DateEdit)vCtrl).EditValue = lastValue;
                                    break;
                                case "DevExpress.XtraEditors.CheckEdit":
                                    ((CheckEdit)vCtrl).Checked = System.Convert.ToBoolean(lastValue);
                                    break;
                                case "DevExpress.XtraEditors.ToggleSwitch":
                                    ((ToggleSwitch)vCtrl).IsOn = System.Convert.ToBoolean(lastValue);
                                    break;
                                case "System.Windows.Forms.CheckBox":
                                    ((CheckBox)vCtrl).Checked = System.Convert.ToBoolean(lastValue);
                                    break;
                                case "DevExpress.XtraEditors.ComboBoxEdit":
                                    // The saved text is matched against each item's ToString and
                                    // the first equal item is selected. If nothing matches, the
                                    // current selection is left unchanged.
                                    if (vCtrl is ComboBoxEdit) {
                                        ComboBoxEdit metCtrl = (ComboBoxEdit)vCtrl;
                                        for (int iCtr = 0; iCtr < metCtrl.Properties.Items.Count; iCtr++) {
                                            if (metCtrl.Properties.Items[iCtr].ToString() == lastValue) {
                                                metCtrl.SelectedIndex = iCtr;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case "DevExpress.XtraEditors.LookUpEdit":
                                    LookUpEdit metCtrlEdit = (LookUpEdit)vCtrl;
                                    // The lookup receives the string form of the saved key, not
                                    // the original key object.
                                    metCtrlEdit.EditValue = lastValue;
                                    break;
                                case "BRAVEBEX.Proteus.Configuration.Editors.QSColorPicker":
                                    BRAVEBEX.Proteus.Configuration.Editors.QSColorPicker cp
                                        = (BRAVEBEX.Proteus.Configuration.Editors.QSColorPicker)vCtrl;
                                    cp.EditValue = lastValue;
                                    break;
                                default:
                                    // Any other DevExpress editor gets the raw string as its
                                    // EditValue. Non-editor types with no matching case are
                                    // skipped.
                                    if (vCtrl is BaseEdit) {
                                        ((BaseEdit)vCtrl).EditValue = lastValue;
                                    }
                                    break;
                            }
                        }
                    }
                }
            } catch (System.Exception ex) {
                QA.Log.AddLogMessage(QA.LogInfoType.Error,
                    string.Format("Error in SetFormControlsFromXML (Control: {0}, ControlType: {1}).  Message: {2}",
                    lastControl, lastType, GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }
        //---------------------------------------------------------------------
        public static string GetControlValue(XmlDocument pXMLDoc,
            string pControlName, string pReturnOnFailOrBlank) {
            try {
                // The control name is inserted directly into the XPath query between single
                // quotes.
                XmlElement ctrlElement = pXMLDoc.SelectSingleNode(
                    ".//Controls/Control[@Name='" + pControlName + "']") as XmlElement;
                if (ctrlElement != null) {
                    string val = ctrlElement.GetAttribute("Value");
                    // A missing element, an empty value and any exception all return the caller's
                    // fallback. A stored blank therefore cannot be told apart from a missing
                    // control.
                    if (string.IsNullOrEmpty(val)) return pReturnOnFailOrBlank;
                    else return val;
                }
                return pReturnOnFailOrBlank;
            } catch (System.Exception) {
                return pReturnOnFailOrBlank;
            }
        }
        //---------------------------------------------------------------------
        public static string GetControlValue(XmlDocument pXMLDoc,
            string pControlName) {
            try {
                XmlElement ctrlElement = pXMLDoc.SelectSingleNode(
                    ".//Controls/Control[@Name='" + pControlName + "']") as XmlElement;
                if (ctrlElement != null) {
                    string val = ctrlElement.GetAttribute("Value");
                    return val;
                }
                // Unlike the overload above, a missing element gives "" and an exception gives the
                // literal "ERROR" after logging.
                return "";
            } catch (System.Exception ex) {
                QA.Log.AddLogMessage(QA.LogInfoType.Error,
                    "Error in SetFormControlsFromXML: "
                    + GeneralUtil.GetCustomExceptionMessage(ex));
                // GetControlValueInt checks for this "ERROR" marker to tell a failure apart from a
                // real value.
                return "ERROR";
            }
        }
        //---------------------------------------------------------------------
        public static int GetControlValueInt(XmlDocument pXMLDoc,
            string pControlName, int pDefaultValue) {
            int retVal = pDefaultValue;
            string val = GetControlValue(pXMLDoc, pControlName);
            // An empty value or the "ERROR" marker keeps the default. For example, "42" gives 42,
            // "" gives pDefaultValue, and "abc" is logged and gives pDefaultValue.
            if (val.Length > 0 && val.CompareTo("ERROR") != 0) {
                try {
                    retVal = System.Convert.ToInt32(val);
                } catch (System.Exception ex) {
                    QA.Log.AddLogMessage(QA.LogInfoType.Error,
                        "Error in SetFormControlsFromXML: "
                        + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static List<ControlType> GetControls<ControlType>(
            ContainerControl Parent) where ControlType : Control {
            // A new list is filled in place by the recursive helper, which keeps a single
            // collection across every level of nesting.
            List<ControlType> controls = new List<ControlType>();

            findControls<ControlType>(controls, Parent);

            return controls;
        }
        //---------------------------------------------------------------------
        public static void findControls<ControlType>(List<ControlType> coll,
            Control Parent) where ControlType : Control {
            foreach (Control c in Parent.Controls) {
                // The order is depth-first, with each control listed before its own children.
                // Containers are both collected, when they match ControlType, and searched.
                if (c is ControlType)
                    coll.Add(c as ControlType);

                if (c.HasChildren) findControls<ControlType>(coll, c);
            }
        }
        //---------------------------------------------------------------------
        public static string GetXMLStringValue(XmlNode pXMLNode, string pAttributeName,
            string pDefaultValue) {
            string retVal = pDefaultValue;
            try {
                // A missing attribute keeps the default. A null node, or a node without
                // attributes, throws inside the try and also returns the default.
                if (pXMLNode.Attributes[pAttributeName] != null)
                    retVal = pXMLNode.Attributes[pAttributeName].Value;
            } catch { }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static float GetXMLSingleValue(XmlNode pXMLNode, string pAttributeName,
          float pDefaultValue) {
            float retVal = pDefaultValue;
            string val = "";
            try {
                if (pXMLNode.Attributes[pAttributeName] != null) {
                    val = pXMLNode.Attributes[pAttributeName].Value;
                    if (!string.IsNullOrEmpty(val))
                        retVal = System.Convert.ToSingle(val);
                }
            } catch { }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static bool GetXMLBoolValue(XmlNode pXMLNode, string pAttributeName,
            bool pDefaultValue) {
            bool retVal = pDefaultValue;
            string val = "";
            try {
                if (pXMLNode.Attributes[pAttributeName] != null) {
                    val = pXMLNode.Attributes[pAttributeName].Value;
                    if (!string.IsNullOrEmpty(val))
                        retVal = System.Convert.ToBoolean(val);
                }
            } catch { }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static int GetXMLInt32Value(XmlNode pXMLNode, string pAttributeName,
            int pDefaultValue) {
            int retVal = pDefaultValue;
            string val = "";
            try {
                if (pXMLNode.Attributes[pAttributeName] != null) {
                    val = pXMLNode.Attributes[pAttributeName].Value;
                    if (!string.IsNullOrEmpty(val))
                        retVal = System.Convert.ToInt32(val);
                }
            } catch { }
            return retVal;
        }
        //---------------------------------------------------------------------
        public static Color GetXMLColorValue(XmlNode pXMLNode, string pAttributeName,
            Color pDefaultValue) {
            Color retVal = pDefaultValue;
            string val = "";
            try {
                if (pXMLNode.Attributes[pAttributeName] != null) {
                    val = pXMLNode.Attributes[pAttributeName].Value;
                    if (!string.IsNullOrEmpty(val))
                        retVal = ColorHelper.ColorFromString(val);
                }
            } catch { }
            return retVal;
        }
    }
    //=========================================================================
}
//eof
