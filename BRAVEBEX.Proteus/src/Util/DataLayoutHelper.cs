using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.QA;
using Do = DevExpress.XtraBars.Docking2010;

namespace BRAVEBEX.Proteus.Util
{
	/// <summary>
	/// This class provides methods for manipulating datalayout controls if they exist on the container form.
	/// It does not actually require a layout control. The expression used to find the default control is set
	/// in the private constant DATALAYOUTCONTROLNAME.
	/// </summary>
	public class DataLayoutHelper
	{
		/// <summary>
		/// The default expression that will be used to find the DataLayoutControl control.
		/// </summary>
		private const string DATALAYOUTCONTROLNAME = "MainForm.Controls[0].Controls[\"vDockPanelTreeView0\"].Controls[0].Controls[0].DataLayoutControl";

		/// <summary>
		/// This method takes an array of expressions to be evaluated in sequence as strings and
		/// iterates through each evaluating each expression in sequence. Each expression should
		/// be evaluated with its dependencies and the result of the last expression is returned.
		/// </summary>
		/// <param name="pExpressions">The expressions as an array of strings.</param>
		/// <returns>The result of the last expression.</returns>
		public static object EvaluateAll(string[] pExpressions)
		{
			object result = null;
			// Expressions run in array order, and each one sees the effects of the ones before it.
			// An empty array returns null.
			foreach (string ex in pExpressions) result = Configuration.Repository.Current.Evaluate(ex);
			return result;
		}

		/// <summary>
		/// This method takes a string of pipe delimited expressions to be evaluated in sequence as strings and
		/// iterates through each evaluating each expression in sequence. Each expression should
		/// be evaluated with its dependencies and the result of the last expression is returned.
		/// </summary>
		/// <param name="pSeparatedExpressionList">The expressions to be evaluated in sequence, delimited by pipe characters (|).</param>
		/// <returns>The result of the last expression.</returns>
		public static object EvaluateAll(string pSeparatedExpressionList)
		{
			// Splitting on every pipe means a pipe inside one expression also splits it.
			return DataLayoutHelper.EvaluateAll(pSeparatedExpressionList.Split('|'));
		}

		/// <summary>
		/// This method takes a boolean value to determine which of two expression lists to evaluate. Each
		/// expression list may hold several expressions separated by the [NEWEXPR] marker.
		/// </summary>
		/// <param name="pCondition">The condition.</param>
		/// <param name="pEvaluateIfTrue">The expression to be evaluated with dependencies if TRUE.</param>
		/// <param name="pEvaluateIfFalse">The expression to be evaluated with dependencies if FALSE.</param>
		/// <returns>The result of the expression evalauted upon conditional TRUE or FALSE.</returns>
		public static object EvaluateIif(bool pCondition, string pEvaluateIfTrue, string pEvaluateIfFalse)
		{
			// Only one branch is evaluated. The other expression list is never parsed.
			if (pCondition) return GeneralUtil.EvaluateAllExpressions(pEvaluateIfTrue, "[NEWEXPR]");	// Evaluate on condition TRUE
				else return GeneralUtil.EvaluateAllExpressions(pEvaluateIfFalse, "[NEWEXPR]");		// Evaluate on condition FALSE
		}

		/// <summary>
		/// This method takes an expression as a string and evaluates it after a specified delay. The delay is useful
		/// in many situations, but one not very obvious situation solved by this method is opening a new file (File_New).
		/// After the New and before the Open, "[CloseProject(true)]" must be called with a delay as the project is being
		/// closed.
		/// </summary>
		/// <param name="pDelayInMilliSeconds">The delay in milliseconds to wait before evaluating.</param>
		/// <param name="pExpression">The expression including any expression arguments to evaluate after the delay.</param>
		public static async System.Threading.Tasks.Task EvaluateAfterDelayAsync(int pDelayInMilliSeconds, string pExpression)
		{
			// The awaited delay lets the caller's current work finish before the expression runs.
			// When this is awaited on the UI thread, evaluation resumes on that thread.
			await System.Threading.Tasks.Task.Delay(pDelayInMilliSeconds);
			Configuration.Repository.Current.EvaluateAll(pExpression);
		}

		/// <summary>
		/// This method will show the user a message box with a custom message, caption and message box icon
		/// style according to the supplied icon, i.e. error, warning, info, stop or none.
		/// </summary>
		/// <param name="pCondition">If this condition if it evaluates to FALSE no action is taken.</param>
		/// <param name="pMessageText">The message text.</param>
		/// <param name="pCaption">The caption of the message box form.</param>
		/// <param name="pMessageBoxIcon">The message box icon style.</param>
		/// <returns>Returns DialogResult.Cancel if condition is TRUE. Otherwise the condition itself is returned.</returns>
		public static object ShowMessageIf(bool pCondition, string pMessageText, string pCaption, MessageBoxIcon pMessageBoxIcon)
		{ 
			if (pCondition) 
			{
				MessageBox.Show(pMessageText, pCaption, MessageBoxButtons.OK, pMessageBoxIcon);
				// Cancel is returned when the message was shown, so an expression can tell this
				// apart from the false returned when nothing was shown.
				return DialogResult.Cancel;
			}
			else return pCondition; 
		}

		/// <summary>
		/// This method will show the user a message box with a custom message, caption, message box buttons,
		/// message box default button and a message box icon style according to the supplied icon, 
		/// i.e. error, warning, info, stop or none.
		/// </summary>
		/// <param name="pCondition">If the condition if it evaluates to FALSE no action is taken.</param>
		/// <param name="pMessageText">The message text.</param>
		/// <param name="pCaption">The caption of the message box form.</param>
		/// <param name="pMessageBoxIcon">The message box icon style.</param>
		/// <param name="pMessageboxButtons">The message boxbuttons.</param>
		/// <param name="pMessageBoxDefaultButton">The message box default button.</param>
		/// <param name="pResultIfConditionNotMet">The result if condition not met.</param>
		/// <returns>If not TRUE the condition value is returned</returns>
		public static object ShowMessageIf(
			bool pCondition, 
			string pMessageText, 
			string pCaption, 
			MessageBoxIcon pMessageBoxIcon, 
			MessageBoxButtons pMessageboxButtons, 
			MessageBoxDefaultButton pMessageBoxDefaultButton,
			object pResultIfConditionNotMet)
		{
			if (pCondition)
			{ 
				// The button the user clicked is returned only when the message is shown.
				// Otherwise the caller's fallback value is returned as it is.
				return MessageBox.Show(pMessageText, pCaption, pMessageboxButtons, pMessageBoxIcon, pMessageBoxDefaultButton);
			}
			else return pResultIfConditionNotMet;
		}

		/// <summary>
		/// This method takes a button and two strings, one indicating text to appear on the button when 
		/// it is toggled on and the second when it is toggled off, together with the matching style codes.
		/// If the button currently shows the on text, the off text and style are applied, otherwise the
		/// on text and style are applied. An example usage would be to have buttons for slow actions like
		/// simulations, where the button image changes to a red image that says "STOP" if the button has
		/// been toggled on.
		/// </summary>
		/// <param name="pSimpleButtonControl">The button control.</param>
		/// <param name="pTextOn">The text on.</param>
		/// <param name="pTextOff">The text off.</param>
		/// <param name="pStyleCodeOn">The style code on.</param>
		/// <param name="pStyleCodeOff">The style code off.</param>
		/// <returns>TRUE if the button showed the on text before the call.</returns>
		public static bool ToggleButtonText(SimpleButton pSimpleButtonControl, string pTextOn, string pTextOff, string pStyleCodeOn, string pStyleCodeOff)
		{
			bool tResult = false;

			// tResult is TRUE only if the button currently shows the on text
			tResult = (pSimpleButtonControl.Text == pTextOn);
			// The text is compared exactly, so a button whose text is neither the on text nor the
			// off text is switched to the on state.
			if (tResult) 
			{	// Switch the button to its off text and style
				DataLayoutHelper.SetText(pSimpleButtonControl, pTextOff);
				// The text and the style change together, so the style always matches the text
				// that is shown.
				DataLayoutHelper.SetAppearanceFromString(pSimpleButtonControl, pStyleCodeOff);
			}
			else 
			{ 
				DataLayoutHelper.SetText(pSimpleButtonControl, pTextOn);
				DataLayoutHelper.SetAppearanceFromString(pSimpleButtonControl, pStyleCodeOn);
			}
			return tResult;
		}

