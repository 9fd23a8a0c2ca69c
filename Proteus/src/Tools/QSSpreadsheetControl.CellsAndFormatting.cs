/*
 * Writes values, formulas, notes, hyperlinks and formatting into the DevExpress spreadsheet hosted
 * by the control, and reads cell values back by defined name. Targets are found through
 * GetMPPRange, a defined name, or a row and column index on the current Worksheet. Content then
 * goes through the SetCellValue overloads, styling through the SetCellAppearance overloads, and
 * comments through SetCellNote. Conditional formatting methods build rules on the current
 * Worksheet's collection from string arguments, and fall back to defaults when those strings are
 * empty or cannot be parsed. Appearances are carried as AppearanceObject instances, often parsed
 * from serialized strings by GeneralUtil, and many methods log or swallow exceptions instead of
 * raising them.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using DevExpress.Utils;
using DevExpress.Spreadsheet;  
using BRAVEBEX.Proteus.Configuration.Data;

namespace Proteus.Tools
{
    #region QSSpreadsheetControl Class
    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl     
    {
       
      #region Public methods
       /// <summary>
       /// Puts a formula into the range resolved by GetMPPRange and returns true on success; any
       /// exception is logged and reported as false. If pSheetName is given, that sheet becomes the
       /// active worksheet before the range is resolved, and it stays active after the call
       /// returns.
       /// </summary>
       public Boolean SetFormula(String pRange,String pFormula,Boolean pUseArrayFormula,String pSheetName)
        {
            try
            {
                if (!string.IsNullOrEmpty(pSheetName))
                    this.Workbook.Worksheets.ActiveWorksheet = this.Workbook.Worksheets[pSheetName];

                DevExpress.Spreadsheet.Range lRange    = this.GetMPPRange(pRange);
                // An array formula is entered once for the whole range, while Formula is set on
                // each cell of the range.
                if (!pUseArrayFormula)
                    lRange.Formula     = pFormula;
                else
                    lRange.ArrayFormula = pFormula;
                return true;
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error,"Error in SetFormula()",e);
                return false;
            }
        }
       
       /// <summary>
       /// Adds a formula-based conditional format to the range and styles it from a serialized
       /// appearance, using the spreadsheet's normal font as the base font. With no formula given,
       /// the rule shades rows whose one-based row number is odd.
       /// </summary>
       public void SetConditionalFormatting(String pRange,String pSerializedAppearance,String pFormula)
       {
           DevExpress.Spreadsheet.Range lStartCell  = this.GetMPPRange(pRange); 
            String lFormula = pFormula;
            if (string.IsNullOrEmpty(lFormula))
                lFormula = "=MOD(ROW(),2)=1";
            // Every "CELL" token becomes the A1 reference of the range's top-left cell, so a
            // formula written for that corner can apply across the range. For example, with range
            // "B2:D10", "=CELL>100" becomes "=B2>100".
            lFormula = lFormula.Replace("CELL",lStartCell[0,0].GetReferenceA1());
            FormulaExpressionConditionalFormatting format = this.Worksheet.ConditionalFormattings.AddFormulaExpressionConditionalFormatting(lStartCell, lFormula);
            this.SetFormattingAppearance(format,GeneralUtil.GetAppearanceFromSerializedString(pSerializedAppearance,this.GetSpreadsheetNormalFont()));
       }
       /// <summary>
       /// Sets a data bar with axis
       /// </summary>
       /// <param name="pRange"></param>
       public void SetConditionalFormattingDataBarWithAxis(String pRange)
       {
           // Green bars for positive values, red for negative and a dark blue axis; the empty
           // strings give min and max values with no argument and leave the axis position at
           // Automatic.
           this.SetConditionalFormattingDataBarWithAxis(pRange, "Green", "Red", "DarkBlue", "", "", "");
       }


       /// <summary>
       /// Adds a data bar whose scale runs from the range's smallest to largest value. Positive and
       /// negative bars get their fill and border colours from the two colour names, and the axis
       /// gets its own colour and an optional position.
       /// </summary>
       public void SetConditionalFormattingDataBarWithAxis(String pRange, String pColorPositive, String pColorNegative, String pColorAxis, String pAxisPosition,String pMinValueString,String pMaxValueString)
       {
           DevExpress.Spreadsheet.Range lRange = this.GetMPPRange(pRange);

            ConditionalFormattingCollection lCondFormat = this.Worksheet.ConditionalFormattings;

            // Specify the minimum and maximum values. 
            ConditionalFormattingValue lMinValue = lCondFormat.CreateValue(ConditionalFormattingValueType.MinMax, pMinValueString);
            ConditionalFormattingValue lMaxValue = lCondFormat.CreateValue(ConditionalFormattingValueType.MinMax, pMaxValueString);

            DataBarConditionalFormatting lFormat = lCondFormat.AddDataBarConditionalFormatting(lRange, lMinValue, lMaxValue, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorPositive));

            lFormat.BorderColor                  = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorPositive);
            lFormat.NegativeBarColor             = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorNegative); 
            lFormat.NegativeBarBorderColor       = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorNegative);
            // Automatic is set first, so an empty or unknown pAxisPosition (TryParse fails) leaves
            // the axis where the spreadsheet puts it by default.
            lFormat.AxisPosition = ConditionalFormattingDataBarAxisPosition.Automatic;
            ConditionalFormattingDataBarAxisPosition lParsedValue = ConditionalFormattingDataBarAxisPosition.Automatic;
            if (System.Enum.TryParse<ConditionalFormattingDataBarAxisPosition>(pAxisPosition, out lParsedValue))
                lFormat.AxisPosition = lParsedValue;
            lFormat.AxisColor                    = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorAxis);  
       }

       /// <summary>
       /// Adds a data bar whose two ends are built from the interval strings, both read with the
       /// value type named in pValueType. For example, "percent" with "10" and "90" makes bars
       /// scale between the 10 and 90 percent points of the range.
       /// </summary>
       public void SetConditionalFormattingDataBar(String pRange, string pColor, string pBorderColor, string pIntervalStart, string pIntervalEnd, String pValueType, bool pShowValues, bool pGradentFill)
       {
           DevExpress.Spreadsheet.Range lRange = this.GetMPPRange(pRange);

            ConditionalFormattingCollection lCondFormat = this.Worksheet.ConditionalFormattings;
            // Any value type other than auto, number, percent or percentile comes back as Auto.
            ConditionalFormattingValueType lValueType = this.GetConditionalFormattingValueType(pValueType);

            ConditionalFormattingValue lLowValue  = lCondFormat.CreateValue(lValueType, pIntervalStart);
            ConditionalFormattingValue lHightValue  = lCondFormat.CreateValue(lValueType, pIntervalEnd);

           

            DataBarConditionalFormatting lFormat = lCondFormat.AddDataBarConditionalFormatting(lRange, lLowValue, lHightValue, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColor));
            lFormat.BorderColor  = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pBorderColor);
            lFormat.GradientFill = pGradentFill;
            lFormat.ShowValue = pShowValues;
       }


       /// <summary>
       /// Adds a three-colour scale: the low colour at the range minimum, the medium colour at the
       /// 50th percentile and the high colour at the range maximum.
       /// </summary>
       public void SetConditionalFormattingThreeColorScale(String pRange,String pColorLow,String pColorMedium,String pColorHigh)
       {
           DevExpress.Spreadsheet.Range lRange = this.GetMPPRange(pRange);

           // An absolute reference keeps the MIN and MAX formulas on the same cells however the
           // rule is evaluated. For example, range C6:G6 gives "$C$6:$G$6" and the minimum formula
           // "=MIN($C$6:$G$6)".
           string lAbsoluteReference = lRange.GetRangeWithAbsoluteReference().GetReferenceA1(); 

           // Specify the minimum, middle point, and maximum.            
            //conditional formatting value must contain cell reference
            //e.g MAX(Sales1!$C$6:$G$6)
            ConditionalFormattingCollection lFormating = this.Worksheet.ConditionalFormattings;
            ConditionalFormattingValue lMinValue = lFormating.CreateValue(ConditionalFormattingValueType.Formula,"=MIN(" + lAbsoluteReference + ")");
            ConditionalFormattingValue lMiddlePointValue = lFormating.CreateValue(ConditionalFormattingValueType.Percentile,"50");
            ConditionalFormattingValue lMaxValue = lFormating.CreateValue(ConditionalFormattingValueType.Formula, "=MAX(" + lAbsoluteReference + ")");

            ColorScale3ConditionalFormatting lFormat = lFormating.AddColorScale3ConditionalFormatting(lRange, lMinValue, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorLow), lMiddlePointValue, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorMedium), lMaxValue, BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(pColorHigh));
       }

       /// <summary>
       /// Adds a three-icon rule whose thresholds come from three strings. Each threshold uses
       /// GreaterThanOrEqual, and any "[RANGE]" token in a threshold is replaced with the range's
       /// A1 reference.
       /// </summary>
       public void SetConditionalFormattingIcon(String pRange,String pIconSetType,Boolean pShowValue,String pMinSetValue,String pMidSetValue,String pMaxSetValue)
        {
           DevExpress.Spreadsheet.Range lRange = this.GetMPPRange(pRange);

           // The first threshold is read as a formula and defaults to the minimum of the range
           // itself, so every value in the range meets it.
           String lMinSetValue   = pMinSetValue; 
           if (string.IsNullOrEmpty(lMinSetValue))
                lMinSetValue = "=MIN([RANGE])";
           lMinSetValue = lMinSetValue.Replace("[RANGE]",lRange.GetReferenceA1());

           // The middle and upper thresholds are read as plain numbers and default to 0 and 0.01.
           // With these defaults, zero gets the middle icon and values of at least 0.01 get the
           // top icon.
           String lMidSetValue = pMidSetValue;
            if (string.IsNullOrEmpty(lMidSetValue))
                lMidSetValue = "0";
            lMidSetValue = lMidSetValue.Replace("[RANGE]",lRange.GetReferenceA1());

           String lMaxSetValue = pMaxSetValue; 
          if (string.IsNullOrEmpty(lMaxSetValue))
              lMaxSetValue = "0.01";
          lMaxSetValue = lMaxSetValue.Replace("[RANGE]",lRange.GetReferenceA1());
          
          ConditionalFormattingIconSetValue lCFiconSetValue1 = this.Worksheet.ConditionalFormattings.CreateIconSetValue(ConditionalFormattingValueType.Formula, lMinSetValue, ConditionalFormattingValueOperator.GreaterThanOrEqual);	
          ConditionalFormattingIconSetValue lCFiconSetValue2 = this.Worksheet.ConditionalFormattings.CreateIconSetValue(ConditionalFormattingValueType.Number, lMidSetValue , ConditionalFormattingValueOperator.GreaterThanOrEqual);	
          ConditionalFormattingIconSetValue lCFiconSetValue3 = this.Worksheet.ConditionalFormattings.CreateIconSetValue(ConditionalFormattingValueType.Number, lMaxSetValue , ConditionalFormattingValueOperator.GreaterThanOrEqual);


          String        lIconSetType = pIconSetType;
            if (string.IsNullOrEmpty(lIconSetType))
                lIconSetType = "Arrows3";
            IconSetType   lFormatValueIconSetType = IconSetType.Arrows3;
            IconSetType l_ParsedValue = lFormatValueIconSetType;

            // l_ParsedValue starts as Arrows3, so Arrows3 is used when pIconSetType is not the
            // name of an IconSetType member.
            if (System.Enum.TryParse<IconSetType>(pIconSetType, out lFormatValueIconSetType))
                l_ParsedValue = lFormatValueIconSetType;

            IconSetConditionalFormatting lFormat = this.Worksheet.ConditionalFormattings.AddIconSetConditionalFormatting(
              lRange,
              l_ParsedValue,
              new ConditionalFormattingIconSetValue[] { lCFiconSetValue1, lCFiconSetValue2, lCFiconSetValue3 });
            lFormat.ShowValue = pShowValue;
        }


       /// <summary>
       /// Matches the name without regard to case, so "Percent" and "PERCENT" give the same result.
       /// Unknown names, and a null name (whose ToLower call throws into the empty catch), give
       /// Auto.
       /// </summary>
       public ConditionalFormattingValueType GetConditionalFormattingValueType(string pValueType)
       {
           ConditionalFormattingValueType lValueType = ConditionalFormattingValueType.Auto;

            try
            {
                switch (pValueType.ToLower())
                {
                    case "auto": lValueType = ConditionalFormattingValueType.Auto;
                        break;
                    case "number": lValueType = ConditionalFormattingValueType.Number;
                        break;
                    case "percent": lValueType = ConditionalFormattingValueType.Percent;
                        break;
                    case "percentile": lValueType = ConditionalFormattingValueType.Percentile;
                        break;
                    default: lValueType = ConditionalFormattingValueType.Auto;
                        break;

                }

            }
            catch
            {
            }
            return lValueType;
       }

       /// <summary>
        /// Converts Windows Forms Appearance Object to Spreadsheet Appearance Object and sets the coditional formatting 
        /// 
        /// </summary>
        /// <param name="pCondFormatting">The conditional formatting to apply the changes to</param>
        /// <param name="pAppearance">appearance to convert</param>
       public void SetFormattingAppearance(FormulaExpressionConditionalFormatting pCondFormatting, DevExpress.Utils.AppearanceObject pAppearance)
        {
           //conditional formatting does not support underline and subscript, superscript
            pCondFormatting.Formatting.Font.Bold = pAppearance.Font.Bold;
            pCondFormatting.Formatting.Font.Italic = pAppearance.Font.Italic;
            pCondFormatting.Formatting.Font.Strikethrough = pAppearance.Font.Strikeout;
            if (pAppearance.ForeColor != Color.Empty)
                pCondFormatting.Formatting.Font.Color = pAppearance.ForeColor;
            pCondFormatting.Formatting.Font.Name = pAppearance.Font.FontFamily.Name;
            pCondFormatting.Formatting.Font.Size = pAppearance.Font.Size;
            if (pAppearance.BackColor != Color.Empty)
                pCondFormatting.Formatting.Fill.BackgroundColor = pAppearance.BackColor;
        }

       /// <summary>
       /// Writes each value into its own cell, starting at the cell named by pStartBookmark and
       /// moving by pStepLength columns (horizontal) or rows each time. Each cell gets the name at
       /// the same index in pBookmarks, unless that name is already defined. For example, start A1,
       /// horizontal, step 2, with three values fills A1, C1 and E1.
       /// </summary>
       public void SetBookMarksAndValues(String pStartBookmark,String[] pBookmarks,object[] pValues,Boolean pHorizontal,int pStepLength,Boolean pWorkBookScope)
        {
            // Holds the name of the last cell written, so the error log can show where the loop
            // stopped.
            String LC_BOOKMARK = "";
            try
            {
                this.SetActiveWorksheetFromBookMark(pStartBookmark);
                Cell lActiveCell = this.Worksheet.Range[pStartBookmark][0,0]; 
                int lRows = 0;
                int lCols = 0;
                int lCount = 0;

                // The step is set once; each move below offsets from the cell just written, so
                // cells are spaced evenly.
                if (pHorizontal) lCols += pStepLength; else lRows += pStepLength;
                foreach (object LC_Value in pValues)
                {
                    this.SetCellValue(lActiveCell, LC_Value, "");
                    // Sheet scope names the cell directly, while workbook scope adds a
                    // workbook-level name. That name points to an absolute reference that includes
                    // the sheet name, so it resolves from any sheet.
                    if (!pWorkBookScope)
                        if (!Worksheet.DefinedNames.Contains(pBookmarks[lCount].Trim()))
                            lActiveCell.Name = pBookmarks[lCount].Trim();
                    if (pWorkBookScope)
                        if (!Workbook.DefinedNames.Contains(pBookmarks[lCount].Trim()))
                        {
                            String lRangeRef = "=" + lActiveCell.GetReferenceA1(ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute | ReferenceElement.IncludeSheetName);
                            Workbook.DefinedNames.Add(pBookmarks[lCount].Trim(), lRangeRef);
                        }
                     lCount++;
                    LC_BOOKMARK = lActiveCell.Name; 
                    // Offset returns a range, and [0,0] takes its single cell for the next value.
                    lActiveCell = lActiveCell.Offset(lRows, lCols)[0,0];
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error,"Error in SetBookMarksAndValue(). BookMark: " + LC_BOOKMARK,e);
            }
        }
        /// <summary>
        /// Writes each value into the cell named by the bookmark at the same index, on the current
        /// Worksheet. The first failure, such as an unknown name or a values array shorter than the
        /// names array, ends the loop without any report.
        /// </summary>
        public void SetCellValues(String[] pBookmarks,object[] pValues)
        {
            try
            {
                for (int i = 0 ; i < pBookmarks.Length; i++)
                {
                    Cell lCell =  this.Worksheet.Range[pBookmarks[i]][0,0];
                    this.SetCellValue(lCell,pValues[i],"");
                } 
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the values across the row to the right of the bookmark, one column apart.
        /// </summary>
        public void SetCellValues(String pBookmark,object[] pValues)
        {
            this.SetCellValues(pBookmark,pValues,true,1);
        }

        /// <summary>
        /// Writes the values from the bookmark's top-left cell, stepping pStepLength columns or
        /// rows for each value. Offsets add up and are always taken from the bookmark, not from the
        /// last cell, so with bookmark B2, vertical and step 1, the values land in B2, B3 and B4.
        /// Errors stop the loop without any report.
        /// </summary>
        public void SetCellValues(String pBookmark,object[] pValues,Boolean pHorizontal,int pStepLength)
        {
            try
            {
                
                Cell  lCell =  this.Worksheet.Range[pBookmark][0,0];
                int lRows = 0;
                int lCols = 0;        
       
                foreach (object LO_Value in pValues)
                {
                    this.SetCellValue(lCell,LO_Value,"");
                    if (pHorizontal) lCols += pStepLength; else lRows += pStepLength;              
                    lCell =  Worksheet.Range[pBookmark][lRows,lCols];
                }
            }
            catch
            {
            }
        }

        public void SetShapeColors(String[] pShapeNames,object[] pAppearanceValues)
        {
             try
            {
                for (int i = 0 ; i < pShapeNames.Length; i++)
                {
                    Shape LC_Shape = (DevExpress.Spreadsheet.Shape)Worksheet.Shapes[i];
                } 
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when the column's DataType is exactly one of the eleven listed integer
        /// or floating-point types. A null column gives false.
        /// </summary>
        public static bool IsColumnNumeric(System.Data.DataColumn pColumn)
        {
            if (pColumn == null)
                return false; 
            else
            {
                Type[] LA_NumericTypes = new Type[] { typeof(byte), typeof(decimal), typeof(double),
              typeof(short), typeof(int), typeof(long), typeof(sbyte),
              typeof(float), typeof(ushort), typeof(uint), typeof(ulong)};
                return LA_NumericTypes.Contains(pColumn.DataType);
            }
        }

        /// <summary>
        /// Returns true only when the value's runtime type is one of the same eleven numeric types.
        /// Null gives false, and numeric text such as "12" gives false.
        /// </summary>
        public static bool IsCellValueNumeric(object CellValue)
        {
            if (CellValue == null)
                return false;
            else
            {
                Type[] LA_NumericTypes = new Type[] { typeof(byte), typeof(decimal), typeof(double),
              typeof(short), typeof(int), typeof(long), typeof(sbyte),
              typeof(float), typeof(ushort), typeof(uint), typeof(ulong)};
                return LA_NumericTypes.Contains(CellValue.GetType());
            }
        }

        /// <summary>
        /// Both column indexes are included. A width of -1 auto-fits each column to its content
        /// instead of setting a fixed width.
        /// </summary>
        public void SetColumnWidth(Worksheet pWorksheet, int pFromColumn, int pToColumn, int pColumnWidth)
        {
            for (int i = pFromColumn; i <= pToColumn; i++)
            {     
                if (pColumnWidth == -1)
                    pWorksheet.Columns[i].AutoFit();
                else
                    pWorksheet.Columns[i].ColumnWidth = pColumnWidth;
            }
        }

        /// <summary>
        /// Both row indexes are included. A height of -1 auto-fits each row instead of setting a
        /// fixed height.
        /// </summary>
        public void SetRowHeights(Worksheet pWorksheet, int pFromRow, int pToRow, int pRowHeight)
        {
            for (int i = pFromRow; i <= pToRow; i++)
            {
                if (pRowHeight == -1)
                    pWorksheet.Rows[i].AutoFit();
                else
                    pWorksheet.Rows[i].RowHeight = pRowHeight;
            }
        }

        /// <summary>
        /// Changes the active view's zoom by the gZoomIncrement field on each call.
        /// </summary>
        public void ZoomIn(object sender, EventArgs e)
        {
            this.cSpreadsheetControl.ActiveView.ZoomFactor += this.gZoomIncrement;
        }

        public void ZoomOut(object sender, EventArgs e)
        {
            this.cSpreadsheetControl.ActiveView.ZoomFactor -= this.gZoomIncrement;
        }

        /// <summary>
        /// Opens the control's print preview from the ribbon.
        /// </summary>
        public void PrintSheet(object sender, EventArgs e)
        {
            this.cSpreadsheetControl.ShowRibbonPrintPreview();
        }

        private void RefreshData(object sender, EventArgs e)
        {
            this.DoRefreshData();
        }

        private void DoRefreshData()
        {
            // The initialization flag is cleared before the current file is reopened, so code that
            // checks gHasBeenInitialized treats the reload as not yet initialized.
            this.gHasBeenInitialized = false;
            this.OpenCurrentFile(true);
        }

        private void OpenInExcel(object sender, EventArgs e)
        {
            this.OpenInExcel();
        }

        public void OpenInExcel()
        {
            // Saves to a temporary file whose name is built from the pattern and a time stamp, and
            // then opens it.
            this.OpenInExcel(GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_TempExport_{0}.xlsx"));
        }

        public void OpenInExcel(string pFileName)
        {
            this.OpenInExcel(pFileName,true);
        }

        /// <summary>
        /// Saves the whole workbook that owns the current worksheet to pFileName, creating the
        /// folder first if needed. If pOpenFile is set, the saved file is passed to
        /// GeneralUtil.ProcessStartOrEvaluateExpression. Errors are logged with the file name and
        /// not raised.
        /// </summary>
        public void OpenInExcel(String pFileName,bool pOpenFile)
        {
            try
            {
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(pFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(pFileName));
                }

                this.Worksheet.Workbook.SaveDocument(pFileName);
                if (pOpenFile)
                    GeneralUtil.ProcessStartOrEvaluateExpression(pFileName);

            }
            catch (Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error,"Error when saving Excel file: " + pFileName,e);
            }

        }

        /// <summary>
        /// Adds a note to the cell at a zero-based row and column of the current Worksheet; same
        /// behaviour as SetCellNote.
        /// </summary>
        public void SetComment(int pRow, int pColumn, String pCommentText,bool pPreserveHTMLFormatting)
        {
            Cell lCell =  this.Worksheet.Cells[pRow,pColumn];
            this.SetCellNote(lCell,pCommentText,pPreserveHTMLFormatting);
        }

        private AppearanceObject CreateAppearance(CompletionReportFormattingGroup pFormatGroup)
        {
            return this.CreateAppearance(pFormatGroup,null);
        }

        /// <summary>
        /// Builds an AppearanceObject from a formatting group. For colour and font size values,
        /// text after a "|" keeps only its second segment, and text containing "{" is filled in
        /// from pDataRow by GridUtil. Defaults are Arial, size 8, regular style and black text.
        /// </summary>
        private AppearanceObject CreateAppearance(CompletionReportFormattingGroup pFormatGroup, DataRow pDataRow)
        {
            AppearanceObject lAppearance = new AppearanceObject();

            string lBackColor = pFormatGroup.BackColor;
            string lBackColor2 = pFormatGroup.BackColor2;
            if (!string.IsNullOrEmpty(lBackColor))
            {
                if (lBackColor.Contains("|"))
                {
                    lBackColor = lBackColor.Split("|".ToCharArray())[1];
                }
                if (lBackColor.Contains("{"))
                {
                    lBackColor = GridUtil.GetFormattedString(pDataRow, lBackColor);
                }
            }

            // With no second back colour, the gradient end colour becomes the same as the first
            // back colour, which gives a solid fill.
            if (string.IsNullOrEmpty(lBackColor2))
            {
                lBackColor2 = lBackColor;
            }
            else
            {
                if (lBackColor2.Contains("|"))
                {
                    lBackColor2 = lBackColor2.Split("|".ToCharArray())[1];
                }
                if (lBackColor2.Contains("{"))
                {
                    lBackColor2 = GridUtil.GetFormattedString(pDataRow, lBackColor2);
                }
            }

            lAppearance.BackColor = ColorHelper.ColorFromString(lBackColor);
            lAppearance.BackColor2 = ColorHelper.ColorFromString(lBackColor2);

            string lFontFamilyName = "Arial";
            if (!string.IsNullOrEmpty(pFormatGroup.FontFamily))
            {
                lFontFamilyName = pFormatGroup.FontFamily;
            }

            float lFontSize = 8;
            if (!string.IsNullOrEmpty(pFormatGroup.FontSize))
            {
                string lFontSizeString = pFormatGroup.FontSize;
                if (lFontSizeString.Contains("|"))
                {
                    lFontSizeString = lFontSizeString.Split("|".ToCharArray())[1];
                }
                if (lFontSizeString.Contains("{"))
                {
                    lFontSizeString = GridUtil.GetFormattedString(pDataRow, lFontSizeString);
                }
                // A size that cannot be converted falls back to 8.
                lFontSize = (float)GeneralUtil.SafeConvertToDouble(lFontSizeString, 8);
            }

            FontStyle lFontStyle = FontStyle.Regular;
            if (!string.IsNullOrEmpty(pFormatGroup.FontStyle))
            {
                // Enum.Parse accepts a FontStyle member name or a comma-separated list such as
                // "Bold, Italic"; any other text throws.
                lFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), pFormatGroup.FontStyle);
            }
            FontFamily lFontFamily = new FontFamily(lFontFamilyName);
            lAppearance.Font = new Font(lFontFamily, lFontSize, lFontStyle);

            string lForecolor = "Black";
            if (pFormatGroup.ForeColor != null)
            {
                lForecolor = pFormatGroup.ForeColor;
            }
            if (lForecolor.Contains("|"))
            {
                lForecolor = lForecolor.Split("|".ToCharArray())[1];
            }
            if (lForecolor.Contains("{"))
            {
                lForecolor = GridUtil.GetFormattedString(pDataRow, lForecolor);
            }
            lAppearance.ForeColor = ColorHelper.ColorFromString(lForecolor);

            return lAppearance;
        }

        /// <summary>
        /// Applies banded row styles to columns pStartColumn to pEndColumn for every row from
        /// gMPPTopMostRowIndex to gMPPBottomMostRowIndex, both ends included. Row indexes are
        /// zero-based, so index 0, sheet row 1, takes the even style. With no odd style given,
        /// every row gets the even style.
        /// </summary>
        public void SetMMPColumnAppearance(int pStartColumn,int pEndColumn,String pEvenRowCellStyle,String pOddRowCellStyle)
        {
            String LC_OddRowCellStyle = pOddRowCellStyle;
            if (String.IsNullOrEmpty(LC_OddRowCellStyle))
                LC_OddRowCellStyle = pEvenRowCellStyle;


            for (int i = this.gMPPTopMostRowIndex; i <= this.gMPPBottomMostRowIndex ; i++)
            {
                this.SetCellAppearance(GeneralUtil.GetAppearanceFromSerializedString(i % 2 == 0 ? pEvenRowCellStyle : LC_OddRowCellStyle,this.GetSpreadsheetNormalFont()),
                this.Worksheet.Range.FromLTRB(pStartColumn,i,pEndColumn,i));
            }
        }



        /// <summary>
        /// Parses a serialized appearance using the range's current font name and size as the base
        /// font, then applies it to the range.
        /// </summary>
        public void SetCellAppearance(String pAppearanceString,DevExpress.Spreadsheet.Range pRange)
        {
              AppearanceObject LC_Appearance = GeneralUtil.GetAppearanceFromSerializedString(pAppearanceString,
                        new Font(pRange.Font.Name,(float)pRange.Font.Size));
             this.SetCellAppearance(LC_Appearance,pRange);
        }

        /// <summary>
        /// Reads a cell's fill, font, font styles, colour and horizontal alignment into an
        /// AppearanceObject. Right alignment maps to Near and Left to Far, the reverse of what
        /// SetCellAppearance does, so reading a cell and applying the result back keeps its
        /// alignment. Any other alignment leaves HAlignment at its default.
        /// </summary>
        public AppearanceObject GetCellAppearance(Cell pCell)
        {
            AppearanceObject lAppearance = new AppearanceObject();
            lAppearance.BackColor = pCell.FillColor;
            lAppearance.Font      = new Font(pCell.Font.Name,(float)pCell.Font.Size,FontStyle.Regular);
            lAppearance.Font      = GeneralUtil.ChangeFontStyle(lAppearance.Font,pCell.Font.Bold,pCell.Font.Italic,pCell.Font.Strikethrough);
            lAppearance.ForeColor = pCell.Font.Color;
            lAppearance.BackColor  = pCell.FillColor;
            pCell.Font.Color  = lAppearance.ForeColor;

            if (pCell.Alignment.Horizontal == SpreadsheetHorizontalAlignment.Right)
                lAppearance.TextOptions.HAlignment = HorzAlignment.Near;
            else
                if (pCell.Alignment.Horizontal == SpreadsheetHorizontalAlignment.Center)
                    lAppearance.TextOptions.HAlignment = HorzAlignment.Center;
                else
                    if (pCell.Alignment.Horizontal == SpreadsheetHorizontalAlignment.Left)
                        lAppearance.TextOptions.HAlignment = HorzAlignment.Far;
          
            return lAppearance;
        }

        /// <summary>
        /// A null appearance is ignored. Otherwise the text angle is reset to 0.
        /// </summary>
        public void SetCellAppearance(AppearanceObject pAppearanceObject,DevExpress.Spreadsheet.Range pRange)
        {
            if (pAppearanceObject != null)
                SetCellAppearance(pAppearanceObject,pRange,0);
        }

        /// <summary>
        /// Copies fill, font and alignment from the appearance to the range. Empty back and fore
        /// colours leave the existing fill and font colour. Far, Center and Near map to Left,
        /// Center and Right, while a Default HAlignment leaves horizontal alignment as it is.
        /// Vertical alignment is always set to centre, and the rotation angle is always set.
        /// </summary>
        public void SetCellAppearance(AppearanceObject pAppearanceObject,DevExpress.Spreadsheet.Range pRange,int pTextAngle)
        {
            if (pAppearanceObject.BackColor != Color.Empty)
                pRange.FillColor          = pAppearanceObject.BackColor;

            pRange.Font.Bold          = pAppearanceObject.Font.Bold;
            pRange.Font.Italic        = pAppearanceObject.Font.Italic;
            pRange.Font.Strikethrough = pAppearanceObject.Font.Strikeout;
            pRange.Font.Size          = pAppearanceObject.Font.Size;
            if (pAppearanceObject.ForeColor != Color.Empty)
                pRange.Font.Color         = pAppearanceObject.ForeColor;
            pRange.Font.Name          = pAppearanceObject.Font.Name;

            if (pAppearanceObject.TextOptions.HAlignment == HorzAlignment.Far)
                pRange.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
            else
                if (pAppearanceObject.TextOptions.HAlignment == HorzAlignment.Center)
                    pRange.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                else
                    if (pAppearanceObject.TextOptions.HAlignment == HorzAlignment.Near)
                        pRange.Alignment.Horizontal = SpreadsheetHorizontalAlignment.Right;

            
            pRange.Alignment.Vertical   = SpreadsheetVerticalAlignment.Center;
            pRange.Alignment.RotationAngle = pTextAngle;

        }

        public void SetTextAngle(DevExpress.Spreadsheet.Range pRange, int pTextAngle)
        {
            pRange.Alignment.RotationAngle = pTextAngle;
        }

        /// <summary>
        /// The link is added to the cell's own worksheet, which need not be the current Worksheet.
        /// pIsExternal tells the spreadsheet whether pUri is an outside address or a place in the
        /// workbook.
        /// </summary>
        public void SetHyperlink(Cell pCell, String pUri, bool pIsExternal, String pDisplayText)
        {
            pCell.Worksheet.Hyperlinks.Add(pCell, pUri, pIsExternal, pDisplayText);
        }

        public void SetCellNote(int pRow, int pColumn, String pCommentText, bool pPreserveHTMLFormatting)
        {
            Cell lCell =  this.Worksheet.Cells[pRow,pColumn];
            this.SetCellNote(lCell,pCommentText,pPreserveHTMLFormatting);
        }

        /// <summary>
        /// Adds a comment with a one-space author to the cell's own worksheet. Unless HTML
        /// formatting is kept, the text is first reduced by GeneralUtil.ParseHTMLFormattedString,
        /// and the decoration list it returns is not used. Text that is empty after this step adds
        /// no comment.
        /// </summary>
        public void SetCellNote(Cell pCell, String pCommentText, bool pPreserveHTMLFormatting)
        {
            List<System.String> lDecorList;
            String LC_Value = pCommentText;

            if (!pPreserveHTMLFormatting)
                LC_Value = GeneralUtil.ParseHTMLFormattedString(pCommentText,out lDecorList);
            if (!String.IsNullOrEmpty(LC_Value))
            {
                // Every "_x000D_" sequence is removed from the comment text before it is stored.
                LC_Value = LC_Value.Replace("_x000D_","");
                DevExpress.Spreadsheet.Comment lComment = pCell.Worksheet.Comments.Add(pCell, " ", LC_Value);
            }
        }

        /// <summary>
        /// Finds the sheet that holds the defined name through the workbook, looks the name up
        /// again on that sheet and offsets it by the given rows and columns. Returns null for an
        /// unknown name or any other failure, so callers must check the result.
        /// </summary>
        public DevExpress.Spreadsheet.Range GetCell(String pBookMark,int pRowOffs,int pColOffs)
        {
            try
            {
                return this.Workbook.Worksheets[this.Workbook.Range[pBookMark].Worksheet.Name].Range[pBookMark].Offset(pRowOffs,pColOffs);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the cell as an object ("O"), with null returned on failure.
        /// </summary>
        public object GetCellValue(String pBookMark,int pRowOffs,int pColOffs)
        {
            return this.GetCellValue(pBookMark,pRowOffs,pColOffs,"O",null);
        }

        /// <summary>
        /// pDataType picks what is read, without regard to case: N numeric, D date, O or empty the
        /// value as an object, S text, and ?N, ?D or ?S a bool for the matching value kind. Any
        /// other code returns "N/A". Any exception, including a null cell from GetCell or a null
        /// pDataType, returns pReturnOnFail.
        /// </summary>
        public object GetCellValue(String pBookMark,int pRowOffs,int pColOffs,string pDataType,object pReturnOnFail)
        {
            object LO_Ret = null;
            try
            {
                if (pDataType.ToUpper()  == "N")
                    LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.NumericValue;

                else
                    if (pDataType.ToUpper()  == "D")
                        LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.DateTimeValue;

                    else
                        if (pDataType.ToUpper()  == "O" || pDataType.ToUpper()  == "")
                            LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.ToObject();

                        else
                            if (pDataType.ToUpper()  == "S")
                                LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.TextValue;

                            else
                                if (pDataType.ToUpper()  == "?N")
                                    LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.IsNumeric;

                                else
                                    if (pDataType.ToUpper()  == "?D")
                                        LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.IsDateTime;

                                    else
                                        if (pDataType.ToUpper()  == "?S")
                                            LO_Ret =  this.GetCell(pBookMark,pRowOffs,pColOffs).Value.IsText;
                                        else
                                            LO_Ret = "N/A";
            }
            catch
            {
                LO_Ret = pReturnOnFail;
            }
            return LO_Ret;
        }



        /// <summary>
        /// Sets the value and appearance of one cell
        /// </summary>
        public void SetCellValue(int pRow,int pColumn,object pValue)
        {
            SetCellValue(pRow,pColumn,pValue,"");
        }

        /// <summary>
        /// Writes to the zero-based row and column of the current Worksheet, then applies the
        /// serialized appearance if one is given.
        /// </summary>
        public void SetCellValue(int pRow,int pColumn,object pValue,String pAppearanceString)
        {
            Cell lCell =  this.Worksheet.Cells[pRow,pColumn];
            SetCellValue(lCell,pValue,pAppearanceString);
        }

        public void SetCellValue(int pRow,int pColumn,object pValue,AppearanceObject pAppearanceObject)
        {
            Cell lCell =  this.Worksheet.Cells[pRow,pColumn];
            SetCellValue(lCell,pValue,pAppearanceObject);
        }

        /// <summary>
        /// Decides how to write the value from its type and text. A Guid is stored as text. Text
        /// starting with "=" becomes a formula read in R1C1 style. Text starting with
        /// "&lt;hyperlink&gt;:" in any case becomes a hyperlink. Anything else goes to SetValue. A
        /// null value or null cell writes nothing, but the appearance is still applied when the
        /// cell exists.
        /// </summary>
        public void SetCellValue(Cell pCell,object pValue,String pAppearanceString)
        {
            if ((pValue != null) && (pCell != null))
            {
                String lValueText = pValue.ToString(); 
                if (pValue is Guid)
                    pCell.SetValue(pValue.ToString());
                else 
                 if (lValueText.StartsWith("="))
                {
                    // R1C1 style is switched on only while the formula is set, so "=R[-1]C" means
                    // the cell above, and the workbook's own setting is restored in finally even
                    // if the formula is rejected. A rejected formula is ignored and leaves the
                    // cell unchanged.
                    bool lOldValue = this.Workbook.DocumentSettings.R1C1ReferenceStyle;
                    try
                    {
                        this.Workbook.DocumentSettings.R1C1ReferenceStyle = true;
                        pCell.Formula = pValue.ToString();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        this.Workbook.DocumentSettings.R1C1ReferenceStyle = lOldValue;
                    }
                }
                else if (lValueText.ToLower().StartsWith("<hyperlink>:"))
                {
                    // The 12 characters of the "<hyperlink>:" prefix are removed and "|||" is
                    // appended, so the split always has at least three segments. For example,
                    // "<hyperlink>:Sheet2!A1|Go" gives target "Sheet2!A1", display text "Go" and
                    // an empty third segment.
                    string newString = lValueText.Substring(12,lValueText.Length-12) + @"|||";
                    string[] splittedValueText = newString.Split('|');
                    // The third segment is read as a boolean, with false when it is missing or
                    // unparsable, and marks a link inside the workbook; any other link is external.
                    bool lIsInternalHyperlink = GeneralUtil.SafeConvertToBoolean(splittedValueText[2],false);

                    SetHyperlink(pCell, splittedValueText[0].Trim(), !lIsInternalHyperlink, splittedValueText[1].Trim());
                } 
                else
                    pCell.SetValue(pValue);
            }

            if (!String.IsNullOrEmpty(pAppearanceString) && (pCell != null))
            {
                // A serialized appearance on this path is parsed with Arial 9 as the base font,
                // not the cell's current font.
                AppearanceObject LC_Appearance = GeneralUtil.GetAppearanceFromSerializedString(pAppearanceString,new Font("Arial",9));
                this.SetCellAppearance(LC_Appearance,pCell);

            }
        }

        /// <summary>
        /// Writes the value and applies a ready-made appearance. Null and DBNull values leave the
        /// cell content unchanged and a null appearance leaves its formatting unchanged. Unlike the
        /// string-appearance overload, text starting with "=" or "&lt;hyperlink&gt;:" is stored as
        /// plain content.
        /// </summary>
        public void SetCellValue(Cell pCell,object pValue,AppearanceObject pAppearanceObject)
        {
            if ((pValue != null) && !(pValue is System.DBNull))
            {
                if (pValue is Guid)
                    pCell.SetValue(pValue.ToString());
                else
                    pCell.SetValue(pValue);
            }
            if (pAppearanceObject != null)
                this.SetCellAppearance(pAppearanceObject,pCell);

        }
        #endregion
    }
    #endregion
}
