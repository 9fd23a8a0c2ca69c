using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace BRAVEBEX.Windows.Utilities
{
	public class ColorHelper
	{
		private const string TRANSPARENCY_SEPCHAR = ",";

		/// <summary>
		/// Crée une couleur à partir d'une chaine et d'un niveau de transparence (suppose une valeur entre 0 et 255)	
		/// </summary>
		/// <param name="pColor"></param>
		/// <param name="pAlpha"></param>
		/// <returns></returns>
		public static Color ColorFromString(string pColor, object pAlpha)
		{
			// Null or blank alpha leaves the alpha the parsed string produced.
			if ((pAlpha == null) || (pAlpha.ToString().Trim() == "")) return ColorFromString(pColor);

			double vAlpha = 0; //valeur par défaut ==> transparence totale
			if (pAlpha.ToString().Length > 0) vAlpha = Convert.ToDouble(pAlpha);
			if (vAlpha > 255) vAlpha = 255;
			if (vAlpha < 0) vAlpha = 0;

			Color vColor = ColorFromString(pColor);
			return Color.FromArgb(Convert.ToInt32(vAlpha), vColor);
		}

		/// <summary>
		/// Retourne la couleur complémentaire à la couleur passée
		/// </summary>
		/// <param name="pColor"></param>
		/// <returns></returns>
		public static Color ComplementaryColor(Color pColor)
		{
			int vR = 255 - pColor.R;
			int vV = 255 - pColor.G;
			int vB = 255 - pColor.B;

			return Color.FromArgb(pColor.A, vR, vV, vB);
		}

		/// <summary>
		/// Retourne une couleur lisible à partir d'une couleur passée en paramètre
		/// </summary>
		/// <param name="pColor"></param>
		/// <returns></returns>
		public static Color ReadableColor(Color pColor)
		{
			int vR = pColor.R;
			int vV = pColor.G;
			int vB = pColor.B;

			// Distance from black over 128 counts as light, so most colors above dark grey get
			// black text; for example (100,100,0) gives about 141 and returns black.
			if (Math.Sqrt(vR * vR + vV * vV + vB * vB) > 128) return Color.Black;
			else return Color.White;
		}


		/// <summary>
		/// Convert a color to an int
		/// </summary>
		/// <param name="pColor"></param>
		/// <returns></returns>
		public static int ConvertToInt(Color pColor)
		{
			// Packs in BGR order: red (255,0,0) gives 255, blue (0,0,255) gives 16711680.
			int vValue = pColor.R + 256 * pColor.G + 65536 * pColor.B;

			return vValue;
		}

		/// <summary>
		/// Gets the hex color equivalent.
		/// </summary>
		/// <param name="pColor">Color.</param>
		/// <param name="pVBAFormat">Specifies if output must be in VBA format.</param>
		/// <returns>The color as an hex string.</returns>
		public static string GetHexColor(Color pColor, bool pVBAFormat)
		{
			var vColorR = String.Format("{0:x}", pColor.R);
			if (vColorR.Length < 2) vColorR = "0" + vColorR;
			var vColorG = String.Format("{0:x}", pColor.G);
			if (vColorG.Length < 2) vColorG = "0" + vColorG;
			var vColorB = String.Format("{0:x}", pColor.B);
			if (vColorB.Length < 2) vColorB = "0" + vColorB;

			// The VBA form lists blue, green, red: (255,128,0) gives "0080ff" versus "#ff8000".
			if (pVBAFormat) return String.Format("{2}{1}{0}", vColorR, vColorG, vColorB);
			else return String.Format("#{0}{1}{2}", vColorR, vColorG, vColorB);
		}

		/// <summary>
		/// Gets the hex color equivalent.
		/// </summary>
		/// <param name="pColor">Color.</param>
		/// <returns>The color as an hex string.</returns>
		public static string GetHexColor(Color pColor)
		{
			return GetHexColor(pColor, false);
		}

		/// <summary>
		/// Convert un color to a hex code
		/// </summary>
		/// <param name="pColor"></param>
		/// <returns></returns>
		public static string ConvertToHex(Color pColor)
		{
			int vValue = ConvertToInt(pColor);

			// No zero padding, so pure red yields "FF", not "0000FF".
			string vHex = vValue.ToString("X");

			return vHex;
		}

		/// <summary>
		/// Method to convert a string in the form of [#RRGGBB] or [R,G,B], or of a name of .net color to a color
		/// WARNING: colors are converted in ARGB and alpha is set to 0 by default
		/// </summary>
		/// <param name="pColor"></param>
		/// <returns></returns>
		public static Color ColorFromString(string pColor)
		{
			// Strings starting with "{" return gray without parsing.
			if (pColor == null || pColor.StartsWith("{")) return Color.Gray;
			// Prefixes recurse on the rest, so "!?red" is the complement of the readable color for
			// red.
			if (pColor.StartsWith("!"))
			{
				string vSubColor = pColor.Substring(1);
				return ComplementaryColor(ColorFromString(vSubColor));
			}
			if (pColor.StartsWith("?"))
			{
				string vSubColor = pColor.Substring(1);
				return ReadableColor(ColorFromString(vSubColor));
			}

			int vColorValue = 0;
			// Is it in the RGB form ?
			if (pColor.Contains(TRANSPARENCY_SEPCHAR))
			{
				string[] vSplit = pColor.Split(TRANSPARENCY_SEPCHAR.ToCharArray());
				try
				{
					vSplit[1] = vSplit[1].Trim();
					int vAvailability = 0;
					if (vSplit[1].IndexOf("%") > -1)
					{
						vSplit[1] = vSplit[1].Replace("%", "");
						vAvailability = Convert.ToInt32(ToDouble(vSplit[1], 0) * 255 / 100);

					}
					else if (!String.IsNullOrEmpty(vSplit[1])) vAvailability = Convert.ToInt16(vSplit[1]);
					// Only the upper bound is clamped; a negative alpha makes FromArgb throw and
					// the catch returns black.
					if (vAvailability > 255) vAvailability = 255;
					return Color.FromArgb(vAvailability, ColorFromString(vSplit[0].Trim()));
				}
				catch (Exception)
				{
					return Color.Black;
				}
			}

			vColorValue = 0;

			// Is it an integer?
			if (int.TryParse(pColor, out vColorValue))
				return Color.FromArgb(vColorValue);

			if (pColor.Contains("-"))
			{
				// A dash form is "c1-c2:percent", with 50 percent if omitted or unparsable, e.g.
				// "red-blue:25".
				var vColorRange = pColor.Split(new Char[] { ':' });
				double vPercentage = 0;
				double vColorPercentage = 50;
				try
				{
					if (vColorRange.Length > 1)
					{
						if (double.TryParse(vColorRange[1], out vPercentage)) vColorPercentage = Convert.ToDouble(vColorRange[1].Trim());
					}


					var vColorArray = vColorRange[0].Split(new Char[] { '-' });
					return ColorInterpolate(ColorFromString(vColorArray[0].Trim()), ColorFromString(vColorArray[1].Trim()), vColorPercentage);
				}
				catch (Exception)
				{
					return Color.Black;
				}
			}

			pColor = pColor.Trim().ToLower();

			if (pColor.StartsWith("#"))
			{
				// Hex
				string vHexValue = pColor.Substring(1);
				try
				{
					vColorValue = int.Parse(vHexValue, System.Globalization.NumberStyles.HexNumber);
				}
				catch
				{
				}
				// Fewer than eight hex digits means no alpha was given, so alpha is forced to 255;
				// "#ff0000" becomes opaque red.
				if (vHexValue.Length < 8)
				{
					vColorValue = vColorValue | -16777216;
				}
				return Color.FromArgb(vColorValue);
			}
			if (pColor.StartsWith("0x") || pColor.StartsWith("&h"))
			{
				throw new Exception("Not supported!");
			}
			try
			{
				// FromName does not throw on unknown names; it returns a color with zero ARGB, so
				// the numeric branch below is reached only if FromName throws.
				var vColor = System.Drawing.Color.FromName(pColor);
				return vColor;
			}
			catch { }
			// Is it a number ?
			try
			{
				vColorValue = int.Parse(pColor, System.Globalization.NumberStyles.Any);
				if (vColorValue <= 0x1000000)
				{
					vColorValue = vColorValue | -16777216;
				}
				return Color.FromArgb(vColorValue);
			}
			catch { }


			return Color.Black; //Default color		
		}

		private static double ToDouble(object pValue, double pValueOnError)
		{
			double vRet = 0;
			// A null value returns 0, not the value given for errors.
			if (pValue == null) return vRet;

			// Current culture is tried first; the fallback replaces commas with a point for
			// invariant parsing.
			if (double.TryParse(pValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out vRet))
			{
				return vRet;
			}

			// essai sur un nombre en invariant
			var vStr = pValue.ToString().Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
			if (double.TryParse(vStr, NumberStyles.Float, CultureInfo.InvariantCulture, out vRet))
			{
				return vRet;
			}

			return pValueOnError;
		}

		public static Color ColorInterpolate(Color pColor1, Color pColor2, double pPercentage)
		{

			double vPercentage = pPercentage;
			if (vPercentage < 0) vPercentage = 0;
			if (vPercentage > 100) vPercentage = 100;
			// Percent is clamped to 0..100, then scaled to 0..1; 25 between (0,0,0) and (200,0,0)
			// gives red 50.
			vPercentage /= 100;

			byte vRed1 = pColor1.R;
			byte vRed2 = pColor2.R;
			byte vGreen1 = pColor1.G;
			byte vGreen2 = pColor2.G;
			byte vBlue1 = pColor1.B;
			byte vBlue2 = pColor2.B;

			double vRed = vRed1 * (1 - vPercentage) + vRed2 * vPercentage;
			double vGreen = vGreen1 * (1 - vPercentage) + vGreen2 * vPercentage;
			double vBlue = vBlue1 * (1 - vPercentage) + vBlue2 * vPercentage;

			try
			{
				// Fractions are truncated, and alpha is always 255 whatever the inputs' alpha.
				return Color.FromArgb((int)vRed, (int)vGreen, (int)vBlue);
			}
			catch (Exception)
			{
				return Color.Black;
			}
		}

	}
}
