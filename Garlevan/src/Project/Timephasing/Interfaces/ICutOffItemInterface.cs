/*
 * A cut-off item held as a date span with settable start and end.
 */
using System;

namespace Garlevan.Project.Timephasing.Interfaces
{
    public interface ICutOffItemInterface
    {
        DateTime Start
        {
            get;
            set;
        }
        DateTime End
        {
            get;
            set;
        }

    }
}
