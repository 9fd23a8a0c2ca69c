/*
 * Edits a WorkspaceRights object through two bound controls. The list box shows its workspace
 * rights. Selecting one binds that right's GroupAccess list to the grid through a binding source,
 * so grid edits change the rights object in place. The group column's choices are filled from the
 * current repository's groups each time DataSource is set.
 */
using System;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration.Security;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// Editor for WorkspaceRights: the workspaces on the left, the groups with access to the selected one and their
    /// access on the right. A workspace without groups is open to everybody.
    /// </summary>
    public class WorkspaceRightsEditor : UserControl, IProteusEditorForm
    {
        private WorkspaceRights gRights;
        private ListBox cWorkspaces = new ListBox { Dock = DockStyle.Left, Width = 220, IntegralHeight = false };
        private DataGridView cGroupAccess = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };
        private BindingSource cGroupAccessSource = new BindingSource();
        private DataGridViewComboBoxColumn colGroup = new DataGridViewComboBoxColumn { HeaderText = "Group", DataPropertyName = "Group", DisplayMember = "Name", ValueType = typeof(Group), Width = 200 };

        public WorkspaceRightsEditor()
        {
            cGroupAccess.Columns.Add(colGroup);
            cGroupAccess.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Access", DataPropertyName = "Access", DataSource = Enum.GetValues(typeof(WorkspaceAccess)), ValueType = typeof(WorkspaceAccess), Width = 120 });
            cGroupAccess.DataSource = cGroupAccessSource;
            // Anything other than a WorkspaceRight, including no selection at all, unbinds the
            // grid.
            cWorkspaces.SelectedIndexChanged += (s, e) => cGroupAccessSource.DataSource = cWorkspaces.SelectedItem is WorkspaceRight ? ((WorkspaceRight)cWorkspaces.SelectedItem).GroupAccess : null;
            Controls.Add(cGroupAccess);
            // The list is added last, so it is docked first and takes the left strip; the grid
            // fills what remains.
            Controls.Add(cWorkspaces);
            Size = new System.Drawing.Size(640, 400);
        }

        public object DataSource
        {
            get { return gRights; }
            set
            {
                // A value of another type leaves gRights null, and the list empties.
                gRights = value as WorkspaceRights;
                colGroup.Items.Clear();
                // Without a current repository, the group column offers no choices.
                if (Repository.Current != null) foreach (Group vGroup in Repository.Current.AccessControl.Groups) colGroup.Items.Add(vGroup);
                cWorkspaces.DataSource = gRights;
            }
        }
    }
}
