/*
 * A bindable list of the data sets in one workspace, with lookups by caption and by each data
 * set's Index property, an identifier distinct from its position in the list. New identifiers come
 * from GetNextIndex, parent links are resolved through them, and -1 means no data set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
	public class ProteusDataSets : BindingList<ProteusDataSet>
	{
        private Workspace gWorkspace;

        public ProteusDataSets(Workspace pWorkspace)
		{
            gWorkspace = pWorkspace;
		}

		/// <summary>
		/// Case-sensitive exact match that returns the first hit, or null; FindIndexFromCaption
		/// ignores case instead.
		/// </summary>
		public ProteusDataSet this[string pCaption]
		{
			get { return this.FirstOrDefault(v => v.Caption == pCaption); }
		}

        [XmlIgnore]
        public Workspace Workspace
        {
            get { return gWorkspace; }
            set { gWorkspace = value; }
        }

		/// <summary>
		/// Linear search on the Index property, not list position; returns null when nothing
		/// matches.
		/// </summary>
		public ProteusDataSet Find(int pIndex)
		{
			ProteusDataSet vPDS = null;
			foreach (ProteusDataSet v in this)
			{
				if (Convert.ToInt32(v.Index) == pIndex)
				{
					vPDS = v;
					break;
				}
			}
			return vPDS;
		}

		public int GetPFPCount()
		{
			int vPFPCount = 0;
			foreach (ProteusDataSet vPDS in this)
			{
				vPFPCount += vPDS.PFPs.Count;
			}
			return vPFPCount;
		}

		public int GetNextIndex()
		{
			int vID = -1;
			// One above the highest existing Index, for example 0, 3 and 1 give 4. An empty list
			// gives 0 because the search starts at -1.
			foreach (ProteusDataSet v in this) vID = Math.Max(vID, v.Index);
			return vID + 1;
		}

		public int FindIndexFromCaption(string pCaption)
		{
			int vIndex = -1;
			// A null or empty caption returns -1 without scanning. Otherwise both sides are
			// upper-cased, so the comparison ignores case.
			if (!string.IsNullOrEmpty(pCaption))
			{
				foreach (ProteusDataSet v in this)
				{
					if (v.Caption.ToUpper() == pCaption.ToUpper())
					{
						vIndex = v.Index;
						break;
					}
				}
			}
			return vIndex;
		}

		public ProteusDataSet FindFromCaption(string pCaption)
		{
			int vIndex = FindIndexFromCaption(pCaption);
			if (vIndex == -1) return null;
			else return Find(vIndex);
		}

        public override string ToString()
        {
            return Count.ToString();
        }

		public ProteusDataSet GetParentDataSet(ProteusDataSet pChildDataSet)
		{
			// ParentIndex is nullable, and both null and negative values mean the data set has no
			// parent.
			if (pChildDataSet != null && pChildDataSet.ParentIndex != null && pChildDataSet.ParentIndex > -1) return Find((int) pChildDataSet.ParentIndex);
			else return null;
		}

		public List<ProteusDataSet> GetAllExceptThis(int pThisIndex, bool pAddBlank)
		{
			List<ProteusDataSet> vPDSs = new List<ProteusDataSet>();
			if (pAddBlank)
			{
				// A placeholder with Index -1 lets a selection list offer a "no parent" choice. It
				// goes into the returned list only, never into this collection.
				ProteusDataSet vPDS = new ProteusDataSet();
				vPDS.Caption = "<No Parent>";
				vPDS.Index = -1;
				vPDSs.Add(vPDS);
			}
			foreach (ProteusDataSet v in this) { if (v.Index != pThisIndex) vPDSs.Add(v); }
			return vPDSs;
		}

		public List<ProteusDataSet> GetAllExceptThis(int pThisIndex)
		{
			return GetAllExceptThis(pThisIndex, false);
		}
	}
}
