/*
 * Updatable table for image records. The constructor forwards to the base table the select and
 * update table names, their field lists and the unique-id column. The row overrides make every row
 * an ImageDataRow that receives the table's LogSource.
 */
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.TableConfiguration;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;

using System;
using System.Collections.Generic;
using System.Data;

using System.Windows.Forms;


namespace Proteus.Data
{
    public class ImageTable : CanUpDateTable
    {
        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods

        #region Instance

        public ImageTable(
        DataSourceBase pDataSource, String pSqlTableName,
        String pSqlTableNameUpdate,
        List<String> pSqlFieldList, 
        List<String> pSqlFieldListUpdate,
        String pColumn_UniqueID,
        String pLogSource
        ) : base(0,
                                      pDataSource, pSqlTableName, 
                                      pColumn_UniqueID,
                                      "",
                                 pSqlTableNameUpdate,pSqlFieldList, pSqlFieldListUpdate, false, 
                                 typeof(String), 
                                 pLogSource)
        {

        }
        /// <summary>
        /// DataTable calls this for each new row; LogSource is passed on so each row carries the
        /// table's log source.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new ImageDataRow(pBuilder,LogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(ImageDataRow);
        }

        #endregion Instance
    }
}
