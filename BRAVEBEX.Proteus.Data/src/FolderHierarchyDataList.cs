/*
 * Builds a bindable folder tree of saved UserData entries, split under a Public and a Private
 * root, and tracks which entry is the default. LoadData rebuilds everything. It creates a working
 * list in gFolderHierarchyDataList, adds both roots, places each record under its root or under a
 * private path folder, and optionally adds missing [Default] entries. It then copies the working
 * list into this list, skipping repeated IDs. The lookup and name-check helpers search the working
 * list, so they find nothing until LoadData has run. The Public and Private default properties on
 * the working list point at [Default] entries, while the ones on this list end up pointing at
 * parent folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class FolderHierarchyDataList : BindingList<FolderHierarchyData>
    {
        /// <summary>
        /// Working list filled by LoadData. Its own gFolderHierarchyDataList stays null, so the
        /// helpers only work when called on the outer list.
        /// </summary>
        private FolderHierarchyDataList gFolderHierarchyDataList;

        public const string PUBLIC_NAME = "Public";
        public const string PRIVATE_NAME = "Private";
        public const string DEFAULT_NAME = "[Default]";
        public const string DEFAULT_DESCRIPTION = "Default - Used at startup";

        public FolderHierarchyData PrivateDefaultFolderHierarchyData { get; set; }
        public FolderHierarchyData PublicDefaultFolderHierarchyData { get; set; }
        public FolderHierarchyData DefaultFolderHierarchyData { get; set; }

        /// <summary>
        /// Adds a level-1 entry to this list only, not to the working list, so the Find helpers and
        /// name checks do not see it.
        /// </summary>
        public FolderHierarchyData Add(FolderType pFolderType, Guid pFolderHierarchyRef, Guid pID, string pName, string pDescription, bool pIsPublic)
        {
            var lFolderHierarchyData = new FolderHierarchyData(pFolderType, pID, pFolderHierarchyRef, pName, pDescription, pIsPublic, 1, false);
            this.Add(lFolderHierarchyData);
            return lFolderHierarchyData;
        }

        /// <summary>
        /// Removes the entry from both this list and the working list, so LoadData must have
        /// created the working list first.
        /// </summary>
        public void Delete(FolderHierarchyData pFolderHierarchyData)
        {
            this.Remove(pFolderHierarchyData);
            this.gFolderHierarchyDataList.Remove(pFolderHierarchyData);
        }

        private FolderHierarchyData Find(Guid pObjectRef)
        {
            FolderHierarchyData lFolderHierarchyData = null;

            if (this.gFolderHierarchyDataList != null)
            {
                foreach (FolderHierarchyData lTmpFolderHierarchyData in this.gFolderHierarchyDataList)
                {
                    if (lTmpFolderHierarchyData.ID == pObjectRef)
                    {
                        lFolderHierarchyData = lTmpFolderHierarchyData;
                        break;
                    }
                }
            }
            return lFolderHierarchyData;
        }

        /// <summary>
        /// Case-insensitive name match on the working list, where the first hit wins. Returns null
        /// when the working list is not set.
        /// </summary>
        private FolderHierarchyData Find(string pName)
        {
            FolderHierarchyData lFolderHierarchyData = null;

            if (this.gFolderHierarchyDataList != null)
            {
                foreach (FolderHierarchyData lTmpFolderHierarchyData in this.gFolderHierarchyDataList)
                {
                    if (lTmpFolderHierarchyData.Name.ToLower().CompareTo(pName.ToLower()) == 0)
                    {
                        lFolderHierarchyData = lTmpFolderHierarchyData;
                        break;
                    }
                }
            }
            return lFolderHierarchyData;
        }

        /// <summary>
        /// Matches only level-0 private folders that carry no UserData, ignoring case. Because the
        /// Private root also fits these conditions, a path of "private" resolves to that root.
        /// </summary>
        private FolderHierarchyData FindPrivateFolder(string pName)
        {
            if (this.gFolderHierarchyDataList != null)
            {
                foreach (FolderHierarchyData lTmpFolderHierarchyData in this.gFolderHierarchyDataList)
                {
                    if (lTmpFolderHierarchyData.Level == 0 && !lTmpFolderHierarchyData.IsPublic && lTmpFolderHierarchyData.UserData == null
                            && lTmpFolderHierarchyData.Name.ToLower().CompareTo(pName.ToLower()) == 0)
                        return lTmpFolderHierarchyData;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches by UserData reference and returns the first entry built for that record, or
        /// null.
        /// </summary>
        public FolderHierarchyData Find(UserData pUserData)
        {
            FolderHierarchyData lFolderHierarchyData = null;

            if (this.gFolderHierarchyDataList != null)
            {
                foreach (FolderHierarchyData lTmpFolderHierarchyData in this.gFolderHierarchyDataList)
                {
                    if (lTmpFolderHierarchyData.UserData == pUserData)
                    {
                        lFolderHierarchyData = lTmpFolderHierarchyData;
                        break;
                    }
                }
            }
            return lFolderHierarchyData;
        }

        /// <summary>
        /// Each time another entry (with a different ID) at the same level and visibility has the
        /// name, ignoring case, the method appends 2 and restarts the scan. With Report and Report2
        /// already present, Report becomes Report2 and then Report22. A null folder or an empty
        /// name returns pName unchanged.
        /// </summary>
        public string CheckIfValidName(string pName, FolderHierarchyData pFolderHierarchyData)
        {
            string lResult = pName;

            if (this.gFolderHierarchyDataList != null && pFolderHierarchyData != null && !String.IsNullOrEmpty(lResult))
            {
                // Check
                int i = 0;
                string lAddString = "2";
                while (i < this.gFolderHierarchyDataList.Count)
                {
                    FolderHierarchyData lFolderHierarchyData = this.gFolderHierarchyDataList[i];
                    if (lFolderHierarchyData.ID != pFolderHierarchyData.ID && lFolderHierarchyData.Level == pFolderHierarchyData.Level
                            && lFolderHierarchyData.IsPublic == pFolderHierarchyData.IsPublic)
                    {
                        if (lFolderHierarchyData.Name.ToLower().CompareTo(lResult.ToLower()) == 0)
                        {
                            lResult = lResult + lAddString;
                            i = 0;
                        }
                        else
                            i++;
                    }
                    else
                        i++;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Uses the same comparison as CheckIfValidName but does not rename, and stops at the first
        /// clash. The folder's own entry is excluded by ID.
        /// </summary>
        public bool CheckIfNameExists(string pName, FolderHierarchyData pFolderHierarchyData)
        {
            bool lResult = false;

            if (this.gFolderHierarchyDataList != null && pFolderHierarchyData != null && !String.IsNullOrEmpty(pName))
            {
                // Check
                int i = 0;
                while (i < this.gFolderHierarchyDataList.Count && !lResult)
                {
                    FolderHierarchyData lFolderHierarchyData = this.gFolderHierarchyDataList[i];
                    if (lFolderHierarchyData.ID != pFolderHierarchyData.ID && lFolderHierarchyData.Level == pFolderHierarchyData.Level
                            && lFolderHierarchyData.IsPublic == pFolderHierarchyData.IsPublic)
                    {
                        if (lFolderHierarchyData.Name.ToLower().CompareTo(pName.ToLower()) == 0)
                        {
                            lResult = true;
                        }
                        else
                            i++;
                    }
                    else
                        i++;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Variant for a name not yet attached to any folder. Nothing is excluded, so any entry
        /// with the same name, level and visibility counts as a clash.
        /// </summary>
        public bool CheckIfNameExists(string pName, int pLevel, bool pIsPublic)
        {
            bool lResult = false;

            if (this.gFolderHierarchyDataList != null && !String.IsNullOrEmpty(pName))
            {
                // Check
                int i = 0;
                while (i < this.gFolderHierarchyDataList.Count && !lResult)
                {
                    FolderHierarchyData lFolderHierarchyData = this.gFolderHierarchyDataList[i];
                    if (lFolderHierarchyData.Level == pLevel && lFolderHierarchyData.IsPublic == pIsPublic)
                    {
                        if (lFolderHierarchyData.Name.ToLower().CompareTo(pName.ToLower()) == 0)
                        {
                            lResult = true;
                        }
                        else
                            i++;
                    }
                    else
                        i++;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Creates a level-0 [Default] filter entry with a new ID and inserts it directly after its
        /// parent in the working list, or appends it when the parent is last. It then records the
        /// entry as the working list's public or private default, following the parent's
        /// visibility. pUserData is null for placeholder defaults, and the method always returns
        /// true.
        /// </summary>
        private bool AddDefault(UserData pUserData, FolderHierarchyData pParentFolderHierarchyData)
        {
            bool lResult = true;

            FolderHierarchyData lDefaultFolderHierarchyData = new FolderHierarchyData(FolderType.Filter, Guid.NewGuid(), pParentFolderHierarchyData.ID, 
                DEFAULT_NAME, DEFAULT_DESCRIPTION, pParentFolderHierarchyData.IsPublic, 0, false);
            lDefaultFolderHierarchyData.Parent = pParentFolderHierarchyData;
            lDefaultFolderHierarchyData.UserData = pUserData;

            int lIndex = this.gFolderHierarchyDataList.IndexOf(pParentFolderHierarchyData) + 1;
            if (lIndex < this.gFolderHierarchyDataList.Count)
                this.gFolderHierarchyDataList.Insert(lIndex, lDefaultFolderHierarchyData);
            else
                this.gFolderHierarchyDataList.Add(lDefaultFolderHierarchyData);

            if (pParentFolderHierarchyData.IsPublic)
                this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData = lDefaultFolderHierarchyData;
            else
                this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData = lDefaultFolderHierarchyData;
            
            return lResult;
        }

        /// <summary>
        /// Picks the working list's DefaultFolderHierarchyData from its public or private [Default]
        /// entry, but only an entry backed by a UserData record; placeholder entries leave the
        /// default unset. Both default properties must be non-null, which LoadData with
        /// pAddDefaultIfNotExist set to true ensures. Always returns true.
        /// </summary>
        private bool SetDefault(DefaultLayoutSource pDefaultLayoutSource)
        {
            bool lResult = true;

            switch (pDefaultLayoutSource)
            {
                case DefaultLayoutSource.Public:
                    if (this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData.UserData != null)
                    {
                        this.gFolderHierarchyDataList.DefaultFolderHierarchyData = this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData;
                    }
                    break;
                case DefaultLayoutSource.Private:
                    if (this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData.UserData != null)
                    {
                        this.gFolderHierarchyDataList.DefaultFolderHierarchyData = this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData;
                    }
                    break;
                case DefaultLayoutSource.LastModified:
                    // Use youngest
                    if (this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData.UserData != null
                        && this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData.UserData != null)
                    {
                        // The private entry wins only when it is strictly newer, so equal Updated
                        // values pick the public one. If either entry lacks a record, no default
                        // is chosen.
                        if (this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData.UserData.Updated > this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData.UserData.Updated)
                        {
                            this.gFolderHierarchyDataList.DefaultFolderHierarchyData = this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData;
                        }
                        else
                        {
                            this.gFolderHierarchyDataList.DefaultFolderHierarchyData = this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData;
                        }
                    }
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Returns the number of entries created, counting [Default] entries, placeholders and
        /// filters, including any that step 4 later skips for a repeated ID.
        /// </summary>
        public int LoadData(UserDataList pUserDataList, bool pAddDefaultIfNotExist, string pLogSource)
        {
            int lResult = 0;

            // Clears this list and replaces the working list, so each call starts from nothing.
            this.Clear();
            this.gFolderHierarchyDataList = new FolderHierarchyDataList();

            // ( Privat/Public main element (Level 0) )
            FolderHierarchyData lFolderHierarchyDataPublic = this.gFolderHierarchyDataList.Find(PUBLIC_NAME);
            FolderHierarchyData lFolderHierarchyDataPrivat = this.gFolderHierarchyDataList.Find(PRIVATE_NAME);

            if (lFolderHierarchyDataPublic == null)
            {
                lFolderHierarchyDataPublic = new FolderHierarchyData(FolderType.HierarchyData, Guid.NewGuid(), Guid.Empty, PUBLIC_NAME, "", true, 0, true);
                this.gFolderHierarchyDataList.Add(lFolderHierarchyDataPublic);
            }

            if (lFolderHierarchyDataPrivat == null)
            {
                lFolderHierarchyDataPrivat = new FolderHierarchyData(FolderType.HierarchyData, Guid.NewGuid(), Guid.Empty, PRIVATE_NAME, "", false, 0, true);
                this.gFolderHierarchyDataList.Add(lFolderHierarchyDataPrivat);
            }

            // 2 ... a lot ... hiarchy
            pUserDataList.Sort();
            FolderHierarchyData lParentFolderHierarchyData = null;
            foreach (UserData lUserData in pUserDataList)
            {
                bool lIsDefaultFolderHierarchyData = false;
                // A record captioned [Default] becomes the default entry under its root instead of
                // a normal filter. A second such record of the same visibility adds another entry
                // and replaces the working list's default.
                if (lUserData.Caption.CompareTo(DEFAULT_NAME) == 0)
                {
                    if (!lUserData.Public)
                    {
                        AddDefault(lUserData, lFolderHierarchyDataPrivat);
                        // The outer default property is pointed at the root folder, not at the new
                        // [Default] entry.
                        this.PrivateDefaultFolderHierarchyData = lParentFolderHierarchyData = lFolderHierarchyDataPrivat;
                    }
                    else
                    {
                        AddDefault(lUserData, lFolderHierarchyDataPublic);
                        this.PublicDefaultFolderHierarchyData = lParentFolderHierarchyData = lFolderHierarchyDataPublic;
                    }
                    lIsDefaultFolderHierarchyData = true;
                    lResult++;
                }
                else
                {
                    if (!lUserData.Public)
                    {
                        // if path given
                        if (!String.IsNullOrEmpty(lUserData.Path))
                        {
                            // A non-empty Path names a level-0 private folder, which is reused if
                            // it exists and otherwise created and added once. Public records
                            // always go under the Public root, and their Path is ignored.
                            lParentFolderHierarchyData = this.FindPrivateFolder(lUserData.Path);
                            if (lParentFolderHierarchyData == null)
                            {
                                lParentFolderHierarchyData = new FolderHierarchyData(FolderType.HierarchyData, Guid.NewGuid(), Guid.Empty, lUserData.Path, "", false, 0, true);
                                this.gFolderHierarchyDataList.Add(lParentFolderHierarchyData);
                            }
                        }
                        else
                            lParentFolderHierarchyData = lFolderHierarchyDataPrivat;


                        this.PrivateDefaultFolderHierarchyData = lParentFolderHierarchyData;
                    }
                    else
                    {
                        lParentFolderHierarchyData = lFolderHierarchyDataPublic;
                        this.PublicDefaultFolderHierarchyData = lParentFolderHierarchyData;
                    }
                }
                if (!lIsDefaultFolderHierarchyData)
                {
                    Guid lID = Guid.NewGuid();
                    // The record's PrimKey becomes the entry ID when it is set, so records sharing
                    // a key produce repeated IDs that step 4 logs and drops. An empty Guid gets a
                    // fresh ID instead.
                    if (lUserData.PrimKey != Guid.Empty)
                        lID = lUserData.PrimKey;

                    FolderHierarchyData lFolderHierarchyData = new FolderHierarchyData(FolderType.Filter, lID,
                        lParentFolderHierarchyData.ID, lUserData.Caption, lUserData.Description, lUserData.Public, 1, true);
                    lFolderHierarchyData.UserData = lUserData;
                    lFolderHierarchyData.Parent = lParentFolderHierarchyData;
                    this.gFolderHierarchyDataList.Add(lFolderHierarchyData);
                    lResult++;
                }
            }

            if (pAddDefaultIfNotExist)
            {
                // 3 ... add default
                // Add default if not existing
                if (this.gFolderHierarchyDataList.PrivateDefaultFolderHierarchyData == null)
                {
                    AddDefault(null, lFolderHierarchyDataPrivat);
                    lResult++;
                }
                if (this.gFolderHierarchyDataList.PublicDefaultFolderHierarchyData == null)
                {
                    AddDefault(null, lFolderHierarchyDataPublic);
                    lResult++;
                }
            }

            // 4 ... copy all to base list
            List<Guid> lFolderHierarchyRefAddedList = new List<Guid>();
            // Copies entries in order and keeps the first entry for each ID. Later entries with
            // the same ID are only logged as errors under pLogSource.
            foreach (FolderHierarchyData lFolderHierarchyData in this.gFolderHierarchyDataList)
            {
                if (!lFolderHierarchyRefAddedList.Contains(lFolderHierarchyData.ID))
                {
                    lFolderHierarchyRefAddedList.Add(lFolderHierarchyData.ID);
                    this.Add(lFolderHierarchyData);
                }
                else
                {
                    Log.AddLogMessage(pLogSource, LogInfoType.Error, "Loading file Failed. : " + lFolderHierarchyData.Name
                        + " : A file containing the ID does already exist");
                }
            }

            // 5 ... setting public/private defaults
            if (this.PrivateDefaultFolderHierarchyData == null)
            {
                this.PrivateDefaultFolderHierarchyData = lFolderHierarchyDataPrivat;
            }
            if (this.PublicDefaultFolderHierarchyData == null)
            {
                this.PublicDefaultFolderHierarchyData = lFolderHierarchyDataPublic;
            }

            return lResult;
        }

        /// <summary>
        /// Always adds missing defaults, which is what allows SetDefault to read both working-list
        /// defaults. DefaultFolderHierarchyData stays null when the chosen source has no
        /// UserData-backed [Default] entry.
        /// </summary>
        public int LoadData(UserDataList pUserDataList, DefaultLayoutSource pDefaultLayoutSource, string pLogSource)
        {
            int lResult = this.LoadData(pUserDataList, true, pLogSource);

            // load default filter
            this.SetDefault(pDefaultLayoutSource);
            this.DefaultFolderHierarchyData = this.gFolderHierarchyDataList.DefaultFolderHierarchyData;

            return lResult;
        }
    }
}
