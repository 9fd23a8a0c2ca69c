/*
 * Starts an Office application from the ProgID "<name>.Application" and opens a file through its
 * Workbooks, Documents or Presentations collection. It then runs a macro through the application's
 * Run method. Afterwards it either quits the application and releases its COM references, or
 * leaves it visible for the user. The application, collection and opened file are held in static
 * fields shared by all calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;

using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Evaluator
{
	internal class OfficeHelper
	{
		private static object gOfficeObjects;
		private static object gOfficeObject;
		private static object gApp;
		
		public static object RunMacro(string pApplicationName, string pFilePath, object[] pParameters)
		{
			return RunMacro(pApplicationName, pFilePath, pParameters, false, "");
		}
		
		public static object RunMacro(string pApplicationName, string pFilePath, object[] pParameters, bool pKeepActive, string pWindowCaption)
		{
			try
			{
				gApp = Activator.CreateInstance(Type.GetTypeFromProgID(String.Format("{0}.Application", pApplicationName)));
				CultureInfo culture = new CultureInfo("en-US");
				
				// The name is matched case-insensitively; any other name starts the application
				// but opens no file.
				switch(pApplicationName.ToUpper())
				{
					case "EXCEL":
						gOfficeObjects = OfficeLateBindingHelper.GetProperty(gApp, "Workbooks");
						gOfficeObject = OfficeLateBindingHelper.InvokeMethod(gOfficeObjects, "Open", (object)pFilePath, culture);
						break;
					case "WORD":
						gOfficeObjects = OfficeLateBindingHelper.GetProperty(gApp, "Documents");
						gOfficeObject = OfficeLateBindingHelper.InvokeMethod(gOfficeObjects, "Open", (object)pFilePath);
						break;
					case "POWERPOINT":
						gOfficeObjects = OfficeLateBindingHelper.GetProperty(gApp, "Presentations");
						gOfficeObject = OfficeLateBindingHelper.InvokeMethod(gOfficeObjects, "Open", (object)pFilePath, culture);
						break;
				}
	
				// Now run the macro
				object o = OfficeLateBindingHelper.InvokeMethod(gApp, "Run", pParameters, culture);
				
				// Unless the application is kept active, it is quit and each COM reference is
				// released and its field cleared.
				if(!pKeepActive)
				{
					OfficeLateBindingHelper.InvokeMethod(gApp, "Quit");
					if(gOfficeObject != null)
						Marshal.ReleaseComObject(gOfficeObject);
					gOfficeObject = null;
					if(gOfficeObjects != null)
						Marshal.ReleaseComObject(gOfficeObjects);
					gOfficeObjects = null;
					Marshal.ReleaseComObject(gApp);
					gApp = null;
				}
				else
				{
					object lWindows = OfficeLateBindingHelper.GetProperty(gOfficeObject, "Windows");
					// Office collections are 1-based, so Item 1 is the opened file's first window,
					// which gets the given caption.
					object lWindowItem = OfficeLateBindingHelper.GetProperty(lWindows, "Item", (object)1);
					OfficeLateBindingHelper.SetProperty(lWindowItem, "Caption", pWindowCaption, culture);
					
					OfficeLateBindingHelper.SetProperty(gApp, "Visible", true, culture);
					// Nothing is released on this path, so the static fields keep referring to the
					// running application after the call returns.
					OfficeLateBindingHelper.SetProperty(gApp, "UserControl", true, culture);
				}
				
				return o;
			}
			catch(Exception ex)
			{
				// On failure the same shutdown runs if the application was started, then the user
				// sees a message box and the caller gets the message prefixed with "#ERROR#: ".
				if(gApp != null)
				{
					OfficeLateBindingHelper.InvokeMethod(gApp, "Quit");
					if(gOfficeObject != null)
						Marshal.ReleaseComObject(gOfficeObject);
					gOfficeObject = null;
					if(gOfficeObjects != null)
						Marshal.ReleaseComObject(gOfficeObjects);
					gOfficeObjects = null;
					Marshal.ReleaseComObject(gApp);
					gApp = null;
				}
				MessageBox.Show(String.Format("Error when running {0} Macro.\r\nMessage: {1}", pApplicationName, ex.Message), "An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return "#ERROR#: " + ex.Message;
			}
		}
	}
}
