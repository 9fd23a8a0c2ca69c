/*
 * Tests the repository core: logging in through the login form, saving and reloading a repository
 * folder, upgrading an old-format folder, reading rows through XML and ODBC sources, access
 * control, expression evaluation and compiled code extensions, credential encryption, and grid row
 * helpers. Most tests begin with NewRepository and the shared gStorage folder. Several save
 * through that provider and read back through a fresh FileStorageProvider, so their assertions
 * check what was written to disk. Registry values are written before the login form opens, because
 * the form's selected folder, user and workspace follow them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Windows;
using Xunit;
using static Proteus.Tests.TestSupport;
using AccessFlags = BRAVEBEX.Proteus.Configuration.Security.AccessFlags;

namespace Proteus.Tests
{
    public class ProteusTests : RepositoryTests
    {
        /// <summary>
        /// The registry values stand for a previous session: the stored folder, a remembered user
        /// with password, and a last workspace, which makes the form open on Alpha. Choosing Beta
        /// and pressing OK loads it into the current repository and records it as the folder's last
        /// workspace.
        /// </summary>
        [Fact]
        public void LoginFormLogsInToARepositoryFolderAndLoadsTheWorkspace()
        {
            Repository vRepository = NewRepository();
            vRepository.AccessControl.Users.Add(new User { Login = "anna", Password = "secret", LastName = "Smith" });
            // A <CR> marker in a saved description is shown as a line break, as the description
            // check below confirms.
            gStorage.SaveWorkspace(new Workspace { Title = "Alpha", Description = "First<CR>line" }, null);
            gStorage.SaveWorkspace(new Workspace { Title = "Beta" }, null);
            gStorage.SaveRepository(vRepository);
            RegistrySettings.SetValue("FileStorageLocation", gStorage.RepositoryFolder);
            RegistrySettings.SetValue("RememberPassword", true);
            RegistrySettings.SetValue("LastUsername", "anna");
            RegistrySettings.SetEncryptedStringValue("LastPassword", "secret");
            RegistrySettings.SetValue("LastConfiguration_" + gStorage.RepositoryFolder, "Alpha");

            using (LoginForm vForm = new LoginForm(new FileStorageProvider(), false))
            {
                vForm.Show();
                // The form lists the saved workspaces by name, in the order checked here.
                Assert.Equal(new[] { "Alpha", "Beta" }, vForm.Workspaces.Select(v => v.Name));
                Assert.Equal("Alpha", vForm.SelectedWorkspace.Name);
                Control vDescription = Field<Control>(vForm, "cWorkspaceDescription");
                Assert.Equal("First\r\nline", vDescription.Text);
                vForm.SetSelectedWorkspaceByName("Beta");
                Field<Button>(vForm, "cOKButton").PerformClick();
                Assert.Equal("Beta", vForm.Workspace.Title);
                // A workspace loaded through the form joins the current repository's loaded
                // workspaces.
                Assert.Contains(vForm.Workspace, Repository.Current.LoadedWorkspaces);
                Assert.Equal("Beta", RegistrySettings.GetStringValue("LastConfiguration_" + gStorage.RepositoryFolder));
            }
        }

        [Fact]
        public void FileStorageProviderSavesAndReloadsTheRepository()
        {
            Repository vRepository = NewRepository();
            // The connection string is relative, so it must survive the save and reload unchanged.
            vRepository.Connections.Add(new XmlDataConnection { EntityID = "Rows", ConnectionString = @".\rows.xml" });
            vRepository.DataSources.Add(new XmlDataSource { EntityID = "Rows", DataConnectionID = "Rows" });
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "Answer", ValueExpression = "6*7" });
            gStorage.SaveRepository(vRepository);
            gStorage.SaveWorkspace(new Workspace { Title = "Plan" }, null);

            FileStorageProvider vStorage2 = new FileStorageProvider();
            // Connect succeeds for a folder holding a saved repository and fails for a folder that
            // does not exist, as the last assertion shows.
            Assert.True(vStorage2.Connect(gStorage.RepositoryFolder));
            Repository vReloaded = vStorage2.LoadRepository(false);
            // LoadRepository also makes the loaded repository the current one.
            Assert.Same(vReloaded, Repository.Current);
            // Connections and sources keep their concrete types through the save and reload.
            Assert.IsType<XmlDataConnection>(vReloaded.Connections.Find("Rows"));
            Assert.IsType<XmlDataSource>(vReloaded.DataSources.Find("Rows"));
            Assert.Equal("6*7", vReloaded.Expressions["Answer"].ValueExpression);
            Workspace vWorkspace = vStorage2.LoadWorkspace(vStorage2.GetWorkspaceList().Single());
            Assert.Equal("Plan", vWorkspace.Title);
            // After loading, the data set collection points back to its owning workspace.
            Assert.Same(vWorkspace, vWorkspace.DataSets.Workspace);
            Assert.False(new FileStorageProvider().Connect(Path.Combine(gFolder, "None")));
        }

        [Fact]
        public void UpgradersBringARepositoryOfVersion10ToTheCurrentVersion()
        {
            // Builds a version 1.0 folder by hand. It holds a data source with an Sql element, a
            // connection whose string carries an encrypted user and password after § marks, a
            // workspace with an untyped calculated column and a shadow item, and a security file
            // with two groups.
            string vFolder = Path.Combine(gFolder, "Old");
            Directory.CreateDirectory(Path.Combine(vFolder, "Workspaces"));
            Directory.CreateDirectory(Path.Combine(vFolder, "DataSources"));
            Directory.CreateDirectory(Path.Combine(vFolder, "Connections"));
            File.WriteAllText(Path.Combine(vFolder, "DataSources", "Q.proteusdatasource"), "<DataSource EntityID=\"Q\"><Sql>select 1</Sql></DataSource>");
            File.WriteAllText(Path.Combine(vFolder, "Connections", "C.proteussqlconnection"),
                "<SqlDataConnection EntityID=\"C\" ConnectionString=\"Server=x§" + Encryption.Encrypt("sa") + "§" + Encryption.Encrypt("pw") + "\" />");
            File.WriteAllText(Path.Combine(vFolder, "Workspaces", "Old.proteus"), "<Workspace><Title>Old</Title><DataSets><ProteusDataSet><CalculatedColumns>" +
                "<CalculatedColumn FieldName=\"X\" Expression=\"1\" /></CalculatedColumns><ShadowDataItems><ShadowDataItem /></ShadowDataItems></ProteusDataSet></DataSets></Workspace>");
            File.WriteAllText(Path.Combine(vFolder, "Repository.proteussecurity"), "<AccessControl SecurityModel=\"Proteus\"><Users /><Groups>" +
                "<Group><Name>G1</Name><Access>ReadOnly</Access></Group><Group><Name>G2</Name><Access>DataAdmin</Access></Group></Groups><Members /></AccessControl>");

            FileStorageProvider vStorage = new FileStorageProvider();
            Assert.True(vStorage.Connect(vFolder));
            // The folder is read as version 1.0 and is not a valid current version before loading.
            Assert.Equal(new Version(1, 0), vStorage.GetStorageVersion());
            Assert.False(vStorage.IsValidRepositoryVersion());
            // Loading with true brings the stored version up to 1.5.
            Repository vRepository = vStorage.LoadRepository(true);
            Assert.Equal(new Version(1, 5), vStorage.GetStorageVersion());
            // The generic DataSource element becomes an SqlDataSource that keeps its SQL text.
            Assert.Equal("select 1", ((SqlDataSource)vRepository.DataSources.Find("Q")).Sql);
            // The password is decrypted out of the § parts of the old connection string.
            Assert.Equal("pw", vRepository.Connections.Find("C").Password);
            Workspace vWorkspace = vStorage.LoadWorkspace(vStorage.GetWorkspaceList().Single());
            Assert.Equal("9BB8988898988898B8", vWorkspace.ExpirationCode);
            // A calculated column with no type is given Decimal.
            Assert.Equal(ColumnDataType.Decimal, vWorkspace.DataSets[0].CalculatedColumns[0].DataType);
            // The shadow item is granted update rights for both groups from the security file,
            // joined with a comma.
            Assert.Equal("G1,G2", vWorkspace.DataSets[0].ShadowDataItems[0].RolesThatCanUpdate);
        }

        [Fact]
        public void XmlDataSourceLoadsItsRowsFromAFile()
        {
            Repository vRepository = NewRepository();
            File.WriteAllText(Path.Combine(gStorage.RepositoryFolder, "rows.xml"), "<Rows><Row><Name>A</Name></Row><Row><Name>B</Name></Row></Rows>");
            // The connection string is a file URI built from the full path of the file written
            // above.
            vRepository.Connections.Add(new XmlDataConnection { EntityID = "File", ConnectionString = new Uri(Path.Combine(gStorage.RepositoryFolder, "rows.xml")).AbsoluteUri });
            vRepository.DataSources.Add(new XmlDataSource { EntityID = "Rows", DataConnectionID = "File" });
            System.Data.DataTable vTable = vRepository.DataSources.Find("Rows").GetDataTable();
            // Each Row element becomes a table row with a Name column.
            Assert.Equal(new[] { "A", "B" }, vTable.Rows.Cast<System.Data.DataRow>().Select(v => (string)v["Name"]));
        }

        [Fact]
        public void TheExecuteActionDialogListsTheRowsTheActionRunsOn()
        {
            NewRepository();
            System.Data.DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Start", typeof(DateTime), "Finish", typeof(DateTime));
            vTasks.Rows.Add("T1", "Design", D, D.AddDays(9));
            vTasks.Rows.Add("T2", "Build", D.AddDays(14), D.AddDays(25));
            vTasks.Rows.Add("T3", "Test", D.AddDays(10), D.AddDays(11));
            AddXmlSource(vTasks);
            NewWorkspace().DataSets.Add(new ProteusDataSet { Index = 0, Caption = "Tasks", DataSourceID = "dsTasks", ColumnUniqueID = "ID", ColumnDescription = "Name", ColumnStart = "Start", ColumnFinish = "Finish" });
            BRAVEBEX.Proteus.Data.Data.MainDataSet vData = Load(gWorkspace);
            // The action's filter excludes T1, leaving T2 and T3 for the dialog.
            var vAction = new BRAVEBEX.Proteus.Configuration.Action.PublishGridActionData { EntityID = "g1", ActiveFilter = "[ID] <> 'T1'" };

            // The dialog's grid is given only its rows as data source: it shows them.
            using (var vDialog = new Proteus.Actions.DialogExecuteAction(vAction, vData.ActiveFilterStrings, gRepository.Connections, Table(vData, "Tasks"), false, ""))
            {
                vDialog.Show();
                // DoEvents lets the shown dialog finish binding its grid before its rows are read.
                Application.DoEvents();
                DataGridView vTable = Descendants(vDialog).OfType<DataGridView>().Single();
                // The grid's first column holds the task IDs.
                Assert.Equal(new object[] { "T2", "T3" }, Enumerable.Range(0, vTable.RowCount).Select(r => vTable[0, r].Value));
            }
        }

        [Fact]
        public void AGridFilteredOnItsSelectedRowsShowsThoseRowsWhenSorted()
        {
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string));
            vTasks.Rows.Add("T1", "Design");
            vTasks.Rows.Add("T2", "Build");
            vTasks.Rows.Add("T3", "Test");
            using (QSGridUserControl vGrid = new QSGridUserControl(new ImageList(), null, "<NONE>", null, null))
            {
                vGrid.SetDataSource(vTasks, true);
                vGrid.GridView.OptionsSelection.MultiSelect = true;
                vGrid.GridView.Columns["Name"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                // Selects T1 and T3 by ID. The last argument limits the grid to the selected rows,
                // which then appear sorted by Name, Design before Test.
                Assert.True(vGrid.SelectRowsFromValueList("ID", "T1,T3", ",", true));
                // Visible indexes are mapped to row handles because sorting reorders the rows.
                Assert.Equal(new object[] { "Design", "Test" }, Enumerable.Range(0, vGrid.GridView.RowCount).Select(i => vGrid.GridView.GetRowCellValue(vGrid.GridView.GetVisibleRowHandle(i), "Name")));
            }
        }

        [Fact]
        public void GridRowMethodsWorkOnTheRowsTheGridShows()
        {
            DataTable vTasks = NewTable("Tasks", "ID", typeof(string), "Name", typeof(string), "Finish", typeof(DateTime));
            using (QSGridUserControl vGrid = new QSGridUserControl(new ImageList(), null, "<NONE>", null, null))
            {
                vGrid.SetDataSource(vTasks, true);
                // On an empty grid MoveRowDown returns -1.
                Assert.Equal(-1, vGrid.MoveRowDown("Name"));

                vTasks.Rows.Add("T1", "Design", D);
                vTasks.Rows.Add("T2", "Build", D);
                vTasks.Rows.Add("T3", "Test", D);
                vGrid.GridView.ActiveFilterString = "[ID] <> 'T1'";
                // Only rows left visible by the filter are affected, so T2 and T3 end up with the
                // Name Copy and T1 does not.
                vGrid.CloneGridRowValues("ID", "Name", new object[] { "Copy" });
                Assert.Equal(new[] { "T2", "T3" }, vTasks.Select("Name = 'Copy'").Select(v => (string)v["ID"]));

                // The schema numbers the columns as the CSV export writes them: visible ones only.
                vGrid.GridView.Columns["Name"].Visible = false;
                Directory.CreateDirectory(gFolder);
                // The export writes the CSV plus a Schema.ini into the same folder.
                Assert.True(vGrid.ExportToCsvWithSchemaINI(gFolder, "out.csv", false));
                Assert.StartsWith("ID,Finish", File.ReadAllText(Path.Combine(gFolder, "out.csv")));
                // Schema columns are numbered from 1 over the visible columns only, so with Name
                // hidden, Finish is Col2 and has the Date type.
                Assert.EndsWith("\r\nCol1=ID Text\r\nCol2=Finish Date", File.ReadAllText(Path.Combine(gFolder, "Schema.ini")));
            }
        }

        [Fact]
        public void OdbcDataConnectionReadsThroughUnixOdbc()
        {
            Repository vRepository = NewRepository();
            OdbcDataConnection vConnection = new OdbcDataConnection { EntityID = "Lite", ConnectionString = "Driver=SQLite3;Database=" + Path.Combine(gStorage.RepositoryFolder, "tasks.db") };
            vRepository.Connections.Add(vConnection);
            // <NEWSQL> separates statements within one Execute call. The three here create the
            // table and fill it.
            vConnection.Execute("create table Task(Id integer, Name text)<NEWSQL>insert into Task values (1, 'Dig')<NEWSQL>insert into Task values (2, 'Build')");
            vRepository.DataSources.Add(new SqlDataSource { EntityID = "Tasks", DataConnectionID = "Lite", Sql = "select * from Task order by Id" });
            // Ordering by Id makes row 1 the second insert.
            Assert.Equal("Build", vRepository.DataSources.Find("Tasks").GetDataTable().Rows[1]["Name"]);
            Assert.Equal(2, Convert.ToInt32(vConnection.ExecuteScalar("select count(*) from Task")));
        }

        [Fact]
        public void AccessControlAuthenticatesAndGrantsRightsFromTheSecurityFiles()
        {
            Repository vRepository = NewRepository();
            AccessControl vAccess = vRepository.AccessControl;
            vAccess.Users.Add(new User { Login = "anna", Password = "secret" });
            vAccess.Users.Add(new User { Login = "bob", Password = "pw" });
            vAccess.Groups.Add(new Group { Name = "Admins", Access = AccessFlags.DataAdmin });
            vAccess.Groups.Add(new Group { Name = "Readers" });
            vAccess.Groups["Admins"].Members.Add(vAccess.Users["anna"]);
            vAccess.Groups["Readers"].Members.Add(vAccess.Users["bob"]);
            Workspace vSecret = new Workspace { Title = "Secret" };
            gStorage.SaveWorkspace(vSecret, null);
            gStorage.SaveWorkspace(new Workspace { Title = "Open" }, null);
            // Only the Admins group gets read-write access to Secret. Open has no entries, so any
            // logged-in user can see it.
            vRepository.WorkspaceRights[vSecret].GroupAccess.Add(new WorkspaceGroupAccess { Group = vAccess.Groups["Admins"], Access = WorkspaceAccess.ReadWrite });
            gStorage.SaveRepository(vRepository);

            FileStorageProvider vStorage2 = new FileStorageProvider();
            vStorage2.Connect(gStorage.RepositoryFolder);
            AccessControl vLoaded = vStorage2.LoadRepository(false).AccessControl;
            // A wrong password throws a plain Exception.
            Assert.Throws<Exception>(() => vLoaded.Authenticate("anna", "wrong"));
            vLoaded.Authenticate("bob", "pw");
            // Rights follow group membership, so the reader has no admin flag, no access to
            // Secret, and a workspace list without it.
            Assert.False(vLoaded.HasAccess(AccessFlags.DataAdmin));
            Assert.False(vLoaded.HasAccessToWorkspace("Secret"));
            Assert.Equal(new[] { "Open" }, vStorage2.GetWorkspaceList().Select(v => v.Name));
            vLoaded.Authenticate("anna", "secret");
            Assert.True(vLoaded.HasAccess(AccessFlags.DataAdmin));
            Assert.True(vLoaded.HasAccessToWorkspace("Secret", WorkspaceAccess.ReadWrite));
            // Once the admin is logged in, the list includes Secret as well.
            Assert.Equal(new[] { "Open", "Secret" }, vStorage2.GetWorkspaceList().Select(v => v.Name));
        }

        [Fact]
        public void RepositoryEvaluatesWithTheRegisteredHelpersAndReplacesFields()
        {
            Repository vRepository = NewRepository();
            vRepository.Expressions.Add(new BRAVEBEX.Proteus.Configuration.Expression { EntityID = "Answer", ValueExpression = "6*7" });
            // Answer evaluates through its stored expression to 42, so adding 1 gives 43.
            Assert.Equal(43.0, Convert.ToDouble(vRepository.Evaluate("Answer + 1")));
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((System.Drawing.Color)vRepository.Evaluate("Color.ColorFromString(\"Red\")")).ToArgb());
            // URL encoding turns the space into a plus sign.
            Assert.Equal("a+b", vRepository.Evaluate("TextConverter.UrlEncode(\"a b\")"));
            // 5/14 is the five shared days over the second span's fourteen days, compared to three
            // decimal places.
            Assert.Equal(5.0 / 14, (double)vRepository.Evaluate("Calendar.GetOverlapPercent(DateTime.Parse(\"2020-01-01\"), DateTime.Parse(\"2020-01-11\"), DateTime.Parse(\"2020-01-06\"), DateTime.Parse(\"2020-01-20\"))"), 3);
            // {Answer} is replaced by its evaluated value and {repository} by the repository
            // folder.
            Assert.Equal("Answer=42 at " + gStorage.RepositoryFolder, vRepository.ReplaceFields("Answer={Answer} at {repository}"));
        }

        [Fact]
        public void CodeExtensionsAreCompiledIntoTheEvaluator()
        {
            Repository vRepository = NewRepository();
            // A class implementing IStaticEvaluatorExtension can be called by its name in
            // expressions once it is compiled.
            File.WriteAllText(Path.Combine(gStorage.RepositoryFolder, "CodeExtensions", "Ext.cs"),
                "public class Twice : BRAVEBEX.Proteus.Configuration.CodeExtensions.IStaticEvaluatorExtension { public static int Of(int x) { return 2 * x; } }");
            // References for the code are the entry assembly's; under a test runner this assembly comes as a reference dll.
            File.Copy(typeof(Repository).Assembly.Location, Path.Combine(gStorage.RepositoryFolder, "CodeExtensions", "BRAVEBEX.Proteus.dll"));
            // Remaking compiles the CodeExtensions folder before the extension is called.
            vRepository.RemakeCodeExtensions();
            Assert.Equal(42, vRepository.Evaluate("Twice.Of(21)"));
        }

        [Fact]
        public void ConnectionCredentialsAreStoredEncrypted()
        {
            // Credentials packs the username and password into one encrypted string. Assigning it
            // to a new connection restores both.
            XmlDataConnection vConnection = new XmlDataConnection { Username = "sa", Password = "pw" };
            string vCredentials = vConnection.Credentials;
            Assert.DoesNotContain("pw", vCredentials);
            XmlDataConnection vCopy = new XmlDataConnection { Credentials = vCredentials };
            Assert.Equal("sa", vCopy.Username);
            Assert.Equal("pw", vCopy.Password);
        }

        [Fact]
        public void SqlDialectIsDeducedFromTheConnectionString()
        {
            // Each of three connection string forms maps to its database type through its provider
            // or driver entry.
            Assert.Equal(DatabaseType.Oracle, SQL.DeduceDatabaseTypeFromConnectionString("Provider=OraOLEDB.Oracle;Data Source=x"));
            Assert.Equal(DatabaseType.MSSQL, SQL.DeduceDatabaseTypeFromConnectionString("Driver={SQL Server};Server=x"));
            Assert.Equal(DatabaseType.MSAccess, SQL.DeduceDatabaseTypeFromConnectionString("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.accdb"));
        }

        [Fact]
        public void PropertySorterOrdersPropertiesByPropertyOrder()
        {
            // Properties come back in PropertyOrder, not alphabetically, so FieldName, DataType,
            // Expression, Type and Comments lead.
            string[] vNames = new PropertySorter().GetProperties(null, new CalculatedColumn(), null).Cast<PropertyDescriptor>().Select(v => v.Name).ToArray();
            Assert.Equal(new[] { "FieldName", "DataType", "Expression", "Type", "Comments" }, vNames.Take(5));
        }
    }
}
