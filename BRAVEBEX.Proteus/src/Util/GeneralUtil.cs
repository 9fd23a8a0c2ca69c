/*
 * Static helpers shared by the application's UI and data code: they evaluate repository
 * expressions, convert loosely typed values with fallbacks, compute relative dates, weeks and
 * quarters, parse and serialize delimited strings, appearances and data tables, and build
 * data-bound chart, gauge, rich-text and browser controls. The class keeps no mutable state.
 * Methods that call Repository.Current need a loaded repository, and only the workspace
 * system-expression lookups check it for null. CreateTimeRangeAnnotations adds chart lines, strips
 * and text annotations from a data table, and RemoveTimeRangeAnnotations or
 * ClearTimeRangeAnnotations take them off again. Many methods catch errors and return a fallback
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using System.Diagnostics;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Editors;
using System.Collections;
using DevExpress.Data;

using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Win.Gauges.Circular;
using DevExpress.XtraGauges.Win.Gauges.Linear;
using DevExpress.XtraGauges.Win.Gauges.State;
using DevExpress.XtraRichEdit.API.Native;



using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System.Xml;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit.Model;
using Garlevan.Reporting.Designer;
using DevExpress.XtraGauges.Win;
using BRAVEBEX.QA;
using DevExpress.XtraPrinting;
using System.Drawing.Imaging;


namespace BRAVEBEX.Proteus.Util
{
    //Common utility functions.
    public class GeneralUtil
    {
        #region Maximum TableNameLength Support

        public const int MAXTABLENAMELENGTH = 31;   //(MAXTABLENAME = 31) as defined in ODBC specifications

        #endregion

        /// <summary>
        /// Returns null for null text without touching the repository; otherwise delegates with
        /// "&lt;NEWEXPR&gt;", the same separator the two-argument overload falls back to.
        /// </summary>
        public static object EvaluateAllExpressions(string pExpressionText)
        {
            if (pExpressionText == null) return null;
            return EvaluateAllExpressions(pExpressionText, "<NEWEXPR>");

        }

        /// <summary>
        /// Runs one expression or a separator-delimited chain through Repository.Current.Evaluate.
        /// In chain mode the parts are evaluated in order and each result is discarded, so the
        /// method returns null unless a part yields DialogResult.Cancel or No; that stops the chain
        /// and returns Cancel. In single mode the evaluator's own result is returned. Example:
        /// "A&lt;NEWEXPR&gt; --B&lt;NEWEXPR&gt;C" evaluates A and then C, skipping the
        /// commented-out B.
        /// </summary>
        public static object EvaluateAllExpressions(string pExpressionText, string pSeparator)
        {
            if (pExpressionText == null) return null;

            string SEXPRESSIONSEPARATOR = "<NEWEXPR>";

            object vResult = null;
            // A null or empty separator keeps the "<NEWEXPR>" default, so callers can pass "" to
            // mean the standard separator.
            if (!string.IsNullOrEmpty(pSeparator)) SEXPRESSIONSEPARATOR = pSeparator;

            // Chain mode is chosen only when the separator occurs. Text without it is evaluated
            // whole, even if it starts with "--", so the comment-out prefix works only inside
            // chains.
            if (pExpressionText.Contains(SEXPRESSIONSEPARATOR))
            {
                object vEvaluateResult = null;
                // RemoveEmptyEntries drops the zero-length pieces left by leading, trailing or
                // doubled separators; a piece made only of spaces is still evaluated.
                string[] vExpressions = pExpressionText.Split(new string[] { SEXPRESSIONSEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string vExpression in vExpressions)
                {
                    // Trimming first lets an indented "--" still mark the part as skipped.
                    if (!vExpression.Trim().StartsWith("--"))
                    {
                        vEvaluateResult = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(vExpression);
                        // No is folded into Cancel, so callers only need to test for
                        // DialogResult.Cancel. The break means later parts of the chain are not
                        // evaluated once a part declines.
                        if (vEvaluateResult != null && (vEvaluateResult.Equals(DialogResult.Cancel) || vEvaluateResult.Equals(DialogResult.No)))
                        {
                            vResult = DialogResult.Cancel;
                            break;
                        }
                    }

                }

            }
            else
                vResult = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(pExpressionText);

            return vResult;
        }

        /// <summary>
        /// Reports whether the Windows registry knows the extension. It opens
        /// HKEY_CLASSES_ROOT\&lt;ext&gt; and returns true only when that key exists and has a
        /// default (unnamed) value, which GetValue(null) reads. A null extension throws at the
        /// StartsWith call.
        /// </summary>
        public static bool HasEditorInstalled(string pFileExtension)
        {
            // Normalises the extension, so "pdf" and ".pdf" both look up ".pdf".
            if (!pFileExtension.StartsWith(".")) pFileExtension = "." + pFileExtension;

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey rkCommand = rk.OpenSubKey(pFileExtension);
            return rkCommand != null && rkCommand.GetValue(null) != null;
        }

        /// <summary>
        /// Replaces a placeholder such as "{Value}" with a value and honours an inline format
        /// written as "{Value:fmt}" in the target text. Example: text "Total {Value:0.00} kg",
        /// placeholder "{Value}" and the double 3.14159 give "Total 3.14 kg". When no formatted
        /// form is present, the plain "{Value}" is replaced using the default format "0", so 2.6
        /// becomes "3".
        /// </summary>
        public static string ReplaceFormatted(string pReplaceInThis, string pReplaceWhat, object pReplaceValue)
        {
            string sFormat = "0";
            string sReplaceWhat = pReplaceWhat;

            // Turning the closing brace into a colon searches for the formatted variant: "{Value}"
            // becomes "{Value:". This relies on the placeholder ending in "}".
            int iStartPos = pReplaceInThis.IndexOf(pReplaceWhat.Replace("}", ":"));
            int iStartFormat = pReplaceInThis.IndexOf(":", iStartPos + 1);
            int iEndPos = pReplaceInThis.IndexOf("}", iStartPos + 1);
            // The colon and brace positions are computed unconditionally but are only used when
            // the formatted placeholder was found. sReplaceWhat then widens to the whole
            // "{Value:fmt}" token, so Replace removes the format text too.
            if (iStartPos >= 0)
            {
                sFormat = pReplaceInThis.Substring(iStartFormat + 1, iEndPos - iStartFormat - 1);
                sReplaceWhat = pReplaceInThis.Substring(iStartPos, iEndPos - iStartPos + 1);
            }
            string sFormattedValue = "";
            // Only double and DateTime values get the format. Other types, such as int or decimal,
            // use plain ToString, so an int 5 placed into "{Value:0.00}" still becomes "5".
            if (pReplaceValue is double)
                sFormattedValue = ((double)pReplaceValue).ToString(sFormat);
            else if (pReplaceValue is DateTime)
                sFormattedValue = ((DateTime)pReplaceValue).ToString(sFormat);
            else
                sFormattedValue = pReplaceValue.ToString();

            // String.Replace substitutes every occurrence of the exact token, not just the one
            // whose format was read.
            return pReplaceInThis.Replace(sReplaceWhat, sFormattedValue);
        }

        /// <summary>
        ///  Opens the document specified by <paramref name="fileName"/> using 
        /// the Operating System.
        /// </summary>
        /// <param name="fileName">Name of the file to open.</param>
        public static void OpenFile(string fileName)
        {
            // Passes true, which opens the file straight away without asking.
            OpenFile(fileName, true);
        }

        /// <summary>
        /// skipDialog is the inverse of pNoDialog. Passing false shows a Yes/No message box first
        /// and does nothing on No; passing true opens at once. The file is started as a process
        /// with the "Open" verb and a normal window. Any failure to start it is reported in a
        /// message box rather than thrown.
        /// </summary>
        public static void OpenFile(string fileName, bool pNoDialog)
        {
            bool openFile = true;
            bool skipDialog = !pNoDialog;

            if (skipDialog)
                openFile = DevExpress.XtraEditors.XtraMessageBox.Show("Do you want to open this file?", "Export To...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            if (openFile)
                try
                {
                    System.Diagnostics.Process px = new System.Diagnostics.Process();
                    px.StartInfo.FileName = fileName;
                    px.StartInfo.Verb = "Open";
                    px.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    px.Start();
                }
                catch
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Cannot find an application on your system suitable for opening the file with exported data.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

        }

        /// <summary>
        /// Follows a hyperlink text. A case-insensitive "Expression:" prefix sends the rest through
        /// EvaluateAllExpressions, so "&lt;NEWEXPR&gt;" chains work and the result is ignored. Any
        /// other text is trimmed and passed to Process.Start. Returns false only when an exception
        /// occurs, which is logged with the untouched input; a null link also ends there.
        /// </summary>
        public static bool ProcessStartOrEvaluateExpression(string pHyperlink)
        {
            string vHyperlink = pHyperlink;

            try
            {
                if (vHyperlink.ToUpper().StartsWith("Expression:".ToUpper()))
                {
                    // 11 is the length of "Expression:"; the remainder is trimmed before
                    // evaluation.
                    vHyperlink = vHyperlink.Substring(11).Trim();
                    GeneralUtil.EvaluateAllExpressions(vHyperlink);
                }
                else
                {

                    System.Diagnostics.Process.Start(vHyperlink.Trim());
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error when following hyperlink: "+pHyperlink, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as the three-argument overload with no suffix on the suggested name.
        /// </summary>
        public static string ShowSaveFileDialog(string pTitle, string pFilter)
        {
            return ShowSaveFileDialog(pTitle, pFilter, "");
        }

        /// <summary>
        /// Shows a save dialog titled "Export To " plus pTitle and returns the chosen path. It
        /// returns "" when the user cancels, so callers must test for an empty string rather than
        /// null.
        /// </summary>
        public static string ShowSaveFileDialog(string pTitle, string pFilter, string pNameSuffix)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string sFileName = Application.ProductName + pNameSuffix;
            // The suggested name keeps only the text after the last dot of ProductName plus
            // suffix. Example: "Sample.Tool" with suffix "_Grid" gives "Tool_Grid". Without any
            // dot LastIndexOf returns -1, iPos becomes 0 and the name is left whole.
            int iPos = sFileName.LastIndexOf(".") + 1;
            if (iPos > 0) sFileName = sFileName.Substring(iPos, sFileName.Length - iPos);
            saveFileDialog.Title = "Export To " + pTitle;
            saveFileDialog.FileName = sFileName;
            saveFileDialog.Filter = pFilter;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                return saveFileDialog.FileName;
            else
                return "";
        }

        /// <summary>
        /// Turns a relative time unit plus a day offset into a date anchored on the evaluated
        /// "now". NotSet returns DateTime.MinValue at once, without the offset. TN and TNW keep the
        /// time of day. TNM, TNQ and TNY give midnight on the first day of the month, quarter or
        /// year. The offset is added in whole days last, so TNM with -1 yields the last day of the
        /// previous month.
        /// </summary>
        public static DateTime ConvertDynamicWindowTimeToDate(DynamicWindowTimeUnit pDynamicTimeUnit, int pOffset, DateTime pTimeNowEvaluated)
        {
            if (pDynamicTimeUnit == DynamicWindowTimeUnit.NotSet)
                return DateTime.MinValue;

            DateTime vDate = DateTime.Now;

            // MinValue and MaxValue act as "not evaluated" markers; only a real date replaces the
            // DateTime.Now default.
            if (pTimeNowEvaluated != DateTime.MinValue && pTimeNowEvaluated != DateTime.MaxValue) vDate = pTimeNowEvaluated;

            DateTime vResultDate;

            switch (pDynamicTimeUnit)
            {
                case DynamicWindowTimeUnit.TN:
                    vResultDate = vDate;
                    break;

                case DynamicWindowTimeUnit.TNW:
                    // Subtracting DayOfWeek (Sunday = 0) and adding one lands on the Monday of the
                    // same week for Monday to Saturday, so a Wednesday (3) moves back 2 days. For
                    // a Sunday (0) the result is the following day.
                    vResultDate = vDate.AddDays(-1 * (int)vDate.DayOfWeek + 1);
                    break;

                case DynamicWindowTimeUnit.TNM:
                    vResultDate = new DateTime(vDate.Year, vDate.Month, 1);
                    break;

                case DynamicWindowTimeUnit.TNQ:
                    // Quarters start in months 1, 4, 7 and 10. Month 5, for example, falls in the
                    // second branch and maps to the first day of month 4.
                    if (vDate.Month < 4)
                        vResultDate = new DateTime(vDate.Year, 1, 1);
                    else if (vDate.Month < 7)
                        vResultDate = new DateTime(vDate.Year, 4, 1);
                    else if (vDate.Month < 10)
                        vResultDate = new DateTime(vDate.Year, 7, 1);
                    else
                        vResultDate = new DateTime(vDate.Year, 10, 1);

                    break;

                case DynamicWindowTimeUnit.TNY:
                    vResultDate = new DateTime(vDate.Year, 1, 1);
                    break;

                default:
                    // Any other unit gives MinValue; the offset is still added below.
                    vResultDate = DateTime.MinValue;
                    break;
            }

            //here we add the offset integer value to the resulting date
            return vResultDate.AddDays(pOffset);
        }

        /// <summary>
        /// String form of the same idea: a token "&lt;TN&gt;", "&lt;TNW&gt;" or "&lt;TNM&gt;",
        /// optionally followed by "+n" or "-n" days, where n may be fractional. Example:
        /// "&lt;TNM&gt;-1" gives the last day of the previous month at midnight, and
        /// "&lt;TN&gt;+0.5" gives twelve hours after the reference time. Quarter and year tokens
        /// are not recognised here. Like any unknown or differently cased token, they give
        /// DateTime.MinValue plus the offset.
        /// </summary>
        public static DateTime TranslateTNNotationToDate(string pTNNotationString, DateTime pTimeNowEvaluated)
        {
            DateTime vResultTime;
            double vFactor = 0;
            string vTNnotation = pTNNotationString;
            // Null or empty input returns today at midnight, not the evaluated reference time.
            if (string.IsNullOrEmpty(pTNNotationString)) return DateTime.Today;

            //Default to now.
            DateTime vDate = DateTime.Now;

            if (pTimeNowEvaluated != DateTime.MinValue && pTimeNowEvaluated != DateTime.MaxValue) vDate = pTimeNowEvaluated;

            if (pTNNotationString.Contains("+") || pTNNotationString.Contains("-"))
            {
                // The first '+' or '-' splits the token from the offset; the tokens themselves
                // contain neither sign.
                int iOffsetPos = pTNNotationString.IndexOfAny(new char[] { '+', '-' });
                vTNnotation = pTNNotationString.Substring(0, iOffsetPos);
                string vOffsetSign = pTNNotationString.Substring(iOffsetPos, 1);
                string vFactorString = pTNNotationString.Substring(iOffsetPos + 1);
                vFactor = Convert.ToDouble(vFactorString);
                if (vOffsetSign == "-") vFactor = vFactor * -1;
            }

            // The switch matches the token exactly and case-sensitively, so "<tn>" falls to the
            // default branch.
            switch (vTNnotation)
            {
                case "<TN>":
                    vResultTime = vDate;
                    break;

                case "<TNW>":
                    vResultTime = vDate.AddDays(-1 * (int)vDate.DayOfWeek + 1);
                    break;

                case "<TNM>":
                    vResultTime = new DateTime(vDate.Year, vDate.Month, 1);
                    break;

                default:
                    vResultTime = DateTime.MinValue;
                    break;
            }

            // AddDays accepts fractions, so offsets below one day shift the time of day.
            vResultTime = vResultTime.AddDays(vFactor);

            return vResultTime;
        }

        /// <summary>
        /// Computes a week number by counting days from the first day of fromDate's year, held in
        /// the variable sunday, adding an offset chosen by that day's weekday, and dividing by 7.
        /// Example: when the year starts on a Monday the offset is 7, so its first day gives 7/7 =
        /// week 1 and its eighth day gives 14/7 = week 2. When it starts on a Friday the offset is
        /// 4, so the first day gives 0 and is assigned to the previous year's last week.
        /// </summary>
        public static int WeekNumber(DateTime fromDate)
        {
            // Stepping back to day 1 and then to month 1 yields the first day of the same year.
            // endOfYear is the day before the next year's first day.
            var sunday = fromDate.AddDays(-fromDate.Day + 1).AddMonths(-fromDate.Month + 1);
            var endOfYear = sunday.AddYears(1).AddDays(-1);

            // Indexed by the DayOfWeek of the year's first day: Sunday (0) maps to 6, Monday to 7,
            // through Thursday to 10, then Friday to 4 and Saturday to 5.
            int[] days = new int[7] { 6, 7, 8, 9, 10, 4, 5 };
            int daysDifference = fromDate.Subtract(sunday).Days + days[(int)sunday.DayOfWeek];

            int weekOfMonth = daysDifference / 7;
            switch (weekOfMonth)
            {
                case 0:
                    // Week 0 means the date belongs to the previous year's numbering, so the
                    // method recurses with the last day of that year. That day's index is at least
                    // 364, so it yields at least week 52 and the recursion ends after one step.
                    return WeekNumber(sunday.AddDays(-1));
                case 53:
                    // A computed week 53 is kept only when the year's last day falls Thursday
                    // through Saturday. When it falls Sunday through Wednesday (DayOfWeek below
                    // 4), the date is reported as week 1.
                    if ((int)endOfYear.DayOfWeek < 4)
                        return 1;
                    else
                        return weekOfMonth;
            }

            return weekOfMonth;
        }

        public static string GetWeek(DateTime pDate)
        {
            string sWeek = WeekNumber(pDate).ToString();
            // Zero-pads to two digits, so week 5 becomes "05". The computed week never exceeds 53,
            // since the day index plus the largest offset is at most 375.
            if (sWeek.Length < 2) sWeek = "0" + sWeek;
            return sWeek;
        }

        /// <summary>
        /// Calendar quarter 1 to 4 from the month: months 1–3 give 1, 4–6 give 2, 7–9 give 3, and
        /// the rest give 4.
        /// </summary>
        public static int GetQuarter(DateTime pDate)
        {
            int iMonth = pDate.Month;
            if (iMonth <= 3) return 1;
            else if (iMonth <= 6) return 2;
            else if (iMonth <= 9) return 3;
            else return 4;
        }

        /// <summary>
        /// Formats a date with a .NET custom format and then fills three extra placeholders: "ww"
        /// with the zero-padded week, "q" with the quarter, and "[D]" with the short date minus its
        /// four-digit year. The letters w, q and D are not custom format specifiers, so they
        /// survive the first ToString untouched. Example: format "Qq ww" for a May date in week 19
        /// gives "Q2 19".
        /// </summary>
        public static string GetFormattedDateTime(DateTime pDateTime, string pFormat)
        {
            string vFormat = pFormat;
            // An empty format falls back to "yy-ww", a two-digit year and week pair.
            if (string.IsNullOrEmpty(vFormat))
                vFormat = "yy-ww";
            string vFormattedDateTime = pDateTime.ToString(vFormat);
            string vWeek = GetWeek(pDateTime);
            vFormattedDateTime = vFormattedDateTime.Replace("ww", vWeek);
            string vQuarter = GetQuarter(pDateTime).ToString();
            // Every lower-case q in the formatted text is replaced, including any that come from
            // literal text in the format.
            vFormattedDateTime = vFormattedDateTime.Replace("q", vQuarter);
            string vShortDate = pDateTime.ToString("d");
            string vYearString = pDateTime.ToString("yyyy");
            string vDateSep = CultureInfo.CurrentCulture.GetDateSeparator();
            // Removes the year together with the separator on either side, so a "M/d/yyyy" short
            // date keeps only month and day. Short dates that show a two-digit year are left
            // unchanged.
            vShortDate = vShortDate.Replace(vYearString + vDateSep, "").Replace(vDateSep + vYearString, "");
            vFormattedDateTime = vFormattedDateTime.Replace("[D]", vShortDate);
            return vFormattedDateTime;
        }

        /// <summary>
        /// Formats a date with a MM/dd/yyyy format surrounded by # enabling Microsoft Jet reader to read a formatted date.
        /// </summary>
        /// <param name="pWorkspace"></param>
        /// <returns></returns>
        public static string GetEnglishWorkspaceTimeNowDate(Workspace pWorkspace)
        {
            string sResult = "";

            try
            {
                // Month and day are written without zero padding, for example #5/3/<year>#. A null
                // workspace or any exception leaves the empty string.
                if (pWorkspace != null && pWorkspace.TimeNowDateEvaluated != null)
                {
                    sResult = string.Format("#{0}/{1}/{2}#", pWorkspace.TimeNowDateEvaluated.Month,
                        pWorkspace.TimeNowDateEvaluated.Day, pWorkspace.TimeNowDateEvaluated.Year);
                }
            }
            catch { }
            return sResult;
        }

        /// <summary>
        /// Returns the specified string with the specified amount of pSpaces inserted, after each letter.
        /// </summary>
        /// <param name="pInput"></param>
        /// <param name="pSpaces"></param>
        /// <returns></returns>
        public static string WidenText(string pInput, int pSpaces, bool pUseCRforSpace)
        {
            // Builds the result by string concatenation and appends pSpaces blanks after every
            // character, the last one included. With pUseCRforSpace, a character that is itself a
            // space is followed by a CR LF line break instead of the padding. Example: "ab c" with
            // 1 and true gives "a b  \r\nc ".
            string sResult = "";
            // PadRight on an empty string yields pSpaces blanks; a negative count makes PadRight
            // throw ArgumentOutOfRangeException.
            string sSpaces = "".PadRight(pSpaces, ' ');

            for (int i = 0; i < pInput.Length; i++)
            {
                if (pUseCRforSpace)
                {
                    if (pInput.Substring(i, 1) == " ")
                        sResult += pInput.Substring(i, 1) + "\r\n";
                    else
                        sResult += pInput.Substring(i, 1) + sSpaces;
                }
                else
                    sResult += pInput.Substring(i, 1) + sSpaces;
            }
            return sResult;
        }

        /// <summary>
        /// Evaluates a filter condition of the form field, operator, value and returns its truth
        /// value. It returns false for any exception, unknown operator or unconvertible operand.
        /// Comparison operators go through GetCompareValue, which converts the text operand to the
        /// field's type. Example: field 5 (int), "&gt;" and "3" convert "3" to 3 and return true. A
        /// "NOT" prefix, matched case-insensitively, negates the rest, so "NOT IN" is the inverse
        /// of "IN".
        /// </summary>
        public static bool Return_Boolean_From_Operator_Action(object pFldval, string pValval, string pValval2, string pOperator)
        {
            object ovfldval = pFldval;
            try
            {
                // A null or DBNull field is replaced by "" when a comparison value is given, and
                // by 0 otherwise, so the text and comparison operators below still run. The IS
                // NULL and IS BLANK tests look at the original pFldval instead.
                if (pFldval == null || pFldval.Equals(DBNull.Value))
                {
                    // pValval is a string, so the DBNull test can only fail when it is null. In
                    // effect a non-null operand selects "" and a null one selects 0.
                    if (pValval != null && !pValval.Equals(DBNull.Value))
                        ovfldval = "";
                    else
                        ovfldval = 0;
                }

                // The NOT branch recurses with the original pFldval, so the substitution above
                // happens again for the inner operator.
                if (pOperator.StartsWith("NOT", true, CultureInfo.InvariantCulture))
                    return !Return_Boolean_From_Operator_Action(pFldval, pValval, pValval2, pOperator.Substring(3).Trim());
                else if (pOperator.ToUpper() == "IS NULL")
                {
                    // IS NULL is true only for a C# null. A DBNull value counts as not null here,
                    // but as blank in IS BLANK, because DBNull.ToString() is empty.
                    if (pFldval == null)
                        return true;
                    else
                        return false;
                }
                else if (pOperator.ToUpper() == "IS NOT NULL")
                {
                    if (pFldval == null)
                        return false;
                    else
                        return true;
                }
                else if (pOperator.ToUpper() == "IS BLANK")
                {
                    if (pFldval == null || pFldval.ToString() == "" || ovfldval.Equals(DBNull.Value))
                        return true;
                    else
                        return false;
                }
                else if (pOperator.ToUpper() == "IS NOT BLANK")
                {
                    if (pFldval == null || pFldval.ToString() == "" || ovfldval.Equals(DBNull.Value))
                        return false;
                    else
                        return true;
                }
                else
                {
                    // Operators are matched upper-cased, so "between" and "BETWEEN" behave the
                    // same.
                    switch (pOperator.ToUpper())
                    {
                        case ">":
                            return (GetCompareValue(ovfldval, pValval) > 0);

                        case "<":
                            return (GetCompareValue(ovfldval, pValval) < 0);

                        case ">=":
                            return (GetCompareValue(ovfldval, pValval) >= 0);

                        case "<=":
                            return (GetCompareValue(ovfldval, pValval) <= 0);

                        case "=":
                        case "==":
                            return (GetCompareValue(ovfldval, pValval) == 0);

                        case "<>":
                        case "!=":
                            return (GetCompareValue(ovfldval, pValval) != 0);

                        case "BETWEEN":
                            // With bounds "1" and "5", BETWEEN and BETWEENIB return true for a
                            // field value 1 and false for 5.
                            return (GetCompareValue(ovfldval, pValval) >= 0) && (GetCompareValue(ovfldval, pValval2) < 0);  //[min..max>
                        case "BETWEENIB":
                            return (GetCompareValue(ovfldval, pValval) >= 0) && (GetCompareValue(ovfldval, pValval2) < 0);  //Kept as [min..max> due to existing filters that rely on it
                        case "BETWEENIE":
                            // BETWEENIE mirrors this: with the same bounds, 1 is excluded and 5
                            // included.
                            return (GetCompareValue(ovfldval, pValval) > 0) && !(GetCompareValue(ovfldval, pValval2) > 0);  //(min..max] 

                        case "BETWEENI":
                            return (GetCompareValue(ovfldval, pValval) >= 0) && !((GetCompareValue(ovfldval, pValval2) > 0));  //[min..max]

                        case "BETWEENX":
                            return (GetCompareValue(ovfldval, pValval) > 0) && (GetCompareValue(ovfldval, pValval2) < 0);  //(min..max)

                        // BEGINS and ENDS ignore case under invariant-culture rules, while
                        // CONTAINS below compares case-sensitively.
                        case "BEGINS":
                            return (ovfldval.ToString().StartsWith(pValval, true, CultureInfo.InvariantCulture));

                        case "ENDS":
                            return (ovfldval.ToString().EndsWith(pValval, true, CultureInfo.InvariantCulture));

                        case "CONTAINS":
                            return (ovfldval.ToString().Contains(pValval));

                        // IN wraps both the list and the field text in commas and looks for an
                        // exact element. "A,B,C" contains the field "B", but "A, B" does not,
                        // because elements are not trimmed. An empty field text never matches.
                        case "IN":
                            if (ovfldval.ToString().Length == 0)
                                return false;
                            else
                                return ("," + pValval + ",").IndexOf("," + ovfldval.ToString() + ",") >= 0;

                        // LIKE treats pValval as a case-insensitive regular expression anchored
                        // only at the start, so "ab" matches "abcd"; SQL wildcards such as % are
                        // not translated. PATTERNMATCH uses the pattern as written, with no
                        // anchor. An invalid pattern throws and ends up as false in the catch.
                        case "LIKE":
                            return Regex.Match(ovfldval.ToString(), "^" + pValval, RegexOptions.IgnoreCase).Success;

                        case "PATTERNMATCH":
                            return Regex.Match(ovfldval.ToString(), pValval, RegexOptions.IgnoreCase).Success;


                        default:
                            return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Three-way comparison used by the operators above. Null sorts before any value, and two
        /// nulls are equal. If either side is a Guid, both are compared as strings. Otherwise the
        /// second value is converted to the first one's type with Convert.ChangeType before
        /// IComparable.CompareTo. Example: the string "10" against "9" compares text, so "10" sorts
        /// first, while the int 10 against "9" converts "9" to 9 and returns a positive result.
        /// Values that are not IComparable or cannot be converted throw.
        /// </summary>
        private static int GetCompareValue(object pOperand1Value, object pOperand2Value)
        {
            if (pOperand1Value == null && pOperand2Value == null) return 0;

            if (pOperand1Value == null) return -1;
            if (pOperand2Value == null) return 1;

            if (pOperand1Value is System.Guid || pOperand2Value is System.Guid)
            {
                return pOperand1Value.ToString().CompareTo(pOperand2Value.ToString());
            }

            else if (pOperand1Value is IComparable && pOperand2Value is IComparable)
            {
                if (pOperand1Value.GetType().Equals(pOperand2Value.GetType()))
                    return ((IComparable)pOperand1Value).CompareTo(pOperand2Value);
                else
                    return ((IComparable)pOperand1Value).CompareTo(Convert.ChangeType(pOperand2Value, pOperand1Value.GetType()));
            }

            throw new Exception(string.Format("Values {0} and {1} are not comparable", pOperand1Value, pOperand2Value));
        }
      


        /// <summary>
        /// Overload that parses strings with the current culture.
        /// </summary>
        public static float SafeConvertToSingle(object pObjectValue, float pReturnOnFail)
        {
            return SafeConvertToSingle(pObjectValue, pReturnOnFail, false);
        }

        /// <summary>
        /// Converts to float only from string, int or float; every other type, including double,
        /// decimal and null, returns pReturnOnFail. Strings are parsed with NumberStyles.Number,
        /// which allows a sign, group separators and a decimal point but no exponent. With
        /// pForceEnglish the invariant culture is used, where a comma is a group separator: "1,5"
        /// parses as 15 and "1.5" as 1.5.
        /// </summary>
        public static float SafeConvertToSingle(object pObjectValue, float pReturnOnFail, bool pForceEnglish)
        {
            if (pObjectValue is string)
            {
                if (!pForceEnglish)
                {
                    if (float.TryParse((string)pObjectValue, NumberStyles.Number, CultureInfo.CurrentCulture, out float vSingleValue)) return vSingleValue; else return pReturnOnFail;
                }
                else
                {
                    if (float.TryParse((string)pObjectValue, NumberStyles.Number, CultureInfo.InvariantCulture, out float vSingleValue)) return vSingleValue; else return pReturnOnFail;

                }

            }
            else if (pObjectValue is int)
                return Convert.ToSingle(pObjectValue);
            else if (pObjectValue is float)
                return (float)pObjectValue;
            else
                return pReturnOnFail;
        }

        /// <summary>
        /// Overload that parses strings with the current culture.
        /// </summary>
        public static double SafeConvertToDouble(object pObjectValue, double pReturnOnFail)
        {
            return SafeConvertToDouble(pObjectValue, pReturnOnFail, false);
        }

        /// <summary>
        /// Same rules as SafeConvertToSingle, extended to double. A float is widened, so 0.1f
        /// arrives as roughly 0.100000001. Types such as decimal, long, or a null value return
        /// pReturnOnFail.
        /// </summary>
        public static double SafeConvertToDouble(object pObjectValue, double pReturnOnFail, bool pForceEnglish)
        {
            if (pObjectValue is string)
            {
                if (!pForceEnglish)
                {
                    if (double.TryParse((string)pObjectValue, NumberStyles.Number, CultureInfo.CurrentCulture, out double vDoubleValue)) return vDoubleValue; else return pReturnOnFail;
                }
                else
                {
                    if (double.TryParse((string)pObjectValue, NumberStyles.Number, CultureInfo.InvariantCulture, out double vDoubleValue)) return vDoubleValue; else return pReturnOnFail;
                }
            }
            else if (pObjectValue is int)
                return Convert.ToDouble(pObjectValue);
            else if (pObjectValue is double)
                return (double)pObjectValue;
            else if (pObjectValue is float)
                return (float)pObjectValue;
            else
                return pReturnOnFail;
        }

        /// <summary>
        /// Strings are parsed as invariant-culture doubles and then truncated toward zero, so "3.9"
        /// gives 3 and "-2.7" gives -2. Doubles, floats and decimals are truncated the same way.
        /// Null and other types return pReturnOnFail.
        /// </summary>
        public static int SafeConvertToInt(object pObjectValue, int pReturnOnFail)
        {
            if (pObjectValue != null)
            {
                if (pObjectValue is string)
                {
                    // pReturnOnFail is passed as the double fallback, so a failed parse comes back
                    // unchanged after the int cast.
                    double vValue = SafeConvertToDouble(pObjectValue, pReturnOnFail, true);
                    return (int)vValue;
                }
                else if (pObjectValue is int)
                    return (int)pObjectValue;
                else if (pObjectValue is double)
                    return (int)((double)pObjectValue);
                else if (pObjectValue is float)
                    return (int)((float)pObjectValue);

                else if (pObjectValue is decimal)
                    return (int)((decimal)pObjectValue);
                else
                    return pReturnOnFail;
            }
            else
            {

                return pReturnOnFail;
            }
        }

        /// <summary>
        /// Parses exactly eight digits in year-month-day order. Null, other lengths or invalid
        /// dates return pReturnOnFail.
        /// </summary>
        public static DateTime SafeConvertFromyyyyMMddDate(string pStringValue, DateTime pReturnOnFail)
        {
            try
            {
                return DateTime.ParseExact(pStringValue, "yyyyMMdd", null);
            }
            catch
            {
                return pReturnOnFail;
            }
        }

        /// <summary>
        /// Clamps numbers into the byte range. Strings are parsed as current-culture doubles,
        /// truncated to int and clamped, so "300" gives 255, "-4" gives 0 and "12.8" gives 12.
        /// Bytes pass through and ints are clamped. Other types and null return pReturnOnFail.
        /// </summary>
        public static byte SafeConvertToByte(object pObjectValue, byte pReturnOnFail)
        {
            if (pObjectValue != null)
            {
                if (pObjectValue is string)
                {
                    if (double.TryParse((string)pObjectValue, out double dblValue))
                        return SafeConvertIntToByte((int)dblValue);
                    else
                        return pReturnOnFail;
                }
                else if (pObjectValue is byte)
                    return (byte)pObjectValue;
                else if (pObjectValue is int)
                    return SafeConvertIntToByte((int)pObjectValue);
                else
                    return pReturnOnFail;
            }
            else
            {
                return pReturnOnFail;
            }
        }

        /// <summary>
        /// Clamps to 0..255, so -1 gives 0 and 256 gives 255.
        /// </summary>
        public static byte SafeConvertIntToByte(int pValue)
        {
            if (pValue < 0)
                return (byte)0;
            else if (pValue > 255)
                return (byte)255;
            else
                return (byte)pValue;

        }

        /// <summary>
        /// Strings convert only via bool.TryParse, which accepts "true" or "false" in any case,
        /// with surrounding whitespace; "1" or "yes" return pReturnOnFail. Ints and doubles are
        /// true when non-zero. Other types and null return pReturnOnFail.
        /// </summary>
        public static bool SafeConvertToBoolean(object pObjectValue, bool pReturnOnFail)
        {
            if (pObjectValue is string)
            {
                if (bool.TryParse((string)pObjectValue, out bool bValue))
                    return bValue;
                else
                    return pReturnOnFail;
            }
            else if (pObjectValue is int)
                return ((int)pObjectValue) != 0;
            else if (pObjectValue is double)
                return !(((double)pObjectValue) == 0);
            else if (pObjectValue is bool)
                return (bool)pObjectValue;
            else
                return pReturnOnFail;
        }

        /// <summary>
        /// Guids pass through, and null becomes Guid.Empty. Strings go through the Guid
        /// constructor, which throws FormatException on malformed text. Any other type throws with
        /// its value and type name in the message.
        /// </summary>
        public static Guid ToGuid(object pValue)
        {
            if (pValue is Guid)
                return (Guid)pValue;
            if (pValue is string)
                return new Guid((string)pValue);
            if (pValue == null)
                return Guid.Empty;
            throw new Exception(string.Format(@"Unable to convert {0} [{1}] to Guid", pValue, pValue.GetType().FullName));
        }

        public static double ToDouble(object pValue)
        {
            return ToDouble(pValue, 0);
        }
        /// <summary>
        /// Converts via ToString, so any type whose text is numeric works. It first tries the
        /// current culture with NumberStyles.Float, which has no group separators, then replaces
        /// commas with a dot and retries with the invariant culture. Null returns 0, not
        /// pValueOnError.
        /// </summary>
        public static double ToDouble(object pValue, double pValueOnError)
        {
            double dblValue = 0;
            if (pValue == null)
                return dblValue;

            if (double.TryParse(pValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue))
                return dblValue;
            else
            {
                // Example: in a dot-decimal culture, "2,5" fails the first parse and becomes "2.5"
                // here, which parses as 2.5.
                string sValue = pValue.ToString().Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                if (double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue))
                {
                    return dblValue;
                }
                else
                    return pValueOnError;
            }
        }

        /// <summary>
        /// Splits on every character of pSeparator separately and keeps empty pieces and
        /// surrounding spaces: "a;b,,c" with ";," gives "a", "b", "", "c". The string is split
        /// twice, once to size the array and once to fill it.
        /// </summary>
        public static object[] ParseStringToObjectArray(string pString, string pSeparator)
        {
            object[] vObjectArray = new object[pString.Split(pSeparator.ToCharArray()).Length];
            int vIndex = 0;

            foreach (string ss in pString.Split(pSeparator.ToCharArray()))
                vObjectArray[vIndex++] = ss;

            return vObjectArray;
        }

        /// <summary>
        /// Like ParseStringToObjectArray, but each piece is trimmed and null input returns null;
        /// empty pieces are kept as "".
        /// </summary>
        public static List<string> ParseStringToStringArray(string pString, string pSeparator)
        {
            if (pString == null)
                return null;

            List<string> vStringArray = new List<string>();

            foreach (string vParseString in pString.Split(pSeparator.ToCharArray()))
                vStringArray.Add(vParseString.Trim());

            return vStringArray;
        }

        /// <summary>
        /// Convert.ToInt32 rounds a double to the nearest integer, with halves going to the even
        /// neighbour: 2.5 gives "2" and 3.5 gives "4". Text that is not numeric gives "0".
        /// </summary>
        public static string ObjectToIntString(object pObjectValue)
        {
            double dblValue = ToDouble(pObjectValue, 0);
            return Convert.ToInt32(dblValue).ToString();
        }

        /// <summary>
        /// Counts how often each distinct text value of a column occurs among the rows the view
        /// currently exposes, so the view's filter applies. Keys are the value text or, when
        /// pFormatStr is set, string.Format(pFormatStr, value), for example with "{0:N0}"; counts
        /// are boxed ints. Empty texts, which include DBNull, are not counted.
        /// </summary>
        public static Hashtable FindUniqueValues(DataView pDataView, string pColumnName, string pFormatStr)
        {
            Hashtable vHashtable = new Hashtable();
            string sValue;
            foreach (DataRowView vDataRow in pDataView)
            {
                if (string.IsNullOrEmpty(pFormatStr))
                    sValue = vDataRow[pColumnName].ToString();
                else
                    sValue = string.Format(pFormatStr, vDataRow[pColumnName]);

                if (!string.IsNullOrEmpty(sValue))
                {
                    if (vHashtable.ContainsKey(sValue))
                    {
                        int iValue = (int)vHashtable[sValue];
                        vHashtable[sValue] = ++iValue;
                    }
                    else
                        vHashtable.Add(sValue, 1);
                }
            }

            return vHashtable;
        }

        /// <summary>
        ///     Formats a date according to Future (SQL Server) or FutureORACLE (ORACLE). SQL Server Format: YYYY-mm-DD  -  ORACLE Format: DD-MMM-YYYY.
        /// </summary>
        /// <param name="pDate"></param>
        /// <param name="pOracleFormat">Uses the ORALE format with English Month identifiers (JAN, FEB etc.)</param>
        /// <returns></returns>
        public static string Convert_Date_To_Universal_SQL_Date_Format(DateTime pDate, bool pOracleFormat)
        {
            // The Oracle branch formats with en-US, so the three-letter month abbreviation is
            // English whatever the user culture. The other branch writes year-month-day with
            // dashes. Any exception leaves an empty string.
            string sResult = "";
            try
            {
                if (pOracleFormat)
                    sResult = pDate.ToString("dd-MMM-yyyy", new CultureInfo("en-US", false));
                else
                    sResult = pDate.ToString("yyyy-MM-dd");
            }
            catch { }
            return sResult;
        }

        public static string GetCustomExceptionMessage(Exception e)
        {
            if (e.InnerException != null) return GetCustomExceptionMessage(e.InnerException);
            string vExceptionMessage = e.Message;

            string vParseString = ".cs:line";
            string vStackTrace = e.StackTrace;
            int i = vStackTrace.IndexOf(vParseString);
            if (i > 0)
            {
                int j = i;
                while (vStackTrace.Substring(j, 1) != "\\") j--;

                // i + 9 skips the eight characters of ".cs:line" and the following space, so k
                // starts on the line number.
                int k = i + 9;
                while (k < vStackTrace.Length && vStackTrace.Substring(k, 1) != " ") k++;
                string vModuleLine = vStackTrace.Substring(j + 1, k - j - 1);
                vExceptionMessage += " Location in code: " + vModuleLine;
            }

            return vExceptionMessage;
        }

        public static string GetSQLDataTypeFromColumn(DataColumn pColumn)
        {
            return GetSQLDataTypeFromColumn(pColumn, DatabaseType.MSSQL);
        }

        /// <summary>
        /// Maps a column's CLR type to a column type name for table definitions. Oracle gets its
        /// own names, and every other DatabaseType gets the SQL Server style names. decimal and
        /// double share FLOAT or NUMBER. Strings and any type not listed, such as long, float or
        /// short, become a 255-character text column.
        /// </summary>
        public static string GetSQLDataTypeFromColumn(DataColumn pColumn, DatabaseType pDatabaseType)
        {

            string vDataType = "";
            if (pColumn.DataType == typeof(bool))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "CHAR(1)";
                        break;
                    default:
                        vDataType = "BIT";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(char))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "VARCHAR2(1)";
                        break;
                    default:
                        vDataType = "VARCHAR(1)";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(string))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "VARCHAR2(255)";
                        break;
                    default:
                        vDataType = "VARCHAR(255)";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(DateTime))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "DATE";
                        break;
                    default:
                        vDataType = "DATETIME";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(decimal))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "NUMBER";
                        break;
                    default:
                        vDataType = "FLOAT";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(double))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "NUMBER";
                        break;
                    default:
                        vDataType = "FLOAT";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(int))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "NUMBER(12)";
                        break;
                    default:
                        vDataType = "INT";
                        break;
                }
            }
            else if (pColumn.DataType == typeof(Guid))
            {
                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "RAW(16)";
                        break;
                    default:
                        vDataType = "UNIQUEIDENTIFIER";
                        break;
                }
            }
            else
            {

                switch (pDatabaseType)
                {
                    case DatabaseType.Oracle:
                        vDataType = "VARCHAR2(255)";
                        break;
                    default:
                        vDataType = "VARCHAR(255)";
                        break;
                }
            }


            return vDataType;
        }

        /// <summary>
        /// Rebuilds an AppearanceObject from the '§'-separated text that
        /// GetSerializedStringFromAppearance writes. Font size, name and style start from pFont
        /// when it is given, otherwise from 8 pt Arial Regular, and each non-empty position
        /// overrides its default; a size of "0" is ignored. Colours are assigned only when their
        /// position is present and non-empty. Null or empty input returns null.
        /// </summary>
        public static AppearanceObject GetAppearanceFromSerializedString(string pSerializedAppearance, Font pFont = null)
        {
            if (string.IsNullOrEmpty(pSerializedAppearance)) return null;

            var vAO = new AppearanceObject();
            string[] vAOProps = pSerializedAppearance.Split(new char[] { '§' });
            float vFontSize = 8f;
            string vFontName = "Arial";
            string vFontStyle = "Regular";

            if (pFont != null)
            {
                vFontSize = pFont.Size;
                vFontName = pFont.FontFamily.Name;
                vFontStyle = pFont.Style.ToString();
            }
            // position 0: fontstyle - string
            // position 1: forecolor - int
            // position 2: backcolor - int
            // position 3: backcolor2 - int
            // position 4: fontsize - single or float depending on .NET
            // position 5 - fontname - string

            // Backcolor must be defined first or else back2color will receive a wrong value - as b2c can only be set responsibly after the backcolor

            if (vAOProps.Length > 4 && !(string.IsNullOrEmpty(vAOProps[4])) && vAOProps[4] != "0") vFontSize = SafeConvertToSingle(vAOProps[4], vFontSize);
            if (vAOProps.Length > 5 && !(string.IsNullOrEmpty(vAOProps[5]))) vFontName = vAOProps[5];
            // Split always yields at least one element, so position 0 can be read without a length
            // check.
            if (!(string.IsNullOrEmpty(vAOProps[0]))) vFontStyle = vAOProps[0];
            if (vAOProps.Length > 1 && !string.IsNullOrEmpty(vAOProps[1])) vAO.ForeColor = ColorHelper.ColorFromString(vAOProps[1]);
            if (vAOProps.Length > 2 && !string.IsNullOrEmpty(vAOProps[2])) vAO.BackColor = ColorHelper.ColorFromString(vAOProps[2]);
            if (vAOProps.Length > 3 && !string.IsNullOrEmpty(vAOProps[3])) vAO.BackColor2 = ColorHelper.ColorFromString(vAOProps[3]);

            // If the style name does not parse or the font cannot be created, the exception is
            // swallowed. The appearance then keeps its default font, while the colours set above
            // remain.
            try
            {
                // Enum.Parse with ignoreCase accepts the comma-separated flag list that
                // FontStyle.ToString produces, such as "Bold, Italic".
                FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), vFontStyle, true);
                vAO.Font = new Font(vFontName, vFontSize, style, GraphicsUnit.Point);

            }

            catch
            {

            }
            return vAO;
        }

        /// <summary>
        /// Writes without the gradient colour.
        /// </summary>
        public static string GetSerializedStringFromAppearance(AppearanceObject pAppearance)
        {
            return GetSerializedStringFromAppearance(pAppearance, false);
        }

        /// <summary>
        /// Serializes an appearance into six '§'-terminated fields. Example: bold 9 pt Arial with a
        /// red fore colour and no back colour gives "Bold§-65536§§§9§Arial§". The trailing '§'
        /// makes Split produce a seventh, empty element, which the reader ignores. The fore colour
        /// is always written as an ARGB integer, so Color.Empty becomes 0. The shared
        /// EmptyAppearance instance gives "", and so does any exception.
        /// </summary>
        public static string GetSerializedStringFromAppearance(AppearanceObject pAppearance, bool pUseGradient)
        {
            // position 0: fontstyle    - string
            // position 1: forecolor    - int
            // position 2: backcolor    - int
            // position 3: backcolor2   - int
            // position 4: fontsize     - single or float depending on .NET
            // position 5 - fontname    - string
            try
            {
                if (ReferenceEquals(pAppearance, AppearanceObject.EmptyAppearance))
                    return "";

                // Backcolor must be defined first or else back2color will receive a wrong value - as b2c can only be set responsibly after the backcolor
                string sSerializedAppearance = pAppearance.Font.Style + "§";
                sSerializedAppearance = sSerializedAppearance + pAppearance.ForeColor.ToArgb() + "§";
                // An empty back colour is written as an empty field, so reading it back leaves
                // BackColor unset.
                sSerializedAppearance = sSerializedAppearance + (pAppearance.BackColor == Color.Empty ? "" : pAppearance.BackColor.ToArgb().ToString()) + "§";
                // Without pUseGradient the BackColor2 slot stays empty, even when the appearance
                // has one.
                if (pUseGradient)
                    sSerializedAppearance = sSerializedAppearance + (pAppearance.BackColor2 == Color.Empty ? "" : pAppearance.BackColor2.ToArgb().ToString()) + "§";
                else
                    sSerializedAppearance += "§";
                // A comma decimal separator from the current culture is turned into a dot, so
                // "8,25" becomes "8.25".
                sSerializedAppearance = sSerializedAppearance + pAppearance.Font.Size.ToString().Replace(",", ".") + "§";
                sSerializedAppearance = sSerializedAppearance + pAppearance.Font.Name + "§";
                return sSerializedAppearance;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns a full copy of the table, schema and data, trimmed to its last pRowsToClone rows
        /// by deleting from the front. Example: 10 rows with pRowsToClone 3 delete 7 rows and keep
        /// the original rows 8 to 10. A count at or above the row total removes nothing, while zero
        /// or a negative count empties the copy. A null table returns null.
        /// </summary>
        public static DataTable CloneDataTable(DataTable pDataTable, int pRowsToClone)
        {
            DataTable vCloneDataTable = null;

            if (pDataTable != null)
            {
                vCloneDataTable = pDataTable.Copy();
                int vCountToDelete = pDataTable.Rows.Count - pRowsToClone;

                for (int i = 0; i < vCountToDelete; i++)
                {
                    if (vCloneDataTable.Rows.Count > 0)
                    {
                        // DataRowCollection.RemoveAt takes the row out of the copy entirely rather
                        // than marking it deleted.
                        vCloneDataTable.Rows.RemoveAt(0);
                    }
                }
            }
            return vCloneDataTable;
        }

        /// <summary>
        /// Writes the table as XML text, with an inline schema when pWriteSchema is set. The
        /// caller's table is renamed to pTableName first, which sets the element name used for each
        /// row. Returns "" for a null table and null when writing fails, so the two cases can be
        /// told apart.
        /// </summary>
        public static string DataTableToString(DataTable pDataTable, string pTableName, bool pWriteSchema)
        {
            try
            {

                string sResult = null;
                if (pDataTable == null) return "";
                pDataTable.TableName = pTableName;

                StringWriter sw = new StringWriter();
                pDataTable.WriteXml(sw, pWriteSchema ? XmlWriteMode.WriteSchema : XmlWriteMode.IgnoreSchema);

                sResult = sw.ToString();

                return sResult;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads XML such as DataTableToString produces. DataTable.ReadXml cannot infer a schema,
        /// so the text must carry an inline schema, that is, be written with pWriteSchema true;
        /// otherwise the read throws and null is returned. DTD processing is prohibited and no
        /// resolver is set, so documents containing a DTD also end as null. Null or empty input
        /// returns null.
        /// </summary>
        public static DataTable StringToDataTable(string pStringValue, string pTableName)
        {
            try
            {
                if (string.IsNullOrEmpty(pStringValue)) return null;
                StringReader sr = new StringReader(pStringValue);
                XmlReader vXmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                DataTable dataTable = new DataTable(pTableName);
                dataTable.ReadXml(vXmlReader);
                return dataTable;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the cells into a row-by-column array; DBNull values are copied as they are. A
        /// null table throws inside the try and returns null.
        /// </summary>
        public static object[,] DataTableToArray(DataTable pDataTable)
        {
            try
            {
                object[,] vResult = new object[pDataTable.Rows.Count, pDataTable.Columns.Count];


                for (int vRowIndex = 0; vRowIndex < pDataTable.Rows.Count; vRowIndex++)
                {
                    for (int vColumnIndex = 0; vColumnIndex < pDataTable.Columns.Count; vColumnIndex++)
                        vResult[vRowIndex, vColumnIndex] = pDataTable.Rows[vRowIndex][vColumnIndex];
                }

                return vResult;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a type name by substring, checked in this order: DateTime, Int32, Decimal, Boolean.
        /// Anything else, including "System.Double", yields string; for example "System.Int32"
        /// gives int.
        /// </summary>
        public static Type StringToSystemType(string pString)
        {
            Type vReturnType = typeof(string);
            if (pString.Contains("DateTime"))
            {
                vReturnType = typeof(DateTime);
            }
            else if (pString.Contains("Int32"))
            {
                vReturnType = typeof(int);
            }
            else if (pString.Contains("Decimal"))
            {
                vReturnType = typeof(decimal);
            }
            else if (pString.Contains("Boolean"))
            {
                vReturnType = typeof(bool);
            }
            return vReturnType;
        }

        /// <summary>
        /// Joins with ", ". DeSerializeStringToArrayOfStrings reverses this, except that an element
        /// containing a comma comes back as several elements.
        /// </summary>
        public static string SerializeArrayOfStringsToString(string[] pStringArray)
        {
            if (pStringArray == null) return null;
            return String.Join(", ", pStringArray);
        }

        public static string[] DeSerializeStringToArrayOfStrings(Object pString)
        {
            string[] strings;
            // Non-string input, including a string array, returns null.
            if (pString == null || !(pString is string)) return null;

            strings = pString.ToString().Split(',');
            for (int iIndex = 0; iIndex < strings.Length; iIndex++)
            {
                strings[iIndex] = strings[iIndex].Trim();
            }

            return strings;
        }

        /// <summary>
        /// Trims every element before joining with pSeparator. A null list or a null element
        /// throws.
        /// </summary>
        public static string SerializeListOfStringsToString(List<string> pStringList, string pSeparator)
        {
            string[] strings = pStringList.ToArray();
            for (int iIndex = 0; iIndex < strings.Length; iIndex++)
            {
                strings[iIndex] = strings[iIndex].Trim();
            }

            return String.Join(pSeparator, strings);
        }

        /// <summary>
        /// Splits on each character of pSeparator, drops zero-length pieces and trims the rest. A
        /// piece of only spaces survives the split and becomes "" after trimming, so "a; ;b" with
        /// ";" gives "a", "", "b".
        /// </summary>
        public static List<string> DeSerializeStringToListOfStrings(string pString, string pSeparator)
        {
            List<string> retVal = new List<string>();

            string[] strings = pString.Split(pSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            for (int iIndex = 0; iIndex < strings.Length; iIndex++)
            {
                retVal.Add(strings[iIndex].Trim());
            }

            return retVal;
        }

        /// <summary>
        /// Keeps the trimmed text before the first occurrence of any character in
        /// pRemoveAfterThisChar, so "Red - 1" with "-" gives "Red". A null list gives an empty
        /// list.
        /// </summary>
        public static List<string> CleanItemsInList(List<string> pList, string pRemoveAfterThisChar)
        {
            List<string> retVal = new List<string>();

            if (pList != null)
            {
                foreach (string vItem in pList)
                {
                    string sValueStr = vItem.Split(pRemoveAfterThisChar.ToCharArray())[0];
                    retVal.Add(sValueStr.Trim());
                }
            }

            return retVal;

        }

        /// <summary>
        /// Returns the display text of the checked items in control order.
        /// </summary>
        public static List<string> GetSelectedItemList(CheckedListBoxControl pControl)
        {
            List<string> vSelectedItemList = new List<string>();

            for (int indx = 0; indx < pControl.ItemCount; indx++)
            {
                if (pControl.GetItemChecked(indx))
                    vSelectedItemList.Add(pControl.GetDisplayItemValue(indx).ToString());
            }

            return vSelectedItemList;
        }

        /// <summary>
        /// Checks the items whose display text is in the list, using an exact, case-sensitive
        /// match, and leaves all others as they are, so previously checked items stay checked. Call
        /// SetAllItems with false first to replace the selection. A null list changes nothing.
        /// </summary>
        public static void SetSelectedItemList(CheckedListBoxControl pControl, List<string> pSelectedList)
        {
            if (pSelectedList == null) return;

            for (int indx = 0; indx < pControl.ItemCount; indx++)
            {
                if (pControl.GetDisplayItemValue(indx) != null && pSelectedList.Contains(pControl.GetDisplayItemValue(indx).ToString()))
                    pControl.SetItemChecked(indx, true);
            }
        }
        public static void SetAllItems(CheckedListBoxControl pControl, bool pState)
        {
            for (int indx = 0; indx < pControl.ItemCount; indx++)
                pControl.SetItemChecked(indx, pState);
        }

        /// <summary>
        /// Adds the requested styles to the existing ones; passing false never removes a style
        /// already present. A new Font object is returned.
        /// </summary>
        public static Font ChangeFontStyle(Font pOrgFont, bool pIsBold, bool pIsItalic, bool pIsStrikeout)
        {
            FontStyle vGridFontStyle = pOrgFont.Style;
            if (pIsBold)
                vGridFontStyle = vGridFontStyle | FontStyle.Bold;
            if (pIsItalic)
                vGridFontStyle = vGridFontStyle | FontStyle.Italic;
            if (pIsStrikeout)
                vGridFontStyle = vGridFontStyle | FontStyle.Strikeout;
            return new Font(pOrgFont, vGridFontStyle);
        }

        /// <summary>
        /// Returns the edited colour text on OK and the unchanged input otherwise.
        /// </summary>
        public static string LaunchProteusColorPicker(string pCurrentColorString)
        {
            ColorEditorForm vColorEditor = new ColorEditorForm();
            vColorEditor.ColorString = pCurrentColorString;
            vColorEditor.ValuesLoaded = true;

            if (vColorEditor.ShowDialog() == DialogResult.OK)
            {
                return vColorEditor.ColorString;
            }
            return pCurrentColorString;
        }

        /// <summary>
        /// Replaces the combo items: the list is cleared before the new items are added.
        /// </summary>
        public static void SetComboBoxEditItems(ComboBoxEdit pControl, ICollection pItems)
        {
            pControl.Properties.Items.Clear();
            pControl.Properties.Items.AddRange(pItems);
        }

        /// <summary>
        /// Serializes the chart's layout into a memory stream, rewinds it and reads it back as
        /// text. Any error is logged and "" is returned, which RestoreGraphLayout treats as nothing
        /// to restore.
        /// </summary>
        public static string GetGraphLayout(DevExpress.XtraCharts.ChartControl pChartControl)
        {
            string retVal = "";
            using (MemoryStream vStream = new MemoryStream())
            {
                try
                {
                    pChartControl.SaveToStream(vStream);
                    // The stream position is at the end after saving, so it must be reset before
                    // reading, or the text read would be empty.
                    vStream.Seek(0, SeekOrigin.Begin);
                    StreamReader streamReader = new StreamReader(vStream);
                    string fileContent = streamReader.ReadToEnd();
                    vStream.Close();
                    retVal = fileContent;
                }
                catch (Exception vError)
                {
                    Log.AddLogMessage(LogInfoType.Error, "Error in GetGraphLayout.  Message: " + GetCustomExceptionMessage(vError));
                    retVal = "";
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads a layout string into the chart by writing it as UTF-8 into a memory stream.
        /// Returns true only when LoadFromStream completes. A null or empty layout leaves the chart
        /// untouched and returns false, and load errors are logged.
        /// </summary>
        public static bool RestoreGraphLayout(DevExpress.XtraCharts.ChartControl pChartControl, string pLayoutXML)
        {
            bool retVal = false;
            if (!string.IsNullOrEmpty(pLayoutXML))
            {

                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
                writer.Write(pLayoutXML);
                writer.Flush();
                // Flush pushes the buffered text into the stream, and resetting the position lets
                // the chart read from the start.
                stream.Position = 0;

                try
                {
                    pChartControl.LoadFromStream(stream);
                    retVal = true;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogInfoType.Error, "Error in GeneralUtil.RestoreGraphLayout: " + GetCustomExceptionMessage(ex));
                }
                finally
                {
                    stream.Close();
                }

            }
            return retVal;
        }

        /// <summary>
        /// Gauge counterpart of GetGraphLayout, with the same rewind-and-read steps and "" on
        /// error.
        /// </summary>
        public static string GetGaugeLayout(DevExpress.XtraGauges.Win.GaugeControl pGaugeControl)
        {
            string retVal = "";
            using (MemoryStream vStream = new MemoryStream())
            {
                try
                {
                    pGaugeControl.SaveLayoutToStream(vStream);
                    vStream.Seek(0, SeekOrigin.Begin);
                    StreamReader streamReader = new StreamReader(vStream);
                    string fileContent = streamReader.ReadToEnd();
                    vStream.Close();
                    retVal = fileContent;
                }
                catch (Exception vError)
                {
                    Log.AddLogMessage(LogInfoType.Error, "Error in GetGaugeLayout.  Message: " + GetCustomExceptionMessage(vError));
                    retVal = "";
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gauge counterpart of RestoreGraphLayout; CreateGaugeControl uses it to apply a saved
        /// layout over its default gauge.
        /// </summary>
        public static bool RestoreGaugeLayout(DevExpress.XtraGauges.Win.GaugeControl pGaugeControl, string pLayoutXML)
        {
            bool retVal = false;
            if (!string.IsNullOrEmpty(pLayoutXML))
            {

                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
                writer.Write(pLayoutXML);
                writer.Flush();
                stream.Position = 0;

                try
                {
                    pGaugeControl.RestoreLayoutFromStream(stream);
                    retVal = true;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogInfoType.Error, "Error in GeneralUtil.RestoreGaugeLayout: " + GetCustomExceptionMessage(ex));
                }
                finally
                {
                    stream.Close();
                }

            }
            return retVal;
        }

        /// <summary>
        /// Creates a browser control bound one-way to a field. pAttributes has the form
        /// "mode|user|password|domain": mode "URL", in any case, binds NavigateUrl, and any other
        /// value binds HTMLContent. Credentials are applied only when a binding field is given and
        /// the user part is not empty. Without a binding field the control is returned empty. A
        /// null pAttributes throws.
        /// </summary>
        public static QSWebBrowserControl CreateQSWebBrowserControl(string pAttributes, Object pBindingSource, string pBindingField)
        {
            string[] vAttributes = pAttributes.Split("|".ToCharArray());
            string vAttr = vAttributes[0];
            string vUser = "";
            string vPsw = "";
            string vDomain = "";
            if (vAttributes.Length > 1)
                vUser = vAttributes[1];
            if (vAttributes.Length > 2)
                vPsw = vAttributes[2];
            if (vAttributes.Length > 3)
                vDomain = vAttributes[3];

            if (vAttr == null || vAttr.ToUpper() != "URL")
                vAttr = "HTMLContent";
            else
                vAttr = "NavigateUrl";
            QSWebBrowserControl vWebBrowserControl = new QSWebBrowserControl();
            if (!string.IsNullOrEmpty(pBindingField))
            {
                vWebBrowserControl.DataBindings.Add(new System.Windows.Forms.Binding(vAttr, pBindingSource, pBindingField, true, DataSourceUpdateMode.Never));
                if (!string.IsNullOrEmpty(vUser))
                    vWebBrowserControl.SetAuthentication(vUser, vPsw, vDomain);
            }
            return vWebBrowserControl;
        }



        public static QSGraphControl CreateQSGraphControl(string pGraphLayout, Object pBindingSource, string pBindingField, DataTable pAnnotationDataTable, string pContext, bool pSyncWithCurrentRow, bool pUseBindingSource)
        {
            QSGraphControl vGraphControl = new QSGraphControl();

            try
            {
                vGraphControl.GraphLayout = pGraphLayout;
                vGraphControl.GraphLayoutNonCustomized = pGraphLayout;
                // Data source precedence: with pUseBindingSource the whole source is handed over.
                // Otherwise a field text starting with "{" is expanded once through ReplaceFields
                // and assigned as fixed data, and any other field name is bound one-way. With
                // neither, the control gets no data.
                if (pUseBindingSource)
                {
                    vGraphControl.DataSource = pBindingSource;
                }
                else if (!string.IsNullOrEmpty(pBindingField))
                    if (pBindingField.StartsWith("{"))               
                        vGraphControl.SerializedDataSource = Repository.Current.ReplaceFields(pBindingField);
                    else
                        vGraphControl.DataBindings.Add(new System.Windows.Forms.Binding("SerializedDataSource", pBindingSource, pBindingField, true, DataSourceUpdateMode.Never));

                // Time-range annotations are drawn only for rows whose Context matches pContext,
                // is "<ALL>" or is DBNull.
                if (pAnnotationDataTable != null)
                    CreateTimeRangeAnnotations(pAnnotationDataTable, vGraphControl.ChartControl, pContext);

                if (pSyncWithCurrentRow)
                    vGraphControl.SyncWithCurrentRowInDataSource = true;


            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in CreateQSGraphControl.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));

            }

            // The control is returned even after an error, so callers get a control in whatever
            // state it reached.
            return vGraphControl;
        }

        /// <summary>
        /// Table-and-chart counterpart of CreateQSGraphControl, with the same data-source
        /// precedence. Unlike it, the layout is loaded after the data source, and the raw layout is
        /// kept in InitialLayoutXML. Errors are logged and the control is still returned.
        /// </summary>
        public static ChartWithTable CreateTableGraphControl(string pGraphLayout, Object pBindingSource, string pBindingField, DataTable pAnnotationDataTable, string pContext, bool pSyncWithCurrentRow, bool pUseBindingSource)
        {
            ChartWithTable vTableGraphControl = new ChartWithTable();

            try
            {
                //The datasource is set before the layout is loaded: otherwise it creates a new ChartControlStub for the underlying ChartWithTable and assigns it to the visible chartControl - without annotations, titles etc defined beforehand.

                if (pUseBindingSource)
                {
                    vTableGraphControl.DataSource = pBindingSource;
                }
                else if (!string.IsNullOrEmpty(pBindingField))
                    if (pBindingField.StartsWith("{"))                    
                        vTableGraphControl.SerializedDataSource = Repository.Current.ReplaceFields(pBindingField);
                    else
                        vTableGraphControl.DataBindings.Add(new System.Windows.Forms.Binding("SerializedDataSource", pBindingSource, pBindingField, true, DataSourceUpdateMode.Never)); 
                
                vTableGraphControl.LoadChartLayout(pGraphLayout);

                vTableGraphControl.InitialLayoutXML = pGraphLayout;
              
                // Annotations are added after the layout has been loaded, to the ChartControl the
                // table control exposes at that point.
                if (pAnnotationDataTable != null)
                    CreateTimeRangeAnnotations(pAnnotationDataTable, vTableGraphControl.ChartControl, pContext);




            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in CreatTableSGraphControl.  Message: " + GeneralUtil.GetCustomExceptionMessage(ex));

            }

            return vTableGraphControl;



        }

        /// <summary>
        /// Creates a rich-text editor that starts empty with the ribbon hidden. pAttributes holds
        /// up to three expressions separated by '|': whether editing is allowed (default true),
        /// whether the ribbon shows (default false), and a value passed to LoadDocument. A
        /// non-empty field name that does not start with "&lt;" is bound to RtfText.
        /// </summary>
        public static QSRichTextControl CreateQSRichTextControl(string pFieldName, Object pQSBindingSource, string pAttributes)
        {
            QSRichTextControl vRichTextControl = new QSRichTextControl();

            // Make empty:
            vRichTextControl.RibbonVisibility = false;
            vRichTextControl.RichTextControl.Text = "";

            // Process attributes: 
            if (!string.IsNullOrEmpty(pAttributes))
            {
                //Format of pAttributes would be: [Editable] | [Ribbonvisible] | [RTFDefinition] 
                if (pAttributes.EndsWith("|"))
                    pAttributes = pAttributes.Remove(pAttributes.Length - 1);

                // A single trailing '|' was removed above, so "true|false|" yields two attributes
                // rather than a third, empty one that would be evaluated.
                string[] attributes = pAttributes.Split("|".ToCharArray());

                object result = null;
                if (attributes.Length > 0)
                {
                    result = Repository.Current.Evaluate(attributes[0]);
                    // SafeConvertToBoolean handles string, int, double and bool results; any other
                    // result keeps the default.
                    vRichTextControl.AllowEdit = SafeConvertToBoolean(result, true);
                }

                if (attributes.Length > 1)
                {
                    result = Repository.Current.Evaluate(attributes[1]);
                    vRichTextControl.RibbonVisibility = SafeConvertToBoolean(result, false);
                }

                if (attributes.Length > 2)
                {
                    result = Repository.Current.Evaluate(attributes[2]);
                    // The third result is passed to LoadDocument as text; if loading fails, the
                    // editor stays empty.
                    if (result != null)
                    {
                        try
                        {
                            vRichTextControl.RichTextControl.LoadDocument(result.ToString());
                        }
                        catch
                        {

                        }
                    }
                }
            }



            if (!string.IsNullOrEmpty(pFieldName) && !pFieldName.StartsWith("<"))
            {
                // OnValidation writes edits back to the source when the control validates, unlike
                // the one-way bindings elsewhere in this class.
                Binding vRichTextBinding = new Binding("RtfText", pQSBindingSource, pFieldName, true, DataSourceUpdateMode.OnValidation);
                vRichTextControl.DataBindings.Add(vRichTextBinding);

            }
            return vRichTextControl;
        }

        /// <summary>
        /// Creates an RTF viewer. pAttributes holds up to three '|'-separated expressions: image
        /// folder, HTML record template and HTML image template. Missing or null-valued templates
        /// fall back to built-in defaults, and the image folder becomes null when its expression
        /// yields null. The field is bound one-way to RtfPath unless it is empty or starts with
        /// "&lt;". pAttributes must not be null.
        /// </summary>
        public static QSRtfViewerControl CreateQSRtfViewerControl(string pFieldName, Object pQSBindingSource, string pAttributes)
        {
            QSRtfViewerControl vRichTextControl = new QSRtfViewerControl();

            //Format of pAttributes would be: [ImageFolder] | [HtmlRecordTemplate] | [HtmlImageTemplate]
            vRichTextControl.RichTextControl.Text = "";

            // Up to two trailing '|' are removed, so "folder||" leaves the single attribute
            // "folder" and both templates take their defaults.
            if (pAttributes.EndsWith("|"))
                pAttributes = pAttributes.Remove(pAttributes.Length - 1);

            if (pAttributes.EndsWith("|"))
                pAttributes = pAttributes.Remove(pAttributes.Length - 1);

            string[] vAttributes = pAttributes.Split("|".ToCharArray());

            object vResult = null;
            // Split returns at least one element, so the first attribute is always evaluated, even
            // when it is empty.
            if (vAttributes.Length > 0)
            {
                vResult = Repository.Current.Evaluate(vAttributes[0]);

                vRichTextControl.ImageFolder = vResult == null ? null : vResult.ToString();
            }

            if (vAttributes.Length > 1)
            {
                vResult = Repository.Current.Evaluate(vAttributes[1]);

                if (vResult != null)
                {
                    vRichTextControl.HtmlRecordTemplate = vResult.ToString();
                }

                else
                {
                    vRichTextControl.HtmlRecordTemplate = "<span><b>Image(s):</b></span><br>";
                }
            }

            else
            {
                vRichTextControl.HtmlRecordTemplate = "<span><b>Image(s):</b></span><br>";
            }

            if (vAttributes.Length > 2)
            {
                vResult = Repository.Current.Evaluate(vAttributes[2]);

                if (vResult != null)
                    vRichTextControl.HtmlImageTemplate = vResult.ToString();
                else
                    vRichTextControl.HtmlImageTemplate = "<img src=\"[FILEPATH]\" width=600 ><br><span>Image [INDEX]: [FILENAME]</span><br>";
            }
            else
            {
                vRichTextControl.HtmlImageTemplate = "<img src=\"[FILEPATH]\" width=600 ><br><span>Image [INDEX]: [FILENAME]</span><br>";
            }


            if (!string.IsNullOrEmpty(pFieldName) && !pFieldName.StartsWith("<"))
            {
                Binding vRichTextBinding = new Binding("RtfPath", pQSBindingSource, pFieldName, true, DataSourceUpdateMode.Never);
                vRichTextControl.DataBindings.Add(vRichTextBinding);

            }
            return vRichTextControl;
        }

        /// <summary>
        /// Builds a gauge control by type name, matched case-insensitively. "CircularGauge",
        /// "LinearGauge" and "StateGauge" each get a default gauge with one scale or indicator,
        /// whose Value or StateIndex is bound one-way to pBindingField. RestoreGaugeLayout then
        /// applies the saved layout over these defaults, and an empty layout keeps them. An unknown
        /// type yields an empty control. Unlike the chart factories, any exception is logged and
        /// null is returned.
        /// </summary>
        public static GaugeControl CreateGaugeControl(string pGaugeType, string pGaugeLayout, string pFieldName, Object pBindingSource, string pBindingField)
        {
            GaugeControl vGaugeControl = new GaugeControl();
            // Dock is Fill, so once the control sits in a parent, docking overrides the Location
            // and Size set below.
            vGaugeControl.Dock = DockStyle.Fill;
            try
            {

                switch (pGaugeType.ToUpper())
                {
                    case "CIRCULARGAUGE":
                        CircularGauge circularGauge1 = new CircularGauge();
                        ArcScaleComponent arcScaleComponent1 = new ArcScaleComponent();
                        ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent1 = new ArcScaleBackgroundLayerComponent();
                        ArcScaleNeedleComponent arcScaleNeedleComponent1 = new ArcScaleNeedleComponent();
                        ArcScaleEffectLayerComponent arcScaleEffectLayerComponent1 = new ArcScaleEffectLayerComponent();
                        circularGauge1.BackgroundLayers.AddRange(new ArcScaleBackgroundLayerComponent[] { arcScaleBackgroundLayerComponent1 });
                        circularGauge1.Bounds = new Rectangle(6, 6, 133, 93);
                        circularGauge1.EffectLayers.AddRange(new ArcScaleEffectLayerComponent[] { arcScaleEffectLayerComponent1 });
                        circularGauge1.Name = "circularGauge1";
                        circularGauge1.Needles.AddRange(new ArcScaleNeedleComponent[] { arcScaleNeedleComponent1 });
                        circularGauge1.Scales.AddRange(new ArcScaleComponent[] { arcScaleComponent1 });
                        arcScaleComponent1.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 165F);
                        arcScaleComponent1.Name = "scale1";
                        // The three ZOrder values fix how the background, needle and effect layers
                        // stack.
                        arcScaleBackgroundLayerComponent1.ZOrder = 1000;
                        arcScaleNeedleComponent1.ZOrder = -50;
                        arcScaleEffectLayerComponent1.ZOrder = -1000;
                        vGaugeControl.Gauges.AddRange(new IGauge[] { circularGauge1 });
                        if (!string.IsNullOrEmpty(pBindingField))
                            arcScaleComponent1.DataBindings.Add(new System.Windows.Forms.Binding("Value", pBindingSource, pBindingField, true, DataSourceUpdateMode.Never));

                        break;
                    case "LINEARGAUGE":
                        LinearGauge linearGauge1 = new LinearGauge();
                        LinearScaleComponent linearScaleComponent1 = new LinearScaleComponent();
                        LinearScaleBackgroundLayerComponent linearScaleBackgroundLayerComponent1 = new LinearScaleBackgroundLayerComponent();
                        LinearScaleLevelComponent linearScaleLevelComponent1 = new LinearScaleLevelComponent();
                        vGaugeControl.Gauges.AddRange(new IGauge[] { linearGauge1 });
                        vGaugeControl.Location = new System.Drawing.Point(302, 371);
                        vGaugeControl.Size = new System.Drawing.Size(260, 260);
                        linearGauge1.BackgroundLayers.AddRange(new LinearScaleBackgroundLayerComponent[] { linearScaleBackgroundLayerComponent1 });
                        linearGauge1.Bounds = new System.Drawing.Rectangle(6, 6, 248, 248);
                        linearGauge1.Levels.AddRange(new LinearScaleLevelComponent[] { linearScaleLevelComponent1 });
                        linearGauge1.Name = "linearGauge1";
                        linearGauge1.Scales.AddRange(new LinearScaleComponent[] { linearScaleComponent1 });
                        linearScaleComponent1.Name = "scale1";
                        linearScaleBackgroundLayerComponent1.LinearScale = linearScaleComponent1;
                        linearScaleBackgroundLayerComponent1.Name = "bg1";
                        linearScaleBackgroundLayerComponent1.ZOrder = 1000;
                        linearScaleLevelComponent1.LinearScale = linearScaleComponent1;
                        linearScaleLevelComponent1.Name = "level1";
                        linearScaleLevelComponent1.ZOrder = -50;
                        if (!string.IsNullOrEmpty(pBindingField))
                            linearScaleComponent1.DataBindings.Add(new System.Windows.Forms.Binding("Value", pBindingSource, pBindingField, true, DataSourceUpdateMode.Never));


                        break;
                    case "STATEGAUGE":
                        StateIndicatorGauge stateIndicatorGauge1 = new StateIndicatorGauge();
                        StateIndicatorComponent stateIndicatorComponent1 = new StateIndicatorComponent();
                        vGaugeControl.Gauges.AddRange(new IGauge[] { stateIndicatorGauge1 });
                        vGaugeControl.Location = new System.Drawing.Point(267, 104);
                        vGaugeControl.Name = "gaugeControl1";
                        vGaugeControl.Size = new System.Drawing.Size(260, 260);

                        stateIndicatorGauge1.Indicators.AddRange(new StateIndicatorComponent[] { stateIndicatorComponent1 });
                        stateIndicatorGauge1.Name = "stateIndicatorGauge1";
                        stateIndicatorComponent1.Name = "stateIndicatorComponent1";
                        if (!string.IsNullOrEmpty(pBindingField))
                            stateIndicatorComponent1.DataBindings.Add(new System.Windows.Forms.Binding("StateIndex", pBindingSource, pBindingField, true, DataSourceUpdateMode.Never));



                        break;

                }

                RestoreGaugeLayout(vGaugeControl, pGaugeLayout);



                // The case-sensitive Replace drops "Circular" and "State" from the name. With
                // field "Temp", "CircularGauge" gives "GaugeControl_Temp" and "LinearGauge" gives
                // "LinearGaugeControl_Temp", while an upper-cased "CIRCULARGAUGE" keeps its full
                // text.
                string vAutoType = pGaugeType.Replace("Circular", "").Replace("State", "");
                vGaugeControl.Name = string.Format("{1}Control_{0}", pFieldName, vAutoType);





            }
            catch (Exception ex)
            {

                Log.AddLogMessage(LogInfoType.Error, "Error creating Gauge.  Errormessage: " + GetCustomExceptionMessage(ex));
                vGaugeControl = null;
            }

            return vGaugeControl;
        }

        /// <summary>
        /// Uses ';' as the list separator.
        /// </summary>
        public static List<string> GetSingleColumnControlSource(string pDataSource)
        {
            return GetSingleColumnControlSource(pDataSource, ";");
        }

        /// <summary>
        /// Resolves a control's list source to strings, trying in order a named data source, a
        /// separator-delimited literal list, and finally an expression. Empty input gives an empty
        /// list. A data source that yields no table, or throws, gives null. An expression result of
        /// an unhandled type gives an empty list.
        /// </summary>
        public static List<string> GetSingleColumnControlSource(string pDataSource, string pSepChar)
        {
            List<string> vResult = new List<string>();

            if (string.IsNullOrEmpty(pDataSource))
                return vResult;

            // Field placeholders are replaced first, so the source name itself may be built from
            // field values.
            string sValue = Repository.Current.ReplaceFields(pDataSource);

            DataSourceBase vDataSource = Repository.Current.DataSources.Find(sValue);

            if (vDataSource != null)
            {
                try
                {
                    // Only the first column of each row is used, converted with ToString.
                    DataTable vDataTable = vDataSource.GetDataTable(0, 0);
                    if (vDataTable != null)
                    {
                        Type columnType = vDataTable.Columns[0].DataType;
                        string separator = "";

                        for (int i = 0; i < vDataTable.Rows.Count; i++)
                        {
                            DataRow vDataRow = vDataTable.Rows[i];
                            vResult.Add(separator + vDataRow[0].ToString() + separator);
                        }
                        return vResult;
                    }
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    Log.AddLogMessage(LogInfoType.Error, "Error gettting singleColumnControlSource\r\n" + ex.ToString());
                    return null;
                }
            }
            else
            {
                // A second ReplaceFields pass resolves placeholders that the first pass produced.
                if (sValue.Contains("{") && sValue.Contains("}"))
                    sValue = Repository.Current.ReplaceFields(sValue);

                // Any character of pSepChar splits the text, and pieces are kept untrimmed, so "a;
                // b" yields "a" and " b".
                if (sValue.IndexOfAny(pSepChar.ToCharArray()) > -1)
                {
                    foreach (string s in sValue.Split(pSepChar.ToCharArray()))
                        vResult.Add(s);

                    return vResult;
                }
                else
                {
                    object vExpressionResult = null;
                    // The "<EXPR>" marker is optional here; its six characters are cut off before
                    // evaluation.
                    if (sValue.StartsWith("<EXPR>") == true)
                        vExpressionResult = Repository.Current.Evaluate(sValue.Substring(6));
                    else
                        vExpressionResult = Repository.Current.Evaluate(sValue);

                    // For jagged-array results only the first inner array is read, and for
                    // DataRow[][] only the first column of the first set's rows.
                    if (vExpressionResult is List<object>)
                    {
                        List<object> vList = (List<object>)vExpressionResult;

                        foreach (object s in vList)
                            vResult.Add(s.ToString());

                    }
                    else if (vExpressionResult is object[][])
                    {
                        object[] vArray = ((object[][])vExpressionResult)[0];

                        foreach (object s in vArray)
                            vResult.Add(s.ToString());

                    }
                    else if (vExpressionResult is string[][])
                    {
                        string[] vArray = ((string[][])vExpressionResult)[0];

                        foreach (string s in vArray)
                            vResult.Add(s);

                    }
                    else if (vExpressionResult is DataRow[][])
                    {
                        foreach (DataRow vRow in ((DataRow[][])vExpressionResult)[0])
                            vResult.Add(vRow[0].ToString());

                    }

                    return vResult;

                }
            }

        }

        public static object GetMultiColumnControlSource(string pDataSource)
        {
            return GetMultiColumnControlSource(pDataSource, ";");
        }

        /// <summary>
        /// Resolves a control source to multi-column data and returns an object the caller has to
        /// type-check. It returns the raw result for "&lt;EXPR&gt;" text, a DataTable when rows
        /// contain column separators or the text names a data source, a string array for a plain
        /// list or single value, or null on failure. Example: "A§1;B§2" gives a two-row table with
        /// a text column col1 and a Double column col2.
        /// </summary>
        public static object GetMultiColumnControlSource(string pDataSource, string pSepChar)
        { 
            string separator = "§¦";

            // Expression text is evaluated as it stands, without field replacement, and its result
            // is returned whatever its type.
            if (pDataSource.StartsWith("<EXPR>"))
            {
                string expressionString = pDataSource.Substring(6);

                return Repository.Current.Evaluate(expressionString);
            }

            string sValue = Repository.Current.ReplaceFields(pDataSource.Trim());

            if (sValue.Contains("{") && sValue.Contains("}"))
                sValue = Repository.Current.ReplaceFields(sValue);

            // '§' and '¦' each count as a column separator wherever they occur in the text.
            bool vHasSeparator = sValue.IndexOfAny(separator.ToCharArray()) > -1;

            // A list separator anywhere makes the text a list; its rows are split on pSepChar and
            // trimmed.
            if (sValue.IndexOfAny(pSepChar.ToCharArray()) > -1)
            {
                string[] vSplitArray = sValue.Split(pSepChar.ToCharArray());
                for (int i = 0; i < vSplitArray.Length; i++)
                    vSplitArray[i] = vSplitArray[i].Trim();

                if (vHasSeparator)
                {
                    try
                    {
                        string[] vFirstSplit = vSplitArray[0].Split(separator.ToCharArray());

                        DataTable vExpressionDataSource = new DataTable("DSTable");
                        // Column types come from the first row only: a value that parses as a
                        // current-culture number makes a Double column, and anything else a string
                        // column. -99999 is the failure marker, so a first-row value equal to it
                        // also makes the column text.
                        for (int i = 0; i < vFirstSplit.Length; i++)
                        {
                            vExpressionDataSource.Columns.Add("col" + (i + 1));
                            if (GeneralUtil.SafeConvertToDouble(vFirstSplit[i], -99999) != -99999)
                                vExpressionDataSource.Columns[i].DataType = typeof(Double);
                            else
                                vExpressionDataSource.Columns[i].DataType = typeof(string);

                        }
                        // Each row is split the same way, and cells in Double columns that do not
                        // parse become 0. A row with more cells than the first one throws an index
                        // error, and the whole result becomes null. A row with fewer cells leaves
                        // its remaining cells DBNull.
                        for (int j = 0; j < vSplitArray.Length; j++)
                        {
                            vFirstSplit = vSplitArray[j].Split(separator.ToCharArray());
                            DataRow vDataRow = vExpressionDataSource.NewRow();
                            if (vFirstSplit.Length > 0)
                            {
                                for (int k = 0; k < vFirstSplit.Length; k++)
                                {
                                    if (vExpressionDataSource.Columns[k].DataType == typeof(Double))
                                        vDataRow[k] = GeneralUtil.SafeConvertToDouble(vFirstSplit[k], 0);
                                    else
                                        vDataRow[k] = vFirstSplit[k];
                                }
                                vExpressionDataSource.Rows.Add(vDataRow);
                            }

                        }
                        return vExpressionDataSource;
                    }
                    catch
                    {
                        return null;
                    }
                }

                else
                {
                    // Without column separators the trimmed rows are returned as a string array.
                    return vSplitArray;
                }
            }
            else
            {
                // Text without a list separator is looked up as a data source name; if no such
                // source exists, the text becomes a one-element array.
                DataSourceBase vDataSource = Repository.Current.DataSources.Find(sValue);

                if (vDataSource != null)
                {
                    try
                    {
                        DataTable vDataTable = vDataSource.GetDataTable(0, 0);
                        if (vDataTable != null)
                        {
                            return vDataTable;
                        }
                        else
                            return null;
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(LogInfoType.Error, "Error gettting multiColumnControlSource (" + sValue + ").",ex);
                        return null;
                    }
                }

                else
                {
                    string pItem = sValue;

                    return new string[] { pItem }; 
                }
            }
        }

        /// <summary>
        /// Expands only double-brace placeholders: "{{Name}}" goes through ReplaceFields, while
        /// single braces pass through unchanged. Single braces are hidden as "&lt;&lt;&lt;" and
        /// "&gt;&gt;&gt;" during the call and restored afterwards. Example: "{{A}} and {b}" is sent
        /// as "{A} and &lt;&lt;&lt;b&gt;&gt;&gt;", so only A is replaced and the result ends in
        /// "{b}". Text without "{{" is returned as it is, null included.
        /// </summary>
        public static string ReplaceDoubleCurlysWithGlobalValues(string pString)
        {
            string result = pString;
            if (pString != null && pString.Contains("{{"))
            {
                // Doubles are turned into four-character markers before the single-brace pass, so
                // that pass cannot touch them.
                result = result.Replace("{{", "<<<<");
                result = result.Replace("}}", ">>>>");
                result = result.Replace("{", "<<<");
                result = result.Replace("}", ">>>");
                result = result.Replace("<<<<", "{");
                result = result.Replace(">>>>", "}");
                result = Repository.Current.ReplaceFields(result);
                //Now turn the single curly placeholders back
                result = result.Replace("<<<", "{");
                result = result.Replace(">>>", "}");
            }
            return result;
        }

        /// <summary>
        /// Rewrites "[FIELD:Name]" references into "{Name}". Each "[FIELD:" becomes a marker, the
        /// first ']' after each marker becomes a closing marker, and both markers then turn into
        /// braces. Example: "Total [FIELD:Amount] [x]" gives "Total {Amount} [x]", because brackets
        /// not preceded by "[FIELD:" are left alone.
        /// </summary>
        public static string ConvertFromSquareBracketToCurlyNotation(string pString)
        {
            string result = pString;
            if (pString.Contains("[FIELD:"))
            {
                result = result.Replace("[FIELD:", "<<<<");

                int i = 0;

                i = result.IndexOf("<<<<", i);
                while (i > -1)
                {
                    // Searching for ']' from the marker's position picks the nearest closing
                    // bracket after it.
                    i = result.IndexOf("]", i);

                    result = result.Substring(0, i) + ">>>>" + result.Substring(i + 1);
                    i = result.IndexOf("<<<<", i + 1);
                }
                result = result.Replace("<<<<", "{");
                result = result.Replace(">>>>", "}");
            }

            return result;
        }

        public static SuperToolTip GetSuperToolTip(string pTitleText, string pContentText, string pFooterText)
        {
            return GetSuperToolTip(null, pTitleText, null, pContentText, null, pFooterText);

        }

        /// <summary>
        /// Builds a tooltip with a title, content, a separator and a footer, always in that order,
        /// and always adds all four items, even when a text is null or empty. Each image is used
        /// only when it is given, and HTML formatting is enabled for the texts. The footer is a
        /// title item, indented like the content.
        /// </summary>
        public static SuperToolTip GetSuperToolTip(System.Drawing.Image pTitleImage, string pTitleText, System.Drawing.Image pContentImage, string pContentText, System.Drawing.Image pFooterImage, string pFooterText)
        {

            SuperToolTip sst = new SuperToolTip();
            ToolTipTitleItem ttt = new ToolTipTitleItem();
            ToolTipItem tip = new ToolTipItem();
            ToolTipSeparatorItem tss = new ToolTipSeparatorItem();
            ToolTipTitleItem tti = new ToolTipTitleItem();
            sst.AllowHtmlText = DefaultBoolean.True;

            if (pTitleImage != null)
            {
                ttt.Appearance.Image = pTitleImage;
                ttt.Appearance.Options.UseImage = true;
                ttt.Image = pTitleImage;
            }
            ttt.Text = pTitleText;

            if (pContentImage != null)
            {
                tip.Appearance.Image = pContentImage;
                tip.Appearance.Options.UseImage = true;
                tip.Image = pContentImage;
            }
            tip.LeftIndent = 6;
            tip.Text = pContentText;

            if (pFooterImage != null)
            {
                tti.Appearance.Image = pFooterImage;
                tti.Appearance.Options.UseImage = true;
                tti.Image = pFooterImage;
            }
            tti.LeftIndent = 6;
            tti.Text = pFooterText;

            sst.Items.Add(ttt);
            sst.Items.Add(tip);
            sst.Items.Add(tss);
            sst.Items.Add(tti);

            return sst;


        }

        /// <summary>
        /// Extracts the last run of digits in the text as an int by reading backwards. "Item12"
        /// gives 12 and "A12B34" gives 34. "12ab" gives 12, because the trailing letters before the
        /// first digit are skipped. Text without digits gives 0. The "is object" test is a null
        /// check, so null also gives 0.
        /// </summary>
        public static int ConvertToInteger(string pID)
        {
            if (pID is object)
            {
                int vIntegerID = 0;
                int vMuliplier = 1;
                bool vFirstDigitFound = false;
                foreach (char schar in pID.ToCharArray().Reverse())
                {
                    if (char.IsDigit(schar))
                    {
                        vFirstDigitFound = true;
                        // Subtracting 48, the code of '0', turns the digit character into its
                        // value.
                        int vDigitInt = schar - 48;
                        vIntegerID += vMuliplier * vDigitInt;
                        vMuliplier *= 10;
                    }

                    else if (vFirstDigitFound)
                        return vIntegerID;
                }

                return vIntegerID;

            }

            else
                return 0;
        }

        /// <summary>
        /// Inserts a space before each capital letter and trims the leading one, so "TimeNowDate"
        /// gives "Time Now Date". Runs of capitals are split letter by letter, so "XMLFile" gives
        /// "X M L File".
        /// </summary>
        public static string FormatPascalText(string pPascalCasedText)
        {
            return Regex.Replace(pPascalCasedText, "([A-Z])", " $1", RegexOptions.Compiled).TrimStart();
        }

        /// <summary>
        /// Adds a constant line at pXAxisValue to the argument axis: AxisX normally, and AxisY when
        /// the diagram is rotated. Its final Name is pName, which overwrites the constructor name
        /// and is what RemoveGeneratedConstantLines tests. A caption starting with "^" aligns the
        /// title to the far end; every "^" is then removed and "&lt;CR&gt;" becomes a line break.
        /// Dash style defaults to Dash and thickness to 1. The legend entry shows only when
        /// requested and pLegendText is not empty.
        /// </summary>
        private static void AddConstantLine(XYDiagram pXYDiagram, string pName, string pCaption, string pLegendText, object pXAxisValue, string pColor, string pLineStyle, string pLineWidth, string pFontStyle, bool pShowInLegend)
        {
            //XAxis:
            ConstantLine vConstantLine = new ConstantLine(string.Format("{0}ConstantLine", pName));
            vConstantLine.Name = pName;
            vConstantLine.AxisValue = pXAxisValue;
            vConstantLine.Color = ColorHelper.ColorFromString(pColor);
            vConstantLine.LegendText = pLegendText;
            DashStyle vDashStyle = DashStyle.Dash;
            if (!string.IsNullOrEmpty(pLineStyle))
            {
                try
                {
                    vDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), pLineStyle, true);
                }
                catch
                {
                }
            }
            vConstantLine.LineStyle.DashStyle = vDashStyle;
            vConstantLine.LineStyle.Thickness = SafeConvertToInt(pLineWidth, 1);

            if (pCaption.StartsWith("^"))
                vConstantLine.Title.Alignment = ConstantLineTitleAlignment.Far;
            else
                vConstantLine.Title.Alignment = ConstantLineTitleAlignment.Near;

            if (!string.IsNullOrEmpty(pFontStyle))
            {
                // The serialized font style is read with the title's current font as default, so
                // only the positions it sets change.
                var vAO = GetAppearanceFromSerializedString(pFontStyle, vConstantLine.Title.Font);
                vConstantLine.Title.TextColor = vAO.ForeColor;
                vConstantLine.Title.Font = vAO.Font;
            }
            vConstantLine.ShowInLegend = pShowInLegend && !string.IsNullOrEmpty(pLegendText);
            vConstantLine.Title.Text = pCaption.Replace("<CR>", "\r\n").Replace("^", "");
            if (!pXYDiagram.Rotated)
                pXYDiagram.AxisX.ConstantLines.AddRange(new ConstantLine[] { vConstantLine });
            else
                pXYDiagram.AxisY.ConstantLines.AddRange(new ConstantLine[] { vConstantLine });


        }

        /// <summary>
        /// Clears every constant line and strip on both axes and every annotation, whatever their
        /// names, unlike RemoveTimeRangeAnnotations. The diagram is cast directly, so a chart
        /// without an XY diagram throws here.
        /// </summary>
        public static void ClearTimeRangeAnnotations(ChartControl pChartControl)
        {
            ((XYDiagram)pChartControl.Diagram).AxisX.ConstantLines.Clear();
            ((XYDiagram)pChartControl.Diagram).AxisY.ConstantLines.Clear();
            ((XYDiagram)pChartControl.Diagram).AxisX.Strips.Clear();
            ((XYDiagram)pChartControl.Diagram).AxisY.Strips.Clear();
            pChartControl.AnnotationRepository.Clear();
        }

        /// <summary>
        /// Removes lines whose Name starts with "Generated_". The index advances only when nothing
        /// was removed, because RemoveAt moves the next line into the current slot.
        /// </summary>
        private static void RemoveGeneratedConstantLines(ConstantLineCollection pConstantLineCollection)
        {
            int i = 0;
            while (i < pConstantLineCollection.Count)
            {
                ConstantLine vConstantLine = (ConstantLine)pConstantLineCollection[i];
                if (vConstantLine.Name.StartsWith("Generated_"))
                {
                    pConstantLineCollection.RemoveAt(i);
                }
                else
                    i++;
            }
        }
        /// <summary>
        /// Same prefix rule and removal loop for strips.
        /// </summary>
        private static void RemoveGeneratedStrips(StripCollection pStripCollection)
        {
            int i = 0;
            while (i < pStripCollection.Count)
            {
                Strip vStrip = (Strip)pStripCollection[i];
                if (vStrip.Name.StartsWith("Generated_"))
                {
                    pStripCollection.RemoveAt(i);
                }
                else
                    i++;
            }
        }

        /// <summary>
        /// Removes only items whose names start with "Generated_" and leaves all others. Lines and
        /// strips are taken from the argument axis for the current rotation, so the rotation must
        /// match the one used when they were added. Annotations are scanned across the whole
        /// repository. Charts without an XY diagram are left alone. Items from
        /// CreateTimeRangeAnnotations are removed only when their row's Name starts with that
        /// prefix, since every name it builds begins with the row's Name.
        /// </summary>
        public static void RemoveTimeRangeAnnotations(ChartControl pChartControl)
        {
            if (!(pChartControl.Diagram is XYDiagram))
                return;

            XYDiagram vXYDiagram = (XYDiagram)pChartControl.Diagram;

            if (!vXYDiagram.Rotated)
            {
                RemoveGeneratedConstantLines(vXYDiagram.AxisX.ConstantLines);
                RemoveGeneratedStrips(vXYDiagram.AxisX.Strips);
            }
            else
            {
                RemoveGeneratedConstantLines(vXYDiagram.AxisY.ConstantLines);
                RemoveGeneratedStrips(vXYDiagram.AxisY.Strips);
            }
            int i = 0;
            while (i < pChartControl.AnnotationRepository.Count)
            {
                Annotation vAnnotation = pChartControl.AnnotationRepository[i];
                if (vAnnotation.Name.StartsWith("Generated_"))
                {
                    pChartControl.AnnotationRepository.RemoveAt(i);
                }
                else
                    i++;
            }

        }

        /// <summary>
        /// Draws time ranges from a table onto an XY chart and ignores other diagram kinds. The
        /// table must have every column read below, including FillMode, GradientMode and Color2,
        /// which are read only for strips. For each row, a caption produces a constant line when
        /// EndDate is DBNull, or a strip otherwise. AnnotationText independently produces a text
        /// annotation anchored at StartDate.
        /// </summary>
        public static void CreateTimeRangeAnnotations(DataTable pDataTable, ChartControl pChartControl, string pDiagramType)
        {



            if (!(pChartControl.Diagram is DevExpress.XtraCharts.XYDiagram))
                return;

            XYDiagram vXYDiagram = (DevExpress.XtraCharts.XYDiagram)pChartControl.Diagram;

            // Rows apply when Context is DBNull, equals pDiagramType ignoring case, or is "<ALL>".
            foreach (DataRow vDataRow in pDataTable.Rows)
            {
                //Only display for supplied diagramtype
                if (vDataRow["Context"] is System.DBNull || vDataRow["Context"].ToString().ToUpper() == pDiagramType.ToUpper() || vDataRow["Context"].ToString().ToUpper() == "<ALL>")
                {
                    object vName = vDataRow["Name"];
                    object vStartDate = vDataRow["StartDate"];
                    object vEndDate = vDataRow["EndDate"];
                    object vCaption = vDataRow["Caption"];
                    object vLegendText = vDataRow["LegendText"];
                    object vColor = vDataRow["Color"];
                    object vLineColor = vDataRow["LineColor"];
                    object vLineStyle = vDataRow["LineStyle"];
                    object vLineWidth = vDataRow["LineWidth"];
                    object vFontStyle = vDataRow["FontStyle"];

                    // DBNull converts to "", so a missing caption skips both line and strip, while
                    // the annotation below can still be added.
                    if (!(string.IsNullOrEmpty(vCaption.ToString())))
                    {
                        // Without an end date, only a single line is drawn, and it appears in the
                        // legend.
                        if (vEndDate is System.DBNull)
                        {
                            //Render only a Const
                            AddConstantLine(vXYDiagram, vName.ToString(), vCaption.ToString(), vLegendText.ToString(), vStartDate, vLineColor.ToString(), vLineStyle.ToString(), vLineWidth.ToString(), vFontStyle.ToString(), true);
                        }
                        else
                        {

                            //Render Strip
                            Strip vStrip = new Strip(vName.ToString() + "Strip");


                            object vFillMode = vDataRow["FillMode"];
                            object vGradientMode = vDataRow["GradientMode"];
                            object vColor2 = vDataRow["Color2"];

                            // FillMode defaults to Solid; a non-empty value is parsed ignoring
                            // case.
                            FillMode vFillModeh = FillMode.Solid;
                            if (!(vFillMode is DBNull))
                                if (vFillMode.ToString().Length > 0)
                                    vFillModeh = (FillMode)Enum.Parse(typeof(FillMode), vFillMode.ToString(), true);
                            vStrip.FillStyle.FillMode = vFillModeh;

                            if (!(vColor is DBNull))
                                vStrip.Color = ColorHelper.ColorFromString(vColor.ToString());

                            // Gradient options apply only when FillMode is Gradient and both
                            // GradientMode and Color2 are filled in. An unparsable GradientMode
                            // keeps LeftToRight.
                            if (((vFillModeh == FillMode.Gradient) && !(vGradientMode is DBNull))
                                && (vGradientMode.ToString().Length > 0)
                                && !(vColor2 is DBNull)
                                && (vColor2.ToString().Length > 0))
                            {
                                RectangleGradientFillOptions vRectangleGradientFillOptions = new RectangleGradientFillOptions();
                                vRectangleGradientFillOptions.Color2 = ColorHelper.ColorFromString(vColor2.ToString());
                                vRectangleGradientFillOptions.GradientMode = RectangleGradientMode.LeftToRight;
                                try
                                {
                                    vRectangleGradientFillOptions.GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), vGradientMode.ToString(), true);
                                }
                                catch
                                {
                                }
                                vStrip.FillStyle.Options.Assign(vRectangleGradientFillOptions);
                            }
                            // For Hatch fills the GradientMode column holds the HatchStyle name;
                            // text that does not parse falls back to BackwardDiagonal.
                            if (((vFillModeh == FillMode.Hatch) && (!(vGradientMode is DBNull)))
                                 && ((vGradientMode.ToString().Length > 0) && (!(vColor2 is DBNull)))
                                 && (vColor2.ToString().Length > 0))
                            {
                                HatchFillOptions vHatchFillOptions = new HatchFillOptions();
                                vHatchFillOptions.Color2 = ColorHelper.ColorFromString(vColor2.ToString());
                                vHatchFillOptions.HatchStyle = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
                                try
                                {
                                    vHatchFillOptions.HatchStyle = (System.Drawing.Drawing2D.HatchStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), vGradientMode.ToString(), true);
                                }
                                catch
                                {
                                }

                                vStrip.FillStyle.Options.Assign(vHatchFillOptions);
                            }

                            vStrip.LegendText = vLegendText.ToString();
                            vStrip.MaxLimit.AxisValue = vStartDate;
                            vStrip.MinLimit.AxisValue = vEndDate;
                            if (!vXYDiagram.Rotated)
                                vXYDiagram.AxisX.Strips.AddRange(new Strip[] { vStrip });
                            else
                                vXYDiagram.AxisY.Strips.AddRange(new Strip[] { vStrip });
                            //Render Const as well
                            if (!string.IsNullOrEmpty(vLineColor.ToString()))
                            {
                                // With a line colour, the strip gets boundary lines at both dates.
                                // The start line carries the caption and the end line none, and
                                // neither appears in the legend.
                                string vConstantLineName = vName.ToString() + "_Left";
                                string vConstantLineName2 = vName.ToString() + "_Right";
                                AddConstantLine(vXYDiagram, vConstantLineName, vCaption.ToString(), "", vStartDate, vLineColor.ToString(), vLineStyle.ToString(), vLineWidth.ToString(), vFontStyle.ToString(),false);
                                AddConstantLine(vXYDiagram, vConstantLineName2, "", "", vEndDate, vLineColor.ToString(), vLineStyle.ToString(), vLineWidth.ToString(), vFontStyle.ToString(),false);
                            }

                        }
                    }
                    // ToString turns DBNull into "", so empty annotation columns lead to the
                    // defaults below.
                    var vAnnotationText = vDataRow["AnnotationText"].ToString();
                    var vAnnotationYValue = vDataRow["AnnotationYValue"].ToString();
                    var vAnnotationLength = vDataRow["AnnotationLength"].ToString();
                    var vAnnotationAngle = vDataRow["AnnotationAngle"].ToString();
                    var vAnnotationFontStyle = vDataRow["AnnotationFontStyle"].ToString();

                    //Render Annotation
                    if (!string.IsNullOrEmpty(vAnnotationText))
                    {
                        TextAnnotation vTextAnnotation = new TextAnnotation(vName.ToString() + "TextAnnotation");

                        PaneAnchorPoint vPaneAnchorPoint = new PaneAnchorPoint();
                        RelativePosition vRelativePosition = new RelativePosition();

                        // The anchor sits at StartDate on the argument axis and at 0.0 on the
                        // value axis, with the axes swapped when the diagram is rotated.
                        // AnnotationYValue, passed as serialized text, replaces the 0.0.
                        if (!vXYDiagram.Rotated)
                        {
                            vPaneAnchorPoint.AxisXCoordinate.AxisValue = vStartDate;
                            vPaneAnchorPoint.AxisYCoordinate.AxisValueSerializable = "0.0";
                        }
                        else
                        {
                            vPaneAnchorPoint.AxisYCoordinate.AxisValue = vStartDate;
                            vPaneAnchorPoint.AxisXCoordinate.AxisValueSerializable = "0.0";
                        }
                        if (!string.IsNullOrEmpty(vAnnotationYValue))
                        {
                            if (!vXYDiagram.Rotated)
                                vPaneAnchorPoint.AxisYCoordinate.AxisValueSerializable = vAnnotationYValue;
                            else
                                vPaneAnchorPoint.AxisXCoordinate.AxisValueSerializable = vAnnotationYValue;
                        }
                        // Unparsable length and angle fall back to 45 and -290; both are parsed
                        // with the current culture.
                        vRelativePosition.ConnectorLength = SafeConvertToDouble(vAnnotationLength, 45);
                        vRelativePosition.Angle = SafeConvertToDouble(vAnnotationAngle, -290);
                        if (!string.IsNullOrEmpty(vAnnotationFontStyle))
                        {
                            var vAO = GetAppearanceFromSerializedString(vAnnotationFontStyle, vTextAnnotation.Font);
                            vTextAnnotation.TextColor = vAO.ForeColor;
                            vTextAnnotation.Font = vAO.Font;
                            vTextAnnotation.BackColor = vAO.BackColor;
                            // The serialized appearance's second background colour is reused as
                            // the shadow colour; without one, the shadow is hidden.
                            if (vAO.BackColor2 != System.Drawing.Color.Empty)
                            {
                                vTextAnnotation.Shadow.Color = vAO.BackColor2;
                                vTextAnnotation.Shadow.Visible = true;
                            }
                            else
                                vTextAnnotation.Shadow.Visible = false;
                        }

                        vTextAnnotation.ShapePosition = vRelativePosition;
                        vTextAnnotation.AnchorPoint = vPaneAnchorPoint;
                        vTextAnnotation.TextAlignment = System.Drawing.StringAlignment.Near;
                        vTextAnnotation.ZOrder = 50;
                        vTextAnnotation.Text = vAnnotationText.ToString().Replace("<CR>", "\r\n");
                        pChartControl.AnnotationRepository.Add(vTextAnnotation);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the name against a fixed comma-delimited list by wrapping it in commas, so
        /// matches are exact and case-sensitive: "_Counter" is internal, while "_counter" and
        /// "Counter" are not.
        /// </summary>
        public static bool IsInternalField(string pFieldName)
        {
            var vInternalFieldList = ",_Counter,_RowNumber,_ParentStart,_ParentFinish,_ParentID,_ParentDescription,_ProgressDate,_ExpectedProgress," +
                                     "_OnSchedule_Start,_OnSchedule_Finish,_OnSchedule_Offset,_IsInWorkSchedule,_ChildCount,_HasShadow,_IsOrphan,_Duration,_Workdays,";
            return (vInternalFieldList.IndexOf("," + pFieldName + ",") > -1);
        }

        /// <summary>
        /// Finds the earliest tag of any listed element, opening or closing, and reports which
        /// element it was and whether it closes. Multi-character elements are searched as
        /// "&lt;name=", the attribute form as in "&lt;color=red&gt;", and single letters as
        /// "&lt;b&gt;". Closing tags are searched as "&lt;/name&gt;". The search ignores case. On
        /// ties, the opening tag and the earlier list entry win, because only a strictly smaller
        /// position replaces the current best.
        /// </summary>
        private static bool GetFirstIndexOfAnyElement(string pString, string[] pElementList, bool pToUpper, out bool pEndTagFound, out string pFirstElementCode, out int pFirstFoundPos)
        {
            pFirstFoundPos = -1;
            // 9999 doubles as the not-found marker, so tags starting at position 9999 or later are
            // not considered.
            int vFoundPos = 9999;
            pEndTagFound = false;
            pFirstElementCode = "";
            for (int i = 0; i <= 1; i++)
            {
                foreach (string vElement in pElementList)
                {
                    bool vIsEndTag = (i == 1);
                    string vSearchString = "";
                    if (vElement.Length > 1)
                        vSearchString = (vIsEndTag ? "</" : "<") + vElement + (vIsEndTag ? ">" : "=");
                    else
                        vSearchString = (vIsEndTag ? "</" : "<") + vElement + ">";

                    if (pToUpper) vSearchString = vSearchString.ToUpper();

                    int pos =  pString.IndexOf (vSearchString, 0,System.StringComparison.OrdinalIgnoreCase);
                    if (pos > -1 && pos < vFoundPos)
                    {
                        vFoundPos = pos;
                        pFirstElementCode = vElement;
                        pEndTagFound = vIsEndTag;
                    }

                }

            }
            if (vFoundPos == 9999)  //No handles found
                vFoundPos = -1;

            pFirstFoundPos = vFoundPos;
            return (vFoundPos > -1);

        }

        /// <summary>
        /// Turns the run descriptors from ParseHTMLFormattedString, each shaped
        /// "code:value|start|length", into the returned list. A descriptor whose start equals
        /// iPrevFoundPos is copied through; for any other, a format-less run
        /// "|iPrevFoundPos|start-1" is added in its place.
        /// </summary>
        public static List<string> GetExcelCommentRunsFromHTMLText(string pHTMLString)
        {
            /* In Excel the runs must be in ascending order - that is, we cannot return bold before italic
             * for now we return bold first, then italic, then color: */

            List<string> vHTMLTextRuns = new List<string>();

            List<string> vHTMLPositionList;
            int iPrevFoundPos = 0;
            int iRunPos = 0;

            ParseHTMLFormattedString(pHTMLString, out vHTMLPositionList);
            vHTMLPositionList.Add("");//Add dummy Finnish for the last handling in the for statement
            for (int i = 0; i < vHTMLPositionList.Count; i++)
            {
                string vHTMLType = vHTMLPositionList[i];
                if (!string.IsNullOrEmpty(vHTMLType))
                {
                    // Appending "|" guarantees that index 1 exists; it holds the run's start
                    // position.
                    string vPositionStr = (vHTMLType + "|").Split("|".ToCharArray())[1];
                    iRunPos = SafeConvertToInt(vPositionStr, 0);
                    if (int.Parse(vPositionStr) == iPrevFoundPos) //This type of format was found
                    {
                        vHTMLTextRuns.Add(vHTMLType);
                    }
                    else
                    {
                        vHTMLTextRuns.Add("|" + iPrevFoundPos.ToString() + "|" + (iRunPos - 1).ToString()); //Return empty format for next iteration
                    }

                }
            }

            return vHTMLTextRuns;
        }

        /// <summary>
        /// Strips simple formatting tags from text, records where each one applied, and returns the
        /// plain text. Each opening tag adds "X:value|start|[CHARCOUNT]", where X is the
        /// upper-cased first letter of the tag (K for backcolor) and start is a position in the
        /// stripped text. The matching closing tag fills in the length. Example:
        /// "&lt;color=red&gt;Hi&lt;/color&gt;" returns "Hi" with the entry "C:red|0|2". A tag that
        /// is never closed keeps the literal [CHARCOUNT].
        /// </summary>
        public static string ParseHTMLFormattedString(string pHTMLString, out List<string> pHTMLItemPositions)
        {

            string[] vTags = new string[] { "color", "backcolor", "size", "b", "i", "u" };
            // The markers "^", "¨", "<-" and "->" are deleted before parsing, so they do not shift
            // any recorded position.
            string vResultString = pHTMLString.Replace("^", "").Replace("¨", "").Replace("<-", "").Replace("->", "");


            int iPrevFoundPos = 0;


            Dictionary<string, int> vHandleDictionary = new Dictionary<string, int>();
            foreach (string vCode in vTags)
                vHandleDictionary.Add(vCode, 0);

            List<string> vHTMLItemPositions;
            vHTMLItemPositions = new List<string>();
            int vFirstFoundPos = 9999;
            string sFirstElementCode = "";
            bool vEndTagFound = false;
            // Each pass removes one tag, so positions always refer to the text with the earlier
            // tags already removed, and the loop ends when no tag is left.
            while (GeneralUtil.GetFirstIndexOfAnyElement(vResultString.ToUpper(), vTags, true, out vEndTagFound, out sFirstElementCode, out vFirstFoundPos))
            {

                string vInsertString = sFirstElementCode.ToUpper().Replace("<", "").Substring(0, 1);
                //Background color = k
                if (sFirstElementCode == "backcolor")
                    vInsertString = "k";


                iPrevFoundPos = vFirstFoundPos;
                //-----Write to string----
                int endTagPos = vResultString.IndexOf(">", iPrevFoundPos);

                if (!vEndTagFound)
                {

                    // Skips "<", the name, and "=" for attribute tags, so for "<color=red>" the
                    // offset is 7 and the value read up to '>' is "red". For "<b>" the value is
                    // empty.
                    int vOffset = sFirstElementCode.Length + 1 + (sFirstElementCode.Length > 1 ? 1 : 0);
                    string sFormatCode = vResultString.Substring(iPrevFoundPos + vOffset, endTagPos - iPrevFoundPos - vOffset);
                    string vOutStr = vInsertString + ":" + sFormatCode + "|" + iPrevFoundPos.ToString() + "|[CHARCOUNT]";
                    vHTMLItemPositions.Add(vOutStr);
                    // Remembers which list entry this element opened last, so its closing tag
                    // knows which entry to complete.
                    vHandleDictionary[sFirstElementCode] = vHTMLItemPositions.Count - 1;
                }
                else
                {
                    int vPos = vHandleDictionary[sFirstElementCode]; // Handle
                    // The length is the closing position minus the recorded start, which is the
                    // number of plain characters the format covers.
                    int vLength = iPrevFoundPos - int.Parse(vHTMLItemPositions[vPos].Split("|".ToCharArray())[1]);
                    vHTMLItemPositions[vPos] = vHTMLItemPositions[vPos].Replace("[CHARCOUNT]", vLength.ToString());

                }
                vResultString = vResultString.Substring(0, iPrevFoundPos) + vResultString.Substring(endTagPos + 1);

            }

            pHTMLItemPositions = vHTMLItemPositions;
            return vResultString;

        }

        /// <summary>
        /// Builds a path in the user's temp folder from a pattern whose {0} receives the current
        /// time, such as "Export_{0}.[XLSEXT]". The default timestamp has one-second resolution, so
        /// calls within the same second with the same pattern yield the same path.
        /// </summary>
        public static string GetTempFileNameWithTimeStamp(string pFileNamePattern)
        {
            string vFileNamePattern = ReplaceOfficeFileExtentionsForUserMachine(pFileNamePattern);
            return GetTempFileNameWithTimeStamp(vFileNamePattern, "yy_MM_dd_HH_mm_ss");
        }

        public static string GetTempFileNameWithTimeStamp(string pFileNamePattern, string pTimeStampPattern)
        {
            string vFileNamePattern = ReplaceOfficeFileExtentionsForUserMachine(pFileNamePattern);
            // string.Format fills {0}, so any other braces in the pattern must be doubled or
            // Format throws.
            return Path.Combine(Path.GetTempPath(), string.Format(vFileNamePattern, DateTime.Now.ToString(pTimeStampPattern)));
        }

        /// <summary>
        /// Swaps the [XLSEXT] and [PPTEXT] placeholders for the extensions that the Excel and
        /// PowerPoint helpers return.
        /// </summary>
        public static string ReplaceOfficeFileExtentionsForUserMachine(string pFileName)
        {
            string vFileName = pFileName.Replace("[XLSEXT]", ExcelHelper.GetExcelExtention());
            vFileName = vFileName.Replace("[PPTEXT]", PowerPointHelper.GetPowerPointExtention());
            return vFileName;
        }

        /// <summary>
        /// Clones the template, then sets the six header and footer texts of the clone from the
        /// template's texts after field replacement. The template's own properties are not
        /// assigned.
        /// </summary>
        public static Garlevan.Reporting.Designer.ReportHeaderFooter GetReportHeaderFooterAfterReplaceFields(Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooterTemplate)
        {
            Garlevan.Reporting.Designer.ReportHeaderFooter vReportHeaderFooter = (Garlevan.Reporting.Designer.ReportHeaderFooter)pReportHeaderFooterTemplate.Clone();
            vReportHeaderFooter.HeaderLeft = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.HeaderLeft);
            vReportHeaderFooter.HeaderMiddle = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.HeaderMiddle);
            vReportHeaderFooter.HeaderRight = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.HeaderRight);
            vReportHeaderFooter.FooterLeft = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.FooterLeft);
            vReportHeaderFooter.FooterMiddle = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.FooterMiddle);
            vReportHeaderFooter.FooterRight = Repository.Current.ReplaceFields(pReportHeaderFooterTemplate.FooterRight);
            return vReportHeaderFooter;
        }

        public static Image ImageFromChart(ChartControl pChartControl)
        {
            return ImageFromChart(pChartControl, 600, "");
        }

        public static Image ImageFromChart(ChartControl pChartControl, string pFileName)
        {
            return ImageFromChart(pChartControl, 600, pFileName);
        }

        /// <summary>
        /// Exports the chart as a PNG file, by default a uniquely named file in the temp folder,
        /// and loads it back as an Image. The chart's print size mode is set to Zoom first and
        /// stays that way afterwards. Image.FromFile keeps the file locked until the returned image
        /// is disposed.
        /// </summary>
        public static Image ImageFromChart(ChartControl pChartControl, int pDPIResolution, string pFileName)
        {
            string vFileName = pFileName;
            if (string.IsNullOrEmpty(vFileName)) vFileName = Path.Combine(Path.GetTempPath(), string.Format("Proteus_GraphExport_{0}.png", Guid.NewGuid().ToString()));
            pChartControl.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            pChartControl.ExportToImage(vFileName, ImageFormat.Png);
            Image vCreatedImage = Image.FromFile(vFileName);
            return vCreatedImage;
        }

        /// <summary>
        /// Parses "(x, y)" or "x,y" into a Point; int.Parse tolerates the spaces around each
        /// number. Any failure returns Point.Empty, which is the same value as a real (0, 0).
        /// </summary>
        public static System.Drawing.Point StringToPoint(string pString)
        {
            try
            {
                string[] v = pString.Replace("(", "").Replace(")", "").Split(',');
                return new System.Drawing.Point(int.Parse(v[0]), int.Parse(v[1]));
            }
            catch
            {
                return System.Drawing.Point.Empty;
            }
        }

        /// <summary>
        /// Same parsing for sizes, with Size.Empty on failure.
        /// </summary>
        public static System.Drawing.Size StringToSize(string pString)
        {
            try
            {
                string[] v = pString.Replace("(", "").Replace(")", "").Split(',');
                return new System.Drawing.Size(int.Parse(v[0]), int.Parse(v[1]));
            }
            catch
            {
                return System.Drawing.Size.Empty;
            }
        }

        /// <summary>
        /// Size.Empty equals a 0,0 size, so a genuine "0,0" also returns pSizeIfFails.
        /// </summary>
        public static System.Drawing.Size StringToSize(string pString, System.Drawing.Size pSizeIfFails)
        {
            Size vSize = StringToSize(pString);
            if (vSize == Size.Empty)
                return pSizeIfFails;
            else
                return vSize;
        }

        /// <summary>
        /// With commas, the first four numbers are read as left, top, right and bottom. Extra
        /// numbers are ignored, and fewer than four throw, which gives Padding.Empty. A single
        /// number sets all four sides.
        /// </summary>
        public static Padding StringToPadding(string pString)
        {
            try
            {
                if (pString.Contains(","))
                {
                    string[] v = pString.Split(',');
                    return new Padding(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
                }
                else return new Padding(int.Parse(pString));
            }
            catch
            {
                return Padding.Empty;
            }
        }

        /// <summary>
        /// Padding.Empty equals all-zero padding, so "0" also returns pPaddingIfFails.
        /// </summary>
        public static Padding StringToPadding(string pString, Padding pPaddingIfFails)
        {
            Padding vPadding = StringToPadding(pString);
            if (vPadding == Padding.Empty)
                return pPaddingIfFails;
            else
                return vPadding;
        }


        /// <summary>
        /// Reads comma-separated tokens such as "L5,T2,R5,B2", where a letter selects the side and
        /// a bare number sets all sides. Tokens apply left to right, so "L5,3" ends with all sides
        /// at 3. Letters are case-sensitive and are checked in L, T, R, B order. Numbers go through
        /// SafeConvertToInt, so "L2.7" gives 2 and unparsable text gives 0. Null input throws.
        /// </summary>
        public static Padding PaddingFromString(string pString)
        {
            Padding vPadding = new Padding(0, 0, 0, 0);
            string[] vPaddingString = pString.Split(',');
            foreach (string vPaddingStr in vPaddingString)
            {
                string vParseString = vPaddingStr;
                if (vParseString.Contains("L"))
                {
                    vParseString = vParseString.Replace("L", "");
                    vPadding.Left = SafeConvertToInt(vParseString, 0);
                }
                else if (vParseString.Contains("T"))
                {
                    vParseString = vParseString.Replace("T", "");
                    vPadding.Top = SafeConvertToInt(vParseString, 0);
                }
                else if (vParseString.Contains("R"))
                {
                    vParseString = vParseString.Replace("R", "");
                    vPadding.Right = SafeConvertToInt(vParseString, 0);
                }
                else if (vParseString.Contains("B"))
                {
                    vParseString = vParseString.Replace("B", "");
                    vPadding.Bottom = SafeConvertToInt(vParseString, 0);
                }
                else
                    vPadding.All = SafeConvertToInt(vParseString, 0);
            }
            return vPadding;
        }

        public static string GetRelativeRepositoryFolder(string pRelativePath)
        {
            return GetRelativeRepositoryFolder(pRelativePath, "");
        }
        /// <summary>
        /// Resolves a path that starts with ".\" against the repository folder. "replace"
        /// substitutes every ".\" in the text. "directoryinfo" resolves against the process's
        /// current directory, not the repository. Any other method, including "", replaces only a
        /// leading ".\", so ".\Images" gives RepositoryPath + "\Images". The method name is
        /// compared lower-cased and must not be null.
        /// </summary>
        public static string GetRelativeRepositoryFolder(string pRelativePath, string pMethod)
        {
            if (pMethod.ToLower() == "replace")
                return pRelativePath.Replace(@".\", Repository.Current.RepositoryPath + @"\");
            else if (pMethod.ToLower() == "directoryinfo")
            {
                DirectoryInfo dir = new DirectoryInfo(pRelativePath);
                string pathName = dir.FullName;
                return pathName;
            }
            else
            {
                string result = pRelativePath;
                if (result.StartsWith(@".\"))
                    result = Repository.Current.RepositoryPath + result.Substring(1);
                return result;
            }
        }

        /// <summary>
        /// Returns an input string with all invalid path and file name chars removed.
        /// </summary>
        /// <param name="pFilePath">A string containing the input file path</param>
        /// <param name="pBlockInvalidFileNameChars">if true: Strips invalid path chars as well as invalid filename chars.
        /// if false: Strips only invalid path chars</param>
        /// <returns>A string containing a clean filepath with invalid chars removed</returns>
        public static String StripIllegalCharsFromFileName(string pFilePath, bool pBlockInvalidFileNameChars)
        {
            // Removes characters one kind at a time. The invalid-path list is always used. With
            // pBlockInvalidFileNameChars the invalid-file-name list is added, which on Windows
            // includes '\', '/' and ':', so "a\b:c" becomes "abc"; without it, path separators are
            // kept.
            string cleanPath = pFilePath;
            string invalid = new String(Path.GetInvalidPathChars()) +
              (pBlockInvalidFileNameChars == true ? new String(Path.GetInvalidFileNameChars()) : "");
            foreach (char c in invalid)
            {
                cleanPath = cleanPath.Replace(c.ToString(), "");
            }
            return cleanPath;

        }

        /// <summary>
        /// EditorBrowsableState.Never hides the method from IntelliSense completion lists. The
        /// method looks up the system expression text through GetWorkspaceSystemExpression and
        /// evaluates it. It returns null when there is no repository or no expression text is
        /// found.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object EvaluateWorkspaceSystemExpression(string pSystemExpressionName)
        {
            if (Repository.Current != null)
            {
                object vResult = GetWorkspaceSystemExpression(pSystemExpressionName);
                if (vResult != null)
                {
                    return Repository.Current.Evaluate(vResult.ToString());
                }
                else
                    return null;
            }
            else
                return null;

        }

        /// <summary>
        /// Finds a system expression by EntityID, trimmed and compared ignoring case. Either the
        /// plain name or name + "_" + the last loaded workspace's title matches, with spaces and
        /// hyphens in the title turned into underscores. Sorting descending puts the longer,
        /// workspace-specific ID ahead of the plain one. Example: name "Init" and workspace "Plant
        /// A-1" match both "Init" and "Init_Plant_A_1", and the latter wins. Returns the expression
        /// text unevaluated, or null.
        /// </summary>
        public static object GetWorkspaceSystemExpression(string pSystemExpressionName)
        {
            if (Repository.Current != null)
            {
                Workspace vWorkspace = Repository.Current.LastLoadedWorkspace;
                string vEncodedWorkspaceTitle = (vWorkspace == null) ? "" : (vWorkspace == null) ? "" : (!string.IsNullOrEmpty(vWorkspace.Title)) ? Regex.Replace(vWorkspace.Title, @"[\s-]", "_") : "";
                Expression vExpression = Repository.Current.Expressions.Where(v => string.Compare(v.EntityID?.Trim(), pSystemExpressionName, true) == 0 || string.Compare(v.EntityID?.Trim(), pSystemExpressionName + "_" + vEncodedWorkspaceTitle, true) == 0).OrderByDescending(v => v.EntityID).FirstOrDefault();
    
            if (vExpression != null && !string.IsNullOrEmpty(vExpression.ValueExpression))
                    return vExpression.ValueExpression;
                else
                    return null;
            }
            else
                return null;

        }


        /// <summary>
        /// Enum overload of the lookup above. It uses the enum member's name, compares EntityID
        /// without trimming, and evaluates the text it finds instead of returning it.
        /// </summary>
        public static object EvaluateWorkspaceSystemExpression(SystemExpressionName pSystemExpressionName)
        {
            if (Repository.Current != null)
            {
                Workspace vWorkspace = Repository.Current.LastLoadedWorkspace;
                string vEncodedWorkspaceTitle = (vWorkspace == null) ? "" : (vWorkspace == null) ? "" : (!string.IsNullOrEmpty(vWorkspace.Title)) ? Regex.Replace(vWorkspace.Title, @"[\s-]", "_") : "";
                Expression vExpression = Repository.Current.Expressions.Where(v => string.Compare(v.EntityID, pSystemExpressionName.ToString(), true) == 0 || string.Compare(v.EntityID, pSystemExpressionName.ToString() + "_" + vEncodedWorkspaceTitle, true) == 0).OrderByDescending(v => v.EntityID).FirstOrDefault();

                if (vExpression != null && !string.IsNullOrEmpty(vExpression.ValueExpression))
                    return Repository.Current.Evaluate(vExpression.ValueExpression);
                else
                    return null;
            }
            else
                return null;

        }

        /// <summary>
        /// Unwraps one BindingSource level. A DataView is returned as the same instance, and a
        /// DataTable is wrapped in a new, unfiltered DataView. Anything else, including a DataSet
        /// and null, returns null.
        /// </summary>
        public static DataView GetDataViewFromObjectSource(object pDataSource)
        {
            object vDataSource = pDataSource;
            DataView vDataView = null;
            if (vDataSource is BindingSource)
                vDataSource = ((BindingSource)vDataSource).DataSource;

            if (vDataSource is DataView)
            {
                vDataView = (DataView)vDataSource;
            }
            else if (vDataSource is DataTable)
                vDataView = new DataView((DataTable)vDataSource);
            return vDataView;
        }

    }

}
