using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.QA;
using DevExpress.XtraEditors;

namespace Proteus
{
    /// <summary>
    /// The main window: an MDI container whose children are the open workspaces and data containers
    /// (MainForm), the log window and the expression tester. It also hosts the small wait screen and
    /// the progress form that long tasks show.
    /// </summary>
    public class frmMain : XtraForm
    {
        private readonly string[] gArgs;
        private Form gSmallWaitScreen;
        private Form gProgressForm;
        private ProgressBar gProgressBar;
        private Label gProgressLabel;
        private LogForm gLogForm;
        private Editors.ExpressionTester gExpressionTester;

        public frmMain(string[] args)
        {
            Current = this;
            gArgs = args ?? new string[0];
            Text = Copyright.GetProductTitle();
            IsMdiContainer = true;
            // Made hidden at the start, so the log window lists every message from then on.
            gLogForm = new LogForm(this);
            WindowState = FormWindowState.Maximized;
            MenuStrip wMenu = new MenuStrip();
            ToolStripMenuItem wFile = new ToolStripMenuItem("&File");
            wFile.DropDownItems.Add("&Open Workspace...", null, (s, e) => OpenWorkspaceFile(null));
            wFile.DropDownItems.Add("Open &File...", null, (s, e) => OpenFileDialog());
            wFile.DropDownItems.Add("Create &Shortcuts", null, (s, e) => Program.CreateShortcuts());
            wFile.DropDownItems.Add(new ToolStripSeparator());
            wFile.DropDownItems.Add("E&xit", null, (s, e) => Close());
            ToolStripMenuItem wTools = new ToolStripMenuItem("&Tools");
            wTools.DropDownItems.Add("&Log", null, (s, e) => ShowLog());
            ToolStripItem wExpressionTester = wTools.DropDownItems.Add("&Expression Tester", null, (s, e) => ShowExpressionTester());
            // The tester lists the expressions of the repository: it is offered once one is open.
            wTools.DropDownOpening += (s, e) => wExpressionTester.Enabled = Repository.Current != null;
            ToolStripMenuItem wWindow = new ToolStripMenuItem("&Window");
            ToolStripMenuItem wHelp = new ToolStripMenuItem("&Help");
            wHelp.DropDownItems.Add("&About", null, (s, e) => { using (ProteusAboutForm wAbout = new ProteusAboutForm()) wAbout.ShowDialog(this); });
            wMenu.Items.AddRange(new ToolStripItem[] { wFile, wTools, wWindow, wHelp });
            wMenu.MdiWindowListItem = wWindow;
            MainMenuStrip = wMenu;
            Controls.Add(wMenu);
            Shown += (s, e) => { foreach (string wArg in gArgs.Where(File.Exists)) OpenFile(wArg); };
        }

        /// <summary>
        /// The open main window; dialogs use it as their owner.
        /// </summary>
        public static frmMain Current { get; private set; }

        /// <summary>
        /// The active workspace window, or the first one open.
        /// </summary>
        public MainForm CurrentMainForm
        {
            get { return ActiveMdiChild as MainForm ?? MdiChildren.OfType<MainForm>().FirstOrDefault(); }
        }

        /// <summary>
        /// Folder of the templates (ProteusExcelTemplate.xls, ReportTemplate.pptx): the current licence's folder.
        /// </summary>
        public static string ProteusTemplatePath
        {
            get { return Program.GetLicenseFolderPath(); }
        }

        public static bool ExcelTemplateExists()
        {
            return File.Exists(Path.Combine(ProteusTemplatePath, "ProteusExcelTemplate.xls"));
        }

        /// <summary>
        /// Paper of the default printer, A4 when there is none.
        /// </summary>
        public static PaperKind GetDefaultPaperKind()
        {
            try
            {
                return new PrinterSettings().DefaultPageSettings.PaperSize.Kind;
            }
            catch
            {
                return PaperKind.A4;
            }
        }

        #region Opening workspaces and data containers
        private void OpenFileDialog()
        {
            using (OpenFileDialog wDialog = new OpenFileDialog { Filter = "Proteus Workspace or Data Container (*.proteus;*.proteusdata)|*.proteus;*.proteusdata" })
                if (wDialog.ShowDialog(this) == DialogResult.OK) OpenFile(wDialog.FileName);
        }

        /// <summary>
        /// Opens a workspace file (Workspaces\*.proteus of a repository) or a data container (*.proteusdata).
        /// </summary>
        public MainForm OpenFile(string pPath)
        {
            try
            {
                if (Path.GetExtension(pPath).ToLower() == ".proteusdata")
                    return ShowMainForm(new MainForm(pPath));
                return OpenWorkspaceFile(pPath);
            }
            catch (Exception wEx)
            {
                ShowException(wEx);
                return null;
            }
        }

