/*
 * Holds one alert definition as a set of XML-attribute properties: a filter, up to three summary
 * field and summary type pairs, a threshold kept as text, a message and a severity. An EntityID is
 * also kept, and ToString returns it as the display text. Clone produces a copy whose EntityID is
 * prefixed so the copy can be told apart. AlertSettings is a plain list of these settings, so a
 * whole group serializes as one collection.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
#endregion
namespace BRAVEBEX.Proteus.Configuration.Data
{
    /// <summary>
    /// PropertyOrder values run from 0 for EntityID through 10 for SummaryType3, all within the
    /// single Alert Settings category.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("An alert setting allows setting a filter and a summarytype, and comparing the returned value with a threshhold.  The formatting of the alertmessage can also be set.")]
    public class AlertSetting : ICloneable
    {
		private const AlertSummaryType DEFAULT_SUMMARYTYPE = AlertSummaryType.NotSet;
		
        [Description("The entityID used to refer to this AlertSetting")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(0)]
        [DisplayName("Filter")]
        public string EntityID { get; set; }

		
		[Description("The filter to apply to data before doing summary test")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(1)]
        [DisplayName("Filter")]
        public string Filter { get; set; }
		

		/// <summary>
		/// The explicit field initializer means a new instance reports NotSet. This includes one
		/// that XmlSerializer builds when the SummaryType attribute is absent.
		/// </summary>
		private AlertSummaryType gSummaryType = AlertSummaryType.NotSet;
		[Description("The main type of summary.  Count or Sum")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(2)]
        [DisplayName("SummaryType")]
		public AlertSummaryType SummaryType {
			get{return gSummaryType;}
			set{gSummaryType = value;} }

        [Description("Which field to do summary on?")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(3)]
        [DisplayName("SummaryField")]
        public string SummaryField { get; set; }

        /// <summary>
        /// Kept as a string, and this class does no parsing or range check, so any text, including
        /// an empty one, is accepted and serialized as given.
        /// </summary>
        [Description("The threshold value for triggering alert")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(4)]
        [DisplayName("ThresholdValue")]
        public string ThresholdValue { get; set; }
		
		[Description("The message if alert is triggered")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(5)]
        [DisplayName("AlertMessage")]
        public string AlertMessage { get; set; }
		
		[Description("How serious is the alert?  0=Warning, 1=Serious, 2=Critical")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(6)]
        [DisplayName("Severity")]
        [TypeConverter(typeof(StandardValuesConverter))]
        public AlertSeverity Severity { get; set; }

        [Description("Optional: Other summary info to add to alertmessage")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(7)]
        [DisplayName("SummaryField2")]
        public string SummaryField2 { get; set; }

        /// <summary>
        /// SummaryType2 and SummaryType3 use the same explicit NotSet backing field as SummaryType.
        /// </summary>
        private AlertSummaryType gSummaryType2 = AlertSummaryType.NotSet;
        [Description("see SummaryType")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(8)]
        [DisplayName("SummaryType2")]
        public AlertSummaryType SummaryType2
        {
            get { return gSummaryType2; }
            set { gSummaryType2 = value; }
        }

        [Description("see SummaryField2")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(9)]
        [DisplayName("SummaryField3")]
        public string SummaryField3 { get; set; }

        private AlertSummaryType gSummaryType3 = AlertSummaryType.NotSet;
        [Description("see SummaryType")]
        [XmlAttribute()]
        [Category("Alert Settings")]
        [PropertyOrder(10)]
        [DisplayName("SummaryType3")]
        public AlertSummaryType SummaryType3
        {
            get { return gSummaryType3; }
            set { gSummaryType3 = value; }
        }

        /// <summary>
        /// Returns EntityID, which is null for a setting whose EntityID was never set.
        /// </summary>
        public override string ToString()
        {
            return this.EntityID;
        }

        /// <summary>
        /// Assigns every property one by one into a new instance. EntityID is prefixed: 'Alert1'
        /// becomes 'Copy of Alert1', and a null EntityID gives 'Copy of ' because string
        /// concatenation treats null as empty. A property added to the class must also be copied
        /// here, or copies will leave it at its default.
        /// </summary>
        public object Clone()
        {
            AlertSetting lRetObj = new AlertSetting();
            lRetObj.AlertMessage = this.AlertMessage;
            lRetObj.Filter = this.Filter;
            lRetObj.Severity = this.Severity;
            lRetObj.SummaryField = this.SummaryField;
            lRetObj.SummaryField2 = this.SummaryField2;
            lRetObj.SummaryField3 = this.SummaryField3;
            lRetObj.SummaryType = this.SummaryType;
            lRetObj.SummaryType2 = this.SummaryType2;
            lRetObj.SummaryType3 = this.SummaryType3;
            lRetObj.ThresholdValue = this.ThresholdValue;
            lRetObj.EntityID = "Copy of " + this.EntityID;
            return lRetObj;
        }
    }

    /// <summary>
    /// A named List of AlertSetting with no members of its own, giving XmlSerializer and other code
    /// a concrete collection type.
    /// </summary>
    public class AlertSettings : List<AlertSetting>
    {
    }
}
