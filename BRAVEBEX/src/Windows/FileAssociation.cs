using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.Windows
{
	/// <summary>
	/// Provides helper methods for making file associated with type in explorer.
	/// </summary>
	public class FileAssociation
	{
		private string gExtension;
		private string gName;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileAssociation"/> class.
		/// </summary>
		/// <param name="pExtension">The file extension.</param>
		public FileAssociation(string pExtension)
		{
			this.Verbs = new Dictionary<string, string>();
			this.gExtension = pExtension;
			// Loads immediately, so constructing an instance reads the current user's registry for
			// the extension.
			this.LoadFromRegistry();
		}

		/// <summary>
		/// Saves data to the registry.
		/// </summary>
		/// <returns></returns>
		public void Save()
		{
			this.SaveToRegistry();
		}

		/// <summary>
		/// Loads file extension data from the registry.
		/// </summary>
		private void LoadFromRegistry()
		{
			using(var extKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.RegistryFileExtensionKeyPath))
			{
				if (extKey != null)
				{
					// The default value of the extension key holds the file type name; setting
					// Name also triggers LoadFileTypeFromRegistry through its setter.
					this.Name = extKey.GetValue(null) as string;
				}
			}
			// Name's setter has already loaded once; this loads again with the same Name.
			this.LoadFileTypeFromRegistry();
		}

		/// <summary>
		/// Loads file type data from registry.
		/// </summary>
		private void LoadFileTypeFromRegistry()
		{
			// Without a Name the type key path would be Software\Classes\ alone, so nothing is
			// read.
			if (!string.IsNullOrEmpty(this.Name))
			{
				using(var fileTypeKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.RegistryFileTypeKeyPath))
				{
					if (fileTypeKey != null)
					{
						this.Description = fileTypeKey.GetValue(null) as string;
						using(var shellKey = fileTypeKey.OpenSubKey("shell"))
						{
							if (shellKey != null)
							{
								// Cleared only when a shell key exists; otherwise verbs from an
								// earlier load stay in the dictionary.
								this.Verbs.Clear();
								foreach (var verbName in shellKey.GetSubKeyNames())
								{
									// Only verbs with a command subkey are kept; the command is
									// the default value of that subkey.
									using(var verbKey = shellKey.OpenSubKey(verbName + "\\command"))
									{
										if (verbKey != null)
										{
											this.Verbs[verbName] = verbKey.GetValue(null) as string;
										}
									}
								}
							}
						}
						using(var defIconKey = fileTypeKey.OpenSubKey("DefaultIcon"))
						{
							if (defIconKey != null) this.DefaultIcon = defIconKey.GetValue(null) as string;
						}
						using(var contTypeKey = fileTypeKey.OpenSubKey("Content Type"))
						{
							if (contTypeKey != null) this.ContentType = contTypeKey.GetValue(null) as string;
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves registry data.
		/// </summary>
		private void SaveToRegistry()
		{
			// Writes under the current user's Classes key, so no administrator rights are needed
			// and the association applies only to this user.
			using(var extKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.RegistryFileExtensionKeyPath))
			{
				if (extKey != null)
				{
					extKey.SetValue(null, this.Name);
				}
			}
			using(var fileTypeKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.RegistryFileTypeKeyPath))
			{
				if (fileTypeKey != null)
				{
					if (!string.IsNullOrEmpty(this.Description)) fileTypeKey.SetValue(null, this.Description);
					using(var shellKey = fileTypeKey.CreateSubKey("shell"))
					{
						if (shellKey != null)
						{
							// Verbs are added or overwritten but never removed; a verb deleted
							// from the dictionary stays in the registry.
							foreach (var verbName in this.Verbs.Keys)
							{
								using(var verbKey = shellKey.CreateSubKey(verbName + "\\command"))
								{
									if (verbKey != null)
									{
										verbKey.SetValue(null, this.Verbs[verbName]);
									}
								}
							}
						}
					}
					// A null icon or content type removes the existing subkey, unlike Description,
					// which is left as is when empty.
					if (this.DefaultIcon != null)
					{
						using(var defIconKey = fileTypeKey.CreateSubKey("DefaultIcon"))
						{
							if (defIconKey != null) defIconKey.SetValue(null, this.DefaultIcon);
						}
					}
					else
					{
						if (fileTypeKey.OpenSubKey("DefaultIcon") != null) fileTypeKey.DeleteSubKey("DefaultIcon");
					}
					if (this.ContentType != null)
					{
						using(var contTypeKey = fileTypeKey.CreateSubKey("Content Type"))
						{
							if (contTypeKey != null) contTypeKey.SetValue(null, this.ContentType);
						}
					}
					else
					{
						if (fileTypeKey.OpenSubKey("Content Type") != null) fileTypeKey.DeleteSubKey("Content Type");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the file type key.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name
		{
			get
			{
				return this.gName;
			}
			set
			{
				this.gName = value;
				// Changing Name reloads Description, verbs, icon and content type from the new
				// type key, replacing values set earlier.
				this.LoadFileTypeFromRegistry();
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the type of the content.
		/// </summary>
		/// <value>
		/// The type of the content.
		/// </value>
		public string ContentType { get; set; }

		/// <summary>
		/// Gets or sets the default icon.
		/// </summary>
		/// <value>
		/// The default icon.
		/// </value>
		public string DefaultIcon { get; set; }

		/// <summary>
		/// Gets the file extension.
		/// </summary>
		/// <value>
		/// The extension.
		/// </value>
		public string Extension
		{
			get
			{
				return this.gExtension;
			}
		}

		/// <summary>
		/// Gets a collection of verbs (key) and commands (value).
		/// </summary>
		/// <value>
		/// The commands.
		/// </value>
		public Dictionary<string, string> Verbs { get; set; }
		
		/// <summary>
		/// Gets the registry extension key path.
		/// </summary>
		/// <value>
		/// The registry extension key.
		/// </value>
		private string RegistryFileExtensionKeyPath
		{
			get
			{
				return @"Software\Classes\" + this.gExtension;
			}
		}

		/// <summary>
		/// Gets the registry file type key path.
		/// </summary>
		/// <value>
		/// The registry file type key.
		/// </value>
		private string RegistryFileTypeKeyPath
		{
			get
			{
				return @"Software\Classes\" + this.Name;
			}
		}

		/// <summary>
		/// Gets the open command to launch current executable with the first file argument.
		/// </summary>
		/// <returns></returns>
		public static string GetOpenCommandFromCurrentExecutable()
		{
			// Quotes the path and %1 so paths with spaces reach the program as a single argument.
			return "\"" + System.Windows.Forms.Application.ExecutablePath + "\" \"%1\"";
		}
		
		/// <summary>
		/// Gets the icon path from current executable.
		/// </summary>
		/// <returns></returns>
		public static string GetIconPathFromCurrentExecutable()
		{
			return GetIconPathFromCurrentExecutable(0);
		}

        /// <summary>
        /// Gets the icon path from current executable.
        /// </summary>
        /// <param name="pIconNumber">The icon number.</param>
        /// <returns></returns>
        public static string GetIconPathFromCurrentExecutable(int pIconNumber)
        {
            // Produces the "path",index form, for example "C:\App\app.exe",0 for the first icon.
            return "\"" + System.Windows.Forms.Application.ExecutablePath + "\"," + pIconNumber;
        }
	}
}
