using System.Collections.Generic;
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraDataLayout;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.QA;
using System.IO;
using System.Xml;
using System.ComponentModel;
using DevExpress.XtraLayout.Utils;
using DevExpress.Utils;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration.Editors;
using DevExpress.XtraLayout;
using System.Drawing;
using System.Runtime.Serialization;


namespace BRAVEBEX.Proteus.Configuration {

    /// <summary>
    /// A Collection of UserDialogs plus convenience properties
    /// </summary>
    public class UserDialogs: List<UserDialog> {

        /// <summary>
        /// Gets the UserDialog defined as "Startup". This dialog will be used when invoking a WorkSpace form on application startup
        /// </summary>
        public UserDialog StartupDialog {
            // The startup dialog is found only by the exact EntityID "Startup"; if several share
            // it, the first one is used.
            get {
                foreach ( UserDialog lDialog in this ) {
                    if ( lDialog.EntityID == "Startup" )
                        return lDialog;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns a string array of all available Dialog EntityID's in collection
        /// </summary>
        /// <returns></returns>
        public string[] ToStringArray() {
            // The returned array is a sorted copy of the IDs, so its order does not follow the
            // collection order and can be changed freely by the caller.
            string[] lArray = new string[Count];
            for ( int i = 0; i < Count; i++ ) {
                lArray[i] = this[i].EntityID;
            }
            // Array.Sort throws nothing on null IDs; nulls sort first.
            Array.Sort( lArray );
            return lArray;
        }

        /// <summary>
        /// Gets the userdialog with specified id.
        /// </summary>
        /// <param name="pID">The parameter id.</param>
        public UserDialog this[string pID] {
            // Returns null when no dialog has the ID; duplicates resolve to the first in list
            // order.
            get {
                foreach ( UserDialog lDialog in this )
                    if ( lDialog.EntityID == pID )
                        return lDialog;
                return null;
            }
        }
    }

    /// <summary>
    /// An UserDialog is a dialog allowing the Workspace to prompt for user-input prior to evaluation.
    /// </summary>
    public class UserDialog: ICloneable {
		private Size gSize;

        /// <summary>
        /// The Workspace associated with this UserDialog
        /// </summary>
        public Workspace Workspace { get; set; }
        /// <summary>
        /// The Repository associated with this UserDialog.
        /// </summary>
        private Repository gRepository = Repository.Current;
        /// <summary>
        /// The control showing the UserDialog on a form
        /// </summary>
        private DataLayoutControl gDataLayoutControl = null;

        /// <summary>
        /// Default constructor. For creating a clone, please use the Clone() method instead.
        /// </summary>
        public UserDialog() {
			// A new dialog starts at 400 x 300; Size is set before Items so the setter runs while
			// no layout control is attached.
			Size = new Size(400, 300);
			Items = new List<UserDialogItem>();
			Values = new UserDialogValues();
        }

        /// <summary>
        /// Serialize the form's EntityID. Should be unique.
        /// </summary>
		[System.ComponentModel.Description("The ID used to reference the dialog")]
		[System.Xml.Serialization.XmlAttribute]
        public string EntityID { get; set; }

        /// <summary>
        /// Serialize the form's Caption. This is the text shown on the title bar of the form when it is invoked at runtime.
        /// </summary>
		[System.ComponentModel.Description("The Caption shown in dialog")]
		[System.Xml.Serialization.XmlAttribute]
		public string Caption { get; set; }

        /// <summary>
        /// Serialize the Description.
        /// </summary>
		[System.ComponentModel.Description("The Description for internal use (documentation)")]
		[System.Xml.Serialization.XmlAttribute]
		public string Description { get; set; }

        /// <summary>
        /// Will persist all changes to values on OK to file.
        /// </summary>
		[System.ComponentModel.Description("If defined, allows dialog values to be persisted to specified file")]
		[System.Xml.Serialization.XmlAttribute]
		public string PersistFile { get; set; }

        /// <summary>
        /// Property that will show or hide the Form. 
        /// If the expression is left blank or evaluates to True, the form will be shown.
        /// </summary>
		[System.ComponentModel.Description("If this expression evaluates to True (or is left blank), the dialog will be shown.")]
		[System.Xml.Serialization.XmlAttribute]
		public string ShowDialogExpression { get; set; }

        /// <summary>
        /// Serialize the DataLayoutControl's layout. This is an XML representation of a completely configured DataLayoutControl.
        /// This will control size of widgets, labels, Background, border etc.
        /// </summary>
		[System.ComponentModel.Description("The dialog layout")]
		[System.Xml.Serialization.XmlElement]
        [Editor(typeof(Editors.DialogLayoutEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Layout { get; set; }

        /// <summary>
        /// Serialize the background color of the form.
        /// </summary>
		[System.ComponentModel.Description("The dialog's background color")]
		[System.Xml.Serialization.XmlAttribute]
		public string BackColor { get; set; }

        /// <summary>
        /// Serialize the other background color of the form (for gradient fill)
        /// </summary>
		[System.ComponentModel.Description("The dialog's background color2 (used for gradient)")]
		[System.Xml.Serialization.XmlAttribute]
		public string BackColor2 { get; set; }

        /// <summary>
        /// List of items in form. SCan be of the following types: DateEdit, ComboBoxEdit, TextEdit, BarManager, ColorEdit etc.
        /// </summary>
		[System.ComponentModel.TypeConverter(typeof(ListCountConverter))]
        [System.Xml.Serialization.XmlArray("UserDialogItems")]
		public List<UserDialogItem> Items { get; set; }

        /// <summary>
        /// The instantiated objects for this UserDialog
        /// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		public UserDialogValues Values { get; set; }

        /// <summary>
        /// Returns the EntityID as string.
        /// </summary>
        /// <returns></returns>
		public override string ToString() {
			return EntityID;
		}

        /// <summary>
        /// Creates a clone of the UserDialog with same elements. This is an performance optimization as the cloned object will be 
        /// populated with controls fromm XML.
        /// </summary>
        /// <returns></returns>
		public object Clone() {
			// Items are copied one by one so edits on the copy do not touch the originals.
			UserDialog lDialog = new UserDialog();
			lDialog.BackColor = BackColor;
			lDialog.BackColor2 = BackColor2;
			lDialog.Caption = Caption;
			lDialog.Description = Description;
			// The prefix keeps the copy from sharing the original's EntityID, which lookups expect
			// to be unique.
			lDialog.EntityID = "Copy of " + EntityID;

			List<UserDialogItem> lItems = new List<UserDialogItem>();
			foreach ( UserDialogItem lItem in Items ) {
				UserDialogItem lNewItem = new UserDialogItem();
				lNewItem.Caption = lItem.Caption;
				lNewItem.ControlAttributes = lItem.ControlAttributes;
				lNewItem.ControlType = lItem.ControlType;
				lNewItem.DataSource = lItem.DataSource;
				lNewItem.DefaultValueExpression = lItem.DefaultValueExpression;
				lNewItem.EntityID = lItem.EntityID;
				// ForceDefault is not carried over, so a copied item starts with ForceDefault
				// false.
				lNewItem.VisibilityExpression = lItem.VisibilityExpression;

				lItems.Add( lNewItem );
			}
			lDialog.Items = lItems;
			// PersistFile and ShowDialogExpression are not copied and start null on the clone.
			lDialog.Layout = Layout;
			// The values dictionary is the same instance, so values entered through the clone also
			// appear in the original.
			lDialog.Values = Values;
			
			return lDialog;
		}

        /// <summary>
        /// Finds a specific UserDialogItem by entityID.
        /// </summary>
        /// <param name="pItemEntityId"></param>
        /// <returns></returns>
		public UserDialogItem FindUserDialogItemByEntityId (string pItemEntityId) {
			foreach ( UserDialogItem lItem in Items ) {
				if ( lItem.EntityID == pItemEntityId )
					return lItem;
			}
			return null;
		}



		/// <summary>
		/// Applies the layout to the layout control.
		/// </summary>
		/// <param name="pDataLayoutControl"></param>
        public void ApplyLayout(DevExpress.XtraDataLayout.DataLayoutControl pDataLayoutControl)
        {
            // With an empty layout the control keeps whatever layout it already had.
            if ((!string.IsNullOrEmpty(Layout)))
            {
                SetLayout(pDataLayoutControl, Layout);
            }
        }

        /// <summary>
        /// Returns datalayout control layout and treelist layouts as an XML document. TreeList layouts are stored
        /// in XMl section called <code>DataLayout/TreeLists</code>
        /// </summary>
        /// <param name="pDataLayoutControl"></param>
        /// <returns></returns>
        public string GetLayout(DataLayoutControl pDataLayoutControl) {
			XmlDocument lXDoc = new XmlDocument();
			// The wrapper holds the layout control XML and one TreeList element per tree control;
			// SetLayout depends on these exact node names.
			lXDoc.LoadXml( "\r\n<DataLayout>\r\n    <LayoutControl />\r\n    <TreeLists />\r\n</DataLayout>\r\n" );
			MemoryStream lMS = new MemoryStream();
			pDataLayoutControl.SaveLayoutToStream( lMS );
			// The stream must be rewound after saving, or the reader would return an empty string.
			lMS.Position = 0;

			StreamReader lSs = new StreamReader( lMS );					
			(lXDoc.SelectSingleNode("DataLayout/LayoutControl") as XmlElement).InnerXml = lSs.ReadToEnd();
			lMS.Close();

			XmlElement lDataLayoutTreeListsNode = (XmlElement) lXDoc.SelectSingleNode( "DataLayout/TreeLists" );


			// Only tree list controls need a separate layout; other controls are fully described
			// by the layout control XML.
			foreach ( var lX in pDataLayoutControl.Items ) {
				if ( lX is LayoutControlItem && ( (LayoutControlItem)lX ).Control is QSTreeListControl ) {
					QSTreeListControl lTreeListCtrl = ( (LayoutControlItem) lX ).Control as QSTreeListControl;					
					string lTreeListControlLayout = lTreeListCtrl.GetGridViewLayoutFromTreeList(true);
					XmlElement lEl = lXDoc.CreateElement( "TreeList" );
					// The Name attribute is the key SetLayout uses to match a saved layout back to
					// its control.
					lEl.SetAttribute( "Name", lTreeListCtrl.Name );
					lEl.InnerXml = lTreeListControlLayout;
					lDataLayoutTreeListsNode.AppendChild( lEl );
				}
			}			
			return lXDoc.OuterXml;
		}

		/// <summary>
		/// Reads a string containing the layout and applies this to the layout control.
		/// This is also able to read layout from version 1.0 and then apply the TreeLayout onto the TreeList controls (where applicable).
		/// </summary>
		/// <param name="pXml"></param>
        public void SetLayout(DataLayoutControl vDataLayoutControl, string pXml)
        {

			// Layouts saved by GetLayout are wrapped in DataLayout; older saves hold the bare
			// layout control XML, which is passed through unchanged.
			string lOldVersionXml = pXml;
			XmlDocument lDoc = new XmlDocument();
			lDoc.LoadXml( lOldVersionXml );
			XmlNode lLayoutControlNode = lDoc.SelectSingleNode( "DataLayout/LayoutControl" );

			string lNewXml = pXml;
			// Without the wrapper node the whole string is treated as layout control XML.
			if ( lLayoutControlNode != null )  // The layout is Version >= 1.1.0
				lNewXml = ( lLayoutControlNode as XmlElement ).InnerXml;

			MemoryStream lMS = new MemoryStream();
			StreamWriter lSW = new StreamWriter( lMS );
			lSW.Write( lNewXml );
			// Flush before rewinding, or the writer's buffered text would not be in the stream
			// when it is read.
			lSW.Flush();

			lMS.Position = 0;
			
			vDataLayoutControl.RestoreLayoutFromStream(lMS);

			lMS.Close();

			// Older layouts have no tree list section, so nothing more can be restored.
			if ( lLayoutControlNode == null )
				return;

			XmlElement lTreeListsNode = (XmlElement) lDoc.SelectSingleNode( "DataLayout/TreeLists" );
			
			foreach ( var lX in vDataLayoutControl.Items ) {
			    if (!( lX is LayoutControlItem ) || !( ((LayoutControlItem)lX).Control is QSTreeListControl ) )
			        continue;
			    QSTreeListControl lTreeListCtrl = ( (LayoutControlItem)lX).Control as QSTreeListControl;
			    // The name is inserted into the XPath as is; a control whose name contains a quote
			    // would not match any node.
			    XmlElement lTreeListNode = lTreeListsNode.SelectSingleNode( "TreeList[@Name='" + lTreeListCtrl.Name + "']" ) as XmlElement;
			    // A tree control with no saved entry keeps its current layout.
			    if ( lTreeListNode == null )
			        continue;
			    string lGridViewLayout = lTreeListNode.InnerXml;
			    lTreeListCtrl.SetTreeListLayoutFromGridViewLayout( lGridViewLayout, true, true );
			}
		}

		#region Dialog actions
        /// <summary>
        /// Updates the Values-collection will all default values.
        /// </summary>
		public void ForceDefaultValueEvaluation() {
			// Only items with ForceDefault are re-evaluated; all other stored values are left
			// untouched.
			foreach ( UserDialogItem lItem in Items ) {
				if ( lItem == null || ! lItem.ForceDefault )
					continue;
				// This evaluates against Repository.Current, not the repository captured in
				// gRepository.
				Values[lItem.EntityID] = Repository.Current.Evaluate( lItem.DefaultValueExpression );					
			}
		}

        /// <summary>
        /// Sets visibility of each control based on specified expression in dialog.
        /// </summary>
        /// <param name="vDataLayoutControl"></param>
        public void SetControlVisibility(DataLayoutControl vDataLayoutControl) {
			// This check can never be true inside an instance method; the useful guard is the
			// repository fallback below.
			if ( this == null )
				return;

			// The field was captured when the dialog was created; if it was null then, the current
			// repository is tried again here.
			if ( gRepository == null )
				gRepository = Repository.Current;

			foreach ( UserDialogItem uItem in this.Items ) {
				LayoutControlItem lLaycItem = vDataLayoutControl.Items.FindByName( uItem.EntityID ) as LayoutControlItem;
			    // Items with no expression, or when there is no repository, are treated as
			    // visible.
			    object lVisible = true;
			    if ( !string.IsNullOrEmpty( uItem.VisibilityExpression ) && gRepository != null )
			        lVisible = gRepository.Evaluate( uItem.VisibilityExpression );
			    // A non-bool result leaves visibility unchanged; only true or false switch it.
			    if ( lVisible is bool && lLaycItem != null )
			        lLaycItem.Visibility = lVisible.Equals(true) ? LayoutVisibility.Always : LayoutVisibility.Never;
			}
		}

        /// <summary>
        /// Populates a blank DataLayoutControl with controls, and sets DataLayoutControl settings from specified Dialog.
        /// </summary>
        /// <param name="pDataLayoutControl"></param>
        public void LoadControls(DataLayoutControl pDataLayoutControl) {
            // The control is stored first so the handlers and the Size setter can reach it later.
            gDataLayoutControl = pDataLayoutControl;
            // Assigning Size to itself pushes the stored size onto the parent form now that a
            // control is attached.
            Size = gSize;
			if ( this == null )
				return;

			if ( gRepository == null )
				gRepository = Repository.Current;

            foreach (UserDialogItem lUIItem in Items) {
                // Items without an ID are skipped because layout items are found and named by that
                // ID.
                if (lUIItem.EntityID == null) continue;
                
                LayoutControlItem lLaycItem = pDataLayoutControl.Items.FindByName(lUIItem.EntityID) as LayoutControlItem;
                
                // Priority: a value already in Values wins over the default expression, which is
                // evaluated even when its result gets overwritten.
                object lValue = null;
                if (!string.IsNullOrEmpty(lUIItem.DefaultValueExpression) && gRepository != null)
                    lValue = gRepository.Evaluate(lUIItem.DefaultValueExpression);
                if (Values.ContainsKey(lUIItem.EntityID))
                    lValue = Values[lUIItem.EntityID];

                // An item missing from the restored layout gets a fresh layout item, which is
                // added to the hidden items below.
                if (lLaycItem == null)
                    lLaycItem = new LayoutControlItem();

                lLaycItem.Name = lUIItem.EntityID;
                lLaycItem.Text = lUIItem.Caption;

                string lAttributes = lUIItem.ControlAttributes;
                // ControlType must not be null here, since ToUpper is called on it.
                switch (lUIItem.ControlType.ToUpper()) {
                    case "LOOKUPEDIT":
                    case "CHECKEDCOMBOBOX":
                    case "CHECKEDCOMBOEDIT":
                    case "CHECKEDCOMBOBOXEDIT":
                    case "COMBOBOX":
                    case "COMBOBOXEDIT":
                        // List controls get their data source ahead of the attributes, joined by a
                        // pipe, for example "1|Red;2|Blue|width=100".
                        lAttributes = lUIItem.DataSource + "|" + lUIItem.ControlAttributes;
                        break;
                }

                BaseEdit lCreatedEditObject = null;

                if (lUIItem.ControlType.ToUpper() == "TREELIST") {
                        QSTreeListControl lTreeListCtrl = new QSTreeListControl(null);
                        // The path is relative to the working directory and names both the dialog
                        // and the item, for example
                        // ".\Workspaces\Dlg_Startup_Regions_TreeListLayout.xml".
                        lTreeListCtrl.LayoutFile = string.Format(".\\Workspaces\\Dlg_{0}_{1}_TreeListLayout.xml", EntityID, lUIItem.EntityID);
                        lTreeListCtrl.Name = lUIItem.EntityID;

                        lLaycItem.Control = lTreeListCtrl;
                        lTreeListCtrl.Tag = lLaycItem;

                        DataSourceBase lDataSource = Repository.Current.DataSources.Find(lUIItem.DataSource);
                        if (lDataSource != null) {
                            try {
                                DataTable lDt = lDataSource.GetDataTable();
                                lTreeListCtrl.Init(lDt, lAttributes, "", false, false);
                                if (lValue is List<Object>) {
                                    // Nodes are forced to exist before selection, because
                                    // selecting values on an empty tree would find nothing.
                                    if (lTreeListCtrl.TreeListControl.Nodes.Count == 0)
                                        lTreeListCtrl.TreeListControl.ForceInitialize();
                                    lTreeListCtrl.TreeListControl.Nodes.TreeList.MakeNodeVisible(lTreeListCtrl.TreeListControl.Nodes.FirstNode);
                                    lTreeListCtrl.SetSelectedValues((List<Object>)lValue);
                                }
                                else if (lValue is string) {
                                    lTreeListCtrl.TreeListControl.Nodes.TreeList.MakeNodeVisible(lTreeListCtrl.TreeListControl.Nodes.FirstNode);
                                    // A string value is taken as a comma-separated list of
                                    // selected values.
                                    lTreeListCtrl.SetSelectedValuesFromString(lValue.ToString(), ",");
                                }
                            }
                            catch (Exception ex) {
                                Log.AddLogMessage(LogInfoType.Error, "Error loading datalayout controls\r\n" +ex.ToString());
                            }
                        }
                }
                else if (lUIItem.ControlType.ToUpper() == "LABEL") {
                        LabelControl lLblCtrl = new LabelControl();
                        lLblCtrl.AutoSizeMode = LabelAutoSizeMode.Vertical;

                        // For a label, the default expression supplies the label text rather than
                        // a value.
                        if (!string.IsNullOrEmpty(lUIItem.DefaultValueExpression)) {
                            object lPersistedValue = Repository.Current.Evaluate(lUIItem.DefaultValueExpression);
                            if (lPersistedValue != null)
                                lLblCtrl.Text = lPersistedValue.ToString();
                        }

                        lLblCtrl.AllowHtmlString = true;
                        lLblCtrl.Name = lUIItem.EntityID;
                        lLaycItem.Control = lLblCtrl;
                        lLblCtrl.Tag = lLaycItem;

                        // retrieve style values

                        string lTextStyleAttributes = lUIItem.ControlAttributes;
                        if (!string.IsNullOrEmpty(lTextStyleAttributes)) {
                            try {
                                // Fields in the style string are replaced before it is parsed as
                                // appearance; parse failures are ignored and the default look is
                                // kept.
                                lTextStyleAttributes = Repository.Current.ReplaceFields(lTextStyleAttributes);
                                lLblCtrl.Appearance.AssignInternal(GeneralUtil.GetAppearanceFromSerializedString(lTextStyleAttributes, null));
                            }
                            catch { }
                        }
                }
                else if (lUIItem.ControlType.ToUpper() == "BUTTON") {
                        SimpleButton lButton = new SimpleButton();

                        // Two pipes are appended so the split always yields at least three parts;
                        // part 0 is the click expression, for example "a|b" becomes
                        // ["a","b","",""].
                        string[] lButtonExpr = (lUIItem.ControlAttributes + "||").Split(@"|".ToCharArray());
                        if (!string.IsNullOrEmpty(lUIItem.DefaultValueExpression))
                        {
                            // For a button, the default expression supplies the tooltip and not a
                            // value.
                            object lPersistedValue = Repository.Current.Evaluate(lUIItem.DefaultValueExpression);
                            if (lPersistedValue != null)
                                lButton.ToolTip = lPersistedValue.ToString();
                        }

                        lButton.Text = lUIItem.Caption;
                        lButton.AllowHtmlTextInToolTip = DefaultBoolean.True;
                        lButton.Name = lUIItem.EntityID;
                        lLaycItem.Control = lButton;
                        // The click handler only runs expressions stored as a string array in Tag.
                        lButton.Tag = new string[] { lButtonExpr[0] };
                        lButton.Click += vButton_Click;

                        // retrieve style values

                        string lButtonStyleAttributes = lUIItem.ControlAttributes;
                        if (!string.IsNullOrEmpty(lButtonStyleAttributes)) {
                            try {
                                lButtonStyleAttributes = Repository.Current.ReplaceFields(lButtonStyleAttributes);
                                lButton.Appearance.AssignInternal(GeneralUtil.GetAppearanceFromSerializedString(lButtonStyleAttributes, null));
                            }
                            catch {
                                Log.AddLogMessage(LogInfoType.Error,
                                    $"Error when setting styleformatting for Button Control: {lUIItem.EntityID}");
                            }
                        }
                }
                else {
                        lCreatedEditObject =
                            CreateControls.CreateBaseControlFromStringDef(lUIItem.ControlType, null, lAttributes,
                                lUIItem.EntityID, "{0}", lValue);
                        // A type that cannot be created is skipped, so items after it are still
                        // built.
                        if (lCreatedEditObject == null)
                            continue;

                        lCreatedEditObject.CreateControl();

                        lLaycItem.Control = lCreatedEditObject;
                        lCreatedEditObject.Tag = lLaycItem;
                }

				// New controls start in hidden items; the restored layout or the user places them
				// in the form.
				pDataLayoutControl.AddToHiddenItems( lLaycItem );

				string lDependentControl = "";
				string lDependentControlName = "";
				switch ( lUIItem.ControlType.ToUpper() ) {
					// Only a trackbar gets a companion text edit, named after the item with a
					// "_Dependent" suffix.
					case "TRACKBAR":
						lDependentControl = "TextEdit";
						lDependentControlName = lUIItem.EntityID + "_Dependent"; 
						break;
				}
                if (lDependentControl.Length > 0) {
                    LayoutControlItem lDepLaycItem =
                        pDataLayoutControl.Items.FindByName(lDependentControlName) as LayoutControlItem;
                    if (lDepLaycItem == null)
                        lDepLaycItem = new LayoutControlItem();
                    lDepLaycItem.Name = lDependentControlName;
                    lDepLaycItem.Text = "";
                    BaseEdit lDependentEditObject =
                        CreateControls.CreateBaseControlFromStringDef(lDependentControl, null, "",
                            lDependentControlName, "{0}", lValue);
                    // A failed companion control is skipped just as a failed main control is.
                    if (lDependentEditObject == null)
                        continue;
                    lDepLaycItem.Control = lDependentEditObject;
                    lDependentEditObject.Tag = lDepLaycItem;

                    // These handlers keep the pair in sync, each direction finding the other
                    // control by adding or removing the "_Dependent" suffix.
                    lCreatedEditObject.EditValueChanged += vBaseEditControl_EditValueChanged;
                    lDependentEditObject.LostFocus += vDependentEditControl_LostFocus;
                    lDependentEditObject.KeyDown += vDependentEditControl_KeyDown;
                    pDataLayoutControl.AddToHiddenItems(lDepLaycItem);
                }
			}

        }

        /// <summary>
        /// Executes the default expression assigned to the pressed button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vButton_Click(object sender, EventArgs e) {
            SimpleButton lButton = (SimpleButton)sender;
            if (lButton.Tag != null && lButton.Tag is string[]) {
                string[] lExpressions = (string[])lButton.Tag;
                foreach (string lExpression in lExpressions) {
                    if (string.IsNullOrEmpty(lExpression))
                        continue;
                    // The result is not used; the click only triggers the expressions for their
                    // effects.
                    object lResult = Repository.Current.Evaluate(lExpression);
                }
            }
        }

        private void HeaderTextLabel_DoubleClick(object sender, EventArgs e) {
            QSTreeListControl lTreeListCtrl = (QSTreeListControl)((LabelControl) sender).Parent.Parent;

            lTreeListCtrl.SaveLayoutToXml();
        }

        private void vDependentEditControl_KeyDown(object sender, KeyEventArgs e) {
            // Enter, key value 13, copies the typed value at once instead of waiting for focus to
            // leave.
            if (e.KeyValue == 13) {
                vDependentEditControl_LostFocus(sender, EventArgs.Empty);
            }
        }
        private void vDependentEditControl_LostFocus(object sender, EventArgs e) {
            try {
                BaseEdit lBaseEdit = (BaseEdit)sender;
                // Removing the suffix gives the trackbar's name; any error, such as a missing
                // item, is ignored without notice.
                string lControlEditName = lBaseEdit.Name.Replace("_Dependent", "");
                LayoutControlItem lLaycItem = gDataLayoutControl.Items.FindByName(lControlEditName) as LayoutControlItem;
                ((BaseEdit)lLaycItem.Control).EditValue = lBaseEdit.EditValue;
            }
            catch { }
        }

        private void vBaseEditControl_EditValueChanged(object sender, EventArgs e) {
            try {
                BaseEdit lBaseEdit = (BaseEdit)sender;
                string lDependentControlName = lBaseEdit.Name + "_Dependent";
                LayoutControlItem lLaycItem = gDataLayoutControl.Items.FindByName(lDependentControlName) as LayoutControlItem;
                ((BaseEdit)lLaycItem.Control).EditValue = lBaseEdit.EditValue;
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// The Form Size that will be applied to the form on load.
        /// </summary>
        public Size Size {
			get {
	            return gSize;
			}
			set {
				gSize = value;
				// The form is resized only after LoadControls has attached a control that sits on
				// a form; before that only the stored value changes.
				if ( gDataLayoutControl != null && gDataLayoutControl.ParentForm != null ) {
					gDataLayoutControl.BeginUpdate();
					gDataLayoutControl.ParentForm.Size = value;
					gDataLayoutControl.EndUpdate();
				}
			}
		}


	}

    /// <summary>
    /// A Dictionary containing values for a UserDialog
    /// </summary>
	[Serializable]
	public class UserDialogValues:Dictionary<string, Object>, ISerializable {

		/// <summary>
		/// Default constructor
		/// </summary>
		public UserDialogValues():base() {
		}

		/// <summary>
		/// Constructor enabling deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public UserDialogValues( SerializationInfo info, StreamingContext context )
			: base( info, context ) {
		}
	}
}
