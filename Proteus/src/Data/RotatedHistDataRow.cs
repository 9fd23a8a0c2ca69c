/*
 * A DataRow of the rotated history table. It carries its period (TimeData), an ID supplied by the
 * table's NextID, and a flag telling whether all the values written into it were null.
 */
using System.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Util;
using Garlevan.Project.Timephasing;

namespace Proteus.Data {
	public class RotatedHistDataRow : DataRow {
		private int gId=-1;
		public int Id { get { return gId; } }
		public TimeData TimeData { get; set; }
		public bool HasOnlyNullData { get; set; }

		public RotatedHistDataRow(DataRowBuilder pBuilder, int pId)
			: base(pBuilder) {
			gId = pId;
		}
	}
}
