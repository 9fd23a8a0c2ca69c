/*
 * For every workspace file, sets the root's ExpirationCode element to a fixed value, creating it
 * at the end of the root if it is absent. It also gives each calculated column under
 * DataSets/ProteusDataSet/CalculatedColumns the defaults DataType="Decimal" and Type="Dynamic"
 * where those attributes are missing. Each file is loaded once, passed through both fixes and
 * saved once. No exception is caught here, so a failing file ends Upgrade for the files after it.
 */
using System;
using System.Xml;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// 11 to 12
	/// </summary>
	public class RepositoryUpgrader_11_12 : RepositoryUpgrader {
		public RepositoryUpgrader_11_12(FileStorageProvider pStorage, Version pStorageVersion, Version pRepositoryVersion)
			: base(pStorage, pStorageVersion, pRepositoryVersion) {
		}

		public override void Upgrade() {
			foreach (string file in this.Storage.GetFiles(ProteusFileType.Workspace)) {
				FixWorkspaceFile(file);
			}
		}

		private void FixWorkspaceFile(string vFile) {
            XmlDocument svDoc = new XmlDocument();
            svDoc.Load(vFile);
			FixExpireDate(svDoc);
			FixCalcColumns(svDoc);
            svDoc.Save(vFile);
		}

		private void FixExpireDate(XmlDocument pDoc) {
			XmlElement svRoot = pDoc.DocumentElement;
			if (svRoot != null) {
				XmlElement svExpirationCode = svRoot.SelectSingleNode("ExpirationCode") as XmlElement;
				if (svExpirationCode == null) {
					svExpirationCode = pDoc.CreateElement("ExpirationCode");
					svRoot.AppendChild(svExpirationCode);
				}
				svExpirationCode.InnerXml = "9BB8988898988898B8";
			}
		}

		private void FixCalcColumns(XmlDocument pDoc) {
			XmlNodeList svCalCols = pDoc.DocumentElement.SelectNodes("DataSets/ProteusDataSet/CalculatedColumns/CalculatedColumn");
			foreach (XmlElement svCalCol in svCalCols) {
				// Existing attribute values are kept; only missing attributes receive the
				// defaults.
				if (!svCalCol.HasAttribute("DataType")) svCalCol.SetAttribute("DataType", "Decimal");
				if (!svCalCol.HasAttribute("Type")) svCalCol.SetAttribute("Type", "Dynamic");
			}
		}
	}
}
