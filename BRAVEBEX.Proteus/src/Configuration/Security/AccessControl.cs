/*
 * Holds the repository's users and groups, tracks the current user, and decides what that user may
 * do under one of two security models. In the built-in model, group membership is stored here. In
 * the Active Directory model, the user's groups are those whose RelatedADGroup matches a directory
 * group of the Windows account. Authenticate sets the current user, and GetMyGroups, HasAccess,
 * IsMemberOf and the workspace checks all work from that user's groups. ReadXml and WriteXml store
 * users, groups and memberships as three sections; memberships are login/group-name pairs that are
 * resolved back to objects on read.
 */
#region " using "
using System;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices.AccountManagement;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using DevExpress.XtraEditors;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Editors;
using System.Linq;

#endregion

namespace BRAVEBEX.Proteus.Configuration.Security
{
    [ProteusEditor(typeof(AccessControlEditor))]
    public class AccessControl : IXmlSerializable
	{
        #region " Properties "

		/// <summary>
		/// Null until Authenticate succeeds; IsAuthenticated tests this field.
		/// </summary>
		private User gCurrentUser;
        /// <summary>
        /// Computed on first use and then reused, so later changes to Groups or to directory
        /// membership are not seen by this instance.
        /// </summary>
        private List<Group> gMyADGroups;
        private SecurityModelEnum gSecurityModel = SecurityModelEnum.Proteus;

        public SecurityModelEnum SecurityModel
        {
            get { return gSecurityModel; }
            set { gSecurityModel = value; }
        }
		public GroupCollection Groups { get; set; }
		public UserCollection Users { get; set; }

	    #endregion

        #region " Public methods "

        public AccessControl()
        {
            SecurityModel = SecurityModelEnum.Proteus;
            Groups = new GroupCollection();
            Users = new UserCollection();
        }

		/// <summary>
		/// Built-in model: the groups whose Members contain the current user. Active Directory: the
		/// cached matched groups. Any other model throws.
		/// </summary>
		public List<Group> GetMyGroups()
		{
		    if (SecurityModel == SecurityModelEnum.Proteus)
		        return Groups.FindAll(v => v.Members.Contains(CurrentUser));
		    if (SecurityModel == SecurityModelEnum.ActiveDirectory) {
		        return MyADGroups;
		    }
		    else throw new NotSupportedException("SecurityModel " + SecurityModel + " is not supported");
		}

	    private List<Group> MyADGroups
	    {
	        get
	        {
	            // The account's authorization groups are fetched again inside the lambda for each
	            // group, so the first call queries the directory once per defined group.
	            if (gMyADGroups == null)
	                gMyADGroups =
	                    Groups.FindAll(
	                        v =>
	                            UserPrincipal.Current.GetAuthorizationGroups().Any(
	                                vADGroup => vADGroup.SamAccountName == v.RelatedADGroup));
	                return gMyADGroups;
	        }
	    }

		public bool HasAccess(AccessFlags pAccess)
		{
			// Access flags are OR-ed over all of the user's groups, starting from ReadOnly. The
			// check passes only when every requested flag is present. Example: one group granting
			// X and another granting Y together pass a request for X|Y.
			AccessFlags vAccess = AccessFlags.ReadOnly;
		    List<Group> vGroups = GetMyGroups();
		    foreach (Group group in vGroups) vAccess |= group.Access;

			return (vAccess & pAccess) == pAccess;
		}

		public bool IsMemberOf(string[] pGroups)
		{
			// A null or empty list gives false. Names are compared after trimming both sides,
			// exactly and case-sensitively.
			if (pGroups != null && pGroups.Length > 0)
			{
				string[] vGroups = Array.ConvertAll<string, string>(pGroups, p => p.Trim());
			    List<Group> vMyGroups = GetMyGroups();
				return vMyGroups.Any(v => Array.Exists(vGroups, vGroup => vGroup == v.Name.Trim()));
			}
			else return false;
		}

