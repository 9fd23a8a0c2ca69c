using BRAVEBEX.Proteus.Configuration.Editors;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration {
	
	/// <summary>
    /// A collection control an objects that is used to provide User-input for an UserDialog item.
    /// </summary>
    public class UserDialogItem {
        /// <summary>
        /// Serialize the form's EntityID. Should be unique.
        /// </summary>
		[System.ComponentModel.Description("The ID used when referencing from expressions")]
		[System.Xml.Serialization.XmlAttribute]
        public string EntityID { get; set; }

        /// <summary>
        /// Serialize the form's Caption. This is the text shown on the title bar of the form when it is invoked at runtime.
        /// </summary>
		[System.ComponentModel.Description("The label shown in the dialog")]
		[System.Xml.Serialization.XmlAttribute]
		public string Caption { get; set; }

        /// <summary>
        /// Serialize DefaultValueExpression. This is an Advanced Calcfunctions (QAF) expression that evaluated at runtime
        /// will sat the default value for this control.
        /// </summary>
		[System.ComponentModel.Description("A QAF expression controlling the default value")]
		[System.Xml.Serialization.XmlAttribute]
		public string DefaultValueExpression { get; set; }

        /// <summary>
        /// Serialize ForceDefault. If true, the DefaultValueExpression will always be used to set this value. This will override the value saved 
        /// from previous usages of this UserDialog in current session.
        /// </summary>
		[System.ComponentModel.Description("It True, the DefaultValueExpression will always be used to set value, and it will override the saved value from last usage")]
		[System.Xml.Serialization.XmlAttribute]
		public bool ForceDefault { get; set; }

        /// <summary>
        /// Serialize ControlType. This will control what "widget" the user is prompted with. Compatible types are: 
        /// <list type="bullet">
        /// <listheader>
        /// <term>Element</term>
        /// <description>Caption</description>
        /// </listheader>
        /// <item><term>DATEEDIT</term><description>A DateTime control with dropdown containing a Calendar</description></item>
        /// <item><term>CURRENCYEDIT</term><description>A Money control with access to DateTime and UnitCurrencies defined in Repository Settings</description></item>
        /// <item><term>BARMANAGER</term><description>A MenuBar widget controlling visibility of other Views, but that cannot be persisted (i.e. does not set value).</description></item>
        /// <item><term>BUTTON</term><description>A Button that can be clicked by user and automatically have expressions evaluated. This widget cannot be persisted (i.e. does not set value), 
        /// but can be automatically be assigned to a variable by clicking Label property and entering Qaf code in {}.</description></item>
        /// <item><term>EDIT</term><description>A simple TextEdit to enter a string</description></item>
        /// <item><term>COMBOBOX</term><description>A dropdown-based control (ComboBoxEdit)</description></item>
        /// <item><term>COMBOBOXEDIT</term><description>A dropdown-based control allowing free input (ComboBoxEdit)</description></item>
        /// <item><term>LOOKUPEDIT</term><description>A dropdown-based control with Id and Text (LoookUpEdit)</description></item>
        /// <item><term>COLORPICKEDIT</term><description>A Color control with access to predefined colors</description></item>
        /// <item><term>HISTOGRAMDROPDOWN</term><description>A Color control for defining histogram overlay colors</description></item>
        /// <item><term>CHECKEDLISTBOX</term><description>A listbox with checkboxes  for each value. The user can define a main-value, displayed in list, and a subvalue, thet will actually be set.</description></item>
        /// <item><term>TREELIST</term><description>A TreeList-control with checkboxes and hierarchical structure, where a value can be bound to a different value</description></item>
        /// <item><term>CHECKEDCOMBOEDIT</term><description>A ComboBoxEdit with checkboxes next to values</description></item>
        /// <item><term>CHECKEDCOMBOBOXEDIT</term><description>A LookUpEdit with checkboxes next to values</description></item>
        /// <item><term>HTML</term><description>A webbrowser widget. Specify DataSource to set 'Content' or  "URI:http://xxx.xxx.xxx/index.html" to set urladress. It this code is on a form with a button that opens an InformationReport as popup: 
        /// <code>&lt;script&gt;function myClosePopup(){window.postMessage(Popup.Closed,'*')}&lt;/script&gt;
        ///	&lt;input type=&quot;button&quot; value=&quot;Close&quot; onclick=&quot;myClosePopup()&quot;&gt;</code>, a button in the browser control would close the popup and return to the original Dialog.</description></item>
        ///  <listheader>
        /// <term>Class indicator</term>
        /// <description>Interface</description>
        /// </listheader>
        /// <item><term>S</term><description>Simpler getter/setter-based access to string value(s)</description></item>
        /// <item><term>T</term><description>Simpler getter/setter-based access to DateTime value(s)</description></item>
        /// <item><term>C</term><description>Simpler getter/setter-based access to Currency value(s). In addition to the two values, a "Universal Value" is accessible via property [ControlName]_UI, applying UnitType conversion to dataspace</description></item>
        /// <item><term>N</term><description>Simpler getter/setter-based access to numeric[float] value(s). If unit conversion is enabled in the TrackBarControl, a "Universal Value" is accessible via property [ControlName]_UI</description></item>
        /// <listheader>
        /// <term>Extended mode</term>
        /// <description>Interface</description>
        /// </listheader>
        /// <item><term>X</term><description>Access to DevExpress control object. </description></item>
        /// </list>
        /// To use the control programattically, use property DataInterface.S.ControlName. Accessing the DevExpress control is done via DataInterface.X.ControlName, and you would have to convert this field to its original DataType, such as DevExpress.XtraEditors.TextEdit
        /// </summary>
		[System.ComponentModel.Description( "The type of control" )]
		[System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.TypeConverter(typeof(EnumDialogControlConverter))]
        public string ControlType { get; set; }

        /// <summary>
        /// Serialize the DataSource. This field will discriminate after the ControlType in the form how this field will be used. 
        /// For coltrols based on a list of values (Color controls, listboxes, comboboxes LookUp etc), the DataSource can be an SQL expression
        /// (than will evaluate to one string with a single column), or a string with a list (such as '1|Red;2|Blue').
        /// For CheckedListbox-controls and TreeList-controls, the assocaited DataSource must be an SQL that returns two columns, Id and Text.
        /// </summary>
		[System.ComponentModel.Description( "(Optional) The SQL or separated list (;) to fill control with data" )]
		[System.Xml.Serialization.XmlAttribute]
        public string DataSource { get; set; }
        
        /// <summary>
        /// A QAF expression that can controll visibility of this item.
        /// </summary>
		[System.ComponentModel.Description( "A QAF expressioin to control this item's visibility" )]
		[System.Xml.Serialization.XmlAttribute]
        public string VisibilityExpression { get; set; }

        /// <summary>
        /// This field is used to supply additional information to the widget. It can be used to control width of controls, looks of controls, and tooltips.
        /// </summary>
		[System.ComponentModel.Description("Optional attributes to modify appearance of control")]
		[System.Xml.Serialization.XmlAttribute]
		public string ControlAttributes { get; set; }

	    /// <summary>
	    /// Used as the display text, for example "Item: StartDate"; a null EntityID gives just
	    /// "Item: ".
	    /// </summary>
	    public override string ToString() {
			return "Item: " + EntityID;
		}
	    
        /// <summary>
        /// Default constructor
        /// </summary>
        public UserDialogItem() { }
	}

	/// <summary>
	/// A collection of UserDialogItem.
	/// </summary>
	public class UserDialogItems : List<UserDialogItem> {
		/// <summary>
		/// A default indexer for the collection. 
		/// </summary>
		public UserDialogItem this[string pID] {
			// Linear scan by exact, case-sensitive EntityID; with duplicate IDs the first match
			// wins.
			get {
				foreach ( UserDialogItem lDialog in this )
					if ( lDialog.EntityID == pID )
						return lDialog;

				// A missing ID yields null rather than an exception, so callers must check the
				// result.
				return null;
			}
		}
	}
}
