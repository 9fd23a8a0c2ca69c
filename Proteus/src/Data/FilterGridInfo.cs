/*
 * Holds the grid column categories for one table level, built on the grid-info base with no
 * GridView attached.
 */
using System;
using System.Collections.Generic;

using BRAVEBEX.Proteus.Configuration;
using DevExpress.XtraGrid.Views.Grid;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Data
{
	/// <summary>
	/// Holds the column categories for a particular grid level.
	/// </summary>
	public class FilterGridInfo : PDSGridInfo
	{
		public List<BRAVEBEX.Proteus.Configuration.GridColumnCategory> GridColumnCategories
		{
			get
			{
				return this.gGridColumnCategories;
			}
		}
		private List<BRAVEBEX.Proteus.Configuration.GridColumnCategory> gGridColumnCategories = null;

		/// <summary>
		/// ConfigIndex is always 0. ConfigLevel takes the table's Index only when a table is given;
		/// otherwise it keeps whatever the base class set.
		/// </summary>
		public FilterGridInfo(PDSTable pPDSTable, List<BRAVEBEX.Proteus.Configuration.GridColumnCategory> pGridColumnCategories)
			: base(pPDSTable, (GridView)null)
		{
			base.ConfigIndex = 0;
			if (pPDSTable != null) base.ConfigLevel = pPDSTable.Index;
			this.gGridColumnCategories = pGridColumnCategories;
		}
	}
}
