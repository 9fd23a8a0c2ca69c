/*
 * Keeps, for each workspace access flag name, the user groups linked to it. The list is filled
 * from the WorkspaceAccessFlag enum and looked up by enum value, matching entries by the value's
 * ToString name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration
{
	public class AccessFlag
	{
        [Description("The name of the WorksspaceAccessFlag enum item")]
        public string Name
		{
			get { return gName; }
			set { gName = value; }
		}

		public string[] UserGroups
		{
			get { return gUserGroups; }
			set { gUserGroups = value; }
		}

		/// <summary>
		/// Comma text form of UserGroups for editing, kept out of XML so only the array is stored.
		/// It splits on ", " exactly, so "A, B" gives two groups but "A,B" stays one, and empty
		/// pieces are dropped.
		/// </summary>
		[XmlIgnore()]
		public string UserGroupList
		{
			get
			{
				if (gUserGroups != null)
					return String.Join(", ", gUserGroups);
				else
					return null;
			}
			set
			{
				if (value != null)
				{
					gUserGroups = value.Split(new string[] { ", " }, System.StringSplitOptions.RemoveEmptyEntries);
				}
				else
					gUserGroups = null; 
			}
		}

		private string gName = "";
		private string[] gUserGroups = null;

		public AccessFlag() : base()
		{
		}
		public AccessFlag(string pName) : base()
		{
			gName = pName;
		}
	}

	public class AccessFlags : List<AccessFlag>
	{
		public AccessFlags() : base()
		{
		}

        /// <summary>
        /// Adds an entry with no groups for each enum value whose name is not yet listed, so
        /// calling it again adds no duplicates and existing entries keep their groups.
        /// </summary>
        public void InitAccessFlagsFromEnum()
        {
            foreach (WorkspaceAccessFlag LWorkspaceAccessFlag in Enum.GetValues(typeof(WorkspaceAccessFlag)))
            {
                if (!EnumExists(LWorkspaceAccessFlag))
                    Add(new AccessFlag(LWorkspaceAccessFlag.ToString()));
            }
        }
        private bool EnumExists(WorkspaceAccessFlag pWorkspaceAccessFlag)
        {
            foreach (AccessFlag LAccessFlag in this)
            {
                if (LAccessFlag.Name == pWorkspaceAccessFlag.ToString())
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Scans the whole list without stopping, so if two entries share a name the last one wins;
		/// returns null when nothing matches or the match has no groups.
		/// </summary>
		public string[] GetUserGroups(WorkspaceAccessFlag pWorkspaceAccessFlag)
		{
			string[] result = null;
            foreach (AccessFlag LAccessFlag in this)
			{
                if (LAccessFlag.Name == pWorkspaceAccessFlag.ToString())
                    result = LAccessFlag.UserGroups;
			}
			return result;
		}

	}

}
