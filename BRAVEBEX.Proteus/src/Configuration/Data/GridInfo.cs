/*
 * Bundles a data table with the grid view it belongs to and two configuration numbers, a level and
 * an index. ParentGridView is fixed once the object is constructed, while the other three values
 * can be reassigned.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Data;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public class GridInfo
	{
		private DataTable gDataTable;
		private GridView gParentGridView;
		private int gConfigLevel;
		private int gConfigIndex;

		public DataTable DataTable
		{
			get{return gDataTable;}
			set{gDataTable = value;}
		}

		public DevExpress.XtraGrid.Views.Grid.GridView ParentGridView
		{
			get{return gParentGridView;}
		}

		public int ConfigLevel
		{
			get{return gConfigLevel;}
			set{gConfigLevel = value;}
		}

		public int ConfigIndex
		{
			get{return gConfigIndex;}
			set{gConfigIndex = value;}
		}

        public GridInfo(DataTable pDataTable, DevExpress.XtraGrid.Views.Grid.GridView pParentGridView, int pConfigLevel, int pConfigIndex)
		{
			DataTable = pDataTable;
			gParentGridView = pParentGridView;
			gConfigLevel = pConfigLevel;
			gConfigIndex = pConfigIndex;
 		}

		/// <summary>
		/// The shorter constructors leave ConfigLevel at its default of 0 and set ConfigIndex to 0.
		/// The one-argument form also leaves the parent view null.
		/// </summary>
		public GridInfo(DataTable pDataTable, DevExpress.XtraGrid.Views.Grid.GridView pParentGridView)
		{
			DataTable = pDataTable;
			gParentGridView = pParentGridView;
			gConfigIndex = 0;
		}

		public GridInfo(DataTable pDataTable)
		{
			DataTable = pDataTable;
			gParentGridView = null;
			gConfigIndex = 0;
		}


    }
}