		public string[] GetLoginList()
		{
			string[] vLoginList = new string[Users.Count];
			// One login per user, in the order of Users.
			for (int i = 0; i < Users.Count; i++) vLoginList[i] = Users[i].Login;

			return vLoginList;
		}

		public string GetUserNameFromLogin(string pLogin)
		{
		    // Built-in: the Name of the first user with that login, or null when none matches.
		    // Active Directory ignores pLogin and returns the Windows account's name, or the
		    // environment user name when the domain cannot be reached.
		    if (SecurityModel == SecurityModelEnum.Proteus) {
				User vUser = Users.Where(v => v.Login == pLogin).FirstOrDefault();
				return (vUser == null?null:vUser.Name);
			}
		    else if (SecurityModel == SecurityModelEnum.ActiveDirectory) {
		        try {
		            return UserPrincipal.Current.Name;
		        }
		        catch (PrincipalServerDownException) {
		            return Environment.UserName;
		        }
		    }
		    else throw new NotImplementedException();
		}

		#endregion

		#region " Handling of current user identity "

		public User CurrentUser { get { return gCurrentUser; } }

        public void Authenticate(string pUsername, string pPassword)
        {
			// Active Directory ignores both arguments. The Windows account gets in when no groups
			// are defined or when at least one group matches its directory groups; otherwise the
			// method throws. When the domain is unreachable, the environment user name is taken
			// instead.
			if (SecurityModel == SecurityModelEnum.ActiveDirectory) {
                // active directory
                try
                {
                    if (Groups.Count == 0 || MyADGroups.Any()) gCurrentUser = new User { Login = UserPrincipal.Current.SamAccountName };
                    else throw new Exception("You do not have access to this repository");
                }
                catch (PrincipalServerDownException)
                {
                    gCurrentUser = new User { Login = Environment.UserName };
                }
            }
			else {
                // builtin
			    if (Users.Count == 0) {
					gCurrentUser = new User { Login = pUsername };
				}
				else {
					User vUser = Users.Find(v => v.Login == pUsername && v.Password == pPassword);
					if (vUser == null) throw new Exception("Incorrect username or password");
					gCurrentUser = vUser; 
				}
			}
        }

        public bool IsAuthenticated { get { return (gCurrentUser != null); } }

        #endregion

        #region " Handling of XmlSerialization "

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            // Without the attribute, the model stays as it was.
            string vSecurityModelstr = reader.GetAttribute("SecurityModel");
            if (!String.IsNullOrEmpty(vSecurityModelstr))
                SecurityModel =
                    (SecurityModelEnum)Enum.Parse(typeof(SecurityModelEnum), vSecurityModelstr);
            // Moves past the start element to the users.
            reader.Read();

            XmlSerializer vXmlSerializer = new XmlSerializer(typeof(UserCollection));
            Users = vXmlSerializer.Deserialize(reader) as UserCollection;
            // Steps into the Groups wrapper, so the loop starts on its first Group; groups read
            // here are appended to Groups.
            reader.Read();

            vXmlSerializer = new XmlSerializer(typeof(Group));
            while (reader.Name == "Group")
            {
                Groups.Add((Group)vXmlSerializer.Deserialize(reader));
            }
            // Closes the Groups wrapper when it has content.
            if (!reader.IsEmptyElement) reader.ReadEndElement();

