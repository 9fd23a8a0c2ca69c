/*
 * Moves data-connection credentials into an encrypted Credentials attribute. For each SQL data
 * connection file, the username and password are decrypted from the second and third §-separated
 * fields of ConnectionString. They are then joined with two empty fields by newlines, encrypted as
 * one string and stored, and ConnectionString itself is left as it is. An exception on one file is
 * written to the trace, and the loop goes on with the next file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// 14 to 15 - encrypt credentials
	/// </summary>
	public class RepositoryUpgrader_14_15 : RepositoryUpgrader {
		public RepositoryUpgrader_14_15(FileStorageProvider pStorage, Version pStorageVersion, Version pRepositoryVersion)
			: base(pStorage, pStorageVersion, pRepositoryVersion) {
		}
		
		private object LoadItem(string pFilename, ProteusFileType pFileType) {
			if (this.Storage != null) {
				FileStream svStream = File.OpenRead(pFilename);
				XmlSerializer svSerializer = new System.Xml.Serialization.XmlSerializer(pFileType.Type);
				object svItem = svSerializer.Deserialize(svStream);
				svStream.Close();
				return svItem;
			}
			else return null;
		}

		public override void Upgrade() {
			foreach (string file in this.Storage.GetFiles(ProteusFileType.SqlDataConnection)) {
				try {
					FixDataConnection(file);
				}
				catch (Exception ex) {
					Trace.WriteLine(ex);
				}
			}
		}

		private void FixDataConnection(string vFile) {
			XmlDocument svDoc = new XmlDocument();
			svDoc.Load(vFile);
			string svCS = svDoc.DocumentElement.GetAttribute("ConnectionString");
			if (!string.IsNullOrEmpty(svCS)) {
				// The four extra separators guarantee that indexes 1 and 2 exist even without any
				// §. For example, "Data Source=x§U§P" splits into "Data Source=x", "U", "P" and
				// four empty strings.
				string[] svCSArray = (svCS + "§§§§").Split("§".ToCharArray());
				object svOriginalUsername = "";
				object svOriginalPassword = "";
				if (!string.IsNullOrEmpty(svCSArray[1]))
					svOriginalUsername = Encryption.Decrypt(svCSArray[1]);
				if (!string.IsNullOrEmpty(svCSArray[2]))
					svOriginalPassword = Encryption.Decrypt(svCSArray[2]);
				if (svOriginalUsername == null) svOriginalUsername = "";
				if (svOriginalPassword == null) svOriginalPassword = "";
				// With username U and password P, the plain text before encryption is "U\nP\n\n".
				string credentials = Encryption.Encrypt(string.Format("{0}\n{1}\n{2}\n{3}", svOriginalUsername, svOriginalPassword, "", ""));
				svDoc.DocumentElement.SetAttribute("Credentials", credentials);
			}
			svDoc.Save(vFile);
		}

		/// <summary>
		/// Works on a loaded DataConnection instead of a file. It expands fields through
		/// Repository.Current and lets SQL auto-detect the provider before splitting. Where a field
		/// is empty, the connection's existing Username and Password are kept.
		/// </summary>
		private void FixDataConnection(DataConnection pDataConnection) {
			if (!string.IsNullOrEmpty(pDataConnection.ConnectionString)) {
				string svFullyAdjustedCS = Repository.Current.ReplaceFields(pDataConnection.ConnectionString);
				svFullyAdjustedCS = SQL.AttemptAutoDetectProvider(svFullyAdjustedCS);
				string[] svCSArray = (svFullyAdjustedCS + "§§§§").Split("§".ToCharArray());
				object svOriginalUsername = pDataConnection.Username;
				object svOriginalPassword = pDataConnection.Password;
				if (!string.IsNullOrEmpty(svCSArray[1]))
					svOriginalUsername = Encryption.Decrypt(svCSArray[1]);
				if (!string.IsNullOrEmpty(svCSArray[2]))
					svOriginalPassword = Encryption.Decrypt(svCSArray[2]);
				if (svOriginalUsername == null) svOriginalUsername = "";
				if (svOriginalPassword == null) svOriginalPassword = "";
				pDataConnection.Username = svOriginalUsername.ToString();
				pDataConnection.Password = svOriginalPassword.ToString();
			}
		}

		/// <summary>
		/// Any existing file is first moved to a ".tmp" copy. On success the copy is deleted. On
		/// failure the partial file is deleted and the copy is moved back before the exception is
		/// rethrown, so the previous content is restored.
		/// </summary>
		private void SaveItem(object pItem, string pFilepath) {
			if (pItem != null && this.Storage != null) {
				string svPath = Path.GetDirectoryName(pFilepath);
				if (!Directory.Exists(svPath)) Directory.CreateDirectory(svPath);
				if (File.Exists(pFilepath))
					File.Move(pFilepath, pFilepath + ".tmp");

				try {
					FileStream svStream = File.Create(pFilepath);
					XmlSerializer svSerializer = new XmlSerializer(pItem.GetType());
					svSerializer.Serialize(svStream, pItem);
					svStream.Close();

					if (File.Exists(pFilepath + ".tmp")) File.Delete(pFilepath + ".tmp");
				}
				catch (Exception ex) {
					File.Delete(pFilepath);
					if (File.Exists(pFilepath + ".tmp")) File.Move(pFilepath + ".tmp", pFilepath);
					throw ex;
				}
			}
		}
	}
}
