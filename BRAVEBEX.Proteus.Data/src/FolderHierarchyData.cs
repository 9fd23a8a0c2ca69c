/*
 * Represents one node of a folder hierarchy: its type, own ID, parent ID and parent reference,
 * depth level, and editable name and description. The constructor fixes identity, type and level.
 * The Name and Description setters raise IsDirty when the text changes, and Name also keeps the
 * old name in PreviousName. The other settable properties leave IsDirty alone.
 */
using System;
using System.ComponentModel;
using BRAVEBEX.Proteus.Configuration;

namespace BRAVEBEX.Proteus.Data.Data
{
	public class FolderHierarchyData : INotifyPropertyChanged
	{
		private int gLevel = 0;
		public int Level
		{
			get
			{
				return gLevel;
			}
		}

		private FolderType gFolderType = FolderType.HierarchyData;
		public FolderType FolderType
		{
			get
			{
				return gFolderType;
			}
		}

		private Guid gID = Guid.Empty;
		public Guid ID
		{
			get
			{
				return gID;
			}
		}

		private Guid gParentID = Guid.Empty;
		public Guid ParentID
		{
			get
			{
				return gParentID;
			}
		}

		protected string gName = "";
		public string Name
		{
			get
			{
				return gName;
			}
			set
			{
				// Any textual change sets IsDirty, including a case-only one such as Docs to docs.
				// PreviousName is updated only when the lower-cased forms differ, so Docs to Files
				// records Docs, while Docs to docs keeps the earlier PreviousName. value must not
				// be null, because ToLower is called on it.
				if (gName.CompareTo(value) != 0)
				{
					gIsDirty = true;
					if (gName.ToLower().CompareTo(value.ToLower()) != 0)
						gPreviousName = gName;
				}
				gName = value;
			}
		}

		protected string gDescription = "";
		public string Description
		{
			get
			{
				return gDescription;
			}
			set
			{
				if (gDescription.CompareTo(value) != 0)
					gIsDirty = true;
				gDescription = value;
			}
		}

		protected bool gIsPublic = false;
		public bool IsPublic
		{
			get
			{
				return gIsPublic;
			}
			set
			{
				gIsPublic = value;
			}
		}

		protected int gImageIndex = -1;
		public int ImageIndex
		{
			get
			{
				return gImageIndex;
			}
			set
			{
				gImageIndex = value;
			}
		}

		/// <summary>
		/// Reads and writes the same gImageIndex as ImageIndex, so setting either one changes both.
		/// </summary>
		public int SelectedImageIndex
		{
			get
			{
				return gImageIndex;
			}
			set
			{
				gImageIndex = value;
			}
		}

		protected string gDestination = "";
		public string Destination
		{
			get
			{
				return gDestination;
			}
			set
			{
				gDestination = value;
			}
		}

		protected int gDestinationIndex = -1;
		public int DestinationIndex
		{
			get
			{
				return gDestinationIndex;
			}
			set
			{
				gDestinationIndex = value;
			}
		}

		private bool gIsDirty = false;
		public bool IsDirty
		{
			get
			{
				return gIsDirty;
			}
			// The setter is public, so callers can reset the flag; nothing in this class clears
			// it.
			set
			{
				gIsDirty = value;
			}
		}

		private string gPreviousName = "";
		public string PreviousName
		{
			get
			{
				return gPreviousName;
			}
		}

		public UserData UserData { get; set; }

		public bool InStorage { get; set; }

        public FolderHierarchyData Parent { get; set; }
		
		public FolderHierarchyData(FolderType pFolderType, Guid pID, Guid pParentID, string pName, string pDescription, bool pIsPublic, int pLevel, bool pInStorage)
		{
			// Fields are assigned directly rather than through the setters, so a new instance
			// starts with IsDirty false and PreviousName empty.
			gFolderType = pFolderType;
			gID = pID;
			gParentID = pParentID;
			gName = pName;
			gDescription = pDescription;
			gIsPublic = pIsPublic;
			gLevel = pLevel;
			InStorage = pInStorage;
		}
		
        #region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
		}

        #endregion
		
		/// <summary>
		/// With an empty description this gives, for example,
		/// HierarchyData:Docs::&lt;id&gt;:&lt;parentId&gt;:2.
		/// </summary>
		public override string ToString()
		{
			return FolderType.ToString() + ":" + Name + ":" + Description + ":" + ID.ToString() + ":" + ParentID.ToString() + ":" + Level.ToString();
		}
	}
}
