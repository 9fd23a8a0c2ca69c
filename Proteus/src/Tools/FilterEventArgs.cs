/*
 * Carries a list of active filter strings and the source that produced them as the payload of a
 * filter event. Both are set by the constructor, and a handler may later change the source.
 */
using System;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Tools
{
    public class FilterEventArgs : System.EventArgs
    {
        #region FILTERSTRING PROPERTIES

        private ActiveFilterStringList gActiveFilterStrings = new ActiveFilterStringList("");
        public ActiveFilterStringList ActiveFilterStrings
        {
            get
            {
                return gActiveFilterStrings;
            }
        }

        private FilterSource gFilterSource = FilterSource.Undefined;
        public FilterSource FilterSource
        {
            get
            {
                return gFilterSource;
            }
            set
            {
                gFilterSource = value;
            }
        }

        #endregion

        /// <summary>
        /// The only constructor replaces both field defaults, so a caller never sees the empty list
        /// or the Undefined source.
        /// </summary>
        public FilterEventArgs(ActiveFilterStringList pActiveFilterStringList, FilterSource pFilterSource)
        {
            gActiveFilterStrings = pActiveFilterStringList;
            gFilterSource = pFilterSource;
        }
    }

}
