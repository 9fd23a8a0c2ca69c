/*
 * Collects SaveData entries in a bindable list and keeps a lazily computed count of entries in
 * error. Add builds each entry, marks it in error when its row already carries a row error, and
 * invalidates the cached count. ResetNumberInError invalidates the count when entries change in
 * other ways. GetErrorString joins the results of one row's error entries.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    using System.Collections.Generic;
    using System.ComponentModel;

    public class SaveDataList : BindingList<SaveData>
    {
        /// <summary>
        /// -1 means the count must be recomputed on the next read.
        /// </summary>
        private int gNumberInError = -1;
        private List<CanUpDateTable> gCanUpDateTableList = new List<CanUpDateTable>();

        #region Public Properties

        public int NumberInError
        {
            get
            {
                // A recount runs only after invalidation; for example, three entries with two in
                // error give 2 until the next reset.
                if (this.gNumberInError == -1)
                {
                    this.gNumberInError = 0;
                    foreach (var lSaveData in this)
                    {
                        if (lSaveData.InError)
                        {
                            this.gNumberInError += 1;
                        }
                    }
                }

                return this.gNumberInError;
            }
        }

        #endregion

        #region Public Methods


        public void ResetNumberInError()
        {
            this.gNumberInError = -1;
        }

        public SaveData Add(string pSQL, string pResult, SQLType pSQLType, CanUpdateDataRow pCanUpdateDataRow, PDSTableRow pPDSTableRow, bool pDelete)
        {
            SaveData lSaveData = new SaveData(pSQL, pResult, pSQLType, pCanUpdateDataRow, pPDSTableRow, pDelete);
            this.Add(lSaveData);
            // The cast throws if the row's base table is not a CanUpDateTable; Contains keeps the
            // list free of duplicates.
            if (!gCanUpDateTableList.Contains((CanUpDateTable)pCanUpdateDataRow.QSBaseTable))
                gCanUpDateTableList.Add((CanUpDateTable)pCanUpdateDataRow.QSBaseTable);
            this.gNumberInError = -1;
            if (!string.IsNullOrEmpty(pCanUpdateDataRow.RowError))
            {
                lSaveData.Result = pCanUpdateDataRow.RowError;
                lSaveData.InError = true;
            }

            return lSaveData;
        }

        

        public string GetErrorString(PDSTableRow pPDSTableRow)
        {
            string lError = "";

            foreach (var lSaveData in this)
            {
                if (lSaveData.PDSTableRow == pPDSTableRow && lSaveData.InError)
                {
                    // Results are joined with no separator, and an empty string is returned when
                    // none match.
                    lError += lSaveData.Result; 
                }
            }

            return lError;
        }

        #endregion

    }
}
