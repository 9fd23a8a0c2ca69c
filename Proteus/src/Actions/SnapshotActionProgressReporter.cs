using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Actions
{
    /// <summary>
    /// Shows the progress of a run of pStepCount snapshot steps in the main window's progress form, spread
    /// over the fractions pFrom..pTo; a table's own progress (0..1) moves the bar within its step.
    /// </summary>
    public class SnapshotActionProgressReporter
    {
        private int gStepCount;
        private double gFrom;
        private double gTo;
        private string gFormat;
        private int gStep;

        public SnapshotActionProgressReporter(int pStepCount, double pFrom, double pTo, string pFormat)
        {
            gStepCount = pStepCount;
            gFrom = pFrom;
            gTo = pTo;
            gFormat = pFormat;
        }

        /// <summary>Example: 4 steps over 0.2..1, step 2 gives 0.6.</summary>
        public double GetFraction(double pStep)
        {
            return gStepCount > 0 ? gFrom + (gTo - gFrom) * pStep / gStepCount : gFrom;
        }

        public void SetProgress(int pStep, string pText)
        {
            gStep = pStep;
            frmMain.Current.SetProgress(GetFraction(pStep), pText);
        }

        public void SnapshotProgress(object sender, PDSTableProgressEventArgs e)
        {
            frmMain.Current.SetProgress(GetFraction(gStep + e.Progress), string.Format(gFormat, e.Status));
        }
    }
}
