using System;
using System.Collections.Generic;

namespace BRAVEBEX.Windows
{
	/// <summary>
	/// Toolkit helping on controls windows.
	/// </summary>
	public static class ControlHelper
	{
		private const int WM_SETREDRAW = 11;
		/// <summary>
		/// Counts nested suspends per control so only the outermost suspend/resume pair actually
		/// toggles redrawing; entries are never removed.
		/// </summary>
		private static Dictionary<System.Windows.Forms.Control, int> gSuspendCount = new Dictionary<System.Windows.Forms.Control, int>();

		/// <summary>
		/// Suspends the drawing.
		/// </summary>
		/// <param name="pTarget">The target.</param>
		public static void SuspendDrawing(System.Windows.Forms.Control pTarget)
		{
			// Nested calls only increase the count; redrawing is turned off only on the first
			// call.
			if (gSuspendCount.ContainsKey(pTarget) && gSuspendCount[pTarget] > 0) gSuspendCount[pTarget]++;
			else
			{
				gSuspendCount[pTarget] = 1;
				// Reading Handle creates the window handle if the control does not have one yet.
				SendMessage(pTarget.Handle, WM_SETREDRAW, 0, 0);
			}
		}

		/// <summary>
		/// Resumes the drawing.
		/// </summary>
		/// <param name="pTarget">The target.</param>
		public static void ResumeDrawing(System.Windows.Forms.Control pTarget)
		{
			ResumeDrawing(pTarget, true);
		}

		/// <summary>
		/// Resumes the drawing.
		/// </summary>
		/// <param name="pTarget">The target.</param>
		/// <param name="pRedraw">if set to <c>true</c> [p redraw].</param>
		public static void ResumeDrawing(System.Windows.Forms.Control pTarget, bool pRedraw)
		{
			// Resume with no matching suspend does nothing; once the count reaches zero, further
			// resumes drive it negative and never redraw again.
			if (gSuspendCount.ContainsKey(pTarget))
			{
				if (--gSuspendCount[pTarget] == 0)
				{
					SendMessage(pTarget.Handle, WM_SETREDRAW, 1, 0);
					// Refresh is needed because windows changed while redraw was off are not
					// repainted on their own.
					if (pRedraw) pTarget.Refresh();
				}
			}
		}

		/// <summary>
		/// Sends the message.
		/// </summary>
		/// <param name="hwnd">The HWND.</param>
		/// <param name="wMsg">The w MSG.</param>
		/// <param name="wParam">The w param.</param>
		/// <param name="lParam">The l param.</param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		private static extern int SendMessage(System.IntPtr hwnd, int wMsg, int wParam, int lParam);
	}
}
