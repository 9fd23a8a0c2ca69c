/*
 * Defines the contract a repository storage back end fulfils: connecting, reporting storage and
 * provider versions, and listing, loading, saving and deleting workspaces. It also covers
 * per-workspace access to filters and to each kind of layout, loading and saving the Repository,
 * listing report, GUI and icon images, and loading code extensions. WorkspaceItem is the
 * key-and-name entry returned by the workspace lists, and RepositoryImage exposes an image's name,
 * raw bytes, full image and a thumbnail of a requested size. Concrete providers must implement the
 * abstract members; only Connect(), IsValidRepositoryVersion and LoadWorkspace(WorkspaceItem) have
 * default bodies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;

namespace BRAVEBEX.Proteus.Configuration.Storage {
	/// <summary>
	/// ToString returns Name, so anything that shows the item through ToString displays its name.
	/// Key is the value that LoadWorkspace(WorkspaceItem) passes on to the provider.
	/// </summary>
	public class WorkspaceItem {
		public string Key { get; set; }
		public string Name { get; set; }

		public override string ToString() {
			return Name;
		}
	}

	public abstract class StorageProviderBase {
		public abstract bool Connect(bool pShowUI);
		/// <summary>
		/// The parameterless overload calls Connect(true), so UI may be shown unless a subclass
		/// overrides this.
		/// </summary>
		public virtual bool Connect() {
			return this.Connect(true);
		}

		public abstract Version GetStorageVersion();
		public abstract Version GetProviderVersion();
		/// <summary>
		/// By default every repository version is accepted; a provider overrides this to reject
		/// versions it cannot handle.
		/// </summary>
		public virtual bool IsValidRepositoryVersion() {
			return true;
		}

		public abstract WorkspaceItem[] GetWorkspaceList();
		public abstract string GetWorkspaceDescription(WorkspaceItem pItem);
		internal abstract WorkspaceItem[] GetCompleteWorkspaceList();
		/// <summary>
		/// Forwards pItem.Key to the string overload, so a null pItem throws a
		/// NullReferenceException here.
		/// </summary>
		public virtual Workspace LoadWorkspace(WorkspaceItem pItem) {
			return this.LoadWorkspace(pItem.Key);
		}
		public abstract Workspace LoadWorkspace(string pKey);
		public abstract void DeleteWorkspace(Workspace pWorkspace);
		public abstract void SaveWorkspace(Workspace pWorkspace, string pKey);

		public abstract string GetKey(string pName);

		/// <summary>
		/// Filters and every layout kind below follow the same four members: list all for a
		/// workspace, get one by key, save one, delete one.
		/// </summary>
		public abstract List<DataFilter> GetFilters(Workspace pWorkspace);
		public abstract DataFilter GetFilter(Workspace pWorkspace, string pKey);
		public abstract void SaveFilter(Workspace pWorkspace, DataFilter pFilter);
		public abstract void DeleteFilter(Workspace pWorkspace, DataFilter pFilter);

		public abstract List<ScreenLayout> GetScreenLayouts(Workspace pWorkspace);
		public abstract ScreenLayout GetScreenLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveScreenLayout(Workspace pWorkspace, ScreenLayout pLayout);
		public abstract void DeleteScreenLayout(Workspace pWorkspace, ScreenLayout pLayout);

		public abstract List<GridLayout> GetGridLayouts(Workspace pWorkspace);
		public abstract GridLayout GetGridLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveGridLayout(Workspace pWorkspace, GridLayout pLayout);
		public abstract void DeleteGridLayout(Workspace pWorkspace, GridLayout pLayout);

		public abstract List<PivotLayout> GetPivotLayouts(Workspace pWorkspace);
		public abstract PivotLayout GetPivotLayout(Workspace pWorkspace, string pKey);
		public abstract void SavePivotLayout(Workspace pWorkspace, PivotLayout pLayout);
		public abstract void DeletePivotLayout(Workspace pWorkspace, PivotLayout pLayout);

		public abstract List<HistogramLayout> GetHistogramLayouts(Workspace pWorkspace);
		public abstract HistogramLayout GetHistogramLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveHistogramLayout(Workspace pWorkspace, HistogramLayout pLayout);
		public abstract void DeleteHistogramLayout(Workspace pWorkspace, HistogramLayout pLayout);

		public abstract List<CompletionReportLayout> GetCompletionReportLayouts(Workspace pWorkspace);
		public abstract CompletionReportLayout GetCompletionReportLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveCompletionReportLayout(Workspace pWorkspace, CompletionReportLayout pLayout);
		public abstract void DeleteCompletionReportLayout(Workspace pWorkspace, CompletionReportLayout pLayout);

		public abstract List<ReportLayout> GetReportLayouts(Workspace pWorkspace);
		public abstract ReportLayout GetReportLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveReportLayout(Workspace pWorkspace, ReportLayout pLayout);
		public abstract void DeleteReportLayout(Workspace pWorkspace, ReportLayout pLayout);

		public abstract List<DataLayout> GetDataLayouts(Workspace pWorkspace);
		public abstract DataLayout GetDataLayout(Workspace pWorkspace, string pKey);
		public abstract void SaveDataLayout(Workspace pWorkspace, DataLayout pLayout);
		public abstract void DeleteDataLayout(Workspace pWorkspace, DataLayout pLayout);

		public abstract Repository LoadRepository(bool pDoUpgrade);
		public abstract void SaveRepository(Repository CurrentRepository);

		public abstract bool IsConnected { get; }

		public abstract IEnumerable<RepositoryImage> GetReportImages();
		public abstract IEnumerable<RepositoryImage> GetGuiImages();
		public abstract IEnumerable<RepositoryImage> GetIconImages();

		public abstract void LoadCodeExtensions(Repository pRepository);
	}

	/// <summary>
	/// Name is virtual with its own backing storage, while ImageData, GetImage and GetThumbnail
	/// must be supplied by each concrete image type.
	/// </summary>
	public abstract class RepositoryImage {
		public virtual string Name { get; set; }
		public abstract Image GetImage();
		public abstract Image GetThumbnail(Size pSize);
		public abstract byte[] ImageData { get; }
	}
}
