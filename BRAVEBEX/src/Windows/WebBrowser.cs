namespace BRAVEBEX.Windows
{
	/// <summary>
	/// Toolkit for website display.
	/// </summary>
	public class WebBrowser
	{
		/// <summary>
		/// Forces the IE8 mode on web browser.
		/// </summary>
		public static void ForceIE8ModeOnWebBrowser()
		{
			using(var targetKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
			{
				if (targetKey != null)
				{
					// The emulation setting is keyed by the executable's file name, so it applies
					// to any program with that name for this user.
					var keyName = System.IO.Path.GetFileName(System.Windows.Forms.Application.ExecutablePath);
					var keyValue = 8888; //Force IE8 mode.
					var oldValue = targetKey.GetValue(keyName);
					// Writes only when the stored value differs.
					if (oldValue == null || !(oldValue is int) || (int)oldValue != keyValue)
						targetKey.SetValue(keyName, keyValue);
				}
			}
		}
	}
}
