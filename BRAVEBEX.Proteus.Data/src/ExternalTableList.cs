/*
 * Holds the ExternalTable instances created for a MainDataSet, hands them out by index and data
 * type, and loads each table the first time it is requested. GetExternalTableList is the lazy-load
 * point. When Repository.Current.IsOfflineData is false, an unloaded table is filled through
 * QSSQL.Fill, after its ExecuteSQL when one is set; when it is true, the table is filled through
 * QSSQL.FillOffline. Add and Count are internal, so only code in the same assembly fills the list.
 * Dispose clears and disposes the tables and drops both references.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.Proteus.Util;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ExternalTableList : IDisposable
    {
        private List<ExternalTable> gData = new List<ExternalTable>();
        private MainDataSet gMainDataSet;

        public ExternalTableList(MainDataSet pMainDataSet)
        {
            gMainDataSet = pMainDataSet;
        }

        public List<ExternalTable> GetAll()
        {
            return gData;
        }

        public List<ExternalTable> GetExternalTableList(int pIndex, DataType pDataType)
        {
            var lList = new List<ExternalTable>();

            // Matches require both the same DataType and the same Index. A table whose Index
            // matches but whose type differs is neither returned nor loaded.
            foreach (var lExternalTable in this.gData)
            {
                if (lExternalTable.DataType == pDataType && lExternalTable.Index == pIndex)
                {
                    if (lExternalTable != null)
                    {
                        // Only tables not yet loaded are filled. Tables that are already loaded
                        // are added to the result unchanged.
                        if (!lExternalTable.TableLoaded)
                        {
                            if (!Repository.Current.IsOfflineData)
                            {
                                // ExecuteSQL runs only when the table's connection is a
                                // SqlDataConnectionBase. For any other connection it is skipped
                                // and the fill still goes ahead.
                                if (!String.IsNullOrEmpty(lExternalTable.ExecuteSQL) && lExternalTable.DataSource.DataConnection is SqlDataConnectionBase)
                                    ((SqlDataConnectionBase) lExternalTable.DataSource.DataConnection).Execute(
                                        lExternalTable.ExecuteSQL);
                                QSSQL.Fill(lExternalTable);
                            }
                            else
                            {
                                QSSQL.FillOffline(lExternalTable);
                            }
                        }

                        lList.Add(lExternalTable);
                    }
                }
            }

            return lList;
        }

        internal void Add(ExternalTable pExternalTable)
        {
            gData.Add(pExternalTable);
        }


        internal int Count
        {
            get { return gData.Count; }
        }

        #region IDisposable Members

        /// <summary>
        /// The null check lets a second Dispose call pass without error, because the first call
        /// sets gData to null. After disposal, GetAll returns null.
        /// </summary>
        public void Dispose()
        {
            if (this.gData != null)
            {
                foreach(var lItem in gData)
                {
                    lItem.Clear();
                    lItem.Dispose();
                }
                this.gData.Clear();
            }
            this.gMainDataSet = null;
            this.gData = null;
        }

        #endregion
    }
}
