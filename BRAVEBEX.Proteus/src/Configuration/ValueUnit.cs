namespace BRAVEBEX.Proteus.Configuration {
	/// <summary>
	/// A value unit shown in the histogram dropdown.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(PropertySorter))]
	[System.ComponentModel.Description( "Defines a list of items to be used in histogram dropdown" )]
	public class ValueUnit {
		/// <summary>
		/// Empty constructor for serialization
		/// </summary>
		public ValueUnit() {
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caption"></param>
		/// <param name="isDefault"></param>
		/// <param name="useCalendar"></param>
		public ValueUnit( string caption, bool isDefault, bool useCalendar ) {
			// Only UseCalendar has order 21, so in the property grid it sorts after Caption and
			// IsDefault.
			Caption = caption;
			IsDefault = isDefault;
			UseCalendar = useCalendar;
		}

		/// <summary>
		/// The item's Text
		/// </summary>
		[System.ComponentModel.Description( "The text shown in dropdowns for selecting valueunits" )]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(0)]
        public string Caption { get; set; }
        
        /// <summary>
		/// If true, this value unit is the default at startup
		/// </summary>
		[System.ComponentModel.Description( "Set to true if this should be the default at startup" )]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(1)]
        public bool IsDefault { get; set; }
        
        /// <summary>
		/// If true, the quantity to spread is divided by the object's calendar work hours
		/// </summary>
        [System.ComponentModel.Description("If true, the quantity to spread will be the object quantity divided by this factor: Object's calendar WorkHours.")]
        [System.Xml.Serialization.XmlAttribute]
        [PropertyOrder(21)]
        public bool UseCalendar { get; set; }
        
        /// <summary>
        /// Return text as string
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return this.Caption;
        }
    }
}
