using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using System.Windows.Forms;
using Microsoft.CSharp;
using BRAVEBEX.Windows;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
	// QSGridColumnEditorBuilder
    public partial class QSGridColumnEditorBuilder : XtraForm
    {
        private void InitializeComponentPart3()
        {
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QSGridColumnEditorBuilder));
	        DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
	        DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
	        DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
	        DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
	        // Step Size Label
	        labelControl21.Size = new System.Drawing.Size(48, 13);
	        labelControl21.TabIndex = 33;
	        labelControl21.Text = "Step Size:";
	        // Max Value Label
	        labelControl22.Location = new System.Drawing.Point(61, 74);
	        labelControl22.Name = "labelControl22";
	        labelControl22.Size = new System.Drawing.Size(53, 13);
	        labelControl22.TabIndex = 31;
	        labelControl22.Text = "Max Value:";
	        // Min Value Label
	        labelControl23.Location = new System.Drawing.Point(65, 48);
	        labelControl23.Name = "labelControl23";
	        labelControl23.Size = new System.Drawing.Size(49, 13);
	        labelControl23.TabIndex = 29;
	        labelControl23.Text = "Min Value:";
	        // cSpinEditMinValue
	        cSpinEditMinValue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
	        cSpinEditMinValue.Location = new System.Drawing.Point(120, 45);
	        cSpinEditMinValue.Name = "cSpinEditMinValue";
	        cSpinEditMinValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        cSpinEditMinValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        cSpinEditMinValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        cSpinEditMinValue.Size = new System.Drawing.Size(116, 20);
	        cSpinEditMinValue.TabIndex = 28;
	        // 
	        // cPage_TrackBar
	        // 
	        this.cPage_TrackBar.Controls.Add(this.cTrackBarLargeChange);
	        this.cPage_TrackBar.Controls.Add(this.cTrackBarMaxValue);
	        this.cPage_TrackBar.Controls.Add(this.labelControl25);
	        this.cPage_TrackBar.Controls.Add(this.labelControl26);
	        this.cPage_TrackBar.Controls.Add(this.labelControl27);
	        this.cPage_TrackBar.Controls.Add(this.cTrackBarMinValue);
	        this.cPage_TrackBar.DescriptionText = "Set the properties you want for your TrackBar (Slider)";
	        this.cPage_TrackBar.Name = "cPage_TrackBar";
	        this.cPage_TrackBar.Size = new System.Drawing.Size(581, 600);
	        this.cPage_TrackBar.Text = "TrackBar Properties";
	        // cTrackBarLargeChange
	        this.cTrackBarLargeChange.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
	        this.cTrackBarLargeChange.Location = new System.Drawing.Point(120, 97);
	        this.cTrackBarLargeChange.Name = "cTrackBarLargeChange";
	        this.cTrackBarLargeChange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        this.cTrackBarLargeChange.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        this.cTrackBarLargeChange.Properties.IsFloatValue = false;
	        this.cTrackBarLargeChange.Properties.Mask.EditMask = "N00";
	        this.cTrackBarLargeChange.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        this.cTrackBarLargeChange.Size = new System.Drawing.Size(116, 20);
	        this.cTrackBarLargeChange.TabIndex = 41;
	        // cTrackBarMaxValue
	        this.cTrackBarMaxValue.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
	        this.cTrackBarMaxValue.Location = new System.Drawing.Point(120, 71);
	        this.cTrackBarMaxValue.Name = "cTrackBarMaxValue";
	        this.cTrackBarMaxValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        this.cTrackBarMaxValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        this.cTrackBarMaxValue.Properties.IsFloatValue = false;
	        this.cTrackBarMaxValue.Properties.Mask.EditMask = "N00";
	        this.cTrackBarMaxValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        this.cTrackBarMaxValue.Size = new System.Drawing.Size(116, 20);
	        this.cTrackBarMaxValue.TabIndex = 40;
	        // Step Size Label
	        this.labelControl25.Location = new System.Drawing.Point(66, 100);
	        this.labelControl25.Name = "labelControl25";
	        this.labelControl25.Size = new System.Drawing.Size(48, 13);
	        this.labelControl25.TabIndex = 39;
	        this.labelControl25.Text = "Step Size:";
	        // Max Value Label
	        this.labelControl26.Location = new System.Drawing.Point(61, 74);
	        this.labelControl26.Name = "labelControl26";
	        this.labelControl26.Size = new System.Drawing.Size(53, 13);
	        this.labelControl26.TabIndex = 38;
	        this.labelControl26.Text = "Max Value:";
	        // Min Value Label
	        this.labelControl27.Location = new System.Drawing.Point(65, 48);
	        this.labelControl27.Name = "labelControl27";
	        this.labelControl27.Size = new System.Drawing.Size(49, 13);
	        this.labelControl27.TabIndex = 37;
	        this.labelControl27.Text = "Min Value:";
	        // cTrackBarMinValue
	        this.cTrackBarMinValue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
	        this.cTrackBarMinValue.Location = new System.Drawing.Point(120, 45);
	        this.cTrackBarMinValue.Name = "cTrackBarMinValue";
	        this.cTrackBarMinValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        this.cTrackBarMinValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        this.cTrackBarMinValue.Properties.IsFloatValue = false;
	        this.cTrackBarMinValue.Properties.Mask.EditMask = "N00";
	        this.cTrackBarMinValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        this.cTrackBarMinValue.Size = new System.Drawing.Size(116, 20);
	        this.cTrackBarMinValue.TabIndex = 36;
	        // 
	        // cPage_ProgressBar
	        // 
	        this.cPage_ProgressBar.Controls.Add(this.labelControl31);
	        this.cPage_ProgressBar.Controls.Add(this.cProgressBarStyle);
	        this.cPage_ProgressBar.Controls.Add(this.labelControl30);
	        this.cPage_ProgressBar.Controls.Add(this.labelControl29);
	        this.cPage_ProgressBar.Controls.Add(this.cProgressBarEndColor);
	        this.cPage_ProgressBar.Controls.Add(this.labelControl28);
	        this.cPage_ProgressBar.Controls.Add(this.cProgressBarStartColor);
	        this.cPage_ProgressBar.Controls.Add(this.cProgressBarType);
	        this.cPage_ProgressBar.DescriptionText = "Set the properties you want for your ProgressBar";
	        this.cPage_ProgressBar.Name = "cPage_ProgressBar";
	        this.cPage_ProgressBar.Size = new System.Drawing.Size(581, 600);
	        this.cPage_ProgressBar.Text = "ProgressBar Properties";
	        // Style Label
	        this.labelControl31.Location = new System.Drawing.Point(86, 126);
	        this.labelControl31.Name = "labelControl31";
	        this.labelControl31.Size = new System.Drawing.Size(28, 13);
	        this.labelControl31.TabIndex = 45;
	        this.labelControl31.Text = "Style:";
	        // cProgressBarStyle
	        this.cProgressBarStyle.EditValue = "Flat";
	        this.cProgressBarStyle.Location = new System.Drawing.Point(120, 123);
	        this.cProgressBarStyle.Name = "cProgressBarStyle";
	        this.cProgressBarStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cProgressBarStyle.Properties.Items.AddRange(new object[] {
            "Flat",
            "UltraFlat",
            "Office2003",
            "Style3D",
            "Skin"});
	        this.cProgressBarStyle.Size = new System.Drawing.Size(116, 20);
	        this.cProgressBarStyle.TabIndex = 44;
	        // Type Label
	        this.labelControl30.Location = new System.Drawing.Point(86, 100);
	        this.labelControl30.Name = "labelControl30";
	        this.labelControl30.Size = new System.Drawing.Size(28, 13);
	        this.labelControl30.TabIndex = 43;
	        this.labelControl30.Text = "Type:";
	        // End Color Label
	        this.labelControl29.Location = new System.Drawing.Point(64, 74);
	        this.labelControl29.Name = "labelControl29";
	        this.labelControl29.Size = new System.Drawing.Size(50, 13);
	        this.labelControl29.TabIndex = 41;
	        this.labelControl29.Text = "End Color:";
	        // cProgressBarEndColor
	        this.cProgressBarEndColor.EditValue = System.Drawing.Color.Empty;
	        this.cProgressBarEndColor.Location = new System.Drawing.Point(120, 71);
	        this.cProgressBarEndColor.Name = "cProgressBarEndColor";
	        this.cProgressBarEndColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cProgressBarEndColor.Properties.Mask.EditMask = "N00";
	        this.cProgressBarEndColor.Properties.ShowCustomColors = false;
	        this.cProgressBarEndColor.Properties.ShowSystemColors = false;
	        this.cProgressBarEndColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
	        this.cProgressBarEndColor.Size = new System.Drawing.Size(116, 20);
	        this.cProgressBarEndColor.TabIndex = 40;
	        // Start Color Label
	        this.labelControl28.Location = new System.Drawing.Point(58, 48);
	        this.labelControl28.Name = "labelControl28";
	        this.labelControl28.Size = new System.Drawing.Size(56, 13);
	        this.labelControl28.TabIndex = 39;
	        this.labelControl28.Text = "Start Color:";
	        // cProgressBarStartColor
	        this.cProgressBarStartColor.EditValue = System.Drawing.Color.Empty;
	        this.cProgressBarStartColor.Location = new System.Drawing.Point(120, 45);
	        this.cProgressBarStartColor.Name = "cProgressBarStartColor";
	        this.cProgressBarStartColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cProgressBarStartColor.Properties.Mask.EditMask = "N00";
	        this.cProgressBarStartColor.Properties.ShowCustomColors = false;
	        this.cProgressBarStartColor.Properties.ShowSystemColors = false;
	        this.cProgressBarStartColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
	        this.cProgressBarStartColor.Size = new System.Drawing.Size(116, 20);
	        this.cProgressBarStartColor.TabIndex = 38;
	        // cProgressBarType
	        this.cProgressBarType.EditValue = "Broken";
	        this.cProgressBarType.Location = new System.Drawing.Point(120, 97);
	        this.cProgressBarType.Name = "cProgressBarType";
	        this.cProgressBarType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cProgressBarType.Properties.Items.AddRange(new object[] {
            "Solid",
            "Broken"});
	        this.cProgressBarType.Size = new System.Drawing.Size(116, 20);
	        this.cProgressBarType.TabIndex = 42;
	        // 
	        // cPage_ImageComboBox
	        // 
	        this.cPage_ImageComboBox.Controls.Add(this.labelControl39);
	        this.cPage_ImageComboBox.Controls.Add(this.cImageDropdownGrid);
	        this.cPage_ImageComboBox.DescriptionText = "Create the items you wish to use in your Image Dropdown list.";
	        this.cPage_ImageComboBox.Name = "cPage_ImageComboBox";
	        this.cPage_ImageComboBox.Size = new System.Drawing.Size(581, 600);
	        this.cPage_ImageComboBox.Text = "Image Dropdown Properties";
	        // 
	        // labelControl39
	        // 
	        this.labelControl39.Location = new System.Drawing.Point(25, 13);
	        this.labelControl39.Name = "labelControl39";
	        this.labelControl39.Size = new System.Drawing.Size(81, 13);
	        this.labelControl39.TabIndex = 3;
	        this.labelControl39.Text = "Build items in list:";
	        // 
	        // cImageDropdownGrid
	        // 
	        this.cImageDropdownGrid.Location = new System.Drawing.Point(25, 32);
	        this.cImageDropdownGrid.MainView = this.gridView2;
	        this.cImageDropdownGrid.Name = "cImageDropdownGrid";
	        this.cImageDropdownGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cRepositoryItemImageComboBox});
	        this.cImageDropdownGrid.Size = new System.Drawing.Size(532, 256);
	        this.cImageDropdownGrid.TabIndex = 0;
	        this.cImageDropdownGrid.UseEmbeddedNavigator = true;
	        this.cImageDropdownGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
	        // 
	        // gridView2
	        // 
	        this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImageIndex,
            this.colValue,
            this.colText});
	        this.gridView2.GridControl = this.cImageDropdownGrid;
	        this.gridView2.Name = "gridView2";
	        this.gridView2.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
	        this.gridView2.OptionsView.ShowGroupPanel = false;
	        // 
	        // colImageIndex
	        // 
	        this.colImageIndex.Caption = "Image";
	        this.colImageIndex.ColumnEdit = this.cRepositoryItemImageComboBox;
	        this.colImageIndex.FieldName = "ImageIndex";
	        this.colImageIndex.Name = "colImageIndex";
	        this.colImageIndex.Visible = true;
	        this.colImageIndex.VisibleIndex = 0;
	        this.colImageIndex.Width = 103;
	        // 
	        // cRepositoryItemImageComboBox
	        // 
	        this.cRepositoryItemImageComboBox.AutoHeight = false;
	        this.cRepositoryItemImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cRepositoryItemImageComboBox.Name = "cRepositoryItemImageComboBox";
	        // 
	        // colValue
	        // 
	        this.colValue.Caption = "Value";
	        this.colValue.FieldName = "Value";
	        this.colValue.Name = "colValue";
	        this.colValue.ToolTip = "Note: Enclose item in double-quotes to give it the data type String.";
	        this.colValue.Visible = true;
	        this.colValue.VisibleIndex = 1;
	        this.colValue.Width = 145;
	        // 
	        // colText
	        // 
	        this.colText.Caption = "Text";
	        this.colText.FieldName = "Text";
	        this.colText.Name = "colText";
	        this.colText.Visible = true;
	        this.colText.VisibleIndex = 2;
	        this.colText.Width = 351;
	        // 
	        // cPage_TreeList
	        // 
	        this.cPage_TreeList.Controls.Add(this.labelControl73);
	        this.cPage_TreeList.Controls.Add(this.cStyleEvenRows);
	        this.cPage_TreeList.Controls.Add(this.labelControl72);
	        this.cPage_TreeList.Controls.Add(this.cShowAutoFilter);
	        this.cPage_TreeList.Controls.Add(this.labelControl71);
	        this.cPage_TreeList.Controls.Add(this.cShowSearchBox);
	        this.cPage_TreeList.Controls.Add(this.labelControl70);
	        this.cPage_TreeList.Controls.Add(this.cDisableAddRootButton);
	        this.cPage_TreeList.Controls.Add(this.labelControl59);
	        this.cPage_TreeList.Controls.Add(this.labelControl58);
	        this.cPage_TreeList.Controls.Add(this.cCanDropExpression);
	        this.cPage_TreeList.Controls.Add(this.labelControl57);
	        this.cPage_TreeList.Controls.Add(this.cCanDragExpression);
	        this.cPage_TreeList.Controls.Add(this.labelControl56);
	        this.cPage_TreeList.Controls.Add(this.cRolesThatCanDragNodes);
	        this.cPage_TreeList.Controls.Add(this.labelControl55);
	        this.cPage_TreeList.Controls.Add(this.cReturnField);
	        this.cPage_TreeList.Controls.Add(this.cImageIndexField);
	        this.cPage_TreeList.Controls.Add(this.labelControl46);
	        this.cPage_TreeList.Controls.Add(this.labelControl40);
	        this.cPage_TreeList.Controls.Add(this.labelControl41);
	        this.cPage_TreeList.Controls.Add(this.labelControl42);
	        this.cPage_TreeList.Controls.Add(this.labelControl43);
	        this.cPage_TreeList.Controls.Add(this.labelControl44);
	        this.cPage_TreeList.Controls.Add(this.labelControl45);
	        this.cPage_TreeList.Controls.Add(this.cKeyField);
	        this.cPage_TreeList.Controls.Add(this.cParentField);
	        this.cPage_TreeList.Controls.Add(this.cExpandLevel);
	        this.cPage_TreeList.Controls.Add(this.cExpandButtons);
	        this.cPage_TreeList.Controls.Add(this.cRolesThatCanEditTree);
	        this.cPage_TreeList.Controls.Add(this.cHeaderText);
	        this.cPage_TreeList.DescriptionText = "Set the properties you want for your TreeList control";
	        this.cPage_TreeList.Name = "cPage_TreeList";
	        this.cPage_TreeList.Size = new System.Drawing.Size(581, 600);
			this.cPage_TreeList.Text = "TreeList Properties";
	        // 
	        // labelControl73
	        // 
	        this.labelControl73.Location = new System.Drawing.Point(28, 346);
	        this.labelControl73.Name = "labelControl73";
	        this.labelControl73.Size = new System.Drawing.Size(84, 13);
	        this.labelControl73.TabIndex = 49;
	        this.labelControl73.Text = "Style Even Rows:";
	        this.labelControl73.ToolTip = "Control if every even row is styled differently.";
	        this.labelControl73.ToolTipTitle = "Style Even Rows";
	        // 
	        // cStyleEvenRows
	        // 
	        this.cStyleEvenRows.EditValue = true;
	        this.cStyleEvenRows.Location = new System.Drawing.Point(120, 343);
	        this.cStyleEvenRows.Name = "cStyleEvenRows";
	        this.cStyleEvenRows.Properties.Caption = "";
	        this.cStyleEvenRows.Size = new System.Drawing.Size(44, 19);
	        this.cStyleEvenRows.TabIndex = 48;
	        // 
	        // labelControl72
	        // 
	        this.labelControl72.Location = new System.Drawing.Point(29, 327);
	        this.labelControl72.Name = "labelControl72";
	        this.labelControl72.Size = new System.Drawing.Size(83, 13);
	        this.labelControl72.TabIndex = 47;
	        this.labelControl72.Text = "Show Auto Filter:";
	        this.labelControl72.ToolTip = "Control if an AutoFilter row is visible to filter on each individual columns.";
	        this.labelControl72.ToolTipTitle = "Show Auto Filter";
	        // 
	        // cShowAutoFilter
	        // 
	        this.cShowAutoFilter.Location = new System.Drawing.Point(120, 324);
	        this.cShowAutoFilter.Name = "cShowAutoFilter";
	        this.cShowAutoFilter.Properties.Caption = "";
	        this.cShowAutoFilter.Size = new System.Drawing.Size(44, 19);
	        this.cShowAutoFilter.TabIndex = 42;
	        // 
	        // labelControl71
	        // 
	        this.labelControl71.Location = new System.Drawing.Point(25, 308);
	        this.labelControl71.Name = "labelControl71";
	        this.labelControl71.Size = new System.Drawing.Size(87, 13);
	        this.labelControl71.TabIndex = 45;
	        this.labelControl71.Text = "Show Search Box:";
	        this.labelControl71.ToolTip = "Control if a search panel is shown to filter nodes in tree (on any column)";
	        this.labelControl71.ToolTipTitle = "Show Search Box";
	        // 
	        // cShowSearchBox
	        // 
	        this.cShowSearchBox.Location = new System.Drawing.Point(120, 305);
	        this.cShowSearchBox.Name = "cShowSearchBox";
	        this.cShowSearchBox.Properties.Caption = "";
	        this.cShowSearchBox.Size = new System.Drawing.Size(44, 19);
			this.cShowSearchBox.TabIndex = 40;
			// 
	        // labelControl70
	        // 
	        this.labelControl70.Location = new System.Drawing.Point(30, 230);
	        this.labelControl70.Name = "labelControl70";
	        this.labelControl70.Size = new System.Drawing.Size(83, 13);
	        this.labelControl70.TabIndex = 42;
	        this.labelControl70.Text = "Disable Root Btn:";
	        this.labelControl70.ToolTip = "Expression that controls if the Add Root Button is disabled, preventing any user" +
	        " from adding root node to tree.";
	        this.labelControl70.ToolTipController = this.toolTipController1;
	        // 
	        // cDisableAddRootButton
	        // 
	        this.cDisableAddRootButton.EditValue = "false";
	        this.cDisableAddRootButton.Location = new System.Drawing.Point(119, 227);
	        this.cDisableAddRootButton.Name = "cDisableAddRootButton";
	        this.cDisableAddRootButton.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cDisableAddRootButton.Properties.PopupFormMinSize = new System.Drawing.Size(400, 0);
	        this.cDisableAddRootButton.Properties.ShowIcon = false;
	        this.cDisableAddRootButton.Size = new System.Drawing.Size(435, 20);
	        this.cDisableAddRootButton.TabIndex = 34;
	        // 
	        // labelControl59
	        // 
	        this.labelControl59.Appearance.Font = new System.Drawing.Font("Webdings", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
	        this.labelControl59.Appearance.ForeColor = System.Drawing.Color.Blue;
	        this.labelControl59.Appearance.Options.UseFont = true;
	        this.labelControl59.Appearance.Options.UseForeColor = true;
	        this.labelControl59.Location = new System.Drawing.Point(538, 266);
	        this.labelControl59.Name = "labelControl59";
	        this.labelControl59.Size = new System.Drawing.Size(17, 19);
	        superToolTip1.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
	        toolTipTitleItem2.Text = "Some information on Nodes and expressions:";
	        toolTipItem1.LeftIndent = 6;
	        toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
	        toolTipTitleItem3.LeftIndent = 6;
	        toolTipTitleItem3.Text = "Example:\r\n((DragNode.Level == DropNode.Level) && (InsertDirection != \"None\"))";
	        superToolTip1.Items.Add(toolTipTitleItem2);
	        superToolTip1.Items.Add(toolTipItem1);
	        superToolTip1.Items.Add(toolTipTitleItem3);
	        superToolTip1.MaxWidth = 500;
	        this.labelControl59.SuperTip = superToolTip1;
	        this.labelControl59.TabIndex = 41;
	        this.labelControl59.Text = "i";
	        this.labelControl59.ToolTip = "Info on Nodes and how to write Expressions based on them.";
	        this.labelControl59.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl58
	        // 
	        this.labelControl58.Location = new System.Drawing.Point(29, 282);
	        this.labelControl58.Name = "labelControl58";
	        this.labelControl58.Size = new System.Drawing.Size(84, 13);
	        this.labelControl58.TabIndex = 39;
	        this.labelControl58.Text = "Allow Drop Expr.:";
	        this.labelControl58.ToolTip = "Expression that controls if the dragged node can be dropped on another node.";
	        this.labelControl58.ToolTipController = this.toolTipController1;
	        // 
	        // cCanDropExpression
	        // 
	        this.cCanDropExpression.EditValue = "true";
	        this.cCanDropExpression.Location = new System.Drawing.Point(120, 279);
	        this.cCanDropExpression.Name = "cCanDropExpression";
	        this.cCanDropExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cCanDropExpression.Properties.PopupFormMinSize = new System.Drawing.Size(400, 0);
	        this.cCanDropExpression.Properties.ShowIcon = false;
	        this.cCanDropExpression.Size = new System.Drawing.Size(401, 20);
	        this.cCanDropExpression.TabIndex = 38;
	        // 
	        // labelControl57
	        // 
	        this.labelControl57.Location = new System.Drawing.Point(29, 256);
	        this.labelControl57.Name = "labelControl57";
	        this.labelControl57.Size = new System.Drawing.Size(84, 13);
	        this.labelControl57.TabIndex = 37;
	        this.labelControl57.Text = "Allow Drag Expr.:";
	        this.labelControl57.ToolTip = "Expression that controls if a node can be dragged.";
	        this.labelControl57.ToolTipController = this.toolTipController1;
	        // 
	        // cCanDragExpression
	        // 
	        this.cCanDragExpression.EditValue = "true";
	        this.cCanDragExpression.Location = new System.Drawing.Point(120, 253);
	        this.cCanDragExpression.Name = "cCanDragExpression";
	        this.cCanDragExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cCanDragExpression.Properties.PopupFormMinSize = new System.Drawing.Size(400, 0);
	        this.cCanDragExpression.Properties.ShowIcon = false;
	        this.cCanDragExpression.Size = new System.Drawing.Size(401, 20);
	        this.cCanDragExpression.TabIndex = 36;
	        // 
	        // labelControl56
	        // 
	        this.labelControl56.Location = new System.Drawing.Point(250, 204);
	        this.labelControl56.Name = "labelControl56";
	        this.labelControl56.Size = new System.Drawing.Size(108, 13);
	        this.labelControl56.TabIndex = 36;
	        this.labelControl56.Text = "Allow Drag && Drop for:";
	        this.labelControl56.ToolTip = "The Groups that can Drag and Drop nodes in the tree";
	        this.labelControl56.ToolTipController = this.toolTipController1;
	        // 
	        // cRolesThatCanDragNodes
	        // 
	        this.cRolesThatCanDragNodes.EditValue = "";
	        this.cRolesThatCanDragNodes.Location = new System.Drawing.Point(364, 201);
	        this.cRolesThatCanDragNodes.Name = "cRolesThatCanDragNodes";
	        this.cRolesThatCanDragNodes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cRolesThatCanDragNodes.Size = new System.Drawing.Size(190, 20);
	        this.cRolesThatCanDragNodes.TabIndex = 32;
	        this.cRolesThatCanDragNodes.ToolTip = "It checked, the used will see buttons for editing tree (Add Root, Add Child, Dele" +
	        "te Nodes).";
	        // 
	        // labelControl55
	        // 
	        this.labelControl55.Location = new System.Drawing.Point(250, 178);
	        this.labelControl55.Name = "labelControl55";
	        this.labelControl55.Size = new System.Drawing.Size(108, 13);
	        this.labelControl55.TabIndex = 34;
	        this.labelControl55.Text = "Show Edit Buttons for:";
	        this.labelControl55.ToolTip = "The Groups that can see the editing buttons for tree structure.";
	        this.labelControl55.ToolTipController = this.toolTipController1;
	        // 
	        // cReturnField
	        // 
	        this.cReturnField.Location = new System.Drawing.Point(119, 123);
	        this.cReturnField.Name = "cReturnField";
	        this.cReturnField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cReturnField.Size = new System.Drawing.Size(435, 20);
	        this.cReturnField.TabIndex = 22;
	        // 
	        // cImageIndexField
	        // 
	        this.cImageIndexField.Location = new System.Drawing.Point(119, 97);
	        this.cImageIndexField.Name = "cImageIndexField";
	        this.cImageIndexField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cImageIndexField.Size = new System.Drawing.Size(435, 20);
	        this.cImageIndexField.TabIndex = 20;
	        // 
	        // labelControl46
	        // 
	        this.labelControl46.Location = new System.Drawing.Point(51, 126);
	        this.labelControl46.Name = "labelControl46";
	        this.labelControl46.Size = new System.Drawing.Size(62, 13);
	        this.labelControl46.TabIndex = 29;
	        this.labelControl46.Text = "Return Field:";
	        this.labelControl46.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl40
	        // 
	        this.labelControl40.Location = new System.Drawing.Point(33, 204);
	        this.labelControl40.Name = "labelControl40";
	        this.labelControl40.Size = new System.Drawing.Size(80, 13);
	        this.labelControl40.TabIndex = 27;
	        this.labelControl40.Text = "Expand Buttons:";
	        this.labelControl40.ToolTip = "The number of direct levels to expand to.  Each level has its own button.";
	        this.labelControl40.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl41
	        // 
	        this.labelControl41.Location = new System.Drawing.Point(44, 178);
	        this.labelControl41.Name = "labelControl41";
	        this.labelControl41.Size = new System.Drawing.Size(68, 13);
	        this.labelControl41.TabIndex = 25;
	        this.labelControl41.Text = "Expand Level:";
	        this.labelControl41.ToolTip = "The level to expand to initially.";
	        this.labelControl41.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl42
	        // 
	        this.labelControl42.Location = new System.Drawing.Point(48, 152);
	        this.labelControl42.Name = "labelControl42";
	        this.labelControl42.Size = new System.Drawing.Size(64, 13);
	        this.labelControl42.TabIndex = 23;
	        this.labelControl42.Text = "Header Text:";
	        this.labelControl42.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl43
	        // 
	        this.labelControl43.Location = new System.Drawing.Point(26, 100);
	        this.labelControl43.Name = "labelControl43";
	        this.labelControl43.Size = new System.Drawing.Size(87, 13);
	        this.labelControl43.TabIndex = 21;
	        this.labelControl43.Text = "ImageIndex Field:";
	        this.labelControl43.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl44
	        // 
	        this.labelControl44.Location = new System.Drawing.Point(51, 74);
	        this.labelControl44.Name = "labelControl44";
	        this.labelControl44.Size = new System.Drawing.Size(61, 13);
	        this.labelControl44.TabIndex = 19;
	        this.labelControl44.Text = "Parent Field:";
	        this.labelControl44.ToolTipController = this.toolTipController1;
	        // 
	        // labelControl45
	        // 
	        this.labelControl45.Location = new System.Drawing.Point(65, 48);
	        this.labelControl45.Name = "labelControl45";
	        this.labelControl45.Size = new System.Drawing.Size(47, 13);
	        this.labelControl45.TabIndex = 17;
	        this.labelControl45.Text = "Key Field:";
	        this.labelControl45.ToolTipController = this.toolTipController1;
	        // 
	        // cKeyField
	        // 
	        this.cKeyField.Location = new System.Drawing.Point(119, 45);
	        this.cKeyField.Name = "cKeyField";
	        this.cKeyField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cKeyField.Size = new System.Drawing.Size(435, 20);
	        this.cKeyField.TabIndex = 16;
	        // 
	        // cParentField
	        // 
	        this.cParentField.Location = new System.Drawing.Point(119, 71);
	        this.cParentField.Name = "cParentField";
	        this.cParentField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cParentField.Size = new System.Drawing.Size(435, 20);
	        this.cParentField.TabIndex = 18;
	        // 
	        // cExpandLevel
	        // 
	        this.cExpandLevel.EditValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
	        this.cExpandLevel.Location = new System.Drawing.Point(119, 175);
	        this.cExpandLevel.Name = "cExpandLevel";
	        this.cExpandLevel.Properties.Appearance.Options.UseTextOptions = true;
	        this.cExpandLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.cExpandLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        this.cExpandLevel.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        this.cExpandLevel.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        this.cExpandLevel.Size = new System.Drawing.Size(116, 20);
	        this.cExpandLevel.TabIndex = 26;
	        // 
	        // cExpandButtons
	        // 
	        this.cExpandButtons.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
	        this.cExpandButtons.Location = new System.Drawing.Point(119, 201);
	        this.cExpandButtons.Name = "cExpandButtons";
	        this.cExpandButtons.Properties.Appearance.Options.UseTextOptions = true;
	        this.cExpandButtons.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.cExpandButtons.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
	        this.cExpandButtons.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
	        this.cExpandButtons.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
	        this.cExpandButtons.Size = new System.Drawing.Size(116, 20);
	        this.cExpandButtons.TabIndex = 28;
	        // 
	        // cRolesThatCanEditTree
	        // 
	        this.cRolesThatCanEditTree.EditValue = "";
	        this.cRolesThatCanEditTree.Location = new System.Drawing.Point(364, 175);
	        this.cRolesThatCanEditTree.Name = "cRolesThatCanEditTree";
	        this.cRolesThatCanEditTree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cRolesThatCanEditTree.Size = new System.Drawing.Size(190, 20);
	        this.cRolesThatCanEditTree.TabIndex = 30;
	        this.cRolesThatCanEditTree.ToolTip = "It checked, the used will see buttons for editing tree (Add Root, Add Child, Dele" +
	        "te Nodes).";
	        // 
	        // cHeaderText
	        // 
	        this.cHeaderText.Location = new System.Drawing.Point(119, 149);
	        this.cHeaderText.Name = "cHeaderText";
	        this.cHeaderText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cHeaderText.Properties.ShowIcon = false;
	        this.cHeaderText.Size = new System.Drawing.Size(435, 20);
	        this.cHeaderText.TabIndex = 24;
	        // 
	        // cPage_CheckedComboEdit
	        // 
	        this.cPage_CheckedComboEdit.Controls.Add(this.labelControl47);
	        this.cPage_CheckedComboEdit.Controls.Add(this.textEdit1);
	        this.cPage_CheckedComboEdit.Controls.Add(this.labelControl48);
	        this.cPage_CheckedComboEdit.Controls.Add(this.textEdit2);
	        this.cPage_CheckedComboEdit.Controls.Add(this.labelControl49);
	        this.cPage_CheckedComboEdit.Controls.Add(this.cCheckedComboPopupHeight);
	        this.cPage_CheckedComboEdit.Controls.Add(this.labelControl50);
	        this.cPage_CheckedComboEdit.Controls.Add(this.cCheckedComboPopupWidth);
	        this.cPage_CheckedComboEdit.DescriptionText = "Set the properties you want for your Checked Combo control";
	        this.cPage_CheckedComboEdit.Name = "cPage_CheckedComboEdit";
	        this.cPage_CheckedComboEdit.Size = new System.Drawing.Size(581, 600);
	        this.cPage_CheckedComboEdit.Text = "Checked Combo Properties";
	        // 
	        // labelControl47
	        // 
	        this.labelControl47.Location = new System.Drawing.Point(61, 126);
	        this.labelControl47.Name = "labelControl47";
	        this.labelControl47.Size = new System.Drawing.Size(52, 13);
	        this.labelControl47.TabIndex = 15;
	        this.labelControl47.Text = "Fontname:";
	        this.labelControl47.Visible = false;
	        // 
	        // textEdit1
	        // 
	        this.textEdit1.Location = new System.Drawing.Point(119, 123);
	        this.textEdit1.Name = "textEdit1";
	        this.textEdit1.Properties.Appearance.Options.UseTextOptions = true;
	        this.textEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.textEdit1.Size = new System.Drawing.Size(116, 20);
	        this.textEdit1.TabIndex = 14;
	        this.textEdit1.Visible = false;
	        // 
	        // labelControl48
	        // 
	        this.labelControl48.Location = new System.Drawing.Point(69, 100);
	        this.labelControl48.Name = "labelControl48";
	        this.labelControl48.Size = new System.Drawing.Size(44, 13);
	        this.labelControl48.TabIndex = 13;
	        this.labelControl48.Text = "Fontsize:";
	        this.labelControl48.Visible = false;
	        // 
	        // textEdit2
	        // 
	        this.textEdit2.EditValue = "10";
	        this.textEdit2.Location = new System.Drawing.Point(119, 97);
	        this.textEdit2.Name = "textEdit2";
	        this.textEdit2.Properties.Appearance.Options.UseTextOptions = true;
	        this.textEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.textEdit2.Size = new System.Drawing.Size(116, 20);
	        this.textEdit2.TabIndex = 12;
	        this.textEdit2.Visible = false;
	        // 
	        // labelControl49
	        // 
	        this.labelControl49.Location = new System.Drawing.Point(45, 74);
	        this.labelControl49.Name = "labelControl49";
	        this.labelControl49.Size = new System.Drawing.Size(68, 13);
	        this.labelControl49.TabIndex = 11;
	        this.labelControl49.Text = "Popup Height:";
	        // 
	        // cCheckedComboPopupHeight
	        // 
	        this.cCheckedComboPopupHeight.EditValue = "300";
	        this.cCheckedComboPopupHeight.Location = new System.Drawing.Point(119, 71);
	        this.cCheckedComboPopupHeight.Name = "cCheckedComboPopupHeight";
	        this.cCheckedComboPopupHeight.Properties.Appearance.Options.UseTextOptions = true;
	        this.cCheckedComboPopupHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.cCheckedComboPopupHeight.Size = new System.Drawing.Size(116, 20);
	        this.cCheckedComboPopupHeight.TabIndex = 10;
	        // 
	        // labelControl50
	        // 
	        this.labelControl50.Location = new System.Drawing.Point(45, 48);
	        this.labelControl50.Name = "labelControl50";
	        this.labelControl50.Size = new System.Drawing.Size(65, 13);
	        this.labelControl50.TabIndex = 9;
	        this.labelControl50.Text = "Popup Width:";
	        // 
	        // cCheckedComboPopupWidth
	        // 
	        this.cCheckedComboPopupWidth.EditValue = "300";
	        this.cCheckedComboPopupWidth.Location = new System.Drawing.Point(120, 45);
	        this.cCheckedComboPopupWidth.Name = "cCheckedComboPopupWidth";
	        this.cCheckedComboPopupWidth.Properties.Appearance.Options.UseTextOptions = true;
	        this.cCheckedComboPopupWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
	        this.cCheckedComboPopupWidth.Size = new System.Drawing.Size(116, 20);
	        this.cCheckedComboPopupWidth.TabIndex = 8;
	        // 
	        // cPage_Browser
	        // 
	        this.cPage_Browser.Controls.Add(this.cGroupBoxBrowserValidation);
	        this.cPage_Browser.Controls.Add(this.labelControl52);
	        this.cPage_Browser.Controls.Add(this.cBrowser_NavigateMode);
	        this.cPage_Browser.DescriptionText = "Set the properties you want for your Browser control";
	        this.cPage_Browser.Name = "cPage_Browser";
	        this.cPage_Browser.Size = new System.Drawing.Size(581, 600);
	        this.cPage_Browser.Text = "Browser Control Properties";
			// 
	        // cGroupBoxBrowserValidation
	        // 
	        this.cGroupBoxBrowserValidation.Controls.Add(this.labelControl53);
	        this.cGroupBoxBrowserValidation.Controls.Add(this.cBrowserValidation_Password);
	        this.cGroupBoxBrowserValidation.Controls.Add(this.labelControl51);
	        this.cGroupBoxBrowserValidation.Controls.Add(this.cBrowserValidation_UserName);
	        this.cGroupBoxBrowserValidation.Controls.Add(this.cBrowser);
	        this.cGroupBoxBrowserValidation.Controls.Add(this.cBrowserValidation_App);
	        this.cGroupBoxBrowserValidation.Location = new System.Drawing.Point(17, 81);
	        this.cGroupBoxBrowserValidation.Name = "cGroupBoxBrowserValidation";
	        this.cGroupBoxBrowserValidation.Size = new System.Drawing.Size(248, 125);
	        this.cGroupBoxBrowserValidation.TabIndex = 32;
	        this.cGroupBoxBrowserValidation.Text = "Validation:";
	        // 
	        // labelControl53
	        // 
	        this.labelControl53.Location = new System.Drawing.Point(47, 92);
	        this.labelControl53.Name = "labelControl53";
	        this.labelControl53.Size = new System.Drawing.Size(50, 13);
	        this.labelControl53.TabIndex = 35;
	        this.labelControl53.Text = "Password:";
	        // 
	        // cBrowserValidation_Password
	        // 
	        this.cBrowserValidation_Password.EditValue = "";
	        this.cBrowserValidation_Password.Location = new System.Drawing.Point(103, 89);
	        this.cBrowserValidation_Password.Name = "cBrowserValidation_Password";
	        this.cBrowserValidation_Password.Properties.PasswordChar = '*';
	        this.cBrowserValidation_Password.Size = new System.Drawing.Size(116, 20);
	        this.cBrowserValidation_Password.TabIndex = 34;
	        this.cBrowserValidation_Password.ToolTip = "The character given here will be used to hide the content of the textbox.  Typica" +
	        "l use is to hide passwords.";
	        // 
	        // labelControl51
	        // 
	        this.labelControl51.Location = new System.Drawing.Point(45, 66);
	        this.labelControl51.Name = "labelControl51";
	        this.labelControl51.Size = new System.Drawing.Size(52, 13);
	        this.labelControl51.TabIndex = 33;
	        this.labelControl51.Text = "Username:";
	        // 
	        // cBrowserValidation_UserName
	        // 
	        this.cBrowserValidation_UserName.EditValue = "";
	        this.cBrowserValidation_UserName.Location = new System.Drawing.Point(103, 63);
	        this.cBrowserValidation_UserName.Name = "cBrowserValidation_UserName";
	        this.cBrowserValidation_UserName.Size = new System.Drawing.Size(116, 20);
	        this.cBrowserValidation_UserName.TabIndex = 32;
	        this.cBrowserValidation_UserName.ToolTip = "The character given here will be used to hide the content of the textbox.  Typica" +
	        "l use is to hide passwords.";
	        // 
	        // cBrowser
	        // 
	        this.cBrowser.Location = new System.Drawing.Point(41, 40);
	        this.cBrowser.Name = "cBrowser";
	        this.cBrowser.Size = new System.Drawing.Size(56, 13);
	        this.cBrowser.TabIndex = 31;
	        this.cBrowser.Text = "Application:";
	        // 
	        // cBrowserValidation_App
	        // 
	        this.cBrowserValidation_App.EditValue = "";
	        this.cBrowserValidation_App.Location = new System.Drawing.Point(103, 37);
	        this.cBrowserValidation_App.Name = "cBrowserValidation_App";
	        this.cBrowserValidation_App.Size = new System.Drawing.Size(116, 20);
	        this.cBrowserValidation_App.TabIndex = 30;
	        this.cBrowserValidation_App.ToolTip = "The character given here will be used to hide the content of the textbox.  Typica" +
	        "l use is to hide passwords.";
	        // 
	        // labelControl52
	        // 
	        this.labelControl52.Location = new System.Drawing.Point(84, 48);
	        this.labelControl52.Name = "labelControl52";
	        this.labelControl52.Size = new System.Drawing.Size(30, 13);
	        this.labelControl52.TabIndex = 29;
	        this.labelControl52.Text = "Mode:";
	        // 
	        // cBrowser_NavigateMode
	        // 
	        this.cBrowser_NavigateMode.Location = new System.Drawing.Point(120, 45);
	        this.cBrowser_NavigateMode.Name = "cBrowser_NavigateMode";
	        this.cBrowser_NavigateMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
	        this.cBrowser_NavigateMode.Properties.Items.AddRange(new object[] {
            "HTMLContent",
            "URL"});
	        this.cBrowser_NavigateMode.Size = new System.Drawing.Size(116, 20);
	        this.cBrowser_NavigateMode.TabIndex = 28;
	        this.cBrowser_NavigateMode.SelectedIndexChanged += new System.EventHandler(this.cBrowser_NavigateMode_SelectedIndexChanged);
	        // 
	        // cPage_PictureEdit
	        // 
	        this.cPage_PictureEdit.Controls.Add(this.labelControl60);
	        this.cPage_PictureEdit.Controls.Add(this.cPicture_BorderStyle);
	        this.cPage_PictureEdit.Controls.Add(this.labelControl54);
	        this.cPage_PictureEdit.Controls.Add(this.cPicture_Image);
	        this.cPage_PictureEdit.DescriptionText = "Select the image you want for your Picture Control";
        }
    }
} // QSGridColumnEditorBuilder
