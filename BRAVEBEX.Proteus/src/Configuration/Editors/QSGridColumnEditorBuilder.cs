/*
 * Translates between a serialized control-definition string and a set of per-editor input fields,
 * so a grid column's editor can be set up visually. SetControlValues fills the picker lists,
 * parses a definition through CreateControls.ParseControlType and spreads its positional
 * parameters into the fields for the parsed control type. GetControlDefString goes the other way:
 * it substitutes every field's current value into the bracketed placeholders of gControlTemplate
 * and wraps the result as a quoted 'CONTROLTYPE:type|params' string. Both directions share the
 * image combo rows held in gImageDropdownDataRows. Changing the data source text rebinds the
 * preview grid, rebuilds the column-width grid and refills the field pickers from the source's
 * columns.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.Proteus.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSGridColumnEditorBuilder : DevExpress.XtraEditors.XtraForm
    {
        #region "Control Editor"
        /// <summary>
        /// Loads a definition into the form. The image and style lists are filled first, then the
        /// definition is parsed. Each case reads parameters by position from index 1, and a missing
        /// trailing parameter leaves its field untouched, so short definitions are accepted. When
        /// pExplicitControlType is given, it overrides the type and pSerializedDef becomes its
        /// parameter list. The picker lists and gImageDropdownDataRows are appended to and not
        /// cleared here, so a second call on the same form adds the same entries again.
        /// </summary>
        public void SetControlValues(string pSerializedDef, object pExplicitControlType)
        {
            // def holds the text that is actually parsed; it is rebuilt below when an explicit
            // type is supplied.
            string def = pSerializedDef;
            //Initialise ImageComoBox from ImageList
            CopyImageListToImageComboBox(gImageList, cRepositoryItemImageComboBox);

            //Add CheckedEdit Styles
            cCheckBoxStyle.Properties.Items.AddRange(System.Enum.GetNames(typeof(CheckStyles)));

            //Setup ImageComboData DropDownGrid
            cImageDropdownGrid.DataSource = gImageDropdownDataRows;

            // Each image name gets a prefix naming its repository group, e.g. a GUI image named
            // Save appears as 'IMAGE: Save'. The PICTUREEDIT case later puts its first parameter
            // back into this same combo as text.
            foreach (RepositoryImage ri in Repository.Current.GetGUIImages())
            {
                cPicture_Image.Properties.Items.Add("IMAGE: " + ri.Name);
            }
            foreach (RepositoryImage ri in Repository.Current.GetReportImages())
            {
                cPicture_Image.Properties.Items.Add("LOGO: " + ri.Name);
            }
            foreach (RepositoryImage ri in Repository.Current.GetIconImages())
            {
                cPicture_Image.Properties.Items.Add("ICON: " + ri.Name);
            }

            //If Explicit type set then use that
            if (pExplicitControlType != null)
            {
                // Builds the same quoted form that GetControlDefString emits. For example, type
                // TEXTEDIT with pSerializedDef 'Near|n2' becomes "'CONTROLTYPE:TEXTEDIT|Near|n2'",
                // and with an empty pSerializedDef no pipe is added.
                def = "'CONTROLTYPE:" + pExplicitControlType;
                if (!String.IsNullOrEmpty(pSerializedDef))
                    def += "|" + pSerializedDef;
                def += "'";
            }

            // No explicit type and null or empty text means the column has no editor.
            // GetControlDefString returns an empty string for NOCONTROL, so the two round-trip.
            if (String.IsNullOrEmpty(def))
            {
                cControlType.EditValue = "NOCONTROL";
            }
            else
            {

                string[] arParam;
                string sControlType = "";
                // The parser returns the type name and fills arParam with the positional
                // parameters. The cases below never read arParam[0] and start at index 1. An empty
                // type name skips everything, leaving cControlType as it was.
                sControlType = CreateControls.ParseControlType(def, out arParam);
                if (!String.IsNullOrEmpty(sControlType))
                {
                    cControlType.EditValue = sControlType;
                    // The match is made on the upper-cased name, so the letter case in the
                    // definition does not matter, while cControlType receives the name exactly as
                    // parsed. A type without a case here only sets cControlType.
                    switch (sControlType.ToUpper())
                    {
                        // LookupEdit layout: 1 data source, 2 'value;display', 3
                        // 'popupWidth;popupHeight', 4 column widths, 5 captions, 6 to 8 tree key,
                        // parent and image fields, 9 auto-expand (integer, -1 fallback), 10 auto
                        // filter and 11 find panel (booleans, false fallback).
                        case "LOOKUPEDIT":
                            if (arParam.Length > 1)
                                cDataSource.Text = arParam[1];
                            if (arParam.Length > 2)
                            {
                                // Split always yields at least one element, so ar[0] exists even
                                // for empty text. The display field is set only when a second part
                                // follows the semicolon.
                                string[] ar = arParam[2].Split(";".ToCharArray());
                                cValueField.Text = ar[0];
                                if (ar.Length > 1) cDisplayField.Text = ar[1];
                            }
                            if (arParam.Length > 3)
                            {
                                string[] ar = arParam[3].Split(";".ToCharArray());
                                cLookupEditPopupWidth.Text = ar[0];
                                if (ar.Length > 1) cLookupEditPopupHeight.Text = ar[1];
                            }
                            if (arParam.Length > 4)
                                cColumnWidths.Text = arParam[4];
                            if (arParam.Length > 5)
                                cColumnCaptions.Text = arParam[5];
                            if (arParam.Length > 6)
                                cTreeLookupEdit_KeyField.Text = arParam[6];
                            if (arParam.Length > 7)
                                cTreeLookupEdit_ParentField.Text = arParam[7];
                            if (arParam.Length > 8)
                                cTreeLookupEdit_ImageIndexField.Text = arParam[8];
                            if (arParam.Length > 9)
                                cTreeLookupEdit_AutoExpand.EditValue = GeneralUtil.SafeConvertToInt(arParam[9], -1);
                            if (arParam.Length > 10)
                                cTreeLookupEdit_AutoFilter.EditValue = GeneralUtil.SafeConvertToBoolean(arParam[10], false);
                            if (arParam.Length > 11)
                                cTreeLookupEdit_FindPanel.EditValue = GeneralUtil.SafeConvertToBoolean(arParam[11], false);

                            // Applies the saved widths to the preview width grid so the user sees
                            // which lookup columns are shown and how wide they are.
                            if (cColumnWidths.Text.Trim().Length > 0)
                            {
                                // Padding with ten '-1' entries hides the remaining preview
                                // columns when the list is short. For example, '80;120' yields 80,
                                // 120 and then ten -1s, so columns 0 and 1 show at widths 80 and
                                // 120 and columns 2 to 11 are hidden.
                                string sCols = cColumnWidths.Text.Trim() + ";-1;-1;-1;-1;-1;-1;-1;-1;-1;-1";
                                string[] ar = sCols.Split(";".ToCharArray());
                                // The loop runs over whatever columns the width grid has at this
                                // moment; cDataSource_EditValueChanged rebuilds them with
                                // PopulateColumns from the data source.
                                for (int i = 0; i < cGridViewColumnWidths.Columns.Count; i++)
                                {
                                    GridColumn c = cGridViewColumnWidths.Columns[i];
                                    // A column whose index is past the entry count is hidden. A
                                    // column whose index equals the count fails both tests and
                                    // keeps its current visibility and width.
                                    if (i > ar.Length)
                                        c.Visible = false;
                                    else
                                    {
                                        if (i < ar.Length)
                                        {

                                            if (ar[i] == "-1")
                                                c.Visible = false;
                                            else
                                            {
                                                c.Visible = true;
                                                // Any entry other than exactly '-1' shows the
                                                // column. Text that is not a number is converted
                                                // with 0 as the fallback width.
                                                c.Width = GeneralUtil.SafeConvertToInt(ar[i], 0);
                                            }
                                        }

                                    }
                                }
                            }
                            break;
                        // The three combo types share one layout: 1 data source, 2
                        // 'popupWidth;popupHeight'.
                        case "COMBOBOX":
                        case "CHECKEDCOMBOEDIT":
                        case "CHECKEDCOMBOBOXEDIT":
                            if (arParam.Length > 1)
                                cDataSource.Text = arParam[1];
                            if (arParam.Length > 2)
                            {
                                string[] ar = arParam[2].Split(";".ToCharArray());
                                cCheckedComboPopupWidth.Text = ar[0];
                                if (ar.Length > 1) cCheckedComboPopupHeight.Text = ar[1];
                            }
                            break;
                        // MemoEx layout: 1 popup width, 2 popup height, 3 font size, 4 font name,
                        // each kept as raw text.
                        case "MEMOEXEDIT":
                            if (arParam.Length > 1)
                                cMemoExPopupWidth.Text = arParam[1];
                            if (arParam.Length > 2)
                                cMemoExPopupHeight.Text = arParam[2];
                            if (arParam.Length > 3)
                                cMemoExFontSize.Text = arParam[3];
                            if (arParam.Length > 4)
                                cMemoExFontName.Text = arParam[4];
                            break;
                        case "CHECKEDIT":
                            if (arParam.Length > 1)
                                cCheckBoxStyle.Text = arParam[1];
                            if (arParam.Length > 2)
                                cValueChecked.Text = arParam[2];
                            if (arParam.Length > 3)
                                cValueUnChecked.Text = arParam[3];
                            if (arParam.Length > 4)
                                cValueGrayed.Text = arParam[4];
                            break;
                        // Toggle layout: 1 and 2 stored on/off values, 3 and 4 the on/off display
                        // texts.
                        case "TOGGLESWITCH":
                            if (arParam.Length > 1)
                                cToggleValueOn.Text = arParam[1];
                            if (arParam.Length > 2)
                                cToggleValueOff.Text = arParam[2];
                            if (arParam.Length > 3)
                                cToggleTextOn.Text = arParam[3];
                            if (arParam.Length > 4)
                                cToggleTextOff.Text = arParam[4];
                            break;
                        // Rating layout: 1 item count, 2 first item value, 3 value interval, 4
                        // precision type.
                        case "RATINGCONTROL":
                            if (arParam.Length > 1)
                                cRatingItemCount.Text = arParam[1];
                            if (arParam.Length > 2)
                                cRatingFirstValue.Text = arParam[2];
                            if (arParam.Length > 3)
                                cRatingValueInterval.Text = arParam[3];
                            if (arParam.Length > 4)
                                cRatingPrecisionType.Text = arParam[4];
                            break;
                        case "HYPERLINK":
                            if (arParam.Length > 1)
                                cHyperlinkCaption.Text = arParam[1];
                            if (arParam.Length > 2)
                                cHyperlinkButtonStyle.Text = arParam[2];
                            if (arParam.Length > 3)
                                cHyperlinkGlyphText.Text = arParam[3];
                            if (arParam.Length > 4)
                                cHyperlinkToolTip.Text = arParam[4];
                            break;
                        // ButtonEdit layout mirrors Hyperlink's caption, style, glyph and tooltip
                        // positions, with a button type first and an expression as parameter 5.
                        case "BUTTONEDIT":
                            if (arParam.Length > 1)
                                cButtonEditType.Text = arParam[1];
                            if (arParam.Length > 2)
                                cButtonEditButtonStyle.Text = arParam[2];
                            if (arParam.Length > 3)
                                cButtonEditGlyphText.Text = arParam[3];
                            if (arParam.Length > 4)
                                cButtonEditToolTip.Text = arParam[4];
                            if (arParam.Length > 5)
                                cButtonEditExpression.Text = arParam[5];
                            break;
                        case "TEXTEDIT":
                            if (arParam.Length > 1)
                                cTextEditAlign.Text = arParam[1];
                            if (arParam.Length > 2)
                                cTextEditMask.Text = arParam[2];
                            if (arParam.Length > 3)
                                cTextEditPasswordChar.Text = arParam[3];

                            break;
                        // Parameter 4 is converted to a boolean with false as the fallback, so
                        // unconvertible text leaves decimal input unchecked.
                        case "SPINEDIT":
                            if (arParam.Length > 1)
                                cSpinEditMinValue.Text = arParam[1];
                            if (arParam.Length > 2)
                                cSpinEditMaxValue.Text = arParam[2];
                            if (arParam.Length > 3)
                                cSpinEditStepInterval.Text = arParam[3];
                            if (arParam.Length > 4)
                                cSpinEditDecimal.Checked = GeneralUtil.SafeConvertToBoolean(arParam[4], false);
                            break;
                        case "TRACKBAR":
                            if (arParam.Length > 1)
                                cTrackBarMinValue.Text = arParam[1];
                            if (arParam.Length > 2)
                                cTrackBarMaxValue.Text = arParam[2];
                            if (arParam.Length > 3)
                                cTrackBarLargeChange.Text = arParam[3];
                            break;
                        // Sparkline layout: 1 type, 2 color, 3 opacity, 4 to 8 start, end, min,
                        // max and negative colors, 9 bar distance, all kept as raw text.
                        case "SPARKLINE":
                            if (arParam.Length > 1)
                                cSparklineType.Text = arParam[1];
                            if (arParam.Length > 2)
                                cSparklineColor.Text = arParam[2];
                            if (arParam.Length > 3)
                                cSparklineOpacity.Text = arParam[3];
                            if (arParam.Length > 4)
                                cSparklineColorStart.Text = arParam[4];
                            if (arParam.Length > 5)
                                cSparklineColorEnd.Text = arParam[5];
                            if (arParam.Length > 6)
                                cSparklineColorMin.Text = arParam[6];
                            if (arParam.Length > 7)
                                cSparklineColorMax.Text = arParam[7];
                            if (arParam.Length > 8)
                                cSparklineColorNegative.Text = arParam[8];
                            if (arParam.Length > 9)
                                cSparklineBarDistance.Text = arParam[9];
                            break;
                        case "CUSTOMEDITOR":
                            if (arParam.Length > 1)
                                cCustomEditorType.Text = arParam[1];
                            // Everything from index 2 onward is joined back with '|', so all
                            // trailing parameters land in one text box. For example, parameters
                            // Type, a, b, c give 'a|b|c'. GetControlDefString writes this text
                            // back through [CustomEditorParameters].
                            if (arParam.Length > 2)
                                cCustomEditorParameters.Text = string.Join("|", arParam.Skip(2).ToArray());
                            break;
                        // ProgressBar layout: 1 start color, 2 end color, 3 bar type, 4 style.
                        case "PROGRESSBAR":
                            if (arParam.Length > 1)
                                cProgressBarStartColor.Text = arParam[1];
                            if (arParam.Length > 2)
                                cProgressBarEndColor.Text = arParam[2];
                            if (arParam.Length > 3)
                                cProgressBarType.Text = arParam[3];
                            if (arParam.Length > 4)
                                cProgressBarStyle.Text = arParam[4];
                            break;
                        // Each parameter from index 1 on describes one image combo row.
                        case "IMAGECOMBOBOX":
                            if (arParam.Length > 1)
                            {
                                for (int i = 1; i < arParam.Length; i++)
                                {
                                    // Splits a row on the characters of the separator string into
                                    // text, value and image index. SerializeImageComboBoxRows
                                    // writes these parts separated by '§'.
                                    string[] ar = arParam[i].Split("§�".ToCharArray());

                                    ImageDropdownDataRow dr = new ImageDropdownDataRow();
                                    dr.Text = ar[0];
                                    // Value and ImageIndex are set only from non-empty parts, so
                                    // an empty part leaves the row's default. int.Parse throws a
                                    // FormatException when the image index text is not numeric.
                                    if ((ar.Length > 1) && (!string.IsNullOrEmpty(ar[1]))) dr.Value = ar[1];
                                    if ((ar.Length > 2) && (!string.IsNullOrEmpty(ar[2]))) dr.ImageIndex = int.Parse(ar[2]);
                                    // Rows go into the shared list bound to cImageDropdownGrid,
                                    // and GetControlDefString serializes this same list.
                                    gImageDropdownDataRows.Add(dr);
                                }
                            }
                            break;
                        // TreeList layout: 1 data source, 2 a semicolon list of up to nine tree
                        // settings, 3 header text, 4 and 5 drag and drop expressions, 6 to 8 the
                        // search box, auto filter and even-row style flags.
                        case "TREELIST":
                            if (arParam.Length > 1)
                                cDataSource.Text = arParam[1];
                            if (arParam.Length > 2)
                            {
                                string[] ar = arParam[2].Split(";".ToCharArray());
                                // Each part is trimmed, and parts that are absent leave their
                                // fields unchanged. Expand level and expand buttons fall back to 0
                                // and 5 when the text is not numeric.
                                if (ar.Length > 0) cKeyField.Text = ar[0].Trim();
                                if (ar.Length > 1) cParentField.Text = ar[1].Trim();
                                if (ar.Length > 2) cImageIndexField.Text = ar[2].Trim();
                                if (ar.Length > 3) cReturnField.Text = ar[3].Trim();
                                if (ar.Length > 4) cExpandLevel.EditValue = GeneralUtil.SafeConvertToInt(ar[4].Trim(), 0);
                                if (ar.Length > 5) cExpandButtons.EditValue = GeneralUtil.SafeConvertToInt(ar[5].Trim(), 5);
                                if (ar.Length > 6) cRolesThatCanEditTree.EditValue = ar[6].Trim();
                                if (ar.Length > 7) cRolesThatCanDragNodes.EditValue = ar[7].Trim();
                                if (ar.Length > 8) cDisableAddRootButton.EditValue = ar[8].Trim();
                            }
                            if (arParam.Length > 3)
                                cHeaderText.Text = arParam[3];
                            if (arParam.Length > 4)
                                cCanDragExpression.Text = arParam[4];
                            if (arParam.Length > 5)
                                cCanDropExpression.Text = arParam[5];
                            if (arParam.Length > 6)
                                cShowSearchBox.Checked = GeneralUtil.SafeConvertToBoolean(arParam[6], false);
                            if (arParam.Length > 7)
                                cShowAutoFilter.Checked = GeneralUtil.SafeConvertToBoolean(arParam[7], false);
                            if (arParam.Length > 8)
                                cStyleEvenRows.Checked = GeneralUtil.SafeConvertToBoolean(arParam[8], false);

                            break;
                        // Browser layout: 1 navigate mode, then 2 to 4 the validation app, user
                        // name and password fields.
                        case "BROWSER":
                            if (arParam.Length > 1)
                                cBrowser_NavigateMode.Text = arParam[1];
                            if (arParam.Length > 2)
                                cBrowserValidation_App.Text = arParam[2];
                            if (arParam.Length > 3)
                                cBrowserValidation_UserName.Text = arParam[3];
                            if (arParam.Length > 4)
                                cBrowserValidation_Password.Text = arParam[4];
                            break;
                        // Parameter 1 is the prefixed image name as listed in cPicture_Image (e.g.
                        // 'LOGO: name'), and parameter 2 is the border style.
                        case "PICTUREEDIT":
                            if (arParam.Length > 1)
                                cPicture_Image.Text = arParam[1];
                            if (arParam.Length > 2)
                                cPicture_BorderStyle.Text = arParam[2];
                            break;
                        case "BUTTON":
                            if (arParam.Length > 1)
                                cButton_Expression.Text = arParam[1];
                            if (arParam.Length > 2)
                                cButton_EnabledExpression.Text = arParam[2];
                            break;
                        case "TEXTPROCESSOR":
                            if (arParam.Length > 1)
                                cTextProcessor_AllowEditExpression.Text = arParam[1];
                            if (arParam.Length > 2)
                                cTextProcessor_ShowRibbonExpression.Text = arParam[2];
                            if (arParam.Length > 3)
                                cTextProcessor_InitialDocumentExpression.Text = arParam[3];
                            break;
                        case "RTFVIEWER":
                            if (arParam.Length > 1)
                                cRtfViewer_ImageFolder.Text = arParam[1];
                            if (arParam.Length > 2)
                                cRtfViewer_RecordHtmlTemplate.Text = arParam[2];
                            if (arParam.Length > 3)
                                cRtfViewer_ImageHtmlTemplate.Text = arParam[3];
                            break;
                        case "RICHTEXTEDIT":
                            // Rich text is assigned through RtfText, and GetControlDefString reads
                            // RtfText back into [RichEdit_DefaultText].
                            if (arParam.Length > 1)
                                cRichEdit_DefaultText.RtfText = arParam[1];
                            break;
                    }

                }
            }
        }
        #endregion


        /// <summary>
        /// Returns the definition with the quoted CONTROLTYPE prefix.
        /// </summary>
        public string GetControlDefString()
        {
            return GetControlDefString(true);
        }

        /// <summary>
        /// Builds the definition from the current field values. Every placeholder is replaced
        /// whatever type is selected, so gControlTemplate alone decides which values appear and in
        /// what order. A replacement whose placeholder is not in the template does nothing, and a
        /// template placeholder not handled here stays in the output as literal bracketed text.
        /// </summary>
        public string GetControlDefString(bool pPrefixWithControlType)
        {

            // The check ignores letter case. The empty result is read back by SetControlValues as
            // NOCONTROL.
            if (cControlType.Text.ToUpper() == "NOCONTROL")
                return "";

            // String.Replace swaps every occurrence, so a placeholder used twice in the template
            // receives the value in both places.
            string sRet = gControlTemplate.Replace("[DataSource]", cDataSource.Text).Replace("[ValueField]", cValueField.Text).Replace("[DisplayField]", cDisplayField.Text);
            sRet = sRet.Replace("[LookupEditPopupWidth]", cLookupEditPopupWidth.Text).Replace("[LookupEditPopupHeight]", cLookupEditPopupHeight.Text);
            sRet = sRet.Replace("[TreeLookupEdit_KeyField]", cTreeLookupEdit_KeyField.Text).Replace("[TreeLookupEdit_ParentField]", cTreeLookupEdit_ParentField.Text);
            // [TreeLookupEdit_ImageKeyField] is filled from cTreeLookupEdit_ImageIndexField, the
            // same field SetControlValues loads from LookupEdit parameter 8. Auto-expand is
            // written as the editor's text, not as a converted number.
            sRet = sRet.Replace("[TreeLookupEdit_ImageKeyField]", cTreeLookupEdit_ImageIndexField.Text).Replace("[TreeLookupEdit_AutoExpand]", cTreeLookupEdit_AutoExpand.Text);
            // Checked states are written with bool.ToString, giving 'True' or 'False', which
            // SetControlValues reads back through SafeConvertToBoolean.
            sRet = sRet.Replace("[TreeLookupEdit_AutoFilter]", cTreeLookupEdit_AutoFilter.Checked.ToString()).Replace("[TreeLookupEdit_FindPanel]", cTreeLookupEdit_FindPanel.Checked.ToString());
            sRet = sRet.Replace("[ColumnWidths]", cColumnWidths.Text).Replace("[ColumnCaptions]", cColumnCaptions.Text);
            sRet = sRet.Replace("[CheckedComboPopupWidth]", cCheckedComboPopupWidth.Text).Replace("[CheckedComboPopupHeight]", cCheckedComboPopupHeight.Text);
            sRet = sRet.Replace("[MemoExPopupWidth]", cMemoExPopupWidth.Text).Replace("[MemoExPopupHeight]", cMemoExPopupHeight.Text);
            sRet = sRet.Replace("[MemoExFontSize]", cMemoExFontSize.Text).Replace("[MemoExFontName]", cMemoExFontName.Text);
            sRet = sRet.Replace("[CheckBoxStyle]", cCheckBoxStyle.Text).Replace("[ValueChecked]", cValueChecked.Text);
            sRet = sRet.Replace("[ValueUnChecked]", cValueUnChecked.Text).Replace("[ValueGrayed]", cValueGrayed.Text);
            sRet = sRet.Replace("[HyperlinkCaption]", cHyperlinkCaption.Text).Replace("[HyperlinkButtonStyle]", cHyperlinkButtonStyle.Text);
            sRet = sRet.Replace("[HyperlinkGlyphText]", cHyperlinkGlyphText.Text).Replace("[HyperlinkToolTip]", cHyperlinkToolTip.Text);
            sRet = sRet.Replace("[ButtonEditType]", cButtonEditType.Text).Replace("[ButtonEditButtonStyle]", cButtonEditButtonStyle.Text);
            sRet = sRet.Replace("[ButtonEditGlyphText]", cButtonEditGlyphText.Text).Replace("[ButtonEditToolTip]", cButtonEditToolTip.Text).Replace("[ButtonEditExpression]", cButtonEditExpression.Text);
            sRet = sRet.Replace("[TextEditAlign]", cTextEditAlign.Text).Replace("[TextEditMask]", cTextEditMask.Text);
            sRet = sRet.Replace("[TextEditPasswordChar]", cTextEditPasswordChar.Text);
            sRet = sRet.Replace("[SpinEditMinValue]", cSpinEditMinValue.Text).Replace("[SpinEditMaxValue]", cSpinEditMaxValue.Text);
            sRet = sRet.Replace("[SpinEditStepInterval]", cSpinEditStepInterval.Text).Replace("[SpinEditDecimal]", cSpinEditDecimal.Checked.ToString());
            sRet = sRet.Replace("[TrackBarMinValue]", cTrackBarMinValue.Text).Replace("[TrackBarMaxValue]", cTrackBarMaxValue.Text);
            sRet = sRet.Replace("[TrackBarLargeChange]", cTrackBarLargeChange.Text);
            sRet = sRet.Replace("[Picture_Image]", cPicture_Image.Text).Replace("[Picture_BorderStyle]", cPicture_BorderStyle.Text);
            sRet = sRet.Replace("[Button_Expression]", cButton_Expression.Text).Replace("[Button_EnabledExpression]", cButton_EnabledExpression.Text);
            sRet = sRet.Replace("[TextProcessor_AllowEditExpression]", cTextProcessor_AllowEditExpression.Text).Replace("[TextProcessor_ShowRibbonExpression]", cTextProcessor_ShowRibbonExpression.Text);
            sRet = sRet.Replace("[TextProcessor_InitialDocumentExpression]", cTextProcessor_InitialDocumentExpression.Text);
            sRet = sRet.Replace("[RtfViewer_ImageFolder]", cRtfViewer_ImageFolder.Text).Replace("[RtfViewer_RecordHtmlTemplate]", cRtfViewer_RecordHtmlTemplate.Text);
            sRet = sRet.Replace("[RtfViewer_ImageHtmlTemplate]", cRtfViewer_ImageHtmlTemplate.Text);
            sRet = sRet.Replace("[RichEdit_DefaultText]", cRichEdit_DefaultText.RtfText);
            sRet = sRet.Replace("[SparklineType]", cSparklineType.Text).Replace("[SparklineColor]", cSparklineColor.Text).Replace("[SparklineOpacity]", cSparklineOpacity.Text);
            sRet = sRet.Replace("[SparklineColorStart]", cSparklineColorStart.Text).Replace("[SparklineColorEnd]", cSparklineColorEnd.Text);
            sRet = sRet.Replace("[SparklineColorMin]", cSparklineColorMin.Text).Replace("[SparklineColorMax]", cSparklineColorMax.Text);
            sRet = sRet.Replace("[SparklineColorNegative]", cSparklineColorNegative.Text).Replace("[SparklineBarDistance]", cSparklineBarDistance.Text);
            // Toggle and rating placeholders carry no type prefix ([ValueOn], [ItemCount] and so
            // on), so the template must use exactly these names for them.
            sRet = sRet.Replace("[ValueOn]", cToggleValueOn.Text).Replace("[ValueOff]", cToggleValueOff.Text);
            sRet = sRet.Replace("[TextOn]", cToggleTextOn.Text).Replace("[TextOff]", cToggleTextOff.Text);
            sRet = sRet.Replace("[ItemCount]", cRatingItemCount.Text).Replace("[FirstItemValue]", cRatingFirstValue.Text);
            sRet = sRet.Replace("[ValueInterval]", cRatingValueInterval.Text).Replace("[PrecisionType]", cRatingPrecisionType.Text);
            sRet = sRet.Replace("[CustomEditorType]", cCustomEditorType.Text).Replace("[CustomEditorParameters]", cCustomEditorParameters.Text);
            sRet = sRet.Replace("[ProgressBarStartColor]", cProgressBarStartColor.Text).Replace("[ProgressBarEndColor]", cProgressBarEndColor.Text);
            sRet = sRet.Replace("[ProgressBarType]", cProgressBarType.Text).Replace("[ProgressBarStyle]", cProgressBarStyle.Text);
            sRet = sRet.Replace("[KeyField]", cKeyField.Text).Replace("[ParentField]", cParentField.Text);
            sRet = sRet.Replace("[ImageIndexField]", cImageIndexField.Text).Replace("[ReturnField]", cReturnField.Text);
            sRet = sRet.Replace("[ExpandLevel]", cExpandLevel.Text).Replace("[ExpandButtons]", cExpandButtons.Text);
            sRet = sRet.Replace("[RolesThatCanEditTree]", cRolesThatCanEditTree.Text).Replace("[RolesThatCanDragNodes]", cRolesThatCanDragNodes.Text).Replace("[DisableAddRootButton]", cDisableAddRootButton.Text);
            sRet = sRet.Replace("[CanDragExpression]", cCanDragExpression.Text).Replace("[CanDropExpression]", cCanDropExpression.Text);
            sRet = sRet.Replace("[CanDragExpression]", cCanDragExpression.Text).Replace("[CanDropExpression]", cCanDropExpression.Text);
            // These three tree options are written from the EditValue's string form rather than
            // Checked. This gives the same 'True'/'False' text when the editor holds a boolean.
            sRet = sRet.Replace("[ShowSearchBox]", cShowSearchBox.EditValue.ToString()).Replace("[ShowAutoFilter]", cShowAutoFilter.EditValue.ToString());
            sRet = sRet.Replace("[StyleEvenRows]", cStyleEvenRows.EditValue.ToString());
            sRet = sRet.Replace("[HeaderText]", cHeaderText.Text);
            sRet = sRet.Replace("[Browser_NavigateMode]", cBrowser_NavigateMode.Text).Replace("[Browser_App]", cBrowserValidation_App.Text);
            sRet = sRet.Replace("[Browser_Username]", cBrowserValidation_UserName.Text).Replace("[Browser_Password]", cBrowserValidation_Password.Text);
            // The image combo rows are substituted as one '|'-joined list. When the template uses
            // this placeholder as the whole parameter list, each row becomes its own
            // pipe-separated parameter, which is how the IMAGECOMBOBOX case reads them back from
            // index 1.
            sRet = sRet.Replace("[ImageComboBoxRows]", SerializeImageComboBoxRows());

            string sRetVal = "";
            // With the prefix, the result is 'CONTROLTYPE:type|params' in single quotes, and the
            // pipe is omitted when the substituted text is empty. For example, type BUTTON with
            // text 'x>0' gives "'CONTROLTYPE:BUTTON|x>0'", and with empty text
            // "'CONTROLTYPE:BUTTON'". The type comes from EditValue, while the NOCONTROL test
            // above uses Text.
            if (pPrefixWithControlType)
            {
                sRetVal = "'CONTROLTYPE:" + cControlType.EditValue;
                if (sRet.Length > 0)
                    sRetVal += "|" + sRet;
                sRetVal += "'";
            }
            else
                sRetVal = sRet;
            return sRetVal;

        }

        /// <summary>
        /// Writes each row as text§value§imageIndex and joins the rows with '|'. For example, rows
        /// (Open, 1, 0) and (Close, 2, 3) give 'Open§1§0|Close§2§3'. An empty list gives an empty
        /// string, and a null Value adds nothing between its separators.
        /// </summary>
        private string SerializeImageComboBoxRows()
        {
            string S = "";
            foreach (ImageDropdownDataRow dr in gImageDropdownDataRows)
            {
                S += dr.Text + "§" + dr.Value + "§" + dr.ImageIndex + "|";
            }
            // Drops the '|' left after the last row.
            if (S.Length > 0)
                S = S.Remove(S.Length - 1);
            return S;
        }

        /// <summary>
        /// Resolves the data source text, using ';' as the delimiter, into a bindable object. It
        /// then shows the object in the preview grid and rebuilds the width grid's columns, which
        /// the column-width loop in SetControlValues walks.
        /// </summary>
        private void cDataSource_EditValueChanged(object sender, EventArgs e)
        {
            object oDataSource = GeneralUtil.GetMultiColumnControlSource(cDataSource.Text, ";");
            // Setting DataSource to null first drops the previous binding before the new source is
            // bound.
            cGridPreviewData.DataSource = null;
            cGridPreviewData.DataSource = oDataSource;
            // Creates one width-grid column per field of the new source, replacing the previous
            // columns.
            cGridViewColumnWidths.PopulateColumns();

            // The field pickers are cleared only when the source is a DataTable or a DataView. For
            // any other result, including null, they keep their previous entries.
            if (oDataSource is DataTable || oDataSource is DataView)
            {
                cValueField.Properties.Items.Clear();
                cDisplayField.Properties.Items.Clear();
                cKeyField.Properties.Items.Clear();
                cParentField.Properties.Items.Clear();
                cImageIndexField.Properties.Items.Clear();
                cReturnField.Properties.Items.Clear();
                cTreeLookupEdit_KeyField.Properties.Items.Clear();
                cTreeLookupEdit_ParentField.Properties.Items.Clear();
                cTreeLookupEdit_ImageIndexField.Properties.Items.Clear();
            }
            if (oDataSource is DataTable)
            {
                // Every column name of the table is offered in all nine field pickers, in column
                // order.
                for (int i = 0; i < ((DataTable)oDataSource).Columns.Count; i++)
                {
                    DataColumn dc = ((DataTable)oDataSource).Columns[i];
                    cValueField.Properties.Items.Add(dc.ColumnName);
                    cDisplayField.Properties.Items.Add(dc.ColumnName);
                    cKeyField.Properties.Items.Add(dc.ColumnName);
                    cParentField.Properties.Items.Add(dc.ColumnName);
                    cImageIndexField.Properties.Items.Add(dc.ColumnName);
                    cReturnField.Properties.Items.Add(dc.ColumnName);
                    cTreeLookupEdit_KeyField.Properties.Items.Add(dc.ColumnName);
                    cTreeLookupEdit_ParentField.Properties.Items.Add(dc.ColumnName);
                    cTreeLookupEdit_ImageIndexField.Properties.Items.Add(dc.ColumnName);
                }
            }
            else if (oDataSource is DataView)
            {
                // For a DataView, the names come from its underlying Table. Only the first six
                // pickers are refilled here, so the three TreeLookupEdit pickers stay empty after
                // being cleared above.
                for (int i = 0; i < ((DataView)oDataSource).Table.Columns.Count; i++)
                {
                    DataColumn dc = ((DataView)oDataSource).Table.Columns[i];
                    cValueField.Properties.Items.Add(dc.ColumnName);
                    cDisplayField.Properties.Items.Add(dc.ColumnName);
                    cKeyField.Properties.Items.Add(dc.ColumnName);
                    cParentField.Properties.Items.Add(dc.ColumnName);
                    cImageIndexField.Properties.Items.Add(dc.ColumnName);
                    cReturnField.Properties.Items.Add(dc.ColumnName);
                }
            }
        }




    }
}
