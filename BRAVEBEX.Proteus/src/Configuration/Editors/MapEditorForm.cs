/*
 * Edits the settings of a map control with two layers in a dialog and round-trips them as an XML
 * fragment. The caller sets Workspace, optionally calls SetDataSetDropdowns to fill the top-layer
 * field lookups, calls SetControlValuesFromXML, shows the form, and on OK reads GetControlValues.
 * Saving and restoring go through the XMLSerialization helpers over the controls tagged "x".
 * Restoring cBackgroundDataSet fires cBackgroundDataSet_EditValueChanged, which fills the "_Bck"
 * lookups. The ellipsis button on cTextColorProperties opens QSControlFormatting to build the font
 * definition string.
 */
using DevExpress.XtraEditors.Controls;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;
using System;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
	/// <summary>
	/// Settings dialog for the map control. Values are saved to and restored from XML through the
	/// tagged controls. The top layer uses the map control's own DataSet; the background layer uses
	/// the DataSet chosen in cBackgroundDataSet.
	/// </summary>
	public class MapEditorForm : DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraEditors.SimpleButton cOKButton;
		private DevExpress.XtraEditors.SimpleButton cCancelButton;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		/// <summary>
		/// Top-layer field lookups like this one hold a field name as their value and get their
		/// list only from BindDropdowns.
		/// </summary>
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeText;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeDescription;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeColor;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotBorderColor;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotBorderWidth;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeLength;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Polygon;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		/// <summary>
		/// Holds a colour as text; the designer default is "black".
		/// </summary>
		private QSColorPicker cSelectedOutline_Color;
		/// <summary>
		/// The designer default width is 2. No mask is set, so the spin editor's own limits apply.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit cSelectedOutline_Width;
		private DevExpress.XtraEditors.LabelControl labelControl19;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ZoomLevel;
		private DevExpress.XtraEditors.LabelControl labelControl18;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Latitude;
		private DevExpress.XtraEditors.LabelControl labelControl17;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Longitude;
		/// <summary>
		/// A free-text expression that defaults to the string "true". It is stored as typed,
		/// without checking here.
		/// </summary>
		private DevExpress.XtraEditors.MemoExEdit cAllowDesignExpression;
		private DevExpress.XtraEditors.LabelControl labelControl20;
		private DevExpress.Utils.ToolTipController toolTipController1;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl21;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotSize;
		private DevExpress.XtraEditors.LabelControl labelControl22;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotShape;
		private DevExpress.XtraEditors.LabelControl labelControl26;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeBorderWidth;
		private DevExpress.XtraEditors.GroupControl groupControl6;
		private DevExpress.XtraEditors.LabelControl labelControl28;
		/// <summary>
		/// Its text is the definition string that QSControlFormatting builds and reads back, so it
		/// can also be typed by hand.
		/// </summary>
		private DevExpress.XtraEditors.ButtonEdit cTextColorProperties;
		private DevExpress.XtraEditors.LabelControl labelControl30;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotColor;
		private DevExpress.XtraEditors.LabelControl labelControl32;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeValue;
		private DevExpress.XtraEditors.LabelControl labelControl16;
		private DevExpress.XtraEditors.GroupControl groupControl5;
		/// <summary>
		/// The item text chosen here selects the DataSet for every "_Bck" lookup. Each change,
		/// including one made during XML restore, rebinds them.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cBackgroundDataSet;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl35;
		/// <summary>
		/// Background-layer lookups like this one are filled only by
		/// cBackgroundDataSet_EditValueChanged, never by BindDropdowns.
		/// </summary>
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeValue_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl37;
		private DevExpress.XtraEditors.LabelControl labelControl38;
		private DevExpress.XtraEditors.LabelControl labelControl39;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotSize_Bck;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotBorderWidth_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl40;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotShape_Bck;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotColor_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl41;
		private DevExpress.XtraEditors.LabelControl labelControl42;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_DotBorderColor_Bck;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeBorderWidth_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl43;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ZoomLevel_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl44;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Latitude_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl45;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Longitude_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl46;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeLength_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl47;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_Polygon_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl48;
		private DevExpress.XtraEditors.LabelControl labelControl49;
		private DevExpress.XtraEditors.LabelControl labelControl50;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeText_Bck;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeDescription_Bck;
		private DevExpress.XtraEditors.LookUpEdit cFieldName_ShapeColor_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl15;
		/// <summary>
		/// Its label describes latitude, longitude and an optional zoom level separated by commas.
		/// Nothing in this form parses or checks the text.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit cInitialLocationAndZoom;
		private DevExpress.XtraEditors.MemoExEdit cAllowDesignExpression_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl27;
		/// <summary>
		/// Unlike the other view toggles, this one and cShowPins_Bck get no designer EditValue.
		/// </summary>
		private DevExpress.XtraEditors.ToggleSwitch cShowPins;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.LabelControl labelControl53;
		private QSColorPicker cMapBackgroundColor;
		private DevExpress.XtraEditors.LabelControl labelControl52;
		private DevExpress.XtraEditors.ToggleSwitch cShowMap;
		private DevExpress.XtraEditors.ToggleSwitch cShowShapes_Bck;
		private DevExpress.XtraEditors.ToggleSwitch cShowDots_Bck;
		private DevExpress.XtraEditors.ToggleSwitch cShowTitles_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl51;
		private DevExpress.XtraEditors.LabelControl labelControl36;
		private DevExpress.XtraEditors.ToggleSwitch cShowPins_Bck;
		private DevExpress.XtraEditors.LabelControl labelControl34;
		private DevExpress.XtraEditors.ToggleSwitch cShowShapes;
		private DevExpress.XtraEditors.LabelControl labelControl33;
		private DevExpress.XtraEditors.ToggleSwitch cShowDots;
		private DevExpress.XtraEditors.LabelControl labelControl31;
		private DevExpress.XtraEditors.ToggleSwitch cShowTitles;
		private DevExpress.XtraEditors.LabelControl labelControl29;
		/// <summary>
		/// This control and its label are hidden, yet it still carries Tag "x", so its value is
		/// saved and restored.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit cMapBackgroundImage;
		private DevExpress.XtraEditors.LabelControl labelControl54;
		private DevExpress.XtraEditors.MemoExEdit cMultiShapeExpression;
		private DevExpress.XtraEditors.LabelControl labelControl55;
		private DevExpress.XtraEditors.GroupControl groupControl7;
		private DevExpress.XtraEditors.LabelControl LabelLegendTitle;
		/// <summary>
		/// Its label's tooltip says a blank title shows no legend.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit cLegendTitle;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.MemoExEdit cColorListExpression;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.MemoExEdit cValueListExpression;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		/// <summary>
		/// Empty by default and saved in the XML like every other tagged value.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit cBingKey;
		/// <summary>
		/// Must be set before SetControlValuesFromXML, SetDataSetDropdowns or any change of
		/// cBackgroundDataSet. Each of them dereferences it.
		/// </summary>
		public Workspace Workspace
		{
			get;
			set;
		}
		/// <summary>
		/// Owns toolTipController1, which is created with this container, and is released in
		/// Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Workspace is still null here, so the dropdowns stay empty until SetControlValuesFromXML
		/// runs.
		/// </summary>
		public MapEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Must run before restoring values so the saved background DataSet caption can match an
		/// item in cBackgroundDataSet.
		/// </summary>
		private void FillDropdowns()
		{
			// Clear first so repeated loads on the same form do not list each DataSet twice.
			cBackgroundDataSet.Properties.Items.Clear();
			// The items are the DataSet objects themselves, but a selection is found again later
			// by the combo's Text through FindFromCaption, not by the item object.
			cBackgroundDataSet.Properties.Items.AddRange(Workspace.DataSets);
		}

		/// <summary>
		/// The result holds only the controls' values, not the DataSet or field lists, and it is
		/// the input SetControlValuesFromXML expects.
		/// </summary>
		public string GetControlValues()
		{
			System.Xml.XmlNode lXMLElement;

			// The "x" matches the Tag carried by every settings control on this form. A new
			// setting needs Tag = "x" to take part in save and restore.
			lXMLElement = XMLSerialization.SerializeFormToXML(this, "x");
			// Only the inner content of the element is returned, not the element itself.
			return lXMLElement.InnerXml;			
		}

		/// <summary>
		/// Restores settings saved by GetControlValues. A null or empty string leaves the designer
		/// defaults in place, such as "true" for the design expressions and On for most view
		/// toggles.
		/// </summary>
		public void SetControlValuesFromXML(string pLayoutXML)
		{
			//First populate dropdowns 
			FillDropdowns();

			//Next, load appropriate values 
			if (!String.IsNullOrEmpty(pLayoutXML))
			{
				System.Xml.XmlDocument lControlXML = new System.Xml.XmlDocument();

				// Malformed XML throws here without being caught. FillDropdowns has already run by
				// then, so the DataSet list is filled even when the restore fails.
				lControlXML.LoadXml(pLayoutXML);

				// Two passes are needed. Restoring cBackgroundDataSet fires
				// cBackgroundDataSet_EditValueChanged, and only then do the "_Bck" field lookups
				// get a DataSource. Any "_Bck" lookup restored earlier in the first pass may not
				// have kept its value. The second pass sets them again once their lists exist.
				// Removing it can drop background-layer field choices on reopen.
				XMLSerialization.SetFormControlsFromXML(this, lControlXML);

				//TWICE, because some fields may not be populated prior to attempting to SetEditValue to appropriate value 
				XMLSerialization.SetFormControlsFromXML(this, lControlXML);					
			}
		}


		/// <summary>
		/// Binds the top-layer field lookups to the fields of the DataSet whose caption is
		/// pDataSetID. SetControlValuesFromXML never does this itself, so call this first if the
		/// saved top-layer field names should show in their lookups. If no DataSet has that
		/// caption, the lookups keep whatever list they had.
		/// </summary>
		public void SetDataSetDropdowns(string pDataSetID)
		{
			ProteusDataSet lDataSet;

			// A null result means no caption matched, and the caller gets no sign of it.
			lDataSet = Workspace.DataSets.FindFromCaption(pDataSetID);
			if (lDataSet != null) BindDropdowns(lDataSet);
		}

		private void BindDropdowns(ProteusDataSet pDataSet)
		{
			DataSetFields lFields;

			// One field list object is shared by all fifteen lookups. Their DisplayMember and
			// ValueMember are both "FieldName", so the saved value is the field name itself.
			lFields = pDataSet.GetDataSetFields("", true);
			// Setting DataSource replaces the list each lookup offers. Values the controls already
			// hold are not set or cleared here.
			this.cFieldName_ShapeText.Properties.DataSource = lFields;			
			this.cFieldName_ShapeDescription.Properties.DataSource = lFields;
			this.cFieldName_Latitude.Properties.DataSource = lFields;
			this.cFieldName_Longitude.Properties.DataSource = lFields;
			this.cFieldName_ZoomLevel.Properties.DataSource = lFields;
			this.cFieldName_Polygon.Properties.DataSource = lFields;
			this.cFieldName_ShapeLength.Properties.DataSource = lFields;
			this.cFieldName_ShapeColor.Properties.DataSource = lFields;
			this.cFieldName_ShapeBorderWidth.Properties.DataSource = lFields;
			this.cFieldName_DotColor.Properties.DataSource = lFields;
			this.cFieldName_DotSize.Properties.DataSource = lFields;
			this.cFieldName_DotShape.Properties.DataSource = lFields;
			this.cFieldName_DotBorderColor.Properties.DataSource = lFields;
			this.cFieldName_DotBorderWidth.Properties.DataSource = lFields;			
			this.cFieldName_ShapeValue.Properties.DataSource = lFields;
		}

        /// <summary>
        /// Wired to the ellipsis button of cTextColorProperties in InitializeComponent, despite the
        /// name.
        /// </summary>
        private void cShapeFontStyle_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            QSControlFormatting lForm = new QSControlFormatting();

            // Passes the current definition string so the dialog opens with it. On Cancel the
            // field is left unchanged.
            lForm.SetControlValues(cTextColorProperties.Text);
            // Shown modally, so the editor form waits here until the formatting dialog closes.
            DialogResult lResult = lForm.ShowDialog();
            if (lResult == DialogResult.OK)
            {
                // Only this line changes the field, so Cancel or closing the dialog keeps the
                // previous text.
                cTextColorProperties.EditValue = lForm.GetFormatDefString();
            }
        }

        /// <summary>
        /// Runs both when the user picks a background DataSet and during XML restore. If the
        /// caption matches no DataSet, the background lookups keep their previous lists.
        /// </summary>
        private void cBackgroundDataSet_EditValueChanged(object sender, EventArgs e)
        {
            ProteusDataSet lDataSet;

            // The lookup uses the displayed Text, so it matches the same caption whether the value
            // came from the list or from XML restore.
            lDataSet = Workspace.DataSets.FindFromCaption(cBackgroundDataSet.Text);
            if (lDataSet != null) 
            {
				DataSetFields lFields;

				// Same shared-list binding as BindDropdowns, applied to the background-layer
				// lookups.
				lFields = lDataSet.GetDataSetFields("", true);
				// Assigning the same field list to all fifteen background lookups keeps them
				// offering identical choices.
				this.cFieldName_ShapeText_Bck.Properties.DataSource = lFields;			
				this.cFieldName_ShapeDescription_Bck.Properties.DataSource = lFields;
				this.cFieldName_Latitude_Bck.Properties.DataSource = lFields;
				this.cFieldName_Longitude_Bck.Properties.DataSource = lFields;
				this.cFieldName_ZoomLevel_Bck.Properties.DataSource = lFields;
				this.cFieldName_Polygon_Bck.Properties.DataSource = lFields;
				this.cFieldName_ShapeLength_Bck.Properties.DataSource = lFields;
				this.cFieldName_ShapeColor_Bck.Properties.DataSource = lFields;
				this.cFieldName_ShapeBorderWidth_Bck.Properties.DataSource = lFields;
				this.cFieldName_DotColor_Bck.Properties.DataSource = lFields;
				this.cFieldName_DotSize_Bck.Properties.DataSource = lFields;
				this.cFieldName_DotShape_Bck.Properties.DataSource = lFields;
				this.cFieldName_DotBorderColor_Bck.Properties.DataSource = lFields;
				this.cFieldName_DotBorderWidth_Bck.Properties.DataSource = lFields;			
				this.cFieldName_ShapeValue_Bck.Properties.DataSource = lFields;
			}
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose() and false from the finalizer. Only in the first
			// case are managed components touched.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both cases so the form and its child controls release their own resources.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapEditorForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions serializableAppearanceObject1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            this.cOKButton = new DevExpress.XtraEditors.SimpleButton();
            this.cCancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeValue = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotSize = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_DotBorderWidth = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotShape = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_DotColor = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotBorderColor = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeBorderWidth = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ZoomLevel = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Latitude = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Longitude = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeLength = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Polygon = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeText = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeDescription = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeColor = new DevExpress.XtraEditors.LookUpEdit();
            this.cAllowDesignExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cSelectedOutline_Width = new DevExpress.XtraEditors.SpinEdit();
            this.cTextColorProperties = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.cSelectedOutline_Color = new QSColorPicker();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.cBingKey = new DevExpress.XtraEditors.TextEdit();
            this.cMultiShapeExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.cAllowDesignExpression_Bck = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.cInitialLocationAndZoom = new DevExpress.XtraEditors.TextEdit();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.cBackgroundDataSet = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeValue_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotSize_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_DotBorderWidth_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotShape_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_DotColor_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl41 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl42 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_DotBorderColor_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeBorderWidth_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl43 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ZoomLevel_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl44 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Latitude_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl45 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Longitude_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl46 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeLength_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl47 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_Polygon_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl48 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl49 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl50 = new DevExpress.XtraEditors.LabelControl();
            this.cFieldName_ShapeText_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeDescription_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cFieldName_ShapeColor_Bck = new DevExpress.XtraEditors.LookUpEdit();
            this.cShowPins = new DevExpress.XtraEditors.ToggleSwitch();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.cMapBackgroundImage = new DevExpress.XtraEditors.TextEdit();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl53 = new DevExpress.XtraEditors.LabelControl();
            this.cMapBackgroundColor = new QSColorPicker();
            this.labelControl52 = new DevExpress.XtraEditors.LabelControl();
            this.cShowMap = new DevExpress.XtraEditors.ToggleSwitch();
            this.cShowShapes_Bck = new DevExpress.XtraEditors.ToggleSwitch();
            this.cShowDots_Bck = new DevExpress.XtraEditors.ToggleSwitch();
            this.cShowTitles_Bck = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl51 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.cShowPins_Bck = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.cShowShapes = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.cShowDots = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.cShowTitles = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.LabelLegendTitle = new DevExpress.XtraEditors.LabelControl();
            this.cLegendTitle = new DevExpress.XtraEditors.TextEdit();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.cColorListExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.cValueListExpression = new DevExpress.XtraEditors.MemoExEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotShape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeBorderWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ZoomLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Latitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Longitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Polygon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowDesignExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSelectedOutline_Width.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextColorProperties.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBingKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMultiShapeExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowDesignExpression_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cInitialLocationAndZoom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBackgroundDataSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeValue_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotSize_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderWidth_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotShape_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotColor_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderColor_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeBorderWidth_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ZoomLevel_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Latitude_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Longitude_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeLength_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Polygon_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeText_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeDescription_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeColor_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowPins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMapBackgroundImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowMap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowShapes_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowDots_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowTitles_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowPins_Bck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowShapes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowDots.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowTitles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cLegendTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cColorListExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueListExpression.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cOKButton
            // 
            this.cOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOKButton.Location = new System.Drawing.Point(764, 553);
            this.cOKButton.Name = "cOKButton";
            this.cOKButton.Size = new System.Drawing.Size(77, 23);
            this.cOKButton.TabIndex = 3;
            this.cOKButton.Text = "OK";
            // 
            // cCancelButton
            // 
            this.cCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancelButton.Location = new System.Drawing.Point(860, 553);
            this.cCancelButton.Name = "cCancelButton";
            this.cCancelButton.Size = new System.Drawing.Size(77, 23);
            this.cCancelButton.TabIndex = 5;
            this.cCancelButton.Text = "Cancel";
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl1.Appearance.Options.UseFont = true;
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.labelControl16);
            this.groupControl1.Controls.Add(this.labelControl32);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeValue);
            this.groupControl1.Controls.Add(this.labelControl22);
            this.groupControl1.Controls.Add(this.labelControl30);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.cFieldName_DotSize);
            this.groupControl1.Controls.Add(this.cFieldName_DotBorderWidth);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.cFieldName_DotShape);
            this.groupControl1.Controls.Add(this.cFieldName_DotColor);
            this.groupControl1.Controls.Add(this.labelControl21);
            this.groupControl1.Controls.Add(this.labelControl26);
            this.groupControl1.Controls.Add(this.cFieldName_DotBorderColor);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeBorderWidth);
            this.groupControl1.Controls.Add(this.labelControl19);
            this.groupControl1.Controls.Add(this.cFieldName_ZoomLevel);
            this.groupControl1.Controls.Add(this.labelControl18);
            this.groupControl1.Controls.Add(this.cFieldName_Latitude);
            this.groupControl1.Controls.Add(this.labelControl17);
            this.groupControl1.Controls.Add(this.cFieldName_Longitude);
            this.groupControl1.Controls.Add(this.labelControl11);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeLength);
            this.groupControl1.Controls.Add(this.labelControl8);
            this.groupControl1.Controls.Add(this.cFieldName_Polygon);
            this.groupControl1.Controls.Add(this.labelControl7);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeText);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeDescription);
            this.groupControl1.Controls.Add(this.cFieldName_ShapeColor);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(293, 452);
            this.groupControl1.TabIndex = 14;
            this.groupControl1.Text = "Assigned fields for Top Level Layer:";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl16.Location = new System.Drawing.Point(37, 33);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(241, 19);
            this.labelControl16.TabIndex = 46;
            this.labelControl16.Text = "The Data Source is the Map Control\'s DataSet";
            this.labelControl16.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // labelControl32
            // 
            this.labelControl32.Appearance.Options.UseTextOptions = true;
            this.labelControl32.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl32.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl32.Location = new System.Drawing.Point(12, 421);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(99, 19);
            this.labelControl32.TabIndex = 44;
            this.labelControl32.Text = "Color Value";
            this.labelControl32.ToolTip = "The field that contains the <b>Value</b> to use when looking up color from mapping" +
    " table (choropleth settings below).";
            this.labelControl32.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeValue
            // 
            this.cFieldName_ShapeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeValue.Location = new System.Drawing.Point(117, 421);
            this.cFieldName_ShapeValue.Name = "cFieldName_ShapeValue";
            this.cFieldName_ShapeValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeValue.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeValue.Properties.NullText = "";
            this.cFieldName_ShapeValue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeValue.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeValue.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeValue.TabIndex = 15;
            this.cFieldName_ShapeValue.Tag = "x";
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl22.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl22.Location = new System.Drawing.Point(12, 343);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(99, 19);
            this.labelControl22.TabIndex = 39;
            this.labelControl22.Text = "Dot Shape";
            this.labelControl22.ToolTip = resources.GetString("labelControl22.ToolTip");
            this.labelControl22.ToolTipController = this.toolTipController1;
            // 
            // labelControl30
            // 
            this.labelControl30.Appearance.Options.UseTextOptions = true;
            this.labelControl30.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl30.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl30.Location = new System.Drawing.Point(1, 291);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(110, 19);
            this.labelControl30.TabIndex = 39;
            this.labelControl30.Text = "Dot Color";
            this.labelControl30.ToolTip = "The field that contains the <b>Color</b> for the \"dot\" located at the latitude an" +
    "d longitude location.";
            this.labelControl30.ToolTipController = this.toolTipController1;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(12, 396);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(99, 19);
            this.labelControl3.TabIndex = 17;
            this.labelControl3.Text = "Dot Border Width";
            this.labelControl3.ToolTip = "The field that contains the <b>Border Width</b> for the \"center dot\".  Value shoul" +
    "d be integer.";
            this.labelControl3.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotSize
            // 
            this.cFieldName_DotSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotSize.Location = new System.Drawing.Point(117, 317);
            this.cFieldName_DotSize.Name = "cFieldName_DotSize";
            this.cFieldName_DotSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotSize.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotSize.Properties.NullText = "";
            this.cFieldName_DotSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotSize.Properties.ValueMember = "FieldName";
            this.cFieldName_DotSize.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotSize.TabIndex = 11;
            this.cFieldName_DotSize.Tag = "x";
            // 
            // cFieldName_DotBorderWidth
            // 
            this.cFieldName_DotBorderWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotBorderWidth.Location = new System.Drawing.Point(117, 395);
            this.cFieldName_DotBorderWidth.Name = "cFieldName_DotBorderWidth";
            this.cFieldName_DotBorderWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotBorderWidth.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotBorderWidth.Properties.NullText = "";
            this.cFieldName_DotBorderWidth.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotBorderWidth.Properties.ValueMember = "FieldName";
            this.cFieldName_DotBorderWidth.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotBorderWidth.TabIndex = 14;
            this.cFieldName_DotBorderWidth.Tag = "x";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(12, 370);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(99, 19);
            this.labelControl2.TabIndex = 15;
            this.labelControl2.Text = "Dot BorderColor";
            this.labelControl2.ToolTip = "The field that contains the <b>Color</b> for the border of the \"center dot\".";
            this.labelControl2.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotShape
            // 
            this.cFieldName_DotShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotShape.Location = new System.Drawing.Point(117, 343);
            this.cFieldName_DotShape.Name = "cFieldName_DotShape";
            this.cFieldName_DotShape.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotShape.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotShape.Properties.NullText = "";
            this.cFieldName_DotShape.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotShape.Properties.ValueMember = "FieldName";
            this.cFieldName_DotShape.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotShape.TabIndex = 12;
            this.cFieldName_DotShape.Tag = "x";
            // 
            // cFieldName_DotColor
            // 
            this.cFieldName_DotColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotColor.Location = new System.Drawing.Point(117, 291);
            this.cFieldName_DotColor.Name = "cFieldName_DotColor";
            this.cFieldName_DotColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotColor.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotColor.Properties.NullText = "";
            this.cFieldName_DotColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotColor.Properties.ValueMember = "FieldName";
            this.cFieldName_DotColor.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotColor.TabIndex = 10;
            this.cFieldName_DotColor.Tag = "x";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl21.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl21.Location = new System.Drawing.Point(12, 318);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(99, 19);
            this.labelControl21.TabIndex = 37;
            this.labelControl21.Text = "Dot Size";
            this.labelControl21.ToolTip = "The field that contains the <b>Size</b> of the center dot.  This can be used to cr" +
    "eate a \"bubble chart\" on map.  An integer value representing pixels. ";
            this.labelControl21.ToolTipController = this.toolTipController1;
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.Options.UseTextOptions = true;
            this.labelControl26.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl26.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl26.Location = new System.Drawing.Point(1, 265);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(110, 19);
            this.labelControl26.TabIndex = 37;
            this.labelControl26.Text = "Border Width";
            this.labelControl26.ToolTip = "The field that contains the <b>Border Width</b> for the shape.  Value should be i" +
    "nteger.";
            this.labelControl26.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotBorderColor
            // 
            this.cFieldName_DotBorderColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotBorderColor.Location = new System.Drawing.Point(117, 369);
            this.cFieldName_DotBorderColor.Name = "cFieldName_DotBorderColor";
            this.cFieldName_DotBorderColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotBorderColor.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotBorderColor.Properties.NullText = "";
            this.cFieldName_DotBorderColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotBorderColor.Properties.ValueMember = "FieldName";
            this.cFieldName_DotBorderColor.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotBorderColor.TabIndex = 13;
            this.cFieldName_DotBorderColor.Tag = "x";
            // 
            // cFieldName_ShapeBorderWidth
            // 
            this.cFieldName_ShapeBorderWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeBorderWidth.Location = new System.Drawing.Point(117, 265);
            this.cFieldName_ShapeBorderWidth.Name = "cFieldName_ShapeBorderWidth";
            this.cFieldName_ShapeBorderWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeBorderWidth.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeBorderWidth.Properties.NullText = "";
            this.cFieldName_ShapeBorderWidth.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeBorderWidth.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeBorderWidth.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeBorderWidth.TabIndex = 9;
            this.cFieldName_ShapeBorderWidth.Tag = "x";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl19.Location = new System.Drawing.Point(12, 161);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(99, 19);
            this.labelControl19.TabIndex = 33;
            this.labelControl19.Text = "ZoomLevel";
            this.labelControl19.ToolTip = "Field that controls the <b>ZoomLevel</b>";
            this.labelControl19.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ZoomLevel
            // 
            this.cFieldName_ZoomLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ZoomLevel.Location = new System.Drawing.Point(117, 161);
            this.cFieldName_ZoomLevel.Name = "cFieldName_ZoomLevel";
            this.cFieldName_ZoomLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ZoomLevel.Properties.DisplayMember = "FieldName";
            this.cFieldName_ZoomLevel.Properties.NullText = "";
            this.cFieldName_ZoomLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ZoomLevel.Properties.ValueMember = "FieldName";
            this.cFieldName_ZoomLevel.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ZoomLevel.TabIndex = 5;
            this.cFieldName_ZoomLevel.Tag = "x";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl18.Location = new System.Drawing.Point(12, 110);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(99, 17);
            this.labelControl18.TabIndex = 31;
            this.labelControl18.Text = "Latitude";
            this.labelControl18.ToolTip = "Field containing the <b>Latitude</b> position.";
            this.labelControl18.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Latitude
            // 
            this.cFieldName_Latitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Latitude.Location = new System.Drawing.Point(117, 109);
            this.cFieldName_Latitude.Name = "cFieldName_Latitude";
            this.cFieldName_Latitude.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Latitude.Properties.DisplayMember = "FieldName";
            this.cFieldName_Latitude.Properties.NullText = "";
            this.cFieldName_Latitude.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Latitude.Properties.ValueMember = "FieldName";
            this.cFieldName_Latitude.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Latitude.TabIndex = 3;
            this.cFieldName_Latitude.Tag = "x";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl17.Location = new System.Drawing.Point(12, 135);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(99, 19);
            this.labelControl17.TabIndex = 29;
            this.labelControl17.Text = "Longitude";
            this.labelControl17.ToolTip = "Field containing the <b>Longitude</b> position.";
            this.labelControl17.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Longitude
            // 
            this.cFieldName_Longitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Longitude.Location = new System.Drawing.Point(117, 135);
            this.cFieldName_Longitude.Name = "cFieldName_Longitude";
            this.cFieldName_Longitude.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Longitude.Properties.DisplayMember = "FieldName";
            this.cFieldName_Longitude.Properties.NullText = "";
            this.cFieldName_Longitude.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Longitude.Properties.ValueMember = "FieldName";
            this.cFieldName_Longitude.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Longitude.TabIndex = 4;
            this.cFieldName_Longitude.Tag = "x";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl11.Location = new System.Drawing.Point(12, 213);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(99, 19);
            this.labelControl11.TabIndex = 27;
            this.labelControl11.Text = "Shape Length";
            this.labelControl11.ToolTip = resources.GetString("labelControl11.ToolTip");
            this.labelControl11.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeLength
            // 
            this.cFieldName_ShapeLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeLength.Location = new System.Drawing.Point(117, 213);
            this.cFieldName_ShapeLength.Name = "cFieldName_ShapeLength";
            this.cFieldName_ShapeLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeLength.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeLength.Properties.NullText = "";
            this.cFieldName_ShapeLength.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeLength.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeLength.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeLength.TabIndex = 7;
            this.cFieldName_ShapeLength.Tag = "x";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(12, 187);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(99, 19);
            this.labelControl8.TabIndex = 25;
            this.labelControl8.Text = "Coordinates";
            this.labelControl8.ToolTip = "The field that contains the <b>Coordinates</b> of the shape(s) (polygon and polyl" +
    "ine)";
            this.labelControl8.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Polygon
            // 
            this.cFieldName_Polygon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Polygon.Location = new System.Drawing.Point(117, 187);
            this.cFieldName_Polygon.Name = "cFieldName_Polygon";
            this.cFieldName_Polygon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Polygon.Properties.DisplayMember = "FieldName";
            this.cFieldName_Polygon.Properties.NullText = "";
            this.cFieldName_Polygon.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Polygon.Properties.ValueMember = "FieldName";
            this.cFieldName_Polygon.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Polygon.TabIndex = 6;
            this.cFieldName_Polygon.Tag = "x";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.Location = new System.Drawing.Point(12, 239);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(99, 19);
            this.labelControl7.TabIndex = 23;
            this.labelControl7.Text = "Color";
            this.labelControl7.ToolTip = "The field that contains the <b>Color</b> for the polygon(s) defined by Coordinate" +
    "s Field.";
            this.labelControl7.ToolTipController = this.toolTipController1;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(12, 84);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(99, 17);
            this.labelControl4.TabIndex = 21;
            this.labelControl4.Text = "Tooltip";
            this.labelControl4.ToolTip = "The field that contains the <b>Tooltip</b> text.  Note that this field may contai" +
    "n markup codes to format/color text.";
            this.labelControl4.ToolTipController = this.toolTipController1;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(12, 58);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(99, 19);
            this.labelControl6.TabIndex = 19;
            this.labelControl6.Text = "Text";
            this.labelControl6.ToolTip = "The field that contains the <b>Text</b> shown in shape.";
            this.labelControl6.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeText
            // 
            this.cFieldName_ShapeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeText.Location = new System.Drawing.Point(117, 57);
            this.cFieldName_ShapeText.Name = "cFieldName_ShapeText";
            this.cFieldName_ShapeText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeText.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeText.Properties.NullText = "";
            this.cFieldName_ShapeText.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeText.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeText.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeText.TabIndex = 1;
            this.cFieldName_ShapeText.Tag = "x";
            // 
            // cFieldName_ShapeDescription
            // 
            this.cFieldName_ShapeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeDescription.Location = new System.Drawing.Point(117, 83);
            this.cFieldName_ShapeDescription.Name = "cFieldName_ShapeDescription";
            this.cFieldName_ShapeDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeDescription.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeDescription.Properties.NullText = "";
            this.cFieldName_ShapeDescription.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeDescription.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeDescription.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeDescription.TabIndex = 2;
            this.cFieldName_ShapeDescription.Tag = "x";
            // 
            // cFieldName_ShapeColor
            // 
            this.cFieldName_ShapeColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeColor.Location = new System.Drawing.Point(117, 239);
            this.cFieldName_ShapeColor.Name = "cFieldName_ShapeColor";
            this.cFieldName_ShapeColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeColor.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeColor.Properties.NullText = "";
            this.cFieldName_ShapeColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeColor.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeColor.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeColor.TabIndex = 8;
            this.cFieldName_ShapeColor.Tag = "x";
            // 
            // cAllowDesignExpression
            // 
            this.cAllowDesignExpression.EditValue = "true";
            this.cAllowDesignExpression.Location = new System.Drawing.Point(115, 32);
            this.cAllowDesignExpression.Name = "cAllowDesignExpression";
            this.cAllowDesignExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cAllowDesignExpression.Properties.ShowIcon = false;
            this.cAllowDesignExpression.Size = new System.Drawing.Size(201, 20);
            this.cAllowDesignExpression.TabIndex = 32;
            this.cAllowDesignExpression.Tag = "x";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl20.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl20.Location = new System.Drawing.Point(10, 33);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(99, 19);
            this.labelControl20.TabIndex = 34;
            this.labelControl20.Text = "Can Design Expr.";
            this.labelControl20.ToolTip = "<b>Expression</b> that controls if Shapes in <b>Top Layer</b> can be <b>redesigne" +
    "d</b> at runtime.";
            this.labelControl20.ToolTipController = this.toolTipController1;
            // 
            // groupControl4
            // 
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.Controls.Add(this.labelControl5);
            this.groupControl4.Controls.Add(this.cSelectedOutline_Width);
            this.groupControl4.Controls.Add(this.cTextColorProperties);
            this.groupControl4.Controls.Add(this.labelControl28);
            this.groupControl4.Controls.Add(this.labelControl12);
            this.groupControl4.Controls.Add(this.cSelectedOutline_Color);
            this.groupControl4.Location = new System.Drawing.Point(608, 433);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(328, 88);
            this.groupControl4.TabIndex = 17;
            this.groupControl4.Text = "Visual Elements";
            this.groupControl4.ToolTipController = this.toolTipController1;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(226, 32);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(36, 19);
            this.labelControl5.TabIndex = 41;
            this.labelControl5.Text = "Width:";
            this.labelControl5.ToolTip = "The width of the selected border shape.";
            this.labelControl5.ToolTipController = this.toolTipController1;
            // 
            // cSelectedOutline_Width
            // 
            this.cSelectedOutline_Width.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.cSelectedOutline_Width.Location = new System.Drawing.Point(267, 32);
            this.cSelectedOutline_Width.Name = "cSelectedOutline_Width";
            this.cSelectedOutline_Width.Properties.Appearance.Options.UseTextOptions = true;
            this.cSelectedOutline_Width.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cSelectedOutline_Width.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cSelectedOutline_Width.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.cSelectedOutline_Width.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.cSelectedOutline_Width.Size = new System.Drawing.Size(47, 20);
            this.cSelectedOutline_Width.TabIndex = 33;
            this.cSelectedOutline_Width.Tag = "x";
            // 
            // cTextColorProperties
            // 
            this.cTextColorProperties.Location = new System.Drawing.Point(113, 57);
            this.cTextColorProperties.Name = "cTextColorProperties";
            this.cTextColorProperties.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, serializableAppearanceObject1, DevExpress.Utils.KeyShortcut.Empty, "Press button to open form for building the Font Style definition string.")});
            this.cTextColorProperties.Size = new System.Drawing.Size(201, 20);
            this.cTextColorProperties.TabIndex = 34;
            this.cTextColorProperties.Tag = "x";
            this.cTextColorProperties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cShapeFontStyle_ButtonClick);
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.Options.UseTextOptions = true;
            this.labelControl28.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl28.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl28.Location = new System.Drawing.Point(0, 57);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(107, 19);
            this.labelControl28.TabIndex = 40;
            this.labelControl28.Text = "Text Font";
            this.labelControl28.ToolTip = "Define the font style properties to use for text at center of location.  Note: T" +
    "he background color will control the Glow color.";
            this.labelControl28.ToolTipController = this.toolTipController1;
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(8, 32);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(99, 19);
            this.labelControl12.TabIndex = 15;
            this.labelControl12.Text = "Selected Border";
            this.labelControl12.ToolTip = "The outline properties for the selected shape(s).";
            this.labelControl12.ToolTipController = this.toolTipController1;
            // 
            // cSelectedOutline_Color
            // 
            this.cSelectedOutline_Color.EditValue = "black";
            this.cSelectedOutline_Color.Location = new System.Drawing.Point(113, 32);
            this.cSelectedOutline_Color.Name = "cSelectedOutline_Color";
            this.cSelectedOutline_Color.Size = new System.Drawing.Size(103, 19);
            this.cSelectedOutline_Color.TabIndex = 32;
            this.cSelectedOutline_Color.Tag = "x";
            // 
            // groupControl6
            // 
            this.groupControl6.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl6.AppearanceCaption.Options.UseFont = true;
            this.groupControl6.Controls.Add(this.labelControl9);
            this.groupControl6.Controls.Add(this.cBingKey);
            this.groupControl6.Controls.Add(this.cMultiShapeExpression);
            this.groupControl6.Controls.Add(this.labelControl55);
            this.groupControl6.Controls.Add(this.cAllowDesignExpression_Bck);
            this.groupControl6.Controls.Add(this.labelControl27);
            this.groupControl6.Controls.Add(this.labelControl15);
            this.groupControl6.Controls.Add(this.cInitialLocationAndZoom);
            this.groupControl6.Controls.Add(this.cAllowDesignExpression);
            this.groupControl6.Controls.Add(this.labelControl20);
            this.groupControl6.Location = new System.Drawing.Point(610, 12);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(328, 163);
            this.groupControl6.TabIndex = 19;
            this.groupControl6.Text = "Miscellaneous";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Location = new System.Drawing.Point(5, 135);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(104, 19);
            this.labelControl9.TabIndex = 57;
            this.labelControl9.Text = "Bing Key";
            this.labelControl9.ToolTip = resources.GetString("labelControl9.ToolTip");
            this.labelControl9.ToolTipController = this.toolTipController1;
            // 
            // cBingKey
            // 
            this.cBingKey.EditValue = "";
            this.cBingKey.Location = new System.Drawing.Point(115, 135);
            this.cBingKey.Name = "cBingKey";
            this.cBingKey.Properties.Appearance.Options.UseTextOptions = true;
            this.cBingKey.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cBingKey.Size = new System.Drawing.Size(201, 20);
            this.cBingKey.TabIndex = 56;
            this.cBingKey.Tag = "x";
            // 
            // cMultiShapeExpression
            // 
            this.cMultiShapeExpression.EditValue = "true";
            this.cMultiShapeExpression.Location = new System.Drawing.Point(115, 83);
            this.cMultiShapeExpression.Name = "cMultiShapeExpression";
            this.cMultiShapeExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cMultiShapeExpression.Properties.ShowIcon = false;
            this.cMultiShapeExpression.Size = new System.Drawing.Size(201, 20);
            this.cMultiShapeExpression.TabIndex = 34;
            this.cMultiShapeExpression.Tag = "x";
            // 
            // labelControl55
            // 
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl55.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl55.Location = new System.Drawing.Point(6, 83);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(103, 19);
            this.labelControl55.TabIndex = 55;
            this.labelControl55.Text = "Multi Shape Expr.";
            this.labelControl55.ToolTip = "<b>Expression</b> that controls if more than One shape can be created for each row.";
            this.labelControl55.ToolTipController = this.toolTipController1;
            // 
            // cAllowDesignExpression_Bck
            // 
            this.cAllowDesignExpression_Bck.EditValue = "true";
            this.cAllowDesignExpression_Bck.Location = new System.Drawing.Point(114, 58);
            this.cAllowDesignExpression_Bck.Name = "cAllowDesignExpression_Bck";
            this.cAllowDesignExpression_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cAllowDesignExpression_Bck.Properties.ShowIcon = false;
            this.cAllowDesignExpression_Bck.Size = new System.Drawing.Size(201, 20);
            this.cAllowDesignExpression_Bck.TabIndex = 33;
            this.cAllowDesignExpression_Bck.Tag = "x";
            // 
            // labelControl27
            // 
            this.labelControl27.Appearance.Options.UseTextOptions = true;
            this.labelControl27.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl27.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl27.Location = new System.Drawing.Point(5, 58);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(103, 19);
            this.labelControl27.TabIndex = 53;
            this.labelControl27.Text = "Design Bck Expr.";
            this.labelControl27.ToolTip = "<b>Expression</b> that controls if Shapes in <b>Background Layer</b> can be <b>re" +
    "designed</b> at runtime.";
            this.labelControl27.ToolTipController = this.toolTipController1;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.Location = new System.Drawing.Point(2, 109);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(107, 19);
            this.labelControl15.TabIndex = 51;
            this.labelControl15.Text = "Initial Viewport";
            this.labelControl15.ToolTip = "The Latitude, Longitude and optional Zoom Level, separated by \",\".";
            this.labelControl15.ToolTipController = this.toolTipController1;
            // 
            // cInitialLocationAndZoom
            // 
            this.cInitialLocationAndZoom.EditValue = "";
            this.cInitialLocationAndZoom.Location = new System.Drawing.Point(115, 109);
            this.cInitialLocationAndZoom.Name = "cInitialLocationAndZoom";
            this.cInitialLocationAndZoom.Properties.Appearance.Options.UseTextOptions = true;
            this.cInitialLocationAndZoom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cInitialLocationAndZoom.Size = new System.Drawing.Size(201, 20);
            this.cInitialLocationAndZoom.TabIndex = 40;
            this.cInitialLocationAndZoom.Tag = "x";
            // 
            // groupControl5
            // 
            this.groupControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl5.Appearance.Options.UseFont = true;
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.Controls.Add(this.cBackgroundDataSet);
            this.groupControl5.Controls.Add(this.labelControl1);
            this.groupControl5.Controls.Add(this.labelControl35);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeValue_Bck);
            this.groupControl5.Controls.Add(this.labelControl37);
            this.groupControl5.Controls.Add(this.labelControl38);
            this.groupControl5.Controls.Add(this.labelControl39);
            this.groupControl5.Controls.Add(this.cFieldName_DotSize_Bck);
            this.groupControl5.Controls.Add(this.cFieldName_DotBorderWidth_Bck);
            this.groupControl5.Controls.Add(this.labelControl40);
            this.groupControl5.Controls.Add(this.cFieldName_DotShape_Bck);
            this.groupControl5.Controls.Add(this.cFieldName_DotColor_Bck);
            this.groupControl5.Controls.Add(this.labelControl41);
            this.groupControl5.Controls.Add(this.labelControl42);
            this.groupControl5.Controls.Add(this.cFieldName_DotBorderColor_Bck);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeBorderWidth_Bck);
            this.groupControl5.Controls.Add(this.labelControl43);
            this.groupControl5.Controls.Add(this.cFieldName_ZoomLevel_Bck);
            this.groupControl5.Controls.Add(this.labelControl44);
            this.groupControl5.Controls.Add(this.cFieldName_Latitude_Bck);
            this.groupControl5.Controls.Add(this.labelControl45);
            this.groupControl5.Controls.Add(this.cFieldName_Longitude_Bck);
            this.groupControl5.Controls.Add(this.labelControl46);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeLength_Bck);
            this.groupControl5.Controls.Add(this.labelControl47);
            this.groupControl5.Controls.Add(this.cFieldName_Polygon_Bck);
            this.groupControl5.Controls.Add(this.labelControl48);
            this.groupControl5.Controls.Add(this.labelControl49);
            this.groupControl5.Controls.Add(this.labelControl50);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeText_Bck);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeDescription_Bck);
            this.groupControl5.Controls.Add(this.cFieldName_ShapeColor_Bck);
            this.groupControl5.Location = new System.Drawing.Point(311, 13);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(293, 452);
            this.groupControl5.TabIndex = 20;
            this.groupControl5.Text = "Assigned fields for Background Layer:";
            // 
            // cBackgroundDataSet
            // 
            this.cBackgroundDataSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cBackgroundDataSet.Location = new System.Drawing.Point(117, 31);
            this.cBackgroundDataSet.Name = "cBackgroundDataSet";
            this.cBackgroundDataSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cBackgroundDataSet.Size = new System.Drawing.Size(161, 20);
            this.cBackgroundDataSet.TabIndex = 16;
            this.cBackgroundDataSet.Tag = "x";
            this.cBackgroundDataSet.EditValueChanged += new System.EventHandler(this.cBackgroundDataSet_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(12, 32);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(99, 19);
            this.labelControl1.TabIndex = 46;
            this.labelControl1.Text = "Source DataSet";
            this.labelControl1.ToolTip = "Select which DataSet to use as source of background layer setting.";
            this.labelControl1.ToolTipController = this.toolTipController1;
            // 
            // labelControl35
            // 
            this.labelControl35.Appearance.Options.UseTextOptions = true;
            this.labelControl35.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl35.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl35.Location = new System.Drawing.Point(12, 420);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(99, 19);
            this.labelControl35.TabIndex = 44;
            this.labelControl35.Text = "Color Value";
            this.labelControl35.ToolTip = "The field that contains the <b>Value</b> to use when looking up color from mappin" +
    "g table (coropleth settings below).";
            this.labelControl35.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeValue_Bck
            // 
            this.cFieldName_ShapeValue_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeValue_Bck.Location = new System.Drawing.Point(117, 420);
            this.cFieldName_ShapeValue_Bck.Name = "cFieldName_ShapeValue_Bck";
            this.cFieldName_ShapeValue_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeValue_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeValue_Bck.Properties.NullText = "";
            this.cFieldName_ShapeValue_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeValue_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeValue_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeValue_Bck.TabIndex = 31;
            this.cFieldName_ShapeValue_Bck.Tag = "x";
            // 
            // labelControl37
            // 
            this.labelControl37.Appearance.Options.UseTextOptions = true;
            this.labelControl37.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl37.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl37.Location = new System.Drawing.Point(12, 342);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(99, 19);
            this.labelControl37.TabIndex = 39;
            this.labelControl37.Text = "Dot Shape";
            this.labelControl37.ToolTip = resources.GetString("labelControl37.ToolTip");
            this.labelControl37.ToolTipController = this.toolTipController1;
            // 
            // labelControl38
            // 
            this.labelControl38.Appearance.Options.UseTextOptions = true;
            this.labelControl38.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl38.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl38.Location = new System.Drawing.Point(1, 290);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(110, 19);
            this.labelControl38.TabIndex = 39;
            this.labelControl38.Text = "Dot Color";
            this.labelControl38.ToolTip = "The field that contains the <b>Color</b> for the \"dot\" located at the latitude an" +
    "d longitude location.";
            this.labelControl38.ToolTipController = this.toolTipController1;
            // 
            // labelControl39
            // 
            this.labelControl39.Appearance.Options.UseTextOptions = true;
            this.labelControl39.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl39.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl39.Location = new System.Drawing.Point(12, 395);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(99, 19);
            this.labelControl39.TabIndex = 17;
            this.labelControl39.Text = "Dot Border Width";
            this.labelControl39.ToolTip = "The field that contains the <b>Border Width</b> for the \"center dot\".  Value shoul" +
    "d be integer.";
            this.labelControl39.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotSize_Bck
            // 
            this.cFieldName_DotSize_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotSize_Bck.Location = new System.Drawing.Point(117, 316);
            this.cFieldName_DotSize_Bck.Name = "cFieldName_DotSize_Bck";
            this.cFieldName_DotSize_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotSize_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotSize_Bck.Properties.NullText = "";
            this.cFieldName_DotSize_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotSize_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_DotSize_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotSize_Bck.TabIndex = 27;
            this.cFieldName_DotSize_Bck.Tag = "x";
            // 
            // cFieldName_DotBorderWidth_Bck
            // 
            this.cFieldName_DotBorderWidth_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotBorderWidth_Bck.Location = new System.Drawing.Point(117, 394);
            this.cFieldName_DotBorderWidth_Bck.Name = "cFieldName_DotBorderWidth_Bck";
            this.cFieldName_DotBorderWidth_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotBorderWidth_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotBorderWidth_Bck.Properties.NullText = "";
            this.cFieldName_DotBorderWidth_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotBorderWidth_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_DotBorderWidth_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotBorderWidth_Bck.TabIndex = 30;
            this.cFieldName_DotBorderWidth_Bck.Tag = "x";
            // 
            // labelControl40
            // 
            this.labelControl40.Appearance.Options.UseTextOptions = true;
            this.labelControl40.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl40.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl40.Location = new System.Drawing.Point(12, 369);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(99, 19);
            this.labelControl40.TabIndex = 15;
            this.labelControl40.Text = "Dot BorderColor";
            this.labelControl40.ToolTip = "The field that contains the <b>Color</b> for the border of the \"center dot\".";
            this.labelControl40.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotShape_Bck
            // 
            this.cFieldName_DotShape_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotShape_Bck.Location = new System.Drawing.Point(117, 342);
            this.cFieldName_DotShape_Bck.Name = "cFieldName_DotShape_Bck";
            this.cFieldName_DotShape_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotShape_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotShape_Bck.Properties.NullText = "";
            this.cFieldName_DotShape_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotShape_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_DotShape_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotShape_Bck.TabIndex = 28;
            this.cFieldName_DotShape_Bck.Tag = "x";
            // 
            // cFieldName_DotColor_Bck
            // 
            this.cFieldName_DotColor_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotColor_Bck.Location = new System.Drawing.Point(117, 290);
            this.cFieldName_DotColor_Bck.Name = "cFieldName_DotColor_Bck";
            this.cFieldName_DotColor_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotColor_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotColor_Bck.Properties.NullText = "";
            this.cFieldName_DotColor_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotColor_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_DotColor_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotColor_Bck.TabIndex = 26;
            this.cFieldName_DotColor_Bck.Tag = "x";
            // 
            // labelControl41
            // 
            this.labelControl41.Appearance.Options.UseTextOptions = true;
            this.labelControl41.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl41.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl41.Location = new System.Drawing.Point(12, 317);
            this.labelControl41.Name = "labelControl41";
            this.labelControl41.Size = new System.Drawing.Size(99, 19);
            this.labelControl41.TabIndex = 37;
            this.labelControl41.Text = "Dot Size";
            this.labelControl41.ToolTip = "The field that contains the <b>Size</b> of the center dot.  This can be used to cr" +
    "eate a \"bubble chart\" on map.  An integer value representing pixels. ";
            this.labelControl41.ToolTipController = this.toolTipController1;
            // 
            // labelControl42
            // 
            this.labelControl42.Appearance.Options.UseTextOptions = true;
            this.labelControl42.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl42.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl42.Location = new System.Drawing.Point(1, 264);
            this.labelControl42.Name = "labelControl42";
            this.labelControl42.Size = new System.Drawing.Size(110, 19);
            this.labelControl42.TabIndex = 37;
            this.labelControl42.Text = "Border Width";
            this.labelControl42.ToolTip = "The field that contains the <b>Border Width</b> for the shape.  Value should be i" +
    "nteger.";
            this.labelControl42.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_DotBorderColor_Bck
            // 
            this.cFieldName_DotBorderColor_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_DotBorderColor_Bck.Location = new System.Drawing.Point(117, 368);
            this.cFieldName_DotBorderColor_Bck.Name = "cFieldName_DotBorderColor_Bck";
            this.cFieldName_DotBorderColor_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_DotBorderColor_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_DotBorderColor_Bck.Properties.NullText = "";
            this.cFieldName_DotBorderColor_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_DotBorderColor_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_DotBorderColor_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_DotBorderColor_Bck.TabIndex = 29;
            this.cFieldName_DotBorderColor_Bck.Tag = "x";
            // 
            // cFieldName_ShapeBorderWidth_Bck
            // 
            this.cFieldName_ShapeBorderWidth_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeBorderWidth_Bck.Location = new System.Drawing.Point(117, 264);
            this.cFieldName_ShapeBorderWidth_Bck.Name = "cFieldName_ShapeBorderWidth_Bck";
            this.cFieldName_ShapeBorderWidth_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeBorderWidth_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeBorderWidth_Bck.Properties.NullText = "";
            this.cFieldName_ShapeBorderWidth_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeBorderWidth_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeBorderWidth_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeBorderWidth_Bck.TabIndex = 25;
            this.cFieldName_ShapeBorderWidth_Bck.Tag = "x";
            // 
            // labelControl43
            // 
            this.labelControl43.Appearance.Options.UseTextOptions = true;
            this.labelControl43.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl43.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl43.Location = new System.Drawing.Point(12, 160);
            this.labelControl43.Name = "labelControl43";
            this.labelControl43.Size = new System.Drawing.Size(99, 19);
            this.labelControl43.TabIndex = 33;
            this.labelControl43.Text = "ZoomLevel";
            this.labelControl43.ToolTip = "Field that controls the <b>ZoomLevel</b>";
            this.labelControl43.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ZoomLevel_Bck
            // 
            this.cFieldName_ZoomLevel_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ZoomLevel_Bck.Location = new System.Drawing.Point(117, 160);
            this.cFieldName_ZoomLevel_Bck.Name = "cFieldName_ZoomLevel_Bck";
            this.cFieldName_ZoomLevel_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ZoomLevel_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ZoomLevel_Bck.Properties.NullText = "";
            this.cFieldName_ZoomLevel_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ZoomLevel_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ZoomLevel_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ZoomLevel_Bck.TabIndex = 21;
            this.cFieldName_ZoomLevel_Bck.Tag = "x";
            // 
            // labelControl44
            // 
            this.labelControl44.Appearance.Options.UseTextOptions = true;
            this.labelControl44.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl44.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl44.Location = new System.Drawing.Point(12, 109);
            this.labelControl44.Name = "labelControl44";
            this.labelControl44.Size = new System.Drawing.Size(99, 17);
            this.labelControl44.TabIndex = 31;
            this.labelControl44.Text = "Latitude";
            this.labelControl44.ToolTip = "Field containing the <b>Latitude</b> position.";
            this.labelControl44.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Latitude_Bck
            // 
            this.cFieldName_Latitude_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Latitude_Bck.Location = new System.Drawing.Point(117, 108);
            this.cFieldName_Latitude_Bck.Name = "cFieldName_Latitude_Bck";
            this.cFieldName_Latitude_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Latitude_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_Latitude_Bck.Properties.NullText = "";
            this.cFieldName_Latitude_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Latitude_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_Latitude_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Latitude_Bck.TabIndex = 19;
            this.cFieldName_Latitude_Bck.Tag = "x";
            // 
            // labelControl45
            // 
            this.labelControl45.Appearance.Options.UseTextOptions = true;
            this.labelControl45.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl45.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl45.Location = new System.Drawing.Point(12, 134);
            this.labelControl45.Name = "labelControl45";
            this.labelControl45.Size = new System.Drawing.Size(99, 19);
            this.labelControl45.TabIndex = 29;
            this.labelControl45.Text = "Longitude";
            this.labelControl45.ToolTip = "Field containing the <b>Longitude</b> position.";
            this.labelControl45.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Longitude_Bck
            // 
            this.cFieldName_Longitude_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Longitude_Bck.Location = new System.Drawing.Point(117, 134);
            this.cFieldName_Longitude_Bck.Name = "cFieldName_Longitude_Bck";
            this.cFieldName_Longitude_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Longitude_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_Longitude_Bck.Properties.NullText = "";
            this.cFieldName_Longitude_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Longitude_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_Longitude_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Longitude_Bck.TabIndex = 20;
            this.cFieldName_Longitude_Bck.Tag = "x";
            // 
            // labelControl46
            // 
            this.labelControl46.Appearance.Options.UseTextOptions = true;
            this.labelControl46.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl46.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl46.Location = new System.Drawing.Point(12, 212);
            this.labelControl46.Name = "labelControl46";
            this.labelControl46.Size = new System.Drawing.Size(99, 19);
            this.labelControl46.TabIndex = 27;
            this.labelControl46.Text = "Shape Length";
            this.labelControl46.ToolTip = resources.GetString("labelControl46.ToolTip");
            this.labelControl46.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeLength_Bck
            // 
            this.cFieldName_ShapeLength_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeLength_Bck.Location = new System.Drawing.Point(117, 212);
            this.cFieldName_ShapeLength_Bck.Name = "cFieldName_ShapeLength_Bck";
            this.cFieldName_ShapeLength_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeLength_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeLength_Bck.Properties.NullText = "";
            this.cFieldName_ShapeLength_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeLength_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeLength_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeLength_Bck.TabIndex = 23;
            this.cFieldName_ShapeLength_Bck.Tag = "x";
            // 
            // labelControl47
            // 
            this.labelControl47.Appearance.Options.UseTextOptions = true;
            this.labelControl47.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl47.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl47.Location = new System.Drawing.Point(12, 186);
            this.labelControl47.Name = "labelControl47";
            this.labelControl47.Size = new System.Drawing.Size(99, 19);
            this.labelControl47.TabIndex = 25;
            this.labelControl47.Text = "Coordinates";
            this.labelControl47.ToolTip = "The field that contains the <b>Coordinates</b> of the shape(s) (polygon and polyl" +
    "ine)";
            this.labelControl47.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_Polygon_Bck
            // 
            this.cFieldName_Polygon_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_Polygon_Bck.Location = new System.Drawing.Point(117, 186);
            this.cFieldName_Polygon_Bck.Name = "cFieldName_Polygon_Bck";
            this.cFieldName_Polygon_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_Polygon_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_Polygon_Bck.Properties.NullText = "";
            this.cFieldName_Polygon_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_Polygon_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_Polygon_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_Polygon_Bck.TabIndex = 22;
            this.cFieldName_Polygon_Bck.Tag = "x";
            // 
            // labelControl48
            // 
            this.labelControl48.Appearance.Options.UseTextOptions = true;
            this.labelControl48.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl48.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl48.Location = new System.Drawing.Point(12, 238);
            this.labelControl48.Name = "labelControl48";
            this.labelControl48.Size = new System.Drawing.Size(99, 19);
            this.labelControl48.TabIndex = 23;
            this.labelControl48.Text = "Color";
            this.labelControl48.ToolTip = "The field that contains the <b>Color</b> for the polygon(s) defined by Coordinate" +
    "s Field.";
            this.labelControl48.ToolTipController = this.toolTipController1;
            // 
            // labelControl49
            // 
            this.labelControl49.Appearance.Options.UseTextOptions = true;
            this.labelControl49.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl49.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl49.Location = new System.Drawing.Point(12, 83);
            this.labelControl49.Name = "labelControl49";
            this.labelControl49.Size = new System.Drawing.Size(99, 17);
            this.labelControl49.TabIndex = 21;
            this.labelControl49.Text = "Tooltip";
            this.labelControl49.ToolTip = "The field that contains the <b>Tooltip</b> text.  Note that this field may contai" +
    "n markup codes to format/color text.";
            this.labelControl49.ToolTipController = this.toolTipController1;
            // 
            // labelControl50
            // 
            this.labelControl50.Appearance.Options.UseTextOptions = true;
            this.labelControl50.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl50.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl50.Location = new System.Drawing.Point(12, 57);
            this.labelControl50.Name = "labelControl50";
            this.labelControl50.Size = new System.Drawing.Size(99, 19);
            this.labelControl50.TabIndex = 19;
            this.labelControl50.Text = "Text";
            this.labelControl50.ToolTip = "The field that contains the <b>Text</b> shown in shape.";
            this.labelControl50.ToolTipController = this.toolTipController1;
            // 
            // cFieldName_ShapeText_Bck
            // 
            this.cFieldName_ShapeText_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeText_Bck.Location = new System.Drawing.Point(117, 57);
            this.cFieldName_ShapeText_Bck.Name = "cFieldName_ShapeText_Bck";
            this.cFieldName_ShapeText_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeText_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeText_Bck.Properties.NullText = "";
            this.cFieldName_ShapeText_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeText_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeText_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeText_Bck.TabIndex = 17;
            this.cFieldName_ShapeText_Bck.Tag = "x";
            // 
            // cFieldName_ShapeDescription_Bck
            // 
            this.cFieldName_ShapeDescription_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeDescription_Bck.Location = new System.Drawing.Point(117, 82);
            this.cFieldName_ShapeDescription_Bck.Name = "cFieldName_ShapeDescription_Bck";
            this.cFieldName_ShapeDescription_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeDescription_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeDescription_Bck.Properties.NullText = "";
            this.cFieldName_ShapeDescription_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeDescription_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeDescription_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeDescription_Bck.TabIndex = 18;
            this.cFieldName_ShapeDescription_Bck.Tag = "x";
            // 
            // cFieldName_ShapeColor_Bck
            // 
            this.cFieldName_ShapeColor_Bck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFieldName_ShapeColor_Bck.Location = new System.Drawing.Point(117, 238);
            this.cFieldName_ShapeColor_Bck.Name = "cFieldName_ShapeColor_Bck";
            this.cFieldName_ShapeColor_Bck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFieldName_ShapeColor_Bck.Properties.DisplayMember = "FieldName";
            this.cFieldName_ShapeColor_Bck.Properties.NullText = "";
            this.cFieldName_ShapeColor_Bck.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cFieldName_ShapeColor_Bck.Properties.ValueMember = "FieldName";
            this.cFieldName_ShapeColor_Bck.Size = new System.Drawing.Size(161, 20);
            this.cFieldName_ShapeColor_Bck.TabIndex = 24;
            this.cFieldName_ShapeColor_Bck.Tag = "x";
            // 
            // cShowPins
            // 
            this.cShowPins.Location = new System.Drawing.Point(113, 39);
            this.cShowPins.Name = "cShowPins";
            this.cShowPins.Properties.OffText = "Off";
            this.cShowPins.Properties.OnText = "On";
            this.cShowPins.Size = new System.Drawing.Size(91, 24);
            this.cShowPins.TabIndex = 54;
            this.cShowPins.Tag = "x";
            // 
            // groupControl2
            // 
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.cMapBackgroundImage);
            this.groupControl2.Controls.Add(this.labelControl54);
            this.groupControl2.Controls.Add(this.labelControl53);
            this.groupControl2.Controls.Add(this.cMapBackgroundColor);
            this.groupControl2.Controls.Add(this.labelControl52);
            this.groupControl2.Controls.Add(this.cShowMap);
            this.groupControl2.Controls.Add(this.cShowShapes_Bck);
            this.groupControl2.Controls.Add(this.cShowDots_Bck);
            this.groupControl2.Controls.Add(this.cShowTitles_Bck);
            this.groupControl2.Controls.Add(this.labelControl51);
            this.groupControl2.Controls.Add(this.labelControl36);
            this.groupControl2.Controls.Add(this.cShowPins_Bck);
            this.groupControl2.Controls.Add(this.labelControl34);
            this.groupControl2.Controls.Add(this.cShowShapes);
            this.groupControl2.Controls.Add(this.labelControl33);
            this.groupControl2.Controls.Add(this.cShowDots);
            this.groupControl2.Controls.Add(this.labelControl31);
            this.groupControl2.Controls.Add(this.cShowTitles);
            this.groupControl2.Controls.Add(this.labelControl29);
            this.groupControl2.Controls.Add(this.cShowPins);
            this.groupControl2.Location = new System.Drawing.Point(610, 181);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(328, 246);
            this.groupControl2.TabIndex = 21;
            this.groupControl2.Text = "Initial View Settings";
            this.groupControl2.ToolTipController = this.toolTipController1;
            // 
            // cMapBackgroundImage
            // 
            this.cMapBackgroundImage.EditValue = "";
            this.cMapBackgroundImage.Location = new System.Drawing.Point(113, 212);
            this.cMapBackgroundImage.Name = "cMapBackgroundImage";
            this.cMapBackgroundImage.Properties.Appearance.Options.UseTextOptions = true;
            this.cMapBackgroundImage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cMapBackgroundImage.Size = new System.Drawing.Size(201, 20);
            this.cMapBackgroundImage.TabIndex = 73;
            this.cMapBackgroundImage.Tag = "x";
            this.cMapBackgroundImage.Visible = false;
            // 
            // labelControl54
            // 
            this.labelControl54.Appearance.Options.UseTextOptions = true;
            this.labelControl54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl54.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl54.Location = new System.Drawing.Point(8, 212);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(99, 19);
            this.labelControl54.TabIndex = 72;
            this.labelControl54.Text = "Background Image:";
            this.labelControl54.ToolTip = "The path to maps background image, when map is not shown (Show Map control above" +
    ")";
            this.labelControl54.ToolTipController = this.toolTipController1;
            this.labelControl54.Visible = false;
            // 
            // labelControl53
            // 
            this.labelControl53.Appearance.Options.UseTextOptions = true;
            this.labelControl53.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl53.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl53.Location = new System.Drawing.Point(8, 183);
            this.labelControl53.Name = "labelControl53";
            this.labelControl53.Size = new System.Drawing.Size(99, 19);
            this.labelControl53.TabIndex = 70;
            this.labelControl53.Text = "Background Color";
            this.labelControl53.ToolTip = "The maps background color, when map is not shown (Show Map control above)";
            this.labelControl53.ToolTipController = this.toolTipController1;
            // 
            // cMapBackgroundColor
            // 
            this.cMapBackgroundColor.EditValue = "black";
            this.cMapBackgroundColor.Location = new System.Drawing.Point(113, 184);
            this.cMapBackgroundColor.Name = "cMapBackgroundColor";
            this.cMapBackgroundColor.Size = new System.Drawing.Size(103, 19);
            this.cMapBackgroundColor.TabIndex = 71;
            this.cMapBackgroundColor.Tag = "x";
            // 
            // labelControl52
            // 
            this.labelControl52.Appearance.Options.UseTextOptions = true;
            this.labelControl52.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl52.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl52.Location = new System.Drawing.Point(5, 158);
            this.labelControl52.Name = "labelControl52";
            this.labelControl52.Size = new System.Drawing.Size(102, 19);
            this.labelControl52.TabIndex = 69;
            this.labelControl52.Text = "Show Map";
            this.labelControl52.ToolTip = "Show the <b>Map</b>.  If \"Off\", then the color at right will be shown as backgrou" +
    "nd color.";
            this.labelControl52.ToolTipController = this.toolTipController1;
            // 
            // cShowMap
            // 
            this.cShowMap.EditValue = true;
            this.cShowMap.Location = new System.Drawing.Point(113, 155);
            this.cShowMap.Name = "cShowMap";
            this.cShowMap.Properties.OffText = "Off";
            this.cShowMap.Properties.OnText = "On";
            this.cShowMap.Size = new System.Drawing.Size(92, 24);
            this.cShowMap.TabIndex = 68;
            this.cShowMap.Tag = "x";
            // 
            // cShowShapes_Bck
            // 
            this.cShowShapes_Bck.EditValue = true;
            this.cShowShapes_Bck.Location = new System.Drawing.Point(224, 117);
            this.cShowShapes_Bck.Name = "cShowShapes_Bck";
            this.cShowShapes_Bck.Properties.OffText = "Off";
            this.cShowShapes_Bck.Properties.OnText = "On";
            this.cShowShapes_Bck.Size = new System.Drawing.Size(92, 24);
            this.cShowShapes_Bck.TabIndex = 67;
            this.cShowShapes_Bck.Tag = "x";
            // 
            // cShowDots_Bck
            // 
            this.cShowDots_Bck.EditValue = true;
            this.cShowDots_Bck.Location = new System.Drawing.Point(223, 91);
            this.cShowDots_Bck.Name = "cShowDots_Bck";
            this.cShowDots_Bck.Properties.OffText = "Off";
            this.cShowDots_Bck.Properties.OnText = "On";
            this.cShowDots_Bck.Size = new System.Drawing.Size(92, 24);
            this.cShowDots_Bck.TabIndex = 66;
            this.cShowDots_Bck.Tag = "x";
            // 
            // cShowTitles_Bck
            // 
            this.cShowTitles_Bck.EditValue = true;
            this.cShowTitles_Bck.Location = new System.Drawing.Point(223, 66);
            this.cShowTitles_Bck.Name = "cShowTitles_Bck";
            this.cShowTitles_Bck.Properties.OffText = "Off";
            this.cShowTitles_Bck.Properties.OnText = "On";
            this.cShowTitles_Bck.Size = new System.Drawing.Size(92, 24);
            this.cShowTitles_Bck.TabIndex = 65;
            this.cShowTitles_Bck.Tag = "x";
            // 
            // labelControl51
            // 
            this.labelControl51.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.labelControl51.Appearance.Options.UseFont = true;
            this.labelControl51.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl51.Location = new System.Drawing.Point(224, 22);
            this.labelControl51.Name = "labelControl51";
            this.labelControl51.Size = new System.Drawing.Size(91, 19);
            this.labelControl51.TabIndex = 64;
            this.labelControl51.Text = "Bck Layer";
            this.labelControl51.ToolTipController = this.toolTipController1;
            // 
            // labelControl36
            // 
            this.labelControl36.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.labelControl36.Appearance.Options.UseFont = true;
            this.labelControl36.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl36.Location = new System.Drawing.Point(113, 22);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(92, 19);
            this.labelControl36.TabIndex = 63;
            this.labelControl36.Text = "Top Layer";
            this.labelControl36.ToolTipController = this.toolTipController1;
            // 
            // cShowPins_Bck
            // 
            this.cShowPins_Bck.Location = new System.Drawing.Point(224, 39);
            this.cShowPins_Bck.Name = "cShowPins_Bck";
            this.cShowPins_Bck.Properties.OffText = "Off";
            this.cShowPins_Bck.Properties.OnText = "On";
            this.cShowPins_Bck.Size = new System.Drawing.Size(91, 24);
            this.cShowPins_Bck.TabIndex = 62;
            this.cShowPins_Bck.Tag = "x";
            // 
            // labelControl34
            // 
            this.labelControl34.Appearance.Options.UseTextOptions = true;
            this.labelControl34.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl34.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl34.Location = new System.Drawing.Point(0, 120);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(107, 19);
            this.labelControl34.TabIndex = 61;
            this.labelControl34.Text = "Show Shapes";
            this.labelControl34.ToolTip = "Show the <b>Map Shapes</b> at the locations defined in Coordinates Field";
            this.labelControl34.ToolTipController = this.toolTipController1;
            // 
            // cShowShapes
            // 
            this.cShowShapes.EditValue = true;
            this.cShowShapes.Location = new System.Drawing.Point(113, 117);
            this.cShowShapes.Name = "cShowShapes";
            this.cShowShapes.Properties.OffText = "Off";
            this.cShowShapes.Properties.OnText = "On";
            this.cShowShapes.Size = new System.Drawing.Size(92, 24);
            this.cShowShapes.TabIndex = 60;
            this.cShowShapes.Tag = "x";
            // 
            // labelControl33
            // 
            this.labelControl33.Appearance.Options.UseTextOptions = true;
            this.labelControl33.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl33.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl33.Location = new System.Drawing.Point(0, 95);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(107, 19);
            this.labelControl33.TabIndex = 59;
            this.labelControl33.Text = "Show Dots";
            this.labelControl33.ToolTip = "Show the <b>Map Dot</b> (circle, square, icon, image) at lat, long location";
            this.labelControl33.ToolTipController = this.toolTipController1;
            // 
            // cShowDots
            // 
            this.cShowDots.EditValue = true;
            this.cShowDots.Location = new System.Drawing.Point(113, 92);
            this.cShowDots.Name = "cShowDots";
            this.cShowDots.Properties.OffText = "Off";
            this.cShowDots.Properties.OnText = "On";
            this.cShowDots.Size = new System.Drawing.Size(92, 24);
            this.cShowDots.TabIndex = 58;
            this.cShowDots.Tag = "x";
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.Options.UseTextOptions = true;
            this.labelControl31.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl31.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl31.Location = new System.Drawing.Point(0, 69);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(107, 19);
            this.labelControl31.TabIndex = 57;
            this.labelControl31.Text = "Show Text";
            this.labelControl31.ToolTip = "Show the <b>Text</b> at lat, long location";
            this.labelControl31.ToolTipController = this.toolTipController1;
            // 
            // cShowTitles
            // 
            this.cShowTitles.EditValue = true;
            this.cShowTitles.Location = new System.Drawing.Point(113, 65);
            this.cShowTitles.Name = "cShowTitles";
            this.cShowTitles.Properties.OffText = "Off";
            this.cShowTitles.Properties.OnText = "On";
            this.cShowTitles.Size = new System.Drawing.Size(92, 24);
            this.cShowTitles.TabIndex = 56;
            this.cShowTitles.Tag = "x";
            // 
            // labelControl29
            // 
            this.labelControl29.Appearance.Options.UseTextOptions = true;
            this.labelControl29.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl29.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl29.Location = new System.Drawing.Point(0, 42);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(107, 19);
            this.labelControl29.TabIndex = 55;
            this.labelControl29.Text = "Show Pins";
            this.labelControl29.ToolTip = "Show the <b>Map Pushpins</b> at lat, long location";
            this.labelControl29.ToolTipController = this.toolTipController1;
            // 
            // groupControl7
            // 
            this.groupControl7.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.groupControl7.AppearanceCaption.Options.UseFont = true;
            this.groupControl7.Controls.Add(this.LabelLegendTitle);
            this.groupControl7.Controls.Add(this.cLegendTitle);
            this.groupControl7.Controls.Add(this.labelControl14);
            this.groupControl7.Controls.Add(this.cColorListExpression);
            this.groupControl7.Controls.Add(this.labelControl13);
            this.groupControl7.Controls.Add(this.cValueListExpression);
            this.groupControl7.Location = new System.Drawing.Point(13, 471);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(591, 105);
            this.groupControl7.TabIndex = 24;
            this.groupControl7.Text = "Choropleth Settings";
            this.groupControl7.ToolTipController = this.toolTipController1;
            // 
            // LabelLegendTitle
            // 
            this.LabelLegendTitle.Appearance.Options.UseTextOptions = true;
            this.LabelLegendTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.LabelLegendTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.LabelLegendTitle.Location = new System.Drawing.Point(43, 76);
            this.LabelLegendTitle.Name = "LabelLegendTitle";
            this.LabelLegendTitle.Size = new System.Drawing.Size(67, 19);
            this.LabelLegendTitle.TabIndex = 55;
            this.LabelLegendTitle.Text = "Legend Title";
            this.LabelLegendTitle.ToolTip = "The Title to show in Legend.  If blank, no legend is shown.";
            this.LabelLegendTitle.ToolTipController = this.toolTipController1;
            // 
            // cLegendTitle
            // 
            this.cLegendTitle.EditValue = "";
            this.cLegendTitle.Location = new System.Drawing.Point(116, 76);
            this.cLegendTitle.Name = "cLegendTitle";
            this.cLegendTitle.Properties.Appearance.Options.UseTextOptions = true;
            this.cLegendTitle.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cLegendTitle.Size = new System.Drawing.Size(460, 20);
            this.cLegendTitle.TabIndex = 52;
            this.cLegendTitle.Tag = "x";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl14.Location = new System.Drawing.Point(3, 50);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(107, 19);
            this.labelControl14.TabIndex = 54;
            this.labelControl14.Text = "ColorList Expression";
            this.labelControl14.ToolTip = "An expression that controls which named colors to include in the Choropleth mappi" +
    "ng";
            this.labelControl14.ToolTipController = this.toolTipController1;
            // 
            // cColorListExpression
            // 
            this.cColorListExpression.EditValue = "";
            this.cColorListExpression.Location = new System.Drawing.Point(116, 50);
            this.cColorListExpression.Name = "cColorListExpression";
            this.cColorListExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cColorListExpression.Properties.PopupFormMinSize = new System.Drawing.Size(460, 0);
            this.cColorListExpression.Properties.ShowIcon = false;
            this.cColorListExpression.Size = new System.Drawing.Size(460, 20);
            this.cColorListExpression.TabIndex = 51;
            this.cColorListExpression.Tag = "x";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl13.Location = new System.Drawing.Point(3, 24);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(107, 19);
            this.labelControl13.TabIndex = 53;
            this.labelControl13.Text = "ValueList Expression";
            this.labelControl13.ToolTip = "An expression that controls which values (range stops) to include in the Choropl" +
    "eth mapping";
            this.labelControl13.ToolTipController = this.toolTipController1;
            // 
            // cValueListExpression
            // 
            this.cValueListExpression.EditValue = "";
            this.cValueListExpression.Location = new System.Drawing.Point(116, 24);
            this.cValueListExpression.Name = "cValueListExpression";
            this.cValueListExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cValueListExpression.Properties.PopupFormMinSize = new System.Drawing.Size(460, 0);
            this.cValueListExpression.Properties.ShowIcon = false;
            this.cValueListExpression.Size = new System.Drawing.Size(460, 20);
            this.cValueListExpression.TabIndex = 50;
            this.cValueListExpression.Tag = "x";
            // 
            // MapEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 587);
            this.Controls.Add(this.groupControl7);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl5);
            this.Controls.Add(this.groupControl6);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.cCancelButton);
            this.Controls.Add(this.cOKButton);
            this.Name = "MapEditorForm";
            this.ShowIcon = false;
            this.Text = "Proteus Map Control Editor";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotShape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeBorderWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ZoomLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Latitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Longitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Polygon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowDesignExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSelectedOutline_Width.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextColorProperties.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBingKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMultiShapeExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowDesignExpression_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cInitialLocationAndZoom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cBackgroundDataSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeValue_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotSize_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderWidth_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotShape_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotColor_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_DotBorderColor_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeBorderWidth_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ZoomLevel_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Latitude_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Longitude_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeLength_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_Polygon_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeText_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeDescription_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFieldName_ShapeColor_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowPins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cMapBackgroundImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowMap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowShapes_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowDots_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowTitles_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowPins_Bck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowShapes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowDots.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowTitles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
            this.groupControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cLegendTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cColorListExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueListExpression.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
