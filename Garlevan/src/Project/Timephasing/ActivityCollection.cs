/*
 * A plain list of IPeriodizable activities with no added behaviour.
 */
using System.Collections.Generic;

namespace Garlevan.Project.Timephasing
{
    public class ActivityCollection : System.Collections.Generic.List<IPeriodizable>
    {
    }
}
