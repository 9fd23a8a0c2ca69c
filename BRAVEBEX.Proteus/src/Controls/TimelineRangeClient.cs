/*
 * Feeds a DevExpress RangeControl a day-based timeline between MinDate and MaxDate, painted as
 * year bands with month labels when there is room. Normalized positions from 0 to 1 map to dates
 * through BarCount, the whole days in that span. GetValue and GetNormalizedValue convert between
 * the two, ValidateRange snaps selections to whole days, and DrawRuler turns the visible range
 * into dates for DrawTimeline. MinDate and MaxDate must be set before the control asks for values.
 * DrawGraph and DrawZeroLine plot Data between MinValue and MaxValue over the same day indexes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraScheduler;
using System.Windows.Forms;


namespace BRAVEBEX.Proteus.Controls
{
	public class TimelineRangeClient : IRangeControlClient, IComponent, IDisposable
	{
		/// <summary>
		/// Key under which RangeChanged handlers are stored in Events; one shared instance lets add
		/// and remove find the same slot.
		/// </summary>
		private static readonly object rangeChanged = new object();

		/// <summary>
		/// Two days: both the ruler step reported to the control and the margin DrawGraph adds on
		/// each side of the visible bars.
		/// </summary>
		private const int rulerDeltaConst = 2;

		public TimelineRangeClient() : base()
		{
		}

		private int [] data;
		public int[] Data
		{
			get { return data; }
			private set { data = value; }
		}

		private int maxValue;
		public int MaxValue
		{
			get { return maxValue; }
			private set { maxValue = value; }
		}

		private int minValue;
		public int MinValue
		{
			get { return minValue; }
			private set { minValue = value; }
		}


		private System.ComponentModel.EventHandlerList events;
		/// <summary>
		/// Created on first use, so no handler list exists until something subscribes or raises.
		/// </summary>
		protected System.ComponentModel.EventHandlerList Events
		{
			get
			{
				if (events == null)
					events = new EventHandlerList();
				return events;
			}
		}

		/// <summary>
		/// Handlers get a new default RangeControlRange, not the current selection, so they cannot
		/// read the selected bounds from these arguments.
		/// </summary>
		protected void RaiseRangeChanged()
		{
			RangeChangedEventHandler handler = Events[rangeChanged] as RangeChangedEventHandler;
			if (handler != null)
			{
				RangeControlRangeEventArgs Args = new RangeControlRangeEventArgs();
				Args.Range = new RangeControlRange();
				handler(this, Args);
			}
		}
		bool IRangeControlClient.IsValidType(Type type)
		{
			return true;
		}

		void IRangeControlClient.UpdateHotInfo(RangeControlHitInfo hitInfo)
		{
		}

		void IRangeControlClient.UpdatePressedInfo(RangeControlHitInfo hitInfo)
		{
		}

		void IRangeControlClient.OnClick(RangeControlHitInfo hitInfo)
		{
		}

		bool IRangeControlClient.IsValid {
			get { return true; }
		}

		string IRangeControlClient.InvalidText {
			get { return "i n v a l i d"; }
		}

		object IRangeControlClient.GetOptions()
		{
			return this;
		}

		
		/// <summary>
		/// Whole days from MinDate to MaxDate, truncated: Jan 1 00:00 to Jan 3 12:00 gives 2. The
		/// conversions divide by it, so the span needs at least one full day.
		/// </summary>
		private int BarCount
		{
			get
			{
				return (int)MaxDate.Subtract(MinDate).TotalDays;
			}
		}

		event DevExpress.XtraEditors.ClientRangeChangedEventHandler IRangeControlClient.RangeChanged
		{
			add { Events.AddHandler(rangeChanged, value); }
			remove { Events.RemoveHandler(rangeChanged, value); }
		}

		
		void IRangeControlClient.OnRangeChanged(object rangeMinimum, object rangeMaximum)
		{
		}

		

		

		/// <summary>
		/// Only horizontal layout is accepted.
		/// </summary>
		bool IRangeControlClient.SupportOrientation(Orientation orientation)
		{
			return (orientation != Orientation.Vertical);
		}

		/// <summary>
		/// Turns the visible start and end positions into dates through GetValue and paints that
		/// span with DrawTimeline.
		/// </summary>
		bool IRangeControlClient.DrawRuler(RangeControlPaintEventArgs e)
		{
			
			Rectangle bounds = e.ContentBounds;
			
			DateTime vFrom = (DateTime)((IRangeControlClient)this).GetValue(e.RangeControl.VisibleRangeStartPosition);
			DateTime vTo = (DateTime)((IRangeControlClient)this).GetValue(e.RangeControl.VisibleRangeStartPosition + e.RangeControl.VisibleRangeWidth);
			DrawBitmap(e, vFrom, vTo);
			return true;
		}

		/// <summary>
		/// Builds a new collection holding one day scale on every read.
		/// </summary>
		public TimeScaleCollection Scales
		{
			get
			{
				TimeScaleDay scale = new TimeScaleDay();
				TimeScaleCollection scales = new TimeScaleCollection();
				scales.Add(scale);
				return scales;
			}
		}

		bool IRangeControlClient.IsCustomRuler
		{
			get { return true; }
		}

		string IRangeControlClient.RulerToString(int index)
		{
			return null;
		}

		List<object> IRangeControlClient.GetRuler(RulerInfoArgs e)
		{
			return null;
		}

		object IRangeControlClient.RulerDelta
		{
			get { return rulerDeltaConst; }
		}

		/// <summary>
		/// The two-day step as a share of the span: for 100 days, 2 / 100 = 0.02.
		/// </summary>
		double IRangeControlClient.NormalizedRulerDelta
		{
			get { return (double)rulerDeltaConst / (double)BarCount; }
		}

		/// <summary>
		/// Example: MinDate Jan 1, BarCount 100, value 0.5 gives Jan 1 plus 50 days, which is Feb
		/// 20.
		/// </summary>
		object IRangeControlClient.GetValue(double normalizedValue)
		{
			return MinDate.AddDays(normalizedValue * BarCount);
		}

		/// <summary>
		/// Inverse of GetValue: fractional days since MinDate over BarCount, so Feb 20 with the
		/// same bounds gives 0.5.
		/// </summary>
		double IRangeControlClient.GetNormalizedValue(object value)
		{
			return ((DateTime)value).Subtract(MinDate).TotalDays / (double)BarCount;

		}


		public DateTime MinDate { get; set; }

		public DateTime MaxDate { get; set; }
		
		void IRangeControlClient.DrawContent(RangeControlPaintEventArgs e)
		{
		}


		/// <summary>
		/// Linear map of a date into pBounds: pixels per day times days since pFrom. Example: width
		/// 365 over a 365-day non-leap year puts Jul 1 at Left + 181.
		/// </summary>
		public static double GetXFromDate(DateTime pDate, Rectangle pBounds, DateTime pFrom, DateTime pTo)
		{
			double LScale = (double)pBounds.Width / (pTo - pFrom).TotalDays;
			return pBounds.Left + (pDate - pFrom).TotalDays * LScale;
		}
		/// <summary>
		/// Returns at once for an empty or reversed span. Clipping to pBounds cuts bands that start
		/// before it, and the old clip is restored at the end.
		/// </summary>
		public static void DrawTimeline(System.Drawing.Graphics pGraphics, Rectangle pBounds, DateTime pFrom, DateTime pTo)
		{
			if (pTo <= pFrom)
				return;
			RectangleF LOldClipBounds = pGraphics.ClipBounds;
			pGraphics.SetClip(pBounds);
			pGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			Color LBlack = Color.Gray;
			Color LGray = Color.Silver;
			double LScale = (double)pBounds.Width / (pTo - pFrom).TotalDays;
			// Months are labelled only above half a pixel per day; otherwise the year bands use
			// the full height.
			bool LDrawMonths = LScale > 0.5;
			if (LDrawMonths)
			{
				// Starts at the first of pFrom's month so a partly visible month is labelled too;
				// each band is clamped to pBounds.
				for (DateTime LDate1 = new DateTime(pFrom.Year, pFrom.Month, 1); LDate1 <= pTo; LDate1 = LDate1.AddMonths(1))
				{
					int LX1 = (int)GetXFromDate(LDate1, pBounds, pFrom, pTo);
					int LX2 = (int)GetXFromDate(LDate1.AddMonths(1), pBounds, pFrom, pTo);
					if (LX1 < pBounds.Left)
						LX1 = pBounds.Left;
					if (LX2 > pBounds.Right)
						LX2 = pBounds.Right;
					RectangleF LRectFNum = new RectangleF(LX1, pBounds.Y + 10, LX2 - LX1, pBounds.Height - 10);
					Font LFontNum = new Font("Arial", 6);
					StringFormat LSFNum = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
					LSFNum.Alignment = StringAlignment.Center;
					pGraphics.DrawString(LDate1.ToString("MMM"), LFontNum, new SolidBrush(LGray), LRectFNum, LSFNum);
					pGraphics.DrawLine(new Pen(LGray), LX1, pBounds.Top + 10, LX1, pBounds.Bottom);
				}
			}
			float LHeight = LDrawMonths ? 10 : pBounds.Height;

			for (int LYear = pFrom.Year; LYear <= pTo.Year; LYear++)
			{
				int LX1 = (int)GetXFromDate(new DateTime(LYear, 1, 1), pBounds, pFrom, pTo);
				int LX2 = (int)GetXFromDate(new DateTime(LYear, 1, 1).AddYears(1), pBounds, pFrom, pTo);
				if (LX1 < pBounds.Left)
					LX1 = pBounds.Left;
				if (LX2 > pBounds.Right)
					LX2 = pBounds.Right;
				RectangleF LRectF = new RectangleF(LX1, pBounds.Y, LX2 - LX1, LHeight);
				pGraphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.SkyBlue)), LRectF); //draw the rect around the number
				// Inner years are always labelled; the first and last only when the clamped band
				// is wider than twice its height, so narrow edge bands stay blank.
				if ((LYear != pFrom.Year && LYear != pTo.Year) || (LRectF.Width > (LHeight * 2)))
				{
					float LFontHeight = Math.Min(0.6f * LHeight, 12);
					Font LFont = new Font("Tahoma", LFontHeight);
					StringFormat LSF = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
					LSF.Alignment = StringAlignment.Center;
					pGraphics.DrawString(LYear.ToString(), LFont, new SolidBrush(LBlack), LRectF, LSF);
				}
				// The first year's start is clamped to the left edge, so it gets no divider.
				if (LYear > pFrom.Year)
					pGraphics.DrawLine(new Pen(Color.FromArgb(150, LBlack)), LX1, pBounds.Top, LX1, pBounds.Bottom);
			}
			pGraphics.SetClip(LOldClipBounds);
		}

		protected virtual void DrawBitmap(RangeControlPaintEventArgs e, DateTime vFrom, DateTime vTo)
		{
			DrawTimeline(e.Graphics, e.ContentBounds, vFrom, vTo);
		}
		/// <summary>
		/// Zero sits at MaxValue / (MaxValue - MinValue) from the top. Example: Min -50, Max 150
		/// gives 0.75, matching DrawGraph's height for 0. Values outside [0, 1) mean zero is off
		/// the graph.
		/// </summary>
		protected virtual void DrawZeroLine(RangeControlPaintEventArgs e, Rectangle contentBounds)
		{
			double normalizedZeroValue = (double)MaxValue / (double)(MaxValue - MinValue);
			if (normalizedZeroValue < 0 || normalizedZeroValue >= 1)
				return;

			int y = (int)(contentBounds.Y + normalizedZeroValue * contentBounds.Height);
			e.Graphics.DrawLine(Pens.Red, new Point(contentBounds.X, y), new Point(contentBounds.Right, y));
		}
		/// <summary>
		/// Joins one point per day index in the visible window, widened two days each side and
		/// capped by Data.Length. Example: start 0.3, width 0.2, BarCount 100 gives indexes 28 up
		/// to 52.
		/// </summary>
		protected virtual void DrawGraph(RangeControlPaintEventArgs e, Rectangle contentBounds)
		{
			// Wipes the whole surface before drawing.
			e.Graphics.Clear(Color.Transparent);
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

			int startIndex = Math.Max(0, (int)(e.RangeControl.VisibleRangeStartPosition * BarCount) - rulerDeltaConst);
			int finishIndex = Math.Min(Data.Length, (startIndex + ((int)(e.RangeControl.VisibleRangeWidth * BarCount) + (rulerDeltaConst * 2))));



			Point? prev = null;
			using (Pen pen = new Pen(Color.Blue, 1))
				for (int i = startIndex; i < finishIndex ; i++)
				{
					int y = contentBounds.Y + contentBounds.Height - (int)((double)(Data[i] - MinValue) / (double)(MaxValue - MinValue) * contentBounds.Height);

					int x = e.CalcX((double)i / (double)BarCount);

					if (prev.HasValue)
					{
						g.DrawLine(pen, new Point(prev.Value.X, prev.Value.Y), new Point(x, y));
					}
					prev = new Point(x, y);
				}
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
		}


		int IRangeControlClient.RangeBoxTopIndent
		{
			get
			{
				return 0;
			}
		}

		int IRangeControlClient.RangeBoxBottomIndent
		{
			get
			{
				return 0;
			}
		}

		void IRangeControlClient.ValidateRange(DevExpress.XtraEditors.NormalizedRangeInfo info)
		{
			// Snaps both ends down to whole days. If they land on the same day, the maximum is
			// pushed two days on, and the pair is shifted back if that passes the last day.
			// Example: BarCount 100, range 0.253..0.257 gives days 25 and 25,
			// then 0.25..0.27.
			int dayFrom = (int)(info.Range.Minimum * BarCount);
			int dayTo = (int)(info.Range.Maximum * BarCount);
            if (dayTo == dayFrom) dayTo = dayFrom + 2;
			if (dayTo > BarCount)
			{
				// The shift keeps the width: BarCount 100, days 99 and 99 become 99 and 101, then
				// 98 and 100.
				dayFrom = Math.Max(0, dayFrom - (dayTo - BarCount));
				dayTo = BarCount;
			}
			info.Range.Minimum = (double)dayFrom / (double)BarCount;
			info.Range.Maximum = (double)dayTo / (double)BarCount;
		}

		void IRangeControlClient.OnResize()
		{
		}

		void IRangeControlClient.Calculate(Rectangle contentRect)
		{
		}

		/// <summary>
		/// Zoom is capped at 10.
		/// </summary>
		double IRangeControlClient.ValidateScale(double newScale)
		{
			return Math.Min(10, newScale);
		}

		public void OnRangeControlChanged(RangeControl rangeControl)
		{
		}

		#region IComponent Members

		public event EventHandler Disposed;

		public ISite Site { get; set; }

		/// <summary>
		/// Only raises Disposed; nothing else is released here.
		/// </summary>
		public void Dispose()
		{
			if (Disposed != null)
				Disposed(this, EventArgs.Empty);
		}
		#endregion

		#region IRangeControlClient Members


		public void OnRangeControlChanged(IRangeControl rangeControl)
		{
		}

		#endregion

		#region IRangeControlClient Members

		/// <summary>
		/// Returns an empty string for every value.
		/// </summary>
		public string ValueToString(double normalizedValue)
		{
			return "";
		}

		#endregion
	}

}
