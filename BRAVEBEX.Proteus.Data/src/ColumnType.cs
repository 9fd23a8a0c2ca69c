/*
 * Describes columns for an import: a caption, whether the column is selected, its data type and an
 * optional regular expression. ColumnTypeList.Add fills the list from one string in which columns
 * are separated by '§'. Each column part is then split on '|' into caption, type name and regular
 * expression, in that order.
 */
using System;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class ColumnType
    {
        private string gCaption = "";
        public string Caption { get { return gCaption; } set { gCaption = value; } }

        /// <summary>
        /// Columns start selected, and the data type starts Undefined until a type is parsed or
        /// assigned.
        /// </summary>
        private bool gSelected = true;
        public bool Selected { get { return gSelected; } set { gSelected = value; } }

        private QSColumnDataType gColumnDataType = QSColumnDataType.Undefined;
        public QSColumnDataType ColumnDataType { get { return gColumnDataType; } set { gColumnDataType = value; } }

        /// <summary>
        /// Regular expression used as a filter to determine when the column is replaced by another value. (leave blank to use full field in import)
        /// </summary>
        private string gRegEx = "";
        public string RegEx { get { return gRegEx; } set { gRegEx = value; } }

        public ColumnType(string pCaption, bool pSelected, QSColumnDataType pColumnDataType)
        {
            this.Caption = pCaption;
            this.Selected = pSelected;
            this.ColumnDataType = pColumnDataType;
        }

        /// <summary>
        /// Parts beyond the third are ignored and parts that are missing keep their defaults; for
        /// example "Name" sets only the caption, and "Name|x|y|z" ignores "z".
        /// </summary>
        public ColumnType(string pColumn, string pLogSource)
        {
            if (!string.IsNullOrEmpty(pColumn))
            {
                string[] sCT = pColumn.Split('|');
                for (int i = 0; i < sCT.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            this.Caption = sCT[i];
                            break;
                        case 1:
                            try
                            {
                                // The type name is parsed case-insensitively; when parsing fails
                                // the error is logged and the type stays at its previous value,
                                // Undefined by default.
                                this.ColumnDataType = (QSColumnDataType)Enum.Parse(typeof(QSColumnDataType), sCT[i], true);
                            }
                            catch (Exception ex)
                            {
                                Log.AddLogMessage(pLogSource, LogInfoType.Error, "Invalid ColumnType : " + sCT[i] + ex.GetCustomExceptionMessage());
                            }
                            break;
                        case 2:
                            this.RegEx = sCT[i];
                            break;
                    }
                }
            }
        }
    }

    public class ColumnTypeList : System.Collections.Generic.List<ColumnType>
    {
        /// <summary>
        /// A null or empty input returns 0 and leaves the list as it is; any other input replaces
        /// the whole list.
        /// </summary>
        public int Add(string pColumns, string pLogSource)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(pColumns))
            {
                this.Clear();
                string[] sCols = pColumns.Split('§');
                // Empty parts are still added as columns with default values and are counted, so
                // "A§" gives 2 and "A§B§C" gives 3.
                for (int i = 0; i < sCols.Length; i++)
                {
                    this.Add(new ColumnType(sCols[i], pLogSource));
                    result++;
                }
            }
            return result;
        }
    }
}
