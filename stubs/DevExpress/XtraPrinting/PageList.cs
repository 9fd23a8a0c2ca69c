// Stand-in for DevExpress PageList: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    public class PageList : List<Page>
    {
    }
}
