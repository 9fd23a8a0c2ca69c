using System;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// 13 to 14 - adjustment did not require storage upgrade
	/// </summary>
	public class RepositoryUpgrader_13_14 : RepositoryUpgrader {
		public RepositoryUpgrader_13_14(FileStorageProvider pStorage, Version pStorageVersion, Version pRepositoryVersion)
			: base(pStorage, pStorageVersion, pRepositoryVersion) {
		}

		/// <summary>
		/// Nothing to migrate; the step exists so the version chain has no gap.
		/// </summary>
		public override void Upgrade() {
		}
	}
}
