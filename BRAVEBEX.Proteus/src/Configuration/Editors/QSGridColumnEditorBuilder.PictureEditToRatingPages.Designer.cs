using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace BRAVEBEX.Proteus.Configuration.Editors {
	public partial class QSGridColumnEditorBuilder : XtraForm {
		/// <summary>
		/// Lays out the editor pages; must follow the matching BeginInit and SuspendLayout calls.
		/// </summary>
		void InitializeComponentPart4() {
			cPage_PictureEdit.Name = "cPage_PictureEdit";
			cPage_PictureEdit.Size = new System.Drawing.Size(581, 600);
			cPage_PictureEdit.Text = "Picture Control Properties";
			labelControl60.Location = new System.Drawing.Point(55, 85);
			labelControl60.Name = "labelControl60";
			labelControl60.Size = new System.Drawing.Size(59, 13);
			labelControl60.TabIndex = 21;
			labelControl60.Text = "Borderstyle:";
			cPicture_BorderStyle.EditValue = "";
			cPicture_BorderStyle.Location = new System.Drawing.Point(120, 82);
			cPicture_BorderStyle.Name = "cPicture_BorderStyle";
			cPicture_BorderStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			cPicture_BorderStyle.Size = new System.Drawing.Size(148, 20);
			cPicture_BorderStyle.TabIndex = 20;
			// 
			// labelControl54
			// 
			labelControl54.Location = new System.Drawing.Point(80, 48);
			labelControl54.Name = "labelControl54";
			labelControl54.Size = new System.Drawing.Size(34, 13);
			labelControl54.TabIndex = 19;
			labelControl54.Text = "Image:";
			// 
			// cPicture_Image
			// 
			cPicture_Image.EditValue = "";
			cPicture_Image.Location = new System.Drawing.Point(120, 45);
			cPicture_Image.Name = "cPicture_Image";
			cPicture_Image.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			cPicture_Image.Size = new System.Drawing.Size(439, 20);
			cPicture_Image.TabIndex = 18;
			// 
			// cPage_Button
			// 
			cPage_Button.Controls.Add(labelControl62);
			cPage_Button.Controls.Add(cButton_EnabledExpression);
			cPage_Button.Controls.Add(labelControl61);
			cPage_Button.Controls.Add(cButton_Expression);
			cPage_Button.DescriptionText = "Specify which expression to evaluate when button is pressed";
			cPage_Button.Name = "cPage_Button";
			cPage_Button.Size = new System.Drawing.Size(581, 600);
			cPage_Button.Text = "Button Control Properties";
			// 
			// labelControl62
			// 
			labelControl62.Location = new System.Drawing.Point(17, 226);
			labelControl62.Name = "labelControl62";
			labelControl62.Size = new System.Drawing.Size(97, 13);
			labelControl62.TabIndex = 41;
			labelControl62.Text = "Enabled Expression:";
			labelControl62.ToolTip = "Expression that controls enabled state of button.";
			// 
			// cButton_EnabledExpression
			// 
			cButton_EnabledExpression.EditValue = "";
			cButton_EnabledExpression.Location = new System.Drawing.Point(120, 223);
			cButton_EnabledExpression.Name = "cButton_EnabledExpression";
			cButton_EnabledExpression.Size = new System.Drawing.Size(401, 108);
			cButton_EnabledExpression.TabIndex = 42;
			// 
			// labelControl61
			// 
			labelControl61.Location = new System.Drawing.Point(58, 48);
			labelControl61.Name = "labelControl61";
			labelControl61.Size = new System.Drawing.Size(56, 13);
			labelControl61.TabIndex = 39;
			labelControl61.Text = "Expression:";
			labelControl61.ToolTip = "Expression that controls what happens when button is pressed";
			// 
			// cButton_Expression
			// 
			cButton_Expression.EditValue = "";
			cButton_Expression.Location = new System.Drawing.Point(120, 45);
			cButton_Expression.Name = "cButton_Expression";
			cButton_Expression.Size = new System.Drawing.Size(401, 172);
			cButton_Expression.TabIndex = 40;
			// 
			// cPage_TextProcessor
			// 
			cPage_TextProcessor.Controls.Add(labelControl65);
			cPage_TextProcessor.Controls.Add(cTextProcessor_InitialDocumentExpression);
			cPage_TextProcessor.Controls.Add(labelControl63);
			cPage_TextProcessor.Controls.Add(cTextProcessor_ShowRibbonExpression);
			cPage_TextProcessor.Controls.Add(labelControl64);
			cPage_TextProcessor.Controls.Add(cTextProcessor_AllowEditExpression);
			cPage_TextProcessor.DescriptionText = "Specify the properties you want for the Text Processor control";
			cPage_TextProcessor.Name = "cPage_TextProcessor";
			cPage_TextProcessor.Size = new System.Drawing.Size(581, 600);
			cPage_TextProcessor.Text = "Text Processor Control Properties";
			// 
			// labelControl65
			// 
			labelControl65.Location = new System.Drawing.Point(33, 216);
			labelControl65.Name = "labelControl65";
			labelControl65.Size = new System.Drawing.Size(81, 13);
			labelControl65.TabIndex = 47;
			labelControl65.Text = "Initial Document:";
			labelControl65.ToolTip = "Expression that controls which document (if any) is opened initially.  Not relevant if control is bound to field in DataSet.";
			// 
			// cTextProcessor_InitialDocumentExpression
			// 
			cTextProcessor_InitialDocumentExpression.EditValue = "";
			cTextProcessor_InitialDocumentExpression.Location = new System.Drawing.Point(120, 213);
			cTextProcessor_InitialDocumentExpression.Name = "cTextProcessor_InitialDocumentExpression";
			cTextProcessor_InitialDocumentExpression.Size = new System.Drawing.Size(401, 78);
			cTextProcessor_InitialDocumentExpression.TabIndex = 48;
			// 
			// labelControl63
			// 
			labelControl63.Location = new System.Drawing.Point(48, 132);
			labelControl63.Name = "labelControl63";
			labelControl63.Size = new System.Drawing.Size(66, 13);
			labelControl63.TabIndex = 45;
			labelControl63.Text = "Show Ribbon:";
			labelControl63.ToolTip = "Expression that controls if ribbon is originally shown.  Can be manually opened (if not visible initially).";
			// 
			// cTextProcessor_ShowRibbonExpression
			// 
			cTextProcessor_ShowRibbonExpression.EditValue = "";
			cTextProcessor_ShowRibbonExpression.Location = new System.Drawing.Point(120, 129);
			cTextProcessor_ShowRibbonExpression.Name = "cTextProcessor_ShowRibbonExpression";
			cTextProcessor_ShowRibbonExpression.Size = new System.Drawing.Size(401, 78);
			cTextProcessor_ShowRibbonExpression.TabIndex = 46;
			// 
			// labelControl64
			// 
			labelControl64.Location = new System.Drawing.Point(64, 48);
			labelControl64.Name = "labelControl64";
			labelControl64.Size = new System.Drawing.Size(50, 13);
			labelControl64.TabIndex = 43;
			labelControl64.Text = "Allow Edit:";
			labelControl64.ToolTip = "Expression that controls if text can be edited.";
			// 
			// cTextProcessor_AllowEditExpression
			// 
			cTextProcessor_AllowEditExpression.EditValue = "";
			cTextProcessor_AllowEditExpression.Location = new System.Drawing.Point(120, 45);
			cTextProcessor_AllowEditExpression.Name = "cTextProcessor_AllowEditExpression";
			cTextProcessor_AllowEditExpression.Size = new System.Drawing.Size(401, 78);
			cTextProcessor_AllowEditExpression.TabIndex = 44;
			// 
			// cPage_RtfViewer
			// 
			cPage_RtfViewer.Controls.Add(labelControl67);
			cPage_RtfViewer.Controls.Add(cRtfViewer_ImageHtmlTemplate);
			cPage_RtfViewer.Controls.Add(labelControl68);
			cPage_RtfViewer.Controls.Add(cRtfViewer_RecordHtmlTemplate);
			cPage_RtfViewer.Controls.Add(labelControl69);
			cPage_RtfViewer.Controls.Add(cRtfViewer_ImageFolder);
			cPage_RtfViewer.DescriptionText = "Specify the properties you want for the RichText Viewer control";
			cPage_RtfViewer.Name = "cPage_RtfViewer";
			cPage_RtfViewer.Size = new System.Drawing.Size(581, 600);
			cPage_RtfViewer.Text = "RTF Viewer Control Properties";
			// 
			// labelControl67
			// 
			labelControl67.Location = new System.Drawing.Point(33, 215);
			labelControl67.Name = "labelControl67";
			labelControl67.Size = new System.Drawing.Size(110, 13);
			labelControl67.TabIndex = 53;
			labelControl67.Text = "Image HTML Template:";
			labelControl67.ToolTip = "Expression that controls which HTML (if any) to use for each image.  (The control above controls HTML for header text)";
			// 
			// cRtfViewer_ImageHtmlTemplate
			// 
			cRtfViewer_ImageHtmlTemplate.EditValue = "";
			cRtfViewer_ImageHtmlTemplate.Location = new System.Drawing.Point(149, 213);
			cRtfViewer_ImageHtmlTemplate.Name = "cRtfViewer_ImageHtmlTemplate";
			cRtfViewer_ImageHtmlTemplate.Size = new System.Drawing.Size(401, 78);
			cRtfViewer_ImageHtmlTemplate.TabIndex = 54;
			// 
			// labelControl68
			// 
			labelControl68.Location = new System.Drawing.Point(29, 131);
			labelControl68.Name = "labelControl68";
			labelControl68.Size = new System.Drawing.Size(114, 13);
			labelControl68.TabIndex = 51;
			labelControl68.Text = "Record HTML Template:";
			labelControl68.ToolTip = "Expression that controls the HTML header text (above images).";
			// 
			// cRtfViewer_RecordHtmlTemplate
			// 
			cRtfViewer_RecordHtmlTemplate.EditValue = "";
			cRtfViewer_RecordHtmlTemplate.Location = new System.Drawing.Point(149, 129);
			cRtfViewer_RecordHtmlTemplate.Name = "cRtfViewer_RecordHtmlTemplate";
			cRtfViewer_RecordHtmlTemplate.Size = new System.Drawing.Size(401, 78);
			cRtfViewer_RecordHtmlTemplate.TabIndex = 52;
			// 
			// labelControl69
			// 
			labelControl69.Location = new System.Drawing.Point(76, 47);
			labelControl69.Name = "labelControl69";
			labelControl69.Size = new System.Drawing.Size(67, 13);
			labelControl69.TabIndex = 49;
			labelControl69.Text = "Image Folder:";
			labelControl69.ToolTip = "Expression that controls which folder is used to store images / documents to show" +
    " in the viewer.";
			// 
			// cRtfViewer_ImageFolder
			// 
			cRtfViewer_ImageFolder.EditValue = "";
			cRtfViewer_ImageFolder.Location = new System.Drawing.Point(149, 45);
			cRtfViewer_ImageFolder.Name = "cRtfViewer_ImageFolder";
			cRtfViewer_ImageFolder.Size = new System.Drawing.Size(401, 78);
			cRtfViewer_ImageFolder.TabIndex = 50;
			// 
			// cPage_RichTextEdit
			// 
			cPage_RichTextEdit.Controls.Add(cRichEdit_DefaultText);
			cPage_RichTextEdit.DescriptionText = "Set the RTF contents in unbound mode";
			cPage_RichTextEdit.Name = "cPage_RichTextEdit";
			cPage_RichTextEdit.Size = new System.Drawing.Size(581, 600);
			cPage_RichTextEdit.Text = "RTF Control Properties";
			// 
			// cRichEdit_DefaultText
			// 
			cRichEdit_DefaultText.Dock = System.Windows.Forms.DockStyle.Fill;
			cRichEdit_DefaultText.Location = new System.Drawing.Point(0, 0);
			cRichEdit_DefaultText.Name = "cRichEdit_DefaultText";
			cRichEdit_DefaultText.Size = new System.Drawing.Size(581, 600);
			cRichEdit_DefaultText.TabIndex = 0;
			// 
			// cPage_Sparkline
			// 
			cPage_Sparkline.Controls.Add(cSparklineBarDistance);
			cPage_Sparkline.Controls.Add(labelControl89);
			cPage_Sparkline.Controls.Add(labelControl88);
			cPage_Sparkline.Controls.Add(cSparklineColorNegative);
			cPage_Sparkline.Controls.Add(labelControl87);
			cPage_Sparkline.Controls.Add(cSparklineColorMax);
			cPage_Sparkline.Controls.Add(labelControl86);
			cPage_Sparkline.Controls.Add(cSparklineColorMin);
			cPage_Sparkline.Controls.Add(labelControl85);
			cPage_Sparkline.Controls.Add(cSparklineColorEnd);
			cPage_Sparkline.Controls.Add(labelControl84);
			cPage_Sparkline.Controls.Add(cSparklineColorStart);
			cPage_Sparkline.Controls.Add(cSparklineOpacity);
			cPage_Sparkline.Controls.Add(labelControl83);
			cPage_Sparkline.Controls.Add(labelControl81);
			cPage_Sparkline.Controls.Add(labelControl82);
			cPage_Sparkline.Controls.Add(cSparklineColor);
			cPage_Sparkline.Controls.Add(cSparklineType);
			cPage_Sparkline.DescriptionText = "Set the properties you want for your Sparkline";
			cPage_Sparkline.Name = "cPage_Sparkline";
			cPage_Sparkline.Size = new System.Drawing.Size(581, 600);
			cPage_Sparkline.Text = "Sparkline Properties";
			// 
			// cSparklineBarDistance
			// 
			cSparklineBarDistance.EditValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
			cSparklineBarDistance.Location = new System.Drawing.Point(120, 253);
			cSparklineBarDistance.Name = "cSparklineBarDistance";
			cSparklineBarDistance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			cSparklineBarDistance.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			cSparklineBarDistance.Properties.IsFloatValue = false;
			cSparklineBarDistance.Properties.Mask.EditMask = "N00";
			cSparklineBarDistance.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			cSparklineBarDistance.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
			cSparklineBarDistance.Size = new System.Drawing.Size(116, 20);
			cSparklineBarDistance.TabIndex = 60;
			// 
			// labelControl89
			// 
			labelControl89.Location = new System.Drawing.Point(50, 256);
			labelControl89.Name = "labelControl89";
			labelControl89.Size = new System.Drawing.Size(64, 13);
			labelControl89.TabIndex = 59;
			labelControl89.Text = "Bar Distance:";
			labelControl89.ToolTip = "The distance between two bars (only relevant for Type \'Bar\' and \'WinLoss\').";
			labelControl89.ToolTipController = toolTipController1;
			// 
			// labelControl88
			// 
			labelControl88.Location = new System.Drawing.Point(19, 230);
			labelControl88.Name = "labelControl88";
			labelControl88.Size = new System.Drawing.Size(95, 13);
			labelControl88.TabIndex = 58;
			labelControl88.Text = "Dot Color Negative:";
			// 
			// cSparklineColorNegative
			// 
			cSparklineColorNegative.EditValue = System.Drawing.Color.Empty;
			cSparklineColorNegative.Location = new System.Drawing.Point(120, 227);
			cSparklineColorNegative.Name = "cSparklineColorNegative";
			cSparklineColorNegative.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColorNegative.Properties.Mask.EditMask = "N00";
			cSparklineColorNegative.Properties.ShowCustomColors = false;
			cSparklineColorNegative.Properties.ShowSystemColors = false;
			cSparklineColorNegative.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColorNegative.Size = new System.Drawing.Size(116, 20);
			cSparklineColorNegative.TabIndex = 57;
			// 
			// labelControl87
			// 
			labelControl87.Location = new System.Drawing.Point(42, 204);
			labelControl87.Name = "labelControl87";
			labelControl87.Size = new System.Drawing.Size(72, 13);
			labelControl87.TabIndex = 56;
			labelControl87.Text = "Dot Color Max:";
			// 
			// cSparklineColorMax
			// 
			cSparklineColorMax.EditValue = System.Drawing.Color.Empty;
			cSparklineColorMax.Location = new System.Drawing.Point(120, 201);
			cSparklineColorMax.Name = "cSparklineColorMax";
			cSparklineColorMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColorMax.Properties.Mask.EditMask = "N00";
			cSparklineColorMax.Properties.ShowCustomColors = false;
			cSparklineColorMax.Properties.ShowSystemColors = false;
			cSparklineColorMax.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColorMax.Size = new System.Drawing.Size(116, 20);
			cSparklineColorMax.TabIndex = 55;
			// 
			// labelControl86
			// 
			labelControl86.Location = new System.Drawing.Point(46, 178);
			labelControl86.Name = "labelControl86";
			labelControl86.Size = new System.Drawing.Size(68, 13);
			labelControl86.TabIndex = 54;
			labelControl86.Text = "Dot Color Min:";
			// 
			// cSparklineColorMin
			// 
			cSparklineColorMin.EditValue = System.Drawing.Color.Empty;
			cSparklineColorMin.Location = new System.Drawing.Point(120, 175);
			cSparklineColorMin.Name = "cSparklineColorMin";
			cSparklineColorMin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColorMin.Properties.Mask.EditMask = "N00";
			cSparklineColorMin.Properties.ShowCustomColors = false;
			cSparklineColorMin.Properties.ShowSystemColors = false;
			cSparklineColorMin.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColorMin.Size = new System.Drawing.Size(116, 20);
			cSparklineColorMin.TabIndex = 53;
			// 
			// labelControl85
			// 
			labelControl85.Location = new System.Drawing.Point(44, 152);
			labelControl85.Name = "labelControl85";
			labelControl85.Size = new System.Drawing.Size(70, 13);
			labelControl85.TabIndex = 52;
			labelControl85.Text = "Dot Color End:";
			// 
			// cSparklineColorEnd
			// 
			cSparklineColorEnd.EditValue = System.Drawing.Color.Empty;
			cSparklineColorEnd.Location = new System.Drawing.Point(120, 149);
			cSparklineColorEnd.Name = "cSparklineColorEnd";
			cSparklineColorEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColorEnd.Properties.Mask.EditMask = "N00";
			cSparklineColorEnd.Properties.ShowCustomColors = false;
			cSparklineColorEnd.Properties.ShowSystemColors = false;
			cSparklineColorEnd.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColorEnd.Size = new System.Drawing.Size(116, 20);
			cSparklineColorEnd.TabIndex = 51;
			// 
			// labelControl84
			// 
			labelControl84.Location = new System.Drawing.Point(38, 126);
			labelControl84.Name = "labelControl84";
			labelControl84.Size = new System.Drawing.Size(76, 13);
			labelControl84.TabIndex = 50;
			labelControl84.Text = "Dot Color Start:";
			// 
			// cSparklineColorStart
			// 
			cSparklineColorStart.EditValue = System.Drawing.Color.Empty;
			cSparklineColorStart.Location = new System.Drawing.Point(120, 123);
			cSparklineColorStart.Name = "cSparklineColorStart";
			cSparklineColorStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColorStart.Properties.Mask.EditMask = "N00";
			cSparklineColorStart.Properties.ShowCustomColors = false;
			cSparklineColorStart.Properties.ShowSystemColors = false;
			cSparklineColorStart.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColorStart.Size = new System.Drawing.Size(116, 20);
			cSparklineColorStart.TabIndex = 49;
			// 
			// cSparklineOpacity
			// 
			cSparklineOpacity.EditValue = new decimal(new int[] {
            130,
            0,
            0,
            0});
			cSparklineOpacity.Location = new System.Drawing.Point(120, 97);
			cSparklineOpacity.Name = "cSparklineOpacity";
			cSparklineOpacity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			cSparklineOpacity.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			cSparklineOpacity.Properties.IsFloatValue = false;
			cSparklineOpacity.Properties.Mask.EditMask = "N00";
			cSparklineOpacity.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			cSparklineOpacity.Properties.MaxValue = new decimal(new int[] {
            255,
            0,
            0,
            0});
			cSparklineOpacity.Size = new System.Drawing.Size(116, 20);
			cSparklineOpacity.TabIndex = 48;
			// 
			// labelControl83
			// 
			labelControl83.Location = new System.Drawing.Point(73, 100);
			labelControl83.Name = "labelControl83";
			labelControl83.Size = new System.Drawing.Size(41, 13);
			labelControl83.TabIndex = 47;
			labelControl83.Text = "Opacity:";
			// 
			// labelControl81
			// 
			labelControl81.Location = new System.Drawing.Point(86, 48);
			labelControl81.Name = "labelControl81";
			labelControl81.Size = new System.Drawing.Size(28, 13);
			labelControl81.TabIndex = 46;
			labelControl81.Text = "Type:";
			// 
			// labelControl82
			// 
			labelControl82.Location = new System.Drawing.Point(85, 74);
			labelControl82.Name = "labelControl82";
			labelControl82.Size = new System.Drawing.Size(29, 13);
			labelControl82.TabIndex = 45;
			labelControl82.Text = "Color:";
			// 
			// cSparklineColor
			// 
			cSparklineColor.EditValue = System.Drawing.Color.Empty;
			cSparklineColor.Location = new System.Drawing.Point(120, 71);
			cSparklineColor.Name = "cSparklineColor";
			cSparklineColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineColor.Properties.Mask.EditMask = "N00";
			cSparklineColor.Properties.ShowCustomColors = false;
			cSparklineColor.Properties.ShowSystemColors = false;
			cSparklineColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cSparklineColor.Size = new System.Drawing.Size(116, 20);
			cSparklineColor.TabIndex = 43;
			// 
			// cSparklineType
			// 
			cSparklineType.EditValue = "Area";
			cSparklineType.Location = new System.Drawing.Point(120, 45);
			cSparklineType.Name = "cSparklineType";
			cSparklineType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cSparklineType.Properties.Items.AddRange(new object[] {
            "Area",
            "Line",
            "Bar",
            "WinLoss"});
			cSparklineType.Size = new System.Drawing.Size(116, 20);
			cSparklineType.TabIndex = 44;
			// 
			// cPage_CustomEditor
			// 
			cPage_CustomEditor.Controls.Add(labelControl91);
			cPage_CustomEditor.Controls.Add(cCustomEditorParameters);
			cPage_CustomEditor.Controls.Add(labelControl90);
			cPage_CustomEditor.Controls.Add(cCustomEditorType);
			cPage_CustomEditor.DescriptionText = "Set the Properties for your Custom Editor";
			cPage_CustomEditor.Name = "cPage_CustomEditor";
			cPage_CustomEditor.Size = new System.Drawing.Size(581, 600);
			cPage_CustomEditor.Text = "Custom Editor Properties";
			// 
			// labelControl91
			// 
			labelControl91.Location = new System.Drawing.Point(55, 73);
			labelControl91.Name = "labelControl91";
			labelControl91.Size = new System.Drawing.Size(59, 13);
			labelControl91.TabIndex = 49;
			labelControl91.Text = "Parameters:";
			labelControl91.ToolTip = "The parameters to supply the Custom Editor., separated by \'|\' char.";
			// 
			// cCustomEditorParameters
			// 
			cCustomEditorParameters.EditValue = "";
			cCustomEditorParameters.Location = new System.Drawing.Point(120, 71);
			cCustomEditorParameters.Name = "cCustomEditorParameters";
			cCustomEditorParameters.Size = new System.Drawing.Size(430, 94);
			cCustomEditorParameters.TabIndex = 48;
			// 
			// labelControl90
			// 
			labelControl90.Location = new System.Drawing.Point(86, 48);
			labelControl90.Name = "labelControl90";
			labelControl90.Size = new System.Drawing.Size(28, 13);
			labelControl90.TabIndex = 47;
			labelControl90.Text = "Type:";
			labelControl90.ToolTip = "The type of Custom Editor.";
			// 
			// cCustomEditorType
			// 
			cCustomEditorType.EditValue = "";
			cCustomEditorType.Location = new System.Drawing.Point(120, 45);
			cCustomEditorType.Name = "cCustomEditorType";
			cCustomEditorType.Size = new System.Drawing.Size(116, 20);
			cCustomEditorType.TabIndex = 21;
			// 
			// cPage_ToggleSwitch
			// 
			cPage_ToggleSwitch.Controls.Add(labelControl94);
			cPage_ToggleSwitch.Controls.Add(cToggleTextOff);
			cPage_ToggleSwitch.Controls.Add(labelControl95);
			cPage_ToggleSwitch.Controls.Add(cToggleTextOn);
			cPage_ToggleSwitch.Controls.Add(labelControl92);
			cPage_ToggleSwitch.Controls.Add(cToggleValueOff);
			cPage_ToggleSwitch.Controls.Add(labelControl93);
			cPage_ToggleSwitch.Controls.Add(cToggleValueOn);
			cPage_ToggleSwitch.DescriptionText = "Set the properties you want for your Toggle Switch control";
			cPage_ToggleSwitch.Name = "cPage_ToggleSwitch";
			cPage_ToggleSwitch.Size = new System.Drawing.Size(581, 600);
			cPage_ToggleSwitch.Text = "Toggle Switch Control Properties";
			// 
			// labelControl94
			// 
			labelControl94.Location = new System.Drawing.Point(65, 126);
			labelControl94.Name = "labelControl94";
			labelControl94.Size = new System.Drawing.Size(49, 13);
			labelControl94.TabIndex = 17;
			labelControl94.Text = "Text OFF:";
			labelControl94.ToolTip = "NOTE: You want a string to be used, then enclose it in double quotes";
			// 
			// cToggleTextOff
			// 
			cToggleTextOff.EditValue = "Off";
			cToggleTextOff.Location = new System.Drawing.Point(120, 123);
			cToggleTextOff.Name = "cToggleTextOff";
			cToggleTextOff.Size = new System.Drawing.Size(116, 20);
			cToggleTextOff.TabIndex = 16;
			// 
			// labelControl95
			// 
			labelControl95.Location = new System.Drawing.Point(70, 100);
			labelControl95.Name = "labelControl95";
			labelControl95.Size = new System.Drawing.Size(44, 13);
			labelControl95.TabIndex = 15;
			labelControl95.Text = "Text ON:";
			labelControl95.ToolTip = "NOTE: You want a string to be used, then enclose it in double quotes";
			// 
			// cToggleTextOn
			// 
			cToggleTextOn.EditValue = "On";
			cToggleTextOn.Location = new System.Drawing.Point(120, 97);
			cToggleTextOn.Name = "cToggleTextOn";
			cToggleTextOn.Size = new System.Drawing.Size(116, 20);
			cToggleTextOn.TabIndex = 14;
			// 
			// labelControl92
			// 
			labelControl92.Location = new System.Drawing.Point(61, 74);
			labelControl92.Name = "labelControl92";
			labelControl92.Size = new System.Drawing.Size(53, 13);
			labelControl92.TabIndex = 13;
			labelControl92.Text = "Value OFF:";
			labelControl92.ToolTip = "NOTE: You want a string to be used, then enclose it in double quotes";
			// 
			// cToggleValueOff
			// 
			cToggleValueOff.EditValue = "false";
			cToggleValueOff.Location = new System.Drawing.Point(120, 71);
			cToggleValueOff.Name = "cToggleValueOff";
			cToggleValueOff.Size = new System.Drawing.Size(116, 20);
			cToggleValueOff.TabIndex = 12;
			// 
			// labelControl93
			// 
			labelControl93.Location = new System.Drawing.Point(66, 48);
			labelControl93.Name = "labelControl93";
			labelControl93.Size = new System.Drawing.Size(48, 13);
			labelControl93.TabIndex = 11;
			labelControl93.Text = "Value ON:";
			labelControl93.ToolTip = "NOTE: You want a string to be used, then enclose it in double quotes";
			// 
			// cToggleValueOn
			// 
			cToggleValueOn.EditValue = "true";
			cToggleValueOn.Location = new System.Drawing.Point(120, 45);
			cToggleValueOn.Name = "cToggleValueOn";
			cToggleValueOn.Size = new System.Drawing.Size(116, 20);
			cToggleValueOn.TabIndex = 10;
			// 
			// cPage_RatingControl
			// 
			cPage_RatingControl.Controls.Add(labelControl96);
			cPage_RatingControl.Controls.Add(cRatingPrecisionType);
			cPage_RatingControl.Controls.Add(cRatingValueInterval);
			cPage_RatingControl.Controls.Add(cRatingFirstValue);
			cPage_RatingControl.Controls.Add(label99);
			cPage_RatingControl.Controls.Add(labelControl97);
			cPage_RatingControl.Controls.Add(labelControl98);
			cPage_RatingControl.Controls.Add(cRatingItemCount);
			cPage_RatingControl.DescriptionText = "Set the properties you want for your Rating Control";
			cPage_RatingControl.Name = "cPage_RatingControl";
			cPage_RatingControl.Size = new System.Drawing.Size(581, 600);
			cPage_RatingControl.Text = "Rating Control Properties";
			// 
			// labelControl96
			// 
			labelControl96.Location = new System.Drawing.Point(41, 126);
			labelControl96.Name = "labelControl96";
			labelControl96.Size = new System.Drawing.Size(73, 13);
			labelControl96.TabIndex = 43;
			labelControl96.Text = "Precision Type:";
			// 
			// cRatingPrecisionType
			// 
			cRatingPrecisionType.EditValue = "Full";
			cRatingPrecisionType.Location = new System.Drawing.Point(120, 123);
			cRatingPrecisionType.Name = "cRatingPrecisionType";
			cRatingPrecisionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			cRatingPrecisionType.Properties.Items.AddRange(new object[] {
            "Full",
            "Half",
            "Exact"});
			cRatingPrecisionType.Size = new System.Drawing.Size(116, 20);
			cRatingPrecisionType.TabIndex = 42;
			// 
			// cRatingValueInterval
			// 
			cRatingValueInterval.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			cRatingValueInterval.Location = new System.Drawing.Point(120, 97);
			cRatingValueInterval.Name = "cRatingValueInterval";
			cRatingValueInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			cRatingValueInterval.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			cRatingValueInterval.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			cRatingValueInterval.Size = new System.Drawing.Size(116, 20);
			cRatingValueInterval.TabIndex = 41;
			// 
			// cRatingFirstValue
			// 
			cRatingFirstValue.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			cRatingFirstValue.Location = new System.Drawing.Point(120, 71);
			cRatingFirstValue.Name = "cRatingFirstValue";
			cRatingFirstValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			cRatingFirstValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			cRatingFirstValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			cRatingFirstValue.Size = new System.Drawing.Size(116, 20);
			cRatingFirstValue.TabIndex = 40;
			// 
			// label99
			// 
			label99.Location = new System.Drawing.Point(43, 100);
			label99.Name = "label99";
			label99.Size = new System.Drawing.Size(71, 13);
			label99.TabIndex = 39;
			label99.Text = "Value Interval:";
			// 
			// labelControl97
			// 
			labelControl97.Location = new System.Drawing.Point(60, 74);
			labelControl97.Name = "labelControl97";
			labelControl97.Size = new System.Drawing.Size(54, 13);
			labelControl97.TabIndex = 38;
			labelControl97.Text = "First Value:";
			// 
			// labelControl98
			// 
			labelControl98.Location = new System.Drawing.Point(83, 48);
			labelControl98.Name = "labelControl98";
			labelControl98.Size = new System.Drawing.Size(31, 13);
			labelControl98.TabIndex = 37;
			labelControl98.Text = "Items:";
			labelControl98.ToolTip = "The number of stars in the Rating Control.";
			// 
			// cRatingItemCount
			// 
			cRatingItemCount.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
			cRatingItemCount.Location = new System.Drawing.Point(120, 45);
			cRatingItemCount.Name = "cRatingItemCount";
			cRatingItemCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			cRatingItemCount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			cRatingItemCount.Properties.IsFloatValue = false;
			cRatingItemCount.Properties.Mask.EditMask = "N00";
			cRatingItemCount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			cRatingItemCount.Size = new System.Drawing.Size(116, 20);
			cRatingItemCount.TabIndex = 36;
			// 
			// QSGridColumnEditorBuilder
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(613, 745);
			Controls.Add(cWizardControl);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "QSGridColumnEditorBuilder";
			ShowIcon = false;
			Text = "Proteus Custom Editor Wizard";
			((System.ComponentModel.ISupportInitialize)(cWizardControl)).EndInit();
			cWizardControl.ResumeLayout(false);
			cWelcomePage.ResumeLayout(false);
			cWelcomePage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureEdit2.Properties)).EndInit();
		}
	}
}