		/// <summary>
		/// This method takes a control and a value and assigns the value to the edit value of
		/// the control. Use this method is there is a need to set the value of a control that may consist
		/// of different control developer types. Only a BaseEdit control is handled.
		/// </summary>
		/// <param name="pControl">The control whose EditValue should be set to the new value.</param>
		/// <param name="pSetValue">The new value which is an object.</param>
		public static bool SetEditValue(object pControl, object pSetValue)
		{
			// Only BaseEdit controls are handled. Other controls, and null, return false without
			// any change.
			if (pControl is DevExpress.XtraEditors.BaseEdit) 
			{
				((DevExpress.XtraEditors.BaseEdit)pControl).EditValue = pSetValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the text of a layout control item.
		/// </summary>
		/// <param name="pControlName">Name of the control.</param>
		/// <param name="pSetValue">The set value.</param>
		/// <returns></returns>
		public static bool SetLayoutItemText(string pControlName, string pSetValue)
		{
			// Layout item text is set through SetText, so an item that cannot be found returns
			// false.
			return DataLayoutHelper.SetText(DataLayoutHelper.GetDataLayoutItemControl(pControlName), pSetValue);
		}

		/// <summary>
		/// This method takes two arguments, the first being an interchangeable control and the second
		/// being string representing the new text value that will be assigned. If the first argument is 
		/// a valid control with a type handled by this method, the value of the second argument will be 
		/// assigned to the Text property of that control. This method can be used in a variety of 
		/// situations including the label text of a LayoutControlItem.
		/// </summary>
		/// <param name="pControl">The estensible type of controls that also must include BaseLayoutItem.</param>
		/// <param name="pSetValue">The string value of the new text.</param>
		/// <returns>
		/// Returns TRUE or FALSE depending on success of the method.
		/// </returns>
		public static bool SetText(object pControl, string pSetValue)
		{
			// The checks run from most to least specific, and the first match wins. Null or any
			// type that is not listed returns false.
			if (pControl is DevExpress.XtraEditors.BaseEdit) 
			{
				((DevExpress.XtraEditors.BaseEdit)pControl).Text = pSetValue;
				return true;
			}
			else if (pControl is DevExpress.XtraEditors.SimpleButton)
			{
				((DevExpress.XtraEditors.SimpleButton)pControl).Text = pSetValue;
				return true;
			}
			else if (pControl is DevExpress.XtraEditors.LabelControl)
			{
				((DevExpress.XtraEditors.LabelControl)pControl).Text = pSetValue;
				return true;
			}
			else if (pControl is DevExpress.XtraLayout.LayoutControlItem)
			{
				((DevExpress.XtraLayout.LayoutControlItem)pControl).Text = pSetValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method evaluates the default expression that evaluates to a DataLayoutControl and
		/// returns the control evaluated.
		/// </summary>
		/// <returns>The DataLayoutControl.</returns>
		public static DataLayoutControl GetDataLayoutControl()
		{
			return DataLayoutHelper.GetDataLayoutControl(DATALAYOUTCONTROLNAME);
		}

		/// <summary>
		/// This method takes a string as expression text that evaluates to a DataLayoutControl and
		/// returns the control evaluated.
		/// </summary>
		/// <param name="pExpressionToGetDataLayoutControl">Expression text to evaluate.</param>
		/// <returns>The DataLayoutControl</returns>
		public static DataLayoutControl GetDataLayoutControl(string pExpressionToGetDataLayoutControl)
		{
			// The expression engine may return any object. The as cast turns a result that is not
			// a DataLayoutControl into null, so it does not throw.
			return Configuration.Repository.Current.Evaluate(pExpressionToGetDataLayoutControl) as DataLayoutControl;
		}

		/// <summary>
		/// This method takes a string value representing the name of a BaseLayoutItem and returns the
		/// layout item if its name is found.
		/// </summary>
		/// <param name="pItemName">Name of the item.</param>
		/// <returns></returns>
		public static BaseLayoutItem GetDataLayoutItemControl(string pItemName)
		{
			try
			{
				DataLayoutControl tDataLayoutControl = DataLayoutHelper.GetDataLayoutControl(DATALAYOUTCONTROLNAME);
				if (tDataLayoutControl != null)
				{
					// The item is looked up on the default layout control only, which is found by
					// evaluating the DATALAYOUTCONTROLNAME expression.
					return tDataLayoutControl.Items.FindByName(pItemName);
				}
				else return null;
			}
			catch { return null; }
		}

		/// <summary>
		/// This method takes a string value representing an item name of a layout control item if
		/// one exists on the data layout control and toggles it visibility returning a boolean value
		/// which describes its visibility's prior status. Therefore if the method toggles the item
		/// visibility from the visibility to hidden, it will return TRUE. If the item visibilily is
		/// toggled from invisible to visible, it will return FALSE.
		/// </summary>
		/// <param name="pItemName">Name of the item to find and toggle visibility if it exists.</param>
		/// <returns>TRUE or FALSE if the visibility is on or off prior to this methods effect.</returns>
		public static bool ToggleItemVisibility(string pItemName)
		{
			try
			{
				bool tResult = false;
				DataLayoutControl dataLayoutControl = DataLayoutHelper.GetDataLayoutControl();
				// The null-conditional operators turn a missing layout control into a false result
				// instead of an exception.
				BaseLayoutItem layoutItem = dataLayoutControl?.Items?.FindByName(pItemName);
				if (layoutItem != null)
				{
					// Any visibility other than Never counts as visible, so OnlyInCustomization
					// also counts as visible.
					tResult = !(layoutItem.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never);
					// Setting the opposite value always produces Always or Never, so a toggled
					// item never returns to any other visibility state it had before.
					DataLayoutHelper.SetItemVisibility(pItemName, !tResult);
					return tResult;
				}
				else return false;
				}
			catch { return false; }
		}

		/// <summary>
		/// This method takes a string value representing an item name of a layout control item if
		/// one exists on the data layout control and sets it visibility returning a boolean value that 
		/// indicates if the item visibility was set. The default expression argument is used to find the
		/// parent layout control.
		/// </summary>
		/// <param name="pItemName">Name of the item to find and toggle visibility if it exists.</param>
		/// <param name="pVisible">A boolean value that represents the visibility status of the control.</param>
		/// <returns>TRUE or FALSE depending on the success of the method call.</returns>
		public static bool SetItemVisibility(string pItemName, bool pVisible)
		{
			return DataLayoutHelper.SetItemVisibility(pItemName, pVisible, DATALAYOUTCONTROLNAME);
		}

		/// <summary>
		/// This method takes a string value representing an item name of a layout control item if
		/// one exists on the data layout control and sets it visibility returning a boolean value that 
		/// indicates if the item visibility was set.
		/// </summary>
		/// <param name="pItemName">Name of the item to find and toggle visibility if it exists.</param>
		/// <param name="pVisible">A boolean value that represents the visibility status of the control.</param>
		/// <param name="pExpressionToGetDataLayoutControl">A string expression that evaluates to the Parent DataLayoutControl.</param>
		/// <returns>TRUE or FALSE depending on the success of the method call.</returns>
		public static bool SetItemVisibility(string pItemName, bool pVisible, string pExpressionToGetDataLayoutControl)
		{
			try
			{
				DataLayoutControl dataLayoutControl = DataLayoutHelper.GetDataLayoutControl(pExpressionToGetDataLayoutControl);
				if (dataLayoutControl != null)
				{
					BaseLayoutItem layoutItem = dataLayoutControl.Items.FindByName(pItemName);
					if (layoutItem != null)
					{
						// Only the Always and Never states are set here. The visible state means
						// the item is always shown.
						layoutItem.Visibility = pVisible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
						return true;
					}
					else return false;
				}
				else return false;
			}
			catch (System.Exception) { return false; }
		}

		/// <summary>
		/// This method takes a string value representing an item name of a layout control item if
		/// one exists on the data layout control and sets a property of the item returning a boolean value 
		/// that indicates if the property was set. The default expression argument is used to find the
		/// parent layout control.
		/// </summary>
		/// <param name="pItemName">Name of the item.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <param name="pPropertyValue">The property value.</param>
		/// <returns>TRUE or FALSE depending on the success of the method call.</returns>
		public static bool SetItemProperty(string pItemName, string pPropertyName, object pPropertyValue)
		{
			return DataLayoutHelper.SetItemProperty(pItemName, pPropertyName, pPropertyValue, DATALAYOUTCONTROLNAME);
		}

		/// <summary>
		/// This method takes a string value representing an item name of a layout control item if
		/// one exists on the data layout control and sets a property of the item returning a boolean value 
		/// that indicates if the property was set.
		/// </summary>
		/// <param name="pItemName">Name of the item.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <param name="pPropertyValue">The property value.</param>
		/// <param name="pExpressionToGetDataLayoutControl">The expression to get data layout control.</param>
		/// <returns></returns>
		public static bool SetItemProperty(string pItemName, string pPropertyName, object pPropertyValue, string pExpressionToGetDataLayoutControl)
		{
			try
			{
				DataLayoutControl dataLayoutControl = DataLayoutHelper.GetDataLayoutControl(pExpressionToGetDataLayoutControl);
				if (dataLayoutControl != null)
				{
					BaseLayoutItem layoutItem = dataLayoutControl.Items.FindByName(pItemName);
					if (layoutItem != null)
					{
						return DataLayoutHelper.SetObjectProperty(layoutItem, pPropertyName, pPropertyValue);
					}
					else return false;
				}
				else return false;
			}
			catch (System.Exception) { return false; }
		}

		/// <summary>
		/// This method takes an object control, a string argument representing the property name
		/// and an object array of arguments used to set the property of an object control by name.
		/// </summary>
		/// <param name="pControl">The object whose property is to be set.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <param name="pArgs">The arguments.</param>
		/// <returns>TRUE or FALSE depending on whether the call is successful.</returns>
		public static bool SetProperty(object pControl, string pPropertyName, object[] pArgs)
		{
			try
			{
				// A property is set through InvokeMember, so pArgs must match a setter's
				// signature. Any failure returns false.
				pControl.GetType().InvokeMember(pPropertyName, BindingFlags.SetProperty, null, pControl, pArgs);
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Sets the object property.
		/// </summary>
		/// <param name="pObject">The object.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <param name="pSetValue">The set value.</param>
		/// <returns></returns>
		public static bool SetObjectProperty(object pObject, string pPropertyName, object pSetValue)
		{
			try
			{
				if (pObject == null) return false;
				// The property is found by exact, case-sensitive public name. A name that does not
				// exist returns false without throwing.
				PropertyInfo prop = pObject.GetType().GetProperty(pPropertyName);
				if (prop != null)
				{
					prop.SetValue(pObject, pSetValue, null);
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Gets the property.
		/// </summary>
		/// <param name="pObject">The object.</param>
		/// <param name="pPropertyName">Name of the property.</param>
		/// <returns></returns>
		public static object GetObjectProperty(object pObject, string pPropertyName)
		{
			try
			{
				if (pObject == null) return null;
				PropertyInfo prop = pObject.GetType().GetProperty(pPropertyName);
				// A missing property makes prop null. The resulting exception is caught and
				// returns null, the same result as a property whose value is null.
				return prop.GetValue(pObject);
			}
			catch { return null; }
		}

		/// <summary>
		/// Gets the control properties.
		/// </summary>
		/// <param name="pBaseEdit">The base edit.</param>
		/// <returns></returns>
		public static object GetControlProperties(DevExpress.XtraEditors.BaseEdit pBaseEdit)
		{
			return pBaseEdit.Properties;
		}

		/// <summary>
		/// This method takes an object control, a possible object data source
		/// and two more possibly null string objects of filter and sort. The control
		/// can be a GridControl, LookUpEdit, ComboBoxEdit, TreeListLookUpEdit or one of the matching
		/// repository items. The data source should be one of the following objects:
		/// 1) A string using the ';' delimiter representing a list of the source items for the control
		/// 2) A BindingSource object that is a DataView or DataTable
		/// 3) A DataView object
		/// 4) A DataTable object
		/// If the data source is a DataView or DataTable the filter is used as is the sort if
		/// not null or empty.
		/// </summary>
		/// <param name="pControl">The control.</param>
		/// <param name="pDataSource">The Data source which can be a string, DataTable, DataView or BindingSource object.</param>
		/// <param name="pFilter">Not null or empty to use the Filter on the Data View.</param>
		/// <param name="pSort">Not null or empty to use the Sort order on the Data View.</param>
		/// <returns></returns>
		public static bool SetDataSource(object pControl, object pDataSource, string pFilter, string pSort)
		{
			try
			{
				if (pDataSource != null) 
				{
					object tDataSource = pDataSource;
					object result = null;
					if (tDataSource is string)
					{
						// A string source is parsed with ';' as the separator. Combo box controls
						// receive the parsed result only when it is a string array, because of the
						// as cast below.
						result = GeneralUtil.GetMultiColumnControlSource(pDataSource.ToString(), ";");
					}
					else
					{
						// For a BindingSource, its SyncRoot is used and then tested as a DataView
						// or DataTable. Any other underlying object leaves result null, and the
						// control's data source is cleared.
						if (tDataSource is BindingSource) tDataSource = ((BindingSource)tDataSource).SyncRoot;
						if (tDataSource is DataView) result = (DataView)tDataSource;
							else if (tDataSource is DataTable) result = new DataView((DataTable)tDataSource);
						if (result is DataView) 
						{
							if (!string.IsNullOrEmpty(pFilter)) ((DataView)result).RowFilter = pFilter;
							if (!string.IsNullOrEmpty(pSort)) ((DataView)result).Sort = pSort;
						}
					}
					// These are independent if statements and not an else chain, so a control that
					// matches none of them is left untouched and the method still returns true.
					if (pControl is DevExpress.XtraEditors.LookUpEdit) ((DevExpress.XtraEditors.LookUpEdit)pControl).Properties.DataSource = result;
					if (pControl is DevExpress.XtraEditors.ComboBoxEdit) 
					{
						((DevExpress.XtraEditors.ComboBoxEdit)pControl).Properties.Items.Clear();
						((DevExpress.XtraEditors.ComboBoxEdit)pControl).Properties.Items.AddRange(result as string[]);
					}
					if (pControl is RepositoryItemComboBox) 
					{
						((RepositoryItemComboBox)pControl).Items.Clear();
						((RepositoryItemComboBox)pControl).Items.AddRange(result as string[]);
					}
					if (pControl is RepositoryItemLookUpEdit) ((RepositoryItemLookUpEdit)pControl).DataSource = result;
					if (pControl is DevExpress.XtraEditors.TreeListLookUpEdit) ((DevExpress.XtraEditors.TreeListLookUpEdit)pControl).Properties.DataSource = result;
					if (pControl is RepositoryItemTreeListLookUpEdit) ((RepositoryItemTreeListLookUpEdit)pControl).DataSource = result;
					if (pControl is GridControl) ((GridControl)pControl).DataSource = result;
					// True here means only that a non-null source was processed. It does not mean
					// that any control accepted the source.
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// The set data source method with three arguments. Set the first argument
		/// to an edit control that is an instance of RepositoryItemCheckedComboBoxEdit. 
		/// The second argument can be a DataTable or DataView object whose first column is used.
		/// Set the pFilter argument if there is a need to dynamically filter the source data.
		/// For example if the data source consists of different objects that apply to different
		/// types of columns in the grid you may only want the applicable dates to be loaded.
		/// </summary>
		/// <param name="pEdit">The Repository item used as an in-cell editor for CheckedComboBox control in the GridControl.</param>
		/// <param name="pDataSource">The data source whose type must be DataTable or DataView.</param>
		/// <param name="pFilter">The string filter.</param>
		/// <returns></returns>
		public static bool SetDataSource(RepositoryItemCheckedComboBoxEdit pEdit, object pDataSource, string pFilter)
		{
			try
			{
				if (pDataSource != null && pEdit != null)
				{
					// The filter goes to DataTable.Select, so an empty filter returns all rows.
					// Only the first column of each row is kept, as an object array.
					if (pDataSource is DataTable) pEdit.DataSource = ((DataTable)pDataSource).Select(pFilter).Select(v => v[0]).ToArray();
						else if (pDataSource is DataView) pEdit.DataSource = ((DataView)pDataSource).ToTable().Select(pFilter).Select(v => v[0]).ToArray();
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// The set data source method with three arguments. Set the first argument
		/// to an edit control that is an instance of CheckedComboBoxEdit. The second argument
		/// can be a DataTable or DataView object whose first column is used.
		/// </summary>
		/// <param name="pEdit">The CheckedComboBox control.</param>
		/// <param name="pDataSource">The data source whose type must be DataTable or DataView.</param>
		/// <param name="pFilter">The string filter.</param>
		/// <returns></returns>
		public static bool SetDataSource(CheckedComboBoxEdit pEdit, object pDataSource, string pFilter)
		{
			try
			{
				if (pDataSource != null && pEdit != null)
				{
					if (pDataSource is DataTable) pEdit.Properties.DataSource = ((DataTable)pDataSource).Select(pFilter).Select(v => v[0]).ToArray();
						else if (pDataSource is DataView) pEdit.Properties.DataSource = ((DataView)pDataSource).ToTable().Select(pFilter).Select(v => v[0]).ToArray();
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method uses a DataView, a Filter string a sort string and ColumnName string to set
		/// the data source of the itemstring list of the supplied pComboBoxEdit.
		/// </summary>
		/// <param name="pComboBoxEdit">The combo box edit.</param>
		/// <param name="pDataSource">The data source.</param>
		/// <param name="pFilter">The filter.</param>
		/// <param name="pSort">The sort.</param>
		/// <param name="pColumnName">Name of the column.</param>
		/// <returns></returns>
		public static bool SetDataSource(ComboBoxEdit pComboBoxEdit, object pDataSource, string pFilter, string pSort, string pColumnName)
		{
			try
			{
				// An invisible combo box is left unchanged and the method returns false. Data
				// sources other than a DataView or DataTable leave result null and fail in the
				// catch block.
				if (pDataSource != null && pComboBoxEdit.Visible) 
				{
					DataView result = null;
					if (pDataSource is DataView) result = (DataView)pDataSource;
						else if (pDataSource is DataTable) result = new DataView((DataTable)pDataSource);
					if (!string.IsNullOrEmpty(pFilter)) result.RowFilter = pFilter;
					if (!string.IsNullOrEmpty(pSort)) result.Sort = pSort;
					pComboBoxEdit.Properties.Items.Clear();
					// Each item is the value of the named column, in the view's sort order. A
					// missing column ends in the catch block after the item list has already been
					// cleared.
					foreach (DataRowView row in result) pComboBoxEdit.Properties.Items.Add(row[pColumnName]);
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method uses a List<![CDATA[<string>]]> object as a source for the control's list of items.
		/// </summary> 
		/// <param name="pComboBoxEdit">The combo box edit.</param>
		/// <param name="pListData">The list data.</param>
		/// <returns></returns>
		public static bool SetDataSource(ComboBoxEdit pComboBoxEdit, List<string> pListData)
		{
			try
			{
				if (pListData != null) 
				{
					// The existing items are always replaced, never merged. An empty list leaves
					// the combo box with no items.
					pComboBoxEdit.Properties.Items.Clear();
					foreach (string o in pListData) pComboBoxEdit.Properties.Items.Add(o);
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method uses a List<![CDATA[<string>]]> object as a source for the control's list of items.
		/// </summary>
		/// <param name="pComboBoxEdit">The combo box edit.</param>
		/// <param name="pListData">The list data.</param>
		/// <returns></returns>
		public static bool SetDataSource(RepositoryItemComboBox pComboBoxEdit, List<string> pListData)
		{
			try
			{
				if (pListData != null)
				{
					pComboBoxEdit.Items.Clear();
					foreach (string o in pListData) pComboBoxEdit.Items.Add(o);
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method takes a control and a SerializedString value representing
		/// an appearance generated using the GeneralUtil.GetSerializedStringFromAppearance() static method. If
		/// the edit control is a valid supported (BaseEdit or SimpleButton) then the Appearance will update to render the 
		/// format described by the supplied SerializedString value which can be thought of as encoded appearance.
		/// </summary>
		/// <param name="pControl">The control whose Appearance will be adjusted.</param>
		/// <param name="pCodedAppearance">The coded appearance.</param>
		/// <returns></returns>
		public static bool SetAppearanceFromString(object pControl, string pCodedAppearance)
		{
			if (pControl is BaseEdit)
			{
				BaseEdit baseEditControl = (BaseEdit)pControl;
				baseEditControl.Properties.Appearance.Assign(GeneralUtil.GetAppearanceFromSerializedString(pCodedAppearance, baseEditControl.Font));
				return true;
			}
			else if (pControl is SimpleButton)
			{
				SimpleButton simpleButtonControl = (SimpleButton)pControl;
				simpleButtonControl.Appearance.Assign(GeneralUtil.GetAppearanceFromSerializedString(pCodedAppearance, simpleButtonControl.Font));
				return true;
			}
			else return false;
		}

		/// <summary>
		/// This method is used to get the value of a control argument, pBaseEditControl, 
		/// and takes an optional argument of pFieldIndexOrName which is relevant in the following 
		/// case alone. For LookUpEdit controls the EditValue returns the Index key field of the datasource
		/// bound to the LookUpEdit. To alternatively access one of the values in the selected data row
		/// of the LookUpEdit control, simply supply a zero based integer value as the pFieldIndexOrName.
		/// If the argument supplied is not an integer value the field with this value as a field name
		/// is returned instead.
		/// </summary>
		/// <param name="pBaseEditControl">The control whose value is to be returned.</param>
		/// <param name="pFieldIndexOrName">In the case of LookUpEdits only a field index or field name for the LookUpEdit view argument to return a field instead of the key field.</param>
		/// <returns></returns>
		public static object GetControlValue(BaseEdit pBaseEditControl, object pFieldIndexOrName)
		{
			try
			{
				if (pBaseEditControl is DevExpress.XtraEditors.LookUpEdit)
				{
					if (pFieldIndexOrName != null)
					{
						DevExpress.XtraEditors.LookUpEdit lookUpControl = (DevExpress.XtraEditors.LookUpEdit)pBaseEditControl;
						// This assumes the lookup's data source yields DataRowView rows. Any other
						// row type, or no selected row, ends in the catch block and returns null.
						DataRowView dataView = ((DataRowView)lookUpControl.GetSelectedDataRow());
						// A value that converts to an integer of 0 or more is used as a column
						// index. Anything else, including a negative number, is used as a column
						// name. For example, "2" reads the third field, and "Code" reads the field
						// named Code.
						int tFieldIndex = GeneralUtil.SafeConvertToInt(pFieldIndexOrName, -1);
						if (tFieldIndex > -1) return dataView[tFieldIndex];
							else return dataView[pFieldIndexOrName.ToString()];
					}
					else return pBaseEditControl.EditValue;
				}
				else return pBaseEditControl.EditValue;
			}
			catch (System.Exception err)
			{
				string errParam = "";
				if (pFieldIndexOrName == null) errParam = "pFieldIndexOrName = null";
				else errParam = pFieldIndexOrName.ToString();
				// The log text names the field index or name that was requested, not the control.
				Log.AddLogMessage("", LogInfoType.Error, "Error in GetControlValue when getting value for control: " + errParam + ". Trace: " + GeneralUtil.GetCustomExceptionMessage(err));
				return null;
			}
		}

		/// <summary>
		/// This method exports the supplied charts, grid views, tree lists and dashboards to a PowerPoint
		/// presentation, one slide per object, fitting each object into the supplied target area.
		/// </summary>
		/// <param name="pObjects">The objects to be exported to PowerPoint.</param>
		/// <param name="pTemplateSuffix">The suffix mid-string of the template file name as it appears in the program subdirectory Templates/System as ProteusPowerPointTemplate[suffix].pptx, or a full template path. Note that the template must be saved with new XML format as opposed to legacy power point files.</param>
		/// <param name="pUL_X">The upper left x position of the items to be moved to Power Point.</param>
		/// <param name="pUL_Y">The upper left y position of the items to be moved to Power Point.</param>
		/// <param name="pBR_X">The bottom right x position of the items to be moved into Power Point..</param>
		/// <param name="pBR_Y">The bottom right y position of the items to be moved into Power Point.</param>
		/// <returns></returns>
		public static int ObjectsToPowerPoint(
			object[] pObjects,
			string pTemplateSuffix,
			int pUL_X,
			int pUL_Y,
			int pBR_X,
			int pBR_Y)
		{
			return ObjectsToPowerPoint(
				pObjects,
				pTemplateSuffix,
				pUL_X,
				pUL_Y,
				pBR_X,
				pBR_Y,
				""
			); // Do not save to a path

		}

		/// <summary>
		/// This method exports the supplied charts, grid views, tree lists and dashboards to a PowerPoint
		/// presentation, one slide per object, fitting each object into the supplied target area.
		/// </summary>
		/// <param name="pObjects">The objects to be exported to PowerPoint.</param>
		/// <param name="pTemplateSuffix">The suffix mid-string of the template file name as it appears in the program subdirectory Templates/System as ProteusPowerPointTemplate[suffix].pptx, or a full template path. Note that the template must be saved with new XML format as opposed to legacy power point files.</param>
		/// <param name="pUL_X">The upper left x position of the items to be moved to Power Point.</param>
		/// <param name="pUL_Y">The upper left y position of the items to be moved to Power Point.</param>
		/// <param name="pBR_X">The bottom right x position of the items to be moved into Power Point..</param>
		/// <param name="pBR_Y">The bottom right y position of the items to be moved into Power Point.</param>
		/// <param name="pSavePath">The save path.</param>
		/// <returns>
		/// Returns -1 if the there was an error and number of objects exported if the method executes successfully.
		/// </returns>
		public static int ObjectsToPowerPoint( 
			object[] pObjects, 
			string pTemplateSuffix, 
			int pUL_X, 
			int pUL_Y, 
			int pBR_X, 
			int pBR_Y,
			string pSavePath)
		{
			int tCount = 0;
			// The previous cursor is kept so that the finally block can restore it whether the
			// export succeeds or fails.
			Cursor tCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int tAreaWidth = Math.Abs(pBR_X - pUL_X);
				int tAreaHeight = Math.Abs(pBR_Y - pUL_Y);
				// The aspect ratio of the target area decides whether each object is fitted by
				// width or by height. A zero height gives an infinite or NaN ratio, because
				// floating point division does not throw.
				double targetAreaRatio = ((double)tAreaWidth / (double)tAreaHeight);

				// Create a PowerPointHelper object
				PowerPointHelper tPowerPointHelper = new PowerPointHelper(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
				string tTemplateName = "";
				// A suffix that contains a backslash is taken as a full template path. Otherwise
				// the name is built under the repository's Templates\System folder.
				if (pTemplateSuffix.Contains("\\")) tTemplateName = pTemplateSuffix;
					else tTemplateName = Configuration.Repository.Current.RepositoryPath + string.Format(@"\Templates\System\ProteusPowerPointTemplate{0}.pptx", pTemplateSuffix);
				// When the template file does not exist, a blank presentation is created instead
				// of failing.
				if (System.IO.File.Exists(tTemplateName)) tPowerPointHelper.CreatePresentation(tTemplateName);
					else tPowerPointHelper.CreatePresentation();

				// Save as a file in pSavePath if its not empty
				try 
				{
					// When a save path is given, the presentation is saved once right after it is
					// created, before any slides are added. A failure here only shows a message,
					// and the export continues.
					if (!string.IsNullOrEmpty(pSavePath)) tPowerPointHelper.SavePresentation(pSavePath);
				}
				catch 
				{
					MessageBox.Show("Error when saving presentation to file: " + pSavePath, "Save error");
				}

				// Loop through an add each image one at a time
				foreach (object item in pObjects)
				{
					string tGridName = "";
					string tImagePath = "";
					double tImageRatio = 0;
					if (item is QSGraphControl) 
					{
						// A new GUID in each temporary file name keeps names unique, so several
						// objects in one export never overwrite each other's files.
						tImagePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Proteus_Temp_ImageExport_{0}.png", Guid.NewGuid().ToString()));
						QSGraphControl gridControl = (QSGraphControl)item;
						Image tImage = GeneralUtil.ImageFromChart(gridControl.ChartControl, tImagePath);	// Save a copy to a temporary file on the disk
						tImageRatio = ((double)tImage.Width / (double)tImage.Height);
						tGridName = ((Control)gridControl).Name;
					}
					else if (item is GridView)
					{
						tImagePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Proteus_Temp_GridExport_{0}.xlsx", Guid.NewGuid().ToString()));
						GridView gridView = (GridView)item;
						// WYSIWYG export is set on the global DevExpress export settings, not per
						// call, so it stays in effect for later exports elsewhere in the
						// application.
						DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
						gridView.ExportToXlsx(tImagePath);	// Save a copy to a temporary file on the disk
						// For grids and tree lists, the on-screen size of the control gives the
						// aspect ratio, since the exported xlsx file has no pixel size.
						tImageRatio = ((double)(gridView.GridControl).Width / (double)(gridView.GridControl).Height);
						tGridName = (gridView.GridControl).Name.Replace(" ", "_");
					}
					else if (item is QSTreeListControl)
					{
						tImagePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Proteus_Temp_TreeListExport_{0}.xlsx", Guid.NewGuid().ToString()));
						QSTreeListControl treeListControl = (QSTreeListControl)item;
						DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
						treeListControl.TreeListControl.ExportToXlsx(tImagePath);	// Save a copy to a temporary file on the disk
						tImageRatio = ((double)treeListControl.TreeListControl.Width / (double)treeListControl.TreeListControl.Height);
						tGridName = ((Control)treeListControl).Name.Replace(" ", "_");
					}
					else if (item is QSDashboardControl)
					{
						tImagePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Proteus_Temp_DashboardExport_{0}.png", Guid.NewGuid().ToString()));
						QSDashboardControl dashboardViewer = (QSDashboardControl)item;
						// A dashboard is drawn to a bitmap saved at tImagePath, which ends in .png
						// and so takes the picture path.
						using (Bitmap tBitmap = new Bitmap(((Control)dashboardViewer).Width, ((Control)dashboardViewer).Height))
						{
							((Control)dashboardViewer).DrawToBitmap(tBitmap, new Rectangle(0, 0, tBitmap.Width, tBitmap.Height));
							tBitmap.Save(tImagePath, System.Drawing.Imaging.ImageFormat.Png);	// Save a copy to a temporary file on the disk
						}
						Graphics graphics = dashboardViewer.CreateGraphics();
						tImageRatio = graphics.VisibleClipBounds.Width / graphics.VisibleClipBounds.Height;
						tGridName = ((Control)dashboardViewer).Name.Replace(" ", "_");
					}

					// Get the gridslide or create a new gridslide
					object slide = tPowerPointHelper.GetSlide(tGridName);

					// Add image to the slide
					object pres = null;
					object slidesx = OfficeLateBindingHelper.GetProperty(slide, "Shapes");
					int targetImageWidth = 0;
					int targetImageHeight = 0;
					int targetImageUpperLeftX = 0;
					int targetImageUpperLeftY = 0;
					// An image that is wider than the area, in proportion, fills the area's width
					// and is centred vertically. For example, an area of 800x400 has a ratio of
					// 2.0. An image with a ratio of 4.0 gets width 800 and height 200, and its top
					// is moved down by (400-200)/2 = 100.
					if (tImageRatio > targetAreaRatio)
					{
						// Fit to targetArea width
						targetImageWidth = tAreaWidth;
						targetImageHeight = (int)(targetImageWidth / tImageRatio);
						targetImageUpperLeftX = pUL_X;
						// Integer division is used here, so the centring offset rounds down by up
						// to half a point.
						targetImageUpperLeftY = pUL_Y + (Math.Abs(targetImageHeight - tAreaHeight) / 2);
					}
					else 
					{
						// Fit to targetArea height
						targetImageHeight = tAreaHeight;
						// An image that is taller than the area, in proportion, fills the area's
						// height and is centred horizontally. For example, an area of 800x400 and
						// an image with a ratio of 1.0 gives 400x400, and its left edge is moved
						// right by (800-400)/2 = 200.
						targetImageWidth = (int)(targetImageHeight * tImageRatio);
						targetImageUpperLeftX = pUL_X + (Math.Abs(targetImageWidth - tAreaWidth) / 2);
						targetImageUpperLeftY = pUL_Y;
					}
					// The file extension chosen by the branches above decides the shape type. Grid
					// and tree list exports go in as embedded OLE spreadsheet objects, and images
					// go in as pictures.
					if (tImagePath.EndsWith(".xlsx"))
					{
						pres = OfficeLateBindingHelper.InvokeMethod(
							slidesx,
							"AddOLEObject",
							new object[] { 
								targetImageUpperLeftX,							// [OPTIONAL] Upper Left X
								targetImageUpperLeftY,							// [OPTIONAL] Upper Left Y
								targetImageWidth,								// [OPTIONAL] Width
								targetImageHeight,								// [OPTIONAL] Height
								null,											// [OPTIONAL] Class Type
								tImagePath,										// [OPTIONAL] File Name
								false,											// [OPTIONAL] Display as Icon
								"",												// [OPTIONAL] IconFileName
								0,												// [OPTIONAL] IconIndex
								"",												// [OPTIONAL] IconLabel
								0												// [OPTIONAL] Link
								}
						);
					}
					else
					{
						// [object Shapes].AddPicture(FileName, LinkToFile, SaveWithDocument, Left, Top, Width, Height)
						pres = OfficeLateBindingHelper.InvokeMethod(
							slidesx,
							"AddPicture", 
							new object[] { 
								tImagePath,										// FileName
								true,											// Linktofile
								true,											// SaveWithDocument
								targetImageUpperLeftX,							// Left
								targetImageUpperLeftY,							// Top
								targetImageWidth,								// Width
								targetImageHeight								// Height
								}
						);
					}
					// The count rises for every item in pObjects, including items that matched
					// none of the handled types.
					tCount++;;
				}

				// Save the file and open
				tPowerPointHelper.SavePresentation("");
				tPowerPointHelper.ShowPowerPoint("Proteus PowerPoint Export");
			}
			catch { tCount = -1; }
			finally { Cursor.Current = tCursor; }
			// This returns -1 when any step inside the outer try fails, including a failure
			// partway through the items. Otherwise it returns the number of items looped over.
			return tCount;
		}

		/// <summary>
		/// This method provides the user an input control to type an arbitrary input string to be the pDefaultValue
		/// when the method is first called. The pPromptText is the text label on the input form while the pCaption
		/// is actually the heading banner bar title text of the input dialog. If the user enters any text and presses
		/// OK the method returns the string value the user entered. If the user clicks cancel the method returns
		/// DialogResult.Cancel. There is no variable or expression function evaluator on the input control if
		/// the function caller intends to use the output as an input expression object.
		/// </summary>
		/// <param name="pPromptText">The text to prompt the user (the label of the control).</param>
		/// <param name="pCaption">Caption of the input form</param>
		/// <param name="pDefaultValue">The default text value shown when the form opens.</param>
		/// <returns>A string value of the user input or DialogResult.Cancel.</returns>
		public static object InputBox(string pPromptText, string pCaption, string pDefaultValue)
		{
			string tResult = pDefaultValue;
			DialogResult result = Input.InputBox(pCaption, pPromptText, ref tResult);
			// Cancel is returned as a DialogResult and not as a string, so callers can tell it
			// apart from entered text, even empty text.
			if (result == DialogResult.Cancel) return DialogResult.Cancel;
				else return tResult;
		}

		/// <summary>
		/// This method takes four object argument values as inputs and passes the arguments along to the
		/// QSItemSelector static EditValue() method call. The object does not return a new control value if
		/// the user clicks cancel. If the user enters a valid data object argument this method will return
		/// the object value selected. Since the Editor Type is actually evaluated using the modal form the
		/// the return type of the objects is naturally defined by the pEditorType and the object types of 
		/// the array of objects passed in the pDataSource argument.
		/// </summary>
		/// <param name="pEditorType">
		/// Editor Type string which must include the name of the editor type (See Editor Type Constant). The
		/// string value may also include >A; 640, 480>x; 250, 300
		/// such that its value would be evaluated to "PropertyGridSelector>A; 640, 480>x; 250, 300". The
		/// first digits represent the default form size and the trailing digits represent the position of
		/// the point on the form in percent relative to the form height and width that the cursor focuses.
		/// </param>
		/// <param name="pDataSource">The datasource object array that can be evaluated to a control value of its editor type.</param>
		/// <param name="pCaption">The form caption of the selector form.</param>
		/// <param name="pDefaultValue">The original default value that selector will show when first opened.</param>
		/// <returns>An object value of one of the specified data sources (or DialogResult.Cancel if the user cancelled the dialog).</returns>
		public static object SelectItem(string pEditorType, object[] pDataSource, string pCaption, object pDefaultValue)
		{
			object result = null;
			// Any dialog result other than OK is reported as Cancel, and whatever was written to
			// result is discarded.
			if (QSItemSelector.EditValue(pEditorType, pDataSource, pCaption, pDefaultValue, ref result) == DialogResult.OK) return result;
				else return DialogResult.Cancel;
		}

		/// <summary>
		/// This method takes six object arguments to draw a grid control on a modal grid form to present the user with
		/// the grid display data intended and allow the user to make a select on a row and click okay returning the value
		/// in the ValueMember field.
		/// </summary>
		/// <param name="pDataSource">The data source from which the object will source its data.</param>
		/// <param name="pCaption">The title of the grid viewer form.</param>
		/// <param name="pColumnNamesAndWidths">The column names and widths this is two lists the column header text and then column width each delimited by '|'.</param>
		/// <param name="pFormWidth">Initial form width.</param>
		/// <param name="pFormHeight">Initial form height.</param>
		/// <param name="pLayoutFileName">The full path of the file name from which a layout can be loaded if not empty.</param>
		/// <returns>Returns a string value of the selected ValueMember or else DialogResult.Cancel if the user cancels.</returns>
		public static object GridViewer(object pDataSource, string pCaption, string pColumnNamesAndWidths, int pFormWidth, int pFormHeight, string pLayoutFileName)
		{
			return QSGridViewer.ShowGridList(pDataSource, pCaption, pColumnNamesAndWidths, pFormWidth, pFormHeight, pLayoutFileName);
		}

		/// <summary>
		/// This method takes seven object arguments to draw a grid control on a modal grid form to present the user with
		/// the grid display data intended and allow the user to make a select on a row and click okay returning the value
		/// in the ValueMember field.
		/// </summary>
		/// <param name="pDataSource">The data source from which the object will source its data.</param>
		/// <param name="pCaption">The title of the grid viewer form.</param>
		/// <param name="pColumnNamesAndWidths">The column names and widths this is two lists the column header text and then column width each delimited by '|'.</param>
		/// <param name="pFormWidth">Initial form width.</param>
		/// <param name="pFormHeight">Initial form height.</param>
		/// <param name="pLayoutFileName">The full path of the file name from which a layout can be loaded if not empty.</param>
		/// <param name="pReturnValueFromField">The field name to return in the user selects an item and clicks ok.</param>
		/// <returns>Returns a string value of the selected ValueMember or else DialogResult.Cancel if the user cancels.</returns>
		public static object GridViewer(
			object pDataSource,
			string pCaption,
			string pColumnNamesAndWidths,
			int pFormWidth,
			int pFormHeight,
			string pLayoutFileName,
			string pReturnValueFromField)
		{
			return QSGridViewer.ShowGridList(pDataSource, pCaption, pColumnNamesAndWidths, pFormWidth, pFormHeight, pLayoutFileName, pReturnValueFromField);
		}

		/// <summary>
		/// This method takes a LookUpEdit control as its first argument, a string value pColumnName as its second argument
		/// representing a valid column on the lookup edits DataSource. The third argument pColumnValue is the value
		/// to look for in the referenced column. The method does the following:
		/// 	1) Store the Display Member when the method first called in a temporary string object
		/// 	2) Set the display member to pColumnName and the text of the LookUpEdit to pColumnValue, which
		///		selects the item whose pColumnName column matches pColumnValue.
		///	3)	Restore the original display member and refresh the edit value.
		/// </summary>
		/// <param name="pLookupEdit">The LookUpEdit control.</param>
		/// <param name="pColumnName">The name of the column used to find the item.</param>
		/// <param name="pColumnValue">The value of the column referenced by pColumnName.</param>
		public static void SelectItemInLookupEditFromColumnValue(LookUpEdit pLookupEdit, string pColumnName, string pColumnValue)
		{

			// 1) Store the Display Member when the method first called in a temporary string object
			string tTempDisplayMember = pLookupEdit.Properties.DisplayMember;
			
			// 2) Set the display member to pColumnName and select the item through its text
			pLookupEdit.Properties.DisplayMember = pColumnName;
			// Assigning Text while DisplayMember points at pColumnName makes the editor search
			// that column. The order matters: restoring DisplayMember before this line would
			// search the original display column.
			pLookupEdit.Text = pColumnValue;

			// 3) Restore the original display member and refresh the edit value
			pLookupEdit.Properties.DisplayMember = tTempDisplayMember;
			// The edit value is refreshed after the original DisplayMember is restored, so the
			// display shows the original column for the row that was found.
			pLookupEdit.RefreshEditValue();
		}

		/// <summary>
		/// This method shows the control formatting dialog initialized with the appearance of the supplied edit
		/// control (or a default appearance) and returns the serialized appearance chosen by the user.
		/// </summary>
		/// <param name="pEditControl">The edit control.</param>
		/// <returns>A string object representing the serialized version of the appearance; the initial value if the user cancelled the dialog.</returns>
		public static string GetSerializedAppearanceFromDialog(BaseEdit pEditControl)
		{
			try
			{
                string result = "§Black§§§10§Arial"; // Form will default to having these settings. Otherwise the form should overwrite with current setting information.
                if (pEditControl != null) result = GeneralUtil.GetSerializedStringFromAppearance(pEditControl.Properties.Appearance);	// Use the current value passed as the argument.
                QSControlFormatting formatter = new QSControlFormatting();
                formatter.SetControlValues(result);
                DialogResult dlgResult = formatter.ShowDialog();
                // A cancelled dialog keeps the initial string, so the caller reapplies the
                // control's current appearance or the default.
                if (dlgResult == DialogResult.OK)
                {
                    result = formatter.GetFormatDefString();
                }
                return result;
			}
			catch
			{
				// An empty string is returned on any error, unlike a cancelled dialog, which
				// returns the initial value.
				return "";
			}
		}

		/// <summary>
		/// This method takes a SerializedAppearance string argument and sets the Appearance of the
		/// applicable control argument, pEditControl, using the Serialized String argument. In one
		/// mode of execution this method will call the pop up dialog which will populate the form with
		/// the current appearance settings of the BaseEdit argument (or default). If the user changes
		/// any of these settings and clicks OK the pEditControl Appearance will be updated as specified.
		/// </summary>
		/// <param name="pEditControl">The base edit control whose appearance will be changed.</param>
		/// <param name="pSerializedAppearance">The serialized appearance or 'Dialog' to use the formatting dialog.</param>
		/// <returns>Returns TRUE or FALSE depending on the success of the method.</returns>
		public static bool SetBaseEditAppearanceFromSerializedString(BaseEdit pEditControl, string pSerializedAppearance)
		{
			try
			{
				string tPaserializedAppearance = pSerializedAppearance;
				// The literal "dialog", in any case, opens the formatting dialog instead of being
				// parsed as an appearance.
				if (tPaserializedAppearance.ToUpper() == "DIALOG") tPaserializedAppearance = DataLayoutHelper.GetSerializedAppearanceFromDialog(pEditControl);
				pEditControl.Properties.Appearance.Assign(GeneralUtil.GetAppearanceFromSerializedString(tPaserializedAppearance, pEditControl.Font));
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method takes a SerializedAppearance string argument and sets the Appearance of the
		/// applicable control argument, pLabelControl, using the Serialized String argument.
		/// </summary>
		/// <param name="pLabelControl">The label control.</param>
		/// <param name="pSerializedAppearance">The serialized appearance.</param>
		/// <returns></returns>
		public static bool SetLabelAppearanceFromSerializedString(LabelControl pLabelControl, string pSerializedAppearance)
		{
			try
			{
				pLabelControl.Appearance.Assign(GeneralUtil.GetAppearanceFromSerializedString(pSerializedAppearance, pLabelControl.Font));
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// This method takes a LabelControl argument control, pLabel as its sole argument. If the label is not null
		/// the method outputs the serialized string representation of the Appearance of the LabelControl and returns
		/// the string from the method. This value can then be used with the SetLabelAppearanceFromSerializedString
		/// method to set another label, for example, in sync with the format specifications of the argument label.
		/// </summary>
		/// <param name="pLabel">The label whose appearance may be copied to another label.</param>
		/// <returns>The serialized string representing the Appearance object of the label.</returns>
		public static string GetSerializedStringFromLabelAppearance(LabelControl pLabel)
		{
			try
			{
				return GeneralUtil.GetSerializedStringFromAppearance(pLabel.Appearance);
			}
			catch { return ""; }
		}

		/// <summary>
		/// This method takes a GridView argument and a string argument naming a grid column. The method 
		/// will use the object value of the third object argument pSetColumnValue to update the selected rows of
		/// the grid in the column named by the text argument pColumnName.
		/// </summary>
		/// <param name="pGridView">The grid view whose selected rows and column may be updated.</param>
		/// <param name="pColumnName">The column name.</param>
		/// <param name="pSetColumnValue">The object value used in the update.</param>
		public static bool SetGridColumnValuesForSelectedRows(GridView pGridView, string pColumnName, object pSetColumnValue)
		{
			try
			{
				// The rows are taken from the current selection, so with no selection nothing
				// changes and the method still returns true.
				foreach(int row in pGridView.GetSelectedRows())
				{
					// The column is addressed by its field name. A failure partway through leaves
					// the earlier rows already updated and returns false.
					pGridView.SetRowCellValue(row, pColumnName, pSetColumnValue);
				}
				return true;
			}
			catch { return false; }
		}

		public static bool SetColorPickersFromLabelAppearance(LabelControl pLabel, ColorEdit pColorEdit_F, ColorEdit pColorEdit_B)
		{
			try
			{
				// Only the fore and back colors are copied. Fonts and other appearance settings
				// are ignored.
				pColorEdit_F.Color = pLabel.Appearance.ForeColor;
				pColorEdit_B.Color = pLabel.Appearance.BackColor;
				return true;
			}
			catch { return false; }
		}

		public static bool SetGridViewProperty_OptionSelection(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				// This always returns true when pGridView is not null, because SetObjectProperty
				// reports failure through its return value and not by throwing.
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsSelection, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionSelection(GridView pGridView, string pPropertyName)
		{
			try 
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsSelection, pPropertyName);
			}
			catch { return null; }
		}

		public static bool SetGridViewProperty_OptionView(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsView, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionView(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsView, pPropertyName);
			}
			catch { return null; }
		}

		public static bool SetGridViewProperty_OptionFilter(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsFilter, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionFilter(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsFilter, pPropertyName);
			}
			catch { return null; }
		}
 
		public static bool SetGridViewProperty_OptionFind(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsFind, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionFind(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsFind, pPropertyName);
			}
			catch { return null; }
		}

		public static bool SetGridViewProperty_OptionBehavior(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsBehavior, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionBehavior(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsBehavior, pPropertyName);
			}
			catch { return null; }
		}


		public static bool SetGridViewProperty_OptionClipboard(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsClipboard, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionClipboard(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsClipboard, pPropertyName);
			}
			catch { return null; }
		}

		public static bool SetGridViewProperty_OptionsDetail(GridView pGridView, string pPropertyName, object pSetValue)
		{
			try
			{
				DataLayoutHelper.SetObjectProperty(pGridView.OptionsDetail, pPropertyName, pSetValue);
				return true;
			}
			catch { return false; }
		}

		public static object GetGridViewProperty_OptionsDetail(GridView pGridView, string pPropertyName)
		{
			try
			{
				return DataLayoutHelper.GetObjectProperty(pGridView.OptionsDetail, pPropertyName);
			}
			catch { return null; }
		}

		/// <summary>
		/// This method takes a string argument pLogMessageText and appends it to the Proteus Applications global
		/// log view. The two other arguments are set to Expression and Splash and are not considered important
		/// for this method. The result is that a Splash popup will appear along with a message in the log control
		/// with the type Expression and the Log message.
		/// </summary>
		/// <param name="pLogMessageText">The log message text to appear no the log control and as a popup in the bottom right hand side of the form.</param>
		/// <returns></returns>
		public static bool SetLogMessage(string pLogMessageText)
		{
			return DataLayoutHelper.SetLogMessage(pLogMessageText, "Expression", "SPLASH");
		}

		/// <summary>
		/// This method takes a string argument pLogMessageText and appends it to the Proteus Applications global
		/// log view.
		/// </summary>
		/// <param name="pLogMessageText">The log message text to appear no the log control and as a popup in the bottom right hand side of the form.</param>
		/// <param name="pSourceText">The source text that appears in the source column of the log control.</param>
		/// <param name="pLogInfoType">The information type which must be a valid definition of the BRAVEBEX.QA.LogInfoType enumeration.</param>
		/// <returns></returns>
		public static bool SetLogMessage(string pLogMessageText, string pSourceText, string pLogInfoType)
		{
			try
			{
				// The type name is parsed without regard to case, so "splash" and "SPLASH" are the
				// same. A name that is not defined is logged as an error, and the method returns
				// false.
				QA.Log.AddLogMessage(pSourceText, (LogInfoType)Enum.Parse(typeof(LogInfoType), pLogInfoType, true), pLogMessageText);
				return true;
			}
			catch (System.Exception err)
			{
				// The parse failure is logged as its own error entry, so the original message is
				// not logged.
				QA.Log.AddLogMessage(LogInfoType.Error, "Error in SetLogMessage()", err);
				return false;
			}
		}

		/// <summary>
		/// This method enables a Foreach processing mode of the Grid Controls underlying dataview. Each row passing
		/// the mode check is used to format the expression text which is then evaluated or written to a file.
		/// </summary>
		/// <param name="pGridView">The name of the grid view to be as the source or target.</param>
		/// <param name="pExpressionTextFormatString">The expression text format string.</param>
		/// <param name="pMode">The filter mode such as filter, selected, visible, or all.</param>
		/// <param name="pLeftWrapper">The Left Wrapper to be replaced with '{' in the format string (default '[').</param>
		/// <param name="pRightWrapper">The Right Wrapper to be replaced with '}' in the format string (default ']').</param>
		/// <param name="pWriteExpressionsToThisFile">The write expressions to this file.</param>
		/// <returns></returns>
		public static int EvaluateForeachRowInGridView(
			GridView pGridView,
			string pExpressionTextFormatString,
			string pMode,
			string pLeftWrapper,
			string pRightWrapper,
			string pWriteExpressionsToThisFile)
		{
			GridView gridView = pGridView;
			Cursor tCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			string tExpr = "";
			string tLeftWrapper = pLeftWrapper;
			if (string.IsNullOrEmpty(tLeftWrapper)) tLeftWrapper = "[";
			string tRightWrapper = pRightWrapper;
			if (string.IsNullOrEmpty(tRightWrapper)) tRightWrapper = "]";
			try
			{
				if (!string.IsNullOrEmpty(pWriteExpressionsToThisFile))
				{
					// The target file is cleared once before the loop, because each row appends a
					// line to it. A rerun therefore never mixes its output with the output of an
					// earlier run.
					if (System.IO.File.Exists(pWriteExpressionsToThisFile)) System.IO.File.Delete(pWriteExpressionsToThisFile); // Delete any contents of this file
				}
				// Five pipes are appended before splitting so that indexes 0 to 5 always exist
				// even when pMode holds no filter parts. For example "FILTER|Qty|>|0|x" splits
				// into "FILTER", "Qty", ">", "0", "x", then five empty strings.
				string[] tMode = (pMode + "|||||").Split("|".ToCharArray());
				object tResult = null;
				// The wrappers are replaced after the defaults are applied, so "[Name]" becomes
				// "{Name}" for the row formatter. Every occurrence of a wrapper is replaced,
				// including any that are not meant as placeholders.
				string tFormatString = pExpressionTextFormatString.Replace(tLeftWrapper, "{").Replace(tRightWrapper, "}");
				int tCountProcessed = 0;
				// Rows are walked by visible row handle from 0 to RowCount - 1. Group rows and the
				// rows of collapsed groups are reached only in the way GridView counts them.
				for (int x = 0; x < gridView.RowCount; x++)
				{
					bool tPass = false;											// tPass determines if this row passes argument checks as implemented
					// The mode names ALL, VISIBLE and SELECTED are compared in upper case against
					// the whole pMode string. The FILTER check looks only at the first
					// pipe-separated part.
					if (pMode.ToUpper() == "ALL") tPass = true;					// Evaluate foreach row in the underlying dataview datasource
					else if (pMode.ToUpper() == "VISIBLE" && gridView.IsRowVisible(x) == RowVisibleState.Visible) tPass = true;			// Evaluate foreach row in the underlying dataview datasource only for visible rows.
					else if (pMode.ToUpper() == "SELECTED" && gridView.IsRowSelected(x)) tPass = true;			// Evaluate foreach row in the underlying dataview datasource only for selected rows
					else if (tMode[0].ToUpper() == "FILTER") {					// Evaluate foreach row in the underlying dataview datasource only for rows meeting the filter criteria
						tResult = pGridView.GetRowCellValue(x, tMode[1]);		// Get the value of the column for the first filter
						// The first filter takes its column name from index 1 and passes indexes
						// 3, 4 and 2 to the operator check, in that order.
						tPass = GeneralUtil.Return_Boolean_From_Operator_Action(tResult, tMode[3], tMode[4], tMode[2]);		// Get the result of the first filter
						// The second filter reads its column from index 5 and its operator
						// arguments from indexes 6 to 8.
						if (tMode[5] != "") {									// Combine with the second filter using &&
							tResult = pGridView.GetRowCellValue(x, tMode[5]);		// Get the value of the column for the second filter
							tPass = tPass && GeneralUtil.Return_Boolean_From_Operator_Action(tResult, tMode[7], tMode[8], tMode[6]);	// Get the result of the second filter
						}
					}
					// The new item row has no backing DataRow, so it is skipped even when it
					// passes the mode check.
					if (tPass && !gridView.IsNewItemRow(x)) {
						DataRow row = gridView.GetDataRow(x);
						tExpr = GridUtil.GetFormattedString(row, tFormatString, true); //format number with row as context
						// When no file is given, each formatted expression is evaluated at once,
						// so later rows see any side effects of earlier rows.
						if (string.IsNullOrEmpty(pWriteExpressionsToThisFile)) BRAVEBEX.Proteus.Configuration.Repository.Current.EvaluateAll(tExpr);
						else System.IO.File.AppendAllText(pWriteExpressionsToThisFile, tExpr + "\r\n");
						tCountProcessed++;
					}
				}
				return tCountProcessed;
			}
			catch (System.Exception err)
			{
				// tExpr still holds the last expression that was built, so the log shows the row
				// expression that was being handled when the failure happened.
				QA.Log.AddLogMessage(LogInfoType.Error, "Error in EvaluateForeachRowInGridView(). Expression: " + tExpr, err);
				// A return of -1 marks a failure. Any count of 0 or more is the number of rows
				// processed before the method returned.
				return -1;
			}
			finally
			{
				// The wait cursor is reset on every path, including early errors, because it was
				// set before the try block.
				Cursor.Current = tCursor;
			}
		}

		/// <summary>
		/// This method enables a Foreach processing mode of a data view. Each row of the filtered and sorted
		/// data view is used to format the expression text which is then evaluated or written to a file.
		/// </summary>
		/// <param name="pDataView">The data view to be used as the source.</param>
		/// <param name="pExpressionTextFormatString">The expression text format string.</param>
		/// <param name="pFilter">The row filter applied to the data view if not empty.</param>
		/// <param name="pOrderBy">The order by string.</param>
		/// <param name="pLeftWrapper">The Left Wrapper to be replaced with '{' in the format string (default '[').</param>
		/// <param name="pRightWrapper">The Right Wrapper to be replaced with '}' in the format string (default ']').</param>
		/// <param name="pWriteExpressionsToThisFile">The write expressions to this file.</param>
		/// <returns></returns>
		public static int EvaluateForeachRowInDataView(
			System.Data.DataView pDataView,
			string pExpressionTextFormatString,
			string pFilter,
			string pOrderBy,
			string pLeftWrapper,
			string pRightWrapper,
			string pWriteExpressionsToThisFile)
		{
			Cursor tCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			string tExpr = "";
			string tLeftWrapper = pLeftWrapper;
			if (string.IsNullOrEmpty(tLeftWrapper)) tLeftWrapper = "[";
			string tRightWrapper = pRightWrapper;
			if (string.IsNullOrEmpty(tRightWrapper)) tRightWrapper = "]";
			try
			{
				if (!string.IsNullOrEmpty(pWriteExpressionsToThisFile))
				{
					if (System.IO.File.Exists(pWriteExpressionsToThisFile)) System.IO.File.Delete(pWriteExpressionsToThisFile); // Delete any contents of this file
				}
				// The filter and sort are written to the caller's DataView and stay in place after
				// the call. Empty arguments leave the view's existing filter and sort unchanged.
				if (!string.IsNullOrEmpty(pFilter)) pDataView.RowFilter = pFilter;
				if (!string.IsNullOrEmpty(pOrderBy)) pDataView.Sort = pOrderBy;
				string tFormatString = pExpressionTextFormatString.Replace(tLeftWrapper, "{").Replace(tRightWrapper, "}");
				int tCountProcessed = 0;
				for (int x = 0; x < pDataView.Count; x++)
				{
					// Rows are read by position from the view, so they follow the applied filter
					// and sort order.
					DataRow row = pDataView[x].Row;
					tExpr = GridUtil.GetFormattedString(row, tFormatString, true); //format number with row as context
					if (string.IsNullOrEmpty(pWriteExpressionsToThisFile)) BRAVEBEX.Proteus.Configuration.Repository.Current.EvaluateAll(tExpr);
					else System.IO.File.AppendAllText(pWriteExpressionsToThisFile, tExpr + "\r\n");
					tCountProcessed++;
				}
				return tCountProcessed;
			}
			catch (System.Exception err)
			{
				QA.Log.AddLogMessage(LogInfoType.Error, "Error in EvaluateForeachRowInDataView(). Expression: " + tExpr, err);
				return -1;
			}
			finally
			{
				Cursor.Current = tCursor;
			}
		}
	}
}
