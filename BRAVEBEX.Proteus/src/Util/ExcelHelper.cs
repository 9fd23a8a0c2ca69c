/*
 * Drives an Excel instance through COM late binding to build workbooks, write cell values and
 * formatting, read ranges back and produce graph exports from templates. Each instance starts
 * Excel in its constructor and keeps the application, its workbook collection, the current
 * workbook and the last added sheet in public fields. Most methods act on whichever workbook was
 * last created or opened, so one must be created or opened before sheet or cell calls. One culture
 * object is passed to the late-bound calls, and it is switched to en-US when creating or opening a
 * workbook fails under another culture. CreateCustomExcelExport, CreateProteusGraph and
 * ImportExcelRanges end by releasing the Excel application reference, after which the instance can
 * no longer drive Excel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using BRAVEBEX.QA;
using DevExpress.Utils;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration;
using DevExpress.Sparkline.Core;
using DevExpress.XtraPrinting;

namespace BRAVEBEX.Proteus.Util
{
    public class ExcelHelper
    {
        /// <summary>
        /// Passed to Workbooks.Add in place of any integer template argument, per the comment in
        /// CreateWorkBook(object), to get a workbook made of a single worksheet.
        /// </summary>
        public const int ONEWORKSHEET = -4167;

        /// <summary>
        /// The Excel Application object created by the constructor; ReleaseExcelHandle releases it,
        /// and calls through it after that throw.
        /// </summary>
        public object xl;
        /// <summary>
        /// The application's Workbooks collection; OpenWorkBook fetches it again before each open.
        /// </summary>
        public object books;
        /// <summary>
        /// The workbook last created or opened; SaveWorkBook, WorksheetCount, the sheet lookups and
        /// ShowExcel all act on it, so it must be set before they are called.
        /// </summary>
        public object book;
        /// <summary>
        /// The worksheet last added by CreateWorkSheet; the cell methods take their sheet as a
        /// parameter instead of reading this field.
        /// </summary>
        public object sheet;

        /// <summary>
        /// Culture handed to the late-bound calls that take one; the second constructor and the
        /// retry paths in CreateWorkBook and OpenWorkBook replace it for the rest of the instance's
        /// life.
        /// </summary>
        CultureInfo ci = new System.Globalization.CultureInfo("en-US");

        public ExcelHelper()
        {
            // Starts a new Excel process through its ProgID; if Excel isn't registered,
            // GetTypeFromProgID returns null and CreateInstance throws, so construction fails.
            xl = System.Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));

            books = OfficeLateBindingHelper.GetProperty(xl, "Workbooks", ci);
            // Turns off Excel's prompts, such as overwrite and save-changes dialogs, so SaveAs and
            // Close run without user interaction; the other constructor doesn't set this.
            OfficeLateBindingHelper.SetProperty(xl, "DisplayAlerts", false, ci);
        }

        /// <summary>
        /// Constructor which also specifies a specific decimal separator
        /// </summary>
        /// <param name="pDecimalSeparator"></param>
        public ExcelHelper(string pDecimalSeparator)
        {
            // Starts from a writable en-US culture and copies the current thread culture's number
            // and currency separators into it, with zero default decimal digits.
            ci = new CultureInfo("en-US"); // default
            ci.NumberFormat.NumberDecimalDigits = 0;
            ci.NumberFormat.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            ci.NumberFormat.NumberGroupSeparator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
            ci.NumberFormat.CurrencyDecimalDigits = 0;
            ci.NumberFormat.CurrencyDecimalSeparator = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            ci.NumberFormat.CurrencyGroupSeparator = NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator;

            xl = System.Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
            // A comma replaces all of the above with nb-NO; any other value keeps the adjusted
            // en-US culture. Example: "," gives nb-NO, "." gives en-US carrying the system's
            // separators. The adjusted culture still reports its name as en-US, so the en-US retry
            // in CreateWorkBook and OpenWorkBook only comes into play after nb-NO was chosen.
            if (pDecimalSeparator == ",")
                ci = new System.Globalization.CultureInfo("nb-NO");
            books = OfficeLateBindingHelper.GetProperty(xl, "Workbooks", ci);
        }

        /// <summary>
        /// Close is called on the whole Workbooks collection, which closes every workbook open in
        /// this Excel instance, not only the current one.
        /// </summary>
        public void CloseWorkBook()
        {
            // Close book without saving changes
            OfficeLateBindingHelper.InvokeMethod(books, "Close", null, ci);
        }

        public void PrintWorkBook()
        {
            OfficeLateBindingHelper.InvokeMethod(books, "PrintOut", null);
        }

        /// <summary>
        /// A null or empty name saves the current workbook in place; otherwise SaveAs writes it to
        /// the given path.
        /// </summary>
        public void SaveWorkBook(string pFileName)
        {
            if (string.IsNullOrEmpty(pFileName))
                OfficeLateBindingHelper.InvokeMethod(book, "Save");
            else
                OfficeLateBindingHelper.InvokeMethod(book, "SaveAs", pFileName, ci);
        }

        /// <summary>
        /// Adds a blank workbook to the collection and makes it the current book.
        /// </summary>
        public object CreateWorkBook()
        {
            try
            {
                book = books.GetType().InvokeMember(
                    "Add", BindingFlags.InvokeMethod, null, books, null, ci);

                return book;
            }
            catch(Exception pEx)
            {
                // CultureInfo.ToString returns the culture name, so the retry runs only when ci is
                // not en-US, for instance nb-NO from the second constructor, and the switch stays
                // in ci for every later call. If ci was already en-US, nothing is retried.
                if (ci.ToString() != "en-US")
                {
                    ci = new CultureInfo("en-US");
                    book = books.GetType().InvokeMember(
                        "Add", BindingFlags.InvokeMethod, null, books, null, ci);
                }
                // The warning is logged even when no retry ran; an exception from the retry itself
                // is not caught here and reaches the caller.
                Log.AddLogMessage(LogInfoType.Warning, "Culture had to be changed to en-US to continue creating workbook. Message: " + GeneralUtil.GetCustomExceptionMessage(pEx));                
            }
            // On the failure path, book holds the retry's result, or whatever it held before the
            // call when no retry ran.
            return book;
        }

        /// <summary>
        /// Creates a workbook from a template path, or of the single-worksheet kind when given any
        /// int, and makes it the current book.
        /// </summary>
        public object CreateWorkBook(object pTemplateName)
        {
            // Replace int 1 with enumerator value for single sheet template
            object lTemplateName = pTemplateName;
            // Any boxed int, not just 1, becomes ONEWORKSHEET; strings pass through unchanged as
            // template paths.
            if (lTemplateName is int)
                lTemplateName = ExcelHelper.ONEWORKSHEET;

            try
            {
                book = OfficeLateBindingHelper.InvokeMethod(books, "Add", lTemplateName, ci);

               return book;
            }
            catch (Exception pEx)
            {
                // Same en-US retry as the parameterless overload, with the same template argument.
                if (ci.ToString() != "en-US")
                {
                    ci = new CultureInfo("en-US");
                    book = OfficeLateBindingHelper.InvokeMethod(books, "Add", lTemplateName, ci);
                }
                Log.AddLogMessage(LogInfoType.Warning, "Culture had to be changed to en-US to continue creating workbook. Message: " + GeneralUtil.GetCustomExceptionMessage(pEx));
            }

            return book;
        }

        /// <summary>
        /// Opens a workbook file and makes it the current book; after a failure it may return the
        /// previously current book or null.
        /// </summary>
        public object OpenWorkBook(string pFileName)
        {
            string lActionString = "Open";

            // The collection is read from the application again before each open, so the open
            // always goes through the application held in xl.
            books = OfficeLateBindingHelper.GetProperty(xl, "Workbooks", ci);
            
            try
            {
                book = OfficeLateBindingHelper.InvokeMethod(books, lActionString, pFileName, ci);
            }
            catch (Exception pEx)
            {
                // Hack - sometimes times an invalid "Current Culture" is used which fails
                if (ci.ToString() != "en-US")
                {
                    // The switch to en-US persists in ci for all later calls on this instance.
                    ci = new CultureInfo("en-US");
                    book = OfficeLateBindingHelper.InvokeMethod(books, lActionString, pFileName, ci);
                }
                // Logged as an error whether or not the retry succeeded, so this log entry alone
                // doesn't mean book is unusable.
                Log.AddLogMessage(LogInfoType.Error, "Error opening workbook. Message: " + GeneralUtil.GetCustomExceptionMessage(pEx));
            }

            return book;
        }

        /// <summary>
        /// Adds a named sheet and moves it to the end of the current workbook.
        /// </summary>
        public object CreateWorkSheet(String pName)
        {
            return this.CreateWorkSheet(pName, false);
        }

        /// <summary>
        /// Returns the current workbook's worksheet count, or 1 if Count can't be converted to an
        /// int.
        /// </summary>
        public int WorksheetCount()
        {
            object wh = OfficeLateBindingHelper.GetProperty(book, "Worksheets", ci);
            
            object count = OfficeLateBindingHelper.GetProperty(wh, "Count");

            return GeneralUtil.SafeConvertToInt(count, 1);
        }

        /// <summary>
        /// Adds a worksheet to the current workbook, names it, and either leaves it where Excel put
        /// it or moves it behind the last sheet; the new sheet is also stored in the sheet field.
        /// </summary>
        public object CreateWorkSheet(String pName, bool pMoveFirst)
        {
            try
            {
                object worksheets = OfficeLateBindingHelper.GetProperty(book, "Worksheets", ci);

                // Worksheets.Add with no arguments inserts the sheet before the active sheet, so
                // without the later move its position depends on which sheet is active.
                sheet = worksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, worksheets, null, ci);

                // Naming happens before the move; a name Excel rejects throws here, the sheet
                // stays added, and the exception reaches the caller.
                if (!string.IsNullOrEmpty(pName))
                    OfficeLateBindingHelper.SetProperty(sheet, "Name", pName, ci);

                if (!pMoveFirst)
                {
                    // Count is read after the add, so it includes the new sheet; the last sheet is
                    // then fetched by that index through GetWorkSheet.
                    object lSheetCount = OfficeLateBindingHelper.GetProperty(worksheets, "Count");
                    object lLastSheet = this.GetWorkSheet(lSheetCount);

                    // Move takes Before and After in that order; Missing for Before and the last
                    // sheet for After places the new sheet at the end.
                    object[] lParams = new object[2];
                    lParams[0] = System.Reflection.Missing.Value;
                    lParams[1] = lLastSheet;
                    OfficeLateBindingHelper.InvokeMethod(sheet, "Move", lParams, ci);
                }

                return sheet;    
            }
            catch(Exception pEx)
            {
                throw pEx;
            }
        }

        /// <summary>
        /// Looks up a sheet of the current workbook by 1-based index or by name; an unknown name
        /// leads to a new sheet with that name.
        /// </summary>
        public object GetWorkSheet(object pSheetIndexOrName)
        {
            object worksheets = OfficeLateBindingHelper.GetProperty(book, "Worksheets", ci);
            object lSheet = null;
            
            try
            {
                int lIndex = 0;
                // Index or name is decided from the text form, so an int and a numeric string both
                // select by index: 2 and "2" both fetch the second sheet.
                bool lSucess = int.TryParse(pSheetIndexOrName.ToString(), out lIndex);
                // Numeric text with a leading zero is treated as a name: "01" looks up a sheet
                // called 01, while "0" alone stays an index.
                if (lSucess && pSheetIndexOrName.ToString().StartsWith("0") && pSheetIndexOrName.ToString().Length > 1) lSucess = false;

                // Can get by String (Name) or Index
                if (!lSucess)
                    lSheet = OfficeLateBindingHelper.GetProperty(worksheets, "Item", pSheetIndexOrName, ci);
                else
                    lSheet = OfficeLateBindingHelper.GetProperty(worksheets, "Item", lIndex, ci);
            }
            catch (Exception)
            {
                // After a failed lookup only string arguments go to CreateWorkSheet, which appends
                // the sheet at the end; an int returns null. Example: a missing "Summary" becomes
                // a new last sheet named Summary, while 9 in a three-sheet book gives null.
                try
                {
                    if (pSheetIndexOrName is String)
                        lSheet = CreateWorkSheet(pSheetIndexOrName.ToString());
                    else
                        lSheet = null;
                }
                catch
                {
                    // If creating the sheet also fails, the error is logged and null is returned.
                    Log.AddLogMessage(LogInfoType.Error, String.Format("Error when creating new Worksheet {0}", pSheetIndexOrName.ToString()));
                }
            }
                       
            return lSheet;
        }

        /// <summary>
        /// Reports whether the index or name resolves to a sheet in the current workbook, without
        /// creating one. It lacks GetWorkSheet's leading-zero rule, so "01" is checked as index 1.
        /// </summary>
        public bool WorkSheetExists(object pSheetIndexOrName)
        {
            object worksheets = OfficeLateBindingHelper.GetProperty(book, "Worksheets", ci);
            object lSheet = null;

            try
            {
                int lIndex = 0;
                bool lSucess = int.TryParse(pSheetIndexOrName.ToString(), out lIndex);

                // Can get by String (Name) or Index
                if (!lSucess)
                    lSheet = OfficeLateBindingHelper.GetProperty(worksheets, "Item", pSheetIndexOrName, ci);
                else
                    lSheet = OfficeLateBindingHelper.GetProperty(worksheets, "Item", lIndex, ci);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the caption of the current workbook's first window, then makes Excel visible and
        /// hands it over to the user; needs a current workbook.
        /// </summary>
        public void ShowExcel(string pWindowCaption)
        {
            // Set Caption for Window
            object pWindows = OfficeLateBindingHelper.GetProperty(book, "Windows");
            object pWindow = OfficeLateBindingHelper.GetProperty(pWindows, "Item", 1);
            OfficeLateBindingHelper.SetProperty(pWindow, "Caption", pWindowCaption, ci);

            OfficeLateBindingHelper.SetProperty(xl, "Visible", true, ci);
            // With UserControl set, Excel stays open for the user after this code releases its
            // references.
            OfficeLateBindingHelper.SetProperty(xl, "UserControl", true, ci);
            // Turns screen updating back on in case SetScreenUpdating(false) was used before.
            OfficeLateBindingHelper.SetProperty(xl, "ScreenUpdating", true, ci);
        }

        /// <summary>
        /// Sets the print area of the given sheet; pRange goes straight to PageSetup.PrintArea,
        /// which takes an A1-style address string.
        /// </summary>
        public void SetPrintArea(Object pSheet, object pRange)
        {
            Object lPageSetup = OfficeLateBindingHelper.GetProperty(pSheet, "PageSetup");
            OfficeLateBindingHelper.SetProperty(lPageSetup, "PrintArea", pRange, ci);
        }

        /// <summary>
        /// Adds a hidden comment with HTML-styled text to a cell; any failure along the way is
        /// logged rather than thrown.
        /// </summary>
        public void AddCellNote(Object pCell, String pNoteText, int pWidth, int pHeight)
        {
            try
            {
                // Get Formatted String
                List<string> pStyleTable = null;
                // The <CR> marker stands for a line break in the stored note text.
                string lOrgString = pNoteText.Replace("<CR>", "\r\n");
                // Strips the markup to plain text and returns, through pStyleTable, the style runs
                // that ApplyHTMLFormatting later lays back over the comment text.
                string lStyledText = GeneralUtil.ParseHTMLFormattedString(lOrgString, out pStyleTable);

                // Empty string?
                if (string.IsNullOrEmpty(lStyledText))
                    return;

                // Create Comment
                OfficeLateBindingHelper.InvokeMethod(pCell, "AddComment", null);

                Object lComment = OfficeLateBindingHelper.GetProperty(pCell, "Comment");
                OfficeLateBindingHelper.SetProperty(lComment, "Visible", false);

                // Text is invoked as a method with the plain text, which sets the comment's
                // contents.
                OfficeLateBindingHelper.InvokeMethod(lComment, "Text", lStyledText);

                // Comment formatting
                Object lShape = OfficeLateBindingHelper.GetProperty(lComment, "Shape");
                
                // Zero for either size means auto-size to the text; the fixed size is used only
                // when both are non-zero. Example: (200, 0) auto-sizes, (200, 80) gives 200 wide
                // by 80 high.
                if (pWidth == 0 || pHeight == 0)
                {
                    OfficeLateBindingHelper.SetPropertyFromString(lShape, "TextFrame.AutoSize", true);
                }
                else
                {
                    OfficeLateBindingHelper.SetProperty(lShape, "Height", pHeight, ci);
                    OfficeLateBindingHelper.SetProperty(lShape, "Width", pWidth, ci);
                }

                // Change default appearance
                Object lTextFrame = OfficeLateBindingHelper.GetPropertyFromString(lShape, "TextFrame");
                // Resets the whole text to 10 pt non-bold first, so only the runs in the style
                // table end up formatted differently.
                Object lCharacters = OfficeLateBindingHelper.InvokeMethod(lTextFrame, "Characters", null, ci);
                OfficeLateBindingHelper.SetPropertyFromString(lCharacters, "Font.Size", 10);
                OfficeLateBindingHelper.SetPropertyFromString(lCharacters, "Font.Bold", false);

                // Apply HTML formatting
                OfficeLateBindingHelper.ApplyHTMLFormatting(lTextFrame, pStyleTable, true);

                // Releases the COM wrappers fetched here; the cell belongs to the caller and is
                // not released.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(lTextFrame);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(lShape);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(lComment);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error when setting CellNote: " + ex.Message.ToString(), ex);
            }
        }

        /// <summary>
        /// Writes one value into a cell addressed either by 1-based row and column or by a range
        /// name shifted by row and column offsets. Every exception is swallowed, so a bad address
        /// leaves the sheet unchanged without any log entry.
        /// </summary>
        public void SetCellValue(Object pSheet, int pRow, int pCol, string pBookmark, object pSetCellValue)
        {
            try
            {
                object range;
                int lULRow = 0;
                int lULCol = 0;

                if (string.IsNullOrEmpty(pBookmark))
                {
                    // Without a bookmark, pRow and pCol are absolute 1-based coordinates: (3, 2)
                    // is B3.
                    object cells = OfficeLateBindingHelper.GetProperty(pSheet, "Cells", ci);
                    Object pStart = OfficeLateBindingHelper.GetProperty(cells, "Item", pRow, pCol, ci);
                    range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pStart, pStart, ci);
                }
                else
                {
                    // With a bookmark, pRow and pCol are offsets from the named range: a name at
                    // C5 with (2, 1) writes to D7, and (0, 0) skips Offset. If the name covers
                    // several cells, the one value goes into each of them.
                    range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pBookmark);
                    if (pRow != 0 || pCol != 0)
                        range = OfficeLateBindingHelper.GetProperty(range, "Offset", pRow, pCol, ci);

                    // Get Range By name and the Row/Column   ( pRow/pCol relative range, only used if not area In Excel)
                    lULRow = GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetProperty(range, "Row"), pRow);
                    lULCol = GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetProperty(range, "Column"), pCol);
                }
                
                // Set Cell Value
                OfficeLateBindingHelper.SetProperty(range, "Value", pSetCellValue, ci);           
            }
            catch (Exception ){ }
        }

         /// <summary>
         /// Hides the whole row at 1-based index pRow of the given sheet.
         /// </summary>
         public void HideRow(object pSheet, int pRow)
         {
             object rows = OfficeLateBindingHelper.GetProperty(pSheet, "Rows", ci);
             object lRow = OfficeLateBindingHelper.GetProperty(rows, "Item", pRow, ci);

             OfficeLateBindingHelper.SetPropertyFromString(lRow, "EntireRow.Hidden", true);
         }

        /// <summary>
        /// Overload that takes the appearance as a serialized string, decoded with a 10 pt regular
        /// Arial font as fallback.
        /// </summary>
        public void SetCellValueAndAppearance(Object pSheet, int pRow, int pCol, string pBookmark, string pAppearanceString, string pShapeFillCode, object pSetCellValue, object pComment, bool pDiagonalUp, bool pDiagonalDown, System.Drawing.Color pDiagonalColor, int pDiagonalWeight)
        { 
            AppearanceObject lAppearance = GeneralUtil.GetAppearanceFromSerializedString(pAppearanceString, new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular));
            this.SetCellValueAndAppearance(pSheet, pRow, pCol, pBookmark, lAppearance, pShapeFillCode, pSetCellValue, pComment, pDiagonalUp, pDiagonalDown, pDiagonalColor, pDiagonalWeight, null, null);
        }

        /// <summary>
        /// Overload without horizontal alignment or extra property assignments.
        /// </summary>
        public void SetCellValueAndAppearance(Object pSheet, int pRow, int pCol, string pBookmark, AppearanceObject pAppearance, string pShapeFillCode,object pSetCellValue, object pComment, bool pDiagonalUp, bool pDiagonalDown, System.Drawing.Color pDiagonalColor, int pDiagonalWeight)
        {
            this.SetCellValueAndAppearance(pSheet, pRow, pCol, pBookmark, pAppearance, pShapeFillCode, pSetCellValue, pComment, pDiagonalUp, pDiagonalDown, pDiagonalColor, pDiagonalWeight, null, null);
        }

        /// <summary>
        /// Overload adding the horizontal alignment argument, with no extra property assignments.
        /// </summary>
        public void SetCellValueAndAppearance(Object pSheet, int pRow, int pCol, string pBookmark, AppearanceObject pAppearance, string pShapeFillCode, object pSetCellValue, object pComment, bool pDiagonalUp, bool pDiagonalDown, System.Drawing.Color pDiagonalColor, int pDiagonalWeight, object pHorAlign)
        {
            this.SetCellValueAndAppearance(pSheet, pRow, pCol, pBookmark, pAppearance, pShapeFillCode, pSetCellValue, pComment, pDiagonalUp, pDiagonalDown, pDiagonalColor, pDiagonalWeight, pHorAlign, null);
        }

        /// <summary>
        /// Writes a value to a cell or named range, then applies fill, font, a comment and diagonal
        /// borders. Each step runs only when its input is set, and any failure is logged as an
        /// export error.
        /// </summary>
        public void SetCellValueAndAppearance(Object pSheet, int pRow, int pCol, string pBookmark, AppearanceObject pAppearance, string pShapeFillCode, object pSetCellValue, object pComment, bool pDiagonalUp, bool pDiagonalDown, System.Drawing.Color pDiagonalColor, int pDiagonalWeight, object pHorAlign, string[] pSetPropertyList)
        {
            try
            {
                object range;
                int lULRow = 0;
                int lULCol = 0;

                // Addressing works as in SetCellValue: absolute row and column without a bookmark,
                // offsets from the named range with one.
                if (string.IsNullOrEmpty(pBookmark))
                {
                    object cells = OfficeLateBindingHelper.GetProperty(pSheet, "Cells", ci);
                    Object pStart = OfficeLateBindingHelper.GetProperty(cells, "Item", pRow, pCol, ci);
                    range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pStart, pStart, ci);
                }
                else
                {
                    range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pBookmark);
                    if (pRow != 0 || pCol != 0)
                        range = OfficeLateBindingHelper.GetProperty(range, "Offset", pRow, pCol, ci);

                    // Get Range By name and the Row/Column   ( pRow/pCol relative range, only used if not area In Excel)
                    lULRow = GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetProperty(range, "Row"), pRow);
                    lULCol = GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetProperty(range, "Column"), pCol);
                }

                // Write value                     
                if ((pSetCellValue != null) && (pSetCellValue is string) && (pSetCellValue.ToString().Contains("|")))
                {

                    object[] lVertical = pSetCellValue.ToString().Split("|".ToCharArray());
                    var lHorizontal = new object[1, lVertical.Length];

                    for (int i = 0; i < lVertical.Length; i++)
                        lHorizontal[0, i] = lVertical[i];

                    this.SetObjectValuesToExcelRange(pSheet, lULRow, lULCol, lHorizontal, ci);
                }
                else
                {
                    // Specific property setting done at creation time
                    if (pSetPropertyList != null)
                    {
                        // Each entry is Name=Value, set by property path on the range before the
                        // value is written: "NumberFormat=0.00" sets NumberFormat to "0.00".
                        for (int ii = 0; ii < pSetPropertyList.Length; ii++)
                        {
                            string lPropName = pSetPropertyList[ii].Split("=".ToCharArray())[0].Trim();
                            // Appending = guarantees a second element, so an entry without = gets
                            // an empty value; with several = signs only the text up to the second
                            // one is used, so "A=b=c" gives "b".
                            object lPropValue = (pSetPropertyList[ii] + "=").Split("=".ToCharArray())[1].Trim();

                            if(!string.IsNullOrEmpty( lPropName ) && range != null )
                                OfficeLateBindingHelper.SetPropertyFromString(range, lPropName, lPropValue);
                        }
                    }

                    // Set Cell Value
                    OfficeLateBindingHelper.SetProperty(range, "Value", pSetCellValue, ci);
                }

                // Appearance
                if (pAppearance != null)
                {
                    object lFont = OfficeLateBindingHelper.GetProperty(range, "Font", ci);

                    Color lBackColor = pAppearance.BackColor;
                    Color lBackColor2 = pAppearance.BackColor2;
                    Color lForeColor = pAppearance.ForeColor;

                    int lColorIndex = 0;

                    // Fill is applied only when BackColor is set: the colour goes in as an int
                    // from ColorHelper and the pattern starts at 1, which the gradient or hatch
                    // branch may then replace.
                    if (lBackColor != System.Drawing.Color.Empty)
                    {
                        object interior = OfficeLateBindingHelper.GetProperty(range, "Interior", ci);

                        lColorIndex = ColorHelper.ConvertToInt(lBackColor);
                        OfficeLateBindingHelper.SetProperty(interior, "Color", lColorIndex, ci);
                        OfficeLateBindingHelper.SetProperty(interior, "Pattern", (object)1, ci);

                        // Add Gradient or Hatch depending on the fill code
                        string lFillCode = pShapeFillCode.ToUpper().Split(";".ToCharArray())[0].Trim();
                        string lDirection = (pShapeFillCode.ToUpper() + ";").Split(";".ToCharArray())[1].Trim();
                        
                        int lDegree = 1;


                        if (lFillCode == "GRADIENT")
                        {
                            lDegree = 901;
                            if (lDirection == "LEFTTORIGHT") lDegree = 0;
                            if (lDirection == "TOPTOBOTTOM") lDegree = 90;

                            // Gradient: the pattern switches to 4000, and the stop list is cleared
                            // and rebuilt with two stops, BackColor at position 0 and BackColor2
                            // at position 1.
                            OfficeLateBindingHelper.SetProperty(interior, "Pattern", 4000, ci);

                            OfficeLateBindingHelper.SetPropertyFromString(interior, "Gradient.Degree", lDegree);

                            object lGradStops = OfficeLateBindingHelper.GetPropertyFromString(interior, "Gradient.ColorStops");
                            OfficeLateBindingHelper.InvokeMethod(lGradStops, "Clear");

                            object lGradStop = OfficeLateBindingHelper.InvokeMethod(lGradStops, "Add" , 0, ci);
                            OfficeLateBindingHelper.SetProperty(lGradStop, "Color", lColorIndex, ci);

                            lGradStop = OfficeLateBindingHelper.InvokeMethod(lGradStops, "Add", 1, ci);
                            lColorIndex = ColorHelper.ConvertToInt(lBackColor2);
                            OfficeLateBindingHelper.SetProperty(lGradStop, "Color", lColorIndex, ci);
                        }
                        else if (lFillCode == "HATCH")
                        {
                            // Hatch: the pattern number comes from the direction, and the hatch
                            // lines take BackColor2 over the BackColor already set as the interior
                            // colour.
                            lDegree = 25; // forward diagonal
                            if (lDirection == "FORWARDDIAGONAL") lDegree = 25;
                            if (lDirection == "BACKWARDDIAGONAL") lDegree = 26;
                            
                            // Excel Pattern
                            OfficeLateBindingHelper.SetProperty(interior, "Pattern", lDegree, ci);
                            lColorIndex = ColorHelper.ConvertToInt(lBackColor2);
                            OfficeLateBindingHelper.SetProperty(interior, "PatternColor", lColorIndex, ci);

                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
                    }

                    // An empty ForeColor keeps the cell's current font colour.
                    if (lForeColor != System.Drawing.Color.Empty)
                    {
                        lColorIndex = ColorHelper.ConvertToInt(lForeColor);
                        OfficeLateBindingHelper.SetProperty(lFont, "Color", lColorIndex, ci);
                    }

                    // Set Font appearance
                    OfficeLateBindingHelper.SetProperty(lFont, "Size", pAppearance.Font.Size, ci);

                    // FontStyle is a flags enum whose ToString lists every set flag, such as
                    // "Bold, Italic", so each style is tested by substring. Styles are only
                    // switched on here, so a bold template cell stays bold under a regular
                    // appearance.
                    if (pAppearance.Font.Style.ToString().Contains("Bold"))
                        OfficeLateBindingHelper.SetProperty(lFont, "Bold", true, ci);

                    if (pAppearance.Font.Style.ToString().Contains("Italic"))
                        OfficeLateBindingHelper.SetProperty(lFont, "Italic", true, ci);

                    if (pAppearance.Font.Style.ToString().Contains("Strikeout"))
                        OfficeLateBindingHelper.SetProperty(lFont, "Strikethrough", true, ci);

                    if (pAppearance.Font.Style.ToString().Contains("Underline"))
                        OfficeLateBindingHelper.SetProperty(lFont, "Underline", 2, ci); //XLUnderlineStyleSingleAccounting=4, 2=XLUnderlineStyleSingle

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(lFont);
                }

                // Comment
                if (pComment != null && pComment.ToString() != "")
                    this.AddCellNote(range, pComment.ToString(), 0, 0);

                // Diagonal
                if (pDiagonalUp | pDiagonalDown)
                {
                    object borders = OfficeLateBindingHelper.GetProperty(range, "Borders");

                    object lBorder = OfficeLateBindingHelper.GetProperty(borders, "Item", 5, ci);
                    if (pDiagonalDown)
                        OfficeLateBindingHelper.SetProperty(lBorder, "Weight", pDiagonalWeight, ci);

                    if (pDiagonalUp)
                    {
                        lBorder = OfficeLateBindingHelper.GetProperty(borders, "Item", 6, ci);
                        OfficeLateBindingHelper.SetProperty(lBorder, "Weight", pDiagonalWeight, ci);
                    }

                    int lColorIndex = ColorHelper.ConvertToInt(pDiagonalColor);
                    OfficeLateBindingHelper.SetProperty(lBorder, "Color", lColorIndex, ci);

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(borders);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(lBorder);
                }

                // Releases the range wrapper; the sheet stays owned by the caller.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error during Custom Export", ex);
            }
        }

        /// <summary>
        /// Builds a workbook from an export definition: optional template, then one value per sheet
        /// mapping, then one value per cell mapping for each visible grid row, then shows Excel.
        /// Any uncaught error is logged and gives false, and the Excel handle is released in every
        /// case.
        /// </summary>
        public bool CreateCustomExcelExport(ExcelExport pExcelExport)
        {
            // Sheets and current cells
            Dictionary<string, SheetCurrentCell> lCurrentCells = new Dictionary<string, SheetCurrentCell>();
            SheetCurrentCell lCurrentCell = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Open Excel Template if any  (pExcelExport.ExcelTemplatePath)
                string lExcelTemplatePath = "";

                if (!string.IsNullOrEmpty(pExcelExport.ExcelTemplatePath))
                {
                    // The template path may contain repository fields and be relative; both are
                    // resolved before the existence check, and a missing file falls back to a
                    // blank workbook.
                    lExcelTemplatePath = Repository.Current.ReplaceFields(pExcelExport.ExcelTemplatePath);
                    lExcelTemplatePath = GeneralUtil.GetRelativeRepositoryFolder(lExcelTemplatePath);
                }

                if (lExcelTemplatePath != null && File.Exists(lExcelTemplatePath))
                    this.CreateWorkBook(lExcelTemplatePath);
                else
                    this.CreateWorkBook();

                // Current sheet
                object lCurrentSheet = this.GetWorkSheet(1);

                // Export ProjectData.ExcelExportMappingList list
                foreach (ExcelExportSheetValueMapping lSheetMapping in pExcelExport.ExcelExportSheetValueMappingList)
                {
                    // Setting data
                    string lCellNote = Repository.Current.Evaluate(lSheetMapping.CellNoteExpression) as string;
                    object lStyleCode = Repository.Current.Evaluate(lSheetMapping.StyleCodeExpression);

                    // Sheet, Cell logic
                    string lBookmarkRef = "";
                    int lRowOffset = 0;
                    string[] lPropertySetArr = new string[0];
                    // Splits the bookmark into sheet name, reference, a row offset and property
                    // assignments; only the sheet name is used in this loop.
                    string lSheetName = OfficeLateBindingHelper.ParseSheetAndBookMark(lSheetMapping.BookMarkName, out lBookmarkRef, out lRowOffset, out lPropertySetArr);

                    if (!string.IsNullOrEmpty(lSheetName))
                        lCurrentSheet = GetWorkSheet(lSheetName);

                    object lDataValue = Repository.Current.Evaluate(lSheetMapping.ValueExpression);

                    // A serialized data set (text starting <NewDataSet>) is turned into a
                    // DataTable named DSTable and written as a block from the bookmark's top-left
                    // cell; anything else is one value with optional appearance and note.
                    if (lDataValue is string && lDataValue.ToString().StartsWith("<NewDataSet>"))
                    {
                        DataTable lDataTable = GeneralUtil.StringToDataTable(lDataValue.ToString(), "DSTable");
                        object[,] lDataArray = GeneralUtil.DataTableToArray(lDataTable);

                        if (lDataArray != null)
                            this.SetObjectValuesToExcelRange(lCurrentSheet, lSheetMapping.BookMarkName, lDataArray, ci);
                    }
                    else
                    {
                        // Setting the appearance
                        AppearanceObject lAppearance = null;

                        // The style code is read as a serialized appearance with no fallback font.
                        if (lStyleCode != null)
                            lAppearance = GeneralUtil.GetAppearanceFromSerializedString(lStyleCode.ToString(), null);

                        // Set Value
                        this.SetCellValueAndAppearance(lCurrentSheet, 0, 0, lSheetMapping.BookMarkName, lAppearance, "", lDataValue, lCellNote, false, false, Color.Empty, 0);
                    }

                    // Macro given as style code
                    if (lStyleCode != null && lStyleCode.ToString().ToUpper().StartsWith("MACRO:"))
                    {
                        string lMacro = lStyleCode.ToString().Substring(6).Trim();

                        if (!string.IsNullOrEmpty(lMacro))
                        {
                            object[] lParam = GeneralUtil.ParseStringToObjectArray(lMacro, ";");

                            try
                            {
                                this.RunMacro(lParam);
                            }
                            catch (Exception ex)
                            {
                                Log.AddLogMessage(LogInfoType.Error, "RunMacro '" + lMacro + " failed.", ex);
                            }
                        }
                    }
                }


                // Get Configuration list from ProjectData.ExcelExportMappingList and do the data export
                if (pExcelExport.SourceControl is DevExpress.XtraGrid.Views.Grid.GridView)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView lGridView = ((DevExpress.XtraGrid.Views.Grid.GridView)pExcelExport.SourceControl);

                    string lBookmarkToUse = "";
                    int lTopRowExcel = -1;
                    int lLeftColExcel = 0;
                    int lDefaultEmptyRows = 1;
                    int lRowHeight = lDefaultEmptyRows;

                    // When the grid shows a new-item row, the loop stops one visible row earlier.
                    int lTopRowHandle = ((lGridView.OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None) ? 0 : 1);

                    for (int lGridViewRow = 0; lGridViewRow < lGridView.RowCount - lTopRowHandle; lGridViewRow++)
                    {
                        // Converts the visible index to a row handle, so rows are exported in the
                        // order the grid currently shows them.
                        int lRowHandle = lGridView.GetVisibleRowHandle(lGridViewRow);

                        int lColOffset = 1; // default

                        // On New Row/data one all variables are a reset
                        foreach (SheetCurrentCell lItem in lCurrentCells.Values)
                            lItem.RowHeight = lDefaultEmptyRows;  // Default

                        // items in the excel export list
                        foreach (ExcelExportCellValueMapping lExcelExportMapping in pExcelExport.ExcelExportCellValueMappingList)
                        {
                            // Value expression; double braces refer to repository fields
                            string lExpressionFormatedString = lExcelExportMapping.Value;
                            if (lExpressionFormatedString == null) lExpressionFormatedString = "";

                            // Double braces mark repository fields: "{{Project}}" becomes
                            // "{Project}" and is filled by ReplaceFields before GridUtil formats
                            // the text against the current row.
                            if (lExpressionFormatedString.Contains("{{"))
                            {
                                lExpressionFormatedString = lExpressionFormatedString.Replace("{{", "{");
                                lExpressionFormatedString = lExpressionFormatedString.Replace("}}", "}");
                                lExpressionFormatedString = Repository.Current.ReplaceFields(lExpressionFormatedString);
                            }

                            // Excel Export Data and Appearance values
                            lExpressionFormatedString = GridUtil.GetFormattedString(lGridView, lRowHandle, lExpressionFormatedString, true);
                            string lCellNote = GridUtil.GetFormattedString(lGridView, lRowHandle, lExcelExportMapping.CellNote, true);
                            string lStyleCode = GridUtil.GetFormattedString(lGridView, lRowHandle, lExcelExportMapping.StyleCode, true);
                            string lRunMacro = GridUtil.GetFormattedString(lGridView, lRowHandle, lExcelExportMapping.RunMacro, true);
                            string lShapeProperties = GridUtil.GetFormattedString(lGridView, lRowHandle, lExcelExportMapping.ShapeProperties, true);
                            
                            // A mapping that runs a macro gets no styling.
                            if (!string.IsNullOrEmpty(lRunMacro)) lStyleCode = "";

                            if (lShapeProperties == null) lShapeProperties = "";

                            // Sheet, row(offset) and cellvalue (optional)

                            string lBookmarkName = GridUtil.GetFormattedString(lGridView, lRowHandle, lExcelExportMapping.BookMarkName, true);
    
                            string lBookmarkRef = "";
                            int lRowWidthOffset = 0;
                            string[] lPropArr = new string[0];

                            // The sheet name from the bookmark selects the target sheet, creating
                            // it through GetWorkSheet if missing; the reference and row offset
                            // serve shapes and positioning below.
                            string lNewSheetName = OfficeLateBindingHelper.ParseSheetAndBookMark(lBookmarkName, out lBookmarkRef, out lRowWidthOffset, out lPropArr);

                            // Change sheet now, not before, as data may be empty
                            object lSheet = lCurrentSheet;
                            if (!string.IsNullOrEmpty(lNewSheetName))
                            {
                                lSheet = GetWorkSheet(lNewSheetName);
                            }

                            // The sheet switch persists for later mappings and rows; the
                            // notification is logged each time a mapping moves to a different
                            // sheet.
                            if (lCurrentSheet != null && !lCurrentSheet.Equals(lSheet))
                            {
                                // change sheet here
                                lCurrentSheet = lSheet;

                                QA.Log.AddLogMessage(LogInfoType.Notification, String.Format("Created new sheet in Workbook ({0})", lNewSheetName));
                            }

                            // Bookmarks starting SHAPE: or CREATESHAPE address a drawing shape by
                            // name instead of a cell, and the parsed reference is that name.
                            string lShapeName = (lBookmarkName.StartsWith("SHAPE:") || lBookmarkName.StartsWith("CREATESHAPE")) ? lBookmarkRef : "";

                            // If Range is a shape, the it is modified
                            object lShape = null;
                            if (lBookmarkName.StartsWith("SHAPE:") || lBookmarkName.StartsWith("CREATESHAPE"))
                            {
                                object lShapes = OfficeLateBindingHelper.GetProperty(lCurrentSheet, "Shapes", ci);
                                // A failed lookup leaves lShape null for the steps below.
                                try
                                {
                                    lShape = OfficeLateBindingHelper.InvokeMethod(lShapes, "Item", lShapeName);
                                }
                                catch
                                {
                                    lShape = null;
                                }
                            }
               
                            // Just create shape - may set shape properties as well
                            if (lBookmarkName.StartsWith("CREATESHAPE"))
                                lShape = OfficeLateBindingHelper.CreateShape(lCurrentSheet, lShape, lShapeName, lExpressionFormatedString, lRowWidthOffset, lPropArr);

                            // Generic Property setting from
                            var lPropertySetArr = lShapeProperties.Split(";".ToCharArray());

                            // Relative pos of Excel Range/Offset
                            if (!lCurrentCells.ContainsKey(lNewSheetName))
                            {
                                SheetCurrentCell lItem = new SheetCurrentCell();
                                lItem.Row = GeneralUtil.SafeConvertToInt(lExcelExportMapping.RowOffset, 1);  

                                lCurrentCells.Add(lNewSheetName, lItem);
                                lCurrentCell = lItem;
                            }
                            else
                                lCurrentCell = lCurrentCells[lNewSheetName];

                            // The column restarts at each mapping's own ColumnOffset, so <AUTO>
                            // mappings spread across columns by offset while rows advance across
                            // grid rows.
                            lCurrentCell.Column = GeneralUtil.SafeConvertToInt(lExcelExportMapping.ColumnOffset, 1);  //Reset


                            // <AUTO> writes at the sheet's running position: cell values through
                            // bookmark A1 with Row and Column as offsets, data sets at absolute
                            // Row and Column. Other references use the mapping's RowOffset and
                            // ColumnOffset relative to that bookmark. Example: Row 3, Column 2
                            // puts a cell value at C4 and a data set's corner at B3.
                            if (lBookmarkRef == "<AUTO>")
                            {
                                lTopRowExcel = lCurrentCell.Row;
                                lLeftColExcel = lCurrentCell.Column;
                                lBookmarkToUse = "A1";
                            }
                            else
                            {
                                lBookmarkToUse = lBookmarkRef;
                                lTopRowExcel = lExcelExportMapping.RowOffset;
                                lLeftColExcel = lExcelExportMapping.ColumnOffset;
                            }

                            // Data
                            if (lExpressionFormatedString != null && lExpressionFormatedString.ToString() .StartsWith ("<NewDataSet>"))
                            {
                                DataTable lDataValue = GeneralUtil.StringToDataTable(lExpressionFormatedString.ToString(), "DSTable");

                                object[,] lDataArray = GeneralUtil.DataTableToArray(lDataValue);

                                if (lDataArray != null)                               
                                {
                                    if (lBookmarkRef == "<AUTO>")
                                    {
                                        SetObjectValuesToExcelRange(lCurrentSheet, lTopRowExcel, lLeftColExcel, lDataArray, ci);
                                        // A data set reserves its height plus one row, and the
                                        // tallest data set among a grid row's mappings decides how
                                        // far its sheet advances. Example: arrays of 3 and 5 rows
                                        // give heights 4 and 6, so the next grid row starts 6 rows
                                        // lower.
                                        lRowHeight = lDataArray.GetLength(0) + 1;

                                        if (lRowHeight > lCurrentCell.RowHeight)
                                            lCurrentCell.RowHeight = lRowHeight; 
                                    }
                                    else if (lCurrentSheet != null)
                                    {
                                       this.SetObjectValuesToExcelRange(lCurrentSheet, lBookmarkRef, lDataArray, ci);
                                    }
                                }
                            }
                            else
                            {  // Normal data
                                AppearanceObject lAppearance = null;

                                    // StyleCode is "style|fill": the part before | is the
                                    // serialized appearance, the part after it the fill code for
                                    // cells or shapes, and the appended | makes the fill part
                                    // empty when absent. Example: "style|GRADIENT;LEFTTORIGHT".
                                    String lStyleString= lStyleCode.Split("|".ToCharArray())[0];
                                    String lShapeFillString = (lStyleCode + "|").Split("|".ToCharArray())[1].Trim();

                                    if(!string.IsNullOrEmpty( lStyleCode))
                                        lAppearance = GeneralUtil.GetAppearanceFromSerializedString(lStyleString, null);


                                    // Shape targets pass the style, and the cell note read as a
                                    // serialized appearance, to SetShapeProperties, then apply the
                                    // ShapeProperties list; cell targets go through
                                    // SetCellValueAndAppearance with the same list.
                                    if (!string.IsNullOrEmpty(lShapeName))
                                    {
                                        AppearanceObject pAnnotationAppearance = GeneralUtil.GetAppearanceFromSerializedString(lCellNote, null); ;                                        
                                        OfficeLateBindingHelper.SetShapeProperties(lCurrentSheet, lShape, lAppearance, pAnnotationAppearance, lExpressionFormatedString, lShapeFillString);

                                        // Addthitiona properties here as well
                                        for (int ii = 0; ii < lPropertySetArr.Length; ii++)
                                        {
                                            
                                            string lPropName = lPropertySetArr[ii].Split("=".ToCharArray())[0].Trim();
                                            object lPropValue = (lPropertySetArr[ii] + "=").Split("=".ToCharArray())[1].Trim();

                                            if (!string.IsNullOrEmpty(lPropName) && lShape != null )
                                                OfficeLateBindingHelper.SetPropertyFromString(lShape, lPropName, lPropValue);
                                        }

                                        // The shape wrapper is released once its properties are
                                        // set.
                                        if (lShape != null)
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lShape);
                                    }
                                    else
                                      SetCellValueAndAppearance(lCurrentSheet, lTopRowExcel, lLeftColExcel, lBookmarkToUse, lAppearance, lShapeFillString, lExpressionFormatedString, lCellNote, false, false, Color.Empty, 0, null, lPropertySetArr);

                                    lRowHeight = 1;
                            }

                           // Macros?
                            if (!string.IsNullOrEmpty(lRunMacro))
                            {
                                object[] lParam = GeneralUtil.ParseStringToObjectArray(lRunMacro, ";");

                                try
                                {
                                    this.RunMacro(lParam);
                                }
                                catch (Exception ex)
                                {
                                    Log.AddLogMessage(LogInfoType.Error, "RunMacro failed", ex);
                                }
                            }
                        } // For each column in row

                       // AddNextRow; if more rows are added in the vectical direction
                        foreach (SheetCurrentCell lCurrCell in lCurrentCells.Values)
                            lCurrCell.Row += lCurrCell.RowHeight;

                        lTopRowExcel += lColOffset;

                    }  // For each row in gridview
                }

                // Reached only when every mapping went through; an exception before this skips
                // showing Excel and returns false.
                ShowExcel(pExcelExport.DocumentCaption);

                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, String.Format("Error in CreateCustomExcelExport.  Message: {0}", (ex.InnerException ?? ex).ToString()));
                return false;
            }
            finally
            {
                // Runs on success too: Excel stays open for the user, but this instance can no
                // longer drive it.
                this.ReleaseExcelHandle();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a workbook and reads the values of the given ranges
        /// </summary>
        /// <param name="pImportFileName">Name and path to the workbook</param>
        /// <param name="pImportBookmarks">Range names, optionally prefixed by the sheet name and "!"</param>
        /// <returns></returns>
        public List<object[,]> ImportExcelRanges( string pImportFileName, string[] pImportBookmarks)
        {
            List<object[,]> lResultList = new List<object[,]>();

            // Open workbook
            object lBook = this.OpenWorkBook(pImportFileName);

            object lDataShee = null;

            // Get each range and store them in datatables
            foreach (string lBookmark in pImportBookmarks)
            {
                string lBookmarkToUse = lBookmark;

                // Change worksheet?
                if (lBookmark.Contains("!"))
                {
                    string lWorksheetToUse = lBookmark.Split("!".ToCharArray())[0];
                    lBookmarkToUse = lBookmark.Split("!".ToCharArray())[1];

                    lDataShee = this.GetWorkSheet(lWorksheetToUse);
                }
                else
                    lDataShee = this.GetWorkSheet(1);

                // get range
                object lRange = OfficeLateBindingHelper.GetProperty(lDataShee, "Range", lBookmarkToUse, ci);
                object lValue = OfficeLateBindingHelper.GetProperty(lRange, "Value", ci);

                // A single cell comes back as a scalar, and a string scalar is wrapped in a 1x1
                // array indexed from 0. A multi-cell range comes back from Excel as object[,]
                // indexed from 1 in both dimensions, so entries in the list can differ in their
                // lower bound.
                if (lValue is string)
                {
                    object[,] lTempSingleArr = new object[1, 1];
                    lTempSingleArr[0, 0] = lValue;
                    lResultList.Add(lTempSingleArr);
                }
                else
                {
                    object[,] lTempArr = (object[,])lValue;
                    lResultList.Add(lTempArr);
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(lRange);
            }

            // Free unused Excel References
            System.Runtime.InteropServices.Marshal.ReleaseComObject(lDataShee);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(lBook);
            // force a final release
            this.ReleaseExcelHandle();

            return lResultList;
        }

        /// <summary>
        /// Builds the header/footer string from the page header and creates the excel graph
        /// </summary>
        /// <param name="pValueArr"></param>
        /// <param name="pTemplateFile">Name and path to the template spreadsheet</param>
        /// <returns></returns>
        public bool CreateProteusGraph(object[,] pValueArr, string pTemplateFile, string pReportTitle, string pHighLiteColumnID , PageHeaderFooter pPageHeaderFooter, string pLoginFullName, Workspace pWorkspace)
        {
            // Builds a pipe-separated header/footer string from the page header settings and hands
            // it to the four-argument overload, which passes it to the template's
            // Set_Header_FooterNew macro.
            PageHeaderFooter lHeaderFooter = pPageHeaderFooter;

            // Difference in font size between Header and Footer... Excel can only have one size
            string lFontSize = GeneralUtil.SafeConvertToInt(lHeaderFooter.Header.Font.Size,8).ToString();         

            // Content holds the left, middle and right header parts at positions 0 to 2; null
            // parts become empty.
            string lHeader = lHeaderFooter.Header.Content[0];
            if (lHeader == null) lHeader = "";
            string lMiddle = lHeaderFooter.Header.Content[1];
            if (lMiddle == null) lMiddle = "";
            string lRight = lHeaderFooter.Header.Content[2];
            if (lRight == null) lRight = "";

           // Apply default font for text, regardless
            if(!lHeader .StartsWith("[Image")) lHeader = string.Format("&{0} {1}", lFontSize, lHeader);  else lHeader = "";
            if (!lMiddle .StartsWith("[Image")) lMiddle = string.Format("&{0} {1}", lFontSize, lMiddle);  else lMiddle = "";
            if(!lRight .StartsWith("[Image")) lRight = string.Format("&{0} {1}", lFontSize, lRight);  else lRight = "";

            // Specific rule - if title field is found in format string, then remove, as it "always" applies
            string lTitle = "[TITLE]";
            // When the middle part is exactly [TITLE], the separate title slot is left empty, so
            // the report title appears only once, through the middle part's [TITLE] replaced
            // below.
            if (lTitle == lHeaderFooter.Header.Content[1]) lTitle = "";

            // Field order is title|left|middle|right|printed-by line|workspace line|closing text|;
            // [TITLE] and [CONFIGURATION] are then replaced and the remaining repository fields
            // filled in.
            string lHeaderFooterString = 
                lTitle + "|"
                + lHeader + "|" + lMiddle + "|" + lRight + "|"
                 + string.Format("Printed by {0}, date: {1}|Workspace: [CONFIGURATION] |Created using Proteus|", pLoginFullName, DateTime.Today.ToShortDateString());

            lHeaderFooterString = lHeaderFooterString.Replace("[TITLE]", pReportTitle).Replace("[CONFIGURATION]", pWorkspace.Title);
            lHeaderFooterString =  Repository.Current.ReplaceFields(lHeaderFooterString); //Fill in the rest of the string 

            return this.CreateProteusGraph(pValueArr, pTemplateFile, lHeaderFooterString, "");
        }

        /// <summary>
        /// Writes the values into a copy of, or a workbook made from, an Excel template and runs
        /// the template's macros to build, label and preview the graph; returns false after logging
        /// or a message box.
        /// </summary>
        public bool CreateProteusGraph(object[,] pValueArr, string pTemplateFile, string pHeaderFooterString, string pHighLiteColumnID)
        {
            string lheaderfooter = pHeaderFooterString;
            // An empty string falls back to a constant ;-separated default with today's date.
            if (string.IsNullOrEmpty(lheaderfooter ))
                lheaderfooter = string.Format("Proteus;;Histogram;;;;Printed Date {0};;Created using Proteus",DateTime.Today.ToShortDateString ());

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Check excel installation
                int lMajorExcelVersion = OfficeLateBindingHelper.GetMajorVersion(OfficeLateBindingHelper.GetComponentPath("EXCEL"));

                // instanciate filename to use
                string lFileNameToUse = Path.Combine(Path.GetTempPath(), "Proteus_ExcelGraph.xls");
                string lTemplateFileToUse = pTemplateFile ;

                if (lMajorExcelVersion == 0)
                {
                    MessageBox.Show("Excel is not installed!", "No Excel Application Found", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // A sibling .xltm replaces an .xls template when it exists: "graph.xls" becomes
                // "graph.xltm", and the temp file name gains an x.
                if (lMajorExcelVersion > 11)
                {
                    if (lTemplateFileToUse.EndsWith(".xls"))
                    {
                        string lSpecialWorkTemplate = lTemplateFileToUse.Replace(".xls", ".xltm");
                        if (File.Exists(lSpecialWorkTemplate))
                        {
                          lTemplateFileToUse = lTemplateFileToUse.Replace(".xls", ".xltm");
                          lFileNameToUse += "x";
                        }
                    }
                }

                // Checked after the possible switch, so an .xls template is still used when no
                // .xltm exists.
                if (!File.Exists(lTemplateFileToUse))
                {
                    Log.AddLogMessage(LogInfoType.Error, String.Format("Missing Excel template: {0}", lFileNameToUse));
                    MessageBox.Show(String.Format("Excel template file ('{0}') does not exist.  Have your Proteus Administrator fix this problem!", lTemplateFileToUse), "Template file missing");
                    return false;
                }

                // New Worksheet
                object lGraphSheet = null;

                // Open or create Excel book
                if (lTemplateFileToUse.Contains(".xlt"))
                {
                    // Any path containing .xlt, .xltm included, creates a new workbook from the
                    // template; the sheet written below comes from GetWorkSheet, not from
                    // lGraphSheet.
                    lGraphSheet = CreateWorkBook(lTemplateFileToUse);
                }
                else
                {
                    // Forcing new file - continue otherwise
                    try
                    {
                        // Other templates are copied to a temp file and opened from there, so the
                        // template file isn't written. If the old temp file can't be deleted, the
                        // user is told and the copy is still tried; File.Copy without overwrite
                        // throws when the target exists, ending in the catch with false.
                        File.Delete(lFileNameToUse);
                    }
                    catch
                    {
                        MessageBox.Show("File is already open.  Please close and try again!", "Export to Excel Graph", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    File.Copy(pTemplateFile, lFileNameToUse);
                    lGraphSheet = OpenWorkBook(lFileNameToUse);
                }

                // Values always go to sheet 1, starting at row 5, column 1, so rows 1 to 4 aren't
                // written.
                object lSheet = GetWorkSheet(1);

                // The template's macros then run in this order: ImportData with the highlight
                // column, Set_Header_FooterNew with the header/footer string, then PrintPreview
                // after Excel is shown; a macro the template lacks throws, and the method logs and
                // returns false.
                this.SetObjectValuesToExcelRange(lSheet, 5, 1, pValueArr, ci);
                              

                // Selectionname - if specified call the 
                RunMacro(xl, new object[] { "ImportData", pHighLiteColumnID }, ci);

                // Formatting
                RunMacro(xl, new object[] { "Set_Header_FooterNew", lheaderfooter }, ci);

                // Show excel
                ShowExcel("Proteus Export");

                // PrintPreview - and then disply excel window
                RunMacro(xl, new object[] { "PrintPreview" }, ci);

                Log.AddLogMessage(LogInfoType.Notification, "Excel Graph successfully created: " + lFileNameToUse);
                
                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in CreateProteusGraph.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
                return false;
            }
            finally
            {
                // As in the custom export, Excel is released whether or not the graph was built.
                this.ReleaseExcelHandle();
                Cursor.Current = Cursors.Default;                
            }
        }
       
        /// <summary>
        /// Releases this instance's reference to the Excel application; xl keeps the released
        /// wrapper, so later calls through it throw.
        /// </summary>
        public void ReleaseExcelHandle()
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(xl);
        }

        /// <summary>
        /// Runs a macro through any object with a Run method, normally the application; the first
        /// argument is the macro name, the rest are passed to it.
        /// </summary>
        public void RunMacro(Object pApp, object[] pRunArgs, CultureInfo pCi)
        {
            pApp.GetType().InvokeMember("Run", BindingFlags.InvokeMethod, null, pApp, pRunArgs, pCi);
        }

        /// <summary>
        /// Turns Excel's screen updating on or off; ShowExcel turns it back on.
        /// </summary>
        public void SetScreenUpdating(bool pStatus)
        {
            if (pStatus)
            OfficeLateBindingHelper.SetProperty(xl, "ScreenUpdating", true, ci);
            else
            OfficeLateBindingHelper.SetProperty(xl, "ScreenUpdating", false, ci);

        }

        /// <summary>
        /// Same as the three-argument overload, using this instance's application and culture.
        /// </summary>
        public void RunMacro(object[] pRunArgs)
        {
            xl.GetType().InvokeMember("Run", BindingFlags.InvokeMethod, null, xl, pRunArgs, ci);
        }

        /// <summary>
        /// Writes a 2D array in one call to the block whose top-left cell is (pULRow, pULCol),
        /// sized from the array. Example: a 3x4 array at (5, 1) fills A5:D7.
        /// </summary>
        public void SetObjectValuesToExcelRange(object pSheet, int pULRow, int pULCol, object[,] pValueArray, CultureInfo pCi)
        {
            object cells = OfficeLateBindingHelper.GetProperty(pSheet, "Cells", pCi);

            object pStart = OfficeLateBindingHelper.GetProperty(cells, "Item", pULRow, pULCol, pCi);
            // GetLength gives the size of each dimension whatever its lower bound. The width is
            // capped at 255 columns: a 300-column array starting at column 1 gets a range ending
            // at column 255.
            object pEnd = OfficeLateBindingHelper.GetProperty(cells, "Item", pULRow + pValueArray.GetLength(0) - 1, pULCol + Math.Min(254, pValueArray.GetLength(1) - 1), pCi);

            object range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pStart, pEnd, pCi);

            OfficeLateBindingHelper.SetProperty(range, "Value", pValueArray, pCi);
        }

        /// <summary>
        /// Resolves the named range only for its top-left cell, 1 when not readable, then writes
        /// the whole array from there, so the array's size, not the named range's, decides how many
        /// cells are filled.
        /// </summary>
        public void SetObjectValuesToExcelRange(object pSheet, object pRange, object[,] pValueArray, CultureInfo pCi)
        {
            object lRange = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pRange, pCi);

            // Get Range By name and the Row/Column
            int lULRow = GeneralUtil.SafeConvertToInt( OfficeLateBindingHelper.GetProperty(lRange, "Row"),1);
            int lULCol = GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetProperty(lRange, "Column"),1);

            this.SetObjectValuesToExcelRange(pSheet, lULRow, lULCol, pValueArray, pCi);
        }

        /// <summary>
        /// The double[,] form of the same block write, with the same 255-column cap.
        /// </summary>
        public void SetDoubleValuesToExcelRange(object pSheet, int pULRow, int pULCol, double[,] pValueArray, CultureInfo pCi)
        {
            object cells = OfficeLateBindingHelper.GetProperty(pSheet, "Cells", pCi);

            object pStart = OfficeLateBindingHelper.GetProperty(cells, "Item", pULRow, pULCol, pCi);
            object pEnd = OfficeLateBindingHelper.GetProperty(cells, "Item", pULRow + pValueArray.GetLength(0) - 1, pULCol + Math.Min(254, pValueArray.GetLength(1) - 1), pCi);

            object range = OfficeLateBindingHelper.GetProperty(pSheet, "Range", pStart, pEnd, pCi);

            OfficeLateBindingHelper.SetProperty(range, "Value", pValueArray, pCi);
        }

        /// <summary>
        /// Major version of the installed Excel; CreateProteusGraph treats 0 as Excel not being
        /// installed.
        /// </summary>
        public static int GetMajorVersion()
        {
            return OfficeLateBindingHelper.GetMajorVersion(OfficeLateBindingHelper.GetComponentPath("EXCEL"));
        }

        /// <summary>
        /// Always returns xlsx, without a leading dot.
        /// </summary>
        public static string GetExcelExtention()
        {
            return "xlsx";
        }
    }
}
