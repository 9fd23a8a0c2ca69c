using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Reflection;

namespace BRAVEBEX.Windows
{

	/// <summary>
	/// Handles registry access
	/// </summary>
	public class RegistrySettings
	{
		private static string gProductName = "";
		private static string gCompanyName = "";

		public static string ProductName
		{
			get
			{
				// An empty or null override falls back to the entry assembly name.
				if (!string.IsNullOrEmpty(gProductName)) return gProductName;
				else
				{
					Assembly vAssembly = Assembly.GetEntryAssembly();
					//if there is no entry assembly, then we are dealing with task from active-X dll
					// so we need to get excuting assembly
					if (vAssembly == null) vAssembly = Assembly.GetExecutingAssembly();

					return vAssembly.GetName().Name;
				}
			}
			set
			{
				gProductName = value;
			}
		}

		public static string CompanyName
		{
			get
			{
                if (!string.IsNullOrEmpty(gCompanyName)) return gCompanyName;
                else return "Garlevan";
			}
			set
			{
				gCompanyName = value;	
			}
		}

		public static string RegistryKeyName
		{
			// With default company and entry assembly App the key is
			// Software\Garlevan\App\Settings.
			get { return @"Software\" + CompanyName + "\\" + ProductName + @"\Settings"; }
		}

		public static string QSRegistryKeyName
		{
			get { return @"Software\Quantum Solutions\" + ProductName + @"\Settings"; }
		}


		/// <summary>
		/// Recursively transfers all subkeys and their values to the new location.
		/// </summary>
		/// <param name="pFromKey"></param>
		/// <param name="pToKey"></param>
		private static void MoveRegistryKeyValues(RegistryKey pFromKey, RegistryKey pToKey)
		{
			// Steps through each SubKey and recursively transfers all values
			foreach (string vX in pFromKey.GetSubKeyNames())
				MoveRegistryKeyValues(pFromKey.OpenSubKey(vX), pToKey.CreateSubKey(vX));

			// Transfers values from current RegiKey
			string[] vValueNames = pFromKey.GetValueNames();
			foreach (string vValueName in vValueNames)
			{
				Object vObjValue = pFromKey.GetValue(vValueName);
				pToKey.SetValue(vValueName, vObjValue);
			}
		}

		/// <summary>
		/// Returns the application registry key.
		/// </summary>
		/// <value>
		/// Registry Key.
		/// </value>
		public static RegistryKey BaseKey
		{
			get
			{
				RegistryKey vOldKey, vKey;

				// Every access runs the migration check and returns a new, undisposed key handle.
				vOldKey = Registry.CurrentUser.OpenSubKey(QSRegistryKeyName);
				vKey = Registry.CurrentUser.CreateSubKey(RegistryKeyName);

				//old key must be moved since 
				//application settings need to be migrated
				if (vOldKey != null)
				{
					MoveRegistryKeyValues(vOldKey, vKey);
					// Deleted only after all values were copied, so a failure during the copy
					// leaves the old key in place.
					Registry.CurrentUser.DeleteSubKeyTree(QSRegistryKeyName);
				}	
				return vKey;
			}
		}

		/// <summary>
		/// Sets a key/value pair.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pValue">Value.</param>
		public static void SetValue(string pName, string pValue)
		{
			BaseKey.SetValue(pName, pValue);
		}

		/// <summary>
		/// Sets a key/value pair.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pValue">Value.</param>
		public static void SetValue(string pName, bool pValue)
		{
			// Booleans are stored as DWORD 1 or 0; GetBooleanValue treats only 1 as true.
			BaseKey.SetValue(pName, pValue ? 1 : 0, RegistryValueKind.DWord);
		}

		/// <summary>
		/// Sets a key/value pair.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pValue">Value.</param>
		public static void SetValue(string pName, int pValue)
		{
			BaseKey.SetValue(pName, pValue, RegistryValueKind.DWord);
		}

        public static void SetValue(string pName, double pValue)
        {
            // Invariant culture keeps the decimal point fixed, so 1.5 is stored as "1.5" whatever
            // the user's locale.
            BaseKey.SetValue(pName, pValue.ToString(NumberFormatInfo.InvariantInfo), RegistryValueKind.String);
        }

		/// <summary>
		/// Stores binary data in the registry
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pData"></param>
		public static void SetValue(string pName, byte[] pData)
		{
			BaseKey.SetValue(pName, pData);
		}

		/// <summary>
		/// Deletes the Value.
		/// </summary>
		/// <param name="pName">Key name.</param>
		public static void DeleteValue(string pName)
		{
			BaseKey.DeleteValue(pName, false);
		}

		/// <summary>
		/// Gets a string value in the Registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pDefaultValue">Default Value, used if the passed key was not found.</param>
		/// <returns>String value mapped to the passed key, if found; default value otherwise</returns>
		public static string GetStringValue(string pName, string pDefaultValue = null)
		{
			object vTmpObj = GetValue(pName);
			// Type checks guard against a value of another kind stored under the same name; such a
			// value yields the default.
			return vTmpObj is string? (string) vTmpObj : pDefaultValue; // Need to check value type before conversion
		}
		public static SortedList<string, object> GetStringValues(string pKeyName)
		{
			SortedList<string, object> vValues = new SortedList<string, object>();
			RegistryKey k = BaseKey.OpenSubKey(pKeyName);
			if (k != null)
			{
				string[] vNames = k.GetValueNames();
				foreach (string n in vNames)
					vValues[n] = k.GetValue(n);
			}
			return vValues;
		}

		public static byte[] GetByteArray(string pKeyName, byte[] pDefaultValue)
		{
			object vValue = GetValue(pKeyName);
			return vValue is byte[] ? (byte[])vValue : pDefaultValue;
		}

		public static void SetStringValues(string pKeyName, SortedList<string, object> pValues)
		{
			// Deleting first makes the subkey hold exactly the values passed; DeleteSubKey throws
			// if the subkey has children.
			if (BaseKey.OpenSubKey(pKeyName) != null) BaseKey.DeleteSubKey(pKeyName);
 
			RegistryKey k = BaseKey.CreateSubKey(pKeyName);
			foreach (string n in pValues.Keys) k.SetValue(n, pValues[n]);
		}

		/// <summary>
		/// Gets a Boleean value in the Registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pDefaultValue">Default Value, used if the passed key was not found.</param>
		/// <returns>Boolean value mapped to the passed key, if found; default value otherwise</returns>
		public static bool GetBooleanValue(string pName, bool pDefaultValue)
		{
			object vTmpObj = GetValue(pName);
			return (vTmpObj is int) ? ((int)vTmpObj == 1) : pDefaultValue; // Need to check value type before conversion
		}
		
		/// <summary>
		/// Gets an int value in the Registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pDefaultValue">Default Value, used if the passed key was not found.</param>
		/// <returns>Int value mapped to the passed key, if found; default value otherwise</returns>
		public static int GetIntValue(string pName, int pDefaultValue)
		{
			object vTmpObj = GetValue(pName);
			return (vTmpObj is int) ? (int)vTmpObj : pDefaultValue; // Need to check value type before conversion
		}

        public static double GetDoubleValue(string pName, double pDefaultValue)
        {
            string vValue = GetStringValue(pName, "");
            double vRet = pDefaultValue;
            // due to invariant cast of numbers, we can use TryParse with invariant only
            if (!double.TryParse(vValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out vRet)) vRet = pDefaultValue;
            return vRet;
        }

		/// <summary>
		/// Gets an object value from registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <returns></returns>
		private static object GetValue(string pName)
		{
			return BaseKey.GetValue(pName, null);
		}

		public static string GetEncryptedStringValue(string pName, string pDefaultValue)
		{
			try
			{
				object vEncryptedData = GetValue(pName);
				// Only byte arrays are decrypted; a plain string under this name returns the
				// default.
				return (vEncryptedData is byte[]) ? DecryptString((byte[])vEncryptedData) : pDefaultValue;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Crypto error: {0}", ex.Message);
				// On decryption failure this returns null, not the default value.
				return null;
			}
		}

		public static void SetEncryptedStringValue(string pName, string pValue)
		{
			byte[] vEncryptedData = EncryptString(pValue);
			SetValue(pName, vEncryptedData);
		}

		private static byte[] EncryptString(string pText)
		{
			byte[] vBuffer = System.Text.Encoding.UTF8.GetBytes(pText);
			// CurrentUser scope means only the same Windows user can decrypt; the data is
			// unreadable for other accounts or after copying to another user.
			byte[] vEncryptedData = ProtectedData.Protect(vBuffer, null, DataProtectionScope.CurrentUser);
			return vEncryptedData;
		}

		private static string DecryptString(byte[] pEncryptedData)
		{
			byte[] vPlainData = ProtectedData.Unprotect(pEncryptedData, null, DataProtectionScope.CurrentUser);
			string vText = System.Text.Encoding.UTF8.GetString(vPlainData);
			return vText;
		}

		/// <summary>
		/// Returns the application registry key for LocalMachine.
		/// </summary>
		/// <value>
		/// Registry Key.
		/// </value>
		public static RegistryKey BaseKeyLocalMachine
		{
			get
			{

				// Creating under LocalMachine normally needs administrator rights and throws
				// otherwise.
				RegistryKey vKey = Registry.LocalMachine.CreateSubKey(RegistryKeyName);

				return vKey;
			}
		}

		/// <summary>
		/// Sets a key/value pair in the LocalMachine registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pValue">Value.</param>
		public static void SetValueLocalMachine(string pName, string pValue)
		{
			BaseKeyLocalMachine.SetValue(pName, pValue);
		}

		/// <summary>
		/// Gets an object value from local machine registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <returns></returns>
		private static object GetValueLocalMachine(string pName)
		{
			RegistryKey vKey = Registry.LocalMachine.OpenSubKey(RegistryKeyName);
			return vKey != null ? vKey.GetValue(pName, null) : null;
		}

		/// <summary>
		/// Gets a string value in the Local Machine Registry.
		/// </summary>
		/// <param name="pName">Key name.</param>
		/// <param name="pDefaultValue">Default Value, used if the passed key was not found.</param>
		/// <returns>String value mapped to the passed key, if found; default value otherwise</returns>
		public static string GetStringValueLocalMachine(string pName, string pDefaultValue)
		{
			object vTmpObj = GetValueLocalMachine(pName);
			return vTmpObj is string ? (string)vTmpObj : pDefaultValue; // Need to check value type before conversion
		}
	}
}
