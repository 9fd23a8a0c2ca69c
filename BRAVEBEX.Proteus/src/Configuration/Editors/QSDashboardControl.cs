/*
 * Hosts a dashboard viewer under a toolbar for editing the layout and reloading data, and saves
 * and restores the layout as XML text. The Dashboard property swaps in a new dashboard, disposing
 * the old one, and watches its data source collection so that row changes in added DataTable
 * sources restart a debounce timer; when that timer fires and the Auto box is checked, the viewer
 * reloads its data. Editing works on an XML round-trip copy shown in a modal designer, and a copy
 * of the saved result replaces the displayed dashboard.
 */
using DevExpress.DashboardCommon;
using DevExpress.DashboardWin;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraEditors;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Configuration.Editors {
    public partial class QSDashboardControl : XtraUserControl {

        /// <summary>
        /// Each time the control becomes visible while the viewer is still disabled, a new one-shot
        /// 5000 ms timer is started that enables the viewer on its first tick.
        /// </summary>
        public QSDashboardControl() {
            InitializeComponent();
            cDashboardViewer.Enabled = false;
            this.VisibleChanged += (s, e) => {
                if (this.Visible && !cDashboardViewer.Enabled) {
                    System.Windows.Forms.Timer vTimer = new System.Windows.Forms.Timer();
                    vTimer.Tick += (s1, e1) => {
                        vTimer.Stop();                        
                        cDashboardViewer.Enabled = true;
                    };
                    vTimer.Interval = 5000;
                    vTimer.Start();
                }
            };
            gReloadDataTimer.Tick += (ReloadDataTimer_Tick);
        }

        protected bool AutoReloadData {
            get; set;
        }

        /// <summary>
        /// Stops the timer first so it fires only once per debounce window; data reloads only when
        /// the Auto check box has set AutoReloadData.
        /// </summary>
        private void ReloadDataTimer_Tick(object sender, EventArgs e) {
            gReloadDataTimer.Stop();
            if (cDashboardViewer != null) {
                if (AutoReloadData) {
                    cDashboardViewer.ReloadData();
                }
            }
        }

        public DataSet DataSet { get; set; }

        public bool EditButtonVisibility {
            get {
                return cBtnEdit.Visible;
            }
            set {
                cBtnEdit.Visible = value;
            }
        }

        public Dashboard Dashboard {
            get {
                return cDashboardViewer.Dashboard;
            }
            set {
                // Assigning the instance already shown does nothing. Otherwise the old dashboard
                // is unhooked and disposed before the new one is shown, so the control owns
                // whatever dashboard it displays; assigning null disposes the current one and
                // leaves the viewer empty.
                if (value != this.Dashboard) {
                    if (cDashboardViewer.Dashboard != null)
                        cDashboardViewer.Dashboard.DataSourceCollectionChanged -= Dashboard_DataSourceCollectionChanged;
                    DisposeDashboard();
                    cDashboardViewer.Dashboard = value;
                    if (cDashboardViewer.Dashboard != null)
                        cDashboardViewer.Dashboard.DataSourceCollectionChanged += Dashboard_DataSourceCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Each row change in an added DataTable source restarts the 2000 ms timer, so a burst of
        /// edits yields one reload two seconds after the last change. These row handlers are never
        /// removed.
        /// </summary>
        private void Dashboard_DataSourceCollectionChanged(object sender, DevExpress.DataAccess.NotifyingCollectionChangedEventArgs<IDashboardDataSource> e) {
            foreach (IDashboardDataSource item in e.AddedItems) {
                if (item.Data is DataTable) {
                    ((DataTable)item.Data).RowChanged += (pTable,pRowChangedEventArgs)=> {
                        gReloadDataTimer.Stop();
                        gReloadDataTimer.Interval = 2000;
                        gReloadDataTimer.Start();                        
                    };
                }
            }
        }

        public List<string> TableNames { get; set; }

        /// <summary>
        /// Disposes whichever dashboard the viewer currently shows; the Dashboard setter calls this
        /// before assigning the replacement.
        /// </summary>
        private void DisposeDashboard() {
            Dashboard dashboard = this.Dashboard;
            if(dashboard != null)
                dashboard.Dispose();
        }

        /// <summary>
        /// The copy is rebuilt from XML, then Data is carried over by reference for every source
        /// whose SqlDataProvider is null. Sources are matched by index, so the loaded copy must
        /// keep the original's source order.
        /// </summary>
        private static Dashboard CreateCopy(Dashboard pDashboard) {
            using(Stream stream = new MemoryStream()) {
                pDashboard.SaveToXml(stream);
                stream.Seek(0, SeekOrigin.Begin);
                var vDashboard = new Dashboard();
                vDashboard.LoadFromXml(stream);
                for(int i=0;i<pDashboard.DataSources.Count;i++) {
                    if (pDashboard.DataSources[i].SqlDataProvider == null)
                        vDashboard.DataSources[i].Data = pDashboard.DataSources[i].Data;
                }
                return vDashboard;
            }
        }

        /// <summary>
        /// Returns the current dashboard's XML, Base64-compressed when asked. Any failure,
        /// including a null Dashboard, is logged and yields an empty string.
        /// </summary>
        public string GetLayout(bool pUseCompression) {
            string vLayoutXML = "";
            System.IO.MemoryStream vMS = new System.IO.MemoryStream();
            try {
                Dashboard.SaveToXml(vMS);
                vMS.Seek(0, SeekOrigin.Begin);
                System.IO.StreamReader vReader = new System.IO.StreamReader(vMS);
                string vResult = vReader.ReadToEnd();
                vMS.Close();
                if (pUseCompression)
                    vResult = Base64Compressor.Compress(vResult);
                vLayoutXML = vResult;
            } catch (Exception e) {
                Log.AddLogMessage(LogInfoType.Error, "Error in QSDashboardControl.GetLayout().  Message: " + GeneralUtil.GetCustomExceptionMessage(e));
                vLayoutXML = "";
            }
            return vLayoutXML;
        }

        /// <summary>
        /// Returns false for null or empty input or when loading throws. The XML is loaded into the
        /// viewer's existing Dashboard object, so the Dashboard setter and its event hooks do not
        /// run.
        /// </summary>
        public bool SetLayout(string pLayoutXML, bool pUseCompression) {
            bool vRetVal = false;
            if (!string.IsNullOrEmpty(pLayoutXML)) {
                string vPreparedLayoutXML = pLayoutXML;
                if (pUseCompression)
                    vPreparedLayoutXML = Base64Compressor.Decompress(vPreparedLayoutXML);
                MemoryStream vMS = new MemoryStream();
                StreamWriter vWriter = new StreamWriter(vMS, Encoding.UTF8);
                vWriter.Write(vPreparedLayoutXML);
                vWriter.Flush();
                vMS.Position = 0;
                try {
                    cDashboardViewer.DataSourceOptions.ObjectDataSourceLoadingBehavior = DevExpress.DataAccess.DocumentLoadingBehavior.LoadAndMigrate;
                    cDashboardViewer.Dashboard.LoadFromXml(vMS);
                    vRetVal = true;
                } catch (Exception e) {
                    Log.AddLogMessage(LogInfoType.Error, "Error in QSDashboardControl.SetLayout()", e);
                } finally {
                    vMS.Close();
                }
            }
            return vRetVal;
        }

        private void QSDashboardControl_Load(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// The designer edits a copy, so closing it without saving leaves the shown dashboard
        /// untouched. On save, a further copy goes through the Dashboard setter, which disposes the
        /// old dashboard and hooks the new one.
        /// </summary>
        private void cBtnEdit_Click(object sender, EventArgs e) {
            // Open the designer
            if (Dashboard == null)
                return;
            Dashboard vClone = CreateCopy(Dashboard);
            QSDashboardDesign vDesigner = new QSDashboardDesign();
            vDesigner.Dashboard = vClone;
            vDesigner.ShowDialog();
            // If save was pressed then close this dashbord, and display the new dashboard
            if (vDesigner.SaveDashboard) {
                this.Dashboard = CreateCopy(vDesigner.Dashboard);
            }
        }

        /// <summary>
        /// Double-clicking the viewer behaves exactly like the edit button.
        /// </summary>
        private void cDashboardViewer_DoubleClick(object sender, EventArgs e) {
            cBtnEdit_Click(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Only MS SQL connections are handled: a repository connection with the same name fills in
        /// the parameters, and any other case leaves them unchanged.
        /// </summary>
        private void cDashboardViewer_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e) {
            MsSqlConnectionParameters vMsSqlConnectionParameters = e.ConnectionParameters as MsSqlConnectionParameters;
            if (vMsSqlConnectionParameters != null) {
                SqlDataConnectionBase vSqlDataConnection = Repository.Current.Connections.Find(e.ConnectionName) as SqlDataConnectionBase;
                if (vSqlDataConnection != null) {
                    vSqlDataConnection.SetDashboardDataConnParameters(vMsSqlConnectionParameters);
                }
            }
        }

        /// <summary>
        /// Only the flag changes here; the timer tick reads it when it fires.
        /// </summary>
        private void cAutoReloadData_CheckedChanged(object sender, EventArgs e) {
            AutoReloadData = cAutoReloadData.Checked;
        }

        /// <summary>
        /// Stopping the timer first cancels any pending auto reload, so one manual click gives one
        /// reload; errors are shown in a message box.
        /// </summary>
        private void cReloadButton_Click(object sender, EventArgs e) {
            try {
                gReloadDataTimer.Stop();
                if (cDashboardViewer != null) {
                    cDashboardViewer.ReloadData();
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
