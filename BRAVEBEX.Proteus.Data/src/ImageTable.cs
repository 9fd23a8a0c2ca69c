/*
 * Defines an updatable table of stored images together with its row type. ImageTable passes its
 * SQL names, field lists and key column to CanUpDateTable with a fixed index of 0, and makes every
 * new row an ImageDataRow. ImageDataRow exposes the PrimKey, Image, Index, CreatedBy and Created
 * columns as typed properties. These properties read through the base row's typed getters and
 * write through SetValue, always by column name.
 */
using System;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using System.Collections.Generic;
using System.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ImageTable : CanUpDateTable
    {
        public ImageTable(DataSourceBase pDataSource, string pSqlTableName, string pSqlTableNameUpdate, List<string> pSqlFieldList, List<string> pSqlFieldListUpdate,
            string pColumn_UniqueID, string pLogSource)
            : base(0, pDataSource, pSqlTableName, pColumn_UniqueID, "", pSqlTableNameUpdate, pSqlFieldList, pSqlFieldListUpdate, false, typeof(string), pLogSource)
        {
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new ImageDataRow(pBuilder, LogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(ImageDataRow);
        }
    }

    public class ImageDataRow : CanUpdateDataRow
    {
        public ImageDataRow(DataRowBuilder pBuilder, string pLogSource)
            : base(pBuilder, pLogSource)
        {
        }

        /// <summary>
        /// Each property addresses its column by a fixed name, so the table's columns must carry
        /// exactly these names. Created passes DateTime.MinValue to GetDateTimeValue along with the
        /// name.
        /// </summary>
        public Guid PrimKey
        {
            get { return this.GetGuidValue("PrimKey"); }
            set { this.SetValue("PrimKey", value); }
        }

        public byte[] Image
        {
            get { return this.GetByteArrayValue("Image"); }
            set { this.SetValue("Image", value); }
        }

        public Int32 Index
        {
            get { return this.GetIntValue("Index"); }
            set { this.SetValue("Index", value); }
        }

        public String CreatedBy
        {
            get { return this.GetStringValue("CreatedBy"); }
            set { this.SetValue("CreatedBy", value); }
        }

        public DateTime Created
        {
            get { return this.GetDateTimeValue("Created", DateTime.MinValue); }
            set { this.SetValue("Created", value); }
        }

    }

}
