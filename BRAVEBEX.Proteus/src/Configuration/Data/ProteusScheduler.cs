/*
 * Describes a scheduler control as a flat set of string settings, all serialized as XML
 * attributes. These cover general display text and image size, the three data sets that feed
 * appointments, resources and the location list, and a grid layout name. Two groups of field-name
 * mappings follow, one for appointment fields and one for resource fields. ToString returns
 * EntityID as the display text.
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
    ///<Summary>
    ///The Properties required to define a Proteus Scheduler
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("The Properties required to define a Proteus Scheduler")]
    public class ProteusScheduler
    {
        /// <summary>
        /// PropertyOrder numbering restarts at 0 in each Category: General, SourceData, Appointment
        /// and Resource.
        /// </summary>
        [Description("The ID used to refer to the Scheduler")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(0)]
        public string EntityID { get; set; }

        [Description("The Tab caption or title of dock panel")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(1)]
        public string Caption { get; set; }

        [Description("The Description of Scheduler for user documentation purposes")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(2)]
        public string Description { get; set; }

        /// <summary>
        /// One number sets both sides, and two numbers separated by a semicolon set width then
        /// height: '32' means 32 by 32, and '48;32' means 48 wide and 32 high. The text is stored
        /// unparsed here.
        /// </summary>
        [Description("The Size of the resource images.  In only one number is given it is used for both width and height, otherwise width and height can be given with semicolon separator")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(3)]
        public string ResourceImageSize { get; set; }

        [Description("The Caption to show above the Location List grid")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(4)]
        public string LocationListCaption { get; set; }

        /// <summary>
        /// The SourceData properties name data sets rather than holding data, and the names are
        /// kept as plain strings with no check that they exist.
        /// </summary>
        [Description("The DataSource for the Appointments")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(0)]
        public string AppointmentDataSet { get; set; }

        [Description("The DataSource for the Resources")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(1)]
        public string ResourceDataSet { get; set; }

        [Description("The DataSource for the LocationList")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(2)]
        public string LocationListDataSet { get; set; }

        /// <summary>
        /// A single layout name serves both the Resource Filter grid and the Location List grid, so
        /// both take the same layout.
        /// </summary>
        [Description("The name of the public Layout to use for the Resource Filter and Location List Grids")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(3)]
        public string GridLayout { get; set; }


        /// <summary>
        /// Each AptMap property names the appointment data field that supplies that appointment
        /// field. For example, AptMapStart set to 'StartTime' takes each appointment's start from a
        /// column called StartTime. A null mapping is left out of the serialized XML.
        /// </summary>
        [Description("Appointment mapping of Subject field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(0)]
        public string AptMapSubject { get; set; }

        [Description("Appointment mapping of Description field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(1)]
        public string AptMapDescription { get; set; }

        [Description("Appointment mapping of ResourceId field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(2)]
        public string AptMapResourceId { get; set; }

        [Description("Appointment mapping of Start field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(3)]
        public string AptMapStart { get; set; }

        [Description("Appointment mapping of End field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(4)]
        public string AptMapEnd { get; set; }

        [Description("Appointment mapping of Status field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(5)]
        public string AptMapStatus { get; set; }

        [Description("Appointment mapping of Location field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(6)]
        public string AptMapLocation { get; set; }

        [Description("Appointment mapping of Type field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(7)]
        public string AptMapType { get; set; }

        [Description("Appointment mapping of Label field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(8)]
        public string AptMapLabel { get; set; }

        [Description("Appointment mapping of AllDay field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(9)]
        public string AptMapAllDay { get; set; }

        [Description("Appointment mapping of ReminderInfo field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(10)]
        public string AptMapReminderInfo { get; set; }

        [Description("Appointment mapping of RecurrenceInfo field")]
        [XmlAttribute()]
        [Category("Appointment")]
        [PropertyOrder(11)]
        public string AptMapRecurrenceInfo { get; set; }

        /// <summary>
        /// The ResMap properties do the same for resources; for example, ResMapCaption set to
        /// 'Name' takes each resource's caption from a Name field.
        /// </summary>
        [Description("Resource mapping of Id field")]
        [XmlAttribute()]
        [Category("Resource")]
        [PropertyOrder(0)]
        public string ResMapId { get; set; }

        [Description("Resource mapping of Caption field")]
        [XmlAttribute()]
        [Category("Resource")]
        [PropertyOrder(1)]
        public string ResMapCaption { get; set; }

        [Description("Resource mapping of Color field")]
        [XmlAttribute()]
        [Category("Resource")]
        [PropertyOrder(2)]
        public string ResMapColor { get; set; }

        [Description("Resource mapping of Image field")]
        [XmlAttribute()]
        [Category("Resource")]
        [PropertyOrder(3)]
        public string ResMapImage { get; set; }

        /// <summary>
        /// Returns EntityID, null when unset.
        /// </summary>
        public override string ToString()
        {
            return this.EntityID;
        }
    }
}
