#region

using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;

#endregion

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSGridColumnEditorBuilder : XtraForm
    {
        private void InitializeComponentPart2()
        {
            var serializableAppearanceObject1 = new SerializableAppearanceObject();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(QSGridColumnEditorBuilder));

            cLookupEditWelcomeDemo.ToolTip = (@"You can select which DataSource to take data from, and control which columns to show, how wide they are, which column will be stored, and which will be displayed.");

            cControlType.EditValue = (@"");
            cControlType.Location = new System.Drawing.Point(123, 26);
            cControlType.Name = "cControlType";
            cControlType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            cControlType.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cControlType.Properties.Appearance.Options.UseBackColor = true;
            cControlType.Properties.Appearance.Options.UseFont = true;
            cControlType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            cControlType.Properties.Items.AddRange(
                new DevExpress.XtraEditors.Controls.RadioGroupItem[]
                {
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("LOOKUPEDIT", "LookupEdit - MultiColumn Dropdown"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("COMBOBOX", "Dropdown"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("CHECKEDCOMBOEDIT", "Dropdown Checklist"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("IMAGECOMBOBOX", "ImageDropdown"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("CHECKEDIT", "Checkbox"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("TOGGLESWITCH", "Toggle Switch"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("TEXTEDIT", "Textbox (single line)"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("MEMOEDIT", "Multiline Textbox"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("MEMOEXEDIT", "Multiline Popup Textbox"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("BUTTONEDIT", "Textbox w. Button"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("HYPERLINK", "Hyperlink"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("SPINEDIT", "Numeric Spincontrol"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("TRACKBAR", "Slider"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("RATINGCONTROL", "Rating Control"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("PICTUREEDIT", "Picture"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("IMAGEEDIT", "Image Popup Editor"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("PROGRESSBAR", "Progress Bar"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("COLOREDIT", "Color Editor"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("SPARKLINE", "Sparkline"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("GANTTBAR", "Gantt Bar Editor"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("CUSTOMEDITOR", "Custom Editor"),
                    new DevExpress.XtraEditors.Controls.RadioGroupItem("NOCONTROL", "No Control")
                });
            cControlType.Size = new System.Drawing.Size(270, 581);
            cControlType.TabIndex = 10;
            cControlType.Tag = (@"");
            cControlType.EditValueChanged += new System.EventHandler(cControlType_EditValueChanged);
            cFinishPage.Name = "cFinishPage";
            cFinishPage.Size = new System.Drawing.Size(396, 612);

            // 
            // cPage_DataSource
            // 
            cPage_DataSource.Controls.Add(
                labelControl32);
            cPage_DataSource.Controls.Add(
                labelControl1);
            cPage_DataSource.Controls.Add(
                cGridPreviewData);
            cPage_DataSource.Controls.Add(
                cDataSource);
            cPage_DataSource.DescriptionText = (@"Select DataSource for control.  You may either choose an existing DataSource, or you may type your own "
                                                 + @"values separated by "";""");
            cPage_DataSource.Name = "cPage_DataSource";
            cPage_DataSource.Size = new System.Drawing.Size(581, 600);
            cPage_DataSource.Text = (@"Data Source");
            // 
            // labelControl32
            // 
            labelControl32.Location = new System.Drawing.Point(23, 19);
            labelControl32.Name = "labelControl32";
            labelControl32.Size = new System.Drawing.Size(60, 13);
            labelControl32.TabIndex = 3;
            labelControl32.Text = (@"DataSource:");
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(23, 45);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(80, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = (@"Preview of data:");
            // 
            // cGridPreviewData
            // 
            cGridPreviewData.Location = new System.Drawing.Point(23, 64);
            cGridPreviewData.MainView = cGridViewColumnWidths;
            cGridPreviewData.Name = "cGridPreviewData";
            cGridPreviewData.Size = new System.Drawing.Size(542, 394);
            cGridPreviewData.TabIndex = 1;
            cGridPreviewData.ViewCollection.AddRange(
                new DevExpress.XtraGrid.Views.Base.BaseView[]
                {
                    cGridViewColumnWidths
                });
            // 
            // cGridViewColumnWidths
            // 
            cGridViewColumnWidths.GridControl = cGridPreviewData;
            cGridViewColumnWidths.Name = "cGridViewColumnWidths";
            cGridViewColumnWidths.OptionsBehavior.Editable = false;
            cGridViewColumnWidths.OptionsCustomization.AllowGroup = false;
            cGridViewColumnWidths.OptionsView.ShowGroupPanel = false;
            cGridViewColumnWidths.PopupMenuShowing
                += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(cGridViewColumnWidths_PopupMenuShowing);
            // 
            // cDataSource
            // 
            cDataSource.Location = new System.Drawing.Point(89, 16);
            cDataSource.Name = "cDataSource";
            cDataSource.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cDataSource.Size = new System.Drawing.Size(476, 20);
            cDataSource.TabIndex = 0;
            cDataSource.EditValueChanged += new System.EventHandler(cDataSource_EditValueChanged);

            //
            // cPage_MemoExEdit
            // 
            cPage_MemoExEdit.Controls.Add(
                labelControl36);
            cPage_MemoExEdit.Controls.Add(
                cMemoExFontName);
            cPage_MemoExEdit.Controls.Add(
                labelControl35);
            cPage_MemoExEdit.Controls.Add(
                cMemoExFontSize);
            cPage_MemoExEdit.Controls.Add(
                labelControl3);
            cPage_MemoExEdit.Controls.Add(
                cMemoExPopupHeight);
            cPage_MemoExEdit.Controls.Add(
                labelControl2);
            cPage_MemoExEdit.Controls.Add(
                cMemoExPopupWidth);
            cPage_MemoExEdit.DescriptionText = (@"Set the properties you want for your Memo Popup control");
            cPage_MemoExEdit.Name = "cPage_MemoExEdit";
            cPage_MemoExEdit.Size = new System.Drawing.Size(581, 600);
            cPage_MemoExEdit.Text = (@"Memo Popup Control Properties");
            // 
            // labelControl36
            // 
            labelControl36.Location = new System.Drawing.Point(62, 126);
            labelControl36.Name = "labelControl36";
            labelControl36.Size = new System.Drawing.Size(52, 13);
            labelControl36.TabIndex = 7;
            labelControl36.Text = (@"Fontname:");
            // 
            // cMemoExFontName
            // 
            cMemoExFontName.Location = new System.Drawing.Point(120, 123);
            cMemoExFontName.Name = "cMemoExFontName";
            cMemoExFontName.Properties.Appearance.Options.UseTextOptions = true;
            cMemoExFontName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cMemoExFontName.Size = new System.Drawing.Size(116, 20);
            cMemoExFontName.TabIndex = 6;
            // 
            // labelControl35
            // 
            labelControl35.Location = new System.Drawing.Point(70, 100);
            labelControl35.Name = "labelControl35";
            labelControl35.Size = new System.Drawing.Size(44, 13);
            labelControl35.TabIndex = 5;
            labelControl35.Text = (@"Fontsize:");
            // 
            // cMemoExFontSize
            // 
            cMemoExFontSize.EditValue = (@"10");
            cMemoExFontSize.Location = new System.Drawing.Point(120, 97);
            cMemoExFontSize.Name = "cMemoExFontSize";
            cMemoExFontSize.Properties.Appearance.Options.UseTextOptions = true;
            cMemoExFontSize.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cMemoExFontSize.Size = new System.Drawing.Size(116, 20);
            cMemoExFontSize.TabIndex = 4;
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(46, 74);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(68, 13);
            labelControl3.TabIndex = 3;
            labelControl3.Text = (@"Popup Height:");
            // 
            // cMemoExPopupHeight
            // 
            cMemoExPopupHeight.EditValue = (@"300");
            cMemoExPopupHeight.Location = new System.Drawing.Point(120, 71);
            cMemoExPopupHeight.Name = "cMemoExPopupHeight";
            cMemoExPopupHeight.Properties.Appearance.Options.UseTextOptions = true;
            cMemoExPopupHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cMemoExPopupHeight.Size = new System.Drawing.Size(116, 20);
            cMemoExPopupHeight.TabIndex = 2;
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(49, 48);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(65, 13);
            labelControl2.TabIndex = 1;
            labelControl2.Text = (@"Popup Width:");
            // 
            // cMemoExPopupWidth
            // 
            cMemoExPopupWidth.EditValue = (@"300");
            cMemoExPopupWidth.Location = new System.Drawing.Point(120, 45);
            cMemoExPopupWidth.Name = "cMemoExPopupWidth";
            cMemoExPopupWidth.Properties.Appearance.Options.UseTextOptions = true;
            cMemoExPopupWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cMemoExPopupWidth.Size = new System.Drawing.Size(116, 20);
            cMemoExPopupWidth.TabIndex = 0;

            // 
            // cPage_LookupEdit
            // 
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_AutoExpand);
            cPage_LookupEdit.Controls.Add(
                labelControl80);
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_FindPanel);
            cPage_LookupEdit.Controls.Add(
                labelControl79);
            cPage_LookupEdit.Controls.Add(
                labelControl77);
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_AutoFilter);
            cPage_LookupEdit.Controls.Add(
                labelControl78);
            cPage_LookupEdit.Controls.Add(
                labelControl76);
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_ImageIndexField);
            cPage_LookupEdit.Controls.Add(
                labelControl75);
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_ParentField);
            cPage_LookupEdit.Controls.Add(
                labelControl74);
            cPage_LookupEdit.Controls.Add(
                cTreeLookupEdit_KeyField);
            cPage_LookupEdit.Controls.Add(
                labelControl33);
            cPage_LookupEdit.Controls.Add(
                cLookupEditPopupHeight);
            cPage_LookupEdit.Controls.Add(
                labelControl34);
            cPage_LookupEdit.Controls.Add(
                cLookupEditPopupWidth);
            cPage_LookupEdit.Controls.Add(
                labelControl6);
            cPage_LookupEdit.Controls.Add(
                labelControl7);
            cPage_LookupEdit.Controls.Add(
                labelControl4);
            cPage_LookupEdit.Controls.Add(
                labelControl5);
            cPage_LookupEdit.Controls.Add(
                cValueField);
            cPage_LookupEdit.Controls.Add(
                cDisplayField);
            cPage_LookupEdit.Controls.Add(
                cColumnCaptions);
            cPage_LookupEdit.Controls.Add(
                cColumnWidths);
            cPage_LookupEdit.DescriptionText = (@"Define properties relating to lookup functionality:");
            cPage_LookupEdit.Name = "cPage_LookupEdit";
            cPage_LookupEdit.Size = new System.Drawing.Size(581, 600);
            cPage_LookupEdit.Text = (@"Lookup Edit Properties");
            // 
            // cTreeLookupEdit_AutoExpand
            // 
            cTreeLookupEdit_AutoExpand.EditValue = (@"-1");
            cTreeLookupEdit_AutoExpand.Location = new System.Drawing.Point(120, 304);
            cTreeLookupEdit_AutoExpand.Name = "cTreeLookupEdit_AutoExpand";
            cTreeLookupEdit_AutoExpand.Properties.Appearance.Options.UseTextOptions = true;
            cTreeLookupEdit_AutoExpand.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cTreeLookupEdit_AutoExpand.Size = new System.Drawing.Size(44, 20);
            cTreeLookupEdit_AutoExpand.TabIndex = 55;
            // 
            // labelControl80
            // 
            labelControl80.Location = new System.Drawing.Point(29, 350);
            labelControl80.Name = "labelControl80";
            labelControl80.Size = new System.Drawing.Size(82, 13);
            labelControl80.TabIndex = 54;
            labelControl80.Text = (@"Show Find Panel:");
            labelControl80.ToolTip
                = (@"Control if the 'Find Panel' is visible initially (for DataLayout only).");
            labelControl80.ToolTipTitle = (@"Show Auto Filter");
            // 
            // cTreeLookupEdit_FindPanel
            // 
            cTreeLookupEdit_FindPanel.Location = new System.Drawing.Point(120, 347);
            cTreeLookupEdit_FindPanel.Name = "cTreeLookupEdit_FindPanel";
            cTreeLookupEdit_FindPanel.Properties.Caption = (@"");
            cTreeLookupEdit_FindPanel.Size = new System.Drawing.Size(44, 19);
            cTreeLookupEdit_FindPanel.TabIndex = 53;

            //
            // labelControl79
            //
            labelControl79.Appearance.Font
                = new System.Drawing.Font(
                    "Tahoma",
                    8.25F,
                    System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point,
                    ((byte)(0)));
            labelControl79.Appearance.Options.UseFont = true;
            labelControl79.Location = new System.Drawing.Point(120, 207);
            labelControl79.Name = "labelControl79";
            labelControl79.Size = new System.Drawing.Size(216, 13);
            labelControl79.TabIndex = 52;
            labelControl79.Text = (@"Additional fields for TreeLookup Mode:");
            labelControl79.ToolTip
                = (@"If the Key Field is defined, then the control will change to a TreeLookupEdit control (hiera"
                   + @"rchical)");
            labelControl79.ToolTipController = toolTipController1;
            labelControl79.ToolTipIconType = ToolTipIconType.Hand;
            toolTipController1.AllowHtmlText = true;

            // 
            // labelControl77
            // 
            labelControl77.Location = new System.Drawing.Point(29, 331);
            labelControl77.Name = "labelControl77";
            labelControl77.Size = new System.Drawing.Size(83, 13);
            labelControl77.TabIndex = 51;
            labelControl77.Text = (@"Show Auto Filter:");
            labelControl77.ToolTip = (@"Control if an AutoFilter row is visible.");
            labelControl77.ToolTipTitle = (@"Show Auto Filter");
            // 
            // cTreeLookupEdit_AutoFilter
            // 
            cTreeLookupEdit_AutoFilter.Location = new System.Drawing.Point(120, 328);
            cTreeLookupEdit_AutoFilter.Name = "cTreeLookupEdit_AutoFilter";
            cTreeLookupEdit_AutoFilter.Properties.Caption = (@"");
            cTreeLookupEdit_AutoFilter.Size = new System.Drawing.Size(44, 19);
            cTreeLookupEdit_AutoFilter.TabIndex = 49;
            // 
            // labelControl78
            // 
            labelControl78.Location = new System.Drawing.Point(15, 307);
            labelControl78.Name = "labelControl78";
            labelControl78.Size = new System.Drawing.Size(99, 13);
            labelControl78.TabIndex = 50;
            labelControl78.Text = (@"Auto Expand Levels:");
            labelControl78.ToolTip
                = (@"Control the number of levels to show in tree initially. -1 means 'Full Expand'.");
            labelControl78.ToolTipTitle = (@"Show Search Box");
            // 
            // labelControl76
            // 
            labelControl76.Location = new System.Drawing.Point(24, 281);
            labelControl76.Name = "labelControl76";
            labelControl76.Size = new System.Drawing.Size(90, 13);
            labelControl76.TabIndex = 21;
            labelControl76.Text = (@"Image Index Field:");
            // 
            // cTreeLookupEdit_ImageIndexField
            // 
            cTreeLookupEdit_ImageIndexField.Location = new System.Drawing.Point(120, 278);
            cTreeLookupEdit_ImageIndexField.Name = "cTreeLookupEdit_ImageIndexField";
            cTreeLookupEdit_ImageIndexField.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cTreeLookupEdit_ImageIndexField.Size = new System.Drawing.Size(352, 20);
            cTreeLookupEdit_ImageIndexField.TabIndex = 20;
            // 
            // labelControl75
            // 
            labelControl75.Location = new System.Drawing.Point(49, 255);
            labelControl75.Name = "labelControl75";
            labelControl75.Size = new System.Drawing.Size(61, 13);
            labelControl75.TabIndex = 19;
            labelControl75.Text = (@"Parent Field:");
            // 
            // cTreeLookupEdit_ParentField
            // 
            cTreeLookupEdit_ParentField.Location = new System.Drawing.Point(120, 252);
            cTreeLookupEdit_ParentField.Name = "cTreeLookupEdit_ParentField";
            cTreeLookupEdit_ParentField.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cTreeLookupEdit_ParentField.Size = new System.Drawing.Size(352, 20);
            cTreeLookupEdit_ParentField.TabIndex = 18;
            // 
            // labelControl74
            // 
            labelControl74.Location = new System.Drawing.Point(59, 229);
            labelControl74.Name = "labelControl74";
            labelControl74.Size = new System.Drawing.Size(47, 13);
            labelControl74.TabIndex = 17;
            labelControl74.Text = (@"Key Field:");
            // 
            // cTreeLookupEdit_KeyField
            // 
            cTreeLookupEdit_KeyField.Location = new System.Drawing.Point(120, 226);
            cTreeLookupEdit_KeyField.Name = "cTreeLookupEdit_KeyField";
            cTreeLookupEdit_KeyField.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cTreeLookupEdit_KeyField.Size = new System.Drawing.Size(352, 20);
            cTreeLookupEdit_KeyField.TabIndex = 16;
            // 
            // labelControl33
            // 
            labelControl33.Location = new System.Drawing.Point(46, 74);
            labelControl33.Name = "labelControl33";
            labelControl33.Size = new System.Drawing.Size(68, 13);
            labelControl33.TabIndex = 15;
            labelControl33.Text = (@"Popup Height:");
            // 
            // cLookupEditPopupHeight
            // 
            cLookupEditPopupHeight.EditValue = (@"400");
            cLookupEditPopupHeight.Location = new System.Drawing.Point(120, 71);
            cLookupEditPopupHeight.Name = "cLookupEditPopupHeight";
            cLookupEditPopupHeight.Properties.Appearance.Options.UseTextOptions = true;
            cLookupEditPopupHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cLookupEditPopupHeight.Size = new System.Drawing.Size(116, 20);
            cLookupEditPopupHeight.TabIndex = 14;
            // 
            // labelControl34
            // 
            labelControl34.Location = new System.Drawing.Point(49, 48);
            labelControl34.Name = "labelControl34";
            labelControl34.Size = new System.Drawing.Size(65, 13);
            labelControl34.TabIndex = 13;
            labelControl34.Text = (@"Popup Width:");
            // 
            // cLookupEditPopupWidth
            // 
            cLookupEditPopupWidth.EditValue = (@"300");
            cLookupEditPopupWidth.Location = new System.Drawing.Point(120, 45);
            cLookupEditPopupWidth.Name = "cLookupEditPopupWidth";
            cLookupEditPopupWidth.Properties.Appearance.Options.UseTextOptions = true;
            cLookupEditPopupWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            cLookupEditPopupWidth.Size = new System.Drawing.Size(116, 20);
            cLookupEditPopupWidth.TabIndex = 12;
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(30, 178);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(84, 13);
            labelControl6.TabIndex = 11;
            labelControl6.Text = (@"Column Captions:");
            // 
            // labelControl7
            // 
            labelControl7.Location = new System.Drawing.Point(39, 152);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(75, 13);
            labelControl7.TabIndex = 9;
            labelControl7.Text = (@"Column Widths:");
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(51, 126);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(63, 13);
            labelControl4.TabIndex = 7;
            labelControl4.Text = (@"Display Field:");
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(59, 100);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(55, 13);
            labelControl5.TabIndex = 5;
            labelControl5.Text = (@"Value Field:");
            // 
            // cValueField
            // 
            cValueField.Location = new System.Drawing.Point(120, 97);
            cValueField.Name = "cValueField";
            cValueField.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cValueField.Size = new System.Drawing.Size(352, 20);
            cValueField.TabIndex = 4;
            // 
            // cDisplayField
            // 
            cDisplayField.Location = new System.Drawing.Point(120, 123);
            cDisplayField.Name = "cDisplayField";
            cDisplayField.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cDisplayField.Size = new System.Drawing.Size(352, 20);
            cDisplayField.TabIndex = 6;
            // 
            // cColumnCaptions
            // 
            cColumnCaptions.Location = new System.Drawing.Point(120, 175);
            cColumnCaptions.Name = "cColumnCaptions";
            cColumnCaptions.Size = new System.Drawing.Size(352, 20);
            cColumnCaptions.TabIndex = 10;
            // 
            // cColumnWidths
            // 
            cColumnWidths.Location = new System.Drawing.Point(120, 149);
            cColumnWidths.Name = "cColumnWidths";
            cColumnWidths.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis,
                        "",
                        -1,
                        true,
                        true,
                        false,
                        DevExpress.XtraEditors.ImageLocation.MiddleCenter,
                        null,
                        new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None),
                        serializableAppearanceObject1,
                        @"Get widths as defined in grid on previous page.",
                        null,
                        null,
                        true)
                });
            cColumnWidths.Properties.ButtonClick
                += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(cColumnWidths_Properties_ButtonClick);
            cColumnWidths.Size = new System.Drawing.Size(352, 20);
            cColumnWidths.TabIndex = 8;
            cColumnWidths.ButtonClick
                += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(cColumnWidths_Properties_ButtonClick);
            //
            // cPage_CheckBox
            //
            cPage_CheckBox.Controls.Add(
                cCheckEditPreview);
            cPage_CheckBox.Controls.Add(
                labelControl11);
            cPage_CheckBox.Controls.Add(
                cValueGrayed);
            cPage_CheckBox.Controls.Add(
                labelControl10);
            cPage_CheckBox.Controls.Add(
                cValueUnChecked);
            cPage_CheckBox.Controls.Add(
                labelControl8);
            cPage_CheckBox.Controls.Add(
                cValueChecked);
            cPage_CheckBox.Controls.Add(
                labelControl9);
            cPage_CheckBox.Controls.Add(
                cCheckBoxStyle);
            cPage_CheckBox.DescriptionText = (@"Control the behaviour of you checkbox:");
            cPage_CheckBox.Name = "cPage_CheckBox";
            cPage_CheckBox.Size = new System.Drawing.Size(581, 600);
            cPage_CheckBox.Text = (@"CheckBox Properties");
            // 
            // cCheckEditPreview
            //
            cCheckEditPreview.Location = new System.Drawing.Point(252, 46);
            cCheckEditPreview.Name = "cCheckEditPreview";
            cCheckEditPreview.Properties.Caption = (@"Style Preview");
            cCheckEditPreview.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style5;
            cCheckEditPreview.Size = new System.Drawing.Size(105, 22);
            cCheckEditPreview.TabIndex = 12;
            cCheckEditPreview.ToolTip = (@"See how the various styles look, and try it out...");
            // 
            // labelControl11
            // 
            labelControl11.Location = new System.Drawing.Point(46, 126);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new System.Drawing.Size(68, 13);
            labelControl11.TabIndex = 11;
            labelControl11.Text = (@"Value Grayed:");
            labelControl11.ToolTip
                = (@"NOTE: You want a string to be used, then enclose it in double quotes");
            // 
            // cValueGrayed
            // 
            cValueGrayed.Location = new System.Drawing.Point(120, 123);
            cValueGrayed.Name = "cValueGrayed";
            cValueGrayed.Size = new System.Drawing.Size(116, 20);
            cValueGrayed.TabIndex = 10;
            // 
            // labelControl10
            // 
            labelControl10.Location = new System.Drawing.Point(23, 100);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new System.Drawing.Size(91, 13);
            labelControl10.TabIndex = 9;
            labelControl10.Text = (@"Value Un-Checked:");
            labelControl10.ToolTip
                = (@"NOTE: You want a string to be used, then enclose it in double quotes");
            // 
            // cValueUnChecked
            // 
            cValueUnChecked.EditValue = (@"false");
            cValueUnChecked.Location = new System.Drawing.Point(120, 97);
            cValueUnChecked.Name = "cValueUnChecked";
            cValueUnChecked.Size = new System.Drawing.Size(116, 20);
            cValueUnChecked.TabIndex = 8;
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(40, 74);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(74, 13);
            labelControl8.TabIndex = 7;
            labelControl8.Text = (@"Value Checked:");
            labelControl8.ToolTip
                = (@"NOTE: You want a string to be used, then enclose it in double quotes");
            // 
            // cValueChecked
            // 
            cValueChecked.EditValue = (@"true");
            cValueChecked.Location = new System.Drawing.Point(120, 71);
            cValueChecked.Name = "cValueChecked";
            cValueChecked.Size = new System.Drawing.Size(116, 20);
            cValueChecked.TabIndex = 6;
            // 
            // labelControl9
            // 
            labelControl9.Location = new System.Drawing.Point(86, 48);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(28, 13);
            labelControl9.TabIndex = 5;
            labelControl9.Text = (@"Style:");
            // 
            // cCheckBoxStyle
            // 
            cCheckBoxStyle.EditValue = (@"Style6");
            cCheckBoxStyle.Location = new System.Drawing.Point(120, 45);
            cCheckBoxStyle.Name = "cCheckBoxStyle";
            cCheckBoxStyle.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cCheckBoxStyle.Size = new System.Drawing.Size(116, 20);
            cCheckBoxStyle.TabIndex = 4;
            cCheckBoxStyle.SelectedIndexChanged
                += new System.EventHandler(cCheckBoxStyle_SelectedIndexChanged);

            //
            // cPage_Hyperlink
            // 
            cPage_Hyperlink.Controls.Add(
                labelControl38);
            cPage_Hyperlink.Controls.Add(
                cHyperlinkToolTip);
            cPage_Hyperlink.Controls.Add(
                labelControl12);
            cPage_Hyperlink.Controls.Add(
                cHyperlinkGlyphText);
            cPage_Hyperlink.Controls.Add(
                labelControl13);
            cPage_Hyperlink.Controls.Add(
                labelControl14);
            cPage_Hyperlink.Controls.Add(
                cHyperlinkCaption);
            cPage_Hyperlink.Controls.Add(
                cHyperlinkButtonStyle);
            cPage_Hyperlink.DescriptionText = (@"Set the properties you want for your Hyperlink control");
            cPage_Hyperlink.Name = "cPage_Hyperlink";
            cPage_Hyperlink.Size = new System.Drawing.Size(581, 600);
            cPage_Hyperlink.Text = (@"Hyperlink Properties");
            // 
            // labelControl38
            // 
            labelControl38.Location = new System.Drawing.Point(76, 126);
            labelControl38.Name = "labelControl38";
            labelControl38.Size = new System.Drawing.Size(38, 13);
            labelControl38.TabIndex = 25;
            labelControl38.Text = (@"ToolTip:");
            labelControl38.ToolTip
                = (@"Only relevant if the above Button Style is ""Glyph"".");
            // 
            // cHyperlinkToolTip
            // 
            cHyperlinkToolTip.EditValue = (@"Double click to follow link.");
            cHyperlinkToolTip.Location = new System.Drawing.Point(120, 123);
            cHyperlinkToolTip.Name = "cHyperlinkToolTip";
            cHyperlinkToolTip.Size = new System.Drawing.Size(430, 94);
            cHyperlinkToolTip.TabIndex = 24;
            // 
            // labelControl12
            // 
            labelControl12.Location = new System.Drawing.Point(58, 100);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new System.Drawing.Size(56, 13);
            labelControl12.TabIndex = 15;
            labelControl12.Text = (@"Glyph Text:");
            labelControl12.ToolTip
                = (@"Only relevant if the above Button Style is ""Glyph"".");
            // 
            // cHyperlinkGlyphText
            // 
            cHyperlinkGlyphText.Location = new System.Drawing.Point(120, 97);
            cHyperlinkGlyphText.Name = "cHyperlinkGlyphText";
            cHyperlinkGlyphText.Size = new System.Drawing.Size(116, 20);
            cHyperlinkGlyphText.TabIndex = 14;
            // 
            // labelControl13
            // 
            labelControl13.Location = new System.Drawing.Point(51, 74);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new System.Drawing.Size(63, 13);
            labelControl13.TabIndex = 13;
            labelControl13.Text = (@"Button Style:");
            // 
            // labelControl14
            // 
            labelControl14.Location = new System.Drawing.Point(73, 48);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new System.Drawing.Size(41, 13);
            labelControl14.TabIndex = 11;
            labelControl14.Text = (@"Caption:");
            // 
            // cHyperlinkCaption
            // 
            cHyperlinkCaption.Location = new System.Drawing.Point(120, 45);
            cHyperlinkCaption.Name = "cHyperlinkCaption";
            cHyperlinkCaption.Size = new System.Drawing.Size(116, 20);
            cHyperlinkCaption.TabIndex = 10;
            // 
            // cHyperlinkButtonStyle
            // 
            cHyperlinkButtonStyle.EditValue = (@"NoButton");
            cHyperlinkButtonStyle.Location = new System.Drawing.Point(120, 71);
            cHyperlinkButtonStyle.Name = "cHyperlinkButtonStyle";
            cHyperlinkButtonStyle.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cHyperlinkButtonStyle.Properties.Items.AddRange(
                new object[]
                {
                   ("Glyph"), ("Ellipsis"), ("NoButton")
                });
            cHyperlinkButtonStyle.Size = new System.Drawing.Size(116, 20);
            cHyperlinkButtonStyle.TabIndex = 12;
            //
            // cPage_ButtonEdit
            // 
            cPage_ButtonEdit.Controls.Add(
                labelControl66);
            cPage_ButtonEdit.Controls.Add(
                cButtonEditExpression);
            cPage_ButtonEdit.Controls.Add(
                labelControl37);
            cPage_ButtonEdit.Controls.Add(
                labelControl15);
            cPage_ButtonEdit.Controls.Add(
                cButtonEditGlyphText);
            cPage_ButtonEdit.Controls.Add(
                labelControl16);
            cPage_ButtonEdit.Controls.Add(
                labelControl17);
            cPage_ButtonEdit.Controls.Add(
                cButtonEditButtonStyle);
            cPage_ButtonEdit.Controls.Add(
                cButtonEditType);
            cPage_ButtonEdit.Controls.Add(
                cButtonEditToolTip);
            cPage_ButtonEdit.DescriptionText = (@"Set the properties you want for your ButtonEdit control");
            cPage_ButtonEdit.Name = "cPage_ButtonEdit";
            cPage_ButtonEdit.Size = new System.Drawing.Size(581, 600);
            cPage_ButtonEdit.Text = (@"ButtonEdit Properties");
            // 
            // labelControl66
            // 
            labelControl66.Location = new System.Drawing.Point(58, 226);
            labelControl66.Name = "labelControl66";
            labelControl66.Size = new System.Drawing.Size(56, 13);
            labelControl66.TabIndex = 25;
            labelControl66.Text
                = (@"Expression:");
            labelControl66.ToolTip
                = resources.GetString("labelControl66.ToolTip");
            labelControl66.ToolTipController = toolTipController1;
            labelControl66.DoubleClick += new System.EventHandler(labelControl66_DoubleClick);
            // 
            // cButtonEditExpression
            //            
            cButtonEditExpression.EditValue = (@"");
            cButtonEditExpression.Location = new System.Drawing.Point(120, 223);
            cButtonEditExpression.Name = "cButtonEditExpression";
            cButtonEditExpression.Size = new System.Drawing.Size(430, 94);
            cButtonEditExpression.TabIndex = 24;
            // 
            // labelControl37
            // 
            labelControl37.Location = new System.Drawing.Point(76, 126);
            labelControl37.Name = "labelControl37";
            labelControl37.Size = new System.Drawing.Size(38, 13);
            labelControl37.TabIndex = 23;
            labelControl37.Text = (@"ToolTip:");
            labelControl37.ToolTip
                = (@"Only relevant if the above Button Style is ""Glyph"".");
            // 
            // labelControl15
            // 
            labelControl15.Location = new System.Drawing.Point(58, 100);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new System.Drawing.Size(56, 13);
            labelControl15.TabIndex = 21;
            labelControl15.Text = (@"Glyph Text:");
            labelControl15.ToolTip
                = (@"Only relevant if the above Button Style is ""Glyph"".");
            // 
            // cButtonEditGlyphText
            // 
            cButtonEditGlyphText.EditValue = (@"Browse");
            cButtonEditGlyphText.Location = new System.Drawing.Point(120, 97);
            cButtonEditGlyphText.Name = "cButtonEditGlyphText";
            cButtonEditGlyphText.Size = new System.Drawing.Size(116, 20);
            cButtonEditGlyphText.TabIndex = 20;
            // 
            // labelControl16
            // 
            labelControl16.Location = new System.Drawing.Point(51, 74);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new System.Drawing.Size(63, 13);
            labelControl16.TabIndex = 19;
            labelControl16.Text = (@"Button Style:");
            // 
            // labelControl17
            // 
            labelControl17.Location = new System.Drawing.Point(51, 48);
            labelControl17.Name = "labelControl17";
            labelControl17.Size = new System.Drawing.Size(63, 13);
            labelControl17.TabIndex = 17;
            labelControl17.Text = (@"Button Type:");
            // 
            // cButtonEditButtonStyle
            // 
            cButtonEditButtonStyle.EditValue = (@"Glyph");
            cButtonEditButtonStyle.Location = new System.Drawing.Point(120, 71);
            cButtonEditButtonStyle.Name = "cButtonEditButtonStyle";
            cButtonEditButtonStyle.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cButtonEditButtonStyle.Properties.Items.AddRange(new object[] { ("Glyph"), ("Ellipsis") });
            cButtonEditButtonStyle.Size = new System.Drawing.Size(116, 20);
            cButtonEditButtonStyle.TabIndex = 18;
            // 
            // cButtonEditType
            // 
            cButtonEditType.EditValue = (@"BROWSE");
            cButtonEditType.Location = new System.Drawing.Point(120, 45);
            cButtonEditType.Name = "cButtonEditType";
            cButtonEditType.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cButtonEditType.Properties.Items.AddRange(
                new object[] { ("BROWSE"), ("RUN"), ("EXPRESSION"), ("LABEL") });
            cButtonEditType.Size = new System.Drawing.Size(116, 20);
            cButtonEditType.TabIndex = 16;
            // 
            // cButtonEditToolTip
            // 
            cButtonEditToolTip.EditValue = (@"Click here to browse for file...");
            cButtonEditToolTip.Location = new System.Drawing.Point(120, 123);
            cButtonEditToolTip.Name = "cButtonEditToolTip";
            cButtonEditToolTip.Size = new System.Drawing.Size(430, 94);
            cButtonEditToolTip.TabIndex = 22;
            // 
            // cPage_TextEdit
            // 
            cPage_TextEdit.Controls.Add(
                labelControl18);
            cPage_TextEdit.Controls.Add(
                cTextEditPasswordChar);
            cPage_TextEdit.Controls.Add(
                labelControl19);
            cPage_TextEdit.Controls.Add(
                labelControl20);
            cPage_TextEdit.Controls.Add(
                cTextEditMask);
            cPage_TextEdit.Controls.Add(
                cTextEditAlign);
            cPage_TextEdit.DescriptionText = (@"Set the properties you want for your Textbox");
            cPage_TextEdit.Name = "cPage_TextEdit";
            cPage_TextEdit.Size = new System.Drawing.Size(581, 600);
            cPage_TextEdit.Text = (@"Textbox Properties");
            // 
            // labelControl18
            // 
            labelControl18.Location = new System.Drawing.Point(38, 100);
            labelControl18.Name = "labelControl18";
            labelControl18.Size = new System.Drawing.Size(76, 13);
            labelControl18.TabIndex = 27;
            labelControl18.Text = (@"Password Char:");
            // 
            // cTextEditPasswordChar
            // 
            cTextEditPasswordChar.EditValue = (@"");
            cTextEditPasswordChar.Location = new System.Drawing.Point(120, 97);
            cTextEditPasswordChar.Name = "cTextEditPasswordChar";
            cTextEditPasswordChar.Size = new System.Drawing.Size(116, 20);
            cTextEditPasswordChar.TabIndex = 26;
            cTextEditPasswordChar.ToolTip
                = (@"The character given here will be used to hide the content of the textbox.  Typical use is t" + @"o "
                   + @"hide passwords.");
            // 
            // labelControl19
            // 
            labelControl19.Location = new System.Drawing.Point(65, 74);
            labelControl19.Name = "labelControl19";
            labelControl19.Size = new System.Drawing.Size(49, 13);
            labelControl19.TabIndex = 25;
            labelControl19.Text = (@"Edit Mask:");
            // 
            // labelControl20
            // 
            labelControl20.Location = new System.Drawing.Point(63, 48);
            labelControl20.Name = "labelControl20";
            labelControl20.Size = new System.Drawing.Size(51, 13);
            labelControl20.TabIndex = 23;
            labelControl20.Text = (@"Alignment:");
            // 
            // cTextEditMask
            // 
            cTextEditMask.Location = new System.Drawing.Point(120, 71);
            cTextEditMask.Name = "cTextEditMask";
            cTextEditMask.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cTextEditMask.Size = new System.Drawing.Size(116, 20);
            cTextEditMask.TabIndex = 24;
            // 
            // cTextEditAlign
            // 
            cTextEditAlign.Location = new System.Drawing.Point(120, 45);
            cTextEditAlign.Name = "cTextEditAlign";
            cTextEditAlign.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            cTextEditAlign.Properties.Items.AddRange(new object[] { ("Right"), ("Left"), ("Center") });
            cTextEditAlign.Size = new System.Drawing.Size(116, 20);
            cTextEditAlign.TabIndex = 22;
            //
            // cPage_SpinEdit
            // 
            cPage_SpinEdit.Controls.Add(
                labelControl24);
            cPage_SpinEdit.Controls.Add(
                cSpinEditDecimal);
            cPage_SpinEdit.Controls.Add(
                cSpinEditStepInterval);
            cPage_SpinEdit.Controls.Add(
                cSpinEditMaxValue);
            cPage_SpinEdit.Controls.Add(
                labelControl21);
            cPage_SpinEdit.Controls.Add(
                labelControl22);
            cPage_SpinEdit.Controls.Add(
                labelControl23);
            cPage_SpinEdit.Controls.Add(
                cSpinEditMinValue);
            cPage_SpinEdit.DescriptionText = (@"Set the properties you want for your SpinEdit control");
            cPage_SpinEdit.Name = "cPage_SpinEdit";
            cPage_SpinEdit.Size = new System.Drawing.Size(581, 600);
            cPage_SpinEdit.Text = (@"SpinEdit Properties");
            // 
            // labelControl24
            // 
            labelControl24.Location = new System.Drawing.Point(46, 125);
            labelControl24.Name = "labelControl24";
            labelControl24.Size = new System.Drawing.Size(68, 13);
            labelControl24.TabIndex = 37;
            labelControl24.Text = (@"Allow Decimal:");
            labelControl24.Visible = false;
            // 
            // cSpinEditDecimal
            // 
            cSpinEditDecimal.Location = new System.Drawing.Point(118, 123);
            cSpinEditDecimal.Name = "cSpinEditDecimal";
            cSpinEditDecimal.Properties.Caption = (@"");
            cSpinEditDecimal.Size = new System.Drawing.Size(44, 19);
            cSpinEditDecimal.TabIndex = 36;
            // 
            // cSpinEditStepInterval
            // 
            cSpinEditStepInterval.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            cSpinEditStepInterval.Location = new System.Drawing.Point(120, 97);
            cSpinEditStepInterval.Name = "cSpinEditStepInterval";
            cSpinEditStepInterval.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton()
                });
            cSpinEditStepInterval.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            cSpinEditStepInterval.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            cSpinEditStepInterval.Size = new System.Drawing.Size(116, 20);
            cSpinEditStepInterval.TabIndex = 35;
            // 
            // cSpinEditMaxValue
            // 
            cSpinEditMaxValue.EditValue = new decimal(new int[] { 5, 0, 0, 0 });
            cSpinEditMaxValue.Location = new System.Drawing.Point(120, 71);
            cSpinEditMaxValue.Name = "cSpinEditMaxValue";
            cSpinEditMaxValue.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton()
                });
            cSpinEditMaxValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            cSpinEditMaxValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            cSpinEditMaxValue.Size = new System.Drawing.Size(116, 20);
            cSpinEditMaxValue.TabIndex = 34;
            // 
            // labelControl21
            // 
            labelControl21.Location = new System.Drawing.Point(66, 100);
            labelControl21.Name = "labelControl21";
        }
    }
}
