/*
 * Custom DevExpress grid view registered under the name "FilterGridView". The registrator supplies
 * the grid with this view, its view info and its handler. The view adds a GanttPercent value and a
 * test of whether a master row has any child rows.
 */
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Registrator;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.LookAndFeel;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Data;

namespace Proteus
{
	public class FilterGridViewInfoRegistrator : GridInfoRegistrator
	{
		/// <summary>
		/// Must match the view's own ViewName so the grid pairs this registrator with
		/// FilterGridView.
		/// </summary>
		public override string ViewName { get { return "FilterGridView"; } }

		public override BaseView CreateView(GridControl pGridControl)
		{
			return new FilterGridView(pGridControl, "Grid");
		}

		public override BaseViewInfo CreateViewInfo(BaseView pBaseView)
		{
			return new FilterGridViewInfo(pBaseView as FilterGridView);
		}

		public override BaseViewHandler CreateHandler(BaseView pBaseView)
		{
			return new FilterGridHandler(pBaseView as FilterGridView);
		}
	}


	public class FilterGridView : QSGridViewData
	{
		public FilterGridView() : this(null, "Grid") { }

		public FilterGridView(GridControl pGridControl, string pUsuageType) : base(pGridControl, pUsuageType) { }

		public double GanttPercent { get; set; }

		protected override string ViewName
		{
			get
			{
				return "FilterGridView";
			}
		}

		/// <summary>
		/// Returns true when the handle has no DataRow or no relation of it has child rows. It
		/// stops at the first relation that has children.
		/// </summary>
		public bool IsMasterRowEmpty(int pRowHandle)
		{
			bool lSimpleController = true;

			DataRow lDataRow = GetDataRow(pRowHandle); 
			if (lDataRow != null)
			{
				int lRelationCount = this.GetRelationCount(pRowHandle);
				for (int i = 0; i < lRelationCount; i++)
				{
					string lRelationName = GetRelationName(pRowHandle, i);
					DataRow[] lChildRows = lDataRow.GetChildRows(lRelationName);
					if (lChildRows.Length > 0)
					{
						lSimpleController = false;
						break;
					}
				}
			}
			return lSimpleController;
		}

		public override void RefreshData()
		{
			base.RefreshData();
		}
	}

}
