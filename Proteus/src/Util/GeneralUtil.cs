using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration;                     // Enumerations, Workspace
using BRAVEBEX.Proteus.Configuration.Data;                // Config data sets, project data-set tables

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace Proteus.Util
{
    /// <summary>
    /// All common utility functions are available here
    /// </summary>
    public class GeneralUtil : BRAVEBEX.Proteus.Util.GeneralUtil
    {
    
        /// <summary>
        /// An IComparer used as argument in ArrayList Sort
        /// Compares two DataColumns by their ColumnName
        /// </summary>
        private class ColumnComparer : IComparer
        {
            int IComparer.Compare(object a, object b)
            {
                // These casts throw if the list holds anything but DataColumn. Only DataColumns
                // are added to it.
                DataColumn dca = (DataColumn)a;
                DataColumn dcb = (DataColumn)b;
                return Comparer.Default.Compare(dca.ColumnName, dcb.ColumnName);
            }
        }

        /// <summary>
        /// FillComboWithPDSInfo fills a pComboBox with the Data info from PDS.
        /// This method creates a new instance of ComboItem for each time before adding to pComboBox.Items
        /// and uses it to populate the pComboBox.
        /// While populating a ComboBox with Table information, three fields of ComboItem are populated based on
        /// PDSTable fields - Text set to "Name", ItemData set to "Index" and "Tag" is set to PDSTable instance.
        /// </summary>
        public static void FillComboWithPDSInfo(PDSTableList pPDSTableList, ComboBox pComboBox)
        {
            pComboBox.Items.Clear();                        // clear all items inside pComboBox

            for (int i=0; i<pPDSTableList.Count; i++)       // Loop through each item to populate pComboBox.Items
            {
                PDSTable t = pPDSTableList.GetPDSTable(i);
                // Null entries are skipped, so combo positions need not match list positions.
                // ItemData carries the table Index for lookups.
                if (t != null)
                {
                    QSComboItem item   = new QSComboItem(); // Create instance of item
                    item.Text          = t.Name;            // Table.Name
                    item.ItemData      = t.Index;           // Table.Index
                    item.Tag           = t;                 // Table instance
                    pComboBox.Items.Add(item);              // Add item to pComboBox.Items
                }
            }
        }

        /// <summary>
        /// FillComboWithPDSInfo fills a pComboBox with the Data info from PDS.
        /// This method creates a new instance of ComboItem for each time before adding to pComboBox.Items
        /// This method should have been merged with above method - but DxV2.2 RepositoryItemComboBox doesn't
        /// have proper constructor with items as a param and hence the populating happens within this method.
        /// This method returns the first PDSTable object
        /// </summary>
        public static object FillComboWithPDSInfo(PDSTableList pPDSTableList, RepositoryItemComboBox pComboBox)
        {
            object firstTable = null;
            pComboBox.Items.Clear();                        // clear all items inside pComboBox

            for (int i = 0; i < pPDSTableList.Count; i++)       // Loop through each item to populate pComboBox.Items
            {
                PDSTable t = pPDSTableList.GetPDSTable(i);
                if (t != null)
                {
                    // Null is returned when the list is empty or holds only nulls.
                    if (firstTable == null)
                        firstTable = t;
                    // The item value is the PDSTable itself. Image index -1 shows no image.
                    pComboBox.Items.Add(new ImageComboBoxItem(t.Name, t, -1));              // Add item to pComboBox.Items
                }
            }
            return firstTable;
        }

        /// <summary>
        /// FillComboWithTimeUnitsInfo fills a pComboBox with the Time-Scale from Config.
        /// This method creates a new instance of ComboItem for each time before adding to pComboBox.Items
        /// and uses it to populate the pComboBox.
        /// While populating a ComboBox with Time-Scale information, three fields of ComboItem are populated based on
        /// TimeUnit fields - Text set to "a Caption", ItemData set to "DateFormat" and "Tag" is set to TimeUnit.MeasurementUnit.
        /// </summary>
        public static void FillComboWithTimeUnitsInfo(Workspace pWorkspace, ComboBoxEdit pComboBox)
        {
            // Only the first time unit marked default is selected. If none is marked, the cleared
            // combo keeps no selection.
            bool defaultFound = false;
            pComboBox.Properties.Items.Clear();
            // The index tracks the position of the item just added, because items are only ever
            // appended.
            int index = 0;
            foreach (TimeUnit tu in pWorkspace.TimeUnits)   // Loop through each entry in config
            {
                QSComboItem item = new QSComboItem();       // Create instance of item
                item.Text = tu.Caption;                     // Config.TimeUnit.Caption
                item.ItemData = tu.DateFormat;              // Config.TimeUnit.DateFormat
                item.Tag = tu.MeasurementUnit;              // Config.TimeUnit.MeasurementUnit
                pComboBox.Properties.Items.Add(item);       // Add item to pComboBox.Items
                // Select the first Config default time unit
                if (!defaultFound && Convert.ToBoolean(tu.IsDefault))
                {
                    pComboBox.SelectedIndex = index;
                    defaultFound = true;
                }
                ++index;
            }
        }

        /// <summary>
        /// FillComboBlankColumns fills pComboBox with default set (No Action value from
        /// ProjectDataSet.Blank_Columns) that can be used in DataNavigator/DataViewSpreadSheet
        /// This is used QSR option combo for trim/hide blank left/right columns
        /// </summary>
        public static void FillComboBlankColumns(ComboBoxEdit pComboBox, BlankColumnsAction pStartUpValue)
        {
            pComboBox.Properties.Items.Clear();
            // Each option sets the selection only when it equals pStartUpValue. Any other value
            // leaves the combo without a selection.
            int index = 0;
            QSComboItem item = new QSComboItem(); 
            item.Text = "No Action";
            item.ItemData = BlankColumnsAction.NoAction;
            pComboBox.Properties.Items.Add(item);
            if (pStartUpValue == BlankColumnsAction.NoAction)
                pComboBox.SelectedIndex = index;
            ++index;

            item = new QSComboItem();
            item.Text = "Trim Both Ends";
            item.ItemData = BlankColumnsAction.TrimBothEnds;
            pComboBox.Properties.Items.Add(item);
            if (pStartUpValue == BlankColumnsAction.TrimBothEnds)
                pComboBox.SelectedIndex = index;
            ++index;

            item = new QSComboItem();
            item.Text = "Hide All";
            item.ItemData = BlankColumnsAction.HideAll;
            pComboBox.Properties.Items.Add(item);
            if (pStartUpValue == BlankColumnsAction.HideAll)
                pComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// FillComboWithFieldsForLevelN fills pComboBox with DataColumns available in the Table
        /// with index given. If a user passes pFieldTypeRegExPatter then the available DataColumns are
        /// filtered through the RegEx. This method requires the Columns in the Table to be initialized.
        /// This method returns the DataColumn. the name of the first column in the Table matching the
        /// pFieldTypeRegExPattern
        /// </summary>
        public static object FillComboWithFieldsForLevelN(int pIndex, PDSTableList pPDSTableList,
            string pFieldTypeRegExPattern, RepositoryItemComboBox pComboBox)
        {
            object dataColumn = null;
            PDSTable t = pPDSTableList.GetPDSTableByIndex(pIndex);
            pComboBox.Items.Clear();                // Clear all items inside pComboBox
            ArrayList dcFields = new ArrayList();
            foreach (DataColumn dc in t.Columns)    // Loop through each DataColumn
            {
                // Columns whose name starts with "§" are never offered. The pattern is matched
                // unanchored and case-insensitively against the full type name, so "int" matches
                // both System.Int32 and System.Int64.
                if (!dc.ColumnName.StartsWith("§") && Regex.Match(dc.DataType.ToString(),
                    pFieldTypeRegExPattern, RegexOptions.IgnoreCase).Success)
                {
                    // The returned name is the first match in table column order, not the first
                    // entry of the sorted list shown in the combo.
                    if (dataColumn == null)
                        dataColumn = dc.ColumnName;
                    dcFields.Add(dc);
                }
            }
            // ColumnComparer compares names with Comparer.Default, which follows the current
            // culture's string ordering.
            dcFields.Sort(new ColumnComparer());
            foreach (DataColumn dc in dcFields)
            {
                pComboBox.Items.Add(new ImageComboBoxItem(dc.ColumnName, dc.ColumnName, -1));
            }
            return dataColumn;
        }

        /// <summary>
        /// FillComboWithPFPListForLevelN fills pComboBox with Project Data Set PFPNameTypeDescription definitions
        /// </summary>
        public static object FillComboWithPFPListForLevelN(int pIndex, PDSTableList pPDSTableList,
            RepositoryItemComboBox pComboBox)
        {
            object pfp = null;
            PDSTable t = pPDSTableList.GetPDSTableByIndex(pIndex);
            pComboBox.Items.Clear();                    // Clear all items inside pComboBox
            foreach (PFP ppfp in t.PFPList)             // Loop through each PFPNameTypeDescription
            {
                // Only field-name entries not hidden from the UI are offered. The first one
                // offered is returned, or null if none qualifies.
                if (ppfp.Type == PFPType.Field && ppfp.HideFromUI == false)
                {
                    if (pfp == null)
                        pfp = ppfp;
                    pComboBox.Items.Add(new ImageComboBoxItem(ppfp.Caption, ppfp, -1));
                }
            }
            return pfp;
        }

        /// <summary>
        /// FillComboWithReportsForLevelN fills the pComboBox with Completion Reports given
        /// Completion reports are configured @ Config.Data.ProteusDataSet.CompletionReports
        /// </summary>
        public static void FillComboWithReportsForLevelN(int pIndex, Workspace pWorkspace, ComboBoxEdit pComboBox)
        {
            // Any exception is logged instead of thrown, and the combo may then be left empty or
            // partly filled.
            try
            {
                ProteusDataSet d = pWorkspace.DataSets.Find(pIndex);    // Find project data-set @ PDSIndex
                pComboBox.Properties.Items.Clear();                     // Clear all items from ComboBox
                foreach (CompletionReport r in d.CompletionReports)     // Loop through each completion report
                {
                    QSComboItem item    = new QSComboItem();            // Create a ComboItem
                    item.Text           = r.Title;                      // Report Title
                    item.ItemData       = r.Description;                // Report Description
                    item.Tag            = r;                            // Report object
                    pComboBox.Properties.Items.Add(item);               // Add item to combo-box items
                }
                // The first report is selected so the combo never shows blank when reports exist.
                if (pComboBox.Properties.Items.Count > 0)               // If at least we have one, then select it
                    pComboBox.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in FillComboWithReportsForLevelN. Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        /// object can be converted to a string-version of an integer.  In the case of any conversion exception, returns a string version of
        /// pReturnOnFail number.  This is done mostly because some joker could pass in an arbitrary number that is not parsable to an int.
        public static string SafeConvertToIntString(object pObjectValue, int pReturnOnFail)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null and rounds fractional numbers to the nearest
                // even integer, so 2.5 gives "2". An unparsable string such as "12.5" throws and
                // yields pReturnOnFail.
                int converted = Convert.ToInt32(pObjectValue);
                return converted.ToString();
            }
            catch
            {
                return pReturnOnFail.ToString();
            }
        }
        
        //
        // GetSplitPercentHorizontal returns slitContainer splitterdistance - as a percentage of total width
        // This implementation is for WinForm SplitContainer (as opposed to DX's SplitContainerControl)
        //
        public static int GetSplitPercentHorizontal(SplitContainer pSplitContainer)
        {
            int iWidth = pSplitContainer.Right - pSplitContainer.Left;
            // A zero or negative width returns 0 so the division below never divides by zero.
            if (iWidth <= 0)
                return 0;
            // The result is the splitter distance as a rounded percentage of the width, e.g.
            // distance 300 in width 1200 gives 25.
            int iSplitPct = (int)Math.Round((double)(pSplitContainer.SplitterDistance * 100.0f / iWidth));
            return iSplitPct;
        }
        
        //
        // SetSplitPercentage - sets pSplitContainer splitterdistance based on %
        // This implementation is for WinForm SplitContainer (as opposed to DX's SplitContainerControl)
        public static void SetSplitPercenHorizontal(SplitContainer pSplitContainer, int pSplitPercentage)
        {
            // Make sure the container is expanded
            pSplitContainer.Panel2Collapsed = false;

            // Set new splitter position
            pSplitContainer.SplitterDistance = ((pSplitContainer.Right - pSplitContainer.Left) * pSplitPercentage / 100);
        }
        
        // -----------
        // Vertical splitter routines
        // -----------
        //
        // GetSplitPercentVertical - returns slitContainer splitterdistance - as a percentage of total height
        // This implementation is for DX SplitContainerControl (as opposed to WinForm's SplitContainer)
        //
        public static int GetSplitPercentVertical(SplitContainerControl pSplitContainerControl)
        {
            int iSplitPct = 0;
            int iHeight = pSplitContainerControl.Height;
            // A zero height leaves the result at 0 instead of dividing by zero. Position 150 in
            // height 600 gives 25.
            if (iHeight > 0.0f)
                iSplitPct = (int)Math.Round((float)pSplitContainerControl.SplitterPosition * 100.0 / (iHeight));

            return iSplitPct;
        }

        //
        // SetSplitPercentVertical - sets pSplitContainer splitter position based on %
        // This implementation is for DX SplitContainerControl (as opposed to WinForm's SplitContainer)
        public static void SetSplitPercentVertical(SplitContainerControl pSplitContainerControl, int pSplitPercentage)
        {
            // Set new splitter position
            pSplitContainerControl.SplitterPosition = ((pSplitContainerControl.Height) * pSplitPercentage / 100);
        }

        /// <summary>
        /// Returns the date pOffsetWorkDays workdays away from pStartDate using pCalendar.
        /// Sets pErrorOccurred and returns pStartDate when the result falls outside the calendar.
        /// </summary>
        public static DateTime FindDateXWorkdaysFromDateY(DateTime pStartDate, Calendar pCalendar, int pOffsetWorkDays, out bool pErrorOccurred)
        {
            pErrorOccurred = false;
            try
            {
                // A zero offset returns the start date before the calendar is examined, so it
                // never takes the minus-one shift used below.
                if(pOffsetWorkDays == 0) return pStartDate;
                if (pCalendar == null)
                    return pStartDate.AddDays(pOffsetWorkDays - ((pOffsetWorkDays < 0) ? 0 : 1));
                DateTime rtn = pStartDate;
                // The bound check uses a calendar-day estimate. A positive offset counts the start
                // day as the first workday, so offset 3 from the 10th checks the 12th. A negative
                // offset is applied in full, so offset -3 from the 10th checks the 7th.
                DateTime nextDay = pStartDate.AddDays(pOffsetWorkDays - ((pOffsetWorkDays < 0) ? 0 : 1));
                // An estimate outside the calendar range is rejected before the calendar is asked.
                // The caller gets the start date unchanged with pErrorOccurred set.
                if (nextDay < pCalendar.Day_First || nextDay > pCalendar.Day_Last)
                {
                    pErrorOccurred = true;
                    return pStartDate; 
                }
                rtn = pOffsetWorkDays < 0 ? pCalendar.GetStartDateXWorkDaysFromDateY(rtn, 1 - pOffsetWorkDays) : pCalendar.FindDateXWorkdaysFromDateY(rtn, pOffsetWorkDays);
                return rtn;
            }
            catch
            {
                // Any exception from the calendar also ends with the start date and the error
                // flag, as the range check does, but the user is told first.
                MessageBox.Show(string.Format("Error when getting Date X workdays from a given date.  Start or finish date(s) will be altered!"
                    + "\r\nPossible cause: A linked object is set to a date outside project range.  Report condition to your"
                    + " Proteus Administrator (Parameters: StartDate={0}, Offset={1}", pStartDate, pOffsetWorkDays));
                pErrorOccurred = true;
                return pStartDate;
            }
        }
    };

};     // Proteus.Util
