/*
 * Stores which groups have which access to each workspace, and maps this to and from XML by hand.
 * WorkspaceRights matches workspaces by name and creates entries on demand through its indexer.
 * Each WorkspaceRight writes its workspace name and GroupAccess children. On reading, it resolves
 * those names back through Repository.Current, so the repository's storage and groups must be
 * loaded before deserializing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using BRAVEBEX.Proteus.Configuration.Editors;

namespace BRAVEBEX.Proteus.Configuration.Security
{
    [ProteusEditor(typeof(WorkspaceRightsEditor))]
    [XmlRoot("WorkspaceRights")]
    public class WorkspaceRights : List<WorkspaceRight>
    {
        public bool Contains(Storage.WorkspaceItem pWorkspaceItem)
        {
            // Matches by name only and skips entries with no workspace item; a null pWorkspaceItem
            // throws.
            foreach (WorkspaceRight vWorkspaceRight in this) 
                if (vWorkspaceRight.WorkspaceItem != null) 
                    if (vWorkspaceRight.WorkspaceItem.Name == pWorkspaceItem.Name) return true;
            return false;
        }

        public void Add(Storage.WorkspaceItem vWorkspaceItem)
        {
            // This resolves to List.Add, since the argument is a WorkspaceRight.
            this.Add(new WorkspaceRight { WorkspaceItem = vWorkspaceItem });
        }

        public void UpdateWorkspaceName(string pOldName, string pNewName)
        {
            // Renames every matching entry, not just the first.
            foreach (WorkspaceRight vWorkspaceRight in this)
                if (vWorkspaceRight.WorkspaceItem != null && vWorkspaceRight.WorkspaceItem.Name == pOldName) vWorkspaceRight.WorkspaceItem.Name = pNewName;
        }

        public WorkspaceRight this[Configuration.Workspace pWorkspace]
        {
            get
            {
                // Compares the item name with the workspace title. When nothing matches, the
                // getter adds a new right with that key and title, so reading it changes the list.
                foreach (WorkspaceRight vRight in this)
                    if (vRight.WorkspaceItem != null && vRight.WorkspaceItem.Name == pWorkspace.Title) return vRight;
                WorkspaceRight vWorkspaceRight = new WorkspaceRight { WorkspaceItem = new Storage.WorkspaceItem { Key = pWorkspace.Key, Name = pWorkspace.Title } };
                this.Add(vWorkspaceRight);
                return vWorkspaceRight;
            }
        }
    }

    public class WorkspaceRight : IXmlSerializable
    {
        public WorkspaceRight()
        {
            WorkspaceItem = new Storage.WorkspaceItem();
            GroupAccess = new List<WorkspaceGroupAccess>();
        }

        public Storage.WorkspaceItem WorkspaceItem { get; set; }

        public List<WorkspaceGroupAccess> GroupAccess { get; set; }

        public override string ToString()
        {
            if (WorkspaceItem != null) return WorkspaceItem.Name;
            else return "[No workspace]";
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            Storage.WorkspaceItem[] vWorkspaceItems = Repository.Current.Storage.GetCompleteWorkspaceList();

            string vWorkspaceName = reader.GetAttribute("Workspace");
            // Null when no stored workspace has this name.
            WorkspaceItem = Array.Find<Storage.WorkspaceItem>(vWorkspaceItems, v => v.Name == vWorkspaceName);
            if (reader.ReadToDescendant("GroupAccess"))
            {
                // Skip moves to the next sibling, so the loop stops at the first node not named
                // GroupAccess. A missing or unknown Access value makes Enum.Parse throw, and an
                // unknown group name gives a null Group.
                while (reader.Name == "GroupAccess")
                {
                    string vGroupName = reader.GetAttribute("Group");
                    Group vGroup = Repository.Current.AccessControl.Groups[vGroupName];
                    WorkspaceAccess vAccess = (WorkspaceAccess)Enum.Parse(typeof(WorkspaceAccess), reader.GetAttribute("Access"));
                    GroupAccess.Add(new WorkspaceGroupAccess { Group = vGroup, Access = vAccess });
                    reader.Skip();
                }
            }
            // Steps past the end of this element, since ReadXml must consume its wrapper before
            // the serializer reads on.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (WorkspaceItem != null) writer.WriteAttributeString("Workspace", WorkspaceItem.Name);
            foreach (WorkspaceGroupAccess vWorkspaceGroupAccess in GroupAccess)
            {
                // Entries with no group are not written, so a group name that was not resolved on
                // load is dropped at the next save.
                if (vWorkspaceGroupAccess.Group != null)
                {
                    writer.WriteStartElement("GroupAccess");
                    writer.WriteAttributeString("Group", vWorkspaceGroupAccess.Group.Name);
                    writer.WriteAttributeString("Access", vWorkspaceGroupAccess.Access.ToString());
                    writer.WriteEndElement();
                }
            }
        }
        #endregion

    }

    public class WorkspaceGroupAccess
    {
        public WorkspaceGroupAccess()
        {
            // New entries default to read-only.
            Access = WorkspaceAccess.ReadOnly;
        }

        public Group Group { get; set; }

        public WorkspaceAccess Access { get; set; }

    }

}
