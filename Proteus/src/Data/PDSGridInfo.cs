/*
 * Wraps a GridInfo around a PDSTable so the grid info exposes the table typed. When no config
 * level is passed, ConfigLevel is taken from the table's Index.
 */
using System;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace Proteus.Data {
	public class PDSGridInfo : GridInfo {
		public PDSTable PDSTable {
			// Returns null when the base's DataTable is not a PDSTable.
			get { return DataTable as PDSTable; }
			private set {
				DataTable=value;
			}
		}

		public PDSGridInfo(PDSTable pPDSTable, GridView pParentGridView, int pConfigLevel, int pConfigIndex)
			: base(pPDSTable, pParentGridView, pConfigLevel, pConfigIndex) { }

		public PDSGridInfo(PDSTable pPDSTable, GridView pParentGridView)
			: base(pPDSTable, pParentGridView) {
			if(pPDSTable != null) ConfigLevel = pPDSTable.Index;
		}

		public PDSGridInfo(PDSTable pPDSTable)
			: base(pPDSTable) {
			PDSTable = pPDSTable;
			if(pPDSTable != null) ConfigLevel = pPDSTable.Index;
		}

		/// <summary>
		/// Accepts any object: an argument that is not a PDSTable becomes null, so the base gets
		/// null and ConfigLevel keeps whatever the base set.
		/// </summary>
		public PDSGridInfo(object pPDSTable)
			: base(pPDSTable as PDSTable) {
			PDSTable = pPDSTable as PDSTable;
			if(PDSTable != null) ConfigLevel = PDSTable.Index;
		}
	}
}
