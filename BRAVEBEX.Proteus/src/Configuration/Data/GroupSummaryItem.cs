/*
 * Defines one group-row summary of a grid as three XML attributes (field, summary type, display
 * format), and a plain list type to hold several of them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    /// <summary>
    /// A summary shown in the group rows of a grid.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class GroupSummaryItem
    {
        [XmlAttribute, PropertyOrder(0)] public string FieldName { get; set; }
        [XmlAttribute, PropertyOrder(1)] public GroupSummaryType SummaryType { get; set; }
        [XmlAttribute, PropertyOrder(2)] public string DisplayFormat { get; set; }
        /// <summary>
        /// Returns FieldName as the text for the item, which is null until a field is set.
        /// </summary>
        public override string ToString() { return FieldName; }
    }

    public class GroupSummaryItemList : List<GroupSummaryItem> { }
}
