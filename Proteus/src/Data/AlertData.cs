/*
 * Holds one alert entry as five settable values: severity, index, filter, source and message. The
 * severity arrives as an AlertSeverity enum and is kept as its integer value, so ColSeverity reads
 * and writes a plain int.
 */
using BRAVEBEX.Proteus.Configuration.Data;

namespace Proteus.Data
{
	public class AlertData
	{
		private int gColSeverity;
		private int gColIndex;
		private string gColFilter;
		private string gColSource;
		private string gColAlertMessage;

		public int ColSeverity
		{
			get
			{
				return this.gColSeverity;
			}
			set
			{
				this.gColSeverity = value;
			}
		}
		public int ColIndex
		{
			get
			{
				return this.gColIndex;
			}
			set
			{
				this.gColIndex = value;
			}
		}
		public string ColFilter
		{
			get
			{
				return this.gColFilter;
			}
			set
			{
				this.gColFilter = value;
			}
		}
		public string ColSource
		{
			get
			{
				return this.gColSource;
			}
			set
			{
				this.gColSource = value;
			}
		}
		public string ColAlertMessage
		{
			get
			{
				return this.gColAlertMessage;
			}
			set
			{
				this.gColAlertMessage = value;
			}
		}

		/// <summary>
		/// The enum is cast to int here, so any later change to ColSeverity can set values that no
		/// AlertSeverity member matches.
		/// </summary>
		public AlertData(AlertSeverity pColSeverity, int pColIndex, string pColFilter, string pColSource, string pColAlertMessage)
		{
			this.gColSeverity = (int)pColSeverity;
			this.gColIndex = pColIndex;
			this.gColFilter = pColFilter;
			this.gColSource = pColSource;
			this.gColAlertMessage = pColAlertMessage;
		}
	}
}
