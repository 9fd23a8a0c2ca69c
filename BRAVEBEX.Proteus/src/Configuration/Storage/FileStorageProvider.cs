/*
 * Implements the storage provider over a folder tree, loading and saving every repository part as
 * XmlSerializer files. Connect decides whether a folder is a repository, and the other members
 * build paths from RepositoryFolder, so they need a folder set first. LoadRepository upgrades when
 * asked, then sets Repository.Current and reads connections, data sources, dialogs, expressions,
 * plugins, security and workspace rights. SaveRepository writes the same parts back and removes
 * files whose items are gone. Workspaces, and the per-workspace filters and layouts, are handled
 * one file at a time; filters and layouts are narrowed to the public ones and the current user's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Configuration.Storage
{
	/// <summary>
	/// Keeps a repository in a folder: one XML file (XmlSerializer) per item, in the folders and with the extensions of
	/// ProteusFileType. Workspaces are Workspaces\&lt;Title&gt;.proteus; filters and layouts are stored per workspace in
	/// &lt;Folder&gt;\&lt;Title&gt;\&lt;PrimKey&gt;.&lt;Extension&gt;. The file Repository.version holds the storage version;
	/// a repository folder without it (but with a Workspaces folder) is of version 1.0.
	/// </summary>
	public class FileStorageProvider : StorageProviderBase
	{
		/// <summary>
		/// The file in the repository root that holds the storage version as text.
		/// </summary>
		private const string VERSIONFILE = "Repository.version";
		/// <summary>
		/// Set by Connect(string) and cleared when a picked folder is not a repository.
		/// </summary>
		private bool gConnected;

		public string RepositoryFolder { get; private set; }

		public override bool IsConnected { get { return gConnected; } }

		#region Connect and create
		/// <summary>
		/// With pShowUI the user picks a folder (true when one was picked, repository or not); without, connects to the
		/// current folder.
		/// </summary>
		public override bool Connect(bool pShowUI)
		{
			// Without UI, returns false when no folder has been set yet.
			if (!pShowUI) return RepositoryFolder != null && Connect(RepositoryFolder);
			using (FolderBrowserDialog vDialog = new FolderBrowserDialog { Description = "Select a Proteus repository folder", SelectedPath = RepositoryFolder ?? "" })
			{
				if (vDialog.ShowDialog() != DialogResult.OK) return false;
				// A picked folder that is not a repository is still kept as RepositoryFolder,
				// while the provider stays disconnected; the method returns true either way.
				if (!Connect(vDialog.SelectedPath)) { RepositoryFolder = vDialog.SelectedPath; gConnected = false; }
				return true;
			}
		}

		/// <summary>
		/// Connects when the folder holds a repository.
		/// </summary>
		public bool Connect(string pFolder)
		{
			// Either marker is enough: the version file, or the workspace folder of a version 1.0
			// repository. A failed attempt leaves RepositoryFolder unchanged.
			gConnected = Directory.Exists(pFolder) && (File.Exists(Path.Combine(pFolder, VERSIONFILE)) || Directory.Exists(Path.Combine(pFolder, ProteusFileType.Workspace.Folder)));
			// Stored as a full path, so later path comparisons are made on one form.
			if (gConnected) RepositoryFolder = Path.GetFullPath(pFolder);
			return gConnected;
		}

		/// <summary>
		/// Makes an empty repository of the current version in the folder and connects to it.
		/// </summary>
		public void Create(string pFolder)
		{
			foreach (string vFolder in new[] { "Connections", "DataSources", "Dialogs", "Workspaces", "Filters", "Layouts", "ReportImages", "GuiImages", "IconImages", "CodeExtensions" })
				Directory.CreateDirectory(Path.Combine(pFolder, vFolder));
			// The version file is written before connecting, so Connect finds a marker.
			File.WriteAllText(Path.Combine(pFolder, VERSIONFILE), GetProviderVersion().ToString());
			Connect(pFolder);
		}

		public override Version GetStorageVersion()
		{
			string vFile = Path.Combine(RepositoryFolder, VERSIONFILE);
			// The text must parse as a Version, such as "2.1"; otherwise the constructor throws.
			// Without the file, the version is 1.0.
			return File.Exists(vFile) ? new Version(File.ReadAllText(vFile).Trim()) : new Version(1, 0);
		}

		public override Version GetProviderVersion()
		{
			return RepositoryUpgrader.CurrentVersion;
		}

		public override bool IsValidRepositoryVersion()
		{
			// Exact equality, so both older and newer storage count as invalid.
			return GetStorageVersion() == GetProviderVersion();
		}

		public override string ToString()
		{
			return RepositoryFolder;
		}
		#endregion

		#region Files
		/// <summary>
		/// The full paths of the files of a type (for images every file of the folder).
		/// </summary>
		public string[] GetFiles(ProteusFileType pType)
		{
			string vFolder = Path.Combine(RepositoryFolder, pType.Folder);
			// With an extension, only files matching the type's pattern are returned. A missing
			// folder gives an empty array.
			return Directory.Exists(vFolder) ? Directory.GetFiles(vFolder, pType.Extension == null ? "*" : pType.SearchPattern) : new string[0];
		}

		private static object LoadItem(string pFilename, Type pType)
		{
			// Deserializes the whole file as the given type; a malformed file throws to the
			// caller.
			using (FileStream vStream = File.OpenRead(pFilename))
				return new XmlSerializer(pType).Deserialize(vStream);
		}

		private IEnumerable<T> LoadItems<T>(ProteusFileType pType)
		{
			List<T> vItems = new List<T>();
			foreach (string vFile in GetFiles(pType))
			{
				// A file that fails to load is logged and skipped, so the other files still load.
				try { vItems.Add((T)LoadItem(vFile, pType.Type)); }
				catch (Exception ex) { Log.AddLogMessage(LogInfoType.Error, string.Format("Failed to load {0}: {1}", vFile, ex)); }
			}
			return vItems;
		}

		/// <summary>
		/// Writes the item; the old file is kept as .tmp until the new one is written.
		/// </summary>
		private static void SaveItem(object pItem, string pFilepath)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(pFilepath));
			// A leftover .tmp from an earlier failed write is removed first, because File.Move
			// throws when its target exists.
			if (File.Exists(pFilepath + ".tmp")) File.Delete(pFilepath + ".tmp");
			if (File.Exists(pFilepath)) File.Move(pFilepath, pFilepath + ".tmp");
			try
			{
				using (FileStream vStream = File.Create(pFilepath))
					new XmlSerializer(pItem.GetType()).Serialize(vStream, pItem);
				// The backup is dropped only after the new file has been written completely.
				if (File.Exists(pFilepath + ".tmp")) File.Delete(pFilepath + ".tmp");
			}
			catch
			{
				// On failure, the partial file is removed, the backup is moved back and the error
				// is rethrown, so the previous file survives a failed save.
				File.Delete(pFilepath);
				if (File.Exists(pFilepath + ".tmp")) File.Move(pFilepath + ".tmp", pFilepath);
				throw;
			}
		}

		private string GetPath(ProteusFileType pType, string pName)
		{
			return Path.Combine(Path.Combine(RepositoryFolder, pType.Folder), pName + "." + pType.Extension);
		}

		/// <summary>
		/// Saves the items of a type as &lt;name&gt;.&lt;extension&gt; and deletes the files of that type whose item is gone.
		/// </summary>
		private void SaveItems<T>(ProteusFileType pType, IEnumerable<T> pItems, Func<T, string> pName)
		{
			List<string> vSaved = new List<string>();
			// The match on exact runtime type lets a mixed collection such as Connections be saved
			// once per file type. Items of a type matching no listed file type are never written.
			foreach (T vItem in pItems.Where(v => v.GetType() == pType.Type))
			{
				string vPath = GetPath(pType, pName(vItem));
				SaveItem(vItem, vPath);
				// Full paths make the comparison below independent of how the folder was spelled.
				vSaved.Add(Path.GetFullPath(vPath));
			}
			foreach (string vFile in GetFiles(pType))
				if (!vSaved.Contains(Path.GetFullPath(vFile))) File.Delete(vFile);
		}
		#endregion

		#region Repository
		/// <summary>
		/// Runs the upgraders from the stored version to the current one first when pDoUpgrade is set; then loads
		/// connections, data sources, dialogs, expressions, plugins, access control and workspace rights into a new
		/// Repository.Current.
		/// </summary>
		public override Repository LoadRepository(bool pDoUpgrade)
		{
			// Storage newer than the provider is refused whatever pDoUpgrade says.
			if (GetStorageVersion() > GetProviderVersion()) throw new IncompatibleVersionException(GetProviderVersion(), GetStorageVersion());
			if (pDoUpgrade && GetStorageVersion() < GetProviderVersion())
			{
				foreach (RepositoryUpgrader vUpgrader in RepositoryUpgrader.GetUpgraders(this, GetStorageVersion(), GetProviderVersion()))
				{
					vUpgrader.Upgrade();
					// The version file is rewritten after each upgrader, so a later load starts
					// from the last completed step. Example: stored 1.0 with upgraders 1.0→2.0 and
					// 2.0→3.0 gives a file that reads 2.0, then 3.0.
					File.WriteAllText(Path.Combine(RepositoryFolder, VERSIONFILE), vUpgrader.ToVersion.ToString());
				}
			}

			Repository vRepository = new Repository { Storage = this, RepositoryPath = RepositoryFolder };
			// Set before any item loads, so Repository.Current already points at the new, still
			// empty repository during loading.
			Repository.Current = vRepository;
			foreach (ProteusFileType vType in new[] { ProteusFileType.SqlDataConnection, ProteusFileType.OleDbDataConnection, ProteusFileType.OdbcDataConnection, ProteusFileType.XmlDataConnection })
				foreach (DataConnection vConnection in LoadItems<DataConnection>(vType)) vRepository.Connections.Add(vConnection);
			foreach (ProteusFileType vType in new[] { ProteusFileType.SqlDataSource, ProteusFileType.XmlDataSource })
				foreach (DataSourceBase vDataSource in LoadItems<DataSourceBase>(vType)) vRepository.DataSources.Add(vDataSource);
			vRepository.Dialogs.AddRange(LoadItems<UserDialog>(ProteusFileType.Dialog));
			foreach (Expressions vExpressions in LoadItems<Expressions>(ProteusFileType.Expressions)) vRepository.Expressions.AddRange(vExpressions);
			foreach (PluginCollection vPlugins in LoadItems<PluginCollection>(ProteusFileType.Plugins))
				foreach (Plugin vPlugin in vPlugins)
				{
					// Plugin assemblies are looked up by Filename in the Plugins folder. A missing
					// file leaves Assembly unset, but the plugin is still added.
					string vFile = Path.Combine(Path.Combine(RepositoryFolder, "Plugins"), vPlugin.Filename ?? "");
					if (File.Exists(vFile)) vPlugin.Assembly = System.Reflection.Assembly.LoadFrom(vFile);
					vRepository.Plugins.Add(vPlugin);
				}
			// When several files load, the last one wins; with none, the repository keeps its own
			// default.
			foreach (AccessControl vAccessControl in LoadItems<AccessControl>(ProteusFileType.Security)) vRepository.AccessControl = vAccessControl;
			foreach (WorkspaceRights vRights in LoadItems<WorkspaceRights>(ProteusFileType.WorkspaceRights)) vRepository.WorkspaceRights = vRights;
			LoadCodeExtensions(vRepository);
			return vRepository;
		}

		/// <summary>
		/// Every part goes through SaveItems, so the files of removed connections, data sources and
		/// dialogs are deleted. The single-object parts are all stored under the name "Repository".
		/// Workspaces, filters and layouts are not written here.
		/// </summary>
		public override void SaveRepository(Repository CurrentRepository)
		{
			foreach (ProteusFileType vType in new[] { ProteusFileType.SqlDataConnection, ProteusFileType.OleDbDataConnection, ProteusFileType.OdbcDataConnection, ProteusFileType.XmlDataConnection })
				SaveItems(vType, CurrentRepository.Connections, v => v.EntityID);
			SaveItems(ProteusFileType.SqlDataSource, CurrentRepository.DataSources, v => v.EntityID);
			SaveItems(ProteusFileType.XmlDataSource, CurrentRepository.DataSources, v => v.EntityID);
			SaveItems(ProteusFileType.Dialog, CurrentRepository.Dialogs, v => v.EntityID);
			SaveItems(ProteusFileType.Expressions, new[] { CurrentRepository.Expressions }, v => "Repository");
			SaveItems(ProteusFileType.Plugins, new[] { CurrentRepository.Plugins }, v => "Repository");
			SaveItems(ProteusFileType.Security, new[] { CurrentRepository.AccessControl }, v => "Repository");
			SaveItems(ProteusFileType.WorkspaceRights, new[] { CurrentRepository.WorkspaceRights }, v => "Repository");
		}

		/// <summary>
		/// Compiles the *.cs files of the CodeExtensions folder, with the *.dll files there as references.
		/// </summary>
		public override void LoadCodeExtensions(Repository pRepository)
		{
			string[] vFiles = GetFiles(ProteusFileType.CodeExtensions);
			// Only .cs files count as code. Without any, no assembly is built, even when .dll
			// files are present.
			List<byte[]> vCode = vFiles.Where(v => v.EndsWith(".cs", StringComparison.OrdinalIgnoreCase)).Select(File.ReadAllBytes).ToList();
			if (vCode.Count == 0) return;
			// The newest write time of all files in the folder is passed along with the sources
			// and references.
			pRepository.MakeCodeExtensionAssembly(vCode, vFiles.Where(v => v.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)).Select(File.ReadAllBytes).ToList(), vFiles.Max(v => File.GetLastWriteTime(v)));
		}

		private IEnumerable<RepositoryImage> GetImages(ProteusFileType pType)
		{
			// Materialized to a list, so the folder is read once, at call time.
			return GetFiles(pType).Select(v => (RepositoryImage)new FileStorageRepositoryImage(v)).ToList();
		}

		public override IEnumerable<RepositoryImage> GetReportImages() { return GetImages(ProteusFileType.ReportImage); }
		public override IEnumerable<RepositoryImage> GetGuiImages() { return GetImages(ProteusFileType.GuiImage); }
		public override IEnumerable<RepositoryImage> GetIconImages() { return GetImages(ProteusFileType.IconImage); }
		#endregion

		#region Workspaces
		public override string GetKey(string pName)
		{
			// A workspace's key is its file path.
			return GetPath(ProteusFileType.Workspace, pName);
		}

		internal override WorkspaceItem[] GetCompleteWorkspaceList()
		{
			// Key is the full file path and Name is the file name without extension; the list is
			// sorted by name.
			return GetFiles(ProteusFileType.Workspace).Select(v => new WorkspaceItem { Key = v, Name = Path.GetFileNameWithoutExtension(v) }).OrderBy(v => v.Name).ToArray();
		}

		/// <summary>
		/// The workspaces the current user has access to.
		/// </summary>
		public override WorkspaceItem[] GetWorkspaceList()
		{
			// Needs Repository.Current and its AccessControl.
			return GetCompleteWorkspaceList().Where(v => Repository.Current.AccessControl.HasAccessToWorkspace(v.Name)).ToArray();
		}

		public override string GetWorkspaceDescription(WorkspaceItem pItem)
		{
			XmlDocument vDoc = new XmlDocument();
			// Loads the whole file to read the Description child of the root element; returns null
			// when there is none.
			vDoc.Load(pItem.Key);
			XmlNode vDescription = vDoc.DocumentElement.SelectSingleNode("Description");
			return vDescription == null ? null : vDescription.InnerText;
		}

		public override Workspace LoadWorkspace(string pKey)
		{
			Workspace vWorkspace = (Workspace)LoadItem(pKey, typeof(Workspace));
			vWorkspace.Key = pKey;
			// Back references that deserializing leaves out are restored: the data set collection
			// gets its workspace, and each data set gets its collection.
			vWorkspace.DataSets.Workspace = vWorkspace;
			foreach (Data.ProteusDataSet vDataSet in vWorkspace.DataSets) vDataSet.DataSets = vWorkspace.DataSets;
			return vWorkspace;
		}

		/// <summary>
		/// Saves under the key; a workspace saved under a new title moves to the file of that title.
		/// </summary>
		public override void SaveWorkspace(Workspace pWorkspace, string pKey)
		{
			// The target is always the file of the current Title, not pKey. Example: a workspace
			// titled "B" that was loaded from A.proteus is written to B.proteus, and then
			// A.proteus is deleted.
			string vKey = GetKey(pWorkspace.Title);
			SaveItem(pWorkspace, vKey);
			if (!string.IsNullOrEmpty(pKey) && Path.GetFullPath(pKey) != Path.GetFullPath(vKey) && File.Exists(pKey)) File.Delete(pKey);
			pWorkspace.Key = vKey;
		}

		public override void DeleteWorkspace(Workspace pWorkspace)
		{
			// Uses Key when set, otherwise the file that the Title maps to.
			File.Delete(pWorkspace.Key ?? GetKey(pWorkspace.Title));
		}
		#endregion

		#region Filters and layouts
		private string GetFolder(ProteusFileType pType, Workspace pWorkspace)
		{
			// The folder is named after the workspace Title, so renaming a workspace changes where
			// its filters and layouts are looked for.
			return Path.Combine(Path.Combine(RepositoryFolder, pType.Folder), pWorkspace.Title);
		}

		/// <summary>
		/// The public items and the current user's own.
		/// </summary>
		private List<T> GetUserData<T>(ProteusFileType pType, Workspace pWorkspace) where T : UserData
		{
			List<T> vItems = new List<T>();
			string vFolder = GetFolder(pType, pWorkspace);
			// With no repository loaded, the user is null and every item is returned.
			User vUser = Repository.Current == null ? null : Repository.Current.AccessControl.CurrentUser;
			if (Directory.Exists(vFolder))
				foreach (string vFile in Directory.GetFiles(vFolder, pType.SearchPattern))
				{
					T vItem = (T)LoadItem(vFile, pType.Type);
					// Private items are matched by CreatedBy against the user's Login. Unlike
					// LoadItems, a broken file throws here.
					if (vItem.Public || vUser == null || vItem.CreatedBy == vUser.Login) vItems.Add(vItem);
				}
			return vItems;
		}

		private T GetUserData<T>(ProteusFileType pType, Workspace pWorkspace, string pKey) where T : UserData
		{
			// The key is the item's PrimKey, and a missing file gives null; no public or owner
			// check is made here.
			string vFile = Path.Combine(GetFolder(pType, pWorkspace), pKey + "." + pType.Extension);
			return File.Exists(vFile) ? (T)LoadItem(vFile, pType.Type) : null;
		}

		private void SaveUserData(ProteusFileType pType, Workspace pWorkspace, UserData pItem)
		{
			// The file name is the PrimKey, so saving an item with an existing key overwrites that
			// file.
			SaveItem(pItem, Path.Combine(GetFolder(pType, pWorkspace), pItem.PrimKey + "." + pType.Extension));
		}

		private void DeleteUserData(ProteusFileType pType, Workspace pWorkspace, UserData pItem)
		{
			File.Delete(Path.Combine(GetFolder(pType, pWorkspace), pItem.PrimKey + "." + pType.Extension));
		}

		/// <summary>
		/// Each typed member below maps one file type onto these four helpers.
		/// </summary>
		public override List<DataFilter> GetFilters(Workspace pWorkspace) { return GetUserData<DataFilter>(ProteusFileType.DataFilter, pWorkspace); }
		public override DataFilter GetFilter(Workspace pWorkspace, string pKey) { return GetUserData<DataFilter>(ProteusFileType.DataFilter, pWorkspace, pKey); }
		public override void SaveFilter(Workspace pWorkspace, DataFilter pFilter) { SaveUserData(ProteusFileType.DataFilter, pWorkspace, pFilter); }
		public override void DeleteFilter(Workspace pWorkspace, DataFilter pFilter) { DeleteUserData(ProteusFileType.DataFilter, pWorkspace, pFilter); }

		public override List<ScreenLayout> GetScreenLayouts(Workspace pWorkspace) { return GetUserData<ScreenLayout>(ProteusFileType.ScreenLayout, pWorkspace); }
		public override ScreenLayout GetScreenLayout(Workspace pWorkspace, string pKey) { return GetUserData<ScreenLayout>(ProteusFileType.ScreenLayout, pWorkspace, pKey); }
		public override void SaveScreenLayout(Workspace pWorkspace, ScreenLayout pLayout) { SaveUserData(ProteusFileType.ScreenLayout, pWorkspace, pLayout); }
		public override void DeleteScreenLayout(Workspace pWorkspace, ScreenLayout pLayout) { DeleteUserData(ProteusFileType.ScreenLayout, pWorkspace, pLayout); }

		public override List<GridLayout> GetGridLayouts(Workspace pWorkspace) { return GetUserData<GridLayout>(ProteusFileType.GridLayout, pWorkspace); }
		public override GridLayout GetGridLayout(Workspace pWorkspace, string pKey) { return GetUserData<GridLayout>(ProteusFileType.GridLayout, pWorkspace, pKey); }
		public override void SaveGridLayout(Workspace pWorkspace, GridLayout pLayout) { SaveUserData(ProteusFileType.GridLayout, pWorkspace, pLayout); }
		public override void DeleteGridLayout(Workspace pWorkspace, GridLayout pLayout) { DeleteUserData(ProteusFileType.GridLayout, pWorkspace, pLayout); }

		public override List<PivotLayout> GetPivotLayouts(Workspace pWorkspace) { return GetUserData<PivotLayout>(ProteusFileType.PivotLayout, pWorkspace); }
		public override PivotLayout GetPivotLayout(Workspace pWorkspace, string pKey) { return GetUserData<PivotLayout>(ProteusFileType.PivotLayout, pWorkspace, pKey); }
		public override void SavePivotLayout(Workspace pWorkspace, PivotLayout pLayout) { SaveUserData(ProteusFileType.PivotLayout, pWorkspace, pLayout); }
		public override void DeletePivotLayout(Workspace pWorkspace, PivotLayout pLayout) { DeleteUserData(ProteusFileType.PivotLayout, pWorkspace, pLayout); }

		public override List<HistogramLayout> GetHistogramLayouts(Workspace pWorkspace) { return GetUserData<HistogramLayout>(ProteusFileType.HistogramLayout, pWorkspace); }
		public override HistogramLayout GetHistogramLayout(Workspace pWorkspace, string pKey) { return GetUserData<HistogramLayout>(ProteusFileType.HistogramLayout, pWorkspace, pKey); }
		public override void SaveHistogramLayout(Workspace pWorkspace, HistogramLayout pLayout) { SaveUserData(ProteusFileType.HistogramLayout, pWorkspace, pLayout); }
		public override void DeleteHistogramLayout(Workspace pWorkspace, HistogramLayout pLayout) { DeleteUserData(ProteusFileType.HistogramLayout, pWorkspace, pLayout); }

		public override List<CompletionReportLayout> GetCompletionReportLayouts(Workspace pWorkspace) { return GetUserData<CompletionReportLayout>(ProteusFileType.CompletionReportLayout, pWorkspace); }
		public override CompletionReportLayout GetCompletionReportLayout(Workspace pWorkspace, string pKey) { return GetUserData<CompletionReportLayout>(ProteusFileType.CompletionReportLayout, pWorkspace, pKey); }
		public override void SaveCompletionReportLayout(Workspace pWorkspace, CompletionReportLayout pLayout) { SaveUserData(ProteusFileType.CompletionReportLayout, pWorkspace, pLayout); }
		public override void DeleteCompletionReportLayout(Workspace pWorkspace, CompletionReportLayout pLayout) { DeleteUserData(ProteusFileType.CompletionReportLayout, pWorkspace, pLayout); }

		public override List<ReportLayout> GetReportLayouts(Workspace pWorkspace) { return GetUserData<ReportLayout>(ProteusFileType.ReportLayout, pWorkspace); }
		public override ReportLayout GetReportLayout(Workspace pWorkspace, string pKey) { return GetUserData<ReportLayout>(ProteusFileType.ReportLayout, pWorkspace, pKey); }
		public override void SaveReportLayout(Workspace pWorkspace, ReportLayout pLayout) { SaveUserData(ProteusFileType.ReportLayout, pWorkspace, pLayout); }
		public override void DeleteReportLayout(Workspace pWorkspace, ReportLayout pLayout) { DeleteUserData(ProteusFileType.ReportLayout, pWorkspace, pLayout); }

		public override List<DataLayout> GetDataLayouts(Workspace pWorkspace) { return GetUserData<DataLayout>(ProteusFileType.DataLayout, pWorkspace); }
		public override DataLayout GetDataLayout(Workspace pWorkspace, string pKey) { return GetUserData<DataLayout>(ProteusFileType.DataLayout, pWorkspace, pKey); }
		public override void SaveDataLayout(Workspace pWorkspace, DataLayout pLayout) { SaveUserData(ProteusFileType.DataLayout, pWorkspace, pLayout); }
		public override void DeleteDataLayout(Workspace pWorkspace, DataLayout pLayout) { DeleteUserData(ProteusFileType.DataLayout, pWorkspace, pLayout); }
		#endregion
	}
}
