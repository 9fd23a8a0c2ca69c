/*
 * Event data holding two read-only integers, an old and a new index; the fields start at -1, but
 * the constructor always overwrites both.
 */
using System;

namespace Proteus.Tools
{
    public class ActivePDSEventArgs : EventArgs
    {
        int gOldIndex = -1;
        public int OldIndex
        {
            get { return gOldIndex; }
        }

        int gNewIndex = -1;
        public int NewIndex
        {
            get { return gNewIndex; }
        }

        public ActivePDSEventArgs(int pOldIndex, int pNewIndex)
        {
            gOldIndex = pOldIndex;
            gNewIndex = pNewIndex;
        }
    }
}
