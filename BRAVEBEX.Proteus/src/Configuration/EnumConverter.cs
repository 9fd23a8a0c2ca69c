using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace BRAVEBEX.Proteus.Configuration
{
	#region EnumKindConverter
	/// <summary>
	/// Offers every chart marker kind as a standard value.
	/// </summary>
	public class EnumKindConverter : StandardValuesConverter
	{
		public EnumKindConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList(Enum.GetValues(typeof(DevExpress.XtraCharts.MarkerKind)));
		}
	} 
	#endregion
	#region EnumFillModeConverter
	/// <summary>
	/// Offers every chart fill mode.
	/// </summary>
	public class EnumFillModeConverter : StandardValuesConverter
	{
		public EnumFillModeConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList(Enum.GetValues(typeof(DevExpress.XtraCharts.FillMode)));
		}
	} 
	#endregion

	#region EnumPolygonGradientModeConverter
	/// <summary>
	/// Offers every polygon gradient mode.
	/// </summary>
	public class EnumPolygonGradientModeConverter : StandardValuesConverter
	{
		public EnumPolygonGradientModeConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList(Enum.GetValues(typeof(DevExpress.XtraCharts.PolygonGradientMode)));
		}
	} 
	#endregion

	#region EnumRectangleGradientModeConverter
	/// <summary>
	/// Offers every rectangle gradient mode.
	/// </summary>
	public class EnumRectangleGradientModeConverter : StandardValuesConverter
	{
		public EnumRectangleGradientModeConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList(Enum.GetValues(typeof(DevExpress.XtraCharts.RectangleGradientMode)));
		}
	} 
	#endregion

	#region EnumFontStyleConverter
	/// <summary>
	/// Offers every font style value.
	/// </summary>
	public class EnumFontStyleConverter : StandardValuesConverter
	{
		public EnumFontStyleConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList(Enum.GetValues(typeof(FontStyle)));
		}
	} 
	#endregion

	#region EnumFontNameConverter
	/// <summary>
	/// Offers the names of fonts installed on this machine, so the list varies between machines.
	/// </summary>
	public class EnumFontNameConverter : StandardValuesConverter
	{
		public EnumFontNameConverter() : base()
		{
			// Create an array list to store enumeration values.
			InstalledFontCollection vInstalledFonts = new InstalledFontCollection();

			try
			{
				// The list is created before enumeration, so a failure part-way keeps the names
				// already added.
				this.values = new ArrayList();
				foreach ( FontFamily vFont in vInstalledFonts.Families )
				{
					this.values.Add( vFont.Name );
				}
			}
			catch( System.Exception e )
			{

			}
		}
	} 
	#endregion

	#region EnumNamedColorsConverter
	/// <summary>
	/// Offers colour names, not values, so the property stores the name text.
	/// </summary>
	public class EnumNamedColorsConverter : StandardValuesConverter
	{
		public EnumNamedColorsConverter() : base()
		{
			// Create an array list to store enumeration values.
			this.values = new ArrayList( Enum.GetNames(typeof(System.Drawing.KnownColor)));
		}
	} 
	#endregion

	#region EnumDialogControlConverter
	/// <summary>
	/// Fixed set of control type names a dialog field can use; the names are stored as text.
	/// </summary>
	public class EnumDialogControlConverter : StandardValuesConverter
	{
		public EnumDialogControlConverter() : base()
		{
			// Create an array list to store enumeration values.
            try
            {
                this.values = new ArrayList();
                this.values.Add("ComboBox");
                this.values.Add("CheckedComboBox");
                this.values.Add("LookupEdit");
                this.values.Add("DatePicker");
                this.values.Add( "TextBox" );
                this.values.Add( "CheckBox" );
            }
            catch (System.Exception vError)
            {

            }
		}
	}
	
	#endregion
}
