/*
 * Describes one named group of grid columns, chosen either by an internal column type or by a
 * regular expression. Each group also carries a merge type and whether it starts checked. The
 * properties are serialized as XML attributes.
 */
using System.ComponentModel;
using System.Xml.Serialization ;

namespace BRAVEBEX.Proteus.Configuration
{
	#region GridColumnCategory
	[TypeConverter(typeof(PropertySorter)), Description("Allows users to define named groups of fields using regular expressions or refer to internal enumeration: SQL, Shadow, CalcDynamic, CalcStatic, Internal. ")]	
	public class GridColumnCategory
	{
		[Description("The visible caption shown for this Category"), XmlAttribute]
		[PropertyOrder(0)]
		public string Caption { get; set; }

		[Description("Internal type"), XmlAttribute]
		[PropertyOrder(1)]
		public GridColumnTypeInternal InternalType { get; set; }

		[Description("Regular Expression"), XmlAttribute]
		[PropertyOrder(2)]
		public string RegExPattern { get; set; }

		[Description("Merge Type"), XmlAttribute]
		[PropertyOrder(3)]
		public GridColumnMergeType MergeType { get; set; }

        [Description("True if item should be default checked at startup" ),XmlAttribute]
        [PropertyOrder(4)]
        [DisplayName("Default Checked")]
        public bool DefaultChecked { get; set; }

		/// <summary>
		/// Returns Caption, so lists and the property grid show a category by its caption.
		/// </summary>
		public override string ToString()
		{
			return Caption;
		}
	}
	#endregion
}