        /// <summary>
        /// Logs in to the repository of the given workspace file (the folder above its Workspaces
        /// folder), or to the last used repository, and opens the chosen workspace.
        /// </summary>
        private MainForm OpenWorkspaceFile(string pPath)
        {
            FileStorageProvider wStorage = new FileStorageProvider();
            if (pPath != null) wStorage.Connect(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(pPath))));
            using (LoginForm wLogin = new LoginForm(wStorage, false) { AllowCreateNewRepository = true, AllowOfflineData = true })
            {
                if (pPath != null) wLogin.SetWorkspace(Path.GetFileNameWithoutExtension(pPath));
                if (wLogin.ShowDialog(this) != DialogResult.OK || wLogin.Workspace == null) return null;
                return ShowMainForm(new MainForm(wLogin.Workspace, wLogin.UserName));
            }
        }

        /// <summary>
        /// Opens the workspace of the current repository that has the given caption, shows the
        /// given tool and applies the filter (used by code extensions through Program.OpenWorkspace).
        /// </summary>
        public void OpenWorkspace(string pCaption, string pFocusedTool, string pFilter)
        {
            WorkspaceItem wItem = Repository.Current.Storage.GetWorkspaceList().FirstOrDefault(w => w.Name == pCaption);
            if (wItem == null) throw new ArgumentException("No workspace named " + pCaption);
            Workspace wWorkspace = Repository.Current.Storage.LoadWorkspace(wItem);
            Repository.Current.LoadedWorkspaces.Add(wWorkspace);
            MainForm wMainForm = ShowMainForm(new MainForm(wWorkspace, CurrentMainForm == null ? null : CurrentMainForm.Login));
            wMainForm.ShowTool(pFocusedTool, pFilter);
        }

        private MainForm ShowMainForm(MainForm pMainForm)
        {
            pMainForm.MdiParent = this;
            // Mono takes a closed child's merged menus off the bar only when no MDI child is left (the hidden log window is one).
            pMainForm.FormClosed += (s, e) => ToolStripManager.RevertMerge(MainMenuStrip, pMainForm.MainMenuStrip);
            pMainForm.WindowState = FormWindowState.Maximized;
            pMainForm.Show();
            return pMainForm;
        }
        #endregion

        private void ShowLog()
        {
            if (gLogForm == null || gLogForm.IsDisposed) gLogForm = new LogForm(this);
            gLogForm.Show();
            gLogForm.Activate();
        }

        private void ShowExpressionTester()
        {
            if (gExpressionTester == null || gExpressionTester.IsDisposed) gExpressionTester = new Editors.ExpressionTester();
            gExpressionTester.Show(this);
        }

        #region Wait screen and progress form
        public void ShowSmallWaitScreen(string pText)
        {
            HideSmallWaitScreen();
            gSmallWaitScreen = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, ControlBox = false, Size = new Size(300, 80), Text = Text };
            gSmallWaitScreen.Controls.Add(new Label { Text = pText + "...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            gSmallWaitScreen.Show(this);
            gSmallWaitScreen.Refresh();
        }

        public void HideSmallWaitScreen()
        {
            if (gSmallWaitScreen != null) gSmallWaitScreen.Close();
            gSmallWaitScreen = null;
        }

        public void ShowProgressForm(string pCaption)
        {
            CloseProgressForm();
            gProgressForm = new Form { Text = pCaption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, ControlBox = false, ClientSize = new Size(400, 110) };
            gProgressLabel = new Label { Location = new Point(10, 10), Size = new Size(380, 40) };
            gProgressBar = new ProgressBar { Location = new Point(10, 50), Size = new Size(380, 20), Maximum = 1000 };
            Button wClose = new Button { Text = "Close", Location = new Point(315, 78), Enabled = false };
            wClose.Click += (s, e) => CloseProgressForm();
            gProgressForm.Controls.AddRange(new Control[] { gProgressLabel, gProgressBar, wClose });
            gProgressForm.Show(this);
        }

        /// <summary>
        /// Shows the progress (a fraction from 0 to 1; larger values count as done) and its text.
        /// When pDone is set the text stays until the user closes the form.
        /// </summary>
        public void SetProgress(double pProgress, string pText, bool pDone = false)
        {
            if (gProgressForm == null) return;
            gProgressBar.Value = (int)(Math.Max(0, Math.Min(1, pProgress)) * gProgressBar.Maximum);
            gProgressLabel.Text = pText;
            if (pDone)
            {
                gProgressForm.ControlBox = true;
                gProgressForm.Controls.OfType<Button>().First().Enabled = true;
            }
            gProgressForm.Refresh();
        }

        public void CloseProgressForm()
        {
            if (gProgressForm != null) gProgressForm.Close();
            gProgressForm = null;
        }
        #endregion

        #region Messages
        public static DialogResult MessageBox(string pText, string pCaption, MessageBoxButtons pButtons, MessageBoxIcon pIcon, MessageBoxDefaultButton pDefaultButton = MessageBoxDefaultButton.Button1)
        {
            return System.Windows.Forms.MessageBox.Show(Current, pText, pCaption, pButtons, pIcon, pDefaultButton);
        }

        public DialogResult ShowMessageBox(string pText, string pCaption, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
        {
            return ShowMessageBox(this, pText, pCaption, pButtons, pIcon);
        }

        public DialogResult ShowMessageBox(IWin32Window pOwner, string pText, string pCaption, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
        {
            return System.Windows.Forms.MessageBox.Show(pOwner, pText, pCaption, pButtons, pIcon);
        }

        public void ShowException(Exception pException)
        {
            Log.AddLogMessage(LogInfoType.Error, pException.Message, pException);
            ShowMessageBox(pException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
