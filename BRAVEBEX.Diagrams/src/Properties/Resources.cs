using System.Drawing;

namespace BRAVEBEX.Diagrams.Properties
{
	/// <summary>
	/// The images of the navigation buttons. The original bitmaps are not in the sources: these are blank placeholders.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap bullet_arrow_top { get { return new Bitmap(16, 16); } }
		internal static Bitmap bullet_arrow_up { get { return new Bitmap(16, 16); } }
		internal static Bitmap bullet_arrow_down { get { return new Bitmap(16, 16); } }
	}
}
