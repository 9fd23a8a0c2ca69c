/*
 * Defines the base for tool panels hosted by the main form, and a list that links those panels
 * together. Each control keeps its own filter strings and entity ID, and reports user changes by
 * raising FilterEvent or ActivePDSEvent. The list subscribes to both events in InitEvents. It
 * writes a changed filter into the main form's data set and then passes it to every other control,
 * so the control that raised it is not refiltered. Before a save, the list asks each control
 * whether it holds changes of its own.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraEditors;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.QA;
using DevExpress.XtraTreeList;
using BRAVEBEX.Proteus.Plugin;

namespace Proteus.Tools
{
	public class ProteusToolControl : XtraUserControl, IProteusApplicationPlugin {

		public event EventHandler FilterEvent;

		/// <summary>
		/// Replaced in Initialize, so strings stored here before that call do not carry over.
		/// </summary>
		private ActiveFilterStringList gActiveFilterStrings;
        public Workspace Workspace { get; set; }
        public string Login { get; set; }
        public MainForm MainForm { get; set; }
		private string gEntityID = "";

		public ProteusToolControl(){
			// MainForm is still null at this point, so the list gets an empty log source;
			// Initialize builds it again once the form is known.
			gActiveFilterStrings = new ActiveFilterStringList(GetLogSource());
		}

        public void Initialize(MainForm pMainForm)
        {
            MainForm = pMainForm;
            gActiveFilterStrings = new ActiveFilterStringList(GetLogSource());
        }

        public virtual string EntityID {
			get {
				return gEntityID;
			}
			set {
				gEntityID = value;
			}
		}

		public virtual ActiveFilterStringList ActiveFilterStrings {
			get {
				return gActiveFilterStrings;
			}
		}

		/// <summary>
		/// Derived controls override this to react to a filter; the base only copies the strings
		/// into its own list and reports 0.
		/// </summary>
		public virtual int ApplyFilter(ActiveFilterStringList pActiveFilterStrings) {
			gActiveFilterStrings.Set(pActiveFilterStrings);
			return 0;
		}
            
		/// <summary>
		/// Nothing happens when no handler is attached, which is the case until
		/// ProteusToolControlList.InitEvents has run.
		/// </summary>
		public virtual void OnFilterEvent(FilterEventArgs e) {
			if (FilterEvent != null) {
				FilterEvent(this, e);
			}
		}

		public event EventHandler ActivePDSEvent;

		public virtual void OnActivePDSEvent(ActivePDSEventArgs e) {
			if (ActivePDSEvent != null) {
				ActivePDSEvent(this, e);
			}
		}

		/// <summary>
		/// The base control ignores data set switches and always accepts them.
		/// </summary>
		public virtual bool ApplyActivePDS(int pOldIndex, int pNewIndex) {
			return true;
		}

		protected string GetLogSource() {
            if (MainForm != null) return MainForm.GetLogSource();
			else return "";
		}

        /// <summary>
        /// This method is called before data is saved in the main form. Use this method if this 
        /// control has to save some data not managed by the datacontrols
        /// manager. Return true if there are some changes, false otherwise.
        /// </summary>
        /// <returns></returns>
        public virtual bool OnBeforeSave()
        {
            // The base control has nothing of its own to save.
            return false;
        }
    }

	public class ProteusToolControlList {

        public event EventHandler FilterEvent;

        private MainForm gMainForm;
        public MainForm MainForm {
			get {
				return gMainForm;
			}
		}

		private List<ProteusToolControl> gData = new List<ProteusToolControl>();

        public ProteusToolControlList(MainForm pMainForm)
        {
            gMainForm = pMainForm;
        }

        internal void Add(ProteusToolControl pProteusToolControl) {
			// Null controls are skipped without error.
			if (pProteusToolControl != null)
				gData.Add(pProteusToolControl);
		}

		internal int Count {
			get {
				return gData.Count;
			}
		}

		internal void Clear() {
			gData.Clear();
		}

        protected void OnFilter(EventArgs e)
        {
            if (FilterEvent != null)
                FilterEvent(this, e);
        }
            
		/// <summary>
		/// Each call adds one more subscription per control, so calling it twice relays every event
		/// twice; run it once after all Add calls.
		/// </summary>
		public void InitEvents() {
			foreach (ProteusToolControl vProteusToolControl in gData) {
				vProteusToolControl.FilterEvent += new EventHandler(vProteusToolControl_FilterEvent);
				vProteusToolControl.ActivePDSEvent += new EventHandler(vProteusToolControl_ActivePDSEvent);
			}
		}

		void vProteusToolControl_ActivePDSEvent(object sender, EventArgs e) {
			// Both casts throw if a control raises the event with another sender or argument type.
			ProteusToolControl vSender = (ProteusToolControl)sender;
			ActivePDSEventArgs vActivePDSEventArgs = (ActivePDSEventArgs)e;
			ApplyActivePDSEvent(vSender, vActivePDSEventArgs);
		}

		public bool ApplyFilter(ProteusToolControl pSender, ActiveFilterStringList pActiveFilterStrings) {
			foreach (ProteusToolControl vProteusToolControl in gData) {
				// A null sender means the change does not come from a tool, so every control is
				// updated.
				if (pSender == null || pSender != vProteusToolControl) {
					vProteusToolControl.ApplyFilter(pActiveFilterStrings);
				}
			}
			// The main data set's filter is marked clean only after all tools have taken it.
			gMainForm.MainDataSet.ActiveFilterStrings.IsDirty = false;
			return true;
		}

		public bool ApplyActivePDSEvent(ProteusToolControl pSender, ActivePDSEventArgs pActivePDSEventArgs) {
			foreach (ProteusToolControl vProteusToolControl in gData) {
				if (pSender == null || pSender != vProteusToolControl)
					vProteusToolControl.ApplyActivePDS(pActivePDSEventArgs.OldIndex, pActivePDSEventArgs.NewIndex);
			}
			return true;
		}

		void vProteusToolControl_FilterEvent(object sender, EventArgs e) {
			ProteusToolControl vSender = (ProteusToolControl)sender;
			FilterEventArgs vFilterEventArgs = (FilterEventArgs)e;

			// The data set takes the new filter and its tables are told to refilter before the
			// other tools are called, so the data set already holds the new strings when they run.
			gMainForm.MainDataSet.ActiveFilterStrings = vFilterEventArgs.ActiveFilterStrings;
			gMainForm.MainDataSet.PDSTableList.DoFilterChange(gMainForm.MainDataSet.ActiveFilterStrings);

			ApplyFilter(vSender, vFilterEventArgs.ActiveFilterStrings);
		}

		public ProteusToolControl Find(string pEntityID) {
			ProteusToolControl vProteusToolControl = null;
			foreach (ProteusToolControl vVal in gData) {
				// Matches case-insensitively on the entity ID or on the control's class name. The
				// first match wins, and null means none was found. A null pEntityID throws.
				if (vVal.EntityID.ToLower().CompareTo(pEntityID.ToLower()) == 0 || vVal.GetType().Name.ToLower() == pEntityID.ToLower()) {
					vProteusToolControl = vVal;
					break;
				}
			}
			return vProteusToolControl;
		}

		public List<ProteusToolControl> Find(Type pType) {
			List<ProteusToolControl> vProteusToolControlList = new List<ProteusToolControl>();
			foreach (ProteusToolControl vVal in gData) {
				// Exact type match only: instances of subclasses of pType are not returned.
				if (vVal.GetType() == pType)
					vProteusToolControlList.Add(vVal);
			}
			return vProteusToolControlList;
		}

        public void Initialize(MainForm pMainForm) {
            foreach (ProteusToolControl vVal in gData)
            {
                vVal.Initialize(pMainForm);
            }
        }

        /// <summary>
        /// Called before data is saved by the data controls manager. 
        /// </summary>
        /// <returns></returns>
        public virtual int OnBeforeSave()
        {
            int vResult = 0;
            foreach (ProteusToolControl vProteusToolControl in gData)
            {
                // Every control is asked, even after one has reported changes; the result is how
                // many did, and 0 when none did.
                if (vProteusToolControl.OnBeforeSave()) vResult++;
            }
            return vResult;
		}
	}
}
