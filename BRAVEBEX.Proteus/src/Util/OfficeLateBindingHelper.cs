/*
 * Drives Office applications through late-bound COM. Every member access goes through
 * Type.InvokeMember wrappers, and dotted-path helpers walk chains such as
 * "TextFrame2.TextRange.Font.Size" one GetProperty call at a time. Built on these, the class
 * parses bookmark strings into a sheet name, a bookmark and an optional shape spec. It creates or
 * reshapes shapes from "x,y" coordinate strings and applies fill, text and HTML-marker formatting
 * to them. ParseSheetAndBookMark's out values for shape type and coordinates match CreateShape's
 * parameters, and SetShapeProperties styles the shape that CreateShape returns. Registry App Paths
 * lookups find Office executables so an Excel file extension can be picked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DevExpress.Utils;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;
using System.Web;

namespace BRAVEBEX.Proteus.Util
{
    public class OfficeLateBindingHelper
    {
        /// <summary>
        /// Passed as the culture to most InvokeMember calls, so argument coercion for those COM
        /// calls uses en-US rather than the current thread culture.
        /// </summary>
        private static CultureInfo ci = new CultureInfo("en-US");

        /// <summary>
        /// Returns the running instance registered for the ProgID, or null if there is none. Any
        /// exception from the lookup is swallowed and also gives null.
        /// </summary>
        public static object GetObject(string pProgID)
        {
            object result = null;
            try
            {
                result = Marshal.GetActiveObject(pProgID);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Uses a fixed default scale with no offset. Example: "100,50" gives x = (int)(100 ×
        /// 0.722) = 72 and y = (int)(50 × 0.56) = 28, because the cast truncates.
        /// </summary>
        private static void ParseXYPairFromString(string pXYString, out int pX, out int pY)
        {
            ParseXYPairFromString(pXYString, out pX, out pY, 0.722, 0.56);
        }

        private static void ParseXYPairFromString(string pXYString, out int pX, out int pY, double pScaleX, double pScaleY)
        {
            // Without a comma, index 0 is the whole string. Appending "," for Y guarantees that
            // index 1 exists, so "100" yields an empty Y string, which is converted with 0 as the
            // fallback value.
            pX = (int)(GeneralUtil.SafeConvertToInt(pXYString.Split(",".ToCharArray())[0], 0) * pScaleX);
            pY = (int)(GeneralUtil.SafeConvertToInt((pXYString + ",").Split(",".ToCharArray())[1], 0) * pScaleY);
        }

        /// <summary>
        /// Scales first and adds the offset before truncating. Example: "10,20" with scale 2 and
        /// offset 5 gives x = (int)(10 × 2 + 5) = 25 and y = 45.
        /// </summary>
        private static void ParseXYPairFromString(string pXYString, out int pX, out int pY, double pOffsetX, double pOffsetY, double pScaleX, double pScaleY)
        {
            pX = (int)(GeneralUtil.SafeConvertToInt(pXYString.Split(",".ToCharArray())[0], 0) * pScaleX + pOffsetX);
            pY = (int)(GeneralUtil.SafeConvertToInt((pXYString + ",").Split(",".ToCharArray())[1], 0) * pScaleY + pOffsetY);
        }

        /// <summary>
        /// Makes the shape's node count equal the number of coordinate strings, then moves each
        /// node (1-based) to its parsed point. Example: 5 nodes and 3 coordinates calls Delete(1)
        /// twice. 3 nodes and 5 coordinates inserts placeholder nodes at 3 and 4, and SetPosition
        /// then overwrites their zero positions.
        /// </summary>
        public static void UpdateShapeNodes(object pShape, string[] pXYCoords)
        {
            object nodes = GetProperty(pShape, "Nodes");
            int segmentCount = GeneralUtil.SafeConvertToInt(GetProperty(nodes, "Count"), 0);
            	
            if (segmentCount > pXYCoords.Length)
            {
                for (int i = 0; i < (segmentCount - pXYCoords.Length); i++) InvokeMethodFromString(pShape, "Nodes", "Delete", new object[] { 1 });
            }
            else if (segmentCount < pXYCoords.Length)
            {
                for (int i = 0; i < (pXYCoords.Length - segmentCount); i++) InvokeMethodFromString(pShape, "Nodes", "Insert", new object[] { i + segmentCount, 0, 0, 0, 0 });
            }
            
            for (int i = 0; i < pXYCoords.Length; i++)
            {
                int pX = 0;
                int pY = 0;
                // Existing shapes are repositioned with the fixed default scale. Any offset or
                // scale given to CreateShape is not applied here.
                ParseXYPairFromString(pXYCoords[i], out pX, out pY);
                InvokeMethod(nodes, "SetPosition", new object[] { i + 1, pX, pY });
            }            
        }

        public static object CreateShape(object pSheet, object pShape, string pShapeName, string pCaption, int pCreateShapeTypeInt, string[] pXYCoords)
        {
            // Zero offset and scale 1 keep the coordinates as given, apart from truncation to int.
            return CreateShape(pSheet, pShape, pShapeName, pCaption, pCreateShapeTypeInt, pXYCoords, 0, 0, 1, 1);
        }

        /// <summary>
        /// Takes one of three paths. With no coordinates, it reuses pShape or adds a standard
        /// shape. With coordinates and an existing shape, it reshapes that shape's nodes. With
        /// coordinates and no shape, it builds a new freeform. Every path then ends with
        /// aspect-ratio locking and a line weight of 1, and the caption is written only when one is
        /// given.
        /// </summary>
        public static object CreateShape(object pSheet, object pShape, string pShapeName, string pCaption, int pCreateShapeTypeInt, string[] pXYCoords, double pOffsetX, double pOffsetY, double pScaleX, double pScaleY)
        {
            object shapes = GetProperty(pSheet, "Shapes", ci);
            object newShape = null;
            if (pXYCoords.Length == 0)
            {
                //This is just a standard shape e.g. Oval, Rectangle etc. We can use the already created shape for this, or create a new one.
                if (pShape != null)
                    newShape = pShape;
                else
                {
                    // 0, which is what ParseSheetAndBookMark yields for a missing or non-numeric
                    // type, is replaced by 1 before AddShape is called.
                    if (pCreateShapeTypeInt == 0) pCreateShapeTypeInt = 1;
                    // The new shape is placed at left 0, top 0, with width and height 1.
                    newShape = InvokeMethod(shapes, "AddShape", new object[] { pCreateShapeTypeInt, 0, 0, 1, 1 });
                }
            }
            else //Custom shape (polygon defined by XY coordinates)
            {
                if (pShape != null)
                {
                    UpdateShapeNodes(pShape, pXYCoords);
                    newShape = pShape;
                }
                else
                {
                    int xValue = 0;
                    int yValue = 0;
                    // The freeform starts at the first point, with offset and scale applied.
                    ParseXYPairFromString(pXYCoords[0], out xValue, out yValue, pOffsetX, pOffsetY, pScaleX, pScaleY);
                    object builder = InvokeMethod(shapes, "BuildFreeform", new object[] { 0, xValue, yValue });
                    // The loop body runs once (i = 0), so the builder gets a second node at the
                    // same first point before conversion. The remaining points become nodes of the
                    // converted shape.
                    for (int i = 0; i < 1; i++)
                    {
                        ParseXYPairFromString(pXYCoords[i], out xValue, out yValue, pOffsetX, pOffsetY, pScaleX, pScaleY);
                        InvokeMethod(builder, "AddNodes", new object[] { 0, 0, xValue, yValue });
                    }
                    newShape = InvokeMethod(builder, "ConvertToShape");
                    for (int i = 1; i < pXYCoords.Length; i++)
                    {
                        ParseXYPairFromString(pXYCoords[i], out xValue, out yValue, pOffsetX, pOffsetY, pScaleX, pScaleY);
                        // ShapeNodes.Insert adds after the given index, which keeps the points in
                        // order. With three points, the converted shape holds [p0, p0]. Insert(1,
                        // p1) gives [p0, p1, p0], and Insert(2, p2) gives [p0, p1, p2, p0].
                        InvokeMethodFromString(newShape, "Nodes", "Insert", new object[] { i, 0, 0, xValue, yValue });
                    }
                    SetPropertyFromString(newShape, "TextFrame2.VerticalAnchor", 3); //Middle anchor by default
                    SetPropertyFromString(newShape, "TextFrame2.HorizontalAnchor", 2); //Center anchor by default
                }
            }
            // The shape is renamed only when a caption is present. With an empty caption, a reused
            // or new shape keeps its current name.
            if (!string.IsNullOrEmpty(pCaption))
            {
                SetProperty(newShape, "Name", pShapeName);
                object characters = GetPropertyFromString(newShape, "TextFrame2.TextRange.Characters");
                SetProperty(characters, "Text", pCaption);
            }
            // Applied on every path, including to a shape passed in for reuse.
            SetProperty(newShape, "LockAspectRatio", true);
            SetPropertyFromString(newShape, "Line.Weight", 1.0);
            return newShape;
        }

        /// <summary>
        /// Each marker has the form "kind|start|length": "B", "I" or "U" for style, "C:colour" for
        /// colour, or "S:size" for size. Start is 0-based and is shifted to the 1-based Characters
        /// start. Cell notes use the Characters method and Font.Color. Other text ranges use the
        /// Characters property and Font.Fill.ForeColor.RGB. Example: "B|3|4" bolds Characters(4,
        /// 4).
        /// </summary>
        public static void ApplyHTMLFormatting(object pObject, List<string> pHTMLMarkerList, bool pIsCellNote)
        {
            try
            {
                List<string> formatList = new List<string>();


                // Sorts the caller's list in place with the default string comparer.
                pHTMLMarkerList.Sort();
                foreach (string markerValue in pHTMLMarkerList)
                {
                    // A marker with fewer than three "|" fields, or with a non-numeric start or
                    // length, throws. The empty catch then silently skips that marker and all
                    // markers after it.
                    string rangeStartStr = markerValue.Split("|".ToCharArray())[1];
                    string rangeLengthStr = markerValue.Split("|".ToCharArray())[2];
                    // A "[CHARCOUNT]" length is formatted as one character.
                    if (rangeLengthStr == "[CHARCOUNT]") rangeLengthStr = "1";

                    object formatRange = null;
                    if (pIsCellNote)
                        formatRange = InvokeMethod(pObject, "Characters", new object[] { int.Parse(rangeStartStr) + 1, int.Parse(rangeLengthStr) }, ci);
                    else
                        formatRange = GetProperty(pObject, "Characters", (int.Parse(rangeStartStr) + 1), int.Parse(rangeLengthStr), ci);

                    if (markerValue.StartsWith("C:"))
                    {
                        //Text colour
                        string colorHTML = markerValue.Replace("C:", "").Split("|".ToCharArray())[0];
                        // Example: "C:#FF0000|0|5" strips "C:", takes "#FF0000" before the first
                        // "|", and colours characters 1–5.
                        int htmlCode = ColorHelper.ConvertToInt((ColorHelper.ColorFromString(colorHTML)));
                        if (pIsCellNote)
                            SetPropertyFromString(formatRange, "Font.Color", htmlCode);
                        else
                            SetPropertyFromString(formatRange, "Font.Fill.ForeColor.RGB", htmlCode);
                    }

                    else if (markerValue.StartsWith("S:"))
                    {
                        //Text size
                        string fontSizeStr = markerValue.Replace("S:", "").Split("|".ToCharArray())[0];
                        // A size that does not convert is passed with 8 as the fallback value.
                        float fontSize = (float)GeneralUtil.SafeConvertToDouble(fontSizeStr, 8);
                        SetPropertyFromString(formatRange, "Font.Size", fontSize);

                    }
                    else
                    {
                        //Bold, Italic, Underline
                        string pCharacter = markerValue.Substring(0, 1);
                        if (pCharacter == "B") SetPropertyFromString(formatRange, "Font.Bold", true);
                        if (pCharacter == "I") SetPropertyFromString(formatRange, "Font.Italic", true);
                        if (pCharacter == "U")
                        {
                            // Cell notes take a boolean Underline. Text ranges take UnderlineStyle
                            // 1 instead.
                            if (pIsCellNote)
                                SetPropertyFromString(formatRange, "Font.Underline", true);
                            else
                                SetPropertyFromString(formatRange, "Font.UnderlineStyle", 1);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the parsed text, then the text appearance, the HTML markers, the anchors and the
        /// fill. It returns the same shape, or null when no shape is given. The fill code has the
        /// form "PATTERN;DIRECTION", for example "GRADIENT;LEFTTORIGHT" or
        /// "HATCH;BACKWARDDIAGONAL", and is matched case-insensitively.
        /// </summary>
        public static object SetShapeProperties(object pSheet, object pShape, AppearanceObject pAppearance, AppearanceObject pTextAppearance, string pShapeText, string pShapeFillCode)
        {
            if (pShape == null) return null;
            string pGradientPattern = "";
            string pFillDirection = "";
            if (!string.IsNullOrEmpty(pShapeFillCode))
            {
                //Parse the pattern direction if it exists
                pFillDirection = (pShapeFillCode.ToUpper() + ";").Split(";".ToCharArray())[1].Trim();
                pGradientPattern = pShapeFillCode.ToUpper().Split(";".ToCharArray())[0].Trim();	//This is either GRADIENT or HATCH
            }

            // Any other pattern keeps style 1. The style is used only when BackColor2 is set and
            // the pattern is GRADIENT or HATCH.
            int gradientStyle = 1;
            if (pGradientPattern == "GRADIENT")
            {
                gradientStyle = 1; //Top to bottom
                if (pFillDirection == "LEFTTORIGHT") gradientStyle = 2;
                if (pFillDirection == "TOPTOBOTTOM") gradientStyle = 1;
            }
            else if (pGradientPattern == "HATCH")
            {
                gradientStyle = 25; //Forward diagonal
                if (pFillDirection == "FORWARDDIAGONAL") gradientStyle = 25;
                if (pFillDirection == "BACKWARDDIAGONAL") gradientStyle = 26;
            }

            object shape = pShape;
            List<string> formatList = null;
            // The parsed text is written at the characters step below, and formatList receives the
            // markers applied later. Because marker positions index into this parsed text, the
            // text must be written before ApplyHTMLFormatting runs.
            string parsedShapeText = GeneralUtil.ParseHTMLFormattedString(pShapeText.Replace("<br>", "\n").Replace("\r\n", "\n"), out formatList);

            int verticalAnchor = 3; //1 = Top, 3 = Middle, 4 = Bottom
            // The anchor markers are checked on the raw text, not on the parsed text.
            if (pShapeText.StartsWith("¨"))
                verticalAnchor = 4;//Text is to be aligned to the bottom of the shape.
            else if (pShapeText.StartsWith("^"))
                verticalAnchor = 1; //Text is to be aligned to the top of the shape.

            int horizontalAnchor = 2; //1 = Left, 2 = Center, 3 = Right
            if (pShapeText.Contains("<-"))
                horizontalAnchor = 1;//Text is to be aligned on the left of the shape.
            else if (pShapeText.Contains("->"))
                horizontalAnchor = 3; //Text is to be aligned on the right of the shape.

            object characters = GetPropertyFromString(shape, "TextFrame2.TextRange.Characters");
            SetProperty(characters, "Text", parsedShapeText, ci);
            int textColorValue = 0;

            // Underline and strikeout are only switched on here, never off. Autosize 2 and word
            // wrap are set only together with a text appearance.
            if (pTextAppearance != null)
            {
                textColorValue = ColorHelper.ConvertToInt(pTextAppearance.ForeColor);
                SetPropertyFromString(characters, "Font.Fill.ForeColor.RGB", textColorValue);
                SetPropertyFromString(shape, "TextFrame2.TextRange.Font.Size", pTextAppearance.Font.Size);
                SetPropertyFromString(shape, "TextFrame2.TextRange.Font.Bold", pTextAppearance.Font.Bold);
                SetPropertyFromString(shape, "TextFrame2.TextRange.Font.Italic", pTextAppearance.Font.Italic);
                SetPropertyFromString(shape, "TextFrame2.Autosize", 2); //Shape to text size
                SetPropertyFromString(shape, "TextFrame2.WordWrap", true);
                if (pTextAppearance.Font.Underline) SetPropertyFromString(shape, "TextFrame2.TextRange.Font.UnderlineStyle", 1);
                if (pTextAppearance.Font.Strikeout) SetPropertyFromString(shape, "TextFrame2.TextRange.Font.Strike", 1);
            }

            object textRange = GetPropertyFromString(shape, "TextFrame2.TextRange");
            ApplyHTMLFormatting(textRange, formatList, false);
            // The shape outline takes the text appearance's BackColor.
            if (pTextAppearance != null) SetPropertyFromString(shape, "Line.ForeColor.RGB", ColorHelper.ConvertToInt(pTextAppearance.BackColor));
            SetPropertyFromString(shape, "TextFrame2.VerticalAnchor", verticalAnchor); //Middle anchor by default
            SetPropertyFromString(shape, "TextFrame2.TextRange.ParagraphFormat.Alignment", horizontalAnchor); //2 = Centered By default
            // BackColor becomes the fill's fore colour and BackColor2 becomes its back colour. A
            // gradient or pattern is applied only when BackColor2 is not empty.
            if (pAppearance != null)
            {
                Color foreColor = pAppearance.BackColor;
                Color backColor = pAppearance.BackColor2;
                Color fontColor = pAppearance.ForeColor;
                object fill = GetProperty(shape, "Fill", ci);
                if (backColor != Color.Empty)
                {
                    //It's a gradient fill (e.g. Top to bottom, etc.)
                    if (pGradientPattern == "GRADIENT")
                        InvokeMethod(fill, "TwoColorGradient", new object[] { gradientStyle, 1 }, ci);
                    else if (pGradientPattern == "HATCH")
                        InvokeMethod(fill, "Patterned", new object[] { gradientStyle }, ci);
                }

                int colorValue = 0;

                if (foreColor != Color.Empty)
                {
                    object foreColorObj = GetProperty(fill, "ForeColor", ci);
                    colorValue = ColorHelper.ConvertToInt(foreColor);
                    SetProperty(foreColorObj, "RGB", colorValue, ci);
                    // Transparency is 1 − A/255, so A = 128 gives about 0.498 and A = 255 gives 0.
                    // A = 0 leaves the transparency unchanged.
                    if (foreColor.A > 0) SetProperty(fill, "Transparency", 1.0 - (foreColor.A) / 255.0, ci);
                }
                if (backColor != Color.Empty)
                {
                    object backColorObj = GetProperty(fill, "BackColor", ci);
                    colorValue = ColorHelper.ConvertToInt(backColor);
                    SetProperty(backColorObj, "RGB", colorValue, ci);
                    if (pGradientPattern == "GRADIENT")
                    {
                        // Gradient stops 1 and 2 take the alpha of the fore and back colours. They
                        // are released explicitly, and the fill is released after them.
                        object gradStops = GetProperty(fill, "GradientStops", ci);
                        object leftStop = GetProperty(gradStops, "Item", 1, ci);
                        object rightStop = GetProperty(gradStops, "Item", 2, ci);
                        if (foreColor.A > 0) SetProperty(leftStop, "Transparency", 1.0 - (foreColor.A) / 255.0, ci);
                        if (backColor.A < 255) SetProperty(rightStop, "Transparency", 1.0 - (backColor.A) / 255.0, ci);

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(gradStops);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(leftStop);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rightStop);
                    }
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(fill);
            }
            return shape;
        }

        /// <summary>
        /// Accepts "SHAPE: name" and "CREATESHAPE(type) name", where type is a number or
        /// "Polygon:{[x,y], [x,y]}", each optionally followed by "Sheet!ref". It returns the sheet
        /// name, or "" if there is none. Example: "CREATESHAPE(Polygon:{[10,20], [30,40]})
        /// Sheet1!Box-1" gives coordinates ["10,20", "30,40"], type 0, sheet "Sheet1" and bookmark
        /// "Box_1".
        /// </summary>
        public static string ParseSheetAndBookMark(string pFullBookMark, out string pBookMark, out int pShapeTypeInt, out string[] pXYCoordArray)
        {
            pXYCoordArray = new string[0];
            pShapeTypeInt = 0;
            string fullBookMark = pFullBookMark;
            if (pFullBookMark.StartsWith("SHAPE:"))
            {
                fullBookMark = pFullBookMark.Substring("SHAPE:".Length).Trim();
            }
            else if (pFullBookMark.StartsWith("CREATESHAPE"))
            {
                int leftBraceIndex = pFullBookMark.IndexOf("(");
                // Uses the first ")" in the string. If "(" has no matching ")", the length comes
                // out negative and the type stays "1".
                int rightBraceIndex = pFullBookMark.IndexOf(")");
                string shapeTypeStr = "1";
                if (leftBraceIndex > -1)
                {
                    int macroNameLength = rightBraceIndex - leftBraceIndex - 1;
                    if (macroNameLength > 0) shapeTypeStr = pFullBookMark.Substring(leftBraceIndex + 1, macroNameLength).Trim();
                    if (shapeTypeStr.StartsWith("Polygon:"))
                    {
                        shapeTypeStr = shapeTypeStr.Replace("Polygon:", "").Replace("{", "").Replace("}", "").Trim();
                        // After braces are removed, "[10,20], [30,40]" becomes "[10,20|30,40]".
                        // Splitting it and stripping the brackets then leaves the bare "x,y"
                        // pairs.
                        shapeTypeStr = shapeTypeStr.Replace("], [", "|");
                        pXYCoordArray = shapeTypeStr.Split("|".ToCharArray());
                        for (int i = 0; i < pXYCoordArray.Length; i++)
                            pXYCoordArray[i] = pXYCoordArray[i].Replace("[", "").Replace("]", "");
                    }
                }
                // Polygon text or any other non-numeric type becomes 0.
                if (!int.TryParse(shapeTypeStr, out pShapeTypeInt)) pShapeTypeInt = 0;
                if (rightBraceIndex > -1)
                    fullBookMark = pFullBookMark.Substring(rightBraceIndex + 2).Trim();
                else
                    fullBookMark = pFullBookMark.Substring("CREATESHAPE".Length + 1).Trim();
            }

            pBookMark = fullBookMark;
            string pSheetString = "";
            // The "!" test runs on the original string, but the split uses the text after any
            // shape prefix.
            if (pFullBookMark.Contains("!")) //We may have a range reference to Excel cells e.g. Sheet1!A1
            {
                //This is an Excel Reference. Need to parse out the Sheet Name.
                pSheetString = fullBookMark.Split("!".ToCharArray())[0].Trim();
                pBookMark = fullBookMark.Split("!".ToCharArray())[1].Trim();
            }
            pBookMark = pBookMark.Replace("-", "_"); //Dashes are not allowed as WORD BookMark object invokes into the .Range() method of Word Enterprise which takes only alphanumeric values.
            return pSheetString;
        }

        public static object GetPropertyFromString(object pParentObject, string pPropertyPath)
        {
            return GetPropertyFromString(pParentObject, pPropertyPath, null);
        }

        /// <summary>
        /// Each path segment except the last is read with no arguments, and pArgs go only to the
        /// last one. Example: "TextFrame2.TextRange.Characters" reads TextFrame2 and then
        /// TextRange, and calls Characters on TextRange. A one-segment path calls the parent
        /// directly.
        /// </summary>
        public static object GetPropertyFromString(object pParentObject, string pPropertyPath, object[] pArgs)
        {
            string[] propertyStrings = pPropertyPath.Split(".".ToCharArray());
            object[] objectArray = new object[propertyStrings.Length];
            objectArray[0] = pParentObject;
            for (int i = 0; i < propertyStrings.Length - 1; i++)
                objectArray[i + 1] = GetProperty(objectArray[i], propertyStrings[i], ci);
            return GetProperty(objectArray[propertyStrings.Length - 1], propertyStrings[propertyStrings.Length - 1], pArgs, ci);
        }

        /// <summary>
        /// Walks the path the same way as GetPropertyFromString and assigns the value to the last
        /// segment.
        /// </summary>
        public static void SetPropertyFromString(object pParentObject, string pPropertyPath, object pPropertyValue)
        {
            string[] propertyStrings = pPropertyPath.Split(".".ToCharArray());
            object[] objectArray = new object[propertyStrings.Length];
            objectArray[0] = pParentObject;
            for (int i = 0; i < propertyStrings.Length - 1; i++)
                objectArray[i + 1] = GetProperty(objectArray[i], propertyStrings[i], ci);
            SetProperty(objectArray[propertyStrings.Length - 1], propertyStrings[propertyStrings.Length - 1], pPropertyValue, ci);
        }

        /// <summary>
        /// Resolves the object at the end of the path, then calls the method on it, for example
        /// Nodes then Delete.
        /// </summary>
        public static object InvokeMethodFromString(object pParentObject, string pPropertyPath, string pMethod, object[] pArgs)
        {
            return InvokeMethod(GetPropertyFromString(pParentObject, pPropertyPath), pMethod, pArgs);
        }

        /// <summary>
        /// Returns 0 when the file does not exist or its version information cannot be read.
        /// </summary>
        public static int GetMajorVersion(string _path)
        {
            int ver = 0;

            if (System.IO.File.Exists(_path))
            {
                // verify version information on the executable
                try
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(_path);
                    ver = versionInfo.FileMajorPart;
                }
                catch { }
            }
            return ver;
        }

        public static string GetExcelExtention()
        {
            string _excelPath = GetComponentPath("EXCEL");
            int ver = GetMajorVersion(_excelPath);

            // A major version above 11 gives "xlsx". A missing path gives version 0, and so "xls".
            return ver > 11 ? "xlsx" : "xls";
        }

        /// <summary>
        /// Maps WORD, EXCEL, POWERPOINT or OUTLOOK (case-insensitive) to an executable name. It
        /// reads the default value of that executable's App Paths key under HKCU first and under
        /// HKLM only when HKCU gave nothing. It returns "" if neither lookup succeeds.
        /// </summary>
        public static string GetComponentPath(string pComponent)
        {
            string result = string.Empty;
            string keyName = string.Empty;

            switch (pComponent.ToUpper())
            {
                case "WORD":
                    keyName = "winword.exe";
                    break;
                case "EXCEL":
                    keyName = "excel.exe";
                    break;
                case "POWERPOINT":
                    keyName = "powerpnt.exe";
                    break;
                case "OUTLOOK":
                    keyName = "outlook.exe";
                    break;
            }
            RegistryKey _key = Registry.CurrentUser;
            try
            {
                _key = _key.OpenSubKey(
                "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + keyName, false);
                if (_key != null)
                {
                    // A missing default value makes ToString throw. The empty catch then leaves
                    // the result empty.
                    result = _key.GetValue(string.Empty).ToString();
                }
            }
            catch { }

            _key = Registry.LocalMachine;
            if (string.IsNullOrEmpty(result))
            {
                try
                {
                    _key = _key.OpenSubKey(
                  "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + keyName, false);
                    if (_key != null)
                    {
                        result = _key.GetValue(string.Empty).ToString();
                    }
                }
                catch { }
            }

            if (_key != null) _key.Close();
           
            return result;
        }

        /// <summary>
        /// Late-bound wrappers over Type.InvokeMember, which dispatch by name on COM objects.
        /// Errors raised inside the target come back wrapped in TargetInvocationException.
        /// </summary>
        public static void SetProperty(object obj, string sProperty, object oValue)
        {
            object[] parameters = new object[] { oValue };
            obj.GetType().InvokeMember(sProperty, BindingFlags.SetProperty, null, obj, parameters);
        }

        public static void SetProperty(object obj, string sProperty, object oValue, CultureInfo pCI)
        {
            object[] parameters = new object[] { oValue };
            obj.GetType().InvokeMember(sProperty, BindingFlags.SetProperty, null, obj, parameters, pCI);
        }

        /// <summary>
        /// The value arguments are indexer-style parameters, as for Characters(start, length) or
        /// GradientStops.Item(n), not values to assign.
        /// </summary>
        public static object GetProperty(object obj, string sProperty, object oValue)
        {
            object[] parameters = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, parameters);
        }

        public static object GetProperty(object obj, string sProperty, object oValue, CultureInfo pCi)
        {
            object[] parameters = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, parameters, pCi);
        }

        public static object GetProperty(object obj, string sProperty, object oValue1, object oValue2)
        {
            object[] parameters = new object[] { oValue1, oValue2 };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, parameters);
        }

        public static object GetProperty(object obj, string sProperty, object oValue1, object oValue2, CultureInfo pCi)
        {
            object[] parameters = new object[] { oValue1, oValue2 };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, parameters, pCi);
        }

        public static object GetProperty(object obj, string sProperty, object[] pArgs, CultureInfo pCi)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, pArgs, pCi);
        }

        /// <summary>
        /// Reads a plain property with no arguments and uses the default culture.
        /// </summary>
        public static object GetProperty(object obj, string sProperty)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, null);
        }

        public static object GetProperty(object obj, string sProperty, CultureInfo pCi)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, null, pCi);
        }

        public static object InvokeMethod(object obj, string sProperty, object[] oParam)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam);
        }

        public static object InvokeMethod(object obj, string sProperty, object[] oParam, CultureInfo pCi)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam, pCi);
        }

        /// <summary>
        /// Wraps the single argument in a one-element array.
        /// </summary>
        public static object InvokeMethod(object obj, string sProperty, object oValue)
        {
            object[] parameters = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, parameters);
        }

        public static object InvokeMethod(object obj, string sProperty, object oValue, CultureInfo pCi)
        {
            object[] parameters = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, parameters, pCi);
        }

        /// <summary>
        /// Calls the method with no arguments.
        /// </summary>
        public static object InvokeMethod(object obj, string sProperty)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, null);
        }
    }
}
