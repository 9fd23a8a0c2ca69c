/*
 * Edits an AccessControl's users, groups and security model in a two-tab control. Setting
 * DataSource binds both grids and both check lists to the same Users and Groups collections, then
 * fills the check marks. Focus changes in either grid, and tab switches, rebuild the check marks
 * through ShowMembership or ShowMembers. gInitializingMembership keeps those rebuilds from being
 * written back by the ItemCheck handlers. Only a real user click adds a user to, or removes one
 * from, a Group.Members. Choosing the security model shows or hides the directory column, the
 * member list and the Users tab.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using BRAVEBEX.Proteus.Configuration.Security;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Configuration.Editors {
    /// <summary>
    /// Editor for an AccessControl. The Users tab edits users and the groups they belong to, and
    /// the Groups tab edits groups and their members. Both check lists edit the same Group.Members
    /// collections.
    /// </summary>
    public class AccessControlEditor : UserControl, IProteusEditorForm {
        /// <summary>
        /// Holds the same object as cAccessControlSource.DataSource. Both ItemCheck handlers index
        /// its Users and Groups lists by check-list position.
        /// </summary>
        private AccessControl gSecurity;
        /// <summary>
        /// Read by the display-text handler and flipped only by the double-click prompt. It starts
        /// true, so passwords start masked.
        /// </summary>
        private bool gHidePassword = true;
        /// <summary>
        /// Shared by both Show methods and both ItemCheck handlers. It is true only while a Show
        /// method sets a check state.
        /// </summary>
        private bool gInitializingMembership = false;
        private IContainer components = null;
        private GridControl cUsers;
        private GridView cUsersView;
        private BindingSource cUsersSource;
        private DevExpress.XtraGrid.Columns.GridColumn colFirstName;
        private DevExpress.XtraGrid.Columns.GridColumn colLastName;
        private DevExpress.XtraGrid.Columns.GridColumn colLogin;
        private DevExpress.XtraTab.XtraTabControl cUsersAndGroupsTab;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.SplitContainerControl cUsersSplitter;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private CheckedListBoxControl cMemberOfGroups;
        private DevExpress.XtraEditors.SplitContainerControl cGroupsSplitter;
        private GridControl cGroups;
        private GridView cGroupsView;
        private BindingSource cGroupsSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAccess;
        private CheckedListBoxControl cMembers;
        private DevExpress.XtraGrid.Columns.GridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colPassword;
        private GridView cMembersView;
        private DevExpress.XtraGrid.Columns.GridColumn colName2;
        private DevExpress.XtraGrid.Columns.GridColumn colLogin1;
        private RepositoryItemTextEdit cPasswordEditor;
        private RepositoryItemCheckedComboBoxEdit cAccessFlagsEditor;
        private DevExpress.XtraGrid.Columns.GridColumn colLicenseType;
        private RepositoryItemComboBox cRepositoryItemLicenseType;
        private PanelControl panelControl1;
        private LabelControl labelControl4;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.RadioGroup cSecurityModel;
        private DevExpress.XtraGrid.Columns.GridColumn colRelatedADGroup;
        private BindingSource cAccessControlSource;

        public AccessControlEditor() {
            this.InitializeComponent();
            // Every AccessFlags value becomes an item in the checked combo that edits the groups
            // grid's Access column.
            this.cAccessFlagsEditor.DataSource = Enum.GetValues(typeof(Security.AccessFlags));
            // The designer's radio items are replaced so each value is a SecurityModelEnum that
            // matches the bound SecurityModel property. The captions are also the text that
            // cSecurityModel_EditValueChanged tests.
            this.cSecurityModel.Properties.Items.Clear();
            this.cSecurityModel.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SecurityModelEnum.Proteus, "Proteus"));
            this.cSecurityModel.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(SecurityModelEnum.ActiveDirectory, "Active Directory"));
            // The LicenseType column has no visible flag set in the designer, so these three
            // choices appear only once that column is shown.
            this.cRepositoryItemLicenseType.Items.AddRange(new ProteusLicense[] { ProteusLicense.BasicLicense, ProteusLicense.ProfessionalLicense, ProteusLicense.EnterpriseLicense });
        }

        public AccessControl AccessControl {
            // Before DataSource is first set, the designer left a Type here rather than an object,
            // so the cast gives null. After a set, this returns the same object as DataSource.
            get { return this.cAccessControlSource.DataSource as AccessControl; }
        }

        public object DataSource {
            get { return gSecurity; }
            set {
                // Any value that is not an AccessControl is stored as null, and then the lists
                // below are not rebound.
                gSecurity = value as AccessControl;
                this.cAccessControlSource.DataSource = gSecurity;
                if (gSecurity != null) {
                    // The check lists take the same list instances that the ItemCheck handlers
                    // index with e.Index. This keeps check positions and list positions aligned.
                    this.cUsersSource.DataSource = gSecurity.Users;
                    this.cMemberOfGroups.DataSource = gSecurity.Groups;
                    this.cMemberOfGroups.DisplayMember = "Name";
                    this.cGroupsSource.DataSource = gSecurity.Groups;
                    this.cMembers.DataSource = gSecurity.Users;
                    this.cMembers.DisplayMember = "Name";
                    // Check states are computed after rebinding so they reflect the focused user
                    // and group.
                    this.ShowMembership();
                    this.ShowMembers();
                }
            }
        }

        /// <summary>
        /// The focused row is read anew on every access, so within one call this follows the grid's
        /// focus rather than a cached user.
        /// </summary>
        private User CurrentUser {
            get {
                // Negative handles, such as the new-item row, give null, so callers must cope with
                // no current user.
                int vFocusedHandle = ((GridView)this.cUsers.FocusedView).FocusedRowHandle;
                if (vFocusedHandle >= 0) return cUsers.FocusedView.GetRow(vFocusedHandle) as User;
                else return null;
            }
        }

        /// <summary>
        /// This is the groups-grid counterpart of CurrentUser. A negative handle, such as the
        /// new-item row, gives null.
        /// </summary>
        private Group CurrentGroup {
            get {
                int vFocusedHandle = ((GridView)this.cGroups.FocusedView).FocusedRowHandle;
                if (vFocusedHandle >= 0) return cGroups.FocusedView.GetRow(vFocusedHandle) as Group;
                else return null;
            }
        }

        /// <summary>
        /// e.Index indexes gSecurity.Groups directly, which holds only while cMemberOfGroups is
        /// bound to that list in the same order. The Contains checks stop a user from being added
        /// twice or an absent one from being removed.
        /// </summary>
        private void cMemberOfGroups_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e) {
            // Ignore checks made by ShowMembership itself. Otherwise refreshing the check states
            // would write back to Members.
            if (this.gInitializingMembership) return;
            // The group comes from the list position, not from the check-list item, so the two
            // orders must match.
            var vGroup = gSecurity.Groups[e.Index];
            if (vGroup != null && this.CurrentUser != null) {
                // For example, clicking "Admins" while Ann is focused gives Checked. If Members
                // lacks Ann, she is added. If she is already there, nothing changes, so Members
                // never gains a duplicate.
                if (e.State == CheckState.Checked && !vGroup.Members.Contains(CurrentUser)) vGroup.Members.Add(this.CurrentUser);
                else if (e.State == CheckState.Unchecked && vGroup.Members.Contains(CurrentUser)) vGroup.Members.Remove(CurrentUser);
            }
        }

        /// <summary>
        /// Wired to cUsersView, so moving to another user redraws which groups that user belongs
        /// to.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            this.ShowMembership();
        }

        /// <summary>
        /// Called from the users focus change, from the tab change and from the DataSource setter.
        /// It only sets check marks and never alters Members.
        /// </summary>
        private void ShowMembership() {
            for (int vGroupIndex = 0; vGroupIndex < this.cMemberOfGroups.ItemCount; vGroupIndex++) {
                // The flag is raised around each SetItemChecked so the ItemCheck handler skips it.
                // With no focused user, every group shows unchecked.
                this.gInitializingMembership = true;

                if (this.CurrentUser != null) {
                    Group vGroup = cMemberOfGroups.GetItem(vGroupIndex) as Group;
                    // Each check list item is cast to Group, and its Members is queried for the
                    // focused user.
                    this.cMemberOfGroups.SetItemChecked(vGroupIndex, vGroup.Members.Contains(CurrentUser));
                } else {
                    this.cMemberOfGroups.SetItemChecked(vGroupIndex, false);
                }

                this.gInitializingMembership = false;
            }
        }

        /// <summary>
        /// Wired to cGroupsView, so moving to another group redraws which users belong to it.
        /// </summary>
        private void cGroupsView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            this.ShowMembers();
        }

        /// <summary>
        /// Mirrors ShowMembership with the roles swapped: each item is a user, tested against the
        /// focused group's Members.
        /// </summary>
        private void ShowMembers() {
            for (int vUserIndex = 0; vUserIndex < this.cMembers.ItemCount; vUserIndex++) {
                this.gInitializingMembership = true;

                if (this.CurrentGroup != null) {
                    User vUser = this.cMembers.GetItem(vUserIndex) as User;
                    this.cMembers.SetItemChecked(vUserIndex, CurrentGroup.Members.Contains(vUser));
                } else {
                    this.cMembers.SetItemChecked(vUserIndex, false);
                }

                this.gInitializingMembership = false;
            }
        }

        /// <summary>
        /// This mirrors cMemberOfGroups_ItemCheck, and e.Index must stay aligned with
        /// gSecurity.Users.
        /// </summary>
        private void cMembers_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e) {
            if (this.gInitializingMembership) return;
            // Here the list position picks the user and CurrentGroup is the one changed, the
            // reverse of cMemberOfGroups_ItemCheck.
            var vUser = gSecurity.Users[e.Index];
            if (vUser != null && this.CurrentGroup != null) {
                if (e.State == CheckState.Checked && !CurrentGroup.Members.Contains(vUser)) CurrentGroup.Members.Add(vUser);
                else if (e.State == CheckState.Unchecked && CurrentGroup.Members.Contains(vUser)) CurrentGroup.Members.Remove(vUser);
            }
        }

        /// <summary>
        /// Index 0 is the Users page because the designer adds xtraTabPage1 first.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
            // Membership can change from either tab, so the visible check list is rebuilt whenever
            // the page changes.
            if (this.cUsersAndGroupsTab.SelectedTabPageIndex == 0) this.ShowMembership();
            else this.ShowMembers();
        }

        /// <summary>
        /// Only the display text is replaced. The bound Password value and the cell editor are
        /// untouched, so editing a cell is governed by PasswordChar instead.
        /// </summary>
        private void cUsersView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            // A fixed five asterisks hides the password's length as well as its text.
            if (e.Column == this.colPassword && this.gHidePassword) e.DisplayText = "*****";
        }

        /// <summary>
        /// A double click anywhere on the users view raises the prompt, and Cancel leaves both the
        /// display and the editor mask unchanged.
        /// </summary>
        private void cUsersView_DoubleClick(object sender, EventArgs e) {
            DialogResult vResult = MessageBox.Show("Do you wish to toggle password visiblity?", "See/Hide Passwords?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (vResult == DialogResult.OK) {
                gHidePassword = !gHidePassword;
                // '\0' turns off masking in the cell editor, so the toggle covers editing as well
                // as display.
                char vPasswordCharToSet = gHidePassword ? '*' : '\0';
                ((RepositoryItemTextEdit)colPassword.ColumnEdit).PasswordChar = vPasswordCharToSet;
            }
        }

        /// <summary>
        /// Fires when the bound SecurityModel value arrives and when the user picks a radio item,
        /// so the layout follows the loaded data as well as clicks.
        /// </summary>
        private void cSecurityModel_EditValueChanged(object sender, EventArgs e) {
            // Any caption other than "Proteus" counts as Active Directory, so renaming that radio
            // item changes this test.
            bool vIsActiveDirectory = this.cSecurityModel.Text != "Proteus";
            // Indexed by field name, so renaming colRelatedADGroup's FieldName makes this lookup
            // fail.
            this.cGroupsView.Columns["RelatedADGroup"].Visible = vIsActiveDirectory;
            this.cMembers.Enabled = !vIsActiveDirectory;
            // In directory mode the splitter moves to full width and the member list is hidden.
            // Otherwise the grid takes two thirds, so a width of 852 gives 568.
            this.cGroupsSplitter.SplitterPosition = (vIsActiveDirectory ? this.cGroupsSplitter.Width : this.cGroupsSplitter.Width * 2 / 3);
            // In Proteus mode the member list shows again, and the splitter is reset to two thirds
            // on each change.
            this.cGroupsSplitter.Panel2.Visible = !vIsActiveDirectory;
            // In directory mode the Users tab is hidden, which leaves Groups as the only visible
            // page.
            this.cUsersAndGroupsTab.TabPages[0].PageVisible = !vIsActiveDirectory;
        }

        /// <summary>
        /// Disposes the components container only when disposing is true and the container exists,
        /// then hands off to the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and the binding chain. cUsersSource and cGroupsSource read the Users
        /// and Groups members of cAccessControlSource, and cSecurityModel's EditValue binds to
        /// SecurityModel. It also wires each event handler above, and adds the Users page before
        /// the Groups page, which the index checks rely on.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessControlEditor));
            this.cMembersView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLogin1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cGroups = new DevExpress.XtraGrid.GridControl();
            this.cGroupsSource = new System.Windows.Forms.BindingSource();
            this.cAccessControlSource = new System.Windows.Forms.BindingSource();
            this.cGroupsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRelatedADGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccess = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cAccessFlagsEditor = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.cPasswordEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.cUsers = new DevExpress.XtraGrid.GridControl();
            this.cUsersSource = new System.Windows.Forms.BindingSource();
            this.cUsersView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLogin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFirstName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLicenseType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cRepositoryItemLicenseType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colPassword = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cUsersAndGroupsTab = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.cUsersSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.cMemberOfGroups = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.cGroupsSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.cMembers = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.cSecurityModel = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.cMembersView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAccessControlSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAccessFlagsEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPasswordEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryItemLicenseType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersAndGroupsTab)).BeginInit();
            this.cUsersAndGroupsTab.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersSplitter)).BeginInit();
            this.cUsersSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMemberOfGroups)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsSplitter)).BeginInit();
            this.cGroupsSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMembers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSecurityModel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cMembersView
            // 
            this.cMembersView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLogin1,
            this.colName2});
            this.cMembersView.GridControl = this.cGroups;
            this.cMembersView.Name = "cMembersView";
            this.cMembersView.OptionsBehavior.Editable = false;
            this.cMembersView.OptionsDetail.ShowDetailTabs = false;
            this.cMembersView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.cMembersView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.cMembersView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.cMembersView.OptionsView.ShowGroupPanel = false;
            // 
            // colLogin1
            // 
            this.colLogin1.FieldName = "Login";
            this.colLogin1.Name = "colLogin1";
            this.colLogin1.OptionsColumn.AllowEdit = false;
            this.colLogin1.Visible = true;
            this.colLogin1.VisibleIndex = 1;
            // 
            // colName2
            // 
            this.colName2.FieldName = "Name";
            this.colName2.Name = "colName2";
            this.colName2.OptionsColumn.AllowEdit = false;
            this.colName2.Visible = true;
            this.colName2.VisibleIndex = 0;
            // 
            // cGroups
            // 
            this.cGroups.DataSource = this.cGroupsSource;
            this.cGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGroups.Location = new System.Drawing.Point(0, 0);
            this.cGroups.MainView = this.cGroupsView;
            this.cGroups.Name = "cGroups";
            this.cGroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cPasswordEditor,
            this.cAccessFlagsEditor});
            this.cGroups.ShowOnlyPredefinedDetails = true;
            this.cGroups.Size = new System.Drawing.Size(464, 494);
            this.cGroups.TabIndex = 0;
            this.cGroups.UseEmbeddedNavigator = true;
            this.cGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cGroupsView,
            this.cMembersView});
            // 
            // cGroupsSource
            // 
            this.cGroupsSource.DataMember = "Groups";
            this.cGroupsSource.DataSource = this.cAccessControlSource;
            // 
            // cAccessControlSource
            // 
            this.cAccessControlSource.DataSource = typeof(Security.AccessControl);
            // 
            // cGroupsView
            // 
            this.cGroupsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDescription,
            this.colRelatedADGroup,
            this.colAccess});
            this.cGroupsView.GridControl = this.cGroups;
            this.cGroupsView.Name = "cGroupsView";
            this.cGroupsView.OptionsDetail.ShowDetailTabs = false;
            this.cGroupsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.cGroupsView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.cGroupsView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.cGroupsView.OptionsSelection.MultiSelect = true;
            this.cGroupsView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.cGroupsView.OptionsView.ShowGroupPanel = false;
            this.cGroupsView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.cGroupsView_FocusedRowChanged);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 458;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 611;
            // 
            // colRelatedADGroup
            // 
            this.colRelatedADGroup.FieldName = "RelatedADGroup";
            this.colRelatedADGroup.Name = "colRelatedADGroup";
            this.colRelatedADGroup.ToolTip = "The name of the Active Directory Group to map to this Proteus Group.";
            this.colRelatedADGroup.Width = 313;
            // 
            // colAccess
            // 
            this.colAccess.ColumnEdit = this.cAccessFlagsEditor;
            this.colAccess.FieldName = "Access";
            this.colAccess.Name = "colAccess";
            // 
            // cAccessFlagsEditor
            // 
            this.cAccessFlagsEditor.AutoHeight = false;
            this.cAccessFlagsEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cAccessFlagsEditor.Name = "cAccessFlagsEditor";
            // 
            // cPasswordEditor
            // 
            this.cPasswordEditor.AutoHeight = false;
            this.cPasswordEditor.Name = "cPasswordEditor";
            this.cPasswordEditor.PasswordChar = '*';
            // 
            // cUsers
            // 
            this.cUsers.DataSource = this.cUsersSource;
            this.cUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cUsers.Location = new System.Drawing.Point(0, 0);
            this.cUsers.MainView = this.cUsersView;
            this.cUsers.Name = "cUsers";
            this.cUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cRepositoryItemLicenseType});
            this.cUsers.Size = new System.Drawing.Size(619, 494);
            this.cUsers.TabIndex = 0;
            this.cUsers.UseEmbeddedNavigator = true;
            this.cUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cUsersView});
            // 
            // cUsersSource
            // 
            this.cUsersSource.DataMember = "Users";
            this.cUsersSource.DataSource = this.cAccessControlSource;
            // 
            // cUsersView
            // 
            this.cUsersView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLogin,
            this.colFirstName,
            this.colLastName,
            this.colName1,
            this.colLicenseType,
            this.colPassword});
            this.cUsersView.GridControl = this.cUsers;
            this.cUsersView.Name = "cUsersView";
            this.cUsersView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.cUsersView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.cUsersView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.cUsersView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.cUsersView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.cUsersView.OptionsSelection.MultiSelect = true;
            this.cUsersView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.cUsersView.OptionsView.ShowGroupPanel = false;
            this.cUsersView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.cUsersView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.cUsersView_CustomColumnDisplayText);
            this.cUsersView.DoubleClick += new System.EventHandler(this.cUsersView_DoubleClick);
            // 
            // colLogin
            // 
            this.colLogin.FieldName = "Login";
            this.colLogin.Name = "colLogin";
            this.colLogin.Visible = true;
            this.colLogin.VisibleIndex = 0;
            this.colLogin.Width = 100;
            // 
            // colFirstName
            // 
            this.colFirstName.FieldName = "FirstName";
            this.colFirstName.Name = "colFirstName";
            this.colFirstName.Visible = true;
            this.colFirstName.VisibleIndex = 1;
            this.colFirstName.Width = 127;
            // 
            // colLastName
            // 
            this.colLastName.FieldName = "LastName";
            this.colLastName.Name = "colLastName";
            this.colLastName.Visible = true;
            this.colLastName.VisibleIndex = 2;
            this.colLastName.Width = 160;
            // 
            // colName1
            // 
            this.colName1.FieldName = "Name";
            this.colName1.Name = "colName1";
            this.colName1.OptionsColumn.AllowEdit = false;
            this.colName1.OptionsColumn.ReadOnly = true;
            this.colName1.Width = 81;
            // 
            // colLicenseType
            // 
            this.colLicenseType.Caption = "LicenseType";
            this.colLicenseType.ColumnEdit = this.cRepositoryItemLicenseType;
            this.colLicenseType.FieldName = "LicenseType";
            this.colLicenseType.Name = "colLicenseType";
            this.colLicenseType.Width = 127;
            // 
            // cRepositoryItemLicenseType
            // 
            this.cRepositoryItemLicenseType.AutoHeight = false;
            this.cRepositoryItemLicenseType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cRepositoryItemLicenseType.Name = "cRepositoryItemLicenseType";
            // 
            // colPassword
            // 
            this.colPassword.ColumnEdit = this.cPasswordEditor;
            this.colPassword.FieldName = "Password";
            this.colPassword.Name = "colPassword";
            this.colPassword.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPassword.OptionsColumn.AllowMove = false;
            this.colPassword.OptionsColumn.AllowSize = false;
            this.colPassword.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colPassword.OptionsFilter.AllowAutoFilter = false;
            this.colPassword.OptionsFilter.AllowFilter = false;
            this.colPassword.Visible = true;
            this.colPassword.VisibleIndex = 3;
            this.colPassword.Width = 104;
            // 
            // cUsersAndGroupsTab
            // 
            this.cUsersAndGroupsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cUsersAndGroupsTab.Location = new System.Drawing.Point(0, 28);
            this.cUsersAndGroupsTab.Name = "cUsersAndGroupsTab";
            this.cUsersAndGroupsTab.SelectedTabPage = this.xtraTabPage1;
            this.cUsersAndGroupsTab.Size = new System.Drawing.Size(858, 522);
            this.cUsersAndGroupsTab.TabIndex = 1;
            this.cUsersAndGroupsTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.cUsersAndGroupsTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.cUsersSplitter);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(852, 494);
            this.xtraTabPage1.Text = "Users";
            // 
            // cUsersSplitter
            // 
            this.cUsersSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cUsersSplitter.Location = new System.Drawing.Point(0, 0);
            this.cUsersSplitter.Name = "cUsersSplitter";
            // 
            // cUsersSplitter.Panel1
            // 
            this.cUsersSplitter.Panel1.Controls.Add(this.cUsers);
            this.cUsersSplitter.Panel1.Text = "Panel1";
            // 
            // cUsersSplitter.Panel2
            // 
            this.cUsersSplitter.Panel2.Controls.Add(this.cMemberOfGroups);
            this.cUsersSplitter.Panel2.Text = "Panel2";
            this.cUsersSplitter.Size = new System.Drawing.Size(852, 494);
            this.cUsersSplitter.SplitterPosition = 619;
            this.cUsersSplitter.TabIndex = 1;
            this.cUsersSplitter.Text = "splitContainerControl1";
            // 
            // cMemberOfGroups
            // 
            this.cMemberOfGroups.CheckOnClick = true;
            this.cMemberOfGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cMemberOfGroups.Location = new System.Drawing.Point(0, 0);
            this.cMemberOfGroups.Name = "cMemberOfGroups";
            this.cMemberOfGroups.Size = new System.Drawing.Size(228, 494);
            this.cMemberOfGroups.TabIndex = 0;
            this.cMemberOfGroups.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.cMemberOfGroups_ItemCheck);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.cGroupsSplitter);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(852, 494);
            this.xtraTabPage2.Text = "Groups";
            // 
            // cGroupsSplitter
            // 
            this.cGroupsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGroupsSplitter.Location = new System.Drawing.Point(0, 0);
            this.cGroupsSplitter.Name = "cGroupsSplitter";
            // 
            // cGroupsSplitter.Panel1
            // 
            this.cGroupsSplitter.Panel1.Controls.Add(this.cGroups);
            this.cGroupsSplitter.Panel1.MinSize = 300;
            this.cGroupsSplitter.Panel1.Text = "Panel1";
            // 
            // cGroupsSplitter.Panel2
            // 
            this.cGroupsSplitter.Panel2.Controls.Add(this.cMembers);
            this.cGroupsSplitter.Panel2.Text = "Panel2";
            this.cGroupsSplitter.Size = new System.Drawing.Size(852, 494);
            this.cGroupsSplitter.SplitterPosition = 464;
            this.cGroupsSplitter.TabIndex = 0;
            this.cGroupsSplitter.Text = "splitContainerControl2";
            // 
            // cMembers
            // 
            this.cMembers.CheckOnClick = true;
            this.cMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cMembers.Location = new System.Drawing.Point(0, 0);
            this.cMembers.Name = "cMembers";
            this.cMembers.Size = new System.Drawing.Size(383, 494);
            this.cMembers.TabIndex = 0;
            this.cMembers.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.cMembers_ItemCheck);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.cSecurityModel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(858, 28);
            this.panelControl1.TabIndex = 2;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl4.Location = new System.Drawing.Point(0, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(109, 20);
            this.labelControl4.TabIndex = 141;
            this.labelControl4.Text = "Security Model:";
            this.labelControl4.ToolTip = resources.GetString("labelControl4.ToolTip");
            this.labelControl4.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // cSecurityModel
            // 
            this.cSecurityModel.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.cAccessControlSource, "SecurityModel", true));
            this.cSecurityModel.EditValue = "";
            this.cSecurityModel.Location = new System.Drawing.Point(115, 5);
            this.cSecurityModel.Name = "cSecurityModel";
            this.cSecurityModel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cSecurityModel.Properties.Appearance.Options.UseBackColor = true;
            this.cSecurityModel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cSecurityModel.Size = new System.Drawing.Size(214, 19);
            this.cSecurityModel.TabIndex = 140;
            this.cSecurityModel.EditValueChanged += new System.EventHandler(this.cSecurityModel_EditValueChanged);
            // 
            // AccessControlEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cUsersAndGroupsTab);
            this.Controls.Add(this.panelControl1);
            this.Name = "AccessControlEditor";
            this.Size = new System.Drawing.Size(858, 550);
            ((System.ComponentModel.ISupportInitialize)(this.cMembersView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAccessControlSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAccessFlagsEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPasswordEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryItemLicenseType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsersAndGroupsTab)).EndInit();
            this.cUsersAndGroupsTab.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cUsersSplitter)).EndInit();
            this.cUsersSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cMemberOfGroups)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGroupsSplitter)).EndInit();
            this.cGroupsSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cMembers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSecurityModel.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
