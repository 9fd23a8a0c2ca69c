using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// Routes designer commands to overridable methods on Designer. Save, Save As and Close are
    /// acted on only when the handler was created with pUseHandler true.
    /// </summary>
    public class QSCommandHandler : ICommandHandler
    {
        Designer gDesigner;
        bool gUseHandler = false;
        public QSCommandHandler(Designer pDesigner, bool pUseHandler)
        {
            gDesigner = pDesigner;
            gUseHandler = pUseHandler;
        }

        /// <summary>
        /// Changes routines raised by other Commands, like command = New, SaveAs etc.
        /// </summary>
        public void HandleCommand(ReportCommand command, object[] args)
        {
            bool v = false; // used in CanHandleCommand like a out or ref parameter
            // Commands outside the CanHandleCommand list go to the next handler and are not
            // handled here.
            if (!CanHandleCommand(command, ref v))
                return;

            if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.NewReport)
            {
                gDesigner.NewReport();
            }
            else if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.OpenFile)
            {
                gDesigner.OpenReport();
            }
            else if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.OpenSubreport)
            {
                gDesigner.OpenSubReport();
            }
            else if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.NewReportWizard || (int)command == 128)
            {
                gDesigner.NewReportWizard();
            }
            else if (command == ReportCommand.Closing)
            {
                ((CancelEventArgs)args[1]).Cancel = !gDesigner.Closing();
            }
            // we do not want the handler to fight with the Designer
            else if (gUseHandler)
            {
                // Close is checked independently of the Save chain below; SaveAll is accepted by
                // CanHandleCommand but no branch acts on it, so it goes on to the next handler.
                if (command == ReportCommand.Close)
                {
                    gDesigner.Exit();
                }
                if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFile)
                {
                    gDesigner.SaveReport();
                }
                else if (command == DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFileAs)
                {
                    gDesigner.SaveReportAs();
                }


            }
        }

        public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
        {
            bool v = command == DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFile
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFileAs
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.NewReport
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.OpenFile
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.SaveAll
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.Close
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.NewReportWizard
                || (int)command == 128
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.OpenSubreport
                || command == DevExpress.XtraReports.UserDesigner.ReportCommand.Closing;
            // Listed commands stop the chain, except SaveAll, and Save, Save As and Close
            // when gUseHandler is false, since HandleCommand does nothing with them.
            useNextHandler = !v || command == ReportCommand.SaveAll
                || (!gUseHandler && (command == ReportCommand.SaveFile
                    || command == ReportCommand.SaveFileAs
                    || command == ReportCommand.Close));
            Console.WriteLine(string.Format("CanHandleCommand: {0} , {1}", command, v));
            return v;
        }
    }
}
