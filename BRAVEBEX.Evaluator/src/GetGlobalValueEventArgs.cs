/*
 * Carries one value lookup: the handler receives the name in ID and answers by setting Value.
 */
using System;

namespace BRAVEBEX.Evaluator
{
    public class GetGlobalValueEventArgs : EventArgs
    {
        public string ID
        {
            get;
            set;
        }

        public bool Handled
        {
            get;
            set;
        }

        public object Value
        {
            get;
            set;
        }
    }
}
