using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRAVEBEX.Licensing.QafLicenseService;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Windows;
using Microsoft.Win32;
using Xunit;
using Xunit.Sdk;

[assembly: Proteus.Tests.Isolated]

namespace Proteus.Tests
{
    /// <summary>
    /// Each test starts from empty program settings (RegistrySettings, kept under the product name Proteus.Tests) and
    /// leaves the process as it found it: the windows it showed are disposed, Repository.Current and the program's
    /// licence token are cleared and the settings are put back as they were. A modal dialog that stays open for a minute
    /// (nothing answers it) is closed and fails the test, so that the run goes on.
    /// </summary>
    public sealed class IsolatedAttribute : BeforeAfterTestAttribute
    {
        List<Form> gForms;
        readonly Dictionary<string, Dictionary<string, object>> gSettings = new Dictionary<string, Dictionary<string, object>>();
        readonly Dictionary<Form, DateTime> gModals = new Dictionary<Form, DateTime>();
        Timer gWatchdog;
        Exception gHang;

        public override void Before(MethodInfo pTest)
        {
            gForms = Application.OpenForms.Cast<Form>().ToList();
            RegistrySettings.ProductName = "Proteus.Tests";
            gSettings.Clear();
            Read(RegistrySettings.RegistryKeyName);
            Registry.CurrentUser.DeleteSubKeyTree(RegistrySettings.RegistryKeyName, false);
            gModals.Clear();
            gHang = null;
            gWatchdog = new Timer { Interval = 1000 };
            gWatchdog.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    if (!gModals.ContainsKey(f)) gModals[f] = DateTime.Now;
                    else if (gModals[f] < DateTime.Now.AddMinutes(-1)) { gHang = new TimeoutException(f.GetType().Name + " '" + f.Text + "' was left unanswered"); f.Close(); }
            };
            gWatchdog.Start();
        }

        public override void After(MethodInfo pTest)
        {
            gWatchdog.Dispose();
            foreach (Form vForm in Application.OpenForms.Cast<Form>().Except(gForms).ToList()) vForm.Dispose();
            // What a test left undisposed is finalized now, while the display and GDI+ are there (Mono's ToolStripControlHost
            // disposes its control when finalized, which fails once the process is closing them).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Repository.Current = null;
            TestSupport.SetLicense(null);
            RegistrySettings.ProductName = "Proteus.Tests";
            Registry.CurrentUser.DeleteSubKeyTree(RegistrySettings.RegistryKeyName, false);
            foreach (var vKey in gSettings)
                using (RegistryKey vRegistryKey = Registry.CurrentUser.CreateSubKey(vKey.Key))
                    foreach (var vValue in vKey.Value) vRegistryKey.SetValue(vValue.Key, vValue.Value);
            if (gHang != null) throw gHang;
        }

