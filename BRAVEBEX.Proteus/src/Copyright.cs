using System;
using System.Reflection;

namespace BRAVEBEX.Proteus
{
    public class Copyright
    {
        public const string COPYRIGHT_STARTYEAR = "1998";
        public const string COPYRIGHT_ENDYEAR = "2018";
        public const string COPYRIGHT_TEXT = "Copyright © 2018";
        public const string COPYRIGHT_FROMTO_TEXT = "Copyright © 1998-2018";

        public static string GetProductTitle()
        {
            string productTitle = "Proteus";

            object[] customAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(
                typeof(AssemblyProductAttribute), true);

            // When the entry assembly has no AssemblyProductAttribute, the default title set above
            // is returned; otherwise only the first attribute's Product value is used.
            if (customAttributes.Length != 0)
            {
                AssemblyProductAttribute info = (AssemblyProductAttribute)customAttributes[0];
                productTitle = info.Product;
            }
            return productTitle;
        }

        public static string GetProductTitleWithBuildNo()
        {
            Version buildNo = GetBuildNo();
            return $"{GetProductTitle()} (build: {buildNo}) - {COPYRIGHT_FROMTO_TEXT}";
        }

        public static System.Version GetBuildNo()
        {
            return Assembly.GetEntryAssembly().GetName().Version;
        }

        public static string GetFullCopyrightText()
        {
            string copyrightText = "Copyright © 1998-2018" + System.Environment.NewLine + "Garlevan" +
                System.Environment.NewLine + "ALL RIGHTS RESERVED";
            
            return copyrightText;
        }
    }
}
