/*
 * Exposes a list of cut-off items, each a date span.
 */
using System.Collections.Generic;

namespace Garlevan.Project.Timephasing.Interfaces
{
    public interface ICutOffInterface
    {
        List<ICutOffItemInterface> CutOffItems
        {
            get;
        }


    }
}
