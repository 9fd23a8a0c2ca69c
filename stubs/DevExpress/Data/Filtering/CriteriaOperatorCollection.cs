// Stand-in for DevExpress CriteriaOperatorCollection: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }
}
