/*
 * Defines an item for combo boxes and lists and a List subclass that holds such items. Each item
 * carries display text, either a Guid or a string key, an arbitrary data object and a tag.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Util
{
    public class QSComboItem
    {
        private string gDisplayText;
        private object gItemData;
        private Guid gId;
        private string gStringId;
        private object gTag;

        #region Constructors
        public QSComboItem() { }
        /// <summary>
        /// The Guid constructors leave StringID null and the string-key constructor leaves ID as
        /// Guid.Empty, so callers read whichever key matches how the item was built.
        /// </summary>
        public QSComboItem(Guid pId, string pDisplayText, object pItemData)
        {
            gDisplayText = pDisplayText;
            gId = pId;
            gItemData = pItemData;
        }

        public QSComboItem(string pStringId, string pDisplayText, object pItemData)
        {
            gDisplayText = pDisplayText;
            gStringId = pStringId;
            gItemData = pItemData;
        }

        public QSComboItem(Guid pId, string pDisplayText, object pItemData, object pTag)
        {
            gDisplayText = pDisplayText;
            gId = pId;
            gItemData = pItemData;
            gTag = pTag;
        }


        #endregion

        #region Accessors
        public string Text
        {
            get { return gDisplayText; }
            set { gDisplayText = value; }
        }

        public Guid ID
        {
            get { return gId; }
            set { gId = value; }
        }
        public string StringID
        {
            get { return gStringId; }
            set { gStringId = value; }
        }

        public object ItemData
        {
            get { return gItemData; }
            set { gItemData = value; }
        }

        public object Tag
        {
            get { return gTag; }
            set { gTag = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// List and combo controls that fall back to ToString show this text; a null display text
        /// yields null here.
        /// </summary>
        public override string ToString()
        {
            return gDisplayText;
        }
        #endregion

    }

    public class QSComboItems : List<QSComboItem>
    {
        // Don't really need to do anything here but make it happy.
        public QSComboItems()
        { }
    }
}
