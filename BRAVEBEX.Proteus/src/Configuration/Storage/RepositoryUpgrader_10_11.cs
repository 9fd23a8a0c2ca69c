/*
 * Rewrites every SQL data source file so that the text of its Sql element is kept as a CDATA
 * section inside a new SqlSerialized element that takes Sql's place under the root. Files with no
 * Sql element, or with Sql text that is empty, are not saved. A load or save error is logged
 * instead of thrown, so one bad file does not stop the loop in Upgrade.
 */
using System;
using System.Xml;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// 10 to 11
	/// </summary>
	public class RepositoryUpgrader_10_11 : RepositoryUpgrader {
		public RepositoryUpgrader_10_11(FileStorageProvider pStorage, Version pStorageVersion, Version pRepositoryVersion)
			: base(pStorage, pStorageVersion, pRepositoryVersion) {
		}

		public override void Upgrade() {
			foreach (string file in this.Storage.GetFiles(ProteusFileType.SqlDataSource)) {
				FixSqlElement(file);
			}
		}

		private void FixSqlElement(string vFile) {
			try {
				XmlDocument svDoc = new XmlDocument();
				svDoc.Load(vFile);
				XmlElement svSqlElement = svDoc.DocumentElement.SelectSingleNode("Sql") as XmlElement;
				if (svSqlElement != null) {
					string svSqlString = svSqlElement.InnerText;
					if (!string.IsNullOrEmpty(svSqlString)) {
						svSqlElement.InnerXml = "";
						XmlElement svSqlSerElement = svDoc.CreateElement("SqlSerialized");
						XmlCDataSection svSqlData = svDoc.CreateCDataSection(svSqlString);
						svSqlSerElement.AppendChild(svSqlData);
						// Inserting before removing keeps SqlSerialized at the same position among
						// the root's children that Sql had.
						svDoc.DocumentElement.InsertBefore(svSqlSerElement, svSqlElement);
						svDoc.DocumentElement.RemoveChild(svSqlElement);
						svDoc.Save(vFile);
					}
				}
			}
			catch (Exception ex) {
				Log.AddLogMessage(LogInfoType.Error, String.Format("Failed to upgrade repository from version {0} to {1}.\r\n{2}", this.FromVersion, this.ToVersion, ex));
			}
		}
	}
}
