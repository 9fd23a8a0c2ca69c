/*
 * A list of PDSTableRow values tagged with an ID fixed at construction.
 */
using System.Collections.Generic;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Data {
	public class PDSTableRowList : List<PDSTableRow> {
		public int ID { get; private set; }

		public PDSTableRowList(int pID) {
			ID = pID;
		}
	}
}
