/*
 * Holds data sources in a binding list and looks them up by entity ID, by predicate or by
 * accessibility context, each lookup scanning items in list order. Every list change is raised
 * again as a PropertyChanged event named "ListChanged", so listeners on either interface see
 * edits.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Represents a dynamic collection of <see cref="DataSourceBase"/> instances.
    /// </summary>
    public class DataSourceCollection : BindingList<DataSourceBase>, INotifyPropertyChanged
    {
        /// <summary>
        ///   Finds single item.
        /// </summary>
        public DataSourceBase Find(string pEntityID)
        {
            // Stays null when the ID is null or empty or when no item matches.
            DataSourceBase value = null;
            if (!string.IsNullOrEmpty(pEntityID))
            {
                foreach (var item in this)
                {
                    // Matching ignores case by lowering both sides, and items with a null EntityID
                    // are skipped. Because the loop breaks on the first hit, duplicate IDs such as
                    // "Orders" and "ORDERS" return whichever comes first in the list.
                    if (item.EntityID != null && item.EntityID.ToLower().CompareTo(pEntityID.ToLower()) == 0)
                    {
                        value = item;
                        break;
                    }
                }
            }
            return value;
        }

                /// <summary>
        ///   Finds all items that match supplied predicate.
        /// </summary>
        public List<DataSourceBase> FindAll(Predicate<DataSourceBase> pFunction)
        {
            var list = new List<DataSourceBase>();
            foreach (var item in this)
                if (pFunction(item))
                    list.Add(item);
            return list;
        }

        /// <summary>
        ///   Fires OnPropertyChanged() event.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // The base call raises ListChanged before PropertyChanged is raised.
            base.OnListChanged(e);
            OnPropertyChanged("ListChanged");
        }

        /// <summary>
        ///   Converts list to array of strings.
        /// </summary>
        public string[] ToStringArray()
        {
            var array = new string[Count];
            for (var i = 0; i < Count; i++)
            {
                array[i] = this[i].EntityID;
            }
            // The array is sorted, so its order can differ from the list order, and any null
            // EntityID is copied in as null.
            Array.Sort(array);
            return array;
        }

        public List<DataSourceBase> GetDataSources(DataSourceAccessibilityContext pAccessibilityContext)
        {
            // Defaults to including items whose context is Undefined.
            return GetDataSources(pAccessibilityContext, true);
        }

        public List<DataSourceBase> GetDataSources(DataSourceAccessibilityContext pAccessibilityContext,
            bool pIncludeUndefined)
        {
            var list = new List<DataSourceBase>();
            foreach (var item in this)
            {
                // With pIncludeUndefined true, a request for any context also returns items marked
                // Undefined.
                if ((item.AccessibilityContext == pAccessibilityContext) ||
                    (pIncludeUndefined && item.AccessibilityContext == DataSourceAccessibilityContext.Undefined))
                    list.Add(item);
            }
            return list;
        }

        public List<string> GetDataSourceEntityIDs(DataSourceAccessibilityContext pAccessibilityContext,
            bool pAddBlankItem)
        {
            var list = new List<string>();
            // The optional blank entry always sits at index 0; unlike GetDataSources, Undefined
            // items are never added here.
            if (pAddBlankItem) list.Add("");
            foreach (var item in this)
            {
                if (item.AccessibilityContext == pAccessibilityContext)
                    list.Add(item.EntityID);
            }
            return list;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string pPropertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(pPropertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        #endregion
    }
}
