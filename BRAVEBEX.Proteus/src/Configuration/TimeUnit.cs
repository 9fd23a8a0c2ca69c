using System.Xml.Serialization;
using DevExpress.XtraCharts;

namespace BRAVEBEX.Proteus.Configuration {
	/// <summary>
	/// A time unit used in periodization.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(PropertySorter))]
	[System.ComponentModel.Description( "Defines a list of time units to be used in periodization" )]
	public class TimeUnit {
		/// <summary>
		/// Empty constructor for serialization
		/// </summary>
		public TimeUnit() {
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pCaption"></param>
		/// <param name="pDateFormat"></param>
		/// <param name="pMeasurementUnit"></param>
		/// <param name="pIsDefault"></param>
		public TimeUnit(string pCaption, string pDateFormat, DateTimeMeasureUnit pMeasurementUnit, bool pIsDefault) {
			// The constructor leaves gMeasurementUnitString null, so MeasurementUnitString falls
			// back to the enum name.
			gCaption = pCaption;
			gDateFormat = pDateFormat;
			gMeasurementUnit = pMeasurementUnit;
			gIsDefault = pIsDefault;
		}
		private DateTimeMeasureUnit gMeasurementUnit;
		private string gMeasurementUnitString;
        private string gCaption = "";
		private string gDateFormat="";
		private bool gIsDefault=false;

		/// <summary>
		/// The item's Text
		/// </summary>
		[System.ComponentModel.Description( "The text shown in dropdowns for selecting timeunits" )]
		[System.Xml.Serialization.XmlAttribute]
        [PropertyOrder(0)]
        public string Caption {
			get { return gCaption; }
			set {
					gCaption = value;
			}
		}
        /// <summary>
        /// Format of period's date, such as dd.MM.yy
        /// </summary>
        [System.ComponentModel.Description("Format of the timeunit. Should confom to the .NET formatting (such as 'dd.MM.yy') but has an addition: '[Week]' returns iso-week (E.g: 52-08).  The format [Month_S] is also supported, returning months starting on last Sunday in month.")]
        [PropertyOrder(1)]
        public string DateFormat {
			get { return gDateFormat; }
			set {
				gDateFormat = value;
			}
		}
		/// <summary>
		/// Init the DateTimeMeasurementunit used to get dataticks for the chart.
		/// </summary>
		[System.ComponentModel.Description( "Specify ticker intervals. 1=Day, 2=Week, 3=Month, 4=Quarter, 5=Year" )]
		[System.Xml.Serialization.XmlAttribute]
        [PropertyOrder(2)]
        public DateTimeMeasureUnit MeasurementUnit {
			get { return gMeasurementUnit; }
            set {
                gMeasurementUnit = value;
			}
		}
		/// <summary>
		/// If true, sets this TimeUnit as default
		/// </summary>
		[System.ComponentModel.Description( "Set to true if this should be the default at startup." )]
		[System.Xml.Serialization.XmlAttribute]
        [PropertyOrder(3)]
        public bool IsDefault {
			get { return gIsDefault; }
			set {
					gIsDefault = value;
			}
		}

		/// <summary>
		/// Init dayticks or other custom ticker intervals.
		/// </summary>
		[System.ComponentModel.Description( "Specify custom ticker intervals or return DateTimeMeasurementUnit as string. 1=Day, 2=Week, 3=Month, 4=Quarter, 5=Year" )]
		[System.Xml.Serialization.XmlAttribute]
        [PropertyOrder(4)]
        public string MeasurementUnitString {
			// When no explicit string was set, the enum name is returned, so a unit built from the
			// constructor yields "Month" and not an empty string.
			get {
                if (!string.IsNullOrEmpty(gMeasurementUnitString))
                    return gMeasurementUnitString;
                else
				return gMeasurementUnit.ToString(); }
			set { 
                // The raw string is kept even when it matches no case below, so "Cutoff" survives
                // serialization while the enum holds Month.
                gMeasurementUnitString=value;
                // Matching is exact and case-sensitive; "day" or any unknown string leaves
                // gMeasurementUnit at its previous value.
                if (value == "Day")
					gMeasurementUnit = DateTimeMeasureUnit.Day;
				else if (value == "Week")
					gMeasurementUnit = DateTimeMeasureUnit.Week;
				else if (value == "Month")
					gMeasurementUnit = DateTimeMeasureUnit.Month;
				else if (value == "Quarter")
					gMeasurementUnit = DateTimeMeasureUnit.Quarter;
				else if (value == "Year")
					gMeasurementUnit = DateTimeMeasureUnit.Year;
                else if (value == "Cutoff")
                    gMeasurementUnit = DateTimeMeasureUnit.Month;
            }
		}

		/// <summary>
		/// Return the Text property
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			return Caption;
		}
		                
        /// <summary>
        /// Returns true if this is a cutoff time unit
        /// </summary>
        /// <returns></returns>
        public bool IsCutoff() {
            // True only when MeasurementUnitString was set to exactly "Cutoff"; a unit built with
            // the constructor never reports as cutoff.
            return MeasurementUnitString == "Cutoff";
        }
	}

	/// <summary>
	/// A collection of TimeUnit.
	/// </summary>
	public class TimeUnits:System.Collections.Generic.List<TimeUnit> {
		/// <summary>
		/// Constructor
		/// </summary>
		public TimeUnits() {
		}
	}
}
