/*
 * Describes each kind of repository file by its extension, its folder and the .NET type it loads
 * as, with a search pattern derived from the extension. The static properties form a fixed
 * catalogue. Each call returns a fresh instance, so changing one returned object never affects the
 * next.
 */
namespace BRAVEBEX.Proteus.Configuration.Storage
{
	public class ProteusFileType {

		#region " Properties "

		/// <summary>
		/// Extension "proteus" gives "*.proteus", "*" gives "*.*", and a null Extension gives "*.".
		/// </summary>
		public string SearchPattern { get { return string.Format("*.{0}", Extension); } }
		public string Extension { get; set; }
		public string Folder { get; set; }
		public System.Type Type { get; set; }

		#endregion

		#region " Pre-defined filetypes "
		/// <summary>
		/// Has a folder but neither an extension nor a type.
		/// </summary>
		public static ProteusFileType CodeExtensions {
			get { return new ProteusFileType { Extension = null, Folder = "CodeExtensions", Type = null };
            }
		}

		/// <summary>
		/// The four connection kinds share the Connections folder, so only their extensions tell
		/// them apart.
		/// </summary>
		public static ProteusFileType SqlDataConnection {
		    get { return new ProteusFileType { Extension = "proteussqlconnection", Folder = "Connections", Type = typeof(SqlDataConnection) }; }
		}

		public static ProteusFileType OleDbDataConnection {
			get { return new ProteusFileType { Extension = "proteusoledbconnection", Folder = "Connections", Type = typeof(OleDbDataConnection) }; }
		}

		public static ProteusFileType OdbcDataConnection {
			get { return new ProteusFileType { Extension = "proteusodbcconnection", Folder= "Connections", Type = typeof(OdbcDataConnection) }; }
		}

		public static ProteusFileType XmlDataConnection {
			get { return new ProteusFileType { Extension = "proteusxmlconnection", Folder = "Connections", Type = typeof(XmlDataConnection) }; }
		}

		public static ProteusFileType Dialog {
			get { return new ProteusFileType { Extension = "proteusdialog", Folder = "Dialogs", Type = typeof(UserDialog) }; }
		}

		/// <summary>
		/// Both data source kinds share the DataSources folder and differ by extension.
		/// </summary>
		public static ProteusFileType SqlDataSource {
			get { return new ProteusFileType { Extension = "proteusdatasource", Folder = "DataSources", Type = typeof(SqlDataSource) }; }
		}

		public static ProteusFileType XmlDataSource {
			get { return new ProteusFileType { Extension = "proteusxmldatasource", Folder = "DataSources", Type = typeof(XmlDataSource) }; }
		}

		public static ProteusFileType Workspace {
			get { return new ProteusFileType { Extension = "proteus", Folder = "Workspaces", Type = typeof(Workspace) }; }
		}

		public static ProteusFileType DataFilter {
			get { return new ProteusFileType { Extension = "proteusfilter", Folder = "Filters", Type = typeof(Filter.DataFilter) }; }
		}

        /// <summary>
        /// All layout kinds share the Layouts folder and differ only by extension, some of which
        /// use mixed case.
        /// </summary>
        public static ProteusFileType GridLayout {
            get { return new ProteusFileType { Extension = "proteusgridlayout", Folder = "Layouts", Type = typeof(Layout.GridLayout) }; }
        }

        public static ProteusFileType ScreenLayout {
            get { return new ProteusFileType { Extension = "proteusscreenlayout", Folder = "Layouts", Type = typeof(Layout.ScreenLayout) }; }
        }

        /// <summary>
        /// Expressions, plugins, security and workspace rights all use Folder "." instead of a
        /// named subfolder.
        /// </summary>
        public static ProteusFileType Expressions {
			get { return new ProteusFileType { Extension = "proteusexpressions", Folder = ".", Type = typeof(Expressions) }; }
		}

        public static ProteusFileType Plugins {
            get { return new ProteusFileType { Extension = "proteusplugins", Folder = ".", Type = typeof(PluginCollection) }; }
        }

        public static ProteusFileType PivotLayout
        {
            get { return new ProteusFileType { Extension = "proteuspivotlayout", Folder = "Layouts", Type = typeof(Layout.PivotLayout) }; }
        }

        public static ProteusFileType HistogramLayout
        {
            get { return new ProteusFileType { Extension = "proteushistogramlayout", Folder = "Layouts", Type = typeof(Layout.HistogramLayout) }; }
        }

        public static ProteusFileType CompletionReportLayout
        {
            get { return new ProteusFileType { Extension = "proteusCompletionReportLayout", Folder = "Layouts", Type = typeof(Layout.CompletionReportLayout) }; }
        }

        public static ProteusFileType Security
        {
            get { return new ProteusFileType { Extension = "proteussecurity", Folder = ".", Type = typeof(Security.AccessControl) }; }
        }

        /// <summary>
        /// This is the only extension here without the proteus prefix.
        /// </summary>
        public static ProteusFileType WorkspaceRights
        {
            get { return new ProteusFileType { Extension = "workspacerights", Folder = ".", Type = typeof(Security.WorkspaceRights) }; }
        }

        public static ProteusFileType ReportLayout
        {
            get { return new ProteusFileType { Extension = "proteusReportlayout", Folder = "Layouts", Type = typeof(Layout.ReportLayout) }; }
        }

        public static ProteusFileType DataLayout
        {
            get { return new ProteusFileType { Extension = "proteusDatalayout", Folder = "Layouts", Type = typeof(Layout.DataLayout) }; }
        }

        /// <summary>
        /// The three image kinds accept any extension and load as System.Drawing.Image; only the
        /// folder separates them.
        /// </summary>
        public static ProteusFileType ReportImage
        {
            get { return new ProteusFileType { Extension = "*", Folder = "ReportImages", Type = typeof(System.Drawing.Image) }; }
        }

        public static ProteusFileType GuiImage
        {
            get { return new ProteusFileType { Extension = "*", Folder = "GuiImages", Type = typeof(System.Drawing.Image) }; }
        }

        public static ProteusFileType IconImage
        {
            get { return new ProteusFileType { Extension = "*", Folder = "IconImages", Type = typeof(System.Drawing.Image) }; }
        }
        #endregion

    }
}
