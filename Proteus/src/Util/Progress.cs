/*
 * Drives the progress bar of each MainForm that is an MDI child of an open frmMain. Both methods
 * search the open forms the same way and set the same repository item and bar edit item on every
 * match. Init sets the range and step and resets the value to 0. SetPos then moves the bar and
 * shows or hides it.
 */
using DevExpress.XtraBars;
using BRAVEBEX;
using System;
using System.Windows.Forms;

namespace Proteus.Util
{
    public static class Progress
    {

        public static void Init(int pMin, int pMax, int pStep)
        {
            foreach (Form F in Application.OpenForms)
            {
                if (F is frmMain)
                {
                    foreach (Form MdiChild in F.MdiChildren)
                    {
                        if (MdiChild is MainForm)
                        {
                            MainForm MF = (MainForm)MdiChild;
                            MF.RepositoryItemProgressBar.Minimum = pMin;
                            MF.RepositoryItemProgressBar.Maximum = pMax;
                            MF.RepositoryItemProgressBar.Step = pStep;
                            MF.ProgressBarBarEditItem.EditValue = 0;

                            // Update repaints the form at once, so the new range shows even while
                            // the caller keeps the UI thread busy.
                            MF.Update();
                        }
                    }
                }
            }


        }

        public static void SetPos(int pPos)
        {

            foreach (Form F in Application.OpenForms)
            {
                if (F is frmMain)
                {
                    foreach (Form MdiChild in F.MdiChildren)
                    {
                        if (MdiChild is MainForm)
                        {
                            MainForm MF = (MainForm)MdiChild;
                            BarEditItem BEI = MF.ProgressBarBarEditItem;
                            // Position 100 resets the value to 0 and hides the bar. Below 100, the
                            // bar shows the position as text, for example "40". A value above 100
                            // is stored, but the bar is hidden.
                            if (pPos == 100) BEI.EditValue = 0; else BEI.EditValue = pPos.ToString();
                            BEI.Visibility = pPos < 100 ? BarItemVisibility.Always : BarItemVisibility.Never;

                            MF.Update();
                        }
                    }
                }
            }
        }
    }
}