        /// <summary>The values of a key and of its subkeys, by key.</summary>
        void Read(string pKey)
        {
            using (RegistryKey vKey = Registry.CurrentUser.OpenSubKey(pKey))
            {
                if (vKey == null) return;
                gSettings[pKey] = vKey.GetValueNames().ToDictionary(n => n, n => vKey.GetValue(n));
                foreach (string vSubKey in vKey.GetSubKeyNames()) Read(pKey + "\\" + vSubKey);
            }
        }
    }

    /// <summary>
    /// Answers dialogs from a timer, which ticks in the message loop of a modal dialog (or of DoEvents): pAnswer gets the
    /// first visible T that was not visible when the answerer started and that pWhich accepts, a modal one first (with
    /// pEvery: each such form). A failure in pAnswer closes the form and is thrown again by Dispose.
    /// </summary>
    public sealed class Answerer<T> : IDisposable where T : Form
    {
        readonly Timer gTimer = new Timer { Interval = 50 };
        Exception gError;

        public Answerer(Action<T> pAnswer, Func<T, bool> pWhich = null, bool pEvery = false)
        {
            List<Form> vSeen = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
            gTimer.Tick += (s, e) =>
            {
                vSeen.RemoveAll(f => !f.Visible); // shown again, it is new
                T vForm = Application.OpenForms.OfType<T>().Where(f => f.Visible && !vSeen.Contains(f) && (pWhich == null || pWhich(f))).OrderBy(f => !f.Modal).FirstOrDefault();
                if (vForm == null) return;
                if (!pEvery) gTimer.Stop();
                vSeen.Add(vForm);
                try { pAnswer(vForm); }
                catch (Exception ex) { gError = ex; vForm.Close(); }
            };
            gTimer.Start();
        }

        public void Dispose()
        {
            gTimer.Dispose();
            if (gError != null) throw gError;
        }
    }

    /// <summary>Reflection and control-tree helpers of the tests.</summary>
    public static class TestSupport
    {
        /// <summary>The program's main window, which owns wait screens and message boxes: the open one, or a new (hidden) one.</summary>
        public static frmMain MainWindow()
        {
            return frmMain.Current == null || frmMain.Current.IsDisposed ? new frmMain(null) : frmMain.Current;
        }

        /// <summary>Program is internal to Proteus.exe: its members are reached by name (a property, or the method taking pArgs).</summary>
        public static object Program(string pName, params object[] pArgs)
        {
            Type vProgram = typeof(frmMain).Assembly.GetType("Proteus.Program");
            PropertyInfo vProperty = vProgram.GetProperty(pName);
            if (vProperty != null) return vProperty.GetValue(null);
            return vProgram.GetMethods().Single(m => m.Name == pName && m.GetParameters().Length == pArgs.Length).Invoke(null, pArgs);
        }

        /// <summary>The licence token the program holds after validation (Program.License).</summary>
        public static void SetLicense(LicenseToken pToken)
        {
            typeof(frmMain).Assembly.GetType("Proteus.Program").GetProperty("License").SetValue(null, pToken);
        }

        /// <summary>A field of pObject's type or of a base type, public or not.</summary>
        public static T Field<T>(object pObject, string pName)
        {
            for (Type t = pObject.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(pName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(pObject);
            }
            throw new MissingFieldException(pName);
        }

        /// <summary>Calls an instance method of pTarget, public or not.</summary>
        public static object Call(object pTarget, string pMethod, params object[] pArgs)
        {
            return pTarget.GetType().GetMethod(pMethod, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pTarget, pArgs);
        }

        /// <summary>The controls below pControl, depth first.</summary>
        public static IEnumerable<Control> Descendants(Control pControl)
        {
            return pControl.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }

    /// <summary>
    /// Tests on a repository in a new temporary folder, whose data sources read the tables the tests write as XML files
    /// (with schema) or into an SQLite file read through ODBC. The folder goes with the test.
    /// </summary>
    public abstract class RepositoryTests : IDisposable
    {
        protected static readonly DateTime D = new DateTime(2024, 1, 1); // a Monday
        protected readonly string gFolder = Path.Combine(Path.GetTempPath(), "ptests-" + Guid.NewGuid().ToString("N"));
        protected FileStorageProvider gStorage;
        protected Repository gRepository;
        protected Workspace gWorkspace;

        public virtual void Dispose()
        {
            try { Directory.Delete(gFolder, true); } catch { }
        }

        /// <summary>An empty repository in the folder's Repository folder, loaded as Repository.Current.</summary>
        protected Repository NewRepository()
        {
            gStorage = new FileStorageProvider();
            gStorage.Create(Path.Combine(gFolder, "Repository"));
            return gRepository = gStorage.LoadRepository(false);
        }

        protected static DataTable NewTable(string pName, params object[] pColumnsAndTypes)
        {
            DataTable lTable = new DataTable(pName);
            for (int i = 0; i < pColumnsAndTypes.Length; i += 2)
                lTable.Columns.Add((string)pColumnsAndTypes[i], (Type)pColumnsAndTypes[i + 1]);
            return lTable;
        }

        /// <summary>pTable as an XML file (with schema) behind the XML connection "con" + its name and the data source "ds" + its name.</summary>
        protected void AddXmlSource(DataTable pTable)
        {
            string lFile = Path.Combine(gFolder, pTable.TableName + ".xml");
            DataSet lSet = new DataSet("Data");
            lSet.Tables.Add(pTable);
            lSet.WriteXml(lFile, XmlWriteMode.WriteSchema);
            gRepository.Connections.Add(new XmlDataConnection { EntityID = "con" + pTable.TableName, ConnectionString = new Uri(lFile).AbsoluteUri });
            gRepository.DataSources.Add(new XmlDataSource { EntityID = "ds" + pTable.TableName, DataConnectionID = "con" + pTable.TableName });
        }

        /// <summary>
        /// The SQLite file plan.db behind the ODBC connection conSql, holding pTables, each read by an SQL data source
        /// "ds" + its name that may update pUpdatableFields.
        /// </summary>
        protected OdbcDataConnection AddSqlSources(IEnumerable<DataTable> pTables, params string[] pUpdatableFields)
        {
            OdbcDataConnection lConnection = new OdbcDataConnection { EntityID = "conSql", ConnectionString = "Driver=SQLite3;Database=" + Path.Combine(gFolder, "plan.db") };
            gRepository.Connections.Add(lConnection);
            foreach (DataTable lTable in pTables)
            {
                lConnection.Execute(string.Format("CREATE TABLE {0} ({1})", lTable.TableName,
                    string.Join(", ", lTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName + (c.DataType == typeof(DateTime) ? " datetime" : c.DataType == typeof(double) ? " double" : " varchar(50)")))));
                foreach (DataRow lRow in lTable.Rows)
                    lConnection.Execute(string.Format("INSERT INTO {0} VALUES ({1})", lTable.TableName,
                        string.Join(", ", lRow.ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString("\\'yyyy-MM-dd HH:mm:ss\\'") : v is double ? v.ToString() : "'" + v + "'"))));
                gRepository.DataSources.Add(new SqlDataSource { EntityID = "ds" + lTable.TableName, DataConnectionID = "conSql", Sql = "SELECT * FROM " + lTable.TableName,
                    UpdateBaseTable = lTable.TableName, UpdatableFields = pUpdatableFields.ToList() });
            }
            return lConnection;
        }

        /// <summary>The workspace "Plan": weekends off, 8 working hours a day.</summary>
        protected Workspace NewWorkspace()
        {
            return gWorkspace = new Workspace { Title = "Plan", DefaultNonWorkingDays = "6,7", WorkHrsPerDay = 8 };
        }

        /// <summary>The workspace's data sets loaded from the repository for the user "user", as the workspace window loads them.</summary>
        protected MainDataSet Load(Workspace pWorkspace)
        {
            MainDataSet lData = new MainDataSet(pWorkspace);
            Assert.True(lData.InitDataAndEngine(true, gRepository.Connections, gRepository.DataSources, gRepository.AccessControl, "user"));
            return lData;
        }

        protected static PDSTable Table(MainDataSet pData, string pName) { return pData.PDSTableList.GetPDSTableByName(pName); }

        protected static PDSTableRow Row(MainDataSet pData, string pTable, string pID) { return (PDSTableRow)Table(pData, pTable).Rows.Find(pID); }
    }
}
