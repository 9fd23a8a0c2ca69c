/*
 * Turns serialized editor definitions of the form 'CONTROLTYPE:TYPE|slot|slot...' into DevExpress
 * editors. They are built either as repository items for grid and tree list columns or as
 * standalone BaseEdit controls for layout forms. SetGridEditorControls and
 * SetTreeListEditorControls scan column unbound expressions, cut out the definition and pass it to
 * CreateRepositoryItemEditorControl, while CreateBaseControlFromStringDef serves callers that
 * already know the control type. Both switch on the type name and hand the remaining '|' slots to
 * one Create* builder per editor kind. Lookup builders share private helpers for members, popup
 * size, widths and captions, and several builders attach the private button handlers at the end of
 * the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.CodeExtensions.GridEditors;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Sparkline;
using System.Runtime.InteropServices;

namespace BRAVEBEX.Proteus.Controls
{
	/// <summary>
	/// The Create* builders expect the slots that follow the control type. A slot may hold several
	/// ';'-separated sub-values, and builders test pParameters.Length before reading an optional
	/// slot, so a missing trailing slot keeps that builder's default.
	/// </summary>
	public static class CreateControls
	{
		/// <summary>
		/// Parse serialized property string.  Example: "ControlType:LookupEdit|DataSource;DisplayField" --> "LoopupEdit"
		/// </summary>
		/// <param name="pSerializedDef">The serialized string</param>
		/// <param name="pAttributeArray">Array of strings containing the control parameters</param>
		/// <returns></returns>
		public static string ParseControlType(string pSerializedDef, out String[] pAttributeArray)
		{
			string v_def = pSerializedDef;
			string v_ControlType = "";
			pAttributeArray = null;

			// Only a definition that begins with the upper-case prefix, including its leading
			// single quote, is parsed. Any other string yields an empty type and leaves
			// pAttributeArray null, so callers need to check both outputs.
			if (v_def.StartsWith("'CONTROLTYPE:"))
			{
				// A closing single quote is dropped first so it does not end up in the last
				// attribute; only one trailing quote is removed.
				if (v_def.EndsWith("'")) v_def = v_def.Remove(v_def.Length - 1);

				// Splitting on '|' gives the type token followed by the attribute slots. The first
				// token still carries the prefix, e.g. "'CONTROLTYPE:LookupEdit".
				string[] v_tokens = v_def.Split("|".ToCharArray());
				v_ControlType = v_tokens[0];

				string[] v_tokens2 = v_ControlType.Split("|".ToCharArray());
				// The prefix "'CONTROLTYPE:" is 13 characters long, so Substring(13) leaves the
				// type name: the token "'CONTROLTYPE: LookupEdit" gives "LOOKUPEDIT" after
				// trimming and upper-casing.
				v_ControlType = v_tokens2[0].Substring(13).Trim().ToUpper();
				// The returned array is the whole token list, so index 0 is the prefixed type
				// token and the attribute slots start at index 1. It is not the slots-only array
				// the Create* builders take.
				pAttributeArray = v_tokens;
			}
			else v_ControlType = "";

			return v_ControlType;
		}

		/// <summary>
		/// Returns the slot template for a control type as bracketed placeholder names, with '|'
		/// between positional slots and ';' between sub-values inside one slot. Through
		/// pWizardPageList it also returns the comma-separated wizard page names that edit those
		/// slots. The slot order matches the indexes the matching Create* builder reads; for
		/// example, CHECKEDIT's four slots are style, checked, unchecked and grayed values.
		/// </summary>
		public static string GetEditorControlParameterDef(string pControlType, out string pWizardPageList)
		{
			string retVal = "";
			pWizardPageList = "";

			// The switch is on the upper-cased name, so 'LookupEdit' and 'LOOKUPEDIT' give the
			// same template; a null type throws here.
			switch (pControlType.ToUpper())
			{
				// The eleven lookup slots map one-to-one onto the tree lookup builder's indexes 0
				// to 10. The value/display slot and the popup size slot each hold two ';'
				// sub-values, and a non-empty key field slot (index 5) is what makes the creation
				// methods build a tree list lookup instead of a plain one.
				case "LOOKUPEDIT":
					retVal = "[DataSource]|[ValueField];[DisplayField]|[LookupEditPopupWidth];[LookupEditPopupHeight]|[ColumnWidths]|[ColumnCaptions]|[TreeLookupEdit_KeyField]|[TreeLookupEdit_ParentField]|[TreeLookupEdit_ImageKeyField]|[TreeLookupEdit_AutoExpand]|[TreeLookupEdit_AutoFilter]|[TreeLookupEdit_FindPanel]";
					pWizardPageList = "DataSource,LookupEdit";
					break;
				case "COMBOBOX":
					retVal = "[DataSource]";
					pWizardPageList = "DataSource";
					break;
                // Checked combo slots: index 0 is the item source and index 1 the popup
                // 'width;height' that goes to SetPopupSize.
                case "CHECKEDCOMBOEDIT":
                    retVal = "[DataSource]|[CheckedComboPopupWidth];[CheckedComboPopupHeight]";
                    pWizardPageList = "DataSource,CheckedComboEdit";
                    break;
                // MEMOEDIT has neither slots nor a wizard page, matching the memo builders, which
                // read no parameters.
                case "MEMOEDIT":
					retVal = "";
					pWizardPageList = "";
					break;
                case "MEMOEXEDIT":
					retVal = "[MemoExPopupWidth]|[MemoExPopupHeight]|[MemoExFontSize]|[MemoExFontName]";
					pWizardPageList = "MemoExEdit";
					break;
                case "CHECKEDIT":
					retVal = "[CheckBoxStyle]|[ValueChecked]|[ValueUnChecked]|[ValueGrayed]";
					pWizardPageList = "CheckBox";
					break;
                // Toggle slots put the on and off values first, as evaluated expressions, and the
                // captions after them, unlike CHECKEDIT whose first slot is the style.
                case "TOGGLESWITCH":
                    retVal = "[ValueOn]|[ValueOff]|[TextOn]|[TextOff]";
                    pWizardPageList = "ToggleSwitch";
                    break;
                case "RATINGCONTROL":
                    retVal = "[ItemCount]|[FirstItemValue]|[ValueInterval]|[PrecisionType]";
                    pWizardPageList = "RatingControl";
                    break;
                case "HYPERLINK":
					retVal = "[HyperlinkCaption]|[HyperlinkButtonStyle]|[HyperlinkGlyphText]|[HyperlinkToolTip]";
					pWizardPageList = "Hyperlink";
					break;
				// ButtonEdit slots are: a mode (BROWSE, RUN, EXPRESSION or LABEL), a
				// ButtonPredefines name, a caption or '<IMAGE=n>' glyph, a tooltip, and a
				// parameter string that is stored in the button's Tag for the press handlers.
				case "BUTTONEDIT":
					retVal = "[ButtonEditType]|[ButtonEditButtonStyle]|[ButtonEditGlyphText]|[ButtonEditToolTip]|[ButtonEditExpression]";
					pWizardPageList = "ButtonEdit";
					break;
                // TextEdit slots are alignment, a numeric mask that also serves as display format,
                // and a password character of which only the first character counts.
                case "TEXTEDIT":
                    retVal = "[TextEditAlign]|[TextEditMask]|[TextEditPasswordChar]";
                    pWizardPageList = "TextEdit";
                    break;
                case "SPINEDIT":
					retVal = "[SpinEditMinValue]|[SpinEditMaxValue]|[SpinEditStepInterval]|[SpinEditDecimal]";
					pWizardPageList = "SpinEdit";
					break;
				// Track bar slots become Minimum, Maximum and LargeChange; the builders fix
				// SmallChange at 1.
				case "TRACKBAR":
					retVal = "[TrackBarMinValue]|[TrackBarMaxValue]|[TrackBarLargeChange]";
					pWizardPageList = "TrackBar";
					break;
				// Progress bar slots are two colour names, 'SOLID' for a solid bar (anything else
				// gives broken blocks), and a LookAndFeelStyle name parsed without regard to case.
				case "PROGRESSBAR":
					retVal = "[ProgressBarStartColor]|[ProgressBarEndColor]|[ProgressBarType]|[ProgressBarStyle]";
					pWizardPageList = "ProgressBar";
					break;
				// The nine sparkline slots match the sparkline builders' indexes 0 to 8. Empty
				// colour slots switch off the matching point highlight.
				case "SPARKLINE":
					retVal = "[SparklineType]|[SparklineColor]|[SparklineOpacity]|[SparklineColorStart]|[SparklineColorEnd]|[SparklineColorMin]|[SparklineColorMax]|[SparklineColorNegative]|[SparklineBarDistance]";
					pWizardPageList = "Sparkline";
					break;
				// CUSTOMEDITOR has no case in either creation switch. In
				// CreateRepositoryItemEditorControl it reaches the default branch, which treats
				// the first slot as a code extension name.
				case "CUSTOMEDITOR":
					retVal = "[CustomEditorType]|[CustomEditorParameters]";
					pWizardPageList = "CustomEditor";
					break;
				// IMAGECOMBOBOX has one placeholder, but the builders read every slot as a
				// 'display§value§image' item, so a definition carries as many slots as items.
				case "IMAGECOMBOBOX":
					retVal = "[ImageComboBoxRows]";
					pWizardPageList = "ImageComboBox";
					break;
				// TREELIST has no case in either creation switch of this class. Its key, parent
				// and expand settings sit as ';' sub-values inside slot 1 rather than in separate
				// slots as for the tree lookup.
				case "TREELIST":
					retVal = "[DataSource]|[KeyField];[ParentField];[ImageIndexField];[ReturnField];[ExpandLevel];[ExpandButtons];[RolesThatCanEditTree];[RolesThatCanDragNodes];[DisableAddRootButton]|[HeaderText]|[CanDragExpression]|[CanDropExpression]|[ShowSearchBox]|[ShowAutoFilter]|[StyleEvenRows]";
					pWizardPageList = "DataSource,TreeList";
					break;
				case "BROWSER":
					retVal = "[Browser_NavigateMode]|[Browser_App]|[Browser_Username]|[Browser_Password]";
					pWizardPageList = "Browser";
					break;
				case "PICTUREEDIT":
					retVal = "[Picture_Image]|[Picture_BorderStyle]";
					pWizardPageList = "PictureEdit";
					break;
				case "BUTTON":
					retVal = "[Button_Expression]|[Button_EnabledExpression]";
					pWizardPageList = "Button";
					break;
				case "TEXTPROCESSOR":
					retVal = "[TextProcessor_AllowEditExpression]|[TextProcessor_ShowRibbonExpression]|[TextProcessor_InitialDocumentExpression]";
					pWizardPageList = "TextProcessor";
					break;
				case "RTFVIEWER":
					retVal = "[RtfViewer_ImageFolder]|[RtfViewer_RecordHtmlTemplate]|[RtfViewer_ImageHtmlTemplate]";
					pWizardPageList = "RtfViewer";
					break;
				case "RICHTEXTEDIT":
					retVal = "[RichEdit_DefaultText]";
					pWizardPageList = "RichTextEdit";
					break;

				// NOCONTROL returns an empty template with a non-empty page list; it is the only
				// case where the two outputs differ in being empty.
				case "NOCONTROL":
					retVal = "";
					pWizardPageList = "xxx";
					break;

				// Unknown names return an empty template and leave pWizardPageList empty. This
				// includes DATEEDIT and COLOREDIT, which the creation switches do accept.
				default:
					retVal = "";
					break;
			}

			return retVal;
		}


		/// <summary>
		/// Scan through all template columns (columns with UnboundExpression starting with 'CONTROLTYPE) and set the column edit control.
		/// </summary>
		/// <param name="pBaseView">The grid view</param>
		/// <param name="pImageList">The image list</param>
		/// <param name="pButtonEditPress_Info">Event for Info Button</param>
		/// <param name="pButtonEditPress_InfoToolTip">Event for Info Button for Tooltips</param>
		public static void SetGridEditorControls(DevExpress.XtraGrid.Views.Base.BaseView pBaseView, System.Windows.Forms.ImageList pImageList, DevExpress.XtraEditors.Controls.ButtonPressedEventHandler pButtonEditPress_Info, DevExpress.XtraEditors.Controls.ButtonPressedEventHandler pButtonEditPress_InfoToolTip)
		{
			// The view is cast to ColumnView on every pass, so pBaseView must be a column-based
			// view. Columns are walked by index over the whole collection, hidden columns
			// included.
			for (int i = 0; i < ((DevExpress.XtraGrid.Views.Base.ColumnView)pBaseView).Columns.Count; i++)
			{
				GridColumn col = ((DevExpress.XtraGrid.Views.Base.ColumnView)pBaseView).Columns[i];
				// Every column's editor is cleared first. Calling this again after a definition
				// changes therefore removes editors from columns that are no longer templates, and
				// a template column whose definition yields no editor also ends up with none.
				col.ColumnEdit = null;

				//change the editor for all template columns
				if (col.UnboundExpression.StartsWith("'CONTROLTYPE:"))
				{
					//Extract the parameters formated as:
					//'CONTROLTYPE:controltype|DataSource|Param1|Param2|...
					//We'll strip off the first 13 chracters and create an array of strings
					//corresponding to the parameters
					int v_colonIndex = col.UnboundExpression.IndexOf(':');
					// Everything after the first colon is kept, so colons inside later slots
					// survive: "'CONTROLTYPE:SPINEDIT|0|10|1'" becomes "SPINEDIT|0|10|1" once the
					// closing quote is cut.
					string v_column_control_attributes = "";
					// Inside this branch the prefix puts the colon at index 12, so this test holds
					// for every template column.
					if (v_colonIndex > 0)
					{
						v_column_control_attributes = col.UnboundExpression.Substring(v_colonIndex + 1).Trim();
						if (v_column_control_attributes.EndsWith("'")) v_column_control_attributes = v_column_control_attributes.Substring(0, v_column_control_attributes.Length - 1);
					}

					// The type is passed on as written after the colon, and
					// CreateRepositoryItemEditorControl compares it case-sensitively. Only
					// upper-case type names get a built-in editor; other spellings go to the
					// code-extension lookup.
					col.ColumnEdit = CreateControls.CreateRepositoryItemEditorControl(col, v_column_control_attributes, pImageList, pButtonEditPress_Info, pButtonEditPress_InfoToolTip);
				}   // if (col.UnboundExpression.StartsWith("'CONTROLTYPE:"))
			}    //for
		}




		/// <summary>
		/// Mirrors the grid's template editors onto a TreeList showing the same fields. For each
		/// visible grid column with a template definition, it builds a repository item and assigns
		/// it to the tree column with the same field name. Hidden grid columns are skipped, and
		/// editors already on the tree columns are not cleared first.
		/// </summary>
		public static void SetTreeListEditorControls(DevExpress.XtraGrid.Views.Grid.GridView pGridView, DevExpress.XtraTreeList.TreeList pTreeList, System.Windows.Forms.ImageList pImageList, DevExpress.XtraEditors.Controls.ButtonPressedEventHandler pButtonEditPress_Info, DevExpress.XtraEditors.Controls.ButtonPressedEventHandler pButtonEditPress_InfoToolTip)
		{
			foreach (GridColumn col in pGridView.VisibleColumns)
			{
				// The tree column is looked up by field name. When the tree has no such column
				// this is null, and the assignment below throws into the catch, which only logs.
				TreeListColumn treeCol = pTreeList.Columns[col.FieldName];

				//change the editor for all template columns
				if (col.UnboundExpression.StartsWith("'CONTROLTYPE:"))
				{
					//Extract the parameters formated as:
					//'CONTROLTYPE:controltype|DataSource|Param1|Param2|...
					//We'll strip off the first 13 chracters and create an array of strings
					//corresponding to the parameters
					string v_column_control_attributes = col.UnboundExpression.Split(":".ToCharArray())[1].Replace("'", "").Trim();
					// Here the attributes are the text between the first and second colons with
					// every single quote removed, so a slot value containing ':' is cut short at
					// that colon. Exceptions raised while building the editor happen outside the
					// try and reach the caller.
					RepositoryItem editor = CreateControls.CreateRepositoryItemEditorControl(col, v_column_control_attributes, pImageList, pButtonEditPress_Info, pButtonEditPress_InfoToolTip);

					try
					{
						treeCol.ColumnEdit = editor;
					}
					catch (Exception ex)
					{
						// A failed assignment is logged with the field name and attribute text,
						// and the loop continues with the next column.
						Log.AddLogMessage(LogInfoType.Error, string.Format("Error when creating editor in TreeList Control for column '{0}' (Attributes: '{1}'. Error Message: {2}", col.FieldName, v_column_control_attributes, GeneralUtil.GetCustomExceptionMessage(ex)));
					}

				}   // if (col.UnboundExpression.StartsWith("'CONTROLTYPE:"))
			}    //for
		}





		/// <summary>
		/// Creates a BaseEdit control based on the string definition
		/// </summary>
		/// <param name="pControlType">The control type</param>
		/// <param name="pEditValueType">The type of the EditValue for this edit (used for bool values)</param>
		/// <param name="pAttributes">Serialized definition string</param>
		/// <param name="pFieldName">Field that this control is bound to.</param>
		/// <param name="pNameFormatting">Control naming format.  Can include the following variables:
		/// [TypeName] - The type of edit control
		/// Example: "c[TypeName]{0}".</param>
		/// <param name="pDefaultValue">Set the edit value of the control to this value</param>
		/// <param name="pImageList">System.Windows.Forms.ImageList</param>
		/// <returns>The new BaseEdit object</returns>
		public static BaseEdit CreateBaseControlFromStringDef(string pControlType, Type pEditValueType, string pAttributes, string pFieldName, string pNameFormatting, object pDefaultValue, System.Windows.Forms.ImageList pImageList = null)
		{
			// Any exception while parsing or building is logged with the field name and turns into
			// a null result. Callers therefore see the same null for a failed build and for an
			// unknown type.
			try
			{
				// A null attribute string counts as no slots. Split then yields a single empty
				// slot, which builders read as an empty value.
				if ((object)pAttributes == null) pAttributes = "";
				string v_name_format = pNameFormatting;
				// The default format produces names such as 'cTextEditPrice' for a text edit bound
				// to Price.
				if (string.IsNullOrEmpty(v_name_format)) v_name_format = "c[TypeName]{0}";
				// An empty or null type returns null before any attribute parsing.
				if (string.IsNullOrEmpty(pControlType)) return null;
				BaseEdit v_new_ctl = null;

				//rid of trailing |
				if (pAttributes.EndsWith("|")) pAttributes = pAttributes.Remove(pAttributes.Length - 1);
				// Only one trailing '|' was trimmed, so 'A|B||' still ends in an empty slot.
				// Unlike the repository path, this array has no control type at index 0.
				string[] attributes = pAttributes.Split("|".ToCharArray());

				// Type matching here ignores case, unlike CreateRepositoryItemEditorControl.
				// CHECKBOX and CHECKEDCOMBOBOXEDIT are accepted as aliases, and unknown types
				// leave the control null.
				switch (pControlType.ToUpper())
				{
					case "LOOKUPEDIT":
						// Slot 5 is the tree key field, so a definition such as
						// 'Items;Id;Name|0;1|400;300|||Id|ParentId' produces a tree list lookup
						// that also receives pImageList for node images.
						if (attributes.Length > 5 && !string.IsNullOrEmpty(attributes[5]))    //TreeListLookupEdit_KeyField is present
							v_new_ctl = CreateTreeListLookupEdit(attributes, pImageList);
						else
							v_new_ctl = CreateLookupEdit(attributes);
						break;
					case "SPARKLINE": v_new_ctl = CreateSparklineEdit(attributes); break;
					case "PROGRESSBAR": v_new_ctl = CreateProgressBar(attributes); break;
					case "MEMOEXEDIT": v_new_ctl = CreateMemoExEdit(attributes); break;
					case "MEMOEDIT": v_new_ctl = CreateMemoEdit(attributes); break;
					case "TEXTEDIT": v_new_ctl = CreateTextEdit(attributes); break;
					case "RICHTEXTEDIT": v_new_ctl = CreateRichTextEdit(attributes); break;
					// DATEEDIT takes no slots. It is also the only type whose DateTime default is
					// written through the DateTime property below.
					case "DATEEDIT": v_new_ctl = new DateEdit(); break;
					case "CHECKEDIT":
					case "CHECKBOX":
						v_new_ctl = CreateCheckEdit(attributes, pEditValueType);
						break;
					case "PICTUREEDIT": v_new_ctl = CreatePictureEdit(attributes); break;
					case "IMAGEEDIT": v_new_ctl = CreateImageEdit(attributes); break;
					case "CHECKEDCOMBOBOXEDIT":
					case "CHECKEDCOMBOEDIT":
						v_new_ctl = CreateCheckedComboBoxEdit(attributes); break;
					case "COMBOBOX": v_new_ctl = CreateComboBoxEdit(attributes); break;
					case "IMAGECOMBOBOX": v_new_ctl = CreateImageComboBoxEdit(attributes, pImageList); break;
					case "SPINEDIT": v_new_ctl = CreateSpinEdit(attributes); break;
					case "TRACKBAR": v_new_ctl = CreateTrackBar(attributes); break;
					case "HYPERLINK": v_new_ctl = CreateHyperLinkEdit(attributes); break;
					case "COLOREDIT": v_new_ctl = CreateColorEdit(attributes); break;
					case "BUTTONEDIT":
						v_new_ctl = CreateButtonEdit(attributes, pImageList);
						break;
					case "RATINGCONTROL":
						v_new_ctl = CreateRatingControl(attributes);
						break;
					case "TOGGLESWITCH":
						v_new_ctl = CreateToggleSwitch(attributes, pEditValueType);
						break;
				}


				// The default value and the name are applied only when a builder returned a
				// control. CreateButtonEdit, for example, returns null for an unparseable button
				// kind.
				if (v_new_ctl != null)
				{
					if (pDefaultValue != null)
					{
						// A DateTime default goes through DateEdit.DateTime. Any other pairing,
						// including a DateTime for a non-date editor, is assigned to EditValue
						// unchanged.
						if (pDefaultValue is DateTime && v_new_ctl is DateEdit)
							((DateEdit)v_new_ctl).DateTime = (DateTime)pDefaultValue;
						else
							v_new_ctl.EditValue = pDefaultValue;
					}

					//assign the control name based on the pControlType and pFieldName
					v_name_format = v_name_format.Replace("[TypeName]", v_new_ctl.EditorTypeName);
					// The format is filled in two steps: first the editor type, then the field
					// name as {0}. With 'c[TypeName]{0}', a SpinEdit on Qty gives 'cSpinEditQty'.
					// Stray braces elsewhere in the format would make string.Format throw, and the
					// catch turns that into null.
					v_new_ctl.Name = string.Format(v_name_format, pFieldName);
				}

				return v_new_ctl;
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, "Error in CreateBaseControlFromString() for field:'" + pFieldName + "'", ex);
				return null;
			}
		}


		/// <summary>
		/// Builds the repository item for one grid column or pivot field from 'TYPE|slot|slot...'
		/// text. There is no try here, so exceptions from builders, such as the progress bar's
		/// Enum.Parse, reach the caller. pAttributes must not be null because it is split directly.
		/// </summary>
		public static RepositoryItem CreateRepositoryItemEditorControl(object pColumnObject, string pAttributes, System.Windows.Forms.ImageList pImageList, ButtonPressedEventHandler pButtonEditPress_Info, ButtonPressedEventHandler pButtonEditPress_InfoToolTip)
		{
			//edit the unbound expression to assign draw the right editor for the right control.
			//For example, use 'CONTROLTYPE:LookupEdit|TableName;DisplayColumn;ValueColumn
			RepositoryItem v_new_ctl = null;

			string v_FieldName = "";
			// Column objects that are neither GridColumn nor PivotGridField keep an empty field
			// name and bool as value type. The check and toggle builders then use that type to
			// convert their state values.
			Type v_ColumnValueType = typeof(bool);
			if (pColumnObject is GridColumn)
			{
				v_FieldName = ((GridColumn)pColumnObject).FieldName;
				v_ColumnValueType = ((GridColumn)pColumnObject).ColumnType;
			}
			else if (pColumnObject is DevExpress.XtraPivotGrid.PivotGridField)
			{
				v_FieldName = ((DevExpress.XtraPivotGrid.PivotGridField)pColumnObject).FieldName;
				v_ColumnValueType = ((DevExpress.XtraPivotGrid.PivotGridField)pColumnObject).DataType;
			}


			string[] attributes = pAttributes.Split("|".ToCharArray());
			// Skipping the type gives the same slot indexes the standalone builders use. The
			// lookup key field is therefore attributes[6] here but pParameters[5] inside the
			// builder.
			string[] attributes2 = attributes.Skip(1).ToArray();

			// The switch compares the raw first slot, so only exact upper-case type names match.
			// 'LookupEdit', for instance, falls to the default branch.
			switch (attributes[0])
			{
				case "LOOKUPEDIT":
					if (attributes.Length > 6 && !string.IsNullOrEmpty(attributes[6]))    //TreeListLookupEdit_KeyField is present
						v_new_ctl = CreateControls.CreateRepositoryItemTreeListLookupEdit(attributes2, pImageList);
					else
						v_new_ctl = CreateControls.CreateRepositoryItemLookupEdit(attributes2);
					break;
				case "SPARKLINE": v_new_ctl = CreateRepositoryItemSparklineEdit(attributes2); break;
				case "PROGRESSBAR": v_new_ctl = CreateRepositoryItemProgressBar(attributes2); break;
				case "CHECKEDIT":
				case "CHECKBOX":
					v_new_ctl = CreateControls.CreateRepositoryItemCheckEdit(attributes2, v_ColumnValueType);
					break;
				case "MEMOEXEDIT": v_new_ctl = CreateRepositoryItemMemoExEdit(attributes2); break;
				case "MEMOEDIT": v_new_ctl = CreateRepsitoryItemMemoEdit(attributes2); break;
				case "TEXTEDIT": v_new_ctl = CreateRepsitoryItemTextEdit(attributes2); break;
				case "RICHTEXTEDIT": v_new_ctl = CreateRepositoryItemRichTextEdit(attributes2); break;
				case "HYPERLINK": v_new_ctl = CreateRepositoryItemHyperLinkEdit(attributes2); break;
				case "IMAGEEDIT": v_new_ctl = CreateRepositoryItemImageEdit(attributes2); break;
				case "PICTUREEDIT": v_new_ctl = CreateRepositoryItemPictureEdit(); break;
				case "BUTTONEDIT": v_new_ctl = CreateRepositoryItemButtonEdit(attributes2, pImageList); break;
				case "CHECKEDCOMBOBOXEDIT":
				case "CHECKEDCOMBOEDIT":
					// The checked combo is built as a full CheckedComboBoxEdit control, and only
					// its Properties are kept as the repository item.
					v_new_ctl = CreateCheckedComboBoxEdit(attributes2).Properties; break;
				case "COMBOBOX": v_new_ctl = CreateRepositoryItemComboBox(attributes2); break;
				case "IMAGECOMBOBOX": v_new_ctl = CreateRepositoryItemImageComboBox(attributes2, pImageList); break;
				case "SPINEDIT": v_new_ctl = CreateRepositoryItemSpinEdit(attributes2); break;
				case "TRACKBAR": v_new_ctl = CreateRepositoryItemTrackBar(attributes2); break;
				case "COLOREDIT": v_new_ctl = CreateRepositoryColorEdit(attributes2); break;
				case "RATINGCONTROL":
					v_new_ctl = CreateRepositoryItemRatingControl(attributes2);
					break;
				case "TOGGLESWITCH":
					v_new_ctl = CreateRepositoryItemToggleSwitch(attributes2, v_ColumnValueType);
					break;

				case "GANTTBAR":
					// Gantt bars need the column object itself and get null for anything but a
					// GridColumn.
					v_new_ctl = CreateRepositoryItemGanttBar(pColumnObject, attributes2);
					break;


				default:
					{
						//try and create one from CreateRepositoryItemEditor
						if (pColumnObject is GridColumn && attributes2.Length != 0)
						{
							GridColumn col = (GridColumn)pColumnObject;
							// Unknown types on grid columns are resolved as code extensions: the
							// first slot after the type is the extension name and the rest are its
							// parameters. 'CUSTOMEDITOR|MyEditor|a|b' asks for 'MyEditor' with
							// ['a','b']. No slots, or a pivot field, leave the result null.
							v_new_ctl = RepositoryItemCreator.FromCodeExtension(col.View, col, attributes2[0], attributes2.Skip(1).ToArray());
						}
					}
					break;
			}   //switch


			// Names follow 'c' + type + '_' + field, e.g. 'cSPINEDIT_Qty'; a null result is
			// returned without a name.
			if (v_new_ctl != null) v_new_ctl.Name = "c" + attributes[0] + "_" + v_FieldName;
			return v_new_ctl;
		}


		/// <summary>
		/// The shared static date range is copied into a new GanttBarColumn before the grid editor
		/// is built. Changing GanttStartDate or GanttFinishDate therefore affects only editors
		/// built afterwards.
		/// </summary>
		private static RepositoryItem CreateRepositoryItemGanttBar(object pColumnObject, string[] pParameters)
		{
			if (pColumnObject is GridColumn)
			{
				GridColumn col = (GridColumn)pColumnObject;
				GanttBarColumn v_GanttBarSetup = new GanttBarColumn();
				v_GanttBarSetup.Start = GanttStartDate;
				v_GanttBarSetup.Finish = GanttFinishDate;

				RepositoryItem v_gantt_editor = v_GanttBarSetup.CreateGridEditorControl(col.View, col, pParameters);
				return v_gantt_editor;
			}
			else return null;
		}

		/// <summary>
		/// Process-wide range shared by every gantt editor built here. It is initialised once, at
		/// type initialisation, to 100 days before and after that day's date, and it keeps those
		/// dates unless a caller sets new ones.
		/// </summary>
		public static DateTime GanttStartDate { get; set; } = DateTime.Today.AddDays(-100);
		public static DateTime GanttFinishDate { get; set; } = DateTime.Today.AddDays(100);


		/// <summary>
		/// Creates a RepositoryItemTreeListLookUpEdit based on the definition stirng
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] == ValueField and DisplayField, followed by popup size, column widths, column captions and the tree settings.</param>
		/// <param name="pImageList">The image list for the tree nodes</param>
		/// <returns>RepositoryItemTreeListLookUpEdit</returns>
		public static RepositoryItemTreeListLookUpEdit CreateRepositoryItemTreeListLookupEdit(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Builds a tree list lookup item from up to eleven slots: 0 source, 1 'value;display',
			// 2 'width;height', 3 widths, 4 captions, 5 key field, 6 parent field, 7 image index
			// field, 8 expand level, 9 auto filter row, 10 find panel. Any slot beyond the array
			// length keeps its default.
			RepositoryItemTreeListLookUpEdit v_new_ctl = new RepositoryItemTreeListLookUpEdit();
			v_new_ctl.AutoExpandAllNodes = false;
			v_new_ctl.TreeList.OptionsFind.AllowFindPanel = true;

			// With no slots, only the two options above are set; the data source and all tree
			// options below are skipped.
			if (pParameters.Length != 0)
			{
				v_new_ctl.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
				string v_table_name = pParameters[0];

				//set the DataSource								
				object v_datasource = GeneralUtil.GetMultiColumnControlSource(v_table_name, ";");
				// GetMultiColumnControlSource receives the whole source slot with ';' as its
				// delimiter argument. The member helper below acts only when it yields a DataTable
				// or DataView.
				v_new_ctl.DataSource = v_datasource;
				v_new_ctl.NullText = "";

				#region Set the column widths, captions, popup size, value and display columns
				//set the display and value columns and column widths
				if (v_datasource is DataTable || v_datasource is DataView)
				{
					// Order matters here: members first, then popup size, widths and captions.
					// SetLookupEditColumnWidths creates the tree columns when none exist, and the
					// caption step writes onto those columns.
					string v_value_and_display_columns = "";
					if (pParameters.Length > 1) v_value_and_display_columns = pParameters[1];
					CreateControls.SetLookupEditValueAndDisplayColumns(v_new_ctl, v_value_and_display_columns);
				}


				//set the popup window size
				if (pParameters.Length > 2) CreateControls.SetLookupEditPopupSize(v_new_ctl, pParameters[2]);


				//set the column widths
				if (pParameters.Length > 3) CreateControls.SetLookupEditColumnWidths(v_new_ctl, pParameters[3]);

				//set the column captions
				if (pParameters.Length > 4) CreateControls.SetLookupEditColumnCaptions(v_new_ctl, pParameters[4]);

				#endregion

				//TreeListLookupEdit_KeyField
				if (pParameters.Length > 5) v_new_ctl.TreeList.KeyFieldName = pParameters[5];


				//TreeListLookupEdit_ParentField
				if (pParameters.Length > 6) v_new_ctl.TreeList.ParentFieldName = pParameters[6];

				//TreeListLookupEdit_ImageKeyField
				if (pParameters.Length > 7)
				{
					// An image list is attached only when an image field is named, so an empty
					// slot 7 turns node images off even when pImageList is given.
					v_new_ctl.TreeList.ImageIndexFieldName = pParameters[7];
					if (!string.IsNullOrEmpty(pParameters[7])) v_new_ctl.TreeList.SelectImageList = pImageList;
					else v_new_ctl.TreeList.SelectImageList = null;
				}

				//TreeListLookupEdit_ExpandLevels
				if (pParameters.Length > 8)
				{
					// Slot 8 is a level count, with -1 passed as SafeConvertToInt's fallback. A
					// result of 0 or less expands every node (see ExpandToLevelN), and the
					// expansion runs on the popup tree at build time.
					CreateControls.ExpandToLevelN(v_new_ctl.TreeList, GeneralUtil.SafeConvertToInt(pParameters[8], -1));
				}

				//TreeListLookupEdit_AutoFilter
				if (pParameters.Length > 9) v_new_ctl.TreeList.OptionsView.ShowAutoFilterRow = GeneralUtil.SafeConvertToBoolean(pParameters[9], true);

				//TreeListLookupEdit_FindPanel
				if (pParameters.Length > 10)
				{
					// The find panel is shown only when slot 10 converts to true, with false as
					// the fallback. The auto filter row above uses true as its fallback instead.
					if (GeneralUtil.SafeConvertToBoolean(pParameters[10], false)) v_new_ctl.TreeList.ShowFindPanel(); else v_new_ctl.TreeList.HideFindPanel();
				}

				//Show Footer
				v_new_ctl.ShowFooter = true;
				// These popup options are fixed values and, like the slot settings, are set only
				// when at least one slot was given.
				v_new_ctl.TreeList.OptionsMenu.EnableColumnMenu = true;
				v_new_ctl.TreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
				v_new_ctl.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
				v_new_ctl.TreeList.OptionsCustomization.AllowQuickHideColumns = true;
				v_new_ctl.TreeList.OptionsBehavior.AllowExpandOnDblClick = true;
				v_new_ctl.TreeList.OptionsBehavior.ExpandNodesOnFiltering = true;
				v_new_ctl.TreeList.OptionsView.AllowHtmlDrawHeaders = true;
				v_new_ctl.TreeList.OptionsView.EnableAppearanceEvenRow = true;
			}

			return v_new_ctl;
		}





		/// <summary>
		/// Creates a RepositoryItemLookUpEdit based on the definition stirng
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] ==  Parameters[3] = ValueField and DisplayField.</param>
		/// <returns>RepositoryItemLookupEdit</returns>
		public static RepositoryItemLookUpEdit CreateRepositoryItemLookupEdit(string[] pParameters)
		{
			// Plain lookup item that reads slots 0 to 4 only; later slots, including the tree key
			// field, are not read.
			RepositoryItemLookUpEdit v_new_ctl = new RepositoryItemLookUpEdit();
			// NullText is cleared even with no slots, so an empty value shows as blank.
			v_new_ctl.NullText = "";

			if (pParameters.Length != 0)
			{
				string v_table_name = pParameters[0];

				//set the DataSource
				object v_datasource = GeneralUtil.GetMultiColumnControlSource(v_table_name, ";");
				v_new_ctl.DataSource = v_datasource;
				if (v_datasource is DataTable || v_datasource is DataView)
				{
					string v_value_and_display_columns = "";
					if (pParameters.Length > 1) v_value_and_display_columns = pParameters[1];
					// For a plain lookup, captions take effect only if slot 3 is present.
					// SetLookupEditColumnCaptions returns at once when the item has no columns,
					// and SetLookupEditColumnWidths is the step that creates them.
					CreateControls.SetLookupEditValueAndDisplayColumns(v_new_ctl, v_value_and_display_columns);
				}

				//set the popup window size
				if (pParameters.Length > 2) CreateControls.SetLookupEditPopupSize(v_new_ctl, pParameters[2]);

				//set the column widths
				if (pParameters.Length > 3) CreateControls.SetLookupEditColumnWidths(v_new_ctl, pParameters[3]);

				//set the column captions
				if (pParameters.Length > 4) CreateControls.SetLookupEditColumnCaptions(v_new_ctl, pParameters[4]);
			}

			return v_new_ctl;
		}

		/// <summary>
		/// Creates a RepositoryItemCheckedComboBoxEdit based on the definition stirng
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] ==Table column</param>
		/// <returns>RepositoryItemCheckedComboBoxEdit</returns>
		public static RepositoryItemCheckedComboBoxEdit CreateRepositoryItemCheckedComboBoxEdit(string[] pParameters)
		{
			// Fills the items from slot 0 through GetSingleColumnControlSource with ';' as its
			// delimiter argument, and sizes the popup from slot 1.
			RepositoryItemCheckedComboBoxEdit v_new_ctl = new RepositoryItemCheckedComboBoxEdit();

			if (pParameters.Length != 0)
			{
				//set the DataSource	
				List<string> v_datasource = GeneralUtil.GetSingleColumnControlSource(pParameters[0], ";");
				v_new_ctl.DataSource = v_datasource;
			}

			//set the popup window size
			if (pParameters.Length > 1) CreateControls.SetPopupSize(v_new_ctl, pParameters[1]);

			return v_new_ctl;
		}


		/// <summary>
		/// Creates a RepositoryItemCheckEdit control based on the definition stirng
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == the check type.  Parameters[1] ==  Parameters[3] = values for checked, unchecked and grayed states</param>
		/// <param name="pEditValueType">Type of EditValue property</param>
		/// <returns>RepositoryItemCheckEdit</returns>
		public static RepositoryItemCheckEdit CreateRepositoryItemCheckEdit(string[] pParameters, Type pEditValueType)
		{
			// Reads slot 0 as the check style and slots 1 to 3 as checked, unchecked and grayed
			// expressions. Everything runs inside a try: with an empty array, pParameters[0]
			// throws after the values were computed but before any was assigned, and the item is
			// returned with its library defaults.
			RepositoryItemCheckEdit v_new_ctl = new RepositoryItemCheckEdit();
			try
			{
				Object valChecked = 1.0;
				Object valUnchecked = 0.0;
				Object valGrayed = null;
				// Skip(1) drops the style slot, so GetTreeStateValues sees checked, unchecked and
				// grayed at its indexes 0 to 2, and false keeps the grayed value. That method sets
				// true, false and null before evaluating, so those values apply when a slot is
				// missing or evaluates to null.
				GetTreeStateValues(pParameters.Skip(1).ToArray(), pEditValueType, out valChecked, out valUnchecked, out valGrayed, false);

				CheckStyles v_checkStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style3;
				DevExpress.XtraEditors.Controls.CheckStyles cs;
				// Enum.TryParse is case-sensitive here, so a wrongly cased or unknown style name
				// keeps Style3.
				if (Enum.TryParse<DevExpress.XtraEditors.Controls.CheckStyles>(pParameters[0], out cs)) v_checkStyle = cs;
				v_new_ctl.CheckStyle = v_checkStyle;
				v_new_ctl.ValueChecked = valChecked;
				v_new_ctl.ValueUnchecked = valUnchecked;
				v_new_ctl.ValueGrayed = valGrayed;
				// With 'Style1|1|0|2' there are four slots, so the grayed state is allowed. With
				// 'Style1|1|0' there are three, and AllowGrayed stays false.
				v_new_ctl.AllowGrayed = (pParameters.Length > 3 && pParameters[3].Length > 0);  //allow grayed if  pParameters[3].Length > 0

				v_new_ctl.ReadOnly = false;
			}
			catch { }
			return v_new_ctl;
		}

		/// <summary>
		/// Creates a RepositoryItem based on the serialized definition string
		/// Example: Sparkline;SparklineType:Area|Color:Black|OpacityOrRatio:0.15|ColorStart:White|ColorEnd:White|BarDistance:.03(?PartsPerHundred)
		/// </summary>
		/// <param name="pParameters">Parameters defining the sparkline repository item</param>
		/// <returns>RepositoryItemSparklineEdit ctl</returns>
		public static RepositoryItemSparklineEdit CreateRepositoryItemSparklineEdit(string[] pParameters)
		{
			// Builds a sparkline item from up to nine positional slots: type, main colour, area
			// opacity, start, end, min, max and negative point colours, and bar spacing.
			RepositoryItemSparklineEdit v_new_ctl = new RepositoryItemSparklineEdit();

			// The defaults give a blue area sparkline with opacity 150 and bar distance 3 when
			// slots are missing.
			string v_type = "area";
			string v_color = "Blue";
			string v_opacity = "150";
			string v_colorStart = "";
			string v_colorEnd = "";
            string v_colorMin = "";
            string v_colorMax = "";
			string v_colorNegative = "";
			string v_barDistance = "3";

			// The type is compared in lower case below, so 'Bar' and 'BAR' both select bars.
			if (pParameters.Length != 0) v_type = pParameters[0];
			if (pParameters.Length > 1) v_color = pParameters[1];
			if (pParameters.Length > 2) v_opacity = pParameters[2];
			if (pParameters.Length > 3) v_colorStart = pParameters[3];
			if (pParameters.Length > 4) v_colorEnd = pParameters[4];
			if (pParameters.Length > 5) v_colorMin = pParameters[5];
			if (pParameters.Length > 6) v_colorMax = pParameters[6];
			if (pParameters.Length > 7) v_colorNegative = pParameters[7];
			if (pParameters.Length > 8) v_barDistance = pParameters[8];

			//Sparkline type (Area, Bar, Line)
			if (v_type.ToLower() == "area")
			{
				// Opacity applies only to area views and uses 150 as SafeConvertToByte's fallback.
				v_new_ctl.View = new AreaSparklineView();
				((AreaSparklineView)v_new_ctl.View).AreaOpacity = GeneralUtil.SafeConvertToByte(v_opacity, (byte)150);
				((AreaSparklineView)v_new_ctl.View).HighlightNegativePoints = (v_colorNegative.Length > 0);
			}
			else if (v_type.ToLower() == "line")
				v_new_ctl.View = new LineSparklineView();
			else if (v_type.ToLower() == "bar")
			{
				// Bar views use both the negative highlight and slot 8 as BarDistance.
				// 'bar|Red|150|||||Maroon|5' gives red bars 5 apart with negative points
				// highlighted.
				v_new_ctl.View = new BarSparklineView();
				((BarSparklineView)v_new_ctl.View).HighlightNegativePoints = (v_colorNegative.Length > 0);
				((BarSparklineView)v_new_ctl.View).BarDistance = GeneralUtil.SafeConvertToInt(v_barDistance, 3);
			}
			else if (v_type.ToLower() == "winloss")
			{
				// Win-loss views take only the bar distance. An unknown type name gets a plain
				// area view without the opacity and negative settings.
				v_new_ctl.View = new WinLossSparklineView();
				((WinLossSparklineView)v_new_ctl.View).BarDistance = GeneralUtil.SafeConvertToInt(v_barDistance, 3);
			}
			else
				v_new_ctl.View = new AreaSparklineView();

			//Colors
			SparklineViewBase v = v_new_ctl.View;
			// All six colours are set on the common base view whatever the type. Empty strings
			// still pass through ColorHelper.ColorFromString, and only the highlight flags below
			// decide whether those colours show.
			v.Color = ColorHelper.ColorFromString(v_color);
			v.StartPointColor = ColorHelper.ColorFromString(v_colorStart);
			v.EndPointColor = ColorHelper.ColorFromString(v_colorEnd);
			v.MinPointColor = ColorHelper.ColorFromString(v_colorMin);
			v.MaxPointColor = ColorHelper.ColorFromString(v_colorMax);
			v.NegativePointColor = ColorHelper.ColorFromString(v_colorNegative);

			//Highlight points
			v.HighlightStartPoint = (v_colorStart.Length > 0);
			v.HighlightEndPoint = (v_colorEnd.Length > 0);
			v.HighlightMinPoint = (v_colorMin.Length > 0);
			v.HighlightMaxPoint = (v_colorMax.Length > 0);

			return v_new_ctl;
		}

		/// <summary>
		/// Creates a RepositoryItem with a ProgressBar.  Example: CONTROLTYPE:RepositoryItemProgressBar|Color1:Silver|Color2:Green|ProgressType:Solid|Style3D:Style3D
		/// </summary>
		/// <param name="pParameters">An array of parameters</param>
		/// <returns>RepositoryItemProgressBar ctl</returns>
		public static RepositoryItemProgressBar CreateRepositoryItemProgressBar(string[] pParameters)
		{
			// Builds a progress bar item. The slots are start colour, end colour, 'SOLID' for a
			// solid bar (anything else gives broken blocks), and a LookAndFeelStyle name.
			RepositoryItemProgressBar v_new_ctl = new RepositoryItemProgressBar();

			v_new_ctl.ShowTitle = true;
			// The default look and feel is switched off so that the Style parsed below is used
			// instead of the application's default.
			v_new_ctl.LookAndFeel.UseDefaultLookAndFeel = false;

			System.Drawing.Color v_color1 = Color.Silver;
			System.Drawing.Color v_color2 = Color.Lime;
			if (pParameters.Length != 0) v_color1 = ColorHelper.ColorFromString(pParameters[0]);
			if (pParameters.Length > 1) v_color2 = ColorHelper.ColorFromString(pParameters[1]);

			v_new_ctl.StartColor = v_color1;
			v_new_ctl.EndColor = v_color2;

			string v_progressType = "BROKEN";
			if (pParameters.Length > 2) v_progressType = pParameters[2];

			v_new_ctl.ProgressViewStyle = (v_progressType.ToUpper() == "SOLID") ? DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid : DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;

			string v_style = "Style3D";
			if (pParameters.Length > 3) v_style = pParameters[3];
			// Enum.Parse ignores case but throws ArgumentException for an unknown style name.
			// There is no catch here, so on the repository path the exception reaches the caller.
			v_new_ctl.LookAndFeel.Style = (DevExpress.LookAndFeel.LookAndFeelStyle)(Enum.Parse(typeof(DevExpress.LookAndFeel.LookAndFeelStyle), v_style, true));
			v_new_ctl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;

			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItemMemoExEdit control
		/// </summary>
		/// <param name="pParameters">Control parameters.  Example: "CONTROLTYPE:MEMOEXEDIT|Popup Width|Popup Height"</param>
		/// <returns>RepositoryItemMemoExEdit</returns>
		public static RepositoryItemMemoExEdit CreateRepositoryItemMemoExEdit(string[] pParameters)
		{
			// Builds a memo-ex item. The slots are popup width and height (default 200 by 100),
			// font size (8), font name (Verdana), and an optional serialized appearance for the
			// drop-down.
			RepositoryItemMemoExEdit v_new_ctl = new RepositoryItemMemoExEdit();
			v_new_ctl.ShowIcon = false;

			int v_width = 200;
			int v_height = 100;

			if (pParameters.Length != 0) v_width = GeneralUtil.SafeConvertToInt(pParameters[0], v_width);
			if (pParameters.Length > 1) v_height = GeneralUtil.SafeConvertToInt(pParameters[1], v_height);
			string v_FontName = "Verdana";
			float v_FontSize = 8;
			if (pParameters.Length > 2) v_FontSize = (float)GeneralUtil.SafeConvertToDouble(pParameters[2], 8);
			if (pParameters.Length > 3 && !String.IsNullOrEmpty(pParameters[3])) v_FontName = pParameters[3];
			// The font is built even when slot 4 supplies an appearance, and it is passed to
			// GetAppearanceFromSerializedString along with it.
			Font v_Font = new Font(v_FontName, v_FontSize);

			if (pParameters.Length > 4)
			{
				//serialized appearance
				string v_serialized = pParameters[4];
				DevExpress.Utils.AppearanceObject v_appearance = GeneralUtil.GetAppearanceFromSerializedString(v_serialized, v_Font);
				// When slot 4 is given, the parsed appearance is taken over by the drop-down;
				// without it, only the font is set.
				v_new_ctl.AppearanceDropDown.AssignInternal(v_appearance);
			}
			else
			{
				v_new_ctl.AppearanceDropDown.Font = v_Font;
			}

			// The width and height become the popup's minimum size, not a fixed size.
			v_new_ctl.PopupFormMinSize = new System.Drawing.Size(v_width, v_height);
			v_new_ctl.ShowPopupShadow = true;
			v_new_ctl.ShowDropDown = ShowDropDown.SingleClick;

			return v_new_ctl;
		}


		/// <summary>
		/// Create a RepositoryItemMemoEdit control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemMemoEdit</returns>
		public static RepositoryItemMemoEdit CreateRepsitoryItemMemoEdit(string[] pParameters)
		{
			// No slots are read, so every memo edit item is created with library defaults.
			RepositoryItemMemoEdit v_new_ctl = new RepositoryItemMemoEdit();
			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItemTextEdit control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemTextEdit</returns>
		public static RepositoryItemTextEdit CreateRepsitoryItemTextEdit(string[] pParameters)
		{
			// Slots: 0 alignment, where 'RIGHT' aligns to the far side and any other text resets
			// to default; 1 numeric edit mask; 2 password character.
			RepositoryItemTextEdit v_new_ctl = new RepositoryItemTextEdit();

			//multi controltype:textedit|:|LEFT|(Mask)|(password char)
			if (pParameters.Length != 0)
			{
				if (pParameters[0].ToUpper() == "RIGHT") v_new_ctl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
				else v_new_ctl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
			}

			//Mask
			if (pParameters.Length > 1 && !string.IsNullOrEmpty(pParameters[1]))
			{
				// A non-empty slot 1 serves both as numeric edit mask and as display format
				// string, so 'n2' shows two decimals while editing and while displaying.
				v_new_ctl.Mask.EditMask = pParameters[1];
				v_new_ctl.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
				v_new_ctl.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				v_new_ctl.DisplayFormat.FormatString = pParameters[1];
			}

			//password char
			if (pParameters.Length > 2)
			{
				// Only the first character of slot 2 is used, so 'xyz' masks input with 'x'. An
				// empty slot leaves the input visible.
				if (pParameters[2].Length > 0) v_new_ctl.PasswordChar = pParameters[2][0];
			}


			// UseTextOptions must be on for the HAlignment above to take effect; it is set even
			// when no alignment slot was given.
			v_new_ctl.Appearance.Options.UseTextOptions = true;
			return v_new_ctl;
		}

        /// <summary>
        /// Rich text repository items read only the alignment slot; the default text slot that
        /// CreateRichTextEdit uses is not read here.
        /// </summary>
        public static RepositoryItemRichTextEdit CreateRepositoryItemRichTextEdit(string[] pParameters)
        {
            RepositoryItemRichTextEdit v_new_ctl = new RepositoryItemRichTextEdit();

            //multi controltype:textedit|:|LEFT|(Mask)|(password char)
            if (pParameters.Length != 0)
            {
                if (pParameters[0].ToUpper() == "RIGHT") v_new_ctl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                else v_new_ctl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            }
            
            v_new_ctl.Appearance.Options.UseTextOptions = true;
            return v_new_ctl;
        }


		/// <summary>
		/// Create a RepositoryItemHyperLinkEdit control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemHyperLinkEdit</returns>
		public static RepositoryItemHyperLinkEdit CreateRepositoryItemHyperLinkEdit(string[] pParameters)
		{
			// Slots: 0 caption, 1 button kind or 'NOBUTTON', 2 button caption, 3 tooltip. A button
			// is added only when slot 1 exists and is not 'NOBUTTON' in any letter case.
			RepositoryItemHyperLinkEdit v_new_ctl = new RepositoryItemHyperLinkEdit();

			if (pParameters.Length != 0 && !String.IsNullOrEmpty(pParameters[0])) v_new_ctl.Caption = pParameters[0];
			if (pParameters.Length > 1 && pParameters[1].ToUpper() != "NOBUTTON")
			{
				// The new button starts as a Close kind, and pressing it runs the file browser
				// handler.
				v_new_ctl.Buttons.AddRange(new[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close) });
				v_new_ctl.ButtonPressed += FileBrowse_ButtonPressed;
				try
				{
					// An unknown kind name leaves the button as Close; the empty catch lets the
					// caption and tooltip still be set.
					v_new_ctl.Buttons[0].Kind = (DevExpress.XtraEditors.Controls.ButtonPredefines)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.ButtonPredefines), pParameters[1], true);
				}
				catch { }

				if (pParameters.Length > 2) v_new_ctl.Buttons[0].Caption = pParameters[2];
				if (pParameters.Length > 3) v_new_ctl.Buttons[0].ToolTip = pParameters[3];
			}
			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItemButtonEdit control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemButtonEdit</returns>
		public static RepositoryItemButtonEdit CreateRepositoryItemButtonEdit(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Slot 0 selects the press behaviour, compared without case: BROWSE opens the file
			// dialog, RUN starts the text as a process, and EXPRESSION evaluates an expression.
			// LABEL also evaluates, and draws HTML text without an editable box. Other text, or no
			// slots, leaves the button without a handler.
			RepositoryItemButtonEdit v_new_ctl = new RepositoryItemButtonEdit();
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "BROWSE") v_new_ctl.ButtonPressed += FileBrowse_ButtonPressed;
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "RUN") v_new_ctl.ButtonPressed += Execute_ButtonPressed;
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "EXPRESSION") v_new_ctl.ButtonPressed += Expression_ButtonPressed;

			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "LABEL")
			{
				v_new_ctl.ButtonPressed += Expression_ButtonPressed;
				v_new_ctl.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
				v_new_ctl.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			}

			try
			{
				// Slot 1 must name a ButtonPredefines member, case ignored. An unknown name makes
				// the whole builder return null, so the column gets no editor.
				if (pParameters.Length > 1) v_new_ctl.Buttons[0].Kind = (DevExpress.XtraEditors.Controls.ButtonPredefines)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.ButtonPredefines), pParameters[1], true);
			}
			catch
			{
				return null;
			}

			if (pParameters.Length > 2)
			{
				if (pParameters[2].ToUpper().Contains("<IMAGE="))
				{
					//<IMAGE=1>
					int v_start = pParameters[2].ToUpper().IndexOf("<IMAGE=");
					// For '<IMAGE=2>' the index text starts right after '=' and ends at the next
					// '>' or ';', giving '2'. The tag is found without regard to case.
					v_start += "<IMAGE=".Length;
					int v_end = pParameters[2].IndexOfAny(">;".ToCharArray(), v_start);
					int v_image_index = GeneralUtil.SafeConvertToInt(pParameters[2].Substring(v_start, v_end - v_start).Trim(), -1);
					// The glyph is set only when the index is below the image count, and
					// pImageList must not be null for an image slot.
					if (v_image_index < pImageList.Images.Count)
						v_new_ctl.Buttons[0].Image = pImageList.Images[v_image_index];
				}
				else
				{
					// Without an image tag the slot is the button caption. The exact text '<NONE>'
					// hides the button, though it is still stored as the caption.
					v_new_ctl.Buttons[0].Caption = pParameters[2];
					if (pParameters[2] == "<NONE>") v_new_ctl.Buttons[0].Visible = false;
				}
			}
			if (pParameters.Length > 3) v_new_ctl.Buttons[0].ToolTip = pParameters[3];
			// Slot 4 is kept in the button's Tag. FileBrowse_ButtonPressed reads it as
			// 'folder;relative;filter;title;multiselect', and Expression_ButtonPressed reads it as
			// the expression to evaluate.
			if (pParameters.Length > 4) v_new_ctl.Buttons[0].Tag = pParameters[4];
			// This and the settings above assume the item already holds a button at index 0.
			v_new_ctl.Buttons[0].IsDefaultButton = true;
			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItem for ImageEdit with a image popup button
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemImageEdit</returns>
		public static RepositoryItemImageEdit CreateRepositoryItemImageEdit(string[] pParameters)
		{
			// Slots: 0 popup width and 1 popup height (defaults 200 by 100), 2 button kind, 3
			// caption, 4 tooltip. The image-open handler is attached only when slot 2 is given.
			RepositoryItemImageEdit v_new_ctl = new RepositoryItemImageEdit();

			int v_width = 200;
			int v_height = 100;

			//for imageedit
			if (pParameters.Length != 0) v_width = GeneralUtil.SafeConvertToInt(pParameters[0], v_width);
			if (pParameters.Length > 1) v_height = GeneralUtil.SafeConvertToInt(pParameters[1], v_height);
			v_new_ctl.PopupFormMinSize = new System.Drawing.Size(v_width, v_height);

			if (pParameters.Length > 2)
			{
				//imageedit only
				try
				{
					v_new_ctl.Buttons[0].Kind = (DevExpress.XtraEditors.Controls.ButtonPredefines)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.ButtonPredefines), pParameters[2], true);
				}
				catch
				{
					// An unknown button kind name discards the item and returns null.
					return null;
				}

				if (pParameters.Length > 3) v_new_ctl.Buttons[0].Caption = pParameters[3];
				if (pParameters.Length > 4) v_new_ctl.Buttons[0].ToolTip = pParameters[4];
				v_new_ctl.ButtonPressed += vImageEdit_ButtonPressed;

			}
			return v_new_ctl;
		}


		/// <summary>
		/// Create a RepositoryItem for PictureEdit
		/// </summary>
		/// <returns>RepositoryItemPictureEdit</returns>
		public static RepositoryItemPictureEdit CreateRepositoryItemPictureEdit()
		{
			// Takes no slots; only NullText is cleared, so empty cells draw blank.
			RepositoryItemPictureEdit v_new_ctl = new RepositoryItemPictureEdit();
			v_new_ctl.NullText = "";
			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItemComboBox control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemComboBox</returns>
		public static RepositoryItemComboBox CreateRepositoryItemComboBox(string[] pParameters)
		{
			RepositoryItemComboBox v_new_ctl = new RepositoryItemComboBox();

			//multi controltype:combobox|value1;value2;value3
			string v_data = ""; for (int i = 0; i < pParameters.Length; i++) v_data += pParameters[i] + (i < pParameters.Length - 1 ? "|" : "");
			// The slots were split on '|' by the caller, so they are joined back with '|', and the
			// whole text goes to GetSingleColumnControlSource with ';|' as the delimiter argument.
			// 'COMBOBOX|Red;Green|Blue' thus reaches it as 'Red;Green|Blue'.
			List<string> list = GeneralUtil.GetSingleColumnControlSource(v_data, ";|");
			// A null list leaves the combo without items.
			if (list != null) v_new_ctl.Items.AddRange(list);
			return v_new_ctl;
		}


		/// <summary>
		/// Create a RepositoryItemImageComboBox 
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemImageComboBox</returns>
		public static RepositoryItemImageComboBox CreateRepositoryItemImageComboBox(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Each slot is one item written 'display§value§image'. A value containing a double
			// quote becomes a string with the quotes removed; otherwise it becomes an int.
			// 'Open§"O"§3' gives text Open, value "O" and image 3; 'High§2§1' gives value 2 and
			// image 1.
			RepositoryItemImageComboBox v_new_ctl = new RepositoryItemImageComboBox();

			//The image list
			if (pImageList != null) v_new_ctl.SmallImages = pImageList;

			//display§value§image|display§value§image etc
			try
			{
				for (int i = 0; i < pParameters.Length; i++)
				{
					// A slot with fewer than three '§'-separated parts throws when index 1 or 2 is
					// read. The catch below then logs and returns null for the whole editor, not
					// just that item.
					string disp = (pParameters[i].Split(new char[] { '§', '§' }))[0];
					string value = (pParameters[i].Split(new char[] { '§', '§' }))[1];
					bool isString = value.Contains("\"");
					value = value.Replace("\"", "");
					// The image index, and an unquoted value that is not a number, use 0 as
					// SafeConvertToInt's fallback.
					int imageIndexSourceLine = GeneralUtil.SafeConvertToInt(pParameters[i].Split(new char[] { '§', '§' })[2], 0);
					object valObj;
					if (isString)
						valObj = value;
					else
						valObj = GeneralUtil.SafeConvertToInt(value, 0);
					ImageComboBoxItem item = new ImageComboBoxItem(disp, valObj, imageIndexSourceLine);
					v_new_ctl.Items.Add(item);
				}

				return v_new_ctl;
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, string.Format("Error when creating ImageComboBox for column in grid. Message: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
				return null;
			}
		}


		/// <summary>
		/// Create a RepositoryItemSpinEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemSpinEdit</returns>
		public static RepositoryItemSpinEdit CreateRepositoryItemSpinEdit(string[] pParameters)
		{
			// Slots: minimum, maximum, increment, and whether fractional values are allowed.
			// Numbers are read as float and then converted to decimal, and minimum and maximum
			// both default to 0.
			RepositoryItemSpinEdit v_new_ctl = new RepositoryItemSpinEdit();
			float v_mmMin = 0;
			float v_mmMax = 0;
			float v_mmIncrement = 1;
			bool v_decimal = false;

			if (pParameters.Length != 0) v_mmMin = GeneralUtil.SafeConvertToSingle(pParameters[0], v_mmMin);
			if (pParameters.Length > 1) v_mmMax = GeneralUtil.SafeConvertToSingle(pParameters[1], v_mmMax);
			if (pParameters.Length > 2) v_mmIncrement = GeneralUtil.SafeConvertToSingle(pParameters[2], v_mmIncrement);
			if (pParameters.Length > 3) v_decimal = GeneralUtil.SafeConvertToBoolean(pParameters[3], v_decimal);

			v_new_ctl.MinValue = (decimal)v_mmMin;
			v_new_ctl.MaxValue = (decimal)v_mmMax;
			v_new_ctl.Increment = (decimal)v_mmIncrement;
			// Fractional entry is allowed only when slot 3 converts to true; the fallback is
			// false.
			v_new_ctl.IsFloatValue = v_decimal;

			return v_new_ctl;
		}

		/// <summary>
		/// Create a RepositoryItemTrackBar
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RepositoryItemTrackBar</returns>
		public static RepositoryItemTrackBar CreateRepositoryItemTrackBar(string[] pParameters)
		{
			// Slots: minimum (0), maximum (5) and large change (1). The small step is fixed at 1,
			// and ticks are drawn below or to the right.
			RepositoryItemTrackBar v_new_ctl = new RepositoryItemTrackBar();
			int v_mmMin = 0;
			int v_mmMax = 5;
			int v_mmIncrement = 1;

			if (pParameters.Length != 0) v_mmMin = GeneralUtil.SafeConvertToInt(pParameters[0], v_mmMin);
			if (pParameters.Length > 1) v_mmMax = GeneralUtil.SafeConvertToInt(pParameters[1], v_mmMax);
			if (pParameters.Length > 2) v_mmIncrement = GeneralUtil.SafeConvertToInt(pParameters[2], v_mmIncrement);

			v_new_ctl.Minimum = v_mmMin;
			v_new_ctl.Maximum = v_mmMax;
			v_new_ctl.LargeChange = v_mmIncrement;
			v_new_ctl.SmallChange = 1;

			v_new_ctl.TickStyle = System.Windows.Forms.TickStyle.BottomRight;

			return v_new_ctl;
		}


		/// <summary>
		/// Create a RepositoryItemColorEdit for a GridControl
		/// </summary>
		/// <param name="pParameters"></param>
		/// <returns></returns>
		public static RepositoryItemColorEdit CreateRepositoryColorEdit(string[] pParameters)
		{
			// No slots are read. Colours are stored as integers, so the bound column holds an int
			// rather than a Color.
			RepositoryItemColorEdit v_new_ctl = new RepositoryItemColorEdit();
			v_new_ctl.StoreColorAsInteger = true;
			return v_new_ctl;
		}


		/// <summary>
		/// Slots: item count (5), first item value (1), value step (1) and fill precision name.
		/// With the defaults, the five items stand for the values 1 to 5.
		/// </summary>
		public static RepositoryItemRatingControl CreateRepositoryItemRatingControl(string[] pParameters)
		{
			RepositoryItemRatingControl v_new_ctl = new RepositoryItemRatingControl();
			int v_ItemCount = 5;
			if (pParameters.Length != 0) v_ItemCount = GeneralUtil.SafeConvertToInt(pParameters[0], 5);

			Decimal v_FirstItemValue = Decimal.One;
			if (pParameters.Length > 1) v_FirstItemValue = (Decimal)GeneralUtil.SafeConvertToDouble(pParameters[1], 1);

			Decimal v_ValueInterval = Decimal.One;
			if (pParameters.Length > 2) v_ValueInterval = (Decimal)GeneralUtil.SafeConvertToDouble(pParameters[2], 1);

			RatingItemFillPrecision v_FillPrecision = RatingItemFillPrecision.Full;
			// TryParse is case-sensitive and, on failure, sets the variable to the enum's zero
			// value instead of keeping Full.
			if (pParameters.Length > 3) Enum.TryParse<RatingItemFillPrecision>(pParameters[3], out v_FillPrecision);

			v_new_ctl.FillPrecision = v_FillPrecision;
			v_new_ctl.FirstItemValue = v_FirstItemValue;
			v_new_ctl.ItemCount = v_ItemCount;
			v_new_ctl.ValueInterval = v_ValueInterval;

			return v_new_ctl;
		}


        /// <summary>
        /// Slots: 0 on value and 1 off value as expressions, 2 on text, 3 off text. pValueType
        /// converts the evaluated values to the column type.
        /// </summary>
        public static RepositoryItemToggleSwitch CreateRepositoryItemToggleSwitch(string[] pParameters, Type pValueType)
        {
            //default values
            object v_ValueOn = true;
            object v_ValueOff = false;
            string v_TextOn = "On";
            string v_TextOff = "Off";
            object v_DefaultValue = null;
            // The overload used here ignores a grayed slot, so v_DefaultValue stays null. Missing
            // or null-evaluating value slots leave true and false.
            GetTreeStateValues(pParameters, pValueType, out v_ValueOn, out v_ValueOff, out v_DefaultValue);
            if (pParameters.Length > 2) v_TextOn = pParameters[2];
            if (pParameters.Length > 3) v_TextOff = pParameters[3];

            RepositoryItemToggleSwitch v_new_ctl = new RepositoryItemToggleSwitch();
            v_new_ctl.ValueOn = v_ValueOn;
            v_new_ctl.ValueOff = v_ValueOff;
            v_new_ctl.OnText = v_TextOn;
            v_new_ctl.OffText = v_TextOff;
            // An empty on text, as in 'TOGGLESWITCH|1|0||Off', hides both captions because
            // ShowText depends only on the on text.
            v_new_ctl.ShowText = (!String.IsNullOrEmpty(v_TextOn));

            return v_new_ctl;
        }




		/// <summary>
		/// Create a TreeListLookUpEdit (used for a few DataLayout Controls)
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] ==  Parameters[3] = ValueField and DisplayField.</param>
		/// <returns>TreeListLookUpEdit</returns>
		public static TreeListLookUpEdit CreateTreeListLookupEdit(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Standalone counterpart of CreateRepositoryItemTreeListLookupEdit with the same
			// eleven slots applied to the control's Properties. CreateBaseControlFromStringDef
			// uses it when slot 5 is non-empty.
			TreeListLookUpEdit v_new_ctl = new TreeListLookUpEdit();
			v_new_ctl.Properties.AutoExpandAllNodes = false;
			v_new_ctl.Properties.TreeList.OptionsFind.AllowFindPanel = true;

			if (pParameters.Length != 0)
			{
				v_new_ctl.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
				string v_table_name = pParameters[0];

				//set the DataSource
				object v_datasource = GeneralUtil.GetMultiColumnControlSource(v_table_name, ";");
				v_new_ctl.Properties.DataSource = v_datasource;
				v_new_ctl.Properties.NullText = "";

				#region Set the column widths, captions, popup size, value and display columns
				//set the display and value columns and column widths
				if (v_datasource is DataTable || v_datasource is DataView)
				{
					string v_value_and_display_columns = "";
					if (pParameters.Length > 1) v_value_and_display_columns = pParameters[1];
					CreateControls.SetLookupEditValueAndDisplayColumns(v_new_ctl.Properties, v_value_and_display_columns);
				}


				//set the popup window size
				if (pParameters.Length > 2) CreateControls.SetLookupEditPopupSize(v_new_ctl.Properties, pParameters[2]);


				//set the column widths
				if (pParameters.Length > 3) CreateControls.SetLookupEditColumnWidths(v_new_ctl.Properties, pParameters[3]);

				//set the column captions
				if (pParameters.Length > 4) CreateControls.SetLookupEditColumnCaptions(v_new_ctl.Properties, pParameters[4]);

				#endregion

				//TreeListLookupEdit_KeyField
				if (pParameters.Length > 5) v_new_ctl.Properties.TreeList.KeyFieldName = pParameters[5];


				//TreeListLookupEdit_ParentField
				if (pParameters.Length > 6) v_new_ctl.Properties.TreeList.ParentFieldName = pParameters[6];

				//TreeListLookupEdit_ImageKeyField
				if (pParameters.Length > 7)
				{
					v_new_ctl.Properties.TreeList.ImageIndexFieldName = pParameters[7];
					if (!string.IsNullOrEmpty(pParameters[7])) v_new_ctl.Properties.TreeList.SelectImageList = pImageList;
					else v_new_ctl.Properties.TreeList.SelectImageList = null;
				}

				//TreeListLookupEdit_ExpandLevels
				if (pParameters.Length > 8)
				{
					CreateControls.ExpandToLevelN(v_new_ctl.Properties.TreeList, GeneralUtil.SafeConvertToInt(pParameters[8], -1));
				}

				//TreeListLookupEdit_AutoFilter
				if (pParameters.Length > 9) v_new_ctl.Properties.TreeList.OptionsView.ShowAutoFilterRow = GeneralUtil.SafeConvertToBoolean(pParameters[9], true);

				//TreeListLookupEdit_FindPanel
				if (pParameters.Length > 10)
				{
					if (GeneralUtil.SafeConvertToBoolean(pParameters[10], false)) v_new_ctl.Properties.TreeList.ShowFindPanel(); else v_new_ctl.Properties.TreeList.HideFindPanel();
				}

				//Show Footer
				v_new_ctl.Properties.ShowFooter = true;
				v_new_ctl.Properties.TreeList.OptionsMenu.EnableColumnMenu = true;
				v_new_ctl.Properties.TreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
				v_new_ctl.Properties.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
				v_new_ctl.Properties.TreeList.OptionsCustomization.AllowQuickHideColumns = true;
				v_new_ctl.Properties.TreeList.OptionsBehavior.AllowExpandOnDblClick = true;
				v_new_ctl.Properties.TreeList.OptionsBehavior.ExpandNodesOnFiltering = true;
				v_new_ctl.Properties.TreeList.OptionsView.AllowHtmlDrawHeaders = true;
				v_new_ctl.Properties.TreeList.OptionsView.EnableAppearanceEvenRow = true;
			}

			return v_new_ctl;
		}

		/// <summary>
		/// Create a LookupEdit based on a LookUpEdit (used for a few DataLayout Controls)
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] ==  Parameters[3] = ValueField and DisplayField.</param>
		/// <returns>LookupEdit</returns>
		public static LookUpEdit CreateLookupEdit(string[] pParameters)
		{
			// Standalone plain lookup with the same slot 0 to 4 handling as
			// CreateRepositoryItemLookupEdit. Because its Properties are passed, widths go through
			// the RepositoryItemLookUpEditBase overload of SetLookupEditColumnWidths, and captions
			// again need that step to have created columns.
			LookUpEdit v_new_ctl = new LookUpEdit();
			v_new_ctl.Properties.NullText = "";

			if (pParameters.Length != 0)
			{
				string v_table_name = pParameters[0];


				//set the DataSource
				object v_datasource = GeneralUtil.GetMultiColumnControlSource(v_table_name, ";");
				v_new_ctl.Properties.DataSource = v_datasource;
				if (v_datasource is DataTable || v_datasource is DataView)
				{
					string v_value_and_display_columns = "";
					if (pParameters.Length > 1) v_value_and_display_columns = pParameters[1];
					CreateControls.SetLookupEditValueAndDisplayColumns(v_new_ctl.Properties, v_value_and_display_columns);
				}

				//set the popup window size
				if (pParameters.Length > 2) CreateControls.SetLookupEditPopupSize(v_new_ctl.Properties, pParameters[2]);

				//set the column widths
				if (pParameters.Length > 3) CreateControls.SetLookupEditColumnWidths(v_new_ctl.Properties, pParameters[3]);

				//set the column captions
				if (pParameters.Length > 4) CreateControls.SetLookupEditColumnCaptions(v_new_ctl.Properties, pParameters[4]);
			}

			return v_new_ctl;
		}

		/// <summary>
		/// Create a CheckedComboBoxEdit (used for a few DataLayout Controls)
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == DataSource (Tablename;PK;LabelField), parameters[1] ==Table column</param>
		/// <returns>CheckedComboBoxEdit</returns>
		public static CheckedComboBoxEdit CreateCheckedComboBoxEdit(string[] pParameters)
		{
			// Standalone checked combo used by both creation paths;
			// CreateRepositoryItemEditorControl keeps only its Properties.
			CheckedComboBoxEdit v_new_ctl = new CheckedComboBoxEdit();

			if (pParameters.Length != 0)
			{
				//set the DataSource
				List<string> v_datasource = GeneralUtil.GetSingleColumnControlSource(pParameters[0], ";");
				v_new_ctl.Properties.DataSource = v_datasource;
			}

			//set the popup window size
			if (pParameters.Length > 1)
				CreateControls.SetPopupSize(v_new_ctl.Properties, pParameters[1]);

			return v_new_ctl;
		}


		/// <summary>
		/// Create a CheckEdit (used for a few DataLayout Controls)
		/// </summary>
		/// <param name="pParameters">The parameters in this format paras[0] == the check type.  Parameters[1] ==  Parameters[3] = values for checked, unchecked and grayed states</param>
		/// <returns>CheckEdit</returns>
		public static CheckEdit CreateCheckEdit(string[] pParameters, Type pEditValueType)
		{
			// Same slot layout, defaults and error handling as CreateRepositoryItemCheckEdit; an
			// empty array still returns the control with library defaults.
			CheckEdit v_new_ctl = new CheckEdit();

			try
			{
				object valChecked = 1.0;
				object valUnchecked = 0.0;
				object valGrayed = null;
				GetTreeStateValues(pParameters.Skip(1).ToArray(), pEditValueType, out valChecked, out valUnchecked, out valGrayed, false);

				CheckStyles v_checkstyle = DevExpress.XtraEditors.Controls.CheckStyles.Style3;
				DevExpress.XtraEditors.Controls.CheckStyles cs;
				if (Enum.TryParse<DevExpress.XtraEditors.Controls.CheckStyles>(pParameters[0], out cs)) v_checkstyle = cs;
				v_new_ctl.Properties.CheckStyle = v_checkstyle;
				v_new_ctl.Properties.ValueChecked = valChecked;
				v_new_ctl.Properties.ValueUnchecked = valUnchecked;
				v_new_ctl.Properties.ValueGrayed = valGrayed;
				v_new_ctl.Properties.AllowGrayed = (pParameters.Length > 3 && pParameters[3].Length > 0);  //allow grayed if  pParameters[3].Length > 0

				v_new_ctl.Properties.ReadOnly = false;
				// The caption is cleared so that only the box is drawn.
				v_new_ctl.Text = "";
			}
			catch { }
			return v_new_ctl;
		}


		public static SparklineEdit CreateSparklineEdit(string[] pParameters)
		{
			// Standalone sparkline with the same nine slots, defaults and type handling as
			// CreateRepositoryItemSparklineEdit, applied to Properties.View.
			SparklineEdit v_new_ctl = new SparklineEdit();

			string v_type = "area";
			string v_color = "Blue";
			string v_opacity = "150";
			string v_colorStart = "";
			string v_colorEnd = "";
			string v_colorMin = "";
			string v_colorMax = "";
			string v_colorNegative = "";
			string v_barDistance = "3";

			if (pParameters.Length != 0) v_type = pParameters[0];
			if (pParameters.Length > 1) v_color = pParameters[1];
			if (pParameters.Length > 2) v_opacity = pParameters[2];
			if (pParameters.Length > 3) v_colorStart = pParameters[3];
			if (pParameters.Length > 4) v_colorEnd = pParameters[4];
			if (pParameters.Length > 5) v_colorMin = pParameters[5];
			if (pParameters.Length > 6) v_colorMax = pParameters[6];
			if (pParameters.Length > 7) v_colorNegative = pParameters[7];
			if (pParameters.Length > 8) v_barDistance = pParameters[8];

			//Sparkline type (Area, Bar, Line)
			if (v_type.ToLower() == "area")
			{
				v_new_ctl.Properties.View = new AreaSparklineView();
				((AreaSparklineView)v_new_ctl.Properties.View).AreaOpacity = GeneralUtil.SafeConvertToByte(v_opacity, (byte)150);
				((AreaSparklineView)v_new_ctl.Properties.View).HighlightNegativePoints = (v_colorNegative.Length > 0);
			}
			else if (v_type.ToLower() == "line")
				v_new_ctl.Properties.View = new LineSparklineView();
			else if (v_type.ToLower() == "bar")
			{
				v_new_ctl.Properties.View = new BarSparklineView();
				((BarSparklineView)v_new_ctl.Properties.View).HighlightNegativePoints = (v_colorNegative.Length > 0);
				((BarSparklineView)v_new_ctl.Properties.View).BarDistance = GeneralUtil.SafeConvertToInt(v_barDistance, 3);
			}
			else if (v_type.ToLower() == "winloss")
			{
				v_new_ctl.Properties.View = new WinLossSparklineView();
				((WinLossSparklineView)v_new_ctl.Properties.View).BarDistance = GeneralUtil.SafeConvertToInt(v_barDistance, 3);
			}
			else
				v_new_ctl.Properties.View = new AreaSparklineView();

			//Colors
			SparklineViewBase v = v_new_ctl.Properties.View;
			v.Color = ColorHelper.ColorFromString(v_color);
			v.StartPointColor = ColorHelper.ColorFromString(v_colorStart);
			v.EndPointColor = ColorHelper.ColorFromString(v_colorEnd);
			v.MinPointColor = ColorHelper.ColorFromString(v_colorMin);
			v.MaxPointColor = ColorHelper.ColorFromString(v_colorMax);
			v.NegativePointColor = ColorHelper.ColorFromString(v_colorNegative);

			//Highlight points
			v.HighlightStartPoint = (v_colorStart.Length > 0);
			v.HighlightEndPoint = (v_colorEnd.Length > 0);
			v.HighlightMinPoint = (v_colorMin.Length > 0);
			v.HighlightMaxPoint = (v_colorMax.Length > 0);

			return v_new_ctl;
		}

		/// <summary>
		/// Creates a ProgressBarControl with a ProgressBar control type in the format Serialized definition: CONTROLTYPE:PROGRESSBAR|Color1:Silver|Color2:Green|ProgressType:Solid|Style3D:Style3D
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>ProgressBar</returns>
		public static ProgressBarControl CreateProgressBar(string[] pParameters)
		{
			// Same slots as CreateRepositoryItemProgressBar. An unknown style name throws in
			// Enum.Parse, and CreateBaseControlFromStringDef's catch turns that into a null
			// control.
			ProgressBarControl v_new_ctl = new ProgressBarControl();

			v_new_ctl.Properties.ShowTitle = true;
			v_new_ctl.LookAndFeel.UseDefaultLookAndFeel = false;

			System.Drawing.Color v_color1 = Color.Silver;
			System.Drawing.Color v_color2 = Color.Lime;
			if (pParameters.Length != 0) v_color1 = ColorHelper.ColorFromString(pParameters[0]);
			if (pParameters.Length > 1) v_color2 = ColorHelper.ColorFromString(pParameters[1]);

			v_new_ctl.Properties.StartColor = v_color1;
			v_new_ctl.Properties.EndColor = v_color2;

			string v_progressType = "BROKEN";
			if (pParameters.Length > 2) v_progressType = pParameters[2];

			v_new_ctl.Properties.ProgressViewStyle = (v_progressType.ToUpper() == "SOLID") ? DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid : DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;

			string v_style = "Style3D";
			if (pParameters.Length > 3) v_style = pParameters[3];
			v_new_ctl.LookAndFeel.Style = (DevExpress.LookAndFeel.LookAndFeelStyle)(Enum.Parse(typeof(DevExpress.LookAndFeel.LookAndFeelStyle), v_style, true));
			v_new_ctl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;

			return v_new_ctl;

		}

		public static MemoExEdit CreateMemoExEdit(string[] pParameters)
		{
			// Same slots and defaults as CreateRepositoryItemMemoExEdit, applied to the control's
			// Properties.
			MemoExEdit v_new_ctl = new MemoExEdit();
			v_new_ctl.Properties.ShowIcon = false;

			int v_width = 200;
			int v_height = 100;

			if (pParameters.Length != 0) v_width = GeneralUtil.SafeConvertToInt(pParameters[0], v_width);
			if (pParameters.Length > 1) v_height = GeneralUtil.SafeConvertToInt(pParameters[1], v_height);
			string v_FontName = "Verdana";
			float v_FontSize = 8;
			if (pParameters.Length > 2) v_FontSize = (float)GeneralUtil.SafeConvertToDouble(pParameters[2], 8);
			if (pParameters.Length > 3 && !String.IsNullOrEmpty(pParameters[3])) v_FontName = pParameters[3];
			Font v_Font = new Font(v_FontName, v_FontSize);

			if (pParameters.Length > 4)
			{
				//serialized appearance
				string v_serialized = pParameters[4];
				DevExpress.Utils.AppearanceObject v_appearance = GeneralUtil.GetAppearanceFromSerializedString(v_serialized, v_Font);
				v_new_ctl.Properties.AppearanceDropDown.AssignInternal(v_appearance);
			}
			else
			{
				v_new_ctl.Properties.AppearanceDropDown.Font = v_Font;
			}

			v_new_ctl.Properties.PopupFormMinSize = new System.Drawing.Size(v_width, v_height);
			v_new_ctl.Properties.ShowPopupShadow = true;
			v_new_ctl.Properties.ShowDropDown = ShowDropDown.SingleClick;

			return v_new_ctl;
		}



		/// <summary>
		/// Create a MemoEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>MemoEdit</returns>
		public static MemoEdit CreateMemoEdit(string[] pParameters)
		{
			// No slots are read.
			MemoEdit v_new_ctl = new MemoEdit();
			return v_new_ctl;
		}

		/// <summary>
		/// Create a TextEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>TextEdit</returns>
		public static TextEdit CreateTextEdit(string[] pParameters)
		{
			// Same alignment, numeric mask and password slots as CreateRepsitoryItemTextEdit,
			// applied to the control's Properties.
			TextEdit v_new_ctl = new TextEdit();

			//multi controltype:textedit|:|LEFT|(Mask)|(password char)
			if (pParameters.Length != 0)
			{
				if (pParameters[0].ToUpper() == "RIGHT") v_new_ctl.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
				else v_new_ctl.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
			}

			//Mask
			if (pParameters.Length > 1 && !string.IsNullOrEmpty(pParameters[1]))
			{
				v_new_ctl.Properties.Mask.EditMask = pParameters[1];
				v_new_ctl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
				v_new_ctl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				v_new_ctl.Properties.DisplayFormat.FormatString = pParameters[1];
			}

			//password char
			if (pParameters.Length > 2)
			{
				if (pParameters[2].Length > 0) v_new_ctl.Properties.PasswordChar = pParameters[2][0];
			}


			v_new_ctl.Properties.Appearance.Options.UseTextOptions = true;
			return v_new_ctl;
		}

		/// <summary>
		/// Create a RichTextEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>RichTextEdit</returns>
		public static RichTextEdit CreateRichTextEdit(string[] pParameters)
		{
			// A QSRichTextEdit is created and returned as a RichTextEdit.
			RichTextEdit v_new_ctl = new QSRichTextEdit();

			// A non-empty slot 0 becomes the initial EditValue exactly as given; otherwise the
			// text is cleared.
			if (pParameters.Length != 0 && !String.IsNullOrEmpty(pParameters[0]))
			{
				//std text use {} around the serialized string				
				v_new_ctl.EditValue = pParameters[0];
			}
			else
				v_new_ctl.Text = "";

			v_new_ctl.Properties.NullText = "";
			// The border is drawn ultra-flat, and its colour is set to black on the next line.
			v_new_ctl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			v_new_ctl.Properties.Appearance.BorderColor = Color.Black;
			return v_new_ctl;
		}

		/// <summary>
		/// Create a HyperLinkEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>HyperLinkEdit</returns>
		public static HyperLinkEdit CreateHyperLinkEdit(string[] pParameters)
		{
			// Same slots as CreateRepositoryItemHyperLinkEdit. The browse handler is attached to
			// the control itself rather than to its Properties.
			HyperLinkEdit v_new_ctl = new HyperLinkEdit();

			if (pParameters.Length != 0 && !String.IsNullOrEmpty(pParameters[0])) v_new_ctl.Properties.Caption = pParameters[0];
			if (pParameters.Length > 1 && pParameters[1].ToUpper() != "NOBUTTON")
			{
				v_new_ctl.Properties.Buttons.AddRange(new[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close) });
				v_new_ctl.ButtonPressed += FileBrowse_ButtonPressed;
				try
				{
					v_new_ctl.Properties.Buttons[0].Kind = (DevExpress.XtraEditors.Controls.ButtonPredefines)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.ButtonPredefines), pParameters[1], true);
				}
				catch { }

				if (pParameters.Length > 2) v_new_ctl.Properties.Buttons[0].Caption = pParameters[2];
				if (pParameters.Length > 3) v_new_ctl.Properties.Buttons[0].ToolTip = pParameters[3];
			}
			return v_new_ctl;
		}

		/// <summary>
		/// Create a ButtonEdit
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns>ButtonEdit</returns>
		public static ButtonEdit CreateButtonEdit(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Same modes and slots as CreateRepositoryItemButtonEdit, applied to the control's
			// first button.
			ButtonEdit v_new_ctl = new ButtonEdit();
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "BROWSE") v_new_ctl.ButtonPressed += FileBrowse_ButtonPressed;
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "RUN") v_new_ctl.ButtonPressed += Execute_ButtonPressed;
			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "EXPRESSION") v_new_ctl.ButtonPressed += Expression_ButtonPressed;

			if (pParameters.Length != 0 && pParameters[0].ToUpper() == "LABEL")
			{
				v_new_ctl.ButtonPressed += Expression_ButtonPressed;
				v_new_ctl.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
				v_new_ctl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			}

			try
			{
				if (pParameters.Length > 1) v_new_ctl.Properties.Buttons[0].Kind = (DevExpress.XtraEditors.Controls.ButtonPredefines)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.ButtonPredefines), pParameters[1], true);
			}
			catch
			{
				// An unknown button kind name returns null, and CreateBaseControlFromStringDef
				// then returns null as well.
				return null;
			}

			if (pParameters.Length > 2)
			{
				if (pParameters[2].ToUpper().Contains("<IMAGE="))
				{
					//<IMAGE=1>
					int v_start = pParameters[2].ToUpper().IndexOf("<IMAGE=");
					v_start += "<IMAGE=".Length;
					int v_end = pParameters[2].IndexOfAny(">;".ToCharArray(), v_start);
					int v_image_index = GeneralUtil.SafeConvertToInt(pParameters[2].Substring(v_start, v_end - v_start).Trim(), -1);
					if (v_image_index < pImageList.Images.Count)
						v_new_ctl.Properties.Buttons[0].Image = pImageList.Images[v_image_index];
				}
				else
				{
					v_new_ctl.Properties.Buttons[0].Caption = pParameters[2];
					if (pParameters[2] == "<NONE>") v_new_ctl.Properties.Buttons[0].Visible = false;
				}
			}
			if (pParameters.Length > 3) v_new_ctl.Properties.Buttons[0].ToolTip = pParameters[3];
			// Slot 4 becomes the Tag that the browse and expression handlers read when this button
			// is pressed.
			if (pParameters.Length > 4) v_new_ctl.Properties.Buttons[0].Tag = pParameters[4];
			v_new_ctl.Properties.Buttons[0].IsDefaultButton = true;
			return v_new_ctl;
		}


		/// <summary>
		/// Create a ImageEdit with a image popup button for a DataLayout control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static ImageEdit CreateImageEdit(string[] pParameters)
		{
			// Slot 0 names the image with a prefix: 'IMAGE:' loads a GUI image, 'LOGO:' decodes
			// bytes from the current report image collection, and 'ICON:' takes an entry from the
			// icon image list by key. Slot 1 optionally gives a border style.
			ImageEdit v_new_ctl = new ImageEdit();
			v_new_ctl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			v_new_ctl.Properties.NullText = "";

			if (pParameters.Length != 0 && !string.IsNullOrEmpty(pParameters[0]))
			{
				// Repository fields in the source text are resolved first, so the prefix tests
				// below apply to the replaced text.
				string v_src = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(pParameters[0]);
				try
				{
					if (v_src.ToUpper().StartsWith("IMAGE:"))
					{
						//source from repository folder\Image\...
						v_src = v_src.Replace("IMAGE:", "").Trim();
						v_new_ctl.Image = BRAVEBEX.Proteus.Configuration.Repository.Current.GetGUIImage(v_src);
					}
					else if (v_src.ToUpper().StartsWith("LOGO:"))
					{
						//source from repository folder\Logos\...
						v_src = v_src.Replace("LOGO:", "").Trim();
						// Find returns null for an unknown logo name; the control then simply
						// stays without an image and nothing is logged.
						BRAVEBEX.Proteus.Configuration.ImageElement v_image = QSImageCollection.CurrentReportImageElementCollection.Find(v_src);
						if (v_image != null)
						{
							using (System.IO.MemoryStream v_ms = new System.IO.MemoryStream(v_image.ImageData))
							{
								v_new_ctl.Image = System.Drawing.Image.FromStream(v_ms);
							}
						}
					}
					else if (v_src.ToUpper().StartsWith("ICON:"))
					{
						//source from repository folder\Icons\...
						v_src = v_src.Replace("ICON:", "").Trim();
						v_new_ctl.Image = QSImageCollection.CurrentIconImageList.Images[v_src];
					}


					// Auto-size is switched on whenever no exception occurred, including when no
					// prefix matched and no image was set.
					v_new_ctl.AutoSizeInLayoutControl = true;
				}
				catch
				{
					// Any failure while loading is logged, and the control is returned without an
					// image.
					Log.AddLogMessage(LogInfoType.Error, string.Format("Image was not found: {0}", v_src));
				}
			}

			if (pParameters.Length > 1 && !string.IsNullOrEmpty(pParameters[1].Trim()))
			{
				//border style by name or number
				try
				{
					// Enum.Parse without ignore-case accepts the exact member name or its number.
					// Anything else is ignored, and NoBorder from above stays.
					v_new_ctl.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.BorderStyles), pParameters[1].Trim());
				}
				catch { }
			}

			return v_new_ctl;
		}


		/// <summary>
		/// Create a PictureEdit with a image popup button for a DataLayout control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static PictureEdit CreatePictureEdit(string[] pParameters)
		{
			// Same prefixes and slots as CreateImageEdit, but every source goes through
			// Repository.Current getters, including logos through GetReportImage.
			PictureEdit v_new_ctl = new PictureEdit();
			v_new_ctl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			v_new_ctl.Properties.NullText = "";

			if (pParameters.Length != 0 && !string.IsNullOrEmpty(pParameters[0]))
			{
				string v_src = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(pParameters[0]);
				try
				{
					if (v_src.ToUpper().StartsWith("IMAGE:"))
					{
						//source from repository folder\Image\...
						v_src = v_src.Replace("IMAGE:", "").Trim();
						v_new_ctl.Image = BRAVEBEX.Proteus.Configuration.Repository.Current.GetGUIImage(v_src);
					}
					else if (v_src.ToUpper().StartsWith("LOGO:"))
					{
						//source from repository folder\Logos\...
						v_src = v_src.Replace("LOGO:", "").Trim();
						v_new_ctl.Image = BRAVEBEX.Proteus.Configuration.Repository.Current.GetReportImage(v_src);
					}
					else if (v_src.ToUpper().StartsWith("ICON:"))
					{
						//source from repository folder\Icons\...
						v_src = v_src.Replace("ICON:", "").Trim();
						v_new_ctl.Image = BRAVEBEX.Proteus.Configuration.Repository.Current.GetIconImage(v_src);
					}


					v_new_ctl.AutoSizeInLayoutControl = true;
				}
				catch
				{
					Log.AddLogMessage(LogInfoType.Error, string.Format("Image was not found: {0}", v_src));
				}
			}

			if (pParameters.Length > 1 && !string.IsNullOrEmpty(pParameters[1].Trim()))
			{
				//border style by name or number
				try
				{
					v_new_ctl.Properties.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.BorderStyles), pParameters[1].Trim());
				}
				catch { }
			}

			return v_new_ctl;
		}

		/// <summary>
		/// Create a ComboBoxEdit for a DataLayout Control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static ComboBoxEdit CreateComboBoxEdit(string[] pParameters)
		{
			// Same slot joining and delimiter handling as CreateRepositoryItemComboBox, applied to
			// the control's Properties.
			ComboBoxEdit v_new_ctl = new ComboBoxEdit();

			//multi controltype:combobox|value1;value2;value3
			string v_data = ""; for (int i = 0; i < pParameters.Length; i++) v_data += pParameters[i] + (i < pParameters.Length - 1 ? "|" : "");
			List<string> list = GeneralUtil.GetSingleColumnControlSource(v_data, ";|");
			if (list != null) v_new_ctl.Properties.Items.AddRange(list);
			return v_new_ctl;
		}

		/// <summary>
		/// Create a ImageComboBoxEdit for a DataLayout Control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static ImageComboBoxEdit CreateImageComboBoxEdit(string[] pParameters, System.Windows.Forms.ImageList pImageList)
		{
			// Same 'display§value§image' item format as CreateRepositoryItemImageComboBox; one
			// malformed slot makes the whole control null.
			ImageComboBoxEdit v_new_ctl = new ImageComboBoxEdit();

			//The image list
			if (pImageList != null) v_new_ctl.Properties.SmallImages = pImageList;

			//display§value§image|display§value§image etc
			try
			{
				for (int i = 0; i < pParameters.Length; i++)
				{
					string disp = (pParameters[i].Split(new char[] { '§', '§' }))[0];
					string value = (pParameters[i].Split(new char[] { '§', '§' }))[1];
					bool isString = value.Contains("\"");
					value = value.Replace("\"", "");
					int imageIndexSourceLine = GeneralUtil.SafeConvertToInt(pParameters[i].Split(new char[] { '§', '§' })[2], 0);
					object valObj;
					if (isString)
						valObj = value;
					else
						valObj = GeneralUtil.SafeConvertToInt(value, 0);
					ImageComboBoxItem item = new ImageComboBoxItem(disp, valObj, imageIndexSourceLine);
					v_new_ctl.Properties.Items.Add(item);
				}

				return v_new_ctl;
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, string.Format("Error when creating ImageComboBox for column in grid. Message: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
				return null;
			}
		}


		/// <summary>
		/// Create a SpinEditControl for a DataLayout Control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static SpinEdit CreateSpinEdit(string[] pParameters)
		{
			// Same slots and float-to-decimal conversion as CreateRepositoryItemSpinEdit.
			SpinEdit v_new_ctl = new SpinEdit();
			float v_mmMin = 0;
			float v_mmMax = 0;
			float v_mmIncrement = 1;
			bool v_decimal = false;

			if (pParameters.Length != 0) v_mmMin = GeneralUtil.SafeConvertToSingle(pParameters[0], v_mmMin);
			if (pParameters.Length > 1) v_mmMax = GeneralUtil.SafeConvertToSingle(pParameters[1], v_mmMax);
			if (pParameters.Length > 2) v_mmIncrement = GeneralUtil.SafeConvertToSingle(pParameters[2], v_mmIncrement);
			if (pParameters.Length > 3) v_decimal = GeneralUtil.SafeConvertToBoolean(pParameters[3], v_decimal);

			v_new_ctl.Properties.MinValue = (decimal)v_mmMin;
			v_new_ctl.Properties.MaxValue = (decimal)v_mmMax;
			v_new_ctl.Properties.Increment = (decimal)v_mmIncrement;
			v_new_ctl.Properties.IsFloatValue = v_decimal;

			return v_new_ctl;
		}


		/// <summary>
		/// Create a TrackBarControl for a DataLayout Control
		/// </summary>
		/// <param name="pParameters">Control parameters.</param>
		/// <returns></returns>
		public static TrackBarControl CreateTrackBar(string[] pParameters)
		{
			// Same slots and defaults as CreateRepositoryItemTrackBar.
			TrackBarControl v_new_ctl = new TrackBarControl();
			int v_mmMin = 0;
			int v_mmMax = 5;
			int v_mmIncrement = 1;

			if (pParameters.Length != 0) v_mmMin = GeneralUtil.SafeConvertToInt(pParameters[0], v_mmMin);
			if (pParameters.Length > 1) v_mmMax = GeneralUtil.SafeConvertToInt(pParameters[1], v_mmMax);
			if (pParameters.Length > 2) v_mmIncrement = GeneralUtil.SafeConvertToInt(pParameters[2], v_mmIncrement);

			v_new_ctl.Properties.Minimum = v_mmMin;
			v_new_ctl.Properties.Maximum = v_mmMax;
			v_new_ctl.Properties.LargeChange = v_mmIncrement;
			v_new_ctl.Properties.SmallChange = 1;

			v_new_ctl.Properties.TickStyle = System.Windows.Forms.TickStyle.BottomRight;

			return v_new_ctl;
		}


		public static ColorEdit CreateColorEdit(string[] pParameters)
		{
			// The colour is stored as an integer, as in CreateRepositoryColorEdit.
			ColorEdit v_new_ctl = new ColorEdit();
			v_new_ctl.Properties.StoreColorAsInteger = true;
			return v_new_ctl;
		}


		public static RatingControl CreateRatingControl(string[] pParameters)
		{
			// Same slots and defaults as CreateRepositoryItemRatingControl, including TryParse
			// resetting the precision on failure.
			RatingControl v_new_ctl = new RatingControl();
			int v_ItemCount = 5;
			if (pParameters.Length != 0) v_ItemCount = GeneralUtil.SafeConvertToInt(pParameters[0], 5);

			Decimal v_FirstItemValue = Decimal.One;
			if (pParameters.Length > 1) v_FirstItemValue = (Decimal)GeneralUtil.SafeConvertToDouble(pParameters[1], 1);

			Decimal v_ValueInterval = Decimal.One;
			if (pParameters.Length > 2) v_ValueInterval = (Decimal)GeneralUtil.SafeConvertToDouble(pParameters[2], 1);

			RatingItemFillPrecision v_FillPrecision = RatingItemFillPrecision.Full;
			if (pParameters.Length > 3) Enum.TryParse<RatingItemFillPrecision>(pParameters[3], out v_FillPrecision);

			v_new_ctl.Properties.FillPrecision = v_FillPrecision;
			v_new_ctl.Properties.FirstItemValue = v_FirstItemValue;
			v_new_ctl.Properties.ItemCount = v_ItemCount;
			v_new_ctl.Properties.ValueInterval = v_ValueInterval;

			return v_new_ctl;
		}


		/// <summary>
		/// Create a ToggleSwitch as a checkbox replacement
		/// </summary>
		/// <param name="pParameters"></param>
		/// <param name="pValueType"></param>
		/// <returns></returns>
		public static ToggleSwitch CreateToggleSwitch(string[] pParameters, Type pValueType)
		{
			//default values
			object v_ValueOn = true;
			object v_ValueOff = false;
			string v_TextOn = "On";
			string v_TextOff = "Off";
			object v_DefaultValue = null;
			// The grayed slot is ignored here as well, so slots 2 and 3 are read only as captions.
			GetTreeStateValues(pParameters, pValueType, out v_ValueOn, out v_ValueOff, out v_DefaultValue);
			if (pParameters.Length > 2) v_TextOn = pParameters[2];
			if (pParameters.Length > 3) v_TextOff = pParameters[3];

			ToggleSwitch v_new_ctl = new ToggleSwitch();
			v_new_ctl.Properties.ValueOn = v_ValueOn;
			v_new_ctl.Properties.ValueOff = v_ValueOff;
			v_new_ctl.Properties.OnText = v_TextOn;
			v_new_ctl.Properties.OffText = v_TextOff;
			v_new_ctl.Properties.ShowText = !String.IsNullOrEmpty(v_TextOn);
			// HTML drawing is turned on for the standalone switch only, so its captions may carry
			// HTML tags.
			v_new_ctl.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;

			return v_new_ctl;
		}

		#region Private functions

		/// <summary>
		/// Convenience overload that always ignores the grayed slot. It is used by the toggle
		/// builders, whose slot 2 holds caption text rather than a value.
		/// </summary>
		private static void GetTreeStateValues(string[] pParameters, Type pEditValueType, out object pValueChecked, out object pValueUnChecked, out object pValueGrayed)
		{
			GetTreeStateValues(pParameters, pEditValueType, out pValueChecked, out pValueUnChecked, out pValueGrayed, true);
		}
		/// <summary>
		/// Evaluates up to three expression slots as checked, unchecked and grayed values through
		/// Repository.Current.Evaluate, and converts each to pEditValueType when one is given. The
		/// defaults are true, false and null, and a slot keeps its default when it is missing or
		/// evaluates to null.
		/// </summary>
		private static void GetTreeStateValues(string[] pParameters, Type pEditValueType, out object pValueChecked, out object pValueUnChecked, out object pValueGrayed, bool pIgnoreValueGrayed)
		{
			pValueChecked = true;
			pValueUnChecked = false;
			pValueGrayed = null;
			// All work sits in one try with an empty catch. If one slot fails, for example when
			// Convert.ChangeType cannot turn an evaluated 'Yes' into Int32, that slot and the
			// later ones keep their defaults while earlier results stay.
			try
			{
				if (pParameters.Length != 0)
				{
					Object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(pParameters[0]);
					if (o != null)
					{
						if (pEditValueType != null)
						{
							pValueChecked = Convert.ChangeType(o, pEditValueType);
						}
						else
							pValueChecked = o;
					}
				}

				if (pParameters.Length > 1)
				{
					Object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(pParameters[1]);
					if (o != null)
					{
						if (pEditValueType != null)
							pValueUnChecked = Convert.ChangeType(o, pEditValueType);
						else
							pValueUnChecked = o;
					}
				}

				// The grayed slot is read only when the caller asks for it.
				if (pParameters.Length > 2 && !pIgnoreValueGrayed)
				{
					Object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(pParameters[2]);
					if (o != null)
					{
						if (pEditValueType != null)
							pValueGrayed = Convert.ChangeType(o, pEditValueType);
						else
							pValueGrayed = o;
					}
				}
			}
			catch { }
		}


		/// <summary>
		/// Sets the popup size for controls having a popup editor (typically popup container and children like memoex and lookup editors)
		/// </summary>
		/// <param name="pCtl">The RepositoryItemPopupContainerEdit or RepositoryItemPopupBase</param>
		/// <param name="pPopupWidthAndHeight">A serizalized int value string for the width and heigh t: for pasging configuration parameters eg:200;100</param>
		private static void SetPopupSize(RepositoryItemPopupContainerEdit pCtl, string pPopupWidthAndHeight)
		{
			// Sizes a popup container from 'width;height'. An empty text or an empty part keeps
			// the current minimum size, so '300;' changes only the width and ';250' only the
			// height.
			if (pCtl == null) return;
			if (string.IsNullOrEmpty(pPopupWidthAndHeight)) return;
			int v_width, v_height;
			v_width = pCtl.PopupFormMinSize.Width;
			v_height = pCtl.PopupFormMinSize.Height;
			string[] tokens = pPopupWidthAndHeight.Split(";".ToCharArray());
			if (tokens.Length != 0 && !string.IsNullOrEmpty(tokens[0])) v_width = GeneralUtil.SafeConvertToInt(tokens[0], v_width);
			if (tokens.Length > 1 && !string.IsNullOrEmpty(tokens[1])) v_height = GeneralUtil.SafeConvertToInt(tokens[1], v_height);
			pCtl.PopupFormMinSize = new System.Drawing.Size(v_width, v_height);
		}

		/// <summary>
		/// Sets the popup size for LOOKUP editors for controls having a popup editor (typically popup container and children like memoex and lookup editors)
		/// </summary>
		/// <param name="pCtl">The RepositoryItemLookUpEditBase</param>
		/// <param name="pPopupWidthAndHeight">A serizalized int value string for the width and heigh t: for pasging configuration parameters eg:200;100</param>
		private static void SetLookupEditPopupSize(RepositoryItemLookUpEditBase pCtl, string pPopupWidthAndHeight)
		{
			// Lookup variant without the empty-part checks: each present part goes to
			// SafeConvertToInt with the current size as fallback, so '400;300' sets 400 by 300.
			if (pCtl == null) return;
			int v_width, v_height;
			v_width = pCtl.PopupFormMinSize.Width;
			v_height = pCtl.PopupFormMinSize.Height;
			string[] tokens = pPopupWidthAndHeight.Split(";".ToCharArray());
			if (tokens.Length != 0) v_width = GeneralUtil.SafeConvertToInt(tokens[0], v_width);
			if (tokens.Length > 1) v_height = GeneralUtil.SafeConvertToInt(tokens[1], v_height);
			pCtl.PopupFormMinSize = new System.Drawing.Size(v_width, v_height);
		}

		/// <summary>
		/// Sets the columns to display and value columns (LookUp or TreeLookUp)
		/// </summary>
		/// <param name="pCtl">RepostitoryItemLookUpEditBase</param>
		/// <param name="pValueAndDisplayColumns">Semicolon delimited string representing column index or column name"/></param>
		private static void SetLookupEditValueAndDisplayColumns(RepositoryItemLookUpEditBase pCtl, string pValueAndDisplayColumns)
		{
			// Chooses ValueMember and DisplayMember from 'value;display', where each part is a
			// column index or a column name of the source table. '2;Name' uses the third column as
			// value and the Name column as display; 'Id' alone uses Id as value and column 0 as
			// display.
			try
			{
				if (pCtl == null) return;
				// Non-table sources, such as string lists, keep whatever members the editor
				// already had.
				if (!(pCtl.DataSource is DataTable || pCtl.DataSource is DataView)) return;
				string[] tokens = pValueAndDisplayColumns.Split(";".ToCharArray());
				int i = 0;
				DataView v_sourceData;
				// A DataView source is read through its Table, so indexes and names refer to table
				// columns whatever the view's filter or sort.
				if (pCtl.DataSource is DataView) v_sourceData = (DataView)pCtl.DataSource;
				else v_sourceData = ((DataTable)pCtl.DataSource).DefaultView;

				//set default settings (OK if there's an error or exceptions below)
				pCtl.ValueMember = v_sourceData.Table.Columns[0].ColumnName;
				//Do not set the display member here because you will overide the parameter settings below
				if (string.IsNullOrEmpty(pValueAndDisplayColumns)) return;

				// An empty first part, a name not in the table, or an index that throws all fall
				// back to column 0 as the value member.
				if (tokens.Length != 0 && !string.IsNullOrEmpty(tokens[0]))
				{
					try
					{
						// A numeric token is always taken as an index, so a column literally named
						// '1' cannot be chosen by name.
						if (Int32.TryParse(tokens[0], out i))
							pCtl.ValueMember = v_sourceData.Table.Columns[i].ColumnName;
						else
						{
							if (string.IsNullOrEmpty(tokens[0]))
								pCtl.ValueMember = v_sourceData.Table.Columns[0].ColumnName;
							else
							{
								if (v_sourceData.Table.Columns.Contains(tokens[0]))
									pCtl.ValueMember = v_sourceData.Table.Columns[tokens[0]].ColumnName;
								else
									pCtl.ValueMember = v_sourceData.Table.Columns[0].ColumnName;
							}
						}
					}
					catch { pCtl.ValueMember = v_sourceData.Table.Columns[0].ColumnName; }
				}
				else
					pCtl.ValueMember = v_sourceData.Table.Columns[0].ColumnName;

				// With no second part, the display member is column 0, the same column as the
				// default value member.
				if (tokens.Length > 1)
				{
					try
					{
						if (Int32.TryParse(tokens[1], out i))
							pCtl.DisplayMember = v_sourceData.Table.Columns[i].ColumnName;
						else
						{
							if (string.IsNullOrEmpty(tokens[1]))
								pCtl.DisplayMember = v_sourceData.Table.Columns[0].ColumnName;
							else
							{
								if (v_sourceData.Table.Columns.Contains(tokens[1]))
									pCtl.DisplayMember = v_sourceData.Table.Columns[tokens[1]].ColumnName;
								else
									pCtl.DisplayMember = v_sourceData.Table.Columns[0].ColumnName;
							}
						}
					}
					catch { pCtl.DisplayMember = v_sourceData.Table.Columns[0].ColumnName; }
				}
				else
					pCtl.DisplayMember = v_sourceData.Table.Columns[0].ColumnName;



			}
			catch (Exception ex)
			{
				// Outer failures, such as a table with no columns when column 0 is read, are
				// logged, and the members stay as far as they were set.
				Log.AddLogMessage(LogInfoType.Error, "Error in SetLookupEditValueAndDisplayColumns()", ex);
			}
		}


		/// <summary>
		/// Sets the column captions (LookUp or TreeLookUp)
		/// </summary>
		/// <param name="pCtl">RepostitoryItemLookUpEditBase</param>
		/// <param name="pCaptionsList">Semicolon delimited string of column captions e.g. Name;ID;Number</param>
		private static void SetLookupEditColumnCaptions(RepositoryItemLookUpEditBase pCtl, string pCaptionsList)
		{
			// Writes ';'-separated captions by position and skips empty entries, so 'Name;;Code'
			// renames columns 0 and 2 only. For a plain lookup the positions are popup columns;
			// for a tree lookup they are visible tree columns, so columns hidden by the widths
			// step are not counted.
			try
			{
				if (pCtl is RepositoryItemLookUpEdit)
				{
					// Plain lookups with no columns yet are left alone; columns are created by
					// SetLookupEditColumnWidths, which has to run first.
					if (((RepositoryItemLookUpEdit)pCtl).Columns.Count == 0) return;
					// For a string-array source, the whole captions text becomes the first
					// column's caption without being split.
					if (pCtl.DataSource is string[]) ((RepositoryItemLookUpEdit)pCtl).Columns[0].Caption = pCaptionsList;

					//stop processing if empty columns lits
					if (string.IsNullOrEmpty(pCaptionsList)) return;
					string[] list = pCaptionsList.Split(";".ToCharArray());
					if (pCtl.DataSource is DataTable)
					{
						DataTable v_data = (DataTable)pCtl.DataSource;
						for (int i = 0; i < list.Length; i++)
						{
							// Positions beyond the table's column count are ignored.
							if (i < v_data.Columns.Count && !string.IsNullOrEmpty(list[i])) ((RepositoryItemLookUpEdit)pCtl).Columns[i].Caption = list[i];
						}
					}
					else if (pCtl.DataSource is DataView)
					{
						DataView v_data = (DataView)pCtl.DataSource;
						for (int i = 0; i < list.Length; i++)
						{
							if (i < v_data.Table.Columns.Count && !string.IsNullOrEmpty(list[i])) ((RepositoryItemLookUpEdit)pCtl).Columns[i].Caption = list[i];
						}
					}
				}
				else if (pCtl is RepositoryItemTreeListLookUpEdit)
				{
					// Tree lookups get the same string-array handling on their first tree column.
					if (pCtl.DataSource is string[]) ((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns[0].Caption = pCaptionsList;

					//stop processing if empty columns lits
					if (string.IsNullOrEmpty(pCaptionsList)) return;
					string[] list = pCaptionsList.Split(";".ToCharArray());
					if (pCtl.DataSource is DataTable)
					{
						DataTable v_data = (DataTable)pCtl.DataSource;
						for (int i = 0; i < list.Length; i++)
						{
							// VisibleColumns is indexed here. With widths '-1;120;80', which hide
							// column 0, caption entry 0 lands on the table's second column.
							if (i < v_data.Columns.Count && i < list.Length && !string.IsNullOrEmpty(list[i])) ((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.VisibleColumns[i].Caption = list[i];
						}
					}
					else if (pCtl.DataSource is DataView)
					{
						DataView v_data = (DataView)pCtl.DataSource;
						for (int i = 0; i < list.Length; i++)
						{
							if (i < v_data.Table.Columns.Count && i < list.Length && !string.IsNullOrEmpty(list[i])) ((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.VisibleColumns[i].Caption = list[i];
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, "Error in SetLookupEditColumnCaptions()", ex);
			}
		}


		/// <summary>
		/// Sets widths list for the lookupedit or treelookupedit.  Note that the object columns are created from the CreateLookupEditColumns() function
		/// </summary>
		/// <param name="pCtl">A RepositoryItemLookUpEditBase</param>
		/// <param name="pWidthsList">List of ints representing column widths</param>
		private static void SetLookupEditColumnWidths(RepositoryItemLookUpEditBase pCtl, string pWidthsList)
		{
			// Applies ';'-separated widths by position: a negative width hides the column, and any
			// other value shows it at that width. Only DataTable and DataView sources are handled,
			// and tree lookups only with a DataTable.
			try
			{
				if (!(pCtl.DataSource is DataTable || pCtl.DataSource is DataView)) return;

				if (pCtl is RepositoryItemLookUpEdit)
				{
					// Columns are created from the source's columns on first use, which is what
					// later lets captions apply.
					if (((RepositoryItemLookUpEdit)pCtl).Columns.Count == 0) CreateLookupEditColumns(pCtl);

					//columns without a supplied width default to -1 (hidden)
					string v_input = pWidthsList + ";-1;-1;-1;-1;-1;-1;-1;-1;-1;-1";
					// Ten '-1' entries are appended so that columns without a width are hidden.
					// With five columns and '100;50', columns 0 and 1 get 100 and 50 and columns 2
					// to 4 are hidden. A list of n entries covers n + 10 columns, and columns past
					// that keep their current settings.
					string[] list = v_input.Split(";".ToCharArray());
					for (int i = 0; i < Math.Min(list.Length, ((RepositoryItemLookUpEdit)pCtl).Columns.Count); i++)
					{
						string v = list[i].Trim();
						// Entries use 0 as SafeConvertToInt's fallback, and any result of 0 or
						// more shows the column at that width.
						int width = GeneralUtil.SafeConvertToInt(v, 0);
						((RepositoryItemLookUpEdit)pCtl).Columns[i].Visible = width >= 0;
						if (width >= 0) ((RepositoryItemLookUpEdit)pCtl).Columns[i].Width = width;
					}
				}
				else if (pCtl is RepositoryItemTreeListLookUpEdit)
				{
					if (((RepositoryItemTreeListLookUpEdit)pCtl).DataSource is DataTable)
					{
						if (((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns.Count == 0) CreateLookupEditColumns(pCtl);

						//columns without a supplied width default to -1 (hidden)
						string v_input = pWidthsList + ";-1;-1;-1;-1;-1;-1;-1;-1;-1;-1";
						string[] widths = v_input.Split(";".ToCharArray());
						// Widths are listed per data column, but a width is applied only when the
						// tree has a column for that field. It then goes to the next tree column
						// in order, counted by i.
						DataTable data = (DataTable)((RepositoryItemTreeListLookUpEdit)pCtl).DataSource;
						int i = 0;
						for (int j = 0; j < Math.Min(widths.Length, data.Columns.Count); j++)
						{
							string v = widths[j].Trim();
							string colName = data.Columns[j].ColumnName;
							// The null-conditional makes a missing tree column compare unequal, so
							// that data column's width entry is skipped without advancing i.
							if (((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns.ColumnByFieldName(colName)?.FieldName == colName)
							{
								int width = GeneralUtil.SafeConvertToInt(v, 0);
								((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns[i].Visible = width >= 0;
								if (width >= 0) ((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns[i].Width = width;
								i++;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.AddLogMessage(LogInfoType.Error, "Error in SetLookupEditColumnWidths()", ex);
			}
		}


		/// <summary>
		/// Adds one column per source column, with field name and caption both set to the column
		/// name. pCtl must be one of the two lookup item types, since anything other than
		/// RepositoryItemLookUpEdit is cast to the tree lookup type.
		/// </summary>
		private static void CreateLookupEditColumns(RepositoryItemLookUpEditBase pCtl)
		{
			//create a column for all columns in data
			object v_obj = null;
			// GetDataViewFromObjectSource supplies the schema; a null view adds nothing.
			DataView src = GeneralUtil.GetDataViewFromObjectSource(pCtl.DataSource);
			if (src != null)
			{
				foreach (System.Data.DataColumn col in src.Table.Columns)
				{
					if (pCtl is RepositoryItemLookUpEdit)
					{
						v_obj = ((RepositoryItemLookUpEdit)pCtl).Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo() { FieldName = col.ColumnName, Caption = col.ColumnName });
					}
					else v_obj = ((RepositoryItemTreeListLookUpEdit)pCtl).TreeList.Columns.Add(new DevExpress.XtraTreeList.Columns.TreeListColumn() { FieldName = col.ColumnName, Caption = col.ColumnName });
				}
			}
		}

		/// <summary>
		/// Set column widths for a LookupEdit (Popup)
		/// </summary>
		/// <param name="pCtl">The LookupEdit Control</param>
		/// <param name="pWidthsList">A serized list of ints for column widths: for pasging configuration parameters eg:200;50;50</param>
		private static void SetLookupEditColumnWidths(LookUpEdit pCtl, string pWidthsList)
		{
			// Variant for a standalone LookUpEdit that appends one column per source column to the
			// existing collection. Entries are read by position, negative values become 0, and a 0
			// width hides the column.
			if (!(pCtl.Properties.DataSource is DataTable || pCtl.Properties.DataSource is DataView)) return;

			//columns without a supplied width default to -1
			string v_input = pWidthsList + ";-1;-1;-1;-1;-1;-1;-1;-1;-1;-1";
			string[] widths = v_input.Split(";".ToCharArray());

			//add all columns to the lookup edit
			DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection v_cols = pCtl.Properties.Columns;
			int v_Hide_Columns_with_Zero_Width_Count = 0;

			System.Data.DataView v_sourceData = new System.Data.DataView();
			if (pCtl.Properties.DataSource is DataView) v_sourceData = (DataView)pCtl.Properties.DataSource;
			else v_sourceData = ((DataTable)pCtl.Properties.DataSource).DefaultView;

			// With '120;-1;80', columns 0 and 2 show at 120 and 80, while column 1 and every later
			// column are hidden, whether they fall inside the padded list or past it.
			for (int i = 0; i < v_sourceData.Table.Columns.Count; i++)
			{
				string v = string.IsNullOrEmpty(pWidthsList) ? "-1" : "0";
				if (i < widths.Length) v = widths[i].Trim();
				int width = GeneralUtil.SafeConvertToInt(v, -1);
				if (width < 0) width = 0;       //if user entered zero width then don't show it in the lookup popup
				LookUpColumnInfo col = new LookUpColumnInfo(v_sourceData.Table.Columns[i].ColumnName, width);
				v_cols.Add(col);
				if (width < 0) v_Hide_Columns_with_Zero_Width_Count++;
				else col.Visible = width != 0;
			}

			pCtl.Properties.BestFitMode = ((v_Hide_Columns_with_Zero_Width_Count == 0) ? DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup : DevExpress.XtraEditors.Controls.BestFitMode.None);
		}

		/// <summary>
		/// Recursively Expand nodes of the TreeList to a certain level
		/// </summary>
		/// <param name="pTreeList">The TreeList</param>
		/// <param name="pLevel">The number of levels to expand</param>
		public static void ExpandToLevelN(DevExpress.XtraTreeList.TreeList pTreeList, int pLevel)
		{
			// A level of 0 or less expands the whole tree. Otherwise the tree is collapsed, and
			// nodes above the requested depth are expanded between BeginUpdate and EndUpdate.
			// Level 1 leaves only root nodes showing, and an empty tree stays collapsed.
			if (pLevel <= 0)
			{
				pTreeList.ExpandAll();
			}
			else
			{
				pTreeList.CollapseAll();
				pTreeList.BeginUpdate();
				// Recursion starts at the first root only; the node overload moves on through
				// NextNode, so every root is reached.
				if (pLevel > 1 && pTreeList.Nodes.Count > 0) ExpandToLevelN((DevExpress.XtraTreeList.Nodes.TreeListNode)pTreeList.Nodes[0], pLevel);
				pTreeList.EndUpdate();
			}
		}


		/// <summary>
		/// Recursively Expand nodes of the pTreeListNode object to a certain level
		/// </summary>
		/// <param name="pTreeListNode">The the treeListNode object</param>
		/// <param name="pLevel">The number of levels to expand</param>
		public static void ExpandToLevelN(DevExpress.XtraTreeList.Nodes.TreeListNode pTreeListNode, int pLevel)
		{
			// Expands each node whose Level is below pLevel - 1, then visits its first child and
			// its next sibling. With pLevel 3, nodes at levels 0 and 1 are expanded, so three
			// levels become visible.
			if (pTreeListNode == null) return;
			if (pTreeListNode.Level < (pLevel - 1)) pTreeListNode.Expanded = true;
			if (pTreeListNode.HasChildren) ExpandToLevelN(pTreeListNode.FirstNode, pLevel);
			ExpandToLevelN(pTreeListNode.NextNode, pLevel);
		}

		/// <summary>
		/// Event handler for the edit control when the "Select..." button is pressed.  Show the folder/filename browser dialog.
		/// </summary>
		private static void FileBrowse_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Opens a file dialog for the pressed editor and writes the chosen paths back as its
			// text, joined by ', '. The starting file comes from the text before the first comma,
			// after GetRelativeRepositoryFolder has resolved it.
			BaseEdit v_ctl = sender as BaseEdit;
			string v_delimiter = ", ";
			// Defaults: paths stored relative to the repository, several files allowed, all files
			// shown.
			bool v_RelativeToRepository = true;
			bool v_MultiSelect = true;

			//get the first file location
			string v_FileLocation = ((Control)v_ctl).Text.Split(new char[] { ',' })[0];

			//use the repository softpath to replace MyRepository, if supplied in the folder
			v_FileLocation = GeneralUtil.GetRelativeRepositoryFolder(v_FileLocation);

			//get the filename from location
			string v_InitialFileName = System.IO.Path.GetFileName(v_FileLocation);

			//get the directory
			string v_InitialDir = v_FileLocation;

			//setup the dialog parameters
			string v_FileFilter = "All Files(*.*)|*.*";
			string v_DialogTitle = "Please select a file";

			//process the browse serialized parameters if present
			string v_SelectFolder = "";
			// Only a ButtonEdit whose first button has a Tag gets the configured behaviour. The
			// Tag is read as 'folder;relative;filter;title;multiselect', each part being an
			// expression evaluated through Repository.Current; other editors use the defaults.
			if (sender is DevExpress.XtraEditors.ButtonEdit && ((ButtonEdit)sender).Properties.Buttons[0].Tag != null)
			{
				DevExpress.XtraEditors.ButtonEdit ctl = (DevExpress.XtraEditors.ButtonEdit)sender;
				string v_browser = ctl.Properties.Buttons[0].Tag.ToString();

				//always create a default that way if split fails or parameter is empty then default will be set
				string[] v_vals = (v_browser + ";;;;").Split(new char[] { ';' });

				//Param1 = file location
				string v_val = v_vals[0].Trim();
				// The four appended ';' guarantee that indexes 0 to 3 exist even for a one-part
				// Tag, so missing parts read as empty and keep their defaults.
				if (!string.IsNullOrEmpty(v_val))
				{
					object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(v_val);
					if (o != null)
					{
						// The evaluated folder is resolved through GetRelativeRepositoryFolder.
						// The initial path is then built from it and the current text:
						// backslash-led text appends its file name directly, and other non-drive
						// text appends it after a separator. Empty or drive-letter text uses the
						// folder alone.
						v_SelectFolder = GeneralUtil.GetRelativeRepositoryFolder(o.ToString());
						// A folder that does not exist triggers a prompt with No as the default
						// button. Yes creates the folder, Cancel abandons the browse, and No
						// continues with the missing folder.
						if (!System.IO.Directory.Exists(v_SelectFolder))
						{
							System.Windows.Forms.DialogResult v_result = System.Windows.Forms.MessageBox.Show(string.Format("The folder '{0}' does not exist.  Do you wish to create it?", v_SelectFolder), "Create Folder?", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
							if (v_result == System.Windows.Forms.DialogResult.Yes) System.IO.Directory.CreateDirectory(v_SelectFolder);
							else if (v_result == System.Windows.Forms.DialogResult.Cancel) return;
						}

						//construct the initial folder from the selected folder and the control's file name
						if (((Control)v_ctl).Text.StartsWith("\\")) v_InitialDir = v_SelectFolder.ToString() + v_InitialFileName;
						else if (((Control)v_ctl).Text.Length > 0 && !((Control)v_ctl).Text.StartsWith(@"\\") && ((Control)v_ctl).Text.Substring(1, 1) != ":") v_InitialDir = v_SelectFolder.ToString() + System.IO.Path.DirectorySeparatorChar + v_InitialFileName;
						else v_InitialDir = v_SelectFolder;
					}
				}

				//Param2 = file locaton relative to repository path
				v_val = v_vals[1].Trim();
				// Part 2 decides the stored path form. When it is true (the default) and part 1
				// produced a folder, that folder is stripped from picked paths; otherwise the
				// repository path is replaced by '.'.
				if (!string.IsNullOrEmpty(v_val))
				{
					object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(v_val);
					if (o != null) v_RelativeToRepository = GeneralUtil.SafeConvertToBoolean(o, false);
				}


				//Param3 = Dialog Filter
				v_val = v_vals[2].Trim();
				if (!string.IsNullOrEmpty(v_val))
				{
					object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(v_val);
					// '§' in the evaluated filter is turned into '|', since a literal '|' would
					// have split the definition slot. A filter without '|' is doubled into
					// 'description|pattern' form, so '*.csv' becomes '*.csv|*.csv'.
					if (o != null) v_FileFilter = o.ToString().Replace("§", "|");
					if (!v_FileFilter.Contains("|")) v_FileFilter += "|" + v_FileFilter;
					if (!v_FileFilter.Contains("|")) v_FileFilter += "|" + v_FileFilter;
				}

				//Param4 = Dialog title text
				v_val = v_vals[3].Trim();
				if (!string.IsNullOrEmpty(v_val))
				{
					object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(v_val);
					// Part 4, when it evaluates to something, replaces the dialog title.
					if (o != null) v_DialogTitle = o.ToString();
				}

				//Param5 = Multiselect
				v_val = (v_browser + ";;;;;").Split(new char[] { ';' })[4].Trim();
				// The fifth part is split out separately with five appended ';', so a Tag of up to
				// four parts still has an index 4; multiselect stays true unless this part
				// converts to false.
				if (!string.IsNullOrEmpty(v_val))
				{
					object o = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(v_val);
					if (o != null) v_MultiSelect = GeneralUtil.SafeConvertToBoolean(o, false);
				}
			}




			//use the full path if the directory exists
			if (System.IO.Directory.Exists(v_InitialDir)) v_InitialDir = System.IO.Path.GetFullPath(v_InitialDir);

			//get user file location
			System.Windows.Forms.OpenFileDialog v_ofd = new System.Windows.Forms.OpenFileDialog();
			// Dialog settings are applied only when there is current text or a starting folder.
			// Otherwise the dialog opens with OpenFileDialog defaults, which allow a single file
			// and set no filter.
			if (!string.IsNullOrEmpty(((Control)v_ctl).Text) || !string.IsNullOrEmpty(v_InitialDir))
			{
				v_ofd.Multiselect = v_MultiSelect;
				v_ofd.Filter = v_FileFilter;
				v_ofd.Title = v_DialogTitle;
				v_ofd.RestoreDirectory = true;

				// With empty text the starting folder is used as it is; otherwise the folder part
				// of the built path is used, since that path ends in the file name.
				if (string.IsNullOrEmpty(v_FileLocation))
					v_ofd.InitialDirectory = v_InitialDir;
				else
					v_ofd.InitialDirectory = System.IO.Path.GetDirectoryName(v_InitialDir);

				v_ofd.FileName = System.IO.Path.GetFileName(v_FileLocation);
			}

			if (v_ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string v_ret = "";
				string v_files = "";
				// Each chosen file is shortened before joining: relative to the part-1 folder when
				// enabled, so picking a.pdf and b.pdf inside it yields 'a.pdf, b.pdf'; otherwise
				// the repository path prefix becomes '.'.
				foreach (string v_name in v_ofd.FileNames)
				{
					v_ret = v_name;
					if (v_RelativeToRepository && !string.IsNullOrEmpty(v_SelectFolder))
					{
						v_SelectFolder = System.IO.Path.GetFullPath(v_SelectFolder);
						v_ret = v_name.Replace(v_SelectFolder + System.IO.Path.DirectorySeparatorChar, "");
					}
					else
						v_ret = v_name.Replace(BRAVEBEX.Proteus.Configuration.Repository.Current.RepositoryPath, ".");
					v_files += v_ret + v_delimiter;
				}
				if (v_files.EndsWith(v_delimiter)) v_files = v_files.Substring(0, v_files.Length - v_delimiter.Length);
				((Control)v_ctl).Text = v_files;
				// EndCurrentEdit pushes the new text into the bound data source at once when the
				// editor uses WinForms data binding.
				if (v_ctl.BindingManager != null) v_ctl.BindingManager.EndCurrentEdit();     //commit the changes to the data source
			}
		}

		/// <summary>
		/// Event handler for the editor control when the launch button is pressed.  Launch the program.
		/// </summary>
		private static void Execute_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Starts the editor's text as a process; any failure, including empty text, is
			// silently ignored.
			DevExpress.XtraEditors.BaseEdit v_ctl = sender as DevExpress.XtraEditors.BaseEdit;
			try
			{
				System.Diagnostics.Process.Start(((Control)v_ctl).Text);
			}
			catch { }
		}

		/// <summary>
		/// Event handler for the editor control when the button menu is pressed.  Show custom expression.
		/// </summary>
		private static void Expression_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Evaluates an expression for the pressed editor and writes a string result back as
			// its text. The expression starts as the editor's text with double-curly global values
			// replaced; for a ButtonEdit whose first button has a Tag, the Tag replaces it in the
			// grid, tree list and data layout cases.
			DevExpress.XtraEditors.BaseEdit v_ctl = sender as DevExpress.XtraEditors.BaseEdit;
			try
			{
				string v_expression = GeneralUtil.ReplaceDoubleCurlysWithGlobalValues(((Control)v_ctl).Text);

				//Replace {} with the control values
				if ((Control)v_ctl.Parent is QSGridControl)     //For grid based Dialog or Datalayout Controls
				{
					QSGridControl v_DataLayout = (QSGridControl)((Control)v_ctl).Parent;
					DevExpress.XtraGrid.Views.Grid.GridView v_GridView = (DevExpress.XtraGrid.Views.Grid.GridView)v_DataLayout.DefaultView;

					//commit changes to underlying dataset
					v_GridView.UpdateCurrentRow();

					// The row was committed just above, so GetFormattedString sees this editor's
					// pending input in the focused row; '{Value}' is replaced by the current text
					// first.
					if (sender is DevExpress.XtraEditors.ButtonEdit && ((ButtonEdit)sender).Properties.Buttons[0].Tag != null)
					{
						v_expression = ((ButtonEdit)sender).Properties.Buttons[0].Tag.ToString();
						if (!string.IsNullOrEmpty(v_expression))
						{
							v_expression = v_expression.Replace("{Value}", ((Control)v_ctl).Text);
							v_expression = GridUtil.GetFormattedString(v_GridView, v_GridView.FocusedRowHandle, v_expression, false, true);
						}
					}
				}

				// Tree list editors are recognised by their grandparent and data layout editors by
				// their parent, and only one of these two branches runs. The tree branch formats
				// the Tag against the tree's GridView without replacing '{Value}'.
				if (((Control)v_ctl).Parent.Parent is QSTreeListControl)           //for TreeList controls
				{
					if (sender is DevExpress.XtraEditors.ButtonEdit && ((ButtonEdit)sender).Properties.Buttons[0].Tag != null)
					{
						v_expression = ((ButtonEdit)sender).Properties.Buttons[0].Tag.ToString();
						if (!string.IsNullOrEmpty(v_expression))
						{
							DevExpress.XtraGrid.Views.Grid.GridView v_GridView = ((QSTreeListControl)(((Control)v_ctl).Parent.Parent)).GridView;
							v_expression = GridUtil.GetFormattedString(v_GridView, v_GridView.FocusedRowHandle, v_expression);
						}
					}
				}
				else if (((Control)v_ctl).Parent is DevExpress.XtraDataLayout.DataLayoutControl)          //for Remaining DataLayout controls  (not QSForm and not Dialog)
				{
					if (sender is DevExpress.XtraEditors.ButtonEdit && ((ButtonEdit)sender).Properties.Buttons[0].Tag != null)
					{
						v_expression = ((ButtonEdit)sender).Properties.Buttons[0].Tag.ToString();
						if (!string.IsNullOrEmpty(v_expression))
						{
							// In a data layout, '{Value}' is the only placeholder filled; no row
							// formatting takes place.
							v_expression = v_expression.Replace("{Value}", ((Control)v_ctl).Text);
						}
					}
				}

				// Each backslash-quote pair becomes a plain double quote before evaluation.
				v_expression = v_expression.Replace("\\\"", "\"");
				object val = Proteus.Util.GeneralUtil.EvaluateAllExpressions(v_expression);
				// Only string results are written back; other result types, and any exception,
				// leave the text unchanged.
				if (val is string) ((Control)v_ctl).Text = (string)val;
			}
			catch { }
		}

		/// <summary>
		/// Open an image from the file system
		/// </summary>
		private static void vImageEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Lets the user pick a JPEG, GIF or BMP file and stores it as a new Bitmap in
			// EditValue. Any failure, including an unreadable file, is rethrown as an
			// ApplicationException with a fixed message.
			DevExpress.XtraEditors.BaseEdit v_ctl = sender as DevExpress.XtraEditors.BaseEdit;
			try
			{
				System.Windows.Forms.OpenFileDialog v_of = new System.Windows.Forms.OpenFileDialog();
				v_of.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp)|*.jpg; *.jpeg; *.gif; *.bmp";

				if (v_of.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					v_ctl.EditValue = new Bitmap(v_of.FileName);
				}
			}
			catch (Exception)
			{
				throw new ApplicationException("Failed loading image");
			}
		}



		/// <summary>
		/// Event handler that sends a 0 back in place of dbnull
		/// </summary>
		private static void trackBarControl_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			// Maps a null or DBNull edit value to 0 and marks the event handled, so the editor
			// takes 0 instead of an empty value.
			if (e.Value == DBNull.Value || e.Value == null)
			{
				e.Value = 0;
				e.Handled = true;
			}
		}

		#endregion
	}
}
