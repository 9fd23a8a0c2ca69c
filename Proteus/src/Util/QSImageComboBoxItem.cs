/*
 * A combo box item that carries a Guid, a data object and a tag beside its text. The constructors
 * pass the display text to the base as its value, with an empty description and image index -1.
 * The Text setter writes the base value too, so value and text stay equal. ToString returns the
 * display text, which is null for an item built with the parameterless constructor.
 */
using DevExpress.XtraEditors.Controls;
using System;

namespace Proteus.Util
{
    internal class QSImageComboBoxItem : ImageComboBoxItem
    {
        string gDisplayText = null;

        Guid gId;

        object gItemData = null;

        public QSImageComboBoxItem() { }
        
        public QSImageComboBoxItem(Guid pId, string pDisplayText, object pItemData)
            : base("", pDisplayText, -1)
        {
            gDisplayText = pDisplayText;
            gId = pId;

            gItemData = pItemData;
        }

        public QSImageComboBoxItem(Guid pId, string pDisplayText, object pItemData, object pTag)
            : base("", pDisplayText, -1)
        {
            gDisplayText = pDisplayText;
            gId = pId;
            gItemData = pItemData;
            gTag = pTag;
        }

        public string Text
        {
            get { return gDisplayText; }

            set
            {
                base.Value = value;
                gDisplayText = value;
            }
        }

        public Guid ID
        {
            get
            {
                return gId;
            }
            set
            {
                gId = value;
            }
        }

        public object ItemData
        {
            get
            {
                return gItemData;
            }
            set
            {
                gItemData = value;
            }
        }

        private object gTag;

        public object Tag
        {
            get
            {
                return gTag;
            }
            set
            {
                gTag = value;
            }
        }

        public override string ToString()
        {
            return gDisplayText;
        }
    }
}
