using System.Collections.Generic;
using DevExpress.XtraPivotGrid;

namespace Proteus.Util
{
    /// <summary>The visible fields of a pivot grid and the area each one sits in.</summary>
    public class QSPivotGridInfo
    {
        public List<QSPivotFieldInfo> PivotKeyFields { get; set; } = new List<QSPivotFieldInfo>();
    }

    public class QSPivotFieldInfo
    {
        public string FieldName { get; set; }
        public PivotArea AreaName { get; set; }

        public QSPivotFieldInfo(string pFieldName, PivotArea pAreaName)
        {
            FieldName = pFieldName;
            AreaName = pAreaName;
        }
    }
}
