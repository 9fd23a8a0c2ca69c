/*
 * PeriodicTable is a QSBaseTable loaded from a data source; its select SQL passes through the
 * repository's field replacement, and it records whether its values are cumulated.
 * PeriodicTableList holds these tables and hands one out by data source entity id. It fills that
 * table on the first request, from the database or from offline data depending on the repository.
 */
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.Proteus.Configuration;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PeriodicTable : QSBaseTable
    {
        public bool HasCumulatedValues
        {
            get { return gHasCumulatedValues; }
            set { gHasCumulatedValues = value; }
        }
        private bool gHasCumulatedValues = true;

        public PeriodicTable(DataSourceBase pDataSource, bool pHasCumulatedValues, string pLogSource)
            : base(0, pDataSource, pLogSource)
        {
            // Overwrites the field's default of true with the caller's flag.
            HasCumulatedValues = pHasCumulatedValues;
        }

        public override string GetSelectSql()
        {
            string lResult = base.GetSelectSql();

            // The current repository rewrites the field references in the base SQL.
            lResult = Repository.Current.ReplaceFields(lResult);

            return lResult;
        }

        public override string GetTableName()
        {
            return base.GetTableName();
        }
    }

    public class PeriodicTableList
    {
        private MainDataSet gMainDataSet;
        private List<PeriodicTable> gData = new List<PeriodicTable>();

        public PeriodicTableList(MainDataSet pMainDataSet)
        {
            gMainDataSet = pMainDataSet;
        }

        /// <summary>
        /// Linear search: the first table whose entity id matches is used, later duplicates are
        /// never reached, and null is returned when nothing matches. An unloaded match is filled
        /// before it is returned, online or offline according to Repository.Current; a loaded match
        /// is returned as it is.
        /// </summary>
        internal PeriodicTable GetPeriodicTable(string pDataSourceName)
        {
            PeriodicTable lResult = null;

            for (int i = 0; i < gData.Count; i++)
            {
                PeriodicTable lPeriodicTable = gData[i];
                if (lPeriodicTable.DataSource.EntityID == pDataSourceName)
                {
                    lResult = gData[i];
                    if (lResult != null)
                    {
                        if (!lResult.TableLoaded)
                        {
                            if (!Repository.Current.IsOfflineData)
                                QSSQL.Fill(lResult);
                            else
                                QSSQL.FillOffline(lResult);
                        }
                    }
                    break;
                }
            }
            return lResult;
        }

        internal void Add(PeriodicTable pPeriodicTable)
        {
            gData.Add(pPeriodicTable);
        }

        internal int Count
        {
            get { return gData.Count; }
        }
    }
}
