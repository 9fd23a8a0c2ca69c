/*
 * Row type for image records. Each stored field is a typed property that reads and writes, through
 * the base row's helpers, the column named by its string, so each string must match a column of
 * the table. ImageTable creates these rows and passes them its LogSource.
 */
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.TableConfiguration;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;

using System;
using System.Data;

using System.Windows.Forms;


namespace Proteus.Data
{
    public class ImageDataRow : CanUpdateDataRow
    {
        public ImageDataRow(
        DataRowBuilder pBuilder, String pLogSource
        )
            : base(pBuilder, pLogSource)
        {

        }

        #region Properties

        public Guid PrimKey { get { return GetGuidValue("PrimKey"); } set { SetValue("PrimKey", value); } }

        public Byte[] Image { get { return GetByteArrayValue("Image"); } set { SetValue("Image", value); } }

        public Int32 Index { get { return GetIntValue("Index"); } set { SetValue("Index", value); } }

        public String CreatedBy { get { return GetStringValue("CreatedBy"); } set { SetValue("CreatedBy", value); } }
        public DateTime Created { get { return GetDateTimeValue("Created",DateTime.MinValue); } set { SetValue("Created", value); } }
        #endregion
    }
}
