/*
 * Exercises the application's dialogs, editor controls, grid helpers, exporters and configuration
 * forms in live WinForms controls, asserting on what the forms show and what the called methods
 * return. Most tests start from NewRepository or from bare controls. Modal forms are answered
 * through Answerer, whose lambda works on the shown form of the given type by filling it in and
 * closing it. Private controls are reached by member name through Field. The nested TableSource
 * and the Regions table give dialogs, trees and grids the same three-row, two-level data. Files
 * written by exports and layout saves go to the temp folder under a unique name and are deleted
 * once they have been read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.Proteus.OpenXML;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using static Proteus.Tests.TestSupport;

namespace Proteus.Tests
{
    /// <summary>
    /// Dialogs, editor controls, grid utilities, exports and the configuration editors.
    /// </summary>
    public class ProteusEditorsTests : RepositoryTests
    {
        /// <summary>
        /// Evaluating dlg#Ask#Name opens the Ask dialog. The answer lambda records the default the
        /// Name box shows, types a new name, checks one region in the tree and confirms. The test
        /// then checks both the returned answer and the values stored for later evaluations.
        /// </summary>
        [Fact]
        public void DialogAskedForByAnExpressionGivesTheAnswerBack()
        {
            Repository vRepository = NewRepository();
            UserDialog vDialog = new UserDialog { EntityID = "Ask", Caption = "Ask for a name" };
            // The default is an expression, so the quoted literal is evaluated and its plain text
            // is what the box shows when the form opens.
            vDialog.Items.Add(new UserDialogItem { EntityID = "Name", Caption = "Name", ControlType = "TEXTEDIT", DefaultValueExpression = "\"Bob\"" });
            // The attributes name the ID and ParentID columns that build the hierarchy, then,
            // after an empty slot, the Name column whose values are checked and returned. The rows
            // come from RegionTable, so that source and its connection must be registered below
            // before the dialog is evaluated.
            vDialog.Items.Add(new UserDialogItem { EntityID = "Regions", Caption = "Regions", ControlType = "TREELIST", DataSource = "RegionTable", ControlAttributes = "ID;ParentID;;Name" });
            vRepository.Connections.Add(new XmlDataConnection { EntityID = "Local" });
            // TableSource ignores its connection, so any registered connection id is enough here.
            vRepository.DataSources.Add(new TableSource { EntityID = "RegionTable", DataConnectionID = "Local" });
            vRepository.Dialogs.Add(vDialog);
            string vShownDefault = null;
            using (new Answerer<DialogLayoutEditorForm>(f =>
            {
                // Each dialog item sits in a LayoutControlItem named after the item's EntityID, so
                // FindByName reaches the editor built for it.
                BaseEdit vEdit = (BaseEdit)((LayoutControlItem)Field<LayoutControl>(f, "cLayoutControl").Items.FindByName("Name")).Control;
                // The value is captured inside the lambda because the lambda only runs once the
                // dialog is on screen. It is checked after the using block.
                vShownDefault = (string)vEdit.EditValue;
                vEdit.EditValue = "Alice";
                QSTreeListControl vTree = (QSTreeListControl)((LayoutControlItem)Field<LayoutControl>(f, "cLayoutControl").Items.FindByName("Regions")).Control;
                // Regions are picked by display value, using the same comma-separated form in
                // which the answer comes back as a list.
                vTree.SetSelectedValuesFromString("Spain", ",");
                // Not remembered in the registry, so every run starts from the default.
                Field<CheckEdit>(f, "cRememberThis").Checked = false;
                // OK closes the dialog, and its edited values become the result of the Evaluate
                // call that opened it.
                Field<SimpleButton>(f, "cOKButton").PerformClick();
            }))
            {
                // The Evaluate call has to run inside the using block, because opening the dialog
                // is the moment the answer lambda is waiting for.
                Assert.Equal("Alice", vRepository.Evaluate("dlg#Ask#Name"));
            }
            Assert.Equal("Bob", vShownDefault);
            // Asked again, the dialog is not shown again: its values stand.
            Assert.Equal("Alice", vRepository.Evaluate("dlg#Ask#Name"));
            // A tree item answers with a List<object> of the checked display values, here the
            // single region checked above.
            Assert.Equal(new object[] { "Spain" }, (List<object>)vRepository.Evaluate("dlg#Ask#Regions"));
        }

        /// <summary>
        /// A repository data source over a fixed table.
        /// </summary>
        class TableSource : DataSourceBase
        {
            /// <summary>
            /// Clone copies only the EntityID, since the table it serves never varies.
            /// </summary>
            public override object Clone() { return new TableSource { EntityID = EntityID }; }
            /// <summary>
            /// Top-N and timeout are ignored, so every load returns all three rows.
            /// </summary>
            protected override DataTable LoadData(int pTopN, int pTimeOut) { return Regions(); }
            /// <summary>
            /// Merge adds rows and columns into the caller's table rather than replacing it.
            /// </summary>
            public override void Fill(DataTable pTable) { pTable.Merge(Regions()); }
        }

        /// <summary>
        /// Builds a two-level tree. Europe is the root, with a null ParentID, and Norway and Spain
        /// are its children. Amount is a numeric column that the tests hide or size.
        /// </summary>
        static DataTable Regions()
        {
            DataTable vTable = new DataTable("Regions");
            vTable.Columns.Add("ID", typeof(int));
            vTable.Columns.Add("ParentID", typeof(int));
            vTable.Columns.Add("Name");
            vTable.Columns.Add("Amount", typeof(double));
            vTable.Rows.Add(1, DBNull.Value, "Europe", 30.5);
            vTable.Rows.Add(2, 1, "Norway", 10.25);
            vTable.Rows.Add(3, 1, "Spain", 20.25);
            return vTable;
        }

        /// <summary>
        /// A single definition string builds the tree with its header. Checked values come back in
        /// node order. A layout saved in grid-view form carries captions, widths and visibility
        /// both to a second control and, through a layout file, to a third.
        /// </summary>
        [Fact]
        public void TreeListControlGivesTheCheckedValuesAndKeepsItsColumnsAsAGridLayout()
        {
            QSTreeListControl vControl = new QSTreeListControl(null) { Name = "TreeList_Regions" };
            // The text after the bar becomes the header label's text, as the next assertion
            // checks.
            vControl.Init(Regions(), "ID;ParentID;;Name;0|Regions", "System.Int32", false, false);
            Assert.Equal("Regions", vControl.HeaderTextLabel.Text);
            // The label's grandparent is the control itself, so the header lives in a container
            // nested inside the control.
            Assert.Same(vControl, vControl.HeaderTextLabel.Parent.Parent);
            // Europe's null ParentID makes it the single root, holding Norway and Spain, and the
            // root starts expanded.
            Assert.Single(vControl.TreeListControl.Nodes);
            Assert.Equal(2, vControl.TreeListControl.Nodes[0].Nodes.Count);
            Assert.True(vControl.TreeListControl.Nodes[0].Expanded);

            // The space after the comma is tolerated. The result follows node order, Norway before
            // Spain, not the order given.
            vControl.SetSelectedValuesFromString("Spain, Norway", ",");
            Assert.Equal(new object[] { "Norway", "Spain" }, vControl.GetSelectedValues());
            // Setting a new list replaces the earlier checks, leaving only the root checked.
            vControl.SetSelectedValues(new List<object> { "Europe" });
            Assert.Equal(new object[] { "Europe" }, vControl.GetSelectedValues());

            // The grid view follows the focused node (expressions of button editors read it).
            vControl.TreeListControl.FocusedNode = vControl.TreeListControl.Nodes[0].Nodes[1];
            // Nodes[0].Nodes[1] is the root's second child, Spain, so the focused grid row holds
            // that name.
            Assert.Equal("Spain", vControl.GridView.GetFocusedRowCellValue("Name"));

            vControl.TreeListControl.Columns["Name"].Caption = "Region";
            vControl.TreeListControl.Columns["Name"].Width = 160;
            vControl.TreeListControl.Columns["Amount"].Visible = false;
            string vLayout = vControl.GetGridViewLayoutFromTreeList(true);
            // Data layouts keep it inside an element of their own layout XML.
            XmlDocument vDoc = new XmlDocument();
            // Wrapping the layout in elements proves it is a well-formed XML fragment that a data
            // layout can embed and later extract with InnerXml.
            vDoc.LoadXml("<TreeLists><TreeList>" + vLayout + "</TreeList></TreeLists>");

            QSTreeListControl vOther = new QSTreeListControl(null);
            // This control starts with only the key and parent columns and no header or key type,
            // so every restored setting must come from the layout.
            vOther.Init(Regions(), "ID;ParentID", "", false, false);
            vOther.SetTreeListLayoutFromGridViewLayout(vDoc.DocumentElement.FirstChild.InnerXml, true, true);
            Assert.Equal("Region", vOther.TreeListControl.Columns["Name"].Caption);
            Assert.Equal(160, vOther.TreeListControl.Columns["Name"].Width);
            Assert.False(vOther.TreeListControl.Columns["Amount"].Visible);

            // Saved to its layout file and read back by Init.
            vControl.LayoutFile = Path.Combine(Path.GetTempPath(), "ProteusEditorsTests_" + Guid.NewGuid().ToString("N") + ".xml");
            vControl.SaveLayoutToXml();
            QSTreeListControl vThird = new QSTreeListControl(null) { LayoutFile = vControl.LayoutFile };
            // Only LayoutFile is set before Init, so the Region caption can only come from the
            // file saved above.
            vThird.Init(Regions(), "ID;ParentID", "", false, false);
            Assert.Equal("Region", vThird.TreeListControl.Columns["Name"].Caption);
            File.Delete(vControl.LayoutFile);
        }

        /// <summary>
        /// Covers parsing a column-editor definition and building every supported editor kind, with
        /// its name, type-specific properties and initial value.
        /// </summary>
        [Fact]
        public void CreateControlsMakesEachControlKindFromItsDefinition()
        {
            NewRepository();
            string[] vAttributes;
            // ParseControlType strips the quote and the CONTROLTYPE: prefix and upper-cases the
            // kind. The attribute array is the raw string split on bars, so its first entry still
            // carries the prefix.
            Assert.Equal("SPINEDIT", CreateControls.ParseControlType("'CONTROLTYPE:SpinEdit|0|10|2|False'", out vAttributes));
            Assert.Equal(new[] { "'CONTROLTYPE:SpinEdit", "0", "10", "2", "False" }, vAttributes);

            // Each tuple holds a kind, its attribute string, and the editor type that kind must
            // produce. Separators differ by kind: bars between parameters, semicolons between
            // items, and § between parts of an item.
            var vKinds = new (string Kind, string Attributes, Type Type)[]
            {
                ("TEXTEDIT", "", typeof(TextEdit)), ("MEMOEDIT", "", typeof(MemoEdit)), ("MEMOEXEDIT", "300|200|10|Arial", typeof(MemoExEdit)),
                ("DATEEDIT", "", typeof(DateEdit)), ("CHECKEDIT", "Style1|1|0", typeof(CheckEdit)), ("SPINEDIT", "0|10|2|False", typeof(SpinEdit)),
                ("TRACKBAR", "0|10|2", typeof(TrackBarControl)), ("COMBOBOX", "Red;Green;Blue", typeof(ComboBoxEdit)),
                ("LOOKUPEDIT", "1§Red;2§Green|col1;col2", typeof(LookUpEdit)), ("CHECKEDCOMBOEDIT", "Red;Green", typeof(CheckedComboBoxEdit)),
                ("IMAGECOMBOBOX", "Open§\"O\"§1|Closed§\"C\"§2", typeof(ImageComboBoxEdit)), ("COLOREDIT", "", typeof(ColorEdit)),
                ("HYPERLINK", "Open", typeof(HyperLinkEdit)), ("BUTTONEDIT", "", typeof(ButtonEdit)), ("RICHTEXTEDIT", "", typeof(QSRichTextEdit)),
                ("PROGRESSBAR", "Red|Green", typeof(ProgressBarControl)), ("TOGGLESWITCH", "1|0|On|Off", typeof(ToggleSwitch)),
                ("RATINGCONTROL", "5", typeof(RatingControl)), ("PICTUREEDIT", "", typeof(PictureEdit)), ("IMAGEEDIT", "", typeof(ImageEdit)),
                ("SPARKLINE", "Line", typeof(SparklineEdit)),
            };
            foreach (var vKind in vKinds)
            {
                // The name pattern's [TypeName] is replaced by the editor's type name and {0} by
                // the field name. A text edit for Field is therefore named c + EditorTypeName +
                // Field.
                BaseEdit vEdit = CreateControls.CreateBaseControlFromStringDef(vKind.Kind, null, vKind.Attributes, "Field", "c[TypeName]{0}", null);
                // The kind is passed as the message, so a null result names the kind that failed.
                Assert.True(vEdit != null, vKind.Kind);
                Assert.IsType(vKind.Type, vEdit);
                Assert.Equal("c" + vEdit.EditorTypeName + "Field", vEdit.Name);
            }
            // An unknown kind yields null instead of throwing.
            Assert.Null(CreateControls.CreateBaseControlFromStringDef("NOSUCHCONTROL", null, "", "Field", "{0}", null));

            // The last argument becomes the editor's initial EditValue.
            Assert.Equal("Hello", CreateControls.CreateBaseControlFromStringDef("TEXTEDIT", null, "", "Field", "{0}", "Hello").EditValue);
            // Spin attributes read minimum|maximum|increment|flag, so 0|10|2 gives MaxValue 10 and
            // Increment 2. The decimal 4 is kept as the value.
            SpinEdit vSpin = (SpinEdit)CreateControls.CreateBaseControlFromStringDef("SPINEDIT", null, "0|10|2|False", "Field", "{0}", 4m);
            Assert.Equal(10m, vSpin.Properties.MaxValue);
            Assert.Equal(2m, vSpin.Properties.Increment);
            Assert.Equal(4m, vSpin.EditValue);
            ComboBoxEdit vCombo = (ComboBoxEdit)CreateControls.CreateBaseControlFromStringDef("COMBOBOX", null, "Red;Green;Blue", "Field", "{0}", null);
            Assert.Equal(3, vCombo.Properties.Items.Count);
            // Items are split on bars and their parts on §. The quoted middle part of an item is
            // evaluated as its value, so the second item's value is C.
            ImageComboBoxEdit vImageCombo = (ImageComboBoxEdit)CreateControls.CreateBaseControlFromStringDef("IMAGECOMBOBOX", null, "Open§\"O\"§1|Closed§\"C\"§2", "Field", "{0}", null);
            Assert.Equal("C", vImageCombo.Properties.Items[1].Value);
            DateEdit vDate = (DateEdit)CreateControls.CreateBaseControlFromStringDef("DATEEDIT", null, "", "Field", "{0}", new DateTime(2024, 5, 1));
            Assert.Equal(new DateTime(2024, 5, 1), vDate.DateTime);
            // A gauge control built from the LinearGauge kind holds exactly one gauge.
            Assert.Single(GeneralUtil.CreateGaugeControl("LinearGauge", "", "Load", null, null).Gauges);
        }

        [Fact]
        public void TheExpressionTestersTestButtonAndResultStayInItsTopPanelAndAnErrorShowsInTheMemberPanel()
        {
            NewRepository().Expressions.Add(new Expression { EntityID = "Gross", ValueExpression = "100" });
            Proteus.Editors.ExpressionTester vTester = new Proteus.Editors.ExpressionTester();
            vTester.Show();
            // The layout is checked at the form's first size and again at 1100 by 700, so the
            // three top controls must stay inside their parent panel as the form grows.
            foreach (System.Drawing.Size vSize in new[] { vTester.ClientSize, new System.Drawing.Size(1100, 700) })
            {
                vTester.ClientSize = vSize;
                foreach (string vName in new[] { "cBtnTestExpression", "cResult", "cBtnResetDialog" })
                {
                    // Each control's bounds are compared with its own parent's client area, and
                    // the failure message shows both rectangles.
                    Control vControl = Field<Control>(vTester, vName);
                    Assert.True(vControl.Parent.ClientRectangle.Contains(vControl.Bounds), vName + " " + vControl.Bounds + " lies outside its panel " + vControl.Parent.ClientRectangle);
                }
            }
            // Gross resolves through the repository expression added above, and its value 100
            // appears as text in the result box.
            Field<MemoEdit>(vTester, "cExpression").Text = "Gross";
            Field<SimpleButton>(vTester, "cBtnTestExpression").PerformClick();
            Assert.Equal("100", Field<MemoExEdit>(vTester, "cResult").Text);

            // The unbalanced call fails to evaluate, and the resulting exception is written to the
            // member declarations box rather than to the result.
            Field<MemoEdit>(vTester, "cExpression").Text = "NoSuchThing.Run(";
            Field<SimpleButton>(vTester, "cBtnTestExpression").PerformClick();
            // The rich text editor hosts exactly one RichTextBox, whose plain text and selection
            // colour are read directly.
            RichTextBox vShown = Descendants(Field<RichTextEdit>(vTester, "cMemberDeclarations")).OfType<RichTextBox>().Single();
            Assert.Contains("Exception", vShown.Text);
            // The markup is rendered, not shown as literal tags.
            Assert.DoesNotContain("<font", vShown.Text);
            // in red, as its <font color='red'> gives it
            vShown.Select(vShown.Text.IndexOf("Exception"), 1);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), vShown.SelectionColor.ToArgb());
        }

        [Fact]
        public void AProgressEditorShowsItsValueAsABarBetweenItsMinimumAndMaximum()
        {
            // At 100 the bar fills the full width. At 40 it must stop partway, leaving background
            // after its end.
            foreach (double vProgress in new[] { 100.0, 40.0 })
            {
                ProgressBarControl vBar = (ProgressBarControl)CreateControls.CreateBaseControlFromStringDef("PROGRESSBAR", null, "", "Progress", "{0}", vProgress);
                vBar.Size = new System.Drawing.Size(200, 20);
                using (System.Drawing.Bitmap vImage = new System.Drawing.Bitmap(200, 20))
                {
                    vBar.DrawToBitmap(vImage, new System.Drawing.Rectangle(0, 0, 200, 20));
                    // With the default 0 to 100 range over 200 pixels, each percent is two pixels,
                    // so 40 ends at x=80 and 100 ends at x=200.
                    int vEnd = (int)(2 * vProgress);
                    // The left edge is painted in a colour other than the background, so some bar
                    // is drawn.
                    Assert.NotEqual(vBar.BackColor.ToArgb(), vImage.GetPixel(5, 10).ToArgb());
                    // The bar has one colour from x=5 to five pixels before its end, that is x=75
                    // for 40 and x=195 for 100.
                    Assert.Equal(vImage.GetPixel(5, 10), vImage.GetPixel(vEnd - 5, 10));
                    // Five pixels past the end is background: x=85 for 40. The check is skipped at
                    // 100 because the bar reaches the right edge.
                    if (vEnd < 200) Assert.Equal(vBar.BackColor.ToArgb(), vImage.GetPixel(vEnd + 5, 10).ToArgb());
                }
            }
        }

        [Fact]
        public void DataLayoutHelpersAskTheUser()
        {
            Repository vRepository = NewRepository();
            // The input box is a form with one label, one text box and accept and cancel buttons.
            // The expression passes the prompt, title and default in that order, as the assertions
            // on the form show.
            using (new Answerer<Form>(f =>
            {
                Assert.Equal("Ask", f.Text);
                Assert.Equal("Your name?", f.Controls.OfType<Label>().Single().Text);
                Assert.Equal("Bob", f.Controls.OfType<TextBox>().Single().Text);
                f.Controls.OfType<TextBox>().Single().Text = "Alice";
                ((Button)f.AcceptButton).PerformClick();
            }))
                Assert.Equal("Alice", vRepository.Evaluate("DataLayout.InputBox(\"Your name?\", \"Ask\", \"Bob\")"));
            // Cancelling makes InputBox return the DialogResult itself instead of the text.
            using (new Answerer<Form>(f => ((Button)f.CancelButton).PerformClick()))
                Assert.Equal(DialogResult.Cancel, DataLayoutHelper.InputBox("Your name?", "Ask", "Bob"));

            // The selector opens with the given current value. Setting DialogResult closes it, and
            // the edited value is what SelectItem returns.
            using (new Answerer<QSItemSelectorForm>(f =>
            {
                Assert.Equal("Green", f.EditorControl.EditValue);
                f.EditorControl.EditValue = "Blue";
                f.DialogResult = DialogResult.OK;
            }))
                Assert.Equal("Blue", DataLayoutHelper.SelectItem("Combo", new object[] { "Red", "Green", "Blue" }, "Pick a colour", "Green"));

            // The last argument names the column whose value is returned. Row handle 2 is the
            // third row of the unsorted table, so focusing it gives Spain.
            using (new Answerer<QSGridViewerForm>(f =>
            {
                Assert.Equal("Pick a region", f.Text);
                f.GridView.FocusedRowHandle = 2;
                f.DialogResult = DialogResult.OK;
            }))
                Assert.Equal("Spain", DataLayoutHelper.GridViewer(Regions(), "Pick a region", "Name:120,Amount", 400, 300, "", "Name"));
        }

        [Fact]
        public void GridUtilSavesAndRestoresALayoutAndExportsToCsvAndXlsx()
        {
            NewRepository();
            GridControl vGrid = new GridControl { DataSource = Regions() };
            GridView vView = (GridView)vGrid.MainView;
            vView.Columns["Name"].Caption = "Region";
            vView.Columns["Amount"].Width = 120;
            vView.Columns["ParentID"].Visible = false;
            // The layout string captures the caption, width and visibility set just above.
            string vLayout = GridUtil.GetGridViewLayout(vView);

            GridControl vOtherGrid = new GridControl { DataSource = Regions() };
            GridView vOtherView = (GridView)vOtherGrid.MainView;
            // Restore reports success and applies the settings to a second grid over an equal
            // table.
            Assert.True(GridUtil.RestoreGridViewLayout(vOtherView, vLayout));
            Assert.Equal("Region", vOtherView.Columns["Name"].Caption);
            Assert.Equal(120, vOtherView.Columns["Amount"].Width);
            Assert.False(vOtherView.Columns["ParentID"].Visible);

            string vCsv = Path.Combine(Path.GetTempPath(), "ProteusEditorsTests_" + Guid.NewGuid().ToString("N") + ".csv");
            // The CSV uses semicolons and the header uses captions. Hidden ParentID is left out,
            // so a header plus three rows gives four lines.
            GridUtil.ExportGridViewToFile(vOtherView, vCsv, ";", false);
            string[] vLines = File.ReadAllLines(vCsv);
            Assert.Equal(4, vLines.Length);
            Assert.Equal("\"ID\";\"Region\";\"Amount\"", vLines[0]);
            Assert.StartsWith("2;Norway;", vLines[2].Replace("\"", ""));
            File.Delete(vCsv);

            string vXlsx = Path.Combine(Path.GetTempPath(), "ProteusEditorsTests_" + Guid.NewGuid().ToString("N") + ".xlsx");
            GridUtil.ExportToExcel(vOtherGrid, vXlsx);
            using (SpreadsheetDocument vBook = SpreadsheetDocument.Open(vXlsx, false))
            {
                // Text may be stored inline in the sheet or in the shared string table, so both
                // are searched.
                string vText = vBook.WorkbookPart.WorksheetParts.First().Worksheet.InnerText + (vBook.WorkbookPart.SharedStringTablePart?.SharedStringTable.InnerText ?? "");
                Assert.Contains("Region", vText);
                Assert.Contains("Spain", vText);
            }
            File.Delete(vXlsx);
        }

        [Fact]
        public void PowerpointDocumentWritesAPresentationWithTheGivenSlides()
        {
            string vFile = Path.Combine(Path.GetTempPath(), "ProteusEditorsTests_" + Guid.NewGuid().ToString("N") + ".pptx");
            PowerpointDocument vDocument = PowerpointDocument.Create(vFile);
            using (System.Drawing.Bitmap vImage = new System.Drawing.Bitmap(400, 300))
            {
                // Both slides use the same bitmap at different scales. The second call passes 100
                // where the first passes null.
                vDocument.AddImageSlide(vImage, 0.8f, null);
                vDocument.AddImageSlide(vImage, 0.5f, 100);
            }
            // Close must finish the package before it is reopened read-only below.
            vDocument.Close();
            using (PresentationDocument vPresentation = PresentationDocument.Open(vFile, false))
            {
                // SlideIdList gives the slides in presentation order, and each entry's
                // RelationshipId leads to its SlidePart.
                var vSlideIds = vPresentation.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>().ToList();
                Assert.Equal(2, vSlideIds.Count);
                SlidePart vSlide = (SlidePart)vPresentation.PresentationPart.GetPartById(vSlideIds[1].RelationshipId);
                Assert.Single(vSlide.ImageParts);
                // The validator returns no errors, so the written package is schema-valid.
                Assert.Empty(new DocumentFormat.OpenXml.Validation.OpenXmlValidator().Validate(vPresentation));
            }
            File.Delete(vFile);
        }

        /// <summary>
        /// Opens each configuration editor on objects from a fresh repository, checks that it shows
        /// them, and round-trips the editors' settings through their XML or definition strings.
        /// </summary>
        [Fact]
        public void ConfigurationEditorsOpenOnTheRepositorysObjects()
        {
            Repository vRepository = NewRepository();
            Group vGroup = new Group { Name = "Planners" };
            vRepository.AccessControl.Groups.Add(vGroup);
            vRepository.AccessControl.Users.Add(new User { Login = "anna", LastName = "Berg" });
            vRepository.Expressions.Add(new Expression { EntityID = "Total", ValueExpression = "1 + 2" });
            Workspace vWorkspace = new Workspace { Title = "Plan" };
            vWorkspace.DataSets.Add(new ProteusDataSet { Caption = "Sites" });
            vRepository.LoadedWorkspaces.Add(vWorkspace);
            QSImageCollection.CurrentImages = new QSImageCollection();

            Form vHost = new Form();
            // The editor is hosted in a shown form, and its DataSource stays the same
            // AccessControl instance.
            AccessControlEditor vAccess = new AccessControlEditor { Dock = DockStyle.Fill, DataSource = vRepository.AccessControl };
            vHost.Controls.Add(vAccess);
            vHost.Show();
            Assert.Same(vRepository.AccessControl, vAccess.DataSource);
            vHost.Close();

            ExpressionOverviewGrid vExpressions = new ExpressionOverviewGrid();
            vExpressions.SetSource(vRepository.Expressions);
            vExpressions.Show();
            // Row 0 holds the only expression that was added.
            Assert.Equal("Total", Field<GridView>(vExpressions, "cGridView").GetRowCellValue(0, "EntityID"));
            vExpressions.Close();

            PFPOverviewGrid vPFPs = new PFPOverviewGrid();
            vPFPs.SetSource(new List<PFP> { new PFP { EntityID = "Cost", Caption = "Cost", BarColor = "Red" } }, "Sites");
            vPFPs.Show();
            // The caption is built from the data set name given to SetSource.
            Assert.Equal("Periodized Fields for DataSet: Sites", vPFPs.Text);
            Assert.Equal(1, Field<GridView>(vPFPs, "cGridView").RowCount);
            vPFPs.Close();

            using (new Answerer<ColorEditorForm>(f => { f.ColorString = "Blue"; f.DialogResult = DialogResult.OK; }))
                Assert.Equal("Blue", new ColorEditor().EditValue(null, null, "Red"));

            MapEditorForm vMap = new MapEditorForm { Workspace = vWorkspace };
            // An empty XML string sets the controls to their starting values before the form is
            // shown.
            vMap.SetControlValuesFromXML("");
            vMap.Show();
            Field<TextEdit>(vMap, "cBingKey").EditValue = "KEY-1";
            // GetControlValues captures the form's settings as a string. SetControlValuesFromXML
            // on a new form restores them, so the typed key survives.
            string vMapValues = vMap.GetControlValues();
            vMap.Close();
            MapEditorForm vMapAgain = new MapEditorForm { Workspace = vWorkspace };
            vMapAgain.SetControlValuesFromXML(vMapValues);
            Assert.Equal("KEY-1", Field<TextEdit>(vMapAgain, "cBingKey").EditValue);

            SpreadsheetEditorForm vSheet = new SpreadsheetEditorForm { Workspace = vWorkspace };
            vSheet.Show();
            Field<Control>(vSheet, "cInitializeExpression").Text = "DataLayout.SetLogMessage(\"x\")";
            string vSheetValues = vSheet.GetControlValues();
            vSheet.Close();
            // This form gets no workspace, yet it still restores the initialize expression from
            // the saved values.
            SpreadsheetEditorForm vSheetAgain = new SpreadsheetEditorForm();
            vSheetAgain.SetControlValuesFromXML(vSheetValues);
            Assert.Equal("DataLayout.SetLogMessage(\"x\")", Field<Control>(vSheetAgain, "cInitializeExpression").Text);

            QSGridColumnEditorBuilder vBuilder = new QSGridColumnEditorBuilder();
            // The builder parses a definition and rebuilds the identical string, including the §
            // separators and quoted values of image-combo items.
            vBuilder.SetControlValues("'CONTROLTYPE:SPINEDIT|0|10|2|False'");
            vBuilder.Show();
            Assert.Equal("'CONTROLTYPE:SPINEDIT|0|10|2|False'", vBuilder.GetControlDefString());
            vBuilder.SetControlValues("'CONTROLTYPE:IMAGECOMBOBOX|Open§\"O\"§1|Closed§\"C\"§2'");
            Assert.Equal("'CONTROLTYPE:IMAGECOMBOBOX|Open§\"O\"§1|Closed§\"C\"§2'", vBuilder.GetControlDefString());
            vBuilder.Close();

            // The dashboard viewer asks for an MS SQL connection's settings and gets the repository's.
            vRepository.Connections.Add(new OdbcDataConnection { EntityID = "conSql", ConnectionString = "Server=srv1;Database=db1" });
            var vParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters();
            Control vViewer = Field<Control>(new QSDashboardControl(), "cDashboardViewer");
            // The viewer's handler is read from its field and called with the repository
            // connection's name. It fills the parameters object in place.
            Field<EventHandler<DevExpress.DashboardCommon.ConfigureDataConnectionEventArgs>>(vViewer, "ConfigureDataConnection")?.Invoke(vViewer, new DevExpress.DashboardCommon.ConfigureDataConnectionEventArgs("conSql", vParameters));
            // The database name is taken from the Database entry of the repository connection's
            // string.
            Assert.Equal("db1", vParameters.DatabaseName);
        }

        [Fact]
        public void GridPropertyWindowsEditTheColumnsAndConditionsOfAView()
        {
            GridControl vGrid = new GridControl { DataSource = Regions() };
            GridView vView = (GridView)vGrid.MainView;
            // The form opens with the given column selected in its property grid.
            GridColumnPropertyForm vColumns = new GridColumnPropertyForm(vView.Columns, vView.Columns["Name"]);
            vColumns.Show();
            PropertyGrid vProperties = vColumns.Controls.OfType<PropertyGrid>().Single();
            Assert.Same(vView.Columns["Name"], vProperties.SelectedObject);
            vColumns.Close();

            // The column's conditions are listed by column, condition and value.
            vView.FormatConditions.Add(new StyleFormatCondition(FormatConditionEnum.Greater, vView.Columns["Amount"], null, 100));
            ConditionsEditor vConditions = new ConditionsEditor(vView.Columns["Amount"], null);
            vConditions.Show();
            ListBox vList = vConditions.Controls.OfType<ListBox>().Single();
            // A condition is listed as the column caption, a colon, the condition kind and its
            // value.
            Assert.Equal("Amount: Greater 100", vList.GetItemText(vList.Items[0]));
            // Add appends a new condition bound to the editor's column, so the view then holds two
            // conditions and the second one points at Amount.
            vConditions.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<SimpleButton>().Single(b => b.Text == "Add").PerformClick();
            vConditions.Close();
            Assert.Equal(2, vView.FormatConditions.Count);
            Assert.Same(vView.Columns["Amount"], vView.FormatConditions[1].Column);
        }

        [Fact]
        public void TheLoginFormOffersAtTheNextStartTheRepositoryFolderAWorkspaceWasOpenedFrom()
        {
            NewRepository();
            // Saving a workspace gives the repository folder something to pick at login.
            gStorage.SaveWorkspace(NewWorkspace(), null);
            LoginForm vLogin = new LoginForm(new FileStorageProvider(), false);
            vLogin.Show();
            MRUEdit vBox = Field<MRUEdit>(vLogin, "cRepositoryLink");
            vBox.Text = gStorage.RepositoryFolder; // the folder typed in, then the box left
            // DoValidate runs the box's validation as leaving it would, so the typed folder is
            // taken up before a workspace is chosen.
            vBox.DoValidate();
            vLogin.SetSelectedWorkspaceByName("Plan");
            Field<SimpleButton>(vLogin, "cOKButton").PerformClick();
            // A freshly built login form lists the folder as its only recent entry, so confirming
            // the login stored it where the next form reads it.
            Assert.Equal(new object[] { gStorage.RepositoryFolder }, Field<MRUEdit>(new LoginForm(new FileStorageProvider(), false), "cRepositoryLink").Properties.Items);
        }
    }
}
