/*
 * Chart control that shows one series per split value of a chosen field. GenerateSplitValues asks
 * the periodization data to build split values only when the index, split field, spread field
 * index, value unit or page field differ from the last call. It then remembers those inputs and
 * records the value count as the engine's maximum. UpDateSelectedHistDataElementList then turns
 * each split entry into a series and sorts the series.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Wizard;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using WindowsTimer=System.Windows.Forms.Timer;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using XtraDrawing = DevExpress.XtraCharts.Drawing;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraCharts.Functions;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraTreeList;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Proteus.Data;

namespace Proteus
{
	public class SplitHistogramChartControl : PeriodizationEngineChartControl
	{
		PFP gSpreadField;
		ValueUnit gLastValueUnit;
		int gIndex = -1;
		/// <summary>
		/// The remembered inputs start at -2 and "N/A", so the first call normally counts as a
		/// change and regenerates.
		/// </summary>
		int gLastIndex = -2;
		string gLastSplitField = "N/A";
		int gLastSpreadFieldIndex = -2;
		string gLastPageField = "N/A";
		public SplitHistogramChartControl(MainDataSet pMainDataSet, Workspace pWorkspace, bool pValidMinMaxDate, ActiveFilterStringList pActiveFilterStrings, CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, int pPageIndex, string pPageField, object pPageValue) : base(pMainDataSet, pWorkspace, pValidMinMaxDate, pActiveFilterStrings, pCalendars, pMinDateTime, pMaxDateTime, pPageIndex, pPageField, pPageValue)
		{
		}
		protected override void Init()
		{
			base.Init();
		}
		public override int UpDateSelectedHistDataElementList(bool pFromSeries)
		{
			// Updates driven by the series go to the base class; otherwise the list is rebuilt
			// from the split data.
			if (pFromSeries) return base.UpDateSelectedHistDataElementList(true);
			else
			{
				int lSeriesIndex = 0;
				int lValueIndex = 0;
				int lSecondaryAxisCategoryIndex = -1;
				int lSpreadIndex = 0;
				SelectedSeriesDataList.Clear();
				int i = 1;
				foreach (PageData lPageData in PeriodizationDataDictionary.SplitDataList)
				{
					int lSecondaryAxisSortIndex = 0;
					double lGoal = 0;
					// Series names are 1-based counters, while the series, spread and value
					// indexes start at 0 and advance together. For example, the third split entry
					// becomes series "3" with every index at 2.
					SeriesData lSelectedSeries = new SeriesData(i.ToString(), lPageData.Name, lPageData.GetValue(), lSeriesIndex, 0, SeriesTypeEnum.Periodic, ChartType.SplitHistogram, "", lSecondaryAxisSortIndex, lGoal, PFPLineType.Point, true, lSpreadIndex++, null, lSeriesIndex, lValueIndex++, lSecondaryAxisCategoryIndex, gSpreadField);
					i++;
					SelectedSeriesDataList.Add(lSelectedSeries);
					lSeriesIndex++;
				}
				SelectedSeriesDataList.Sort(new SeriesDataComparer());
				return SelectedSeriesDataList.Count;
			}
		}
		public bool GenerateSplitValues(int pIndex, string pSplitField, int pSpreadFieldIndex, string pPageField)
		{
			bool pForceUpdateData = true;
			if (pIndex != gLastIndex || pSplitField != gLastSplitField || gLastSpreadFieldIndex != pSpreadFieldIndex || gLastValueUnit != ValueUnit || pPageField != gLastPageField)
			{
				pForceUpdateData = false;
				int lValueCount = PeriodizationDataDictionary.AddSplitField(pIndex, pSplitField, pPageField);
				bool lAskBeforeDraw = true;
				if (lAskBeforeDraw)
				{
					// With 200 or more values the user must confirm, and answering No returns
					// false without resetting HistogramInitDone. Below 200, a redraw happens only
					// when values exist or a page field is given, so zero values with no page
					// field return false.
					if (lValueCount >= 200)
					{
						if (XtraMessageBox.Show("There exist " + lValueCount + " different split values. Do you wish to continue?", "Too many split values", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							HistogramInitDone = false;
							pForceUpdateData = true;
						}
					}
					else if (lValueCount != 0 || !String.IsNullOrEmpty(pPageField))
					{
						HistogramInitDone = false;
						pForceUpdateData = true;
					}
				}
				else
				{
					HistogramInitDone = false;
					pForceUpdateData = true;
				}
				// The inputs are remembered even when the user declines, so repeating the same
				// call skips regeneration and the prompt.
				gLastIndex = pIndex;
				gLastSplitField = pSplitField;
				gLastValueUnit = ValueUnit;
				gLastSpreadFieldIndex = pSpreadFieldIndex;
				gLastPageField = pPageField;
				PeriodizationDataDictionary.ActivePeriodizationData.PeriodizationEngine.MaxValueCount = lValueCount;
			}
			return pForceUpdateData;
		}
	}
}