            if (reader.Name == "Members")
            {
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    while (reader.Name == "Member")
                    {
                        string vLogin = reader.GetAttribute("Login");
                        string vGroup = reader.GetAttribute("Group");

                        // Each pair is resolved through the name and login indexers, which is why
                        // groups and users are read before the members.
                        Groups[vGroup].Members.Add(Users[vLogin]); 

                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
                else reader.Read();
            }
            // Consumes the end element of the whole access control element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes the sections in the order ReadXml reads them. Memberships are flattened into
        /// Member elements with Login and Group attributes, and null members are skipped.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("SecurityModel",SecurityModel.ToString());

            XmlSerializer vXmlSerializer = new XmlSerializer(typeof(UserCollection));
            vXmlSerializer.Serialize(writer, Users);

            writer.WriteStartElement("Groups");
            vXmlSerializer = new XmlSerializer(typeof(Group));
            foreach (Group vGroup in Groups)
            {
                vXmlSerializer.Serialize(writer, vGroup);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Members");
            foreach (Group vGroup in Groups)
            {
                foreach (User vUser in vGroup.Members)
                    if (vUser != null)
                    {
                        writer.WriteStartElement("Member");
                        writer.WriteAttributeString("Login", vUser.Login);
                        writer.WriteAttributeString("Group", vGroup.Name);
                        writer.WriteEndElement();
                    }
            }
            writer.WriteEndElement();
        }
        #endregion

        #region " Overrides "

        public override string ToString()
        {
            // Text listing of the users, then of each group with its access and members.
            StringBuilder vSB = new StringBuilder();

            vSB.AppendFormat("\r\n========================================\r\nUsers:\r\n----------------------------------------");
            foreach (User vUser in Users) vSB.AppendFormat("\r\n{0} {1} [{2}]", vUser.FirstName, vUser.LastName, vUser.Login);

            vSB.AppendFormat("\r\n++++++++++++++++++++++++++++++++++++++++\r\nGroups:\r\n----------------------------------------");
            foreach (Group vGroup in Groups)
            {
                vSB.AppendFormat("\r\n{0} [{1}]", vGroup.Name, vGroup.Access);
                foreach (User vUser in vGroup.Members)
                {
                    vSB.AppendFormat("\r\n    {0} {1} [{2}]", vUser.FirstName, vUser.LastName, vUser.Login);
                }
            }
            vSB.AppendFormat("\r\n========================================");

            return vSB.ToString();
        }

        #endregion

		#region " Handling of workspace rights "

		public bool HasAccessToWorkspace(string pName)
		{
			return HasAccessToWorkspaceInternal(pName, null);
		}

		public bool HasAccessToWorkspace(string pName, WorkspaceAccess pWorkspaceAccess)
		{
			return HasAccessToWorkspaceInternal(pName, pWorkspaceAccess);
		}

		/// <summary>
		/// A workspace without a rights entry, or with an entry that lists no groups, is open to
		/// everyone. Otherwise one of the user's groups must match an entry group by name, and when
		/// pWorkspaceAccess is given that entry's access must equal it exactly. Example: for an
		/// entry (Sales, ReadOnly), a Sales member passes with no access given or with ReadOnly,
		/// and fails for any other level.
		/// </summary>
		private bool HasAccessToWorkspaceInternal(string pName, WorkspaceAccess? pWorkspaceAccess)
		{
		    System.Collections.Generic.List<Group> vMyGroups;
            // Workspaces are matched by WorkspaceItem name, and the first matching entry wins.
            // This reads Repository.Current, so a repository must be loaded.
            WorkspaceRight vRight = Repository.Current.WorkspaceRights.Where(v => v.WorkspaceItem.Name == pName).FirstOrDefault();
			if (vRight != null)
			{
			    if (vRight.GroupAccess.Count == 0) return true;
                else {
                    vMyGroups = GetMyGroups();
                    return vRight.GroupAccess.Any(vGroupAccess => vMyGroups.Any(vMyGroup => vGroupAccess.Group.Name == vMyGroup.Name) &&
                            (!pWorkspaceAccess.HasValue || vGroupAccess.Access == pWorkspaceAccess.Value));

                }
			}
			else
			{
				return true;
			}
		}

		#endregion

        #region " GetGroupsAsDataView "

        /// <summary>
        /// Builds a string-typed DataTable with the given comma-separated columns (by default Name,
        /// Name2 and _ToolTip_Name) and one row per group. It returns a view filtered by pFilter
        /// and sorted by pOrderBy. pCalcColumnDef has the form "name|expression", and the column of
        /// that name gets the expression. Any failure returns null.
        /// </summary>
        public System.Data.DataView GetGroupsAsDataView(string pColumnNames, string pCalcColumnDef, string pFilter, string pOrderBy)
        {
            // Appending "|" guarantees that index 1 exists. For example, "Label" alone gives the
            // name Label with an empty expression, and null gives an empty name that matches no
            // named column.
            string vCalcColumnName = (pCalcColumnDef + "|").Split('|')[0].Trim();
            string vCalcColumnExpression = (pCalcColumnDef + "|").Split('|')[1];

            string[] vColumnNames;
            if (string.IsNullOrEmpty(pColumnNames)) vColumnNames = new[] { "Name", "Name2", "_ToolTip_Name" };
            else vColumnNames = pColumnNames.Split(',');

            try
            {
                System.Data.DataTable dt = new System.Data.DataTable("MyDataTable");
                foreach (string columnName in vColumnNames)
                    dt.Columns.Add(columnName.Trim(), typeof(string), (columnName.Trim() == vCalcColumnName ? vCalcColumnExpression : ""));

                foreach (Group item in Groups)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    // Only listed columns are filled. Naming one of these fields as the calculated
                    // column makes its assignment fail, because an expression column is read-only,
                    // and the method then returns null.
                    if (dt.Columns.Contains("Name")) dr["Name"] = item.Name;
                    if (dt.Columns.Contains("Description")) dr["Description"] = item.Description;
                    if (dt.Columns.Contains("RelatedADGroup")) dr["RelatedADGroup"] = item.RelatedADGroup;
                    if (dt.Columns.Contains("Access")) dr["Access"] = item.Access;
                    if (dt.Columns.Contains("Name2")) dr["Name2"] = item.Name;
                    if (dt.Columns.Contains("_ToolTip_Name")) dr["_ToolTip_Name"] = (item.Description == null ? "" : item.Description);
                    dt.Rows.Add(dr);
                }

                System.Data.DataView dv = new System.Data.DataView(dt, pFilter, pOrderBy, System.Data.DataViewRowState.CurrentRows);
                return dv;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region " GetUsersAsDataView "

        /// <summary>
        /// Follows the same scheme as the group view, over Users. The default columns are Login,
        /// FirstName, LastName and EncryptedPassword. Login2, and _ToolTip_Login (first name and
        /// last name), are filled only when listed.
        /// </summary>
        public System.Data.DataView GetUsersAsDataView(string pColumnNames, string pCalcColumnDef, string pFilter, string pOrderBy)
        {
            string vCalcColumnName = (pCalcColumnDef + "|").Split('|')[0].Trim();
            string vCalcColumnExpression = (pCalcColumnDef + "|").Split('|')[1];

            string[] vColumnNames;
            if (string.IsNullOrEmpty(pColumnNames)) vColumnNames = new[] { "Login", "FirstName", "LastName", "EncryptedPassword" };
            else vColumnNames = pColumnNames.Split(',');

            try
            {
                System.Data.DataTable dt = new System.Data.DataTable("MyDataTable");
                foreach (string columnName in vColumnNames)
                    dt.Columns.Add(columnName.Trim(), typeof(string), (columnName.Trim() == vCalcColumnName ? vCalcColumnExpression : ""));

                foreach (User user in Users)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    if (dt.Columns.Contains("Login")) dr["Login"] = user.Login;
                    if (dt.Columns.Contains("FirstName")) dr["FirstName"] = user.FirstName;
                    if (dt.Columns.Contains("LastName")) dr["LastName"] = user.LastName;
                    if (dt.Columns.Contains("EncryptedPassword")) dr["EncryptedPassword"] = user.EncryptedPassword;

                    if (dt.Columns.Contains("Login2")) dr["Login2"] = user.Login;
                    if (dt.Columns.Contains("_ToolTip_Login")) dr["_ToolTip_Login"] = user.FirstName + " " + user.LastName;
                    dt.Rows.Add(dr);
                }

                System.Data.DataView dv = new System.Data.DataView(dt, pFilter, pOrderBy, System.Data.DataViewRowState.CurrentRows);
                return dv;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        internal bool GetAccess(Proteus.Configuration.Storage.WorkspaceItem vWorkspaceItem)
        {
            throw new NotImplementedException();
        }
    }
}
