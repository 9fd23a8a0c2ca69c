/*
 * Drives PowerPoint through late-bound COM automation to build slide decks from configured
 * mappings, and also holds a small reversible string scrambler used for stored credentials. A
 * PowerPointHelper instance starts PowerPoint and keeps the application, its presentation
 * collection, the current presentation, its slide collection and the last slide fetched as shared
 * fields, so a presentation must be created or picked before any slide call. CreateCustomPPTExport
 * chooses or creates a presentation, fills named or generated shapes from expression mappings and
 * grid rows, then shows the window. ReportToPPT renders an XtraReport page by page to PNG files
 * and places each one on a slide or hands them to a macro. Encryption encodes each character as
 * two hex digits after a nibble swap and an XOR with a key byte stored at the front of the text.
 */
using DevExpress.XtraReports.UI;
using BRAVEBEX;
using BRAVEBEX.Proteus;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraPrinting;

namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// Holds one PowerPoint application instance and the objects reached through it; the methods
    /// read and overwrite the shared fields below instead of passing them around, so the order of
    /// calls decides which presentation and slide they act on.
    /// </summary>
    public class PowerPointHelper
    {
        /// <summary>
        /// The PowerPoint application object from the constructor; every later call goes through
        /// it, and ReleaseExcelHandle releases it.
        /// </summary>
        public object ppt;
        /// <summary>
        /// The application's Presentations collection, read once in the constructor;
        /// CreatePresentation and the [APPEND]/[COPY] modes pick or add presentations from it.
        /// </summary>
        public object presentations;
        /// <summary>
        /// The presentation that Save, Close and the slide methods work on; it is set by
        /// CreatePresentation or by CreateCustomPPTExport picking item 1.
        /// </summary>
        public object presentation;
        /// <summary>
        /// slides must be assigned from presentation.Slides before GetSlide, GetFirstSlide or
        /// GetLastSlide are used; slide holds the result of the last of those calls and keeps its
        /// old value when a lookup fails.
        /// </summary>
        public object slides, slide;

        private const int ppWindowMaximized = 3;
        private const int ppWindowMinimized = 2;

        /// <summary>
        /// Culture handed to the late-bound calls for argument conversion; the second constructor
        /// and the fallback in CreatePresentation replace it.
        /// </summary>
        private System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");

        /// <summary>
        /// Factors mapping the 1000 by 1000 coordinate system onto slide points;
        /// CreateCustomPPTExport recomputes them from the slide size and passes them with the
        /// offsets to CreateShape. For example, a slide width of 960 gives XScale 0.96.
        /// </summary>
        public double XScale = 1;
        public double YScale = 1;
        /// <summary>
        /// The offsets stay 0 unless a caller sets them before CreateCustomPPTExport.
        /// </summary>
        public double XOffset = 0;
        public double YOffset = 0;
        public int CoordinateSystem_Width = 1000;
        public int CoordinateSystem_Height = 1000;

        /// <summary>
        /// Starts a new PowerPoint instance from its ProgID with the default en-US culture, and
        /// turns off alerts so that automation calls are not held up by dialogs.
        /// </summary>
        public PowerPointHelper()
        {
            ppt=Activator.CreateInstance(Type.GetTypeFromProgID("PowerPoint.Application"));
            presentations = OfficeLateBindingHelper.GetProperty(this.ppt, "Presentations",ci);

            OfficeLateBindingHelper.SetProperty(ppt,"DisplayAlerts",false,ci);
        }



        /// <summary>
        /// Builds an en-US culture that uses the machine's number and currency separators and shows
        /// no decimal digits. When the separator passed in is a comma, that culture is thrown away
        /// and nb-NO is used instead, so the adjusted en-US culture is only kept for other
        /// separators.
        /// </summary>
        public PowerPointHelper(string pDecimalSeparator)
        {
            this.ci = new System.Globalization.CultureInfo("en-US");
            this.ci.NumberFormat.NumberDecimalDigits = 0;
            this.ci.NumberFormat.NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            this.ci.NumberFormat.NumberGroupSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

            this.ci.NumberFormat.CurrencyDecimalDigits = 0;
            this.ci.NumberFormat.CurrencyDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            this.ci.NumberFormat.CurrencyGroupSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator;

            ppt = Activator.CreateInstance(Type.GetTypeFromProgID("PowerPoint.Application"));
            if (pDecimalSeparator==",") this.ci = new System.Globalization.CultureInfo("nb-NO");
            // The Presentations collection is read after the culture has been chosen, so it uses
            // the final culture.
            this.presentations = OfficeLateBindingHelper.GetProperty(this.ppt, "Presentations",ci);
            OfficeLateBindingHelper.SetProperty(ppt,"DisplayAlerts",false,ci);
        }
        
        /// <summary>
        /// Closes the current presentation but keeps the application running; the presentation
        /// field keeps its reference afterwards.
        /// </summary>
        public void ClosePresentation()
        {
            OfficeLateBindingHelper.InvokeMethod(presentation, "Close",null
                    ,ci);


        }

        /// <summary>
        /// An empty or null name saves the presentation in place with Save; any other name goes to
        /// SaveAs with that path.
        /// </summary>
        public void SavePresentation(string pFileName)
        {
            if (string.IsNullOrEmpty(pFileName))
                OfficeLateBindingHelper.InvokeMethod(presentation, "Save");
            else
                OfficeLateBindingHelper.InvokeMethod(presentation, "SaveAs",pFileName
                    ,ci);
        }


        /// <summary>
        /// Adds a blank presentation and makes it the current one. If the call throws while a
        /// non-en-US culture is in use, the culture is switched to en-US for good and the Add is
        /// tried once more. If the culture is already en-US, the exception is swallowed and
        /// presentation keeps its earlier value. The warning is logged in both cases.
        /// </summary>
        public object CreatePresentation()
        {
            try
            {
                presentation = presentations.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, presentations, null
                    ,ci);
                return presentation;

            }
            catch (Exception ex)
            {
                // ci.ToString() returns the culture name, so the adjusted en-US culture from the
                // second constructor also counts as en-US here and gets no retry.
                if (ci.ToString() != "en-US")
                {
                    ci = new System.Globalization.CultureInfo("en-US");
                    presentation = presentations.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, presentations, null
                          , ci);


                }
                Log.AddLogMessage(LogInfoType.Warning, "Culture had to be changed to en-US to continue creating presentation. Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
            return presentation;

        }
        /// <summary>
        /// Opens a file as the current presentation and falls back to en-US on failure in the same
        /// way as the blank overload. The three flags after the file name are passed to
        /// Presentations.Open in the order ReadOnly, Untitled, WithWindow, so the file is opened as
        /// an untitled copy that is not read-only and has a window.
        /// </summary>
        public object CreatePresentation(object pTemplateName)
        {
            try
            {
                presentation = OfficeLateBindingHelper.InvokeMethod(presentations, "Open", new object[] { pTemplateName, false, true, true }
                                , ci);


                return presentation;

            }
            catch (Exception ex)
            {
                if (ci.ToString() != "en-US")
                {
                    ci = new System.Globalization.CultureInfo("en-US");
                    presentation = OfficeLateBindingHelper.InvokeMethod(presentations, "Open", new object[] { pTemplateName, false, true, true }
                                , ci);

                }
                Log.AddLogMessage(LogInfoType.Warning, "Culture had to be changed to en-US to continue creating presentation. Message: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
            return presentation;

        }

        /// <summary>
        /// Adds a slide at the end under a fresh GUID name, so the name cannot clash with existing
        /// slides; any error is swallowed and null is returned.
        /// </summary>
        public object AppendSlide()
        {
            try
            {
                Guid g;
             
                g = Guid.NewGuid();

                return CreateSlide(g.ToString());

            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Inserts a slide at position Count+1, which is always after the last one, with layout
        /// argument 12, then names it. It reads Slides from presentation directly and does not use
        /// the slides field, so it also works when slides has not been assigned. Errors are
        /// rethrown to the caller.
        /// </summary>
        public object CreateSlide(string pName)
        {
            try
            {

                object worksheets = OfficeLateBindingHelper.GetProperty(presentation, "Slides",ci);
                int count=((int)OfficeLateBindingHelper.GetProperty(worksheets, "Count"))+1;
           
                object sheet = OfficeLateBindingHelper.InvokeMethod(worksheets, "Add", new object[] {count,12});
                OfficeLateBindingHelper.SetProperty(sheet, "Name",pName);
                return sheet;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns slide 1 of the slides collection and stores it in slide; on failure the earlier
        /// value of slide is returned.
        /// </summary>
        public object GetFirstSlide()
        {
            try
            {
                object count = OfficeLateBindingHelper.GetProperty(slides, "Count");
                slide = OfficeLateBindingHelper.InvokeMethod(slides, "Item", 1, ci);
            }
            catch
            {
            }
            return slide;


        }

        /// <summary>
        /// Passes the Count result as the index, so on a deck with five slides this fetches item 5;
        /// on failure the earlier slide is returned.
        /// </summary>
        public object GetLastSlide()
        {
            try
            {
                object count = OfficeLateBindingHelper.GetProperty(slides, "Count");
                slide = OfficeLateBindingHelper.InvokeMethod(slides, "Item", count, ci);
            }
            catch
            {
            }
            return slide;
        }

        /// <summary>
        /// A key that parses as an integer is looked up by position, and any other key by slide
        /// name; "3" and 3 both reach Item(3). If the lookup throws and the key is a string, a
        /// slide with that name is appended, which is how GetSlide creates a slide named in a
        /// mapping on first use. A non-string key that fails gives null.
        /// </summary>
        public object GetSlide(object pSheetIndexOrName)
        {
            try
            {
                slide = null;
                int parsedInt = 0;
                bool isInt = Int32.TryParse(pSheetIndexOrName.ToString(), out parsedInt);
                if (!isInt)
                    slide = OfficeLateBindingHelper.InvokeMethod(slides, "Item", pSheetIndexOrName);
                else
                    slide = OfficeLateBindingHelper.InvokeMethod(slides, "Item", parsedInt);

            }
            catch (Exception ex)
            {
                // This fallback also applies to numeric strings: GetSlide("7") creates a slide
                // named "7" if item 7 cannot be fetched.
                try
                {
                    //Check if string, and then create new Slide
                    if (pSheetIndexOrName is string)
                        slide = CreateSlide(pSheetIndexOrName.ToString());
                    else
                        slide = null;
                }
                catch
                {
                    Log.AddLogMessage(LogInfoType.Error, string.Format("Error when creating new Slide {0}", pSheetIndexOrName.ToString()));
                }
            }
            return slide;
        }

        /// <summary>
        /// Makes the application visible, maximised and active so the user can take over the
        /// finished deck.
        /// </summary>
        public void ShowPowerPoint(string pWindowCaption)
        {

            OfficeLateBindingHelper.SetProperty(ppt, "DisplayAlerts", 2);
            OfficeLateBindingHelper.SetProperty(ppt, "Visible", true, ci);
            OfficeLateBindingHelper.SetProperty(ppt, "WindowState", ppWindowMaximized);
            OfficeLateBindingHelper.InvokeMethod(ppt, "Activate");

        }
             
        


        /// <summary>
        /// Builds slides from an export definition in three passes. First it chooses the
        /// presentation and a starting slide, then applies the sheet-level value mappings once,
        /// then applies every cell mapping to every visible grid row. The grid pass moves between
        /// slides by name and finds or creates shapes for each mapping. Returns true on success;
        /// any exception is logged and gives false. The wait cursor is always restored.
        /// </summary>
        public bool CreateCustomPPTExport(ExcelExport pExcelExport)
        {
            // filelist stops the same background image from being added more than once during one
            // export.
            Dictionary<string, SheetCurrentCell> dic = new Dictionary<string, SheetCurrentCell>();
            List<string> filelist = new List<string>();

            try
            {
                     
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;

                // The template path is compared after field replacement and repository folder
                // resolution, so the [APPEND] and [COPY] tokens must come out of both calls
                // unchanged.
                string tTemplatePath = "";
                if (!string.IsNullOrEmpty(pExcelExport.ExcelTemplatePath))
                {
                    tTemplatePath = Repository.Current.ReplaceFields(pExcelExport.ExcelTemplatePath);
                    tTemplatePath=GeneralUtil.GetRelativeRepositoryFolder(tTemplatePath);
                }
                object worksheet;
                // [APPEND] works on the first open presentation and starts on a new slide at its
                // end.
                if (tTemplatePath == "[APPEND]")
                {
                    presentation = OfficeLateBindingHelper.InvokeMethod(presentations, "Item", 1, ci);
                    slides = OfficeLateBindingHelper.GetProperty(presentation, "Slides", ci);

                    worksheet = AppendSlide();
                }
                else if (tTemplatePath == "[COPY]")
                {
                    presentation = OfficeLateBindingHelper.InvokeMethod(presentations, "Item", 1, ci);
                    slides = OfficeLateBindingHelper.GetProperty(presentation, "Slides", ci);
                    worksheet = GetLastSlide();
                    worksheet = OfficeLateBindingHelper.InvokeMethod(worksheet, "Duplicate");
                    worksheet = GetLastSlide();


                }
                else
                {
                    // Any other path opens the template if the file exists and otherwise creates a
                    // blank presentation; work starts on slide 1.
                    if (tTemplatePath != null && File.Exists(tTemplatePath))
                        CreatePresentation(tTemplatePath);
                    else
                        CreatePresentation();

                    slides = OfficeLateBindingHelper.GetProperty(presentation, "Slides", ci);
                    worksheet = GetFirstSlide();
                }


                // The window stays minimised while shapes are filled and is restored at the end.
                OfficeLateBindingHelper.SetProperty(ppt, "WindowState", ppWindowMinimized);
                var width = OfficeLateBindingHelper.GetPropertyFromString(ppt, @"ActivePresentation.PageSetup.SlideWidth");
                var height = OfficeLateBindingHelper.GetPropertyFromString(ppt, @"ActivePresentation.PageSetup.SlideHeight");

                // If the slide size cannot be read or converted, 750 is used for the height and
                // 550 for the width.
                int pageHeight = GeneralUtil.SafeConvertToInt(height, 750);
                int pageWidth = GeneralUtil.SafeConvertToInt(width, 550);

                XScale = (double)pageWidth / (double)CoordinateSystem_Width;
                YScale = (double)pageHeight / (double)CoordinateSystem_Height;

                // title is declared outside the loop, so a mapping without a sheet range keeps
                // using the slide chosen by the previous mapping.
                object title = null;
                foreach (ExcelExportSheetValueMapping map in pExcelExport.ExcelExportSheetValueMappingList)
                {
                    string sheetName = "";
                    int cellIndex = 0;
                    string[] ranges = new string[0];

                    if (map.BookMarkName != null)
                    {
                        // ParseSheetAndBookMark returns the sheet range and also gives back the
                        // shape name, an index and range values through its out parameters; only a
                        // non-empty range moves to a different slide.
                        string range = OfficeLateBindingHelper.ParseSheetAndBookMark(map.BookMarkName, out sheetName, out cellIndex, out ranges);

                        if (!string.IsNullOrEmpty(range))
                            title = GetSlide(range);
                    }

                    // Each expression has repository fields replaced and is then evaluated; a
                    // result that is not a string becomes null, and a null value skips
                    // SetShapeProperties.
                    string tValue = Repository.Current.Evaluate(Repository.Current.ReplaceFields(map.ValueExpression)) as string;
                    string tForeColor = Repository.Current.Evaluate(Repository.Current.ReplaceFields(map.StyleCodeExpression)) as string;
                    string tNoteText = Repository.Current.Evaluate(Repository.Current.ReplaceFields(map.CellNoteExpression)) as string;

                    DevExpress.Utils.AppearanceObject backAppearanceObject = GeneralUtil.GetAppearanceFromSerializedString(tForeColor);
                    DevExpress.Utils.AppearanceObject appobj = null;

                    bool hasValue = true;
                    // Only bookmarks starting with SHAPE: or CREATESHAPE name a shape; for other
                    // bookmarks shape stays null.
                    string shapeName = (map.BookMarkName != null && (map.BookMarkName.StartsWith("SHAPE:") || map.BookMarkName.StartsWith("CREATESHAPE"))) ? sheetName : "";

                    object shape = null;
                    if (map.BookMarkName != null && (map.BookMarkName.StartsWith("SHAPE:") || map.BookMarkName.StartsWith("CREATESHAPE")))
                    {
                        object shapes = OfficeLateBindingHelper.GetProperty(title, "Shapes", ci);
                        try
                        {
                            // A shape name that does not exist on the slide leaves shape null
                            // instead of failing the export.
                            shape = OfficeLateBindingHelper.InvokeMethod(shapes, "Item", shapeName);
                        }
                        catch
                        {
                            shape = null;
                        }
                    }

                    if (map.BookMarkName != null && map.BookMarkName.StartsWith("CREATESHAPE"))
                    {
                        // For CREATESHAPE the lookup result is handed to CreateShape along with
                        // the parsed index and ranges and the current scale and offsets.
                        shape = OfficeLateBindingHelper.CreateShape(title, shape, shapeName, tValue, cellIndex, ranges, XOffset, YOffset, XScale, YScale);
                    }
                    appobj = GeneralUtil.GetAppearanceFromSerializedString(tForeColor);
                    if (tValue != null)
                        OfficeLateBindingHelper.SetShapeProperties(title, shape, appobj, backAppearanceObject, tValue, tForeColor);

                    // The note expression is used here as a Prop=value list that is applied to the
                    // shape.
                    SetShapePropertiesFromString(tNoteText, shape, pageWidth, pageHeight);

                }

             
                //***********************************************************************
                //***********************************************************************
                //***Write values************************************************
                //***********************************************************************
                //***********************************************************************


                //Output columns mapping

                if (pExcelExport.SourceControl is GridView)
                {
                    GridView tGridView = (GridView)pExcelExport.SourceControl;
                    // i counts visible rows from 0 and is also the position used by AUTOARRANGE;
                    // the row handle used for formatting comes from GetVisibleRowHandle.
                    for (int i = 0; i < tGridView.RowCount; i++)
                    {
                        int tRow = tGridView.GetVisibleRowHandle(i);

                        foreach (ExcelExportCellValueMapping map in pExcelExport.ExcelExportCellValueMappingList)
                        {
                            string tValue = map.Value;
                            if (tValue == null)
                                tValue = "";
                            // Doubled braces mark repository fields. {{X}} becomes {X} and is
                            // replaced from the repository before the row formatting below runs,
                            // so repository values are filled in first.
                            if (tValue.Contains("{{") == true)
                            {
                                tValue = tValue.Replace("{{", "{");
                                tValue = tValue.Replace("}}", "}");
                                tValue = Repository.Current.ReplaceFields(tValue);
                            }
                            tValue = GridUtil.GetFormattedString(tGridView, tRow, tValue, true);

                            string tImagePath = GridUtil.GetFormattedString(tGridView, tRow, map.ImagePath, true);

                            string tNoteText = GridUtil.GetFormattedString(tGridView, tRow, map.CellNote, true);

                            string tForeColor = GridUtil.GetFormattedString(tGridView, tRow, map.StyleCode, true);
                            string tRunMacro = GridUtil.GetFormattedString(tGridView, tRow, map.RunMacro, true);
                            // A row that runs a macro gets no style, so appobj stays null and the
                            // function part below is empty.
                            if (!string.IsNullOrEmpty(tRunMacro))
                                tForeColor = "";
                            string tCellRef = GridUtil.GetFormattedString(tGridView, tRow, map.BookMarkName, true);

                            string pShapeName = "";
                            string pShapeProperties = GridUtil.GetFormattedString(tGridView, tRow, map.ShapeProperties, true);
                            if (pShapeProperties == null)
                                pShapeProperties = "";
                            int pCellIndex = 0;
                            string[] pRanges = new string[] { };
                            string CellRef = OfficeLateBindingHelper.ParseSheetAndBookMark(tCellRef, out pShapeName, out pCellIndex, out pRanges);


                            // Slides are looked up by the parsed range; without a range the row
                            // stays on the current slide. This local slide hides the field with
                            // the same name.
                            object slide = worksheet;
                            if (!string.IsNullOrEmpty(CellRef))
                            {
                                slide = GetSlide(CellRef);
                            }

                            object shape = null;
                            // Only a move to a different slide, or the first slide of all, adds a
                            // background picture.
                            if (worksheet == null || !worksheet.Equals(slide))
                            {
                                worksheet = slide;

                                if (!string.IsNullOrEmpty(tImagePath))
                                {
                                    // Images are taken from the GUIImages folder of the
                                    // repository. The path is recorded even if the file is
                                    // missing, so a missing image is checked only once.
                                    string path = System.IO.Path.Combine(Repository.Current.RepositoryPath + @"\GUIImages", tImagePath);
                                    if (!filelist.Contains(path))
                                    {
                                        if (File.Exists(path))
                                        {
                                            object shapes = OfficeLateBindingHelper.GetProperty(worksheet, "Shapes", ci);
                                            // The picture is placed at 0,0 with the page width and
                                            // height read earlier, so it covers the whole slide.
                                            shape = OfficeLateBindingHelper.InvokeMethod(shapes, "AddPicture", new object[] { path, true, true, 0, 0, width, height });
                                        }
                                        filelist.Add(path);
                                    }
                                }

                            }

                            // As in the sheet pass, only SHAPE: and CREATESHAPE references name a
                            // shape, and a lookup that fails gives null.
                            string pShapeNameReal = (CellRef.StartsWith("SHAPE:") ||CellRef.StartsWith("CREATESHAPE")) ? pShapeName : "";

                            if (CellRef.StartsWith("SHAPE:") || CellRef.StartsWith("CREATESHAPE"))
                            {
                                object shapes = OfficeLateBindingHelper.GetProperty(worksheet, "Shapes", ci);
                                try
                                {
                                    shape = OfficeLateBindingHelper.InvokeMethod(shapes, "Item", pShapeNameReal);
                                }
                                catch
                                {
                                    shape = null;
                                }

                            }

                            if (CellRef.StartsWith("CREATESHAPE"))
                            {
                                shape = OfficeLateBindingHelper.CreateShape(worksheet, shape, pShapeNameReal, tValue, pCellIndex, pRanges, XOffset, YOffset, XScale, YScale);
                            }


                            bool hasCellFormatting = false;
                            DevExpress.Utils.AppearanceObject appobj = null;


                            // The style text has the form appearance|function. Adding "|" before
                            // splitting makes sure index 1 exists, so "S|F" gives the function "F"
                            // and "S" alone gives "".
                            string[] tArray = (tForeColor).Split("|".ToCharArray());
                            string stackedDetailsMapFunction = ((tForeColor + "|").Split("|".ToCharArray()))[1].Trim();

                            if (!String.IsNullOrEmpty(tForeColor))
                                appobj = GeneralUtil.GetAppearanceFromSerializedString(tArray[0]);

                          

                            // Shape properties are set only for named shapes. The call passes
                            // this.slide, the field last set by GetSlide, GetFirstSlide or
                            // GetLastSlide, and not the local slide above. The note text is read
                            // as a second appearance here.
                            if (!string.IsNullOrEmpty(pShapeNameReal))
                            {
                                DevExpress.Utils.AppearanceObject tRightSpan = GeneralUtil.GetAppearanceFromSerializedString(tNoteText);
                                OfficeLateBindingHelper.SetShapeProperties(this.slide, shape, appobj, tRightSpan, tValue, stackedDetailsMapFunction);

                                string upShapeProperties=pShapeProperties.ToUpper();

                                // AUTOARRANGE lays the rows out in a grid by row position. With
                                // 60;30;6;10 and i = 7, top = (7/6)*(30+10)+10 = 50 and left =
                                // (7%6)*(60+10)+10 = 80. Integer division makes the +0.5 have no
                                // effect on the row number.
                                if (upShapeProperties.StartsWith("AUTOARRANGE"))
                                {
                                    //AutoArrange=60;30;6;6
                                    //AutoArrange=width, height, number of cols, spacing in pixel

                                    string[] DimArr = (upShapeProperties.Replace("AUTOARRANGE", "").Replace("=", "") + ";;;;").Split(";".ToCharArray());
                                    int shapeWidth = GeneralUtil.SafeConvertToInt(DimArr[0], 60);
                                    int shapeHeight = GeneralUtil.SafeConvertToInt(DimArr[1], 30);
                                    int maxCols = GeneralUtil.SafeConvertToInt(DimArr[2], 6);
                                    int spacing = GeneralUtil.SafeConvertToInt(DimArr[3], 10);
                                    int top = (int)(i / maxCols + 0.5) * (shapeHeight + spacing) + spacing;
                                    int left = (i % maxCols) * (shapeWidth + spacing) + spacing;
                                    OfficeLateBindingHelper.SetPropertyFromString(shape, "Width", GeneralUtil.SafeConvertToInt(DimArr[0], 50));
                                    OfficeLateBindingHelper.SetPropertyFromString(shape, "Height", GeneralUtil.SafeConvertToInt(DimArr[1], 30));
                                    OfficeLateBindingHelper.SetPropertyFromString(shape, "Left", left);
                                    OfficeLateBindingHelper.SetPropertyFromString(shape, "Top", top);
                                }
                                else
                                {
                                    // Any other property text is read as a Prop=value list; see
                                    // SetShapePropertiesFromString.
                                    SetShapePropertiesFromString(pShapeProperties, shape, pageWidth, pageHeight);
                                    
                                }
                                // The shape reference is released once its properties are set; it
                                // is not used again in this iteration.
                                if (shape != null)
                                    Marshal.ReleaseComObject(shape);
                            }

                            if (!string.IsNullOrEmpty(tRunMacro))
                            {
                                // The macro text is split on ';', and the first element is the
                                // macro name for Application.Run. A failure is logged for that row
                                // and the loop goes on.
                                object[] tRunArgs = GeneralUtil.ParseStringToObjectArray(tRunMacro, ";");

                                try
                                {
                                    RunMacro(tRunArgs);
                                }
                                catch(Exception ex) 
                                { 
                                    Log.AddLogMessage(LogInfoType.Error, "RunMacro failed", ex); 
                                }
                            }
                        }
                    }
                }

                // Hands the finished deck to the user: a view type is set, and the window is made
                // visible, activated and set to WindowState 3, the same value as
                // ppWindowMaximized.
                OfficeLateBindingHelper.SetProperty(ppt, "DisplayAlerts", 2);
                OfficeLateBindingHelper.SetPropertyFromString(ppt, @"ActiveWindow.ViewType", 9);
                OfficeLateBindingHelper.SetProperty(this.ppt, "Visible", true, ci);
                OfficeLateBindingHelper.InvokeMethod(ppt, "Activate");
                OfficeLateBindingHelper.SetProperty(ppt, "WindowState", 3);
                return true;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, string.Format("Error in CreateCustomExcelExport.  Message: {0}", (ex.InnerException ?? ex).ToString()));
                return false;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

        }

        /// <summary>
        /// Reads text such as "Left=20;Top=40;Anchor=bottom" and sets each named property on the
        /// shape. Adding "=" before splitting makes a bare "Visible" give an empty value, and
        /// "A=b=c" keeps only "b". Empty parts are skipped. If the shape is null, plain properties
        /// are not set.
        /// </summary>
        private void SetShapePropertiesFromString(string pShapePropertyString, object pShape, int pSlideWidht, int pSlideHeight)
        {
            if (!string.IsNullOrEmpty(pShapePropertyString))
            {
                string[] tArray = pShapePropertyString.Split(";".ToCharArray());
                for (int i = 0; i < tArray.Length; i++)
                {
                    if (tArray[i].Length > 0)
                    {
                        string prop = tArray[i].Split("=".ToCharArray())[0].Trim();
                        object value = (tArray[i] + "=").Split("=".ToCharArray())[1].Trim();

                        // Anchor becomes a Top or Left value. top and bottom stretch the shape to
                        // the slide width, and left and right stretch it to the slide height. With
                        // a slide height of 540 and a shape height of 100, bottom gives Top = 440.
                        // Any other anchor word is passed on as a property named Anchor.
                        if (prop == "Anchor")
                        { 
                            switch (value.ToString().ToLower())
                            {
                                case "top":
                                    OfficeLateBindingHelper.SetPropertyFromString(pShape, "Width", pSlideWidht);
                                    prop = "Top";
                                    value = 0;
                                    break;
                                case "bottom":
                                    OfficeLateBindingHelper.SetPropertyFromString(pShape, "Width", pSlideWidht);
                                    prop = "Top";
                                    value = pSlideHeight - GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetPropertyFromString(pShape, "Height"), 0);
                                    break;
                                case "left":
                                    OfficeLateBindingHelper.SetPropertyFromString(pShape, "Height", pSlideHeight);
                                    prop = "Left";
                                    value = 0;
                                    break;
                                case "right":
                                    OfficeLateBindingHelper.SetPropertyFromString(pShape, "Height", pSlideHeight);
                                    prop = "Left";
                                    value = pSlideWidht - GeneralUtil.SafeConvertToInt(OfficeLateBindingHelper.GetPropertyFromString(pShape, "Width"), 0);
                                    break;
                            }
                        }
                           
                        if (!string.IsNullOrEmpty(prop) && pShape != null)
                            OfficeLateBindingHelper.SetPropertyFromString(pShape, prop, value);
                    }

                }
            }

        }

        /// <summary>
        /// Releases the application reference; the helper cannot drive PowerPoint after this call.
        /// </summary>
        public void ReleaseExcelHandle()
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(ppt);
        }



        /// <summary>
        /// Runs a macro on any application object that is passed in, with the caller's culture;
        /// pRunArgs[0] is the macro name.
        /// </summary>
        public void RunMacro(object pApp, object[] pRunArgs, System.Globalization.CultureInfo pCi)
        {
           
            pApp.GetType().InvokeMember("Run", BindingFlags.InvokeMethod, null, pApp, pRunArgs
                , pCi);
        }

        /// <summary>
        /// Shows and then hides the VBA editor's main window before calling Application.Run on this
        /// helper's PowerPoint instance with its culture.
        /// </summary>
        public void RunMacro(object[] pRunArgs)
        {
            OfficeLateBindingHelper.SetPropertyFromString(ppt, "VBE.MainWindow.Visible", true);

            OfficeLateBindingHelper.SetPropertyFromString(ppt, "VBE.MainWindow.Visible", false);
            OfficeLateBindingHelper.InvokeMethod(ppt, "Run", pRunArgs, ci);
        }

        /// <summary>
        /// Reads the major version from the installed POWERPOINT component path;
        /// GetPowerPointExtention gives pptx for versions above 11 and ppt otherwise.
        /// </summary>
        public static int GetMajorVersion()
        {
            return OfficeLateBindingHelper.GetMajorVersion(OfficeLateBindingHelper.GetComponentPath("POWERPOINT"));
        }

        public static string GetPowerPointExtention()
        {
            return GetMajorVersion() > 11 ? "pptx" : "ppt";
        }

        #region Internal stuff
        /// <summary>
        /// Adds the image at 0,0 with LinkToFile false and SaveWithDocument true, so the picture is
        /// stored inside the deck and the source file can be deleted afterwards. No width or height
        /// is given, so the image keeps its own size.
        /// </summary>
        static void ImportImageToSlide(object pSlide, string pFileName)
        {
            object shapes = OfficeLateBindingHelper.GetProperty(pSlide, "Shapes");
            object shape=OfficeLateBindingHelper.InvokeMethod(shapes, "AddPicture", new object[] {pFileName,false,true,0,0});
        }
        #endregion

        #region normal XtraReport
        /// <summary>
        /// Exports the report pages as images into a new PowerPoint presentation.
        /// </summary>
        /// <param name="pReport"></param>
        /// <param name="pMacroName"></param>
        public static void ReportToPPT(XtraReport pReport, string vFileName, string pMacroName)
        {
            //create temp folder to store images of report pages
            string tFoldername = Guid.NewGuid().ToString().Replace("-", ""); ;
            // Each call uses its own GUID-named temporary folder, so parallel exports do not
            // overwrite each other's page images.
            string tDirectory = Path.Combine(Path.GetTempPath(), tFoldername);
            Directory.CreateDirectory(tDirectory);

            // Page-by-page PNG at 600 dpi with a white page border; setting PageRange to one page
            // number before each export writes exactly one file per page.
            ImageExportOptions opt = new ImageExportOptions();
            opt.ExportMode = ImageExportMode.SingleFilePageByPage;
            opt.Format = ImageFormat.Png;
            opt.PageBorderColor = System.Drawing.Color.White;
            opt.Resolution = 600;

      
            //Open PowerPoint and add a slide for each page, inserting the page as an image
            PowerPointHelper ppH = new PowerPointHelper(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            // InstancePrefix is empty, so the template name has no suffix.
            String InstancePrefix = "";

            // When a macro is named, the .pptm template is used instead of .pptx, so the macro can
            // live in that template.
            string tTemplateFileName = Repository.Current.RepositoryPath + string.Format(@"\Templates\System\ProteusPowerPointTemplate{0}.pptx", InstancePrefix);
            if (!string.IsNullOrEmpty(pMacroName))
                tTemplateFileName = Repository.Current.RepositoryPath + string.Format(@"\Templates\System\ProteusPowerPointTemplate{0}.pptm", InstancePrefix);
            if (File.Exists(tTemplateFileName))
                ppH.CreatePresentation(tTemplateFileName);
            else
                ppH.CreatePresentation();

            // Macro mode exports every page as 0.png, 1.png and so on, then calls the macro with
            // its name, the folder and the page count. Directory.Delete without the recursive flag
            // only succeeds once the folder is empty.
            if (!string.IsNullOrEmpty(pMacroName))
            {
                for (int i = 0; i < pReport.Pages.Count; i++)
                {
                    string tFileName = String.Format("{0}\\{1}.png", tDirectory, i);
                    opt.PageRange = (i + 1).ToString();
                    pReport.ExportToImage(tFileName, opt);
                }
                ppH.RunMacro(new object[] { pMacroName, tDirectory, pReport.Pages.Count });
                Directory.Delete(tDirectory);
            }
            else
            {
                //Save images of report pages to temp folder and insert into new slide
                for (int i = 0; i < pReport.Pages.Count; i++)
                {
                    string tFileName = String.Format("{0}\\{1}.png", tDirectory, i);
                    opt.PageRange = (i + 1).ToString();
                    pReport.ExportToImage(tFileName, opt);

                    // Numeric strings go through GetSlide's index lookup, and a name-based slide
                    // is created when the lookup throws. Each image file is deleted right after it
                    // has been imported.
                    object tSlide = ppH.GetSlide(i.ToString());
                    ImportImageToSlide(tSlide, tFileName);
                    File.Delete(tFileName);
                }
            }

            // The presentation is saved only when a file name is given, and otherwise stays open
            // and unsaved. A save error is shown to the user and is not rethrown.
            try
            {
                if (!string.IsNullOrEmpty(vFileName))
                    ppH.SavePresentation(vFileName);
            }
            catch
            {
                MessageBox.Show("Error when saving presentation to file: " + vFileName, "Save error");
            }
        }
        #endregion

    }

    /// <summary>
    /// Turns a string into hex text and back. Each character code is nibble-swapped and XORed with
    /// one key byte, and the key byte itself is written as the first two hex digits.
    /// </summary>
    public static class Encryption
    {

        private static Random rnd = new Random();

        /// <summary>
        /// The serial string is split on '§'. Part 0 is a connection string with |USER| and
        /// |PASSWORD| placeholders, parts 1 and 2 hold the encoded user and password, and parts 3
        /// and 4 hold alternative update credentials. Null gives an empty string.
        /// </summary>
        public static string InsertEncryptedUserAndPassword(string pSerialString, bool pUseUpdateCredentials)
        {
            if (pSerialString == null)
                return "";

            string[] list = pSerialString.Split('§');
            string tConnectionString = list[0];

            bool hasInfo = false;

            if (pUseUpdateCredentials)
            {
                // The update credentials are used only when they are asked for and all five parts
                // exist; otherwise the code falls back to parts 1 and 2, each replaced only if
                // that part is there.
                if (list.Length > 4)
                {
                    tConnectionString = tConnectionString.Replace("|USER|", Encryption.Decrypt(list[3]));
                    tConnectionString = tConnectionString.Replace("|PASSWORD|", Encryption.Decrypt(list[4]));
                    hasInfo = true;
                }
            }
            if(!hasInfo)
            {
                if (list.Length > 1) tConnectionString = tConnectionString.Replace("|USER|", Encryption.Decrypt(list[1]));
                if (list.Length > 2) tConnectionString = tConnectionString.Replace("|PASSWORD|", Encryption.Decrypt(list[2]));
            }
            return tConnectionString;
        }

        /// <summary>
        /// Returns the first byte of the UTF-16 little-endian encoding. For characters up to 255
        /// this is the character code; higher code points keep only their low byte.
        /// </summary>
        private static int Asc(string ch)
        {
            return System.Text.UnicodeEncoding.Unicode.GetBytes(ch)[0];
        }

        /// <summary>
        /// Reads exactly two characters, high digit first. Anything that is not 0-9 is treated as
        /// an upper-case letter from 'A', so "3F" gives 3*16+15 = 63. Lower-case digits do not map
        /// into 10-15.
        /// </summary>
        private static int ConvHexStringToByte(string hexbyte)
        {
            int dig = 0;
            int ret = 0;
            string ch;

            for (int i = 0; i < 2; i++)
            {
                ch = hexbyte.Substring(i, 1);
                switch (ch)
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        dig = (int)Asc(ch) - (int)Asc("0");
                        break;

                    default:
                        dig = (int)Asc(ch) - (int)Asc("A") + 10;
                        break;
                }

                if (i == 0)
                    ret = ret + dig * 16;
                else
                    ret = ret + dig;

            }
            return ret;
        }


        /// <summary>
        /// Swaps the two halves of the low byte and drops any higher bits; 0x41 (65) becomes 0x14
        /// (20).
        /// </summary>
        private static int SwapNibbles(int inval)
        {
            int n1;
            int n2;

            n1 = (int)(inval) & 0xF;
            n2 = ((int)(inval) / 16) & 0xF;
            return (int)((n1) * 16 + n2);

        }

        /// <summary>
        /// Writes the low byte as two upper-case hex digits, high nibble first, so 200 gives "C8";
        /// Decrypt reads this format back through ConvHexStringToByte.
        /// </summary>
        private static string ConvByteToHexString(int hexbyte)
        {
            int dig = 0;
            char ch;
            string w = "";

            for (int i = 1; i <= 2; i++)
            {
                if (i == 2)
                    dig = hexbyte & 0xF;
                else
                    dig = ((int)(hexbyte)) / (int)(16) & 0xF;

                if (dig <= 9)
                    ch = Convert.ToChar(dig + (int)(Asc("0")));
                else
                    ch = Convert.ToChar(dig + (int)(Asc("A")) - 10);

                w = w + ch.ToString();
            }
            return w;
        }

        /// <summary>
        /// The output is the key byte in hex followed by two hex digits per character, so an input
        /// of n characters gives 2+2n digits. Null or empty input gives an empty string.
        /// </summary>
        public static string Encrypt(string pEncryptString)
        {
            if (string.IsNullOrEmpty(pEncryptString))
                return "";

            string encryptString = "";
            int i1 = 0;
            int exorval = 0;
            int s = pEncryptString.Length;
            if (s == 0)
                return "";

            double x = 0.4215658;
            // The key byte is derived from this fixed factor and is the same for every call, so
            // equal inputs always give equal outputs.
            exorval = Convert.ToInt32(x * 255 + 0.5);

            encryptString = ConvByteToHexString(exorval);

            for (int i = 0; i < s; i++)
            {
                string ch = pEncryptString.Substring(i, 1);
                i1 = Asc(ch);
                i1 = SwapNibbles(i1);
                // Encrypt swaps the nibbles before the XOR, and Decrypt undoes this in reverse
                // order: XOR first, then swap.
                i1 = (int)(i1 ^ exorval);
                encryptString = encryptString + ConvByteToHexString(i1);
            }
            return encryptString;
        }

        public static string Decrypt(string pStringToDecrypt)
        {
            if (string.IsNullOrEmpty(pStringToDecrypt))
                return "";
            string dec = "";
            string st = pStringToDecrypt;
            if (string.IsNullOrEmpty(st))
                return "";

            // The first two digits give the key byte, and each following pair gives one character;
            // an odd trailing digit is ignored. A one-character input makes Substring throw.
            int l = st.Length - 2;
            string ch = st.Substring(0, 2);

            int x = ConvHexStringToByte(ch);
            st = st.Substring(2);
            for (int i = 0; i < l / 2; i++)
            {
                ch = st.Substring(i * 2, 2);
                int c1 = ConvHexStringToByte(ch);
                // Characters can only come back with codes 0-255, which matches what Asc keeps on
                // the encoding side.
                c1 = (int)(c1 ^ x);
                c1 = SwapNibbles(c1);
                dec = dec + Convert.ToChar(c1).ToString();


            }
            return dec;
        }

    }
}
