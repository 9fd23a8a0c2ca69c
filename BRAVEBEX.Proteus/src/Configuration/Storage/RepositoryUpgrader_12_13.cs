/*
 * Grants update rights on shadow data items to every security group. It deserializes the security
 * file, joins the names of all its groups with commas, and writes that list as RolesThatCanUpdate
 * on each ShadowDataItem of every workspace that lacks the attribute. If no AccessControl is
 * obtained, no workspace is touched.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using BRAVEBEX.Proteus.Configuration.Security;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// 12 to 13 - shadow data items can be updated by specific users
	/// </summary>
	public class RepositoryUpgrader_12_13 : RepositoryUpgrader {
		public RepositoryUpgrader_12_13(FileStorageProvider pStorage, Version pStorageVersion, Version pRepositoryVersion)
			: base(pStorage, pStorageVersion, pRepositoryVersion) {
		}

		/// <summary>
		/// Deserializes the file with an XmlSerializer built for the file type's Type, or returns
		/// null when there is no Storage.
		/// </summary>
		private object LoadItem(string pFilename, ProteusFileType pFileType) {
			if (this.Storage != null) {
				FileStream svStream = File.OpenRead(pFilename);
				XmlSerializer svSerializer = new XmlSerializer(pFileType.Type);
				object svItem = svSerializer.Deserialize(svStream);
				svStream.Close();
				return svItem;
			}
			else return null;
		}

		public override void Upgrade() {
			AccessControl svAccessControl = null;
			// Each iteration overwrites svAccessControl, so with several security files only the
			// last one counts. If that last file is not an AccessControl, the result is null.
			foreach (string file in this.Storage.GetFiles(ProteusFileType.Security)) {
				svAccessControl = LoadItem(file, ProteusFileType.Security) as AccessControl;
			}

			if (svAccessControl != null) {
				foreach (string file in this.Storage.GetFiles(ProteusFileType.Workspace)) {
					FixWorkspaceFile(file, svAccessControl);
				}
			}
		}

		private void FixWorkspaceFile(string vFile, AccessControl pAccessControl) {
			XmlDocument svDoc = new XmlDocument();
			svDoc.Load(vFile);
			FixRolesThatCanUpdate(svDoc, pAccessControl);
			svDoc.Save(vFile);
		}

		private void FixRolesThatCanUpdate(XmlDocument pDoc, AccessControl pAccessControl) {
			XmlNodeList svShadowDataItems = pDoc.DocumentElement.SelectNodes("DataSets/ProteusDataSet/ShadowDataItems/ShadowDataItem");
			// Example: groups Admin and Sales give "Admin,Sales". With no groups, the attribute is
			// set to an empty string.
			string svRoles = "";
			foreach (Group g in pAccessControl.Groups) {
				if (string.IsNullOrEmpty(svRoles)) svRoles = g.Name;
				else svRoles = svRoles + "," + g.Name;
			}

			foreach (XmlElement svShadowDataItem in svShadowDataItems) {
				if (!svShadowDataItem.HasAttribute("RolesThatCanUpdate")) svShadowDataItem.SetAttribute("RolesThatCanUpdate", svRoles);
			}
		}
	}
}
