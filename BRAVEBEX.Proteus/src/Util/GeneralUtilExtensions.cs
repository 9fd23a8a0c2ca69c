using System;
using System.Globalization;

namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// Extension forms of helpers the code calls on the object itself.
    /// </summary>
    public static class GeneralUtilExtensions
    {
        public static string GetCustomExceptionMessage(this Exception e)
        {
            return GeneralUtil.GetCustomExceptionMessage(e);
        }

        public static string GetFormattedValue(this object pValue, string pFormat)
        {
            return GridUtil.GetFormattedValue(pValue, pFormat);
        }

        public static string GetDateSeparator(this CultureInfo pCulture)
        {
            return pCulture.DateTimeFormat.DateSeparator;
        }
    }
}
